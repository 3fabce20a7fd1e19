/*
 * Holds a fixed set of shared runtime atoms in public static fields. They are integer atoms for
 * -1, 0 and 1, and string atoms carrying member and type names in bare, partly qualified and fully
 * qualified spellings. There are also a few literal strings, and thirty-four Compound slots that
 * start out null. The class has no instance members and no methods. Every field is set by its
 * static initializer when the type is first used.
 */
namespace Zenletia.PHPCA.Maps.StringFunctionTables
{
   using Zenletia.Kablok.Runtime.evaluator.environments;
   using Zenletia.Kablok.Runtime.evaluator.streams;
   using Zenletia.Kablok.Runtime.exceptions;
   using Zenletia.Kablok.Runtime.parser;
   using Zenletia.Kablok.Runtime.parser.sexpressions;
   using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
   using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
   using Zenletia.PHPCA.Maps;
   /// <summary>
   /// The attribute covers instance serialization only; static fields are never serialized, so none
   /// of the values below travel with a serialized object of this type.
   /// </summary>
   [System.Serializable]
   public class FunctionNameTable
   {
      /// <summary>
      /// Thirty-four slots, numbered 01 to 34, all begin as null and nothing in this class assigns
      /// them, so any reader must set one or handle null before using it as a Compound.
      /// </summary>
      public static Compound CachedPattern01 = null;
      public static Compound CachedPattern02 = null;
      public static Compound CachedPattern03 = null;
      public static Compound CachedPattern04 = null;
      public static Compound CachedPattern05 = null;
      public static Compound CachedPattern06 = null;
      public static Compound CachedPattern07 = null;
      public static Compound CachedPattern08 = null;
      public static Compound CachedPattern09 = null;
      public static Compound CachedPattern10 = null;
      public static Compound CachedPattern11 = null;
      public static Compound CachedPattern12 = null;
      public static Compound CachedPattern13 = null;
      public static Compound CachedPattern14 = null;
      public static Compound CachedPattern15 = null;
      public static Compound CachedPattern16 = null;
      public static Compound CachedPattern17 = null;
      public static Compound CachedPattern18 = null;
      public static Compound CachedPattern19 = null;
      public static Compound CachedPattern20 = null;
      public static Compound CachedPattern21 = null;
      public static Compound CachedPattern22 = null;
      public static Compound CachedPattern23 = null;
      public static Compound CachedPattern24 = null;
      public static Compound CachedPattern25 = null;
      public static Compound CachedPattern26 = null;
      public static Compound CachedPattern27 = null;
      public static Compound CachedPattern28 = null;
      public static Compound CachedPattern29 = null;
      public static Compound CachedPattern30 = null;
      public static Compound CachedPattern31 = null;
      public static Compound CachedPattern32 = null;
      public static Compound CachedPattern33 = null;
      public static Compound CachedPattern34 = null;
      /// <summary>
      /// These are integer atoms for -1 and 1, with ZeroAtom further down completing the set. They
      /// are distinct from ZeroString, which wraps the text "0" rather than the number.
      /// </summary>
      public static IntegerAtom NegativeOneAtom = new IntegerAtom(-1);
      public static IntegerAtom OneAtom = new IntegerAtom(1);
      /// <summary>
      /// This upper-case constant name is kept as plain text, and PadRightConstant is its
      /// right-side counterpart. Neither is the padding method name held by PadLeftName or
      /// PadRightName.
      /// </summary>
      public static StringAtom PadLeftConstant = new StringAtom("STR_PAD_LEFT");
      public static StringAtom JoinName = new StringAtom("Join");
      /// <summary>
      /// This name begins with a dot and has no namespace before StringSupport, unlike the
      /// System.String forms. StringCompareQualifiedName and PadQualifiedName share this
      /// leading-dot shape, while StringReplaceName holds the bare method name.
      /// </summary>
      public static StringAtom StringReplaceQualifiedName = new StringAtom(".StringSupport.StringReplace");
      public static StringAtom ComputeMd5Name = new StringAtom("ComputeMD5");
      public static IntegerAtom ZeroAtom = new IntegerAtom(0);
      public static StringAtom EmptyString = new StringAtom("");
      /// <summary>
      /// Each System.String name here has a bare twin with the same text after the last dot:
      /// SplitName, TrimName, ReplaceName, SubstringName, PadLeftName and PadRightName.
      /// </summary>
      public static StringAtom SplitQualifiedName = new StringAtom("System.String.Split");
      public static StringAtom TrimStartName = new StringAtom("TrimStart");
      public static StringAtom StringShuffleName = new StringAtom("StringShuffle");
      /// <summary>
      /// The same dotted path is also held in pieces as SystemName, WebName, HttpUtilityName and
      /// HtmlDecodeName. HtmlEncodeQualifiedName shares every piece but the last.
      /// </summary>
      public static StringAtom HtmlDecodeQualifiedName = new StringAtom("System.Web.HttpUtility.HtmlDecode");
      public static StringAtom OrderedMapName = new StringAtom("OrderedMap");
      /// <summary>
      /// The doubled backslash in the literal gives a two-character string, a backslash followed by
      /// the letter r, not a carriage return. TabEscape and NewlineEscape follow the same rule, so
      /// each holds the escape sequence as text.
      /// </summary>
      public static StringAtom CarriageReturnEscape = new StringAtom("\\r");
      public static StringAtom TabEscape = new StringAtom("\\t");
      public static StringAtom ComputeSha1FromFileName = new StringAtom("ComputeSHA1FromFile");
      public static StringAtom ReplaceName = new StringAtom("Replace");
      public static StringAtom QuoteMetaName = new StringAtom("QuoteMeta");
      public static StringAtom SpaceString = new StringAtom(" ");
      public static StringAtom TrimQualifiedName = new StringAtom("System.String.Trim");
      public static StringAtom RemoveSlashesName = new StringAtom("RemoveSlashes");
      public static StringAtom StringTokenizerName = new StringAtom("StringTokenizer");
      public static StringAtom StringCompareName = new StringAtom("StringCompare");
      public static StringAtom HttpUtilityName = new StringAtom("HttpUtility");
      public static StringAtom PadQualifiedName = new StringAtom(".StringSupport.Pad");
      public static StringAtom PadName = new StringAtom("Pad");
      public static StringAtom InsertName = new StringAtom("Insert");
      public static StringAtom ZeroString = new StringAtom("0");
      public static StringAtom PadLeftName = new StringAtom("PadLeft");
      public static StringAtom GetNumberFormatInfoName = new StringAtom("GetNumberFormatInfo");
      public static StringAtom PadRightQualifiedName = new StringAtom("System.String.PadRight");
      public static StringAtom WebName = new StringAtom("Web");
      public static StringAtom HtmlDecodeName = new StringAtom("HtmlDecode");
      public static StringAtom StringBuilderName = new StringAtom("StringBuilder");
      public static StringAtom AddSlashesName = new StringAtom("AddSlashes");
      public static StringAtom HtmlEncodeName = new StringAtom("HtmlEncode");
      /// <summary>
      /// This and StringTrimEndName are qualified only by the type name String. That sits between
      /// the bare TrimStart and TrimEnd names and the System.String spelling used for other
      /// members.
      /// </summary>
      public static StringAtom StringTrimStartName = new StringAtom("String.TrimStart");
      public static StringAtom BinToHexName = new StringAtom("BinToHex");
      public static StringAtom IndexOfAnyName = new StringAtom("IndexOfAny");
      public static StringAtom SubstringCountName = new StringAtom("SubstringCount");
      public static StringAtom SubstringQualifiedName = new StringAtom("System.String.Substring");
      public static StringAtom ConvertName = new StringAtom("Convert");
      public static StringAtom LengthName = new StringAtom("Length");
      public static StringAtom ToUpperName = new StringAtom("ToUpper");
      public static StringAtom LastIndexOfName = new StringAtom("LastIndexOf");
      public static StringAtom ReplaceQualifiedName = new StringAtom("System.String.Replace");
      public static StringAtom ComputeMd5FromFileName = new StringAtom("ComputeMD5FromFile");
      public static StringAtom HtmlEncodeQualifiedName = new StringAtom("System.Web.HttpUtility.HtmlEncode");
      public static StringAtom PadRightConstant = new StringAtom("STR_PAD_RIGHT");
      public static StringAtom NewlineEscape = new StringAtom("\\n");
      public static StringAtom StringReplaceName = new StringAtom("StringReplace");
      public static StringAtom ToLowerName = new StringAtom("ToLower");
      public static StringAtom TrimEndName = new StringAtom("TrimEnd");
      public static StringAtom IndexOfName = new StringAtom("IndexOf");
      /// <summary>
      /// The lower-case spelling matches the C# keyword, not the System.Char type name.
      /// </summary>
      public static StringAtom CharKeywordName = new StringAtom("char");
      public static StringAtom DummyTargetName = new StringAtom("dummytarget");
      public static StringAtom ToCharArrayName = new StringAtom("ToCharArray");
      public static StringAtom PadRightName = new StringAtom("PadRight");
      public static StringAtom SystemName = new StringAtom("System");
      public static StringAtom TrimName = new StringAtom("Trim");
      public static StringAtom Nl2brName = new StringAtom("Nl2br");
      public static StringAtom StringCompareQualifiedName = new StringAtom(".StringSupport.StringCompare");
      public static StringAtom StringToUpperFirstName = new StringAtom("StringToUpperFirst");
      public static StringAtom PadLeftQualifiedName = new StringAtom("System.String.PadLeft");
      public static StringAtom StringTrimEndName = new StringAtom("String.TrimEnd");
      public static StringAtom SubstringName = new StringAtom("Substring");
      public static StringAtom LastSubstringName = new StringAtom("LastSubstring");
      public static StringAtom ComputeSha1Name = new StringAtom("ComputeSHA1");
      public static StringAtom ToStringName = new StringAtom("ToString");
      public static StringAtom StringSupportName = new StringAtom("StringSupport");
      public static StringAtom SplitName = new StringAtom("Split");
      public static StringAtom StringReverseName = new StringAtom("StringReverse");
   }
}
