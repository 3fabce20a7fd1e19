/*
 * Searches an argument list, one element at a time, for an element that is a list whose first item
 * is the pattern head. For each such element it builds a frame with four bindings: the items
 * before it, the head, the element's remaining items, and the items after it. A template then
 * combines these bindings under one of four join functions. apply picks the kind by closureid,
 * runs the matching search, and either expands the first match at once or maps every match through
 * a continuation. Deferred steps are packed as GenericPromise or GenericInternalFunction objects
 * carrying a label and a state array, and call dispatches each label back to the method that
 * resumes the work.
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

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    /// <summary>
    /// A closure whose behaviour is fixed at construction by closureid. The environment passed to
    /// the base constructor is the env used both for matching and for template expansion. apply and
    /// call switch on the constants below, so each set of constants must stay distinct.
    /// </summary>
    [System.Serializable]
    public class ExpansionClosure : ClosureAtom
    {
        /// <summary>
        /// Values of closureid recognised by apply; each selects a search and a template that
        /// differ from the others only in the join function.
        /// </summary>
        private const int PlainClosure = 0;
        private const int OptionalClosure = 1;
        private const int RepeatedClosure = 2;
        private const int EllipsisClosure = 3;

        /// <summary>
        /// Continuation labels stored in promises and internal functions and dispatched back by
        /// call. Tail labels receive one element's match frame as their argument. Next labels
        /// resume the position search one element further on. Template labels expand the template
        /// for a single match.
        /// </summary>
        private const int PlainTailLabel = 0;
        private const int PlainNextLabel = 1;
        private const int PlainTemplateLabel = 2;
        private const int OptionalTailLabel = 3;
        private const int OptionalNextLabel = 4;
        private const int OptionalTemplateLabel = 5;
        private const int RepeatedTailLabel = 6;
        private const int RepeatedNextLabel = 7;
        private const int RepeatedTemplateLabel = 8;
        private const int SegmentTailLabel = 9;
        private const int SegmentNextLabel = 10;
        private const int EllipsisTemplateLabel = 11;

        /// <summary>
        /// Selects which expansion kind apply runs; it is set only by the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// cid should be one of PlainClosure through EllipsisClosure. env becomes the closure's
        /// environment in the base class, while call and apply take globals on each invocation.
        /// </summary>
        public ExpansionClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// True when item is the pattern-head symbol itself or a typed expression wrapping it, so a
        /// head annotated with a type still counts as a pattern head.
        /// </summary>
        private static bool IsPatternHead(Sexp item)
        {
            return item.equalp((Sexp)Symbols3.PatternHead)
                || (item.typedExpressionp() && item.getExpression().equalp((Sexp)Symbols3.PatternHead));
        }

        // Ellipsis patterns

        public Flowable ExpandSegments(Compound exp, Environment env, Globals globals)
        {
            // Every search starts from the empty frame, so a match frame holds only the four
            // bindings added during the search.
            Frame start = PairFrame.nil;
            return ExpandSegmentList(exp, exp, start, env, globals);
        }

        /// <summary>
        /// Scans from exp for the first element that yields a match, binding SegmentKey to a
        /// segment built over iseg and the current position. Example: with (a (h x y) b), h the
        /// pattern head and a yielding no match, the loop advances once. The frame then binds
        /// SegmentKey to the segment ending at ((h x y) b), HeadKey to h, RestSegmentKey to (x y)
        /// and TailSegmentKey to (b).
        /// </summary>
        public Flowable ExpandSegmentList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Kept so the resumed search in call starts again from the caller's frame rather than
            // stacking a second SegmentKey binding on this one.
            Frame outerFrame = cframe;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
            // The loop update advances exp before calling setEnd, so the segment's end always
            // equals the current exp. The frame holds this same segment object, so the binding
            // sees each new end without being added again.
            for (; !ReferenceEquals(exp, Compound.nil); exp = exp.cdr, segment.setEnd(exp))
            {
                Flowable matches = ExpandTail(exp, cframe, env, globals);
                // Compared by reference with the shared empty stream. At the first matching
                // position the scan stops. The matches found here are interleaved with a promise
                // which, when forced through SegmentNextLabel, restarts from exp.cdr with a fresh
                // segment over the same iseg, so later positions are produced lazily.
                if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    return matches.interleave(new GenericPromise(this, SegmentNextLabel, new object[] { exp, iseg, outerFrame, env, globals }));
            }
            // Reached only when no position matched; exp is nil here, so this yields the empty
            // stream.
            return ExpandTail(exp, cframe, env, globals);
        }

        public Flowable ExpandTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // An empty remainder has no element left to match.
            if (ReferenceEquals(exp, Compound.nil))
                return KStream.theEmptyStream;
            // Tries the first element as a pattern item. For each frame it yields,
            // SegmentTailLabel then runs ExpandBodyTerms on the elements after it to add the tail
            // binding.
            Flowable matches = ExpandTerm(exp.car, cframe, env, globals);
            return matches.flatmap(new GenericInternalFunction(this, SegmentTailLabel, new object[] { exp.cdr, env, globals }));
        }

        public Flowable ExpandBodyTerms(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Called through SegmentTailLabel with the frame produced for the matched element.
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Binds TailSegmentKey to the segment from exp to the end of the list, and returns the
            // frame itself as the Flowable result.
            return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // A null result from wfeCheckExpression rejects the element with no matches; any other
            // result is cast to Compound.
            exp = WfeHelper.wfeCheckExpression(exp);
            if (ReferenceEquals(exp, null))
                return KStream.theEmptyStream;
            return MatchEllipsisHead((Compound)exp, cframe, env, globals);
        }

        public Flowable MatchEllipsisHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // An empty element, or one whose first item is not a pattern head, gives no match.
            if (ReferenceEquals(exp, Compound.nil) || !IsPatternHead(exp.car))
                return KStream.theEmptyStream;
            // Records the head item so the template can later apply it to the element's remaining
            // items.
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
            return BindEllipsisRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindEllipsisRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // RestSegmentKey covers every item of the element after its head, for example (x y)
            // for (h x y).
            return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandEllipsisTemplate(Environment env, Globals globals)
        {
            // Needs an environment holding all four bindings. The HeadKey value is applied to the
            // RestSegmentKey items, and the result is crossConsed onto nil and passed to
            // ConcatFunction. That result is crossConsed onto the TailSegmentKey items, the
            // SegmentKey items are appended in front, and RepetitionJoinFunction is applied to the
            // whole. For the frame of (a (h x y) b) the parts come in the order a, the
            // concatenated result of h on (x y), then b.
            return env.lookupVariable(Symbols3.RepetitionJoinFunction).apply(
                env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                    env.lookupVariable(Symbols3.ConcatFunction).apply(
                        env.lookupVariable(Symbols3.HeadKey).apply(
                            env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                            (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
                (Flowable)null, globals);
        }

        // Repeated patterns

        public Flowable ExpandRepeated(Compound exp, Environment env, Globals globals)
        {
            // Repeated kind: the same search as ExpandSegments, resumed through RepeatedNextLabel
            // and RepeatedTailLabel.
            Frame start = PairFrame.nil;
            return ExpandRepeatedList(exp, exp, start, env, globals);
        }

        public Flowable ExpandRepeatedList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame outerFrame = cframe;
            // The segment starts with its end at exp and is moved forward by setEnd as the scan
            // advances.
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
            for (; !ReferenceEquals(exp, Compound.nil); exp = exp.cdr, segment.setEnd(exp))
            {
                Flowable matches = ExpandRepeatedTerm(exp, cframe, env, globals);
                // Stops at the first matching position; later positions come lazily through
                // RepeatedNextLabel, restarting from outerFrame.
                if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    return matches.interleave(new GenericPromise(this, RepeatedNextLabel, new object[] { exp, iseg, outerFrame, env, globals }));
            }
            // exp is nil here, so this yields the empty stream.
            return ExpandRepeatedTerm(exp, cframe, env, globals);
        }

        public Flowable ExpandRepeatedTerm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (ReferenceEquals(exp, Compound.nil))
                return KStream.theEmptyStream;
            // RepeatedTailLabel adds TailSegmentKey to every frame the element yields.
            Flowable matches = ExpandRepeatedItem(exp.car, cframe, env, globals);
            return matches.flatmap(new GenericInternalFunction(this, RepeatedTailLabel, new object[] { exp.cdr, env, globals }));
        }

        public Flowable ExpandRepeatedTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Reached through RepeatedTailLabel with the matched element's frame; exp is the list
            // of elements after that element.
            return BindRepeatedRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindRepeatedRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandRepeatedItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // A null check result gives no matches; any other result is cast to Compound.
            exp = WfeHelper.wfeCheckExpression(exp);
            if (ReferenceEquals(exp, null))
                return KStream.theEmptyStream;
            return MatchRepeatedHead((Compound)exp, cframe, env, globals);
        }

        public Flowable MatchRepeatedHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Only an element whose first item is a pattern head matches.
            if (ReferenceEquals(exp, Compound.nil) || !IsPatternHead(exp.car))
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
            return BindRepeatedSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindRepeatedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // RestSegmentKey spans the element's items after its head.
            return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandRepeatedTemplate(Environment env, Globals globals)
        {
            // Same shape as ExpandEllipsisTemplate, but the outer join is ChoiceJoinFunction.
            return env.lookupVariable(Symbols3.ChoiceJoinFunction).apply(
                env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                    env.lookupVariable(Symbols3.ConcatFunction).apply(
                        env.lookupVariable(Symbols3.HeadKey).apply(
                            env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                            (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
                (Flowable)null, globals);
        }

        // Optional patterns

        public Flowable ExpandOptional(Compound exp, Environment env, Globals globals)
        {
            // Optional kind: the same search from an empty frame, resumed through
            // OptionalNextLabel and OptionalTailLabel.
            Frame start = PairFrame.nil;
            return ExpandOptionalList(exp, exp, start, env, globals);
        }

        public Flowable ExpandOptionalList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame outerFrame = cframe;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
            // exp advances before setEnd, which keeps the segment's end at the current position.
            for (; !ReferenceEquals(exp, Compound.nil); exp = exp.cdr, segment.setEnd(exp))
            {
                Flowable matches = ExpandOptionalTerm(exp, cframe, env, globals);
                // Later positions are searched lazily through OptionalNextLabel, starting again
                // from outerFrame.
                if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    return matches.interleave(new GenericPromise(this, OptionalNextLabel, new object[] { exp, iseg, outerFrame, env, globals }));
            }
            // exp is nil here, so this yields the empty stream.
            return ExpandOptionalTerm(exp, cframe, env, globals);
        }

        public Flowable ExpandOptionalTerm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (ReferenceEquals(exp, Compound.nil))
                return KStream.theEmptyStream;
            Flowable matches = ExpandOptionalItem(exp.car, cframe, env, globals);
            // OptionalTailLabel adds the tail binding to each frame this element yields.
            return matches.flatmap(new GenericInternalFunction(this, OptionalTailLabel, new object[] { exp.cdr, env, globals }));
        }

        public Flowable ExpandOptionalTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindOptionalRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindOptionalRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // TailSegmentKey spans everything after the matched element.
            return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandOptionalItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeCheckExpression(exp);
            if (ReferenceEquals(exp, null))
                return KStream.theEmptyStream;
            return MatchOptionalHead((Compound)exp, cframe, env, globals);
        }

        public Flowable MatchOptionalHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // An empty element or a non-pattern head yields no match.
            if (ReferenceEquals(exp, Compound.nil) || !IsPatternHead(exp.car))
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
            return BindOptionalSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindOptionalSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandOptionalTemplate(Environment env, Globals globals)
        {
            // Same shape as the other templates; the outer join is SequenceJoinFunction.
            return env.lookupVariable(Symbols3.SequenceJoinFunction).apply(
                env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                    env.lookupVariable(Symbols3.ConcatFunction).apply(
                        env.lookupVariable(Symbols3.HeadKey).apply(
                            env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                            (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
                (Flowable)null, globals);
        }

        // Plain patterns

        public Flowable ExpandPlain(Compound exp, Environment env, Globals globals)
        {
            // Plain kind: the same search from an empty frame, resumed through PlainNextLabel and
            // PlainTailLabel.
            Frame start = PairFrame.nil;
            return ExpandPlainList(exp, exp, start, env, globals);
        }

        public Flowable ExpandPlainList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame outerFrame = cframe;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)segment));
            for (; !ReferenceEquals(exp, Compound.nil); exp = exp.cdr, segment.setEnd(exp))
            {
                Flowable matches = ExpandPlainTerm(exp, cframe, env, globals);
                // Stops at the first matching position; PlainNextLabel resumes one element later
                // from outerFrame.
                if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    return matches.interleave(new GenericPromise(this, PlainNextLabel, new object[] { exp, iseg, outerFrame, env, globals }));
            }
            // exp is nil here, so this yields the empty stream.
            return ExpandPlainTerm(exp, cframe, env, globals);
        }

        public Flowable ExpandPlainTerm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (ReferenceEquals(exp, Compound.nil))
                return KStream.theEmptyStream;
            Flowable matches = ExpandPlainItem(exp.car, cframe, env, globals);
            // PlainTailLabel adds TailSegmentKey to each frame this element yields.
            return matches.flatmap(new GenericInternalFunction(this, PlainTailLabel, new object[] { exp.cdr, env, globals }));
        }

        public Flowable ExpandPlainTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindPlainRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindPlainRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandPlainItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeCheckExpression(exp);
            if (ReferenceEquals(exp, null))
                return KStream.theEmptyStream;
            return MatchPlainHead((Compound)exp, cframe, env, globals);
        }

        public Flowable MatchPlainHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (ReferenceEquals(exp, Compound.nil) || !IsPatternHead(exp.car))
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
            exp = exp.cdr;
            return BindPlainSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindPlainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        public Flowable ExpandPlainTemplate(Environment env, Globals globals)
        {
            // Same shape as the other templates; the outer join is PlainJoinFunction.
            return env.lookupVariable(Symbols3.PlainJoinFunction).apply(
                env.lookupVariable(Symbols3.SegmentKey).crossAppend(
                    env.lookupVariable(Symbols3.ConcatFunction).apply(
                        env.lookupVariable(Symbols3.HeadKey).apply(
                            env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                            (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
                (Flowable)null, globals);
        }

        // Continuations

        public override Flowable call(int label, object[] state, Sexp arg)
        {
            // Resumes deferred work by label. The casts assume the state array has the layout
            // built where that label was used, so changing either side means changing both.
            Flowable result = null;
            switch (label)
            {
                // Tail labels: arg is the frame of one matched element, and state is the elements
                // after it, then env, then globals.
                case PlainTailLabel:
                    result = ExpandPlainTail((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                // Next labels: state is the matching position, iseg, outerFrame, env and globals,
                // and the search resumes at the element after that position.
                case PlainNextLabel:
                    result = ExpandPlainList(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case PlainTemplateLabel:
                    // Template labels: the head of arg is cast to a frame and adjoined to the
                    // closure's environment. The result is stored in the static
                    // InternalFunction.addjoinresult and also passed on, so that field holds the
                    // environment of the latest template expansion.
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandPlainTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case OptionalTailLabel:
                    result = ExpandOptionalTail((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case OptionalNextLabel:
                    result = ExpandOptionalList(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case OptionalTemplateLabel:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandOptionalTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case RepeatedTailLabel:
                    result = ExpandRepeatedTail((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case RepeatedNextLabel:
                    result = ExpandRepeatedList(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case RepeatedTemplateLabel:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandRepeatedTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case SegmentTailLabel:
                    result = ExpandBodyTerms((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case SegmentNextLabel:
                    result = ExpandSegmentList(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case EllipsisTemplateLabel:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandEllipsisTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            // A label outside the twelve cases leaves result null.
            return result;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            // args is the list to search. exp selects the mode: TerminatorKey asks for every match
            // to be expanded, and anything else for only the first.
            Flowable result = null;
            Flowable matches = null;
            switch (closureid)
            {
                case EllipsisClosure:
                    matches = ExpandSegments(args, env, globals);
                    if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    {
                        // Without TerminatorKey only the head of the match stream is expanded,
                        // immediately. With it, every match is passed lazily through the kind's
                        // template label.
                        if (!ReferenceEquals(exp, Symbols3.TerminatorKey))
                            result = ExpandEllipsisTemplate(env.adjoin((Frame)(object)matches.getHead()), globals);
                        else
                            result = matches.flatmap(new GenericInternalFunction(this, EllipsisTemplateLabel, new object[] { globals }));
                    }
                    break;
                case RepeatedClosure:
                    matches = ExpandRepeated(args, env, globals);
                    if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    {
                        if (!ReferenceEquals(exp, Symbols3.TerminatorKey))
                            result = ExpandRepeatedTemplate(env.adjoin((Frame)(object)matches.getHead()), globals);
                        else
                            result = matches.flatmap(new GenericInternalFunction(this, RepeatedTemplateLabel, new object[] { globals }));
                    }
                    break;
                case OptionalClosure:
                    matches = ExpandOptional(args, env, globals);
                    if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    {
                        if (!ReferenceEquals(exp, Symbols3.TerminatorKey))
                            result = ExpandOptionalTemplate(env.adjoin((Frame)(object)matches.getHead()), globals);
                        else
                            result = matches.flatmap(new GenericInternalFunction(this, OptionalTemplateLabel, new object[] { globals }));
                    }
                    break;
                case PlainClosure:
                    matches = ExpandPlain(args, env, globals);
                    if (!ReferenceEquals(matches, KStream.theEmptyStream))
                    {
                        if (!ReferenceEquals(exp, Symbols3.TerminatorKey))
                            result = ExpandPlainTemplate(env.adjoin((Frame)(object)matches.getHead()), globals);
                        else
                            result = matches.flatmap(new GenericInternalFunction(this, PlainTemplateLabel, new object[] { globals }));
                    }
                    break;
            }
            // No match at all. Under TerminatorKey the result is the empty stream, a symbol exp is
            // returned as it stands, and any other exp raises OutOfTheLanguageException.
            if (ReferenceEquals(matches, KStream.theEmptyStream))
            {
                if (ReferenceEquals(exp, Symbols3.TerminatorKey))
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            // A closureid outside the four kinds leaves matches null, so neither branch runs and
            // null is returned.
            return result;
        }
    }
}
