// Symbols and constants of TypeLabels that the code of this module reads and that its generated
// symbol class does not hold. Texts derived from their use are marked; the others are
// placeholder texts ("unresolved:...") where nothing in the code tells the name.
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures6
{
	public partial class TypeLabels
	{
		public static StringAtom m2748 = new StringAtom("(") /* opens the strength after the trimmed label in m2742 ((trimr label) m2748 (number->string strength) m2750); TypeLabels.OpenParen's text */;
		public static StringAtom m2750 = new StringAtom(") ") /* closes the strength and restores the trailing space the labels end in; TypeLabels.CloseParenSpace's text, "differs from CloseParen only by a trailing space" */;
		public static Compound m2846;	// cache of a one-element argument list, built on first use
		public static StringAtom m3000 = new StringAtom("unresolved:TypeLabels.m3000");
		public static StringAtom m3154 = new StringAtom("unresolved:TypeLabels.m3154");
		public static StringAtom m3308 = new StringAtom("unresolved:TypeLabels.m3308");
		public static StringAtom m3462 = new StringAtom("unresolved:TypeLabels.m3462");
		public static StringAtom m3616 = new StringAtom("unresolved:TypeLabels.m3616");
		public static StringAtom m3770 = new StringAtom("unresolved:TypeLabels.m3770");
		public static StringAtom m3924 = new StringAtom("unresolved:TypeLabels.m3924");
		public static StringAtom m4232 = new StringAtom("unresolved:TypeLabels.m4232");
		public static StringAtom m4386 = new StringAtom("unresolved:TypeLabels.m4386");
		public static StringAtom m4540 = new StringAtom("unresolved:TypeLabels.m4540");
		public static StringAtom m4694 = new StringAtom("unresolved:TypeLabels.m4694");
		public static StringAtom m4848 = new StringAtom("unresolved:TypeLabels.m4848");
		public static StringAtom m5166 = new StringAtom("Integer ") /* label of :integer (PredicateClosure), TypeLabels.IntegerLabel's text */;
		public static StringAtom m5320 = new StringAtom("unresolved:TypeLabels.m5320");
		public static StringAtom m5474 = new StringAtom("unresolved:TypeLabels.m5474");
		public static StringAtom m5628 = new StringAtom("unresolved:TypeLabels.m5628");
		public static StringAtom m5796 = new StringAtom("Boolean ") /* label of :boolean (DispatchClosure2), TypeLabels.BooleanLabel's text */;
		public static StringAtom m5950 = new StringAtom("unresolved:TypeLabels.m5950");
		public static StringAtom m6104 = new StringAtom("unresolved:TypeLabels.m6104");
		public static StringAtom m6258 = new StringAtom("unresolved:TypeLabels.m6258");
		public static StringAtom m6366 = new StringAtom("Array(") /* first part of :array's label when the element is not a z12617 form (TypeLabels.ArrayOpenLabel) */;
		public static StringAtom m6368 = new StringAtom("Array") /* the label when the element is a z12617 form, whose own text brings its parentheses (TypeLabels.ArrayLabel) */;
		public static StringAtom z12845 = new StringAtom("Zero ") /* label of :zero (ClauseClosure2), TypeLabels.ZeroLabel's text */;
		public static Compound z13001;	// cache of a one-element argument list, built on first use
		public static Compound z13155;	// cache of a one-element argument list, built on first use
		public static Compound z13309;	// cache of a one-element argument list, built on first use
		public static Compound z13463;	// cache of a one-element argument list, built on first use
		public static Compound z13617;	// cache of a one-element argument list, built on first use
		public static Compound z13771;	// cache of a one-element argument list, built on first use
		public static Compound z13925;	// cache of a one-element argument list, built on first use
		public static Compound z14233;	// cache of a one-element argument list, built on first use
		public static Compound z14387;	// cache of a one-element argument list, built on first use
		public static Compound z14541;	// cache of a one-element argument list, built on first use
		public static Compound z14695;	// cache of a one-element argument list, built on first use
		public static Compound z14849;	// cache of a one-element argument list, built on first use
		public static Compound z15167;	// cache of a one-element argument list, built on first use
		public static Compound z15321;	// cache of a one-element argument list, built on first use
		public static Compound z15475;	// cache of a one-element argument list, built on first use
		public static Compound z15629;	// cache of a one-element argument list, built on first use
		public static Compound z15797;	// cache of a one-element argument list, built on first use
		public static Compound z15951;	// cache of a one-element argument list, built on first use
		public static Compound z16105;	// cache of a one-element argument list, built on first use
		public static Compound z16259;	// cache of a one-element argument list, built on first use
		public static StringAtom z16367 = new StringAtom(")") /* closes m6366 (TypeLabels.CloseParen) */;
	}
}
