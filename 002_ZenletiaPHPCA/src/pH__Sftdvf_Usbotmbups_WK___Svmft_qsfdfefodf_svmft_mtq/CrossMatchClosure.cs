/*
 * Matches an argument list against a pattern made of a prefix, then one element whose first item
 * is the clause keyword, then the remaining elements, and rebuilds a result from those bound
 * parts. apply picks one of four pipelines by closureid, and all four have the same steps. Each
 * pipeline walks the list position by position (the Segments methods), tests the element at that
 * position (the Head, Expression and Clause methods), and records the prefix, head, clause rest
 * and tail as frame bindings. It then hands the pieces to that pipeline's own join function (the
 * Result methods). Matches come out lazily as streams: GenericPromise and GenericInternalFunction
 * objects carry integer labels and saved state back into call, which sends each label to the right
 * continuation.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

    [System.Serializable()]
    public class CrossMatchClosure
      : ClosureAtom {
        /// <summary>
        /// Starts the cross pipeline with an empty frame. Passing exp as both the list and the
        /// segment start makes the first prefix empty.
        /// </summary>
        public Flowable StartCrossMatch(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return CrossMatchSegments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Searches from exp onward for the first element that matches as a clause. It returns that
        /// element's matches merged with a promise that resumes the search one element later. iseg
        /// stays fixed across resumptions, so each result's prefix runs from the list start up to
        /// the matched element. Example: for (a b (K x y) c), if a and b fail and (K x y) matches,
        /// the frames bind prefix (a b), head K, rest (x y) and tail (c). The promise then resumes
        /// at (c) with prefix (a b (K x y)).
        /// </summary>
        public Flowable CrossMatchSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // Kept so that a resumed search starts from the caller's frame, not from one that
            // already carries this call's segment binding.
            Frame cframe_1 = cframe;
            Flowable allargs = null;
            // The segment object is shared with the binding below and stretched in place as the
            // loop advances. It therefore spans from iseg up to the element being tested, and it
            // starts empty when iseg equals exp.
            SegmentAtom prevsegm = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, prevsegm));
            // The step advances exp before calling setEnd, so the segment grows by exactly the
            // element just rejected.
            for (;
            	exp != Compound.nil;
            	exp = exp.cdr, prevsegm.setEnd(exp)) {
                // Returning at the first non-empty position leaves later positions untouched until
                // the consumer forces the promise. Label 10 in call reruns this method from
                // exp.cdr with a fresh segment, so frames already returned keep their own prefix.
                if ((allargs = MatchHeadThenRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return allargs.interleave(new GenericPromise(this, 10, new object[]{ exp, iseg, cframe_1, env, globals }));
            }
            // Reached only when no element matched. exp is nil here, so this yields the empty
            // stream.
            return MatchHeadThenRest(exp, cframe, env, globals);
        }
        
        
        
        
        
        /// <summary>
        /// Tests the element at the current position. For each frame that test produces, label 9
        /// binds the elements after it as the tail. A nil position has nothing to test and gives no
        /// matches.
        /// </summary>
        public Flowable MatchHeadThenRest(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return MatchExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[]{ exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        
        
        
        
        
        /// <summary>
        /// Flatmap continuation entry for label 9. exp is the list after the matched element.
        /// </summary>
        public Flowable BindPatternSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindPatternRest(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindPatternRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // The tail runs to the end of the list. The extended frame itself is returned as this
            // continuation's result.
            cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// An element that WfeHelper.wfeCheckExpression turns into null yields no match. Otherwise
        /// the checked value is handled as a list whose first item must be the clause keyword.
        /// </summary>
        public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchKeywordClause((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        
        public Flowable MatchKeywordClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                // The keyword is accepted either bare or wrapped as a typed expression. Any other
                // first item rejects the element.
                if (!exp.car.equalp(Symbols3.ClauseKeyword))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.ClauseKeyword))
                        return KStream.theEmptyStream;
                // HeadKey is bound to the first item as written, so a typed wrapper stays in the
                // binding that the result builder later applies.
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = (Compound)exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindClauseTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindClauseTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // Binds the clause's items after the keyword. For (K x y) that is (x y); for (K) it is
            // the empty list.
            cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds the output from the match frame merged into the environment. The head value is
        /// applied to the clause rest, and that outcome is wrapped by crossCons into a one-element
        /// list and passed to ConcatFunction. The concatenated value is placed before the tail, and
        /// the prefix is put in front of that. CrossJoinFunction is then applied to the whole. With
        /// prefix (a b), head K, rest (x y) and tail (c), the join receives a and b, then the
        /// concatenated value of K applied to (x y), then c.
        /// </summary>
        public Flowable BuildCrossResult(Environment env, Globals globals) {
            return env.lookupVariable(Symbols3.CrossJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Same pipeline as StartCrossMatch, using labels 6 to 8 and ending with
        /// SegmentJoinFunction.
        /// </summary>
        public Flowable StartCrossMatchAlt(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return CrossMatchAltSegments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same search as CrossMatchSegments; label 7 resumes it from the next element.
        /// </summary>
        public Flowable CrossMatchAltSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame cframe_1 = cframe;
            Flowable allargs = null;
            SegmentAtom prevsegm = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, prevsegm));
            for (;
            	exp != Compound.nil;
            	exp = exp.cdr, prevsegm.setEnd(exp)) {
                if ((allargs = MatchAltHead(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return allargs.interleave(new GenericPromise(this, 7, new object[]{ exp, iseg, cframe_1, env, globals }));
            }
            return MatchAltHead(exp, cframe, env, globals);
        }
        
        
        
        
        
        /// <summary>
        /// Label 6 binds the tail for each frame that the alternate clause test yields.
        /// </summary>
        public Flowable MatchAltHead(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return MatchAltExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[]{ exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        
        
        
        
        
        /// <summary>
        /// Entry point for label 6; exp is the list after the matched element.
        /// </summary>
        public Flowable MatchAltRest(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindAltRest(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindAltRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Same check and clause test as MatchExpression, routed into this pipeline's clause
        /// method.
        /// </summary>
        public Flowable MatchAltExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchAltClause((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Accepts a bare or typed clause keyword as the first item, binds it as HeadKey, and binds
        /// the remainder through BindAltClauseTail.
        /// </summary>
        public Flowable MatchAltClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.ClauseKeyword))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.ClauseKeyword))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = (Compound)exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindAltClauseTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindAltClauseTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Same arrangement as BuildCrossResult, but the whole list goes to SegmentJoinFunction.
        /// </summary>
        public Flowable BuildAltResult(Environment env, Globals globals) {
            return env.lookupVariable(Symbols3.SegmentJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Third pipeline: labels 3 to 5, ending with RepetitionJoinFunction.
        /// </summary>
        public Flowable StartThirdMatch(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return ThirdMatchSegments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Label 4 resumes this search one element further on, again starting from cframe_1.
        /// </summary>
        public Flowable ThirdMatchSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame cframe_1 = cframe;
            Flowable allargs = null;
            SegmentAtom prevsegm = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, prevsegm));
            for (;
            	exp != Compound.nil;
            	exp = exp.cdr, prevsegm.setEnd(exp)) {
                if ((allargs = ThirdMatchHead(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return allargs.interleave(new GenericPromise(this, 4, new object[]{ exp, iseg, cframe_1, env, globals }));
            }
            return ThirdMatchHead(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Label 3 binds the tail for each frame produced by the clause test.
        /// </summary>
        public Flowable ThirdMatchHead(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return MatchThirdExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[]{ exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        
        
        
        
        
        public Flowable BindThirdRest(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindThirdTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindThirdTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable MatchThirdExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchThirdClause((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Here the clause rest is bound through MatchThirdTail, which only adds the RestSegmentKey
        /// binding like its counterparts do.
        /// </summary>
        public Flowable MatchThirdClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.ClauseKeyword))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.ClauseKeyword))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = (Compound)exp.cdr;
            } else
                return KStream.theEmptyStream;
            return MatchThirdTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable MatchThirdTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Same arrangement as BuildCrossResult, ending in RepetitionJoinFunction.
        /// </summary>
        public Flowable BuildThirdResult(Environment env, Globals globals) {
            return env.lookupVariable(Symbols3.RepetitionJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Fourth pipeline: labels 0 to 2, ending with ChoiceJoinFunction.
        /// </summary>
        public Flowable StartFourthMatch(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return FourthMatchSegments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Label 1 resumes this search from the next element.
        /// </summary>
        public Flowable FourthMatchSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame cframe_1 = cframe;
            Flowable allargs = null;
            SegmentAtom prevsegm = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, prevsegm));
            for (;
            	exp != Compound.nil;
            	exp = exp.cdr, prevsegm.setEnd(exp)) {
                if ((allargs = FourthMatchHead(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return allargs.interleave(new GenericPromise(this, 1, new object[]{ exp, iseg, cframe_1, env, globals }));
            }
            return FourthMatchHead(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Label 0 binds the tail for each frame produced by the clause test.
        /// </summary>
        public Flowable FourthMatchHead(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return MatchFourthExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[]{ exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        
        
        
        
        
        public Flowable FourthMatchRest(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindFourthRest(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindFourthRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        public Flowable MatchFourthExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchFourthClause((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        
        public Flowable MatchFourthClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.ClauseKeyword))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.ClauseKeyword))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = (Compound)exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindFourthTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindFourthTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Same arrangement as BuildCrossResult, ending in ChoiceJoinFunction.
        /// </summary>
        public Flowable BuildFourthResult(Environment env, Globals globals) {
            return env.lookupVariable(Symbols3.ChoiceJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Continuation dispatcher. Each label must match the number given to GenericPromise or
        /// GenericInternalFunction above, and state must have the array shape built there. Tail
        /// labels (0, 3, 6, 9) get the rest list, env and globals, with the match frame as arg.
        /// Resume labels (1, 4, 7, 10) get position, list start, base frame, env and globals, and
        /// ignore arg. Build labels (2, 5, 8, 11) get only globals. An unknown label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable allargs = null;
            switch (label) {
                case 0:
                   allargs = FourthMatchRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                   break;
                case 1:
                   // Resumes at the element after the one that already matched, so that position
                   // is not tried twice.
                   allargs = FourthMatchSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                   break;
                case 2:
                   // Merges the frame taken from the head of arg into the closure's environment.
                   // The static InternalFunction.addjoinresult is written and then read at once,
                   // so its value only matters to the next line.
                   InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                   allargs = BuildFourthResult(InternalFunction.addjoinresult, (Globals)state[0]);
                   break;
                case 3:
                   allargs = BindThirdRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                   break;
                case 4:
                   allargs = ThirdMatchSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                   break;
                case 5:
                   InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                   allargs = BuildThirdResult(InternalFunction.addjoinresult, (Globals)state[0]);
                   break;
                case 6:
                   allargs = MatchAltRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                   break;
                case 7:
                   allargs = CrossMatchAltSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                   break;
                case 8:
                   InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                   allargs = BuildAltResult(InternalFunction.addjoinresult, (Globals)state[0]);
                   break;
                case 9:
                   allargs = BindPatternSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                   break;
                case 10:
                   allargs = CrossMatchSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                   break;
                case 11:
                   InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                   allargs = BuildCrossResult(InternalFunction.addjoinresult, (Globals)state[0]);
                   break;
            }
            return allargs;
        }
        
        
        
        
        /// <summary>
        /// Chooses the pipeline in apply: 3 is cross, 2 alternate, 1 third and 0 fourth.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base class, which makes it the env used both for matching
        /// lookups and for adjoining match frames. globals is not stored.
        /// </summary>
        public CrossMatchClosure(int cid, Environment env, Globals globals)
          : base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Runs the selected pipeline on args, with exp acting as a mode flag. Unless exp is the
        /// terminator key, only the first match is built. With the terminator key, each match is
        /// built lazily through a build label. When nothing matches, the terminator key gives an
        /// empty stream, a symbol is returned unchanged, and anything else raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable some = null;
            Flowable alleval = null;
            switch (closureid) {
                case 3:
                    // getHead takes only the first frame of the match stream, so later matches and
                    // pending promises are not forced in this branch.
                    if ((alleval = StartCrossMatch(args, env, globals)) != KStream.theEmptyStream)
                        if (exp != Symbols3.TerminatorKey)
                            some = BuildCrossResult(env.adjoin((Frame)alleval.getHead()), globals);
                        else
                            some = alleval.flatmap(new GenericInternalFunction(this, 11, new object[]{ globals }));
                    break;
                case 2:
                    if ((alleval = StartCrossMatchAlt(args, env, globals)) != KStream.theEmptyStream)
                        if (exp != Symbols3.TerminatorKey)
                            some = BuildAltResult(env.adjoin((Frame)alleval.getHead()), globals);
                        else
                            some = alleval.flatmap(new GenericInternalFunction(this, 8, new object[]{ globals }));
                    break;
                case 1:
                    if ((alleval = StartThirdMatch(args, env, globals)) != KStream.theEmptyStream)
                        if (exp != Symbols3.TerminatorKey)
                            some = BuildThirdResult(env.adjoin((Frame)alleval.getHead()), globals);
                        else
                            some = alleval.flatmap(new GenericInternalFunction(this, 5, new object[]{ globals }));
                    break;
                case 0:
                    if ((alleval = StartFourthMatch(args, env, globals)) != KStream.theEmptyStream)
                        if (exp != Symbols3.TerminatorKey)
                            some = BuildFourthResult(env.adjoin((Frame)alleval.getHead()), globals);
                        else
                            some = alleval.flatmap(new GenericInternalFunction(this, 2, new object[]{ globals }));
                    break;
            }
            // A closureid outside 0 to 3 leaves alleval null, so this branch is skipped and null
            // is returned.
            if (alleval == KStream.theEmptyStream)
                if (exp == Symbols3.TerminatorKey)
                    some = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                        some = exp;
                    else
                        throw new OutOfTheLanguageException(exp);
            return some;
        }
    }
}
