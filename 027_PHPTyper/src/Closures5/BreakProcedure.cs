/*
 * Implements one closure class with four behaviours, chosen by a numeric id. Each `apply` call
 * first pattern-matches its argument list into a frame of bindings, then runs a body in the
 * captured environment extended by that frame. Id 0 takes three arguments and passes a new id-1
 * closure, Actuals and an AdjustSegSize result to MapSegment; id 1 takes two arguments and returns
 * TotypeStar of X and Sco while saving and restoring EnableDefPropExtraction. Id 2 takes two
 * segment atoms as X and Y and compares their SegmentLength values to pick one of two `ifmethod`
 * branches; id 3 takes a value plus an empty segment. Matching yields streams, where
 * KStream.theEmptyStream means failure, and continuations re-enter through `call` and `ifmethod`
 * by integer labels.
 */
namespace PHPTyper.Closures5
{
    [System.Serializable()]
    public class BreakProcedure : global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Selects which match/body pair `apply` runs: 0 bind-args, 1 result, 2 segment pair, 3
        /// empty segment. An id outside 0–3 hits no case, so `temp` stays null, the fallback test
        /// is false and `apply` returns null.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the ClosureAtom base and is read back as `this.env`, which every
        /// match and body below extends. For id 1 it is the frame-extended environment built by
        /// `BindArgsBody`, which is how ScoSymbol resolves there.
        /// </summary>
        public BreakProcedure(int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// Returns the body's stream when the match succeeds. `exp` is only compared, never
        /// evaluated: the CallXOperator marker changes how case 2 uses its matches and how a failed
        /// match is reported.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable temp = null;
            // Each case follows one pattern: match `args` against `this.env`, and if the result is
            // not the empty stream, adjoin its head (a Frame) to `this.env` and evaluate the body
            // there.
            switch (this.closureid)
            {
                // Closure created by BindArgsBody for MapSegment: exactly two arguments bound to X
                // and Y.
                case 1:
                    temp = this.MatchResultArgs(args, this.env, globals);
                    if ((object)temp != (object)global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        result = this.ResultBody(this.env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)temp.getHead())), globals);
                    }
                    break;
                // Exactly two arguments, the second an empty SegmentAtom; see MatchEmptySegment.
                case 3:
                    temp = this.MatchEmptySegment(args, this.env, globals);
                    if ((object)temp != (object)global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        result = this.EmptySegmentBody(this.env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)temp.getHead())), globals);
                    }
                    break;
                // The only case whose match can yield a stream of frames, through the flatmap in
                // MatchSegmentPair, so the caller's mode decides how many frames are used.
                case 2:
                    temp = this.MatchSegmentPair(args, this.env, globals);
                    if ((object)temp != (object)global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        // Without the CallXOperator marker, only the first frame is used and the
                        // body runs once.
                        if ((object)exp != (object)global::PHPTyper.Closures5.TyperSymbols.CallXOperator)
                        {
                            result = this.SegmentPairBody(this.env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)temp.getHead())), globals);
                        }
                        else
                        {
                            // With the marker, every frame is fed to `call` label 1 with `globals`
                            // as state, so the body runs once per frame and the results are
                            // concatenated by flatmap.
                            result = temp.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] {
                                        globals}));
                        }
                    }
                    break;
                // Top-level entry: exactly three arguments bound to Actuals, FormalArgs and
                // ScoSymbol.
                case 0:
                    temp = this.MatchBindArgs(args, this.env, globals);
                    if ((object)temp != (object)global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        result = this.BindArgsBody(this.env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)temp.getHead())), globals);
                    }
                    break;
            }
            // Reached only when the case's match failed; a successful match leaves `temp`
            // non-empty and keeps the body's result.
            if ((object)temp == (object)global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // With the CallXOperator marker, a failed match is an empty result stream rather
                // than an error, so the caller simply gets no solutions.
                if ((object)exp == (object)global::PHPTyper.Closures5.TyperSymbols.CallXOperator)
                {
                    result = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else
                {
                    // Otherwise a symbol passed as `exp` is handed back unchanged as the result.
                    if ((object)exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    {
                        result = exp;
                    }
                    else
                    {
                        // Any other `exp` with no matching argument pattern is rejected as outside
                        // the language.
                        throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Continuation entry used by GenericInternalFunction: `label` names the resume point,
        /// `state` holds what the creator packed and `arg` is the stream element being mapped.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // From MatchSegmentPair: state is [remaining args, env, globals] and `arg` is the
                // frame already holding X, so Y is matched against the remaining arguments.
                case 0:
                    result = this.MatchRestSegments(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((global::Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 1:
                    // From case 2 in call-marker mode. The adjoined environment is stored in the
                    // static InternalFunction.addjoinresult before use, so each such call
                    // overwrites that shared field.
                    global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = this.env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()));
                    result = this.SegmentPairBody(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((global::Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
            }
            return result;
        }
        /// <summary>
        /// Branch bodies for the ifinternalfunction built in SegmentPairBody, which calls back here
        /// with label 160 or 159 depending on the comparison result. `env` is the frame-extended
        /// environment that holds X and Y.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Applies SegmentNthFirst to (SegmentLength of Y, X); the length of Y is the first
                // argument.
                case 159:
                    result = env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentNthFirst).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentLength).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.YSymbol).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.XSymbol).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                // Builds Segment over X's elements appended to the result of SegmentNthRest
                // applied to (SegmentLength of X, Segment over Y's elements).
                case 160:
                    result = env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentSymbol).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.XSymbol).crossAppend(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentNthRest).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentLength).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.XSymbol).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentSymbol).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.YSymbol).crossAppend(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Requires exactly two arguments; any other length fails at once with the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptySegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The first argument is bound to X before the second is checked, but a failed check
            // discards that frame.
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.XSymbol, exp.car));
                exp = exp.cdr;
                // The second argument must be a SegmentAtom and must report isEmpty; a non-segment
                // or a non-empty segment fails the match.
                if ((!(exp.car is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)) || (!((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp.car)).isEmpty()))
                {
                    return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Returns whatever the function bound to SegmentSymbol gives for an empty argument list;
        /// X, though bound, is not used.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptySegmentBody(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentSymbol).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// An empty argument list fails at once. Otherwise the first argument is matched as X, and
        /// the resulting stream is flatmapped through `call` label 0, with the rest of the list,
        /// env and globals as state, to match Y.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentPair(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                return this.MatchFirstSegment(exp.car, cframe, env, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {
                            exp.cdr, env, globals}));
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Accepts only a one-element remainder, so the whole argument list must be exactly two
        /// items; zero or three or more remaining items fail.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestSegments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Checking `exp` against nil first is needed because `exp.cdr` is only read on a
            // non-nil list.
            if (((object)exp != (object)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                return this.MatchSecondSegment(exp.car, cframe, env, globals);
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// The second argument must itself be a SegmentAtom; any other Sexp fails the match.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
            {
                return this.MatchSecondSegmentValue(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env, globals);
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Passes the unwrapped segment list both as the value to bind and as `iseg`.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondSegmentValue(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.BindSecondSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Adds a Y binding to the frame that already holds X and returns that frame as the
        /// single-result stream. Y is rewrapped in a new SegmentAtom built from the list and nil
        /// rather than reusing the original atom.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.YSymbol, new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Same test as MatchSecondSegment, for the first argument: a non-segment yields the empty
        /// stream, so MatchSegmentPair's flatmap produces nothing.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
            {
                return this.MatchFirstSegmentValue(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env, globals);
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstSegmentValue(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.BindFirstSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Starts from the empty PairFrame passed by MatchSegmentPair and binds X to a fresh
        /// SegmentAtom over the segment's list.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.XSymbol, new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Applies GreaterThan to (SegmentLength of Y, SegmentLength of X), so Y's length comes
        /// first. It then flatmaps that result through an ifinternalfunction that resumes in
        /// `ifmethod` with label 160 or 159 in this same environment.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable SegmentPairBody(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.GreaterThan).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentLength).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.YSymbol).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentLength).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.XSymbol).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.ifinternalfunction(160, 159, this, env, globals));
        }
        /// <summary>
        /// Requires exactly three arguments; for any other count no binding is made and the empty
        /// stream is returned.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindArgs(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Bindings are added in argument order: first Actuals, then FormalArgs, then
            // ScoSymbol.
            if (exp.Length() == 3)
            {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Actuals, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.FormalArgs, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.ScoSymbol, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Creates a closure with id 1 whose environment is this frame-extended env, so its body
        /// sees ScoSymbol from this call. MapSegment receives that closure, Actuals, and
        /// AdjustSegSize applied to (FormalArgs, SegmentLength of Actuals, BangKeyword applied to
        /// EmptyKeyword's result).
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgsBody(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.MapSegment).apply(new global::PHPTyper.Closures5.BreakProcedure(1, env, globals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Actuals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.AdjustSegSize).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.FormalArgs).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.SegmentLength).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Actuals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.BangKeyword).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.EmptyKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Requires exactly two arguments, bound to X and then Y in order; any other count yields
        /// the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchResultArgs(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.XSymbol, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.YSymbol, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Each step is forced with forceAllSolutions before the next starts. First the current
        /// EnableDefPropExtraction is copied into TmpEnableDefPropExtraction, which is defined in
        /// the local frame. Then ResultSymbol is defined as TotypeStar applied to (X, Sco), where
        /// Sco comes from the id-0 environment this closure captured.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResultBody(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(global::PHPTyper.Closures5.TyperSymbols.TmpEnableDefPropExtraction, env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.EnableDefPropExtraction)))).forceAllSolutions();
            ((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(global::PHPTyper.Closures5.TyperSymbols.ResultSymbol, env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.TotypeStar).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.XSymbol).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.ScoSymbol).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)))).forceAllSolutions();
            // Writes the saved copy back, so EnableDefPropExtraction ends with the value it had
            // before the TotypeStar call even if that call changed it.
            env.setVariable(global::PHPTyper.Closures5.TyperSymbols.EnableDefPropExtraction, env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.TmpEnableDefPropExtraction)).forceAllSolutions();
            // The result is read back from the local ResultSymbol binding and not from the
            // TotypeStar call, so the restore above takes place before the value is returned.
            return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.ResultSymbol);
        }
    }
}
