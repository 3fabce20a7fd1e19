using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

[System.Serializable]
public class PatternClosure3 : ClosureAtom {
    /// <summary>
    /// Values held in closureid; each one selects one of the four list patterns in apply.
    /// </summary>
    private const int SequenceRule = 0;
    private const int ChoiceRule = 1;
    private const int RepetitionRule = 2;
    private const int GroupingRule = 3;

    /// <summary>
    /// Labels passed to call by deferred promises and mapping functions; each value must match
    /// exactly one case in call.
    /// </summary>
    private const int SequenceInFrameLabel = 0;
    private const int SequenceNextSegmentLabel = 1;
    private const int SequenceResultLabel = 2;
    private const int ChoiceInFrameLabel = 3;
    private const int ChoiceNextSegmentLabel = 4;
    private const int ChoiceResultLabel = 5;
    private const int RepetitionInFrameLabel = 6;
    private const int RepetitionNextSegmentLabel = 7;
    private const int RepetitionResultLabel = 8;
    private const int GroupingInFrameLabel = 9;
    private const int GroupingNextSegmentLabel = 10;
    private const int GroupingResultLabel = 11;

    public Flowable SolveGrouping(Compound exp, Environment env, Globals globals) {
        // Every search starts from an empty frame, so the only bindings are the ones the pattern
        // adds.
        Frame emptyFrame = PairFrame.nil;
        return SolveGroupingSegments(exp, exp, emptyFrame, env, globals);
    }
    public Flowable SolveGroupingSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
        Frame startFrame = cframe;
        Flowable frames = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        // The segment binding is added once, before the scan, so every frame produced from this
        // starting point shares it; startFrame keeps the frame without it for the deferred
        // restart.
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
        // Scans the list for the first position whose element heads a match. The segment atom is
        // shared by every frame built in this call and its end is moved forward with each step, so
        // the segment bound here always covers the cells from iseg up to the current position.
        for (; (object)exp != (object)Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object)(frames = SolveGroupingHead(exp, cframe, env, globals)) != (object)KStream.theEmptyStream) {
            // Saved in the order read back by the GroupingNextSegmentLabel case: position, segment
            // start, frame without the segment binding, environment, globals.
            object[] state = new object[] { exp, iseg, startFrame, env, globals };
            // The found matches are interleaved with a promise that restarts the scan one cell
            // further on, so later split points are only explored when the stream is forced, and
            // no single split point can hide the rest.
            return frames.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, GroupingNextSegmentLabel, state));
        }
        // Reached only when no position matched; exp is nil here, so this always returns the empty
        // stream.
        return SolveGroupingHead(exp, cframe, env, globals);
    }
    public Flowable SolveGroupingHead(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            // Each frame from the element match is later extended with the tail binding through
            // call, so the result is the stream of complete bindings.
            Flowable frames = SolveGroupingElement(exp.car, cframe, env, globals);
            // Saved in the order read back by the GroupingInFrameLabel case; the cells after the
            // matched element become the tail segment.
            object[] state = new object[] { exp.cdr, env, globals };
            return frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, GroupingInFrameLabel, state));
        } else return KStream.theEmptyStream;
    }
    public Flowable SolveGroupingInFrame(Compound exp, Frame cframe, Environment env, Globals globals) => BindGroupingSegment(exp, exp, cframe, env, globals);
    /// <summary>
    /// Binds the tail as a segment running from exp to the end of the list; for an empty tail this
    /// is a segment from nil to nil.
    /// </summary>
    public Flowable BindGroupingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    public Flowable SolveGroupingElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // A null from the check means the element is not a well-formed expression, so no binding
        // is attempted.
        if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return SolveGroupingAtom((Compound)(object)exp, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable SolveGroupingAtom(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            // The element matches only when its first item is the separator key itself, or a typed
            // expression whose inner expression is the separator key; anything else gives no
            // match.
            if (!exp.car.equalp((Sexp)Symbols3.SeparatorKey)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.SeparatorKey)) return KStream.theEmptyStream;
            // The head binding holds the separator item as it appears, typed wrapper included.
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
        } else return KStream.theEmptyStream;
        return BindGroupingTail(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// The items after the separator become the rest segment, which may be empty.
    /// </summary>
    public Flowable BindGroupingTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    /// <summary>
    /// Builds the result as the segment, followed by one item formed by applying the head to the
    /// rest items, and then the tail items, and passes that list to the join function. Every key
    /// looked up here must have been bound by the matching steps, or the lookup has nothing to
    /// find.
    /// </summary>
    public Flowable BuildGroupingResult(Environment env, Globals globals) =>
        env.lookupVariable(Symbols3.SegmentJoinFunction).apply(
            env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                env.lookupVariable(Symbols3.ConcatFunction).apply(
                    env.lookupVariable(Symbols3.HeadKey).apply(
                        env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);

    public Flowable SolveRepetition(Compound exp, Environment env, Globals globals) {
        Frame emptyFrame = PairFrame.nil;
        return SolveRepetitionSegments(exp, exp, emptyFrame, env, globals);
    }
    public Flowable SolveRepetitionSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
        Frame startFrame = cframe;
        Flowable frames = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
        // Same scan as for grouping; the shared segment's end moves with the position, and a match
        // returns at once with the later positions deferred.
        for (; (object)exp != (object)Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object)(frames = SolveRepetitionHead(exp, cframe, env, globals)) != (object)KStream.theEmptyStream) {
            object[] state = new object[] { exp, iseg, startFrame, env, globals };
            return frames.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, RepetitionNextSegmentLabel, state));
        }
        return SolveRepetitionHead(exp, cframe, env, globals);
    }
    public Flowable SolveRepetitionHead(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            Flowable frames = SolveRepetitionElement(exp.car, cframe, env, globals);
            object[] state = new object[] { exp.cdr, env, globals };
            return frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, RepetitionInFrameLabel, state));
        } else return KStream.theEmptyStream;
    }
    public Flowable SolveRepetitionInFrame(Compound exp, Frame cframe, Environment env, Globals globals) => BindRepetitionTail(exp, exp, cframe, env, globals);
    public Flowable BindRepetitionTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    public Flowable SolveRepetitionElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return SolveRepetitionAtom((Compound)(object)exp, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable SolveRepetitionAtom(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            // Only a separator key, plain or typed, starts a repetition item.
            if (!exp.car.equalp((Sexp)Symbols3.SeparatorKey)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.SeparatorKey)) return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
        } else return KStream.theEmptyStream;
        return SolveRepetitionTail(exp, exp, cframe, env, globals);
    }
    public Flowable SolveRepetitionTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    /// <summary>
    /// Same shape as the grouping result, but joined with the repetition join function.
    /// </summary>
    public Flowable BuildRepetitionResult(Environment env, Globals globals) =>
        env.lookupVariable(Symbols3.RepetitionJoinFunction).apply(
            env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                env.lookupVariable(Symbols3.ConcatFunction).apply(
                    env.lookupVariable(Symbols3.HeadKey).apply(
                        env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);

    public Flowable SolveChoice(Compound exp, Environment env, Globals globals) {
        Frame emptyFrame = PairFrame.nil;
        return SolveChoiceSegments(exp, exp, emptyFrame, env, globals);
    }
    public Flowable SolveChoiceSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
        Frame startFrame = cframe;
        Flowable frames = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
        // Same scan as for grouping, deferred through ChoiceNextSegmentLabel.
        for (; (object)exp != (object)Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object)(frames = SolveChoiceHead(exp, cframe, env, globals)) != (object)KStream.theEmptyStream) {
            object[] state = new object[] { exp, iseg, startFrame, env, globals };
            return frames.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, ChoiceNextSegmentLabel, state));
        }
        return SolveChoiceHead(exp, cframe, env, globals);
    }
    public Flowable SolveChoiceHead(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            Flowable frames = SolveChoiceElement(exp.car, cframe, env, globals);
            object[] state = new object[] { exp.cdr, env, globals };
            return frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, ChoiceInFrameLabel, state));
        } else return KStream.theEmptyStream;
    }
    public Flowable SolveChoiceInFrame(Compound exp, Frame cframe, Environment env, Globals globals) => BindChoiceTail(exp, exp, cframe, env, globals);
    public Flowable BindChoiceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    public Flowable SolveChoiceElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return SolveChoiceAtom((Compound)(object)exp, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable SolveChoiceAtom(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            // Only a separator key, plain or typed, starts a choice item.
            if (!exp.car.equalp((Sexp)Symbols3.SeparatorKey)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.SeparatorKey)) return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
        } else return KStream.theEmptyStream;
        return SolveChoiceTail(exp, exp, cframe, env, globals);
    }
    public Flowable SolveChoiceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    /// <summary>
    /// Same shape as the grouping result, but joined with the choice join function.
    /// </summary>
    public Flowable BuildChoiceResult(Environment env, Globals globals) =>
        env.lookupVariable(Symbols3.ChoiceJoinFunction).apply(
            env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                env.lookupVariable(Symbols3.ConcatFunction).apply(
                    env.lookupVariable(Symbols3.HeadKey).apply(
                        env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);

    public Flowable SolveSequence(Compound exp, Environment env, Globals globals) {
        Frame emptyFrame = PairFrame.nil;
        return SolveSequenceSegments(exp, exp, emptyFrame, env, globals);
    }
    public Flowable SolveSequenceSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
        Frame startFrame = cframe;
        Flowable frames = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
        // Same scan as for grouping, deferred through SequenceNextSegmentLabel.
        for (; (object)exp != (object)Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object)(frames = SolveSequenceHead(exp, cframe, env, globals)) != (object)KStream.theEmptyStream) {
            object[] state = new object[] { exp, iseg, startFrame, env, globals };
            return frames.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, SequenceNextSegmentLabel, state));
        }
        return SolveSequenceHead(exp, cframe, env, globals);
    }
    public Flowable SolveSequenceHead(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            Flowable frames = SolveSequenceElement(exp.car, cframe, env, globals);
            object[] state = new object[] { exp.cdr, env, globals };
            return frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, SequenceInFrameLabel, state));
        } else return KStream.theEmptyStream;
    }
    public Flowable SolveSequenceInFrame(Compound exp, Frame cframe, Environment env, Globals globals) => BindSequenceTail(exp, exp, cframe, env, globals);
    public Flowable BindSequenceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    public Flowable SolveSequenceElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null) return SolveSequenceAtom((Compound)(object)exp, cframe, env, globals); else return KStream.theEmptyStream;
    }
    public Flowable SolveSequenceAtom(Compound exp, Frame cframe, Environment env, Globals globals) {
        if ((object)exp != (object)Compound.nil) {
            // Only a separator key, plain or typed, starts a sequence item.
            if (!exp.car.equalp((Sexp)Symbols3.SeparatorKey)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.SeparatorKey)) return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
        } else return KStream.theEmptyStream;
        return SolveSequenceTail(exp, exp, cframe, env, globals);
    }
    public Flowable SolveSequenceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    /// <summary>
    /// Same shape as the grouping result, but joined with the sequence join function.
    /// </summary>
    public Flowable BuildSequenceResult(Environment env, Globals globals) =>
        env.lookupVariable(Symbols3.SequenceJoinFunction).apply(
            env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                env.lookupVariable(Symbols3.ConcatFunction).apply(
                    env.lookupVariable(Symbols3.HeadKey).apply(
                        env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);

    /// <summary>
    /// Resumes a deferred step named by label; state holds the arguments saved when the promise or
    /// mapping function was built, in the order used at that site. NextSegment states hold the
    /// current position, so the list is advanced one cell here before searching again. Any label
    /// not listed yields null.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
        Flowable result = null;
        switch (label) {
        case SequenceInFrameLabel:
            result = SolveSequenceInFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
            break;
        case SequenceNextSegmentLabel:
            result = SolveSequenceSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
            break;
        case SequenceResultLabel:
            // The frame held at the head of arg is adjoined to the closure environment so that the
            // build step can look up the bound keys. The result goes through the shared
            // addjoinresult field, so the value is only valid until the next adjoin.
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
            result = BuildSequenceResult(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        case ChoiceInFrameLabel:
            result = SolveChoiceInFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
            break;
        case ChoiceNextSegmentLabel:
            result = SolveChoiceSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
            break;
        case ChoiceResultLabel:
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
            result = BuildChoiceResult(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        case RepetitionInFrameLabel:
            result = SolveRepetitionInFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
            break;
        case RepetitionNextSegmentLabel:
            result = SolveRepetitionSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
            break;
        case RepetitionResultLabel:
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
            result = BuildRepetitionResult(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        case GroupingInFrameLabel:
            result = SolveGroupingInFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
            break;
        case GroupingNextSegmentLabel:
            result = SolveGroupingSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
            break;
        case GroupingResultLabel:
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
            result = BuildGroupingResult(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        }
        return result;
    }
    /// <summary>
    /// Chooses which of the four rules apply runs; it is set once by the constructor.
    /// </summary>
    private int closureid = 0;
    public PatternClosure3(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
    /// <summary>
    /// Matches args against the rule picked by closureid. When exp is not the terminator key, only
    /// the first match is built. When it is the terminator key, all matches are built lazily.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable frames = null;
        object[] state;
        switch (closureid) {
        case GroupingRule:
            frames = SolveGrouping(args, env, globals);
            // The terminator key asks for every match, so the build is deferred through flatmap;
            // otherwise only the first frame's result is built at once.
            if ((object)frames != (object)KStream.theEmptyStream) if ((object)exp != (object)Symbols3.TerminatorKey) result = BuildGroupingResult(env.adjoin((Frame)(object)frames.getHead()), globals); else {
                state = new object[] { globals };
                result = frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, GroupingResultLabel, state));
            }
            break;
        case RepetitionRule:
            frames = SolveRepetition(args, env, globals);
            if ((object)frames != (object)KStream.theEmptyStream) if ((object)exp != (object)Symbols3.TerminatorKey) result = BuildRepetitionResult(env.adjoin((Frame)(object)frames.getHead()), globals); else {
                state = new object[] { globals };
                result = frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, RepetitionResultLabel, state));
            }
            break;
        case ChoiceRule:
            frames = SolveChoice(args, env, globals);
            if ((object)frames != (object)KStream.theEmptyStream) if ((object)exp != (object)Symbols3.TerminatorKey) result = BuildChoiceResult(env.adjoin((Frame)(object)frames.getHead()), globals); else {
                state = new object[] { globals };
                result = frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, ChoiceResultLabel, state));
            }
            break;
        case SequenceRule:
            frames = SolveSequence(args, env, globals);
            if ((object)frames != (object)KStream.theEmptyStream) if ((object)exp != (object)Symbols3.TerminatorKey) result = BuildSequenceResult(env.adjoin((Frame)(object)frames.getHead()), globals); else {
                state = new object[] { globals };
                result = frames.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, SequenceResultLabel, state));
            }
            break;
        }
        // With no match, the terminator key gives the empty stream, and a symbol exp is returned
        // unchanged. Any other exp throws. A closureid outside 0 to 3 leaves frames null, so it
        // falls through to return null.
        if ((object)frames == (object)KStream.theEmptyStream) if ((object)exp == (object)Symbols3.TerminatorKey) result = KStream.theEmptyStream; else if ((object)exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
        return result;
    }
}
