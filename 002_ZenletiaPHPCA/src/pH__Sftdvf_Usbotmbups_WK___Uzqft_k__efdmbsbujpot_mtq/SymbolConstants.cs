/*
 * Holds shared s-expression atoms as public static fields, so that other code can reuse one
 * instance of each instead of building it again. SymbolConstants gets each SymbolAtom by passing
 * its text to SymbolTable.getSymbol. LiteralAtoms builds its string and integer atoms directly
 * with new, and adds four Compound fields that start as null. No field initializer reads another
 * field, so their textual order carries no dependency. The runtime initializes this static state
 * once per application domain before first use; nothing here writes the fields afterwards, but
 * they are not readonly, so any code can replace them.
 */
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot_mtq {
  /// <summary>
  /// Serializable has no effect on these fields: serialization never writes static fields, and the
  /// class declares no instance fields, so a serialized instance holds no data.
  /// </summary>
  [Serializable()]
  public class SymbolConstants {
    /// <summary>
    /// Names wrapped in asterisks are looked up by their full text, asterisks included, so
    /// *current-class-ref*, *current-class-name* and *current-class* are three separate lookups
    /// held in three separate fields.
    /// </summary>
    public static SymbolAtom CurrentClassRef = SymbolTable.getSymbol("*current-class-ref*");

    /// <summary>
    /// Differs from CurrentClassName below only in its lookup text; each field holds whatever
    /// getSymbol returns for its own string, so keep the two apart when editing.
    /// </summary>
    public static SymbolAtom CurrentClassNameForLog = SymbolTable.getSymbol("*current-class-name-for-log-instructions*");

    public static SymbolAtom CurrentSection = SymbolTable.getSymbol("*current-section*");

    public static SymbolAtom SetContextClassification = SymbolTable.getSymbol("set-context-classification");

    public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");

    public static SymbolAtom RsUpdateStatus = SymbolTable.getSymbol("rs-update-status");

    public static SymbolAtom Result = SymbolTable.getSymbol("result");

    public static SymbolAtom IdsUpgradingMessage = SymbolTable.getSymbol("ids-upgrading-msg");

    public static SymbolAtom Value = SymbolTable.getSymbol("value");

    public static SymbolAtom FileName = SymbolTable.getSymbol("filename");

    public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");

    /// <summary>
    /// Looks up totype without asterisks, while ToTypeBinding further down looks up *totype*; the
    /// field names alone do not show the difference, so check the string before picking one.
    /// </summary>
    public static SymbolAtom ToType = SymbolTable.getSymbol("totype");

    /// <summary>
    /// Several fields here and below look up one- or two-letter texts such as s, sco, e, k, tl, g,
    /// ex and x; the field name is the only label each one has in this code.
    /// </summary>
    public static SymbolAtom SegmentMarker = SymbolTable.getSymbol("s");

    public static SymbolAtom ScopeTag = SymbolTable.getSymbol("sco");

    public static SymbolAtom EmptySegmentQuery = SymbolTable.getSymbol("empty-segment?");

    public static SymbolAtom SegmentLength = SymbolTable.getSymbol("segment-length");

    public static SymbolAtom CurrentClassName = SymbolTable.getSymbol("*current-class-name*");

    public static SymbolAtom SegmentFlatten = SymbolTable.getSymbol("segment-flatten");

    public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");

    public static SymbolAtom ToTypeBinding = SymbolTable.getSymbol("*totype*");

    /// <summary>
    /// The leading colon is part of the lookup text, so this symbol is fetched as :empty exactly as
    /// written, not as empty.
    /// </summary>
    public static SymbolAtom EmptyKeyword = SymbolTable.getSymbol(":empty");

    public static SymbolAtom Scope = SymbolTable.getSymbol("scope");

    public static SymbolAtom PreProcess = SymbolTable.getSymbol("pre-process");

    public static SymbolAtom WriteDebug = SymbolTable.getSymbol("write-debug");

    public static SymbolAtom SearchConflictNames = SymbolTable.getSymbol("search-conflict-names");

    public static SymbolAtom PreProcessObject = SymbolTable.getSymbol("pre-process-object");

    public static SymbolAtom Transform = SymbolTable.getSymbol("trans");

    public static SymbolAtom Id = SymbolTable.getSymbol("id");

    public static SymbolAtom SegmentIncludesQuery = SymbolTable.getSymbol("segment-includes?");

    /// <summary>
    /// The dollar sign stays in the lookup text; the same holds for the later $id, $call, $unit and
    /// $extends, and for the double-dollar $$imports and $$implements.
    /// </summary>
    public static SymbolAtom BlockMarker = SymbolTable.getSymbol("$block");

    public static SymbolAtom ErrorTag = SymbolTable.getSymbol("e");

    public static SymbolAtom Arrow = SymbolTable.getSymbol("->");

    public static SymbolAtom CurrentMigFileName = SymbolTable.getSymbol("*current-mig-filename*");

    /// <summary>
    /// Percent-prefixed names are distinct from their unprefixed forms, and %fields-decl and
    /// %field-decl differ by a single letter, so a one-character edit here yields a different
    /// symbol.
    /// </summary>
    public static SymbolAtom FieldsDecl = SymbolTable.getSymbol("%fields-decl");

    public static SymbolAtom PublicModifier = SymbolTable.getSymbol("%public");

    /// <summary>
    /// The numeric suffix belongs to the lookup text, so logm-decl-moved-1012 and
    /// logm-comms-decl-moved-1020 are fetched exactly as written, digits included.
    /// </summary>
    public static SymbolAtom LogmDeclMoved = SymbolTable.getSymbol("logm-decl-moved-1012");

    public static SymbolAtom RenameIfNeeded = SymbolTable.getSymbol("rename-if-needed");

    public static SymbolAtom KeyTag = SymbolTable.getSymbol("k");

    public static SymbolAtom ExpressionName = SymbolTable.getSymbol("expression-name");

    public static SymbolAtom ScriptSegment = SymbolTable.getSymbol("*script-segment*");

    public static SymbolAtom TailTag = SymbolTable.getSymbol("tl");

    public static SymbolAtom LogmCommsDeclMoved = SymbolTable.getSymbol("logm-comms-decl-moved-1020");

    public static SymbolAtom CleanCurrentClassGlobalVars = SymbolTable.getSymbol("clean-current-class-global-vars");

    public static SymbolAtom InitConstantTypeHandles = SymbolTable.getSymbol("init-constant-type-handles");

    /// <summary>
    /// *string-type* here, $string on the next field and the StringAtom holding string in
    /// LiteralAtoms are three distinct values, and only the first two are symbols.
    /// </summary>
    public static SymbolAtom StringType = SymbolTable.getSymbol("*string-type*");

    public static SymbolAtom StringSymbol = SymbolTable.getSymbol("$string");

    public static SymbolAtom ImportsSymbol = SymbolTable.getSymbol("$$imports");

    public static SymbolAtom ImportsOrComments = SymbolTable.getSymbol("imports-or-comments");

    public static SymbolAtom Classes = SymbolTable.getSymbol("classes");

    public static SymbolAtom IdlFile = SymbolTable.getSymbol("idl-file");

    public static SymbolAtom Comments2 = SymbolTable.getSymbol("comments2");

    public static SymbolAtom PackageNameOpt = SymbolTable.getSymbol("package-name-opt");

    public static SymbolAtom Comments1 = SymbolTable.getSymbol("comments1");

    public static SymbolAtom PreProcessIncludes = SymbolTable.getSymbol("pre-process-includes");

    public static SymbolAtom GTag = SymbolTable.getSymbol("g");

    public static SymbolAtom IncludedFile = SymbolTable.getSymbol("included-file");

    public static SymbolAtom CurrentFileName = SymbolTable.getSymbol("*current-file-name*");

    public static SymbolAtom GetCurrentFileName = SymbolTable.getSymbol("get-current-file-name");

    public static SymbolAtom CurrentAstFilePath = SymbolTable.getSymbol("*current-ast-filepath*");

    public static SymbolAtom NewVarCountersDecls = SymbolTable.getSymbol("*new-var-counters-decls*");

    public static SymbolAtom ConstantsRenamingCounter = SymbolTable.getSymbol("*constants-renaming-counter*");

    public static SymbolAtom VariableArgsFunc = SymbolTable.getSymbol("*variable-args-func*");

    public static SymbolAtom VarArgsFuncHash = SymbolTable.getSymbol("*var-args-func-hash*");

    public static SymbolAtom InitFile = SymbolTable.getSymbol("init-file");

    public static SymbolAtom LeftSide = SymbolTable.getSymbol("left-side");

    public static SymbolAtom InitNewBlock = SymbolTable.getSymbol("init-new-block");

    public static SymbolAtom CommentsDeclProcess = SymbolTable.getSymbol("comments-decl-proccess");

    public static SymbolAtom ResultantBlock = SymbolTable.getSymbol("resultant-block");

    public static SymbolAtom ProcessStatementFromBlock = SymbolTable.getSymbol("process-statement-from-block");

    public static SymbolAtom IdDecl = SymbolTable.getSymbol("%id");

    public static SymbolAtom DotDecl = SymbolTable.getSymbol("%dot");

    public static SymbolAtom IsIncludedQuery = SymbolTable.getSymbol("is-included?");

    public static SymbolAtom TypeKeyword = SymbolTable.getSymbol("type");

    public static SymbolAtom GlobalVars = SymbolTable.getSymbol("global-vars");

    public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");

    public static SymbolAtom ExTag = SymbolTable.getSymbol("ex");

    public static SymbolAtom GetTypedGlobalVariables = SymbolTable.getSymbol("get-typed-global-variables");

    public static SymbolAtom IdSymbol = SymbolTable.getSymbol("$id");

    public static SymbolAtom StaticModifier = SymbolTable.getSymbol("%static");

    public static SymbolAtom ConstantName = SymbolTable.getSymbol("constant-name");

    public static SymbolAtom GetGlobalConstants = SymbolTable.getSymbol("get-global-constants");

    public static SymbolAtom ResultUnit = SymbolTable.getSymbol("result-unit");

    public static SymbolAtom CallSymbol = SymbolTable.getSymbol("$call");

    public static SymbolAtom PageDecl = SymbolTable.getSymbol("%page");

    public static SymbolAtom ScriptDecl = SymbolTable.getSymbol("%script");

    public static SymbolAtom CloseBlock = SymbolTable.getSymbol("close-block");

    public static SymbolAtom FinishFile = SymbolTable.getSymbol("finish-file");

    public static SymbolAtom UnitSymbol = SymbolTable.getSymbol("$unit");

    public static SymbolAtom Content = SymbolTable.getSymbol("content");

    public static SymbolAtom TempPatchContract = SymbolTable.getSymbol("temp-patch-contract");

    public static SymbolAtom CompleteDotnetName = SymbolTable.getSymbol("complete-dotnet-name");

    public static SymbolAtom RefKeyword = SymbolTable.getSymbol("ref");

    public static SymbolAtom ExtendsDecl = SymbolTable.getSymbol("%extends");

    public static SymbolAtom ExtendsSymbol = SymbolTable.getSymbol("$extends");

    public static SymbolAtom Impl = SymbolTable.getSymbol("impl");

    public static SymbolAtom StringDowncase = SymbolTable.getSymbol("string-downcase");

    /// <summary>
    /// The implements names come in four forms, %implements, $$implements, implements and
    /// vj-implements, each in its own field, and the extends names likewise come as %extends,
    /// $extends and vj-extends.
    /// </summary>
    public static SymbolAtom ImplementsDecl = SymbolTable.getSymbol("%implements");

    public static SymbolAtom ImplementsSymbol = SymbolTable.getSymbol("$$implements");

    public static SymbolAtom VjImplements = SymbolTable.getSymbol("vj-implements");

    public static SymbolAtom VjExtends = SymbolTable.getSymbol("vj-extends");

    public static SymbolAtom VjCompilationUnit = SymbolTable.getSymbol("vj-compilation-unit");

    /// <summary>
    /// Operator-like texts such as ^ and -&gt; are looked up through getSymbol in the same way as
    /// word names.
    /// </summary>
    public static SymbolAtom CaretOperator = SymbolTable.getSymbol("^");

    public static SymbolAtom AdvanceControl = SymbolTable.getSymbol("*advance-control*");

    public static SymbolAtom GetHash = SymbolTable.getSymbol("gethash");

    /// <summary>
    /// car, gethash and null? are fetched as plain symbols like every other entry; this class
    /// stores only the symbol atoms and attaches no behaviour to them.
    /// </summary>
    public static SymbolAtom Car = SymbolTable.getSymbol("car");

    public static SymbolAtom Stat = SymbolTable.getSymbol("stat");

    public static SymbolAtom AdvanceFile = SymbolTable.getSymbol("advance-file");

    public static SymbolAtom NullQuery = SymbolTable.getSymbol("null?");

    public static SymbolAtom Segment = SymbolTable.getSymbol("segment");

    public static SymbolAtom GlobalConstants = SymbolTable.getSymbol("global-constants");

    public static SymbolAtom Modif = SymbolTable.getSymbol("modif");

    public static SymbolAtom UnitDecl = SymbolTable.getSymbol("%unit");

    public static SymbolAtom StAtom = SymbolTable.getSymbol("*st*");

    public static SymbolAtom Imps = SymbolTable.getSymbol("imps");

    public static SymbolAtom StatementsControl = SymbolTable.getSymbol("*statements-control*");

    public static SymbolAtom Name = SymbolTable.getSymbol("name");

    public static SymbolAtom Bag = SymbolTable.getSymbol("bag");

    public static SymbolAtom Implements = SymbolTable.getSymbol("implements");

    public static SymbolAtom XTag = SymbolTable.getSymbol("x");

    public static SymbolAtom FieldDecl = SymbolTable.getSymbol("%field-decl");

    public static SymbolAtom Globals = SymbolTable.getSymbol("globals");

    public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");

    public static SymbolAtom CurrentClass = SymbolTable.getSymbol("*current-class*");
  }

  /// <summary>
  /// Each atom here is built with new rather than fetched from SymbolTable, so every field is its
  /// own instance, created once during static initialization.
  /// </summary>
  [Serializable()]
  public class LiteralAtoms {
    /// <summary>
    /// The include and require texts come in plain and _ONCE forms, giving four upper-case string
    /// atoms.
    /// </summary>
    public static StringAtom RequireOnceText = new StringAtom("REQUIRE_ONCE");

    public static StringAtom IncludeOnceText = new StringAtom("INCLUDE_ONCE");

    public static StringAtom StringTypeName = new StringAtom("string");

    /// <summary>
    /// The cast passes 1 to IntegerAtom as a long rather than an int.
    /// </summary>
    public static IntegerAtom OneAtom = new IntegerAtom(((long) (1)));

    public static StringAtom UnitMarkerText = new StringAtom("$$UNIT$$");

    public static StringAtom StaticBlockText = new StringAtom("Static Block");

    /// <summary>
    /// Stores a piece of s-expression source text as one string atom; nothing here parses it, and
    /// the *current-mig-filename* inside it is just characters, separate from the
    /// CurrentMigFileName symbol field.
    /// </summary>
    public static StringAtom CurrentFileNameExpression = new StringAtom("get-current-file-name (CSLDProjectInfo-GetClassTitle (CRSProjectInfo-GetSImpObject (GetProject)) *current-mig-filename*)");

    public static StringAtom DeclarationsText = new StringAtom("Declarations");

    public static StringAtom IncludeText = new StringAtom("INCLUDE");

    public static StringAtom RequireText = new StringAtom("REQUIRE");

    public static StringAtom EmptyText = new StringAtom("");

    public static StringAtom DotText = new StringAtom(".");

    /// <summary>
    /// Nothing in this class assigns the four Compound fields, so a read returns null unless other
    /// code has stored a value first, and callers need to check before dereferencing.
    /// </summary>
    public static Compound NullCompoundFirst = null;

    public static Compound NullCompoundSecond = null;

    public static Compound NullCompoundThird = null;

    public static Compound NullCompoundFourth = null;
  }
}
