// Symbols and constants of TyperConstants that the code of this module reads and that its generated
// symbol class does not hold. Texts derived from their use are marked; the others are
// placeholder texts ("unresolved:...") where nothing in the code tells the name.
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures2
{
	public partial class TyperConstants
	{
		public static StringAtom EmptyString = new StringAtom("unresolved:TyperConstants.EmptyString");
		public static SymbolAtom LanguageSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:TyperConstants.LanguageSymbol");
		public static StringAtom m1670 = new StringAtom("unresolved:TyperConstants.m1670");
		public static StringAtom m1782 = new StringAtom("unresolved:TyperConstants.m1782");
		public static StringAtom m1808 = new StringAtom("unresolved:TyperConstants.m1808");
		public static StringAtom m1822 = new StringAtom("unresolved:TyperConstants.m1822");
		public static StringAtom z11669 = new StringAtom("unresolved:TyperConstants.z11669");
		public static StringAtom z11741 = new StringAtom("unresolved:TyperConstants.z11741");
		public static StringAtom z11817 = new StringAtom("unresolved:TyperConstants.z11817");
		public static StringAtom z11823 = new StringAtom("unresolved:TyperConstants.z11823");
	}
}
