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
		public static StringAtom m1670 = new StringAtom(" := ") /* between key and value in the tostring of a binding (<- key value) */;
		public static IntegerAtom m1782 = new IntegerAtom(0L) /* the size (m1764) clear leaves, 0; the module's constants hold one number, 0 */;
		public static StringAtom m1808 = new StringAtom(";") /* joins the texts of two bindings in a table's tostring (ScopeClosure 2) */;
		public static StringAtom m1822 = new StringAtom("{") /* opens the tostring of a <-* table (ScopeClosure 0), closed by z11823; the module's constants hold "{" and "} " */;
		public static StringAtom z11669 = new StringAtom(" ") /* closes the text of an &id and both ends of a binding's text, as the type labels end in a space ("Integer ") */;
		public static StringAtom z11741 = new StringAtom("*Project Scope* ") /* stands for the value of a binding whose value is a table (label 164): the project scope's own name is bound to its local table, which would print itself */;
		public static StringAtom z11817 = new StringAtom("unresolved:TyperConstants.z11817");
		public static StringAtom z11823 = new StringAtom("} ") /* closes the tostring of a <-* table (ScopeClosure 0) */;
	}
}
