/*
 * Implements a closure whose closureid picks one of six bodies in apply: a stored type computed on
 * demand, getting or setting a self value, computing a method's type for a given scope, or typing
 * one list element. Work is lazy. Each step yields a Flowable, and later steps are chained with
 * flatmap onto ifinternalfunction, GenericInternalFunction or GenericPromise objects. These call
 * back into ifmethod (two-way branches keyed 1019–1046) or call (continuations keyed 0–4). All
 * state lives in the environment: helpers read and write variables such as FunType, FunTypeDeref,
 * Params, Sco, ArgsType and MyType, so ComputeCallType's definitions must run before the shape
 * tests and type builders that read them. The Match* methods are pattern matchers that return a
 * binding frame on success and the empty stream on failure.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
    /// <summary>
    /// A closure atom over env whose behaviour is fixed by closureid at construction;
    /// MapDerefElementTypes and MapBangElementTypes create new instances with ids 5 and 4 to serve
    /// as the per-element function handed to MapSegment.
    /// </summary>
    [System.Serializable]
    public class SpecialFormClosure : ClosureAtom
    {
        /// <summary>
        /// Selects the body apply runs; an id outside 0–5 leaves both bindings and result null in
        /// apply, so the call returns null.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Only env is passed to the base; globals reaches the bodies through the globals parameter
        /// of apply and the other entry points.
        /// </summary>
        public SpecialFormClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }


        /// <summary>
        /// Resumes a suspended step: label selects the continuation and state holds the values
        /// captured when the GenericInternalFunction or GenericPromise was built, in the order read
        /// below. For labels 0 and 1, arg is the frame produced by the preceding match; for labels
        /// 3 and 4 it is the condition value being checked.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable r = null;
            switch (label)
            {
                // Label 0 follows a successful StarMarker match: Deps adds a binding of A to the
                // whole starred element captured in state[0].
                case 0: r = Deps((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]); break;
                // Label 1 binds T to the list after the starred element, completing one solution
                // of the plus pattern.
                case 1: r = DepsList((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]); break;
                // Label 2 is the promise that restarts the segment search one element further on:
                // state[0] is the position where the last match was found, so its cdr is the next
                // split to try, and state[2] is the frame from before S was bound.
                case 2: r = Deps_ts_loop(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
                // Label 3 receives the StIsVariable result computed in DepsNoParenthesis.
                case 3: r = DepsParenthesis(arg, (Environment)state[0], (Globals)state[1]); break;
                // Label 4 receives the IsVariableFunc value looked up in ifmethod branch 1044.
                case 4: r = DepsNoParenthesis(arg, (Environment)state[0], (Globals)state[1]); break;
            }
            // A label outside 0–4 returns null.
            return r;
        }

        /// <summary>
        /// Runs one branch of a two-way choice: each ifinternalfunction is built with two of these
        /// labels, one per outcome of the stream it is flatmapped onto. Several branches are just
        /// the constants TRUE or FALSE, which turn a test result into the value the next branch
        /// pair in the chain reads.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable r = null;
            switch (label)
            {
                // Branch of ComputeType that returns the value already held in TypeKeyword.
                case 1019:
                    r = env.lookupVariable(SymbolConstants.TypeKeyword);
                    break;
                // Other branch of ComputeType: calls CalcType with no arguments and stores the
                // result in TypeKeyword, where branch 1019 can return it later.
                case 1020:
                    r = env.setVariable(SymbolConstants.TypeKeyword,
                        env.lookupVariable(SymbolConstants.CalcType).apply((Compound)Compound.nil, null, globals));
                    break;
                case 1021:
                    r = Globals.FALSE;
                    break;
                // Branch of the IsVariableFunc definition in ApplyToScope: asks the method
                // reference for IsVariableFunction; the paired branch 1021 gives FALSE.
                case 1022:
                    r = MUtils.the_sexecuting(SymbolConstants.IsVariableFunction, env.lookupVariable(SymbolConstants.MethodRef));
                    break;
                case 1023:
                    r = Globals.TRUE;
                    break;
                case 1024:
                    r = Globals.FALSE;
                    break;
                case 1025:
                    r = Globals.TRUE;
                    break;
                case 1026:
                    r = Globals.FALSE;
                    break;
                case 1027:
                    r = Globals.FALSE;
                    break;
                // Part of the ApplyArrowType chain: evaluates Args then ExpLastArray on FunType
                // and branches again with 1023/1024, so the next step sees that property as TRUE
                // or FALSE.
                case 1028:
                    r = MUtils.theexecuting(
                            new Compound((Sexp)SymbolConstants.Args, new Compound((Sexp)SymbolConstants.ExpLastArray, (Compound)Compound.nil)),
                            env.lookupVariable(SymbolConstants.FunType))
                        .flatmap(new ifinternalfunction(1024, 1023, this, env, globals));
                    break;
                // Builds ArgsType without FillArgs: GetArgsTypes over Params, FunType's given
                // arguments and Sco, appended to nil and wrapped with StarMarker; the paired
                // branch 1030 goes through FillArgsTypes instead.
                case 1029:
                    r = env.setVariable(SymbolConstants.ArgsType,
                        env.lookupVariable(SymbolConstants.StarMarker).apply(
                            env.lookupVariable(SymbolConstants.GetArgsTypes).apply(
                                env.lookupVariable(SymbolConstants.Params).crossCons(
                                    MUtils.theexecuting(
                                        new Compound((Sexp)SymbolConstants.Args, new Compound((Sexp)SymbolConstants.GivenArgs, (Compound)Compound.nil)),
                                        env.lookupVariable(SymbolConstants.FunType))
                                    .crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil))),
                                null, globals)
                            .crossAppend((Flowable)Compound.nil),
                            null, globals));
                    break;
                case 1030:
                    r = FillArgsTypes(env, globals);
                    break;
                // No element-type mapping applies, so MyType becomes an empty-marker type built
                // from EmptyMarker with no arguments.
                case 1031:
                    r = env.setVariable(SymbolConstants.MyType,
                        env.lookupVariable(SymbolConstants.EmptyMarker).apply((Compound)Compound.nil, null, globals));
                    break;
                case 1032:
                    r = MapBangElementTypes(env, globals);
                    break;
                case 1033:
                    // The function type is used unchanged as the result type.
                    r = env.setVariable(SymbolConstants.MyType, env.lookupVariable(SymbolConstants.FunType));
                    break;
                case 1034:
                    // Third shape test: ArrayKeyword shape of FunTypeDeref, choosing between
                    // MapBangElementTypes (1032) and the empty type (1031).
                    r = IsBangArrayDerefType(env, globals).flatmap(new ifinternalfunction(1032, 1031, this, env, globals));
                    break;
                case 1035:
                    // Second shape test: checks FunType for BangOperator over an empty EmptyMarker
                    // term and continues with 1033/1034.
                    r = IsBangEmptyType(env, globals).flatmap(new ifinternalfunction(1034, 1033, this, env, globals));
                    break;
                case 1036:
                    r = MapDerefElementTypes(env, globals);
                    break;
                case 1037:
                    r = Globals.TRUE;
                    break;
                case 1038:
                    r = Globals.FALSE;
                    break;
                case 1039:
                    r = ApplyArrowType(env, globals);
                    break;
                case 1040:
                    // Starts the non-arrow path: tests FunTypeDeref for the ArrayKeyword shape,
                    // picking MapDerefElementTypes (1036) or the further tests under 1035.
                    r = IsArrayDerefType(env, globals).flatmap(new ifinternalfunction(1036, 1035, this, env, globals));
                    break;
                case 1041:
                    r = Globals.TRUE;
                    break;
                case 1042:
                    r = Globals.FALSE;
                    break;
                case 1043:
                    r = Globals.FALSE;
                    break;
                case 1044:
                    // Reads IsVariableFunc, which ApplyToScope defines before starting its chain,
                    // and checks it through DepsNoParenthesis via call label 4.
                    r = env.lookupVariable(SymbolConstants.IsVariableFunc)
                        .flatmap(new GenericInternalFunction(this, 4, new object[] { env, globals }));
                    break;
                case 1045:
                    // Runs the full call-type computation, which sets MyType on every path.
                    r = ComputeCallType(env, globals);
                    break;
                case 1046:
                    r = env.setVariable(SymbolConstants.MyType,
                        env.lookupVariable(SymbolConstants.EmptyMarker).apply((Compound)Compound.nil, null, globals));
                    break;
            }
            // Unknown labels return null.
            return r;
        }

        /// <summary>
        /// Body match for closure 3: the argument list must hold exactly one element that isType
        /// reports as a Scope, bound as Sco. For example (s) with s a scope gives a frame binding
        /// Sco to s, while an empty list, two elements or a non-scope give the empty stream.
        /// </summary>
        public Flowable MatchScopeArg(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(SymbolConstants.Scope, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(SymbolConstants.Sco, (Flowable)exp.car));
                else
                    return KStream.theEmptyStream;
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure 3. IsVariableFunc is defined and forced first because branch 1044 of the
        /// chain below looks it up. The chain compares MethodRef's ContextClassification with
        /// ConstructorName, and each later flatmap turns the previous boolean into the next test.
        /// Its last step either sets MyType to the empty type (1046) or runs ComputeCallType
        /// (1045). Every path stores into MyType, which is read back as the result.
        /// </summary>
        public Flowable ApplyToScope(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolConstants.IsVariableFunc,
                IsIdReference(env, globals).flatmap(new ifinternalfunction(1022, 1021, this, env, globals)))).forceAllSolutions();
            // forceAllSolutions runs the chain for its effect on MyType; the chain's own value is
            // discarded.
            env.lookupVariable(SymbolConstants.IsEqual).apply(
                    MUtils.the_sexecuting(SymbolConstants.ContextClassification, env.lookupVariable(SymbolConstants.MethodRef))
                        .crossCons(env.lookupVariable(SymbolConstants.ConstructorName).crossCons((Flowable)Compound.nil)),
                    null, globals)
                .flatmap(new ifinternalfunction(1042, 1041, this, env, globals))
                .flatmap(new ifinternalfunction(1044, 1043, this, env, globals))
                .flatmap(new ifinternalfunction(1046, 1045, this, env, globals))
                .forceAllSolutions();
            return env.lookupVariable(SymbolConstants.MyType);
        }

        /// <summary>
        /// The condition must already be a constant: a symbolic value throws UnknownErrorException.
        /// FALSE is not final here. The code falls back to StIsVariable on the handle that
        /// CalcHandle produces for MethodRef, and that result is checked by DepsParenthesis via
        /// call label 3. Any other constant is returned unchanged.
        /// </summary>
        public Flowable DepsNoParenthesis(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg == Globals.FALSE)
            {
                return env.lookupVariable(SymbolConstants.StIsVariable).apply(
                        MUtils.the_sexecuting(SymbolConstants.CalcHandle, env.lookupVariable(SymbolConstants.MethodRef))
                            .apply((Compound)Compound.nil, null, globals)
                            .crossCons((Flowable)Compound.nil),
                        null, globals)
                    .flatmap(new GenericInternalFunction(this, 3, new object[] { env, globals }));
            }
            else
                return arg;
        }

        /// <summary>
        /// Final constant check for the fallback result: a symbolic value throws, and FALSE or any
        /// other constant is returned as it is.
        /// </summary>
        public Flowable DepsParenthesis(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg == Globals.FALSE)
                return Globals.FALSE;
            else
                return arg;
        }

        /// <summary>
        /// The four definitions must run in this order, each forced before the next reads it: Proc
        /// is a clone of MethodRef whose context classification is then set to MethodName, FunType
        /// is Proc's type in scope Sco, and FunTypeDeref is derived from FunType.
        /// </summary>
        public Flowable ComputeCallType(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolConstants.Proc,
                MUtils.the_sexecuting(SymbolConstants.Clone, env.lookupVariable(SymbolConstants.MethodRef))
                    .apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.Proc))
                .apply(((Sexp)SymbolConstants.MethodName).crossCons((Flowable)Compound.nil), null, globals)
                .forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.FunType,
                MUtils.the_sexecuting(SymbolConstants.ToType, env.lookupVariable(SymbolConstants.Proc))
                    .apply(env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.FunTypeDeref,
                MUtils.the_sexecuting(SymbolConstants.DerefCont, env.lookupVariable(SymbolConstants.FunType))
                    .apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
            // The arrow test, passed through 1037/1038, picks either ApplyArrowType (1039) or the
            // further shape tests under 1040. Those are array-deref, then bang-of-empty, then
            // bang-array in turn.
            return IsArrowType(env, globals)
                .flatmap(new ifinternalfunction(1038, 1037, this, env, globals))
                .flatmap(new ifinternalfunction(1040, 1039, this, env, globals));
        }

        /// <summary>
        /// Tests the first solution of FunType for an ArrowMarker functor. Any argument list
        /// matches because the segment binding cannot fail, so an ArrowMarker term with zero or
        /// several arguments gives TRUE alike.
        /// </summary>
        public Flowable IsArrowType(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(SymbolConstants.FunType).getHead();
            if (MatchArrowType(head, PairFrame.nil, env, globals) != KStream.theEmptyStream)
                return Globals.TRUE;
            return Globals.FALSE;
        }

        /// <summary>
        /// wfeFunctorCheckExpression yields null when exp lacks the given functor; otherwise its
        /// result is cast to Compound and its cdr is taken as the argument list.
        /// </summary>
        public Flowable MatchArrowType(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.ArrowMarker)) != null)
                return MatchArrowTypeArgs(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchArrowTypeArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindArrowSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds S to a segment from exp to the end of the list, so this step always succeeds.
        /// </summary>
        public Flowable BindArrowSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.S,
                (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Same functor test as IsArrowType, but on FunTypeDeref with ArrayKeyword as the functor.
        /// </summary>
        public Flowable IsArrayDerefType(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(SymbolConstants.FunTypeDeref).getHead();
            if (MatchArrayDerefType(head, PairFrame.nil, env, globals) != KStream.theEmptyStream)
                return Globals.TRUE;
            return Globals.FALSE;
        }

        public Flowable MatchArrayDerefType(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.ArrayKeyword)) != null)
                return MatchArrayDerefArgs(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchArrayDerefArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindArrayDerefSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindArrayDerefSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.S,
                (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Sets MyType to the TypeKeyword member of FunTypeDeref, then maps a new closure 5 over
        /// Params with MapSegment. Closure 5 is built over this env, so Sco and the other variables
        /// it reads come from here.
        /// </summary>
        public Flowable MapDerefElementTypes(Environment env, Globals globals)
        {
            env.setVariable(SymbolConstants.MyType,
                MUtils.the_sexecuting(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.FunTypeDeref))).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.MapSegment).apply(
                new SpecialFormClosure(5, env, globals).crossCons(
                    env.lookupVariable(SymbolConstants.Params).crossCons((Flowable)Compound.nil)),
                null, globals);
        }

        /// <summary>
        /// Closure 5 accepts exactly one element, bound as XVariable; any other count fails the
        /// match.
        /// </summary>
        public Flowable MatchDerefElementArg(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolConstants.XVariable, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Types the element with ToTypeStar in scope Sco and calls that type's Joint with a type
        /// built from LongMarker with no arguments.
        /// </summary>
        public Flowable JoinDerefElementType(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(SymbolConstants.Joint,
                    env.lookupVariable(SymbolConstants.ToTypeStar).apply(
                        env.lookupVariable(SymbolConstants.XVariable).crossCons(
                            env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil)),
                        null, globals))
                .apply(env.lookupVariable(SymbolConstants.LongMarker).apply((Compound)Compound.nil, null, globals)
                    .crossCons((Flowable)Compound.nil), null, globals);
        }

        /// <summary>
        /// TRUE only when FunType's first solution is BangOperator applied to exactly one argument,
        /// and that argument is EmptyMarker with no arguments.
        /// </summary>
        public Flowable IsBangEmptyType(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(SymbolConstants.FunType).getHead();
            if (MatchBangType(head, PairFrame.nil, env, globals) != KStream.theEmptyStream)
                return Globals.TRUE;
            return Globals.FALSE;
        }

        public Flowable MatchBangType(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.BangOperator)) != null)
                return MatchBangArgs(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Requires exactly one argument, which must itself pass MatchEmptyType.
        /// </summary>
        public Flowable MatchBangArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchEmptyType(exp.car, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchEmptyType(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.EmptyMarker)) != null)
                return MatchEmptyArgs(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// EmptyMarker must have no arguments; on success the incoming frame passes through without
        /// new bindings.
        /// </summary>
        public Flowable MatchEmptyArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same ArrayKeyword test on FunTypeDeref as IsArrayDerefType; it is reached on a later
        /// branch of the chain, after the bang-of-empty test.
        /// </summary>
        public Flowable IsBangArrayDerefType(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(SymbolConstants.FunTypeDeref).getHead();
            if (MatchBangArrayDerefType(head, PairFrame.nil, env, globals) != KStream.theEmptyStream)
                return Globals.TRUE;
            return Globals.FALSE;
        }

        public Flowable MatchBangArrayDerefType(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.ArrayKeyword)) != null)
                return MatchBangArrayDerefArgs(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchBangArrayDerefArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindBangArrayDerefSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindBangArrayDerefSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.S,
                (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Same steps as MapDerefElementTypes, but maps closure 4, whose element join is built the
        /// same way as closure 5's.
        /// </summary>
        public Flowable MapBangElementTypes(Environment env, Globals globals)
        {
            env.setVariable(SymbolConstants.MyType,
                MUtils.the_sexecuting(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.FunTypeDeref))).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.MapSegment).apply(
                new SpecialFormClosure(4, env, globals).crossCons(
                    env.lookupVariable(SymbolConstants.Params).crossCons((Flowable)Compound.nil)),
                null, globals);
        }

        /// <summary>
        /// Closure 4 accepts exactly one element, bound as XVariable.
        /// </summary>
        public Flowable MatchBangElementArg(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolConstants.XVariable, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable JoinBangElementType(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(SymbolConstants.Joint,
                    env.lookupVariable(SymbolConstants.ToTypeStar).apply(
                        env.lookupVariable(SymbolConstants.XVariable).crossCons(
                            env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil)),
                        null, globals))
                .apply(env.lookupVariable(SymbolConstants.LongMarker).apply((Compound)Compound.nil, null, globals)
                    .crossCons((Flowable)Compound.nil), null, globals);
        }

        /// <summary>
        /// Builds the call type for an arrow-shaped FunType. SetPlusArgs first rewrites FunType's
        /// arguments when they have the plus shape, and ArgsType is defined as nil before the
        /// chain. The chain compares the segment lengths of Params and of FunType's given
        /// arguments, checks ExpLastArray via 1028, and ends in FillArgsTypes (1030) or the
        /// GetArgsTypes branch (1029). Either one stores ArgsType.
        /// </summary>
        public Flowable ApplyArrowType(Environment env, Globals globals)
        {
            SetPlusArgs(env, globals).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.ArgsType, (Flowable)Compound.nil)).forceAllSolutions();
            env.lookupVariable(SymbolConstants.IsEqual).apply(
                    env.lookupVariable(SymbolConstants.SegmentLength).apply(
                            env.lookupVariable(SymbolConstants.Params).crossCons((Flowable)Compound.nil), null, globals)
                        .crossCons(env.lookupVariable(SymbolConstants.SegmentLength).apply(
                                MUtils.theexecuting(
                                        new Compound((Sexp)SymbolConstants.Args, new Compound((Sexp)SymbolConstants.GivenArgs, (Compound)Compound.nil)),
                                        env.lookupVariable(SymbolConstants.FunType))
                                    .crossCons((Flowable)Compound.nil), null, globals)
                            .crossCons((Flowable)Compound.nil)),
                    null, globals)
                .flatmap(new ifinternalfunction(1026, 1025, this, env, globals))
                .flatmap(new ifinternalfunction(1028, 1027, this, env, globals))
                .flatmap(new ifinternalfunction(1030, 1029, this, env, globals))
                .forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.CallType,
                env.lookupVariable(SymbolConstants.ArrowMarker).apply(
                    env.lookupVariable(SymbolConstants.ArgsType).crossCons(
                        env.lookupVariable(SymbolConstants.BangOperator).apply(
                                env.lookupVariable(SymbolConstants.Variant).crossCons((Flowable)Compound.nil), null, globals)
                            .crossCons((Flowable)Compound.nil)),
                    null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.CallJoint,
                MUtils.the_sexecuting(SymbolConstants.Joint, env.lookupVariable(SymbolConstants.FunType))
                    .apply(env.lookupVariable(SymbolConstants.CallType).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();
            // CallType is an ArrowMarker type from ArgsType to BangOperator of Variant. FunType
            // has been joined with it into CallJoint. Here the joint's Args are written back into
            // FunType before MyType is taken from CallType's Obj member.
            MUtils.the_sexecuting(SymbolConstants.SetArgs, env.lookupVariable(SymbolConstants.FunType))
                .apply(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.CallJoint))
                    .crossCons((Flowable)Compound.nil), null, globals)
                .forceAllSolutions();
            return env.setVariable(SymbolConstants.MyType,
                MUtils.the_sexecuting(SymbolConstants.Obj, env.lookupVariable(SymbolConstants.CallType)));
        }

        /// <summary>
        /// Two passes over ArgsType: first the per-parameter types from GetArgsTypes over Params,
        /// the given arguments and Sco. Then FillArgs combines those types with the given
        /// arguments. The second setVariable reads the value the first stored, which is why the
        /// first is forced.
        /// </summary>
        public Flowable FillArgsTypes(Environment env, Globals globals)
        {
            env.setVariable(SymbolConstants.ArgsType,
                env.lookupVariable(SymbolConstants.GetArgsTypes).apply(
                    env.lookupVariable(SymbolConstants.Params).crossCons(
                        MUtils.theexecuting(
                                new Compound((Sexp)SymbolConstants.Args, new Compound((Sexp)SymbolConstants.GivenArgs, (Compound)Compound.nil)),
                                env.lookupVariable(SymbolConstants.FunType))
                            .crossCons(env.lookupVariable(SymbolConstants.Sco).crossCons((Flowable)Compound.nil))),
                    null, globals)).forceAllSolutions();
            return env.setVariable(SymbolConstants.ArgsType,
                env.lookupVariable(SymbolConstants.StarMarker).apply(
                    env.lookupVariable(SymbolConstants.FillArgs).apply(
                            env.lookupVariable(SymbolConstants.ArgsType).crossCons(
                                MUtils.theexecuting(
                                        new Compound((Sexp)SymbolConstants.Args, new Compound((Sexp)SymbolConstants.GivenArgs, (Compound)Compound.nil)),
                                        env.lookupVariable(SymbolConstants.FunType))
                                    .crossCons((Flowable)Compound.nil)),
                            null, globals)
                        .crossAppend((Flowable)Compound.nil),
                    null, globals));
        }

        /// <summary>
        /// If the first solution of FunType's Args is a PlusMarker term containing a StarMarker
        /// element, the first match's frame is adjoined. FunType's args are then set to the
        /// one-element list holding that starred element (A). Without a match nothing is changed
        /// and nil is returned.
        /// </summary>
        public Flowable SetPlusArgs(Environment env, Globals globals)
        {
            Sexp head = MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.FunType)).getHead();
            Flowable bindings;
            if ((bindings = MatchPlusArgs(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)(object)bindings.getHead());
                return MUtils.the_sexecuting(SymbolConstants.SetArgs, env.lookupVariable(SymbolConstants.FunType))
                    .apply(env.lookupVariable(SymbolConstants.A).crossCons((Flowable)Compound.nil), null, globals);
            }
            return Compound.nil;
        }

        public Flowable MatchPlusArgs(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.PlusMarker)) != null)
                return MatchPlusSegment(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchPlusSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return Deps_ts_loop(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Segment search over the plus arguments. S is bound to the prefix from isegment up to
        /// exp, starting empty, and each step tries MatchArgsTail at the current position. The
        /// SegmentAtom bound to S is extended by setEnd as exp advances, so at a match it covers
        /// exactly the elements before it. On the first match the result is interleaved with a
        /// promise (call label 2) that restarts one element later, giving later matches lazily. For
        /// example, for (a s b t) with s and t StarMarker terms, the first solution has S=(a), A=s,
        /// T=(b t), and the promise yields S=(a s b), A=t, T=().
        /// </summary>
        public Flowable Deps_ts_loop(Compound exp, Compound isegment, Frame cframe, Environment env, Globals globals)
        {
            // The frame from before S is bound, kept for the promise so the restarted search binds
            // its own S.
            Frame frame = cframe;
            Flowable result;
            SegmentAtom segment = new SegmentAtom(isegment, exp);
            cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)segment));

            for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
            {
                if ((result = MatchArgsTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result.interleave(new GenericPromise(this, 2,
                        new object[] { exp, isegment, frame, env, globals }));
            }
            return MatchArgsTail(exp, cframe, env, globals);
        }

        /// <summary>
        /// Requires a non-empty list whose first element is a StarMarker term; call label 1 then
        /// binds T to the remaining elements.
        /// </summary>
        public Flowable MatchArgsTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                return MatchStarElement(exp.car, cframe, env, globals)
                    .flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Reached from call label 1 with the list after the starred element.
        /// </summary>
        public Flowable DepsList(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTailSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.T,
                (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// On a StarMarker match, which binds R to the term's arguments, call label 0 binds A to
        /// the whole element.
        /// </summary>
        public Flowable MatchStarElement(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchStarArg(exp, cframe, env, globals)
                .flatmap(new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
        }

        public Flowable Deps(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.A, (Flowable)exp));
        }

        public Flowable MatchStarArg(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.StarMarker)) != null)
                return MatchStarSegment(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchStarSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindRestSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// R covers all arguments of the StarMarker term.
        /// </summary>
        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.RSymbol,
                (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// TRUE when MethodRef's first solution is an IdMarker term with exactly one argument.
        /// </summary>
        public Flowable IsIdReference(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(SymbolConstants.MethodRef).getHead();
            if (MatchIdReference(head, PairFrame.nil, env, globals) != KStream.theEmptyStream)
                return Globals.TRUE;
            return Globals.FALSE;
        }

        public Flowable MatchIdReference(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.IdMarker)) != null)
                return MatchIdArgs(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchIdArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return cframe;
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of closure 2: returns the current TSelf value.
        /// </summary>
        public Flowable GetSelf(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.TSelf);
        }

        /// <summary>
        /// Closure 1 accepts exactly one argument, bound as Me; any other count fails.
        /// </summary>
        public Flowable MatchSelfArg(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolConstants.Me, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable SetSelf(Environment env, Globals globals)
        {
            // Body of closure 1: assigns the bound Me value to TSelf and returns what setVariable
            // yields.
            return env.setVariable(SymbolConstants.TSelf, env.lookupVariable(SymbolConstants.Me));
        }

        /// <summary>
        /// Body of closure 0: tests TypeKeyword with IsNull and branches either to 1020 (compute
        /// through CalcType and store) or to 1019 (return the stored value).
        /// </summary>
        public Flowable ComputeType(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.IsNull).apply(
                    env.lookupVariable(SymbolConstants.TypeKeyword).crossCons((Flowable)Compound.nil), null, globals)
                .flatmap(new ifinternalfunction(1020, 1019, this, env, globals));
        }

        /// <summary>
        /// Matches args against the pattern for this closureid, adjoins the match frame to env and
        /// runs the body in that environment. When the match fails the fallback depends on exp:
        /// CallXOperator gives the empty stream, any other SymbolAtom is returned as the result,
        /// and anything else throws OutOfTheLanguageException. For example, closure 1 applied to an
        /// empty list with exp a plain symbol returns that symbol.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable bindings = null;
            switch (closureid)
            {
                case 0:
                    // Closures 0 and 2 accept only an empty argument list; the body still runs
                    // with an empty frame adjoined to env.
                    if (args == Compound.nil)
                    {
                        bindings = PairFrame.nil;
                        result = ComputeType(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    }
                    else bindings = KStream.theEmptyStream;
                    break;
                case 1:
                    bindings = MatchSelfArg(args, env, globals);
                    if (bindings != KStream.theEmptyStream)
                        result = SetSelf(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        bindings = PairFrame.nil;
                        result = GetSelf(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    }
                    else bindings = KStream.theEmptyStream;
                    break;
                case 3:
                    bindings = MatchScopeArg(args, env, globals);
                    if (bindings != KStream.theEmptyStream)
                        result = ApplyToScope(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
                case 4:
                    bindings = MatchBangElementArg(args, env, globals);
                    if (bindings != KStream.theEmptyStream)
                        result = JoinBangElementType(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
                case 5:
                    bindings = MatchDerefElementArg(args, env, globals);
                    if (bindings != KStream.theEmptyStream)
                        result = JoinDerefElementType(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
            }

            if (bindings == KStream.theEmptyStream)
            {
                if (exp == SymbolConstants.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
