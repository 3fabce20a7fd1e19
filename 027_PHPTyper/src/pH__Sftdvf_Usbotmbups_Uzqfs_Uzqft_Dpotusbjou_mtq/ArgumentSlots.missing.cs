// Symbols and constants of ArgumentSlots that the code of this module reads and that its generated
// symbol class does not hold. Texts derived from their use are marked; the others are
// placeholder texts ("unresolved:...") where nothing in the code tells the name.
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq
{
	public partial class ArgumentSlots
	{
		public static StringAtom m9260 = new StringAtom("unresolved:ArgumentSlots.m9260");
		public static StringAtom m9262 = new StringAtom("unresolved:ArgumentSlots.m9262");
		public static StringAtom m9282 = new StringAtom("unresolved:ArgumentSlots.m9282");
		public static StringAtom z19261 = new StringAtom("unresolved:ArgumentSlots.z19261");
	}
}
