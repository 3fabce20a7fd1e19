/*
 * Holds, as public static SymbolAtom fields, the atoms that SymbolTable.getSymbol returns for a
 * fixed set of symbol spellings, so other code can compare against or build s-expressions from
 * these fields instead of looking each spelling up again. Every field is set by its own static
 * initializer, and C# runs these in text order when the type is first initialized, before any
 * field is read. Many spellings come in families that share a prefix: '%' and '$' forms of the
 * same operator, ':'-prefixed type names, and names wrapped in asterisks. None of the fields is
 * readonly, so an assignment anywhere replaces the atom every later reader gets.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
	[Serializable]
	public partial class KnownSymbols
	{
		/// <summary>
		/// Each field's initializer is a single lookup by literal text, so the atom a field holds
		/// depends only on that string. Renaming a field is harmless, but editing the string
		/// changes which symbol every user of the field matches.
		/// </summary>
		public static SymbolAtom DollarAnd = SymbolTable.getSymbol("$and");
		/// <summary>
		/// The '%'-prefixed spellings and the '$'-prefixed ones are separate symbols even where the
		/// rest of the text matches. For example, PercentPlus holds "%+" and DollarPlus holds "$+",
		/// so code must pick the field whose prefix it expects.
		/// </summary>
		public static SymbolAtom PercentId = SymbolTable.getSymbol("%id");
		public static SymbolAtom PercentDot = SymbolTable.getSymbol("%dot");
		public static SymbolAtom AddSupport = SymbolTable.getSymbol("add-support");
		/// <summary>
		/// Spellings wrapped in asterisks are distinct from their bare forms. This one has no bare
		/// twin in this class, while "totype" and "tostring" each have both a bare field and a
		/// starred field.
		/// </summary>
		public static SymbolAtom StatementsControl = SymbolTable.getSymbol("*statements-control*");
		/// <summary>
		/// The spelling here is colon, two dashes and '&gt;', while Arrow below holds the plain
		/// "-&gt;". These are two different lookups and are not interchangeable.
		/// </summary>
		public static SymbolAtom ColonArrow = SymbolTable.getSymbol(":-->");
		/// <summary>
		/// The field name adds a word that the symbol text lacks; the atom is just the one-letter
		/// spelling. XVariable and YVariable, further down, follow the same pattern.
		/// </summary>
		public static SymbolAtom ZVariable = SymbolTable.getSymbol("z");
		public static SymbolAtom VjExpression = SymbolTable.getSymbol("vj-expression");
		/// <summary>
		/// This spelling pairs with PercentBitXorAssign ("%bit-xor="). The '$' form reorders the
		/// words instead of appending '=', so it cannot be derived from the '%' text by swapping
		/// the prefix.
		/// </summary>
		public static SymbolAtom DollarEqualBitXor = SymbolTable.getSymbol("$equal-bit-xor");
		public static SymbolAtom Tipo2 = SymbolTable.getSymbol("tipo2");
		public static SymbolAtom LeftType = SymbolTable.getSymbol("left-type");
		/// <summary>
		/// Colon-prefixed names (":empty", ":double", ":boolean", ":array", ":integer", ":string")
		/// are separate from the '$'-prefixed ones such as "$double" and "$integer". Code that maps
		/// one family to the other must name both fields.
		/// </summary>
		public static SymbolAtom ColonEmpty = SymbolTable.getSymbol(":empty");
		public static SymbolAtom Scope = SymbolTable.getSymbol("scope");
		/// <summary>
		/// The '%' twin of this spelling, PercentGreaterEqual, is declared far below. Field order
		/// in the class does not group pairs together.
		/// </summary>
		public static SymbolAtom DollarGreaterEqual = SymbolTable.getSymbol("$>=");
		public static SymbolAtom Trans = SymbolTable.getSymbol("trans");
		public static SymbolAtom DollarBlock = SymbolTable.getSymbol("$block");
		public static SymbolAtom PercentSeq = SymbolTable.getSymbol("%seq");
		public static SymbolAtom Arrow = SymbolTable.getSymbol("->");
		public static SymbolAtom GetSupportClassname = SymbolTable.getSymbol("get-support-classname");
		public static SymbolAtom DollarDouble = SymbolTable.getSymbol("$double");
		public static SymbolAtom ColonDouble = SymbolTable.getSymbol(":double");
		public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
		/// <summary>
		/// "totype" and TotypeStar's "*totype*" are two distinct symbols. Choose by the exact
		/// spelling that is needed, not by the field name's root.
		/// </summary>
		public static SymbolAtom ToType = SymbolTable.getSymbol("totype");
		public static SymbolAtom DollarInteger = SymbolTable.getSymbol("$integer");
		public static SymbolAtom SVariable = SymbolTable.getSymbol("s");
		public static SymbolAtom Tl = SymbolTable.getSymbol("tl");
		public static SymbolAtom DollarString = SymbolTable.getSymbol("$string");
		public static SymbolAtom TotypeStar = SymbolTable.getSymbol("*totype*");
		public static SymbolAtom Deref = SymbolTable.getSymbol("deref");
		public static SymbolAtom AddPreStats = SymbolTable.getSymbol("add-pre-stats");
		public static SymbolAtom PercentParen = SymbolTable.getSymbol("%paren");
		public static SymbolAtom EqualQuestion = SymbolTable.getSymbol("equal?");
		public static SymbolAtom UpdateOper = SymbolTable.getSymbol("update-oper");
		public static SymbolAtom OpType = SymbolTable.getSymbol("optype");
		public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
		public static SymbolAtom Oper = SymbolTable.getSymbol("oper");
		public static SymbolAtom Op2Type = SymbolTable.getSymbol("op2type");
		public static SymbolAtom TmpOp2Type = SymbolTable.getSymbol("tmp-op2type");
		public static SymbolAtom Left = SymbolTable.getSymbol("left");
		public static SymbolAtom Right = SymbolTable.getSymbol("right");
		public static SymbolAtom PercentPlus = SymbolTable.getSymbol("%+");
		public static SymbolAtom DollarStrConcat = SymbolTable.getSymbol("$str-concat");
		public static SymbolAtom TypeArithmeticExpQuestion = SymbolTable.getSymbol("type-arithmetic-exp?");
		/// <summary>
		/// The field name drops the numeric suffix, but the looked-up text keeps it. A reference to
		/// this field stands for the full suffixed spelling, and the same holds for
		/// LogmDivReturnInt and LogmModNotZero.
		/// </summary>
		public static SymbolAtom LogmMemberNotSup = SymbolTable.getSymbol("logm-member-not-sup-1000");
		public static SymbolAtom RightType = SymbolTable.getSymbol("right-type");
		public static SymbolAtom SuppArrayssupport = SymbolTable.getSymbol("supp-arrayssupport");
		public static SymbolAtom DollarPlus = SymbolTable.getSymbol("$+");
		public static SymbolAtom TyperHighestNumericType = SymbolTable.getSymbol("typer-highest-numeric-type");
		public static SymbolAtom PercentMinus = SymbolTable.getSymbol("%-");
		public static SymbolAtom DollarMinus = SymbolTable.getSymbol("$-");
		public static SymbolAtom PercentStar = SymbolTable.getSymbol("%*");
		public static SymbolAtom DollarStar = SymbolTable.getSymbol("$*");
		public static SymbolAtom PercentSlash = SymbolTable.getSymbol("%/");
		public static SymbolAtom DollarSlash = SymbolTable.getSymbol("$/");
		public static SymbolAtom PercentPercent = SymbolTable.getSymbol("%%");
		public static SymbolAtom DollarPercent = SymbolTable.getSymbol("$%");
		public static SymbolAtom PercentShiftLeft = SymbolTable.getSymbol("%<<");
		public static SymbolAtom DollarShiftLeft = SymbolTable.getSymbol("$<<");
		public static SymbolAtom PercentShiftRight = SymbolTable.getSymbol("%>>");
		public static SymbolAtom DollarShiftRight = SymbolTable.getSymbol("$>>");
		/// <summary>
		/// Among the shift spellings, only this three-character '&gt;&gt;&gt;' form has no '%'
		/// counterpart in this class. A mapping from '%' to '$' operators built from these fields
		/// cannot reach it from the '%' side.
		/// </summary>
		public static SymbolAtom DollarUnsignedShiftRight = SymbolTable.getSymbol("$>>>");
		/// <summary>
		/// The field name carries "Word" while its '$' twin is plain DollarAnd. The symbol texts
		/// are "%and" and "$and".
		/// </summary>
		public static SymbolAtom PercentAndWord = SymbolTable.getSymbol("%and");
		public static SymbolAtom PercentTry = SymbolTable.getSymbol("%try");
		public static SymbolAtom RemoveError = SymbolTable.getSymbol("remove-error");
		public static SymbolAtom PercentCatch = SymbolTable.getSymbol("%catch");
		public static SymbolAtom CurrentStatement = SymbolTable.getSymbol("*current-statement*");
		public static SymbolAtom LogmDivReturnInt = SymbolTable.getSymbol("logm-div-return-int-1023");
		public static SymbolAtom Op1Type = SymbolTable.getSymbol("op1type");
		public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
		public static SymbolAtom PercentOr = SymbolTable.getSymbol("%or");
		public static SymbolAtom PercentIf = SymbolTable.getSymbol("%if");
		public static SymbolAtom PercentNot = SymbolTable.getSymbol("%not");
		public static SymbolAtom DollarOr = SymbolTable.getSymbol("$or");
		public static SymbolAtom PercentXor = SymbolTable.getSymbol("%xor");
		public static SymbolAtom DollarXor = SymbolTable.getSymbol("$xor");
		public static SymbolAtom PercentBang = SymbolTable.getSymbol("%!");
		public static SymbolAtom DollarBang = SymbolTable.getSymbol("$!");
		public static SymbolAtom PercentBitAnd = SymbolTable.getSymbol("%bit-and");
		public static SymbolAtom DollarBitAnd = SymbolTable.getSymbol("$bit-and");
		/// <summary>
		/// In the '%' family, compound assignment is spelled by appending '='. Its '$' partner on
		/// the next line is "$equal-bit-and", and the or and xor variants follow the same split.
		/// </summary>
		public static SymbolAtom PercentBitAndAssign = SymbolTable.getSymbol("%bit-and=");
		public static SymbolAtom DollarEqualBitAnd = SymbolTable.getSymbol("$equal-bit-and");
		public static SymbolAtom PercentBitOr = SymbolTable.getSymbol("%bit-or");
		public static SymbolAtom DollarBitOr = SymbolTable.getSymbol("$bit-or");
		public static SymbolAtom PercentBitOrAssign = SymbolTable.getSymbol("%bit-or=");
		public static SymbolAtom DollarEqualBitOr = SymbolTable.getSymbol("$equal-bit-or");
		public static SymbolAtom PercentBitXor = SymbolTable.getSymbol("%bit-xor");
		public static SymbolAtom DollarBitXor = SymbolTable.getSymbol("$bit-xor");
		public static SymbolAtom PercentBitXorAssign = SymbolTable.getSymbol("%bit-xor=");
		public static SymbolAtom DollarArray = SymbolTable.getSymbol("$array");
		public static SymbolAtom PercentBitNot = SymbolTable.getSymbol("%bit-not");
		public static SymbolAtom DollarBitNot = SymbolTable.getSymbol("$bit-not");
		public static SymbolAtom Tipo1 = SymbolTable.getSymbol("tipo1");
		/// <summary>
		/// This is "$=", the '$' form of PercentAssign ("%="), which is declared much further down.
		/// </summary>
		public static SymbolAtom DollarAssign = SymbolTable.getSymbol("$=");
		public static SymbolAtom Casted = SymbolTable.getSymbol("casted");
		public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom WinnerType = SymbolTable.getSymbol("winner-type");
		public static SymbolAtom PercentLess = SymbolTable.getSymbol("%<");
		public static SymbolAtom DollarLess = SymbolTable.getSymbol("$<");
		public static SymbolAtom PercentLessEqual = SymbolTable.getSymbol("%<=");
		public static SymbolAtom DollarLessEqual = SymbolTable.getSymbol("$<=");
		public static SymbolAtom PercentGreater = SymbolTable.getSymbol("%>");
		public static SymbolAtom DollarGreater = SymbolTable.getSymbol("$>");
		public static SymbolAtom PercentGreaterEqual = SymbolTable.getSymbol("%>=");
		public static SymbolAtom SuppUrshift = SymbolTable.getSymbol("supp-urshift");
		public static SymbolAtom PercentNotEqual = SymbolTable.getSymbol("%!=");
		public static SymbolAtom DollarNotEqual = SymbolTable.getSymbol("$!=");
		public static SymbolAtom PercentEqualEqual = SymbolTable.getSymbol("%==");
		public static SymbolAtom DollarEqualEqual = SymbolTable.getSymbol("$==");
		/// <summary>
		/// "$!==" and "$===" below have no '%'-prefixed forms in this class. Only "%==" and "%!="
		/// exist on that side.
		/// </summary>
		public static SymbolAtom DollarNotEqualEqual = SymbolTable.getSymbol("$!==");
		public static SymbolAtom DollarTripleEqual = SymbolTable.getSymbol("$===");
		public static SymbolAtom PercentAt = SymbolTable.getSymbol("%@");
		public static SymbolAtom TSelf = SymbolTable.getSymbol("tself");
		public static SymbolAtom ColonBoolean = SymbolTable.getSymbol(":boolean");
		public static SymbolAtom TLiteral = SymbolTable.getSymbol("tliteral");
		public static SymbolAtom MyType = SymbolTable.getSymbol("mytype");
		public static SymbolAtom Clone = SymbolTable.getSymbol("clone");
		/// <summary>
		/// The field is named TypeKeyword but holds the bare "type"; GetType holds "get-type" and
		/// GetExpType holds "get-exp-type", so the three are distinct symbols.
		/// </summary>
		public static SymbolAtom TypeKeyword = SymbolTable.getSymbol("type");
		public static SymbolAtom NullQuestion = SymbolTable.getSymbol("null?");
		public static SymbolAtom YVariable = SymbolTable.getSymbol("y");
		public static SymbolAtom Sco = SymbolTable.getSymbol("sco");
		public static SymbolAtom TypeExpQuestion = SymbolTable.getSymbol("type-exp?");
		public static SymbolAtom LogmModNotZero = SymbolTable.getSymbol("logm-mod-not-zero-1024");
		public static SymbolAtom DollarAt = SymbolTable.getSymbol("$@");
		public static SymbolAtom Sc = SymbolTable.getSymbol("sc");
		public static SymbolAtom DollarBoolean = SymbolTable.getSymbol("$boolean");
		public static SymbolAtom XVariable = SymbolTable.getSymbol("x");
		public static SymbolAtom PercentCall = SymbolTable.getSymbol("%call");
		public static SymbolAtom PercentParam = SymbolTable.getSymbol("%param");
		public static SymbolAtom PercentAssign = SymbolTable.getSymbol("%=");
		/// <summary>
		/// A static field named GetType is read as KnownSymbols.GetType. It yields the "get-type"
		/// atom, not a System.Type.
		/// </summary>
		public static SymbolAtom GetType = SymbolTable.getSymbol("get-type");
		public static SymbolAtom PercentVariable = SymbolTable.getSymbol("%variable");
		public static SymbolAtom PercentVar = SymbolTable.getSymbol("%var");
		public static SymbolAtom CSharp = SymbolTable.getSymbol("csharp");
		/// <summary>
		/// Holds the two-character spelling "s0", which is distinct from SVariable's "s".
		/// </summary>
		public static SymbolAtom S0 = SymbolTable.getSymbol("s0");
		public static SymbolAtom RightSide = SymbolTable.getSymbol("right-side");
		public static SymbolAtom ColonArray = SymbolTable.getSymbol(":array");
		public static SymbolAtom AddType = SymbolTable.getSymbol("addtype");
		public static SymbolAtom ColonInteger = SymbolTable.getSymbol(":integer");
		public static SymbolAtom ColonString = SymbolTable.getSymbol(":string");
		public static SymbolAtom CastRelationalOperator = SymbolTable.getSymbol("cast-relational-operator");
		public static SymbolAtom TmpOp1Type = SymbolTable.getSymbol("tmp-op1type");
		public static SymbolAtom Myself = SymbolTable.getSymbol("myself");
		public static SymbolAtom Me = SymbolTable.getSymbol("me");
		public static SymbolAtom Joint = SymbolTable.getSymbol("joint");
		public static SymbolAtom CalcType = SymbolTable.getSymbol("calc-type");
		/// <summary>
		/// "tostring" and TostringStar's "*tostring*" are separate lookups; the "Name" suffix in
		/// the field name is not part of the text.
		/// </summary>
		public static SymbolAtom TostringName = SymbolTable.getSymbol("tostring");
		public static SymbolAtom TostringStar = SymbolTable.getSymbol("*tostring*");
		public static SymbolAtom ForceType = SymbolTable.getSymbol("force-type");
		public static SymbolAtom Self = SymbolTable.getSymbol("self");
		public static SymbolAtom GetExpType = SymbolTable.getSymbol("get-exp-type");
		public static SymbolAtom LeftSide = SymbolTable.getSymbol("left-side");
		/// <summary>
		/// "$char" has no ':'-prefixed companion here, unlike "$double", "$integer", "$string",
		/// "$boolean" and "$array", which each have one.
		/// </summary>
		public static SymbolAtom DollarChar = SymbolTable.getSymbol("$char");
	}
}
