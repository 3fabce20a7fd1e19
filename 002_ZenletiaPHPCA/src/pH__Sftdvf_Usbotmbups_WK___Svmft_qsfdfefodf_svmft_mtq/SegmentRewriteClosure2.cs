/*
 * Matches an argument list against a pattern made of a prefix, one element whose head is
 * PatternSymbols.z123481, and a tail, then rewrites each match by applying a looked-up function to
 * a rebuilt list. apply picks one of four parallel method groups by closureid. In each group,
 * MatchPattern starts ScanSegment, which walks the list one position at a time. At each position
 * MatchAt tests the element through MatchWrapped and MatchHead, and MatchTail records what follows
 * it. The bindings build up in one Frame under SegmentKey, HeadKey, RestSegmentKey and
 * TailSegmentKey, and Rewrite reads them back once that frame is adjoined to the closure's env.
 * Deferred steps are stored as a label plus an object array and come back through call, which
 * gives each group three labels: 3k for the tail step, 3k+1 to resume the scan, and 3k+2 to
 * rewrite.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
    /// <summary>
    /// The four groups differ only in the function symbol their Rewrite looks up (z123465, z123461,
    /// m23462 and z123463 for groups 0 to 3) and in the call labels they hand out. Matching logic,
    /// head symbol and binding keys are the same in every group, so a change to one group's
    /// matching usually has to be made in all four.
    /// </summary>
    [System.Serializable]
    public class SegmentRewriteClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Starts a group-3 match from an empty frame. The whole argument list is passed both as
        /// the first scan position and as the fixed start of the prefix segment, so the first
        /// prefix tried is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Each match builds its bindings on top of this empty frame, so no binding from an
            // earlier apply can leak into a new match.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return ScanSegment3(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Returns the matches for the first position, from exp onward, whose element matches,
        /// merged with a deferred retry that starts one position later. exp is the current
        /// position, iseg is the start of the list where every prefix begins, and cframe is the
        /// frame to extend. Example for (p X q) where only X matches: position (p X q) fails, so
        /// the end moves to (X q) and the prefix becomes (p). X then matches, and the result holds
        /// a frame with prefix (p), while a retry from (q) is left to call label 10.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanSegment3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Saved so that the resumed scan starts from the frame as it was before SegmentKey was
            // added here. The resumed call then binds its own segment object and is not affected
            // by this one's setEnd calls.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame inicframe = cframe;
            // Holds the stream of the position just tried. It is only read when that stream is
            // non-empty, so the null start value is never returned.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // The segment runs from iseg up to exp. On the first call iseg and exp are the same
            // list, so the prefix starts empty.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segv = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // Bound once, before the loop. The loop then moves the end of this same segment with
            // setEnd instead of adding a new binding for each position.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, segv));
            // The update runs exp = exp.cdr first, so setEnd receives the new position and the
            // prefix grows by the element just rejected, e.g. from () to (p).
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segv.setEnd(exp)) {
                // Any non-empty stream ends the loop at this position. A failed position costs one
                // MatchAt3 call, and the loop moves on with the same cframe.
                if ((result = MatchAt3(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = result;
                    // The closure itself is stored in the promise, so call later runs on this
                    // instance with its own env and closureid.
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 10 makes call re-enter ScanSegment3 at the cdr of this position, so
                    // the element that just matched is not tried again as the chosen element.
                    const int cpid = 10;
                    // State is read back by call in this order: current position, list start,
                    // frame from before SegmentKey, env, globals. Changing the order here means
                    // changing the casts in call label 10 too.
                    object[] data = new object[5];
                    data[0] = exp;
                    data[1] = iseg;
                    data[2] = inicframe;
                    data[3] = env;
                    data[4] = globals;
                    // Positions after this one are not scanned in this call. They are reached only
                    // through the promise, which interleave joins to the matches found at this
                    // position.
                    return flis.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(cp, cpid, data));
                }
            }
            // Reached only after the loop has run exp down to nil, so MatchAt3 returns the empty
            // stream. A list with no matching element, or an empty list, therefore gives no
            // matches.
            return MatchAt3(exp, cframe, env, globals);
        }
        /// <summary>
        /// Tests the one element exp.car, then sends each frame that test yields through flatmap to
        /// call label 9, which adds the tail segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAt3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A nil position has no element to test. ScanSegment3 calls this with nil after its
            // loop ends and relies on getting the empty stream back.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The frame passed in already carries SegmentKey, so HeadKey and RestSegmentKey
                // are added on top of it and all three reach MatchTail3 together.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable res1 = MatchWrapped3(exp.car, cframe, env, globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                // Label 9 in call casts the flatmap argument to Frame and passes it to MatchTail3
                // with the saved list.
                const int cpid = 9;
                object[] data = new object[3];
                // Only the part of the list after this element is saved, together with env and
                // globals. call hands it to MatchTail3 with each frame from res1.
                data[0] = exp.cdr;
                data[1] = env;
                data[2] = globals;
                return res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, data));
            } else {
                // A nil position means the prefix has taken the whole list, so there is no element
                // left to match.
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Continuation for label 9. It forwards the list after the matched element as both the
        /// start and the iseg argument of BindTail3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindTail3(exp, exp, cframe, env, globals);
        /// <summary>
        /// Returns the extended frame itself as the single result. The tail segment runs from exp
        /// to the end of the list, so a match at the last element gets an empty tail. In (p X q)
        /// the tail is (q).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Only an element accepted by WfeHelper.wfeCheckExpression is tried. A null from that
        /// check means no match at this position. Otherwise the checked value, not the original
        /// element, is cast to Compound and passed on.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrapped3(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) return MatchHead3((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts a compound whose first item is PatternSymbols.z123481, either bare or wrapped as
        /// a typed expression whose getExpression is that symbol. An empty compound or any other
        /// first item gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The typed form is checked only when the plain comparison fails. The nested if
                // means either test passing lets the match go on.
                if (!exp.car.equalp(PatternSymbols.z123481)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // HeadKey receives the original car, wrapper included, so Rewrite3 applies that
                // value and not the unwrapped symbol.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                // Steps past the head so that the rest segment covers only the element's
                // arguments; e.g. (X a b) leaves (a b).
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // The same list is passed as exp and iseg; BindRest3 builds its segment from exp
            // alone.
            return BindRest3(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to every item after the head and returns the frame. A head with no
        /// arguments gets an empty segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Builds the replacement list and applies the function bound to PatternSymbols.z123463 to
        /// it. The HeadKey value is applied to the rest items, that result is passed to
        /// ConcatFunction as a one-item list, the outcome is put in front of the tail, and the
        /// prefix goes in front of everything. For prefix (p), head X, rest (a b) and tail (q), the
        /// function receives p, then ConcatFunction of (X applied to a b), then q. Null is passed
        /// as the exp argument of each apply.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Rewrite3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PatternSymbols.z123463).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        /// <summary>
        /// Group-2 entry point. It scans from an empty frame with the whole list as both position
        /// and prefix start, like MatchPattern3, but its steps use labels 6, 7 and 8.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return ScanSegment2(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Same scan as ScanSegment3. A position that matches returns at once, and the retry is
        /// packed under label 7 so call re-enters ScanSegment2 one position later.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanSegment2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Saved so that each resumed scan starts without this call's SegmentKey binding.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame inicframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // Starts empty because iseg equals exp on the first call; on a resumed call it already
            // covers the elements before the resume point.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segv = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, segv));
            // setEnd runs after exp moves on, so for (a b X) the prefix is (a b) when X is tested.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segv.setEnd(exp)) {
                // An empty stream means the element here failed; any other stream stops the loop.
                if ((result = MatchAt2(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = result;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 7 maps to ScanSegment2 in call: group 2 times 3, plus 1 for a resume.
                    const int cpid = 7;
                    // Five slots in the order call label 7 reads them: position, list start,
                    // earlier frame, env, globals.
                    object[] data = new object[5];
                    data[0] = exp;
                    data[1] = iseg;
                    data[2] = inicframe;
                    data[3] = env;
                    data[4] = globals;
                    // The deferred retry is joined to this position's matches. Nothing past this
                    // position is scanned now.
                    return flis.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(cp, cpid, data));
                }
            }
            // exp is nil here, so this returns the empty stream for a list with no matching
            // element.
            return MatchAt2(exp, cframe, env, globals);
        }
        /// <summary>
        /// Group-2 element test. Each frame from MatchWrapped2 goes to call label 6, which adds the
        /// tail binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAt2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // cframe carries SegmentKey for the current prefix, so the frames returned also
                // carry it.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable res1 = MatchWrapped2(exp.car, cframe, env, globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                // Label 6 equals group 2 times 3, the tail step.
                const int cpid = 6;
                object[] data = new object[3];
                // Saves the list after the tested element; it becomes the tail segment.
                data[0] = exp.cdr;
                data[1] = env;
                data[2] = globals;
                return res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, data));
            } else {
                // No element at a nil position, so no match.
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Target of label 6. It adds TailSegmentKey through BindTail2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindTail2(exp, exp, cframe, env, globals);
        /// <summary>
        /// Tail segment from exp to the end of the list. For (X) alone the tail is empty and the
        /// frame is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// A null from wfeCheckExpression ends this position with no match. Otherwise the returned
        /// value is treated as a compound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrapped2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) return MatchHead2((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Same head test as MatchHead3: the first item must be PatternSymbols.z123481, bare or
        /// inside a typed expression.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // A failed test returns before any binding is added, so a rejected element leaves
                // no HeadKey behind.
                if (!exp.car.equalp(PatternSymbols.z123481)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // The bound value keeps any typed wrapper, because exp.car is bound before
                // unwrapping.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                // After this, exp holds only the element's arguments.
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Rest segment built from the arguments alone; e.g. (X) gives an empty rest.
            return BindRest2(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds RestSegmentKey from exp to the end and returns the frame as the stream's result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Same list shape as Rewrite3, but the outer function is the one bound to
        /// PatternSymbols.m23462. The four bindings must all be present in env, which holds only
        /// when env was adjoined with a frame from MatchPattern2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Rewrite2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PatternSymbols.m23462).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        /// <summary>
        /// Group-1 entry point. It scans from an empty frame, and its continuations use labels 3, 4
        /// and 5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return ScanSegment1(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Group-1 scan. Positions are tried left to right and the first one that matches returns,
        /// with a retry packed under label 4.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanSegment1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame before SegmentKey, kept for the retry.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame inicframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // The segment starts empty and its end moves forward with each failed position.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segv = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, segv));
            // The loop ends at nil or at the first matching position.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segv.setEnd(exp)) {
                // MatchAt1 sees the frame that holds the current prefix.
                if ((result = MatchAt1(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = result;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 4 is group 1 times 3, plus 1: the resume step.
                    const int cpid = 4;
                    // Same five-slot order as the other groups, because call casts by index.
                    object[] data = new object[5];
                    data[0] = exp;
                    data[1] = iseg;
                    data[2] = inicframe;
                    data[3] = env;
                    data[4] = globals;
                    // Matches at this position come back with a promise for the rest of the list.
                    return flis.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(cp, cpid, data));
                }
            }
            // Always the empty stream, since exp is nil after the loop.
            return MatchAt1(exp, cframe, env, globals);
        }
        /// <summary>
        /// Group-1 element test. Each matching frame is extended with the tail through label 3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAt1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // MatchWrapped1 works on this one element only. The position itself stays with the
                // caller.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable res1 = MatchWrapped1(exp.car, cframe, env, globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                // Label 3 is group 1 times 3, the tail step.
                const int cpid = 3;
                object[] data = new object[3];
                // The list after this element, read back as state[0] in call.
                data[0] = exp.cdr;
                data[1] = env;
                data[2] = globals;
                return res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, data));
            } else {
                // No element at a nil position, so no match.
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Target of label 3. It passes the list after the matched element on to BindTail1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindTail1(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds TailSegmentKey from exp to the end; e.g. after X in (X y z) the tail is (y z).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Rejects the element with the empty stream when the check returns null.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrapped1(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) return MatchHead1((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires a non-empty compound headed by PatternSymbols.z123481, bare or typed.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The typed check reads getExpression only when typedExpressionp is true, because
                // of the short-circuit ||.
                if (!exp.car.equalp(PatternSymbols.z123481)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // Binds the head before dropping it from exp.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                // exp is now the argument list of the matched element.
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Rest segment from the first argument to the end of the element.
            return BindRest1(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Returns the frame with RestSegmentKey added; iseg is not read.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Same list shape as Rewrite3, but the outer function is the one bound to
        /// PatternSymbols.z123461.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Rewrite1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PatternSymbols.z123461).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        /// <summary>
        /// Group-0 entry point. Its continuations use labels 0, 1 and 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return ScanSegment0(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Group-0 scan. It returns at the first matching position and defers the rest under label
        /// 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanSegment0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame the retry starts from, without this call's segment.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame inicframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // The segment covers the list from iseg up to the current position.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segv = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey, segv));
            // Moving exp and then setEnd keeps the segment equal to all elements already rejected.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segv.setEnd(exp)) {
                // A non-empty stream ends the scan at this position.
                if ((result = MatchAt0(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = result;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 1 is group 0 times 3, plus 1: the resume step.
                    const int cpid = 1;
                    // Read by call label 1 as position, list start, earlier frame, env, globals.
                    object[] data = new object[5];
                    data[0] = exp;
                    data[1] = iseg;
                    data[2] = inicframe;
                    data[3] = env;
                    data[4] = globals;
                    // The later positions stay unscanned until the promise is used.
                    return flis.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(cp, cpid, data));
                }
            }
            // nil position here, so the result is the empty stream.
            return MatchAt0(exp, cframe, env, globals);
        }
        /// <summary>
        /// Group-0 element test, followed by the tail step through label 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAt0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // Frames from this call carry SegmentKey, HeadKey and RestSegmentKey.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable res1 = MatchWrapped0(exp.car, cframe, env, globals);
                Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                // Label 0 maps to MatchTail0 in call.
                const int cpid = 0;
                object[] data = new object[3];
                // The tail that MatchTail0 will bind.
                data[0] = exp.cdr;
                data[1] = env;
                data[2] = globals;
                return res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, data));
            } else {
                // A nil position has nothing to match.
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Target of label 0. It adds the tail binding after the head and rest bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindTail0(exp, exp, cframe, env, globals);
        /// <summary>
        /// Tail from exp to the end. A match at the last element gets an empty tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Same gate as the other groups: only elements accepted by wfeCheckExpression reach
        /// MatchHead0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrapped0(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) return MatchHead0((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Head test for group 0, identical to MatchHead3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // Either a plain z123481 head or a typed expression wrapping it passes.
                if (!exp.car.equalp(PatternSymbols.z123481)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                // Keeps the original head value, wrapper included, for Rewrite0 to apply.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey, exp.car));
                // Drops the head, so exp holds only the arguments.
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Binds the arguments as the rest segment.
            return BindRest0(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Returns the frame with RestSegmentKey bound from exp to the end.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Same list shape as Rewrite3, but the outer function is the one bound to
        /// PatternSymbols.z123465.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Rewrite0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PatternSymbols.z123465).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        /// <summary>
        /// Runs a deferred step. The group is label / 3 and the step is label % 3: 0 binds the
        /// tail, 1 resumes the scan, 2 rewrites. Label 7, for example, gives group 2, step 1, which
        /// is ScanSegment2. state is the array packed when the step was created. arg is the value
        /// the stream supplies: a Frame for tail steps and a value whose head is a Frame for
        /// rewrite steps. Any other label leaves result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 0:
                // arg is the frame produced by MatchWrapped0. state[0] is the list after the
                // matched element.
                result = MatchTail0(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
                break;
            case 1:
                // state[0] is the position that just matched, so the scan resumes at its cdr with
                // the original list start and the frame from before SegmentKey.
                result = ScanSegment0(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[4]));
                break;
            case 2:
                // env is the closure's own environment from ClosureAtom. The match frame is
                // adjoined to it so that Rewrite0 can look up the segment and head keys next to
                // the function symbols. The result is stored in the static
                // InternalFunction.addjoinresult field, then passed on.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()));
                // state[0] is globals, the only value apply packs for a rewrite step.
                result = Rewrite0(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
                break;
            case 3:
                // Tail step for group 1, the same as label 0 but ending in MatchTail1.
                result = MatchTail1(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
                break;
            case 4:
                // Resumes ScanSegment1 one position past the element that matched.
                result = ScanSegment1(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[4]));
                break;
            case 5:
                // Adjoins the first frame carried by arg to the closure env before rewriting.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()));
                // Rewrites with group 1's function, z123461.
                result = Rewrite1(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
                break;
            case 6:
                // Tail step for group 2.
                result = MatchTail2(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
                break;
            case 7:
                // Resumes ScanSegment2 after the matched position.
                result = ScanSegment2(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[4]));
                break;
            case 8:
                // Same adjoin as the other rewrite steps.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()));
                // Rewrites with group 2's function, m23462.
                result = Rewrite2(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
                break;
            case 9:
                // Tail step for group 3.
                result = MatchTail3(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
                break;
            case 10:
                // Resumes ScanSegment3 after the matched position.
                result = ScanSegment3(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[4]));
                break;
            case 11:
                // Builds the rewrite environment for one group-3 match.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()));
                // Rewrites with group 3's function, z123463.
                result = Rewrite3(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
                break;
            }
            return result;
        }
        /// <summary>
        /// Set only by the constructor. apply handles the values 0 to 3.
        /// </summary>
        private int closureid;
        /// <summary>
        /// cid selects the group that apply runs. env goes to the base class and is the env that
        /// matches are later adjoined to.
        /// </summary>
        public SegmentRewriteClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Matches args with the selected group and returns a rewrite. When exp is
        /// PatternSymbols.TerminatorKey, every match is rewritten through flatmap; otherwise only
        /// the first frame is adjoined and rewritten. When nothing matches, TerminatorKey gives the
        /// empty stream, a SymbolAtom exp is returned unchanged, and any other exp throws
        /// OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Stays null if closureid is outside 0 to 3, because no case assigns it.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fre = null;
            // Holds only globals, because call reads env from the closure itself.
            object[] closuredata;
            switch (closureid) {
            case 3:
                // Group 3 scans args from an empty frame.
                fre = MatchPattern3(args, env, globals);
                // fre.getHead() uses the first match only. Later matches, including positions
                // still behind a scan promise, are not requested on this path.
                if (fre != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) result = Rewrite3(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) fre.getHead())), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = fre;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 11 rewrites each frame with Rewrite3.
                    const int cpid = 11;
                    closuredata = new object[1];
                    closuredata[0] = globals;
                    // Yields one rewrite per match, in the order the match stream produces them.
                    result = flis.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, closuredata));
                }
                break;
            case 2:
                // Group 2 scan.
                fre = MatchPattern2(args, env, globals);
                // Outside TerminatorKey mode only the first match is rewritten.
                if (fre != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) result = Rewrite2(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) fre.getHead())), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = fre;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 8 is group 2's rewrite step.
                    const int cpid = 8;
                    closuredata = new object[1];
                    closuredata[0] = globals;
                    result = flis.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, closuredata));
                }
                break;
            case 1:
                // Group 1 scan.
                fre = MatchPattern1(args, env, globals);
                // Takes the first match and rewrites it with Rewrite1.
                if (fre != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) result = Rewrite1(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) fre.getHead())), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = fre;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 5 is group 1's rewrite step.
                    const int cpid = 5;
                    closuredata = new object[1];
                    closuredata[0] = globals;
                    result = flis.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, closuredata));
                }
                break;
            case 0:
                // Group 0 scan.
                fre = MatchPattern0(args, env, globals);
                // Takes the first match and rewrites it with Rewrite0.
                if (fre != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) result = Rewrite0(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) fre.getHead())), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable flis = fre;
                    Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.SegmentRewriteClosure2 cp = this;
                    // Label 2 is group 0's rewrite step.
                    const int cpid = 2;
                    closuredata = new object[1];
                    closuredata[0] = globals;
                    result = flis.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(cp, cpid, closuredata));
                }
                break;
            }
            // Runs after every case. When closureid is outside 0 to 3, fre is null rather than the
            // empty stream, so this block is skipped and null is returned. A SymbolAtom exp acts
            // as the fallback value when the match fails.
            if (fre == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp == PatternSymbols.TerminatorKey) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            // Either a rewrite, the stream of all rewrites, the fallback exp, or the empty stream.
            return result;
        }
    }
}
