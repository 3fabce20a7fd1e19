/*
 * Implements four closures that scan an argument list for an element whose form starts with the
 * symbol Symbols3.z123479, then rebuild the list through a join function looked up in the
 * environment. For each position that matches, a frame binds four things: the prefix before the
 * element (SegmentKey), that leading symbol (HeadKey), the rest of the element (RestSegmentKey)
 * and the list after it (TailSegmentKey). Matches are produced as a stream, and later positions
 * are reached through a promise that resumes the scan. apply picks the pipeline by closureid,
 * adjoins a matching frame onto the closure's environment and evaluates the result builder there.
 * The four pipelines differ only in their join function and in the numbered labels they hand to
 * GenericPromise and GenericInternalFunction, which call dispatches back into these methods.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// Closure whose behaviour is fixed by the closureid given to the constructor. The label
    /// numbers 0 to 11 in call must stay in step with the labels passed below, three per pipeline:
    /// tail binding, resumed scan and result build.
    /// </summary>
    [Serializable]
    public class FlowClosure2 : ClosureAtom {
        /// <summary>
        /// Entry for closureid 3. It starts from the empty frame PairFrame.nil, with the scan
        /// position and the segment start both at the head of the list, so the first prefix is
        /// empty.
        /// </summary>
        public Flowable EvaluateClauses(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return EvaluateClauseSequence(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Walks exp forward until an element matches, then returns that match's frames interleaved
        /// with a promise for matches at later positions. seqframe keeps the frame without
        /// SegmentKey so the resumed scan can bind a fresh prefix. Example: for (a b c) with only b
        /// matching, a yields nothing and the end moves to (b c), so SegmentKey covers (a). Then b
        /// matches with TailSegmentKey bound to (c), and the promise resumes the scan at (c) with
        /// the same start iseg.
        /// </summary>
        public Flowable EvaluateClauseSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame seqframe = cframe;
            Flowable res = null;
            // SegmentKey spans from iseg up to the current position exp. One segval is bound once,
            // and its end is moved with setEnd as the scan advances instead of adding new
            // bindings.
            SegmentAtom segval = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segval));
            while (!(exp == Compound.nil)) {
                // Compared by reference, so only the shared KStream.theEmptyStream instance counts
                // as no match at this position.
                if ((res = EvaluateExpressionList(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    // Label 10 routes back through call to rerun this method from exp.cdr, keeping
                    // the original start iseg and the frame without SegmentKey.
                    return res.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, seqframe, env, globals }));
                }
                exp = exp.cdr;
                // Keeps the prefix ending just before the next candidate element.
                segval.setEnd(exp);
            }
            // Reached only with exp equal to Compound.nil, so this returns the empty stream when
            // no element matched.
            return EvaluateExpressionList(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Tries only the first element of exp. Each frame it yields goes through flatmap to label
        /// 9, which binds the list after that element. An empty list gives the empty stream.
        /// </summary>
        public Flowable EvaluateExpressionList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (!(exp == Compound.nil)) {
                return EvaluateExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals }));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Target of label 9: cframe is the frame produced for the matched element, and exp is the
        /// list that follows it.
        /// </summary>
        public Flowable BindSegmentToFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // TailSegmentKey spans from the element after the match to the end of the list. The
            // extended frame is returned directly as the Flowable result.
            return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// A null from wfeCheckExpression rejects the element and yields no frames. A non-null
        /// result is cast to Compound, so it has to be a list.
        /// </summary>
        public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateKeywordClause((Compound)exp, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Accepts a list whose first item is Symbols3.z123479, either as is or as a typed
        /// expression wrapping it; nil and any other first item give the empty stream. HeadKey
        /// keeps the original first item, including any typed wrapper.
        /// </summary>
        public Flowable EvaluateKeywordClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.z123479)) {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123479)) {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            // Passes the element's remainder after its head, with exp and iseg set to the same
            // list.
            return BindRemainingSegment(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindRemainingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // RestSegmentKey covers everything after the head up to the end of the matched
            // element.
            return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        public Flowable BuildResultFlow(Environment env, Globals globals) {
            // Built in an environment that holds one match's bindings. HeadKey's value is applied
            // to the RestSegmentKey segment and ConcatFunction to that result. The outcome is
            // crossCons'd onto the TailSegmentKey segment, the SegmentKey prefix is crossAppended
            // in front, and SegmentJoinFunction gets the whole. Every looked-up variable must be
            // bound, so this runs only after a scan frame has been adjoined to env.
            return env.lookupVariable(Symbols3.SegmentJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Entry for closureid 2. It mirrors the closureid 3 pipeline but uses labels 6 to 8, and
        /// its builder calls RepetitionJoinFunction.
        /// </summary>
        public Flowable EvaluateSegments(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return EvaluateSegmentSequence(exp, exp, cframe, env, globals);
        }
        
        public Flowable EvaluateSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame seqframe = cframe;
            Flowable res = null;
            SegmentAtom segval = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segval));
            while (!(exp == Compound.nil)) {
                if ((res = EvaluateSegmentItemList(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    // Label 7 resumes EvaluateSegmentSequence at exp.cdr with the original start
                    // and frame.
                    return res.interleave(new GenericPromise(this, 7, new object[] { exp, iseg, seqframe, env, globals }));
                }
                exp = exp.cdr;
                segval.setEnd(exp);
            }
            return EvaluateSegmentItemList(exp, cframe, env, globals);
        }
        
        public Flowable EvaluateSegmentItemList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (!(exp == Compound.nil)) {
                // Label 6 binds the list after this element into each frame the element yields.
                return EvaluateSegmentExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Target of label 6; exp is the list after the matched element.
        /// </summary>
        public Flowable EvaluateSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindTailSegment(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        public Flowable EvaluateSegmentExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateSegmentKeyword((Compound)exp, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Same head test and HeadKey binding as EvaluateKeywordClause.
        /// </summary>
        public Flowable EvaluateSegmentKeyword(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.z123479)) {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123479)) {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return BindSegmentTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Same shape as BuildResultFlow, except that the outermost call goes to
        /// RepetitionJoinFunction.
        /// </summary>
        public Flowable BuildSegmentResultFlow(Environment env, Globals globals) {
            return env.lookupVariable(Symbols3.RepetitionJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Entry for closureid 1. It uses labels 3 to 5, and its builder calls ChoiceJoinFunction.
        /// </summary>
        public Flowable EvaluateFilteredSegments(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return EvaluateFilteredSequence(exp, exp, cframe, env, globals);
        }
        
        public Flowable EvaluateFilteredSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame seqframe = cframe;
            Flowable res = null;
            SegmentAtom segval = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segval));
            while (!(exp == Compound.nil)) {
                if ((res = EvaluateFilteredList(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    // Label 4 resumes EvaluateFilteredSequence at exp.cdr.
                    return res.interleave(new GenericPromise(this, 4, new object[] { exp, iseg, seqframe, env, globals }));
                }
                exp = exp.cdr;
                segval.setEnd(exp);
            }
            return EvaluateFilteredList(exp, cframe, env, globals);
        }
        
        public Flowable EvaluateFilteredList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (!(exp == Compound.nil)) {
                // Label 3 binds the list after this element into each frame the element yields.
                return EvaluateFilteredExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable EvaluateFilteredTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindFilteredTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindFilteredTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        public Flowable EvaluateFilteredExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateFilteredKeyword((Compound)exp, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable EvaluateFilteredKeyword(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.z123479)) {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123479)) {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return BindFilteredRemainder(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindFilteredRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        public Flowable BuildFilteredResultFlow(Environment env, Globals globals) {
            // Same shape as BuildResultFlow, except that the outermost call goes to
            // ChoiceJoinFunction.
            return env.lookupVariable(Symbols3.ChoiceJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Entry for closureid 0. It uses labels 0 to 2, and its builder calls
        /// SequenceJoinFunction.
        /// </summary>
        public Flowable EvaluateProjectedSegments(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            return EvaluateProjectedSequence(exp, exp, cframe, env, globals);
        }
        
        public Flowable EvaluateProjectedSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame seqframe = cframe;
            Flowable res = null;
            SegmentAtom segval = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segval));
            while (!(exp == Compound.nil)) {
                if ((res = EvaluateProjectedList(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    // Label 1 resumes EvaluateProjectedSequence at exp.cdr.
                    return res.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, seqframe, env, globals }));
                }
                exp = exp.cdr;
                segval.setEnd(exp);
            }
            return EvaluateProjectedList(exp, cframe, env, globals);
        }
        
        public Flowable EvaluateProjectedList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (!(exp == Compound.nil)) {
                // Label 0 binds the list after this element into each frame the element yields.
                return EvaluateProjectedExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable EvaluateProjectedTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindProjectedTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindProjectedTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        public Flowable EvaluateProjectedExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateProjectedKeyword((Compound)exp, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable EvaluateProjectedKeyword(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(Symbols3.z123479)) {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123479)) {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return BindProjectedRemainder(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindProjectedRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        }
        
        public Flowable BuildProjectedResultFlow(Environment env, Globals globals) {
            // Same shape as BuildResultFlow, except that the outermost call goes to
            // SequenceJoinFunction.
            return env.lookupVariable(Symbols3.SequenceJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Dispatches the promises and internal functions created in this class. Resume labels 1,
        /// 4, 7 and 10 read five state slots and step past the element where the earlier match was
        /// found. Tail labels 0, 3, 6 and 9 take the element's frame from arg. Result labels 2, 5,
        /// 8 and 11 take a frame from arg's head. A label outside 0 to 11 returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch (label) {
            case 0:
                result = EvaluateProjectedTail(((Compound)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
                break;
            case 1:
                result = EvaluateProjectedSequence(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4]));
                break;
            case 2:
                // Adjoins the matched frame onto the closure's env and stores the result in the
                // static InternalFunction.addjoinresult. That environment is then passed to the
                // builder, so the builder's lookups see the match bindings.
                InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
                result = BuildProjectedResultFlow(InternalFunction.addjoinresult, ((Globals)state[0]));
                break;
            case 3:
                result = EvaluateFilteredTail(((Compound)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
                break;
            case 4:
                result = EvaluateFilteredSequence(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4]));
                break;
            case 5:
                InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
                result = BuildFilteredResultFlow(InternalFunction.addjoinresult, ((Globals)state[0]));
                break;
            case 6:
                result = EvaluateSegmentTail(((Compound)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
                break;
            case 7:
                result = EvaluateSegmentSequence(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4]));
                break;
            case 8:
                InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
                result = BuildSegmentResultFlow(InternalFunction.addjoinresult, ((Globals)state[0]));
                break;
            case 9:
                // The clause pipeline's tail step goes through BindSegmentToFrame, which binds
                // TailSegmentKey in the same way as the other tail steps.
                result = BindSegmentToFrame(((Compound)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
                break;
            case 10:
                result = EvaluateClauseSequence(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), ((Environment)state[3]), ((Globals)state[4]));
                break;
            case 11:
                InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
                result = BuildResultFlow(InternalFunction.addjoinresult, ((Globals)state[0]));
                break;
            }
            return result;
        }
        
        /// <summary>
        /// Selects the pipeline in apply: 3 for SegmentJoinFunction, 2 for RepetitionJoinFunction,
        /// 1 for ChoiceJoinFunction and 0 for SequenceJoinFunction.
        /// </summary>
        private int closureid;
        
        /// <summary>
        /// cid fixes which pipeline apply runs, and env becomes the closure environment used by
        /// adjoin.
        /// </summary>
        public FlowClosure2(int cid, Environment env, Globals globals) : base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Scans args and builds the result in env extended by a match. When exp is not
        /// TerminatorKey, only the first matching frame is used. With TerminatorKey, every frame in
        /// the stream is mapped through the pipeline's result label, which gives a stream of
        /// results.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable bindings = null;
            switch (closureid) {
            case 3:
                bindings = EvaluateClauses(args, env, globals);
                if (bindings != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey) {
                        // getHead takes only the first matching frame; later matches in the
                        // bindings stream are not built on this path.
                        result = BuildResultFlow(env.adjoin((Frame)bindings.getHead()), globals);
                    }
                    else {
                        // Label 11 adjoins each frame and builds a result from it, so each match
                        // contributes its own result.
                        result = bindings.flatmap(new GenericInternalFunction(this, 11, new object[] { globals }));
                    }
                }
                break;
            case 2:
                bindings = EvaluateSegments(args, env, globals);
                if (bindings != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey) {
                        result = BuildSegmentResultFlow(env.adjoin((Frame)bindings.getHead()), globals);
                    }
                    else {
                        result = bindings.flatmap(new GenericInternalFunction(this, 8, new object[] { globals }));
                    }
                }
                break;
            case 1:
                bindings = EvaluateFilteredSegments(args, env, globals);
                if (bindings != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey) {
                        result = BuildFilteredResultFlow(env.adjoin((Frame)bindings.getHead()), globals);
                    }
                    else {
                        result = bindings.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));
                    }
                }
                break;
            case 0:
                bindings = EvaluateProjectedSegments(args, env, globals);
                if (bindings != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey) {
                        result = BuildProjectedResultFlow(env.adjoin((Frame)bindings.getHead()), globals);
                    }
                    else {
                        result = bindings.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
                    }
                }
                break;
            }
            // No element matched. TerminatorKey gives the empty stream, a SymbolAtom passed as exp
            // is returned unchanged, and anything else raises OutOfTheLanguageException. For a
            // closureid outside 0 to 3, bindings stays null, this block is skipped and null is
            // returned.
            if (bindings == KStream.theEmptyStream) {
                if (exp == Symbols3.TerminatorKey) {
                    result = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom) {
                    result = exp;
                }
                else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }
    }
}
