/*
 * Builds a fixed set of symbol atoms, each obtained once by passing a spelled-out name to
 * Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol and storing the result in a public static
 * field of SymbolNames. The lookups are static field initializers, so they run in the order the
 * fields appear when the runtime initializes the type, and nothing else in the class calls
 * getSymbol. Code that reads a field gets the atom stored at initialization instead of doing its
 * own lookup. Instances hold no data, so every use goes through the shared static fields.
 */
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq {
    /// <summary>
    /// Static fields are not part of an instance's serialized state and the class declares no
    /// instance fields, so a serialized SymbolNames carries none of the atoms below.
    /// </summary>
    [System.Serializable]
    public class SymbolNames {
        /// <summary>
        /// The three s-numbered fields are out of order: "s3" is looked up here, first of all,
        /// while "s2" and "s1" come near the end, so the calls run as s3, then s2, then s1. If
        /// getSymbol throws for any name during this sequence, type initialization fails and every
        /// later access to any field of SymbolNames raises TypeInitializationException.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Symbol3 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s3");
        /// <summary>
        /// Most names in the list are wrapped in asterisks, as "*current-statement*" is here; the
        /// asterisks are part of the string handed to getSymbol, so dropping them would request a
        /// different name.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentStatement = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-statement*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TargetLanguage = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*target-language*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentMigFileName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-mig-filename*");
        /// <summary>
        /// The field name is shorter than the string "*current-class-name-for-log-instructions*";
        /// only the string decides which atom is stored, so renaming the field leaves the lookup
        /// unchanged while editing the string changes it.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassNameForLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-name-for-log-instructions*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-section*");
        /// <summary>
        /// Distinct from the "merge-references-spec" lookup on MergeReferencesSpec further down,
        /// which has no asterisks and an extra word.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReferencesSpec = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*references-spec*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentFileName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-file-name*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*class-segment*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentIterativeStructure = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-iterative-structure*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariableArgsFunc = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*variable-args-func*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsSupport = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*rs-support*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VarArgsFuncHash = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*var-args-func-hash*");
        /// <summary>
        /// Unlike its neighbours, this name has no surrounding asterisks and contains a plus sign;
        /// the string is passed exactly as written, with no splitting or escaping done here.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LastMapStatus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mt+last-map-status");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AdvanceControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*advance-control*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-method*");
        /// <summary>
        /// Names starting with a dollar sign, "$null" here and then "$object", "$float",
        /// "$unresolved", "$double", "$integer", "$string", "$array", "$boolean" and "$id" below,
        /// keep the dollar sign in the string given to getSymbol.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$null");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenamingTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*renaming-table*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ObjectMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$object");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideCall = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-call*");
        /// <summary>
        /// As with CurrentClassNameForLog, the field name and the string
        /// "*current-map-complete-name-with-all-info*" differ; code referring to this field gets
        /// the atom for the long string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentMapFullName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-map-complete-name-with-all-info*");
        /// <summary>
        /// Although the name mentions a counter, the field's type is SymbolAtom, so it stores only
        /// the atom returned for the name and never a count.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapsCounter = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*maps-counter*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-ref*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-function*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetContextClassification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-context-classification");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FloatMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$float");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentStmtBeingMapped = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-stmt-being-mapped*");
        /// <summary>
        /// This string and the one on CurrentSourceMappingName share the prefix
        /// "*current-source-mapping-" but end differently, so the two fields hold atoms for two
        /// separate names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSourceMappingContext = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-source-mapping-context-classification*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AliasCompleteName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*alias-complete-name*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnresolvedMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
        /// <summary>
        /// As with MapsCounter, only the atom for the counter's name is kept here, not a number.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstantsRenamingCounter = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*constants-renaming-counter*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignmentLeftSide = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*assignment-left-side*");
        /// <summary>
        /// The single-letter strings "x" and "y" are looked up like any other name; the field names
        /// add a Symbol suffix, but each field holds whatever getSymbol returns for the bare
        /// letter.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom XSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom YSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("y");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AppendSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("append-segment");
        /// <summary>
        /// The field holds the atom for the name "*debug-file*", not a file or a path.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DebugFile = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*debug-file*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSwitchType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-switch-type*");
        /// <summary>
        /// Names beginning with "&gt;&gt;", that is "&gt;&gt;statistics" here and
        /// "&gt;&gt;profiler", "&gt;&gt;statements-control" and "&gt;&gt;advance-control" below,
        /// sit beside asterisk-wrapped names built from the same words, such as
        /// "*statistics-control*", "*profiler*", "*statements-control*" and "*advance-control*";
        /// each spelling is a separate lookup and a separate field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatisticsMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">>statistics");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-name*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentIntersection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-intersection");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Result = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("result");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSourceMappingName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-source-mapping-complete-name*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
        /// <summary>
        /// The "-&gt;" inside this string is part of the name and goes to getSymbol unchanged, so
        /// this atom differs from the one for "segment" on the line above.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentToHashtable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment->hashtable");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UsingExtensibility = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*using-extensibility*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-class*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassLevel = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*class-level*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$double");
        /// <summary>
        /// Placed after "s3" and before "s1"; moving these lines changes only when each getSymbol
        /// call runs, not which string each field receives.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Symbol2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s2");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Symbol1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$integer");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlowControlStatsStack = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*flow-control-stats-stack*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Vb7 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vb7");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentProjectName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-project-name*");
        /// <summary>
        /// The word string appears in three spellings, "string" here, "*string-type*" on StringType
        /// and "$string" on StringMarker, giving three independent lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ScriptSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*script-segment*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FunctionLevel = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*function-level*");
        /// <summary>
        /// "makehash" and "makehash-equal" on the next line are different names, so MakeHash and
        /// MakeHashEqual hold different atoms even though one string begins with the other.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MakeHash = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("makehash");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MakeHashEqual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("makehash-equal");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProfilerMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">>profiler");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*string-type*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom HashTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("hash-table");
        /// <summary>
        /// Pairs with StatementsControl above: the same words with a "&gt;&gt;" prefix instead of
        /// asterisks make a different string, and each field stores the atom for its own spelling.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControlMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">>statements-control");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatsFile = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*stats-file*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatisticsControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statistics-control*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Profiler = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*profiler*");
        /// <summary>
        /// The trailing question mark inside the asterisks is part of each of these three names and
        /// must stay in the string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsProfiling = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*is-profiling?*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsProfilingEnvironments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*is-profiling-environments?*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsProfilingMaps = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*is-profiling-maps?*");
        /// <summary>
        /// Differs from AppendSegment only by a final s, in both field and string; choosing the
        /// wrong one still compiles but passes a different atom.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AppendSegments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("append-segments");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StandardMapsPath = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("standard-maps-path");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DeclarationsMapsPath = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("declarations-maps-path");
        /// <summary>
        /// Despite table in the name, this field, like PropertyTable, MethodModifiersTable and
        /// AliasesTable below, stores a SymbolAtom and not a table.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapsTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*maps-table*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MergeReferencesSpec = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("merge-references-spec");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom KeyChars = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("key-chars");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestChars = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest-chars");
        /// <summary>
        /// References2 is declared before References1, so "references2" is looked up first; the
        /// digits are only part of the name strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom References2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("references2");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom References1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("references1");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PropertyTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*property-table*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PropertiesConflicts = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*properties-conflicts*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConflictsChanged = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*conflicts-changed*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodModifiersTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*method-modifiers-table*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForCsharp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("for-csharp");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$boolean");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefaultValueTypes = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*default-value-types*");
        /// <summary>
        /// The question mark in "equal?" and the asterisk in "list*" belong to the names; "list*"
        /// ends with an asterisk but does not start with one, unlike the asterisk-wrapped names
        /// elsewhere.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualPredicate = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ListStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AliasesTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*aliases-table*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFlowControlStatement = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-flow-control-statement*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AdvanceControlMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">>advance-control");
        /// <summary>
        /// Last initializer to run; a new atom is added by declaring another field in this form,
        /// and its getSymbol call then joins the sequence at the point where the line is placed.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsWin32Api = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*rs-win32api*");
        /// <summary>
        /// Does nothing and sets no state, so instances are interchangeable and carry none of the
        /// atoms, which stay reachable only through the static fields.
        /// </summary>
        public SymbolNames() {
        }
    }
}
