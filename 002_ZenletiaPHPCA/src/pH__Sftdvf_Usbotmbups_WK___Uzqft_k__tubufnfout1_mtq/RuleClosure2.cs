/*
 * Implements four rule closures, picked by the id given to the constructor. Each one matches an
 * argument list against a fixed pattern, then builds its result by calling functions looked up in
 * the environment. apply runs the matcher for its id. The matchers add bindings to a Frame one
 * step at a time; where a step can succeed in more than one way, the readings are joined with
 * interleave and resumed through GenericInternalFunction callbacks that come back in through call
 * with a numeric label. Once a frame is found, a body method runs in the environment extended with
 * it, and its guarded side steps are the numbered cases of ifmethod, reached through
 * ifinternalfunction. The bindings made by the matchers and the lookups in the bodies must use the
 * same Symbols members, because the bodies read the match only through env.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    /// <summary>
    /// One class holds all four closures: closureid picks the matcher and body that apply runs, and
    /// the integer labels passed to call and ifmethod name resume points inside them.
    /// </summary>
    [System.Serializable]
    public class RuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Target of the ifinternalfunction objects built below. Each of those objects gets two
        /// adjacent labels, such as 1273 and 1274, and the case for the label it picks supplies
        /// that arm's value. Many arms are just the TRUE or FALSE constant, so a chain of these
        /// pairs works as a short-circuit test over looked-up variables, with the arms that do real
        /// work reached only through the pair's other label.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Stays null for a label with no case below.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                // Pair used by RunSegmentRule with the flag in m13822: 1294 runs the_sexecuting
                // over the item bound to z113821, and 1293 yields TRUE and does nothing else.
                case 1293:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1294:
                    // Read from the inside out: a one-element list holding z113821 goes to the
                    // function in m12604; that result, again as a one-element list, goes to
                    // z113723; and that result, as a one-element list, goes to the callable that
                    // the_sexecuting returns for z113745 and the value of m13722.
                    result = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.z113745, env.lookupVariable(Symbols.m13722)).apply(env.lookupVariable(Symbols.z113723).apply(env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z113821).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                    break;
                // Pair used by the last guard in DefineRuleClauses: 1292 runs ExecuteThenBranch,
                // whose value is the setVariable result for m13732, and 1291 yields TRUE.
                case 1291:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1292:
                    result = ExecuteThenBranch(env, globals);
                    break;
                // 1290 is the test arm of the second guard in DefineRuleClauses and 1289 gives
                // FALSE.
                case 1289:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1290:
                    // The value of each stage feeds the next: z113733 goes through pair 1283/1284,
                    // that result through 1285/1286, and the final value goes to ReduceCondition
                    // through label 6. There, a FALSE makes the code try the next alternative of
                    // the test.
                    result = env.lookupVariable(Symbols.z113733).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1284, 1283, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1286, 1285, this, env, globals))              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] { env, globals }));
                    break;
                // Pair applied to the value of m13464 on the z113735 segment. Both arms are
                // constants, so it turns that value into the TRUE or FALSE constant that the next
                // guard stage reads.
                case 1287:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1288:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 1286 calls the function in m13750 with the two-element list (z113751 m13752).
                // MatchRepeatedPair binds the first of these and MatchSingleOptional the second,
                // so 1286 only reads them when both of those optional items were matched. 1285
                // gives FALSE.
                case 1285:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1286:
                    result = env.lookupVariable(Symbols.m13750).apply(env.lookupVariable(Symbols.z113751).crossCons(env.lookupVariable(Symbols.m13752).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 1283:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Both 1284 and 1282 yield the flag that MatchOptionalRest binds in m13736. It is
                // TRUE when the last optional item of closure 0 was taken and FALSE when it was
                // left in place.
                case 1284:
                    result = env.lookupVariable(Symbols.m13736);
                    break;
                case 1281:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1282:
                    result = env.lookupVariable(Symbols.m13736);
                    break;
                // Used by ReduceCondition on z113733: both arms are constants, so the flag is
                // turned into the TRUE or FALSE constant before the m13736 stage reads it.
                case 1279:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1280:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Pair used by the first guard in DefineRuleClauses: 1278 runs DefineSubrule,
                // whose value is the setVariable result for m13708, and 1277 yields TRUE.
                case 1277:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1278:
                    result = DefineSubrule(env, globals);
                    break;
                case 1275:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Test arm of the first guard, built like 1290 but over the first half of the
                // pattern. z113709 goes through 1269/1270, then 1271/1272 calls m13728, and the
                // outcome goes to ReduceAltCondition through label 3.
                case 1276:
                    result = env.lookupVariable(Symbols.z113709).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1270, 1269, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1272, 1271, this, env, globals))              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { env, globals }));
                    break;
                case 1273:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1274:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1271:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Calls m13728 with the argument bound by MatchNegatedSingle (z113729), followed
                // by the one bound by MatchRepeatedSingle (m13730).
                case 1272:
                    result = env.lookupVariable(Symbols.m13728).apply(env.lookupVariable(Symbols.z113729).crossCons(env.lookupVariable(Symbols.m13730).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 1269:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Both 1270 and 1268 yield the flag that MatchPairOfItems binds in m13712, which
                // records whether the second optional item of closure 0 was taken.
                case 1270:
                    result = env.lookupVariable(Symbols.m13712);
                    break;
                case 1267:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1268:
                    result = env.lookupVariable(Symbols.m13712);
                    break;
                // Pair used by ReduceAltCondition on z113709: both arms are constants, so the
                // first flag is turned into TRUE or FALSE before the m13712 stage.
                case 1265:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1266:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1263:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Nested test used by ReduceSecondCondition: m13712 goes through its own pair,
                // 1259/1260, whose arms are the two constants, so this arm gives TRUE or FALSE
                // depending on that flag.
                case 1264:
                    result = env.lookupVariable(Symbols.m13712).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1260, 1259, this, env, globals));
                    break;
                // Constant pair that ReduceSecondCondition applies to z113709 before 1263/1264.
                case 1261:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1262:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1259:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1260:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 1257:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Nested test used by ReduceThirdCondition: m13712 goes through 1255/1256, both
                // constant arms, in the same way as 1264 does.
                case 1258:
                    result = env.lookupVariable(Symbols.m13712).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1256, 1255, this, env, globals));
                    break;
                case 1255:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1256:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Matcher for closure 3, starting from an empty frame. It needs at least two arguments.
        /// The first must pass the z113781 type test and is bound to m13722; the second goes to
        /// MatchFirstItem. Each frame that step yields then resumes through label 21 with the
        /// arguments after the second. Too few arguments, or a first argument of the wrong type,
        /// gives the empty stream, which apply treats as a failed match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadThenRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The type test runs before the binding is added, so a first argument that fails
                // leaves no partial frame behind.
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113781, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13722, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // state carries exp.cdr, so call(21) goes on from the third argument, with each
                // frame MatchFirstItem produced as its arg.
                return MatchFirstItem(exp.car, cframe, env, globals)              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 21, new object[] { exp.cdr, env, globals }));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Starts the segment scan with its start and current position both at exp, so the segment
        /// is empty until an item is accepted.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFrameSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchSegmentTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Collects the longest run of leading items that pass the m13684 test into one segment
        /// bound to z113823, then hands the rest to MatchExpression. Shorter segments are never
        /// tried: the first item that fails ends the run. Example: for (a b c), where a and b pass
        /// and c fails, the segment covers a and b and MatchExpression gets (c). For an empty list,
        /// the segment is empty and MatchExpression gets nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // tframe carries the frame through the per-item tests, while cframe, which holds the
            // segment binding, is the frame handed to MatchExpression.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame tframe = cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // The SegmentAtom is bound before the loop and its end is moved later with setEnd. The
            // frame passed on therefore already covers every accepted item, even though the
            // binding was made while the segment was still empty.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113823, seg));
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                result = RequireTypeMatch(exp.car, tframe, env, globals);
                if (result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    exp = exp.cdr;
                    // A one-frame result keeps the loop going with that frame. A result with more
                    // frames is handed to label 20 instead, which restarts this scan for each
                    // frame, keeping iseg as the start and using the position after the accepted
                    // item.
                    if (result.isSingletonStream()) tframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead(); else return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 20, new object[] { exp, iseg, env, globals }));
                } else return MatchExpression(exp, cframe, env, globals);
                // Runs after exp has moved past the accepted item, so the segment end points at
                // the first item not yet accepted.
                seg.setEnd(exp);
            }
            return MatchExpression(exp, cframe, env, globals);
        }
        /// <summary>
        /// Per-item test for the closure-3 segment: when exp passes the m13684 type test it returns
        /// the frame unchanged, otherwise the empty stream. It adds no binding of its own.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTypeMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m13684, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpression(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchExpressionList(exp, cframe, env, globals);
        }
        /// <summary>
        /// Optional single item in front of closure 3's trailing rest. If no items are left, it
        /// goes straight to BindHeadAndTail with the flag FALSE. Otherwise it tries BindTerm on the
        /// first item. If that works, the reading that takes the item (flag TRUE, rest exp.cdr) is
        /// interleaved with the reading that leaves it in place (flag FALSE, full list). The flag
        /// travels as the car of a new Compound, and BindHeadAndTail takes it apart again.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp) return BindHeadAndTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = BindTerm(exp.car, cframe, env, globals);
            // flist is cast straight to a Frame instead of being flatmapped; this depends on
            // BindTerm returning the frame itself when it succeeds. If BindTerm fails, only the
            // FALSE reading is returned.
            if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return BindHeadAndTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, exp.cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist, env, globals).interleave(BindHeadAndTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals)); else return BindHeadAndTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
        }
        /// <summary>
        /// Binds z113821 to exp when exp passes the m13768 type test. Unlike the optional items of
        /// closure 0, this item is not checked for a head symbol.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m13768, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113821, exp));
            return cframe;
        }
        /// <summary>
        /// Receives (flag . rest). It binds m13822 to the flag, then binds the rest as a segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadAndTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13822, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindSegmentRemainder(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds z113749 to a segment that runs from exp to the end of the list. An empty remainder
        /// gives an empty segment, so this step cannot fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113749, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Checks the second argument of closure 3 with CheckFunctorHead. For each frame that
        /// passes, label 19 binds m13820 to the whole item, not just its parts.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = CheckFunctorHead(exp, cframe, env, globals);
            return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 19, new object[] { exp, env, globals }));
        }
        /// <summary>
        /// Binds m13820 to the item as a whole; the frame it receives has come through
        /// CheckFunctorHead.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindItemToFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13820, exp));
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // wfeFunctorCheckExpression gets exp and the head symbol m12570. A non-null result is
            // read as a compound whose cdr holds the arguments, and RequireEmptyTail then requires
            // that there are none. So only that head applied to zero arguments matches.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12570)) != null) return RequireEmptyTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Gives the frame back only when the argument list is empty; otherwise it gives the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireEmptyTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 3, run in the environment extended with one match frame. It first runs
        /// the_sexecuting for z113745 and m13722 over the item in m13820, then does the same for
        /// the optional z113821 item through the pair keyed on m13822. Finally it calls m12604 with
        /// the joined pieces. Each side step is forced before the next one begins, so they run in
        /// this order.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSegmentRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The value is thrown away, and forceAllSolutions drives the stream so the call's
            // effects happen before the flag step below.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.z113745, env.lookupVariable(Symbols.m13722)).apply(env.lookupVariable(Symbols.z113723).apply(env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13820).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            // Label 1294 is the arm that reads z113821. Only the frame of the TRUE reading from
            // MatchExpressionList binds z113821, because the FALSE reading keeps the frame from
            // before BindTerm.
            env.lookupVariable(Symbols.m13822).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1294, 1293, this, env, globals)).forceAllSolutions();
            // m12604 gets m13722 as the first element, then the items of the z113823 segment, then
            // the items of the list that m13810 returns for the z113749 remainder. Example: with
            // m13722 bound to p, a segment (x y), and m13810 returning (z), m12604 is called with
            // (p x y z).
            return env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13722).crossCons(env.lookupVariable(Symbols.z113823).crossAppend(env.lookupVariable(Symbols.m13810).apply(env.lookupVariable(Symbols.z113749).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Matcher for closure 2. It needs at least one argument: the first is bound to z113701 and
        /// the rest, possibly empty, to m13702 as a segment. No type test is applied. Example: (a b
        /// c) gives z113701 = a and m13702 covering (b c); an empty list fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113701, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindSegmentAfterItem(exp, exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAfterItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The segment runs to the end of the list, so any number of trailing arguments is
            // accepted, including none.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13702, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Body of closure 2: m12604 is called with z113701 followed by the items of the list that
        /// m13810 returns when given the items of m13702.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildAppendResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z113701).crossCons(env.lookupVariable(Symbols.m13810).apply(env.lookupVariable(Symbols.m13702).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Body of closure 1, reached only with an empty argument list: m12604 is called with no
        /// arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildEmptyQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// Matcher for closure 0, starting from an empty frame. The argument list is read as eight
        /// parts in order: an optional m12590 item, a segment of m13768 items, a second optional
        /// item, a required z113781 item, a third optional item, a second m13768 segment, a fourth
        /// optional item, and the rest. Each optional part records a TRUE or FALSE flag. So one
        /// argument list can yield several frames, and apply uses all of them or only the first.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithFreshFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchSequenceForward(exp, cframe, env, globals);
        }
        /// <summary>
        /// First optional part of closure 0, built like MatchExpressionList. With no items left,
        /// the flag is FALSE. When the first item matches, label 16 goes on with flag TRUE after
        /// that item. That reading is interleaved with the one that keeps the item, so the item can
        /// still be taken by the segment that follows.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceForward(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp) return MatchTailOfSequence(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = MatchAlternativeItem(exp.car, cframe, env, globals);
            // The matched reading goes through flatmap because MatchAlternativeItem returns the
            // stream produced by label 7, not a bare frame.
            if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 16, new object[] { exp, env, globals })).interleave(MatchTailOfSequence(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals)); else return MatchTailOfSequence(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchNegatedItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// Takes (flag . rest): z113709 records whether the first optional item was taken, and the
        /// segment scan starts at the rest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailOfSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113709, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return MatchRestOfSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The same greedy scan as MatchSegmentTail, but it uses the m13768 test, binds the segment
        /// to z113711, and goes on to MatchSegmentItem; label 15 restarts it per frame. An item
        /// that passes the m13768 test stays in the segment, even if the next optional part could
        /// also have used it, because shorter segments are not tried.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestOfSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame tframe = cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // Bound before the loop and stretched by setEnd, as in MatchSegmentTail, so
            // MatchSegmentItem sees the final extent.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113711, seg));
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                result = RequireTermType(exp.car, tframe, env, globals);
                if (result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if (result.isSingletonStream()) tframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead(); else return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 15, new object[] { exp, iseg, env, globals }));
                } else return MatchSegmentItem(exp, cframe, env, globals);
                seg.setEnd(exp);
            }
            return MatchSegmentItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// Per-item test for the first closure-0 segment: it returns the frame unchanged when exp
        /// passes the m13768 test, otherwise the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTermType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m13768, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchAlternativeList(exp, cframe, env, globals);
        }
        /// <summary>
        /// Second optional part of closure 0. A matched m12590 item has its argument bound to
        /// m13730 and itself to z113713. Label 14 then goes on with flag TRUE after it, interleaved
        /// with the FALSE reading that keeps the item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp) return MatchPairOfItems(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = MatchAlternativeHead(exp.car, cframe, env, globals);
            if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 14, new object[] { exp, env, globals })).interleave(MatchPairOfItems(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals)); else return MatchPairOfItems(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchRepeatedTerm(exp, cframe, env, globals);
        }
        /// <summary>
        /// Takes (flag . rest) and binds m13712 to the flag. It then requires the next item to
        /// exist and to pass the z113781 test, and binds that item to m13722. This is the one item
        /// closure 0 cannot do without: if it is missing or fails the test, that reading is dropped
        /// and gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairOfItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13712, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113781, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13722, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return MatchChoicePair(exp, cframe, env, globals);
        }
        /// <summary>
        /// Third optional part of closure 0. A matched m12590 item has its argument bound to
        /// z113751 and itself to m13734. Label 13 goes on with flag TRUE, interleaved with the
        /// FALSE reading.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChoicePair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp) return MatchChoiceTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = MatchChoiceHead(exp.car, cframe, env, globals);
            if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 13, new object[] { exp, env, globals })).interleave(MatchChoiceTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals)); else return MatchChoiceTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChoiceHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchRepeatedItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// Takes (flag . rest): z113733 records whether the third optional item was taken, and the
        /// second segment scan starts at the rest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChoiceTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113733, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return MatchChoiceSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Second greedy segment of closure 0, bound to z113735. It uses the same m13768 test as
        /// the first and goes on to MatchOptionalTail; label 12 restarts it per frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChoiceSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame tframe = cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // Bound before the loop and stretched by setEnd, so the frame passed on holds the
            // whole run.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113735, seg));
            while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                result = RequireTermOrSkip(exp.car, tframe, env, globals);
                if (result != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if (result.isSingletonStream()) tframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead(); else return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 12, new object[] { exp, iseg, env, globals }));
                } else return MatchOptionalTail(exp, cframe, env, globals);
                seg.setEnd(exp);
            }
            return MatchOptionalTail(exp, cframe, env, globals);
        }
        /// <summary>
        /// Per-item test for the second closure-0 segment. It is the same m13768 check as
        /// RequireTermType and returns the frame or the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTermOrSkip(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m13768, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchOptionalList(exp, cframe, env, globals);
        }
        /// <summary>
        /// Fourth optional part of closure 0. A matched m12590 item has its argument bound to
        /// m13752 and itself to z113737. Label 11 goes on with flag TRUE, interleaved with the
        /// FALSE reading that leaves the item in the rest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp) return MatchOptionalRest(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = MatchOptionalHead(exp.car, cframe, env, globals);
            if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[] { exp, env, globals })).interleave(MatchOptionalRest(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals)); else return MatchOptionalRest(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchOptionalItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// Takes (flag . rest). It binds m13736 to the flag, then binds everything left, which may
        /// be empty, as the segment z113749.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13736, exp.car));
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindOptionalSegment(exp, exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOptionalSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113749, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Checks the fourth optional item with CheckOptionalFunctor; for each frame that passes,
        /// label 10 binds the whole item.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = CheckOptionalFunctor(exp, cframe, env, globals);
            return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 10, new object[] { exp, env, globals }));
        }
        /// <summary>
        /// Binds z113737 to the whole item; its single argument was bound to m13752 just before.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOptionalFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113737, exp));
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckOptionalFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Requires head m12590 and then exactly one argument; any other item fails and leaves
            // only the reading where the item is absent.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12590)) != null) return MatchSingleOptional(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleOptional(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Accepts exactly one argument: nil fails the first test and two or more fail the
            // second. Example: an application with arguments (x) binds m13752 to x, while one with
            // (x y) does not match.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13752, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Checks the third optional item against head m12590 and one argument; for each frame that
        /// passes, label 9 binds the whole item to m13734.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = CheckRepeatedFunctor(exp, cframe, env, globals);
            return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] { exp, env, globals }));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRepeatedFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13734, exp));
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same head and argument-count test as the other optional items; only the symbols
            // bound after it differ.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12590)) != null) return MatchRepeatedPair(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds the single argument to z113751, which 1286 later passes to m13750.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113751, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Checks the second optional item against head m12590 and one argument; for each frame
        /// that passes, label 8 binds the whole item to z113713.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = CheckRepeatedTerm(exp, cframe, env, globals);
            return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] { exp, env, globals }));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRepeatedSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113713, exp));
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepeatedTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12590)) != null) return MatchRepeatedSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds the single argument to m13730, which 1272 later passes to m13728.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13730, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Checks the first optional item against head m12590 and one argument; for each frame that
        /// passes, label 7 binds the whole item to m13710.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNegatedItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = CheckNegatedFunctor(exp, cframe, env, globals);
            return result              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[] { exp, env, globals }));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNegatedFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m13710, exp));
            return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckNegatedFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12590)) != null) return MatchNegatedSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNegatedSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds the single argument to z113729, the first value that 1272 passes to m13728.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113729, exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 0. It first defines z113707 and m13708 from the first half of the match
        /// and runs a guard that may call DefineSubrule. It then does the same for z113731 and
        /// m13732 with the second half and ExecuteThenBranch. Finally it calls m12604 with the
        /// joined pieces. The defines come before their guards, because the guarded branches read
        /// and reassign those same variables with setVariable.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuleClauses(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols.z113707, env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols.m13708, env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.z113709).crossCons(env.lookupVariable(Symbols.m13710).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(env.lookupVariable(Symbols.z113711).crossAppend(env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.m13712).crossCons(env.lookupVariable(Symbols.z113713).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals))).forceAllSolutions();
            // First guard. The value of m13464 on the z113711 segment goes through the 1273/1274
            // constants, then the 1275/1276 test, then 1277/1278, whose 1278 arm runs
            // DefineSubrule. It is forced here, so any changes to z113711, z113707 and m13708 are
            // in place before the second half is set up.
            env.lookupVariable(Symbols.m13464).apply(env.lookupVariable(Symbols.z113711).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1274, 1273, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1276, 1275, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1278, 1277, this, env, globals)).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols.z113731, env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols.m13732, env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.z113733).crossCons(env.lookupVariable(Symbols.m13734).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(env.lookupVariable(Symbols.z113735).crossAppend(env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.m13736).crossCons(env.lookupVariable(Symbols.z113737).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals))).forceAllSolutions();
            // Second guard, built like the first over z113735. Its 1292 arm runs
            // ExecuteThenBranch, which can change z113735, z113731 and m13732 before the result
            // below reads them.
            env.lookupVariable(Symbols.m13464).apply(env.lookupVariable(Symbols.z113735).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1288, 1287, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1290, 1289, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1292, 1291, this, env, globals)).forceAllSolutions();
            // m12604 gets, in order, the items of m13708, the items of z113707, m13722 as one
            // element, the items of z113731, and the items of the list z113695 returns for m13732
            // followed by z113749. Example: with m13708 = (a), z113707 empty, m13722 = p, z113731
            // = (b) and z113695 returning (c), the call gets (a p b c).
            return env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13708).crossAppend(env.lookupVariable(Symbols.z113707).crossAppend(env.lookupVariable(Symbols.m13722).crossCons(env.lookupVariable(Symbols.z113731).crossAppend(env.lookupVariable(Symbols.z113695).apply(env.lookupVariable(Symbols.m13732).crossAppend(env.lookupVariable(Symbols.z113749).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals);
        }
        /// <summary>
        /// Label 6 continuation of the second guard's test. A symbolic value throws
        /// UnknownErrorException. Any value other than the FALSE constant is returned as is, which
        /// ends the chain. FALSE leads to the next alternative: z113733 through 1279/1280, then
        /// 1281/1282 reading m13736, then ReduceConditionFalse through label 5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                return env.lookupVariable(Symbols.z113733).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1280, 1279, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1282, 1281, this, env, globals))              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] { env, globals }));
            } else return arg;
        }
        /// <summary>
        /// Label 5, the last alternative of the second test. On FALSE it calls m13464 on the
        /// z113749 remainder and passes that value to ReduceConstantCondition through label 4.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionFalse(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                return env.lookupVariable(Symbols.m13464).apply(env.lookupVariable(Symbols.z113749).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)                  .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[] { env, globals }));
            } else return arg;
        }
        /// <summary>
        /// End of the second test's chain. It rejects a symbolic value and otherwise returns its
        /// argument; the FALSE branch returns the same constant, so the outcome always equals arg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstantCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; else return arg;
        }
        /// <summary>
        /// Runs from arm 1292 of the second guard. ResolveCondition is forced first because it may
        /// reassign z113735, which the the_sexecuting call reads. That call gets, through m12604
        /// and z113723, the items of m13518 applied to (z113733 m13734), followed by the z113735
        /// segment. Last, m13732 is reassigned to m13518 of (m13736 z113737), and that setVariable
        /// result is the return value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteThenBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ResolveCondition(env, globals).forceAllSolutions();
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.z113745, env.lookupVariable(Symbols.m13722)).apply(env.lookupVariable(Symbols.z113723).apply(env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.z113733).crossCons(env.lookupVariable(Symbols.m13734).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(env.lookupVariable(Symbols.z113735).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.setVariable(Symbols.m13732, env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.m13736).crossCons(env.lookupVariable(Symbols.z113737).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveCondition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Calls z113655 with the items of z113735, followed by two results of m12604 called
            // with no arguments, and keeps only the head of the stream it returns.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp firstParam = env.lookupVariable(Symbols.z113655).apply(env.lookupVariable(Symbols.z113735).crossAppend(env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // If that value has head z113659 and exactly two arguments, the frame binding them is
            // adjoined and ApplyResolvedFrame copies them out. Otherwise nothing is reassigned and
            // nil is returned.
            if ((flist = MatchConditionHead(firstParam, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist.getHead());
                return ApplyResolvedFrame(env, globals);
            } else {
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        /// <summary>
        /// z113735 takes the first argument of the matched value and z113731 the second. The first
        /// setVariable is forced so it happens before the second.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyResolvedFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.setVariable(Symbols.z113735, env.lookupVariable(Symbols.z113741)).forceAllSolutions();
            return env.setVariable(Symbols.z113731, env.lookupVariable(Symbols.z113661));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConditionHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Requires head z113659; the argument count is checked by MatchConditionPair.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z113659)) != null) return MatchConditionPair(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConditionPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Length() == 2 checks the count and also makes sure both car reads below have an
            // element; any other count gives the empty stream.
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113741, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113661, exp.car));
                exp = exp.cdr;
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Label 3 continuation of the first guard's test. A symbolic value throws, and a value
        /// other than FALSE is returned as is. On FALSE it tries the next alternative: z113709
        /// through 1265/1266, then 1267/1268 reading m13712, then label 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceAltCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                return env.lookupVariable(Symbols.z113709).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1266, 1265, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1268, 1267, this, env, globals))              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { env, globals }));
            } else return arg;
        }
        /// <summary>
        /// Label 2, the next alternative of the first test: on FALSE, z113709 goes through
        /// 1261/1262, then 1263/1264, which reads m13712 through 1259/1260, then label 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceSecondCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                return env.lookupVariable(Symbols.z113709).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1262, 1261, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1264, 1263, this, env, globals))              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { env, globals }));
            } else return arg;
        }
        /// <summary>
        /// Label 1, the last alternative of the first test: on FALSE, z113709 goes through
        /// 1257/1258, whose 1258 arm reads m13712 through 1255/1256, then label 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceThirdCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                return env.lookupVariable(Symbols.z113709).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1258, 1257, this, env, globals))                  .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { env, globals }));
            } else return arg;
        }
        /// <summary>
        /// End of the first test's chain. It rejects a symbolic value and otherwise gives back its
        /// argument unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceFalseConstant(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; else return arg;
        }
        /// <summary>
        /// Runs from arm 1278 of the first guard and mirrors ExecuteThenBranch over the first half.
        /// ResolveSubruleHead may reassign z113711 and z113707. the_sexecuting for z113721 and
        /// m13722 then gets, through m12604 and z113723, the items of z113711 followed by the items
        /// of m13518 applied to (m13712 z113713). Last, m13708 becomes m13518 of (z113709 m13710).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSubrule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ResolveSubruleHead(env, globals).forceAllSolutions();
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.z113721, env.lookupVariable(Symbols.m13722)).apply(env.lookupVariable(Symbols.z113723).apply(env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z113711).crossAppend(env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.m13712).crossCons(env.lookupVariable(Symbols.z113713).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.setVariable(Symbols.m13708, env.lookupVariable(Symbols.m13518).apply(env.lookupVariable(Symbols.z113709).crossCons(env.lookupVariable(Symbols.m13710).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSubruleHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Calls z113655 with the items of z113711, followed by two results of m12604 called
            // with no arguments, and keeps the head of the stream it returns.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp firstParam = env.lookupVariable(Symbols.z113655).apply(env.lookupVariable(Symbols.z113711).crossAppend(env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.m12604).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // A value with head z113659 and exactly two arguments gives a frame that is adjoined
            // for ApplySubruleFrame. Anything else leaves the variables as they are and returns
            // nil.
            if ((flist = MatchSubruleHead(firstParam, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist.getHead());
                return ApplySubruleFrame(env, globals);
            } else {
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        /// <summary>
        /// z113711 takes the first argument of the matched value and z113707 the second. The first
        /// setVariable is forced so the two updates happen in that order.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySubruleFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.setVariable(Symbols.z113711, env.lookupVariable(Symbols.z113717)).forceAllSolutions();
            return env.setVariable(Symbols.z113707, env.lookupVariable(Symbols.z113661));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSubruleHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z113659)) != null) return MatchSubrulePair(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSubrulePair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Needs exactly two arguments, which bind z113717 and then z113661; any other count
            // gives the empty stream.
            if (exp.Length() == 2) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113717, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113661, exp.car));
                exp = exp.cdr;
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Resume dispatcher for GenericInternalFunction: label picks the method, state holds what
        /// was captured when the callback was built, and arg is the value coming from the stream.
        /// Labels 0 to 6 carry on the guard tests with {env, globals}. Labels 7 to 10 and 19 bind
        /// the whole matched item into the frame arg. Labels 11, 13, 14 and 16 carry on an optional
        /// part with flag TRUE. Labels 12, 15 and 20 restart a segment scan. Labels 17, 18 and 22
        /// run a body.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                case 0:
                    result = ReduceFalseConstant(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 1:
                    result = ReduceThirdCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 2:
                    result = ReduceSecondCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 3:
                    result = ReduceAltCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 4:
                    result = ReduceConstantCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 5:
                    result = ReduceConditionFalse(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 6:
                    result = ReduceCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                    break;
                case 7:
                    result = BindNegatedFrame((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 8:
                    result = BindRepeatedSegment((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 9:
                    result = BindRepeatedFrame((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 10:
                    result = BindOptionalFrame((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 11:
                    // state[0] is the list the optional item was taken from, so its cdr skips past
                    // that item, and TRUE marks the item as present.
                    result = MatchOptionalRest(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 12:
                    // state[0] is the position after the accepted item and state[1] the segment
                    // start, so the new scan keeps the same segment start.
                    result = MatchChoiceSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 13:
                    result = MatchChoiceTail(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 14:
                    result = MatchPairOfItems(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 15:
                    result = MatchRestOfSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 16:
                    result = MatchTailOfSequence(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 17:
                    // The environment is this closure's own env extended with the frame at the
                    // head of arg. It is also stored in the static InternalFunction.addjoinresult,
                    // which all instances share, before the body runs.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    result = DefineRuleClauses(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                case 18:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    result = BuildAppendResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                case 19:
                    result = BindItemToFrame((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 20:
                    result = MatchSegmentTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 21:
                    // state[0] holds the arguments after the second one, so the closure-3 segment
                    // scan begins at the third argument.
                    result = ExpandFrameSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 22:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    result = RunSegmentRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Selects which matcher and body apply runs: 0, 1, 2 or 3. In this class it is set only by
        /// the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// base(env) keeps the environment that apply and the body labels of call extend with each
        /// match frame.
        /// </summary>
        public RuleClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Runs the matcher for closureid on args. If a frame is found, the body runs in env
        /// extended with it: under Symbols.m12790 every frame is passed to label 22, 18 or 17;
        /// otherwise only the head frame is used and the body's value is returned directly.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable flist = null;
            switch (closureid) {
                case 3:
                    flist = MatchHeadThenRest(args, env, globals);
                    if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols.m12790) result = RunSegmentRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist.getHead()), globals); else result = flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 22, new object[] { globals }));
                    }
                    break;
                case 2:
                    flist = MatchLeadingItem(args, env, globals);
                    if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols.m12790) result = BuildAppendResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist.getHead()), globals); else result = flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 18, new object[] { globals }));
                    }
                    break;
                case 1:
                    // Closure 1 has no matcher. It accepts only an empty argument list, using
                    // PairFrame.nil as the match frame, and any argument counts as a failed match.
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                        flist = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = BuildEmptyQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist.getHead()), globals);
                    } else flist = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 0:
                    flist = MatchWithFreshFrame(args, env, globals);
                    if (flist != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != Symbols.m12790) result = DefineRuleClauses(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)flist.getHead()), globals); else result = flist              .flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 17, new object[] { globals }));
                    }
                    break;
            }
            // A failed match is not always an error. Under m12790 it gives the empty stream; if
            // exp is a SymbolAtom, exp itself is returned; any other exp raises
            // OutOfTheLanguageException carrying it.
            if (flist == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if (exp == Symbols.m12790) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
