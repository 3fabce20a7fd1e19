/*
 * Fills one class's public static fields with SymbolAtom values, each obtained from
 * SymbolTable.getSymbol with a fixed piece of text, so other code can read a shared field instead
 * of calling the lookup itself. The class's static field initializers fill the fields in the order
 * they are written, before any of them is first read, and no other code runs in the class. Field
 * names follow the text by a loose scheme: "st+" becomes St, a trailing "?" becomes P, "!" becomes
 * Bang, "$" becomes Dollar, "->" becomes To, and surrounding asterisks become Star. Several
 * entries depart from that scheme, so find a symbol by searching for its string rather than
 * guessing its field name.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
namespace Zenletia.PHPCA.Closures7 {
	/// <summary>
	/// Serializable applies only to instances. Serializing an instance writes no static fields, and
	/// this class declares no instance fields, so none of these atoms are carried by a serialized
	/// object.
	/// </summary>
	[System.Serializable]
	public class PredefinedSymbols {
		/// <summary>
		/// Field initializers run from top to bottom, so this is the first getSymbol call the class
		/// makes. If any call in the list throws, the runtime wraps the exception in a
		/// TypeInitializationException, and every later read of any field in this class fails the
		/// same way.
		/// </summary>
		public static SymbolAtom HigherTypeHandle = SymbolTable.getSymbol("higher-type-handle");
		/// <summary>
		/// "else" is looked up like every other name here; nothing in this class treats
		/// keyword-like text differently from ordinary names.
		/// </summary>
		public static SymbolAtom Else = SymbolTable.getSymbol("else");
		/// <summary>
		/// Single-letter fields such as E, O, V, K, G, F, H, N, C, X, Y, I, T, P, S and R each hold
		/// the atom whose text is that same letter in lower case.
		/// </summary>
		public static SymbolAtom E = SymbolTable.getSymbol("e");
		/// <summary>
		/// Expression holds "expression", and ExpressionName further down holds "expression-name".
		/// These are separate strings and separate fields.
		/// </summary>
		public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
		public static SymbolAtom GetHandle = SymbolTable.getSymbol("get-handle");
		public static SymbolAtom WriteFile = SymbolTable.getSymbol("write-file");
		public static SymbolAtom RemoveVar = SymbolTable.getSymbol("remove-var");
		/// <summary>
		/// The field name drops the trailing "?" that IsConstantP or StringP would keep, but the
		/// text passed to getSymbol still ends in "?". StIsClass, StIsVariable and
		/// IsMethodOverrided carry no "?" in either their name or their text.
		/// </summary>
		public static SymbolAtom IsGlobalDefined = SymbolTable.getSymbol("is-global-defined?");
		/// <summary>
		/// Class, String, Char and Throw differ from C# keywords only by their capital letter,
		/// which is why they are valid field identifiers.
		/// </summary>
		public static SymbolAtom Class = SymbolTable.getSymbol("class");
		public static SymbolAtom EntryInfo = SymbolTable.getSymbol("entry-info");
		/// <summary>
		/// The St prefix corresponds to the literal "st+" at the start of the text. The plus sign
		/// is part of the name passed to getSymbol and has no arithmetic meaning here.
		/// </summary>
		public static SymbolAtom StSetSymbolType = SymbolTable.getSymbol("st+set-symbol-type");
		public static SymbolAtom StGetClassName = SymbolTable.getSymbol("st+get-class-name");
		public static SymbolAtom TmpProcessingClass = SymbolTable.getSymbol("tmp-processing-class");
		public static SymbolAtom GetFunction = SymbolTable.getSymbol("get-function");
		public static SymbolAtom GetRightSide = SymbolTable.getSymbol("get-right-side");
		public static SymbolAtom GetWholeRightSide = SymbolTable.getSymbol("get-whole-right-side");
		public static SymbolAtom StInheritsP = SymbolTable.getSymbol("st+inherits?");
		public static SymbolAtom Dims = SymbolTable.getSymbol("dims");
		/// <summary>
		/// Names made only of operator characters, such as "-", "=", "&gt;", "&lt;=" and "&gt;=",
		/// get spelled-out field names (Minus, EqualSign, GreaterThan, LessOrEqual,
		/// GreaterOrEqual), because C# identifiers cannot contain those characters.
		/// </summary>
		public static SymbolAtom Minus = SymbolTable.getSymbol("-");
		/// <summary>
		/// A leading "$" in the text becomes a Dollar prefix in the field name. $boolean, $id,
		/// $array, $double, $integer, $string and $unresolved all follow this pattern.
		/// </summary>
		public static SymbolAtom DollarBoolean = SymbolTable.getSymbol("$boolean");
		public static SymbolAtom DollarId = SymbolTable.getSymbol("$id");
		public static SymbolAtom Handle = SymbolTable.getSymbol("handle");
		public static SymbolAtom ContextClassification = SymbolTable.getSymbol("context-classification");
		public static SymbolAtom Method = SymbolTable.getSymbol("method");
		public static SymbolAtom MakeHandle = SymbolTable.getSymbol("make-handle");
		public static SymbolAtom StGetConstructorHandle = SymbolTable.getSymbol("st+get-constructor-handle");
		public static SymbolAtom EqualSign = SymbolTable.getSymbol("=");
		/// <summary>
		/// "st+get-complete-name" here and "st+complete-name" further down are different texts.
		/// Each has its own field, so choosing the wrong one yields a different lookup string.
		/// </summary>
		public static SymbolAtom StGetCompleteName = SymbolTable.getSymbol("st+get-complete-name");
		public static SymbolAtom GreaterThan = SymbolTable.getSymbol(">");
		public static SymbolAtom Letters = SymbolTable.getSymbol("letters");
		public static SymbolAtom LessOrEqual = SymbolTable.getSymbol("<=");
		public static SymbolAtom IsConstantP = SymbolTable.getSymbol("is-constant?");
		public static SymbolAtom RealP = SymbolTable.getSymbol("real?");
		public static SymbolAtom Str = SymbolTable.getSymbol("str");
		public static SymbolAtom IntegerP = SymbolTable.getSymbol("integer?");
		/// <summary>
		/// This field name does not match its text: GetTypeName holds "get-type", while TypeName
		/// further down holds "type-name". Swapping the two fields changes which string was looked
		/// up.
		/// </summary>
		public static SymbolAtom GetTypeName = SymbolTable.getSymbol("get-type");
		public static SymbolAtom ClassName = SymbolTable.getSymbol("class-name");
		public static SymbolAtom ProcessingClass = SymbolTable.getSymbol("processing-class");
		/// <summary>
		/// Surrounding asterisks become a single Star prefix, so "*st*" is StarSt;
		/// StarCurrentFileName, StarMapAstNames, StarCurrentAstFilepath and StarStringType follow
		/// the same rule. BuiltinsTable, whose text is wrapped in double asterisks, has no prefix
		/// at all.
		/// </summary>
		public static SymbolAtom StarSt = SymbolTable.getSymbol("*st*");
		public static SymbolAtom SetProcessingClass = SymbolTable.getSymbol("set-processing-class");
		public static SymbolAtom MethodName = SymbolTable.getSymbol("method-name");
		public static SymbolAtom ProcessingFunction = SymbolTable.getSymbol("processing-function");
		public static SymbolAtom O = SymbolTable.getSymbol("o");
		/// <summary>
		/// "st+type", "st+get-type", "st+get-symbol-type" and "st+set-symbol-type" are four
		/// distinct texts, held by StType, StGetType, StGetSymbolType and StSetSymbolType.
		/// </summary>
		public static SymbolAtom StType = SymbolTable.getSymbol("st+type");
		public static SymbolAtom StGetVarInitValue = SymbolTable.getSymbol("st+get-var-init-value");
		public static SymbolAtom GreaterOrEqual = SymbolTable.getSymbol(">=");
		/// <summary>
		/// Type, TypeName, TmpType and VjType each hold a different string; only the first is the
		/// bare word "type".
		/// </summary>
		public static SymbolAtom Type = SymbolTable.getSymbol("type");
		public static SymbolAtom FixIncludePath = SymbolTable.getSymbol("fix-include-path");
		public static SymbolAtom IncludedFileName = SymbolTable.getSymbol("included-file-name");
		public static SymbolAtom Value = SymbolTable.getSymbol("value");
		public static SymbolAtom DollarArray = SymbolTable.getSymbol("$array");
		/// <summary>
		/// R1 and R0 hold "r1" and "r0", and S0, S1 and S2 follow the same pattern: lower-case text
		/// with a trailing digit, copied into the field name with the letter capitalised.
		/// </summary>
		public static SymbolAtom R1 = SymbolTable.getSymbol("r1");
		/// <summary>
		/// An arrow "-&gt;" in the text becomes To in the field name, as in NumberToString,
		/// CharToInteger, ListToSegment, SegmentToHashtable and HashtableToSegment.
		/// </summary>
		public static SymbolAtom NumberToString = SymbolTable.getSymbol("number->string");
		public static SymbolAtom StringP = SymbolTable.getSymbol("string?");
		public static SymbolAtom Code = SymbolTable.getSymbol("code");
		/// <summary>
		/// Inside this class, an expression that uses the simple name String reads this SymbolAtom
		/// field, while the keyword string still means the built-in type. Fields named Type, Char,
		/// Symbol and Error behave the same way in expressions here.
		/// </summary>
		public static SymbolAtom String = SymbolTable.getSymbol("string");
		public static SymbolAtom V = SymbolTable.getSymbol("v");
		public static SymbolAtom StringEqualP = SymbolTable.getSymbol("string=?");
		/// <summary>
		/// "secure-upcase" and "secure-downcase" are separate texts from "char-upcase" and
		/// "char-downcase", so each of the four needs its own field.
		/// </summary>
		public static SymbolAtom SecureUpcase = SymbolTable.getSymbol("secure-upcase");
		public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
		public static SymbolAtom SetProcessingFunction = SymbolTable.getSymbol("set-processing-function");
		public static SymbolAtom Res = SymbolTable.getSymbol("res");
		public static SymbolAtom Tmp = SymbolTable.getSymbol("tmp");
		public static SymbolAtom Key = SymbolTable.getSymbol("key");
		public static SymbolAtom Modifiers = SymbolTable.getSymbol("modifiers");
		public static SymbolAtom ClassInfo = SymbolTable.getSymbol("class-info");
		public static SymbolAtom Var = SymbolTable.getSymbol("var");
		public static SymbolAtom CharToInteger = SymbolTable.getSymbol("char->integer");
		public static SymbolAtom CharUpcase = SymbolTable.getSymbol("char-upcase");
		public static SymbolAtom CharDowncase = SymbolTable.getSymbol("char-downcase");
		public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
		public static SymbolAtom StAddNewVar = SymbolTable.getSymbol("st+add-new-var");
		/// <summary>
		/// From here down to Cddddr, interleaved with other entries, the texts match standard
		/// Scheme pair and list procedure names: car, cdr, set-car!, set-cdr!, pair?, list, null?,
		/// and the cadr through cddddr compositions. A trailing "!" becomes Bang in the field name.
		/// </summary>
		public static SymbolAtom Car = SymbolTable.getSymbol("car");
		public static SymbolAtom Cdr = SymbolTable.getSymbol("cdr");
		public static SymbolAtom SetCarBang = SymbolTable.getSymbol("set-car!");
		public static SymbolAtom SetCdrBang = SymbolTable.getSymbol("set-cdr!");
		public static SymbolAtom PairP = SymbolTable.getSymbol("pair?");
		public static SymbolAtom List = SymbolTable.getSymbol("list");
		/// <summary>
		/// "list*" ends in an asterisk, which becomes a Star suffix here rather than the prefix
		/// used for texts wrapped in asterisks.
		/// </summary>
		public static SymbolAtom ListStar = SymbolTable.getSymbol("list*");
		public static SymbolAtom NullP = SymbolTable.getSymbol("null?");
		public static SymbolAtom DollarDouble = SymbolTable.getSymbol("$double");
		public static SymbolAtom Cadr = SymbolTable.getSymbol("cadr");
		public static SymbolAtom Cddr = SymbolTable.getSymbol("cddr");
		public static SymbolAtom DollarInteger = SymbolTable.getSymbol("$integer");
		public static SymbolAtom Caddr = SymbolTable.getSymbol("caddr");
		public static SymbolAtom VjType = SymbolTable.getSymbol("vj-type");
		public static SymbolAtom Cdddr = SymbolTable.getSymbol("cdddr");
		public static SymbolAtom SetContextClassification = SymbolTable.getSymbol("set-context-classification");
		public static SymbolAtom Cadddr = SymbolTable.getSymbol("cadddr");
		public static SymbolAtom IsConstantDefinedP = SymbolTable.getSymbol("is-constant-defined?");
		public static SymbolAtom StGetTypeHandle = SymbolTable.getSymbol("st+get-type-handle");
		public static SymbolAtom Cddddr = SymbolTable.getSymbol("cddddr");
		public static SymbolAtom ClassVars = SymbolTable.getSymbol("class-vars");
		public static SymbolAtom GetTypedClassVariables = SymbolTable.getSymbol("get-typed-class-variables");
		public static SymbolAtom SecureDowncase = SymbolTable.getSymbol("secure-downcase");
		public static SymbolAtom K = SymbolTable.getSymbol("k");
		public static SymbolAtom ExpressionName = SymbolTable.getSymbol("expression-name");
		public static SymbolAtom StVarExistP = SymbolTable.getSymbol("st+var-exist?");
		public static SymbolAtom BuiltinsTable = SymbolTable.getSymbol("**builtins-table**");
		public static SymbolAtom AppendDims = SymbolTable.getSymbol("append-dims");
		public static SymbolAtom DollarString = SymbolTable.getSymbol("$string");
		public static SymbolAtom AddParamsToName = SymbolTable.getSymbol("add-params-to-name");
		public static SymbolAtom ParamList = SymbolTable.getSymbol("param-list");
		public static SymbolAtom InheritsP = SymbolTable.getSymbol("inherits?");
		public static SymbolAtom LowerTypeHandle = SymbolTable.getSymbol("lower-type-handle");
		/// <summary>
		/// The segment names (cons-segment, append-segment, segment-ref, segment-rest,
		/// segment-first, segment-length, segment-reverse, segment-flatten and others) are spread
		/// through the whole list. Search the class for the exact text before adding a new field,
		/// so the same string does not end up under two names.
		/// </summary>
		public static SymbolAtom ConsSegment = SymbolTable.getSymbol("cons-segment");
		public static SymbolAtom AppendSegment = SymbolTable.getSymbol("append-segment");
		public static SymbolAtom SegmentRef = SymbolTable.getSymbol("segment-ref");
		public static SymbolAtom AddGlobalVar = SymbolTable.getSymbol("add-global-var");
		public static SymbolAtom G = SymbolTable.getSymbol("g");
		public static SymbolAtom EmptySegmentP = SymbolTable.getSymbol("empty-segment?");
		public static SymbolAtom StarCurrentFileName = SymbolTable.getSymbol("*current-file-name*");
		public static SymbolAtom GetCurrentFileName = SymbolTable.getSymbol("get-current-file-name");
		public static SymbolAtom SetVarInitValue = SymbolTable.getSymbol("set-var-init-value");
		public static SymbolAtom SegmentFlatten = SymbolTable.getSymbol("segment-flatten");
		public static SymbolAtom ListToSegment = SymbolTable.getSymbol("list->segment");
		public static SymbolAtom SegmentP = SymbolTable.getSymbol("segment?");
		public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
		public static SymbolAtom SegmentRest = SymbolTable.getSymbol("segment-rest");
		/// <summary>
		/// "st+is-builtin?" here, "st+builtin?" further down and the plain "is-builtin?" are three
		/// distinct texts held in three fields.
		/// </summary>
		public static SymbolAtom StIsBuiltinP = SymbolTable.getSymbol("st+is-builtin?");
		public static SymbolAtom StParent = SymbolTable.getSymbol("st+parent");
		public static SymbolAtom Context = SymbolTable.getSymbol("context");
		public static SymbolAtom SegmentUnique = SymbolTable.getSymbol("segment-unique");
		public static SymbolAtom SegmentIncludesP = SymbolTable.getSymbol("segment-includes?");
		public static SymbolAtom StGetEntryInfo = SymbolTable.getSymbol("st+get-entry-info");
		public static SymbolAtom EntryProc = SymbolTable.getSymbol("entry-proc");
		public static SymbolAtom IsIncludedP = SymbolTable.getSymbol("is-included?");
		public static SymbolAtom Globals = SymbolTable.getSymbol("globals");
		public static SymbolAtom GlobalVars = SymbolTable.getSymbol("global-vars");
		public static SymbolAtom SegmentToHashtable = SymbolTable.getSymbol("segment->hashtable");
		public static SymbolAtom ClassEntry = SymbolTable.getSymbol("class-entry");
		public static SymbolAtom GetTypedGlobalVariables = SymbolTable.getSymbol("get-typed-global-variables");
		public static SymbolAtom Modif = SymbolTable.getSymbol("modif");
		public static SymbolAtom TmpType = SymbolTable.getSymbol("tmp-type");
		public static SymbolAtom GetClass = SymbolTable.getSymbol("get-class");
		public static SymbolAtom GetGlobalConstants = SymbolTable.getSymbol("get-global-constants");
		public static SymbolAtom StOriginalParamTypes = SymbolTable.getSymbol("st+original-param-types");
		/// <summary>
		/// A plus sign inside the text, as in "st+param+references" and "st+names+params", is
		/// dropped from the field name. These differ from "st+get-params-references",
		/// "st+get-names-params" and "st+get-params-names", which each have their own field.
		/// </summary>
		public static SymbolAtom StParamReferences = SymbolTable.getSymbol("st+param+references");
		public static SymbolAtom SegmentLength = SymbolTable.getSymbol("segment-length");
		public static SymbolAtom StNamesParams = SymbolTable.getSymbol("st+names+params");
		public static SymbolAtom IsKeywordInConflictP = SymbolTable.getSymbol("is-keyword-in-conflict?");
		public static SymbolAtom Keyword = SymbolTable.getSymbol("keyword");
		public static SymbolAtom InitialSymbols = SymbolTable.getSymbol("initial-symbols");
		public static SymbolAtom GlobalReferences = SymbolTable.getSymbol("global-references");
		public static SymbolAtom WorkingSet = SymbolTable.getSymbol("working-set");
		public static SymbolAtom Prefix = SymbolTable.getSymbol("prefix");
		public static SymbolAtom LoadedFiles = SymbolTable.getSymbol("loaded-files");
		public static SymbolAtom IncludeGraph = SymbolTable.getSymbol("include-graph");
		public static SymbolAtom GlobalVarsOrder = SymbolTable.getSymbol("global-vars-order");
		public static SymbolAtom CleanAll = SymbolTable.getSymbol("clean-all");
		public static SymbolAtom Save = SymbolTable.getSymbol("save");
		public static SymbolAtom Throw = SymbolTable.getSymbol("throw");
		public static SymbolAtom ModifiedP = SymbolTable.getSymbol("modified?");
		public static SymbolAtom LoadedFileP = SymbolTable.getSymbol("loaded-file?");
		public static SymbolAtom F = SymbolTable.getSymbol("f");
		public static SymbolAtom GetCurrentTable = SymbolTable.getSymbol("get-current-table");
		public static SymbolAtom AddSymbols = SymbolTable.getSymbol("add-symbols");
		/// <summary>
		/// Some texts run words together without hyphens, such as "tmpglobalshash", "entryprev",
		/// "updateothersyms", "callxoperator" and "getproject". The field names add capitals, but
		/// the strings passed to getSymbol stay unhyphenated.
		/// </summary>
		public static SymbolAtom TmpGlobalsHash = SymbolTable.getSymbol("tmpglobalshash");
		public static SymbolAtom Constants = SymbolTable.getSymbol("constants");
		public static SymbolAtom CurrentTable = SymbolTable.getSymbol("current-table");
		public static SymbolAtom FileGlobals = SymbolTable.getSymbol("file-globals");
		public static SymbolAtom FileConstants = SymbolTable.getSymbol("file-constants");
		public static SymbolAtom EntryPrev = SymbolTable.getSymbol("entryprev");
		public static SymbolAtom HashtableToSegment = SymbolTable.getSymbol("hashtable->segment");
		public static SymbolAtom MakeEntry = SymbolTable.getSymbol("make-entry");
		/// <summary>
		/// The "et-" prefix is kept in the field name as Et, as in EtAddTable, EtPropagate,
		/// EtGetOwner and EtGetTables, unlike "st+", whose plus sign disappears.
		/// </summary>
		public static SymbolAtom EtAddTable = SymbolTable.getSymbol("et-add-table");
		public static SymbolAtom AddGlobalReference = SymbolTable.getSymbol("add-global-reference");
		public static SymbolAtom SProc = SymbolTable.getSymbol("s-proc");
		public static SymbolAtom EtPropagate = SymbolTable.getSymbol("et-propagate");
		public static SymbolAtom UpdateOtherSyms = SymbolTable.getSymbol("updateothersyms");
		public static SymbolAtom InternalName = SymbolTable.getSymbol("internal-name");
		public static SymbolAtom AstName = SymbolTable.getSymbol("ast-name");
		public static SymbolAtom FunctionName = SymbolTable.getSymbol("function-name");
		public static SymbolAtom LookupConstant = SymbolTable.getSymbol("lookup-constant");
		public static SymbolAtom Lookup = SymbolTable.getSymbol("lookup");
		public static SymbolAtom Names = SymbolTable.getSymbol("names");
		public static SymbolAtom LookupInClass = SymbolTable.getSymbol("lookup-in-class");
		public static SymbolAtom IsGlobalRefP = SymbolTable.getSymbol("is-global-ref?");
		public static SymbolAtom Val = SymbolTable.getSymbol("val");
		public static SymbolAtom Ret = SymbolTable.getSymbol("ret");
		public static SymbolAtom H = SymbolTable.getSymbol("h");
		public static SymbolAtom R0 = SymbolTable.getSymbol("r0");
		public static SymbolAtom GetOrderMigrationFile = SymbolTable.getSymbol("get-order-migration-file");
		public static SymbolAtom OriginalFileNames = SymbolTable.getSymbol("original-file-names");
		public static SymbolAtom SourceFiles = SymbolTable.getSymbol("source-files");
		public static SymbolAtom AlreadyOrdered = SymbolTable.getSymbol("already-ordered");
		public static SymbolAtom OrderFilesIncluded = SymbolTable.getSymbol("order-files-included");
		public static SymbolAtom GetInternalFileName = SymbolTable.getSymbol("get-internal-file-name");
		public static SymbolAtom Fname = SymbolTable.getSymbol("fname");
		public static SymbolAtom LookupFunction = SymbolTable.getSymbol("lookup-function");
		public static SymbolAtom GetMethodInParentClass = SymbolTable.getSymbol("get-method-in-parent-class");
		public static SymbolAtom First = SymbolTable.getSymbol("first");
		public static SymbolAtom N = SymbolTable.getSymbol("n");
		public static SymbolAtom IsBuiltinP = SymbolTable.getSymbol("is-builtin?");
		public static SymbolAtom ConstantInfo = SymbolTable.getSymbol("constant-info");
		public static SymbolAtom GetVarInClass = SymbolTable.getSymbol("get-var-in-class");
		public static SymbolAtom StGetParentClass = SymbolTable.getSymbol("st+get-parent-class");
		public static SymbolAtom Sub = SymbolTable.getSymbol("sub");
		public static SymbolAtom VectorRef = SymbolTable.getSymbol("vector-ref");
		public static SymbolAtom VectorSetBang = SymbolTable.getSymbol("vector-set!");
		public static SymbolAtom TmpProcessingFunction = SymbolTable.getSymbol("tmp-processing-function");
		public static SymbolAtom FunctionInfo = SymbolTable.getSymbol("function-info");
		public static SymbolAtom AddNewVarCurrentFile = SymbolTable.getSymbol("add-new-var-current-file");
		public static SymbolAtom AddLocalVariable = SymbolTable.getSymbol("add-local-variable");
		public static SymbolAtom VarEntry = SymbolTable.getSymbol("var-entry");
		public static SymbolAtom StSetSymbolInitValue = SymbolTable.getSymbol("st+set-symbol-init-value");
		public static SymbolAtom StGetSymbolInitValue = SymbolTable.getSymbol("st+get-symbol-init-value");
		public static SymbolAtom LocalVars = SymbolTable.getSymbol("local-vars");
		public static SymbolAtom StGetVariables = SymbolTable.getSymbol("st+get-variables");
		public static SymbolAtom Info = SymbolTable.getSymbol("info");
		public static SymbolAtom Lvars = SymbolTable.getSymbol("lvars");
		public static SymbolAtom Symbol = SymbolTable.getSymbol("symbol");
		public static SymbolAtom RecursiveLookup = SymbolTable.getSymbol("recursive-lookup");
		public static SymbolAtom CurrentClass = SymbolTable.getSymbol("current-class");
		public static SymbolAtom ParentClass = SymbolTable.getSymbol("parent-class");
		public static SymbolAtom Owner = SymbolTable.getSymbol("owner");
		public static SymbolAtom EtGetOwner = SymbolTable.getSymbol("et-get-owner");
		public static SymbolAtom Var2 = SymbolTable.getSymbol("var2");
		public static SymbolAtom OrderGlobalVars = SymbolTable.getSymbol("order-global-vars");
		public static SymbolAtom Par = SymbolTable.getSymbol("par");
		public static SymbolAtom StGetSymbolModifiers = SymbolTable.getSymbol("st+get-symbol-modifiers");
		public static SymbolAtom FirstVars = SymbolTable.getSymbol("first-vars");
		public static SymbolAtom IsDefinedP = SymbolTable.getSymbol("is-defined?");
		public static SymbolAtom Tables = SymbolTable.getSymbol("tables");
		public static SymbolAtom OwnerTable = SymbolTable.getSymbol("owner-table");
		public static SymbolAtom Tab = SymbolTable.getSymbol("tab");
		/// <summary>
		/// Two leading dollar signs give two Dollar prefixes. "$$symbol-table" is a different text
		/// from "symbol-table", which SymbolTableName holds.
		/// </summary>
		public static SymbolAtom DollarDollarSymbolTable = SymbolTable.getSymbol("$$symbol-table");
		public static SymbolAtom StGetEntryInitValue = SymbolTable.getSymbol("st+get-entry-init-value");
		public static SymbolAtom Newinfo = SymbolTable.getSymbol("newinfo");
		public static SymbolAtom StGetFunctionType = SymbolTable.getSymbol("st+get-function-type");
		public static SymbolAtom StGetParamType = SymbolTable.getSymbol("st+get-param-type");
		public static SymbolAtom StGetParams = SymbolTable.getSymbol("st+get-params");
		public static SymbolAtom StGetParamName = SymbolTable.getSymbol("st+get-param-name");
		public static SymbolAtom StGetParamsNames = SymbolTable.getSymbol("st+get-params-names");
		public static SymbolAtom HashtableP = SymbolTable.getSymbol("hashtable?");
		public static SymbolAtom StGetParamsReferences = SymbolTable.getSymbol("st+get-params-references");
		public static SymbolAtom StSetParamType = SymbolTable.getSymbol("st+set-param-type");
		public static SymbolAtom StGetClassVariables = SymbolTable.getSymbol("st+get-class-variables");
		public static SymbolAtom StGetClassMethods = SymbolTable.getSymbol("st+get-class-methods");
		public static SymbolAtom Nstr = SymbolTable.getSymbol("nstr");
		public static SymbolAtom Ichar = SymbolTable.getSymbol("ichar");
		public static SymbolAtom C = SymbolTable.getSymbol("c");
		/// <summary>
		/// A field named plain SymbolTable would, in expressions inside this class, be found before
		/// the SymbolTable class, so every getSymbol call here would resolve against a SymbolAtom
		/// field instead. The Name suffix keeps that class name free.
		/// </summary>
		public static SymbolAtom SymbolTableName = SymbolTable.getSymbol("symbol-table");
		public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
		/// <summary>
		/// remhash, maphash, puthash, clrhash, makehash and gethash are spread through this part of
		/// the list. Their field names only capitalise the first letter, since the texts contain no
		/// characters that need renaming.
		/// </summary>
		public static SymbolAtom Remhash = SymbolTable.getSymbol("remhash");
		public static SymbolAtom Error = SymbolTable.getSymbol("error");
		public static SymbolAtom Parent = SymbolTable.getSymbol("parent");
		public static SymbolAtom Maphash = SymbolTable.getSymbol("maphash");
		public static SymbolAtom StRemoveVar = SymbolTable.getSymbol("st+remove-var");
		public static SymbolAtom EqualP = SymbolTable.getSymbol("equal?");
		public static SymbolAtom Puthash = SymbolTable.getSymbol("puthash");
		public static SymbolAtom BooleanP = SymbolTable.getSymbol("boolean?");
		public static SymbolAtom VectorLength = SymbolTable.getSymbol("vector-length");
		/// <summary>
		/// The var-init-value family has four distinct texts: "get-var-init-value",
		/// "st+get-var-init-value", "set-var-init-value" and "st+set-var-init-value". Pick the
		/// field by the exact string needed, not by a similar name.
		/// </summary>
		public static SymbolAtom StSetVarInitValue = SymbolTable.getSymbol("st+set-var-init-value");
		public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
		public static SymbolAtom SegmentReverse = SymbolTable.getSymbol("segment-reverse");
		public static SymbolAtom Clrhash = SymbolTable.getSymbol("clrhash");
		public static SymbolAtom FileName = SymbolTable.getSymbol("file-name");
		public static SymbolAtom Makehash = SymbolTable.getSymbol("makehash");
		public static SymbolAtom RemoveDeclP = SymbolTable.getSymbol("remove-decl?");
		public static SymbolAtom Name = SymbolTable.getSymbol("name");
		public static SymbolAtom Gethash = SymbolTable.getSymbol("gethash");
		public static SymbolAtom Bag = SymbolTable.getSymbol("bag");
		public static SymbolAtom StGetType = SymbolTable.getSymbol("st+get-type");
		public static SymbolAtom X = SymbolTable.getSymbol("x");
		public static SymbolAtom Y = SymbolTable.getSymbol("y");
		public static SymbolAtom StIsClass = SymbolTable.getSymbol("st+is-class");
		public static SymbolAtom KInfo = SymbolTable.getSymbol("k-info");
		public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom GetMethodInClass = SymbolTable.getSymbol("get-method-in-class");
		public static SymbolAtom Proc = SymbolTable.getSymbol("proc");
		public static SymbolAtom HashTableCopy = SymbolTable.getSymbol("hash-table-copy");
		public static SymbolAtom I = SymbolTable.getSymbol("i");
		public static SymbolAtom StGetEntryProc = SymbolTable.getSymbol("st+get-entry-proc");
		public static SymbolAtom Super = SymbolTable.getSymbol("super");
		public static SymbolAtom S0 = SymbolTable.getSymbol("s0");
		public static SymbolAtom AddNewVar = SymbolTable.getSymbol("add-new-var");
		public static SymbolAtom StGetRefParams = SymbolTable.getSymbol("st+get-ref-params");
		/// <summary>
		/// "st+get-original-param-types" differs from "st+original-param-types", held by
		/// StOriginalParamTypes, only by its "get-"; the two lookups use different strings.
		/// </summary>
		public static SymbolAtom StGetOriginalParamTypes = SymbolTable.getSymbol("st+get-original-param-types");
		public static SymbolAtom NotFound = SymbolTable.getSymbol("not-found");
		public static SymbolAtom Get = SymbolTable.getSymbol("get");
		public static SymbolAtom GetPrefix = SymbolTable.getSymbol("get-prefix");
		public static SymbolAtom StGetNamesParams = SymbolTable.getSymbol("st+get-names-params");
		public static SymbolAtom StBuiltinP = SymbolTable.getSymbol("st+builtin?");
		public static SymbolAtom Result = SymbolTable.getSymbol("result");
		public static SymbolAtom Load = SymbolTable.getSymbol("load");
		public static SymbolAtom StAddGlobalVar = SymbolTable.getSymbol("st+add-global-var");
		public static SymbolAtom VectorP = SymbolTable.getSymbol("vector?");
		public static SymbolAtom Epair = SymbolTable.getSymbol("epair");
		public static SymbolAtom S2 = SymbolTable.getSymbol("s2");
		public static SymbolAtom SetConstantAsDefined = SymbolTable.getSymbol("set-constant-as-defined");
		public static SymbolAtom ConstantName = SymbolTable.getSymbol("constant-name");
		public static SymbolAtom R = SymbolTable.getSymbol("r");
		public static SymbolAtom WriteDebug = SymbolTable.getSymbol("write-debug");
		public static SymbolAtom File = SymbolTable.getSymbol("file");
		public static SymbolAtom StarMapAstNames = SymbolTable.getSymbol("*map-ast-names*");
		public static SymbolAtom ConstructorName = SymbolTable.getSymbol("constructor-name");
		public static SymbolAtom Includes = SymbolTable.getSymbol("includes");
		public static SymbolAtom GetFilesIncluded = SymbolTable.getSymbol("get-files-included");
		public static SymbolAtom Entry = SymbolTable.getSymbol("entry");
		public static SymbolAtom S1 = SymbolTable.getSymbol("s1");
		public static SymbolAtom AddIncludesSymbols = SymbolTable.getSymbol("add-includes-symbols");
		public static SymbolAtom IncludeFile = SymbolTable.getSymbol("include-file");
		public static SymbolAtom Ndims = SymbolTable.getSymbol("ndims");
		public static SymbolAtom Reset = SymbolTable.getSymbol("reset");
		public static SymbolAtom GetLocalVariables = SymbolTable.getSymbol("get-local-variables");
		public static SymbolAtom LookupFunctionDecl = SymbolTable.getSymbol("lookup-function-decl");
		public static SymbolAtom LookupVariable = SymbolTable.getSymbol("lookup-variable");
		public static SymbolAtom StaticP = SymbolTable.getSymbol("static?");
		public static SymbolAtom DollarUnresolved = SymbolTable.getSymbol("$unresolved");
		public static SymbolAtom StIsVariable = SymbolTable.getSymbol("st+is-variable");
		public static SymbolAtom GetVarInitValue = SymbolTable.getSymbol("get-var-init-value");
		public static SymbolAtom Rest = SymbolTable.getSymbol("rest");
		public static SymbolAtom StGetSymbolType = SymbolTable.getSymbol("st+get-symbol-type");
		public static SymbolAtom StCompleteName = SymbolTable.getSymbol("st+complete-name");
		public static SymbolAtom VarName = SymbolTable.getSymbol("var-name");
		public static SymbolAtom T = SymbolTable.getSymbol("t");
		public static SymbolAtom StIsMethodOverrided = SymbolTable.getSymbol("st+is-method-overrided");
		public static SymbolAtom IsMethodOverrided = SymbolTable.getSymbol("is-method-overrided");
		public static SymbolAtom StGetVarHandle = SymbolTable.getSymbol("st+get-var-handle");
		public static SymbolAtom GetExpType = SymbolTable.getSymbol("get-exp-type");
		public static SymbolAtom Params = SymbolTable.getSymbol("params");
		public static SymbolAtom P = SymbolTable.getSymbol("p");
		public static SymbolAtom StSetFunctionType = SymbolTable.getSymbol("st+set-function-type");
		public static SymbolAtom StarCurrentAstFilepath = SymbolTable.getSymbol("*current-ast-filepath*");
		public static SymbolAtom StGetMethodHandle = SymbolTable.getSymbol("st+get-method-handle");
		public static SymbolAtom MethodParams = SymbolTable.getSymbol("method-params");
		public static SymbolAtom StGetParent = SymbolTable.getSymbol("st+get-parent");
		public static SymbolAtom Failed = SymbolTable.getSymbol("failed");
		/// <summary>
		/// "crsprojectinfo-iskeywordinconflict" is a different string from
		/// "is-keyword-in-conflict?", which IsKeywordInConflictP holds. The field names resemble
		/// each other, but the texts share no hyphenation.
		/// </summary>
		public static SymbolAtom CrsProjectInfoIsKeywordInConflict = SymbolTable.getSymbol("crsprojectinfo-iskeywordinconflict");
		public static SymbolAtom StIsFromUserP = SymbolTable.getSymbol("st+is-from-user?");
		public static SymbolAtom S = SymbolTable.getSymbol("s");
		public static SymbolAtom Table = SymbolTable.getSymbol("table");
		public static SymbolAtom GetProject = SymbolTable.getSymbol("getproject");
		public static SymbolAtom StarStringType = SymbolTable.getSymbol("*string-type*");
		public static SymbolAtom StIsParamReferenceP = SymbolTable.getSymbol("st+is-param-reference?");
		public static SymbolAtom EtGetTables = SymbolTable.getSymbol("et-get-tables");
		/// <summary>
		/// This is the last initializer in textual order, so its getSymbol call is the final one
		/// during type initialization. A field added below it is filled after this one, and any
		/// initializer that reads a field declared later in the class sees null.
		/// </summary>
		public static SymbolAtom Char = SymbolTable.getSymbol("char");
	}
}
