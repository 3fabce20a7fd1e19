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
		public static StringAtom m3000 = new StringAtom("") /* label of z12997 (:null): NullLabel, line 88 */;
		public static StringAtom m3154 = new StringAtom("Empty ") /* label of z13151 (:empty): EmptyLabel, line 234 */;
		public static StringAtom m3308 = new StringAtom("Byte ") /* label of z13305 (:byte): ByteLabel, line 430 */;
		public static StringAtom m3462 = new StringAtom("_|_ ") /* label of z13459 (:bottom): BottomLabel, line 529 */;
		public static StringAtom m3616 = new StringAtom("Object ") /* label of z13613 (:object): ObjectLabel, line 622 */;
		public static StringAtom m3770 = new StringAtom("'") /* label of z13767 (:rem): RemLabel, line 632 */;
		public static StringAtom m3924 = new StringAtom("Same as return ") /* label of z13921 (:same-as-func-return): SameAsReturnLabel, line 637 */;
		public static StringAtom m4232 = new StringAtom("Nothing ") /* label of z14229 (:nothing): NothingLabel, line 742 */;
		public static StringAtom m4386 = new StringAtom("Currency ") /* label of z14383 (:currency): CurrencyLabel, line 748 */;
		public static StringAtom m4540 = new StringAtom("Date ") /* label of z14537 (:date): DateLabel, line 754 */;
		public static StringAtom m4694 = new StringAtom("String ") /* label of z14691 (:string): StringLabel, line 1035 */;
		public static StringAtom m4848 = new StringAtom("Number ") /* label of z14845 (:number): NumberLabel, line 1073 */;
		public static StringAtom m5166 = new StringAtom("Integer ") /* label of :integer (PredicateClosure), TypeLabels.IntegerLabel's text */;
		public static StringAtom m5320 = new StringAtom("unresolved:TypeLabels.m5320");
		public static StringAtom m5474 = new StringAtom("unresolved:TypeLabels.m5474");
		public static StringAtom m5628 = new StringAtom("unresolved:TypeLabels.m5628");
		public static StringAtom m5796 = new StringAtom("Boolean ") /* label of :boolean (DispatchClosure2), TypeLabels.BooleanLabel's text */;
		public static StringAtom m5950 = new StringAtom("UInteger ") /* label of z15947 (:uinteger): UIntegerLabel, line 1173 */;
		public static StringAtom m6104 = new StringAtom("ULong ") /* label of z16099 (:ulong): ULongLabel, line 1189 */;
		public static StringAtom m6258 = new StringAtom("Long ") /* label of z16253 (:long): LongLabel, line 1227 */;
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
