/*
 * Two holders of shared static parser atoms: MapSymbols looks up thirty symbol names through the
 * runtime SymbolTable, and MapConstants keeps fifteen Compound slots plus fixed string and integer
 * atoms. Every field is public, static and not readonly, so any code can read it or replace it,
 * and every reader sees the same object. Values come from static field initializers, which run in
 * declaration order, no later than the first access to a static field of that class. The Compound
 * slots start as null, and a reader sees null until some assignment replaces them.
 */
namespace Zenletia.PHPCA.Maps.Symbols {
	/// <summary>
	/// The class has no instance fields, so an instance carries no state.
	/// </summary>
	[global::System.Serializable]
	public class MapSymbols {
		
		/// <summary>
		/// Each symbol field holds whatever SymbolTable.getSymbol returned for its text when the
		/// class was first initialized. Changing the text here changes which symbol all readers
		/// get. Reassigning the field at run time does not change the table.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p2");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmDifferentBehavior1001 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-different-behavior-1001");
		/// <summary>
		/// The text here begins with a percent sign, as do several other names below. So %is and is
		/// would be two different lookups. Copy the text exactly when adding a symbol.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Is = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%is");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemoveExpression = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("remove-expression");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P3 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p3");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RefParam = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%ref-param");
		/// <summary>
		/// Equal and NotEqual differ only in their second character: %== against %!=. A slip in
		/// either text would make the two fields collide or look up the wrong symbol.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Equal = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%==");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotEqual = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%!=");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom False = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%false");
		/// <summary>
		/// Assign uses %=, one character shorter than Equal's %==. These are separate lookups, and
		/// keeping the texts distinct keeps the two fields from naming the same symbol.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Assign = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%=");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Pn = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("pn");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Expression = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Id = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
		/// <summary>
		/// DollarCall and Call are two separate lookups, $call and %call. They differ only in their
		/// first character, so one cannot stand in for the other.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarCall = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$call");
		/// <summary>
		/// The single-letter names B and P, and P1, P2, P3 and Pn, are looked up by their own text.
		/// Nothing in this class gives them any further meaning.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom B = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapsAddPreStats = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("maps-add-pre-stats");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSupport = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-support");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SuppOrderedMap = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-orderedmap");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SuppVariableSupport = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-variablesupport");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Call = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dot = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassName = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
		/// <summary>
		/// The text is the two characters -&gt; with no percent prefix, unlike the operator symbols
		/// above.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrow = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("->");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotMap = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("not-map");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
		/// <summary>
		/// The field name keeps the numeric suffix of its text. The number is part of the looked-up
		/// name, so it must match exactly.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmReturnDiffValue1007 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-return-diff-value-1007");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P1 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p1");
		
	}

	/// <summary>
	/// These constants are built directly as atoms rather than looked up. Each one is a fresh
	/// object created once, when the class is first initialized.
	/// </summary>
	[global::System.Serializable]
	public class MapConstants {

		/// <summary>
		/// All fifteen Compound slots, Compound1 through Compound15, are explicitly null. Code that
		/// reads one must either run after something assigns it or handle the null itself.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound1 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound2 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound3 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound4 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound5 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound6 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound7 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound8 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound9 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound10 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound11 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound12 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound13 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound14 = null;
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound15 = null;
		/// <summary>
		/// Each StringAtom is made with new, so every field holds its own instance. Two fields with
		/// the same text would still be two distinct objects.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SystemDouble = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Double");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PrintHumanReadable = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("PrintHumanReadable");
		/// <summary>
		/// The field name ToStringName differs from its text ToString. A static field named
		/// ToString would hide the inherited object.ToString within this class.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ToStringName = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ToString");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom VariableSupport = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("VariableSupport");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SystemString = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.String");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom IsObject = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IsObject");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SystemInt32 = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Int32");
		/// <summary>
		/// The text starts with a dot and joins two words that other fields hold separately. It is
		/// its own literal, not built from VariableSupport and PrintHumanReadable, so editing those
		/// fields leaves this one unchanged.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom VariableSupportPrintHumanReadable = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".VariableSupport.PrintHumanReadable");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SystemBoolean = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Boolean");
		/// <summary>
		/// The only integer atom here is built from the long literal 10L, since IntegerAtom takes
		/// that value.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom Ten = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(10L);
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom IntVal = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IntVal");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DotOrderedMap = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".OrderedMap");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom FloatVal = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("FloatVal");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DummyTarget = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummytarget");
		/// <summary>
		/// The text is the word Empty, not an empty string.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom Empty = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Empty");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom This = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("this");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom VariableSupportIntVal = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".VariableSupport.IntVal");
		/// <summary>
		/// As with ToStringName, the name GetTypeName keeps the field from hiding the inherited
		/// object.GetType. Its text is GetType.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom GetTypeName = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetType");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom IsNumeric = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IsNumeric");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom IsScalar = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IsScalar");
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom IsCallable = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IsCallable");
		/// <summary>
		/// This field is a StringAtom whose text is the four letters null. It is not a null
		/// reference, unlike the Compound slots.
		/// </summary>
		public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom Null = new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("null");
	}
}
