/*
 * Implements a pattern-matching closure with four rules, chosen by the closureid given at
 * construction. apply matches the argument list against the chosen rule's pattern. On a match it
 * extends the closure's environment with the resulting frame and runs that rule's body. Every
 * matcher returns a stream of frames, where theEmptyStream means no match; the matched argument is
 * bound under z12761, and rule 0 also binds the argument's tail under m2614. When apply's exp
 * equals z12789 the body runs for every matching frame through flatmap and the labels handled by
 * call; otherwise only the first frame is used.
 */
namespace PHPTyper.Closures6 {
    [System.Serializable]
    public class TypeRuleClosure3 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Rule 3 pattern: args must be a list of exactly one element. For example (x) matches,
        /// while () and (x y) give theEmptyStream. The lone element is matched starting from the
        /// empty PairFrame.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? MatchAndFlatten(exp.car, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Matches exp as a compound headed by m2624 with exactly one further element, then binds
        /// the whole exp under z12761 in each frame that survives.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndFlatten(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable partial = null;
            partial = MatchFunctorTail(exp, cframe, env, globals);
            // Flatmap label 6 reaches BindMatchedExpression through call. The state array holds
            // exp, env and globals in the order case 6 reads them.
            return partial.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] { exp, env, globals }));
        }
        /// <summary>
        /// Continuation for label 6. It extends the frame received from the stream with z12761
        /// bound to the matched expression and returns the new frame as the Flowable result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindMatchedExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        /// <summary>
        /// A null result from wfeFunctorCheckExpression means exp is not headed by m2624, so there
        /// is no match. Otherwise the result is cast to Compound, and its cdr (the elements after
        /// the head) is checked next.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null ? ExpectEndOfCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Succeeds only when exactly one element follows the head: for (H a) the tail (a) passes,
        /// while (H) and (H a b) fail. The element is not bound; the frame is returned unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpectEndOfCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? cframe : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Body of rule 3, evaluated in the environment already extended with the match frame. It
        /// reads z12761 and m2644 from that environment and defines m2772.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreApplicationResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Has the_sexecuting combine m2766 with the matched expression, applies that to the
            // one-element list holding the value of m2644, and defines the outcome as m2772.
            // forceAllSolutions is then called on what defineVariable returns.
            env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
            // Next applies the value of m2760 to the two-element list (m2772 value, z12761 value)
            // and forces all its solutions. The stream it returns is not used afterwards.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // Returns the m2772 defined above, so the caller gets that value rather than the
            // result of the m2760 call.
            return env.lookupVariable(KnownSymbols.m2772);
        }
        /// <summary>
        /// Rule 2 pattern: exactly one argument, which must be a compound headed by z12809 with
        /// nothing after the head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? MatchUnaryFunctorTail(exp.car, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Same functor check as the other matchers, but against z12809, followed by the empty-tail
        /// test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null ? ExpectNilTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Unlike ExpectEndOfCompound, this requires an empty tail: (H) matches and (H a) fails. No
        /// binding is added, so the frame stays PairFrame.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpectNilTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? cframe : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Body of rule 2. No binding from the match is read; it returns the value of m2644 found
        /// in the environment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupDefaultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.m2644);
        /// <summary>
        /// Rule 1 pattern: exactly one argument, which must not have the shape tested by
        /// MatchFunctorHead. The frame binding it is then filtered by the guard in
        /// ContinueWithMatchResult.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleFunctorArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? ContinueWithMatchResult(BindUnlessMatched(exp.car, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Applies the guard to a match frame. The frame is adjoined to env so that
        /// ApplyRuleVariable can see z12761, and the frame survives only for guard results other
        /// than Globals.FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueWithMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // With no frame there is nothing to test. Returning here also avoids casting the empty
            // stream to Frame for env.adjoin.
            if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            ;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable partial = null;
            // The guard runs in env extended with the candidate frame, so the z12761 lookup inside
            // ApplyRuleVariable finds the matched argument.
            partial = ApplyRuleVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult), globals);
            // Three outcomes are possible. An empty guard stream rejects the frame. A singleton is
            // compared to FALSE directly. A longer stream is flattened through label 3, which
            // yields matchresult once per non-FALSE value; for example, guard values (T, FALSE, T)
            // give the frame twice.
            if (partial == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                partial = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
                if (partial.isSingletonStream())
                    partial = partial != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE ? matchresult : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                    partial = partial.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { matchresult }));
            return partial;
        }
        /// <summary>
        /// Guard of rule 1: applies the value of z12713 to the one-element list holding the matched
        /// expression.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRuleVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        /// <summary>
        /// Negative match: if exp fits MatchFunctorHead the result is empty; otherwise exp is bound
        /// under z12761 in a new frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUnlessMatched(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Any non-empty result, even a single frame, means exp has the excluded shape and is
            // rejected.
            if (MatchFunctorHead(exp, cframe, env, globals) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            ;
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        /// <summary>
        /// Tests for a compound headed by z12627 with exactly one following element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null ? ExpectNilCompound(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Same one-element test as ExpectEndOfCompound: (H a) passes, while (H) and (H a b) fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpectNilCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? cframe : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        /// <summary>
        /// Body of rule 1. It has the_sexecuting combine m2756 with the value of m2644, then
        /// applies the result to the one-element list holding the matched expression. That stream
        /// is returned without forcing it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyAuxiliaryRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        /// <summary>
        /// Rule 0 pattern: exactly one argument, matched by either of two functor forms and then
        /// bound whole under z12761.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ? MatchPairAndFlatten(exp.car, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairAndFlatten(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable partial = null;
            partial = InterleaveMatchResults(exp, cframe, env, globals);
            // Label 1 binds the original expression in every frame produced by either alternative.
            // The state array holds exp, env and globals in the order case 1 reads them.
            return partial.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp, env, globals }));
        }
        /// <summary>
        /// Continuation for label 1. It adds the same z12761 binding as BindMatchedExpression to a
        /// frame from InterleaveMatchResults.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        /// <summary>
        /// Tries two alternatives from the same starting frame and merges their frames with
        /// interleave. The z12617 form is matched at once; the z12621 form is matched only when the
        /// promise is forced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveMatchResults(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Keeps the incoming frame so the deferred alternative starts from the same frame the
            // first alternative was given.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable partial = null;
            partial = MatchSegmentFunctor(exp, cframe, env, globals);
            // Promise label 0 runs MatchSegmentSequence only when interleave asks for it. The
            // state array holds exp, startFrame, env and globals in the order case 0 reads them.
            return partial.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { exp, startFrame, env, globals }));
        }
        /// <summary>
        /// Second alternative of rule 0, reached only through call label 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchSequenceFunctor(exp, cframe, env, globals);
        /// <summary>
        /// Accepts a compound headed by z12621 with any number of following elements, including
        /// none. The tail is then bound as a segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null ? MatchSequenceTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegmentAtom(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds m2614 to a SegmentAtom built from the tail and Compound.nil and returns the
        /// extended frame. For example, (H a b c) yields a SegmentAtom over (a b c), and (H) yields
        /// one over the empty list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// First alternative of rule 0. It works like the z12621 form but accepts compounds headed
        /// by z12617.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null ? MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals) : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegmentRest(exp, exp, cframe, env, globals);
        /// <summary>
        /// Adds the same binding as BindSegmentAtom, so both alternatives leave m2614 in the same
        /// shape for the body.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Body of rule 0, with the same steps as StoreApplicationResult. It defines m2772 by
        /// running m2766 with the matched expression on m2644, passes m2772 and the expression to
        /// m2760, and returns m2772.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAndStoreRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }
        /// <summary>
        /// Continuation dispatcher for the GenericInternalFunction and GenericPromise objects
        /// created in this class. label picks the step, state holds the values captured when the
        /// object was made, and arg is the element the stream passes in.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 0:
                // Label 0 is the deferred second alternative of InterleaveMatchResults; arg is not
                // used.
                result = MatchSegmentSequence((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 1:
                // Label 1: arg is a frame from InterleaveMatchResults, which is extended with the
                // whole expression.
                result = BindSingleExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 2:
                // Labels 2, 4, 5 and 7 are the all-solutions paths of rules 0, 1, 2 and 3. Each
                // takes arg's head as the match frame, adjoins it to the closure's env, stores the
                // result in the static InternalFunction.addjoinresult and passes it to the rule's
                // body.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = EvaluateAndStoreRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 3:
                // Label 3 is the filter from ContinueWithMatchResult. For each guard value other
                // than FALSE it returns the captured match frame, and the empty stream otherwise.
                result = arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE ? (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0] : Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            case 4:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = ApplyAuxiliaryRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 5:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = LookupDefaultVariable(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 6:
                // Label 6 works like label 1 but receives frames that passed the m2624 check.
                result = BindMatchedExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 7:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = StoreApplicationResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return result;
        }
        /// <summary>
        /// Selects which of the four rules apply runs; only cases 0 to 3 are handled.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The base constructor receives env, which apply and call later extend with match frames.
        /// The globals argument is not stored.
        /// </summary>
        public TypeRuleClosure3(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Entry point. args is the argument list, exp selects the mode and also serves as the
        /// fallback result, and globals is passed to every nested apply.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable reslist = null;
            // Every case follows one scheme: run the matcher, and if it found frames, either
            // evaluate the body once on the head frame or, when exp is z12789, flatmap the body
            // over all frames. For a closureid outside 0 to 3 no case runs and null is returned.
            switch (closureid) {
            case 3:
                // Rule 3: body StoreApplicationResult, with label 7 for the all-solutions path.
                reslist = MatchSingleArgument(args, env, globals);
                if (reslist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    result = exp != KnownSymbols.z12789 ? StoreApplicationResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reslist.getHead()), globals) : reslist.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[] { globals }));
                ;
                break;
            case 2:
                // Rule 2: body LookupDefaultVariable, with label 5 for the all-solutions path.
                reslist = MatchUnaryArgument(args, env, globals);
                if (reslist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    result = exp != KnownSymbols.z12789 ? LookupDefaultVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reslist.getHead()), globals) : reslist.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] { globals }));
                ;
                break;
            case 1:
                // Rule 1: body ApplyAuxiliaryRule, with label 4 for the all-solutions path.
                reslist = MatchSingleFunctorArgument(args, env, globals);
                if (reslist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    result = exp != KnownSymbols.z12789 ? ApplyAuxiliaryRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reslist.getHead()), globals) : reslist.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[] { globals }));
                ;
                break;
            case 0:
                // Rule 0: body EvaluateAndStoreRule, with label 2 for the all-solutions path.
                reslist = MatchPairArgument(args, env, globals);
                if (reslist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    result = exp != KnownSymbols.z12789 ? EvaluateAndStoreRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)reslist.getHead()), globals) : reslist.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals }));
                ;
                break;
            }
            // Handles a failed match. When exp is z12789 the empty stream reports the failure;
            // otherwise a SymbolAtom exp is returned as it is, and any other exp throws
            // OutOfTheLanguageException carrying exp.
            if (reslist == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                result = exp == KnownSymbols.z12789 ? Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream : exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ? exp : throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            ;
            return result;
        }
    }
}
