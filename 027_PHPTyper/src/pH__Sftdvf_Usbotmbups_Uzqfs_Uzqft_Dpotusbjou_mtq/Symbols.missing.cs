// Symbols and constants of Symbols that the code of this module reads and that its generated
// symbol class does not hold. Texts derived from their use are marked; the others are
// placeholder texts ("unresolved:...") where nothing in the code tells the name.
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq
{
	public partial class Symbols
	{
		public static SymbolAtom m9090 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9090");
		public static SymbolAtom m9094 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9094");
		public static SymbolAtom m9100 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9100");
		public static SymbolAtom m9118 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9118");
		public static SymbolAtom m9124 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9124");
		public static SymbolAtom m9126 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9126");
		public static SymbolAtom m9130 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9130");
		public static SymbolAtom m9134 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9134");
		public static SymbolAtom m9136 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9136");
		public static SymbolAtom m9138 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9138");
		public static SymbolAtom m9142 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9142");
		public static SymbolAtom m9152 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9152");
		public static SymbolAtom m9160 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9160");
		public static SymbolAtom m9162 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9162");
		public static SymbolAtom m9166 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9166");
		public static SymbolAtom m9170 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9170");
		public static SymbolAtom m9174 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9174");
		public static SymbolAtom m9178 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9178");
		public static SymbolAtom m9180 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9180");
		public static SymbolAtom m9184 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9184");
		public static SymbolAtom m9186 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9186");
		public static SymbolAtom m9188 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9188");
		public static SymbolAtom m9198 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9198");
		public static SymbolAtom m9200 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9200");
		public static SymbolAtom m9208 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9208");
		public static SymbolAtom m9218 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9218");
		public static SymbolAtom m9224 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9224");
		public static SymbolAtom m9234 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9234");
		public static SymbolAtom m9236 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9236");
		public static SymbolAtom m9238 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9238");
		public static SymbolAtom m9242 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9242");
		public static SymbolAtom m9244 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9244");
		public static SymbolAtom m9250 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9250");
		public static SymbolAtom m9252 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9252");
		public static SymbolAtom m9278 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9278");
		public static SymbolAtom m9280 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9280");
		public static SymbolAtom m9288 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9288");
		public static SymbolAtom m9298 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.m9298");
		public static SymbolAtom z19087 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19087");
		public static SymbolAtom z19097 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19097");
		public static SymbolAtom z19115 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19115");
		public static SymbolAtom z19117 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19117");
		public static SymbolAtom z19125 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19125");
		public static SymbolAtom z19127 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19127");
		public static SymbolAtom z19133 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19133");
		public static SymbolAtom z19135 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19135");
		public static SymbolAtom z19137 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19137");
		public static SymbolAtom z19139 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19139");
		public static SymbolAtom z19145 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19145");
		public static SymbolAtom z19149 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19149");
		public static SymbolAtom z19155 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19155");
		public static SymbolAtom z19157 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19157");
		public static SymbolAtom z19163 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19163");
		public static SymbolAtom z19175 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19175");
		public static SymbolAtom z19187 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19187");
		public static SymbolAtom z19189 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19189");
		public static SymbolAtom z19193 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19193");
		public static SymbolAtom z19203 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19203");
		public static SymbolAtom z19205 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19205");
		public static SymbolAtom z19207 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19207");
		public static SymbolAtom z19213 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19213");
		public static SymbolAtom z19225 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19225");
		public static SymbolAtom z19229 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19229");
		public static SymbolAtom z19235 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19235");
		public static SymbolAtom z19249 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19249");
		public static SymbolAtom z19257 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19257");
		public static SymbolAtom z19259 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19259");
		public static SymbolAtom z19277 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19277");
		public static SymbolAtom z19281 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19281");
		public static SymbolAtom z19287 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19287");
		public static SymbolAtom z19289 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19289");
		public static SymbolAtom z19299 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:Symbols.z19299");
	}
}
