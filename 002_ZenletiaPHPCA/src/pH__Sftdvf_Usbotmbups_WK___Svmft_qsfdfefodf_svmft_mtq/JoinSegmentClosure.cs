/*
 * Matches an argument list against the shape "any run of leading elements, then one element whose
 * first item is KeywordSymbol, then any trailing elements", and rewrites each match into a call of
 * a join function. The constructor id picks one of four pipelines, numbered 0 to 3, that run the
 * same steps and differ only in the labels they use and in the join function BuildResult looks up:
 * InitialJoinFunction, MergeJoinFunction, SequenceJoinFunction or ChoiceJoinFunction. Control runs
 * from MatchArguments through MatchSegment, MatchElement, CheckExpression, MatchHead and BindRest,
 * then via call into MatchTail and BindTail, binding SegmentKey, HeadKey, RestSegmentKey and
 * TailSegmentKey in turn. apply adjoins a finished frame to the inherited env so that BuildResult
 * can read those keys back as variables. Steps that must run later, on stream elements, are passed
 * as numbered labels to GenericInternalFunction or GenericPromise and dispatched by call; pipeline
 * n uses labels 3n, 3n+1 and 3n+2.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// A ClosureAtom whose only own field, closureid, fixes the pipeline apply runs. Every pipeline
    /// matches and builds against the env handed to ClosureAtom. The label continuations it creates
    /// pass `this`, so they re-enter through call on the same instance.
    /// </summary>
    [System.Serializable]
    public class JoinSegmentClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Entry for pipeline 3. It passes exp twice, as segment start and as cursor, so the first
        /// split tried has an empty leading segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArguments3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Matching starts from PairFrame.nil, so a frame holds only bindings made during this
            // match and none from an earlier apply call.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchSegment3(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Tries split points from left to right. Each element at the cursor that fails to match
        /// joins the leading segment [iseg, exp). At the first element that matches, its frames are
        /// interleaved with a retry that begins just after it. Example, assuming wfeCheckExpression
        /// accepts (K x) and K equals KeywordSymbol: for (a (K x) c), a fails and the segment
        /// becomes (a). (K x) matches with Rest (x) and Tail (c), and the retry resumes at (c) with
        /// the segment (a (K x)).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // root is the frame as it was before SegmentKey is bound. The label 10 retry starts
            // from it, so each split binds a single SegmentKey rather than stacking a new binding
            // over the previous split's.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame root = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
            // The segment runs from iseg to exp and starts empty. Both point at the same cell on
            // the first call, and on a retry iseg stays at the list start while exp has moved on.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom isegval = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // Every MatchElement3 call in the loop receives this one frame. The atom bound here is
            // the one whose end the loop moves with setEnd.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, isegval));
            // The comma expression advances exp first and then calls setEnd with the new exp.
            // After k failed elements the segment therefore covers exactly those k elements.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, isegval.setEnd(exp)) {
                // Failure is detected by reference comparison with KStream.theEmptyStream. That is
                // the value every failing path in this class returns directly.
                if ((tmp = MatchElement3(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable fproc = tmp;
                    // The return ends the loop, so later split points are reached only through
                    // this promise. Its state holds the matched element's cell, and call case 10
                    // resumes at that cell's cdr, together with the unchanged iseg and root.
                    return fproc.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10, new System.Object[] { exp, iseg, root, env, globals }));
                }
            }
            // Reached only once exp is nil. MatchElement3 then returns theEmptyStream, so no
            // element from this start onward matched; an empty list also ends up here.
            return MatchElement3(exp, cframe, env, globals);
        }
        /// <summary>
        /// Tests the single element exp.car. Each frame it yields goes through flatmap with label
        /// 9, which binds the elements after it, exp.cdr, as the tail. A nil cursor gives
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElement3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = CheckExpression3(exp.car, cframe, env, globals);
                // The state order {rest, env, globals} must match the casts in call case 9. The
                // frame produced by CheckExpression3 reaches that case as arg, not through state.
                return tmp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new System.Object[] { exp.cdr, env, globals }));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Reached from call label 9 with one frame built by MatchHead3. It passes the remaining
        /// list as both exp and iseg to BindTail3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindTail3(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds TailSegmentKey to a SegmentAtom from exp to nil, meaning every element after the
        /// matched one. When the matched element was last, this is a segment from nil to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            // The extended frame itself is returned as the Flowable, which is what flatmap
            // collects as one match.
            return cframe;
        }
        /// <summary>
        /// Screens one element with WfeHelper.wfeCheckExpression. A null result rejects the element
        /// with theEmptyStream. Otherwise the returned Sexp, not the original element, is what
        /// MatchHead3 inspects.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckExpression3(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp1;
            if ((exp1 = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                exp = exp1;
                // The cast through object assumes a non-null check result is a Compound. Any other
                // Sexp type raises InvalidCastException here.
                return MatchHead3((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp, cframe, env, globals);
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts an element whose first item is KeywordSymbol, either directly or as the
        /// expression wrapped by a typed expression. It binds that first item as HeadKey and
        /// everything after it, via BindRest3, as RestSegmentKey. An empty element (nil) is
        /// rejected before any test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // A plain head must be equalp to KeywordSymbol. Failing that, only a head for
                // which typedExpressionp is true and whose getExpression is equalp to
                // KeywordSymbol passes; any other head yields theEmptyStream.
                if (!exp.car.equalp(PatternSymbols.KeywordSymbol)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.KeywordSymbol)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // HeadKey stores exp.car exactly as found. For a typed head the wrapper itself,
                // not the bare symbol, is what BuildResult3 later applies.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                // An element holding only the head leaves exp nil here, so RestSegmentKey is bound
                // to an empty segment.
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindRest3(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the items of the matched element after its head, from exp to
        /// nil, and returns the frame as the match result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Reads the four bindings back from env as variables and builds the call from the inside
        /// out. The head is applied to the rest elements. That result is crossCons'd onto nil and
        /// passed to ConcatFunction. The Concat result is crossCons'd in front of the tail
        /// elements, the segment elements are crossAppended in front of that, and
        /// ChoiceJoinFunction is applied to the whole. For segment (a), head K, rest (x) and tail
        /// (c), the join receives a, then Concat of K applied to (x), then c.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildResult3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // env must already bind SegmentKey, HeadKey, RestSegmentKey and TailSegmentKey.
            // Callers ensure this by adjoining a matched frame to the closure's env before
            // calling.
            return env.lookupVariable(PatternSymbols.ChoiceJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Entry for pipeline 2, selected by closureid 2. Its continuations use labels 6, 7 and 8,
        /// and its result comes from BuildResult2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArguments2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // exp is both segment start and cursor, so the first split tried has nothing in front
            // of the element.
            return MatchSegment2(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Split search for pipeline 2. For an empty argument list the loop never runs, SegmentKey
        /// is bound to an empty segment, and MatchElement2(nil) returns theEmptyStream, so an empty
        /// list never matches.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Kept so the label 7 retry rebinds SegmentKey on the pre-segment frame.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame root = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
            // Segment atom for this start point; its end is pushed forward by the loop below.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom isegval = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, isegval));
            // The cursor moves first and setEnd follows, so the segment always ends exactly at the
            // element being tried.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, isegval.setEnd(exp)) {
                // A non-empty stream, compared by reference with theEmptyStream, marks the first
                // matching element from this start.
                if ((tmp = MatchElement2(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable fproc = tmp;
                    // Results for this split come first in the interleave and later splits follow
                    // through the promise, whose state layout {exp, iseg, root, env, globals} is
                    // what call case 7 casts.
                    return fproc.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new System.Object[] { exp, iseg, root, env, globals }));
                }
            }
            // Here exp is nil, so this returns theEmptyStream.
            return MatchElement2(exp, cframe, env, globals);
        }
        /// <summary>
        /// Single-element test for pipeline 2. Each accepted frame is continued with label 6 to
        /// bind the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElement2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = CheckExpression2(exp.car, cframe, env, globals);
                // exp.cdr is captured now because call case 6 has no other way to reach the
                // elements after the match.
                return tmp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new System.Object[] { exp.cdr, env, globals }));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Continuation target of label 6. The frame arrives cast from the stream element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindTail2(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The tail segment runs from exp to nil and may be empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// A null from wfeCheckExpression means the element is not a candidate. A non-null result
        /// replaces exp for the head test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckExpression2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp1;
            if ((exp1 = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                exp = exp1;
                // The double cast requires the checked value to be a Compound at run time.
                return MatchHead2((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp, cframe, env, globals);
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Head test for pipeline 2. A nil element fails before the keyword comparison.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The typedExpressionp test precedes getExpression in the || chain, so
                // getExpression is called only on typed heads.
                if (!exp.car.equalp(PatternSymbols.KeywordSymbol)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.KeywordSymbol)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // The head is bound before the rest is known, and BindRest2 then adds the rest on
                // top of this frame.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Both exp and iseg receive the list after the head; only exp is used to build the
            // rest segment.
            return BindRest2(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// RestSegmentKey spans from exp to nil, the items that followed the head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Builds the same nested call as BuildResult3, but with SequenceJoinFunction as the outer
        /// function.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildResult2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Each apply here passes null as the expression argument.
            return env.lookupVariable(PatternSymbols.SequenceJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Entry for pipeline 1, selected by closureid 1. Its continuations use labels 3, 4 and 5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArguments1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The first split tried has an empty leading segment.
            return MatchSegment1(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Split search for pipeline 1. With two candidates, (p (K x) (K y)), the first result has
        /// segment (p) and tail ((K y)). The label 4 promise then resumes at ((K y)) with a new
        /// segment, ending with segment (p (K x)) and an empty tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Pre-segment frame, handed to the label 4 retry.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame root = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
            // A new SegmentAtom per call, so a retry never moves the end of the atom bound for an
            // earlier split.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom isegval = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, isegval));
            // Each failed element is absorbed into the segment as the cursor passes it.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, isegval.setEnd(exp)) {
                if ((tmp = MatchElement1(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable fproc = tmp;
                    // State order matches call case 4, which resumes at state[0].cdr.
                    return fproc.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new System.Object[] { exp, iseg, root, env, globals }));
                }
            }
            // Only reached with exp nil, giving theEmptyStream.
            return MatchElement1(exp, cframe, env, globals);
        }
        /// <summary>
        /// Tests exp.car for pipeline 1 and continues each frame with label 3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElement1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = CheckExpression1(exp.car, cframe, env, globals);
                // flatmap applies label 3 to every frame the check yields, so each gets its own
                // tail binding.
                return tmp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new System.Object[] { exp.cdr, env, globals }));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Label 3 target; binds the tail on the frame carried as arg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindTail1(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// TailSegmentKey is bound last, after SegmentKey, HeadKey and RestSegmentKey, completing
        /// the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Element screen for pipeline 1. A rejected element gives theEmptyStream and the split
        /// search moves on.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckExpression1(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp1;
            if ((exp1 = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                exp = exp1;
                // The checked value must be a Compound for this cast to succeed.
                return MatchHead1((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp, cframe, env, globals);
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Keyword head test for pipeline 1, the same rule as MatchHead3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // Direct equality is tried first; the typed-expression form is consulted only when
                // that fails.
                if (!exp.car.equalp(PatternSymbols.KeywordSymbol)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.KeywordSymbol)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // The bound head keeps any typed wrapper.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // The remainder after the head becomes the rest segment.
            return BindRest1(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey from exp to nil; exp is nil when the element had only a head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Same construction as BuildResult3, with MergeJoinFunction as the outer function.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildResult1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // All four segment keys and ConcatFunction are looked up in env, so a missing binding
            // surfaces from lookupVariable.
            return env.lookupVariable(PatternSymbols.MergeJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Entry for pipeline 0, selected by closureid 0. Its continuations use labels 0, 1 and 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArguments0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The start of the list serves as both the segment start and the first cursor
            // position.
            return MatchSegment0(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Split search for pipeline 0. For (a b) where neither element matches, the segment grows
        /// to (a) and then to (a b), the loop ends with exp nil, and the result is theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Pre-segment frame, handed to the label 1 retry.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame root = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
            // Starts out covering no elements.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom isegval = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, isegval));
            // The loop condition stops at nil before setEnd could move past the list.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, isegval.setEnd(exp)) {
                if ((tmp = MatchElement0(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable fproc = tmp;
                    // Label 1 resumes the search after this element through call case 1.
                    return fproc.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new System.Object[] { exp, iseg, root, env, globals }));
                }
            }
            // Reached with exp nil, yielding theEmptyStream.
            return MatchElement0(exp, cframe, env, globals);
        }
        /// <summary>
        /// Element test for pipeline 0, continued with label 0 to bind the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElement0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = CheckExpression0(exp.car, cframe, env, globals);
                // Captures the elements after the candidate as state[0] for call case 0.
                return tmp.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new System.Object[] { exp.cdr, env, globals }));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Label 0 target; the remaining list becomes the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindTail0(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// TailSegmentKey spans from exp to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// wfeCheckExpression decides whether the element is examined at all.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckExpression0(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp1;
            if ((exp1 = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                exp = exp1;
                // A non-null check result must be a Compound for this cast.
                return MatchHead0((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp, cframe, env, globals);
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Head test for pipeline 0: a nil element or a non-keyword head gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // A typed head counts only when the expression it wraps is equalp to
                // KeywordSymbol.
                if (!exp.car.equalp(PatternSymbols.KeywordSymbol)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.KeywordSymbol)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // The head is bound as found, wrapper included.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Passes on the items after the head.
            return BindRest0(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds the rest of the matched element as a segment ending at nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Same construction as BuildResult3, with InitialJoinFunction as the outer function.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildResult0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // env must already contain the matched frame, as adjoined by apply or by call case 2.
            return env.lookupVariable(PatternSymbols.InitialJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Dispatches the deferred steps. label / 3 gives the pipeline and label % 3 gives the
        /// step. Step 0 binds the tail on the frame arriving as arg. Step 1 resumes the split
        /// search at state[0].cdr. Step 2 adjoins arg.getHead() to the inherited env and builds the
        /// result. Example: label 7 is 7 / 3 = 2 and 7 % 3 = 1, so MatchSegment2.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            // A label outside 0 to 11 matches no case, leaving this null as the return value.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable closureReturnValue = null;
            switch (label) {
            case 0:
                {
                    // state is {tail list, env, globals} from MatchElement0, and arg is one frame
                    // from the head check.
                    closureReturnValue = MatchTail0((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                }

            case 1:
                {
                    // state is {matched cell, iseg, root, env, globals} from MatchSegment0, and
                    // the search resumes one element past the matched cell.
                    closureReturnValue = MatchSegment0(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                }

            case 2:
                {
                    // The frame comes from arg.getHead(), and adjoin uses the closure's own env,
                    // not state. The result passes through the static field
                    // InternalFunction.addjoinresult just before BuildResult0 reads it.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    // state[0] is the globals captured by apply when it created label 2.
                    closureReturnValue = BuildResult0(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                }

            case 3:
                {
                    // Pipeline 1 tail step, with the same state layout as case 0.
                    closureReturnValue = MatchTail1((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                }

            case 4:
                {
                    // Pipeline 1 retry, with the same state layout as case 1.
                    closureReturnValue = MatchSegment1(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                }

            case 5:
                {
                    // Pipeline 1 build step; the adjoined environment is written to the static
                    // addjoinresult before use.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    // Builds with MergeJoinFunction against the frame just adjoined.
                    closureReturnValue = BuildResult1(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                }

            case 6:
                {
                    // Pipeline 2 tail step.
                    closureReturnValue = MatchTail2((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                }

            case 7:
                {
                    // Pipeline 2 retry from root.
                    closureReturnValue = MatchSegment2(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                }

            case 8:
                {
                    // Pipeline 2 build step, taking the frame from arg.getHead().
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    // Builds with SequenceJoinFunction.
                    closureReturnValue = BuildResult2(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                }

            case 9:
                {
                    // Pipeline 3 tail step.
                    closureReturnValue = MatchTail3((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                }

            case 10:
                {
                    // Pipeline 3 retry from root.
                    closureReturnValue = MatchSegment3(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                }

            case 11:
                {
                    // Pipeline 3 build step, taking the frame from arg.getHead().
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    // Builds with ChoiceJoinFunction.
                    closureReturnValue = BuildResult3(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                }

            }
            // Null when no case matched the label.
            return closureReturnValue;
        }
        /// <summary>
        /// Set only by the constructor; apply handles the values 0 to 3.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// env goes to ClosureAtom and is the environment every match is adjoined to.
        /// </summary>
        public JoinSegmentClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Runs the pipeline chosen by closureid on args. exp acts as both mode and fallback. When
        /// matches exist, TerminatorKey makes every match a result through flatmap, and any other
        /// value builds a result from the first match only. When nothing matches, TerminatorKey
        /// gives theEmptyStream, a SymbolAtom exp is returned unchanged, and anything else throws
        /// OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
            // Stays null when closureid is outside 0 to 3. Then neither the switch nor the
            // fallback assigns ret, and null is returned.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable images = null;
            switch (closureid) {
            case 3:
                // The matches come as a stream of frames, each a candidate split.
                images = MatchArguments3(args, env, globals);
                // Outside TerminatorKey mode only images.getHead() is used, which is the first
                // split found scanning left to right.
                if (images != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) ret = BuildResult3(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)images.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable framebindings = images;
                    // In TerminatorKey mode each frame reaches call label 11, which adjoins it and
                    // runs BuildResult3; only globals is carried in state.
                    ret = framebindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new System.Object[] { globals }));
                }
                break;

            case 2:
                images = MatchArguments2(args, env, globals);
                // Pipeline 2 uses the same two modes as pipeline 3, with label 8 for the per-frame
                // build.
                if (images != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) ret = BuildResult2(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)images.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable framebindings = images;
                    // Each frame is built in call case 8.
                    ret = framebindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new System.Object[] { globals }));
                }
                break;

            case 1:
                images = MatchArguments1(args, env, globals);
                // Pipeline 1 uses the same two modes, with label 5.
                if (images != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) ret = BuildResult1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)images.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable framebindings = images;
                    // Each frame is built in call case 5.
                    ret = framebindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new System.Object[] { globals }));
                }
                break;

            case 0:
                images = MatchArguments0(args, env, globals);
                // Pipeline 0 uses the same two modes, with label 2.
                if (images != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) ret = BuildResult0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)images.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable framebindings = images;
                    // Each frame is built in call case 2.
                    ret = framebindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new System.Object[] { globals }));
                }
                break;

            }
            // Runs only when the chosen pipeline found no split. For TerminatorKey, an empty
            // result replaces the unassigned ret, and a symbol passed as exp is handed back as the
            // value. Any other exp means the arguments fit no form this closure handles.
            if (images == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp == PatternSymbols.TerminatorKey) ret = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) ret = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            // Either a built result, a stream of built results, theEmptyStream, the symbol exp, or
            // null for an unhandled closureid.
            return ret;
        }
    }
}
