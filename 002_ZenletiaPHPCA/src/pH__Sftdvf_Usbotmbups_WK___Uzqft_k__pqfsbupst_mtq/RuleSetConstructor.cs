/*
 * Registers a type constructor in an interpreter environment and, when its body runs, binds a
 * group of rule symbols to closure objects and empty-list initial values.
 * RuleSetConstructor.execbody makes these bindings in a fixed order, because DefineMatchRules
 * immediately calls the Myself closure that DefineSearchRules binds. RuleClosure is a closure
 * whose integer id selects one of four rule bodies in apply. Each body first matches the argument
 * list into a frame of bindings, then evaluates in the closure's environment extended with that
 * frame, calling other functions that are bound by symbol, such as TotypeStar, UpdateOper and
 * TyperHighestNumericType. When the arguments do not match, apply returns either the empty stream
 * or the call's symbol, or it throws OutOfTheLanguageException.
 */
#pragma warning disable 109
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    #region RuleSetConstructor
    /// <summary>
    /// A TypeConstructor named by the DollarMinus symbol. Constructing it binds VjExpression to the
    /// new instance. Its execbody adds the rule bindings to the environment passed to execbody, so
    /// they are shared with every other user of that environment.
    /// </summary>
    [Serializable()]
    public class RuleSetConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// Binds functor in env to a new RuleSetConstructor built over the same env and globals,
        /// and returns what defineVariable returns. The constructor also binds VjExpression in env,
        /// so after this call functor and VjExpression name the same object.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Register(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom
        functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env, Zenletia.Kablok.Runtime.evaluator.Globals
        globals) => env.defineVariable(functor, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleSetConstructor(env,
        globals))));
        /// <summary>
        /// Runs the definition steps in a required order. DefineMatchRules calls the Myself
        /// closure, which exists only after DefineSearchRules has run, so swapping those two calls
        /// would leave its lookup without that binding. Each step's returned stream is forced
        /// before the next step starts.
        /// </summary>
        public override void execbody(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment
            env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            DefineInitRules(
                env,
                globals).forceAllSolutions();
            DefineSearchRules(
                env,
                globals).forceAllSolutions();
            // CalcType receives VariableClosure id 3. Together with GetExpType (0), Myself (1) and
            // Clone (2), this completes the ids 0 to 3.
            env.defineVariable(KnownSymbols.CalcType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
                VariableClosure(3, env,
                globals))));
            DefineMatchRules(
                env,
                globals).forceAllSolutions();
            // Trans receives RuleClosure2 id 3, after DefineMatchRules has bound ids 0 to 2 to
            // TostringName, UpdateOper and ToType.
            env.defineVariable(KnownSymbols.Trans, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
                RuleClosure2(3, env,
                globals))));
        }
        /// <summary>
        /// Calls Myself with the current value of Self as its only argument and forces the result,
        /// keeping only the effects of the call. It then binds TostringName, UpdateOper and ToType
        /// to RuleClosure2 ids 0, 1 and 2. Myself and Self must both already be bound in env;
        /// Myself is bound by DefineSearchRules. Returns the stream from the final defineVariable
        /// call.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        DefineMatchRules(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Applying crossCons to Self's value and Compound.nil builds the one-element argument
            // list (Self), and null is passed as the expression argument.
            env.lookupVariable(KnownSymbols.Myself).apply(
            env.lookupVariable(KnownSymbols.Self).crossCons(
            (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
            (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.TostringName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
            RuleClosure2(0, env, globals)))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.UpdateOper, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
            RuleClosure2(1, env, globals)))))).forceAllSolutions();
            // The ToType binding comes last, and execbody forces the stream its defineVariable
            // call returns.
            return env.defineVariable(KnownSymbols.ToType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
            RuleClosure2(2, env, globals))));
        }
        /// <summary>
        /// Binds TSelf and MyType to the empty list as initial values, and binds Myself and Clone
        /// to VariableClosure ids 1 and 2. Each binding's stream is forced before the next one is
        /// made, except the last, which is returned for the caller to force.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        DefineSearchRules(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.TSelf, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.Myself, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
            VariableClosure(1, env, globals)))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.MyType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))).forceAllSolutions();
            return env.defineVariable(KnownSymbols.Clone, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
                VariableClosure(2, env, globals))));
        }
        /// <summary>
        /// Binds TypeKeyword to the empty list and GetExpType to VariableClosure id 0. Because
        /// execbody calls this first, these two names are in place before any other rule binding is
        /// made.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        DefineInitRules(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.TypeKeyword, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))).forceAllSolutions();
            return env.defineVariable(KnownSymbols.GetExpType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new
                VariableClosure(0, env, globals))));
        }
        /// <summary>
        /// Accepts only a one-element argument list and returns a frame that binds Expression to
        /// that element. An empty list, or one with two or more elements, yields the empty stream.
        /// For example, (a) gives the frame {Expression: a}, while for (a b) exp.cdr is not nil and
        /// nothing is bound.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        match(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            // The nil test comes first, so exp.cdr is never read on the empty list.
            if ((!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)))
            {
                // Matching starts from the empty PairFrame, and addBinding returns the extended
                // frame that becomes the single result.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                KnownSymbols.Expression, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Passes DollarMinus to the base constructor, stores e and g in the inherited env and
        /// globals fields, sets type to VjExpression, and binds VjExpression in e to this instance,
        /// so that symbol resolves to the constructor as soon as the object exists.
        /// </summary>
        public RuleSetConstructor(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        e,
        Zenletia.Kablok.Runtime.evaluator.Globals g) : 
                base(KnownSymbols.DollarMinus)
        {
            this.env = e;
            this.globals = g;
            this.type = KnownSymbols.VjExpression;
            e.defineVariable(KnownSymbols.VjExpression, this);
        }
    }
    #endregion
    #region RuleClosure
    /// <summary>
    /// A closure with four rule bodies selected by closureid. Each body pairs a matcher, which
    /// turns the argument list into a frame or the empty stream, with a builder that runs in env
    /// adjoined with that frame. ifmethod supplies the branch results used by
    /// ApplyInternalFunctions.
    /// </summary>
    [Serializable()]
    public class RuleClosure : ClosureAtom
    {
        /// <summary>
        /// Maps the branch labels used by ApplyInternalFunctions to results: 631 and 633 give TRUE,
        /// 632 gives FALSE, and 634 applies the function that MUtils.the_sexecuting returns for
        /// Joint and the value of OpType to the single argument AddType. Any other label leaves
        /// resultado null, and null is returned.
        /// </summary>
        public override Flowable ifmethod(int
        label, Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            resultado = null;
            
            switch (label)
            {
                case 633:
                    resultado = Globals.TRUE;
                    break;
                
                // OpType and AddType are bound by BindRuleParts, so this label needs an env that
                // carries that frame.
                case 634:
                    resultado =
                    Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting
                    (KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(
                    env.lookupVariable(KnownSymbols.AddType).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
                    (
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals);
                    break;
                
                case 631:
                    resultado = Globals.TRUE;
                    break;
                
                case 632:
                    resultado = Globals.FALSE;
                    break;
            }
            return resultado;
        }
        /// <summary>
        /// Succeeds with an empty frame when the argument list has exactly one element that either
        /// equals the CSharp symbol or is a typed expression whose inner expression equals it.
        /// Everything else yields the empty stream. No bindings are made, so a match only decides
        /// whether case 3 of apply goes ahead.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        MatchSymbolPattern(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            if ((!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)))
            {
                // The bare symbol is checked first. The element is examined as a typed expression
                // only when that check fails, and getExpression is reached only after
                // typedExpressionp returns true.
                if (!exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(KnownSymbols.CSharp))))
                {
                    if (!(
                    exp.car.typedExpressionp() && exp.car.getExpression().equalp
                    (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(KnownSymbols.CSharp)))))
                    {
                        return KStream.theEmptyStream;
                    }
                }
                
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Calls PercentMinus with two arguments. The first is ForceType applied to the result of
        /// calling DollarDouble with no arguments, followed by the value of LeftSide; the second is
        /// the same with RightSide. DollarDouble is therefore called once for each side. The frame
        /// from MatchSymbolPattern binds neither LeftSide nor RightSide, so both come from env's
        /// enclosing frames.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BuildCombinedCheck(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.PercentMinus).apply(
        env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarDouble).apply
        ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null),
        globals).crossCons(
        env.lookupVariable(KnownSymbols.LeftSide).crossCons(
        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
        .nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null),
        globals).crossCons(
        env.lookupVariable(KnownSymbols.ForceType).apply(
        env.lookupVariable(KnownSymbols.DollarDouble).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
        .nil),
        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null),
        globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(
        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
        .nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null),
        globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),
        (
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals);
        /// <summary>
        /// Calls TypeArithmeticExpQuestion with the three arguments LeftSide, RightSide and
        /// Globals.FALSE, built by nested crossCons ending in Compound.nil. Both side values are
        /// looked up in the enclosing environment, since case 2 of apply adjoins only an empty
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BuildFalseAssertion(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.TypeArithmeticExpQuestion).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(
        env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals
        .FALSE)).crossCons(
        ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))),
        (
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals);
        /// <summary>
        /// Matches a one-element list whose element AMHelper.isType accepts as a Scope, and binds
        /// that element to Sco. An element of the wrong type, an empty list or a longer list yields
        /// the empty stream. This Sco binding is what every lookup of Sco in ExpandRule reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        MatchTypedArgument(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            if ((!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)))
            {
                // The type test runs only after the list shape has been confirmed, so exp.car is
                // always the single argument.
                if (AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
                {
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Computes each side's type within scope Sco, takes the higher numeric type of the two,
        /// writes each side's type back through UpdateOper, and returns the combined type. Order
        /// matters here: each Tmp binding reads the Op type defined just before it, and MyType must
        /// be set before the final lookup returns it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ExpandRule(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.Op1Type,
            env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(
            env.lookupVariable(KnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
            .nil))),
            (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.TmpOp1Type, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ResolveAlternateHead(
            env, globals)))))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.Op2Type,
            env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(
            env.lookupVariable(KnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
            .nil))),
            (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(
            KnownSymbols.TmpOp2Type, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(
            ResolveHead(env, globals)))))).forceAllSolutions();
            // The resolved TmpOp1Type and TmpOp2Type are compared, not the raw Op types. For a
            // side whose type head is a two-argument ColonArrow form, the second argument is
            // therefore the one compared. MyType is assigned with setVariable rather than defined,
            // so the value goes to a MyType binding already visible from env.
            env.setVariable(KnownSymbols.MyType,
            env.lookupVariable(KnownSymbols.TyperHighestNumericType).apply(env.lookupVariable(KnownSymbols.TmpOp1Type).crossCons
            (
            env.lookupVariable(KnownSymbols.TmpOp2Type).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
            .nil))), (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)).forceAllSolutions();
            ((
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            // Passes Sco, LeftSide, the full Op1Type (not the resolved TmpOp1Type) and the result
            // of calling ColonInteger with no arguments to UpdateOper, forcing the call for its
            // effects.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(
            env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(
            env.lookupVariable(KnownSymbols.ColonInteger).apply
            ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
            (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null),
            globals).crossCons(
            ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
            .nil)))))), (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).
            forceAllSolutions();
            // Performs the same update for the right side, using RightSide and Op2Type.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(
            env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(
            env.lookupVariable(KnownSymbols.ColonInteger).apply
            ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
            (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null),
            globals).crossCons(
            ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
            .nil)))))), (
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals).
            forceAllSolutions();
            // Returns the type stored in MyType above, read back through env.
            return env.lookupVariable(KnownSymbols.MyType);
        }
        /// <summary>
        /// Resolves the head of Op2Type. When the head is a ColonArrow form with exactly two
        /// arguments X and Y, Y is returned; otherwise the head itself is returned through the Z
        /// binding. For example, ColonArrow applied to A and B yields B, and a plain head H yields
        /// H.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ResolveHead(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the first element of Op2Type's stream, taken with getHead, is examined.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp
            arg = env.lookupVariable(KnownSymbols.Op2Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            candidate = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            if (((candidate = MatchFunctorArgs(arg, cframe, env, globals)) != KStream.theEmptyStream))
            {
                // env is rebound only inside this method, so that YVariable can be read from the
                // matched frame.
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidate.getHead())));
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            else
            {
                if ((candidate = BindFailureFrame(arg, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                {
                    env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidate.getHead())));
                    return env.lookupVariable(KnownSymbols.ZVariable);
                }
                else
                {
                    return Globals.FALSE;
                }
            }
        }
        /// <summary>
        /// A fallback matcher that accepts any expression. It binds the expression to Z through
        /// addBinding and returns the resulting frame, with no failure case of its own.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindFailureFrame(
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(expr))));
            return cframe;
        }
        /// <summary>
        /// Calls WfeHelper.wfeFunctorCheckExpression with ColonArrow. A non-null result is treated
        /// as a Compound, and its cdr, the elements after the first, is passed to BindPairArgs. A
        /// null result gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        MatchFunctorArgs(
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(KnownSymbols.ColonArrow)))) != null))
            {
                return BindPairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,
                cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Binds X and Y to the first and second elements of a list of exactly two. Any other
        /// length returns the empty stream. For example, (A B) gives {X: A, Y: B}, while (A) or (A
        /// B C) give nothing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindPairArgs(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Performs the same resolution as ResolveHead, but on the head of Op1Type, using the
        /// parallel MatchSecondFunctor, BindSecondPairArgs and BindSecondFailureFrame methods. A
        /// change to one path is not seen by the other, so the two must be edited together to keep
        /// both sides resolving alike.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ResolveAlternateHead(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp
            arg = env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            candidate = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            if (((candidate = MatchSecondFunctor(arg, cframe, env, globals)) != KStream.theEmptyStream))
            {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidate.getHead())));
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            else
            {
                if ((candidate = BindSecondFailureFrame(arg, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                {
                    env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidate.getHead())));
                    return env.lookupVariable(KnownSymbols.ZVariable);
                }
                else
                {
                    return Globals.FALSE;
                }
            }
        }
        /// <summary>
        /// Fallback for ResolveAlternateHead: binds the unmatched head to Z and returns the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindSecondFailureFrame(
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(expr))));
            return cframe;
        }
        /// <summary>
        /// Tests for the ColonArrow functor for the Op1Type path; on success its arguments go to
        /// BindSecondPairArgs, and otherwise the empty stream is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        MatchSecondFunctor(
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(KnownSymbols.ColonArrow)))) != null))
            {
                return BindSecondPairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,
                cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Binds X and Y from a two-element list for the Op1Type path; any other length returns the
        /// empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindSecondPairArgs(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Splits a list of exactly four elements into Sco, Oper, OpType and AddType, in that
        /// order. Any other length yields the empty stream. For example, (s o t a) gives {Sco: s,
        /// Oper: o, OpType: t, AddType: a}.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindRuleParts(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            if ((exp.Length() == 4))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Starts from the TRUE or FALSE that MatchTypedHead returns and chains two flatmap stages
        /// over it. Each stage uses an ifinternalfunction holding a pair of labels and this
        /// closure. The labels are those ifmethod handles: 632 and 631 in the first stage, 634 and
        /// 633 in the second. The env passed in carries the BindRuleParts frame that label 634
        /// reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ApplyInternalFunctions(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchTypedHead(env, globals).
        flatmap
        (
        new Zenletia.Kablok.Runtime.utils.ifinternalfunction(632, 631, this, env, globals)).
        flatmap
        (
        new Zenletia.Kablok.Runtime.utils.ifinternalfunction(634, 633, this, env, globals));
        /// <summary>
        /// Examines the head of the Oper value. Returns Globals.TRUE when CheckNotType accepts it,
        /// which happens when it is of type TLiteral, and Globals.FALSE otherwise.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        MatchTypedHead(
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp
            arg = env.lookupVariable(KnownSymbols.Oper).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            candidate = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame
            cframe = PairFrame.nil;
            
            if (((candidate = CheckNotType(arg, PairFrame.nil, env, globals)) != KStream.theEmptyStream))
            {
                return Globals.TRUE;
            }
            else
            {
                candidate = PairFrame.nil;
                return Globals.FALSE;
            }
        }
        /// <summary>
        /// Returns cframe unchanged when AMHelper.isType reports expr as TLiteral, and the empty
        /// stream when it does not. Success therefore means the type check passed.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        CheckNotType(
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
        Zenletia.Kablok.Runtime.evaluator.environments.Frame
        cframe,
        Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!(AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals)))
            {
                return KStream.theEmptyStream;
            }
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Selects the rule body in apply. Only the values 0 to 3 have a case; the field holds 0
        /// until the constructor sets it.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Passes env to ClosureAtom; apply extends this inherited environment with each matched
        /// frame. Records cid as closureid.
        /// </summary>
        public RuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment
        env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// Runs the matcher for this closure's id on args and, if it produced a frame, evaluates
        /// the rule body in env adjoined with that frame. Id 3 uses MatchSymbolPattern then
        /// BuildCombinedCheck, id 2 accepts only an empty argument list then runs
        /// BuildFalseAssertion, id 1 uses MatchTypedArgument then ExpandRule, and id 0 uses
        /// BindRuleParts then ApplyInternalFunctions.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        apply(
        Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
        args,
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            resultado = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable
            cframe = null;
            
            switch (closureid)
            {
                case 3:
                    cframe = MatchSymbolPattern(args, env, globals);
                    if (((cframe != KStream.theEmptyStream)))
                    {
                        resultado = BuildCombinedCheck(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    }
                    
                    break;
                
                case 2:
                    // Only an empty argument list matches. The empty PairFrame is still adjoined,
                    // so the body runs in an extended env like the other cases.
                    if ((args == Compound.nil))
                    {
                        cframe = PairFrame.nil;
                        resultado = BuildFalseAssertion(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    }
                    else
                    {
                        // Setting cframe to the empty stream sends a call with arguments into the
                        // no-match handling below.
                        cframe = KStream.theEmptyStream;
                    }
                    
                    break;
                
                case 1:
                    cframe = MatchTypedArgument(args, env, globals);
                    if ((cframe != KStream.theEmptyStream))
                    {
                        resultado = ExpandRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    }
                    
                    break;
                
                case 0:
                    cframe = BindRuleParts(args, env, globals);
                    if ((cframe != KStream.theEmptyStream))
                    {
                        resultado = ApplyInternalFunctions(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                    }
                    
                    break;
            }
            // When no match was found: if exp is the CallXOperator symbol the result is the empty
            // stream, if it is any other symbol atom that symbol is returned, and any other exp,
            // including null, throws OutOfTheLanguageException. An id outside 0 to 3 leaves cframe
            // null, skips this block, and returns null.
            if ((cframe == KStream.theEmptyStream))
            {
                if ((exp == KnownSymbols.CallXOperator))
                {
                    resultado = KStream.theEmptyStream;
                }
                else
                {
                    if ((exp as Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom != null))
                    {
                        resultado = exp;
                    }
                    else
                    {
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return resultado;
        }
    }
    #endregion
}
