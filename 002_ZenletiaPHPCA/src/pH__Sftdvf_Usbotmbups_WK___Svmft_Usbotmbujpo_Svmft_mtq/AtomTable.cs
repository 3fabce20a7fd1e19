/*
 * Holds a shared set of prebuilt atoms as public static fields: integer atoms, string atoms and
 * single-character atoms, plus thirteen Compound slots. Callers refer to these shared instances
 * instead of each building its own. The static initializer creates every atom once, in declaration
 * order, and no field depends on another. None of the fields is readonly, so any code that
 * reassigns one changes the value that every other user of the class sees.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	using System;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

	/// <summary>
	/// Serialization covers only instance state. This class declares only static fields, so a
	/// serialized instance carries none of these values.
	/// </summary>
	[Serializable()]
	public class AtomTable
	{
		/// <summary>
		/// Integer atoms for 0 and 1. These are separate objects from OneString and from the
		/// character atoms for the same digits.
		/// </summary>
		public static IntegerAtom ZeroInteger = new IntegerAtom(0);
		public static IntegerAtom OneInteger = new IntegerAtom(1);
		/// <summary>
		/// This string atom is also shared; the next field is the same kind of atom with ordinary
		/// text.
		/// </summary>
		public static StringAtom EmptyString = new StringAtom(""); // ""
		public static StringAtom SystemString = new StringAtom("System");
		/// <summary>
		/// The trailing colon and space are part of the stored text.
		/// </summary>
		public static StringAtom RenamedNamePrefix = new StringAtom("Renamed-name: ");
		public static StringAtom GeneratedAuxString = new StringAtom("generatedAux");
		/// <summary>
		/// Holds the single line-feed character (U+000A), not the two characters backslash and n.
		/// </summary>
		public static CharacterAtom NewLineChar = new CharacterAtom('\n');
		public static StringAtom ToInt32Name = new StringAtom("ToInt32");
		/// <summary>
		/// A three-character prefix ending in a dot. FieldPrefix has the same shape and differs
		/// only in its middle letter.
		/// </summary>
		public static StringAtom GlobalPrefix = new StringAtom("$g.");
		public static StringAtom RenamedSuffix = new StringAtom("_Renamed");
		public static StringAtom ExceptionName = new StringAtom("Exception");
		public static StringAtom CByteName = new StringAtom("CByte");
		public static StringAtom CompareToName = new StringAtom("CompareTo");
		public static StringAtom ConvertingToIntegerMessage = new StringAtom("converting to integer");
		public static StringAtom CSngName = new StringAtom("CSng");
		/// <summary>
		/// The text is wrapped in three dollar signs on each side, which sets it apart from the
		/// single DollarChar atom.
		/// </summary>
		public static StringAtom ForEachRenameMarker = new StringAtom("$$$FOREACH_RENAME$$$");
		public static CharacterAtom HashChar = new CharacterAtom('#');
		public static StringAtom CTypeName = new StringAtom("CType");
		public static CharacterAtom PercentChar = new CharacterAtom('%');
		public static StringAtom BoolRenamedName = new StringAtom("bool_Renamed");
		public static IntegerAtom ThirtySixInteger = new IntegerAtom(36);
		/// <summary>
		/// A one-character string atom. DotChar holds the same character as a CharacterAtom, and
		/// the two are distinct objects of different types.
		/// </summary>
		public static StringAtom DotString = new StringAtom(".");
		public static CharacterAtom CloseParenChar = new CharacterAtom(')');
		public static StringAtom OrderedMapName = new StringAtom("OrderedMap");
		public static StringAtom ToDoubleName = new StringAtom("ToDouble");
		public static StringAtom CIntName = new StringAtom("CInt");
		public static CharacterAtom MinusChar = new CharacterAtom('-');
		public static CharacterAtom DotChar = new CharacterAtom('.');
		public static CharacterAtom SlashChar = new CharacterAtom('/');
		public static StringAtom OperatorName = new StringAtom("Operator");
		/// <summary>
		/// Stored as a StringAtom, alongside OneInteger and OneChar, which hold the same digit as
		/// other atom types.
		/// </summary>
		public static StringAtom OneString = new StringAtom("1");
		public static CharacterAtom TwoChar = new CharacterAtom('2');
		public static StringAtom CLngName = new StringAtom("CLng");
		public static StringAtom StringRenamedName = new StringAtom("string_Renamed");
		/// <summary>
		/// A string atom. EqualsChar holds the same symbol as a CharacterAtom.
		/// </summary>
		public static StringAtom EqualsString = new StringAtom("=");
		/// <summary>
		/// Digit characters are not grouped together. All ten digits from '0' to '9' have fields,
		/// but they are spread through the class, so look them up by name rather than by position.
		/// </summary>
		public static CharacterAtom SixChar = new CharacterAtom('6');
		public static CharacterAtom SevenChar = new CharacterAtom('7');
		public static CharacterAtom EightChar = new CharacterAtom('8');
		public static CharacterAtom NineChar = new CharacterAtom('9');
		public static CharacterAtom ColonChar = new CharacterAtom(':');
		public static CharacterAtom SemicolonChar = new CharacterAtom(';');
		public static CharacterAtom LessThanChar = new CharacterAtom('<');
		public static StringAtom CDblName = new StringAtom("CDbl");
		public static CharacterAtom GreaterThanChar = new CharacterAtom('>');
		public static CharacterAtom QuestionChar = new CharacterAtom('?');
		public static CharacterAtom AtChar = new CharacterAtom('@');
		public static CharacterAtom FiveChar = new CharacterAtom('5');
		public static CharacterAtom ThreeChar = new CharacterAtom('3');
		public static CharacterAtom EqualsChar = new CharacterAtom('=');
		public static CharacterAtom CommaChar = new CharacterAtom(',');
		public static CharacterAtom ZeroChar = new CharacterAtom('0');
		public static CharacterAtom FourChar = new CharacterAtom('4');
		public static StringAtom SystemConvertString = new StringAtom("System.Convert");
		public static CharacterAtom AsteriskChar = new CharacterAtom('*');
		public static CharacterAtom OneChar = new CharacterAtom('1');
		public static CharacterAtom AmpersandChar = new CharacterAtom('&');
		/// <summary>
		/// The C# escape yields one apostrophe character.
		/// </summary>
		public static CharacterAtom ApostropheChar = new CharacterAtom('\'');
		public static CharacterAtom PlusChar = new CharacterAtom('+');
		public static CharacterAtom SpaceChar = new CharacterAtom(' ');
		public static CharacterAtom DollarChar = new CharacterAtom('$');
		public static CharacterAtom OpenParenChar = new CharacterAtom('(');
		public static CharacterAtom BangChar = new CharacterAtom('!');
		public static CharacterAtom QuoteChar = new CharacterAtom('"');
		public static StringAtom ToBooleanName = new StringAtom("ToBoolean");
		public static CharacterAtom OpenBracketChar = new CharacterAtom('[');
		/// <summary>
		/// Stored in upper case, as is TrueString. Any comparison against these atoms sees only the
		/// upper-case spelling as stored here.
		/// </summary>
		public static StringAtom FalseString = new StringAtom("FALSE");
		public static CharacterAtom CloseBracketChar = new CharacterAtom(']');
		/// <summary>
		/// The C# literal decodes to two characters: a backslash followed by a double quote. It is
		/// not a lone quote like QuoteChar.
		/// </summary>
		public static StringAtom EscapedQuoteString = new StringAtom("\\\"");
		public static CharacterAtom UnderscoreChar = new CharacterAtom('_');
		/// <summary>
		/// The escape yields a single backslash character.
		/// </summary>
		public static CharacterAtom BackslashChar = new CharacterAtom('\\');
		/// <summary>
		/// Only a scattered handful of letters have fields, a mix of upper and lower case, so a
		/// letter with no field must be built as a new CharacterAtom.
		/// </summary>
		public static CharacterAtom UpperAChar = new CharacterAtom('A');
		public static CharacterAtom CaretChar = new CharacterAtom('^');
		public static CharacterAtom LowerDChar = new CharacterAtom('d');
		public static CharacterAtom LowerEChar = new CharacterAtom('e');
		public static CharacterAtom LowerAChar = new CharacterAtom('a');
		public static StringAtom CShortName = new StringAtom("CShort");
		public static StringAtom TrueString = new StringAtom("TRUE");
		public static CharacterAtom LowerIChar = new CharacterAtom('i');
		public static CharacterAtom LowerGChar = new CharacterAtom('g');
		public static CharacterAtom LowerMChar = new CharacterAtom('m');
		public static CharacterAtom LowerNChar = new CharacterAtom('n');
		public static CharacterAtom UpperOChar = new CharacterAtom('O');
		public static CharacterAtom LowerPChar = new CharacterAtom('p');
		public static StringAtom TypeSupportName = new StringAtom("TypeSupport");
		public static StringAtom CCharName = new StringAtom("CChar");
		public static CharacterAtom LowerSChar = new CharacterAtom('s');
		public static CharacterAtom LowerTChar = new CharacterAtom('t');
		public static CharacterAtom LowerUChar = new CharacterAtom('u');
		public static CharacterAtom UpperRChar = new CharacterAtom('R');
		public static CharacterAtom LowerXChar = new CharacterAtom('x');
		public static CharacterAtom OpenBraceChar = new CharacterAtom('{');
		public static CharacterAtom PipeChar = new CharacterAtom('|');
		public static CharacterAtom CloseBraceChar = new CharacterAtom('}');
		public static StringAtom ObjectRenamedName = new StringAtom("object_Renamed");
		public static StringAtom ToArrayName = new StringAtom("ToArray");
		/// <summary>
		/// A string form of the '@' symbol. AtChar holds the same symbol as a CharacterAtom.
		/// </summary>
		public static StringAtom AtString = new StringAtom("@");
		public static StringAtom CBoolName = new StringAtom("CBool");
		public static CharacterAtom LowerRChar = new CharacterAtom('r');
		public static CharacterAtom TildeChar = new CharacterAtom('~');
		public static CharacterAtom UpperMChar = new CharacterAtom('M');
		public static CharacterAtom LowerHChar = new CharacterAtom('h');
		public static StringAtom ToStringName = new StringAtom("ToString");
		/// <summary>
		/// Same three-character shape as GlobalPrefix, ending in a dot.
		/// </summary>
		public static StringAtom FieldPrefix = new StringAtom("$f.");
		public static StringAtom TempString = new StringAtom("temp");
		/// <summary>
		/// The thirteen Compound slots start as null, and nothing in this class assigns them.
		/// Because they are public and static, any code can set them, and any read must handle null
		/// until that happens.
		/// </summary>
		public static Compound CachedCompound01 = null;
		public static Compound CachedCompound02 = null;
		public static Compound CachedCompound03 = null;
		public static Compound CachedCompound04 = null;
		public static Compound CachedCompound05 = null;
		public static Compound CachedCompound06 = null;
		public static Compound CachedCompound07 = null;
		public static Compound CachedCompound08 = null;
		public static Compound CachedCompound09 = null;
		public static Compound CachedCompound10 = null;
		public static Compound CachedCompound11 = null;
		public static Compound CachedCompound12 = null;
		public static Compound CachedCompound13 = null;
	}
}
