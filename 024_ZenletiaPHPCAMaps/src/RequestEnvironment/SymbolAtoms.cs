namespace Zenletia.PHPCA.Maps.RequestEnvironment
{
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	/// <summary>
	/// The symbol table the request-variable maps read (RequestEnvironment.SymbolAtoms), which no
	/// file of the part held. Texts are read off their use: m8 the pattern variable, m24 the functor
	/// of the indexed variable with its forms (b p1) and (b m588 z1589), m28 the let-bound target
	/// (Request or HttpContext.Current.Request, picked by the flag m36), m12/m32 the id and dot
	/// forms, z171 the indexing form, and (m518 (z1519 x (z1521)) then else) the
	/// "x != null ? then : else" form. The texts of m42, z163, z173, z1517, z1119 and m516 are
	/// guesses from their role.
	/// </summary>
	[System.Serializable]
	public class SymbolAtoms
	{
		public static SymbolAtom m8 = SymbolTable.getSymbol("expression");
		public static SymbolAtom m24 = SymbolTable.getSymbol("$array-access");
		public static SymbolAtom m20 = SymbolTable.getSymbol("b");
		public static SymbolAtom z121 = SymbolTable.getSymbol("p1");
		public static SymbolAtom m588 = SymbolTable.getSymbol("p1");
		public static SymbolAtom z1589 = SymbolTable.getSymbol("p2");
		public static SymbolAtom m28 = SymbolTable.getSymbol("r");
		public static SymbolAtom m36 = SymbolTable.getSymbol("*inside-class*");
		public static SymbolAtom m12 = SymbolTable.getSymbol("%id");
		public static SymbolAtom m32 = SymbolTable.getSymbol("%dot");
		public static SymbolAtom m42 = SymbolTable.getSymbol("$string");
		public static SymbolAtom z171 = SymbolTable.getSymbol("%array-access");
		public static SymbolAtom z173 = SymbolTable.getSymbol("%paren");
		public static SymbolAtom m518 = SymbolTable.getSymbol("%?");
		public static SymbolAtom z1519 = SymbolTable.getSymbol("%!=");
		public static SymbolAtom z1521 = SymbolTable.getSymbol("%null");
		public static SymbolAtom z163 = SymbolTable.getSymbol("not-map");
		public static SymbolAtom z1517 = SymbolTable.getSymbol("string?");
		public static SymbolAtom z1119 = SymbolTable.getSymbol("print-warning");
		public static SymbolAtom m516 = SymbolTable.getSymbol("logm-member-not-sup-1000");
	}
}
