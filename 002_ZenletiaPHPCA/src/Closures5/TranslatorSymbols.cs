/*
 * Gathers a fixed set of symbol atoms as public static fields of one class, each filled by passing
 * a string literal to SymbolTable.getSymbol while the type's static fields are initialized. An
 * atom can be read through the type name, as in TranslatorSymbols.PlusOperator, without an
 * instance, since the class keeps no instance fields and its constructor does nothing. All of the
 * lookups run together, in the order the fields are written, when the runtime initializes the
 * type. None of the fields is readonly, so assigning to one replaces the atom that every later
 * reader of that field receives.
 */
namespace Zenletia.PHPCA.Closures5
{
	using System;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

	/// <summary>
	/// Class TranslatorSymbols.
	/// </summary>
	[Serializable]
	public class TranslatorSymbols
	{
		/// <summary>
		/// Field initializers run top to bottom during type initialization. With no static
		/// constructor declared, the runtime may run them at any point up to the first access of a
		/// static field, so SymbolTable must already be usable by then. If any getSymbol call
		/// throws, the failure surfaces as a TypeInitializationException on use of any field in
		/// this class, not only the one whose lookup failed.
		/// </summary>
		public static SymbolAtom VbClassTable = SymbolTable.getSymbol("->vbclasstable");
		public static SymbolAtom InsideJokerStatementQuery = SymbolTable.getSymbol("inside-joker-statament?");
		public static SymbolAtom SetInsideJokerStatement = SymbolTable.getSymbol("set-inside-joker-statement");
		public static SymbolAtom BoolType = SymbolTable.getSymbol("bool");
		public static SymbolAtom Digits = SymbolTable.getSymbol("digits");
		public static SymbolAtom ConstructorName = SymbolTable.getSymbol("constructor-name");
		/// <summary>
		/// Asterisk-wrapped keys, such as "*current-class*" here, "*st*" and "*target-language*",
		/// are whole strings of their own. "*current-class*" and "*current-class-ref*" differ only
		/// by a suffix and are looked up separately.
		/// </summary>
		public static SymbolAtom CurrentClass = SymbolTable.getSymbol("*current-class*");
		public static SymbolAtom CurrentClassRef = SymbolTable.getSymbol("*current-class-ref*");
		public static SymbolAtom SelfKeyword = SymbolTable.getSymbol("self");
		public static SymbolAtom ParamMarker = SymbolTable.getSymbol("%param");
		public static SymbolAtom SetContextClassification = SymbolTable.getSymbol("set-context-classification");
		public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
		/// <summary>
		/// Several keys share a stem and differ only in a leading character, for example "%cast"
		/// here and "$cast" in CastDollar, or "%null" and "$null". Each is a separate lookup with
		/// its own literal, so picking a field by its stem alone is not enough.
		/// </summary>
		public static SymbolAtom CastMarker = SymbolTable.getSymbol("%cast");
		public static SymbolAtom StState = SymbolTable.getSymbol("*st*");
		public static SymbolAtom EqualQuery = SymbolTable.getSymbol("equal?");
		public static SymbolAtom ReviewFloatCs = SymbolTable.getSymbol("review-float-cs");
		public static SymbolAtom ClassDeclaration = SymbolTable.getSymbol("$class-decl");
		public static SymbolAtom Res = SymbolTable.getSymbol("res");
		public static SymbolAtom Value = SymbolTable.getSymbol("value");
		public static SymbolAtom SuppOperatorsSupport = SymbolTable.getSymbol("supp-operatorssupport");
		public static SymbolAtom Path = SymbolTable.getSymbol("path");
		public static SymbolAtom ToType = SymbolTable.getSymbol("totype");
		/// <summary>
		/// ScopeSymbol is keyed by the three-letter "sco", while the whole word "scope" is held by
		/// Scope further down; the two fields are filled by different lookups.
		/// </summary>
		public static SymbolAtom ScopeSymbol = SymbolTable.getSymbol("sco");
		public static SymbolAtom AmpersandType = SymbolTable.getSymbol("&type");
		public static SymbolAtom AddPreStats = SymbolTable.getSymbol("add-pre-stats");
		public static SymbolAtom IsConstantDefinedQuery = SymbolTable.getSymbol("is-constant-defined?");
		public static SymbolAtom ParenMarker = SymbolTable.getSymbol("%paren");
		public static SymbolAtom CastDollar = SymbolTable.getSymbol("$cast");
		public static SymbolAtom GeneratedCast = SymbolTable.getSymbol("$generated-cast");
		public static SymbolAtom MinusOperator = SymbolTable.getSymbol("-");
		public static SymbolAtom TyperCurrentClassName = SymbolTable.getSymbol("*typer-current-class-name*");
		/// <summary>
		/// ToType uses "totype" and this field the same word inside asterisks, so the two field
		/// names differ by the Star suffix while their keys differ by two characters.
		/// </summary>
		public static SymbolAtom ToTypeStar = SymbolTable.getSymbol("*totype*");
		public static SymbolAtom EmptyKeyword = SymbolTable.getSymbol(":empty");
		public static SymbolAtom Scope = SymbolTable.getSymbol("scope");
		public static SymbolAtom PlusOperator = SymbolTable.getSymbol("+");
		public static SymbolAtom InsideClass = SymbolTable.getSymbol("*inside-class*");
		/// <summary>
		/// The "st+" keys have plain counterparts in this list, such as "get-parent" in GetParent,
		/// "is-from-user?" in IsFromUserQuery and "get-complete-name" in GetCompleteName. Prefixed
		/// and plain forms are distinct strings and are looked up separately.
		/// </summary>
		public static SymbolAtom StGetParent = SymbolTable.getSymbol("st+get-parent");
		public static SymbolAtom Trans = SymbolTable.getSymbol("trans");
		public static SymbolAtom CalcDecToHex = SymbolTable.getSymbol("calc-dec->hex");
		public static SymbolAtom Number = SymbolTable.getSymbol("number");
		public static SymbolAtom Str = SymbolTable.getSymbol("str");
		public static SymbolAtom StIsFromUser = SymbolTable.getSymbol("st+is-from-user?");
		public static SymbolAtom NullDollar = SymbolTable.getSymbol("$null");
		/// <summary>
		/// Inequality is keyed by the text "&lt;&gt;"; no field in this class is keyed by "!=", so
		/// that spelling has no atom among these.
		/// </summary>
		public static SymbolAtom NotEqualOperator = SymbolTable.getSymbol("<>");
		public static SymbolAtom TimesOperator = SymbolTable.getSymbol("*");
		public static SymbolAtom GreaterOrEqualOperator = SymbolTable.getSymbol(">=");
		/// <summary>
		/// The key is the bare "-&gt;". Longer keys that contain the same characters, such as
		/// "-&gt;vbclasstable" and "number-&gt;string", are separate strings with their own
		/// lookups.
		/// </summary>
		public static SymbolAtom ArrowOperator = SymbolTable.getSymbol("->");
		public static SymbolAtom IntegerQuery = SymbolTable.getSymbol("integer?");
		public static SymbolAtom Remainder = SymbolTable.getSymbol("remainder");
		public static SymbolAtom Quotient = SymbolTable.getSymbol("quotient");
		public static SymbolAtom EvenQuery = SymbolTable.getSymbol("even?");
		public static SymbolAtom ExpressionName = SymbolTable.getSymbol("expression-name");
		public static SymbolAtom LessOrEqualOperator = SymbolTable.getSymbol("<=");
		public static SymbolAtom AddSupport = SymbolTable.getSymbol("add-support");
		public static SymbolAtom Tl = SymbolTable.getSymbol("tl");
		/// <summary>
		/// The field name is not a reliable guide to its key: GetTypeName looks up "get-type",
		/// while "type-name" belongs to TypeName and "type" to TypeSymbol. Search by the string
		/// literal when matching a field to the atom a piece of code expects.
		/// </summary>
		public static SymbolAtom GetTypeName = SymbolTable.getSymbol("get-type");
		public static SymbolAtom Name = SymbolTable.getSymbol("name");
		public static SymbolAtom StatementsControl = SymbolTable.getSymbol("*statements-control*");
		public static SymbolAtom StringDollar = SymbolTable.getSymbol("$string");
		public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
		public static SymbolAtom GetSupportClassname = SymbolTable.getSymbol("get-support-classname");
		public static SymbolAtom MethodName = SymbolTable.getSymbol("method-name");
		public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom ExpressionType = SymbolTable.getSymbol("expression-type");
		public static SymbolAtom Rest = SymbolTable.getSymbol("rest");
		public static SymbolAtom NullType = SymbolTable.getSymbol("null-type");
		public static SymbolAtom MakeString = SymbolTable.getSymbol("make-string");
		/// <summary>
		/// StringKeyword holds the bare "string", and the colon form ":string" is held by
		/// StringTypeKeyword. IntegerKeyword, DoubleKeyword, ClassKeyword and EmptyKeyword, by
		/// contrast, do carry the leading colon in their keys.
		/// </summary>
		public static SymbolAtom StringKeyword = SymbolTable.getSymbol("string");
		public static SymbolAtom GeneratedCastCs = SymbolTable.getSymbol("%generated-cast-cs");
		public static SymbolAtom NumberToString = SymbolTable.getSymbol("number->string");
		public static SymbolAtom Vb7 = SymbolTable.getSymbol("vb7");
		public static SymbolAtom OctalToDecimal = SymbolTable.getSymbol("octal->decimal");
		public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
		public static SymbolAtom StringToNumber = SymbolTable.getSymbol("string->number");
		public static SymbolAtom StringLength = SymbolTable.getSymbol("string-length");
		public static SymbolAtom Params = SymbolTable.getSymbol("params");
		public static SymbolAtom Result = SymbolTable.getSymbol("result");
		public static SymbolAtom FixBackslash = SymbolTable.getSymbol("fix-backslash");
		public static SymbolAtom ClassKeyword = SymbolTable.getSymbol(":class");
		/// <summary>
		/// The keys "s", "s0", "s1" and "s2" are scattered through the list, with "s2" looked up
		/// before "s1". Since initializers run in textual order, their lookups happen in that
		/// written order and not by the digit.
		/// </summary>
		public static SymbolAtom SymS2 = SymbolTable.getSymbol("s2");
		public static SymbolAtom SymS1 = SymbolTable.getSymbol("s1");
		public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
		public static SymbolAtom IdMarker = SymbolTable.getSymbol("%id");
		public static SymbolAtom SymS = SymbolTable.getSymbol("s");
		public static SymbolAtom ExtendsDollar = SymbolTable.getSymbol("$extends");
		public static SymbolAtom CharToInteger = SymbolTable.getSymbol("char->integer");
		public static SymbolAtom IntegerDollar = SymbolTable.getSymbol("$integer");
		public static SymbolAtom NullQuery = SymbolTable.getSymbol("null?");
		public static SymbolAtom ListSymbol = SymbolTable.getSymbol("list");
		public static SymbolAtom Handle = SymbolTable.getSymbol("handle");
		public static SymbolAtom FromUserQuery = SymbolTable.getSymbol("from-user?");
		public static SymbolAtom ContextClassification = SymbolTable.getSymbol("context-classification");
		public static SymbolAtom ParametersList = SymbolTable.getSymbol("parameters-list");
		public static SymbolAtom GetCompleteName = SymbolTable.getSymbol("get-complete-name");
		public static SymbolAtom CalcHandle = SymbolTable.getSymbol("calc-handle");
		public static SymbolAtom Temp = SymbolTable.getSymbol("temp");
		public static SymbolAtom StGetCompleteName = SymbolTable.getSymbol("st+get-complete-name");
		public static SymbolAtom GetParent = SymbolTable.getSymbol("get-parent");
		public static SymbolAtom IsFromUserQuery = SymbolTable.getSymbol("is-from-user?");
		public static SymbolAtom SetParametersList = SymbolTable.getSymbol("set-parameters-list");
		public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
		public static SymbolAtom GetExpType = SymbolTable.getSymbol("get-exp-type");
		public static SymbolAtom IntegerKeyword = SymbolTable.getSymbol(":integer");
		public static SymbolAtom StringTypeKeyword = SymbolTable.getSymbol(":string");
		public static SymbolAtom CSharp = SymbolTable.getSymbol("csharp");
		public static SymbolAtom AppendNames = SymbolTable.getSymbol("append-names");
		public static SymbolAtom VjReference = SymbolTable.getSymbol("vj-reference");
		public static SymbolAtom CalcType = SymbolTable.getSymbol("calc-type");
		public static SymbolAtom TSelf = SymbolTable.getSymbol("tself");
		public static SymbolAtom Myself = SymbolTable.getSymbol("myself");
		public static SymbolAtom Me = SymbolTable.getSymbol("me");
		public static SymbolAtom MyType = SymbolTable.getSymbol("mytype");
		public static SymbolAtom Clone = SymbolTable.getSymbol("clone");
		public static SymbolAtom CompleteName = SymbolTable.getSymbol("complete-name");
		public static SymbolAtom AType = SymbolTable.getSymbol("a-type");
		public static SymbolAtom MakeHandle = SymbolTable.getSymbol("make-handle");
		public static SymbolAtom DotMarker = SymbolTable.getSymbol("%dot");
		public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("type");
		public static SymbolAtom GetHandle = SymbolTable.getSymbol("get-handle");
		public static SymbolAtom ThisDollar = SymbolTable.getSymbol("$this");
		public static SymbolAtom IdDollar = SymbolTable.getSymbol("$id");
		public static SymbolAtom SymS0 = SymbolTable.getSymbol("s0");
		public static SymbolAtom VjExpression = SymbolTable.getSymbol("vj-expression");
		public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
		public static SymbolAtom ExprType = SymbolTable.getSymbol("expr-type");
		public static SymbolAtom NewExpr = SymbolTable.getSymbol("new-expr");
		public static SymbolAtom SegmentLength = SymbolTable.getSymbol("segment-length");
		public static SymbolAtom LogmShellCommand1002 = SymbolTable.getSymbol("logm-shell-command-1002");
		public static SymbolAtom LogmOctalDetected1003 = SymbolTable.getSymbol("logm-octal-detected-1003");
		public static SymbolAtom PrefixZero = SymbolTable.getSymbol("prefix-zero");
		public static SymbolAtom Cant = SymbolTable.getSymbol("cant");
		public static SymbolAtom Parent = SymbolTable.getSymbol("parent");
		public static SymbolAtom Total = SymbolTable.getSymbol("total");
		public static SymbolAtom FirstDigit = SymbolTable.getSymbol("first-digit");
		public static SymbolAtom RestDigits = SymbolTable.getSymbol("rest-digits");
		public static SymbolAtom OctalToHexadecimal = SymbolTable.getSymbol("octal->hexadecimal");
		public static SymbolAtom DecimalToHexadecimal = SymbolTable.getSymbol("decimal->hexadecimal");
		public static SymbolAtom NullMarker = SymbolTable.getSymbol("%null");
		public static SymbolAtom Nums = SymbolTable.getSymbol("nums");
		/// <summary>
		/// This key embeds the whole of CalcDecToHex's key "calc-dec-&gt;hex" after a "get-symbol-"
		/// prefix; the two are still separate strings and separate lookups.
		/// </summary>
		public static SymbolAtom GetSymbolCalcDecToHex = SymbolTable.getSymbol("get-symbol-calc-dec->hex");
		public static SymbolAtom ParenthesisDollar = SymbolTable.getSymbol("$parenthesis");
		public static SymbolAtom ParentDollar = SymbolTable.getSymbol("$parent");
		public static SymbolAtom HexNumber = SymbolTable.getSymbol("hexnumber");
		public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
		public static SymbolAtom DoubleToSingleString = SymbolTable.getSymbol("double-to-single-string");
		public static SymbolAtom CharValueMarker = SymbolTable.getSymbol("%char-value");
		public static SymbolAtom HtmlStringDollar = SymbolTable.getSymbol("$html-string");
		public static SymbolAtom Quotes = SymbolTable.getSymbol("quotes");
		public static SymbolAtom SplitString = SymbolTable.getSymbol("split-string");
		public static SymbolAtom CharLiteralMarker = SymbolTable.getSymbol("%char-literal");
		public static SymbolAtom CharValueDollar = SymbolTable.getSymbol("$char-value");
		public static SymbolAtom ParseString = SymbolTable.getSymbol("parse-string");
		public static SymbolAtom BackQuoteDollar = SymbolTable.getSymbol("$back-quote");
		public static SymbolAtom DoubleDollar = SymbolTable.getSymbol("$double");
		public static SymbolAtom DoubleKeyword = SymbolTable.getSymbol(":double");
		public static SymbolAtom ObjectMarker = SymbolTable.getSymbol("%object");
		public static SymbolAtom FloatValue = SymbolTable.getSymbol("float-value");
		public static SymbolAtom FValue = SymbolTable.getSymbol("f-value");
		/// <summary>
		/// FValue2 adds a trailing digit to FValue's key, giving "f-value2" beside "f-value".
		/// FloatValue, FloatValueMarker and FloatValueDollar extend the same family with
		/// "float-value" under no prefix, "%" and "$".
		/// </summary>
		public static SymbolAtom FValue2 = SymbolTable.getSymbol("f-value2");
		public static SymbolAtom FloatValueMarker = SymbolTable.getSymbol("%float-value");
		public static SymbolAtom FloatValueDollar = SymbolTable.getSymbol("$float-value");
		public static SymbolAtom CallMarker = SymbolTable.getSymbol("%call");
		public static SymbolAtom OctValueMarker = SymbolTable.getSymbol("%oct-value");
		public static SymbolAtom DecimalRepr = SymbolTable.getSymbol("decimal-repr");
		public static SymbolAtom OctValueDollar = SymbolTable.getSymbol("$oct-value");
		public static SymbolAtom HexValueMarker = SymbolTable.getSymbol("%hex-value");
		public static SymbolAtom DoubleMarker = SymbolTable.getSymbol("%double");
		public static SymbolAtom StringMarker = SymbolTable.getSymbol("%string");
		public static SymbolAtom InvalidNumberDollar = SymbolTable.getSymbol("$invalid-number");
		public static SymbolAtom HexValueDollar = SymbolTable.getSymbol("$hex-value");
		public static SymbolAtom CharDollar = SymbolTable.getSymbol("$char");
		public static SymbolAtom ByteDollar = SymbolTable.getSymbol("$byte");
		public static SymbolAtom TargetLanguage = SymbolTable.getSymbol("*target-language*");
		public static SymbolAtom CharOctMarker = SymbolTable.getSymbol("%char-oct");
		public static SymbolAtom CharHexMarker = SymbolTable.getSymbol("%char-hex");
		public static SymbolAtom CharOctDollar = SymbolTable.getSymbol("$char-oct");
		public static SymbolAtom CharHexDollar = SymbolTable.getSymbol("$char-hex");
		public static SymbolAtom NullTypeDollar = SymbolTable.getSymbol("$null-type");
		public static SymbolAtom ExternalGetAncestor = SymbolTable.getSymbol("external-getancestor");
		public static SymbolAtom NothingMarker = SymbolTable.getSymbol("%nothing");
		public static SymbolAtom TyperProjectScope = SymbolTable.getSymbol("*typer-project-scope*");
		public static SymbolAtom AncestorClassName = SymbolTable.getSymbol("ancestorclassname");
		public static SymbolAtom StGetTypeHandle = SymbolTable.getSymbol("st+get-type-handle");
		public static SymbolAtom StGetConstructorHandle = SymbolTable.getSymbol("st+get-constructor-handle");
		public static SymbolAtom ParentRef = SymbolTable.getSymbol("parent-ref");
		/// <summary>
		/// These two keys form an enable and disable pair by name only. This class creates the
		/// atoms independently and neither ties them together nor requires one to be used before
		/// the other.
		/// </summary>
		public static SymbolAtom EnableInhibitRequests = SymbolTable.getSymbol("enable-inhibit-requests");
		public static SymbolAtom DisableInhibitRequests = SymbolTable.getSymbol("disable-inhibit-requests");

		/// <summary>
		/// The constructor chains to object's constructor and sets nothing. Because every field is
		/// static, an instance carries no data; binary serialization, which the Serializable
		/// attribute allows, writes instance fields only, so none of these atoms travel with a
		/// serialized instance.
		/// </summary>
		public TranslatorSymbols()
			: base()
		{
		}
	}
}
