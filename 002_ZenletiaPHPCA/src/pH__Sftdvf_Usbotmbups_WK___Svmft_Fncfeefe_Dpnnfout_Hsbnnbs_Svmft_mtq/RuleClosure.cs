/*
 * Rewrites expression lists by pattern: each instance is built with a closure id from 0 to 3, and
 * apply uses it to choose one matcher and one builder. A matcher walks the argument list and
 * returns a Frame of symbol bindings, or KStream.theEmptyStream when the shape does not fit. The
 * builder then runs in env adjoined with that frame, looks the bound symbols up again and applies
 * procedures found in the environment to assemble the result. Steps that may yield several matches
 * are chained lazily through flatmap, interleave and promises, and the runtime calls back into
 * this object through call and ifmethod with an integer label and a captured state array.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq {
    [System.Serializable]
    public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Callback entry used by the ifinternalfunction that ApplyBoundProcedure builds: the
        /// runtime passes back one of the two labels handed to it, and any other label returns
        /// null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch(label) {
                // Continues by expanding the value bound to m38006, in the env the callback
                // supplies.
                case 2417: 
                    result = ExpandSequence(env, globals); 
                    break;
                // Returns the value bound to m37706 unchanged, without any further matching.
                case 2418: 
                    result = env.lookupVariable(Symbols.m37706); 
                    break;
            }
            return result;
        }
        /// <summary>
        /// Matcher for closure id 3: accepts exactly two arguments, binding the first to m37706 and
        /// the second to m38006 in a fresh frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Length is checked before any binding, so a list of one or three elements adds
            // nothing and falls to the empty stream.
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37706, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38006, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else {
                // The empty stream is the shared no-match signal; apply compares against it by
                // reference, so it must be this exact instance.
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Builder for closure id 3: applies the procedure bound to m38008 to a one-element
        /// argument list holding the m38006 value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyBoundProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Each element of that call's result goes through ifinternalfunction, which gets label
            // 2418 (return the m37706 value) and label 2417 (ExpandSequence); the runtime helper
            // picks the label per element and calls ifmethod with it.
            return env.lookupVariable(Symbols.m38008).apply(env.lookupVariable(Symbols.m38006).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2418, 2417, this, env, globals));
        }
        /// <summary>
        /// Expands the m38006 value, which must be a list holding one SegmentAtom, into a call
        /// built by BuildResultSequence; invalid input raises OutOfTheLanguageException instead of
        /// giving an empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Wrapping the value in a one-element list gives MatchSingleSegment the exact shape it
            // checks for, namely one element and then nil.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable segment = env.lookupVariable(Symbols.m38006).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
            // Only the first element of the stream is checked here, and it is cast to Compound, so
            // it must already be a list.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = MatchSingleSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) segment.getHead(), env, globals);
            // A failed match is an error in this path, not a fallback; the message comes from
            // ResourceStrings.z138007.
            if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream == match) throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(ResourceStrings.z138007);
            // With one element the match above is reused directly; otherwise every element is
            // matched again under callback label 5, which rebuilds a result in the env given here.
            if (segment.isSingletonStream()) return BuildResultSequence(env.adjoin(match.getHead()), globals);
            else return segment.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,new object[] {env,globals}));
        }
        /// <summary>
        /// Combines three values: the procedure bound to m37988 gets the m37706 value plus what
        /// MatchBindingForm produces; the procedure bound to m37998 gets the elements of m37984;
        /// then m37976 is applied to both results.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildResultSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // m37984 is joined with crossAppend rather than wrapped with crossCons, so the rest of
            // the segment becomes the argument list of m37998 and not a single argument. The frame
            // from MatchSingleSegment must already be in env, or these lookups fail.
            result = env.lookupVariable(Symbols.m37976).apply(env.lookupVariable(Symbols.m37988).apply(env.lookupVariable(Symbols.m37706).crossCons(MatchBindingForm(env, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m37984).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
            return result;
        }
        /// <summary>
        /// Rewrites the first segment element (bound to z137985) by trying three patterns in order
        /// and building a different call for the first one that matches.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only the head of the bound value is used; BindSegmentHead bound it to the first
            // element of the segment.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(Symbols.z137985).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // First try: a z137997 form whose last argument is an m37964 form with exactly three
            // arguments.
            if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = MatchPairForm(expr, cframe, env, globals))) {
                // Reassigning env makes the following lookups see the new bindings; the env of the
                // caller is not changed by this reassignment.
                env = env.adjoin(result.getHead());
                // Result is m37998 applied to two arguments: m37964 over z137965, and z137997 over
                // (m37964 over z137967, m37994, m37964 over z137991, m37968). The original
                // pattern's three inner arguments are split between the two calls.
                return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.z137997).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37994).crossCons(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137991).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37968).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
            }
            else if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = MatchSymbolFunctor(expr, cframe, env, globals))) {
                env = env.adjoin(result.getHead());
                // Result is m37998 applied to m37964 over z137965 and to z138003 over (m37964 over
                // z137967, m37968).
                return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.z138003).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37968).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
            }
            else if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = BindWholeExpression(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals))) {
                env = env.adjoin(result.getHead());
                // The unmatched element is passed as the single argument to m37998.
                return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38004).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        /// <summary>
        /// Catch-all matcher: binds the whole expression to m38004 and never returns the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindWholeExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38004, expr));
            return cframe;
        }
        /// <summary>
        /// Accepts exp when the helper checks it against the functor z138003 and returns non-null;
        /// the cdr of that result is then matched as the argument list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138003))) return BindSingleElement((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Argument list for the z138003 form: binds the first argument to m37968, then requires
        /// exactly one more, which MatchTailPattern checks.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37968, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The second argument must also be the last; a third one, or none, gives the empty
            // stream even after m37968 was bound.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchTailPattern(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires the last argument of the z138003 form to pass the m37964 functor check; its own
        /// arguments go to BindPairPattern.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964))) return BindPairPattern((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Exactly two arguments of the inner m37964 form, bound to z137965 and z137967 in order.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137967, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Entry for the first alternative of MatchBindingForm: exp must pass the z137997 functor
        /// check before its arguments are bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z137997))) return BindPairAndTail((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Argument list of the z137997 form: binds m37994 and m37968 from the first two arguments,
        /// then requires exactly one more.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairAndTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37994, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37968, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // Example: arguments (p, q, r) bind m37994 to p and m37968 to q, and r goes to
            // MatchRestPattern; (p, q) or (p, q, r, s) give the empty stream.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchRestPattern(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The last argument must pass the m37964 functor check, and its arguments are bound by
        /// BindTripleElements.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964))) return BindTripleElements((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Exactly three arguments are bound, to z137965, z137967 and z137991; any other count
        /// fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTripleElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp.Length() == 3) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137967, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137991, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Accepts a list with exactly one element and passes that element to ExtractSegmentAtom,
        /// starting from an empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return ExtractSegmentAtom(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Only a SegmentAtom is accepted; its segmentValue is the list that gets split into head
        /// and rest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return BindSegmentHead(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// A non-empty segment binds its first element to z137985; an empty segment gives no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137985, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The rest of the segment, possibly nil, is passed on both as the list and as its own
            // start.
            return BindSegmentAtom(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds m37984 to a new SegmentAtom running from exp to nil, which is the whole rest of
        /// the segment, so this step always succeeds.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37984, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Matcher for closure id 2: binds the first argument to m37966 and the second to m37968,
        /// then requires exactly one more argument, which is checked by MatchTypedPair.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoPart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37966, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37968, exp.car));
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // Exactly three arguments overall: for (a, b, c), c must be an m37964 form; with two
            // or four arguments nothing matches.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchTypedPair(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The third argument must pass the m37964 functor check, and its argument list goes to
        /// BindTypedPair.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedPair(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964))) return BindTypedPair((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires exactly two arguments, and both must pass AMHelper.isType for m37972; the first
        /// one that fails ends the match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp.Length() == 2) {
                // The type test runs in the current env and globals, so its result can depend on
                // what the environment defines for m37972.
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m37972, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m37972, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137967, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Builder for closure id 2: applies m37962 to four arguments, m37964 over z137965, the
        /// m37966 value, m37964 over z137967, and the m37968 value, keeping the order in which they
        /// were matched.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildTypedPairPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols.m37962).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37966).crossCons(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37968).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
        }
        /// <summary>
        /// Matcher for closure id 1: accepts exactly one argument and binds it to z137959.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137959, exp.car));
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Builder for closure id 1: applies the procedure bound to m37958 to the single value
        /// bound to z137959.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSingletonResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols.m37958).apply(env.lookupVariable(Symbols.z137959).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        /// <summary>
        /// Matcher for closure id 0: the first argument must be an m37916 form whose only argument
        /// equals ResourceStrings.m37930, and the rest of the list must be a single z137919 form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The head check adds no bindings, so on success it returns the same empty frame
                // that is passed in.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable head = MatchEllipsisFunctor(exp.car, cframe, env, globals);
                // Callback label 2 receives each frame from the head check together with the rest
                // of the argument list, and carries env and globals in the state array.
                return head.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[] {exp.cdr,env,globals}));
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// The rest must hold exactly one element, and that element is matched as a z137919 form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchSingleFunctor(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// On a successful z137919 functor check, the form's arguments are searched for split
        /// points by MatchSegmentSequence.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z137919))) return BindListMatch((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Starts the segment search with the segment start and the scan position both at the head
        /// of the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindListMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchSegmentSequence(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Lazily lists every way to split the list around one marker element: m37932 gets the
        /// prefix and z137933 the suffix. Example: for (a, M, b, M, c), with M the marker, the
        /// first result has prefix (a) and suffix (b, M, c), and the promise then gives prefix (a,
        /// M, b) with suffix (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The promise gets the frame as it was before m37932 is added, so each later split
            // binds its own fresh SegmentAtom.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame old = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // os covers the elements from iseg up to exp; since it is bound into cframe and its
            // end is then moved with setEnd, the bound prefix grows as the scan moves on.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom os = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37932, os));
			// exp moves forward before setEnd runs, so at each test os holds every element before
			// the one being tried as the marker.
			for(; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, os.setEnd(exp)) {
				if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = MatchSegmentRest(exp,cframe, env, globals))) {
					// The first split is returned at once, and the rest of the search is deferred
					// in a label 1 promise that resumes after this marker position.
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,1,new object[] {exp,iseg,old,env,globals}));
				}
			}
			// Here exp is nil, so this gives the empty stream and ends the enumeration.
			return MatchSegmentRest(exp, cframe, env, globals);
        }
        /// <summary>
        /// Requires the current element to be the m37916 marker form; each resulting frame is
        /// passed, with the elements after the marker, to callback label 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable head = MatchSegmentFunctor(exp.car, cframe, env, globals);
                return head.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[] {exp.cdr,env,globals}));
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Binds the suffix after the marker by passing the remaining list as both list and start.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindSegmentBody(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds z137933 to a SegmentAtom from exp to nil, the full suffix, possibly empty; this
        /// step always succeeds.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137933, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// The element must pass the m37916 functor check, and its argument list is compared
        /// against the marker value by MatchEllipsisMarker.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37916))) return MatchEllipsisMarker((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches when the only argument equals ResourceStrings.z137941 under equalp; the frame
        /// passes through unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEllipsisMarker(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(ResourceStrings.z137941)) return cframe;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Same functor check as MatchSegmentFunctor, but used for the head argument of closure id
        /// 0, whose expected value is different.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEllipsisFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37916))) return MatchEllipsisTail((( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches when the only argument equals ResourceStrings.m37930 under equalp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEllipsisTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(ResourceStrings.m37930)) return cframe;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Builder for closure id 0: rebuilds the call from the m37916 head form and the z137919
        /// list without the chosen marker element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRuleResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer = env.lookupVariable(Symbols.m37912);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable inner = env.lookupVariable(Symbols.m37916);
            // The one-element argument list holding ResourceStrings.m37930 is built once and kept
            // in ResourceStrings.z137931, so later calls reuse that instance.
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound cached ;
            if(null != ResourceStrings.z137931) cached = ResourceStrings.z137931;
            else {
                cached = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(ResourceStrings.m37930, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                ResourceStrings.z137931 = cached;
            }
            // Applies m37912 to two arguments: m37916 over m37930, and z137919 over the m37932
            // prefix with the z137933 suffix appended. For prefix (a) and suffix (b, M, c), the
            // second argument is z137919 over (a, b, M, c).
            return outer.apply(inner.apply(cached, null, globals).crossCons(env.lookupVariable(Symbols.z137919).apply(env.lookupVariable(Symbols.m37932).crossAppend(env.lookupVariable(Symbols.z137933).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Callback entry for GenericInternalFunction and GenericPromise. The label chooses the
        /// continuation, state holds the values captured when the callback was created, and arg is
        /// the stream element being processed (a frame for labels 0 to 4, a list for label 5).
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch(label) {
                case 0: 
                    // arg is a frame produced by the marker check; state[0] is the list after the
                    // marker.
                    result = MatchSegmentBody((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
                    break;
                case 1: 
                    // Resumes the split search one element after the marker that was last matched,
                    // with the original segment start and the frame from before m37932 was bound.
                    result = MatchSegmentSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); 
                    break;
                case 2: 
                    result = MatchSingleTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
                    break;
                case 3: 
                    // The adjoined environment goes through the static
                    // InternalFunction.addjoinresult field, which is shared by every user of that
                    // field; it is built from this closure's own env, not from a captured one.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead());
                    result = BuildRuleResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
                    break;
                case 4: 
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead());
                    result = BuildTypedPairPattern(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
                    break;
                case 5: 
                    // For each element of the segment stream, MatchSingleSegment runs again and
                    // its first frame is adjoined to the captured env. A failed match here is not
                    // checked before getHead is called.
                    result = BuildResultSequence(((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]).adjoin(MatchSingleSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]).getHead()), (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]); 
                    break;
            }
            return result;
        }
        /// <summary>
        /// Chooses the matcher and builder pair that apply uses; only the values 0 to 3 are given a
        /// case.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base ClosureAtom, and this class reads it later as env;
        /// globals is not stored.
        /// </summary>
        public RuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
                    }
        /// <summary>
        /// Runs the matcher chosen by closureid on args. exp acts as a mode flag: when it equals
        /// Symbols.m37726, ids 0 and 2 produce results for every match, and otherwise only the
        /// first match is built. A failed match is handled after the switch.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable old = null;
            switch (closureid) {
                case 3:
                    // The procedure call for id 3 is made only after its two arguments have been
                    // bound.
                    old = BindPairArguments(args, env, globals);
                    if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != old) 
                        result = ApplyBoundProcedure(env.adjoin(old.getHead()), globals);
                    break;
                case 2:
                    old = MatchTwoPart(args, env, globals);
                    if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != old)
                        if(exp != Symbols.m37726) result = BuildTypedPairPattern(env.adjoin(old.getHead()), globals);
                        else result = old.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,4,new object[] {globals}));
                    break;
                case 1:
                    old = BindSingleForm(args, env, globals);
                    if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != old) 
                        result = BuildSingletonResult(env.adjoin(old.getHead()), globals);
                    break;
                case 0:
                    old = MatchSequenceHead(args, env, globals);
                    if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != old)
                        if(exp != Symbols.m37726) result = BuildRuleResult(env.adjoin(old.getHead()), globals);
                        else result = old.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[] {globals}));
                    break;
            }
            // On failure the outcome depends on exp: the m37726 flag gives the empty stream, a
            // SymbolAtom is returned as it is, and any other value raises
            // OutOfTheLanguageException carrying exp.
            if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream == old && exp == Symbols.m37726) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else if (old == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream && exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
            else if (old == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
