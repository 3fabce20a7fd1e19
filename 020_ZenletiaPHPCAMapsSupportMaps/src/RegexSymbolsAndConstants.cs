/*
 * Holds shared S-expression atoms for the regex support maps in two classes. Symbols holds symbol
 * atoms looked up by name through the Kablok parser's SymbolTable. Constants holds string and
 * integer atoms plus nine compound slots. Every member is a public static field set when its class
 * is first touched, so callers read them through the type name and need no instance. The field
 * initializers run in the order written, and none reads another, so reordering them changes
 * nothing here. The fields are not readonly, so any code can replace one, and every reader in the
 * process then sees the new value.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.Maps.SupportMaps
{

	/// <summary>
	/// Serializable has no effect on the static fields below, because serializing an instance
	/// covers only instance state, and this class has none.
	/// </summary>
	[Serializable]
	 public class Symbols
	{
		/// <summary>
		/// Each field gets its atom from SymbolTable.getSymbol during type initialization, keyed by
		/// the exact text given. Changing a string here changes the symbol that every reader of the
		/// field receives.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P3 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p3");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RefParam =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%ref-param");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Minus =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%-");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P4 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p4");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmReturnDiffValue1007 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-return-diff-value-1007");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemoveExpression =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("remove-expression");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotMap =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("not-map");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetTypeCall =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarArray =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmDifferentBehavior1001 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-different-behavior-1001");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Expression =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
		/// <summary>
		/// Several symbols differ from one another only by prefix; for example PercentCall uses
		/// %call and DollarCall uses $call. The field name, not just the word, decides which one is
		/// meant, so check the prefix before swapping one field for another.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Id =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarCall =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$call");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom B =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P1 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p1");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P2 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p2");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapsAddPreStats =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("maps-add-pre-stats");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSupport =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-support");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SuppRegExPerlSupport =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-regexperlsupport");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SuppOrderedMap =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-orderedmap");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmRegExpReview1022 =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-reg-exp-review-1022");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCall =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dot =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassname =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrow =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("->");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom New =
					Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%new");
		/// <summary>
		/// This empty public constructor allows instances, but an instance carries no data, since
		/// every field is static.
		/// </summary>
		public Symbols()
		{
		}
	}
	/// <summary>
	/// Unlike Symbols, this class builds its atoms with new rather than fetching them from a table.
	/// Each field is therefore its own object, created once when the type is initialized.
	/// </summary>
	[Serializable]
	 public class Constants
	{
		/// <summary>
		/// Compound1 through Compound9 start as null, and nothing in this file gives them another
		/// value, so any read of them must allow for null.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound1 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound2 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound3 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound4 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound5 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound6 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound7 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound8 = null;

		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound Compound9 = null;

		/// <summary>
		/// RegexName, SystemName, TextName and RegularExpressionsName hold the same words, without
		/// the dots, that RegexFullName stores whole. Changing one form leaves the other as it was,
		/// so the two can drift apart.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom RegexName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Regex");
		/// <summary>
		/// The L suffix makes the literal a long, so One wraps the 64-bit value 1 in an
		/// IntegerAtom.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom One =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(1L);
		/// <summary>
		/// This holds the full namespace-qualified name of the .NET Regex type as a single string
		/// atom.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom RegexFullName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Text.RegularExpressions.Regex");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom RegularExpressionsName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("RegularExpressions");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SplitName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Split");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MatchName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Match");
		/// <summary>
		/// SupportSplitName begins with a dot and joins two parts, RegExPerlSupport and Split,
		/// which also appear alone in RegExPerlSupportName and SplitName. Editing one of these
		/// leaves the others unchanged.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SupportSplitName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".RegExPerlSupport.Split");
		/// <summary>
		/// MatchAllmName and MatchAllName differ only by the trailing m. Each field yields exactly
		/// its own text, so these near-duplicates are not interchangeable.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MatchAllmName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("MatchAllm");
		/// <summary>
		/// DummyTarget is a fixed lowercase word with no dots, unlike the qualified names around
		/// it.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DummyTarget =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummytarget");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MatchArrayName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("MatchArray");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SuccessName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Success");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SystemName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EscapeName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Escape");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom TextName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Text");
		/// <summary>
		/// ReplaceName and EscapeName, like the other method-style names here, are bare words with
		/// no namespace or class prefix.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ReplaceName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Replace");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MatchAllName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("MatchAll");
		/// <summary>
		/// RegExPerlSupportName matches the middle segment of SupportSplitName, so renaming one
		/// leaves the other unchanged.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom RegExPerlSupportName =
			new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("RegExPerlSupport");
	}
}
