/*
 * Holds single shared integer, string and character atoms so other code can reuse one instance of
 * each constant instead of building a new atom every time. The instances are built once, when the
 * class's static fields are first initialised, and there are no methods. [Serializable] marks
 * instances only; static fields are not part of an instance's serialized state, so a serialized
 * instance carries no data.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.PHPCA;

namespace Zenletia.PHPCA.Closures7
{
	[Serializable]
	public class WellKnownAtoms
	{
		static public IntegerAtom ZeroInteger = new IntegerAtom( 0);
		static public StringAtom DotString = new StringAtom( ".");
		static public IntegerAtom TwoInteger = new IntegerAtom( 2);
		static public IntegerAtom ThreeInteger = new IntegerAtom( 3);
		static public IntegerAtom FourInteger = new IntegerAtom( 4);
		static public IntegerAtom FiveInteger = new IntegerAtom( 5);
		static public IntegerAtom SixInteger = new IntegerAtom( 6);
		static public IntegerAtom SevenInteger = new IntegerAtom( 7);
		static public IntegerAtom OneInteger = new IntegerAtom( 1);
		static public StringAtom EmptyString = new StringAtom( "");
		/// <summary>
		/// The value equals int.MinValue, the smallest 32-bit signed integer.
		/// </summary>
		static public IntegerAtom MinIntegerValue = new IntegerAtom( -2147483648);
		static public StringAtom DummyPackagePrefix = new StringAtom( "dummypackage.");
		static public StringAtom SymSuffix = new StringAtom( ".sym");
		static public StringAtom OpenBracketString = new StringAtom( "[");
		/// <summary>
		/// The text is DummyPackagePrefix's text with "dummyclass." appended, so any name built
		/// with this prefix also starts with the package prefix.
		/// </summary>
		static public StringAtom DummyClassPrefix = new StringAtom( "dummypackage.dummyclass.");
		static public StringAtom SpaceString = new StringAtom( " ");
		static public CharacterAtom DollarChar = new CharacterAtom( '$');
		static public IntegerAtom Integer304 = new IntegerAtom( 304);
		static public IntegerAtom Integer305 = new IntegerAtom( 305);
		static public CharacterAtom DotChar = new CharacterAtom( '.');
		/// <summary>
		/// The text is "$" followed by FPrefix's text; the same pairing holds for DollarGPrefix and
		/// DollarCPrefix, the latter matching CPrefix.
		/// </summary>
		static public StringAtom DollarFPrefix = new StringAtom( "$f.");
		/// <summary>
		/// The text is AstSuffix's text followed by SymSuffix's text.
		/// </summary>
		static public StringAtom AstSymSuffix = new StringAtom( ".ast.sym");
		static public StringAtom FPrefix = new StringAtom( "f.");
		static public StringAtom ConstantsName = new StringAtom( "$CONSTANTS");
		static public StringAtom ThisName = new StringAtom( "$this");
		static public IntegerAtom Integer73 = new IntegerAtom( 73);
		static public StringAtom KPrefix = new StringAtom( "k.");
		static public StringAtom DollarGPrefix = new StringAtom( "$g.");
		static public StringAtom DollarCPrefix = new StringAtom( "$c.");
		static public StringAtom CPrefix = new StringAtom( "c.");
		static public StringAtom GlobalsName = new StringAtom( "$GLOBALS");
		static public StringAtom TrueString = new StringAtom( "TRUE");
		static public IntegerAtom Integer105 = new IntegerAtom( 105);
		static public CharacterAtom KChar = new CharacterAtom( 'k');
		static public StringAtom FalseString = new StringAtom( "FALSE");
		static public CharacterAtom IUpperChar = new CharacterAtom( 'I');
		static public CharacterAtom ILowerChar = new CharacterAtom( 'i');
		static public StringAtom IsClassZeroString = new StringAtom( "Is-Class 0");
		static public StringAtom AstSuffix = new StringAtom( ".ast");
		static public StringAtom IsKeywordInConflictPrefix = new StringAtom( "is-keyword-in-conflict ");
		static public CharacterAtom OpenBraceChar = new CharacterAtom( '{');
		static public StringAtom SpaceZeroString = new StringAtom( " 0");
		/// <summary>
		/// The value equals int.MaxValue, the largest 32-bit signed integer.
		/// </summary>
		static public IntegerAtom MaxIntegerValue = new IntegerAtom( 2147483647);
		/// <summary>
		/// These seven fields start as null and nothing here assigns them, so a reader gets null
		/// unless other code stores a compound first.
		/// </summary>
		static public Compound EmptyCompound1 = null;
		static public Compound EmptyCompound2 = null;
		static public Compound EmptyCompound3 = null;
		static public Compound EmptyCompound4 = null;
		static public Compound EmptyCompound5 = null;
		static public Compound EmptyCompound6 = null;
		static public Compound EmptyCompound7 = null;
	}
}
