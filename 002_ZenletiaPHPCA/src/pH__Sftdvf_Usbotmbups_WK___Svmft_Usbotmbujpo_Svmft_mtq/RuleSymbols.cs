/*
 * Holds a fixed set of shared symbol atoms that other code reads by field name instead of looking
 * each one up by its text. Each public static field gets its value by passing one string literal
 * to SymbolTable.getSymbol, and those calls run in the order written as part of the type's static
 * initialization, before the first read of any field. No method or instance state exists. Every
 * caller shares the same field values, and since no field is readonly, assigning to one changes it
 * for every later reader in the process.
 */
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    using System;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.lists;

    /// <summary>
    /// The class declares no instance fields, so serializing a RuleSymbols instance records no
    /// symbols at all. Static fields are never part of serialized state, and a reader gets the
    /// atoms from this type's own initialization, not from the stream.
    /// </summary>
    [Serializable()] 
    public class RuleSymbols
    {
        /// <summary>
        /// With no static constructor, the runtime may run these initializers at any moment before
        /// the first static field access, not at a fixed point. If any getSymbol call throws, the
        /// first access raises TypeInitializationException, and every later access to this type
        /// fails the same way for the rest of the process.
        /// </summary>
        public static SymbolAtom Operation = SymbolTable.getSymbol("operation");
        /// <summary>
        /// Only the string literal decides which symbol a field holds. Renaming a field changes C#
        /// references alone, while editing a literal changes the symbol seen by every user of that
        /// field. SymbolE and SymbolL put "Symbol" first, while XSymbol, YSymbol and the other
        /// one-letter entries put it last, so search both forms.
        /// </summary>
        public static SymbolAtom SymbolE = SymbolTable.getSymbol("e");
        public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
        /// <summary>
        /// Every field whose name ends in Marker holds a string starting with "%". The reverse does
        /// not hold: SeqTransition also gets a "%"-prefixed string without the suffix, so the field
        /// name alone won't find all of them.
        /// </summary>
        public static SymbolAtom ErrorMarker = SymbolTable.getSymbol("%error");
        public static SymbolAtom DoubleLastName = SymbolTable.getSymbol("double-last-name");
        public static SymbolAtom NoCharacter = SymbolTable.getSymbol("nocharacter");
        public static SymbolAtom SymbolL = SymbolTable.getSymbol("l");
        public static SymbolAtom ConcatMarker = SymbolTable.getSymbol("%concat");
        public static SymbolAtom ParseIdentifier = SymbolTable.getSymbol("parse-identifier");
        /// <summary>
        /// The trailing "?" belongs to the literal. Several kinds of field carry one: this one, the
        /// ...Check fields and the Is... fields such as IsConstantDefined. A "?" in the string
        /// matches no single naming pattern.
        /// </summary>
        public static SymbolAtom BuildingDot = SymbolTable.getSymbol("building-dot?");
        public static SymbolAtom ParseBracketArrayAccess = SymbolTable.getSymbol("parse-bracket-array-access");
        public static SymbolAtom PrevIndexes = SymbolTable.getSymbol("prev-indexes");
        public static SymbolAtom MapCast = SymbolTable.getSymbol("map-cast");
        /// <summary>
        /// ParseArrayAccess, ParseBracketArrayAccess, ArrayAccess, ArrayAccessMarker and
        /// DollarArrayAccess each pass a different literal. They differ only by a prefix or an
        /// added word, so copying one for another silently fetches a different symbol.
        /// </summary>
        public static SymbolAtom ParseArrayAccess = SymbolTable.getSymbol("parse-array-access");
        public static SymbolAtom CorrectStatement = SymbolTable.getSymbol("correct-statement");
        public static SymbolAtom Space0 = SymbolTable.getSymbol("space0");
        /// <summary>
        /// This "%"-prefixed string sits on a field that does not end in Marker. It differs from
        /// SeqMarker ("%seq") further down by the "-transition" suffix.
        /// </summary>
        public static SymbolAtom SeqTransition = SymbolTable.getSymbol("%seq-transition");
        public static SymbolAtom Spaces = SymbolTable.getSymbol("spaces");
        public static SymbolAtom Str0 = SymbolTable.getSymbol("str0");
        public static SymbolAtom CompleteName = SymbolTable.getSymbol("complete-name");
        /// <summary>
        /// Three distinct literals share the same operator text: "&gt;" (GreaterThanSymbol),
        /// "%&gt;" (this field) and "$&gt;" (DollarGreaterThan). Each prefix gives a separate
        /// symbol, so pick the field by its literal, not by its name's meaning.
        /// </summary>
        public static SymbolAtom GreaterThanMarker = SymbolTable.getSymbol("%>");
        public static SymbolAtom Ot = SymbolTable.getSymbol("ot");
        public static SymbolAtom LeftSide = SymbolTable.getSymbol("left-side");
        public static SymbolAtom Digit = SymbolTable.getSymbol("digit");
        public static SymbolAtom GetRightSide = SymbolTable.getSymbol("get-right-side");
        public static SymbolAtom AnyOther = SymbolTable.getSymbol("any-other");
        public static SymbolAtom SameType = SymbolTable.getSymbol("same-type");
        /// <summary>
        /// The field ends in Check and its string ends in "?". The same holds for NumberCheck,
        /// EvenCheck, StringCheck, StringEqualCheck, NullCheck, AddCheck, EqualCheck, EwisCheck,
        /// EmptySegmentCheck and TypeArithmeticExpCheck.
        /// </summary>
        public static SymbolAtom TypeExpCheck = SymbolTable.getSymbol("type-exp?");
        public static SymbolAtom Id1 = SymbolTable.getSymbol("id1");
        public static SymbolAtom ArrayMarker = SymbolTable.getSymbol("%array");
        /// <summary>
        /// This field gets the bare "type". TypeName, GetType, SourceType, TargetType, LeftType and
        /// RightType each get their own hyphenated literal, so none of them aliases this one.
        /// </summary>
        public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("type");
        public static SymbolAtom Dims = SymbolTable.getSymbol("dims");
        public static SymbolAtom QuestionMarker = SymbolTable.getSymbol("%?");
        /// <summary>
        /// A "$" prefix also appears on fields whose names lack "Dollar", as here and in CharValue
        /// ("$char-value"). Searching field names for Dollar misses these.
        /// </summary>
        public static SymbolAtom BooleanSymbol = SymbolTable.getSymbol("$boolean");
        public static SymbolAtom DoMarker = SymbolTable.getSymbol("%do");
        public static SymbolAtom ExpType1 = SymbolTable.getSymbol("exp-type1");
        public static SymbolAtom Handle = SymbolTable.getSymbol("handle");
        public static SymbolAtom DeclareTempVar = SymbolTable.getSymbol("declare-temp-var");
        public static SymbolAtom ContextClassification = SymbolTable.getSymbol("context-classification");
        /// <summary>
        /// The shift literals differ only in how many "&gt;" they repeat and in a trailing "=".
        /// "%&gt;&gt;&gt;", "%&gt;&gt;", "%&gt;&gt;&gt;=" and "%&gt;&gt;=" are four separate
        /// strings, and one dropped character picks another field's symbol.
        /// </summary>
        public static SymbolAtom UnsignedShiftRightMarker = SymbolTable.getSymbol("%>>>");
        /// <summary>
        /// "%div" and DivideMarker's "%/" are two different symbols, even though both field names
        /// point at division. Keep them apart when matching or building trees.
        /// </summary>
        public static SymbolAtom DivMarker = SymbolTable.getSymbol("%div");
        public static SymbolAtom DotnetNewExpression = SymbolTable.getSymbol("dotnet-new-expression");
        public static SymbolAtom DotnetAddNames = SymbolTable.getSymbol("dotnet-add-names");
        public static SymbolAtom SolveNewAsStat = SymbolTable.getSymbol("solve-new-as-stat");
        /// <summary>
        /// Field and literal differ from StringToNumber (further down) by one trailing "s". The two
        /// fetch distinct symbols.
        /// </summary>
        public static SymbolAtom StringToNumbers = SymbolTable.getSymbol("string->numbers");
        /// <summary>
        /// NewVarName, NewVar, GetNewVar and NewName each pass a different literal. They share
        /// words but are not the same symbol.
        /// </summary>
        public static SymbolAtom NewVarName = SymbolTable.getSymbol("new-var-name");
        public static SymbolAtom AddDefaultModifier = SymbolTable.getSymbol("add-default-modifier");
        public static SymbolAtom WrongStatement = SymbolTable.getSymbol("wrong-statement");
        public static SymbolAtom ClassConstructorMarker = SymbolTable.getSymbol("%class-constructor");
        public static SymbolAtom UnsignedShiftRightAssignMarker = SymbolTable.getSymbol("%>>>=");
        public static SymbolAtom ValidStatement = SymbolTable.getSymbol("valid-statement");
        public static SymbolAtom DeleteEwiStats = SymbolTable.getSymbol("delete-ewi-stats");
        public static SymbolAtom EwiContents = SymbolTable.getSymbol("ewi-contents");
        public static SymbolAtom ClassName = SymbolTable.getSymbol("class-name");
        public static SymbolAtom ClassifyStatements = SymbolTable.getSymbol("classify-statements");
        public static SymbolAtom NonDeclarations = SymbolTable.getSymbol("non-declarations");
        public static SymbolAtom FirstStat = SymbolTable.getSymbol("first-stat");
        public static SymbolAtom MethodName = SymbolTable.getSymbol("method-name");
        /// <summary>
        /// The "$"-prefixed literal here differs from ArrayAccessMarker's "%array-access" and
        /// ArrayAccess's plain "array-access". All three exist side by side.
        /// </summary>
        public static SymbolAtom DollarArrayAccess = SymbolTable.getSymbol("$array-access");
        public static SymbolAtom CheckForDollarChar = SymbolTable.getSymbol("check-for-$-char");
        public static SymbolAtom CheckClassName = SymbolTable.getSymbol("check-class-name");
        public static SymbolAtom AmbiguousName = SymbolTable.getSymbol("ambiguous-name");
        /// <summary>
        /// ResolveNewConflicts2 (further down) passes this same text with "2" appended. The digit
        /// is part of the literal, so the two are separate symbols.
        /// </summary>
        public static SymbolAtom ResolveNewConflicts = SymbolTable.getSymbol("resolve-new-conflicts");
        public static SymbolAtom ForeachRename = SymbolTable.getSymbol("foreach-rename");
        public static SymbolAtom RenamedName = SymbolTable.getSymbol("renamed-name");
        public static SymbolAtom RenameGlobalVar = SymbolTable.getSymbol("rename-global-var");
        public static SymbolAtom RenameClassField = SymbolTable.getSymbol("rename-class-field");
        public static SymbolAtom RenameGlobalFunction = SymbolTable.getSymbol("rename-global-function");
        public static SymbolAtom TmpName = SymbolTable.getSymbol("tmp-name");
        public static SymbolAtom Index = SymbolTable.getSymbol("index");
        public static SymbolAtom NoRenamed = SymbolTable.getSymbol("no-renamed");
        public static SymbolAtom OctDigit = SymbolTable.getSymbol("octdigit");
        public static SymbolAtom DollarDot = SymbolTable.getSymbol("$dot");
        /// <summary>
        /// "+" here, "%+" in PlusMarker and "%+=" in PlusAssignMarker are three separate literals
        /// for one operator character.
        /// </summary>
        public static SymbolAtom PlusSymbol = SymbolTable.getSymbol("+");
        public static SymbolAtom NewMarker = SymbolTable.getSymbol("%new");
        public static SymbolAtom Exp = SymbolTable.getSymbol("exp");
        /// <summary>
        /// This plain "&gt;" is the only entry in the group without "%" or "$". It is distinct from
        /// GreaterThanMarker and DollarGreaterThan.
        /// </summary>
        public static SymbolAtom GreaterThanSymbol = SymbolTable.getSymbol(">");
        public static SymbolAtom NumberCheck = SymbolTable.getSymbol("number?");
        public static SymbolAtom EvenCheck = SymbolTable.getSymbol("even?");
        public static SymbolAtom NumberToString = SymbolTable.getSymbol("number->string");
        public static SymbolAtom StringCheck = SymbolTable.getSymbol("string?");
        /// <summary>
        /// "string", "%string" (StringMarker) and "$string" (DollarString) are three different
        /// symbols. StringCheck, StringAppend, StringDowncase and the other "string"-named entries
        /// add further words to their literals.
        /// </summary>
        public static SymbolAtom StringSymbol = SymbolTable.getSymbol("string");
        public static SymbolAtom CallMarker = SymbolTable.getSymbol("%call");
        public static SymbolAtom ParamMarker = SymbolTable.getSymbol("%param");
        public static SymbolAtom SwitchMarker = SymbolTable.getSymbol("%switch");
        public static SymbolAtom CaseMarker = SymbolTable.getSymbol("%case");
        public static SymbolAtom ObjectMarker = SymbolTable.getSymbol("%object");
        public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
        public static SymbolAtom GetLeftSide = SymbolTable.getSymbol("get-left-side");
        public static SymbolAtom StringEqualCheck = SymbolTable.getSymbol("string=?");
        public static SymbolAtom StatementSymbol = SymbolTable.getSymbol("statement");
        public static SymbolAtom RightSide = SymbolTable.getSymbol("right-side");
        public static SymbolAtom StringToNumber = SymbolTable.getSymbol("string->number");
        public static SymbolAtom Mods = SymbolTable.getSymbol("mods");
        public static SymbolAtom ArrayAccess = SymbolTable.getSymbol("array-access");
        public static SymbolAtom Tmp = SymbolTable.getSymbol("tmp");
        public static SymbolAtom StringDowncase = SymbolTable.getSymbol("string-downcase");
        public static SymbolAtom PutBlockStatement = SymbolTable.getSymbol("put-block-statement");
        public static SymbolAtom ArrayAccessMarker = SymbolTable.getSymbol("%array-access");
        public static SymbolAtom Modifiers = SymbolTable.getSymbol("modifiers");
        /// <summary>
        /// "$id", "%id" (IdMarker) and "id" (IdSymbol) are three different symbols. Id1 and Id2 add
        /// a digit and are separate again.
        /// </summary>
        public static SymbolAtom DollarId = SymbolTable.getSymbol("$id");
        public static SymbolAtom SourceType = SymbolTable.getSymbol("source-type");
        public static SymbolAtom VjExpression = SymbolTable.getSymbol("vj-expression");
        public static SymbolAtom DollarArray = SymbolTable.getSymbol("$array");
        public static SymbolAtom Id2 = SymbolTable.getSymbol("id2");
        public static SymbolAtom GeneratedCastCsMarker = SymbolTable.getSymbol("%generated-cast-cs");
        /// <summary>
        /// "$=" here and "%=" in AssignMarker differ only by the leading character. The same
        /// one-character prefix split holds for "$@" and "%@".
        /// </summary>
        public static SymbolAtom DollarAssign = SymbolTable.getSymbol("$=");
        public static SymbolAtom DollarGeneratedCast = SymbolTable.getSymbol("$generated-cast");
        public static SymbolAtom NoWarning = SymbolTable.getSymbol("no-warning");
        public static SymbolAtom Exp1 = SymbolTable.getSymbol("exp1");
        public static SymbolAtom Exp2 = SymbolTable.getSymbol("exp2");
        public static SymbolAtom AddCheck = SymbolTable.getSymbol("add?");
        public static SymbolAtom Self = SymbolTable.getSymbol("self");
        /// <summary>
        /// This literal is wrapped in asterisks. So are SymbolTableVar, TargetLanguage,
        /// RenamingTable, CurrentStatement and StatementsControl, and the asterisks belong to the
        /// text passed to getSymbol.
        /// </summary>
        public static SymbolAtom InsideFunctionFlag = SymbolTable.getSymbol("*inside-function*");
        public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
        /// <summary>
        /// The fields named SymbolTable... pass literals that begin "st+", not the word used in the
        /// field name. Search for "st+" to find every entry of this group by its text.
        /// </summary>
        public static SymbolAtom SymbolTableAddNewVar = SymbolTable.getSymbol("st+add-new-var");
        public static SymbolAtom ForMarker = SymbolTable.getSymbol("%for");
        public static SymbolAtom IntegerToChar = SymbolTable.getSymbol("integer->char");
        public static SymbolAtom SymbolTableVar = SymbolTable.getSymbol("*st*");
        public static SymbolAtom NullCheck = SymbolTable.getSymbol("null?");
        public static SymbolAtom ForEachMarker = SymbolTable.getSymbol("%for-each");
        public static SymbolAtom DeclareMarker = SymbolTable.getSymbol("%declare");
        public static SymbolAtom DollarWhile = SymbolTable.getSymbol("$while");
        public static SymbolAtom DotMarker = SymbolTable.getSymbol("%dot");
        public static SymbolAtom CharValue = SymbolTable.getSymbol("$char-value");
        public static SymbolAtom ParseString = SymbolTable.getSymbol("parse-string");
        public static SymbolAtom DollarIf = SymbolTable.getSymbol("$if");
        public static SymbolAtom DollarDo = SymbolTable.getSymbol("$do");
        public static SymbolAtom DollarFor = SymbolTable.getSymbol("$for");
        public static SymbolAtom RestStat = SymbolTable.getSymbol("rest-stat");
        public static SymbolAtom Statements = SymbolTable.getSymbol("statements");
        /// <summary>
        /// "%integer" here, "$integer" (DollarInteger) and "integer" (Integer, last lines) are
        /// three symbols. The same split between "%" and "$" forms holds for boolean and double,
        /// but float has only the "%" form in this table.
        /// </summary>
        public static SymbolAtom IntegerMarker = SymbolTable.getSymbol("%integer");
        public static SymbolAtom FloatMarker = SymbolTable.getSymbol("%float");
        public static SymbolAtom DollarInteger = SymbolTable.getSymbol("$integer");
        public static SymbolAtom BooleanMarker = SymbolTable.getSymbol("%boolean");
        public static SymbolAtom DoubleMarker = SymbolTable.getSymbol("%double");
        public static SymbolAtom StringMarker = SymbolTable.getSymbol("%string");
        /// <summary>
        /// The trailing digit keeps this literal apart from ResolveNewConflicts. Removing it would
        /// make both fields fetch the same text.
        /// </summary>
        public static SymbolAtom ResolveNewConflicts2 = SymbolTable.getSymbol("resolve-new-conflicts2");
        public static SymbolAtom TargetLanguage = SymbolTable.getSymbol("*target-language*");
        /// <summary>
        /// AssignMarker's "%=" is the plain form. The compound forms each append their operator
        /// before "=", as in "%+=", "%bit-and=" and "%&gt;&gt;&gt;=".
        /// </summary>
        public static SymbolAtom AssignMarker = SymbolTable.getSymbol("%=");
        public static SymbolAtom CharHexMarker = SymbolTable.getSymbol("%char-hex");
        public static SymbolAtom DollarCharOct = SymbolTable.getSymbol("$char-oct");
        public static SymbolAtom IsConstantDefined = SymbolTable.getSymbol("is-constant-defined?");
        public static SymbolAtom ParenMarker = SymbolTable.getSymbol("%paren");
        public static SymbolAtom Str = SymbolTable.getSymbol("str");
        public static SymbolAtom Trans = SymbolTable.getSymbol("trans");
        public static SymbolAtom DollarBlock = SymbolTable.getSymbol("$block");
        public static SymbolAtom SeqMarker = SymbolTable.getSymbol("%seq");
        public static SymbolAtom Digits = SymbolTable.getSymbol("digits");
        /// <summary>
        /// Arrow holds the bare "-&gt;". Literals such as "string-&gt;number" or
        /// "symbol-&gt;string" merely contain those characters and are separate symbols.
        /// </summary>
        public static SymbolAtom Arrow = SymbolTable.getSymbol("->");
        public static SymbolAtom Declarations = SymbolTable.getSymbol("declarations");
        public static SymbolAtom Left = SymbolTable.getSymbol("left");
        /// <summary>
        /// "%fields-decl" here, "%field-decl" (FieldDeclMarker) and "$fields-decl"
        /// (DollarFieldsDecl) differ by one "s" or by the prefix. All three are distinct.
        /// </summary>
        public static SymbolAtom FieldsDeclMarker = SymbolTable.getSymbol("%fields-decl");
        public static SymbolAtom PlusMarker = SymbolTable.getSymbol("%+");
        public static SymbolAtom DollarStrConcat = SymbolTable.getSymbol("$str-concat");
        public static SymbolAtom RenameIfNeeded = SymbolTable.getSymbol("rename-if-needed");
        public static SymbolAtom LeftType = SymbolTable.getSymbol("left-type");
        public static SymbolAtom ExpressionName = SymbolTable.getSymbol("expression-name");
        public static SymbolAtom ClassMarker = SymbolTable.getSymbol("%class");
        public static SymbolAtom MinusMarker = SymbolTable.getSymbol("%-");
        public static SymbolAtom SecureUpcase = SymbolTable.getSymbol("secure-upcase");
        public static SymbolAtom MultiplyMarker = SymbolTable.getSymbol("%*");
        public static SymbolAtom Stmt = SymbolTable.getSymbol("stmt");
        public static SymbolAtom DivideMarker = SymbolTable.getSymbol("%/");
        /// <summary>
        /// In a C# string "%" has no special meaning, so this literal is exactly two percent signs.
        /// ModuloAssignMarker's "%%=" is those two followed by "=".
        /// </summary>
        public static SymbolAtom ModuloMarker = SymbolTable.getSymbol("%%");
        public static SymbolAtom TargetTypeToCastFunction = SymbolTable.getSymbol("target-type->cast-function");
        public static SymbolAtom LeftShiftMarker = SymbolTable.getSymbol("%<<");
        public static SymbolAtom RightShiftMarker = SymbolTable.getSymbol("%>>");
        public static SymbolAtom ConsSegment = SymbolTable.getSymbol("cons-segment");
        public static SymbolAtom AppendSegment = SymbolTable.getSymbol("append-segment");
        /// <summary>
        /// "%and" and BitAndMarker's "%bit-and" are different symbols, as are "%or"/"%bit-or" and
        /// "%xor"/"%bit-xor". Their assignment forms exist for bit-and, bit-or and bit-xor only.
        /// </summary>
        public static SymbolAtom AndMarker = SymbolTable.getSymbol("%and");
        public static SymbolAtom TryMarker = SymbolTable.getSymbol("%try");
        public static SymbolAtom RemoveError = SymbolTable.getSymbol("remove-error");
        public static SymbolAtom CatchMarker = SymbolTable.getSymbol("%catch");
        public static SymbolAtom SegmentLength = SymbolTable.getSymbol("segment-length");
        public static SymbolAtom DollarAt = SymbolTable.getSymbol("$@");
        public static SymbolAtom Sc = SymbolTable.getSymbol("sc");
        public static SymbolAtom NewExp = SymbolTable.getSymbol("new-exp");
        public static SymbolAtom OrMarker = SymbolTable.getSymbol("%or");
        /// <summary>
        /// IfMarker ("%if") and DollarIf ("$if") are separate symbols. So are the "%" and "$" forms
        /// of do, for and while, while %switch, %case, %try and %catch have no "$" twin here.
        /// </summary>
        public static SymbolAtom IfMarker = SymbolTable.getSymbol("%if");
        public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
        public static SymbolAtom SymbolTableIsClass = SymbolTable.getSymbol("st+is-class");
        public static SymbolAtom XorMarker = SymbolTable.getSymbol("%xor");
        public static SymbolAtom Context = SymbolTable.getSymbol("context");
        public static SymbolAtom GetMethodInClass = SymbolTable.getSymbol("get-method-in-class");
        public static SymbolAtom BitAndMarker = SymbolTable.getSymbol("%bit-and");
        public static SymbolAtom Stat = SymbolTable.getSymbol("stat");
        public static SymbolAtom BitAndAssignMarker = SymbolTable.getSymbol("%bit-and=");
        public static SymbolAtom BitOrMarker = SymbolTable.getSymbol("%bit-or");
        public static SymbolAtom SymbolTableGetVarHandle = SymbolTable.getSymbol("st+get-var-handle");
        public static SymbolAtom SymbolTableGetClassName = SymbolTable.getSymbol("st+get-class-name");
        public static SymbolAtom Get = SymbolTable.getSymbol("get");
        /// <summary>
        /// A field named GetType hides the inherited object.GetType for member lookups made through
        /// RuleSymbols. To get an instance's runtime type, call GetType through an object-typed
        /// reference.
        /// </summary>
        public static SymbolAtom GetType = SymbolTable.getSymbol("get-type");
        public static SymbolAtom BitXorAssignMarker = SymbolTable.getSymbol("%bit-xor=");
        public static SymbolAtom GetClass = SymbolTable.getSymbol("get-class");
        public static SymbolAtom GetFunction = SymbolTable.getSymbol("get-function");
        public static SymbolAtom SegmentDifference = SymbolTable.getSymbol("segment-difference");
        public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
        public static SymbolAtom IsKeywordInConflict = SymbolTable.getSymbol("is-keyword-in-conflict?");
        public static SymbolAtom DollarString = SymbolTable.getSymbol("$string");
        public static SymbolAtom LessThanMarker = SymbolTable.getSymbol("%<");
        public static SymbolAtom DollarLessThan = SymbolTable.getSymbol("$<");
        public static SymbolAtom LessOrEqualMarker = SymbolTable.getSymbol("%<=");
        public static SymbolAtom DollarLessOrEqual = SymbolTable.getSymbol("$<=");
        public static SymbolAtom Ref = SymbolTable.getSymbol("ref");
        /// <summary>
        /// These "$" relational literals each pair with a "%" form nearby, such as "$&lt;" with
        /// "%&lt;" and "$==" with "%==". Every pair is two symbols, not one.
        /// </summary>
        public static SymbolAtom DollarGreaterThan = SymbolTable.getSymbol("$>");
        public static SymbolAtom GreaterOrEqualMarker = SymbolTable.getSymbol("%>=");
        public static SymbolAtom DollarGreaterOrEqual = SymbolTable.getSymbol("$>=");
        public static SymbolAtom NotEqualMarker = SymbolTable.getSymbol("%!=");
        public static SymbolAtom DollarNotEqual = SymbolTable.getSymbol("$!=");
        public static SymbolAtom EqualMarker = SymbolTable.getSymbol("%==");
        public static SymbolAtom DollarEqual = SymbolTable.getSymbol("$==");
        public static SymbolAtom EmptySegmentCheck = SymbolTable.getSymbol("empty-segment?");
        public static SymbolAtom AtMarker = SymbolTable.getSymbol("%@");
        public static SymbolAtom Block = SymbolTable.getSymbol("block");
        public static SymbolAtom Eval = SymbolTable.getSymbol("eval");
        public static SymbolAtom GetHash = SymbolTable.getSymbol("gethash");
        public static SymbolAtom NewName = SymbolTable.getSymbol("new-name");
        public static SymbolAtom S3 = SymbolTable.getSymbol("s3");
        public static SymbolAtom Space1 = SymbolTable.getSymbol("space1");
        public static SymbolAtom RenamingTable = SymbolTable.getSymbol("*renaming-table*");
        public static SymbolAtom CaretSymbol = SymbolTable.getSymbol("^");
        public static SymbolAtom CastMarker = SymbolTable.getSymbol("%cast");
        public static SymbolAtom ThrowMarker = SymbolTable.getSymbol("%throw");
        public static SymbolAtom Lookup = SymbolTable.getSymbol("lookup");
        /// <summary>
        /// The digits at the end are part of the literal and must match exactly for the same symbol
        /// to come back. LogReturnDiffValue and LogOperatorBehaveDiff follow the same "logm-" form
        /// with their own digits.
        /// </summary>
        public static SymbolAtom LogMemberNotSup = SymbolTable.getSymbol("logm-member-not-sup-1000");
        public static SymbolAtom IdMarker = SymbolTable.getSymbol("%id");
        public static SymbolAtom SymbolToString = SymbolTable.getSymbol("symbol->string");
        public static SymbolAtom LogReturnDiffValue = SymbolTable.getSymbol("logm-return-diff-value-1007");
        /// <summary>
        /// "%null-type", "%null" (NullMarker) and "%null-statement" (NullStatementMarker) are three
        /// separate symbols. NullCheck's "null?" is yet another.
        /// </summary>
        public static SymbolAtom NullTypeMarker = SymbolTable.getSymbol("%null-type");
        /// <summary>
        /// "%variable" and VarMarker's "%var" are distinct literals. Neither is a shortened form of
        /// the other as far as getSymbol is concerned.
        /// </summary>
        public static SymbolAtom VariableMarker = SymbolTable.getSymbol("%variable");
        public static SymbolAtom VarMarker = SymbolTable.getSymbol("%var");
        /// <summary>
        /// The literal is all lowercase. Like every other entry here, it is matched only by exactly
        /// this text.
        /// </summary>
        public static SymbolAtom CSharp = SymbolTable.getSymbol("csharp");
        public static SymbolAtom BitOrAssignMarker = SymbolTable.getSymbol("%bit-or=");
        public static SymbolAtom LookupFunction = SymbolTable.getSymbol("lookup-function");
        public static SymbolAtom ExpType2 = SymbolTable.getSymbol("exp-type2");
        public static SymbolAtom IsBuiltin = SymbolTable.getSymbol("is-builtin?");
        public static SymbolAtom Decl = SymbolTable.getSymbol("decl");
        public static SymbolAtom GetVarInClass = SymbolTable.getSymbol("get-var-in-class");
        public static SymbolAtom InsideFlowControlStatement = SymbolTable.getSymbol("inside-flow-control-statement?");
        public static SymbolAtom GetNewVar = SymbolTable.getSymbol("get-new-var");
        public static SymbolAtom TypeArithmeticExpCheck = SymbolTable.getSymbol("type-arithmetic-exp?");
        public static SymbolAtom StringToSymbol = SymbolTable.getSymbol("string->symbol");
        public static SymbolAtom EqualCheck = SymbolTable.getSymbol("equal?");
        public static SymbolAtom EwisCheck = SymbolTable.getSymbol("ewis?");
        public static SymbolAtom Expr = SymbolTable.getSymbol("expr");
        public static SymbolAtom FieldDeclMarker = SymbolTable.getSymbol("%field-decl");
        public static SymbolAtom LogOperatorBehaveDiff = SymbolTable.getSymbol("logm-operator-behave-diff-1009");
        /// <summary>
        /// DollarPublic, DollarPrivate, DollarProtected and DollarArrayModifier sit together here,
        /// apart from Mods, Modifiers and AddDefaultModifier, whose literals carry no "$".
        /// </summary>
        public static SymbolAtom DollarPublic = SymbolTable.getSymbol("$public");
        public static SymbolAtom DollarPrivate = SymbolTable.getSymbol("$private");
        public static SymbolAtom DollarArrayModifier = SymbolTable.getSymbol("$array-modifier");
        public static SymbolAtom DollarProtected = SymbolTable.getSymbol("$protected");
        public static SymbolAtom DollarThis = SymbolTable.getSymbol("$this");
        public static SymbolAtom FieldSymbol = SymbolTable.getSymbol("field");
        public static SymbolAtom GetHandle = SymbolTable.getSymbol("get-handle");
        public static SymbolAtom CurrentStatement = SymbolTable.getSymbol("*current-statement*");
        public static SymbolAtom DollarFieldsDecl = SymbolTable.getSymbol("$fields-decl");
        public static SymbolAtom WhileMarker = SymbolTable.getSymbol("%while");
        public static SymbolAtom S0 = SymbolTable.getSymbol("s0");
        public static SymbolAtom TryToContractOperation = SymbolTable.getSymbol("try-to-contract-operation");
        public static SymbolAtom Operator = SymbolTable.getSymbol("operator");
        public static SymbolAtom PlusAssignMarker = SymbolTable.getSymbol("%+=");
        public static SymbolAtom VjNumericType = SymbolTable.getSymbol("vj-numeric-type");
        public static SymbolAtom MinusAssignMarker = SymbolTable.getSymbol("%-=");
        public static SymbolAtom MultiplyAssignMarker = SymbolTable.getSymbol("%*=");
        public static SymbolAtom DivideAssignMarker = SymbolTable.getSymbol("%/=");
        public static SymbolAtom ModuloAssignMarker = SymbolTable.getSymbol("%%=");
        public static SymbolAtom LeftShiftAssignMarker = SymbolTable.getSymbol("%<<=");
        public static SymbolAtom RightShiftAssignMarker = SymbolTable.getSymbol("%>>=");
        public static SymbolAtom Indexes = SymbolTable.getSymbol("indexes");
        public static SymbolAtom BitXorMarker = SymbolTable.getSymbol("%bit-xor");
        public static SymbolAtom NewIndexes = SymbolTable.getSymbol("new-indexes");
        public static SymbolAtom NullMarker = SymbolTable.getSymbol("%null");
        public static SymbolAtom Op = SymbolTable.getSymbol("op");
        /// <summary>
        /// The pre- and post- literals put the operator after "pre" or "pos" ("%pre--", "%pos++").
        /// The bare "%++" and "%--" at the end of the table are separate symbols.
        /// </summary>
        public static SymbolAtom PreDecrementMarker = SymbolTable.getSymbol("%pre--");
        public static SymbolAtom PreIncrementMarker = SymbolTable.getSymbol("%pre++");
        /// <summary>
        /// The literal spells "%pos--", so searching strings for "post" won't find this entry even
        /// though the field name has it.
        /// </summary>
        public static SymbolAtom PostDecrementMarker = SymbolTable.getSymbol("%pos--");
        public static SymbolAtom PostIncrementMarker = SymbolTable.getSymbol("%pos++");
        public static SymbolAtom ForceType = SymbolTable.getSymbol("force-type");
        public static SymbolAtom SuppOrderedMap = SymbolTable.getSymbol("supp-orderedmap");
        public static SymbolAtom Name = SymbolTable.getSymbol("name");
        public static SymbolAtom RightType = SymbolTable.getSymbol("right-type");
        public static SymbolAtom Bag = SymbolTable.getSymbol("bag");
        public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
        public static SymbolAtom SuppTypeSupport = SymbolTable.getSymbol("supp-typesupport");
        public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
        public static SymbolAtom CastFunctionName = SymbolTable.getSymbol("cast-function-name");
        public static SymbolAtom NewVar = SymbolTable.getSymbol("new-var");
        public static SymbolAtom YSymbol = SymbolTable.getSymbol("y");
        public static SymbolAtom NotFound = SymbolTable.getSymbol("not-found");
        public static SymbolAtom DollarUnresolved = SymbolTable.getSymbol("$unresolved");
        public static SymbolAtom DollarObject = SymbolTable.getSymbol("$object");
        public static SymbolAtom DefaultMarker = SymbolTable.getSymbol("%default");
        public static SymbolAtom Result = SymbolTable.getSymbol("result");
        public static SymbolAtom ValInArrayMarker = SymbolTable.getSymbol("%valinarray");
        public static SymbolAtom OutParamMarker = SymbolTable.getSymbol("%out-param");
        public static SymbolAtom Epair = SymbolTable.getSymbol("epair");
        /// <summary>
        /// This literal differs from CharValue's "$char-value" both by the missing "$" and by the
        /// "-&gt;string" suffix. They are unrelated symbols.
        /// </summary>
        public static SymbolAtom CharValueToString = SymbolTable.getSymbol("char-value->string");
        public static SymbolAtom S2 = SymbolTable.getSymbol("s2");
        public static SymbolAtom S1 = SymbolTable.getSymbol("s1");
        public static SymbolAtom IsVariableString = SymbolTable.getSymbol("is-variable-string?");
        public static SymbolAtom RSymbol = SymbolTable.getSymbol("r");
        public static SymbolAtom WriteDebug = SymbolTable.getSymbol("write-debug");
        public static SymbolAtom ConstructorName = SymbolTable.getSymbol("constructor-name");
        public static SymbolAtom OpResult = SymbolTable.getSymbol("op-res");
        public static SymbolAtom DollarDouble = SymbolTable.getSymbol("$double");
        public static SymbolAtom CastRelationalOperator = SymbolTable.getSymbol("cast-relational-operator");
        public static SymbolAtom BlankLineMarker = SymbolTable.getSymbol("%blank-line");
        public static SymbolAtom AddSupport = SymbolTable.getSymbol("add-support");
        public static SymbolAtom TempBlockMarker = SymbolTable.getSymbol("%temp-block");
        public static SymbolAtom StatementsControl = SymbolTable.getSymbol("*statements-control*");
        public static SymbolAtom SameLineMarker = SymbolTable.getSymbol("%same-line");
        public static SymbolAtom CommentStartMarker = SymbolTable.getSymbol("%/*");
        public static SymbolAtom OSymbol = SymbolTable.getSymbol("o");
        public static SymbolAtom IdSymbol = SymbolTable.getSymbol("id");
        public static SymbolAtom MethodMarker = SymbolTable.getSymbol("%method");
        public static SymbolAtom Rest = SymbolTable.getSymbol("rest");
        /// <summary>
        /// The field is named Backslash but its literal is "bslash", so a search for the field name
        /// won't find the text passed to getSymbol.
        /// </summary>
        public static SymbolAtom Backslash = SymbolTable.getSymbol("bslash");
        public static SymbolAtom Str1 = SymbolTable.getSymbol("str1");
        public static SymbolAtom FalseMarker = SymbolTable.getSymbol("%false");
        public static SymbolAtom TargetType = SymbolTable.getSymbol("target-type");
        public static SymbolAtom TSymbol = SymbolTable.getSymbol("t");
        public static SymbolAtom AddPreStats = SymbolTable.getSymbol("add-pre-stats");
        public static SymbolAtom Stats = SymbolTable.getSymbol("stats");
        public static SymbolAtom ContinueMarker = SymbolTable.getSymbol("%continue");
        public static SymbolAtom Params = SymbolTable.getSymbol("params");
        public static SymbolAtom PSymbol = SymbolTable.getSymbol("p");
        public static SymbolAtom ASymbol = SymbolTable.getSymbol("a");
        public static SymbolAtom DollarVoid = SymbolTable.getSymbol("$void");
        public static SymbolAtom BreakMarker = SymbolTable.getSymbol("%break");
        public static SymbolAtom NullStatementMarker = SymbolTable.getSymbol("%null-statement");
        public static SymbolAtom GetSupportClassName = SymbolTable.getSymbol("get-support-classname");
        public static SymbolAtom ReturnMarker = SymbolTable.getSymbol("%return");
        public static SymbolAtom UpgradeTodoMarker = SymbolTable.getSymbol("%upgrade-todo");
        public static SymbolAtom TrueMarker = SymbolTable.getSymbol("%true");
        public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
        public static SymbolAtom Elements = SymbolTable.getSymbol("elements");
        public static SymbolAtom LineCommentMarker = SymbolTable.getSymbol("%//");
        public static SymbolAtom SSymbol = SymbolTable.getSymbol("s");
        public static SymbolAtom Wd = SymbolTable.getSymbol("wd");
        public static SymbolAtom Integer = SymbolTable.getSymbol("integer");
        public static SymbolAtom IncrementMarker = SymbolTable.getSymbol("%++");
        /// <summary>
        /// This is the last initializer to run. A new field added below it is initialized after all
        /// the others, and since its getSymbol call then runs last, any failure in it still blocks
        /// use of the whole type.
        /// </summary>
        public static SymbolAtom DecrementMarker = SymbolTable.getSymbol("%--");
    }
}
