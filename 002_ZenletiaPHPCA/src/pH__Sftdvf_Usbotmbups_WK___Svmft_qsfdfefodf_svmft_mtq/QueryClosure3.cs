/*
 * Matches an argument list against one of four query forms and turns each match into a call of a
 * pattern function. apply picks the form from closureid and scans the list for an element that is
 * a compound headed by the list-head symbol. In a frame it binds the elements before that element,
 * the element's head and its rest, and the elements after it. Matches come back as a lazy Flowable
 * stream, and the scan resumes through numbered continuations that call dispatches by label, so
 * each label must stay paired with the method that creates it. Each match frame is then adjoined
 * to the closure's environment, and a Build*Query method reads the four bindings back to assemble
 * the result.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// The Optional, Repetition, Sequence and Alternative method families have the same shape and
    /// differ only in their continuation labels and in the pattern function their Build*Query
    /// method looks up, so a change to one keeps them consistent only if made in all four.
    /// </summary>
    [Serializable]
    public class QueryClosure3 : ClosureAtom {
        /// <summary>
        /// Starts the scan at the first element with an empty frame, so the whole argument list is
        /// both the scan position and the start of the prefix segment.
        /// </summary>
        public Flowable EvaluateAlternative(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            return EvaluateAlternativeSegments(exp, exp, nframe, env, globals);
        }
        /// <summary>
        /// Walks the list one position at a time, binding SegmentKey to the elements from iseg up
        /// to the current position. At the first position whose element matches, it returns those
        /// matches interleaved with a promise (label 10) that resumes the scan one position later,
        /// so later positions are explored only when the stream is forced further. Example: for (x
        /// (h y) z), if x does not match and (h y) does, the prefix is (x) and the promise later
        /// scans from (z).
        /// </summary>
        public Flowable EvaluateAlternativeSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // frame0__ keeps the frame without this call's SegmentKey binding, so a resumed scan
            // binds a fresh segment instead of stacking a second one on top.
            Frame frame0__ = cframe;
            Flowable result__ = null;
            // seg0__ spans iseg up to exp and is widened in place by setEnd; once a match returns
            // it is no longer changed, so frames already produced keep the prefix they matched
            // with.
            SegmentAtom seg0__ = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)seg0__));
            // The comma expression advances exp before calling setEnd, so the segment always ends
            // just before the position being tested.
            for (; exp != Compound.nil; exp = exp.cdr, seg0__.setEnd(exp))
                if ((result__ = ContinueAlternative(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result__.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, frame0__, env, globals }));
            // Reached only when exp is nil, where ContinueAlternative returns the empty stream, so
            // a list with no matching element yields no matches.
            return ContinueAlternative(exp, cframe, env, globals);
        }
        /// <summary>
        /// Tries the element at exp; each frame it produces is passed by flatmap to label 9, which
        /// binds the tail after that element. An exhausted list gives the empty stream.
        /// </summary>
        public Flowable ContinueAlternative(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return EvaluateAlternativeExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Called through label 9 with the list after the matched element and the frame from the
        /// match.
        /// </summary>
        public Flowable StartAlternative(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindAlternativeSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds TailSegmentKey to everything from exp to the end of the list and returns the
        /// extended frame as the Flowable result.
        /// </summary>
        public Flowable BindAlternativeSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        /// <summary>
        /// Elements for which wfeCheckExpression returns null count as non-matches; any other
        /// result is treated as a Compound.
        /// </summary>
        public Flowable EvaluateAlternativeExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeCheckExpression(exp);
            if (exp != null)
                return MatchAlternative((Compound)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts only a non-empty compound whose first item is the list-head symbol, either bare
        /// or as a typed expression whose inner expression is that symbol. The first item is bound
        /// to HeadKey and the remainder becomes the rest segment. Example: for (h a b) with h the
        /// list-head symbol, HeadKey holds h and the rest segment is (a b).
        /// </summary>
        public Flowable MatchAlternative(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.ListHeadSymbol) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.ListHeadSymbol)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindAlternativeRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the items after the head and returns the frame; iseg is not
        /// read.
        /// </summary>
        public Flowable BindAlternativeRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        /// <summary>
        /// Reads the four bindings back from the adjoined environment, which therefore must come
        /// from one successful match. The value bound to HeadKey is applied to the rest segment,
        /// that result goes through ConcatFunction and is crossCons-ed with the tail segment, the
        /// prefix segment is joined to it by crossAppend, and SequenceJoinFunction is applied to
        /// the whole.
        /// </summary>
        public Flowable BuildAlternativeQuery(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.SequenceJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Same scan as the alternative family; its continuations use label 6 to bind the tail and
        /// label 7 to resume the scan.
        /// </summary>
        public Flowable EvaluateSequence(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            return EvaluateSequenceSegments(exp, exp, nframe, env, globals);
        }
        /// <summary>
        /// frame0__ and seg0__ follow the same rules as in EvaluateAlternativeSegments: the promise
        /// restarts from the next position with the frame that lacks this call's segment.
        /// </summary>
        public Flowable EvaluateSequenceSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame frame0__ = cframe;
            Flowable result__ = null;
            SegmentAtom seg0__ = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)seg0__));
            for (; exp != Compound.nil; exp = exp.cdr, seg0__.setEnd(exp))
                if ((result__ = ContinueSequence(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result__.interleave(new GenericPromise(this, 7, new object[] { exp, iseg, frame0__, env, globals }));
            // Only reached with exp nil, so it yields the empty stream.
            return ContinueSequence(exp, cframe, env, globals);
        }
        public Flowable ContinueSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return EvaluateSequenceExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }
        public Flowable StartSequence(Compound exp, Frame cframe, Environment env, Globals globals) => BindSequenceSegment(exp, exp, cframe, env, globals);
        public Flowable BindSequenceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        public Flowable EvaluateSequenceExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeCheckExpression(exp);
            if (exp != null)
                return MatchSequence((Compound)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same head test as MatchAlternative: a bare or typed list-head symbol is required, and
        /// anything else, including an empty compound, gives no match.
        /// </summary>
        public Flowable MatchSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.ListHeadSymbol) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.ListHeadSymbol)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindSequenceRest(exp, exp, cframe, env, globals);
        }
        public Flowable BindSequenceRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        /// <summary>
        /// Built like BuildAlternativeQuery except that the outer function is SequenceFunction.
        /// </summary>
        public Flowable BuildSequenceQuery(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.SequenceFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Same scan again; label 3 binds the tail after a matched element and label 4 resumes the
        /// scan.
        /// </summary>
        public Flowable EvaluateRepetition(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            return EvaluateRepetitionSegments(exp, exp, nframe, env, globals);
        }
        public Flowable EvaluateRepetitionSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame frame0__ = cframe;
            Flowable result__ = null;
            SegmentAtom seg0__ = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)seg0__));
            // As in the other families, exp moves before setEnd, so the prefix never includes the
            // element under test.
            for (; exp != Compound.nil; exp = exp.cdr, seg0__.setEnd(exp))
                if ((result__ = ContinueRepetition(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result__.interleave(new GenericPromise(this, 4, new object[] { exp, iseg, frame0__, env, globals }));
            return ContinueRepetition(exp, cframe, env, globals);
        }
        public Flowable ContinueRepetition(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return EvaluateRepetitionExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }
        public Flowable StartRepetition(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindRepetitionSegment(exp, exp, cframe, env, globals);
        }
        public Flowable BindRepetitionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        public Flowable EvaluateRepetitionExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeCheckExpression(exp);
            if (exp != null)
                return MatchRepetition((Compound)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The head check and bindings are the same as in MatchAlternative; only the continuation
        /// labels differ.
        /// </summary>
        public Flowable MatchRepetition(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.ListHeadSymbol) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.ListHeadSymbol)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindRepetitionRest(exp, exp, cframe, env, globals);
        }
        public Flowable BindRepetitionRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        /// <summary>
        /// Built like BuildAlternativeQuery except that the outer function is RepetitionFunction.
        /// </summary>
        public Flowable BuildRepetitionQuery(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.RepetitionFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Same scan again; label 0 binds the tail after a matched element and label 1 resumes the
        /// scan.
        /// </summary>
        public Flowable EvaluateOptional(Compound exp, Environment env, Globals globals) {
            Frame nframe = PairFrame.nil;
            return EvaluateOptionalSegments(exp, exp, nframe, env, globals);
        }
        public Flowable EvaluateOptionalSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame frame0__ = cframe;
            Flowable result__ = null;
            SegmentAtom seg0__ = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)seg0__));
            // The loop ends only at nil, after which the final ContinueOptional call returns the
            // empty stream.
            for (; exp != Compound.nil; exp = exp.cdr, seg0__.setEnd(exp))
                if ((result__ = ContinueOptional(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result__.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, frame0__, env, globals }));
            return ContinueOptional(exp, cframe, env, globals);
        }
        public Flowable ContinueOptional(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil)
                return EvaluateOptionalExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
            return KStream.theEmptyStream;
        }
        public Flowable StartOptional(Compound exp, Frame cframe, Environment env, Globals globals) => BindOptionalSegment(exp, exp, cframe, env, globals);
        public Flowable BindOptionalSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        public Flowable EvaluateOptionalExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeCheckExpression(exp);
            if (exp != null)
                return MatchOptional((Compound)exp, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The head check and bindings are the same as in MatchAlternative; only the continuation
        /// labels differ.
        /// </summary>
        public Flowable MatchOptional(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(PatternSymbols.ListHeadSymbol) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.ListHeadSymbol)))
                    return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindOptionalRest(exp, exp, cframe, env, globals);
        }
        public Flowable BindOptionalRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        /// <summary>
        /// Built like BuildAlternativeQuery except that the outer function is OptionalFunction.
        /// </summary>
        public Flowable BuildOptionalQuery(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.OptionalFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Selects the family apply runs: 0 optional, 1 repetition, 2 sequence, 3 alternative. Any
        /// other value leaves both locals in apply null, so apply returns null.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The base class keeps env, which apply scans in and which the build labels adjoin match
        /// frames to.
        /// </summary>
        public QueryClosure3(int cid, Environment env, Globals globals) : base(env) {
            this.closureid = cid;
        }
        /// <summary>
        /// Resumes a continuation created by this class. state holds the values captured when it
        /// was made, and arg is the incoming value: a match frame for labels 0, 3, 6 and 9, or a
        /// value whose head is a frame for labels 2, 5, 8 and 11. Labels 1, 4, 7 and 10 ignore arg
        /// and restart the scan one position past state[0]. Unknown labels return null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            switch (label) {
                case 0:
                    return StartOptional((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                case 1:
                    return EvaluateOptionalSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 2:
                    // The adjoined environment is stored in the static
                    // InternalFunction.addjoinresult and then passed on, so the query is built
                    // over the closure environment extended with this match's bindings.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return BuildOptionalQuery(InternalFunction.addjoinresult, (Globals)state[0]);
                case 3:
                    return StartRepetition((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                case 4:
                    return EvaluateRepetitionSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 5:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return BuildRepetitionQuery(InternalFunction.addjoinresult, (Globals)state[0]);
                case 6:
                    return StartSequence((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                case 7:
                    return EvaluateSequenceSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 8:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return BuildSequenceQuery(InternalFunction.addjoinresult, (Globals)state[0]);
                case 9:
                    return StartAlternative((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                case 10:
                    return EvaluateAlternativeSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 11:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return BuildAlternativeQuery(InternalFunction.addjoinresult, (Globals)state[0]);
            }
            // Only reached for a label outside 0 to 11.
            return null;
        }
        /// <summary>
        /// Runs the family chosen by closureid over args. When matches exist and exp is not
        /// TerminatorKey, only the first match frame is used and its query is built at once. With
        /// TerminatorKey, every match is mapped through the family's build label (2, 5, 8 or 11),
        /// producing a lazy stream of queries.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable pb__ = null;
            Flowable result__ = null;
            // pb__.getHead() in each branch below is the first match frame; later matches are
            // never forced on the non-terminator path.
            if (closureid == 0) {
                pb__ = EvaluateOptional(args, env, globals);
                if (pb__ != KStream.theEmptyStream)
                    result__ = (exp != PatternSymbols.TerminatorKey) ? BuildOptionalQuery(env.adjoin((Frame)pb__.getHead()), globals) : pb__.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
            } else if (closureid == 1) {
                pb__ = EvaluateRepetition(args, env, globals);
                if (pb__ != KStream.theEmptyStream)
                    result__ = (exp != PatternSymbols.TerminatorKey) ? BuildRepetitionQuery(env.adjoin((Frame)pb__.getHead()), globals) : pb__.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));
            } else if (closureid == 2) {
                pb__ = EvaluateSequence(args, env, globals);
                if (pb__ != KStream.theEmptyStream)
                    result__ = (exp != PatternSymbols.TerminatorKey) ? BuildSequenceQuery(env.adjoin((Frame)pb__.getHead()), globals) : pb__.flatmap(new GenericInternalFunction(this, 8, new object[] { globals }));
            } else if (closureid == 3) {
                pb__ = EvaluateAlternative(args, env, globals);
                if (pb__ != KStream.theEmptyStream)
                    result__ = (exp != PatternSymbols.TerminatorKey) ? BuildAlternativeQuery(env.adjoin((Frame)pb__.getHead()), globals) : pb__.flatmap(new GenericInternalFunction(this, 11, new object[] { globals }));
            }
            // With no match, TerminatorKey yields the empty stream, a symbol exp is returned
            // unchanged, and any other exp raises OutOfTheLanguageException.
            if (pb__ == KStream.theEmptyStream)
                return (exp == PatternSymbols.TerminatorKey) ? KStream.theEmptyStream : ((exp is SymbolAtom) ? exp : throw new OutOfTheLanguageException(exp));
            return result__;
        }
    }
}
