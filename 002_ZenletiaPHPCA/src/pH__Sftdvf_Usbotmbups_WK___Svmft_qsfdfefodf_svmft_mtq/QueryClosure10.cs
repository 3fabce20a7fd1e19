/*
 * Searches an argument list for an item headed by the keyword symbol, rewrites the list around
 * each match and returns the results as a lazy stream. For each match the search binds four frame
 * entries: the items before the match, the keyword, the keyword's own arguments and the items
 * after the match. Each match frame is then adjoined to the closure environment and passed to a
 * combined query that calls a join function looked up there. The Left, Middle, Right and
 * unprefixed method families are identical except for that join function, and closureid picks one
 * of them in apply. Deferred steps re-enter through call, keyed by integer labels whose state
 * arrays are filled by the methods that create them.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Zenletia.Kablok.Runtime.exceptions;
    
    /// <summary>
    /// Instances close over the environment given to the base constructor. apply is the entry
    /// point, and the other methods are search steps that apply starts directly or that call
    /// resumes later.
    /// </summary>
    [System.Serializable()]
    public class QueryClosure10 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Dispatches the continuations that this class hands to flatmap and interleave. Labels
        /// come in threes per family: 0–2 Left, 3–5 Middle, 6–8 Right and 9–11 unprefixed. The
        /// first label of each three gets state {items after the match, env, globals} and a matched
        /// Frame as arg, and it binds the tail. The second gets {matched position, start of list,
        /// frame before the segment binding, env, globals} and resumes the search one item later.
        /// The third gets {globals} and an arg whose head is a frame to adjoin and query.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            // Stays null for a label outside 0–11, and that null is what gets returned.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retvalue = null;
            switch (label) {
                case 0:
                    // Label 0 runs after a Left keyword item matched. state[0] is the list after
                    // that item, so it becomes the tail segment of the frame passed in arg.
                    retvalue = this.EvaluateLeftInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 1:
                    // Label 1: the Left search matched at state[0], so resuming from its cdr looks
                    // for later keyword items. state[1] keeps the segment anchored at the start of
                    // the list.
                    retvalue = this.EvaluateLeftAllInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])));
                    break;
                case 2:
                    // Label 2: the frame is adjoined to the closure's env and the result is stored
                    // in InternalFunction.addjoinresult, which the next line reads back. Both
                    // steps run in this order for every frame the flatmap visits, so the stored
                    // value is always the most recent adjoin.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    retvalue = this.RunLeftCombinedQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 3:
                    // Label 3 is the Middle version of label 0 and binds the tail after a Middle
                    // match.
                    retvalue = this.EvaluateMiddleInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 4:
                    // Label 4 resumes the Middle walk one item past the match at state[0].
                    retvalue = this.EvaluateMiddleAllInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])));
                    break;
                case 5:
                    // Label 5 adjoins one Middle match frame and runs RunMiddleCombinedQuery on
                    // the result.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    retvalue = this.RunMiddleCombinedQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 6:
                    // Label 6 is the Right version of label 0 and binds the tail after a Right
                    // match.
                    retvalue = this.EvaluateRightInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 7:
                    // Label 7 resumes the Right walk one item past the match at state[0].
                    retvalue = this.EvaluateRightAllInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])));
                    break;
                case 8:
                    // Label 8 adjoins one Right match frame and runs RunRightCombinedQuery on the
                    // result.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    retvalue = this.RunRightCombinedQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 9:
                    // Label 9 binds the tail for the unprefixed family, which apply uses when
                    // closureid is 3.
                    retvalue = this.EvaluateInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 10:
                    // Label 10 resumes the unprefixed walk one item past the match at state[0].
                    retvalue = this.EvaluateAllInFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])));
                    break;
                case 11:
                    // Label 11 adjoins one match frame and runs RunCombinedQuery on the result.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    retvalue = this.RunCombinedQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
            }
            return retvalue;
        }
        
        /// <summary>
        /// Chooses the method family that apply uses: 0 Left, 1 Middle, 2 Right and 3 the
        /// unprefixed one. It is set only by the constructor.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// The environment goes to the base class. It is what apply and labels 2, 5, 8 and 11 read
        /// as env when they adjoin match frames.
        /// </summary>
        public QueryClosure10(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        
        /// <summary>
        /// Starts the search over exp with an empty frame. exp is passed as both the position and
        /// the segment start, so the first segment is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.EvaluateAllInFrame(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Runs the search over args for the family that closureid picks. When exp is not
        /// TerminatorKey, only the first match is used and its query result is returned directly.
        /// When exp is TerminatorKey, every match is queried through a lazy flatmap. With no match,
        /// a TerminatorKey yields the empty stream, a SymbolAtom exp is returned unchanged and any
        /// other exp throws OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retvalue = null;
            // Left null when closureid is outside 0–3, because then no case assigns it.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable candidatefunctions = null;
            switch (closureid) {
                case 3:
                    candidatefunctions = this.EvaluateAll(args, this.env, globals);
                    // The empty stream here means no item in args passed the keyword test; that
                    // case is handled after the switch.
                    if ((candidatefunctions != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != Symbols3.TerminatorKey)) {
                            // getHead takes the first match only, and any later matches are not
                            // queried on this path.
                            retvalue = this.RunCombinedQuery(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidatefunctions.getHead()))), globals);
                        }
                        else {
                            // Label 11 adjoins and queries each match frame in turn. The results
                            // are joined into one stream by flatmap.
                            retvalue = candidatefunctions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[] {
                                        globals}));
                        }
                    }
                    break;
                case 2:
                    // closureid 2 searches with the Right family and finishes with
                    // RightJoinFunction.
                    candidatefunctions = this.EvaluateRightAll(args, this.env, globals);
                    if ((candidatefunctions != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != Symbols3.TerminatorKey)) {
                            retvalue = this.RunRightCombinedQuery(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidatefunctions.getHead()))), globals);
                        }
                        else {
                            // Label 8 does for each Right match what the branch above does for the
                            // first one.
                            retvalue = candidatefunctions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] {
                                        globals}));
                        }
                    }
                    break;
                case 1:
                    // closureid 1 searches with the Middle family and finishes with
                    // SegmentJoinFunction.
                    candidatefunctions = this.EvaluateMiddleAll(args, this.env, globals);
                    if ((candidatefunctions != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != Symbols3.TerminatorKey)) {
                            retvalue = this.RunMiddleCombinedQuery(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidatefunctions.getHead()))), globals);
                        }
                        else {
                            // Label 5 does for each Middle match what the branch above does for
                            // the first one.
                            retvalue = candidatefunctions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] {
                                        globals}));
                        }
                    }
                    break;
                case 0:
                    // closureid 0 searches with the Left family and finishes with
                    // RepetitionJoinFunction.
                    candidatefunctions = this.EvaluateLeftAll(args, this.env, globals);
                    if ((candidatefunctions != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        if ((exp != Symbols3.TerminatorKey)) {
                            retvalue = this.RunLeftCombinedQuery(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(candidatefunctions.getHead()))), globals);
                        }
                        else {
                            // Label 2 does for each Left match what the branch above does for the
                            // first one.
                            retvalue = candidatefunctions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] {
                                        globals}));
                        }
                    }
                    break;
            }
            // Shared by all four families: with no match, the result depends only on exp.
            if ((candidatefunctions == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                if ((exp == Symbols3.TerminatorKey)) {
                    retvalue = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                    // A symbol passed as exp becomes the result when nothing in args matched.
                    if ((exp is SymbolAtom)) {
                        retvalue = exp;
                    }
                    else {
                        // Any exp that is neither TerminatorKey nor a symbol ends the call with
                        // this exception.
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return retvalue;
        }
        
        /// <summary>
        /// Body of label 9. cframe already holds the segment, head and rest bindings, and exp is
        /// the list after the matched item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindRemainderSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Adds TailSegmentKey, bound to a segment from exp to the end of the list, and returns the
        /// extended frame as the stream result. For (a b (K x y) c d) matched at (K x y), exp is (c
        /// d), so the tail is c d. When the match is the last item, exp is nil and the tail is
        /// empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Walks exp one position at a time and tries the item at each position. The SegmentAtom
        /// bound to SegmentKey runs from iseg to the current position and is widened with setEnd
        /// after each miss. At the first match it returns that match's frames interleaved with a
        /// promise (label 10) that restarts the walk one past the match from the original frame. If
        /// no position matches, the final EvaluateChain call on nil yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAllInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Kept without the segment binding, so the resumed walk binds a fresh SegmentAtom
            // instead of calling setEnd on the one already inside the returned frames.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rslt = null;
            // Starts as the items from iseg up to exp. On the first call both are the same list,
            // so the segment is empty.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, sa));
            // The position and the segment end move together. For (a b (K x y) c d) the segment is
            // empty at a, (a) at b and (a b) at (K x y).
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr , sa.setEnd(exp)) {
                rslt = this.EvaluateChain(exp, cframe, env, globals);
                if ((rslt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    // state[0] is the matched position. Label 10 resumes at its cdr with iseg
                    // unchanged, so a later match's segment includes this matched item: for ((K p)
                    // a (K q)) the second segment is ((K p) a).
                    return rslt.interleave(new GenericPromise(this, 10, new object[] {
                                            exp, iseg, frame, env, globals}));
                }
            }
            // exp is nil here, so this always returns the empty stream.
            return this.EvaluateChain(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Tests only exp.car. The flatmap passes each frame that test yields to label 9 with
        /// exp.cdr, and label 9 binds what follows as the tail. A nil exp gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return this.EvaluateItem(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] {
                                exp.cdr, env, globals}));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// A null from WfeHelper.wfeCheckExpression rejects the item with the empty stream.
        /// Otherwise the returned expression goes on to the keyword test, and the cast requires it
        /// to be a Compound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)) {
                return this.EvaluateKeywordItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)), cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Matches a non-empty list whose first element equals Symbols3.KeywordSymbol, either
        /// directly or as the inner expression of a typed expression. On a match it binds HeadKey
        /// to that first element unchanged, typed wrapper included, and passes the rest on. Every
        /// other shape yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateKeywordItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                // The item is rejected only when both tests fail. Short-circuiting means
                // getExpression is reached only for typed expressions.
                if ((!exp.car.equalp(Symbols3.KeywordSymbol) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.KeywordSymbol)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                // This binding is added before the rest is bound, so the frame that reaches label
                // 9 holds SegmentKey, HeadKey and RestSegmentKey.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // For (K x y), exp is now (x y) and is passed as both start and position.
            return this.BindKeywordTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey to the items after the keyword up to the end of that item: (x y)
        /// for (K x y), or an empty segment for (K).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindKeywordTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Rebuilds the argument list around the match and applies the join function to it. Reading
        /// inward: the HeadKey value is applied to the rest items, and that result is wrapped in a
        /// one-element list and passed to ConcatFunction. The ConcatFunction value is consed onto
        /// the tail items, and the segment items are appended in front. For (a b (K x y) c d) the
        /// join function receives a b C c d, where C is ConcatFunction applied to K's result on x
        /// y. All names are looked up in env, so the match frame must already be adjoined.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCombinedQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.CombinedJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Right-family counterpart of EvaluateAll, used by apply when closureid is 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRightAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.EvaluateRightAllInFrame(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same walk as EvaluateAllInFrame, but its continuations use labels 6 and 7, and the
        /// frames it yields end up in RunRightCombinedQuery.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRightAllInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rslt = null;
            // Empty on the first call, because EvaluateRightAll passes the same list as iseg and
            // exp.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, sa));
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr , sa.setEnd(exp)) {
                rslt = this.EvaluateRightChain(exp, cframe, env, globals);
                if ((rslt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    // Label 7 restarts the walk after this matched item and keeps iseg as the
                    // segment start.
                    return rslt.interleave(new GenericPromise(this, 7, new object[] {
                                            exp, iseg, frame, env, globals}));
                }
            }
            // Reached only with exp at nil, so it gives the empty stream.
            return this.EvaluateRightChain(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Hands each frame from the Right item test to label 6, together with the items after
        /// exp.car.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRightChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return this.EvaluateRightItem(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] {
                                exp.cdr, env, globals}));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of label 6: exp is the list after the matched item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRightInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindRightRemainder(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds TailSegmentKey to the items from exp onward, an empty segment when exp is nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRightRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Applies the same WfeHelper filter as EvaluateItem before the Right keyword test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRightItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)) {
                return this.EvaluateRightKeywordItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)), cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same keyword test as EvaluateKeywordItem, accepting KeywordSymbol bare or inside a typed
        /// expression.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRightKeywordItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if ((!exp.car.equalp(Symbols3.KeywordSymbol) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.KeywordSymbol)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return this.BindRightKeywordTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey to the keyword item's remaining elements.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRightKeywordTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds the same list as RunCombinedQuery but applies the value of RightJoinFunction to
        /// it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunRightCombinedQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.RightJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Middle-family counterpart of EvaluateAll, used by apply when closureid is 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMiddleAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.EvaluateMiddleAllInFrame(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same walk as EvaluateAllInFrame, but its continuations use labels 3 and 4, and the
        /// frames it yields end up in RunMiddleCombinedQuery.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMiddleAllInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Frame without the segment binding, saved for the label 4 resumption.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rslt = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, sa));
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr , sa.setEnd(exp)) {
                rslt = this.EvaluateMiddleChain(exp, cframe, env, globals);
                if ((rslt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    // Label 4 restarts the walk after this matched item.
                    return rslt.interleave(new GenericPromise(this, 4, new object[] {
                                            exp, iseg, frame, env, globals}));
                }
            }
            // exp is nil here, so the result is the empty stream.
            return this.EvaluateMiddleChain(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Hands each frame from the Middle item test to label 3, together with the items after
        /// exp.car.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMiddleChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return this.EvaluateMiddleItem(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] {
                                exp.cdr, env, globals}));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of label 3: exp is the list after the matched item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMiddleInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindMiddleRemainder(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds TailSegmentKey to the items from exp to the end of the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindMiddleRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Applies the same WfeHelper filter as EvaluateItem before the Middle keyword test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMiddleItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)) {
                return this.EvaluateMiddleKeywordItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)), cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same keyword test as EvaluateKeywordItem; a nil list or a different head yields the
        /// empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMiddleKeywordItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if ((!exp.car.equalp(Symbols3.KeywordSymbol) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.KeywordSymbol)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return this.BindMiddleKeywordTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey to the keyword item's remaining elements.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindMiddleKeywordTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds the same list as RunCombinedQuery but applies the value of SegmentJoinFunction to
        /// it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunMiddleCombinedQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.SegmentJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Left-family counterpart of EvaluateAll, used by apply when closureid is 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLeftAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return this.EvaluateLeftAllInFrame(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same walk as EvaluateAllInFrame, but its continuations use labels 0 and 1, and the
        /// frames it yields end up in RunLeftCombinedQuery.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLeftAllInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Frame without the segment binding, saved for the label 1 resumption.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable rslt = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, sa));
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr , sa.setEnd(exp)) {
                rslt = this.EvaluateLeftChain(exp, cframe, env, globals);
                if ((rslt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    // Label 1 restarts the walk after this matched item.
                    return rslt.interleave(new GenericPromise(this, 1, new object[] {
                                            exp, iseg, frame, env, globals}));
                }
            }
            // exp is nil here, so the result is the empty stream.
            return this.EvaluateLeftChain(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Hands each frame from the Left item test to label 0, together with the items after
        /// exp.car.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLeftChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return this.EvaluateLeftItem(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {
                                exp.cdr, env, globals}));
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of label 0: exp is the list after the matched item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLeftInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindLeftRemainder(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds TailSegmentKey to the items from exp to the end of the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLeftRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Applies the same WfeHelper filter as EvaluateItem before the Left keyword test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLeftItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)) {
                return this.EvaluateLeftKeywordItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)), cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same keyword test as EvaluateKeywordItem; a nil list or a different head yields the
        /// empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateLeftKeywordItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if ((!exp.car.equalp(Symbols3.KeywordSymbol) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.KeywordSymbol)))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return this.BindLeftKeywordTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey to the keyword item's remaining elements.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLeftKeywordTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds the same list as RunCombinedQuery but applies the value of RepetitionJoinFunction
        /// to it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunLeftCombinedQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols3.RepetitionJoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
    }
}
