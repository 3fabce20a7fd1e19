/*
 * Defines a two-operand expression type whose match binds the operands as LeftSide and RightSide,
 * plus a closure class whose closureid picks one of four behaviours for each bound method. When
 * the constructor body runs, execbody creates the per-instance variables (TypeKeyword, TSelf,
 * MyType). It then binds closures 0 to 3 of RuleClosure10 and four RuleClosure11 closures under
 * their names, and calls Myself with Self so that TSelf holds it. RuleClosure10 methods read and
 * write those variables through the environment captured at construction. GetExpType passes
 * TypeKeyword to NullQuestion and branches to either storing a CalcType result or returning it,
 * Clone returns TSelf, and TostringName renders both operands around the AddOp token.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    [System.Serializable]
    public class RuleClosure10 : Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Selects which behaviour apply runs: 0 GetExpType, 1 Myself, 2 Clone, 3 TostringName, as
        /// bound in RuleConstructor; any other value sends every call to the mismatch handling at
        /// the end of apply.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// globals is accepted but not stored; only env goes to the base ClosureAtom and is later
        /// read as this.env.
        /// </summary>
        public RuleClosure10(int cid, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Branch callback used by ApplyFlatMapQuery; labels other than 609 and 610 return null.
        /// </summary>
        public override Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                case 609:
                    result = env.lookupVariable(KnownSymbols.TypeKeyword);
                    break;
                case 610:
                    // Calls CalcType with an empty argument list and a null expression, then
                    // writes the result into TypeKeyword so label 609 can later return it.
                    result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Each case first checks the argument list shape; rv ends as the frame of parameter
        /// bindings, or the empty stream when the arguments do not fit. Cases 0, 2 and 3 accept
        /// only an empty list, and case 1 accepts exactly one element.
        /// </summary>
        override public Kablok.Runtime.evaluator.streams.Flowable apply(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Kablok.Runtime.evaluator.streams.Flowable exp, Kablok.Runtime.evaluator.Globals globals)
        {
            Kablok.Runtime.evaluator.streams.Flowable rr = null;
            Kablok.Runtime.evaluator.streams.Flowable rv;
            switch (this.closureid)
            {
                case 3:
                    if (args == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        rv = Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        // With no parameters, the body runs in the captured environment extended
                        // by the frame taken from PairFrame.nil, so no new names are bound.
                        rr = this.BuildCombinedQuery(this.env.adjoin((Kablok.Runtime.evaluator.environments.Frame) rv.getHead()), globals);
                    }
                    else
                        rv = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 2:
                    if (args == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        rv = Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        rr = this.LookupOutputVariable(this.env.adjoin((Kablok.Runtime.evaluator.environments.Frame) rv.getHead()), globals);
                    }
                    else
                        rv = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 1:
                    // Example: args (x) gives a frame with Me bound to x, after which TSelf
                    // becomes x; args () or (x y) give the empty stream and the body is skipped.
                    rv = this.BindSingleArgument(args, this.env, globals);
                    if (rv != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        rr = this.StoreSingleArgument(this.env.adjoin((Kablok.Runtime.evaluator.environments.Frame) rv.getHead()), globals);
                    break;
                case 0:
                    if (args == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        rv = Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        rr = this.ApplyFlatMapQuery(this.env.adjoin((Kablok.Runtime.evaluator.environments.Frame) rv.getHead()), globals);
                    }
                    else
                        rv = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                default:
                    rv = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }

            // Mismatch handling: when exp is CallXOperator the result is the empty stream, a
            // symbol expression is returned as it is, and anything else raises
            // OutOfTheLanguageException carrying the expression.
            if (rv == Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (exp == KnownSymbols.CallXOperator)
                    rr = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    rr = exp;
                else
                    throw new Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return rr;
        }

        public Kablok.Runtime.evaluator.streams.Flowable BuildCombinedQuery(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // Builds the list (TostringStar of LeftSide, AddOp, TostringStar of RightSide,
            // SpaceText) with crossCons and applies StringAppend to it; each operand is converted
            // by applying TostringStar to a one-element list holding it.
            return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(
                Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                ), null, globals).crossCons(
                OperatorTokens.AddOp.crossCons(
                    env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(
                        Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                        ), null, globals).crossCons(
                        OperatorTokens.SpaceText.crossCons(
                            Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                            )
                        )
                    )
                ), null, globals);
        }

        public Kablok.Runtime.evaluator.streams.Flowable LookupOutputVariable(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // Returns whatever Myself last stored in TSelf; before execbody calls Myself, this is
            // the nil defined by DefineQueryRules.
            return env.lookupVariable(KnownSymbols.TSelf);
        }

        public Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            Kablok.Runtime.evaluator.environments.Frame fr = Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Exactly one argument: the list is non-empty and its tail is nil.
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                fr = fr.addBinding(new Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Me, exp.car));
                return fr;
            }
            else
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Kablok.Runtime.evaluator.streams.Flowable StoreSingleArgument(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // Copies the argument that BindSingleArgument bound to Me into the instance variable
            // TSelf.
            return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
        }

        public Kablok.Runtime.evaluator.streams.Flowable ApplyFlatMapQuery(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // Applies NullQuestion to the one-element list (TypeKeyword) and flat-maps the result
            // through an ifinternalfunction built from labels 610 and 609, the two cases of
            // ifmethod, together with this closure and the current environment.
            return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(
                Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                ), null, globals).flatmap(
                new Kablok.Runtime.utils.ifinternalfunction(610, 609, this, env, globals)
                );
        }
    }

    [System.Serializable]
    public class RuleConstructor : Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// The base receives DollarPlus, the type is VjExpression, and this constructor is also
        /// defined under VjExpression in e, so the given environment is changed as a side effect.
        /// </summary>
        public RuleConstructor(Kablok.Runtime.evaluator.environments.Environment e, Kablok.Runtime.evaluator.Globals g) : base(KnownSymbols.DollarPlus)
        {
            env = e;
            globals = g;
            type = KnownSymbols.VjExpression;
            e.defineVariable(KnownSymbols.VjExpression, this);
        }

        public static Kablok.Runtime.evaluator.streams.Flowable DefineRuleConstructor(Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // Binds a new constructor under functor; building it also defines VjExpression in the
            // same env.
            return env.defineVariable(functor, new RuleConstructor(env, globals));
        }

        public override void execbody(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // Order matters: DefineQueryRules must bind Myself before the call below looks it up,
            // and every closure created here captures env, so each sees the variables defined in
            // it.
            this.DefineRuleHead(env, globals).forceAllSolutions();
            this.DefineQueryRules(env, globals).forceAllSolutions();
            // Calls Myself with the one-element list (Self), which runs closure 1 and stores Self
            // into TSelf, so Clone afterwards returns it.
            env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(
                Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
                ), null, globals).forceAllSolutions();
            // TostringName and the RuleClosure11 closures are bound only after the state variables
            // exist in env.
            env.defineVariable(KnownSymbols.TostringName, new RuleClosure10(3, env, globals));
            env.defineVariable(KnownSymbols.UpdateOper, new RuleClosure11(0, env, globals));
            env.defineVariable(KnownSymbols.ToType, new RuleClosure11(1, env, globals));
            env.defineVariable(KnownSymbols.CalcType, new RuleClosure11(2, env, globals));
            env.defineVariable(KnownSymbols.Trans, new RuleClosure11(3, env, globals));
        }

        public Kablok.Runtime.evaluator.streams.Flowable DefineQueryRules(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // TSelf and MyType start as nil; the Myself call in execbody later overwrites TSelf.
            env.defineVariable(KnownSymbols.TSelf, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            env.defineVariable(KnownSymbols.Myself, new RuleClosure10(1, env, globals)).forceAllSolutions();
            env.defineVariable(KnownSymbols.MyType, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.defineVariable(KnownSymbols.Clone, new RuleClosure10(2, env, globals));
        }

        public Kablok.Runtime.evaluator.streams.Flowable DefineRuleHead(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            // TypeKeyword starts as nil; this is the value GetExpType passes to NullQuestion on
            // its first call.
            env.defineVariable(KnownSymbols.TypeKeyword, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.defineVariable(KnownSymbols.GetExpType, new RuleClosure10(0, env, globals));
        }

        public override Kablok.Runtime.evaluator.streams.Flowable match(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
        {
            Kablok.Runtime.evaluator.environments.Frame fr = Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Only a two-element expression matches: (a b) binds LeftSide to a and RightSide to b,
            // while (a) or (a b c) return the empty stream.
            if (exp.Length() == 2)
            {
                fr = fr.addBinding(new Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.LeftSide, exp.car));
                exp = exp.cdr;
                fr = fr.addBinding(new Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.RightSide, exp.car));
                return fr;
            }
            else
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    }
}
