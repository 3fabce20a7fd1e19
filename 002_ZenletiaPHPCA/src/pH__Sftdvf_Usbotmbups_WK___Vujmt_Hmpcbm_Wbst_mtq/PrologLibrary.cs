/*
 * Fills an interpreter environment with the global variables and tables that later evaluation
 * reads: debug and statistics settings, nesting flags and counters, current class, file and map
 * names, empty segments and hash tables, a table of default values per type and a table of alias
 * pairs. PrologLibrary.initialize defines every name in one fixed order, and CreateExecutingGoal
 * is called from it to build the StringType value. Neither method creates the marker and
 * constructor functions it calls (Segment, HashTable, MakeHash, ListStar, SegmentToHashtable and
 * the various markers). It fetches them from env with lookupVariable, so they must already be
 * defined there before initialize runs.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.reader;
    using Zenletia.Kablok.Runtime.testharness;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// Holds the setup code that puts these globals into an environment; it keeps no fields of its
    /// own, and all its state goes into the Environment passed in.
    /// </summary>
    [Serializable]
    public class PrologLibrary : FileBase
    {
        /// <summary>
        /// Defines each global with env.defineVariable and calls forceAllSolutions on each result
        /// before moving to the next name. Some values are plain constants (empty string, Zero,
        /// FALSE, Compound.nil). The others are built by applying a looked-up function to an
        /// argument list made by chaining crossCons onto Compound.nil, where an empty list means no
        /// arguments. Later lines look up names defined by earlier ones, so reordering them can
        /// break a lookup. The method returns 1 whenever it reaches its end.
        /// </summary>
        public int initialize(Environment env, Globals globals)
        {
            // The debug and statistics file names both start as the empty string, so nothing names
            // a file until a later step sets one.
            env.defineVariable(SymbolNames.DebugFile, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.StatsFile, CachedTerms.EmptyString).forceAllSolutions();
            // These three control objects come from calling their marker functions with no
            // arguments; the markers must already be bound in env.
            env.defineVariable(SymbolNames.AdvanceControl, env.lookupVariable(SymbolNames.AdvanceControlMarker).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.StatisticsControl, env.lookupVariable(SymbolNames.StatisticsMarker).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.Profiler, env.lookupVariable(SymbolNames.ProfilerMarker).apply(Compound.nil, null, globals)).forceAllSolutions();
            // The three profiling switches start FALSE, so profiling stays off unless later code
            // changes them.
            env.defineVariable(SymbolNames.IsProfiling, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.IsProfilingEnvironments, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.IsProfilingMaps, Globals.FALSE).forceAllSolutions();
            // Each nesting level starts at Zero, paired with an Inside flag that starts FALSE, so
            // the first function or class entered begins from a clean state.
            env.defineVariable(SymbolNames.FunctionLevel, CachedTerms.Zero).forceAllSolutions();
            env.defineVariable(SymbolNames.InsideFunction, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.ClassLevel, CachedTerms.Zero).forceAllSolutions();
            env.defineVariable(SymbolNames.InsideClass, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.InsideFlowControlStatement, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.InsideCall, Globals.FALSE).forceAllSolutions();
            // The argument list is built only once and stored in the static
            // CachedTerms.CurrentClassRefArgs. Later calls of initialize reuse that same Compound
            // instead of building a new one, and IdMarker receives it as a one-element argument
            // list holding CurrentClassRefId.
            env.defineVariable(SymbolNames.CurrentClassRef, env.lookupVariable(SymbolNames.IdMarker).apply((CachedTerms.CurrentClassRefArgs != null) ? CachedTerms.CurrentClassRefArgs : (CachedTerms.CurrentClassRefArgs = new Compound(CachedTerms.CurrentClassRefId, Compound.nil)), null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentProjectName, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentClassName, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentClassNameForLog, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentSection, CachedTerms.EmptyString).forceAllSolutions();
            // TargetLanguage is bound to the SymbolNames.Vb7 symbol itself rather than to a term
            // from CachedTerms.
            env.defineVariable(SymbolNames.TargetLanguage, SymbolNames.Vb7).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentIterativeStructure, Compound.nil).forceAllSolutions();
            // The stack starts as whatever Segment returns when called with no arguments, the same
            // empty-segment form used for the script and class segments below.
            env.defineVariable(SymbolNames.FlowControlStatsStack, env.lookupVariable(SymbolNames.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentSwitchType, Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentMigFileName, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentFileName, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.AssignmentLeftSide, Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolNames.LastMapStatus, Compound.nil).forceAllSolutions();
            // AppendSegments is defined twice in a row, with IndexedGoal 0 and then 1. How the
            // second definition relates to the first is decided by defineVariable.
            env.defineVariable(SymbolNames.AppendSegments, new IndexedGoal(0, env, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.AppendSegments, new IndexedGoal(1, env, globals)).forceAllSolutions();
            // Both map paths come from cached constants, not from anything in the environment.
            env.defineVariable(SymbolNames.StandardMapsPath, CachedTerms.StandardMapsPathValue).forceAllSolutions();
            env.defineVariable(SymbolNames.DeclarationsMapsPath, CachedTerms.DeclarationsMapsPathValue).forceAllSolutions();
            env.defineVariable(SymbolNames.RsSupport, CachedTerms.Zero).forceAllSolutions();
            env.defineVariable(SymbolNames.RsWin32Api, CachedTerms.Zero).forceAllSolutions();
            // MapsTable, PropertyTable, MethodModifiersTable and RenamingTable each get the result
            // of their own HashTable call rather than sharing one table.
            env.defineVariable(SymbolNames.MapsTable, env.lookupVariable(SymbolNames.HashTable).apply(Compound.nil, null, globals)).forceAllSolutions();
            // MergeReferencesSpec receives three definitions, IndexedGoal 2 and 3 and then
            // PatternClosure 0. All three must be in place before the next line, which looks the
            // name up.
            env.defineVariable(SymbolNames.MergeReferencesSpec, new IndexedGoal(2, env, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.MergeReferencesSpec, new IndexedGoal(3, env, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.MergeReferencesSpec, new PatternClosure(0, env, globals)).forceAllSolutions();
            // Trace from the inside out: Segment() gives an empty segment, which is wrapped as a
            // one-element argument list and passed to MergeReferencesSpec. That result is wrapped
            // the same way and passed to SegmentToHashtable, and the table it returns becomes
            // ReferencesSpec. Moving this line above the MergeReferencesSpec definitions would
            // leave that lookup without the definitions from the lines before it.
            env.defineVariable(SymbolNames.ReferencesSpec, env.lookupVariable(SymbolNames.SegmentToHashtable).apply(env.lookupVariable(SymbolNames.MergeReferencesSpec).apply(env.lookupVariable(SymbolNames.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // MapsCounter is built with MakeHash, while VarArgsFuncHash below uses MakeHashEqual
            // and the other tables use HashTable, so these are three different constructors.
            env.defineVariable(SymbolNames.MapsCounter, env.lookupVariable(SymbolNames.MakeHash).apply(Compound.nil, null, globals)).forceAllSolutions();
            // Calling CreateExecutingGoal here also defines Result in env as a side effect, so
            // Result exists in the environment from this point on.
            env.defineVariable(SymbolNames.StringType, this.CreateExecutingGoal(env, globals)).forceAllSolutions();
            // The script segment, class segment and variable-args function list each get the
            // result of their own Segment call.
            env.defineVariable(SymbolNames.ScriptSegment, env.lookupVariable(SymbolNames.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.ClassSegment, env.lookupVariable(SymbolNames.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.VariableArgsFunc, env.lookupVariable(SymbolNames.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.VarArgsFuncHash, env.lookupVariable(SymbolNames.MakeHashEqual).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.PropertyTable, env.lookupVariable(SymbolNames.HashTable).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.PropertiesConflicts, env.lookupVariable(SymbolNames.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
            // ConflictsChanged starts FALSE alongside an empty PropertiesConflicts segment.
            env.defineVariable(SymbolNames.ConflictsChanged, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.MethodModifiersTable, env.lookupVariable(SymbolNames.HashTable).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(SymbolNames.RenamingTable, env.lookupVariable(SymbolNames.HashTable).apply(Compound.nil, null, globals)).forceAllSolutions();
            // The renaming counter starts from CachedTerms.ConstantsRenamingStart instead of Zero,
            // so the first value handed out depends on that constant.
            env.defineVariable(SymbolNames.ConstantsRenamingCounter, CachedTerms.ConstantsRenamingStart).forceAllSolutions();
            env.defineVariable(SymbolNames.StatementsControl, env.lookupVariable(SymbolNames.StatementsControlMarker).apply(Compound.nil, null, globals)).forceAllSolutions();
            // The current statement, the statement being mapped, and the current class and method
            // all start as Compound.nil, meaning none is active yet.
            env.defineVariable(SymbolNames.CurrentStatement, Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentStmtBeingMapped, Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentClass, Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentMethod, Compound.nil).forceAllSolutions();
            // ForCsharp and UsingExtensibility both start FALSE.
            env.defineVariable(SymbolNames.ForCsharp, Globals.FALSE).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentMapFullName, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentSourceMappingName, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.CurrentSourceMappingContext, CachedTerms.EmptyString).forceAllSolutions();
            env.defineVariable(SymbolNames.UsingExtensibility, Globals.FALSE).forceAllSolutions();
            // Builds eight two-element lists with ListStar, each pairing a type marker with a
            // value. Integer, Double and Float pair with Zero, String with the empty string, Array
            // with another ArrayMarker result, Boolean with FALSE, and Object and Unresolved with
            // a NullMarker result. The eight lists are chained with crossCons, passed to Segment,
            // and that segment goes through SegmentToHashtable to give DefaultValueTypes.
            env.defineVariable(SymbolNames.DefaultValueTypes, env.lookupVariable(SymbolNames.SegmentToHashtable).apply(env.lookupVariable(SymbolNames.Segment).apply(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.IntegerMarker).apply(Compound.nil, null, globals).crossCons(CachedTerms.Zero.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.DoubleMarker).apply(Compound.nil, null, globals).crossCons(CachedTerms.Zero.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.FloatMarker).apply(Compound.nil, null, globals).crossCons(CachedTerms.Zero.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.StringMarker).apply(Compound.nil, null, globals).crossCons(CachedTerms.EmptyString.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.ArrayMarker).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.ArrayMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.BooleanMarker).apply(Compound.nil, null, globals).crossCons(Globals.FALSE.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.ObjectMarker).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.NullMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.UnresolvedMarker).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.NullMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)))))))), null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // AliasCompleteName starts as the empty string before the alias table is built.
            env.defineVariable(SymbolNames.AliasCompleteName, CachedTerms.EmptyString).forceAllSolutions();
            // Builds 25 pairs in the same way as the line above. Each pair is a name term and a
            // target term, cached in a static CachedTerms.AliasPairN field on first use and reused
            // on later calls. Pairs 7, 8 and 17 use the targets of pairs 6, 5 and 16, so those
            // names share a target. The 25 lists go through Segment and then SegmentToHashtable to
            // give AliasesTable.
            env.defineVariable(SymbolNames.AliasesTable, env.lookupVariable(SymbolNames.SegmentToHashtable).apply(env.lookupVariable(SymbolNames.Segment).apply(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair1 != null) ? CachedTerms.AliasPair1 : (CachedTerms.AliasPair1 = new Compound(CachedTerms.AliasName1, new Compound(CachedTerms.AliasTarget1, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair2 != null) ? CachedTerms.AliasPair2 : (CachedTerms.AliasPair2 = new Compound(CachedTerms.AliasName2, new Compound(CachedTerms.AliasTarget2, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair3 != null) ? CachedTerms.AliasPair3 : (CachedTerms.AliasPair3 = new Compound(CachedTerms.AliasName3, new Compound(CachedTerms.AliasTarget3, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair4 != null) ? CachedTerms.AliasPair4 : (CachedTerms.AliasPair4 = new Compound(CachedTerms.AliasName4, new Compound(CachedTerms.AliasTarget4, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair5 != null) ? CachedTerms.AliasPair5 : (CachedTerms.AliasPair5 = new Compound(CachedTerms.AliasName5, new Compound(CachedTerms.AliasTarget5, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair6 != null) ? CachedTerms.AliasPair6 : (CachedTerms.AliasPair6 = new Compound(CachedTerms.AliasName6, new Compound(CachedTerms.AliasTarget6, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair7 != null) ? CachedTerms.AliasPair7 : (CachedTerms.AliasPair7 = new Compound(CachedTerms.AliasName7, new Compound(CachedTerms.AliasTarget6, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair8 != null) ? CachedTerms.AliasPair8 : (CachedTerms.AliasPair8 = new Compound(CachedTerms.AliasName8, new Compound(CachedTerms.AliasTarget5, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair9 != null) ? CachedTerms.AliasPair9 : (CachedTerms.AliasPair9 = new Compound(CachedTerms.AliasName9, new Compound(CachedTerms.AliasTarget9, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair10 != null) ? CachedTerms.AliasPair10 : (CachedTerms.AliasPair10 = new Compound(CachedTerms.AliasName10, new Compound(CachedTerms.AliasTarget10, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair11 != null) ? CachedTerms.AliasPair11 : (CachedTerms.AliasPair11 = new Compound(CachedTerms.AliasName11, new Compound(CachedTerms.AliasTarget11, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair12 != null) ? CachedTerms.AliasPair12 : (CachedTerms.AliasPair12 = new Compound(CachedTerms.AliasName12, new Compound(CachedTerms.AliasTarget12, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair13 != null) ? CachedTerms.AliasPair13 : (CachedTerms.AliasPair13 = new Compound(CachedTerms.AliasName13, new Compound(CachedTerms.AliasTarget13, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair14 != null) ? CachedTerms.AliasPair14 : (CachedTerms.AliasPair14 = new Compound(CachedTerms.AliasName14, new Compound(CachedTerms.AliasTarget14, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair15 != null) ? CachedTerms.AliasPair15 : (CachedTerms.AliasPair15 = new Compound(CachedTerms.AliasName15, new Compound(CachedTerms.AliasTarget15, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair16 != null) ? CachedTerms.AliasPair16 : (CachedTerms.AliasPair16 = new Compound(CachedTerms.AliasName16, new Compound(CachedTerms.AliasTarget16, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair17 != null) ? CachedTerms.AliasPair17 : (CachedTerms.AliasPair17 = new Compound(CachedTerms.AliasName17, new Compound(CachedTerms.AliasTarget16, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair18 != null) ? CachedTerms.AliasPair18 : (CachedTerms.AliasPair18 = new Compound(CachedTerms.AliasName18, new Compound(CachedTerms.AliasTarget18, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair19 != null) ? CachedTerms.AliasPair19 : (CachedTerms.AliasPair19 = new Compound(CachedTerms.AliasName19, new Compound(CachedTerms.AliasTarget19, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair20 != null) ? CachedTerms.AliasPair20 : (CachedTerms.AliasPair20 = new Compound(CachedTerms.AliasName20, new Compound(CachedTerms.AliasTarget20, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair21 != null) ? CachedTerms.AliasPair21 : (CachedTerms.AliasPair21 = new Compound(CachedTerms.AliasName21, new Compound(CachedTerms.AliasTarget21, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair22 != null) ? CachedTerms.AliasPair22 : (CachedTerms.AliasPair22 = new Compound(CachedTerms.AliasName22, new Compound(CachedTerms.AliasTarget22, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair23 != null) ? CachedTerms.AliasPair23 : (CachedTerms.AliasPair23 = new Compound(CachedTerms.AliasName23, new Compound(CachedTerms.AliasTarget23, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair24 != null) ? CachedTerms.AliasPair24 : (CachedTerms.AliasPair24 = new Compound(CachedTerms.AliasName24, new Compound(CachedTerms.AliasTarget24, Compound.nil))), null, globals).crossCons(env.lookupVariable(SymbolNames.ListStar).apply((CachedTerms.AliasPair25 != null) ? CachedTerms.AliasPair25 : (CachedTerms.AliasPair25 = new Compound(CachedTerms.AliasName25, new Compound(CachedTerms.AliasTarget25, Compound.nil))), null, globals).crossCons(Compound.nil))))))))))))))))))))))))), null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            return 1;
        }

        /// <summary>
        /// Defines Result in env as a fresh StringMarker value and then applies
        /// MUtils.the_sexecuting, built from SetContextClassification and Result, to a one-element
        /// list holding TypeName. It returns whatever Result is bound to after that call. TypeName,
        /// StringMarker and SetContextClassification must already be bound in env. Because Result
        /// is defined in the environment passed in, it stays visible there after the method returns
        /// and is overwritten by any later call.
        /// </summary>
        public Flowable CreateExecutingGoal(Environment env, Globals globals)
        {
            // Result must be defined before the next line, because that line looks it up to build
            // the executing goal.
            env.defineVariable(SymbolNames.Result, env.lookupVariable(SymbolNames.StringMarker).apply(Compound.nil, null, globals)).forceAllSolutions();
            // forceAllSolutions is called here so that this application has run before Result is
            // read back on the next line.
            MUtils.the_sexecuting(SymbolNames.SetContextClassification, env.lookupVariable(SymbolNames.Result)).apply(env.lookupVariable(SymbolNames.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Reads Result back from env instead of reusing the value built earlier, so the caller
            // gets the binding as it stands after the previous line.
            return env.lookupVariable(SymbolNames.Result);
        }
    }
}
