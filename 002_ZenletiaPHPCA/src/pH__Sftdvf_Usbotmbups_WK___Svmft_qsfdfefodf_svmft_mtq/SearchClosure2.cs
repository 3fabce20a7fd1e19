/*
 * Scans an argument list for elements whose checked form is headed by Symbols3.z123477, and passes
 * each hit to a function found in the environment. apply picks one of four parallel pipelines by
 * closureid. Start* walks the list, *FirstElement tests one element through *Expression and
 * *CompoundForm, and the Bind* methods record the prefix, head, rest and tail segments as Frame
 * bindings. Each hit is interleaved with a promise that resumes the scan one element later, so
 * later positions are searched only on demand. Continuations travel as an integer label plus an
 * object[] state, which call unpacks in the layout its producers wrote.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.laziness.thunks;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// Serializable closure whose closureid selects one of the four pipelines. The captured env
    /// comes from the ClosureAtom base, and it is the environment that Compose*Result extends with
    /// a found frame.
    /// </summary>
    [Serializable()]
    public class SearchClosure2 : ClosureAtom {
        /// <summary>
        /// Runs the closureid pipeline on args. When exp is not Symbols3.TerminatorKey, only the
        /// head of the frame stream is used, which gives a single composed result. When exp is
        /// TerminatorKey, every frame is composed lazily through flatmap. If nothing is found,
        /// TerminatorKey yields the empty stream, a SymbolAtom exp is returned unchanged, and any
        /// other exp raises OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable res = null;
            // prereq starts as null. A closureid outside 0 to 3 matches no case, and since null is
            // not KStream.theEmptyStream, the fallback below is skipped and null is returned.
            Flowable prereq = null;
            switch (closureid) {
            case 3: 
                prereq = StartSequence(args, env, globals);
                if (prereq != KStream.theEmptyStream) {
                    // This is a reference comparison, so exp must be the very TerminatorKey
                    // instance to select the all-results branch.
                    if (exp != Symbols3.TerminatorKey)
                        res = ComposeSequenceResult(env.adjoin((Frame) prereq.getHead()), globals);
                    else {
                        // Label 11 must match the case in call that composes a sequence result.
                        // The state holds only globals because call takes env from this closure.
                        Flowable prereqcopy = prereq;
                        SearchClosure2 parent_closure = this;
                        int label = 11;
                        object[] __state = new object[]{globals};
                        res = prereqcopy.flatmap(new GenericInternalFunction(parent_closure, label, __state));
                    }
                }
                break;
            // Same shape as case 3, using the search pipeline and label 8 to compose each frame.
            case 2: 
                prereq = StartSearch(args, env, globals);
                if (prereq != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey)
                        res = ComposeSearchResult(env.adjoin((Frame) prereq.getHead()), globals);
                    else {
                        Flowable prereqcopy = prereq;
                        SearchClosure2 parent_closure = this;
                        int label = 8;
                        object[] __state = new object[]{globals};
                        res = prereqcopy.flatmap(new GenericInternalFunction(parent_closure, label, __state));
                    }
                }
                break;
            // Same shape as case 3, using the query pipeline and label 5 to compose each frame.
            case 1: 
                prereq = StartQuery(args, env, globals);
                if (prereq != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey)
                        res = ComposeQueryResult(env.adjoin((Frame) prereq.getHead()), globals);
                    else {
                        Flowable prereqcopy = prereq;
                        SearchClosure2 parent_closure = this;
                        int label = 5;
                        object[] __state = new object[]{globals};
                        res = prereqcopy.flatmap(new GenericInternalFunction(parent_closure, label, __state));
                    }
                }
                break;
            // Same shape as case 3, using the match pipeline and label 2 to compose each frame.
            case 0: 
                prereq = StartMatch(args, env, globals);
                if (prereq != KStream.theEmptyStream) {
                    if (exp != Symbols3.TerminatorKey)
                        res = ComposeMatchResult(env.adjoin((Frame) prereq.getHead()), globals);
                    else {
                        Flowable prereqcopy = prereq;
                        SearchClosure2 parent_closure = this;
                        int label = 2;
                        object[] __state = new object[]{globals};
                        res = prereqcopy.flatmap(new GenericInternalFunction(parent_closure, label, __state));
                    }
                }
                break;
            }
            // Reached when no element at any position produced a frame. The exp argument then
            // chooses the fallback result.
            if (prereq == KStream.theEmptyStream) {
                if (exp == Symbols3.TerminatorKey)
                    res = KStream.theEmptyStream;
                else if (exp is SymbolAtom) res = exp; else
                    throw new OutOfTheLanguageException(exp);
            }
            return res;
        }
        
        /// <summary>
        /// Single entry point for every continuation this class hands to flatmap or to an
        /// interleave promise. Labels 0, 3, 6 and 9 receive a found frame as arg and add the tail
        /// binding. Labels 1, 4, 7 and 10 resume the scan past the element stored in state[0].
        /// Labels 2, 5, 8 and 11 compose one result per frame for apply's TerminatorKey branch. An
        /// unknown label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch (label) {
            case 0: 
                // state is {rest after the element, env, globals} as written by MatchFirstElement,
                // and arg is a frame produced by MatchExpression.
                result = MatchRemaining((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                break;
            case 1: 
                // state is {position, iseg, startup frame, env, globals} from MatchSequence.
                // Taking cdr moves to the next position while keeping iseg, so the new prefix
                // segment covers everything up to and including the element that just hit.
                result = MatchSequence(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                break;
            case 2: 
                // The adjoined environment is stored in the static InternalFunction.addjoinresult
                // before being passed on. That field therefore holds the environment of the most
                // recently composed frame.
                InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                result = ComposeMatchResult(InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            case 3: 
                result = QueryRemaining((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                break;
            case 4: 
                result = QuerySequence(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                break;
            case 5: 
                InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                result = ComposeQueryResult(InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            case 6: 
                result = SearchRemaining((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                break;
            case 7: 
                result = SearchSequence(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                break;
            case 8: 
                InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                result = ComposeSearchResult(InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            case 9: 
                result = ProcessRemaining((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                break;
            case 10: 
                result = InterleaveSequence(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                break;
            case 11: 
                InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                result = ComposeSequenceResult(InternalFunction.addjoinresult, (Globals) state[0]);
                break;
            }
            return result;
        }
        
        /// <summary>
        /// Pipeline selector read by apply: 0 is match, 1 query, 2 search and 3 sequence. It is set
        /// only by the constructor.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// Only cid is kept. env goes to the ClosureAtom base, and globals is not stored, since
        /// every method receives it as a parameter.
        /// </summary>
        public SearchClosure2(int cid, Environment env, Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Starts the scan at the first element with an empty frame. iseg equals exp, so the prefix
        /// segment begins empty.
        /// </summary>
        public Flowable StartSequence(Compound exp, Environment env, Globals globals) {
            {
                Frame cframe = (Frame) PairFrame.nil;
                return InterleaveSequence(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Walks exp from the current position, keeping a SegmentAtom from iseg up to that position
        /// as the prefix. At the first element that yields a non-empty stream, it returns that
        /// stream interleaved with a promise that later rescans from the next element, so the
        /// search stays lazy. For args (a b c) where only b passes, a misses and the prefix grows
        /// to (a), then b hits with tail (c), and the promise resumes at (c) with prefix (a b). If
        /// nothing hits, the loop reaches nil and the empty stream results.
        /// </summary>
        public Flowable InterleaveSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // This is the frame as received, before the SegmentKey binding below. The promise
                // carries this frame so that the resumed scan binds its own fresh prefix instead
                // of stacking a second one.
                Frame cframe_0_startup = (Frame) cframe;
                Flowable y_str = null;
                SegmentAtom y_seg = new SegmentAtom(iseg, exp);
                // cframe holds the same y_seg object that setEnd later changes, so the prefix seen
                // by a hit reflects the loop's current position.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.SegmentKey, y_seg)));
                while (exp != Compound.nil)
                {
                    // The assignment inside the test keeps the stream for the return below. A miss
                    // is detected by reference comparison with theEmptyStream.
                    if ((y_str = ProcessFirstElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                        Flowable y_str_copy = y_str;
                        SearchClosure2 closurec = this;
                        int ccid = 10;
                        object[] __st = new object[5];
                        // This layout must agree with call's case 10, which reads exp, iseg and
                        // the startup frame in this order.
                        __st[0] = exp; __st[1] = iseg; __st[2] = cframe_0_startup; __st[3] = env; __st[4] = globals;
                        // Label 10 must match call's InterleaveSequence case. The promise is
                        // forced only when the interleaved stream needs elements beyond those from
                        // this hit.
                        return y_str_copy.interleave(new GenericPromise(closurec, ccid, __st));
                    }
                    // Advances exp and moves the prefix end in one step, so the segment grows to
                    // include the element that just missed.
                    y_seg.setEnd(exp = exp.cdr);
                }
                // exp is nil here, so this returns the empty stream; any hit would already have
                // returned from inside the loop.
                return ProcessFirstElement(exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Tests a single element. Its head is turned into a stream of frames, and each frame then
        /// gets its tail segment through label 9. At the end of the list it returns the empty
        /// stream.
        /// </summary>
        public Flowable ProcessFirstElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    Flowable y_str_head = ProcessExpression(exp.car, cframe, env, globals);
                    SearchClosure2 closurec = this;
                    int ccid = 9;
                    object[] __st = new object[3];
                    // The state layout {rest, env, globals} is what call's case 9 unpacks.
                    __st[0] = exp.cdr; __st[1] = env; __st[2] = globals;
                    return y_str_head.flatmap(new GenericInternalFunction(closurec, ccid, __st));
                }
                else return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Continuation body for label 9. arg becomes cframe, and exp is the list after the matched
        /// element.
        /// </summary>
        public Flowable ProcessRemaining(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindRemainingSegment(exp, (Compound) exp, cframe, env, globals);
        }
        
        public Flowable BindRemainingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The tail runs from the position after the matched element to the end of the
                // list, with nil as the end marker; for example, it is (c) when b matched in (a b
                // c). The frame itself is returned as the Flowable result.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        public Flowable ProcessExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            {
                // An element that wfeCheckExpression rejects with null yields no frames, which the
                // scan counts as a miss.
                Sexp expargs0 = WfeHelper.wfeCheckExpression(exp);
                if (expargs0 != null)
                    return ProcessCompoundForm((Compound) expargs0, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        
        public Flowable ProcessCompoundForm(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    // An element passes if its head equals Symbols3.z123477, either directly or as
                    // the expression inside a typed expression. Any other head makes the element a
                    // miss.
                    if (!exp.car.equalp(Symbols3.z123477))
                        if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123477))
                            return KStream.theEmptyStream;
                    // HeadKey keeps the original head, including any typed wrapper, rather than
                    // the unwrapped expression.
                    cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car)));
                    exp = (Compound) exp.cdr;
                }
                else return KStream.theEmptyStream;
                // exp now starts after the head, so the rest segment covers the form's arguments;
                // for a form (H c d), where H passes the test above, it is (c d).
                return BindTailSegment(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // RestSegmentKey spans from just after the head to the end of the form.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        /// <summary>
        /// Every key read here must be bound. SegmentKey, HeadKey, RestSegmentKey and
        /// TailSegmentKey come from a frame this pipeline produced and adjoined onto env.
        /// ConcatFunction and Symbols3.m23454 are not bound anywhere in this class, so they must be
        /// found through the closure's environment.
        /// </summary>
        public Flowable ComposeSequenceResult(Environment env, Globals globals) {
            {
                // Builds the argument from the inside out. The RestSegmentKey value is
                // crossAppend-ed with nil and passed to the HeadKey value's apply. That result is
                // crossCons-ed onto nil and given to the ConcatFunction value. The outcome is
                // crossCons-ed onto the TailSegmentKey value crossAppend-ed with nil, and the
                // SegmentKey value is crossAppend-ed with that. The whole is then applied through
                // the Symbols3.m23454 function.
                return ((Flowable) env.lookupVariable(Symbols3.m23454)).apply((Flowable) env.lookupVariable(Symbols3.SegmentKey).crossAppend((Flowable) env.lookupVariable(Symbols3.ConcatFunction).apply((Flowable) env.lookupVariable(Symbols3.HeadKey).apply((Flowable) env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable) Compound.nil))), null, globals);
            }
        }
        
        /// <summary>
        /// Same start as StartSequence, entering the search pipeline.
        /// </summary>
        public Flowable StartSearch(Compound exp, Environment env, Globals globals) {
            {
                Frame cframe = (Frame) PairFrame.nil;
                return SearchSequence(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Same scan as InterleaveSequence. Label 7 must match call's SearchSequence case, which
        /// reads this five-slot state.
        /// </summary>
        public Flowable SearchSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                Frame cframe_0_startup = (Frame) cframe;
                Flowable y_str = null;
                SegmentAtom y_seg = new SegmentAtom(iseg, exp);
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.SegmentKey, y_seg)));
                while (exp != Compound.nil)
                {
                    if ((y_str = SearchFirstElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                        Flowable y_str_copy = y_str;
                        SearchClosure2 closurec = this;
                        int ccid = 7;
                        object[] __st = new object[5];
                        __st[0] = exp; __st[1] = iseg; __st[2] = cframe_0_startup; __st[3] = env; __st[4] = globals;
                        return y_str_copy.interleave(new GenericPromise(closurec, ccid, __st));
                    }
                    // Advancing exp and the prefix end together keeps the segment ending at the
                    // current position.
                    y_seg.setEnd(exp = exp.cdr);
                }
                return SearchFirstElement(exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Same as ProcessFirstElement, continuing through label 6 into SearchRemaining.
        /// </summary>
        public Flowable SearchFirstElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    Flowable y_str_head = SearchExpression(exp.car, cframe, env, globals);
                    SearchClosure2 closurec = this;
                    int ccid = 6;
                    object[] __st = new object[3];
                    __st[0] = exp.cdr; __st[1] = env; __st[2] = globals;
                    return y_str_head.flatmap(new GenericInternalFunction(closurec, ccid, __st));
                }
                else return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Continuation body for label 6, which adds the tail binding to a found frame.
        /// </summary>
        public Flowable SearchRemaining(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindSearchSegment(exp, (Compound) exp, cframe, env, globals);
        }
        
        public Flowable BindSearchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The tail runs from after the matched element to the end of the list.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        public Flowable SearchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            {
                // A null check result counts as a miss for the scan.
                Sexp expargs0 = WfeHelper.wfeCheckExpression(exp);
                if (expargs0 != null)
                    return SearchCompoundForm((Compound) expargs0, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        
        public Flowable SearchCompoundForm(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    // Uses the same head test as ProcessCompoundForm: either a direct match or a
                    // typed expression that wraps Symbols3.z123477.
                    if (!exp.car.equalp(Symbols3.z123477))
                        if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123477))
                            return KStream.theEmptyStream;
                    cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car)));
                    exp = (Compound) exp.cdr;
                }
                else return KStream.theEmptyStream;
                return BindSearchTail(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        public Flowable BindSearchTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The rest segment covers the form's arguments after the head.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        /// <summary>
        /// Built like ComposeSequenceResult, but the final function is the one bound to
        /// Symbols3.z123453.
        /// </summary>
        public Flowable ComposeSearchResult(Environment env, Globals globals) {
            {
                return ((Flowable) env.lookupVariable(Symbols3.z123453)).apply((Flowable) env.lookupVariable(Symbols3.SegmentKey).crossAppend((Flowable) env.lookupVariable(Symbols3.ConcatFunction).apply((Flowable) env.lookupVariable(Symbols3.HeadKey).apply((Flowable) env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable) Compound.nil))), null, globals);
            }
        }
        
        /// <summary>
        /// Same start as StartSequence, entering the query pipeline.
        /// </summary>
        public Flowable StartQuery(Compound exp, Environment env, Globals globals) {
            {
                Frame cframe = (Frame) PairFrame.nil;
                return QuerySequence(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Same scan as InterleaveSequence. Label 4 must match call's QuerySequence case.
        /// </summary>
        public Flowable QuerySequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                Frame cframe_0_startup = (Frame) cframe;
                Flowable y_str = null;
                SegmentAtom y_seg = new SegmentAtom(iseg, exp);
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.SegmentKey, y_seg)));
                while (exp != Compound.nil)
                {
                    if ((y_str = QueryFirstElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                        Flowable y_str_copy = y_str;
                        SearchClosure2 closurec = this;
                        int ccid = 4;
                        object[] __st = new object[5];
                        __st[0] = exp; __st[1] = iseg; __st[2] = cframe_0_startup; __st[3] = env; __st[4] = globals;
                        return y_str_copy.interleave(new GenericPromise(closurec, ccid, __st));
                    }
                    y_seg.setEnd(exp = exp.cdr);
                }
                return QueryFirstElement(exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Same as ProcessFirstElement, continuing through label 3 into QueryRemaining.
        /// </summary>
        public Flowable QueryFirstElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    Flowable y_str_head = QueryExpression(exp.car, cframe, env, globals);
                    SearchClosure2 closurec = this;
                    int ccid = 3;
                    object[] __st = new object[3];
                    __st[0] = exp.cdr; __st[1] = env; __st[2] = globals;
                    return y_str_head.flatmap(new GenericInternalFunction(closurec, ccid, __st));
                }
                else return KStream.theEmptyStream;
            }
        }
        
        public Flowable QueryRemaining(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindQuerySegment(exp, (Compound) exp, cframe, env, globals);
        }
        
        public Flowable BindQuerySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The tail runs from after the matched element to the end of the list.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        public Flowable QueryExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            {
                // A null check result counts as a miss for the scan.
                Sexp expargs0 = WfeHelper.wfeCheckExpression(exp);
                if (expargs0 != null)
                    return QueryCompoundForm((Compound) expargs0, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        
        public Flowable QueryCompoundForm(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    // Uses the same head test as ProcessCompoundForm.
                    if (!exp.car.equalp(Symbols3.z123477))
                        if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123477))
                            return KStream.theEmptyStream;
                    cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car)));
                    exp = (Compound) exp.cdr;
                }
                else return KStream.theEmptyStream;
                return BindQueryTail(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        public Flowable BindQueryTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The rest segment covers the form's arguments after the head.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        /// <summary>
        /// Built like ComposeSequenceResult, but the final function is the one bound to
        /// Symbols3.m23452.
        /// </summary>
        public Flowable ComposeQueryResult(Environment env, Globals globals) {
            {
                return ((Flowable) env.lookupVariable(Symbols3.m23452)).apply((Flowable) env.lookupVariable(Symbols3.SegmentKey).crossAppend((Flowable) env.lookupVariable(Symbols3.ConcatFunction).apply((Flowable) env.lookupVariable(Symbols3.HeadKey).apply((Flowable) env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable) Compound.nil))), null, globals);
            }
        }
        
        /// <summary>
        /// Same start as StartSequence, entering the match pipeline.
        /// </summary>
        public Flowable StartMatch(Compound exp, Environment env, Globals globals) {
            {
                Frame cframe = (Frame) PairFrame.nil;
                return MatchSequence(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Same scan as InterleaveSequence. Label 1 must match call's MatchSequence case.
        /// </summary>
        public Flowable MatchSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                Frame cframe_0_startup = (Frame) cframe;
                Flowable y_str = null;
                SegmentAtom y_seg = new SegmentAtom(iseg, exp);
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.SegmentKey, y_seg)));
                while (exp != Compound.nil)
                {
                    if ((y_str = MatchFirstElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                        Flowable y_str_copy = y_str;
                        SearchClosure2 closurec = this;
                        int ccid = 1;
                        object[] __st = new object[5];
                        __st[0] = exp; __st[1] = iseg; __st[2] = cframe_0_startup; __st[3] = env; __st[4] = globals;
                        return y_str_copy.interleave(new GenericPromise(closurec, ccid, __st));
                    }
                    y_seg.setEnd(exp = exp.cdr);
                }
                return MatchFirstElement(exp, cframe, env, globals);
            }
        }
        
        /// <summary>
        /// Same as ProcessFirstElement, continuing through label 0 into MatchRemaining.
        /// </summary>
        public Flowable MatchFirstElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    Flowable y_str_head = MatchExpression(exp.car, cframe, env, globals);
                    SearchClosure2 closurec = this;
                    int ccid = 0;
                    object[] __st = new object[3];
                    __st[0] = exp.cdr; __st[1] = env; __st[2] = globals;
                    return y_str_head.flatmap(new GenericInternalFunction(closurec, ccid, __st));
                }
                else return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchRemaining(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindMatchSegment(exp, (Compound) exp, cframe, env, globals);
        }
        
        public Flowable BindMatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The tail runs from after the matched element to the end of the list.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            {
                // A null check result counts as a miss for the scan.
                Sexp expargs0 = WfeHelper.wfeCheckExpression(exp);
                if (expargs0 != null)
                    return MatchCompoundForm((Compound) expargs0, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchCompoundForm(Compound exp, Frame cframe, Environment env, Globals globals) {
            {
                if (exp != Compound.nil) {
                    // Uses the same head test as ProcessCompoundForm.
                    if (!exp.car.equalp(Symbols3.z123477))
                        if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.z123477))
                            return KStream.theEmptyStream;
                    cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car)));
                    exp = (Compound) exp.cdr;
                }
                else return KStream.theEmptyStream;
                return BindMatchTail(exp, (Compound) exp, cframe, env, globals);
            }
        }
        
        public Flowable BindMatchTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            {
                // The rest segment covers the form's arguments after the head.
                cframe = (Frame) (cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, (Compound) Compound.nil))));
                return cframe;
            }
        }
        
        /// <summary>
        /// Built like ComposeSequenceResult, but the final function is the one bound to
        /// Symbols3.m23460.
        /// </summary>
        public Flowable ComposeMatchResult(Environment env, Globals globals) {
            {
                return ((Flowable) env.lookupVariable(Symbols3.m23460)).apply((Flowable) env.lookupVariable(Symbols3.SegmentKey).crossAppend((Flowable) env.lookupVariable(Symbols3.ConcatFunction).apply((Flowable) env.lookupVariable(Symbols3.HeadKey).apply((Flowable) env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable) Compound.nil))), null, globals);
            }
        }
    }
}
