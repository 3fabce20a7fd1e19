/*
 * Implements a compiled rule closure whose numeric id picks one of three bodies. Each body checks
 * the shape of its argument list, binds the arguments into a frame adjoined to the closure's
 * environment, and then evaluates an expression assembled from environment lookups. Bodies 0 and 2
 * pass a boolean test through two chained ifinternalfunction steps. The branch labels of those
 * steps are handled back in ifmethod, which builds each branch by applying looked-up operators to
 * consed argument lists. Body 1 defines a fixed sequence of type variables and records the operand
 * types. When the arguments do not fit, apply falls back on the exp it was given.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    [Serializable]
    public class RuleClosureAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Chooses which body apply runs: 0 expects four arguments, 1 a single Scope, and 2 a
        /// single value of any kind.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The environment goes to the base class, where apply reads it as this.env; cid is stored
        /// so that apply can dispatch on it.
        /// </summary>
        public RuleClosureAtom(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// On success, returns the stream produced by the selected body. When binding fails, the
        /// caller-supplied exp decides the result: nil gives the empty stream, a SymbolAtom is
        /// returned as is, and anything else raises OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable outcome = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable solution = null;
            switch (closureid)
            {
                case 2:
                    // Exactly one argument is accepted; it is bound to Tl before ExpandFirstRule
                    // runs in the extended environment.
                    solution = BuildSingleBinding(args, this.env, globals);
                    // The binding frame is the head of the returned flowable, and adjoin layers it
                    // over the closure environment so that the body can look up the new names.
                    if (solution != KStream.theEmptyStream)
                        outcome = ExpandFirstRule((env.adjoin((Frame)solution.getHead())), globals);
                    break;

                case 1:
                    // The single argument must pass the Scope type check before DefineRuleBindings
                    // runs.
                    solution = MatchTypedArgument(args, this.env, globals);
                    if (solution != KStream.theEmptyStream)
                        outcome = DefineRuleBindings((env.adjoin((Frame)solution.getHead())), globals);
                    break;

                case 0:
                    // With four arguments, Sco, Oper, OpType and AddType are bound for
                    // ExpandCondition.
                    solution = BindFourArguments(args, this.env, globals);
                    if (solution != KStream.theEmptyStream)
                        outcome = ExpandCondition((env.adjoin((Frame)solution.getHead())), globals);
                    break;
            }
            // Reached only when the selected binder returned the empty stream, so a failed match
            // never reaches a body.
            if (solution == KStream.theEmptyStream)
                if (exp == Globals.SCM_NIL)
                    outcome = KStream.theEmptyStream;
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                    outcome = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return outcome;
        }

        /// <summary>
        /// Supplies the branch results for ifinternalfunction. The labels come in pairs: 683/684
        /// and 685/686 serve ExpandCondition, while 687/688 and 689/690 serve ExpandFirstRule. Each
        /// case reads variables bound by apply through the env parameter.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable outcome = null;
            switch (label)
            {
                case 689:
                    {
                        // Produces the call ForceType(DollarBoolean(), LeftSide), where
                        // DollarBoolean is called with no arguments; the next line does the same
                        // for RightSide.
                        Flowable leftForced = env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)), null, globals);
                        Flowable rightForced = env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals);
                        // Joins the two forced operands as PercentAndWord(leftForced,
                        // rightForced).
                        outcome = env.lookupVariable(KnownSymbols.PercentAndWord).apply(leftForced.crossCons(rightForced.crossCons(Compound.nil)), null, globals);
                    }
                    break;

                case 690:
                    {
                        Flowable tryOperator = env.lookupVariable(KnownSymbols.PercentTry);
                        // RemoveError is applied to each operand separately. The two results
                        // become the statements of one DollarBlock, which Arrow then wraps as the
                        // guarded body of the try.
                        Flowable leftCleared = env.lookupVariable(KnownSymbols.RemoveError).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals);
                        Flowable rightCleared = env.lookupVariable(KnownSymbols.RemoveError).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals);
                        Flowable block = env.lookupVariable(KnownSymbols.DollarBlock).apply(leftCleared.crossCons(rightCleared.crossCons(Compound.nil)), null, globals);
                        Flowable guardedBody = env.lookupVariable(KnownSymbols.Arrow).apply(block.crossCons(Compound.nil), null, globals);
                        Flowable catchOperator = env.lookupVariable(KnownSymbols.PercentCatch);
                        Flowable variableOperator = env.lookupVariable(KnownSymbols.PercentVariable);
                        Flowable varOperator = env.lookupVariable(KnownSymbols.PercentVar);
                        // The one-element argument list for PercentVar is built on first use and
                        // cached in OperatorTokens.ReservedCompoundC, so later expansions reuse
                        // the same compound.
                        Compound emptyNameArgs = OperatorTokens.ReservedCompoundC;
                        if (emptyNameArgs == null)
                        {
                            emptyNameArgs = new Compound((Sexp)OperatorTokens.EmptyString, Compound.nil);
                            OperatorTokens.ReservedCompoundC = emptyNameArgs;
                        }
                        // Declares the catch variable by applying PercentVar to the EmptyString
                        // token.
                        Flowable catchVariable = varOperator.apply(emptyNameArgs, null, globals);
                        Flowable dotOperator = env.lookupVariable(KnownSymbols.PercentDot);
                        Flowable idOperator = env.lookupVariable(KnownSymbols.PercentId);
                        // The same lazy caching is used for the SystemName argument list, which is
                        // kept in ReservedCompoundB.
                        Compound systemNameArgs = OperatorTokens.ReservedCompoundB;
                        if (systemNameArgs == null)
                        {
                            systemNameArgs = new Compound((Sexp)OperatorTokens.SystemName, Compound.nil);
                            OperatorTokens.ReservedCompoundB = systemNameArgs;
                        }
                        // Builds the caught type as PercentDot(PercentId(SystemName),
                        // ExceptionName).
                        Flowable exceptionType = dotOperator.apply(idOperator.apply(systemNameArgs, null, globals).crossCons(((Sexp)OperatorTokens.ExceptionName).crossCons(Compound.nil)), null, globals);
                        Flowable catchDeclaration = variableOperator.apply(catchVariable.crossCons(exceptionType.crossCons(Compound.nil)), null, globals);
                        // The catch clause pairs that declaration with PercentSeq called with no
                        // arguments, so the handler body is empty.
                        Flowable catchClause = catchOperator.apply(catchDeclaration.crossCons(env.lookupVariable(KnownSymbols.PercentSeq).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
                        // The finished form is PercentTry(guardedBody, catchClause).
                        outcome = tryOperator.apply(guardedBody.crossCons(catchClause.crossCons(Compound.nil)), null, globals);
                    }
                    break;

                case 687:
                    outcome = Globals.FALSE;
                    break;

                case 688:
                    // Compares the Self value against CurrentStatement with EqualQuestion; both
                    // are looked up through env.
                    outcome = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.Self).crossCons(env.lookupVariable(KnownSymbols.CurrentStatement).crossCons(Compound.nil)), null, globals);
                    break;

                case 685:
                    outcome = Globals.TRUE;
                    break;

                case 686:
                    // MUtils.the_sexecuting resolves Joint against the OpType bound by
                    // BindFourArguments, and the result is applied to AddType, the fourth
                    // argument.
                    outcome = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil), null, globals);
                    break;

                case 683:
                    outcome = Globals.TRUE;
                    break;

                case 684:
                    outcome = Globals.FALSE;
                    break;
            }
            return outcome;
        }

        /// <summary>
        /// For example, args (x) gives a frame with Tl bound to x. Both nil and (x y) give the
        /// empty stream, which apply treats as a failed match.
        /// </summary>
        public Flowable BuildSingleBinding(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (args != Compound.nil && args.cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(KnownSymbols.Tl, args.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ExpandFirstRule(Environment env, Globals globals)
        {
            // The TRUE/FALSE from MatchesPattern flows into the 688/687 pair, which yields either
            // the equality test or FALSE. That value then feeds the 690/689 pair, which builds
            // either the try/catch form or the PercentAndWord of forced operands.
            return this.MatchesPattern(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(688, 687, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(690, 689, this, env, globals));
        }

        public Flowable MatchesPattern(Environment env, Globals globals)
        {
            // Tests the head of the Self value, not the Self flowable itself.
            Sexp expr = env.lookupVariable(KnownSymbols.Self).getHead();
            Flowable solution = null;
            Frame cframe = PairFrame.nil;
            // MatchSchArgs tries the segment matcher on expr, and each resulting frame is passed
            // through SchMatcherInternalFunction keyed on Sc with a fresh matcher list. Only
            // whether any solution survives matters, because the bindings are discarded and just
            // TRUE or FALSE is returned.
            if ((solution = new MatchSchArgs().apply(new SchMatcherFuncList(new SegmentMatcherFunc(env), null), expr, cframe, env, globals)
                    .flatmap(new SchMatcherInternalFunction(KnownSymbols.Sc, new SchMatcherFuncList(new SegmentMatcherFunc(env), null), expr, env))) != KStream.theEmptyStream)
                return Globals.TRUE;
            else
                return Globals.FALSE;
        }

        public Flowable BindFourArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            // Binding order follows argument order. For example, (a b c d) gives Sco=a, Oper=b,
            // OpType=c and AddType=d, while three or five arguments give the empty stream.
            if (args.Length() == 4)
            {
                cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, args.car));
                args = args.cdr;
                cframe = cframe.addBinding(new Binding(KnownSymbols.Oper, args.car));
                args = args.cdr;
                cframe = cframe.addBinding(new Binding(KnownSymbols.OpType, args.car));
                args = args.cdr;
                cframe = cframe.addBinding(new Binding(KnownSymbols.AddType, args.car));
                args = args.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ExpandCondition(Environment env, Globals globals)
        {
            // Same two-step chain as ExpandFirstRule. The typed-literal test selects between the
            // 684/683 pair (FALSE or TRUE), and that value then selects between 686/685 (the Joint
            // application or TRUE).
            return this.MatchesTypedBinding(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(684, 683, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(686, 685, this, env, globals));
        }


        public Flowable MatchesTypedBinding(Environment env, Globals globals)
        {
            // Only the head of Oper is checked, against the TLiteral type.
            Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Oper).getHead();
            Flowable solution = null;
            Frame cframe = PairFrame.nil;
            if ((solution = RejectNonTypeMatch(expr, cframe, env, globals)) != KStream.theEmptyStream)
                return Globals.TRUE;
            else
            {
                return Globals.FALSE;
            }
        }

        /// <summary>
        /// Bindings are added to the supplied frame rather than a fresh one, so they accumulate
        /// with whatever it already holds. Any count other than two fails with the empty stream.
        /// </summary>
        public Flowable BindPairArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Frame cframe, Environment env, Globals globals)
        {
            if (args.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, args.car));
                args = args.cdr;
                cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, args.car));
                args = args.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Two checks must both pass: there is exactly one argument, and AMHelper.isType confirms
        /// it is a Scope. Failing either returns the empty stream, so apply falls back on exp.
        /// </summary>
        public Flowable MatchTypedArgument(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (args != Compound.nil && args.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.Scope, args.car, env, globals))
                    cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, args.car));
                else
                    return KStream.theEmptyStream;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Order matters here. TmpOp1Type is computed from Op1Type and TmpOp2Type from Op2Type, so
        /// each type must be defined before its derived value. Every step ends with
        /// forceAllSolutions, so it is evaluated completely before the next one reads its result.
        /// </summary>
        public Flowable DefineRuleBindings(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, DefineTemplateBinding(env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, SelectRuleTarget(env, globals))).forceAllSolutions();
            // MyType is assigned the value of ColonBoolean() with no arguments, and it is the
            // value this method finally returns.
            env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
            Compound.nil.forceAllSolutions();
            // Records the left operand's type by calling UpdateOper(Sco, LeftSide, Op1Type,
            // ColonBoolean()); the next line does the same for the right operand with Op2Type.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.MyType);
        }

        /// <summary>
        /// If the head of Op2Type is a ColonArrow form with two operands, its second operand is
        /// returned. Otherwise the whole head is returned via ZVariable. For example, a ColonArrow
        /// form with operands a and b yields b, while one with three operands yields the whole
        /// expression.
        /// </summary>
        public Flowable SelectRuleTarget(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(KnownSymbols.Op2Type).getHead();
            Flowable solution = null;
            Frame cframe = PairFrame.nil;
            if ((solution = MatchCheckedTail(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // The matched frame is adjoined to a local copy of env, so YVariable resolves to
                // the second operand.
                env = env.adjoin((Frame)solution.getHead());
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            else if ((solution = AddAlternativeBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)solution.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else
                return Globals.FALSE;
        }

        /// <summary>
        /// Unconditional fallback that binds ZVariable to the whole expression, so the caller gets
        /// Op2Type's head unchanged.
        /// </summary>
        public Flowable AddAlternativeBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
            return cframe;
        }

        /// <summary>
        /// A non-null result from wfeFunctorCheckExpression is treated as a compound whose cdr
        /// holds the functor's operands, and those operands must number exactly two.
        /// </summary>
        public Flowable MatchCheckedTail(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if ((expr = WfeHelper.wfeFunctorCheckExpression(expr, KnownSymbols.ColonArrow)) != null)
                return BindPairArguments(((Compound)expr).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Mirrors SelectRuleTarget for Op1Type, producing the value stored in TmpOp1Type.
        /// </summary>
        public Flowable DefineTemplateBinding(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Flowable solution = null;
            Frame cframe = PairFrame.nil;
            if ((solution = MatchFunctorTail(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)solution.getHead());
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            else if ((solution = AddTemplateBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)solution.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else
                return Globals.FALSE;
        }

        /// <summary>
        /// Binds ZVariable to the whole expression, unconditionally.
        /// </summary>
        public Flowable AddTemplateBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
            return cframe;
        }

        /// <summary>
        /// Accepts only ColonArrow forms and passes their operand list on to BindTemplatePair.
        /// </summary>
        public Flowable MatchFunctorTail(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if ((expr = WfeHelper.wfeFunctorCheckExpression(expr, KnownSymbols.ColonArrow)) != null)
                return BindTemplatePair(((Compound)expr).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// The pair bind for the template case: two operands become XVariable and YVariable, and
        /// any other count fails.
        /// </summary>
        public Flowable BindTemplatePair(Compound args, Frame cframe, Environment env, Globals globals)
        {
            if (args.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, args.car));
                args = args.cdr;
                cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, args.car));
                args = args.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes cframe through unchanged, adding no bindings, when expr is a TLiteral; otherwise
        /// it returns the empty stream.
        /// </summary>
        public Flowable RejectNonTypeMatch(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// The matcher that MatchesPattern uses; it recognises DollarAt forms and captures their
        /// operands as a segment.
        /// </summary>
        [Serializable]
        public class SegmentMatcherFunc : SchMatcherFunc
        {
            private Environment env = null;

            public SegmentMatcherFunc(Environment e)
            {
                env = e;
            }

            public Flowable MatchSegmentExpression(Sexp expr, Frame cframe, Environment env, Globals globals)
            {
                // Non-DollarAt expressions fail with the empty stream, and a DollarAt form's
                // operand list is handed on to BindSegmentTail.
                if ((expr = WfeHelper.wfeFunctorCheckExpression(expr, KnownSymbols.DollarAt)) != null)
                    return BindSegmentTail(((Compound)expr).cdr, cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }

            public Flowable BindSegmentTail(Compound args, Frame cframe, Environment env, Globals globals)
            {
                return BindSegmentAtom(args, args, cframe, env, globals);
            }

            public Flowable BindSegmentAtom(Compound args, Compound iseg, Frame cframe, Environment env, Globals globals)
            {
                // S0 is bound to a SegmentAtom holding every operand after the functor. For
                // example, a DollarAt form with operands a and b binds S0 to a segment of (a b).
                cframe = cframe.addBinding(new Binding(KnownSymbols.S0, new SegmentAtom(args, Compound.nil)));
                return cframe;
            }

            /// <summary>
            /// Entry point called by the matcher framework; it delegates to MatchSegmentExpression
            /// with the env parameter.
            /// </summary>
            public override Flowable match(Sexp expr, Frame cframe, Environment env, Globals globals)
            {
                return MatchSegmentExpression(expr, cframe, env, globals);
            }
        }
    }
}
