/*
 * Defines matcher properties and a type constructor for an s-expression evaluator, and each of
 * them registers itself in the given environment when constructed. Each property's smatch returns
 * the empty frame as its single solution when the expression passes a shape or type test, and the
 * empty stream otherwise. TypeDefinition matches a three-part form, binding its parts to
 * Conditional, TrueExpression and FalseExpression. Its execbody installs the variables and
 * TypeRuleClosure instances that later calls read and write. The closures share state only through
 * environment variables such as TypeKeyword and TSelf, which execbody defines before the closures
 * that use them.
 */
namespace Zenletia.PHPCA.Closures6 {
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    /// <summary>
    /// Accepts an expression only when AMHelper reports it is of type VjReference, although the
    /// property registers itself under VjExpression.
    /// </summary>
    [Serializable()]
    public class TypeMarkerProperty : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
        /// <summary>
        /// Defining VjExpression in e as this instance is the whole registration, so constructing
        /// the object is enough; TypeDefinition's constructor defines the same symbol.
        /// </summary>
        public TypeMarkerProperty(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
            this.env = e;
            this.globals = g;
            this.type = WellKnownSymbols.VjExpression;
            this.env.defineVariable(WellKnownSymbols.VjExpression, this);
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Flowable result = null;
            Frame frame = PairFrame.nil;
            if ((!AMHelper.isType(WellKnownSymbols.VjReference, exp, env, globals))) {
                return KStream.theEmptyStream;
            }
            // A successful match adds no bindings: PairFrame.nil serves as a one-solution stream,
            // while a failed match is the empty stream.
            result = frame;
            return result;
        }
    }
    /// <summary>
    /// Matches expressions headed by DollarId that carry exactly one argument, and registers itself
    /// under VjNamesReference.
    /// </summary>
    [Serializable()]
    public class SingleElementProperty : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
        public SingleElementProperty(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
            this.env = e;
            this.globals = g;
            this.type = WellKnownSymbols.VjNamesReference;
            this.env.defineVariable(WellKnownSymbols.VjNamesReference, this);
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Flowable result = null;
            Frame frame = PairFrame.nil;
            result = CheckSingleElement(exp, frame, env, globals);
            return result;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A null result from wfeFunctorCheckExpression rejects exp. Otherwise exp is replaced
            // by that result and treated as a Compound whose cdr is the argument list checked
            // next.
            if (((exp = (Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(WellKnownSymbols.DollarId))) as Sexp)) != null)) {
                return ValidateSingleElement(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Exactly one argument passes. For (x) the cdr is nil and cframe is returned
            // unchanged, while () and (x y) give the empty stream.
            if ((exp != Compound.nil
                        && (exp.cdr == Compound.nil))) {
                return cframe;
            }
            return KStream.theEmptyStream;
        }
    }
    /// <summary>
    /// Uses the same registration symbol as SingleElementProperty, but matches DollarDot-headed
    /// expressions with two arguments.
    /// </summary>
    [Serializable()]
    public class TypedPairProperty : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
        public TypedPairProperty(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
            this.env = e;
            this.globals = g;
            this.type = WellKnownSymbols.VjNamesReference;
            this.env.defineVariable(WellKnownSymbols.VjNamesReference, this);
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Flowable result = null;
            Frame frame = PairFrame.nil;
            result = CheckTypedPair(exp, frame, env, globals);
            return result;
        }
        /// <summary>
        /// Mirrors CheckSingleElement with the DollarDot functor, handing the argument list on to
        /// ValidateTypedPair.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypedPair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp = (Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(WellKnownSymbols.DollarDot))) as Sexp)) != null)) {
                return ValidateTypedPair(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateTypedPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Length 2 is required, as in (a b). Only the first element is type-checked against
            // VjNamesReference; the second is accepted as is.
            if ((exp.Length() == 2)) {
                if ((!AMHelper.isType(WellKnownSymbols.VjNamesReference, exp.car, env, globals))) {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }
    }
    /// <summary>
    /// A type constructor whose match splits a three-element argument list and whose execbody
    /// populates the type's environment.
    /// </summary>
    [Serializable()]
    public class TypeDefinition : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
        /// <summary>
        /// The base receives DollarQuestion, and the instance is also defined under VjExpression in
        /// e.
        /// </summary>
        public TypeDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : 
                base(WellKnownSymbols.DollarQuestion) {
            this.env = e;
            this.globals = g;
            this.type = WellKnownSymbols.VjExpression;
            e.defineVariable(WellKnownSymbols.VjExpression, this);
        }
        /// <summary>
        /// Defines functor in env as a fresh TypeDefinition built over that same env, and returns
        /// the stream defineVariable yields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable RegisterTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.defineVariable(functor, new TypeDefinition(env, globals));
        }
        /// <summary>
        /// The order matters, because the Myself call below looks up a variable that
        /// DefineTypeRules creates. Each step's stream is drained with forceAllSolutions before the
        /// next step runs.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            this.DefineMatchRule(env, globals).forceAllSolutions();
            this.DefineTypeRules(env, globals).forceAllSolutions();
            // Applies Myself (TypeRuleClosure id 1) to a one-element list holding Self's value,
            // which stores that value in TSelf through the Me binding.
            env.lookupVariable(WellKnownSymbols.Myself).apply(env.lookupVariable(WellKnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // ToStringName gets closure id 3. ToType, CalcType and Trans are RuleClosure2
            // instances with ids 0, 1 and 2, and CalcType is the one that label 328 in ifmethod
            // applies.
            env.defineVariable(WellKnownSymbols.ToStringName, new TypeRuleClosure(3, env, globals));
            env.defineVariable(WellKnownSymbols.ToType, new RuleClosure2(0, env, globals));
            env.defineVariable(WellKnownSymbols.CalcType, new RuleClosure2(1, env, globals));
            env.defineVariable(WellKnownSymbols.Trans, new RuleClosure2(2, env, globals));
        }
        /// <summary>
        /// TSelf and MyType start as nil. Myself (id 1) later sets TSelf, and Clone (id 2) reads it
        /// back.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.defineVariable(WellKnownSymbols.TSelf, Compound.nil).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.Myself, new TypeRuleClosure(1, env, globals)).forceAllSolutions();
            env.defineVariable(WellKnownSymbols.MyType, Compound.nil).forceAllSolutions();
            return env.defineVariable(WellKnownSymbols.Clone, new TypeRuleClosure(2, env, globals));
        }
        /// <summary>
        /// TypeKeyword starts as nil, and GetExpType (id 0) either reads it or fills it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineMatchRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.defineVariable(WellKnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
            return env.defineVariable(WellKnownSymbols.GetExpType, new TypeRuleClosure(0, env, globals));
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            // Exactly three elements are required. For (c t f), Conditional is bound to c,
            // TrueExpression to t and FalseExpression to f, with each step advancing exp by one
            // cdr; any other length gives the empty stream.
            if ((exp.Length() == 3)) {
                frame = frame.addBinding(new Binding(WellKnownSymbols.Conditional, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(WellKnownSymbols.TrueExpression, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(WellKnownSymbols.FalseExpression, exp.car));
                exp = exp.cdr;
                return frame;
            }
            return KStream.theEmptyStream;
        }
    }
    /// <summary>
    /// The closureid chosen at construction, 0 to 3, picks the body that apply runs. The captured
    /// env is passed to the base, and globals is not kept.
    /// </summary>
    [Serializable()]
    public class TypeRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        private int closureid = 0;
        public TypeRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        /// <summary>
        /// Called back with the two labels that ExpandVariables hands to ifinternalfunction; any
        /// other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Flowable result = null;
            switch (label) {
                // Returns the value currently stored in TypeKeyword.
                case 327:
                    result = env.lookupVariable(WellKnownSymbols.TypeKeyword);
                    break;
                // Applies CalcType with no arguments, stores the result in TypeKeyword, and
                // returns the stream from setVariable.
                case 328:
                    result = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply(Compound.nil, null, globals));
                    break;
            }
            return result;
        }
        /// <summary>
        /// args is the argument list for the call, and exp is consulted only when args does not fit
        /// the arity of the chosen closure.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Flowable result = null;
            Flowable s = null;
            // Each case adjoins a frame to the captured env and runs its body there. The frame is
            // empty for the zero-argument ids and holds Me for id 1.
            switch (this.closureid) {
                // Ids 0, 2 and 3 take no arguments; a non-empty args sets s to the empty stream
                // and leaves result unset.
                case 0:
                    if ((args == Compound.nil)) {
                        s = PairFrame.nil;
                        result = this.ExpandVariables((this.env.adjoin(((Frame)(s.getHead()))) as Zenletia.Kablok.Runtime.evaluator.environments.Environment), globals);
                    }
                    else {
                        s = KStream.theEmptyStream;
                    }
                    break;
                // Id 1 takes exactly one argument; for any other count BindSingleArgument returns
                // the empty stream and the body is skipped.
                case 1:
                    s = this.BindSingleArgument(args, this.env, globals);
                    if ((s != KStream.theEmptyStream)) {
                        result = this.StoreCurrentBinding((this.env.adjoin(((Frame)(s.getHead()))) as Zenletia.Kablok.Runtime.evaluator.environments.Environment), globals);
                    }
                    break;
                case 2:
                    if ((args == Compound.nil)) {
                        s = PairFrame.nil;
                        result = this.LookupCurrentFrame((this.env.adjoin(((Frame)(s.getHead()))) as Zenletia.Kablok.Runtime.evaluator.environments.Environment), globals);
                    }
                    else {
                        s = KStream.theEmptyStream;
                    }
                    break;
                case 3:
                    if ((args == Compound.nil)) {
                        s = PairFrame.nil;
                        result = this.BuildMatchCondition((this.env.adjoin(((Frame)(s.getHead()))) as Zenletia.Kablok.Runtime.evaluator.environments.Environment), globals);
                    }
                    else {
                        s = KStream.theEmptyStream;
                    }
                    break;
            }
            // On an arity mismatch there are three outcomes. If exp is CallXOperator the call
            // yields no solutions, a SymbolAtom exp is returned unchanged, and anything else
            // raises OutOfTheLanguageException.
            if ((s == KStream.theEmptyStream)) {
                if ((exp
                            == WellKnownSymbols.CallXOperator)) {
                    result = KStream.theEmptyStream;
                }
                else {
                    if ((exp is SymbolAtom)) {
                        result = exp;
                    }
                    else {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Body of id 2 (Clone), which returns TSelf as seen from the call environment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupCurrentFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(WellKnownSymbols.TSelf);
        }
        /// <summary>
        /// Body of id 1 (Myself), which gives TSelf the argument that BindSingleArgument bound to
        /// Me.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreCurrentBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.setVariable(WellKnownSymbols.TSelf, env.lookupVariable(WellKnownSymbols.Me));
        }
        /// <summary>
        /// For (x) this returns a frame binding Me to x, while () or (x y) return the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            if ((exp != Compound.nil
                        && (exp.cdr == Compound.nil))) {
                frame = frame.addBinding(new Binding(WellKnownSymbols.Me, exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of id 0 (GetExpType). IsNull is applied to TypeKeyword's value, and its result
        /// stream is flat-mapped through ifinternalfunction, which calls back ifmethod with label
        /// 328 or 327. TypeKeyword is therefore either computed through CalcType and stored, or
        /// returned as already stored.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandVariables(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(328, 327, this, env, globals));
        }
        /// <summary>
        /// Body of id 3 (ToStringName). ToStringMarker is applied separately to Conditional,
        /// TrueExpression and FalseExpression. StringAppend then joins five pieces in order:
        /// condition, QuestionMarkSpace, true part, TypeSeparator, false part.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildMatchCondition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(WellKnownSymbols.StringAppend).apply(env.lookupVariable(WellKnownSymbols.ToStringMarker).apply(env.lookupVariable(WellKnownSymbols.Conditional).crossCons(Compound.nil), null, globals).crossCons(((Sexp)(SexpLiterals.QuestionMarkSpace)).crossCons(env.lookupVariable(WellKnownSymbols.ToStringMarker).apply(env.lookupVariable(WellKnownSymbols.TrueExpression).crossCons(Compound.nil), null, globals).crossCons(((Sexp)(SexpLiterals.TypeSeparator)).crossCons(env.lookupVariable(WellKnownSymbols.ToStringMarker).apply(env.lookupVariable(WellKnownSymbols.FalseExpression).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))))), null, globals);
        }
    }
}
