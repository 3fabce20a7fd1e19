/*
 * Implements four rewrite rules as one closure. apply picks a rule by closureid, matches the
 * argument list into binding frames, and runs that rule's action in the closure's environment
 * extended with a matching frame. Matching and actions are Flowable streams chained with flatmap.
 * Continuations come back through call, keyed by integer labels with a per-label state array, or
 * through ifmethod, keyed by the label pairs handed to ifinternalfunction. Rule 0 accepts a value
 * when a chain of checks on it yields a non-false constant. Rules 1 and 2 match particular forms,
 * and rule 3 stores an intermediate Result with defineVariable before branching on it.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// Serializable like its nested matchers. closureid is the only field it declares; env is
    /// inherited and filled through the base constructor.
    /// </summary>
    [Serializable]
    public class SyntaxRuleClosure4 : ClosureAtom
    {
        /// <summary>
        /// Continuation for rule 3's conditional steps. The label pairs (0x8e2, 0x8e1), (0x8e0,
        /// 0x8df) and (0x8de, 0x8dd) given to ifinternalfunction in ExpandRuleBody, case 0x8e1 and
        /// ApplyExpansion are handled here. Each pair follows one test: NullCheck on Expr,
        /// HeadMatchesPattern, then MatchSchemeArguments. A label not listed returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable theresult = null;
            switch (label)
            {
                case 0x8e1:
                    // Second test: whether the head of CurrentStatement's value has type
                    // VjExpression. Its outcome is handed with labels 0x8e0 and 0x8df, which lead
                    // either to ApplyExpansion or to returning Expr as it is.
                    theresult = this.HeadMatchesPattern(env, globals).flatmap(new ifinternalfunction(0x8e0, 0x8df, this, env, globals));
                    break;

                case 0x8e2:
                    // TempBlockMarker applied to an empty argument list, the same value
                    // ReturnEmptyResult builds.
                    theresult = env.lookupVariable(RuleSymbols.TempBlockMarker).apply(Compound.nil, null, globals);
                    break;

                case 0x8df:
                    // The bound expression itself is the result.
                    theresult = env.lookupVariable(RuleSymbols.Expr);
                    break;

                case 0x8e0:
                    // Defines Result, then runs the third test.
                    theresult = this.ApplyExpansion(env, globals);
                    break;

                case 0x8dd:
                    theresult = env.lookupVariable(RuleSymbols.Result);
                    break;

                case 0x8de:
                    // Builds TempBlockMarker(warning, Result), where the warning is PrintWarning
                    // applied to (LogMemberNotSup, OperatorName, AtString). BuildRuleResult builds
                    // the same shape around Stmt instead of Result.
                    theresult = env.lookupVariable(RuleSymbols.TempBlockMarker).apply(env.lookupVariable(RuleSymbols.PrintWarning).apply(env.lookupVariable(RuleSymbols.LogMemberNotSup).crossCons(AtomTable.OperatorName.crossCons(AtomTable.AtString.crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable(RuleSymbols.Result).crossCons(Compound.nil)), null, globals);
                    break;
            }
            return theresult;
        }

        /// <summary>
        /// cid selects the rule in apply, 0 to 3. With any other value no case runs, theresult
        /// stays null rather than the empty stream, and apply returns null.
        /// </summary>
        public SyntaxRuleClosure4(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Runs the rule chosen by closureid against args. When exp is CallXOperator, every
        /// matching frame goes through call (labels 5, 6 or 8), giving all solutions. Otherwise
        /// only the first frame is adjoined and the action runs once. On no match, CallXOperator
        /// gets the empty stream, a SymbolAtom exp is returned unchanged, and any other exp raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable theresult = null;
            object[] state = null;
            switch (this.closureid)
            {
                case 0:
                    theresult = this.MatchConditionExpression(args, this.env, globals);
                    if (theresult != KStream.theEmptyStream)
                    {
                        // Reference comparison with CallXOperator selects all-solutions mode.
                        if (exp == RuleSymbols.CallXOperator)
                        {
                            Flowable matches = theresult;
                            // The continuation adjoins to this.env itself, so globals is all it
                            // needs in state.
                            state = new object[] { globals };
                            result = matches.flatmap(new GenericInternalFunction(this, 5, state));
                        }
                        else
                        {
                            // getHead keeps the first matching frame only.
                            result = this.ReturnEmptyResult(this.env.adjoin((Frame) theresult.getHead()), globals);
                        }
                    }
                    break;

                case 1:
                    theresult = this.MatchSingleOperand(args, this.env, globals);
                    if (theresult != KStream.theEmptyStream)
                    {
                        if (exp == RuleSymbols.CallXOperator)
                        {
                            Flowable matches = theresult;
                            state = new object[] { globals };
                            result = matches.flatmap(new GenericInternalFunction(this, 6, state));
                        }
                        else
                        {
                            result = this.EvaluateSecondOperand(this.env.adjoin((Frame) theresult.getHead()), globals);
                        }
                    }
                    break;

                case 2:
                    theresult = this.MatchSingleArgument(args, this.env, globals);
                    if (theresult != KStream.theEmptyStream)
                    {
                        if (exp == RuleSymbols.CallXOperator)
                        {
                            Flowable matches = theresult;
                            state = new object[] { globals };
                            result = matches.flatmap(new GenericInternalFunction(this, 8, state));
                        }
                        else
                        {
                            result = this.BuildRuleResult(this.env.adjoin((Frame) theresult.getHead()), globals);
                        }
                    }
                    break;

                case 3:
                    // Rule 3 has no all-solutions branch: its action always runs on the first
                    // frame.
                    theresult = this.BindSingleExpression(args, this.env, globals);
                    if (theresult != KStream.theEmptyStream)
                    {
                        result = this.ExpandRuleBody(this.env.adjoin((Frame) theresult.getHead()), globals);
                    }
                    break;
            }
            if (theresult == KStream.theEmptyStream)
            {
                if (exp == RuleSymbols.CallXOperator)
                {
                    result = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    result = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }

        /// <summary>
        /// Continuation dispatcher for GenericInternalFunction: label picks the step, and state
        /// holds what the creating site captured. Labels 0 to 3 carry {env, globals}, label 4
        /// carries {matchresult}, labels 5, 6 and 8 carry {globals} and adjoin to this.env, and
        /// label 7 carries {exp, env, globals}. The casts rely on these layouts.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable theresult = null;
            switch (label)
            {
                case 0:
                    theresult = this.ReduceToBoolean(arg, (Environment) state[0], (Globals) state[1]);
                    break;

                case 1:
                    theresult = this.ReduceWithPredicate(arg, (Environment) state[0], (Globals) state[1]);
                    break;

                case 2:
                    theresult = this.ReduceWithNegation(arg, (Environment) state[0], (Globals) state[1]);
                    break;

                case 3:
                    theresult = this.ReduceFalseBranch(arg, (Environment) state[0], (Globals) state[1]);
                    break;

                case 4:
                    // Filters a condition result that has several values: each non-FALSE value
                    // yields the saved match frame, and each FALSE yields nothing.
                    if (arg != Globals.FALSE)
                    {
                        theresult = (Flowable) state[0];
                    }
                    else
                    {
                        return KStream.theEmptyStream;
                    }
                    break;

                case 5:
                    // The adjoined environment is stored in the static
                    // InternalFunction.addjoinresult before use, so its value is visible to every
                    // other user of that field.
                    InternalFunction.addjoinresult = this.env.adjoin((Frame) arg.getHead());
                    theresult = this.ReturnEmptyResult(InternalFunction.addjoinresult, (Globals) state[0]);
                    break;

                case 6:
                    InternalFunction.addjoinresult = this.env.adjoin((Frame) arg.getHead());
                    theresult = this.EvaluateSecondOperand(InternalFunction.addjoinresult, (Globals) state[0]);
                    break;

                case 7:
                    // arg is one frame of BindAndDispatch's stream, already binding Stmt;
                    // MatchSchemeForm extends it.
                    theresult = this.MatchSchemeForm((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                    break;

                case 8:
                    InternalFunction.addjoinresult = this.env.adjoin((Frame) arg.getHead());
                    theresult = this.BuildRuleResult(InternalFunction.addjoinresult, (Globals) state[0]);
                    break;
            }
            return theresult;
        }

        /// <summary>
        /// Read only by apply; set only by the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Action for rule 0. env holds the Stat binding, but only TempBlockMarker is looked up and
        /// it gets no arguments.
        /// </summary>
        public Flowable ReturnEmptyResult(Environment env, Globals globals)
        {
            return env.lookupVariable(RuleSymbols.TempBlockMarker).apply(Compound.nil, null, globals);
        }

        /// <summary>
        /// Label 3 step, after StringCheck(Stat). A symbolic result cannot be decided and throws. A
        /// non-false constant ends the chain with that value. FALSE moves on to NumberCheck(Stat),
        /// continuing at label 2. The later stages repeat this, so the chain returns the first
        /// non-false check. For example, StringCheck giving FALSE and NumberCheck giving 1 ends
        /// with 1.
        /// </summary>
        public Flowable ReduceFalseBranch(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
            {
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg == Globals.FALSE)
            {
                Flowable check = env.lookupVariable(RuleSymbols.NumberCheck).apply(env.lookupVariable(RuleSymbols.Stat).crossCons(Compound.nil), null, globals);
                return check.flatmap(new GenericInternalFunction(this, 2, new object[] { env, globals }));
            }
            return arg;
        }

        /// <summary>
        /// Label 2 step, after NumberCheck. On FALSE it tries EqualCheck(Stat, TrueMarker()) and
        /// continues at label 1.
        /// </summary>
        public Flowable ReduceWithNegation(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
            {
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg == Globals.FALSE)
            {
                Flowable check = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Stat).crossCons(env.lookupVariable(RuleSymbols.TrueMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
                return check.flatmap(new GenericInternalFunction(this, 1, new object[] { env, globals }));
            }
            return arg;
        }

        /// <summary>
        /// Label 1 step, after the TrueMarker comparison. On FALSE it tries EqualCheck(Stat,
        /// FalseMarker()) and continues at label 0.
        /// </summary>
        public Flowable ReduceWithPredicate(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
            {
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg == Globals.FALSE)
            {
                Flowable check = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Stat).crossCons(env.lookupVariable(RuleSymbols.FalseMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
                return check.flatmap(new GenericInternalFunction(this, 0, new object[] { env, globals }));
            }
            return arg;
        }

        /// <summary>
        /// Starts rule 0's condition chain. env must already bind Stat, which ResolveCondition
        /// arranges by adjoining the match frame.
        /// </summary>
        public Flowable EvaluateCondition(Environment env, Globals globals)
        {
            Flowable check = env.lookupVariable(RuleSymbols.StringCheck).apply(env.lookupVariable(RuleSymbols.Stat).crossCons(Compound.nil), null, globals);
            return check.flatmap(new GenericInternalFunction(this, 3, new object[] { env, globals }));
        }

        /// <summary>
        /// Final step (label 0). FALSE stays FALSE, so the whole chain yields FALSE only when all
        /// four checks returned FALSE.
        /// </summary>
        public Flowable ReduceToBoolean(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
            {
                throw new UnknownErrorException("Condition not reducible to constant");
            }
            if (arg == Globals.FALSE)
            {
                return Globals.FALSE;
            }
            return arg;
        }

        /// <summary>
        /// Rule 0 pattern: args must be a one-element list. Its element is bound to Stat, and the
        /// binding survives only if the condition chain accepts it. An empty list, or one of two or
        /// more elements, gives the empty stream.
        /// </summary>
        public Flowable MatchConditionExpression(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                return this.ResolveCondition(this.BindConditionValue(exp.car, cframe, env, globals), env, globals);
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Turns the condition result into matches. Empty stays empty. A single value keeps
        /// matchresult unless it is FALSE. Several values go through label 4, giving one copy of
        /// the frame per non-FALSE value. Apart from the empty stream, matchresult must be a Frame
        /// for the adjoin cast.
        /// </summary>
        public Flowable ResolveCondition(Flowable matchresult, Environment env, Globals globals)
        {
            if (matchresult == KStream.theEmptyStream)
            {
                return KStream.theEmptyStream;
            }
            
            Flowable theresult;
            theresult = this.EvaluateCondition(env.adjoin((Frame) matchresult), globals);
            
            if (theresult == KStream.theEmptyStream)
            {
                theresult = KStream.theEmptyStream;
            }
            else if (theresult.isSingletonStream())
            {
                if (theresult != Globals.FALSE)
                {
                    theresult = matchresult;
                }
                else
                {
                    theresult = KStream.theEmptyStream;
                }
            }
            else
            {
                theresult = theresult.flatmap(new GenericInternalFunction(this, 4, new object[] { matchresult }));
            }
            return theresult;
        }

        /// <summary>
        /// Has no test of its own, so every one-element argument list reaches the condition chain.
        /// </summary>
        public Flowable BindConditionValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Stat, exp));
            return cframe;
        }

        /// <summary>
        /// Rule 1 pattern: a one-element list whose element is a CastMarker form with exactly two
        /// operands. For example, (CastMarker a b) binds XSymbol to a and Expression to b.
        /// </summary>
        public Flowable MatchSingleOperand(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                return this.MatchTwoOperandForm(exp.car, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchTwoOperandForm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // A null from wfeFunctorCheckExpression means no match. Otherwise exp is taken as a
            // Compound whose cdr holds the operands.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.CastMarker)) != null)
            {
                return this.BindTwoOperands(((Compound) exp).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Action for rule 1: CorrectStatement applied to the value bound to Expression.
        /// </summary>
        public Flowable EvaluateSecondOperand(Environment env, Globals globals)
        {
            return env.lookupVariable(RuleSymbols.CorrectStatement).apply(env.lookupVariable(RuleSymbols.Expression).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Action for rule 2: TempBlockMarker(PrintWarning(LogMemberNotSup, OperatorName,
        /// AtString), Stmt).
        /// </summary>
        public Flowable BuildRuleResult(Environment env, Globals globals)
        {
            return env.lookupVariable(RuleSymbols.TempBlockMarker).apply(env.lookupVariable(RuleSymbols.PrintWarning).apply(env.lookupVariable(RuleSymbols.LogMemberNotSup).crossCons(AtomTable.OperatorName.crossCons(AtomTable.AtString.crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable(RuleSymbols.Stmt).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// The length must be exactly 2, so (a) and (a b c) give the empty stream. The operands are
        /// bound in order, XSymbol first.
        /// </summary>
        public Flowable BindTwoOperands(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(RuleSymbols.Expression, exp.car));
                exp = exp.cdr;

                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 2 pattern: a one-element list. Stmt is bound to the element, then the frame goes to
        /// MatchSchemeForm through label 7.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                return this.BindAndDispatch(exp.car, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable BindAndDispatch(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Stmt, exp));
            Flowable bound = cframe;
            // Flatmapping over the single frame hands it to call label 7 along with exp, env and
            // globals.
            return bound.flatmap(new GenericInternalFunction(this, 7, new object[] { exp, env, globals }));
        }

        public Flowable MatchSchemeForm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Runs MatchSchArgs over exp with SingleArgMatcher as the per-element test, starting
            // from cframe. Results continue through SchMatcherInternalFunction keyed by Sc, which
            // gets its own matcher list with the same contents.
            return new MatchSchArgs().apply(new SchMatcherFuncList(new SingleArgMatcher(env), null), exp, cframe, env, globals).flatmap(new SchMatcherInternalFunction(RuleSymbols.Sc, new SchMatcherFuncList(new SingleArgMatcher(env), null), exp, env));
        }

        /// <summary>
        /// Action for rule 3: NullCheck(Expr) is the first test of the chain continued in ifmethod,
        /// with labels 0x8e2 and 0x8e1.
        /// </summary>
        public Flowable ExpandRuleBody(Environment env, Globals globals)
        {
            return env.lookupVariable(RuleSymbols.NullCheck).apply(env.lookupVariable(RuleSymbols.Expr).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(0x8e2, 0x8e1, this, env, globals));
        }

        /// <summary>
        /// Returns TRUE or FALSE rather than a frame stream so it can serve as an
        /// ifinternalfunction test. Only the head of CurrentStatement's value is checked.
        /// </summary>
        public Flowable HeadMatchesPattern(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(RuleSymbols.CurrentStatement).getHead();
            Flowable theresult = null;
            if ((theresult = this.MatchHeadType(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                return Globals.TRUE;
            }
            return Globals.FALSE;
        }

        /// <summary>
        /// Matches when isType reports expr as VjExpression; the frame comes back unchanged.
        /// </summary>
        public Flowable MatchHeadType(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!AMHelper.isType(RuleSymbols.VjExpression, expr, env, globals))
            {
                return KStream.theEmptyStream;
            }
            return cframe;
        }

        /// <summary>
        /// Defines Result in the env passed to ifmethod before MatchSchemeArguments runs, because
        /// both following labels, 0x8de and 0x8dd, read it. The value is AssignMarker(IdMarker(x),
        /// Expr). Here x is the_sexecuting over Name and the result of
        /// GetNewVar(GeneratedAuxString, alternative), with alternative taken from
        /// ResolveRuleAlternative.
        /// </summary>
        public Flowable ApplyExpansion(Environment env, Globals globals)
        {
            env.defineVariable(RuleSymbols.Result, env.lookupVariable(RuleSymbols.AssignMarker).apply(env.lookupVariable(RuleSymbols.IdMarker).apply(MUtils.the_sexecuting(RuleSymbols.Name, env.lookupVariable(RuleSymbols.GetNewVar).apply(AtomTable.GeneratedAuxString.crossCons(this.ResolveRuleAlternative(env, globals).crossCons(Compound.nil)), null, globals)).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.Expr).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            return this.MatchSchemeArguments(env, globals).flatmap(new ifinternalfunction(0x8de, 0x8dd, this, env, globals));
        }

        /// <summary>
        /// Chooses GetNewVar's second argument from the head of GetType(CurrentStatement). A
        /// DollarVoid form with no operands gives BooleanSymbol applied to nothing. Any other head
        /// is bound to TSymbol, and that same value is returned.
        /// </summary>
        public Flowable ResolveRuleAlternative(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(RuleSymbols.GetType).apply(env.lookupVariable(RuleSymbols.CurrentStatement).crossCons(Compound.nil), null, globals).getHead();
            Flowable theresult = null;
            Frame cframe = PairFrame.nil;
            if ((theresult = this.MatchFunctorBody(head, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame) theresult.getHead());
                return env.lookupVariable(RuleSymbols.BooleanSymbol).apply(Compound.nil, null, globals);
            }
            // BindFallbackResult has no test, so it takes each head that the DollarVoid pattern
            // rejects.
            if ((theresult = this.BindFallbackResult(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame) theresult.getHead());
                return env.lookupVariable(RuleSymbols.TSymbol);
            }
            return Globals.FALSE;
        }

        /// <summary>
        /// Requires a DollarVoid form; MatchEmptyTail then demands that it has no operands.
        /// </summary>
        public Flowable MatchFunctorBody(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarVoid)) != null)
            {
                return this.MatchEmptyTail(((Compound) exp).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Only an empty operand list matches.
        /// </summary>
        public Flowable MatchEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
            {
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        public Flowable BindFallbackResult(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(RuleSymbols.TSymbol, expr));
            return cframe;
        }

        /// <summary>
        /// TRUE when the head of Expr's value matches through MatchSchArgs with
        /// FunctorSingleArgMatcher. The frames found are dropped, because only emptiness decides
        /// the branch.
        /// </summary>
        public Flowable MatchSchemeArguments(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(RuleSymbols.Expr).getHead();
            Flowable theresult = null;
            Frame cframe = PairFrame.nil;
            if ((theresult = new MatchSchArgs().apply(new SchMatcherFuncList(new FunctorSingleArgMatcher(env), null), head, cframe, env, globals).flatmap(new SchMatcherInternalFunction(RuleSymbols.Sc, new SchMatcherFuncList(new FunctorSingleArgMatcher(env), null), head, env))) != KStream.theEmptyStream)
            {
                return Globals.TRUE;
            }
            return Globals.FALSE;
        }

        /// <summary>
        /// Rule 3 pattern, a negative test. A one-element list matches only if its element is not
        /// of type ValidStatement, and Expr is then bound to it. A ValidStatement element, or a
        /// list not of length one, gives the empty stream.
        /// </summary>
        public Flowable BindSingleExpression(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                if (this.MatchTypedExpression(exp.car, cframe, env, globals) != KStream.theEmptyStream)
                {
                    return KStream.theEmptyStream;
                }
                cframe = cframe.addBinding(new Binding(RuleSymbols.Expr, exp.car));
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchTypedExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!AMHelper.isType(RuleSymbols.ValidStatement, exp, env, globals))
            {
                return KStream.theEmptyStream;
            }
            return cframe;
        }

        /// <summary>
        /// Per-element matcher for MatchSchemeArguments. It accepts AtMarker forms with exactly one
        /// operand and binds XSymbol to it: (AtMarker v) binds v, while (AtMarker) and (AtMarker v
        /// w) fail.
        /// </summary>
        [Serializable]
        public class FunctorSingleArgMatcher : SchMatcherFunc
        {
            public FunctorSingleArgMatcher(Environment e)
            {
                this.env = e;
            }

            public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.AtMarker)) != null)
                {
                    return this.BindSingleArgument(((Compound) exp).cdr, cframe, env, globals);
                }
                return KStream.theEmptyStream;
            }

            public Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
                {
                    cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
                    return cframe;
                }
                return KStream.theEmptyStream;
            }

            /// <summary>
            /// Override of SchMatcherFunc.match; all matching happens in MatchFunctorForm, using
            /// the env argument.
            /// </summary>
            public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                return this.MatchFunctorForm(exp, cframe, env, globals);
            }

            private Environment env = null;
        }

        /// <summary>
        /// Same AtMarker single-operand test as FunctorSingleArgMatcher, used by MatchSchemeForm
        /// for rule 2.
        /// </summary>
        [Serializable]
        public class SingleArgMatcher : SchMatcherFunc
        {
            public SingleArgMatcher(Environment e)
            {
                this.env = e;
            }

            public Flowable MatchSingleArgForm(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.AtMarker)) != null)
                {
                    return this.BindSingleArgumentChecked(((Compound) exp).cdr, cframe, env, globals);
                }
                return KStream.theEmptyStream;
            }

            public Flowable BindSingleArgumentChecked(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                // One operand exactly: the operand list must be non-empty and have an empty cdr.
                if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
                {
                    cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
                    return cframe;
                }
                return KStream.theEmptyStream;
            }

            /// <summary>
            /// Override of SchMatcherFunc.match; it delegates to MatchSingleArgForm with the env
            /// argument.
            /// </summary>
            public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                return this.MatchSingleArgForm(exp, cframe, env, globals);
            }

            private Environment env = null;
        }
    }
}
