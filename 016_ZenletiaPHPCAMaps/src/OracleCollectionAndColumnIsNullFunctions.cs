/*
 * Four closures that each take a call expression, check its functor against one map entry, and
 * bind its positional arguments into a fresh frame. apply stores the incoming args in the
 * environment under MapData.xxxx.m8. Evaluate reads them back, MatchArguments checks the functor,
 * and BindArguments binds each argument to a fixed map key. On a failed match every closure
 * returns Compound.nil. On success, the first three return the value found under MapData.xxxx.m52,
 * while the column-is-null closure computes its result in BuildResult through a chain of closures
 * looked up from the environment.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using MapData = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq;

namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Mapped implementation of oci_coll_max.
    /// </summary>
    [System.Serializable]
    public class dummypackage_dummyclass_ocicollmax : ClosureAtom
    {
        public dummypackage_dummyclass_ocicollmax(Environment env) : base(env)
        {
        }

        /// <summary>
        /// MUtils.mmpat binds the raw args under MapData.xxxx.m8 in an environment built from args
        /// and the captured env, and Evaluate then works only against that returned environment.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment callEnv = MUtils.mmpat(MapData.xxxx.m8, args, env);
            return Evaluate(callEnv, globals);
        }

        public Flowable Evaluate(Environment env, Globals globals)
        {
            // Reads back the argument expression stored by apply and takes its head, so Evaluate
            // relies on m8 having been bound first.
            Sexp arguments = env.lookupVariable(MapData.xxxx.m8).getHead();
            Frame emptyFrame = PairFrame.nil;
            Flowable match = MatchArguments(arguments, emptyFrame, env, globals);
            // Failure is signalled only by the exact KStream.theEmptyStream instance, so the check
            // uses reference equality; any other stream counts as a match.
            if (!object.ReferenceEquals(match, KStream.theEmptyStream))
            {
                // The match's head is cast to the Frame built by BindArguments and adjoined, so
                // the names bound there (m20, z149) are visible to the m52 lookup.
                env = env.adjoin((Frame)(object)match.getHead());
                return env.lookupVariable(MapData.xxxx.m52);
            }
            // No match, such as a wrong functor or a wrong argument count, yields Compound.nil
            // rather than an error.
            return Compound.nil;
        }

        public Flowable MatchArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // wfeFunctorCheckExpression gives null when exp does not carry the functor in z127;
            // otherwise the returned Compound's cdr is used as the argument list.
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)MapData.xxxx.z127);
            if (exp != null)
                return BindArguments(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exactly two arguments are required: for (a b) the frame gets m20 = a and z149 = b,
            // while (a) or (a b c) returns the empty stream and Evaluate falls back to
            // Compound.nil.
            if (exp.Length() != 2)
                return KStream.theEmptyStream;

            // Each addBinding returns the frame to use next, so cframe must be reassigned;
            // bindings follow argument order, with exp advanced by cdr between them.
            cframe = cframe.addBinding(new Binding(MapData.xxxx.m20, (Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(MapData.xxxx.z149, (Flowable)exp.car));
            return cframe;
        }
    }

    /// <summary>
    /// Mapped implementation of oci_coll_size.
    /// </summary>
    [System.Serializable]
    public class dummypackage_dummyclass_ocicollsize : ClosureAtom
    {
        public dummypackage_dummyclass_ocicollsize(Environment env) : base(env)
        {
        }

        /// <summary>
        /// Same flow as the oci_coll_max closure: arguments go under m8, are checked against z127
        /// and are bound to m20 and z149.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment callEnv = MUtils.mmpat(MapData.xxxx.m8, args, env);
            return Evaluate(callEnv, globals);
        }

        public Flowable Evaluate(Environment env, Globals globals)
        {
            Sexp arguments = env.lookupVariable(MapData.xxxx.m8).getHead();
            Frame emptyFrame = PairFrame.nil;
            Flowable match = MatchArguments(arguments, emptyFrame, env, globals);
            if (!object.ReferenceEquals(match, KStream.theEmptyStream))
            {
                env = env.adjoin((Frame)(object)match.getHead());
                return env.lookupVariable(MapData.xxxx.m52);
            }
            return Compound.nil;
        }

        public Flowable MatchArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)MapData.xxxx.z127);
            if (exp != null)
                return BindArguments(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() != 2)
                return KStream.theEmptyStream;

            cframe = cframe.addBinding(new Binding(MapData.xxxx.m20, (Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(MapData.xxxx.z149, (Flowable)exp.car));
            return cframe;
        }
    }

    /// <summary>
    /// Mapped implementation of oci_coll_trim.
    /// </summary>
    [System.Serializable]
    public class dummypackage_dummyclass_ocicolltrim : ClosureAtom
    {
        public dummypackage_dummyclass_ocicolltrim(Environment env) : base(env)
        {
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment callEnv = MUtils.mmpat(MapData.xxxx.m8, args, env);
            return Evaluate(callEnv, globals);
        }

        public Flowable Evaluate(Environment env, Globals globals)
        {
            Sexp arguments = env.lookupVariable(MapData.xxxx.m8).getHead();
            Frame emptyFrame = PairFrame.nil;
            Flowable match = MatchArguments(arguments, emptyFrame, env, globals);
            if (!object.ReferenceEquals(match, KStream.theEmptyStream))
            {
                env = env.adjoin((Frame)(object)match.getHead());
                return env.lookupVariable(MapData.xxxx.m52);
            }
            return Compound.nil;
        }

        public Flowable MatchArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)MapData.xxxx.z127);
            if (exp != null)
                return BindArguments(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Three arguments are required here: (a b c) binds m20 = a, z121 = b and m22 = c; any
            // other count fails the match.
            if (exp.Length() != 3)
                return KStream.theEmptyStream;

            cframe = cframe.addBinding(new Binding(MapData.xxxx.m20, (Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(MapData.xxxx.z121, (Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(MapData.xxxx.m22, (Flowable)exp.car));
            return cframe;
        }
    }

    /// <summary>
    /// Mapped implementation of oci_column_is_null.
    /// </summary>
    [System.Serializable]
    public class dummypackage_dummyclass_ocicolumnisnull : ClosureAtom
    {
        public dummypackage_dummyclass_ocicolumnisnull(Environment env) : base(env)
        {
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Environment callEnv = MUtils.mmpat(MapData.xxxx.m8, args, env);
            return Evaluate(callEnv, globals);
        }

        public Flowable Evaluate(Environment env, Globals globals)
        {
            Sexp arguments = env.lookupVariable(MapData.xxxx.m8).getHead();
            Frame emptyFrame = PairFrame.nil;
            Flowable match = MatchArguments(arguments, emptyFrame, env, globals);
            if (!object.ReferenceEquals(match, KStream.theEmptyStream))
            {
                env = env.adjoin((Frame)(object)match.getHead());
                // Unlike the other closures, the result is not read from m52 but computed by
                // BuildResult, which needs the z121 and m22 bindings adjoined just above.
                return BuildResult(env, globals);
            }
            return Compound.nil;
        }

        /// <summary>
        /// Runs two phases in order: a preparation call whose value is dropped, then the
        /// construction of the returned value from a call built out of the second and third
        /// arguments plus a trailer.
        /// </summary>
        public Flowable BuildResult(Environment env, Globals globals)
        {
            // Preparation step, evaluated for its effects only
            Flowable preparation = env.lookupVariable(MapData.xxxx.z129);
            // This source closure is applied to a one-element list holding MapData.xxxxx.z1113.
            Flowable preparationSource = env.lookupVariable(MapData.xxxx.m112);
            Compound preparationArgs = MapData.xxxxx.m114;
            // The argument list is built lazily on the first call and stored in
            // MapData.xxxxx.m114, so later calls from any instance reuse the same Compound.
            if (preparationArgs == null)
            {
                preparationArgs = new Compound((Sexp)MapData.xxxxx.z1113, (Compound)Compound.nil);
                MapData.xxxxx.m114 = preparationArgs;
            }

            Flowable sourceValue = preparationSource.apply(preparationArgs, null, globals);
            // Both declarations come from the closure under z1115, applied once to the value under
            // m116 and once to the value under z1117.
            Flowable firstDeclaration = env.lookupVariable(MapData.xxxx.z1115).apply(
                env.lookupVariable(MapData.xxxx.m116).crossCons(Compound.nil), null, globals);
            Flowable secondDeclaration = env.lookupVariable(MapData.xxxx.z1115).apply(
                env.lookupVariable(MapData.xxxx.z1117).crossCons(Compound.nil), null, globals);
            // The preparation closure receives (sourceValue firstDeclaration secondDeclaration).
            // forceAllSolutions drives the returned stream to completion, so its work finishes
            // before the result is built, and its value is not kept.
            preparation.apply(
                sourceValue.crossCons(firstDeclaration.crossCons(secondDeclaration.crossCons(Compound.nil))),
                null, globals).forceAllSolutions();

            // Result
            Flowable resultBuilder = env.lookupVariable(MapData.xxxx.m118);
            Flowable callBuilder = env.lookupVariable(MapData.xxxx.m34);

            // The value from z1119, called with no arguments, passes through the converter under
            // m12. z135 then combines it with the constant MapData.xxxxx.m120 to form the call
            // head.
            Flowable generated = env.lookupVariable(MapData.xxxx.z1119).apply(Compound.nil, null, globals);
            Flowable converted = env.lookupVariable(MapData.xxxx.m12).apply(generated.crossCons(Compound.nil), null, globals);
            Flowable callHead = env.lookupVariable(MapData.xxxx.z135).apply(
                converted.crossCons(((Sexp)MapData.xxxxx.m120).crossCons(Compound.nil)), null, globals);

            // The bound second and third arguments (z121 and m22 from BindArguments) each pass
            // through m36, and z139 combines them into one argument value.
            Flowable firstArgument = env.lookupVariable(MapData.xxxx.m36).apply(
                env.lookupVariable(MapData.xxxx.z121).crossCons(Compound.nil), null, globals);
            Flowable secondArgument = env.lookupVariable(MapData.xxxx.m36).apply(
                env.lookupVariable(MapData.xxxx.m22).crossCons(Compound.nil), null, globals);
            Flowable callArguments = env.lookupVariable(MapData.xxxx.z139).apply(
                firstArgument.crossCons(secondArgument.crossCons(Compound.nil)), null, globals);

            // The closure under m34 receives the list (callHead callArguments).
            Flowable call = callBuilder.apply(callHead.crossCons(callArguments.crossCons(Compound.nil)), null, globals);

            Flowable converter = env.lookupVariable(MapData.xxxx.m12);
            // Cached like m114: the one-element list holding z1121 is created once and kept in
            // MapData.xxxxx.m122.
            Compound trailerArgs = MapData.xxxxx.m122;
            if (trailerArgs == null)
            {
                trailerArgs = new Compound((Sexp)MapData.xxxxx.z1121, (Compound)Compound.nil);
                MapData.xxxxx.m122 = trailerArgs;
            }

            Flowable trailer = converter.apply(trailerArgs, null, globals);
            // The closure under m118 receives (call trailer), and its result becomes this
            // closure's value.
            return resultBuilder.apply(call.crossCons(trailer.crossCons(Compound.nil)), null, globals);
        }

        public Flowable MatchArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)MapData.xxxx.z127);
            if (exp != null)
                return BindArguments(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Same count rule as oci_coll_trim: three arguments, bound in order to m20, z121 and
            // m22, though BuildResult reads only z121 and m22.
            if (exp.Length() != 3)
                return KStream.theEmptyStream;

            cframe = cframe.addBinding(new Binding(MapData.xxxx.m20, (Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(MapData.xxxx.z121, (Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(MapData.xxxx.m22, (Flowable)exp.car));
            return cframe;
        }
    }
}
