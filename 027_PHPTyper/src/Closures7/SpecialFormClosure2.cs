/*
 * Implements four pattern-matching rules of a Kablok special form; the closure id given to the
 * constructor selects which one runs. apply matches the argument list against that rule's pattern,
 * adjoins the resulting binding frame to the closure environment, and runs the rule's body. That
 * body looks up names such as Self, Args, Obj and Other, chains them into calls on runtime
 * procedures such as Arrow, AdjustContext and Joint, and returns the R or Result it defines.
 * Matchers return KStream.theEmptyStream on failure and the frame itself on success. Lazy steps go
 * through flatmap or interleave with GenericInternalFunction or GenericPromise, which call back
 * into call with a numeric label; conditionals built with ifinternalfunction come back through
 * ifmethod with one of two labels.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures7 {
    [System.Serializable]
    public class SpecialFormClosure2 : ClosureAtom {
        /// <summary>
        /// Branch targets for conditionals built with ifinternalfunction. Each such call carries
        /// two labels from this switch, and the labels come in pairs (371/372 up to 387/388), one
        /// pair per conditional. Several pairs only map a test result to Globals.TRUE or
        /// Globals.FALSE, so that a second conditional chained after them branches on a plain
        /// boolean. A label not listed leaves retval null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable retval = null;
            switch (label) {
                // Pair 387/388 is chained after 385/386 in ProcessDefinitions. One outcome yields
                // TRUE and does nothing further; the other runs the segment loop through
                // BeginEnvironment.
                case 387:
                    retval = Globals.TRUE;
                    break;
                case 388:
                    retval = BeginEnvironment(env, globals);
                    break;
                // Pair 385/386 turns the IsEmptySegment test on ArgInternalRef into TRUE or FALSE
                // for the 387/388 conditional that follows.
                case 385:
                    retval = Globals.TRUE;
                    break;
                case 386:
                    retval = Globals.FALSE;
                    break;
                // Pair 383/384 is RunLoop's branch on whether S is empty. One side calls Break
                // with an empty argument list; the other consumes the next element of S through
                // InitializeLoop.
                case 383:
                    retval = env.lookupVariable(SymbolConstants.Break).apply((Compound) Compound.nil, null, globals);
                    break;
                case 384:
                    retval = InitializeLoop(env, globals);
                    break;
                // Pair 381/382 normalizes RunLoop's IsEmptySegment result on S before the 383/384
                // branch.
                case 381:
                    retval = Globals.TRUE;
                    break;
                case 382:
                    retval = Globals.FALSE;
                    break;
                // Pair 379/380 is StepLoop's bound check of Elem against
                // SegmentLength(ArgInternalRef). One side does nothing; the other runs the loop
                // body for the current index.
                case 379:
                    retval = Globals.TRUE;
                    break;
                case 380:
                    retval = ProcessLoopBody(env, globals);
                    break;
                // Pair 377/378 follows the 375/376 mapping of TestLoopCondition. One side does
                // nothing; the other joins the current X through ApplyLoopStep.
                case 377:
                    retval = Globals.TRUE;
                    break;
                case 378:
                    retval = ApplyLoopStep(env, globals);
                    break;
                // Pair 375/376 maps TestLoopCondition's result, which is already TRUE or FALSE,
                // onto itself.
                case 375:
                    retval = Globals.TRUE;
                    break;
                case 376:
                    retval = Globals.FALSE;
                    break;
                // Pair 373/374 fills ArgsForJoint, which ProcessDefinitions first defines as an
                // empty segment. The choice depends on Self's Args.ExpLastArray.
                case 373:
                    // This branch takes Args' GivenArgs unchanged as the new segment.
                    retval = env.setVariable(SymbolConstants.ArgsForJoint, 
                                        MUtils.the_sexecuting(SymbolConstants.GivenArgs, env.lookupVariable(SymbolConstants.Args))
                                    );
                    break;
                case 374:
                    // This branch packs trailing arguments. Both SegmentNthFirst and
                    // SegmentNthRest receive the index Minus(n, 1), where n is the SegmentLength
                    // of Self's Args.GivenArgs, together with Args' GivenArgs. The NthFirst part
                    // is appended to a one-element segment: ArrayKeyword applied to the called
                    // Flat of PlusKeyword, with the NthRest elements spread as PlusKeyword's
                    // arguments. For a Self GivenArgs of length 3, the index passed is 3 - 1 = 2.
                    retval = env.setVariable(SymbolConstants.ArgsForJoint,
                        env.lookupVariable(SymbolConstants.AppendSegment).apply(
                            env.lookupVariable(SymbolConstants.SegmentNthFirst).apply(
                                env.lookupVariable(SymbolConstants.Minus).apply(
                                    env.lookupVariable(SymbolConstants.SegmentLength).apply(
                                        MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.GivenArgs, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).crossCons((Flowable) Compound.nil), null, globals)
                                    .crossCons(((Sexp) AtomConstants.IntegerOne).crossCons((Flowable) Compound.nil)), null, globals)
                                .crossCons(MUtils.the_sexecuting(SymbolConstants.GivenArgs, env.lookupVariable(SymbolConstants.Args)).crossCons((Flowable) Compound.nil)), null, globals)
                            .crossCons(
                                env.lookupVariable(SymbolConstants.Segment).apply(
                                    env.lookupVariable(SymbolConstants.ArrayKeyword).apply(
                                        MUtils.the_sexecuting(SymbolConstants.Flat, env.lookupVariable(SymbolConstants.PlusKeyword).apply(
                                            env.lookupVariable(SymbolConstants.SegmentNthRest).apply(
                                                env.lookupVariable(SymbolConstants.Minus).apply(
                                                    env.lookupVariable(SymbolConstants.SegmentLength).apply(
                                                        MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.GivenArgs, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).crossCons((Flowable) Compound.nil), null, globals)
                                                    .crossCons(((Sexp) AtomConstants.IntegerOne).crossCons((Flowable) Compound.nil)), null, globals)
                                                .crossCons(MUtils.the_sexecuting(SymbolConstants.GivenArgs, env.lookupVariable(SymbolConstants.Args)).crossCons((Flowable) Compound.nil)), null, globals)
                                            .crossAppend((Flowable) Compound.nil), null, globals))
                                        .apply((Compound) Compound.nil, null, globals)
                                        .crossCons((Flowable) Compound.nil), null, globals)
                                    .crossCons((Flowable) Compound.nil), null, globals)
                                .crossCons((Flowable) Compound.nil)), null, globals));
                    break;
                // Pair 371/372 is applied to CheckSymbolicCondition's result in
                // ProcessDefinitions. Label 372 keeps FlatArg as it is; label 371 replaces it.
                case 371:
                    Flowable multiply = env.lookupVariable(SymbolConstants.MultiplyKeyword), flatArg = env.lookupVariable(SymbolConstants.FlatArg), lastArray = MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.ExpLastArray, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self));
                    // The replacement is MultiplyKeyword applied to (FlatArg, reduced value).
                    // Self's Args.ExpLastArray goes through ReduceConditional (label 7), which
                    // raises on a symbolic value and on FALSE falls back to Args' own ExpLastArray
                    // through label 6.
                    retval = multiply.apply(flatArg.crossCons(lastArray.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 7, new object[]{env, globals})).crossCons((Flowable) Compound.nil)), null, globals);
                    break;
                case 372:
                    // Keeping FlatArg still goes through setVariable, so ProcessDefinitions always
                    // ends up with FlatArg set from this conditional.
                    retval = env.lookupVariable(SymbolConstants.FlatArg);
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Pattern for rule 3. It accepts exactly one argument that passes AMHelper.isType for
        /// DominantType and binds it to Other. Zero arguments, several arguments or a wrong type
        /// all give the empty stream, and apply then falls through to its no-match handling.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil) {
                if (AMHelper.isType(SymbolConstants.DominantType, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(SymbolConstants.Other, (Flowable) exp.car));
                else return KStream.theEmptyStream;
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of rule 3. The match binds only Other, so Obj and Args must be found in the closure
        /// environment. R is Other's Joint called with Obj, AdjustContext then receives (R, Other,
        /// Obj), and the method returns Arrow applied to (Args, R). Each define is forced before
        /// the next step reads the variable it sets.
        /// </summary>
        public Flowable BindAndEvaluate(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.R, MUtils.the_sexecuting(SymbolConstants.Joint, env.lookupVariable(SymbolConstants.Other)).apply(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.Args).crossCons(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil)), null, globals);
        }
        /// <summary>
        /// Pattern for rule 2. It requires exactly one argument, which ContinueAfterMatch must find
        /// to be an Arrow form with two operands; the frame starts empty.
        /// </summary>
        public Flowable EvaluateSingleOperand(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil) return ContinueAfterMatch(exp.car, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches the operand's Arrow shape first. For every frame produced, label 13 then adds
        /// Other bound to the whole operand, so a successful frame holds Args, Obj and Other.
        /// </summary>
        public Flowable ContinueAfterMatch(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable matched = MatchFunctorExpression(exp, cframe, env, globals);
            return matched.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 13, new object[]{exp, env, globals}));
        }
        /// <summary>
        /// Continuation for label 13. Binding Other to the complete Arrow form keeps it available
        /// to the final AdjustContext in DispatchForm's bodies.
        /// </summary>
        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Other, (Flowable) exp));
            return cframe;
        }
        /// <summary>
        /// wfeFunctorCheckExpression returns null unless exp is a form headed by Arrow. When it is,
        /// the operand list after the head goes to MatchTwoArguments.
        /// </summary>
        public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.Arrow)) != null) return MatchTwoArguments(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires exactly two operands: the first becomes Args and the second becomes Obj. For
        /// Arrow with operands p and q, Args = p and Obj = q; a third operand makes Length() 3 and
        /// the match fails.
        /// </summary>
        public Flowable MatchTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Binding(SymbolConstants.Args, (Flowable) exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolConstants.Obj, (Flowable) exp.car));
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Shared entry for rule 2 once a frame is adjoined. MyArgs is defined and forced in the
        /// adjoined environment from Self's Args, and then the form is classified.
        /// </summary>
        public Flowable DefineAndRun(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.MyArgs, MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)))).forceAllSolutions();
            return DispatchForm(env, globals);
        }
        /// <summary>
        /// Calls Self's Args with the matched Args and classifies the head of the result. Four
        /// patterns are tried in order, and the first that matches picks the body, with that
        /// pattern's frame adjoined. If none matches, the value is Globals.FALSE.
        /// </summary>
        public Flowable DispatchForm(Environment env, Globals globals) {
            Sexp proc = MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable) Compound.nil), null, globals).getHead();
            Flowable result = null; Frame cframe = PairFrame.nil;
            // Order matters. The last pattern, MatchPairForm, accepts every two-element form, so
            // it must stay after the three narrower ones. The two MultiplyKeyword-pair patterns
            // differ only in their guards: the first uses an equal-size-or-ExpLastArray test, the
            // second an unequal-size test.
            if ((object)(result = MatchClauses(proc, cframe, env, globals)) != (object)KStream.theEmptyStream) {
                env = env.adjoin((Frame)(object)result.getHead());
                return ProcessDefinitions(env, globals);
            } else if ((object)(result = MatchBodyForm(proc, cframe, env, globals)) != (object)KStream.theEmptyStream) {
                env = env.adjoin((Frame)(object)result.getHead());
                return ExpandMatchedForm(env, globals);
            } else if ((object)(result = MatchSecondForm(proc, cframe, env, globals)) != (object)KStream.theEmptyStream) {
                env = env.adjoin((Frame)(object)result.getHead());
                return ExpandRecursive(env, globals);
            } else if ((object)(result = MatchPairForm(proc, cframe, env, globals)) != (object)KStream.theEmptyStream) {
                env = env.adjoin((Frame)(object)result.getHead());
                // Reached when a two-element form passes neither guarded MultiplyKeyword-pair
                // pattern nor the "no MultiplyKeyword element" pattern, for example one
                // MultiplyKeyword element next to a plain one.
                return LogEvaluation(env, globals);
            } else return Globals.FALSE;
        }
        /// <summary>
        /// Calls Throw with the quoted UnexpectedConditionArrow symbol and a string constant, and
        /// forces that call. If Throw returns, Bottom is called with no arguments and its value is
        /// returned.
        /// </summary>
        public Flowable LogEvaluation(Environment env, Globals globals) {
            env.lookupVariable(SymbolConstants.Throw).apply(((Sexp) new QuotedAtom((Sexp) SymbolConstants.UnexpectedConditionArrow)).crossCons(((Sexp) AtomConstants.StringDuringArrowJoin).crossCons((Flowable) Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.BottomKeyword).apply((Compound) Compound.nil, null, globals);
        }
        /// <summary>
        /// Catch-all pattern: any expression accepted by wfeCheckExpression goes on to the length
        /// test.
        /// </summary>
        public Flowable MatchPairForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return MatchPairShape((Compound)(object)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Succeeds with the unchanged frame for exactly two elements and binds nothing.
        /// </summary>
        public Flowable MatchPairShape(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp.Length() == 2) return cframe;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for a two-element form in which neither element is a MultiplyKeyword form. R is the
        /// Joint reached from Self through Obj, called with the matched Obj, and AdjustContext gets
        /// (R, Self's Obj, Obj). Result is Arrow over the called Flat of PlusKeyword(Self's Args,
        /// Args) and R, so both argument lists are combined. Result's SetArgInternalRef then
        /// receives ArgInternalRef, and a final AdjustContext sees (Result, Self, Other).
        /// </summary>
        public Flowable ExpandRecursive(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.R, MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Obj, new Compound((Sexp) SymbolConstants.Joint, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(MUtils.the_sexecuting(SymbolConstants.Obj, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.Arrow).apply(MUtils.the_sexecuting(SymbolConstants.Flat, env.lookupVariable(SymbolConstants.PlusKeyword).apply(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable) Compound.nil)), null, globals)).apply((Compound) Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil)), null, globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.SetArgInternalRef, env.lookupVariable(SymbolConstants.Result)).apply(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.Result).crossCons(env.lookupVariable(SymbolConstants.Self).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.Result);
        }
        /// <summary>
        /// Third pattern: wfeCheckExpression must accept the expression before its two parts are
        /// inspected.
        /// </summary>
        public Flowable MatchSecondForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return MatchTwoPartForm((Compound)(object)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// A negative match. With exactly two elements, it fails as soon as either element is a
        /// MultiplyKeyword form and otherwise succeeds with the incoming frame. The trial frames
        /// binding Me and Him are not kept. For (p q) the frame is returned; for ((* a) q) the
        /// result is the empty stream.
        /// </summary>
        public Flowable MatchTwoPartForm(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp.Length() == 2) {
                if ((object)MatchFirstPart(exp.car, cframe, env, globals) != (object)KStream.theEmptyStream) return KStream.theEmptyStream;
                exp = exp.cdr;
                if ((object)MatchSegmentTail(exp.car, cframe, env, globals) != (object)KStream.theEmptyStream) return KStream.theEmptyStream;
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same MultiplyKeyword test as MatchFirstPart, applied to the second element.
        /// </summary>
        public Flowable MatchSegmentTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return BindSegmentTail(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The whole operand list becomes the segment; nothing after the head is matched element by
        /// element.
        /// </summary>
        public Flowable BindSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Wraps the operands in a SegmentAtom with nil as its second part and binds it to Him.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Him, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// MultiplyKeyword test on the first element; its operands are passed on for binding to Me.
        /// </summary>
        public Flowable MatchFirstPart(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return MatchRestPart(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchRestPart(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindRestSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Me to a SegmentAtom of the first element's operands.
        /// </summary>
        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Me, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Body for two MultiplyKeyword elements whose sizes differ. The R and first AdjustContext
        /// steps match ExpandRecursive, but Result is Arrow over Self's Args alone and R, without
        /// merging in the matched Args. Result then gets ArgInternalRef and a final AdjustContext
        /// with Self and Other.
        /// </summary>
        public Flowable ExpandMatchedForm(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.R, MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Obj, new Compound((Sexp) SymbolConstants.Joint, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(MUtils.the_sexecuting(SymbolConstants.Obj, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.Arrow).apply(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil)), null, globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.SetArgInternalRef, env.lookupVariable(SymbolConstants.Result)).apply(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.Result).crossCons(env.lookupVariable(SymbolConstants.Self).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.Result);
        }
        /// <summary>
        /// Second pattern: two MultiplyKeyword forms, Me then Him, kept only when
        /// ApplyBodyExpression is not FALSE.
        /// </summary>
        public Flowable MatchBodyForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return EvaluateBody((Compound)(object)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The first element must be a MultiplyKeyword form. For each frame produced, label 12
        /// matches the remaining list with that frame.
        /// </summary>
        public Flowable EvaluateBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((object)exp != (object)Compound.nil) return MatchFunctorHead(exp.car, cframe, env, globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 12, new object[]{exp.cdr, env, globals}));
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Exactly one element may remain; it must be a MultiplyKeyword form. Label 11 then filters
        /// the frame through the guard.
        /// </summary>
        public Flowable EvaluateSingleBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil) return MatchExpressionHead(exp.car, cframe, env, globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 11, new object[]{env, globals}));
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Guard for the second pattern, evaluated with the Me/Him frame adjoined: NotEqual of
        /// Args' Size and Self's Args.Size. For sizes 2 and 3 the guard is true and the frame is
        /// kept.
        /// </summary>
        public Flowable ApplyBodyExpression(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.NotEqual).apply(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Args)).crossCons(MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.Size, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).crossCons((Flowable) Compound.nil)), null, globals);
        }
        public Flowable MatchExpressionHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchHeadExpression(exp, cframe, env, globals);
        }
        /// <summary>
        /// Only a MultiplyKeyword head is accepted; its operands become Him.
        /// </summary>
        public Flowable MatchHeadExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return MatchHeadTail(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchHeadTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindHeadSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Him to a SegmentAtom of the second element's operands.
        /// </summary>
        public Flowable BindHeadSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Him, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Only a MultiplyKeyword head is accepted; its operands become Me.
        /// </summary>
        public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return MatchFunctorTail(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchFunctorTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindFunctorSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Me to a SegmentAtom of the first element's operands.
        /// </summary>
        public Flowable BindFunctorSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Me, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Body for the first pattern. It builds FlatArg from the called Flat of Self's Args.Cross
        /// applied to Args, may wrap FlatArg with MultiplyKeyword, and fills ArgsForJoint. When
        /// IsEmptySegment(ArgInternalRef) allows, it loops over ArgsForJoint, pairing its elements
        /// with ArgInternalRef. It ends by producing Result as ExpandMatchedForm does, but with
        /// FlatArg as Arrow's first argument. FlatArg, ArgsForJoint, Elem and RestArg are defined
        /// here so the loop methods, which run in child environments, can read and set them.
        /// </summary>
        public Flowable ProcessDefinitions(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.FlatArg, MUtils.the_sexecuting(SymbolConstants.Flat, MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.Cross, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable) Compound.nil), null, globals)).apply((Compound) Compound.nil, null, globals))).forceAllSolutions();
            // CheckSymbolicCondition reads FlatArg's first value before the 371/372 conditional
            // decides whether to keep it or wrap it. setVariable is used because FlatArg already
            // exists.
            env.setVariable(SymbolConstants.FlatArg, CheckSymbolicCondition(env, globals).flatmap((InternalFunction) new ifinternalfunction(372, 371, (Ifable) this, env, globals))).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.ArgsForJoint, env.lookupVariable(SymbolConstants.Segment).apply((Compound) Compound.nil, null, globals))).forceAllSolutions();
            // ArgsForJoint must already exist, as an empty segment, because both branches of
            // 373/374 update it with setVariable.
            MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.ExpLastArray, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).flatmap((InternalFunction) new ifinternalfunction(374, 373, (Ifable) this, env, globals)).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.Elem, (Flowable) AtomConstants.IntegerZero)).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.RestArg, (Flowable) Compound.nil)).forceAllSolutions();
            // Elem has just been defined as 0 and RestArg as nil, ready for the loop.
            // IsEmptySegment on ArgInternalRef goes through 385/386 and then 387/388, which
            // decides whether BeginEnvironment runs the loop.
            env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil), null, globals).flatmap((InternalFunction) new ifinternalfunction(386, 385, (Ifable) this, env, globals)).flatmap((InternalFunction) new ifinternalfunction(388, 387, (Ifable) this, env, globals)).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.R, MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Obj, new Compound((Sexp) SymbolConstants.Joint, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
            // R and the first AdjustContext follow the same steps as ExpandMatchedForm, using
            // Self's Obj.Joint on the matched Obj.
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(MUtils.the_sexecuting(SymbolConstants.Obj, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.Obj).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.FlatArg).crossCons(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil)), null, globals))).forceAllSolutions();
            // Result receives ArgInternalRef through its SetArgInternalRef member before the final
            // AdjustContext with Self and Other; Result is then returned.
            MUtils.the_sexecuting(SymbolConstants.SetArgInternalRef, env.lookupVariable(SymbolConstants.Result)).apply(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.Result).crossCons(env.lookupVariable(SymbolConstants.Self).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.Result);
        }
        /// <summary>
        /// Sets up loop state in a fresh child environment. X starts as the value of Fail called
        /// with no arguments, and S holds the current ArgsForJoint segment, which RunLoop consumes
        /// element by element.
        /// </summary>
        public Flowable BeginEnvironment(Environment env, Globals globals) {
            env = new Environment(env);
            ((Sexp) env.defineVariable(SymbolConstants.X, env.lookupVariable(SymbolConstants.Fail).apply((Compound) Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.S, env.lookupVariable(SymbolConstants.ArgsForJoint))).forceAllSolutions();
            return RunInNewScope(env, globals);
        }
        /// <summary>
        /// Adds one more child scope, forces the guarded loop, and returns nil whatever the loop
        /// produced, so callers see only its side effects on variables.
        /// </summary>
        public Flowable RunInNewScope(Environment env, Globals globals) {
            env = new Environment(env);
            RunWithHandler(env, globals).forceAllSolutions();
            return Compound.nil;
        }
        /// <summary>
        /// Absorbs only a user throw whose type matches the quoted End symbol, returning its
        /// contents as the loop's value. Any other user throw is rethrown unchanged.
        /// </summary>
        public Flowable HandleUserThrow(UserThrownKablokException c, Environment env, Globals globals) {
            if ((object)MatchQuotedSymbol(c.type, PairFrame.nil, env, globals) == (object)KStream.theEmptyStream) throw c;
            return c.getContents();
        }
        /// <summary>
        /// Keeps the End handler in force for lazily produced values. An empty or singleton stream
        /// is returned as it is; otherwise the head is interleaved with a promise (label 9) that
        /// computes the tail under the same handler and recurses.
        /// </summary>
        public Flowable InterleaveRest(Flowable result, Environment env, Globals globals) {
            if ((object)result == (object)KStream.theEmptyStream || result.isSingletonStream()) return result;
            return result.getHead().interleave((Forzable) new GenericPromise((DelayedCallInterface) this, 9, new object[]{result, env, globals}));
        }
        /// <summary>
        /// RunLoop has no normal exit, so control leaves it only by an exception. A user throw
        /// tagged End becomes the value here; other exceptions propagate to the caller.
        /// </summary>
        public Flowable RunWithHandler(Environment env, Globals globals) {
            Flowable result = null, exception = null;
            try {
                result = RunLoop(env, globals);
            } catch (UserThrownKablokException c) {
                exception = HandleUserThrow(c, env, globals);
            }
            if (exception == null) exception = InterleaveRest(result, env, globals);
            return exception;
        }
        /// <summary>
        /// Compares with equalp against a newly built quoted End atom, so structural equality, not
        /// object identity, decides the match.
        /// </summary>
        public Flowable MatchQuotedSymbol(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp((Sexp) new QuotedAtom((Sexp) SymbolConstants.End))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Each pass tests whether S is empty and, through pairs 381/382 and 383/384, either calls
        /// Break or moves one element out of S and processes it. The loop has no exit condition of
        /// its own.
        /// </summary>
        public Flowable RunLoop(Environment env, Globals globals) {
            while (true) {
                env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.S).crossCons((Flowable) Compound.nil), null, globals).flatmap((InternalFunction) new ifinternalfunction(382, 381, (Ifable) this, env, globals)).flatmap((InternalFunction) new ifinternalfunction(384, 383, (Ifable) this, env, globals)).forceAllSolutions();
            }
        }
        /// <summary>
        /// X receives SegmentFirst of S before S is replaced by SegmentRest of S. Reversing the two
        /// steps would skip an element. These setVariable calls run in a new child environment that
        /// does not define X or S itself.
        /// </summary>
        public Flowable InitializeLoop(Environment env, Globals globals) {
            env = new Environment(env);
            env.setVariable(SymbolConstants.X, env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.S).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            env.setVariable(SymbolConstants.S, env.lookupVariable(SymbolConstants.SegmentRest).apply(env.lookupVariable(SymbolConstants.S).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return StepLoop(env, globals);
        }
        /// <summary>
        /// Runs the body only when the Less test of Elem against SegmentLength(ArgInternalRef)
        /// succeeds, then advances Elem by one through Plus on every pass. Elem is defined in
        /// ProcessDefinitions, so it persists across passes, and the n-th element taken from S is
        /// paired with index n - 1 of ArgInternalRef. For example, with three elements in S and a
        /// length of 2, the indices 0 and 1 run the body and the third element gets Elem = 2.
        /// </summary>
        public Flowable StepLoop(Environment env, Globals globals) {
            env.lookupVariable(SymbolConstants.Less).apply(env.lookupVariable(SymbolConstants.Elem).crossCons(env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals).flatmap((InternalFunction) new ifinternalfunction(380, 379, (Ifable) this, env, globals)).forceAllSolutions();
            return env.setVariable(SymbolConstants.Elem, env.lookupVariable(SymbolConstants.Plus).apply(((Sexp) AtomConstants.IntegerOne).crossCons(env.lookupVariable(SymbolConstants.Elem).crossCons((Flowable) Compound.nil)), null, globals));
        }
        /// <summary>
        /// Sets RestArg to SegmentRef at Elem in ArgInternalRef, then tests RestArg's Static form.
        /// Pairs 375/376 and 377/378 then either leave it or join X through ApplyLoopStep.
        /// </summary>
        public Flowable ProcessLoopBody(Environment env, Globals globals) {
            env.setVariable(SymbolConstants.RestArg, env.lookupVariable(SymbolConstants.SegmentRef).apply(env.lookupVariable(SymbolConstants.Elem).crossCons(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
            return TestLoopCondition(env, globals).flatmap((InternalFunction) new ifinternalfunction(376, 375, (Ifable) this, env, globals)).flatmap((InternalFunction) new ifinternalfunction(378, 377, (Ifable) this, env, globals));
        }
        /// <summary>
        /// Takes the head of RestArg's Static value. The result is TRUE when that head is a
        /// VariantKeyword or ObjectKeyword form with no operands, and FALSE otherwise.
        /// </summary>
        public Flowable TestLoopCondition(Environment env, Globals globals) {
            Sexp proc = MUtils.the_sexecuting(SymbolConstants.Static, env.lookupVariable(SymbolConstants.RestArg)).getHead();
            Frame cframe = PairFrame.nil;
            if ((object)TestInterleavedCondition(proc, cframe, env, globals) != (object)KStream.theEmptyStream) return Globals.TRUE;
            return Globals.FALSE;
        }
        /// <summary>
        /// The VariantKeyword match runs first. The ObjectKeyword match is deferred behind a
        /// promise (label 8) and starts from the same frame, so it does not see bindings from the
        /// first.
        /// </summary>
        public Flowable TestInterleavedCondition(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Frame startFrame = cframe;
            Flowable result = MatchConditionHead(exp, cframe, env, globals);
            return result.interleave((Forzable) new GenericPromise((DelayedCallInterface) this, 8, new object[]{exp, startFrame, env, globals}));
        }
        public Flowable MatchConditionExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchConditionTail(exp, cframe, env, globals);
        }
        /// <summary>
        /// Accepts only an ObjectKeyword-headed form and then requires its operand list to be
        /// empty.
        /// </summary>
        public Flowable MatchConditionTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.ObjectKeyword)) != null) return MatchEmptyTail(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// An empty operand list succeeds with the unchanged frame; any operand fails.
        /// </summary>
        public Flowable MatchEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((object)exp == (object)Compound.nil) return cframe;
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts only a VariantKeyword-headed form and then requires its operand list to be
        /// empty.
        /// </summary>
        public Flowable MatchConditionHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.VariantKeyword)) != null) return MatchEmptyHead(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchEmptyHead(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((object)exp == (object)Compound.nil) return cframe;
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Joins the current element X through RestArg's Dynamic.Joint and gives AdjustContext (R,
        /// RestArg's Dynamic, X). R is returned as the branch value of 377/378.
        /// </summary>
        public Flowable ApplyLoopStep(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.R, MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Dynamic, new Compound((Sexp) SymbolConstants.Joint, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.RestArg)).apply(env.lookupVariable(SymbolConstants.X).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(MUtils.the_sexecuting(SymbolConstants.Dynamic, env.lookupVariable(SymbolConstants.RestArg)).crossCons(env.lookupVariable(SymbolConstants.X).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.R);
        }
        /// <summary>
        /// Returns TRUE when the head of FlatArg is a MultiplyKeyword form and FALSE otherwise. The
        /// S binding made during the match is discarded, so it does not affect the loop's S.
        /// </summary>
        public Flowable CheckSymbolicCondition(Environment env, Globals globals) {
            Sexp proc = env.lookupVariable(SymbolConstants.FlatArg).getHead();
            Frame cframe = PairFrame.nil;
            if ((object)MatchConditionForm(proc, cframe, env, globals) != (object)KStream.theEmptyStream) return Globals.TRUE;
            return Globals.FALSE;
        }
        /// <summary>
        /// Only MultiplyKeyword heads pass; the operands are bound so the match can succeed.
        /// </summary>
        public Flowable MatchConditionForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return MatchConditionArgs(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchConditionArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindConditionSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds S to a SegmentAtom of the operands, in a frame CheckSymbolicCondition never
        /// adjoins.
        /// </summary>
        public Flowable BindConditionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Reducer for Self's Args.ExpLastArray in label 371. A symbolic value cannot be decided
        /// and raises UnknownErrorException. FALSE falls back to Args' own ExpLastArray through
        /// ReduceConditionalValue, and any other value is returned unchanged, which makes a
        /// short-circuit or of the two values.
        /// </summary>
        public Flowable ReduceConditional(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Globals.FALSE) return MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Args)).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 6, new object[]{env, globals}));
            return arg;
        }
        /// <summary>
        /// Last link of that or-chain: it raises on a symbolic value and otherwise returns FALSE or
        /// the value itself.
        /// </summary>
        public Flowable ReduceConditionalValue(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Globals.FALSE) return Globals.FALSE;
            return arg;
        }
        /// <summary>
        /// First pattern: two MultiplyKeyword forms, binding Me and Him, kept only when
        /// ApplyTestClause does not yield FALSE.
        /// </summary>
        public Flowable MatchClauses(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return EvaluateClauses((Compound)(object)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches the first element and, for each frame produced, continues with the remaining
        /// list through label 5. An empty list fails.
        /// </summary>
        public Flowable EvaluateClauses(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((object)exp != (object)Compound.nil) return MatchClauseForm(exp.car, cframe, env, globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 5, new object[]{exp.cdr, env, globals}));
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires exactly one remaining element, which must be a MultiplyKeyword form. The guard
        /// then runs through label 4.
        /// </summary>
        public Flowable EvaluateLastClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil) return MatchTestForm(exp.car, cframe, env, globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 4, new object[]{env, globals}));
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Guard for the first pattern. It is an or of three values, each read only when the
        /// previous one is FALSE: Args' Size equals Self's Args.Size, then Self's
        /// Args.ExpLastArray, then Args' ExpLastArray. Any symbolic value along the way raises.
        /// With sizes 2 and 3 but Self's ExpLastArray true, the guard yields that value without
        /// reading Args' ExpLastArray.
        /// </summary>
        public Flowable ApplyTestClause(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.Equal).apply(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Args)).crossCons(MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.Size, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).crossCons((Flowable) Compound.nil)), null, globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 2, new object[]{env, globals}));
        }
        public Flowable MatchTestForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchTestSegment(exp, cframe, env, globals);
        }
        /// <summary>
        /// First reducer of the guard. It raises on a symbolic Equal result, and when the sizes
        /// differ it moves on to Self's Args.ExpLastArray through label 1.
        /// </summary>
        public Flowable ReduceTestResult(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Globals.FALSE) return MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Args, new Compound((Sexp) SymbolConstants.ExpLastArray, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 1, new object[]{env, globals}));
            return arg;
        }
        /// <summary>
        /// Second reducer. It raises on a symbolic value and on FALSE moves on to Args'
        /// ExpLastArray through label 0.
        /// </summary>
        public Flowable ReduceTestValue(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Globals.FALSE) return MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Args)).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 0, new object[]{env, globals}));
            return arg;
        }
        /// <summary>
        /// Last reducer. It raises on a symbolic value and otherwise returns FALSE or the value,
        /// which label 4 then judges.
        /// </summary>
        public Flowable ReduceTestValueFinal(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Globals.FALSE) return Globals.FALSE;
            return arg;
        }
        /// <summary>
        /// Only MultiplyKeyword heads pass; the operands become Him.
        /// </summary>
        public Flowable MatchTestSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return MatchTestTail(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchTestTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindTestSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Him to a SegmentAtom of the second element's operands.
        /// </summary>
        public Flowable BindTestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Him, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Only MultiplyKeyword heads pass; the operands become Me.
        /// </summary>
        public Flowable MatchClauseForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.MultiplyKeyword)) != null) return MatchClauseTail(((Compound)(object)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable MatchClauseTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindClauseSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Me to a SegmentAtom of the first element's operands.
        /// </summary>
        public Flowable BindClauseSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.Me, (Flowable) new SegmentAtom(exp, (Compound) Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Pattern for rule 1. It accepts exactly one argument that passes AMHelper.isType for
        /// VbType and binds it to Other.
        /// </summary>
        public Flowable MatchSingleCondition(Compound exp, Environment env, Globals globals) {
            Frame aframe = PairFrame.nil;
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil) {
                if (AMHelper.isType(SymbolConstants.VbType, exp.car, env, globals)) aframe = aframe.addBinding(new Binding(SymbolConstants.Other, (Flowable) exp.car));
                else return KStream.theEmptyStream;
                return aframe;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of rule 1. Self's Obj.Joint is called with Other, and AdjustContext receives (R,
        /// Other, Self's Obj), the reverse of the (R, Self's Obj, Obj) order the Arrow bodies use.
        /// Result is Arrow over Self's Args and R, receives ArgInternalRef through
        /// SetArgInternalRef, and is returned without a final AdjustContext.
        /// </summary>
        public Flowable ExpandDefinition(Environment env, Globals globals) {
            ((Sexp) env.defineVariable(SymbolConstants.R, MUtils.theexecuting(new Compound((Sexp) SymbolConstants.Obj, new Compound((Sexp) SymbolConstants.Joint, (Compound) Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Other).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.R).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons(MUtils.the_sexecuting(SymbolConstants.Obj, env.lookupVariable(SymbolConstants.Self)).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.Arrow).apply(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil)), null, globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.SetArgInternalRef, env.lookupVariable(SymbolConstants.Result)).apply(env.lookupVariable(SymbolConstants.ArgInternalRef).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.Result);
        }
        /// <summary>
        /// Pattern for rule 0. It accepts exactly one argument of any kind and binds nothing; zero
        /// or several arguments fail.
        /// </summary>
        public Flowable MatchEmptyArgs(Compound exp, Environment env, Globals globals) {
            Frame aframe = PairFrame.nil;
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil) return aframe;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of rule 0: the value of Bottom called with no arguments.
        /// </summary>
        public Flowable ReturnEmptyList(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.BottomKeyword).apply((Compound) Compound.nil, null, globals);
        }
        /// <summary>
        /// Continuation dispatch for GenericInternalFunction and GenericPromise. state holds what
        /// the creator packed, and arg is the element being mapped: a frame for matcher
        /// continuations, a value for reducers. Labels 0–2 and 6–7 are guard reducers; 5, 12 and 13
        /// continue multi-step matches; 8 and 9 are deferred interleave branches; 3, 4, 10 and 11
        /// filter frames by a guard; 14 resumes rule 2 in CallXOperator mode.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable retval = null;
            switch (label) {
                case 0:
                    retval = ReduceTestValueFinal(arg, (Environment) state[0], (Globals) state[1]);
                    break;
                case 1:
                    retval = ReduceTestValue(arg, (Environment) state[0], (Globals) state[1]);
                    break;
                case 2:
                    retval = ReduceTestResult(arg, (Environment) state[0], (Globals) state[1]);
                    break;
                // Emits the frame held in state[0] once for each non-FALSE value in a multi-valued
                // guard stream; a FALSE value contributes nothing.
                case 3:
                    if ((object)arg != (object)Globals.FALSE) retval = (Flowable)state[0];
                    else return KStream.theEmptyStream;
                    break;
                case 4:
                    // Runs the first pattern's guard with the frame adjoined. An empty guard drops
                    // the frame, and a singleton keeps it unless it is FALSE. A longer stream is
                    // filtered value by value through label 3, so one frame can be yielded several
                    // times.
                    Flowable step4 = ApplyTestClause(((Environment) state[0]).adjoin((Frame)(object)arg), (Globals) state[1]);
                    if ((object)step4 == (object)KStream.theEmptyStream) retval = KStream.theEmptyStream;
                    else if (step4.isSingletonStream()) {
                        if ((object)step4 != (object)Globals.FALSE) return arg;
                        retval = KStream.theEmptyStream;
                    } else {
                        return step4.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 3, new object[]{arg}));
                    }
                    break;
                case 5:
                    retval = EvaluateLastClause((Compound) state[0], (Frame)(object)arg, (Environment) state[1], (Globals) state[2]);
                    break;
                case 6:
                    retval = ReduceConditionalValue(arg, (Environment) state[0], (Globals) state[1]);
                    break;
                case 7:
                    retval = ReduceConditional(arg, (Environment) state[0], (Globals) state[1]);
                    break;
                case 8:
                    retval = MatchConditionExpression((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
                    break;
                // Forces the tail of an interleaved loop result under the same End handler as
                // RunWithHandler, so a throw raised while computing later values is still
                // absorbed, and recurses through InterleaveRest.
                case 9:
                    Flowable rest = null, exception = null;
                    try {
                        rest = ((Flowable) state[0]).tail();
                    } catch (UserThrownKablokException c) {
                        exception = HandleUserThrow(c, (Environment) state[1], (Globals) state[2]);
                    }
                    if (exception == null) exception = InterleaveRest(rest, (Environment) state[1], (Globals) state[2]);
                    retval = exception;
                    break;
                case 10:
                    // Same per-value filter as label 3, used for the second pattern's guard.
                    if ((object)arg != (object)Globals.FALSE) retval = (Flowable)state[0];
                    else return KStream.theEmptyStream;
                    break;
                case 11:
                    // Same frame filtering as label 4, applied to the NotEqual guard of the second
                    // pattern, with label 10 for multi-valued results.
                    Flowable step11 = ApplyBodyExpression(((Environment) state[0]).adjoin((Frame)(object)arg), (Globals) state[1]);
                    if ((object)step11 == (object)KStream.theEmptyStream) retval = KStream.theEmptyStream;
                    else if (step11.isSingletonStream()) {
                        if ((object)step11 != (object)Globals.FALSE) return arg;
                        retval = KStream.theEmptyStream;
                    } else {
                        return step11.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 10, new object[]{arg}));
                    }
                    break;
                case 12:
                    retval = EvaluateSingleBody((Compound) state[0], (Frame)(object)arg, (Environment) state[1], (Globals) state[2]);
                    break;
                case 13:
                    retval = BindExpression((Sexp) state[0], (Frame)(object)arg, (Environment) state[1], (Globals) state[2]);
                    break;
                case 14:
                    // Resumes rule 2 for each match frame in CallXOperator mode. The frame is
                    // adjoined to the closure's own env field, because state carries only globals.
                    Environment adjoinResult = env.adjoin((Frame)(object)arg.getHead());
                    retval = DefineAndRun(adjoinResult, (Globals) state[0]);
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Selects which of the four rules apply runs; it is set once by the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Passes env to ClosureAtom; apply reads it back as the closure environment that match
        /// frames are adjoined to.
        /// </summary>
        public SpecialFormClosure2(int cid, Environment env, Globals globals) : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Runs the rule chosen by closureid on args. exp carries the calling mode. With
        /// CallXOperator, rule 2 maps over every match frame lazily, and a failed match yields the
        /// empty stream; otherwise only the first frame is used.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable retval = null;
            Flowable matched = null;
            switch (closureid) {
                case 3:
                    matched = MatchSingleArgument(args, env, globals);
                    if ((object)matched != (object)KStream.theEmptyStream) retval = BindAndEvaluate(env.adjoin((Frame)(object)matched.getHead()), globals);
                    break;
                case 2:
                    matched = EvaluateSingleOperand(args, env, globals);
                    if ((object)matched != (object)KStream.theEmptyStream) {
                        // Outside CallXOperator mode, only the head frame is adjoined and
                        // DefineAndRun runs at once.
                        if ((object)exp != (object)SymbolConstants.CallXOperator) retval = DefineAndRun(env.adjoin((Frame)(object)matched.getHead()), globals);
                        else retval = matched.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 14, new object[]{globals}));
                    }
                    break;
                case 1:
                    matched = MatchSingleCondition(args, env, globals);
                    if ((object)matched != (object)KStream.theEmptyStream) retval = ExpandDefinition(env.adjoin((Frame)(object)matched.getHead()), globals);
                    break;
                case 0:
                    matched = MatchEmptyArgs(args, env, globals);
                    if ((object)matched != (object)KStream.theEmptyStream) retval = ReturnEmptyList(env.adjoin((Frame)(object)matched.getHead()), globals);
                    break;
            }
            // matched is the empty stream exactly when the chosen pattern failed; a successful
            // match has already set retval above. On failure, a symbol exp is returned as it is
            // and any other non-CallXOperator exp raises OutOfTheLanguageException.
            if ((object)matched == (object)KStream.theEmptyStream) {
                if ((object)exp == (object)SymbolConstants.CallXOperator) retval = KStream.theEmptyStream;
                else if (exp is SymbolAtom) retval = exp;
                else throw new OutOfTheLanguageException(exp);
            }
            return retval;
        }
    }
}
