/*
 * PatternClosure2 is a callable closure whose apply picks one of three bodies by closureid. Body 0
 * is an argument-less call to VoidMarker. Body 1 is an argument-less call of IncludeFile with
 * CurrentFileName and IncludedFile. Body 2 takes one argument and rewrites IncludedFile. It
 * matches the head of IncludedFile, read as a character list, against fixed marker sequences, then
 * logs a warning and stores a six-part Segment of comment and blank-line pieces in Result.
 * Matching yields streams of frames, and later alternatives and resumed scans are deferred through
 * objects whose integer labels call() and ifmethod map back to methods here.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
    /// <summary>
    /// Instances can go through .NET runtime serialization with their closureid. The environment
    /// they run in is passed to the base ClosureAtom and read there as env.
    /// </summary>
    [global::System.Serializable]
    public class PatternClosure2 : global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        // External Iterative function interface
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // ifmethod receives the labels handed to the two ifinternalfunction objects built in
            // ExpandPatternBindings: 1150 and 1149 for the IsPatternMatch test, and 1152 and 1151
            // for the IsEqual test. An unknown label leaves ret at its default.
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = default(global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (label)
            {
                case 1151:
                    // Label 1151 is the second label of the IsEqual(CurrentStatement, Self) pair.
                    // It passes Result to AddPreStats through RunAndFinish.
                    ret = RunAndFinish(env, globals);
                    break;
                case 1152:
                    // Label 1152 is the first label of the same pair. It returns the Segment
                    // stored under Result without passing it anywhere else.
                    ret = env.lookupVariable(SymbolConstants.Result);
                    break;
                case 1149:
                    // Label 1149 is the second label of the IsPatternMatch pair. It does no work
                    // and yields TRUE, so that branch still gives one solution.
                    ret = global::Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1150:
                    // Label 1150 passes TmpFile, the name saved before the rewrite, as a
                    // one-element list to AddIncludesSymbols, which is taken from StSymbol through
                    // MUtils.the_sexecuting. TmpFile is defined before this test is built, so the
                    // lookup finds it.
                    ret = global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.AddIncludesSymbols, env.lookupVariable(SymbolConstants.StSymbol)).apply((env.lookupVariable(SymbolConstants.TmpFile).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
            }
            return ret;
        }
        // Rules --------------------------------------------------
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Accepts exactly one argument: exp must be non-empty with a nil cdr. For example, (x)
            // gives the empty PairFrame, while () and (x y) give theEmptyStream, which apply
            // treats as a mismatch. The argument's value is not bound to any name.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame m12272 = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Pattern: (pair<args, nil>)
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return m12272;
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// This is the one-argument body, and its steps run in a fixed order, each forced with
        /// forceAllSolutions. It saves IncludedFile as TmpFile, overwrites IncludedFile with
        /// BindPatternResult, runs the IsPatternMatch test and prints the warning. It then defines
        /// Result as a six-part Segment and tests IsEqual(CurrentStatement, Self) to pick label
        /// 1152 or 1151. If the TmpFile step came after the overwrite, label 1150 would see the
        /// rewritten name instead of the original.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPatternBindings(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Call expression
            ((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.TmpFile, env.lookupVariable(SymbolConstants.IncludedFile))).forceAllSolutions();
            // BindPatternResult reads IncludedFile while it still holds the original value, and
            // setVariable stores the result back under the same name. Every later read of
            // IncludedFile in this method sees the rewritten value, including the one in
            // includePart.
            env.setVariable(SymbolConstants.IncludedFile, BindPatternResult(env, globals)).forceAllSolutions();
            // IsPatternMatch tests the rewritten name, not TmpFile. Its TRUE or FALSE goes to
            // ifinternalfunction with labels 1150 and 1149, and forcing the result runs the branch
            // that ifmethod maps the label to.
            IsPatternMatch(env, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.ifinternalfunction(1150, 1149, this, env, globals)).forceAllSolutions();
            // Call expression
            env.lookupVariable(SymbolConstants.PrintWarning).apply((env.lookupVariable(SymbolConstants.DifferentBehaviorLog).crossCons((Markers.m12254.crossCons((env.lookupVariable(SymbolConstants.Name).crossCons((Markers.z112255.crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), null, globals).forceAllSolutions();
            // targetEnv is the same environment object, so Result is defined where the final label
            // 1152 looks it up. The list given to PrintWarning just above, (DifferentBehaviorLog
            // m12254 Name z112255), is rebuilt the same way for GetEwiString in warningPart.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Environment targetEnv = env;
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom resultSymbol = SymbolConstants.Result;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable segmentFunction = env.lookupVariable(SymbolConstants.Segment);
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable openFunction = env.lookupVariable(SymbolConstants.CommentOpen);
            global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound openArgs;
            // Argument lists that never change are cached in static Markers fields. The first call
            // builds a one-element Compound around the marker and stores it, and later calls reuse
            // that same list. All instances share the cache, so a change to a cached list would
            // reach every later call.
            if (Markers.m12258 != null)
                openArgs = Markers.m12258;
            else
            {
                openArgs = new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Markers.z112257, (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                Markers.m12258 = openArgs;
            }
            // openPart is the result of CommentOpen applied to the cached one-element list around
            // z112257. It becomes the first element of the Segment argument list.
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable openPart = openFunction.apply(openArgs, null, globals);
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable blankLineFunction = env.lookupVariable(SymbolConstants.PercentBlankLine);
            global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound blankLineArgs;
            // The blank-line argument list wraps z111327 and is cached in m12260. The same list
            // serves both blank-line parts, before and after the warning.
            if (Markers.m12260 != null)
                blankLineArgs = Markers.m12260;
            else
            {
                blankLineArgs = new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Markers.z111327, (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                Markers.m12260 = blankLineArgs;
            }
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable blankLinePart = blankLineFunction.apply(blankLineArgs, null, globals);
            // warningPart applies CommentOpen to (z112261 text). text is StringAppend of three
            // pieces in this order: m12262, the GetEwiString value for the warning list, and
            // m12264.
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable warningPart = env.lookupVariable(SymbolConstants.CommentOpen).apply((Markers.z112261.crossCons(env.lookupVariable(SymbolConstants.StringAppend).apply((Markers.m12262.crossCons(env.lookupVariable(SymbolConstants.GetEwiString).apply((env.lookupVariable(SymbolConstants.DifferentBehaviorLog).crossCons((Markers.m12254.crossCons((env.lookupVariable(SymbolConstants.Name).crossCons((Markers.z112255.crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), null, globals).crossCons((Markers.m12264.crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable trailingBlankLineFunction = env.lookupVariable(SymbolConstants.PercentBlankLine);
            global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound trailingBlankLineArgs;
            // By this point the block above has made sure m12260 is set in this same call, so the
            // cached list is normally reused here.
            if (Markers.m12260 != null)
                trailingBlankLineArgs = Markers.m12260;
            else
            {
                trailingBlankLineArgs = new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Markers.z111327, (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                Markers.m12260 = trailingBlankLineArgs;
            }
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable trailingBlankLinePart = trailingBlankLineFunction.apply(trailingBlankLineArgs, null, globals);
            // includePart applies CommentOpen to (z112261 text), where text is StringAppend of
            // z112265, IncludedFile and m12266. IncludedFile is the value BindPatternResult
            // produced, so this comment carries the rewritten name while TmpFile keeps the
            // original.
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable includePart = env.lookupVariable(SymbolConstants.CommentOpen).apply((Markers.z112261.crossCons(env.lookupVariable(SymbolConstants.StringAppend).apply((Markers.z112265.crossCons(env.lookupVariable(SymbolConstants.IncludedFile).crossCons((Markers.m12266.crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
            // The closing part uses the list cached in m12268 around z112267. Segment receives six
            // parts in this order: open, blank line, warning, blank line, include, close. The
            // close call is applied inline while that list is being built.
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable closeFunction = env.lookupVariable(SymbolConstants.CommentOpen);
            global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound closeArgs;
            if (Markers.m12268 != null)
                closeArgs = Markers.m12268;
            else
            {
                closeArgs = new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Markers.z112267, (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                Markers.m12268 = closeArgs;
            }
            ((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)targetEnv.defineVariable(resultSymbol, segmentFunction.apply(openPart.crossCons(blankLinePart.crossCons(warningPart.crossCons(trailingBlankLinePart.crossCons(includePart.crossCons(closeFunction.apply(closeArgs, null, globals).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), null, globals))).forceAllSolutions();
            // Call expression
            return env.lookupVariable(SymbolConstants.IsEqual).apply((env.lookupVariable(SymbolConstants.CurrentStatement).crossCons((env.lookupVariable(SymbolConstants.Self).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.ifinternalfunction(1152, 1151, this, env, globals));
        }
        /// <summary>
        /// RunAndFinish runs for label 1151. It gets AddPreStats from StatementsControl through
        /// MUtils.the_sexecuting and applies it to Result, which is joined onto nil with
        /// crossAppend rather than with the crossCons used for single arguments elsewhere. That
        /// call is forced before %true is applied to the empty list and returned, so AddPreStats
        /// has already run when the caller sees the result.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunAndFinish(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Call expression
            global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl)).apply((env.lookupVariable(SymbolConstants.Result).crossAppend(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // Call expression
            return env.lookupVariable(SymbolConstants.PercentTrue).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// Matches only the head of the IncludedFile value, starting from an empty frame, and turns
        /// the outcome into TRUE or FALSE by checking the stream against theEmptyStream. Any
        /// bindings made while matching (S, S0, S1 or S2) are thrown away.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsPatternMatch(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp m12199 = env.lookupVariable(SymbolConstants.IncludedFile).getHead();
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable m12211;
            if ((m12211 = MatchPatternLazy(m12199, global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return global::Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            // FALSE means no pattern matched, which includes a head that is not a StringAtom.
            return global::Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        /// <summary>
        /// Tries four suffix patterns on the same string, in this order. First is MatchAltFormFive,
        /// with the prefix bound to S. Then, through promise label 12, MatchFormFourAlt (S0);
        /// through label 11, MatchSecondaryFive (S1); and through label 10, MatchPrimaryFour (S2).
        /// Each later alternative is wrapped in a GenericPromise that call() runs when interleave
        /// asks for it.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternLazy(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // frame_1998 keeps the incoming frame for the promise, so the deferred alternatives
            // start from the same bindings as the first one.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_1998 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_1999 = null;
            // Call expression
            fr_1999 = DispatchAltFormString(exp, cframe, env, globals);
            // The promise captures exp and the saved frame. Label 12 in call() passes them on to
            // DispatchFormFourEntry.
            return fr_1999.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 12, new object[] { exp, frame_1998, env, globals }));
        }
        /// <summary>
        /// Entry used by promise label 10. It starts the last alternative of MatchPatternLazy.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrimaryFourEntry(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return MatchPrimaryFourString(exp, cframe, env, globals);
        }
        /// <summary>
        /// Entry used by promise label 11. call() interleaves label 10 after the stream this
        /// returns.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondaryFiveEntry(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return MatchSecondaryFiveString(exp, cframe, env, globals);
        }
        /// <summary>
        /// Entry used by promise label 12. call() interleaves label 11 after the stream this
        /// returns.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFourEntry(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return DispatchFormFourAltString(exp, cframe, env, globals);
        }
        /// <summary>
        /// Only a StringAtom can match, and it is turned into a character list and scanned. Any
        /// other Sexp, such as a symbol or a list, gives the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrimaryFourString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchPrimaryFourCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The scan starts with the segment start and the current position both at the first
        /// character, so the prefix bound to S2 starts out empty.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrimaryFourCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return CollectPrimaryFourSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Searches for the split point. S2 is bound to a SegmentAtom from iseg to exp, and each
        /// failed try moves exp one cell on and stretches the segment's end with it, so the segment
        /// always covers the characters skipped so far. On success, the frame is returned
        /// interleaved with promise label 9. That promise restarts the scan one cell later from
        /// frame_2000, which lacks the S2 binding. For example, a six-character list is tried at
        /// suffix lengths 6, 5, 4 and so on, and only length 4 can pass, leaving S2 over the first
        /// two characters.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectPrimaryFourSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2000 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2001 = null;
            // setEnd changes this SegmentAtom in place, and the binding holds the same object. A
            // returned frame therefore sees the end as it stood at the successful position. The
            // loop stops there, so that end is not moved again.
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S2, segment));
            // The comma expression advances exp first and then calls setEnd with the new exp, so
            // the segment end always equals the position about to be tried.
            for (; exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                // Call expression
                if ((fr_2001 = MatchPrimaryFour(exp, cframe, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return fr_2001.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 9, new object[] { exp, iseg, frame_2000, env, globals }));
                else
                    continue;
            // After the loop exp is nil, so this last try sees an empty suffix. The length check
            // in MatchPrimaryFour then returns the empty stream.
            return MatchPrimaryFour(exp, cframe, env, globals);
        }
        /// <summary>
        /// Succeeds only when the remaining list has exactly four elements equal to m12022, m12118,
        /// z112119 and m12120, in that order. It adds no bindings and returns the frame unchanged,
        /// so a match only fixes where the S2 prefix ends. Because the length is checked first,
        /// each scan can succeed at one position at most.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrimaryFour(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 4)
            {
                // Pattern: (quote . any)
                if (!exp.car.equalp(Markers.m12022)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12118)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.z112119)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12120)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // The Frame itself is returned as the Flowable result, and callers detect success
                // by comparing it with theEmptyStream.
                return cframe;
            }
            // Any other length gives no solution, the empty list at the end of the scan included.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The same StringAtom check as MatchPrimaryFourString, here for the five-element pattern.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondaryFiveString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchSecondaryFiveCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondaryFiveCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return CollectSecondaryFiveSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Works like CollectPrimaryFourSegment, but binds the prefix to S1, tests
        /// MatchSecondaryFive, and resumes through promise label 8. For example, a seven-character
        /// list can only match with S1 covering its first two characters.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSecondaryFiveSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2002 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2003 = null;
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S1, segment));
            for (; exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                // Call expression
                if ((fr_2003 = MatchSecondaryFive(exp, cframe, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return fr_2003.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 8, new object[] { exp, iseg, frame_2002, env, globals }));
                else
                    continue;
            return MatchSecondaryFive(exp, cframe, env, globals);
        }
        /// <summary>
        /// Requires exactly five remaining elements: m12022, m12034, m12036, m12034 and z112057.
        /// MatchFormFive compares the very same sequence. The two differ only in the scan that
        /// calls them, which binds S1 here and S0 there.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondaryFive(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 5)
            {
                // Pattern: (quote . any)
                if (!exp.car.equalp(Markers.m12022)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12036)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.z112057)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The StringAtom check for the MatchFormFourAlt scan.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFourAltString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return DispatchFormFourAltCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFourAltCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return CollectFormFourAltSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The same scan shape as CollectPrimaryFourSegment, but it binds the prefix to S0, tests
        /// MatchFormFourAlt, and resumes through promise label 7 from frame_2004.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectFormFourAltSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2004 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2005 = null;
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S0, segment));
            for (; exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                // Call expression
                if ((fr_2005 = MatchFormFourAlt(exp, cframe, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return fr_2005.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new object[] { exp, iseg, frame_2004, env, globals }));
                else
                    continue;
            return MatchFormFourAlt(exp, cframe, env, globals);
        }
        /// <summary>
        /// Checks the same four-element sequence as MatchFormFour: m12022, m12034, m12036, m12034.
        /// Here a success only feeds IsPatternMatch, whose TRUE/FALSE result does not use the S0
        /// binding.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFormFourAlt(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 4)
            {
                // Pattern: (quote . any)
                if (!exp.car.equalp(Markers.m12022)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12036)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// The StringAtom check for the first alternative tried by MatchPatternLazy.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchAltFormString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return DispatchAltFormCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchAltFormCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return CollectAltFormSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The same scan shape as the others, but it binds the prefix to S, tests MatchAltFormFive,
        /// and resumes through promise label 6 from frame_2006.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectAltFormSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2006 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2007 = null;
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, segment));
            for (; exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                // Call expression
                if ((fr_2007 = MatchAltFormFive(exp, cframe, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return fr_2007.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, new object[] { exp, iseg, frame_2006, env, globals }));
                else
                    continue;
            return MatchAltFormFive(exp, cframe, env, globals);
        }
        /// <summary>
        /// Requires exactly five remaining elements: m12022, m12080, z112029, m12034 and z112081.
        /// This sequence appears in no other matcher in this class.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAltFormFive(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 5)
            {
                // Pattern: (quote . any)
                if (!exp.car.equalp(Markers.m12022)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12080)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.z112029)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.z112081)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Computes the new value for IncludedFile from the head of its current value. It tries
        /// three cases in order and uses only the first frame of the first case that matches. If
        /// MatchHeadPattern matches, the value is kept. Otherwise, if MatchLeadingPattern matches,
        /// the result is StringAppend of the S0 prefix (converted by StringType) and m12074, which
        /// drops the matched ending. Otherwise the value is kept. For example, a twelve-character
        /// name ending in the MatchFormFour sequence that fails MatchHeadPattern gets S0 over its
        /// first eight characters and becomes those eight followed by m12074.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPatternResult(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp_1965 = env.lookupVariable(SymbolConstants.IncludedFile).getHead();
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_1966 = null;
            // MatchHeadPattern is tried first. A name that matches it keeps its value even if it
            // also ends in a sequence MatchLeadingPattern would replace.
            if ((fr_1966 = MatchHeadPattern(exp_1965, global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // Reassigning env only changes this method's local variable. The adjoined frame
                // adds Letter, Path or Url, none of which is IncludedFile, so the lookup returns
                // the original value.
                env = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)fr_1966.getHead());
                return env.lookupVariable(SymbolConstants.IncludedFile);
            }
            if ((fr_1966 = MatchLeadingPattern(exp_1965, global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // Only the head frame of the stream is adjoined, so S0 comes from a single match.
                // StringType receives that segment through crossAppend onto nil.
                env = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)fr_1966.getHead());
                // Call expression
                return env.lookupVariable(SymbolConstants.StringAppend).apply((env.lookupVariable(SymbolConstants.StringType).apply((env.lookupVariable(SymbolConstants.S0).crossAppend(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons((Markers.m12074.crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
            }
            // Fallback when neither pattern matches: the empty PairFrame's head is adjoined and
            // IncludedFile is returned as it stands. A name of any other shape, or a head that is
            // not a string, passes through unchanged.
            fr_1966 = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            env = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)fr_1966.getHead());
            return env.lookupVariable(SymbolConstants.IncludedFile);
        }
        /// <summary>
        /// Holds the alternatives for the rewrite: first the MatchFormFour scan, then, through
        /// promise label 5, the MatchFormFive scan. Both bind the prefix before the matched ending
        /// to S0, which BindPatternResult then reads.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingPattern(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // frame_2008 keeps the frame without S0, so the five-element alternative starts fresh.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2008 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2009 = null;
            // Call expression
            fr_2009 = DispatchFormFourString(exp, cframe, env, globals);
            return fr_2009.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new object[] { exp, frame_2008, env, globals }));
        }
        /// <summary>
        /// Entry used by promise label 5.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFiveEntry(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return DispatchFormFiveString(exp, cframe, env, globals);
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFiveString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return DispatchFormFiveCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFiveCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return CollectFormFiveSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The same scan shape as the others: it binds S0, tests MatchFormFive, and resumes through
        /// promise label 4. For example, a nine-character name can match only with S0 over its
        /// first four characters.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectFormFiveSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2010 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2011 = null;
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S0, segment));
            for (; exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                // Call expression
                if ((fr_2011 = MatchFormFive(exp, cframe, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return fr_2011.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[] { exp, iseg, frame_2010, env, globals }));
                else
                    continue;
            return MatchFormFive(exp, cframe, env, globals);
        }
        /// <summary>
        /// Requires exactly five remaining elements equal to the sequence in MatchSecondaryFive. A
        /// match here lets BindPatternResult replace these five characters.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFormFive(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 5)
            {
                // Pattern: (quote . any)
                if (!exp.car.equalp(Markers.m12022)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12036)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.z112057)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFourString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return DispatchFormFourCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFormFourCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return CollectFormFourSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The same scan shape as the others: it binds S0, tests MatchFormFour, and resumes through
        /// promise label 3 from frame_2012.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectFormFourSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2012 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2013 = null;
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S0, segment));
            for (; exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                // Call expression
                if ((fr_2013 = MatchFormFour(exp, cframe, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return fr_2013.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object[] { exp, iseg, frame_2012, env, globals }));
                else
                    continue;
            return MatchFormFour(exp, cframe, env, globals);
        }
        /// <summary>
        /// The same four-element sequence as MatchFormFourAlt. Because MatchLeadingPattern tries
        /// this alternative before the five-element one, it supplies the head frame whenever it
        /// matches.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFormFour(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 4)
            {
                // Pattern: (quote . any)
                if (!exp.car.equalp(Markers.m12022)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12036)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                // Pattern: ("D" . any)
                if (!exp.car.equalp(Markers.m12034)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Holds the alternatives that keep the name unchanged. MatchHeadString is tried first;
        /// then, through promise label 2, MatchKeywordTail, which in turn interleaves label 1 for
        /// MatchKeywordEntry. Any success here makes BindPatternResult keep IncludedFile.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadPattern(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2014 = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2015 = null;
            // Call expression
            fr_2015 = MatchHeadString(exp, cframe, env, globals);
            return fr_2015.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[] { exp, frame_2014, env, globals }));
        }
        /// <summary>
        /// Entry used by promise label 1, the last of the three keep-as-is alternatives.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEntry(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return MatchKeywordString(exp, cframe, env, globals);
        }
        /// <summary>
        /// Entry used by promise label 2, which also schedules label 1.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitCall:
            return MatchKeywordTailString(exp, cframe, env, globals);
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchKeywordForm(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches a fixed four-element start (m12036, z112035, z112035, m12034), stepping past
        /// each element. A list that ends early or differs anywhere gives no solution. The rest
        /// goes to MatchKeywordLoop, with exp passed as both the position and the segment start.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.m12036)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112035)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112035)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.m12034)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return MatchKeywordLoop(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Skips a run of elements equal to z112029, then hands the remainder to
        /// MatchKeywordTriple. The run may be empty and is consumed as far as it goes, with no
        /// retry of a shorter run. For example, if the rest is z112029, z112029 and then m12016,
        /// two steps are taken and MatchKeywordTriple sees the list starting at m12016.
        /// MatchKeywordTriple receives cframe, the frame the loop began with.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordLoop(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2016 = null;
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame_2017 = cframe;
            // The loop ends at nil or at the first element that is not z112029.
            while (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                // Proteus: emitCall:
                if ((fr_2016 = MatchKeywordSymbol(exp.car, frame_2017, env, globals)) != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    // exp moves past the matched element before the singleton test, so label 0
                    // receives the position after it.
                    exp = exp.cdr;
                    // MatchKeywordSymbol returns the frame itself on success, and in that case the
                    // loop goes on in place with that frame. A stream holding several frames would
                    // instead be finished by flatmap, which runs MatchKeywordLoop once per frame
                    // through label 0.
                    if (fr_2016.isSingletonStream())
                        frame_2017 = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)fr_2016.getHead();
                    else
                    {
                        // The state carries exp and iseg, and call() supplies each frame of
                        // fr_2016 as the new cframe.
                        return fr_2016.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp, iseg, env, globals }));
                    }
                    continue;
                }
                else
                    return MatchKeywordTriple(exp, cframe, env, globals);
            // This is reached when the run covers the whole list. MatchKeywordTriple then fails at
            // once, because its first check needs a non-empty list.
            return MatchKeywordTriple(exp, cframe, env, globals);
        }
        /// <summary>
        /// Compares one element with z112029 and adds no bindings.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSymbol(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!exp.equalp(Markers.z112029)) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Requires m12016 and then z112031 twice, stepping past each element. The remainder, which
        /// may be empty, is bound to Url by BindKeywordSegment.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTriple(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Pattern: (quote . any)
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.m12016)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Pattern: ("D" . any)
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112031)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Pattern: ("D" . any)
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112031)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindKeywordSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Url to a SegmentAtom running from exp to nil, so it covers everything after the
        /// matched prefix. An empty remainder gives an empty segment.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindKeywordSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Url, new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTailString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchKeywordQuad(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires z112023 three times and then m12022, and binds the remainder to Url through
        /// BindKeywordTailSegment. For example, a six-element list starting with this sequence
        /// leaves two elements in Url.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordQuad(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112023)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112023)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.z112023)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.m12022)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindKeywordTailSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Url to the span from exp to the end of the list, the same way BindKeywordSegment
        /// does.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindKeywordTailSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Url, new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadString(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchHeadCharList(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds Letter to the first character, whatever it is, requires the second character to
        /// equal m12016, and binds Path to the rest. For example, for a five-character list Letter
        /// is the first character and Path covers the last three. Lists shorter than two characters
        /// give no solution.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadCharList(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                // Letter is bound before the second character is checked. If that check fails, the
                // frame is dropped with the empty stream, so the binding is never seen.
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Letter, exp.car));
                exp = exp.cdr;
            }
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Markers.m12016)) exp = exp.cdr;
            else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindHeadSegment(exp, exp, cframe, env, globals);
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Path spans from exp to the end of the list. When the input had only the two checked
            // characters, Path is an empty segment.
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Path, new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// The body for closureid 1. The symbol IncludeFile and StSymbol's value go through
        /// MUtils.the_sexecuting, and the result is applied to the two-element list
        /// (CurrentFileName IncludedFile). The resulting stream is returned without
        /// forceAllSolutions.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFirstPattern(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Call expression
            return global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.IncludeFile, env.lookupVariable(SymbolConstants.StSymbol)).apply((env.lookupVariable(SymbolConstants.CurrentFileName).crossCons(env.lookupVariable(SymbolConstants.IncludedFile).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// The body for closureid 0. It applies VoidMarker to the empty list and returns the
        /// result.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunEntryPoint(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Proteus: emitMain:
            return env.lookupVariable(SymbolConstants.VoidMarker).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// Resumes deferred work by label. Label 0 comes from the GenericInternalFunction in
        /// MatchKeywordLoop and takes its frame from arg. Labels 1 to 12 come from GenericPromise
        /// objects and ignore arg. state holds the values captured when the promise or function was
        /// created, in the order the target method expects.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = default(global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            switch (label)
            {
                // state holds (exp, iseg, env, globals). The frame is arg, one frame of the stream
                // being flatmapped.
                case 0:
                    ret = MatchKeywordLoop((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg), (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 1:
                    ret = MatchKeywordEntry((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                // Label 2 chains the rest of the keep-as-is alternatives: MatchKeywordTail's
                // result, with label 1 interleaved after it, both working on the same captured exp
                // and frame.
                case 2:
                    global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2471 = MatchKeywordTail((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    ret = fr_2471.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                // Labels 3, 4, 6, 7, 8 and 9 resume a segment scan one cell past the position
                // stored in state[0]. They keep iseg and the saved frame that lacks the prefix
                // binding, so the next match gets its own SegmentAtom.
                case 3:
                    ret = CollectFormFourSegment((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                case 4:
                    ret = CollectFormFiveSegment((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // Label 5 is the second alternative of MatchLeadingPattern.
                case 5:
                    ret = DispatchFormFiveEntry((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 6:
                    ret = CollectAltFormSegment((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                case 7:
                    ret = CollectFormFourAltSegment((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                case 8:
                    ret = CollectSecondaryFiveSegment((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                case 9:
                    ret = CollectPrimaryFourSegment((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // Labels 12, 11 and 10 form the tail of MatchPatternLazy. Label 12 runs
                // FormFourAlt and then 11; label 11 runs SecondaryFive and then 10; label 10 runs
                // PrimaryFour last.
                case 10:
                    ret = MatchPrimaryFourEntry((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 11:
                    global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2489 = MatchSecondaryFiveEntry((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    ret = fr_2489.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                case 12:
                    global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable fr_2490 = DispatchFormFourEntry((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    ret = fr_2490.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 11, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
            }
            // An unknown label leaves ret at its default.
            return ret;
        }
        /// <summary>
        /// Selects which body apply runs. The values 0, 1 and 2 have cases there.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The environment is passed to the base ClosureAtom, where apply reads it as env. globals
        /// is not stored, and apply receives it as a parameter on each call.
        /// </summary>
        public PatternClosure2(int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            this.closureid = cid;
        }
        // Apply closure
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = default(global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
            // frame records whether the arguments fit: a Frame when they do, theEmptyStream when
            // they don't. For example, closureid 1 called with one argument sets frame to
            // theEmptyStream and runs no body.
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
            switch (closureid)
            {
                // Case 2 needs exactly one argument. The empty frame from MatchSingleArgument is
                // adjoined to the captured env, and ExpandPatternBindings runs in that extended
                // environment.
                case 2:
                    // On theEmptyStream, ret stays at its default and the fallback below decides
                    // the result.
                    frame = MatchSingleArgument(args, env, globals);
                    // Proteus: emitCall:
                    if (frame != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        ret = ExpandPatternBindings((env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())), globals);
                    break;
                // Cases 1 and 0 accept only an empty argument list, and adjoin the empty frame's
                // head before running their body.
                case 1:
                    if (args == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        frame = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        ret = RunFirstPattern(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
                    }
                    else
                        frame = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 0:
                    if (args == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        frame = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        ret = RunEntryPoint(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead()), globals);
                    }
                    else
                        frame = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;

            }
            // Fallback for an argument mismatch. If exp is CallXOperator, the result is the empty
            // stream; any other SymbolAtom is returned as it stands; anything else throws
            // OutOfTheLanguageException. Both else branches belong to the inner if, so none of
            // this runs when the arguments fit.
            if (frame == global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (exp == SymbolConstants.CallXOperator) ret = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) ret = exp;
            else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            // Proteus: emitFinalProgressClosureReturn:
            return ret;
        }
    }
}
