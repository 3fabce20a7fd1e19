/*
 * Merges symbol data returned by the Load procedure into the WorkingSet tables and records in
 * LoadedFiles which file gave which table, with closureid choosing one of eight entry points in
 * apply. Closure 1 runs LoadSymbolFile, which folds the loaded globals and constants into the
 * Globals and Constants tables, passes each remaining key to closure 5, then restores globals and
 * constants into the loaded table. Closures 2 to 5 and 7 are built over these steps' environment
 * and read its variables. Branches re-enter this object by label through ifmethod and call, and
 * most steps force all solutions first, so statement order is effect order.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.Closures7
{
    /// <summary>
    /// The env given to the base constructor is the environment the closure was built in; apply
    /// adjoins the argument frame to it, so each method reads both its own arguments and the
    /// variables of the code that built the closure, such as File, Tmp and CurrentTable for closure
    /// 5.
    /// </summary>
    [System.Serializable]
    public class SymbolTableLoaderClosure : ClosureAtom
    {
       /// <summary>
       /// Runs the branch body named by a label handed to an ifinternalfunction in this class.
       /// Labels come in pairs such as 1674 and 1673, and in every pair here the bodies read as the
       /// first label being run when the tested value is true and the second when it is false. Many
       /// pairs only turn a test into TRUE or FALSE, so a test followed by a FALSE/TRUE pair acts
       /// as a negation that the next pair then branches on. A label not listed leaves flow null.
       /// </summary>
       public override Flowable ifmethod(int label, Environment env, Globals globals)
{
   Flowable flow = null;
   switch (label)
   {
      // Else branch of LoadIncludedFile's last test: reached when InternalName was not a string or
      // LoadedFileP did not report it, so the include is loaded now; 1676 yields nil for the
      // loaded case.
      case 1675:
        flow = LoadUnloadedIncludeFile(env, globals);
        break;
      case 1676:
        flow = Compound.nil;
        break;
      case 1673:
        flow = Globals.FALSE;
        break;
      case 1674:
        // Runs only after StringP held for InternalName, so LoadedFileP only ever receives a
        // string; when StringP fails, 1673 yields FALSE, making the two tests an and.
        flow = env.lookupVariable(PredefinedSymbols.LoadedFileP).apply(env.lookupVariable(PredefinedSymbols.InternalName).crossCons(Compound.nil), null, globals);
        break;
      case 1671:
        flow = Globals.TRUE;
        break;
      case 1672:
        // Maps closure 7 over the Includes segment, so AddIncludesSymbols is called once per
        // included file; when NullP held for Includes this is skipped through 1671.
        flow = env.lookupVariable(PredefinedSymbols.MapSegment).apply((new SymbolTableLoaderClosure(7, env, globals)).crossCons(env.lookupVariable(PredefinedSymbols.Includes).crossCons(Compound.nil)), null, globals);
        break;
      case 1669:
        flow = Globals.TRUE;
        break;
      case 1670:
        flow = Globals.FALSE;
        break;
      case 1667:
        flow = Globals.TRUE;
        break;
      case 1668:
        flow = LoadAstSymbols(env, globals);
        break;
      case 1665:
        flow = Globals.TRUE;
        break;
      case 1666:
        flow = Globals.FALSE;
        break;
      case 1663:
        flow = Globals.TRUE;
        break;
      case 1664:
        // Puts the constants table taken out by MergeFileConstants back into Tmp under
        // ConstantsName, after the per-entry pass over Tmp has run.
        flow = env.lookupVariable(PredefinedSymbols.Puthash).apply(((Sexp) WellKnownAtoms.ConstantsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(env.lookupVariable(PredefinedSymbols.FileConstants).crossCons(Compound.nil))), null, globals);
        break;
      case 1661:
        flow = Globals.TRUE;
        break;
      case 1662:
        flow = Globals.FALSE;
        break;
      case 1659:
        flow = Globals.TRUE;
        break;
      case 1660:
        // Same restore for FileGlobals under GlobalsName.
        flow = env.lookupVariable(PredefinedSymbols.Puthash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(env.lookupVariable(PredefinedSymbols.FileGlobals).crossCons(Compound.nil))), null, globals);
        break;
      case 1657:
        flow = Globals.TRUE;
        break;
      case 1658:
        flow = Globals.FALSE;
        break;
      case 1655:
        flow = Globals.TRUE;
        break;
      case 1656:
        // StoreEntry runs unless the key carries the prefix and its right side is a builtin
        // constant, per the condition built in MergeTableEntry.
        flow = StoreEntry(env, globals);
        break;
      case 1653:
        flow = Globals.TRUE;
        break;
      case 1654:
        flow = Globals.FALSE;
        break;
      case 1651:
        flow = Globals.TRUE;
        break;
      case 1652:
        flow = Globals.FALSE;
        break;
      case 1649:
        flow = Globals.TRUE;
        break;
      case 1650:
        flow = PropagateEntry(env, globals);
        break;
      case 1647:
        flow = Globals.TRUE;
        break;
      case 1648:
        flow = Globals.FALSE;
        break;
      case 1645:
        flow = Globals.TRUE;
        break;
      case 1646:
        flow = MergePreviousEntry(env, globals);
        break;
      case 1643:
        flow = Globals.TRUE;
        break;
      case 1644:
        flow = Globals.FALSE;
        break;
      case 1641:
        flow = Globals.TRUE;
        break;
      case 1642:
        // Calls the new Entry's procedure with EtAddTable and whatever P, the previous entry's
        // procedure, returns for EtGetTables; reached only when P was not null.
        flow = env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil), null, globals).apply(env.lookupVariable(PredefinedSymbols.EtAddTable).crossCons(env.lookupVariable(PredefinedSymbols.P).apply(env.lookupVariable(PredefinedSymbols.EtGetTables).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil)), null, globals);
        break;
      case 1639:
        flow = Globals.TRUE;
        break;
      case 1640:
        flow = Globals.FALSE;
        break;
      case 1637:
        flow = Globals.TRUE;
        break;
      case 1638:
        // Classifies the first element of V when V's head matched the DollarId list pattern.
        flow = ClassifyFirstValue(env, globals);
        break;
      case 1635:
        flow = Globals.TRUE;
        break;
      case 1636:
        // Constants are merged only when FileConstants is not null.
        flow = MergeFileConstants(env, globals);
        break;
      case 1633:
        flow = Globals.TRUE;
        break;
      case 1634:
        flow = Globals.FALSE;
        break;
      case 1631:
        flow = Compound.nil;
        break;
      case 1632:
        // StoreConstant is reached only when IsBuiltinP rejected the constant; a builtin constant
        // yields nil and is not stored.
        flow = StoreConstant(env, globals);
        break;
      case 1629:
        flow = Globals.TRUE;
        break;
      case 1630:
        flow = Globals.FALSE;
        break;
      case 1627:
        flow = Globals.TRUE;
        break;
      case 1628:
        // Classifies V itself, not its first element, because here V's head was a single DollarId
        // form.
        flow = MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification, env.lookupVariable(PredefinedSymbols.V)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons(Compound.nil), null, globals);
        break;
      case 1625:
        flow = Globals.TRUE;
        break;
      case 1626:
        // Globals are merged only when FileGlobals is not null.
        flow = MergeFileGlobals(env, globals);
        break;
      case 1623:
        flow = Globals.TRUE;
        break;
      case 1624:
        flow = Globals.FALSE;
        break;
      case 1621:
        flow = Globals.TRUE;
        break;
      case 1622:
        // Same classification for a global whose value head is a single DollarId form.
        flow = MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification, env.lookupVariable(PredefinedSymbols.V)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons(Compound.nil), null, globals);
        break;
      case 1619:
        flow = Globals.TRUE;
        break;
      case 1620:
        // Runs only when the globals entry of Tmp passed SegmentP.
        flow = IndexGlobalsSegment(env, globals);
        break;
   }
   return flow;
}
/// <summary>
/// Accepts exactly one argument and binds it to File; with none, or with two or more, it returns
/// theEmptyStream, which apply treats as a failed match.
/// </summary>
public Flowable MatchIncludeFileArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (!((exp == Compound.nil) || (exp.cdr != Compound.nil))) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.File, exp.car));
        return cframe;
    } else return KStream.theEmptyStream;
}
/// <summary>
/// Normalises the include path against StarCurrentFileName, maps it to an internal name through
/// StarMapAstNames, and loads the include only when that name is not both a string and already
/// reported by LoadedFileP.
/// </summary>
public Flowable LoadIncludedFile(Environment env, Globals globals) {
   // File is rewritten first because the Gethash below keys StarMapAstNames by the fixed path, not
   // by the argument as written.
   env.setVariable(PredefinedSymbols.File, env.lookupVariable(PredefinedSymbols.FixIncludePath).apply(env.lookupVariable(PredefinedSymbols.StarCurrentFileName).crossCons(env.lookupVariable(PredefinedSymbols.File).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.InternalName, env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.StarMapAstNames).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   // StringP gates LoadedFileP so a non-string name never reaches it; the second
   // ifinternalfunction then yields nil for a loaded file and LoadUnloadedIncludeFile otherwise.
   return env.lookupVariable(PredefinedSymbols.StringP).apply(env.lookupVariable(PredefinedSymbols.InternalName).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1674, 1673, this, env, globals)).flatmap(new ifinternalfunction(1676, 1675, this, env, globals));
}
/// <summary>
/// Loads the include's own symbols when InternalName is not null, then, independently of that, adds
/// symbols for every file GetFilesIncluded lists for File, through closure 7.
/// </summary>
public Flowable LoadUnloadedIncludeFile(Environment env, Globals globals) {
    env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.InternalName).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1666, 1665, this, env, globals)).flatmap(new ifinternalfunction(1668, 1667, this, env, globals)).forceAllSolutions();
    ((Sexp) env.defineVariable(PredefinedSymbols.Includes, env.lookupVariable(PredefinedSymbols.GetFilesIncluded).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(Compound.nil), null, globals))).forceAllSolutions();
    // When Includes is null the result is TRUE through label 1671; otherwise it is whatever
    // MapSegment returns.
    return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Includes).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1670, 1669, this, env, globals)).flatmap(new ifinternalfunction(1672, 1671, this, env, globals));
}
/// <summary>
/// Closure 7 takes exactly one argument, bound to X, one element of the Includes segment.
/// </summary>
public Flowable MatchIncludeArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (!((exp == Compound.nil) || (exp.cdr != Compound.nil))) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.X, exp.car));
        return cframe;
    } else return KStream.theEmptyStream;
}
/// <summary>
/// Forwards X to the AddIncludesSymbols procedure found in the closure's environment.
/// </summary>
public  Flowable AddIncludeSymbols (Environment env, Globals globals) {
    return env.lookupVariable(PredefinedSymbols.AddIncludesSymbols).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(Compound.nil), null, globals);
}
/// <summary>
/// Builds AstName by appending AstSuffix to InternalName, calls AddSymbols on StarSt with AstName
/// plus SymSuffix and TRUE, then folds the GlobalVarsOrder entry stored under AstName into the one
/// for StarCurrentAstFilepath and removes the AstName entry.
/// </summary>
public Flowable LoadAstSymbols(Environment env, Globals globals) {
   ((Sexp) env.defineVariable(PredefinedSymbols.AstName, env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.InternalName).crossCons(((Sexp) WellKnownAtoms.AstSuffix).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   // AddSymbols runs before the GlobalVarsOrder merge below, so anything it records under AstName
   // is part of that merge.
   MUtils.the_sexecuting(PredefinedSymbols.AddSymbols, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.AstName).crossCons(((Sexp) WellKnownAtoms.SymSuffix).crossCons(Compound.nil)), null, globals).crossCons(((Sexp) Globals.TRUE).crossCons(Compound.nil)), null, globals).forceAllSolutions();
   // The current file's order segment is appended with the included one, in that order, wrapped by
   // Segment, passed through SegmentUnique and written back under StarCurrentAstFilepath.
   env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.StarCurrentAstFilepath).crossCons(env.lookupVariable(PredefinedSymbols.GlobalVarsOrder).crossCons(env.lookupVariable(PredefinedSymbols.SegmentUnique).apply(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StarCurrentAstFilepath).crossCons(env.lookupVariable(PredefinedSymbols.GlobalVarsOrder).crossCons(Compound.nil)), null, globals).crossAppend(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.AstName).crossCons(env.lookupVariable(PredefinedSymbols.GlobalVarsOrder).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals).forceAllSolutions();
   // Removing the AstName entry leaves its order only inside the current file's segment.
   return env.lookupVariable(PredefinedSymbols.Remhash).apply(env.lookupVariable(PredefinedSymbols.AstName).crossCons(env.lookupVariable(PredefinedSymbols.GlobalVarsOrder).crossCons(Compound.nil)), null, globals);
}
/// <summary>
/// Needs at least one argument: the first is File and the rest become UpdateOtherSyms. For
/// arguments (f a b), File is f and UpdateOtherSyms is the segment (a b); for (f) it is empty,
/// which later turns off PropagateEntry in StoreEntry.
/// </summary>
public Flowable MatchLoadArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (!(exp == Compound.nil)) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.File, exp.car));
        exp = exp.cdr;
    } else return KStream.theEmptyStream;
    return BindUpdateOtherSyms(exp, exp, cframe, env, globals);
}
/// <summary>
/// The segment runs from exp to nil, so it covers every argument after the file.
/// </summary>
public Flowable BindUpdateOtherSyms(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.UpdateOtherSyms, new SegmentAtom(exp, Compound.nil)));
    return cframe;
}
/// <summary>
/// Calls Load on File into Tmp, reshapes a segment of globals into a table, merges file globals and
/// constants into Globals and Constants, records File with CurrentTable in LoadedFiles, runs
/// MergeTableEntry on every other Tmp key, and finally puts globals and constants back into Tmp.
/// </summary>
public Flowable LoadSymbolFile(Environment env, Globals globals) {
   ((Sexp) env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.Load).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(Compound.nil), null, globals))).forceAllSolutions();
   // Must run before FileGlobals is read below, because IndexGlobalsSegment replaces the segment
   // under GlobalsName in Tmp with a table, which is what Maphash in MergeFileGlobals then walks.
   env.lookupVariable(PredefinedSymbols.SegmentP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1620, 1619, this, env, globals)).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.Globals, env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.Constants, env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.ConstantsName).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.CurrentTable, env.lookupVariable(PredefinedSymbols.ListStar).apply(((Sexp) Globals.FALSE).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.FileGlobals, env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.FileConstants, env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.ConstantsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   // Both merges remove their key from Tmp, so the Maphash over Tmp below sees neither globals nor
   // constants; FileGlobals and FileConstants keep the values for the restore at the end.
   env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.FileGlobals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1624, 1623, this, env, globals)).flatmap(new ifinternalfunction(1626, 1625, this, env, globals)).forceAllSolutions();
   env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.FileConstants).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1634, 1633, this, env, globals)).flatmap(new ifinternalfunction(1636, 1635, this, env, globals)).forceAllSolutions();
   // Pushes ListStar of File and CurrentTable onto LoadedFiles with ConsSegment;
   // LookupCurrentTable later finds such an item by its first element and returns its Cdr.
   env.setVariable(PredefinedSymbols.LoadedFiles, env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.ListStar).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.CurrentTable).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.LoadedFiles).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
   // Closure 5 receives each remaining key and value of Tmp and merges it into WorkingSet through
   // MergeTableEntry.
   env.lookupVariable(PredefinedSymbols.Maphash).apply((new SymbolTableLoaderClosure(5, env, globals)).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals).forceAllSolutions();
   // Globals and constants go back into Tmp only after the per-entry pass, and only when they were
   // not null.
   env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.FileGlobals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1658, 1657, this, env, globals)).flatmap(new ifinternalfunction(1660, 1659, this, env, globals)).forceAllSolutions();
   env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.FileConstants).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1662, 1661, this, env, globals)).flatmap(new ifinternalfunction(1664, 1663, this, env, globals)).forceAllSolutions();
   // The result is nil whatever the merges returned.
   return Compound.nil;
}
/// <summary>
/// Closure 5 is applied by Maphash and needs exactly two arguments, bound as K and V; any other
/// count gives theEmptyStream.
/// </summary>
public Flowable MatchEntryArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.K, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.V, exp.car));
        exp = exp.cdr;
        return cframe;
    } else return KStream.theEmptyStream;
}
/// <summary>
/// Classifies V when needed, reads the WorkingSet entry already held for K into EntryPrev, builds
/// Entry with MakeEntry from CurrentTable, K and V, then stores it through StoreEntry only if the
/// key condition allows.
/// </summary>
public Flowable MergeTableEntry(Environment env, Globals globals) {
   // Classification happens for every entry, before and independently of whether it is stored.
   IsDollarIdList(env, globals).flatmap(new ifinternalfunction(1638, 1637, this, env, globals)).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.EntryPrev, env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.MakeEntry).apply(env.lookupVariable(PredefinedSymbols.CurrentTable).crossCons(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.V).crossCons(Compound.nil))), null, globals))).forceAllSolutions();
   // The chain is an or: the negated IsPrefixedKey result goes to EvaluateBuiltinCondition through
   // call label 7, which consults IsBuiltinP only when the key is prefixed. An unprefixed key is
   // always stored; a prefixed key is stored only when IsBuiltinP rejects its right side with
   // ConstantName.
   return IsPrefixedKey(env, globals).flatmap(new ifinternalfunction(1654, 1653, this, env, globals)).flatmap(new GenericInternalFunction(this, 7, new object[] { env, globals })).flatmap(new ifinternalfunction(1656, 1655, this, env, globals));
}
/// <summary>
/// Tests only whether K's head matches the prefix pattern and returns TRUE or FALSE; the S binding
/// the match makes is dropped.
/// </summary>
public Flowable IsPrefixedKey(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Sexp expr = env.lookupVariable(PredefinedSymbols.K).getHead();
    Flowable cflow = null;
    Frame cframe = PairFrame.nil;
    if ((cflow = MatchPrefixedKeyString(expr, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
    cflow = PairFrame.nil;
    return Globals.FALSE;
}
public Flowable MatchPrefixedKeyString(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is StringAtom) return MatchPrefixedKeyChars(((StringAtom) exp).toCharList(), cframe, env, globals); else return KStream.theEmptyStream;
}
/// <summary>
/// The string must start with the KChar atom and then the DotChar atom, compared with equalp; a
/// string with only one of them, or neither, fails.
/// </summary>
public Flowable MatchPrefixedKeyChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   if ((exp != Compound.nil) && exp.car.equalp(WellKnownAtoms.KChar)) exp = exp.cdr;
       else return KStream.theEmptyStream;
   if ((exp != Compound.nil) && exp.car.equalp(WellKnownAtoms.DotChar)) exp = exp.cdr;
       else return KStream.theEmptyStream;
   // Whatever follows the two characters, possibly nothing, is bound to S, so the two characters
   // alone already match.
   return BindKeyRest(exp, exp, cframe, env, globals);
}
public Flowable BindKeyRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.S, new SegmentAtom(exp, Compound.nil)));
    return cframe;
}
/// <summary>
/// Second half of the or built in MergeTableEntry: a non-FALSE arg, meaning the key was not
/// prefixed, is returned as is; FALSE triggers the IsBuiltinP test on GetRightSide of K, negated by
/// the 1652/1651 pair and passed through EvaluateConditionResult.
/// </summary>
public Flowable EvaluateBuiltinCondition(Sexp arg, Environment env, Globals globals) {
    // A symbolic condition value cannot select a branch, so it raises UnknownErrorException.
    if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    if (arg == Globals.FALSE) {
        Flowable cflow = env.lookupVariable(PredefinedSymbols.IsBuiltinP).apply(env.lookupVariable(PredefinedSymbols.GetRightSide).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1652, 1651, this, env, globals));
        return cflow.flatmap(new GenericInternalFunction(this, 6, new object[] { env, globals }));
    } else return arg;
}
/// <summary>
/// Last step of the or: rejects symbolic values the same way and passes FALSE or any other value
/// through unchanged.
/// </summary>
public Flowable EvaluateConditionResult(Sexp arg, Environment env, Globals globals) {
    if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
}
/// <summary>
/// Merges with any previous entry, propagates when UpdateOtherSyms holds arguments, and only then
/// writes Entry into WorkingSet under the same key EntryPrev was read from.
/// </summary>
public Flowable StoreEntry(Environment env, Globals globals) {
    // Must run before the Puthash below, since EntryPrev came from WorkingSet under K and that
    // slot is written there.
    env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.EntryPrev).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1644, 1643, this, env, globals)).flatmap(new ifinternalfunction(1646, 1645, this, env, globals)).forceAllSolutions();
    // EmptySegmentP on UpdateOtherSyms: with no extra arguments to closure 1 the propagation is
    // skipped through label 1649.
    env.lookupVariable(PredefinedSymbols.EmptySegmentP).apply(env.lookupVariable(PredefinedSymbols.UpdateOtherSyms).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1648, 1647, this, env, globals)).flatmap(new ifinternalfunction(1650, 1649, this, env, globals)).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Gets Entry's procedure with StGetEntryProc, keeps it as SProc and calls it with EtPropagate and
/// V.
/// </summary>
public Flowable PropagateEntry(Environment env, Globals globals) {
    ((Sexp) env.defineVariable(PredefinedSymbols.SProc, env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil), null, globals))).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.SProc).apply(env.lookupVariable(PredefinedSymbols.EtPropagate).crossCons(env.lookupVariable(PredefinedSymbols.V).crossCons(Compound.nil)), null, globals);
}
/// <summary>
/// Takes the procedure of EntryPrev into P; when NullP holds for P the result is TRUE and nothing
/// is merged, otherwise label 1642 combines P's tables into the new entry.
/// </summary>
public Flowable MergePreviousEntry(Environment env, Globals globals) {
    ((Sexp) env.defineVariable(PredefinedSymbols.P, env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.EntryPrev).crossCons(Compound.nil), null, globals))).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.P).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1640, 1639, this, env, globals)).flatmap(new ifinternalfunction(1642, 1641, this, env, globals));
}
/// <summary>
/// Returns TRUE when V's head is a list whose first element is a DollarId form with exactly one
/// argument, FALSE otherwise; the bindings made are dropped.
/// </summary>
public Flowable IsDollarIdList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Sexp defunexp = env.lookupVariable(PredefinedSymbols.V).getHead();
    Flowable cflow = null;
    Frame cframe = PairFrame.nil;
    if ((cflow = MatchDollarIdValue(defunexp, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
    cflow = PairFrame.nil;
    return Globals.FALSE;
}
/// <summary>
/// Tries the proper-list reading first and interleaves the expanded-list reading through a
/// GenericPromise that call label 5 runs, so the second match is built only on demand.
/// </summary>
public Flowable MatchDollarIdValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame callframe = cframe;
    Flowable cflow = null;
    cflow = MatchDollarIdProperList(exp, cframe, env, globals);
    return cflow.interleave(new GenericPromise(this, 5, new object[] { exp, callframe, env, globals }));
}
public Flowable MatchDollarIdListAlternative(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return MatchExpandedDollarIdList(exp, cframe, env, globals);
}
/// <summary>
/// Same test on getExpandedListContent of any ListAtom, so lists that fail isProper still get a
/// chance.
/// </summary>
public Flowable MatchExpandedDollarIdList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   if (exp is ListAtom) return MatchDollarIdListElements(((ListAtom) exp).getExpandedListContent(), cframe, env, globals); else return KStream.theEmptyStream;
}
/// <summary>
/// Only the first element is checked; the rest is bound to S through call label 4 without being
/// looked at. An empty list fails.
/// </summary>
public Flowable MatchDollarIdListElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   if (exp != Compound.nil) {
       Flowable cflow = MatchDollarIdElement(exp.car, cframe, env, globals);
       return cflow.flatmap(new GenericInternalFunction(this, 4, new object[] { exp.cdr, env, globals }));
   } else return KStream.theEmptyStream;
}
public Flowable MatchDollarIdListRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return BindDollarIdListRest(exp, exp, cframe, env, globals);
}
public Flowable BindDollarIdListRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.S, new SegmentAtom(exp, Compound.nil)));
    return cframe;
}
public Flowable MatchDollarIdElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // wfeFunctorCheckExpression gives null when exp is not a DollarId form, ending the match.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.DollarId)) == null) return KStream.theEmptyStream;
    return MatchDollarIdArgs(((Compound) exp).cdr, cframe, env, globals);
}
public Flowable MatchDollarIdArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // The form must carry exactly one argument; the match binds nothing.
    if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe; else return KStream.theEmptyStream;
}
public Flowable MatchDollarIdProperList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // A proper ListAtom is turned into a cons list; the empty list reaches
    // MatchDollarIdProperListElements as nil and fails there, so an empty V never matches.
    if (exp is ListAtom && ((ListAtom) exp).isProper()) return MatchDollarIdProperListElements(((ListAtom) exp).toCons(), cframe, env, globals); else if (exp == Compound.nil) return MatchDollarIdProperListElements((Compound) exp, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable MatchDollarIdProperListElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Compound.nil) {
        Flowable cflow = MatchDollarIdProperElement(exp.car, cframe, env, globals);
        return cflow.flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
    } else return KStream.theEmptyStream;
}
public Flowable MatchDollarIdProperListRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return BindDollarIdProperListRest(exp, exp, cframe, env, globals);
}
public Flowable BindDollarIdProperListRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.S, new SegmentAtom(exp, Compound.nil)));
    return cframe;
}
public Flowable MatchDollarIdProperElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.DollarId)) == null) return KStream.theEmptyStream;
    return MatchDollarIdProperArgs(((Compound) exp).cdr, cframe, env, globals);
}
public Flowable MatchDollarIdProperArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe; else return KStream.theEmptyStream;
}
/// <summary>
/// T is the Car of V, and that first element, not V, is what SetContextClassification receives
/// along with TypeName.
/// </summary>
public Flowable ClassifyFirstValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    ((Sexp) env.defineVariable(PredefinedSymbols.T, env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.V).crossCons(Compound.nil), null, globals))).forceAllSolutions();
    return MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification, env.lookupVariable(PredefinedSymbols.T)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons(Compound.nil), null, globals);
}
/// <summary>
/// Closure 4 walks FileConstants with Maphash, then the constants entry is removed from Tmp so the
/// later Maphash over Tmp skips it.
/// </summary>
public  Flowable MergeFileConstants (Environment env, Globals globals) {
    env.lookupVariable(PredefinedSymbols.Maphash).apply((new SymbolTableLoaderClosure(4, env, globals)).crossCons(env.lookupVariable(PredefinedSymbols.FileConstants).crossCons(Compound.nil)), null, globals).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.Remhash).apply(((Sexp) WellKnownAtoms.ConstantsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals);
}
/// <summary>
/// Exactly two arguments, key K and value V, as Maphash supplies.
/// </summary>
public Flowable MatchConstantArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.K, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.V, exp.car));
        exp = exp.cdr;
        return cframe;
    } else return KStream.theEmptyStream;
}
/// <summary>
/// Skips a constant whose GetRightSide of K passes IsBuiltinP with ConstantName, yielding nil; the
/// rest go to StoreConstant.
/// </summary>
public Flowable MergeConstant(Environment env, Globals globals) {
    return env.lookupVariable(PredefinedSymbols.IsBuiltinP).apply(env.lookupVariable(PredefinedSymbols.GetRightSide).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1630, 1629, this, env, globals)).flatmap(new ifinternalfunction(1632, 1631, this, env, globals));
}
/// <summary>
/// Classifies V when its head is a one-argument DollarId form, then puts V under K in the Constants
/// table read from WorkingSet.
/// </summary>
public Flowable StoreConstant(Environment env, Globals globals) {
   IsConstantDollarId(env, globals).flatmap(new ifinternalfunction(1628, 1627, this, env, globals)).forceAllSolutions();
   return env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.Constants).crossCons(env.lookupVariable(PredefinedSymbols.V).crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Returns TRUE when V's head is a DollarId form with exactly one argument; unlike IsDollarIdList
/// it looks at the head itself, not at a list's first element.
/// </summary>
public Flowable IsConstantDollarId(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Sexp defunexp = env.lookupVariable(PredefinedSymbols.V).getHead();
    Flowable cflow = null;
    Frame cframe = PairFrame.nil;
    if ((cflow = MatchConstantDollarId(defunexp, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
    cflow = PairFrame.nil;
    return Globals.FALSE;
}
public Flowable MatchConstantDollarId(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.DollarId)) == null) return KStream.theEmptyStream;
    return MatchConstantDollarIdArgs(((Compound) exp).cdr, cframe, env, globals);
}
public Flowable MatchConstantDollarIdArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe; else return KStream.theEmptyStream;
}
/// <summary>
/// Closure 3 walks FileGlobals with Maphash, then the globals entry is removed from Tmp so the
/// later Maphash over Tmp skips it.
/// </summary>
public Flowable MergeFileGlobals(Environment env, Globals globals) {
   env.lookupVariable(PredefinedSymbols.Maphash).apply((new SymbolTableLoaderClosure(3, env, globals)).crossCons(env.lookupVariable(PredefinedSymbols.FileGlobals).crossCons(Compound.nil)), null, globals).forceAllSolutions();
   return env.lookupVariable(PredefinedSymbols.Remhash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals);
}
public Flowable MatchGlobalArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.K, exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.V, exp.car));
        exp = exp.cdr;
        return cframe;
    } else return KStream.theEmptyStream;
}
/// <summary>
/// Globals have no builtin filter, unlike MergeConstant: every pair is stored.
/// </summary>
public  Flowable MergeGlobal (Environment env, Globals globals) {
  return StoreGlobal(env, globals);
}
/// <summary>
/// Same shape as StoreConstant, but the target is the Globals table from WorkingSet.
/// </summary>
public Flowable StoreGlobal(Environment env, Globals globals) {
   IsGlobalDollarId(env, globals).flatmap(new ifinternalfunction(1622, 1621, this, env, globals)).forceAllSolutions();
   return env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.Globals).crossCons(env.lookupVariable(PredefinedSymbols.V).crossCons(Compound.nil))), null, globals);
}
public Flowable IsGlobalDollarId(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Sexp defunexp = env.lookupVariable(PredefinedSymbols.V).getHead();
    Flowable cflow = null;
    Frame cframe = PairFrame.nil;
    if ((cflow = MatchGlobalDollarId(defunexp, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
    cflow = PairFrame.nil;
    return Globals.FALSE;
}
public Flowable MatchGlobalDollarId(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.DollarId)) == null) return KStream.theEmptyStream;
    return MatchGlobalDollarIdArgs(((Compound) exp).cdr, cframe, env, globals);
}
public Flowable MatchGlobalDollarIdArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe; else return KStream.theEmptyStream;
}
/// <summary>
/// Turns a globals segment in Tmp into a table: the segment is first saved under
/// StarCurrentAstFilepath in GlobalVarsOrder, keeping its order, then each name becomes a key of a
/// new table with value ZeroInteger, and that table replaces the segment under GlobalsName. For a
/// segment (a b), GlobalVarsOrder gets (a b) for the current file and Tmp's globals become a table
/// with keys a and b.
/// </summary>
public Flowable IndexGlobalsSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   // Saved before the replacement below, because afterwards Tmp no longer holds the ordered
   // segment.
   env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.StarCurrentAstFilepath).crossCons(env.lookupVariable(PredefinedSymbols.GlobalVarsOrder).crossCons(env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals).forceAllSolutions();
   ((Sexp) env.defineVariable(PredefinedSymbols.TmpGlobalsHash, env.lookupVariable(PredefinedSymbols.Makehash).apply(Compound.nil, null, globals))).forceAllSolutions();
   // Closure 2 is mapped over the same segment, still read from Tmp, and adds each name to
   // TmpGlobalsHash.
   env.lookupVariable(PredefinedSymbols.MapSegment).apply((new SymbolTableLoaderClosure(2, env, globals)).crossCons(env.lookupVariable(PredefinedSymbols.Gethash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).forceAllSolutions();
   return env.lookupVariable(PredefinedSymbols.Puthash).apply(((Sexp) WellKnownAtoms.GlobalsName).crossCons(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(env.lookupVariable(PredefinedSymbols.TmpGlobalsHash).crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Closure 2 takes exactly one argument, the global's name, bound to K.
/// </summary>
public Flowable MatchGlobalNameArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame cframe = PairFrame.nil;
    if (!((exp == Compound.nil) || (exp.cdr != Compound.nil))) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.K, exp.car));
        return cframe;
    } else return KStream.theEmptyStream;
}
/// <summary>
/// Every global name gets the same ZeroInteger value; only the keys carry information.
/// </summary>
public Flowable AddGlobalName(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.TmpGlobalsHash).crossCons(((Sexp) WellKnownAtoms.ZeroInteger).crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Closure 0 entry; it takes no arguments.
/// </summary>
public  Flowable FindCurrentTable (Environment env, Globals globals) {
  return LookupCurrentTable(env, globals);
}
/// <summary>
/// Builds a Bag of the current AST path with SymSuffix appended and the LoadedFiles segment,
/// matches it against the LoadedFiles pattern, and uses only the first solution. A hit returns the
/// Cdr of the matched item; a miss returns a fresh ListStar of FALSE and a new Makehash table,
/// built the same way as CurrentTable in LoadSymbolFile.
/// </summary>
public Flowable LookupCurrentTable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Sexp expr = env.lookupVariable(PredefinedSymbols.Bag).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.StarCurrentAstFilepath).crossCons(((Sexp) WellKnownAtoms.SymSuffix).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.LoadedFiles).crossCons(Compound.nil)), null, globals).getHead();
    Flowable cflow = null;
    Frame cframe = PairFrame.nil;
    if ((cflow = MatchLoadedFileBag(expr, cframe, env, globals)) != KStream.theEmptyStream) {
        // The solution's frame supplies Table for the Cdr call.
        env = env.adjoin((Frame) cflow.getHead());
        return env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(Compound.nil), null, globals);
    } else {
        // An empty frame is adjoined so the fallback runs in the same kind of extended environment
        // as the hit.
        cflow = PairFrame.nil;
        env = env.adjoin((Frame) cflow.getHead());
        return env.lookupVariable(PredefinedSymbols.ListStar).apply(((Sexp) Globals.FALSE).crossCons(env.lookupVariable(PredefinedSymbols.Makehash).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
    }
}
/// <summary>
/// Expects a Bag form whose first argument becomes F and whose only other argument is a segment.
/// </summary>
public Flowable MatchLoadedFileBag(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.Bag)) == null) return KStream.theEmptyStream;
    return MatchLoadedFileBagArgs(((Compound) exp).cdr, cframe, env, globals);
}
public Flowable MatchLoadedFileBagArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!(exp == Compound.nil)) {
        cframe = cframe.addBinding(new Binding(PredefinedSymbols.F, exp.car));
        exp = exp.cdr;
    } else return KStream.theEmptyStream;
    // Exactly one argument must follow F, and it must be a SegmentAtom.
    if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return MatchLoadedFilesSegment(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
}
public Flowable MatchLoadedFilesSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   if (exp is SegmentAtom) return MatchLoadedFileEntries(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
   else return KStream.theEmptyStream;
}
public Flowable MatchLoadedFileEntries(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return ScanLoadedFileEntries(exp, exp, cframe, env, globals);
}
/// <summary>
/// Scans the segment left to right for the first item that matches, binding S1 to the items skipped
/// so far through a SegmentAtom whose end moves with the loop. For LoadedFiles (a b c) with a match
/// at b, S1 is (a), T and Table come from b, and S2 is (c); the search past b resumes lazily
/// through call label 2.
/// </summary>
public Flowable ScanLoadedFileEntries(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Frame callframe = cframe;
    Flowable cflow = null;
    SegmentAtom seg = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.S1, seg));
    // setEnd mutates the SegmentAtom already held in cframe, so S1 always ends at the item being
    // tried.
    for (; exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp)) {
        if ((cflow = MatchLoadedFileEntryAt(exp, cframe, env, globals)) != KStream.theEmptyStream) {
            // The GenericPromise keeps exp and the original frame, and call label 2 restarts from
            // exp.cdr, so later matches are computed only when asked for.
            return cflow.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, callframe, env, globals }));
        }
    }
    // exp is nil here, so this returns theEmptyStream: no item matched.
    return MatchLoadedFileEntryAt(exp, cframe, env, globals);
}
public Flowable MatchLoadedFileEntryAt(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   if (exp != Compound.nil) {
       Flowable cflow = MatchLoadedFileEntry(exp.car, cframe, env, globals);
       return cflow.flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
   } else return KStream.theEmptyStream;
}
public Flowable MatchLoadedFileEntriesRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return BindLoadedFileEntriesRest(exp, exp, cframe, env, globals);
}
public Flowable BindLoadedFileEntriesRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.S2, new SegmentAtom(exp, Compound.nil)));
    return cframe;
}
/// <summary>
/// Matches the item as a list headed by F, then binds the whole item as Table through call label 0.
/// </summary>
public Flowable MatchLoadedFileEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Flowable cflow = null;
    cflow = MatchLoadedFileList(exp, cframe, env, globals);
    return cflow.flatmap(new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
}
public Flowable BindTable(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.Table, exp));
    return cframe;
}
public Flowable MatchLoadedFileList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
   if (exp is ListAtom) return MatchLoadedFileListItems(((ListAtom) exp).getExpandedListContent(), cframe, env, globals);
   else return KStream.theEmptyStream;
}
/// <summary>
/// The first item must equal F's value under equalp, and at least one more item must follow; that
/// tail, with withEndingAtomToKons applied, becomes T. An item holding only F fails.
/// </summary>
public Flowable MatchLoadedFileListItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if ((exp != Compound.nil) && cframe.getBinding(PredefinedSymbols.F).firstValue().equalp(exp.car)) exp = exp.cdr;
        else return KStream.theEmptyStream;
    if (exp != Compound.nil) return BindLoadedFileTail(exp.withEndingAtomToKons(), cframe, env, globals);
        else return KStream.theEmptyStream;
}
public Flowable BindLoadedFileTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe = cframe.addBinding(new Binding(PredefinedSymbols.T, exp));
    return cframe;
}
/// <summary>
/// Continuations for the GenericInternalFunction and GenericPromise objects made in this class: the
/// label picks the step, state holds what was captured when it was built, and arg is the value or
/// frame flowing in.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
   Flowable flow = null;
   switch (label)
   {
      case 0:
        flow = BindTable((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
        break;
      case 1:
        flow = MatchLoadedFileEntriesRest((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
        break;
      case 2:
        // Resumes the loaded-files scan one item past the last match, with the original frame from
        // before S1 was bound.
        flow = ScanLoadedFileEntries(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 3:
        flow = MatchDollarIdProperListRest((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
        break;
      case 4:
        flow = MatchDollarIdListRest((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
        break;
      case 5:
        flow = MatchDollarIdListAlternative((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
        break;
      case 6:
        flow = EvaluateConditionResult(arg, (Environment) state[0], (Globals) state[1]);
        break;
      case 7:
        flow = EvaluateBuiltinCondition(arg, (Environment) state[0], (Globals) state[1]);
        break;
      case 8:
        // Adjoins the frame from MatchLoadArgs to the closure's env, keeps it in the static
        // InternalFunction.addjoinresult, and runs LoadSymbolFile in it; the static field is
        // shared by every instance.
        InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
        flow = LoadSymbolFile(InternalFunction.addjoinresult, (Globals) state[0]);
        break;
   }
   return flow;
}
/// <summary>
/// Selects which entry point apply runs; set once by the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// The env passed here, not the caller's, is what every later apply extends.
/// </summary>
public SymbolTableLoaderClosure(int cid, Environment env, Globals globals) : base(env)
{
    closureid = cid;
}
/// <summary>
/// Matches args for the selected closure, adjoins the resulting frame to env and runs the body.
/// When args fail to match, the outcome depends on exp: theEmptyStream for CallXOperator, exp
/// itself for a SymbolAtom, and OutOfTheLanguageException otherwise.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
   Flowable flow = null;
   Flowable cflow = null;
   switch (closureid)
   {
      case 7:
        cflow = MatchIncludeArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) flow = AddIncludeSymbols(env.adjoin((Frame) cflow.getHead()), globals);
        break;
      case 5:
        cflow = MatchEntryArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) flow = MergeTableEntry(env.adjoin((Frame) cflow.getHead()), globals);
        break;
      case 4:
        cflow = MatchConstantArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) flow = MergeConstant(env.adjoin((Frame) cflow.getHead()), globals);
        break;
      case 3:
        cflow = MatchGlobalArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) flow = MergeGlobal(env.adjoin((Frame) cflow.getHead()), globals);
        break;
      case 2:
        cflow = MatchGlobalNameArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) flow = AddGlobalName(env.adjoin((Frame) cflow.getHead()), globals);
        break;
      case 6:
        cflow = MatchIncludeFileArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) flow = LoadIncludedFile(env.adjoin((Frame) cflow.getHead()), globals);
        break;
      case 1:
        cflow = MatchLoadArgs(args, env, globals);
        if (cflow != KStream.theEmptyStream) {
            // Under CallXOperator the load is deferred into the frame stream through call label 8
            // instead of running at once.
            if ((object) exp != (object) PredefinedSymbols.CallXOperator) flow = LoadSymbolFile(env.adjoin((Frame) cflow.getHead()), globals);
            else flow = cflow.flatmap(new GenericInternalFunction(this, 8, new object[] { globals }));
        }
        break;
      case 0:
        // Closure 0 accepts only an empty argument list.
        if (args == Compound.nil) {
            cflow = PairFrame.nil;
            flow = FindCurrentTable(env.adjoin((Frame) cflow.getHead()), globals);
        } else cflow = KStream.theEmptyStream;
        break;
   }
   if (cflow == KStream.theEmptyStream) {
       if ((object) exp == (object) PredefinedSymbols.CallXOperator) flow = KStream.theEmptyStream;
       else if (exp is SymbolAtom) flow = exp;
       else throw new OutOfTheLanguageException(exp);
   }
   return flow;
}
}
}
