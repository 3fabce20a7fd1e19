// Constants of the root module that its code reads from CachedConstants (the class the generated
// root module held them in is not in the sources). Values derived from their use are marked;
// "unresolved:..." texts and unmarked numbers are placeholders where nothing in the code tells them.
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper
{
	[System.Serializable]
	public class CachedConstants
	{
		public static StringAtom AstFileSuffix = new StringAtom(".ast");	// from use: the typer loads (string-append file ".ast"), as 002 does
		public static StringAtom ConstantPrefix = new StringAtom("unresolved:CachedConstants.ConstantPrefix");
		public static StringAtom CorrectionMode = new StringAtom("unresolved:CachedConstants.CorrectionMode");
		public static IntegerAtom DefaultStrength = new IntegerAtom(0L);	// placeholder
		public static Compound DefaultStrengthArgs;	// cache of a one-element argument list, built on first use
		public static SymbolAtom EllipsisMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("...");	// from its name
		public static StringAtom EmptyText = new StringAtom("");	// from use: compared with a container prefix
		public static StringAtom EventsSuffix = new StringAtom("unresolved:CachedConstants.EventsSuffix");
		public static IntegerAtom FirstIndex = new IntegerAtom(1L);	// from use: segment-iterate from it to seg-length, segment-ref at (- i it)
		public static StringAtom FunctionPrefix = new StringAtom("unresolved:CachedConstants.FunctionPrefix");
		public static StringAtom FunctionScopePrefix = new StringAtom("unresolved:CachedConstants.FunctionScopePrefix");
		public static StringAtom IdPrefix = new StringAtom("unresolved:CachedConstants.IdPrefix");
		public static IntegerAtom IndexBase = new IntegerAtom(1L);	// from use: as FirstIndex
		public static StringAtom IntegerResult = new StringAtom("Integer");	// from EvaluatorClosure.EvaluateBody: Integer types map to a cached result
		public static StringAtom LongResult = new StringAtom("Long");	// as IntegerResult
		public static StringAtom MethodScopePrefix = new StringAtom("unresolved:CachedConstants.MethodScopePrefix");
		public static IntegerAtom One = new IntegerAtom(1L);	// from its name
		public static StringAtom OutputMode = new StringAtom("unresolved:CachedConstants.OutputMode");
		public static StringAtom PropGetMarker = new StringAtom("unresolved:CachedConstants.PropGetMarker");
		public static StringAtom PropLetMarker = new StringAtom("unresolved:CachedConstants.PropLetMarker");
		public static StringAtom PropSetMarker = new StringAtom("unresolved:CachedConstants.PropSetMarker");
		public static Compound RemMarkerArgs;	// cache of a one-element argument list, built on first use
		public static StringAtom RemMarkerText = new StringAtom("unresolved:CachedConstants.RemMarkerText");
		public static StringAtom ResultPrefix = new StringAtom("unresolved:CachedConstants.ResultPrefix");
		public static SymbolAtom ScalarToArrayKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.ScalarToArrayKeyword");
		public static SymbolAtom SegmentMarker = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.SegmentMarker");
		public static StringAtom SkeletonFileSuffix = new StringAtom("unresolved:CachedConstants.SkeletonFileSuffix");
		public static StringAtom StatusSuffix = new StringAtom("unresolved:CachedConstants.StatusSuffix");
		public static Compound StrengthArgs;	// cache of a one-element argument list, built on first use
		public static IntegerAtom StrengthValue = new IntegerAtom(0L);	// placeholder
		public static SymbolAtom SubargCorrectionKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.SubargCorrectionKeyword");
		public static SymbolAtom SubretCorrectionKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.SubretCorrectionKeyword");
		public static StringAtom VAtomName = new StringAtom("unresolved:CachedConstants.VAtomName");
		public static Compound VAtomNameArgs;	// cache of a one-element argument list, built on first use
		public static SymbolAtom VarCorrectionKeyword = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.VarCorrectionKeyword");
		public static StringAtom VariablePrefix = new StringAtom("unresolved:CachedConstants.VariablePrefix");
		public static IntegerAtom Zero = new IntegerAtom(0L);	// from its name
		public static StringAtom m11372 = new StringAtom("unresolved:CachedConstants.m11372");
		public static StringAtom m11730 = new StringAtom("unresolved:CachedConstants.m11730");
		public static Compound m12256;	// cache of a one-element argument list, built on first use
		public static StringAtom m12258 = new StringAtom("unresolved:CachedConstants.m12258");
		public static StringAtom m12578 = new StringAtom("unresolved:CachedConstants.m12578");
		public static SymbolAtom m12798 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.m12798");
		public static SymbolAtom m12800 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.m12800");
		public static SymbolAtom m12802 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unresolved:CachedConstants.m12802");
		public static StringAtom m13096 = new StringAtom("unresolved:CachedConstants.m13096");
		public static StringAtom z112255 = new StringAtom("unresolved:CachedConstants.z112255");
		public static Compound z112259;	// cache of a one-element argument list, built on first use
	}
}
