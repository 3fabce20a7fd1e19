/*
 * Finds, in an argument list, an element that is a compound led by a particular head symbol, and
 * rebuilds the list around it by applying looked-up functions to the pieces. apply picks one of
 * four identical matcher and rewriter sets by the closure id. Each set scans positions left to
 * right, and a hit yields a frame binding the prefix segment, the head, the element's rest and the
 * tail after it, with later positions deferred in a promise interleaved behind it. Deferred steps
 * re-enter through call: the label selects the step and the state array carries the captured
 * arguments. A rewrite extends the closure's environment with a match frame and looks all four
 * bindings up by key, so a frame must be complete before rewriting.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.utils;

    /// <summary>
    /// Closure whose id, fixed at construction, chooses which numbered method set apply runs. Set N
    /// owns call labels 3N, 3N+1 and 3N+2: its tail binder, its scan resumption and its per-match
    /// rewrite. For example, set 2 uses labels 6, 7 and 8.
    /// </summary>
    [System.Serializable]
    public class SegmentRewriteClosure : ClosureAtom
    {
        /// <summary>
        /// Starts the scan at the first argument with an empty frame. The list start is passed
        /// twice because one copy walks the list while the other stays fixed as the segment start.
        /// </summary>
        public Flowable MatchArgs3(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return MatchSegment3(exp, exp, cframe, env, globals);
        }

        public Flowable MatchSegment3(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Keeps the frame as it was before SegmentKey is added. A resumed scan starts from
            // this frame and binds its own fresh segment instead of stacking a second one.
            Frame loop_frame = cframe;
            Flowable loop_result = null;
            // The prefix segment runs from iseg to the position being tried. Its end is moved
            // forward at each step of the loop below.
            SegmentAtom loop_segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, loop_segment));
            // Each pass tries the element at exp. On the first hit the loop stops and returns that
            // hit's matches with a promise behind them. The promise, label 10, resumes at exp.cdr
            // through call, so later positions are searched only when the stream is consumed.
            // Example: with h as the head symbol, for (a (h x) b (h y)) the hit at (h x) returns
            // at once, and (h y) is reached only by forcing the promise.
            for (;
            (!Equals(exp, Compound.nil));
            exp = exp.cdr, loop_segment.setEnd(exp))
                if (!Equals(
                        (loop_result =
                            MatchElement3(exp, cframe, env, globals)),
                        KStream.theEmptyStream))
                    return loop_result.interleave(
                        new GenericPromise(this, 10,
                            new System.Object[]
                            {
                                exp,
                                iseg,
                                loop_frame,
                                env,
                                globals
                            }));
            // Reached once exp is empty, so MatchElement3 returns the empty stream and the scan
            // ends with no further matches.
            return MatchElement3(exp, cframe, env, globals);
        }

        public Flowable MatchElement3(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            // For a nonempty position, checks the element itself. For each frame that check
            // yields, the tail after the element is bound through label 9. exp.cdr is saved now
            // because the callback receives only the frame.
            if (!Equals(exp, Compound.nil))
                return CheckHead3(exp.car, cframe, env,
                        globals)
                    .flatmap(
                        new GenericInternalFunction(this, 9,
                            new object[] {exp.cdr, env, globals}));
            // An empty list has no element to match.
            return KStream.theEmptyStream;
        }

        public Flowable BindTail3(Compound exp, Frame cframe, Environment env,
            Globals globals)
                    => BindTailSegment3(exp, exp, cframe, env, globals);

        /// <summary>
        /// Adds the last of the four bindings, everything after the matched element up to the end
        /// of the list. The finished frame is returned as the method's stream result.
        /// </summary>
        public Flowable BindTailSegment3(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable CheckHead3(Sexp exp, Frame cframe, Environment env,
            Globals globals)
        {
            // The element must pass this check. A null result rejects it, and a non-null result is
            // treated as a compound.
            exp = WfeHelper.wfeCheckExpression(exp);
            if (!Equals(exp, null))
                return MatchHead3((Compound) exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchHead3(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            // An empty compound has no head to test.
            if (!Equals(exp, Compound.nil))
            {
                // The head is accepted either bare or as a typed expression whose inner expression
                // is the head symbol. Anything else rejects this element.
                if (!exp.car.equalp(PatternSymbols.HeadSymbol))
                    if (!(exp.car.typedExpressionp() &&
                          exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))
                        return KStream.theEmptyStream;
                {
                    // The head is bound as written, so a typed wrapper is kept in the binding
                    // rather than its inner symbol.
                    cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,
                        exp.car));
                    {
                        // Leaves exp on the element's arguments after the head, which become the
                        // rest segment.
                        exp = exp.cdr;
                    }
                }
            }
            else
                return KStream.theEmptyStream;
            return BindRest3(exp, exp, cframe, env, globals);
        }

        public Flowable BindRest3(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Binds the element's arguments from after the head to the end, for example x y for (h
            // x y), and returns the frame so far. The tail binding is added afterwards by the
            // flatmap step.
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Builds the list prefix, then Concat applied to a one-element list holding head applied
        /// to rest, then tail, and applies ResultFunction3 to it. Example: a match in (a (h x y) c)
        /// gives prefix a, head h, rest (x y) and tail c, so the call receives (a, Concat((h
        /// applied to (x y))), c). All four keys must be bound in env, which holds only after a
        /// full match frame is adjoined.
        /// </summary>
        public Flowable Rewrite3(Environment env, Globals globals)
                    => env.lookupVariable(PatternSymbols.ResultFunction3)
                        .apply(
                            env.lookupVariable(PatternSymbols.SegmentKey)
                                .crossAppend(
                                    env.lookupVariable(PatternSymbols.ConcatFunction)
                                        .apply(
                                            env.lookupVariable(PatternSymbols.HeadKey)
                                                .apply(
                                                    env.lookupVariable(
                                                            PatternSymbols.RestSegmentKey)
                                                        .crossAppend(
                                                            Compound.nil),
                                                    null, globals)
                                                .crossCons(Compound.nil), null,
                                            globals)
                                        .crossCons(
                                            env.lookupVariable(PatternSymbols.TailSegmentKey)
                                                .crossAppend(Compound.nil))),
                            null, globals);

        /// <summary>
        /// Same scan as MatchArgs3, built on the set 2 methods; apply reaches it when the closure
        /// id is 2.
        /// </summary>
        public Flowable MatchArgs2(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return MatchSegment2(exp, exp, cframe, env, globals);
        }

        public Flowable MatchSegment2(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Frame saved before the segment binding and handed to the label 7 promise, so a
            // resumed scan binds the segment only once.
            Frame loop_frame = cframe;
            Flowable loop_result = null;
            SegmentAtom loop_segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, loop_segment));
            // In the loop step, exp advances first and the segment end is then set to the new exp,
            // so the end always sits at the element about to be tried. For (a b (h)), the prefix
            // is empty at a, is a at b, and is a b at (h).
            for (;
            (!Equals(exp, Compound.nil));
            exp = exp.cdr, loop_segment.setEnd(exp))
                if (!Equals(
                        (loop_result =
                            MatchElement2(exp, cframe, env, globals)),
                        KStream.theEmptyStream))
                    return loop_result.interleave(
                        new GenericPromise(this, 7,
                            new System.Object[]
                            {
                                exp,
                                iseg,
                                loop_frame,
                                env,
                                globals
                            }));
            // Empty stream once every position has failed.
            return MatchElement2(exp, cframe, env, globals);
        }

        public Flowable MatchElement2(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            // Flatmaps the head check with label 6, which adds the tail for this element.
            if (!Equals(exp, Compound.nil))
                return CheckHead2(exp.car, cframe, env,
                        globals)
                    .flatmap(
                        new GenericInternalFunction(this, 6,
                            new object[] {exp.cdr, env, globals}));
            return KStream.theEmptyStream;
        }

        public Flowable BindTail2(Compound exp, Frame cframe, Environment env,
            Globals globals) => BindTailSegment2(exp, exp, cframe, env, globals);

        public Flowable BindTailSegment2(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // The tail runs from the element after the match to the list end; for (h x) c d it is
            // c d.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable CheckHead2(Sexp exp, Frame cframe, Environment env,
            Globals globals)
        {
            // A null check result means this element cannot match, and the set 2 scan moves on.
            exp = WfeHelper.wfeCheckExpression(exp);
            if (!Equals(exp, null))
                return MatchHead2((Compound) exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchHead2(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            if (!Equals(exp, Compound.nil))
            {
                // Same head test as the other sets: a bare head symbol or a typed expression
                // wrapping it.
                if (!exp.car.equalp(PatternSymbols.HeadSymbol))
                    if (!(exp.car.typedExpressionp() &&
                          exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))
                        return KStream.theEmptyStream;
                {
                    cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,
                        exp.car));
                    {
                        exp = exp.cdr;
                    }
                }
            }
            else
                return KStream.theEmptyStream;
            return BindRest2(exp, exp, cframe, env, globals);
        }

        public Flowable BindRest2(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // The rest segment is everything after the head inside the matched element; for (h) it
            // is empty.
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Same construction as Rewrite3, with ResultFunction2 as the outer function.
        /// ConcatFunction and the four match keys are shared by every set.
        /// </summary>
        public Flowable Rewrite2(Environment env, Globals globals)
            => env.lookupVariable(PatternSymbols.ResultFunction2)
                .apply(
                    env.lookupVariable(PatternSymbols.SegmentKey)
                        .crossAppend(
                            env.lookupVariable(PatternSymbols.ConcatFunction)
                                .apply(
                                    env.lookupVariable(PatternSymbols.HeadKey)
                                        .apply(
                                            env.lookupVariable(
                                                    PatternSymbols.RestSegmentKey)
                                                .crossAppend(Compound.nil),
                                            null, globals)
                                        .crossCons(Compound.nil), null, globals)
                                .crossCons(
                                    env.lookupVariable(PatternSymbols.TailSegmentKey)
                                        .crossAppend(Compound.nil))), null,
                    globals);

        /// <summary>
        /// Entry for set 1, reached from apply when the closure id is 1.
        /// </summary>
        public Flowable MatchArgs1(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return MatchSegment1(exp, exp, cframe, env, globals);
        }

        public Flowable MatchSegment1(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Frame before SegmentKey, captured for the label 4 resumption.
            Frame loop_frame = cframe;
            Flowable loop_result = null;
            SegmentAtom loop_segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, loop_segment));
            // Interleaving merges this hit's matches with the lazily resumed scan, so callers see
            // matches at all positions as one stream.
            for (;
            (!Equals(exp, Compound.nil));
            exp = exp.cdr, loop_segment.setEnd(exp))
                if (!Equals(
                        (loop_result =
                            MatchElement1(exp, cframe, env, globals)),
                        KStream.theEmptyStream))
                    return loop_result.interleave(
                        new GenericPromise(this, 4,
                            new System.Object[]
                            {
                                exp,
                                iseg,
                                loop_frame,
                                env,
                                globals
                            }));
            // Only reached with exp empty, which yields the empty stream.
            return MatchElement1(exp, cframe, env, globals);
        }

        public Flowable MatchElement1(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            // Head check for set 1; label 3 later binds the tail from exp.cdr.
            if (!Equals(exp, Compound.nil))
                return CheckHead1(exp.car, cframe,
                        env, globals)
                    .flatmap(
                        new GenericInternalFunction(this, 3,
                            new object[] {exp.cdr, env, globals}));
            return KStream.theEmptyStream;
        }

        public Flowable BindTail1(Compound exp, Frame cframe, Environment env,
            Globals globals) => BindTailSegment1(exp, exp, cframe, env, globals);

        public Flowable BindTailSegment1(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Last binding of a set 1 match frame; the frame is complete after this.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable CheckHead1(Sexp exp, Frame cframe, Environment env,
            Globals globals)
        {
            // The non-null result is cast to a compound before the head test.
            exp = WfeHelper.wfeCheckExpression(exp);
            if (!Equals(exp, null))
                return MatchHead1((Compound) exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchHead1(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            if (!Equals(exp, Compound.nil))
            {
                // Rejects the element unless its first item is the head symbol, bare or typed.
                if (!exp.car.equalp(PatternSymbols.HeadSymbol))
                    if (!(exp.car.typedExpressionp() &&
                          exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))
                        return KStream.theEmptyStream;
                {
                    cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,
                        exp.car));
                    {
                        exp = exp.cdr;
                    }
                }
            }
            else
                return KStream.theEmptyStream;
            return BindRest1(exp, exp, cframe, env, globals);
        }

        public Flowable BindRest1(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Binds from the first argument after the head to the end of the element.
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Same construction as Rewrite3, with ResultFunction1 applied to the rebuilt list.
        /// </summary>
        public Flowable Rewrite1(Environment env, Globals globals)
                    => env.lookupVariable(PatternSymbols.ResultFunction1)
                        .apply(
                            env.lookupVariable(PatternSymbols.SegmentKey)
                                .crossAppend(
                                    env.lookupVariable(PatternSymbols.ConcatFunction)
                                        .apply(
                                            env.lookupVariable(PatternSymbols.HeadKey)
                                                .apply(
                                                    env.lookupVariable(
                                                            PatternSymbols.RestSegmentKey)
                                                        .crossAppend(
                                                            Compound.nil),
                                                    null, globals)
                                                .crossCons(Compound.nil), null,
                                            globals)
                                        .crossCons(
                                            env.lookupVariable(PatternSymbols.TailSegmentKey)
                                                .crossAppend(Compound.nil))),
                            null, globals);

        public Flowable MatchArgs0(Compound exp, Environment env, Globals globals)
        {
            // Entry for set 0: an empty frame, and the list start serving as both walker and
            // segment start.
            Frame cframe = PairFrame.nil;
            return MatchSegment0(exp, exp, cframe, env, globals);
        }

        public Flowable MatchSegment0(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            Frame loop_frame = cframe;
            Flowable loop_result = null;
            // Segment starting and, for now, ending at the first argument, so the first element
            // tried has an empty prefix.
            SegmentAtom loop_segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, loop_segment));
            // Scan for set 0. A hit returns its matches interleaved with a label 1 promise that
            // resumes one element further on.
            for (;
            (!Equals(exp, Compound.nil));
            exp = exp.cdr, loop_segment.setEnd(exp))
                if (!Equals(
                        (loop_result =
                            MatchElement0(exp, cframe, env, globals)),
                        KStream.theEmptyStream))
                    return loop_result.interleave(
                        new GenericPromise(this, 1,
                            new System.Object[]
                            {
                                exp,
                                iseg,
                                loop_frame,
                                env,
                                globals
                            }));
            // The list is exhausted here, so no match remains.
            return MatchElement0(exp, cframe, env, globals);
        }

        public Flowable MatchElement0(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            // Label 0 binds the tail after the element for each frame the head check yields.
            if (!Equals(exp, Compound.nil))
                return CheckHead0(exp.car, cframe, env,
                        globals)
                    .flatmap(
                        new GenericInternalFunction(this, 0,
                            new object[] {exp.cdr, env, globals}));
            return KStream.theEmptyStream;
        }

        public Flowable BindTail0(Compound exp, Frame cframe, Environment env,
            Globals globals) => BindTailSegment0(exp, exp, cframe, env, globals);

        public Flowable BindTailSegment0(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Completes a set 0 frame with the segment after the matched element.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable CheckHead0(Sexp exp, Frame cframe, Environment env,
            Globals globals)
        {
            // Elements failing the check give the empty stream rather than an error.
            exp = WfeHelper.wfeCheckExpression(exp);
            if (!Equals(exp, null))
                return MatchHead0((Compound) exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchHead0(Compound exp, Frame cframe, Environment env,
            Globals globals)
        {
            if (!Equals(exp, Compound.nil))
            {
                // A head symbol inside a typed expression is accepted as well as a bare one.
                if (!exp.car.equalp(PatternSymbols.HeadSymbol))
                    if (!(exp.car.typedExpressionp() &&
                          exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))
                        return KStream.theEmptyStream;
                {
                    cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,
                        exp.car));
                    {
                        // Moves past the head so the rest segment starts at the first argument.
                        exp = exp.cdr;
                    }
                }
            }
            else
                return KStream.theEmptyStream;
            return BindRest0(exp, exp, cframe, env, globals);
        }

        public Flowable BindRest0(Compound exp, Compound iseg, Frame cframe,
            Environment env, Globals globals)
        {
            // Binds the element's arguments after the head, up to the end.
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
                new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Same construction as Rewrite3, with ResultFunction0 as the outer function.
        /// </summary>
        public Flowable Rewrite0(Environment env, Globals globals)
            => env.lookupVariable(PatternSymbols.ResultFunction0)
                .apply(
                    env.lookupVariable(PatternSymbols.SegmentKey)
                        .crossAppend(
                            env.lookupVariable(PatternSymbols.ConcatFunction)
                                .apply(
                                    env.lookupVariable(PatternSymbols.HeadKey)
                                        .apply(
                                            env.lookupVariable(PatternSymbols.RestSegmentKey)
                                                .crossAppend(Compound.nil),
                                            null, globals)
                                        .crossCons(Compound.nil), null, globals)
                                .crossCons(
                                    env.lookupVariable(PatternSymbols.TailSegmentKey)
                                        .crossAppend(Compound.nil))), null,
                    globals);

        /// <summary>
        /// The environment goes to the base closure and is what matches are adjoined to during
        /// rewriting. apply's switch handles ids 0 to 3.
        /// </summary>
        public SegmentRewriteClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Selects the method set in apply; it is set only in the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Entry point for deferred steps. The label, fixed when a GenericInternalFunction or
        /// GenericPromise was built, selects the step, and state holds the values captured then.
        /// arg is the stream element passed in by flatmap; the promise labels do not use it.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable returnValue = null;
            switch (label)
            {
                case 0:
                    // Tail binding for set 0: state is {rest after element, env, globals} and arg
                    // is the frame produced by the head check.
                    returnValue = BindTail0((Compound) state[0],
                        (Frame) (object) arg, (Environment) state[1],
                        (Globals) state[2]);
                    break;
                case 1:
                    // Resumes the set 0 scan one element past the last hit, from the frame saved
                    // before its segment binding.
                    returnValue = MatchSegment0(((Compound) state[0]).cdr,
                        (Compound) state[1], (Frame) state[2],
                        (Environment) state[3], (Globals) state[4]);
                    break;
                case 2:
                    // Per-match rewrite for set 0. The frame is taken from arg's head and adjoined
                    // to this closure's env field, not to a state value. addjoinresult is
                    // overwritten here and read at once.
                    InternalFunction.addjoinresult =
                        env.adjoin((Frame) (object) arg.getHead());
                    returnValue = Rewrite0(
                        InternalFunction.addjoinresult,
                        (Globals) state[0]);
                    break;
                case 3:
                    // Labels 3 to 5 repeat labels 0 to 2 for set 1.
                    returnValue = BindTail1((Compound) state[0],
                        (Frame) (object) arg, (Environment) state[1],
                        (Globals) state[2]);
                    break;
                case 4:
                    returnValue = MatchSegment1(((Compound) state[0]).cdr,
                        (Compound) state[1], (Frame) state[2],
                        (Environment) state[3], (Globals) state[4]);
                    break;
                case 5:
                    InternalFunction.addjoinresult =
                        env.adjoin((Frame) (object) arg.getHead());
                    returnValue = Rewrite1(
                        InternalFunction.addjoinresult,
                        (Globals) state[0]);
                    break;
                case 6:
                    // Labels 6 to 8 repeat the same three steps for set 2.
                    returnValue = BindTail2((Compound) state[0],
                        (Frame) (object) arg, (Environment) state[1],
                        (Globals) state[2]);
                    break;
                case 7:
                    returnValue = MatchSegment2(((Compound) state[0]).cdr,
                        (Compound) state[1], (Frame) state[2],
                        (Environment) state[3], (Globals) state[4]);
                    break;
                case 8:
                    InternalFunction.addjoinresult =
                        env.adjoin((Frame) (object) arg.getHead());
                    returnValue = Rewrite2(
                        InternalFunction.addjoinresult,
                        (Globals) state[0]);
                    break;
                case 9:
                    // Labels 9 to 11 repeat the same three steps for set 3.
                    returnValue = BindTail3((Compound) state[0],
                        (Frame) (object) arg, (Environment) state[1],
                        (Globals) state[2]);
                    break;
                case 10:
                    returnValue = MatchSegment3(((Compound) state[0]).cdr,
                        (Compound) state[1], (Frame) state[2],
                        (Environment) state[3], (Globals) state[4]);
                    break;
                case 11:
                    InternalFunction.addjoinresult =
                        env.adjoin((Frame) (object) arg.getHead());
                    returnValue = Rewrite3(
                        InternalFunction.addjoinresult,
                        (Globals) state[0]);
                    break;
            }

            // Stays null when the label is outside 0 to 11.
            return returnValue;
        }

        /// <summary>
        /// Matches args with the set chosen by closureid. exp serves as both a mode flag and a
        /// fallback. TerminatorKey asks for every match rewritten, as a stream. Any other value
        /// asks for only the first match rewritten at once, and that value is returned instead when
        /// nothing matches.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp,
            Globals globals)
        {
            Flowable add = null;
            Flowable ret = null;
            switch (closureid)
            {
                // Set 3 either rewrites the first frame directly or flatmaps every frame through
                // label 11.
                case 3:
                    add = MatchArgs3(args, env, globals);
                    if (!Equals(add, KStream.theEmptyStream))
                        if (!Equals(exp, PatternSymbols.TerminatorKey))
                            ret = Rewrite3(env.adjoin((Frame) (object) add.getHead()),
                                globals);
                        else
                            ret = add.flatmap(
                                new GenericInternalFunction(this, 11,
                                    new object[]
                                    {
                                        globals
                                    }));
                    break;
                // Set 2 uses label 8 for its per-match rewrites.
                case 2:
                    add = MatchArgs2(args, env, globals);
                    if (!Equals(add, KStream.theEmptyStream))
                        if (!Equals(exp, PatternSymbols.TerminatorKey))
                            ret = Rewrite2(env.adjoin((Frame) (object) add.getHead()),
                                globals);
                        else
                            ret = add.flatmap(
                                new GenericInternalFunction(this, 8,
                                    new object[]
                                    {
                                        globals
                                    }));
                    break;
                // Set 1 uses label 5 for its per-match rewrites.
                case 1:
                    add = MatchArgs1(args, env, globals);
                    if (!Equals(add, KStream.theEmptyStream))
                        if (!Equals(exp, PatternSymbols.TerminatorKey))
                            ret = Rewrite1(env.adjoin((Frame) (object) add.getHead()),
                                globals);
                        else
                            ret = add.flatmap(
                                new GenericInternalFunction(this, 5,
                                    new object[]
                                    {
                                        globals
                                    }));
                    break;
                // Set 0 uses label 2 for its per-match rewrites.
                case 0:
                    add = MatchArgs0(args, env, globals);
                    if (!Equals(add, KStream.theEmptyStream))
                        if (!Equals(exp, PatternSymbols.TerminatorKey))
                            ret = Rewrite0(env.adjoin((Frame) (object) add.getHead()),
                                globals);
                        else
                            ret = add.flatmap(
                                new GenericInternalFunction(this, 2,
                                    new object[]
                                    {
                                        globals
                                    }));
                    break;
            }

            // A failed match is detected by reference comparison with the empty stream. With
            // TerminatorKey the result is empty, a symbol exp is returned unchanged, and any other
            // exp raises OutOfTheLanguageException. Example: for args (a b) with no head-led
            // element, apply(args, s) with a symbol s returns s.
            if (add == KStream.theEmptyStream)
                if (Equals(exp, PatternSymbols.TerminatorKey))
                    ret = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ret = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return ret;
        }
    }
}
