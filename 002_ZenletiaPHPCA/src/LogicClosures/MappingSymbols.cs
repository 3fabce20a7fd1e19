/*
 * Holds a fixed set of runtime symbol atoms as public static fields. Each atom is obtained once by
 * passing a literal name to SymbolTable.getSymbol during the class's static initialization. Other
 * code refers to a symbol through its field rather than repeating the string, so each initializer
 * is the one place that name is spelled. No initializer reads another field, so their textual
 * order does not change any result. The class has no instance state, and its constructor creates
 * empty instances only.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
namespace Zenletia.PHPCA.LogicClosures {
    /// <summary>
    /// Serialization covers instance fields only. Every field here is static, so a serialized
    /// MappingSymbols carries no symbol data, and after deserialization code still reads the static
    /// fields already set up in the current process.
    /// </summary>
    [Serializable()]
    public class MappingSymbols
    {
/// <summary>
/// There is no explicit static constructor, so C# marks the type beforefieldinit: these
/// initializers run some time before the first static field is read, not at a fixed moment. If any
/// getSymbol call throws, the runtime raises TypeInitializationException, and every later access to
/// any field of this class fails the same way.
/// </summary>
public static SymbolAtom MethodKeyString = SymbolTable.getSymbol("method-key-string");
/// <summary>
/// The fields are public and not readonly, so any code can assign a different atom to one of them.
/// Every later reader then sees that atom, because all callers share the single static slot.
/// </summary>
public static SymbolAtom GetSingleMap = SymbolTable.getSymbol("get-single-map");
public static SymbolAtom GetExtensibilityMapRec = SymbolTable.getSymbol("get-extensibility-map-rec");
public static SymbolAtom GetExtensibilityMap = SymbolTable.getSymbol("get-extensibility-map");
public static SymbolAtom FirstTypeHandle = SymbolTable.getSymbol("first-type-handle");
public static SymbolAtom RestTypeHandles = SymbolTable.getSymbol("rest-type-handles");
/// <summary>
/// The string is passed exactly as written, including its leading dollar sign. The field name's
/// "Symbol" suffix does not appear in the string.
/// </summary>
public static SymbolAtom ParenthesisSymbol = SymbolTable.getSymbol("$parenthesis");
public static SymbolAtom MapFunction = SymbolTable.getSymbol("map-function");
public static SymbolAtom ParentHandle = SymbolTable.getSymbol("parent-handle");
public static SymbolAtom InterfaceHandles = SymbolTable.getSymbol("interface-handles");
/// <summary>
/// The trailing question mark is part of the string. IsParentNotMap holds "is-parent-notmap?" and
/// IsNotMap holds "is-not-map?", which are different strings, so taking the wrong field references
/// a different symbol.
/// </summary>
public static SymbolAtom ParentsMapIsNotMap = SymbolTable.getSymbol("parents-map-is-notmap?");
/// <summary>
/// This string starts with two dollar signs, while ParenthesisSymbol's starts with one.
/// </summary>
public static SymbolAtom ParamListSymbol = SymbolTable.getSymbol("$$param-list");
public static SymbolAtom CompleteNameLeftSide = SymbolTable.getSymbol("complete-name-left-side");
public static SymbolAtom LeftSideMapFunction = SymbolTable.getSymbol("left-side-map-function");
public static SymbolAtom ClassTypeExpression = SymbolTable.getSymbol("class-type-expression");
/// <summary>
/// This string is wrapped in asterisks and includes "current". Its partner
/// OldMapCompleteNameWithAllInfo holds "old-map-complete-name-with-all-info", which has neither the
/// asterisks nor "current".
/// </summary>
public static SymbolAtom CurrentMapCompleteNameWithAllInfo = SymbolTable.getSymbol("*current-map-complete-name-with-all-info*");
public static SymbolAtom UpdateApiMappingCounter = SymbolTable.getSymbol("update-api-mapping-counter");
/// <summary>
/// The five counter fields hold five distinct strings. Two are asterisk-wrapped: "*maps-counter*"
/// and "*maps-counter-with-context*". The other three are "map-hits-counter",
/// "maps-counter-with-context-key" and "map-hits-counter-with-context". Note the singular "map" in
/// the hits names against the plural "maps" in the others.
/// </summary>
public static SymbolAtom MapHitsCounter = SymbolTable.getSymbol("map-hits-counter");
public static SymbolAtom MapsCounter = SymbolTable.getSymbol("*maps-counter*");
public static SymbolAtom MapsCounterWithContextKey = SymbolTable.getSymbol("maps-counter-with-context-key");
public static SymbolAtom MapHitsCounterWithContext = SymbolTable.getSymbol("map-hits-counter-with-context");
public static SymbolAtom MapsCounterWithContext = SymbolTable.getSymbol("*maps-counter-with-context*");
/// <summary>
/// MtMap, MtMap2, MtMap3 and MtMap4 hold "mt+map", "mt+map2", "mt+map3" and "mt+map4". The number
/// is part of the string, and the plus sign is kept as written.
/// </summary>
public static SymbolAtom MtMap4 = SymbolTable.getSymbol("mt+map4");
public static SymbolAtom OldCurrentStmtBeingMapped = SymbolTable.getSymbol("old-current-stmt-being-mapped");
public static SymbolAtom CurrentStmtBeingMapped = SymbolTable.getSymbol("*current-stmt-being-mapped*");
public static SymbolAtom TmpCompleteName = SymbolTable.getSymbol("tmp-complete-name");
public static SymbolAtom AliasCompleteName = SymbolTable.getSymbol("*alias-complete-name*");
/// <summary>
/// IsNotFromUser, IsFromUser, StIsFromUser and FromUser hold four different strings. The spellings
/// differ in prefix and in the trailing question mark, so they do not stand in for one another.
/// </summary>
public static SymbolAtom IsNotFromUser = SymbolTable.getSymbol("is-not-from-user");
public static SymbolAtom Name = SymbolTable.getSymbol("name");
public static SymbolAtom OldCurrentSourceMappingCompleteName = SymbolTable.getSymbol("old-current-source-mapping-complete-name");
public static SymbolAtom OldCurrentSourceMappingContextClassification = SymbolTable.getSymbol("old-current-source-mapping-context-classification");
public static SymbolAtom MapDefinedAtUserLevel = SymbolTable.getSymbol("map-defined-at-user-level?");
/// <summary>
/// XSymbol, YSymbol, ESymbol, TSymbol, PSymbol, OSymbol, SSymbol and MSymbol each hold a one-letter
/// lowercase string. The field name adds the "Symbol" suffix to that letter.
/// </summary>
public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
public static SymbolAtom YSymbol = SymbolTable.getSymbol("y");
public static SymbolAtom TheMapFunction = SymbolTable.getSymbol("the-map-function");
public static SymbolAtom MapFunc = SymbolTable.getSymbol("map-func");
public static SymbolAtom UserLevel = SymbolTable.getSymbol("user-level?");
public static SymbolAtom MethodOverrided = SymbolTable.getSymbol("method-overrided?");
public static SymbolAtom IsParentNotMap = SymbolTable.getSymbol("is-parent-notmap?");
public static SymbolAtom ParentMap = SymbolTable.getSymbol("parent-map");
public static SymbolAtom InternalNotMap = SymbolTable.getSymbol("internal-not-map");
public static SymbolAtom CustomNotMap = SymbolTable.getSymbol("custom-not-map");
public static SymbolAtom ErrorCode = SymbolTable.getSymbol("error-code");
public static SymbolAtom MtMap3 = SymbolTable.getSymbol("mt+map3");
public static SymbolAtom MtMap2 = SymbolTable.getSymbol("mt+map2");
public static SymbolAtom Res1 = SymbolTable.getSymbol("res1");
/// <summary>
/// JokerEnvironment1 and JokerEnvironment2 differ only by their final digit inside the asterisks.
/// </summary>
public static SymbolAtom JokerEnvironment1 = SymbolTable.getSymbol("*joker-environment1*");
public static SymbolAtom JokerEnvironment2 = SymbolTable.getSymbol("*joker-environment2*");
public static SymbolAtom AliasesTable = SymbolTable.getSymbol("*aliases-table*");
public static SymbolAtom RefExt = SymbolTable.getSymbol("ref-ext");
/// <summary>
/// PercentJoker and DollarJoker differ only in the leading character. In field names, "Percent" and
/// "Dollar" stand for the "%" and "$" that begin the string.
/// </summary>
public static SymbolAtom PercentJoker = SymbolTable.getSymbol("%joker");
public static SymbolAtom DollarJoker = SymbolTable.getSymbol("$joker");
public static SymbolAtom SpecialMapsEnv = SymbolTable.getSymbol("*special-maps-env*");
public static SymbolAtom HeaderLocation = SymbolTable.getSymbol("header-location");
public static SymbolAtom ESymbol = SymbolTable.getSymbol("e");
/// <summary>
/// Plus holds "+" and PercentPlus holds "%+". Likewise, Minus holds "-" and PercentMinus holds
/// "%-". Each pair is two separate symbols.
/// </summary>
public static SymbolAtom Plus = SymbolTable.getSymbol("+");
public static SymbolAtom Result = SymbolTable.getSymbol("result");
public static SymbolAtom GetMap = SymbolTable.getSymbol("get-map");
/// <summary>
/// Four fields hold "ids-…-upper-context-token" strings, for constructor, method, field and class.
/// The class one is declared further down, at IdsClassUpperContextToken.
/// </summary>
public static SymbolAtom IdsConstructorUpperContextToken = SymbolTable.getSymbol("ids-constructor-upper-context-token");
public static SymbolAtom IdsMethodUpperContextToken = SymbolTable.getSymbol("ids-method-upper-context-token");
public static SymbolAtom IdsFieldUpperContextToken = SymbolTable.getSymbol("ids-field-upper-context-token");
public static SymbolAtom ConstructorName = SymbolTable.getSymbol("constructor-name");
public static SymbolAtom PercentPlus = SymbolTable.getSymbol("%+");
public static SymbolAtom ParamListToString = SymbolTable.getSymbol("param-list->string");
public static SymbolAtom Epair = SymbolTable.getSymbol("epair");
public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
public static SymbolAtom GetHandle = SymbolTable.getSymbol("get-handle");
/// <summary>
/// S2 is declared before S1. Because initializers are independent, this order has no effect.
/// </summary>
public static SymbolAtom S2 = SymbolTable.getSymbol("s2");
public static SymbolAtom S1 = SymbolTable.getSymbol("s1");
public static SymbolAtom PercentMinus = SymbolTable.getSymbol("%-");
public static SymbolAtom Minus = SymbolTable.getSymbol("-");
/// <summary>
/// GreaterThan holds "&gt;" alone. Arrow holds the two-character string "-&gt;".
/// </summary>
public static SymbolAtom GreaterThan = SymbolTable.getSymbol(">");
public static SymbolAtom ThisSymbol = SymbolTable.getSymbol("$this");
public static SymbolAtom WriteDebug = SymbolTable.getSymbol("write-debug");
public static SymbolAtom Post = SymbolTable.getSymbol("post");
public static SymbolAtom Path = SymbolTable.getSymbol("path");
/// <summary>
/// DollarCall holds "$call" and PercentCall holds "%call", which are different strings. The "$" and
/// "%" families repeat the same pattern for "=", "id" and "dot".
/// </summary>
public static SymbolAtom DollarCall = SymbolTable.getSymbol("$call");
public static SymbolAtom IdsClassUpperContextToken = SymbolTable.getSymbol("ids-class-upper-context-token");
public static SymbolAtom DollarAssign = SymbolTable.getSymbol("$=");
public static SymbolAtom Exp = SymbolTable.getSymbol("exp");
public static SymbolAtom FullName = SymbolTable.getSymbol("full-name");
public static SymbolAtom PercentCall = SymbolTable.getSymbol("%call");
public static SymbolAtom PercentParam = SymbolTable.getSymbol("%param");
public static SymbolAtom DollarAt = SymbolTable.getSymbol("$@");
public static SymbolAtom IsNotMap = SymbolTable.getSymbol("is-not-map?");
public static SymbolAtom Result2 = SymbolTable.getSymbol("result2");
/// <summary>
/// GetTypeSymbol holds "get-type", while GetTypeName holds "get-type-name", TypeName holds
/// "type-name" and TypeSymbol holds "type". These are four distinct strings.
/// </summary>
public static SymbolAtom GetTypeSymbol = SymbolTable.getSymbol("get-type");
public static SymbolAtom CompleteName = SymbolTable.getSymbol("complete-name");
public static SymbolAtom GetLeftSide = SymbolTable.getSymbol("get-left-side");
public static SymbolAtom TSymbol = SymbolTable.getSymbol("t");
public static SymbolAtom LeftSide = SymbolTable.getSymbol("left-side");
public static SymbolAtom RightSide = SymbolTable.getSymbol("right-side");
public static SymbolAtom AddPreStats = SymbolTable.getSymbol("add-pre-stats");
public static SymbolAtom Count = SymbolTable.getSymbol("count");
public static SymbolAtom Res = SymbolTable.getSymbol("res");
public static SymbolAtom EnableInhibitRequests = SymbolTable.getSymbol("enable-inhibit-requests");
public static SymbolAtom PSymbol = SymbolTable.getSymbol("p");
public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("type");
/// <summary>
/// The string is spelled "old-class-being-maped", with one "p". ClassBeingMapped holds
/// "*class-being-mapped*", with two, so the pair does not match character for character apart from
/// the prefix and asterisks.
/// </summary>
public static SymbolAtom OldClassBeingMapped = SymbolTable.getSymbol("old-class-being-maped");
public static SymbolAtom SetInsideJokerStatement = SymbolTable.getSymbol("set-inside-joker-statement");
public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
/// <summary>
/// The "st+" prefix is part of the string. StGetParent, StIsFromUser and StGetCompleteName
/// therefore name symbols distinct from the unprefixed GetParent, IsFromUser and GetCompleteName.
/// </summary>
public static SymbolAtom StGetMethodHandle = SymbolTable.getSymbol("st+get-method-handle");
public static SymbolAtom OldMapCompleteNameWithAllInfo = SymbolTable.getSymbol("old-map-complete-name-with-all-info");
public static SymbolAtom StGetParent = SymbolTable.getSymbol("st+get-parent");
public static SymbolAtom GetNewVar = SymbolTable.getSymbol("get-new-var");
public static SymbolAtom StIsFromUser = SymbolTable.getSymbol("st+is-from-user?");
public static SymbolAtom StringDowncase = SymbolTable.getSymbol("string-downcase");
/// <summary>
/// CurrentClass holds the asterisk-wrapped "*current-class*". CurrentClassName holds
/// "current-class" without asterisks.
/// </summary>
public static SymbolAtom CurrentClass = SymbolTable.getSymbol("*current-class*");
public static SymbolAtom DollarNew = SymbolTable.getSymbol("$new");
public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
public static SymbolAtom InsideFunction = SymbolTable.getSymbol("*inside-function*");
public static SymbolAtom SetContextClassification = SymbolTable.getSymbol("set-context-classification");
/// <summary>
/// PercentAssign holds "%=", and DollarAssign holds "$=". PercentPlusAssign and PercentMinusAssign
/// hold "%+=" and "%-=".
/// </summary>
public static SymbolAtom PercentAssign = SymbolTable.getSymbol("%=");
public static SymbolAtom StringSymbol = SymbolTable.getSymbol("string");
public static SymbolAtom St = SymbolTable.getSymbol("*st*");
public static SymbolAtom ChangeExtensions = SymbolTable.getSymbol("change-extensions");
public static SymbolAtom MethodName = SymbolTable.getSymbol("method-name");
public static SymbolAtom LogmMemberNotSup1000 = SymbolTable.getSymbol("logm-member-not-sup-1000");
public static SymbolAtom PercentId = SymbolTable.getSymbol("%id");
public static SymbolAtom PercentDot = SymbolTable.getSymbol("%dot");
public static SymbolAtom VjExpression = SymbolTable.getSymbol("vj-expression");
public static SymbolAtom DollarId = SymbolTable.getSymbol("$id");
public static SymbolAtom DollarMethodDecl = SymbolTable.getSymbol("$method-decl");
/// <summary>
/// The field name puts "Is" first, but the string is "null?" with a trailing question mark. IsEqual
/// and "equal?" follow the same pattern.
/// </summary>
public static SymbolAtom IsNull = SymbolTable.getSymbol("null?");
public static SymbolAtom PercentPlusAssign = SymbolTable.getSymbol("%+=");
public static SymbolAtom PercentMinusAssign = SymbolTable.getSymbol("%-=");
public static SymbolAtom DisableInhibitRequests = SymbolTable.getSymbol("disable-inhibit-requests");
public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
public static SymbolAtom IsBuiltin = SymbolTable.getSymbol("is-builtin?");
public static SymbolAtom Right = SymbolTable.getSymbol("right");
public static SymbolAtom Arrow = SymbolTable.getSymbol("->");
public static SymbolAtom CalcType = SymbolTable.getSymbol("calc-type");
public static SymbolAtom RefToCompleteNameStringInfo = SymbolTable.getSymbol("ref->complete-name-string-info");
public static SymbolAtom ExpressionName = SymbolTable.getSymbol("expression-name");
public static SymbolAtom OSymbol = SymbolTable.getSymbol("o");
public static SymbolAtom Tl = SymbolTable.getSymbol("tl");
public static SymbolAtom Indexes = SymbolTable.getSymbol("indexes");
public static SymbolAtom Context = SymbolTable.getSymbol("context");
public static SymbolAtom FromUser = SymbolTable.getSymbol("from-user?");
public static SymbolAtom ContextClassification = SymbolTable.getSymbol("context-classification");
public static SymbolAtom ParametersList = SymbolTable.getSymbol("parameters-list");
public static SymbolAtom MakeHandle = SymbolTable.getSymbol("make-handle");
public static SymbolAtom CalcHandle = SymbolTable.getSymbol("calc-handle");
public static SymbolAtom Temp = SymbolTable.getSymbol("temp");
public static SymbolAtom StGetVarHandle = SymbolTable.getSymbol("st+get-var-handle");
public static SymbolAtom GetParent = SymbolTable.getSymbol("get-parent");
public static SymbolAtom IsFromUser = SymbolTable.getSymbol("is-from-user?");
public static SymbolAtom SetParametersList = SymbolTable.getSymbol("set-parameters-list");
public static SymbolAtom DollarDot = SymbolTable.getSymbol("$dot");
public static SymbolAtom Classification = SymbolTable.getSymbol("classification");
public static SymbolAtom MtMap = SymbolTable.getSymbol("mt+map");
/// <summary>
/// DollarArrayAccess holds "$array-access", and DollarCharValue holds "$char-value". The hyphen
/// inside each string is kept as written.
/// </summary>
public static SymbolAtom DollarArrayAccess = SymbolTable.getSymbol("$array-access");
public static SymbolAtom AppendNames = SymbolTable.getSymbol("append-names");
public static SymbolAtom Letter = SymbolTable.getSymbol("letter");
public static SymbolAtom MtLastMapStatus = SymbolTable.getSymbol("mt+last-map-status");
public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
public static SymbolAtom SetHandle = SymbolTable.getSymbol("set-handle");
public static SymbolAtom SearchExtReference = SymbolTable.getSymbol("search-ext-reference");
public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
public static SymbolAtom Ref = SymbolTable.getSymbol("ref");
public static SymbolAtom Trans = SymbolTable.getSymbol("trans");
public static SymbolAtom Str = SymbolTable.getSymbol("str");
public static SymbolAtom Handle = SymbolTable.getSymbol("handle");
public static SymbolAtom Value = SymbolTable.getSymbol("value");
public static SymbolAtom StatementsControl = SymbolTable.getSymbol("*statements-control*");
public static SymbolAtom Else = SymbolTable.getSymbol("else");
public static SymbolAtom CurrentMethod = SymbolTable.getSymbol("*current-method*");
public static SymbolAtom Url = SymbolTable.getSymbol("url");
public static SymbolAtom Key = SymbolTable.getSymbol("key");
public static SymbolAtom Eval = SymbolTable.getSymbol("eval");
public static SymbolAtom GetCompleteName = SymbolTable.getSymbol("get-complete-name");
public static SymbolAtom LookupFunction = SymbolTable.getSymbol("lookup-function");
public static SymbolAtom Index = SymbolTable.getSymbol("index");
public static SymbolAtom AddReference = SymbolTable.getSymbol("add-reference");
/// <summary>
/// Puthash and Gethash hold "puthash" and "gethash", each written as one lowercase word.
/// </summary>
public static SymbolAtom Puthash = SymbolTable.getSymbol("puthash");
public static SymbolAtom Gethash = SymbolTable.getSymbol("gethash");
public static SymbolAtom GetExpType = SymbolTable.getSymbol("get-exp-type");
/// <summary>
/// This string starts with "%". DollarCast holds "$cast", a different symbol.
/// </summary>
public static SymbolAtom PercentGeneratedCastCs = SymbolTable.getSymbol("%generated-cast-cs");
public static SymbolAtom DollarCast = SymbolTable.getSymbol("$cast");
public static SymbolAtom Params = SymbolTable.getSymbol("params");
public static SymbolAtom NotMap = SymbolTable.getSymbol("not-map");
public static SymbolAtom CurrentClassName = SymbolTable.getSymbol("current-class");
public static SymbolAtom NewHandle = SymbolTable.getSymbol("new-handle");
public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
public static SymbolAtom Clone = SymbolTable.getSymbol("clone");
public static SymbolAtom DollarCharValue = SymbolTable.getSymbol("$char-value");
public static SymbolAtom SSymbol = SymbolTable.getSymbol("s");
public static SymbolAtom PercentObject = SymbolTable.getSymbol("%object");
public static SymbolAtom IsEqual = SymbolTable.getSymbol("equal?");
public static SymbolAtom PrintWarningExt = SymbolTable.getSymbol("print-warning-ext");
public static SymbolAtom StGetParamType = SymbolTable.getSymbol("st+get-param-type");
public static SymbolAtom Wd = SymbolTable.getSymbol("wd");
/// <summary>
/// This is the "st+" form. GetCompleteName holds "get-complete-name", CompleteName holds
/// "complete-name" and TmpCompleteName holds "tmp-complete-name", all separate strings.
/// </summary>
public static SymbolAtom StGetCompleteName = SymbolTable.getSymbol("st+get-complete-name");
public static SymbolAtom CurrentSourceMappingCompleteName = SymbolTable.getSymbol("*current-source-mapping-complete-name*");
public static SymbolAtom CurrentSourceMappingContextClassification = SymbolTable.getSymbol("*current-source-mapping-context-classification*");
public static SymbolAtom MSymbol = SymbolTable.getSymbol("m");
public static SymbolAtom TypeHandle = SymbolTable.getSymbol("type-handle");
public static SymbolAtom MapsNewVar = SymbolTable.getSymbol("maps-new-var");
public static SymbolAtom EnclosingInstanceSequence = SymbolTable.getSymbol("enclosinginstance-sequence");
public static SymbolAtom ExtractRef = SymbolTable.getSymbol("extract-ref");
public static SymbolAtom Blk = SymbolTable.getSymbol("blk");
/// <summary>
/// This asterisk-wrapped string is the current counterpart of OldClassBeingMapped. The two names
/// use different spellings of "mapped".
/// </summary>
public static SymbolAtom ClassBeingMapped = SymbolTable.getSymbol("*class-being-mapped*");
public static SymbolAtom AddReferences = SymbolTable.getSymbol("add-references");
public static SymbolAtom CheckHash = SymbolTable.getSymbol("checkhash");
public static SymbolAtom ReferencesSpec = SymbolTable.getSymbol("*references-spec*");
public static SymbolAtom UsingExtensibility = SymbolTable.getSymbol("*using-extensibility*");
public static SymbolAtom RefName = SymbolTable.getSymbol("ref-name");
public static SymbolAtom GetMapParamType = SymbolTable.getSymbol("get-map-param-type");
public static SymbolAtom Pos = SymbolTable.getSymbol("pos");
public static SymbolAtom ParamName = SymbolTable.getSymbol("param-name");
public static SymbolAtom GetCastedResult = SymbolTable.getSymbol("get-casted-result");
public static SymbolAtom LeftId = SymbolTable.getSymbol("left-id");
public static SymbolAtom SourceParams = SymbolTable.getSymbol("source-params");
public static SymbolAtom IdNoRen = SymbolTable.getSymbol("id-no-ren");
/// <summary>
/// Like the other fields, this is initialized independently of all others, so a field can be added
/// at the end without affecting existing ones.
/// </summary>
public static SymbolAtom GetMapsCounterKeyInfo = SymbolTable.getSymbol("get-maps-counter-key-info");
public static SymbolAtom CurrentType = SymbolTable.getSymbol("current-type");
public static SymbolAtom GetTypeName = SymbolTable.getSymbol("get-type-name");
public static SymbolAtom Parent = SymbolTable.getSymbol("parent");
public static SymbolAtom Pre = SymbolTable.getSymbol("pre");
public static SymbolAtom ParamsTypesString = SymbolTable.getSymbol("params-types-string");
/// <summary>
/// Every member is static, so callers reach the symbols through the class name without constructing
/// an instance. An instance made here holds no data.
/// </summary>
public MappingSymbols()
{
}
    }
}
