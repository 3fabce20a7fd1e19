/*
 * Fetches a fixed set of symbol atoms from the Kablok runtime's SymbolTable.getSymbol, one per
 * name, and keeps each one in a public static field so other code can use the field instead of
 * looking up the name again. Every field is set by its own initializer when the type initializer
 * runs, in the order the fields are written. Nothing in the class reads the fields or changes them
 * afterwards. The only other member is an empty parameterless constructor, so an instance holds no
 * state of its own. Several names differ only by a prefix, a suffix or a hyphen, so each field
 * should be matched to its quoted text rather than to its C# name.
 */
namespace Zenletia.PHPCA.Closures6 {
    /// <summary>
    /// The attribute applies to instances only. Static fields are never part of an instance's
    /// serialized state, and the class declares no instance fields, so a serialized
    /// WellKnownSymbols carries no data. Any process that uses the class gets its atoms from its
    /// own getSymbol calls when the type initializer runs there.
    /// </summary>
    [System.Serializable]
    public class WellKnownSymbols {
        /// <summary>
        /// Static initializers run in the order they are written, so this is the first name passed
        /// to getSymbol and DollarNewArray is the last. With no static constructor, the runtime may
        /// run them at any time before the first static field is read. If any call throws, the type
        /// initializer fails, and every later access to any field here throws
        /// TypeInitializationException. The number at the end of the field name is copied from the
        /// symbol text unchanged.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InconsistentRef1013 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("inconsistent-ref-1013");
        /// <summary>
        /// The text "$?" starts a run of names beginning with "$". Several of them, such as
        /// "$object", "$dot", "$::", "$ref", "$array-access" and "$map-variable-params", have a
        /// twin in this class with "%" in place of "$". Each twin has its own field and its own
        /// getSymbol call, so code must pick the prefix it means.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarQuestion = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$?");
        /// <summary>
        /// None of these fields is readonly. An assignment to one of them anywhere in the program
        /// replaces the atom that every later reader gets, so the initializers here only decide the
        /// starting values.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarParent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$parent");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForceType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("force-type");
        /// <summary>
        /// The text "%::" is the "%" twin of "$::", which DollarScope holds further down.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%::");
        /// <summary>
        /// "&amp;function" and "&amp;id" (AmpersandId) are the only names here that begin with
        /// "&amp;".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpersandFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("&function");
        /// <summary>
        /// "funtype" and "funtypederef" (FunTypeDeref) are separate names with separate fields; one
        /// is not derived from the other here.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FunType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("funtype");
        /// <summary>
        /// Four spellings share this stem: "left-side" here, "new-left-side", "leftsidetype" with
        /// no hyphens, and "*assignment-left-side*" wrapped in asterisks. Each goes to getSymbol as
        /// its own string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSide = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left-side");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dynamic = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dynamic");
        /// <summary>
        /// Four fields name an "id" with different leading marks: "%id" here, "$id" in DollarId,
        /// "&amp;id" in AmpersandId and plain "id" in Id.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentId = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
        /// <summary>
        /// Holds the atom for the one-letter text "x". The short fields X, Y, P, V, S, A, B, S0,
        /// Tl, Me and Id are their symbol text in upper case, or starting with a capital.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom X = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Y = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("y");
        /// <summary>
        /// The field name adds "Keyword", but the text is the plain word "type" with no colon in
        /// front.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type");
        /// <summary>
        /// The text ":!" is one of nine names here that begin with a colon. The others are
        /// ":string", ":instance", ":empty", ":boolean", ":+", ":array", ":integer" and ":rest".
        /// Most of those fields end in Tag, but this one is named BangKeyword.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BangKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":!");
        /// <summary>
        /// "$unresolved" and "unresolved" (Unresolved) differ only by the leading "$" and are held
        /// separately.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarUnresolved = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarObject = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$object");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarId = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
        /// <summary>
        /// "myself", "self", "tself", "me" and "mytype" are five distinct names, each in its own
        /// field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Myself = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myself");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Name = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarArray = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array");
        /// <summary>
        /// The text runs its words together in lower case with no hyphens, as do "mydotscope",
        /// "callxoperator", "gettypeclassframe", "gettyperkey" and "setowner". The field names
        /// split those words, but the strings do not.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetAncestorForMember = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getancestorformember");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Deref = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("deref");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyDotScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mydotscope");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetTypeClassFrame = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("gettypeclassframe");
        /// <summary>
        /// This is one of ten names wrapped in asterisks. The others are "*st*",
        /// "*current-class-ref*", "*processing-sub?*", "*totype*", "*tostring*", "*inside-call*",
        /// "*statements-control*", "*assignment-left-side*" and "*variant*". Only some of their
        /// fields end in Marker.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotScopeMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*dot-scope*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Result = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("result");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CompleteName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("complete-name");
        /// <summary>
        /// "*st*" is unrelated by text to the names with the "st+" prefix, such as "st+get-parent".
        /// Both kinds have fields whose names start with St.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*st*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstructorName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("constructor-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentDot = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarDot = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$dot");
        /// <summary>
        /// The "$" twin of "%::", which PercentScope holds.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$::");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Path = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("path");
        /// <summary>
        /// "general-name-correction", "dot-name-correction" and "id-name-correction" share a suffix
        /// but are three separate names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GeneralNameCorrection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("general-name-correction");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCall = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentParam = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
        /// <summary>
        /// The text "%=" is the only name here built from "%" and "=".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentAssign = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%=");
        /// <summary>
        /// The field reads "get-type". Within this class the simple name GetType resolves to this
        /// static field, not to the inherited object.GetType method. Outside the class it is
        /// reached as WellKnownSymbols.GetType.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-type");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStats = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-pre-stats");
        /// <summary>
        /// "string?", "string" and ":string" differ only by a trailing "?" or a leading colon, and
        /// each has its own field: IsString, StringKeyword and StringTag.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsString = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
        /// <summary>
        /// As with the first field, the trailing number in the field name is copied from the text
        /// "logm-member-not-sup-1000" unchanged.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmMemberNotSup1000 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-member-not-sup-1000");
        /// <summary>
        /// This is one of six names with the "st+" prefix. The others are "st+is-from-user?",
        /// "st+inherits?", "st+get-complete-name", "st+type" and "st+remove-var". The unprefixed
        /// "get-parent" and "get-complete-name" are separate names with their own fields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StGetParent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+get-parent");
        /// <summary>
        /// Three spellings exist: "st+is-from-user?" here, "from-user?" in IsFromUser and
        /// "is-from-user?" in IsFromUserCheck. The field named IsFromUser does not hold the text
        /// that begins with "is-".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StIsFromUser = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+is-from-user?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmStaticFunctionCall1011 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-static-function-call-1011");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-ref*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Self = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("self");
        /// <summary>
        /// "set-context-classification", "context-classification" and "classification" are three
        /// distinct names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetContextClassification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-context-classification");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":string");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Unresolved = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved");
        /// <summary>
        /// Most fields named Is... hold text that ends in "?" with no "is-" in front, as "null?"
        /// here does. IsConstant, IsGlobalVar and IsFromUserCheck are the ones whose text also
        /// starts with "is-".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsNull = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("null?");
        /// <summary>
        /// "totype" and the asterisk-wrapped "*totype*" are separate names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("totype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BoundTo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bound-to");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Sco = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sco");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InstanceTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":instance");
        /// <summary>
        /// "&lt;-*", "&lt;-**", "&lt;-", "-&gt;" and "$=&gt;" are five distinct arrow names held in
        /// ArrowStar, ArrowDoubleStar, LeftArrow, Arrow and DollarArrow. ArrowStar and
        /// ArrowDoubleStar differ by one trailing asterisk.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<-*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowDoubleStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<-**");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetOwner = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setowner");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProcessingSub = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*processing-sub?*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*totype*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmptyTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":empty");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Scope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("scope");
        /// <summary>
        /// Unlike the names wrapped in asterisks, "list*" has only a trailing asterisk.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ListStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Trans = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("trans");
        /// <summary>
        /// "vj-reference", "vj-names-reference" and "vj-expression" share the "vj-" prefix and are
        /// kept as they stand.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-reference");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjNamesReference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-names-reference");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("->");
        /// <summary>
        /// The true/false pairs are spread across the class rather than kept side by side.
        /// TrueExpression and FalseExpression sit together, but TrueExptype and FalseExptype,
        /// TrueType and FalseType, and TrueTypeHandle and FalseTypeHandle are placed apart.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrueExpression = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("true-expression");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FalseExpression = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("false-expression");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CalcType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("calc-type");
        /// <summary>
        /// The text is "tostring", and its field is named ToStringName. A static field named
        /// ToString would hide the inherited object.ToString method within the class. "*tostring*"
        /// is a separate name held in ToStringMarker.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tostring");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*tostring*");
        /// <summary>
        /// "bool-exptype", "exptype", "true-exptype", "false-exptype", "get-exp-type" and
        /// "type-exp?" are all distinct names. Only "get-exp-type" and "type-exp?" put a hyphen
        /// inside "exp-type" or "type-exp".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BoolExptype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bool-exptype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":boolean");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenameIfNeeded = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rename-if-needed");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrueExptype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("true-exptype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SuppOrderedMap = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-orderedmap");
        /// <summary>
        /// The text ":+" is a colon-prefixed name whose second character is "+".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":+");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrueType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("true-type");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FalseType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("false-type");
        /// <summary>
        /// Holds the atom for the two-letter text "tl".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Tl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tl");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrueTypeHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("true-type-handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FalseTypeHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("false-type-handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StInherits = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+inherits?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exptype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("exptype");
        /// <summary>
        /// The "%" twin of "$?", which DollarQuestion holds.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentQuestion = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%?");
        /// <summary>
        /// "$boolean", ":boolean" and "boolean?" are three forms of one word, held in
        /// DollarBoolean, BooleanTag and IsBoolean.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarBoolean = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$boolean");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Indexes = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("indexes");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Reference = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("reference");
        /// <summary>
        /// "handle" sits beside "make-handle", "calc-handle", "new-handle", "set-handle" and
        /// "get-handle", each a separate name.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Handle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsFromUser = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("from-user?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ContextClassification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("context-classification");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParametersList = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parameters-list");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MakeHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("make-handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CalcHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("calc-handle");
        /// <summary>
        /// "temp" and "tmp" (Tmp) are two different names with two different fields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Temp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("temp");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StGetCompleteName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+get-complete-name");
        /// <summary>
        /// "get-parent", "get-parents", "parents", "parent", "$parent", "parentbound?" and
        /// "st+get-parent" are seven distinct names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetParent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-parent");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsFromUserCheck = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-from-user?");
        /// <summary>
        /// "set-parameters-list" and "parameters-list" are separate names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetParametersList = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-parameters-list");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsConstant = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-constant?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetConstant = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-constant");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Classification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("classification");
        /// <summary>
        /// One of two names with the "mt+" prefix; the other is "mt+last-map-status".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MtMap = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mt+map");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentArrayAccess = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%array-access");
        /// <summary>
        /// "without-map-opt", "&gt;&gt;without-map" and "not-map" are three separate names. Only
        /// "&gt;&gt;without-map" begins with two greater-than signs.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WithoutMapOpt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("without-map-opt");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":array");
        /// <summary>
        /// The segment names are "cons-segment", "segment-ref", "segment-first", "empty-segment?",
        /// "segment-length", "segment-includes?", "map-segment" and "segment". They are placed
        /// apart in the class, so a search should go by text.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConsSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cons-segment");
        /// <summary>
        /// "derefcont" has no hyphen and is separate from "deref".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DerefCont = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("derefcont");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-ref");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFirst = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-first");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarArrayAccess = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array-access");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEmptySegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentLength = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-length");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+type");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewLeftSide = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-left-side");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NoWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("no-warning");
        /// <summary>
        /// The text starts with "&gt;&gt;", unlike WithoutMapOpt, whose text "without-map-opt" has
        /// no leading marks.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WithoutMapShift = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">>without-map");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MtLastMapStatus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mt+last-map-status");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstantName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("constant-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rightside = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rightside");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSideType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("leftsidetype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSideFrame = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("leftsideframe");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetTyperKey = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("gettyperkey");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetParents = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-parents");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentIncludes = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-includes?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Parents = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parents");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentNew = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%new");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%ref");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeExpQuestion = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type-exp?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideCallMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-call*");
        /// <summary>
        /// The "$" form of "%map-variable-params", which PercentMapVariableParams holds on the next
        /// line.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarMapVariableParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$map-variable-params");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentMapVariableParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%map-variable-params");
        /// <summary>
        /// Both this text and "set-variable-function?" (SetVariableFunction) end with "?", even
        /// though the second field name starts with Set.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsVariableFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("variable-function?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetVariableFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-variable-function?");
        /// <summary>
        /// Holds the atom for the one-letter text "v".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom V = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("v");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSupport = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-support");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SecureUpcase = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("secure-upcase");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentObject = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%object");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewIdName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-id-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
        /// <summary>
        /// "localbound?" and "locally-bound?" differ in spelling and hyphenation, and each has its
        /// own field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LocalBound = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("localbound?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LocallyBound = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("locally-bound?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Joint = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("joint");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StRemoveVar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+remove-var");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassname = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
        /// <summary>
        /// "tconstraint", "tclass", "tliteral" and "tself" all start with a bare "t" and no hyphen.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TConstraint = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tconstraint");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Id = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("id");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tclass");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Tmp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tmp");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCompleteName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-complete-name");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitValues = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-values");
        /// <summary>
        /// The text "$=&gt;" differs from "-&gt;" (Arrow) in both its prefix and its shaft
        /// character.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarArrow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$=>");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPostStats = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-post-stats");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignmentLeftSide = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*assignment-left-side*");
        /// <summary>
        /// "arrtype" and "elemtype" are written with no hyphens.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrtype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arrtype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCurly = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%curly");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Elemtype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("elemtype");
        /// <summary>
        /// "$new-list" and "$new-array" (DollarNewArray) are separate names; the second is the last
        /// field initialized.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarNewList = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$new-list");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjExpression = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-expression");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Value = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("value");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetExpType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-exp-type");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotNameCorrection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dot-name-correction");
        /// <summary>
        /// "append-names" is unrelated by text to "string-append", even though both contain
        /// "append".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AppendNames = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("append-names");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Conditional = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("conditional");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Params = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("params");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Csharp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("csharp");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotMap = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("not-map");
        /// <summary>
        /// Holds the atom for the one-letter text "a"; B on the next line holds "b".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom A = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("a");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom B = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TLiteral = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tliteral");
        /// <summary>
        /// The text "n-dims" is hyphenated, though its field name NDims has no separator.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NDims = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("n-dims");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FalseExptype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("false-exptype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Flat = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flat");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$ref");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TSelf = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tself");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Me = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("me");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mytype");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Clone = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clone");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-name");
        /// <summary>
        /// Holds the atom for "s"; S0 holds the separate two-character text "s0".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdNameCorrection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("id-name-correction");
        /// <summary>
        /// The text is "equal?"; the field adds the Is prefix, as other fields do for names ending
        /// in "?".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEqual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BoundKey = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("boundkey");
        /// <summary>
        /// "parentbound?", "bound?", "bound-to" and "boundkey" are four distinct names that share
        /// "bound".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParentBound = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parentbound?");
        /// <summary>
        /// "global?" and "is-global-var?" (IsGlobalVar) are separate names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsGlobal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("global?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsGlobalVar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-global-var?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Frame = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("frame");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsBoolean = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("boolean?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsVar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("var?");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-handle");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FunTypeDeref = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("funtypederef");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":integer");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s0");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Expression = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpersandId = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("&id");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsBound = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bound?");
        /// <summary>
        /// The text ends with "!", unlike the other add- names "add-pre-stats", "add-post-stats"
        /// and "add-support".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddBinding = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-binding!");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftArrow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<-");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":rest");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariantMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*variant*");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Initial = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("initial");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Parent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parent");
        /// <summary>
        /// Being the last initializer, this runs after all the others. Once it has returned, every
        /// field above holds the atom from its own getSymbol call.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarNewArray = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$new-array");
        /// <summary>
        /// The constructor sets nothing. Every field is static, so creating an instance neither
        /// fills nor refreshes them; they are set only by the type initializer.
        /// </summary>
        public WellKnownSymbols() {
        }
    }
}
