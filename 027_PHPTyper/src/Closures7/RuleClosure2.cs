/*
 * Rewrites an argument list by pattern matching: apply picks one of four list patterns by
 * closureid, searches the argument list for a split into segments and marked terms, and runs that
 * rule's body on the closure environment extended with a matching binding frame. Each segment
 * search walks the list's suffixes, stops at the first suffix that matches, and interleaves that
 * result with a GenericPromise that resumes the search one element further. Checks on a single
 * element chain through flatmap with GenericInternalFunction. Both objects come back through call
 * with a numeric label and a saved state array, so each label must stay paired with the state
 * layout built for it.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures7
{
    /// <summary>
    /// Each instance runs one rule, chosen by closureid; call and apply adjoin frames onto the env
    /// held by the ClosureAtom base, not onto an env saved in state.
    /// </summary>
    [System.Serializable]
    public class RuleClosure2 : ClosureAtom
    {
        /// <summary>
        /// Selects the rule in apply: 3 matches a (! x) term, 2 a TConstraint element, 1 two array
        /// terms, 0 a variant term with no arguments.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The globals argument is not stored; only env goes to the base.
        /// </summary>
        public RuleClosure2(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// End of list is found by identity with the shared Compound.nil instance.
        /// </summary>
        private static bool IsNil(Compound exp)
        {
            return ReferenceEquals(exp, Compound.nil);
        }

        /// <summary>
        /// Every failed match in this class returns KStream.theEmptyStream itself, so an identity
        /// test is enough to detect failure.
        /// </summary>
        private static bool IsEmpty(Flowable stream)
        {
            return ReferenceEquals(stream, KStream.theEmptyStream);
        }

        /// <summary>
        /// Rule 3 pattern: prefix segment S1, one (! T) term whose whole form is bound to Ref, then
        /// suffix segment S2. It starts from an empty frame.
        /// </summary>
        public Flowable EvaluateQuery(Compound exp, Environment env, Globals globals)
        {
            return EvaluateSegmentStream(exp, exp, PairFrame.nil, env, globals);
        }

        public Flowable EvaluateSegmentStream(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Kept so the resumed search (label 15) starts from the frame without this call's S1
            // binding, instead of stacking a second S1.
            Frame startFrame = cframe;
            Flowable result;
            // The segment object sits in the frame by reference, so setEnd in the loop moves the
            // end of the S1 that later matches see.
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(SymbolConstants.S1, (Flowable)segment));
            // The comma steps run in order: exp advances first and setEnd then receives the new
            // exp. For (a b c), the second pass tries b with S1 ending before b, covering (a).
            for (; !IsNil(exp); exp = exp.cdr, segment.setEnd(exp))
            {
                // The first matching position ends the loop; label 15 later restarts from exp.cdr
                // with the same iseg, which yields splits with a longer prefix.
                if (!IsEmpty(result = EvaluateConjunction(exp, cframe, env, globals)))
                    return result.interleave((Forzable)new GenericPromise(this, 15, new object[] { exp, iseg, startFrame, env, globals }));
            }
            // exp is nil here, so this returns the empty stream: no element in the list matched.
            return EvaluateConjunction(exp, cframe, env, globals);
        }

        /// <summary>
        /// The current element must match as a term; each resulting frame then goes to label 14,
        /// which binds S2 to exp.cdr.
        /// </summary>
        public Flowable EvaluateConjunction(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp))
                return KStream.theEmptyStream;
            return EvaluateTerm(exp.car, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 14, new object[] { exp.cdr, env, globals }));
        }

        public Flowable StartSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// The suffix segment always runs from exp to the end of the list, so it matches in exactly
        /// one way; iseg is not read.
        /// </summary>
        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.S2, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// The shape check binds T first, then label 13 binds Ref to the whole unchanged term on
        /// each resulting frame.
        /// </summary>
        public Flowable EvaluateTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return EvaluateFunctorArgs(exp, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 13, new object[] { exp, env, globals }));
        }

        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.Ref, (Flowable)exp));
        }

        public Flowable EvaluateFunctorArgs(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // A null result means exp is not a form headed by BangKeyword; otherwise exp is a
            // Compound whose cdr holds the arguments.
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.BangKeyword);
            if (exp == null)
                return KStream.theEmptyStream;
            return BindSingleArgument(((Compound)exp).cdr, cframe, env, globals);
        }

        public Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exactly one argument is accepted: (! x) binds T to x, while (!) or (! x y) give the
            // empty stream.
            if (IsNil(exp) || !IsNil(exp.cdr))
                return KStream.theEmptyStream;
            return cframe.addBinding(new Binding(SymbolConstants.T, (Flowable)exp.car));
        }

        /// <summary>
        /// Runs with S1, S2, Ref and T bound. F is built from the PlusKeyword value applied to S1
        /// followed by S2, passed through Flat. JointedRef is Joint of Ref applied to (F). Each
        /// forceAllSolutions makes a step take effect before the next lookup reads the variable it
        /// defines.
        /// </summary>
        public Flowable ExecuteProgram(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolConstants.F,
                MUtils.the_sexecuting(SymbolConstants.Flat,
                    env.lookupVariable(SymbolConstants.PlusKeyword).apply(
                        env.lookupVariable(SymbolConstants.S1).crossAppend(
                            env.lookupVariable(SymbolConstants.S2).crossAppend((Flowable)Compound.nil)),
                        (Flowable)null, globals))
                .apply((Compound)Compound.nil, (Flowable)null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolConstants.JointedRef,
                MUtils.the_sexecuting(SymbolConstants.Joint, env.lookupVariable(SymbolConstants.Ref))
                .apply(env.lookupVariable(SymbolConstants.F).crossCons((Flowable)Compound.nil), (Flowable)null, globals))).forceAllSolutions();
            // AdjustContext receives (JointedRef F). Only its side effects matter, because the
            // forced result is dropped.
            env.lookupVariable(SymbolConstants.AdjustContext).apply(
                env.lookupVariable(SymbolConstants.JointedRef).crossCons(
                    env.lookupVariable(SymbolConstants.F).crossCons((Flowable)Compound.nil)),
                (Flowable)null, globals).forceAllSolutions();
            // Must run before Segment reads JointedRef, because ExecuteTail can apply SetArgs to
            // JointedRef's value; its own return value is discarded.
            ResolveHead(env, globals).forceAllSolutions();
            // The rule's result is Segment applied to the one-element list (JointedRef).
            return env.lookupVariable(SymbolConstants.Segment).apply(
                env.lookupVariable(SymbolConstants.JointedRef).crossCons((Flowable)Compound.nil),
                (Flowable)null, globals);
        }

        /// <summary>
        /// When the head of JointedRef's value is a (! V) form, the first match frame is adjoined
        /// and ExecuteTail runs. Otherwise JointedRef itself is returned.
        /// </summary>
        public Flowable ResolveHead(Environment env, Globals globals)
        {
            Sexp head = env.lookupVariable(SymbolConstants.JointedRef).getHead();
            Flowable match = MatchFunctor(head, PairFrame.nil, env, globals);
            if (!IsEmpty(match))
            {
                env = env.adjoin((Frame)(object)match.getHead());
                return ExecuteTail(env, globals);
            }
            match = PairFrame.nil;
            env = env.adjoin((Frame)(object)match.getHead());
            return env.lookupVariable(SymbolConstants.JointedRef);
        }

        public Flowable ExecuteTail(Environment env, Globals globals)
        {
            // The element inspected is the head of Val taken on JointedRef, not the head of
            // JointedRef itself.
            Sexp head = MUtils.the_sexecuting(SymbolConstants.Val, env.lookupVariable(SymbolConstants.JointedRef)).getHead();
            Flowable match = MatchExpressionHead(head, PairFrame.nil, env, globals);
            // No (+ ...) form, or one with no arguments, leaves JointedRef alone and yields
            // Compound.nil.
            if (IsEmpty(match))
                return (Flowable)Compound.nil;
            env = env.adjoin((Frame)(object)match.getHead());
            // Moves the first argument to the end. For a head (+ a b c): P1 = a and P2 = (b c), so
            // Segment is applied to (b c a). That result, wrapped in a one-element list, goes to
            // the (Val SetArgs) executor of JointedRef.
            return MUtils.theexecuting(
                    new Compound((Sexp)SymbolConstants.Val, new Compound((Sexp)SymbolConstants.SetArgs, (Compound)Compound.nil)),
                    env.lookupVariable(SymbolConstants.JointedRef))
                .apply(
                    env.lookupVariable(SymbolConstants.Segment).apply(
                        env.lookupVariable(SymbolConstants.P2).crossAppend(
                            env.lookupVariable(SymbolConstants.P1).crossCons((Flowable)Compound.nil)),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals);
        }

        public Flowable MatchExpressionHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.PlusKeyword);
            if (exp == null)
                return KStream.theEmptyStream;
            return BindHeadArgument(((Compound)exp).cdr, cframe, env, globals);
        }

        public Flowable BindHeadArgument(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // At least one argument is required. P1 takes the first, and P2 takes the rest, which
            // may be empty.
            if (IsNil(exp))
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(SymbolConstants.P1, (Flowable)exp.car));
            exp = exp.cdr;
            return BindTailSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.P2, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Same shape test as EvaluateFunctorArgs, but the single argument is bound to V.
        /// </summary>
        public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.BangKeyword);
            if (exp == null)
                return KStream.theEmptyStream;
            return BindSingleValue(((Compound)exp).cdr, cframe, env, globals);
        }

        public Flowable BindSingleValue(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp) || !IsNil(exp.cdr))
                return KStream.theEmptyStream;
            return cframe.addBinding(new Binding(SymbolConstants.V, (Flowable)exp.car));
        }

        /// <summary>
        /// Rule 2 pattern: prefix S, an element R of type TConstraint, then the remainder T.
        /// </summary>
        public Flowable EvaluateClauses(Compound exp, Environment env, Globals globals)
        {
            return EvaluateClauseSegments(exp, exp, PairFrame.nil, env, globals);
        }

        public Flowable EvaluateClauseSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            Flowable result;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)segment));
            for (; !IsNil(exp); exp = exp.cdr, segment.setEnd(exp))
            {
                if (!IsEmpty(result = EvaluateClauseHead(exp, cframe, env, globals)))
                    return result.interleave((Forzable)new GenericPromise(this, 11, new object[] { exp, iseg, startFrame, env, globals }));
            }
            return EvaluateClauseHead(exp, cframe, env, globals);
        }

        /// <summary>
        /// No flatmap is needed, because the type test and bindings are immediate, so each position
        /// yields at most one frame.
        /// </summary>
        public Flowable EvaluateClauseHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp))
                return KStream.theEmptyStream;
            // Elements that are not TConstraint fail here, so the outer loop moves on to the next
            // position.
            if (!AMHelper.isType(SymbolConstants.TConstraint, exp.car, env, globals))
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(SymbolConstants.R, (Flowable)exp.car));
            exp = exp.cdr;
            return BindClauseTail(exp, exp, cframe, env, globals);
        }

        public Flowable BindClauseTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.T, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Wraps R and keeps its neighbours. For (a r b) with r a TConstraint: S = (a), R = r, T =
        /// (b). SimplyFlat then receives a, the Dynamic result for r, and b, in that order.
        /// </summary>
        public Flowable RunClauseQuery(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.SimplyFlat).apply(
                env.lookupVariable(SymbolConstants.S).crossAppend(
                    MUtils.the_sexecuting(SymbolConstants.Dynamic, env.lookupVariable(SymbolConstants.R)).crossCons(
                        env.lookupVariable(SymbolConstants.T).crossAppend((Flowable)Compound.nil))),
                (Flowable)null, globals);
        }

        /// <summary>
        /// Rule 1 pattern: S1, a first array term (whole form in Arr1, argument in T), S2, a second
        /// array term (Arr2, argument T2), then S3. Two nested segment searches produce it.
        /// </summary>
        public Flowable EvaluateGoals(Compound exp, Environment env, Globals globals)
        {
            return EvaluateGoalSegments(exp, exp, PairFrame.nil, env, globals);
        }

        /// <summary>
        /// Outer search over S1; label 9 resumes it with a longer prefix.
        /// </summary>
        public Flowable EvaluateGoalSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            Flowable result;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(SymbolConstants.S1, (Flowable)segment));
            for (; !IsNil(exp); exp = exp.cdr, segment.setEnd(exp))
            {
                if (!IsEmpty(result = EvaluateGoalHead(exp, cframe, env, globals)))
                    return result.interleave((Forzable)new GenericPromise(this, 9, new object[] { exp, iseg, startFrame, env, globals }));
            }
            return EvaluateGoalHead(exp, cframe, env, globals);
        }

        /// <summary>
        /// After the first array term matches, label 8 starts the inner search over the elements
        /// that follow it.
        /// </summary>
        public Flowable EvaluateGoalHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp))
                return KStream.theEmptyStream;
            return EvaluateGoalAlternative(exp.car, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 8, new object[] { exp.cdr, env, globals }));
        }

        public Flowable EvaluateGoalEntry(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return EvaluateGoalEntrySegments(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// The incoming cframe already holds S1, T and Arr1. This search binds S2, and label 7
        /// resumes it with a longer S2.
        /// </summary>
        public Flowable EvaluateGoalEntrySegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            Flowable result;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(SymbolConstants.S2, (Flowable)segment));
            for (; !IsNil(exp); exp = exp.cdr, segment.setEnd(exp))
            {
                if (!IsEmpty(result = EvaluateGoalRest(exp, cframe, env, globals)))
                    return result.interleave((Forzable)new GenericPromise(this, 7, new object[] { exp, iseg, startFrame, env, globals }));
            }
            return EvaluateGoalRest(exp, cframe, env, globals);
        }

        /// <summary>
        /// The element after S2 must be the second array term; label 6 then binds S3 to whatever
        /// follows.
        /// </summary>
        public Flowable EvaluateGoalRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp))
                return KStream.theEmptyStream;
            return EvaluateGoalTerm(exp.car, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
        }

        public Flowable BeginGoalSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return AddGoalSegmentBinding(exp, exp, cframe, env, globals);
        }

        public Flowable AddGoalSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.S3, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Matches the second array term: the shape check binds T2, then label 5 binds Arr2 to the
        /// whole term.
        /// </summary>
        public Flowable EvaluateGoalTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchGoalFunctor(exp, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 5, new object[] { exp, env, globals }));
        }

        public Flowable BindGoalExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.Arr2, (Flowable)exp));
        }

        public Flowable MatchGoalFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.ArrayKeyword);
            if (exp == null)
                return KStream.theEmptyStream;
            return BindGoalSingle(((Compound)exp).cdr, cframe, env, globals);
        }

        public Flowable BindGoalSingle(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp) || !IsNil(exp.cdr))
                return KStream.theEmptyStream;
            return cframe.addBinding(new Binding(SymbolConstants.T2, (Flowable)exp.car));
        }

        /// <summary>
        /// Matches the first array term: the shape check binds T, then label 4 binds Arr1 to the
        /// whole term.
        /// </summary>
        public Flowable EvaluateGoalAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchAlternativeFunctor(exp, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 4, new object[] { exp, env, globals }));
        }

        public Flowable BindAlternativeExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.Arr1, (Flowable)exp));
        }

        public Flowable MatchAlternativeFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.ArrayKeyword);
            if (exp == null)
                return KStream.theEmptyStream;
            return BindAlternativeSingle(((Compound)exp).cdr, cframe, env, globals);
        }

        public Flowable BindAlternativeSingle(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp) || !IsNil(exp.cdr))
                return KStream.theEmptyStream;
            return cframe.addBinding(new Binding(SymbolConstants.T, (Flowable)exp.car));
        }

        /// <summary>
        /// Merges the two array terms. For (x A y B z): S1 = (x), S2 = (y), S3 = (z). Arr1 becomes
        /// Joint of A applied to (B), and the result is SimplyFlat of (x, that joint value, y, z),
        /// with B dropped.
        /// </summary>
        public Flowable ExecuteGoalProgram(Environment env, Globals globals)
        {
            // Arr1 is overwritten before AdjustContext reads it, so AdjustContext sees the joined
            // value together with the original Arr2.
            env.setVariable(SymbolConstants.Arr1,
                MUtils.the_sexecuting(SymbolConstants.Joint, env.lookupVariable(SymbolConstants.Arr1))
                .apply(env.lookupVariable(SymbolConstants.Arr2).crossCons((Flowable)Compound.nil), (Flowable)null, globals)).forceAllSolutions();
            env.lookupVariable(SymbolConstants.AdjustContext).apply(
                env.lookupVariable(SymbolConstants.Arr1).crossCons(
                    env.lookupVariable(SymbolConstants.Arr2).crossCons((Flowable)Compound.nil)),
                (Flowable)null, globals).forceAllSolutions();
            // Arr2 is left out of the rebuilt list; only Arr1 stands where the first array term
            // was.
            return env.lookupVariable(SymbolConstants.SimplyFlat).apply(
                env.lookupVariable(SymbolConstants.S1).crossAppend(
                    env.lookupVariable(SymbolConstants.Arr1).crossCons(
                        env.lookupVariable(SymbolConstants.S2).crossAppend(
                            env.lookupVariable(SymbolConstants.S3).crossAppend((Flowable)Compound.nil)))),
                (Flowable)null, globals);
        }

        /// <summary>
        /// Rule 0 pattern: prefix S, a term V headed by VariantKeyword, then the remainder T.
        /// </summary>
        public Flowable EvaluateQueryGoals(Compound exp, Environment env, Globals globals)
        {
            return EvaluateQueryGoalSegments(exp, exp, PairFrame.nil, env, globals);
        }

        public Flowable EvaluateQueryGoalSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            Flowable result;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)segment));
            for (; !IsNil(exp); exp = exp.cdr, segment.setEnd(exp))
            {
                if (!IsEmpty(result = EvaluateQueryGoalHead(exp, cframe, env, globals)))
                    return result.interleave((Forzable)new GenericPromise(this, 2, new object[] { exp, iseg, startFrame, env, globals }));
            }
            return EvaluateQueryGoalHead(exp, cframe, env, globals);
        }

        public Flowable EvaluateQueryGoalHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp))
                return KStream.theEmptyStream;
            return EvaluateQueryTerm(exp.car, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
        }

        public Flowable StartQueryGoalSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return AddQueryGoalSegmentBinding(exp, exp, cframe, env, globals);
        }

        public Flowable AddQueryGoalSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.T, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable EvaluateQueryTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchQueryFunctor(exp, cframe, env, globals)
                .flatmap((InternalFunction)new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
        }

        public Flowable BindQueryValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(SymbolConstants.V, (Flowable)exp));
        }

        /// <summary>
        /// The term must be headed by VariantKeyword. The remaining check, in EndQueryGoals,
        /// decides on its arguments.
        /// </summary>
        public Flowable MatchQueryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolConstants.VariantKeyword);
            if (exp == null)
                return KStream.theEmptyStream;
            return EndQueryGoals(((Compound)exp).cdr, cframe, env, globals);
        }

        /// <summary>
        /// A term with no arguments passes, and the frame itself is returned as the result; any
        /// argument gives the empty stream.
        /// </summary>
        public Flowable EndQueryGoals(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (IsNil(exp))
                return cframe;
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Drops the matched term. For (a v b), with v a VariantKeyword term with no arguments, S =
        /// (a) and T = (b), so SimplyFlat receives (a b).
        /// </summary>
        public Flowable ExecuteQuery(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.SimplyFlat).apply(
                env.lookupVariable(SymbolConstants.S).crossAppend(
                    env.lookupVariable(SymbolConstants.T).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        /// <summary>
        /// Labels 2, 7, 9, 11 and 15 resume segment searches with state {exp, iseg, startFrame,
        /// env, globals} at state[0].cdr. Labels 0, 1, 4, 5, 6, 8, 13 and 14 are flatmap steps with
        /// state {value, env, globals}, where arg is the frame from the previous step. Labels 3,
        /// 10, 12 and 16 run rule bodies with state {globals}.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            switch (label)
            {
                case 0:
                    return BindQueryValue((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 1:
                    return StartQueryGoalSegment((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 2:
                    return EvaluateQueryGoalSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 3:
                    // The adjoined environment is also left in the static
                    // InternalFunction.addjoinresult before the rule body runs.
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    return ExecuteQuery(InternalFunction.addjoinresult, (Globals)state[0]);
                case 4:
                    return BindAlternativeExpression((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 5:
                    return BindGoalExpression((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 6:
                    return BeginGoalSegment((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 7:
                    return EvaluateGoalEntrySegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 8:
                    return EvaluateGoalEntry((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 9:
                    return EvaluateGoalSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 10:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    return ExecuteGoalProgram(InternalFunction.addjoinresult, (Globals)state[0]);
                case 11:
                    return EvaluateClauseSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 12:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    return RunClauseQuery(InternalFunction.addjoinresult, (Globals)state[0]);
                case 13:
                    return BindExpression((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 14:
                    return StartSegment((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                case 15:
                    return EvaluateSegmentStream(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 16:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    return ExecuteProgram(InternalFunction.addjoinresult, (Globals)state[0]);
            }
            // A label with no case returns null.
            return null;
        }

        /// <summary>
        /// Under CallXOperator every binding frame is run through the rule body by flatmap. Any
        /// other exp runs the body once, on the first frame only.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable bindings = null;
            switch (closureid)
            {
                case 3:
                    bindings = EvaluateQuery(args, env, globals);
                    if (!IsEmpty(bindings))
                    {
                        // Single-solution mode: the body runs directly on env adjoined with the
                        // first frame.
                        if (!ReferenceEquals(exp, SymbolConstants.CallXOperator))
                            result = ExecuteProgram(env.adjoin((Frame)(object)bindings.getHead()), globals);
                        else
                            result = bindings.flatmap((InternalFunction)new GenericInternalFunction(this, 16, new object[] { globals }));
                    }
                    break;
                case 2:
                    bindings = EvaluateClauses(args, env, globals);
                    if (!IsEmpty(bindings))
                    {
                        if (!ReferenceEquals(exp, SymbolConstants.CallXOperator))
                            result = RunClauseQuery(env.adjoin((Frame)(object)bindings.getHead()), globals);
                        else
                            result = bindings.flatmap((InternalFunction)new GenericInternalFunction(this, 12, new object[] { globals }));
                    }
                    break;
                case 1:
                    bindings = EvaluateGoals(args, env, globals);
                    if (!IsEmpty(bindings))
                    {
                        if (!ReferenceEquals(exp, SymbolConstants.CallXOperator))
                            result = ExecuteGoalProgram(env.adjoin((Frame)(object)bindings.getHead()), globals);
                        else
                            result = bindings.flatmap((InternalFunction)new GenericInternalFunction(this, 10, new object[] { globals }));
                    }
                    break;
                case 0:
                    bindings = EvaluateQueryGoals(args, env, globals);
                    if (!IsEmpty(bindings))
                    {
                        if (!ReferenceEquals(exp, SymbolConstants.CallXOperator))
                            result = ExecuteQuery(env.adjoin((Frame)(object)bindings.getHead()), globals);
                        else
                            result = bindings.flatmap((InternalFunction)new GenericInternalFunction(this, 3, new object[] { globals }));
                    }
                    break;
            }
            // No match: under CallXOperator the result is an empty stream, a SymbolAtom exp is
            // returned unchanged, and any other exp raises OutOfTheLanguageException.
            if (IsEmpty(bindings))
            {
                if (ReferenceEquals(exp, SymbolConstants.CallXOperator))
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
