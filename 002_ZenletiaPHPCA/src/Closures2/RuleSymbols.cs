/*
 * Holds one SymbolAtom per name for use elsewhere, each fetched once from the runtime's
 * SymbolTable by its string and kept in a public static field. All 170 fields are filled by their
 * own static initializers when the type's static state is first set up, so readers take
 * RuleSymbols.Xxx instead of calling getSymbol with a literal each time. No initializer reads
 * another field, so no value depends on their order. The class declares no instance members and no
 * methods; its only state is the shared static fields.
 */
namespace Zenletia.PHPCA.Closures2
{
    /// <summary>
    /// The attribute marks the type serializable, but the class declares no instance fields. Static
    /// fields are never part of an instance's serialized state. So a serialized RuleSymbols carries
    /// none of these symbols, and a process that reads one back gets the symbols from its own
    /// static initializers. The attribute has no effect on how or when these fields are set.
    /// </summary>
    [System.Serializable()]
    public class RuleSymbols
    {
        /// <summary>
        /// Every field below is set from a static initializer, and C# runs those in textual order.
        /// The class has no static constructor, so the runtime may run them at any point up to the
        /// first read of a static field. The CLR runs a type initializer only once, even when
        /// several threads touch the class at the same time. If getSymbol throws for any one name,
        /// the whole initializer fails, and every later access to any field of RuleSymbols throws
        /// TypeInitializationException, not only the field with the bad name.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p1");
        /// <summary>
        /// The symbol's name is the string argument, not the field name. AddExtReference holds
        /// "add-ext-reference", while CvjProjectAddExtReference holds "cvjproject-addextreference"
        /// and SearchExtReference holds "search-ext-reference". These are three separate symbols,
        /// so code that compares against one of them must use the matching field. None of the
        /// fields is readonly. An assignment to any of them anywhere replaces the symbol seen by
        /// every later reader in the process.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddExtReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-ext-reference");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RefName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("refname");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddAssemblyInfo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-assemblyinfo");
        /// <summary>
        /// Param1 and Param2 differ only in the trailing digit of "p1" and "p2". A lookup by field
        /// name alone can't tell which string a field holds, so check the argument when adding a
        /// name that might already be present. No two fields in this class pass the same string, so
        /// each field names its own symbol.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p2");
        /// <summary>
        /// The trailing question mark is part of the string. "segment-includes?" is therefore a
        /// distinct symbol from "segment", "segment-length" and "map-segment", which are held by
        /// Segment, SegmentLength and MapSegment. Dropping or adding the mark when writing the same
        /// name elsewhere yields a different symbol.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentIncludes = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-includes?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitSupportManager = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-support-manager");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsProjectInfoGetSupportMng = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crsprojectinfo-getsupportmng");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsProjectInfoGetWin32ApiMng = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crsprojectinfo-getwin32apimng");
        /// <summary>
        /// The leading percent sign belongs to the name. TempBlock, NullStatement, UpgradeTodo,
        /// CommentMarker and CommentMarkerExt all hold names that start with it. A string without
        /// the prefix, such as "temp-block", would be a different symbol and would not compare
        /// equal to the one held here.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TempBlock = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%temp-block");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddLogInstruction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-log-instruction");
        /// <summary>
        /// The surrounding asterisks are part of the string, as with RsMigrationLog, RsWin32Api,
        /// RsSupport, EwisPrinted, CurrentSection and the CurrentClassName, CurrentMigFilename and
        /// CurrentSourceMapping fields. StatementsControl is therefore not the symbol named
        /// "statements-control" without them. Keep the asterisks when the same name is written in
        /// another place.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogAddSupport = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("log-add-support");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Num = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("num");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InOrOutFlag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("inoroutflag");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Message = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("message");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmInvalidError = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-invalid-error");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Id = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("id");
        /// <summary>
        /// The ids tokens come in upper and lower context forms per kind. Constructor, method,
        /// property and constant have both forms. Class and parameter have only an upper form in
        /// this class, and variable and types have a single plain token. A new kind or form needs
        /// its own field, because each form is a separate symbol name.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsClassUpperContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-class-upper-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetProject = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getproject");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsConstructorUpperContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-constructor-upper-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsMethodUpperContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-method-upper-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetWin32ApiClassname = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-win32api-classname");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsMigrationLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*rs-migration-log*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsPropertyUpperContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-property-upper-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsParameterUpperContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-parameter-upper-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsConstructorLowerContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-constructor-lower-context-token");
        /// <summary>
        /// BeginErrorMsg, GetErrorMsg, EndErrorMsg and AddErrorMsgArg hold four separate names,
        /// "beginerrormsg", "geterrormsg", "enderrormsg" and "adderrormsgarg". They share no prefix
        /// symbol. Code that works with one of them has to name each field it needs on its own.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BeginErrorMsg = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("beginerrormsg");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsMethodLowerContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-method-lower-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetErrorMsg = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("geterrormsg");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsPropertyLowerContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-property-lower-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Throw = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("throw");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsVariableToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-variable-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsTypesToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-types-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UiGetExtStringLink = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("uigetextstringlink");
        /// <summary>
        /// The trailing digit matters here. RsGetExitFlag1 holds "rsgetexitflag1" and RsGetExitFlag
        /// holds "rsgetexitflag". These are two separate symbols, so a comparison with one never
        /// matches the other.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsGetExitFlag1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rsgetexitflag1");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Params = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("params");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CancelMigration = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cancel-migration");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateTotalProgress = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("updatetotalprogress");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Percentage = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("percentage");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmGetNum = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-get-num");
        /// <summary>
        /// OperandA, OperandB, OperandS and OperandX hold the one-letter symbols "a", "b", "s" and
        /// "x". The word Operand appears only in the C# field names, not in the strings. Code that
        /// expects a symbol spelled "operanda" would not match any of these fields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OperandA = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("a");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OperandB = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoDisplayLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("do-display-log");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InvalidError = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("invaliderror");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullStatement = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%null-statement");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetEwiString = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-ewi-string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetEwiParamsExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-ewi-params-ext");
        /// <summary>
        /// Several names come in plain, -ext, -link and -nolink forms, each held by its own field.
        /// Examples are "get-ewi-params-ext" and "get-ewi-params-ext-nolink", "uigetextstring",
        /// "uigetextstringlink" and "uigetextstringnolink", and "get-string-res",
        /// "get-string-res-ext" and "get-string-res-ext-nolink". Picking the field with the wrong
        /// suffix gives a different symbol.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetEwiParamsExtNoLink = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-ewi-params-ext-nolink");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoDisplayLogExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("do-display-log-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpgradeTodo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%upgrade-todo");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MakeTodo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("maketodo");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SourceWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("source-warning");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ErrCode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("err-code");
        /// <summary>
        /// CommentMarker holds "%//" and CommentMarkerAlt holds "$//". They differ only in their
        /// first character and are separate symbols. CommentMarkerExt holds "%//-ext", which is
        /// separate from both.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%//");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentMarkerAlt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$//");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EwiNameFix = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ewi-name-fix");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ApplyEwiParamPatch = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("apply-ewi-param-patch");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OperandS = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NormalizeEwiParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("normalize-ewi-params");
        /// <summary>
        /// AssignOperator holds the symbol whose whole name is the single character "=". The field
        /// name is not part of the symbol; only the string passed to getSymbol is.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("=");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ErrCodeExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("err-code-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogEwiParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("log-ewi-params");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarningExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoPrintWarningExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("do-print-warning-ext");
        /// <summary>
        /// Wd holds the two-letter symbol "wd" as it stands. MessageNoLink holds "messagenolink",
        /// which is separate from the plain "message" held by Message.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Wd = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("wd");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MessageNoLink = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("messagenolink");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogEwiExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("log-ewi-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentMarkerExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%//-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSourceMappingCompleteName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-source-mapping-complete-name*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSourceMappingContextClassification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-source-mapping-context-classification*");
        /// <summary>
        /// These strings match standard Scheme procedure names: "symbol-&gt;string",
        /// "string-&gt;symbol", "equal?", "eq?", "symbol?", and further down "string=?",
        /// "string-append", "string-downcase", "string?" and "eval". The fields hold only the
        /// symbols. Any procedure bound to them comes from the runtime's environment, not from this
        /// class.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SymbolToString = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("symbol->string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringToSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string->symbol");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualP = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqP = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("eq?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddErrorMsgArg = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("adderrormsgarg");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsConstantUpperContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-constant-upper-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsConstantLowerContextToken = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-constant-lower-context-token");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SymbolP = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("symbol?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsWin32Api = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*rs-win32api*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddWin32Api = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-win32api");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UiGetExtString = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("uigetextstring");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetStringResExtNoLink = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-string-res-ext-nolink");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateStatus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("updatestatus");
        /// <summary>
        /// "makehash-equal", "gethash" and "puthash" are three separate names. PutHash is declared
        /// further down, away from the other two. Textual order here carries no meaning, because no
        /// initializer reads another field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MakeHashEqual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("makehash-equal");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Link = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("link");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetHash = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("gethash");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsGetExitFlag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rsgetexitflag");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-section*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoPrintWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("do-print-warning");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-name*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WriteToLogExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("write-to-log-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmParsingErrorStat = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-parsing-error-stat");
        /// <summary>
        /// The names from "logm-member-not-sup-1000" through "logm-mod-not-zero-1024" carry a
        /// numeric suffix that runs without gaps from 1000 to 1024, one field per number. The
        /// number is part of the symbol name, so changing it yields a different symbol.
        /// LogmInvalidError, LogmGetNum and LogmParsingErrorStat have no such suffix.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmMemberNotSup1000 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-member-not-sup-1000");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmDifferentBehavior1001 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-different-behavior-1001");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmShellCommand1002 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-shell-command-1002");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmOctalDetected1003 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-octal-detected-1003");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmConstantDefinition1004 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-constant-definition-1004");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmConstantConflict1005 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-constant-conflict-1005");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmPrecedenceIssue1006 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-precedence-issue-1006");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmReturnDiffValue1007 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-return-diff-value-1007");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmSymbolNotDetermined1008 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-symbol-not-determined-1008");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmOperatorBehaveDiff1009 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-operator-behave-diff-1009");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmRelocatedFunction1010 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-relocated-function-1010");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmStaticFunctionCall1011 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-static-function-call-1011");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmDeclMoved1012 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-decl-moved-1012");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmInconsistentRef1013 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-inconsistent-ref-1013");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmNotOverrideFunction1014 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-not-override-function-1014");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmParamsMoved1015 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-params-moved-1015");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmExpressionUsedMoreThanOnce1016 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-expression-used-more-than-once-1016");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmFunctionNotOverride1017 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-function-not-override-1017");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmForeachScopeDiff1018 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-foreach-scope-diff-1018");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmVoidFunctionAsExpression1019 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-void-function-as-expression-1019");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmCommsDeclMoved1020 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-comms-decl-moved-1020");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmConnectionStrReview1021 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-connection-str-review-1021");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmRegExpReview1022 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-reg-exp-review-1022");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmDivReturnInt1023 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-div-return-int-1023");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmModNotZero1024 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-mod-not-zero-1024");
        /// <summary>
        /// The cvjproject- names are separate from the shorter names with a similar ending.
        /// CvjProjectAddAssemblyInfo ("cvjproject-addassemblyinfo") differs from AddAssemblyInfo
        /// ("add-assemblyinfo"). CvjProjectGenerateStrongNameKey differs from
        /// GenerateStrongNameKey, and CvjProjectAddReference differs from AddReference.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CvjProjectAddAssemblyInfo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cvjproject-addassemblyinfo");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CvjProjectGenerateStrongNameKey = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cvjproject-generatestrongnamekey");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringEqualP = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string=?");
        /// <summary>
        /// StringSymbol holds the symbol whose name is exactly "string". This is a different symbol
        /// from "string?", "string=?", "string-append" and "string-downcase", which have their own
        /// fields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringDowncase = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-downcase");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Eval = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("eval");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Index = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("index");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EndErrorMsg = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("enderrormsg");
        /// <summary>
        /// RsUpdateStatus holds "rs-update-status", while UpdateStatus holds "updatestatus" with no
        /// prefix or hyphen. They are separate symbols. RsUpdatePercent holds "rs-update-percent",
        /// and nothing here pairs it with a plain "updatepercent".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsUpdateStatus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rs-update-status");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringP = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Filename = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("filename");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsUpdatePercent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rs-update-percent");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Name = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CvjProjectAddExtReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cvjproject-addextreference");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CvjProjectAddReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cvjproject-addreference");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Key = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("key");
        /// <summary>
        /// OperandX holds the one-letter symbol "x". Key holds "key" and Name holds "name". These
        /// are all plain names with no prefix or suffix.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OperandX = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitWin32ApiManager = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-win32api-manager");
        /// <summary>
        /// CallXOperator holds "callxoperator" as a single name with no hyphens.
        /// InitWin32ApiManager and InitErrorManager hold names in the init-…-manager form, as does
        /// InitSupportManager, which is declared earlier.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PutHash = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("puthash");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitErrorManager = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-error-manager");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EwisPrinted = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*ewis-printed*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WriteToLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("write-to-log");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentMigFilename = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-mig-filename*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassNameForLogInstructions = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-name-for-log-instructions*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FormatToWindow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("format-to-window");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UiGetExtStringNoLink = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("uigetextstringnolink");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Text = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("text");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GenerateStrongNameKey = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("generate-strongnamekey");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsSupport = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*rs-support*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSupport = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-support");
        /// <summary>
        /// Anything holds the plain symbol "anything", and EPair holds "epair". Both are used as
        /// they stand, with no prefix or suffix.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Anything = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("anything");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsProjectInfoGetMigrationLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crsprojectinfo-getmigrationlog");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassname = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EPair = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("epair");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WriteDebug = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("write-debug");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetStringRes = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-string-res");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Format = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("format");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsMigrationLogLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crsmigrationlog-log");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsMigrationLogLogExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crsmigrationlog-logext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentLength = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-length");
        /// <summary>
        /// CrsSupportGetSupportClassname holds "crssupport-getsupportclassname", and
        /// GetSupportClassname holds "get-support-classname". Likewise, GetWin32ApiClassname is not
        /// paired here with a crs- name. Each of these is its own symbol.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsSupportGetSupportClassname = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crssupport-getsupportclassname");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetStringResExt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-string-res-ext");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrsProjectInfoGetSimpObject = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crsprojectinfo-getsimpobject");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetEwiLink = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-ewi-link");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SearchExtReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("search-ext-reference");
        /// <summary>
        /// AddReference holds "add-reference", which is separate from "add-ext-reference",
        /// "search-ext-reference" and "cvjproject-addreference". It is the last initializer in
        /// textual order, but nothing depends on it running last.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-reference");
    }
}
