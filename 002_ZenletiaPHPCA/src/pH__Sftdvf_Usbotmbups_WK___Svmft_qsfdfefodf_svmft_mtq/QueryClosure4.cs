/*
 * Searches a list for an element headed by a particular operator symbol, then calls a function
 * from the environment on the list rebuilt around that element. The field closureid picks one of
 * four pipelines of the same shape, and they differ only in which function the final step looks
 * up. Each pipeline starts from an empty frame and walks the list position by position. At the
 * first position that matches, it binds the prefix before the element, the element's head, its
 * arguments and the elements after it into a frame. apply then builds the call from the first
 * frame, or from every frame when the caller passes the terminator key. Deferred steps come back
 * through call, keyed by a label, with their arguments packed into an object array.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

    [System.SerializableAttribute()]
    public class QueryClosure4 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Chooses the pipeline in apply; only the values 0 to 3 have a case. It is set once in the
        /// constructor.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// The environment given to the base closure is read back as this.env, both to run the
        /// search and to adjoin each result frame before the final lookups.
        /// </summary>
        public QueryClosure4(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            this.closureid = cid;
            return ;
        }
        
        /// <summary>
        /// Runs the selected search over args in the closure's own environment, not in one supplied
        /// by the caller. For any exp other than the terminator key, only the first frame is
        /// adjoined, and the call is built once from it. For the terminator key, every frame is
        /// adjoined and built through the group's build label, so each match contributes results.
        /// When nothing matched, the terminator yields an empty stream, a symbol exp is returned as
        /// itself, and anything else raises OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp = null;
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable w = null;
            // An id outside 0–3 matches no case, so w stays null. The empty-stream test below is
            // then false, and apply returns null.
            switch (this.closureid) {
                case 3:
                    // Case 3 pairs RunWithEmptyFrame with BuildCrossQuery and label 11. The other
                    // cases have the same shape with their own search, builder and label.
                    w = this.RunWithEmptyFrame(args, this.env, globals);
                    if (w != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        // Only the first frame, taken with getHead, is used on this path; any
                        // further frames in w are not read here.
                        if (exp != Symbols3.TerminatorKey) {
                            temp = this.BuildCrossQuery(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) w.getHead()), globals);
                        } else {
                            // The state array carries only globals, which label 11 reads back as
                            // state[0]. The frame itself arrives as the call argument.
                            temp = w.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[] {
                                        globals}));
                        }
                    }
                    
                    break;
                case 2:
                    // Case 2 runs the frame search, whose results reach BuildPairQuery directly or
                    // through label 8.
                    w = this.RunFromEmptyFrame(args, this.env, globals);
                    if (w != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols3.TerminatorKey) {
                            temp = this.BuildPairQuery(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) w.getHead()), globals);
                        } else {
                            temp = w.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] {
                                        globals}));
                        }
                    }
                    
                    break;
                case 1:
                    // Case 1 runs the pair search, whose results reach BuildPairJoin directly or
                    // through label 5.
                    w = this.RunFromEmptyPairs(args, this.env, globals);
                    if (w != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols3.TerminatorKey) {
                            temp = this.BuildPairJoin(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) w.getHead()), globals);
                        } else {
                            temp = w.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] {
                                        globals}));
                        }
                    }
                    
                    break;
                case 0:
                    // Case 0 runs the new-frame search, whose results reach BuildNewFrameJoin
                    // directly or through label 2.
                    w = this.RunWithNewFrame(args, this.env, globals);
                    if (w != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols3.TerminatorKey) {
                            temp = this.BuildNewFrameJoin(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) w.getHead()), globals);
                        } else {
                            temp = w.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] {
                                        globals}));
                        }
                    }
                    
                    break;
            }
            
            // temp is still unset here only when the search produced no frame, so this block
            // decides the no-match result for every valid id.
            if (w == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if (exp == Symbols3.TerminatorKey) {
                    temp = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } else {
                    // A symbol with no match passes through unchanged, for example as an
                    // already-reduced value.
                    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                        temp = exp;
                    } else {
                        // Any exp that is neither the terminator nor a symbol is rejected when no
                        // element matched.
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            
            return temp;
        }
        
        /// <summary>
        /// Runs deferred work by label. The labels and state layouts match the
        /// GenericInternalFunction and GenericPromise objects created in this class. The flatmap
        /// callbacks receive the produced item as arg, while the promise labels ignore arg. A label
        /// outside 0–11 returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                // Labels 0, 3, 6 and 9 receive a frame produced for one list element. Their state
                // holds the list after that element, then env and globals, as packed by the
                // FlatMap methods.
                case 0:
                    result = this.EnterNewFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg,
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
                    break;
                case 1:
                    // Labels 1, 4, 7 and 10 resume a position search. state[0] is the position
                    // that already produced results, so its cdr starts at the next position. iseg
                    // and the frame saved before the segment binding (state[2]) let the resumed
                    // call build a fresh prefix from the original start.
                    result = this.InterleaveNewFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
                    break;
                case 2:
                    // Labels 2, 5, 8 and 11 take the frame from arg.getHead() and adjoin it to the
                    // closure's environment. The static addjoinresult is shared. It is written and
                    // then read at once as the argument, so a later overwrite during the build
                    // does not change the environment this call uses.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
                        this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
                    result = this.BuildNewFrameJoin(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
                    break;
                case 3:
                    result = this.EnterPairs((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg,
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
                    break;
                case 4:
                    result = this.InterleavePairs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
                    break;
                case 5:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
                        this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
                    result = this.BuildPairJoin(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
                    break;
                case 6:
                    result = this.EnterCompound((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg,
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
                    break;
                case 7:
                    result = this.InterleaveFrames(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
                    break;
                case 8:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
                        this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
                    result = this.BuildPairQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
                    break;
                case 9:
                    result = this.BindSegmentFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg,
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
                    break;
                case 10:
                    result = this.InterleaveSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2],
                            (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3],
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
                    break;
                case 11:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
                        this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
                    result = this.BuildCrossQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
                            (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
                    break;
            }
            
            return result;
        }
        
        /// <summary>
        /// Starts with the empty PairFrame, with exp as both the current position and the segment
        /// start, so the first candidate has an empty prefix. An empty args list skips the loop and
        /// ends in the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunWithEmptyFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.InterleaveSegments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Tries the element at each position in turn. The first position that yields any frame
        /// returns those frames interleaved with a promise for the positions after it, so later
        /// matches are produced only on demand. Example: in (p (op x) q), if p yields nothing the
        /// prefix grows to (p). If (op x) then yields a frame, the promise records that position,
        /// and resumption begins at (q).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame before SegmentKey is added. The promise resumes from this frame, so the
            // resumed call binds its own SegmentAtom instead of stacking a second segment binding
            // on top.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframec =
                cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r =
                null;
            // seg spans from iseg up to the current position. The same object is bound into
            // cframe, so when setEnd moves its end the frame sees the new prefix without a new
            // binding.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg =
                new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // Every frame produced in this call starts from this one frame, so each carries the
            // prefix binding plus whatever the element evaluation adds.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, seg));
            // The loop step advances exp before calling setEnd, so the prefix always ends just
            // before the element tried next. For (p (op x) q) the second pass has prefix (p).
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                exp = exp.cdr, seg.setEnd(exp)) {
                // The search stops at the first non-empty position. The promise defers the rest,
                // rather than evaluating every position up front.
                if ((r = this.FlatMapRemaining(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return r.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10,
                            new object[] { exp, iseg, cframec, env, globals})); 
                }
            }
            // The loop only exits once exp is nil, so this call always yields the empty stream,
            // meaning no position matched.
            return this.FlatMapRemaining(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Evaluates only the element at exp, ignoring later ones. Each frame it yields goes to
        /// label 9 together with the list after that element, where the tail is bound. A nil
        /// position yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapRemaining(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                return this.EvaluateSexp(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] {
                            exp.cdr, env, globals}));
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Continuation for label 9. It adds the tail binding to a frame that already has the
        /// prefix, head and argument bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindSegmentTail(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds TailSegmentKey to the segment from exp to the end of the list, that is, every
        /// element after the matched one. For (p (op x) q) that is (q); a match at the last element
        /// gives an empty tail. The finished frame is returned as the Flowable result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Only an element for which wfeCheckExpression returns non-null is examined further. The
        /// returned value, not the original element, is cast to Compound and matched. Any other
        /// element gives the empty stream, which moves the search on.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                return this.EvaluateHeadedForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe,
                        env, globals);
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Accepts a non-empty compound whose car is the operator symbol, either directly or as the
        /// expression inside a typed expression. Anything else, including nil, yields no frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHeadedForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The direct comparison is tried first. The typed-expression check runs only when
                // the car itself is not the operator symbol.
                if (!exp.car.equalp(Symbols3.OperatorSymbol)) {
                    if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.OperatorSymbol))) {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }
                
                // The car is bound as written, so a typed wrapper stays in HeadKey. This happens
                // before exp advances; reversing the two steps would bind the first argument as
                // the head.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            // exp now starts at the first argument: for (op x y) that is (x y), and for (op) it is
            // nil.
            return this.BindRemainingSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey to the matched element's arguments, from exp to the end of that
        /// element. It returns the frame into FlatMapRemaining's flatmap, which then adds the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainingSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Reads the four bindings from an environment with one result frame adjoined, then calls
        /// CrossQueryFunction on the rebuilt list. From the inside out: Rest, crossAppended with
        /// nil, is passed to the head operator. Its result is crossConsed onto nil and passed to
        /// ConcatFunction. That value is crossConsed onto Tail, and Segment is crossAppended in
        /// front. With prefix (p), head op, arguments (x) and tail (q), the argument is p, then the
        /// concat result, then q.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildCrossQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.CrossQueryFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(
                            Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(
                                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                                null,
                                globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null,
                            globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
                null,
                globals);
        }
        
        /// <summary>
        /// Same search as RunWithEmptyFrame, but matching frames continue through label 6 and
        /// deferred positions through label 7.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFromEmptyFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.InterleaveFrames(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Follows InterleaveSegments step for step; only the flatmap helper and the promise label
        /// differ. A change to one search needs the same change in the other three to keep the four
        /// ids consistent.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveFrames(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframec =
                cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r =
                null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg =
                new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // The prefix segment is bound once here and updated through setEnd as the loop
            // advances.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, seg));
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                exp = exp.cdr, seg.setEnd(exp)) {
                // Stops at the first position with any frame and defers later positions to label
                // 7.
                if ((r = this.FlatMapFrames(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return r.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7,
                            new object[] { exp, iseg, cframec, env, globals})); 
                }
            }
            // exp is nil here, so this yields the empty stream.
            return this.FlatMapFrames(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Evaluates the element at exp and passes each frame to label 6, which binds the list
        /// after that element as the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapFrames(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                return this.EvaluateSexpInFrame(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] {
                            exp.cdr, env, globals}));
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Label 6 continuation: it adds the tail binding through BindFrameTail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EnterCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindFrameTail(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds TailSegmentKey to the elements after the matched one, from exp to the end of the
        /// list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFrameTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Same acceptance rule as EvaluateSexp: the checked value, not the original element, is
        /// matched.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSexpInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                return this.EvaluateHeadedInFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe,
                        env, globals);
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same operator test as EvaluateHeadedForm: a direct match or a typed expression wrapping
        /// the operator symbol, with nil rejected.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHeadedInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp(Symbols3.OperatorSymbol)) {
                    if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.OperatorSymbol))) {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }
                
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            // exp now holds only the matched element's arguments.
            return this.BindFrameSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey, the matched element's arguments. The prefix is bound elsewhere, as
        /// SegmentKey in InterleaveFrames.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFrameSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Builds the same list as BuildCrossQuery; only the final function, PairQueryFunction,
        /// differs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPairQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.PairQueryFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(
                            Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(
                                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                                null,
                                globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null,
                            globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
                null,
                globals);
        }
        
        /// <summary>
        /// The pair search starts from the empty PairFrame. Matching frames continue through label
        /// 3, and deferred positions through label 4.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFromEmptyPairs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.InterleavePairs(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Mirrors InterleaveSegments with FlatMapPairs and promise label 4.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleavePairs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframec =
                cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r =
                null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg =
                new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, seg));
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                exp = exp.cdr, seg.setEnd(exp)) {
                // The promise stores exp, the position that matched, together with the frame
                // without the prefix binding. Label 4 resumes at exp.cdr.
                if ((r = this.FlatMapPairs(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return r.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4,
                            new object[] { exp, iseg, cframec, env, globals})); 
                }
            }
            // exp is nil here, so this yields the empty stream.
            return this.FlatMapPairs(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Evaluates the element at exp and passes each frame to label 3 with the list after that
        /// element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapPairs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                return this.EvaluatePairSexp(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] {
                            exp.cdr, env, globals}));
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Label 3 continuation; it adds the tail binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EnterPairs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindPairSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds TailSegmentKey, the elements after the match, even though the method name says
        /// segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Same acceptance rule as EvaluateSexp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePairSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                return this.EvaluatePairHeaded((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe,
                        env, globals);
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same operator test as EvaluateHeadedForm; HeadKey keeps the car as written.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePairHeaded(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp(Symbols3.OperatorSymbol)) {
                    if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.OperatorSymbol))) {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }
                
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            return this.BindPairTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey, the matched element's arguments, even though the method name says
        /// tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Same list construction as BuildCrossQuery; the final call goes to PairJoinFunction.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPairJoin(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.PairJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(
                            Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(
                                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                                null,
                                globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null,
                            globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
                null,
                globals);
        }
        
        /// <summary>
        /// Starts from the same empty PairFrame as the other three searches. Matching frames
        /// continue through label 0, and deferred positions through label 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunWithNewFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.InterleaveNewFrame(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Mirrors InterleaveSegments with FlatMapNewFrame and promise label 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveNewFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframec =
                cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r =
                null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg =
                new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, seg));
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                exp = exp.cdr, seg.setEnd(exp)) {
                // The first position with any frame ends the loop; later positions are deferred to
                // label 1.
                if ((r = this.FlatMapNewFrame(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return r.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1,
                            new object[] { exp, iseg, cframec, env, globals})); 
                }
            }
            // exp is nil here, so this yields the empty stream.
            return this.FlatMapNewFrame(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Evaluates the element at exp and passes each frame to label 0 with the list after that
        /// element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapNewFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                return this.EvaluateNewFrameSexp(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {
                            exp.cdr, env, globals}));
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Label 0 continuation; it adds the tail binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EnterNewFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindNewFrameSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds TailSegmentKey, the elements after the match, to end of list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNewFrameSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Same acceptance rule as EvaluateSexp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateNewFrameSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) {
                return this.EvaluateNewFrameHeaded((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp,
                        cframe, env, globals);
            }
            
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same operator test as EvaluateHeadedForm.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateNewFrameHeaded(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!exp.car.equalp(Symbols3.OperatorSymbol)) {
                    if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.OperatorSymbol))) {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }
                
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            return this.BindNewFrameTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey, the matched element's arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNewFrameTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey,
                        new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Same list construction as BuildCrossQuery; the final call goes to NewFrameJoinFunction.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildNewFrameJoin(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.NewFrameJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(
                            Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(
                                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
                                null,
                                globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null,
                            globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
                null,
                globals);
        }
    }
}
