/*
 * Builds a catalog of public static fields, each holding the SymbolAtom that
 * Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol returns for one exact name string, so other
 * code can reach the atom through a field rather than repeating the lookup with a literal. The
 * class has no methods and no instance state. All 255 fields are filled by their initializers when
 * the type is initialized, in the order they are written, before any of them can be read. Every
 * reader shares these same static values for the life of the application domain. The field names
 * are often only a guide to the strings they hold, so the quoted string, not the field name,
 * decides which atom a field refers to.
 */
using System;
using System.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.logica;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	/// <summary>
	/// The serializable marking has nothing to carry: the class declares only static fields, and
	/// serialization driven by this attribute writes instance state, so a serialized SymbolCatalog
	/// instance holds none of these atoms. No constructor is declared, so the compiler supplies a
	/// public parameterless one, but an instance adds nothing; every member is read as
	/// SymbolCatalog.FieldName.
	/// </summary>
	[Serializable()]
	public class SymbolCatalog
	{
		/// <summary>
		/// Static initializers run in textual order, so this getSymbol call for "$double" runs
		/// first and the one for CharValueSymbol runs last. With no static constructor declared,
		/// the runtime may run them at any point before the first field is read, so nothing should
		/// depend on when getSymbol's side effects happen. If any one call throws, the first access
		/// raises TypeInitializationException, and every later access to any field of the class
		/// raises it again.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$double");
		/// <summary>
		/// The key differs from DoubleTypeSymbol's only in its first character, ':' instead of '$'.
		/// The lookup takes the whole string, so the two are separate requests, and code that
		/// matches one form will not match the other. The same '$' and ':' split recurs for integer
		/// (IntegerTypeSymbol and IntegerKeywordSymbol) and for string (StringOperatorSymbol and
		/// StringKeywordSymbol).
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":double");
		/// <summary>
		/// The key "constant-name" is separate from "is-constant?" and "get-constant", held further
		/// down by IsConstantPredicateSymbol and GetConstantSymbol; each is its own lookup.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstantNameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("constant-name");
		/// <summary>
		/// The trailing digits are part of the key, so any lookup of this atom by string elsewhere
		/// must repeat them exactly. The other "logm-" fields (LogmDifferentBehaviorSymbol,
		/// LogmModNotZeroSymbol, LogmMemberNotSupSymbol) carry their own digits in the same way,
		/// and their field names drop the digits.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogDivReturnIntSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-div-return-int-1023");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$integer");
		/// <summary>
		/// Asterisks that wrap a name are part of the key; "*assignment-left-side*" and
		/// "assignment-left-side" would be two different lookups. More starred keys follow, among
		/// them "*target-language*", "*statements-control*", "*current-statement*", "*variant*",
		/// "*dot-scope*" and "*st*", and their field names drop the asterisks.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignmentLeftSideSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*assignment-left-side*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TargetLanguageSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*target-language*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression-type");
		/// <summary>
		/// "op1type" here and "tmp-op1type" in the next field are distinct keys, and Op2TypeSymbol
		/// and TmpOp2TypeSymbol repeat the same pairing for "op2type".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Op1TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("op1type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TmpOp1TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tmp-op1type");
		/// <summary>
		/// Three fields have "Arrow" in their names but hold unrelated keys: ":--&gt;" here,
		/// "arrow" in ArrowSymbol, and "-&gt;" in ArrowTokenSymbol. Pick among them by the string,
		/// since their names do not show which is which.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":-->");
		/// <summary>
		/// The key is the single letter "z". Several other fields hold one- or two-letter keys
		/// ("n", "s", "r", "t", "i", "d", "x", "y", "tl", "s0", "s1"), and each field is named
		/// after its string.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ZSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("z");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom JointSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("joint");
		/// <summary>
		/// The "st+" prefix and the '+' are part of this key, though the field name leaves them
		/// out. MtPlusMapSymbol, by contrast, spells its "mt+" prefix in the name.
		/// SetInitValueSymbol holds "set-init-value", which is a different key from this one.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetVarInitValueSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+set-var-init-value");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateOperSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("update-oper");
		/// <summary>
		/// "optype", "op", "oper" and "operator" are four different keys held by OpTypeSymbol,
		/// OpSymbol, OperSymbol and OperatorSymbol; a shared prefix never makes them match each
		/// other.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OpTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("optype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("addtype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OperSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("oper");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Op2TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("op2type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TmpOp2TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tmp-op2type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RightSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("right");
		/// <summary>
		/// "$str-concat" differs from "$str-concat=" (StrConcatAssignSymbol) only by the trailing
		/// '=', and both differ from "string-append" (StringAppendSymbol) and "str-op"
		/// (StrOpSymbol).
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StrConcatSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$str-concat");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetExpTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-exp-type");
		/// <summary>
		/// RightTypeSymbol holds "right-type" with a dash; no undashed "righttype" key appears in
		/// the class, while the left side has both "lefttype" and "left-type".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RightTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("right-type");
		/// <summary>
		/// The plus sign appears in five distinct keys across the class: "$+" here, "+" in
		/// AddSymbol, ":+" in PlusKeywordSymbol, "$+=" in PlusAssignSymbol and "%+=" in
		/// PercentPlusAssignSymbol. AddTypeSymbol holds "addtype", which is unrelated to all of
		/// them.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$+");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperHighestNumericTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("typer-highest-numeric-type");
		/// <summary>
		/// "%variable" here and "%var" in the next field are whole, separate keys; the shorter one
		/// is not matched as a prefix of the longer.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%variable");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%var");
		/// <summary>
		/// Keys that end in '?' are held in fields that mostly end in "Predicate", such as this
		/// one, StringPredicateSymbol and NullPredicateSymbol. IsBuiltinSymbol ("is-builtin?") and
		/// IsSecondaryEffectsExpSymbol ("is-secondary-effects-exp?") hold '?' keys without that
		/// suffix, so search by the string to find them all.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NumberPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("number?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MultiplyOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("+");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DivideOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$/");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModuloOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$%");
		/// <summary>
		/// The key starts with '%' even though the field name has neither "Percent" nor "Operator";
		/// ShiftLeftOperatorSymbol holds the '$' form "$&lt;&lt;". ShiftRightSymbol ("%&gt;&gt;")
		/// and ShiftRightOperatorSymbol ("$&gt;&gt;") follow the same pattern. Elsewhere '%' keys
		/// mostly sit in fields whose names begin with "Percent", so the field name alone does not
		/// tell which prefix a key has.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftLeftSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%<<");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftLeftOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$<<");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftRightSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>>");
		/// <summary>
		/// "$field-decl" and the "$fields-decl" held by FieldsDeclSymbol differ by a single 's', so
		/// code that expects one will not accept the other.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldDeclSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$field-decl");
		/// <summary>
		/// "%try" pairs by prefix with "%catch" in PercentCatchSymbol. No '$' form of either key
		/// appears in the class.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%try");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemoveErrorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("remove-error");
		/// <summary>
		/// "tself", "myself", "me" and "self" are four separate keys held by TSelfSymbol,
		/// MySelfSymbol, MeSymbol and SelfSymbol.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TSelfSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tself");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MySelfSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myself");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("me");
		/// <summary>
		/// "mytype" is separate from "mystatictype" and "mydynamictype", and from the plain
		/// "static" and "dynamic" keys and "setdynamic".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mytype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CloneSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clone");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OrOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$or");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCompleteNameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-complete-name");
		/// <summary>
		/// The three "$equal-bit-" keys start with '$', yet their field names, unlike most '$'
		/// fields here, carry no "Operator".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualBitAndSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$equal-bit-and");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualBitOrSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$equal-bit-or");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualBitXorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$equal-bit-xor");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldsDeclSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$fields-decl");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GlobalSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$global");
		/// <summary>
		/// "s0", "s1" (S1Symbol) and "s" (SSymbol) are three keys; the digit is part of each.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S0Symbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s0");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TempBlockSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%temp-block");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControlSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
		/// <summary>
		/// Four keys build on "id": "&amp;id" here, "id" in IdSymbol, "$id" in IdOperatorSymbol and
		/// "%id" in PercentIdSymbol. Only the prefix character tells them apart.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpersandIdSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("&id");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppendSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassnameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
		/// <summary>
		/// ":rest" here and "rest" in RestSymbol differ only by the leading colon.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":rest");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("id");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
		/// <summary>
		/// "$new-array" is separate from "$new" (NewOperatorSymbol), "%new" (PercentNewSymbol) and
		/// "$new-list" (NewListSymbol).
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewArraySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$new-array");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftRightOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$>>");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemoveParenSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("remove-paren");
		/// <summary>
		/// The key "$?" ends in '?' but is held in an "Operator" field, not a "Predicate" one.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom QuestionOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$?");
		/// <summary>
		/// "$parenthesis" and "$parent" in the next field share a prefix but are different keys.
		/// "remove-paren" in RemoveParenSymbol is a third, unrelated one.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParenthesisSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$parenthesis");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$parent");
		/// <summary>
		/// Here "Percent" comes at the end of the field name rather than the start, for the key
		/// "%this"; ThisOperatorSymbol holds the '$' form "$this".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ThisPercentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%this");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForceTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("force-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentStatementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-statement*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AtOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$@");
		/// <summary>
		/// "params", "param" (ParamSymbol) and "%param" (PercentParamSymbol) are three keys, told
		/// apart only by the trailing 's' or the leading '%'.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("params");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperCurrentFuncNameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-current-func-name*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjStatementExpressionSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-statement-expression");
		/// <summary>
		/// The '$' compound-assignment keys held in this class are "$str-concat=", "$+=", "$-=",
		/// "$*=", "$/=", "$%=", "$&gt;&gt;=", "$&lt;&lt;=" and "$&gt;&gt;&gt;=", and plain
		/// assignment is "$=" in AssignOperatorSymbol. The '%' set is "%+=", "%-=", "%*=", "%/=",
		/// "%%=", "%&lt;&lt;=", "%&gt;&gt;=" and "%=". "$str-concat=" and "$&gt;&gt;&gt;=" have no
		/// '%' form here.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StrConcatAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$str-concat=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$+=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MinusAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$-=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MultiplyAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$*=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DivideAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$/=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModuloAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$%=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DynamicSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dynamic");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftRightAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$>>=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarningSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FullRightSideSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("full-right-side");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayAccessPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("array-access?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("n");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsBuiltinSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-builtin?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BangKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":!");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlowControlStatementPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flow-control-statement?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFlowControlStatementPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("inside-flow-control-statement?");
		/// <summary>
		/// "*variant*" is another starred key; its field name drops the asterisks like the other
		/// starred fields.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariantSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*variant*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetNewVarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-new-var");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsSecondaryEffectsExpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-secondary-effects-exp?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ErrorReferencePredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("error-reference?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GenerateErrorAccessSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("generate-error-access");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSideTransSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left-side-trans");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$new");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodRefSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-ref");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlockOptSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("block-opt");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DerefSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("deref");
		/// <summary>
		/// This key is written as one run-together word, "getleftsideconstraint", while "get-type",
		/// "get-new-var" and "get-exp-type" use dashes. A lookup must use the exact spelling, since
		/// dashes are part of the key.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetLeftSideConstraintSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getleftsideconstraint");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExprSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expr");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PropSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("prop");
		/// <summary>
		/// "lefttype" here and "left-type" in LeftTypeDashedSymbol are two keys; the field name
		/// records which one has the dash.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("lefttype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotScopeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*dot-scope*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntFunSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("intfun");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("r");
		/// <summary>
		/// "totypeaslist" and "totypeastypical" are separate from "totype" (ToTypeSymbol) and the
		/// starred "*totype*" (ToTypeStarSymbol).
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeAsListSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("totypeaslist");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("param");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeAsTypicalSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("totypeastypical");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VarNameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("var-name");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arrow");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ObjSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("obj");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arr");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyStaticTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mystatictype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyDynamicTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mydynamictype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyConstraintSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myconstraint");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SamePredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("same?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InternalArraySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("internalarray");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SameReturnPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("same-return?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetInitialSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getinitial");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetDynamicSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setdynamic");
		/// <summary>
		/// "try-to-contract-op" and "try-to-contract-operation" are separate keys; the shorter one
		/// is not treated as an abbreviation of the longer.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TryToContractOpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("try-to-contract-op");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldCurrentStatementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-current-statement");
		/// <summary>
		/// "extended-exp" here and "original-exp" in the next field are distinct keys.
		/// OldCurrentStatementSymbol holds "old-current-statement", which is separate from the
		/// starred "*current-statement*".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExtendedExpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extended-exp");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OriginalExpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("original-exp");
		/// <summary>
		/// The key is "rigth-type", spelled the way the field name is spelled, and is a different
		/// lookup from "right-type" in RightTypeSymbol, so the two fields are not interchangeable.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RigthTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rigth-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TryToContractOperationSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("try-to-contract-operation");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("operator");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BitSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bit");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentPlusAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%+=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjNumericTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-numeric-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentMinusAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%-=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentMultiplyAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%*=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentDivideAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%/=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentModuloAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%%=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentShiftLeftAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%<<=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentShiftRightAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>>=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IncDecOpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("inc-dec-op");
		/// <summary>
		/// The four '$' increment and decrement keys spell "pos" where their field names say
		/// "Post", as in "$pos++" for PostIncrementSymbol. Their '%' forms sit apart in
		/// PercentPreIncrementSymbol, PercentPreDecrementSymbol, PercentPostIncrementSymbol and
		/// PercentPostDecrementSymbol.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PreIncrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$pre++");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PreDecrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$pre--");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PostIncrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$pos++");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PostDecrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$pos--");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StrOpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("str-op");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OpResSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("op-res");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("op");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("t");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentPreIncrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%pre++");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentPostDecrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%pos--");
		/// <summary>
		/// "add-pre-stats" here and "add-post-stats" in AddPostStatsSymbol differ only in the
		/// middle word.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStatsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-pre-stats");
		/// <summary>
		/// "$float" has no ':' counterpart in the class, unlike "$double" and "$integer".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FloatTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$float");
		/// <summary>
		/// The "vj-" keys in the class are "vj-statement-expression", "vj-numeric-type",
		/// "vj-assignment-expression", "vj-literal" and "vj-expression". The prefix is part of each
		/// key and does not match the plain "expression" in ExpressionSymbol.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjAssignmentExpressionSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-assignment-expression");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjLiteralSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-literal");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("null?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSideSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left-side");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RightSideSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("right-side");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MinusOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$-");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CompleteNameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("complete-namem");
		/// <summary>
		/// "segment-first", "segment-flatten", "map-segment" and "segment" are four independent
		/// keys.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFirstSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-first");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type");
		/// <summary>
		/// "i", "index" and "indexes" are separate keys held by ISymbol, IndexSymbol and
		/// IndexesSymbol.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ISymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("i");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FuncTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("functype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$dot");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
		/// <summary>
		/// Array keys take several forms: "$array" here, "$array-access"
		/// (ArrayAccessOperatorSymbol), ":array" (ArrayKeywordSymbol), "array-access?"
		/// (ArrayAccessPredicateSymbol), "internalarray", "arr" and "$new-array".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array");
		/// <summary>
		/// "$call" here and "%call" in PercentCallSymbol differ only by prefix, while
		/// CallXOperatorSymbol holds "callxoperator" with no prefix even though "Operator" is in
		/// its field name.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$call");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GivenArgsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("givenargs");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFlattenSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-flatten");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AndOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$and");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnresolvedSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StaticSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("static");
		/// <summary>
		/// The key is "*st*" with its asterisks, which makes it a different lookup from any
		/// unstarred "st" name.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*st*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("res");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IndexSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("index");
		/// <summary>
		/// "%dot" here, "$dot" in DotOperatorSymbol and "*dot-scope*" in DotScopeSymbol are three
		/// keys.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentDotSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
		/// <summary>
		/// "$null" here and "null?" in NullPredicateSymbol are unrelated keys, despite the shared
		/// word.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$null");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftLeftAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$<<=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnsignedShiftRightAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$>>>=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ThisOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$this");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetInitValueSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-init-value");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GenerateLeftArrayAccessSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("generate-left-array-access");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentPreDecrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%pre--");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftTypeDashedSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("assignment");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentPostIncrementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%pos++");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCallSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentParamSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentAssignSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCastSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%cast");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FailSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("fail");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentIdSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
		/// <summary>
		/// The "-&gt;" inside "symbol-&gt;string" and "string-&gt;symbol" is part of each key; the
		/// bare "-&gt;" is held separately by ArrowTokenSymbol.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SymbolToStringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("symbol->string");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringToSymbolSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string->symbol");
		/// <summary>
		/// Both leading dollar signs belong to the key "$$modifiers", so a lookup with a single '$'
		/// would not reach it.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModifiersSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$modifiers");
		/// <summary>
		/// "tostring" here and "*tostring*" in the next field differ only by the asterisks.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tostring");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringStarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*tostring*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TLiteralSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tliteral");
		/// <summary>
		/// "equal?", "same?" and "same-return?" are three separate '?' keys.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("d");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SelfSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("self");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("boolean?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IndexesSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("indexes");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ContextClassificationSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("context-classification");
		/// <summary>
		/// "calc-handle" here and "calc-type" in CalcTypeSymbol share a prefix but are separate
		/// keys.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CalcHandleSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("calc-handle");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TempSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("temp");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsConstantPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-constant?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetConstantSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-constant");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MtPlusMapSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mt+map");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":array");
		/// <summary>
		/// "derefcont" is a different key from "deref" in DerefSymbol; the longer name does not
		/// contain a dash.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DerefContSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("derefcont");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":integer");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":string");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayAccessOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array-access");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("totype");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$=");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BoundToSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bound-to");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ScoSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sco");
		/// <summary>
		/// ":class" here and ":instance" in the next field are both colon-prefixed keys, like
		/// ":empty" and ":rest".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":class");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InstanceKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":instance");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CalcTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("calc-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCatchSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%catch");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeStarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*totype*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmptyKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":empty");
		/// <summary>
		/// "scope" here and "sco" in ScoSymbol are distinct keys; the shorter one does not match as
		/// a prefix.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ScopeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("scope");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TransSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("trans");
		/// <summary>
		/// "$block", "%seq", "%temp-block" and "block-opt" are four unrelated keys; only
		/// TempBlockSymbol and this field have "Block" in their names.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlockOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$block");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentSeqSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%seq");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom XSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom YSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("y");
		/// <summary>
		/// Like LogDivReturnIntSymbol, this key ends in digits that belong to the key, and the
		/// field name leaves them out.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmDifferentBehaviorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-different-behavior-1001");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionNameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression-name");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPostStatsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-post-stats");
		/// <summary>
		/// "*inside-flow-control-statement*" and the "inside-flow-control-statement?" held by
		/// InsideFlowControlStatementPredicateSymbol differ only in the asterisks and the '?', and
		/// each is its own lookup.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFlowControlStatementSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-flow-control-statement*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TlSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tl");
		/// <summary>
		/// "$new-list" sits beside "$new", "%new" and "$new-array" as a fourth separate key that
		/// starts with "new".
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewListSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$new-list");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjExpressionSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-expression");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$string");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("result");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmModNotZeroSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-mod-not-zero-1024");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmMemberNotSupSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-member-not-sup-1000");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentNewSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%new");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":+");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CounterSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("counter");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowTokenSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("->");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S1Symbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
		/// <summary>
		/// As the last field declared, this initializer runs last during type initialization. Any
		/// field added after it will run after it in turn, so initialization order tracks the order
		/// in which fields are written.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CharValueSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$char-value");
	}
}
