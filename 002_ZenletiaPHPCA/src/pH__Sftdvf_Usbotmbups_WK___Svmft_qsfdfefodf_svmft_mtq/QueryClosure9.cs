/*
 * Finds, in a list, an element that is a clause headed by a given key, and rebuilds the list
 * around that element. It works as one of four variants, chosen by the closureid given to the
 * constructor: 3 is Evaluate, 2 is Sequence, 1 is Group and 0 is Block. Each variant has an
 * Interleaved method that walks the list cell by cell and binds the cells it has passed under
 * SegmentKey. Its Step method tests the current element, binding HeadKey and RestSegmentKey inside
 * it and TailSegmentKey to the cells after it. Further matches come lazily through GenericPromise
 * and GenericInternalFunction objects, which call back into call with integer labels. The Compose
 * methods read these bindings from the closure environment adjoined with a match frame and apply
 * the variant's function to the rebuilt list.
 */
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;



namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// Closure whose apply behaviour depends on the closureid field. The callback labels come in
    /// fixed groups of three per variant: Block uses 0 to 2, Group 3 to 5, Sequence 6 to 8 and
    /// Evaluate 9 to 11. In each group, the first label adds the tail binding after an element
    /// match, the second resumes the scan one cell later, and the third composes a result.
    /// </summary>
    [System.Serializable]
    public class QueryClosure9 : ClosureAtom {

        /// <summary>
        /// Entry point for variant 3. It starts from the empty PairFrame.nil and passes exp as both
        /// the list start and the scan position, so the prefix segment begins empty.
        /// </summary>
        public Flowable Evaluate(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Starts with no bindings; every binding a match produces is added on top of this
            // frame.
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return EvaluateInterleaved(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Scans from cell exp onward for a position whose element matches. iseg stays fixed as the
        /// list start, so SegmentKey covers the cells from iseg up to the current cell. On a match
        /// it returns that position's frames, interleaved with a promise under label 10 that
        /// resumes one cell later. If no cell matches, the final step on nil gives the empty
        /// stream. Example: for (a (K x) b), with K the clause key, cell a fails and the segment's
        /// end moves to (K x). That cell matches with SegmentKey covering a, and label 10 later
        /// resumes at b.
        /// </summary>
        public Flowable EvaluateInterleaved(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Local label that hides the closureid field; case 10 of call maps it back to this
            // method.
            int closureid = 10;
            Flowable resexps = null;
            // The frame as passed in is kept apart, so a resumed scan starts from it instead of
            // stacking a second SegmentKey binding on this call's frame.
            Frame cframe0 = cframe;
            // A new segment object per call, running from the list start to the current cell.
            // Segments in frames returned by an earlier call are therefore not moved by this
            // call's setEnd.
            SegmentAtom segatom = new SegmentAtom(iseg, exp);
            QueryClosure9 false_this = this;
            // SegmentKey is bound before any step runs, so every frame a step builds carries the
            // prefix.
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segatom));
            // The loop stops at the first matching cell; the promise below handles later cells,
            // which keeps the rest of the search lazy.
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = false_this.EvaluateProduct(exp, cframe, env, globals);
                // The check is an identity comparison with the shared empty stream, and it decides
                // whether this position matched.
                if (resexps != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    // The promise stores the matched cell, not its cdr; call's case 10 takes the
                    // cdr when resuming.
                    return resexps.interleave(
                        new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        false_this, closureid, new object[] { exp, iseg, cframe0, env, globals }));
                }
                // Moves to the next cell after a failed match; the prefix grows by one element.
                exp = exp.cdr;
                // Moves the end of segatom, the object bound under SegmentKey above, to the cell
                // the next step examines.
                segatom.setEnd(exp);
            }
            // Here exp is nil, so this step returns the empty stream.
            return false_this.EvaluateProduct(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the element at the head of exp. For each frame the match yields, label 9 then
        /// adds TailSegmentKey for the cells after that element. An empty list gives the empty
        /// stream.
        /// </summary>
        public Flowable EvaluateProduct(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            int closureid = 9;
            Flowable resexps = null;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // Gives the frames in which exp.car is an accepted clause; it may be empty.
                resexps = EvaluateExpression(exp.car, cframe, env, globals);
                // exp.cdr, env and globals are stored in the state array; call reads them as
                // state[0], state[1] and state[2] for label 9.
                return resexps.flatmap(
                    new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                        this, closureid,
                        new object[] { exp.cdr, env, globals }));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Target of label 9. arg is a frame from the element match, and exp is the outer list
        /// after the matched element.
        /// </summary>
        public Flowable StartSegment(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return BindSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds TailSegmentKey to the segment from exp to nil, that is, the rest of the outer
        /// list. The extended frame is returned as the result. For (a (K x) b) matched at (K x),
        /// the tail covers b.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Passes the element through WfeHelper.wfeCheckExpression. A null from it rejects the
        /// element with the empty stream; otherwise the returned value is cast to Compound and
        /// checked as a clause.
        /// </summary>
        public Flowable EvaluateExpression(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateHeadedClause((Compound)exp, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts a clause whose first item equals ClauseKey, either directly or as the expression
        /// inside a typed expression. Anything else, including the empty compound, gives the empty
        /// stream. Example: (K x y) binds HeadKey to K and goes on to bind RestSegmentKey to x y.
        /// </summary>
        public Flowable EvaluateHeadedClause(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The typed-expression test is checked first, so getExpression is only called on
                // items that report themselves as typed expressions.
                if (!exp.car.equalp(Symbols3.ClauseKey)
                    && !((exp.car.typedExpressionp())
                        && ((exp.car.getExpression()).equalp(Symbols3.ClauseKey)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                // The head item itself, typed wrapper included, is what gets bound; ComposeResults
                // later applies it.
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                // Steps past the head so the rest segment holds only the clause's arguments.
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // exp is passed twice to match the Bind method's parameter list; the segment itself is
            // built from the first argument and nil.
            return BindClauseSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the clause items after the head, from exp to nil, and returns
        /// the frame as the result.
        /// </summary>
        public Flowable BindClauseSegment(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Rebuilds the list from the bindings looked up in env, which must already be adjoined
        /// with a match frame. The head is applied to the rest items. That result is crossConsed
        /// onto nil and passed to ConcatFunction, and the outcome is crossConsed onto the tail. The
        /// prefix segment is crossAppended in front, and ComposeFunction is applied to the whole.
        /// For (a (K x) b), the argument is built from prefix a, the ConcatFunction result of K
        /// applied to x, and tail b.
        /// </summary>
        public Flowable ComposeResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return (env.lookupVariable(Symbols3.ComposeFunction)).apply((env.lookupVariable(Symbols3.SegmentKey)).crossAppend(((env.lookupVariable(Symbols3.ConcatFunction)).apply((env.lookupVariable(Symbols3.HeadKey)).apply(((env.lookupVariable(Symbols3.RestSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).crossCons((env.lookupVariable(Symbols3.TailSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals); }

        /// <summary>
        /// Entry point for variant 2. It runs the same scan as Evaluate, with labels 6 to 8 and
        /// SequenceFunction for the final composition.
        /// </summary>
        public Flowable EvaluateSequence(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return EvaluateSequenceInterleaved(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Same scan as EvaluateInterleaved. Label 7 resumes it one cell past a match, with the
        /// same list start and the frame from before that match.
        /// </summary>
        public Flowable EvaluateSequenceInterleaved(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Hides the closureid field; case 7 of call maps it back here.
            int closureid = 7;
            Flowable resexps = null;
            Frame cframe0 = cframe;
            // A new segment per call, so frames already returned keep their own prefix.
            SegmentAtom segatom = new SegmentAtom(iseg, exp);
            QueryClosure9 false_this = this;
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segatom));
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = false_this.EvaluateSequenceStep(exp, cframe, env, globals);
                if (resexps != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return resexps.interleave(
                        new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        false_this, closureid, new object[] { exp, iseg, cframe0, env, globals }));
                }
                exp = exp.cdr;
                // Moves the end of this call's segment to the cell examined next.
                segatom.setEnd(exp);
            }
            // exp is nil here, so the result is the empty stream.
            return false_this.EvaluateSequenceStep(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the current element. Label 6 then adds the tail binding to each frame the match
        /// yields. The empty list gives the empty stream.
        /// </summary>
        public Flowable EvaluateSequenceStep(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            int closureid = 6;
            Flowable resexps = null;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = EvaluateSequenceExpression(exp.car, cframe, env, globals);
                return resexps.flatmap(
                    new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                        this, closureid,
                        new object[] { exp.cdr, env, globals }));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Target of label 6. arg is the match frame, and exp is the outer list after the matched
        /// element.
        /// </summary>
        public Flowable EvaluateSequenceFrom(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return BindSequenceSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds TailSegmentKey to the cells from exp to nil and returns the frame.
        /// </summary>
        public Flowable BindSequenceSegment(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Rejects the element with the empty stream when wfeCheckExpression gives null; otherwise
        /// it casts the result to Compound.
        /// </summary>
        public Flowable EvaluateSequenceExpression(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateSequenceHeaded((Compound)exp, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts a clause headed by ClauseKey, directly or inside a typed expression. It binds
        /// HeadKey to that item and leaves the remaining items for RestSegmentKey. Any other
        /// clause, or the empty compound, gives the empty stream.
        /// </summary>
        public Flowable EvaluateSequenceHeaded(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp(Symbols3.ClauseKey)
                    && !((exp.car.typedExpressionp())
                        && ((exp.car.getExpression()).equalp(Symbols3.ClauseKey)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                // HeadKey is bound before exp moves past it, so the rest segment excludes the
                // head.
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindSequenceTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the clause items after its head and returns the frame.
        /// </summary>
        public Flowable BindSequenceTail(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Same rebuild as ComposeResults: prefix, then ConcatFunction applied to the head's result
        /// on the rest items, then the tail. The assembled list goes to SequenceFunction.
        /// </summary>
        public Flowable ComposeSequenceResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return (env.lookupVariable(Symbols3.SequenceFunction)).apply((env.lookupVariable(Symbols3.SegmentKey)).crossAppend(((env.lookupVariable(Symbols3.ConcatFunction)).apply((env.lookupVariable(Symbols3.HeadKey)).apply(((env.lookupVariable(Symbols3.RestSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).crossCons((env.lookupVariable(Symbols3.TailSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals); }
        /// <summary>
        /// Entry point for variant 1. It runs the same scan with labels 3 to 5, accepts elements
        /// headed by SeparatorKey, and composes with GroupFunction.
        /// </summary>
        public Flowable EvaluateGroup(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return EvaluateGroupInterleaved(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Same scan as EvaluateInterleaved. Label 4 resumes it at the cell after a match, from
        /// cframe0 and with the same iseg.
        /// </summary>
        public Flowable EvaluateGroupInterleaved(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Hides the closureid field; case 4 of call leads back here.
            int closureid = 4;
            Flowable resexps = null;
            Frame cframe0 = cframe;
            // A new segment per call, from iseg to the current cell.
            SegmentAtom segatom = new SegmentAtom(iseg, exp);
            QueryClosure9 false_this = this;
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segatom));
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = false_this.EvaluateGroupStep(exp, cframe, env, globals);
                if (resexps != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return resexps.interleave(
                        new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        false_this, closureid, new object[] { exp, iseg, cframe0, env, globals }));
                }
                exp = exp.cdr;
                // Keeps the segment ending at the cell the next step tests.
                segatom.setEnd(exp);
            }
            // Runs on nil after every cell has failed, which gives the empty stream.
            return false_this.EvaluateGroupStep(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the current element. Label 3 then adds the tail binding for each frame the match
        /// yields.
        /// </summary>
        public Flowable EvaluateGroupStep(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            int closureid = 3;
            Flowable resexps = null;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = EvaluateGroupExpression(exp.car, cframe, env, globals);
                return resexps.flatmap(
                    new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                        this, closureid,
                        new object[] { exp.cdr, env, globals }));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Target of label 3. exp is the outer list after the matched element, and arg is the match
        /// frame.
        /// </summary>
        public Flowable StartGroupSegment(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return BindGroupSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds TailSegmentKey to the rest of the outer list and returns the frame.
        /// </summary>
        public Flowable BindGroupSegment(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Rejects elements for which wfeCheckExpression gives null; otherwise it casts the result
        /// to Compound.
        /// </summary>
        public Flowable EvaluateGroupExpression(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateGroupHeaded((Compound)exp, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Unlike the Evaluate and Sequence variants, this accepts a clause whose first item equals
        /// SeparatorKey, directly or inside a typed expression. Other clauses and the empty
        /// compound give the empty stream.
        /// </summary>
        public Flowable EvaluateGroupHeaded(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp(Symbols3.SeparatorKey)
                    && !((exp.car.typedExpressionp())
                        && ((exp.car.getExpression()).equalp(Symbols3.SeparatorKey)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                // Binds the separator item as the head that composition applies to the rest items.
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindGroupTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the items after the separator head and returns the frame.
        /// </summary>
        public Flowable BindGroupTail(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Same rebuild as ComposeResults, with the assembled list passed to GroupFunction.
        /// </summary>
        public Flowable ComposeGroupResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return (env.lookupVariable(Symbols3.GroupFunction)).apply((env.lookupVariable(Symbols3.SegmentKey)).crossAppend(((env.lookupVariable(Symbols3.ConcatFunction)).apply((env.lookupVariable(Symbols3.HeadKey)).apply(((env.lookupVariable(Symbols3.RestSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).crossCons((env.lookupVariable(Symbols3.TailSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals); }

        /// <summary>
        /// Entry point for variant 0. It runs the same scan with labels 0 to 2, accepts
        /// SeparatorKey heads, and composes with BlockFunction.
        /// </summary>
        public Flowable EvaluateBlock(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return EvaluateBlockInterleaved(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Same scan as EvaluateInterleaved. Label 1 resumes it one cell past a match, using
        /// cframe0 and the same iseg.
        /// </summary>
        public Flowable EvaluateBlockInterleaved(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Hides the closureid field; case 1 of call leads back here.
            int closureid = 1;
            Flowable resexps = null;
            Frame cframe0 = cframe;
            // A new segment per call, so earlier results keep their own prefix.
            SegmentAtom segatom = new SegmentAtom(iseg, exp);
            QueryClosure9 false_this = this;
            cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segatom));
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = false_this.EvaluateBlockStep(exp, cframe, env, globals);
                if (resexps != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return resexps.interleave(
                        new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        false_this, closureid, new object[] { exp, iseg, cframe0, env, globals }));
                }
                exp = exp.cdr;
                // Keeps the segment ending at the cell the next step tests.
                segatom.setEnd(exp);
            }
            // exp is nil here, so this gives the empty stream.
            return false_this.EvaluateBlockStep(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the current element. Label 0 then adds the tail binding to each frame the match
        /// yields.
        /// </summary>
        public Flowable EvaluateBlockStep(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            int closureid = 0;
            Flowable resexps = null;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                resexps = EvaluateBlockExpression(exp.car, cframe, env, globals);
                return resexps.flatmap(
                    new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                        this, closureid,
                        new object[] { exp.cdr, env, globals }));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Target of label 0. arg is the match frame, and exp is the outer list after the matched
        /// element.
        /// </summary>
        public Flowable StartBlockSegment(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return BindBlockSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds TailSegmentKey to the cells from exp to nil and returns the frame.
        /// </summary>
        public Flowable BindBlockSegment(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// A null from wfeCheckExpression rejects the element; otherwise the element is cast to
        /// Compound.
        /// </summary>
        public Flowable EvaluateBlockExpression(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null) {
                return EvaluateBlockHeaded((Compound)exp, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts a clause headed by SeparatorKey, directly or inside a typed expression. It binds
        /// HeadKey to that item and leaves the rest for RestSegmentKey; anything else gives the
        /// empty stream.
        /// </summary>
        public Flowable EvaluateBlockHeaded(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp(Symbols3.SeparatorKey)
                    && !((exp.car.typedExpressionp())
                        && ((exp.car.getExpression()).equalp(Symbols3.SeparatorKey)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindBlockTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the items after the separator head and returns the frame.
        /// </summary>
        public Flowable BindBlockTail(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
        /// <summary>
        /// Same rebuild as ComposeResults, with the assembled list passed to BlockFunction.
        /// </summary>
        public Flowable ComposeBlockResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { return (env.lookupVariable(Symbols3.BlockFunction)).apply((env.lookupVariable(Symbols3.SegmentKey)).crossAppend(((env.lookupVariable(Symbols3.ConcatFunction)).apply((env.lookupVariable(Symbols3.HeadKey)).apply(((env.lookupVariable(Symbols3.RestSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).crossCons((env.lookupVariable(Symbols3.TailSegmentKey)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals); }

        /// <summary>
        /// Chooses the variant in apply: 3 Evaluate, 2 Sequence, 1 Group, 0 Block. The constructor
        /// sets it; other values match no case in apply.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base ClosureAtom, where apply and the composing labels read
        /// it as env.
        /// </summary>
        public QueryClosure9(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env) {
            closureid = cid;
        }




        /// <summary>
        /// Dispatch point for the callbacks this class creates. label picks the step, state is the
        /// array stored when the callback was made, and arg is the value flowing through the
        /// stream. Labels 0, 3, 6 and 9 treat arg as a match frame and add the tail binding. Labels
        /// 1, 4, 7 and 10 resume a scan one cell past state[0]. Labels 2, 5, 8 and 11 compose a
        /// result from the frame at arg's head. An unlisted label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable res = null;
            switch (label) {
                // state holds the list after the matched element, then env and globals, as stored
                // by EvaluateBlockStep.
                case 0:
                    res = StartBlockSegment(
                        (Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Globals)state[2]);
                    break;
                case 1:

                    // state[0] is the cell that matched, so the scan restarts at the next cell
                    // with the same list start and the frame from before that match.
                    res = EvaluateBlockInterleaved(
                        ((Compound)state[0]).cdr,
                        (Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Globals)state[4]);
                    break;
                case 2:

                    // Adjoins the frame at arg's head onto the closure environment so the compose
                    // lookups see the match bindings. The result passes through the static
                    // InternalFunction.addjoinresult field before use.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    // state holds only globals, as stored by apply's flatmap for variant 0.
                    res = ComposeBlockResults(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 3:
                    // Group counterpart of case 0; the state layout comes from EvaluateGroupStep.
                    res = StartGroupSegment(
                        (Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Globals)state[2]);
                    break;
                case 4:

                    // Resumes the Group scan after the matched cell from the pre-match frame.
                    res = EvaluateGroupInterleaved(
                        ((Compound)state[0]).cdr,
                        (Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Globals)state[4]);
                    break;
                case 5:

                    // Adjoins the match frame and composes with GroupFunction; state[0] is
                    // globals.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    res = ComposeGroupResults(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 6:
                    // Sequence counterpart of case 0; the state layout comes from
                    // EvaluateSequenceStep.
                    res = EvaluateSequenceFrom(
                        (Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Globals)state[2]);
                    break;
                case 7:

                    // Resumes the Sequence scan at the cell after the match.
                    res = EvaluateSequenceInterleaved(
                        ((Compound)state[0]).cdr,
                        (Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Globals)state[4]);
                    break;
                case 8:

                    // Adjoins the match frame and composes with SequenceFunction.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    res = ComposeSequenceResults(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 9:
                    // Evaluate counterpart of case 0; the state layout comes from EvaluateProduct.
                    res = StartSegment(
                        (Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Globals)state[2]);
                    break;
                case 10:

                    // Resumes the Evaluate scan one cell past the last match.
                    res = EvaluateInterleaved(
                        ((Compound)state[0]).cdr,
                        (Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Globals)state[4]);
                    break;
                case 11:

                    // Adjoins the match frame and composes with ComposeFunction.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    res = ComposeResults(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return res;
        }












        /// <summary>
        /// Runs the selected variant over args. When exp is not TerminatorKey, only the first match
        /// frame is composed, immediately. When exp is TerminatorKey, every match frame is composed
        /// lazily through a flatmap with the variant's compose label. If nothing matched,
        /// TerminatorKey gives the empty stream, a SymbolAtom exp is returned unchanged, and any
        /// other exp raises OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable tempres = null;
            Flowable finalres = null;
            switch (closureid) {
                case 3:
                    // The closure's own env, not a frame, is passed here; the scan starts from an
                    // empty frame.
                    tempres = Evaluate(args, env, globals);
                    if (tempres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        // exp is compared by identity with TerminatorKey.
                        if (exp != Symbols3.TerminatorKey) {
                            // getHead takes only the first frame; later matches in tempres are not
                            // composed on this path.
                            finalres = ComposeResults(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tempres.getHead())), globals);
                        } else {
                            // Label 11 adjoins and composes each frame as the stream is consumed.
                            finalres = tempres.flatmap(
                                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                    this, 11, new object[] { (Globals)globals }));
                        }
                    }
                    break;

                case 2:
                    tempres = EvaluateSequence(args, env, globals);
                    if (tempres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols3.TerminatorKey) {
                            // First Sequence match only, composed right away.
                            finalres = ComposeSequenceResults(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tempres.getHead())), globals);
                        } else {
                            // Label 8 composes every Sequence match lazily.
                            finalres = tempres.flatmap(
                                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                    this, 8, new object[] { (Globals)globals }));
                        }
                    }
                    break;

                case 1:
                    tempres = EvaluateGroup(args, env, globals);
                    if (tempres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols3.TerminatorKey) {
                            // First Group match only, composed right away.
                            finalres = ComposeGroupResults(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tempres.getHead())), globals);
                        } else {
                            // Label 5 composes every Group match lazily.
                            finalres = tempres.flatmap(
                                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                    this, 5, new object[] { (Globals)globals }));
                        }
                    }
                    break;

                case 0:
                    tempres = EvaluateBlock(args, env, globals);
                    if (tempres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols3.TerminatorKey) {
                            // First Block match only, composed right away.
                            finalres = ComposeBlockResults(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tempres.getHead())), globals);
                        } else {
                            // Label 2 composes every Block match lazily.
                            finalres = tempres.flatmap(
                                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                    this, 2, new object[] { (Globals)globals }));
                        }
                    }
                    break;

            }
            // Reached when the selected variant found no match anywhere in args; exp then decides
            // the fallback.
            if (tempres == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if (exp == Symbols3.TerminatorKey) {
                    finalres = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                    // A symbol given as exp is returned as the result, unchanged.
                    finalres = exp;
                } else {
                    // Any exp that is neither TerminatorKey nor a symbol is rejected with this
                    // exception, carrying exp.
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            return finalres;
        }
    }
}
