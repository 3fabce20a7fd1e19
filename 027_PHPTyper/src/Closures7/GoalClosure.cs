/*
 * Runs one of four argument-matching clauses, chosen by the closure id, and then evaluates a goal
 * in the closure's environment extended with the bindings that matched. Each clause first turns
 * the argument list into a stream of frames. Small matcher methods test a functor form or a type,
 * bind symbols such as NewArgs, S, Args or Other, join alternatives with interleave and chain
 * steps with flatmap. Deferred steps are stored as a label plus an object array and come back
 * through call, which unpacks the array and resumes at the matching method; ifmethod does the same
 * for the two branches of the conditional goal. When exp is CallXOperator, every matching frame is
 * run; otherwise only the first frame is used.
 */
namespace PHPTyper.Closures7 {
    [System.Serializable]
    public class GoalClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Resumes one branch of the conditional built in EvaluateConditional, which passes labels
        /// 428 and 427 to ifinternalfunction. Any other label leaves a null and returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            switch (label) {
            // Label 427 ends the goal with the FALSE constant and does no comparison.
            case 427:
                a = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            // Label 428 applies IsSameArgs to a two-element list: the result of the_sexecuting on
            // Args and Self, followed by the Args value bound by BindExpressionSegment.
            case 428:
                a = env.lookupVariable(SymbolConstants.IsSameArgs).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            }
            return a;
        }
        /// <summary>
        /// Entry point of clause 3. Matching starts from the empty PairFrame, and the whole
        /// argument list is both the start of the segment and the first cell to test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoals(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return EvaluateSegment(exp, exp, a, env, globals);
        }
        /// <summary>
        /// Matches every element of exp in order and records the matched run as a segment bound to
        /// NewArgs. iseg stays fixed at the first cell, while exp walks forward. The result is
        /// either the frame carrying NewArgs or the empty stream. For an empty list the loop body
        /// never runs, so the frame comes back with a segment whose start and end are both nil;
        /// zero arguments therefore match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame b = cframe;
            // The segment runs from iseg to the current position. Its end is moved forward with
            // setEnd after each matched element, so the same object bound below always covers
            // exactly the consumed cells.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom c = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // b keeps the incoming frame for testing the elements, while cframe gains the NewArgs
            // binding and is the frame this method finally returns.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.NewArgs, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)c));
            // Each element is tested against the frame b produced so far. Example: for (x y),
            // where each element yields one frame, exp moves to y and then to nil, and the loop
            // ends normally. If any element yields the empty stream, the else branch runs with exp
            // not yet nil, so the whole list fails.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; c.setEnd(exp)) if ((object)(a = EvaluateExpression(exp.car, b, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                exp = exp.cdr;
                // A single-frame result is taken directly as the frame for the next element, with
                // no stream plumbing.
                if (a.isSingletonStream()) b = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)a.getHead(); else {
                    // When an element gives several frames, the rest of the list, iseg, env and
                    // globals are saved and label 6 reruns EvaluateSegment once per frame. Each
                    // alternative continues independently. setEnd is skipped for this step,
                    // because the rerun builds a new SegmentAtom from iseg to the remaining list.
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = a;
                    GoalClosure g = this;
                    int h = 6;
                    object[] d = new object[4];
                    d[0] = exp;
                    d[1] = iseg;
                    d[2] = env;
                    d[3] = globals;
                    return f.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)g, h, d));
                }
            } else return CheckEndOfSegment(exp, cframe, env, globals);
            // Reached only after the loop has consumed the list. exp is nil, so the NewArgs frame
            // is returned.
            return CheckEndOfSegment(exp, cframe, env, globals);
        }
        /// <summary>
        /// Element test used by EvaluateSegment. It delegates to InterleaveExpression, which tries
        /// two alternatives for one element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => InterleaveExpression(exp, cframe, env, globals);
        /// <summary>
        /// Succeeds only when every element has been consumed. The frame is returned as the result,
        /// otherwise the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEndOfSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Combines two tests on one element. The type test runs at once, and the functor test is
        /// wrapped in a promise with label 5, so it runs only when the interleaved stream is
        /// forced. An element that passes both tests contributes two identical frames.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            // a holds the frame as it was before either test. It is the frame saved in the promise
            // state, so the second test starts from the same bindings as the first.
            b = RequireNotType(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = b;
            GoalClosure e = this;
            int f = 5;
            object[] c = new object[4];
            c[0] = exp;
            c[1] = a;
            c[2] = env;
            c[3] = globals;
            // The label 5 state layout is exp, frame, env, globals; case 5 in call reads it in
            // that order.
            return d.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)e, f, c));
        }
        /// <summary>
        /// Second element test, delegating to MatchFunctorCheck.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchFunctorCheck(exp, cframe, env, globals);
        /// <summary>
        /// Despite its name, this returns the frame unchanged when isType reports exp as VbType,
        /// and the empty stream when it does not. No binding is added.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireNotType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolConstants.VbType, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Accepts exp only if it is a compound whose functor is SameAsFuncReturn, and then
        /// requires that nothing follow the functor.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorCheck(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // wfeFunctorCheckExpression returns null for a non-matching form. On a match, the cdr
            // after the functor is handed to CheckEndOfArgs.
            if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.SameAsFuncReturn)) != null) return CheckEndOfArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// For example, (SameAsFuncReturn) has a nil cdr and passes, while (SameAsFuncReturn z)
        /// fails with the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEndOfArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Goal of clause 3, run in an environment where NewArgs is bound to the matched segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceAndApplyGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // GivenArgs must be assigned before the next line reads it. Forcing all solutions
            // completes the assignment before the lookup.
            env.setVariable(SymbolConstants.GivenArgs, env.lookupVariable(SymbolConstants.NewArgs)).forceAllSolutions();
            // Args is copied from GivenArgs, so both end up holding the NewArgs segment.
            env.setVariable(SymbolConstants.Args, env.lookupVariable(SymbolConstants.GivenArgs)).forceAllSolutions();
            // The result of the clause is SetArgs applied to a one-element list holding Args.
            return env.lookupVariable(SymbolConstants.SetArgs).apply(env.lookupVariable(SymbolConstants.Args).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        /// <summary>
        /// Entry of clause 2. The list must have exactly one element: empty lists and lists of two
        /// or more fail before any functor test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // For ((Plus ...)), the single car goes on to matching with an empty frame; for () or
            // (p q), the empty stream is returned.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchAfterFirstArgument(exp.car, a, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches the single argument against the two functor forms, then binds the argument
        /// itself as Other in every frame produced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAfterFirstArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            // The interleaved stream holds frames where S is bound to the argument's operands,
            // from either the Plus or the Ampersand form.
            a = InterleaveFirstMatch(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = a;
            GoalClosure d = this;
            int e = 3;
            object[] b = new object[3];
            b[0] = exp;
            b[1] = env;
            b[2] = globals;
            // Label 3 carries exp, env and globals; call passes each frame from the stream as the
            // frame argument of BindExpressionTerm.
            return c.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)d, e, b));
        }
        /// <summary>
        /// Binds Other to the whole argument expression, functor included, for later use by
        /// ApplyExecutingGoal.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Other, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        /// <summary>
        /// Tries the PlusKeyword form at once and defers the AmpersandKeyword form behind a label 2
        /// promise. An argument matches if it uses either functor, and the frames of both are
        /// merged by interleave.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveFirstMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            b = MatchListFunctor(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = b;
            GoalClosure e = this;
            int f = 2;
            object[] c = new object[4];
            c[0] = exp;
            c[1] = a;
            c[2] = env;
            c[3] = globals;
            // The label 2 state layout is exp, frame, env, globals, matching case 2 in call.
            return d.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)e, f, c));
        }
        /// <summary>
        /// Deferred alternative reached through label 2, delegating to MatchSegmentFunctorCheck.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchSegmentFunctorCheck(exp, cframe, env, globals);
        /// <summary>
        /// Accepts a compound with functor AmpersandKeyword and binds S to the operands that follow
        /// it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFunctorCheck(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A null from wfeFunctorCheckExpression means the functor did not match, so the empty
            // stream is returned.
            if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.AmpersandKeyword)) != null) return MatchSegmentArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the operand list as both exp and iseg, though only exp is used in the binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds S to a segment from the first operand to nil, so S covers all operands. For (&amp;
        /// a b), S spans (a b); for (&amp;), S is an empty segment. The match never fails at this
        /// point.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Accepts a compound with functor PlusKeyword and binds S to its operands, in the same way
        /// as the Ampersand form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.PlusKeyword)) != null) return MatchListSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the operand list on to BindListSegment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindListSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds S to the full operand list, ending at nil. The number of operands is not checked.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindListSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Goal of clause 2. It applies whatever the_sexecuting returns for IsSame and the Other
        /// value to a one-element list holding Self.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyExecutingGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.IsSame, env.lookupVariable(SymbolConstants.Other)).apply(env.lookupVariable(SymbolConstants.Self).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Entry of clause 1. It has the same exactly-one-argument rule as clause 2, but tests for
        /// the MultiplyKeyword form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleExpression(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The single element is matched from the empty frame; any other list length gives the
            // empty stream.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchFirstExpression(exp.car, a, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches the Multiply form, then binds Other to the whole argument in each resulting
        /// frame through label 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            a = MatchExpressionFunctor(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = a;
            GoalClosure d = this;
            int e = 0;
            object[] b = new object[3];
            b[0] = exp;
            b[1] = env;
            b[2] = globals;
            // The label 0 state is exp, env, globals. The flatmapped item is the frame that
            // BindExpressionValue extends.
            return c.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)d, e, b));
        }
        /// <summary>
        /// Binds Other to the whole matched expression. The frame already carries Args from
        /// BindExpressionSegment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Other, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        /// <summary>
        /// Accepts a compound with functor MultiplyKeyword; its operands become the Args segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolConstants.MultiplyKeyword)) != null) return MatchExpressionArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindExpressionSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Args is bound to a segment over all operands. For (* p q), Args spans (p q). Clause 1
        /// uses Args, where clause 2 uses S.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Args, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Goal of clause 1. It applies Equal to the Size value and the result of the_sexecuting on
        /// Size and Other. Each result is then routed through ifinternalfunction with labels 428
        /// and 427, which ifmethod maps to the IsSameArgs comparison and to FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateConditional(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(SymbolConstants.Equal).apply(env.lookupVariable(SymbolConstants.Size).crossCons(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Other)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(428, 427, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        /// <summary>
        /// Entry of clause 0. Despite its name, it accepts exactly one argument of any shape and
        /// binds nothing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The empty PairFrame itself is returned as the match result, so apply reads it with
            // getHead like any other frame stream.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return a; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Goal of clause 0. It always yields the FALSE constant, whatever was matched.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FailGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        /// <summary>
        /// Resumes a deferred step. The label selects the method, state holds the values saved when
        /// the step was created, and arg is the stream item or frame being passed. The array
        /// layouts must match the creation sites, for example labels 2 and 5 with exp, frame, env,
        /// globals, and labels 1, 4 and 7 with globals only.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            switch (label) {
            case 0:
                a = BindExpressionValue((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 1:
                // Labels 1, 4 and 7 extend the closure's own env with the frame's head. The
                // adjoined environment is stored in the shared static addjoinresult and passed on
                // at once.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = EvaluateConditional(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 2:
                a = MatchSegmentFunctor((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 3:
                a = BindExpressionTerm((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 4:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = ApplyExecutingGoal(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 5:
                a = MatchFunctorArgs((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 6:
                // Label 6 continues EvaluateSegment from the saved remaining list, with the
                // flatmapped item as the new starting frame.
                a = EvaluateSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 7:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = ForceAndApplyGoal(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return a;
        }
        /// <summary>
        /// Chosen at construction; it selects which of the clauses 0 to 3 apply runs.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The env argument becomes the base closure's environment, and the goals of every clause
        /// adjoin their frames to it. globals is not stored.
        /// </summary>
        public GoalClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Runs the clause for closureid. b holds the match stream and a holds the result. With an
        /// id outside 0 to 3, both stay null and apply returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            object[] d;
            switch (closureid) {
            // Clause 3 matches argument lists of any length whose elements each pass the type or
            // functor test, then runs ForceAndApplyGoal.
            case 3:
                b = EvaluateGoals(args, env, globals);
                // Without CallXOperator, only the head frame is used: it is adjoined to env and
                // the goal runs once, so any further frames are ignored.
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)SymbolConstants.CallXOperator) a = ForceAndApplyGoal(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable e = b;
                    GoalClosure f = this;
                    int g = 7;
                    d = new object[1];
                    d[0] = globals;
                    // With CallXOperator, label 7 runs the goal once for every matching frame, and
                    // the results are merged into one stream.
                    a = e.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)f, g, d));
                }
                break;
            case 2:
                b = MatchSingleArgument(args, env, globals);
                // Clause 2 follows the same pattern, with ApplyExecutingGoal as the goal and label
                // 4 for the all-frames path.
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)SymbolConstants.CallXOperator) a = ApplyExecutingGoal(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable h = b;
                    GoalClosure i = this;
                    int j = 4;
                    d = new object[1];
                    d[0] = globals;
                    a = h.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)i, j, d));
                }
                break;
            // Clause 1 uses EvaluateConditional as its goal, reached directly or through label 1.
            case 1:
                b = MatchSingleExpression(args, env, globals);
                // The head frame carries Args and Other, and the conditional goal reads both from
                // the adjoined environment.
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)SymbolConstants.CallXOperator) a = EvaluateConditional(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable k = b;
                    GoalClosure l = this;
                    int m = 1;
                    d = new object[1];
                    d[0] = globals;
                    a = k.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)l, m, d));
                }
                break;
            // Clause 0 has no CallXOperator branch: a match always runs FailGoal on the head
            // frame.
            case 0:
                b = MatchNoArguments(args, env, globals);
                // Because FailGoal ignores its environment, any single argument leads to the FALSE
                // constant.
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) a = FailGoal(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals);
                break;
            }
            // When no clause matched, the result depends on exp. With CallXOperator the result is
            // an empty stream; a SymbolAtom exp is returned unchanged; any other exp raises
            // OutOfTheLanguageException carrying exp.
            if ((object)b == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp == (object)SymbolConstants.CallXOperator) a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) a = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return a;
        }
    }
}
