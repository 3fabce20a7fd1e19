/*
 * Implements a closure that scans an argument list for elements that are compound forms headed by
 * PatternSymbols.z123477, and rebuilds the list around each match. The constructor's id picks one
 * of four pipelines in apply; they are identical except for their labels and the outer function
 * their Compose method looks up. Each pipeline starts from an empty frame and walks the split
 * points of the list. A match yields a frame binding SegmentKey to the elements before it,
 * HeadKey, RestSegmentKey to the element's remaining items and TailSegmentKey to the elements
 * after it. Later matches and per-frame work run through GenericPromise and
 * GenericInternalFunction objects that call back into call with a label and a state array, so each
 * label must agree with the array built where it is created.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    //--------------------- CLASS QueryClosure11-----------------------
    [Serializable]
    public class QueryClosure11 : ClosureAtom
    {
        /// <summary>
        /// Resumes deferred work by label. Each label belongs to one pipeline: 0–2 to closureid 0,
        /// 3–5 to id 1, 6–8 to id 2 and 9–11 to id 3. Any other label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    // Label 0 is the flatmap step after a head match: state holds the list after
                    // the matched element, and arg is the frame produced for that element.
                    result = EvaluateOpen(((Compound) (state[0])), ((Frame) (arg)), ((Environment) (state[1])), ((Globals) (state[2])));
                    break;
                case 1:
                    // Label 1 is the promise that resumes the split-point scan. Taking cdr of the
                    // saved position skips the element that already matched, so the same split is
                    // not yielded twice.
                    result = EvaluateFromStartAccumulating(((Compound) (state[0])).cdr, ((Compound) (state[1])), ((Frame) (state[2])), ((Environment) (state[3])), ((Globals) (state[4])));
                    break;
                case 2:
                    // Labels 2, 5, 8 and 11 handle one frame from the stream when apply was asked
                    // for every result. They adjoin that frame to the environment held by this
                    // closure, not to an environment from state, record it in
                    // InternalFunction.addjoinresult and compose.
                    InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                    result = ComposeFourth(InternalFunction.addjoinresult, ((Globals) (state[0])));
                    break;
                case 3:
                    // Label 3 binds the tail after a matched element for the closureid 1 pipeline.
                    result = EvaluateTailSegment(((Compound) (state[0])), ((Frame) (arg)), ((Environment) (state[1])), ((Globals) (state[2])));
                    break;
                case 4:
                    // Label 4 resumes the closureid 1 scan one position past the last match.
                    result = EvaluateAccumulating(((Compound) (state[0])).cdr, ((Compound) (state[1])), ((Frame) (state[2])), ((Environment) (state[3])), ((Globals) (state[4])));
                    break;
                case 5:
                    InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                    result = ComposeThird(InternalFunction.addjoinresult, ((Globals) (state[0])));
                    break;
                case 6:
                    // Label 6 binds the tail for the closureid 2 pipeline.
                    result = EvaluateSegmentTail(((Compound) (state[0])), ((Frame) (arg)), ((Environment) (state[1])), ((Globals) (state[2])));
                    break;
                case 7:
                    // Label 7 resumes the closureid 2 scan one position past the last match.
                    result = EvaluateSequenceAccumulating(((Compound) (state[0])).cdr, ((Compound) (state[1])), ((Frame) (state[2])), ((Environment) (state[3])), ((Globals) (state[4])));
                    break;
                case 8:
                    InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                    result = ComposeSecond(InternalFunction.addjoinresult, ((Globals) (state[0])));
                    break;
                case 9:
                    // Label 9 binds the tail for the closureid 3 pipeline.
                    result = EvaluateInFrame(((Compound) (state[0])), ((Frame) (arg)), ((Environment) (state[1])), ((Globals) (state[2])));
                    break;
                case 10:
                    // Label 10 resumes the closureid 3 scan one position past the last match.
                    result = EvaluateSequence(((Compound) (state[0])).cdr, ((Compound) (state[1])), ((Frame) (state[2])), ((Environment) (state[3])), ((Globals) (state[4])));
                    break;
                case 11:
                    InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                    result = ComposeResults(InternalFunction.addjoinresult, ((Globals) (state[0])));
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Selects the pipeline that apply runs. Only the values 0 to 3 are handled.
        /// </summary>
        int closureid = 0;

        /// <summary>
        /// The globals argument is not stored; each call receives globals again through apply.
        /// </summary>
        public QueryClosure11(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Runs the pipeline chosen by closureid over args. When exp is not TerminatorKey, only the
        /// head frame of the match stream is adjoined and composed. When exp is TerminatorKey, the
        /// stream is flatmapped so that every match is composed. An id outside 0 to 3 leaves both
        /// temp and result null, so null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable temp = null;
            switch (closureid)
            {
                case 3:
                    temp = EvaluateWithEmptyFrame(args, env, globals);
                    // A nested if without braces: the else belongs to the inner test on exp, not
                    // to the empty-stream test.
                    if (temp != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = ComposeResults(env.adjoin((Frame) temp.getHead()), globals);
                        else
                            result = temp.flatmap(new GenericInternalFunction(this, 11, new object[] { globals  }));
                    break;
                case 2:
                    temp = EvaluateSequenceFresh(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = ComposeSecond(env.adjoin((Frame) temp.getHead()), globals);
                        else
                            result = temp.flatmap(new GenericInternalFunction(this, 8, new object[] { globals  }));
                    break;
                case 1:
                    temp = EvaluateFresh(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = ComposeThird(env.adjoin((Frame) temp.getHead()), globals);
                        else
                            result = temp.flatmap(new GenericInternalFunction(this, 5, new object[] { globals  }));
                    break;
                case 0:
                    temp = EvaluateFromStart(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = ComposeFourth(env.adjoin((Frame) temp.getHead()), globals);
                        else
                            result = temp.flatmap(new GenericInternalFunction(this, 2, new object[] { globals  }));
                    break;
            }
            // No element matched. With TerminatorKey the caller gets an empty stream. A symbol exp
            // is handed back unchanged. Anything else is reported as outside the language.
            if (temp == KStream.theEmptyStream)
                if (exp == PatternSymbols.TerminatorKey)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }

        /// <summary>
        /// Entry for closureid 3. The empty PairFrame is the starting frame, and the same list is
        /// passed as both scan position and segment start.
        /// </summary>
        public Flowable EvaluateWithEmptyFrame(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return EvaluateSequence(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Tries each split point of iseg in order. For iseg (a e d) with e = (z123477 x y): a
        /// fails, seg's end moves to e so SegmentKey covers (a), and e matches. The result is
        /// HeadKey z123477, RestSegmentKey (x y) and TailSegmentKey (d).
        /// </summary>
        public Flowable EvaluateSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The original frame is kept so a resumed scan starts from bindings without this
            // SegmentKey.
            Frame iframe = cframe;
            Flowable temp = null;
            SegmentAtom seg = new SegmentAtom(iseg, exp);
            // One SegmentAtom is bound once and its end is moved in place as the loop advances. No
            // new binding is added per position.
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
            // The comma step first moves exp forward and then sets seg's end to the new exp, so
            // the prefix always stops just before the element being tried.
            for (; exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp))
                if ((temp = EvaluateRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return temp.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, iframe, env, globals  }));
            // Reached only with exp at nil, so this always yields the empty stream.
            return EvaluateRest(exp, cframe, env, globals);
        }

        /// <summary>
        /// Matches the element at exp.car. Each resulting frame is then passed through label 9
        /// together with the list after that element.
        /// </summary>
        public Flowable EvaluateRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return EvaluateExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateInFrame(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The tail segment runs from the given list to nil, so it covers every element after
            // the matched one.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // An element that wfeCheckExpression rejects gives no match rather than an error.
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return EvaluateHeadedForm(((Compound) (exp)), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateHeadedForm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // The head matches either the symbol itself or a typed expression whose wrapped
                // expression equals it. Any other head, including a non-compound one, ends the
                // attempt.
                if ((!exp.car.equalp(PatternSymbols.z123477)) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.z123477)))
                    return KStream.theEmptyStream;
                // Binds the actual head, which may be the typed wrapper, before the head is
                // dropped from the list.
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindRestSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The rest segment covers the matched element's items after its head, up to nil.
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable ComposeResults(Environment env, Globals globals)
        {
            // Reads every binding from the adjoined environment. It applies HeadKey to the rest
            // items, wraps that result as a one-item list for ConcatFunction, conses the concat
            // result onto the tail, and appends all of that after the SegmentKey prefix. The
            // function under m23462 is then applied to the whole list.
            return env.lookupVariable(PatternSymbols.m23462).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }

        //-------------------------CLASS QueryClosure11-----------------------
        public Flowable EvaluateSequenceFresh(Compound exp, Environment env, Globals globals)
        {
            // Entry for closureid 2; same scan, using labels 6, 7 and 8.
            Frame cframe = PairFrame.nil;
            return EvaluateSequenceAccumulating(exp, exp, cframe, env, globals);
        }

        public Flowable EvaluateSequenceAccumulating(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame iframe = cframe;
            Flowable temp = null;
            SegmentAtom seg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
            // Same split-point walk as EvaluateSequence: seg's end follows exp, and the first
            // non-empty match returns with a label 7 resume.
            for (; exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp))
                if ((temp = EvaluateRestFirst(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return temp.interleave(new GenericPromise(this, 7, new object[] { exp, iseg, iframe, env, globals  }));
            return EvaluateRestFirst(exp, cframe, env, globals);
        }

        public Flowable EvaluateRestFirst(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return EvaluateItem(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTailSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The tail starts at the element after the match and runs to nil.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable EvaluateItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return EvaluateHeadedTail(((Compound) (exp)), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateHeadedTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // Same head test as EvaluateHeadedForm; a nil element or any other head gives the
                // empty stream.
                if ((!exp.car.equalp(PatternSymbols.z123477)) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.z123477)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindPatternSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindPatternSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable ComposeSecond(Environment env, Globals globals)
        {
            // Same list rebuild as ComposeResults, but the outer function is the one bound to
            // z123461.
            return env.lookupVariable(PatternSymbols.z123461).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }

        //-------------------------CLASS QueryClosure11-----------------------
        public Flowable EvaluateFresh(Compound exp, Environment env, Globals globals)
        {
            // Entry for closureid 1; same scan, using labels 3, 4 and 5.
            Frame cframe = PairFrame.nil;
            return EvaluateAccumulating(exp, exp, cframe, env, globals);
        }

        public Flowable EvaluateAccumulating(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame iframe = cframe;
            Flowable temp = null;
            SegmentAtom seg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
            // Split-point walk; the first match returns interleaved with a label 4 resume one
            // element further on.
            for (; exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp))
                if ((temp = EvaluateFirstItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return temp.interleave(new GenericPromise(this, 4, new object[] { exp, iseg, iframe, env, globals  }));
            return EvaluateFirstItem(exp, cframe, env, globals);
        }

        public Flowable EvaluateFirstItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return EvaluateItemExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateTailSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTail(exp, exp, cframe, env, globals);
        }

        public Flowable BindTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The tail covers the elements after the matched one.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable EvaluateItemExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return EvaluateHeaded(((Compound) (exp)), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateHeaded(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // Accepts the symbol head or a typed expression wrapping it; otherwise no frame is
                // produced.
                if ((!exp.car.equalp(PatternSymbols.z123477)) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.z123477)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable ComposeThird(Environment env, Globals globals)
        {
            // Same list rebuild, with the outer function bound to z123465.
            return env.lookupVariable(PatternSymbols.z123465).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }

        //-------------------------CLASS QueryClosure11-----------------------
        public Flowable EvaluateFromStart(Compound exp, Environment env, Globals globals)
        {
            // Entry for closureid 0; same scan, using labels 0, 1 and 2.
            Frame cframe = PairFrame.nil;
            return EvaluateFromStartAccumulating(exp, exp, cframe, env, globals);
        }

        public Flowable EvaluateFromStartAccumulating(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame iframe = cframe;
            Flowable temp = null;
            SegmentAtom seg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, seg));
            // The prefix grows by one element for each failed position; the first match returns
            // with a label 1 resume.
            for (; exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp))
                if ((temp = EvaluateHeadItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return temp.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, iframe, env, globals  }));
            return EvaluateHeadItem(exp, cframe, env, globals);
        }

        public Flowable EvaluateHeadItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return EvaluateItemOf(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateOpen(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindOpen(exp, exp, cframe, env, globals);
        }

        public Flowable BindOpen(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The tail runs from just after the matched element to nil.
            cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable EvaluateItemOf(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return EvaluateHeadOf(((Compound) (exp)), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable EvaluateHeadOf(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // Same head test as the other pipelines, so a match needs a non-empty compound
                // element.
                if ((!exp.car.equalp(PatternSymbols.z123477)) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.z123477)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            // After the head is bound, the element's remaining items become the rest segment.
            return BindHeadRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindHeadRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        public Flowable ComposeFourth(Environment env, Globals globals)
        {
            // Same list rebuild, with the outer function bound to m23464.
            return env.lookupVariable(PatternSymbols.m23464).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
    }
}
