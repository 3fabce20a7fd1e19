/*
 * Defines two holder classes of shared static values for the PHPTyper.Closures6 namespace.
 * KnownSymbols turns a fixed set of names into SymbolAtom values through P.SymbolTable.getSymbol,
 * so callers can use the atoms stored in its fields. The names are plain symbols such as "deref"
 * or "setstrength", and keywords with a leading colon such as ":integer" or ":array". TypeLabels
 * holds StringAtom text pieces: mostly type names followed by one space, plus a few parentheses.
 * It also holds a set of Compound slots that its static constructor leaves null. The two classes
 * share no state, and nothing in this code links a keyword symbol to its matching label.
 */
using System;
using System.Windows.Forms;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.collections;
using Zenletia.Kablok.Runtime.types;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.booleans;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.conses;
using Zenletia.Kablok.Runtime.parser.characters;
using Zenletia.Kablok.Runtime.parser.flow;
using Zenletia.Kablok.Runtime.parser.numbers;
using Zenletia.Kablok.Runtime.parser.strings;
using Zenletia.Kablok.Runtime.parser.terminals;
using Zenletia.Kablok.Runtime.parser.chars;
using System.Drawing.Drawing2D;
using H=Zenletia.Kablok.Runtime.Help;
using P=Zenletia.Kablok.Runtime.parser;
using T=Zenletia.Kablok.Runtime.parser.terminals;
using GForm = System.Windows.Forms.Form;
using GModel = System.ComponentModel;
using PHPTyper;
namespace PHPTyper.Closures6
{
	[Serializable]
	public partial class KnownSymbols
	{
		/// <summary>
		/// KnownSymbols has no static constructor, so these initializers run in text order at a
		/// moment the runtime chooses, no later than the first read of any of its static fields.
		/// Each getSymbol call here runs once per application domain. The fields are not readonly,
		/// so assigning one elsewhere changes the atom every later reader sees.
		/// </summary>
		public static  SymbolAtom DoubleKeyword = P.SymbolTable.getSymbol(":double") ;
		public static  SymbolAtom SetStrength = P.SymbolTable.getSymbol("setstrength") ;
		public static  SymbolAtom IntegerKeyword = P.SymbolTable.getSymbol(":integer") ;
		public static  SymbolAtom Joint = P.SymbolTable.getSymbol("joint") ;
		public static  SymbolAtom Deref = P.SymbolTable.getSymbol("deref") ;
		/// <summary>
		/// The colon is part of the name passed to getSymbol. So ":+" here and "+" in Plus are two
		/// different lookups, as are ":null" in NullKeyword and "*null*" in Null.
		/// </summary>
		public static  SymbolAtom PlusKeyword = P.SymbolTable.getSymbol(":+") ;
		public static  SymbolAtom AmpersandKeyword = P.SymbolTable.getSymbol(":&") ;
		public static  SymbolAtom VariantKeyword = P.SymbolTable.getSymbol(":variant") ;
		public static  SymbolAtom EmptyKeyword = P.SymbolTable.getSymbol(":empty") ;
		public static  SymbolAtom DominantType = P.SymbolTable.getSymbol("dominanttype") ;
		public static  SymbolAtom MyselfUpper = P.SymbolTable.getSymbol("myself-upper") ;
		public static  SymbolAtom Source = P.SymbolTable.getSymbol("source") ;
		public static  SymbolAtom Context = P.SymbolTable.getSymbol("context") ;
		public static  SymbolAtom IsNullable = P.SymbolTable.getSymbol("nullable?") ;
		public static  SymbolAtom GetSource = P.SymbolTable.getSymbol("getsource") ;
		public static  SymbolAtom SetSource = P.SymbolTable.getSymbol("setsource") ;
		public static  SymbolAtom NewSource = P.SymbolTable.getSymbol("newsource") ;
		public static  SymbolAtom Value = P.SymbolTable.getSymbol("value") ;
		public static  SymbolAtom The = P.SymbolTable.getSymbol("the") ;
		public static  SymbolAtom BottomKeyword = P.SymbolTable.getSymbol(":bottom") ;
		public static  SymbolAtom GetStrength = P.SymbolTable.getSymbol("getstrength") ;
		public static  SymbolAtom IncStrength = P.SymbolTable.getSymbol("incstrength") ;
		public static  SymbolAtom IsIn = P.SymbolTable.getSymbol("in?") ;
		public static  SymbolAtom DerefCont = P.SymbolTable.getSymbol("derefcont") ;
		public static  SymbolAtom ARef = P.SymbolTable.getSymbol("^aref") ;
		public static  SymbolAtom RefCheck = P.SymbolTable.getSymbol("refcheck") ;
		public static  SymbolAtom IsBold = P.SymbolTable.getSymbol("bold?") ;
		public static  SymbolAtom BooleanKeyword = P.SymbolTable.getSymbol(":boolean") ;
		public static  SymbolAtom Add = P.SymbolTable.getSymbol("add") ;
		public static  SymbolAtom Other = P.SymbolTable.getSymbol("other") ;
		public static  SymbolAtom Temp = P.SymbolTable.getSymbol("temp") ;
		public static  SymbolAtom NumberKeyword = P.SymbolTable.getSymbol(":number") ;
		public static  SymbolAtom ULongKeyword = P.SymbolTable.getSymbol(":ulong") ;
		public static  SymbolAtom DateKeyword = P.SymbolTable.getSymbol(":date") ;
		public static  SymbolAtom UInt32Keyword = P.SymbolTable.getSymbol(":uint32") ;
		public static  SymbolAtom UIntegerKeyword = P.SymbolTable.getSymbol(":uinteger") ;
		public static  SymbolAtom DecimalKeyword = P.SymbolTable.getSymbol(":decimal") ;
		public static  SymbolAtom NothingKeyword = P.SymbolTable.getSymbol(":nothing") ;
		public static  SymbolAtom ObjectKeyword = P.SymbolTable.getSymbol(":object") ;
		public static  SymbolAtom RemKeyword = P.SymbolTable.getSymbol(":rem") ;
		public static  SymbolAtom ZeroKeyword = P.SymbolTable.getSymbol(":zero") ;
		public static  SymbolAtom InitialType = P.SymbolTable.getSymbol("initialtype") ;
		public static  SymbolAtom SetType = P.SymbolTable.getSymbol("settype") ;
		public static  SymbolAtom AdjustContext = P.SymbolTable.getSymbol("adjust-context") ;
		public static  SymbolAtom SetContext = P.SymbolTable.getSymbol("setcontext") ;
		public static  SymbolAtom GetContext = P.SymbolTable.getSymbol("getcontext") ;
		public static  SymbolAtom ByteKeyword = P.SymbolTable.getSymbol(":byte") ;
		/// <summary>
		/// Asterisks are kept inside the looked-up name. This field therefore names
		/// "*min_strength*", not "min_strength".
		/// </summary>
		public static  SymbolAtom MinStrength = P.SymbolTable.getSymbol("*min_strength*") ;
		public static  SymbolAtom Plus = P.SymbolTable.getSymbol("+") ;
		public static  SymbolAtom SingleKeyword = P.SymbolTable.getSymbol(":single") ;
		public static  SymbolAtom ClassKeyword = P.SymbolTable.getSymbol(":class") ;
		public static  SymbolAtom Bold = P.SymbolTable.getSymbol("bold") ;
		public static  SymbolAtom X = P.SymbolTable.getSymbol("x") ;
		public static  SymbolAtom ProcessingSub = P.SymbolTable.getSymbol("*processing-sub?*") ;
		public static  SymbolAtom StringKeyword = P.SymbolTable.getSymbol(":string") ;
		public static  SymbolAtom GreaterThan = P.SymbolTable.getSymbol(">") ;
		public static  SymbolAtom R = P.SymbolTable.getSymbol("r") ;
		public static  SymbolAtom ArrayKeyword = P.SymbolTable.getSymbol(":array") ;
		public static  SymbolAtom LongKeyword = P.SymbolTable.getSymbol(":long") ;
		public static  SymbolAtom CurrencyKeyword = P.SymbolTable.getSymbol(":currency") ;
		public static  SymbolAtom Null = P.SymbolTable.getSymbol("*null*") ;
		/// <summary>
		/// True is looked up under the one-letter name "t", not "true".
		/// </summary>
		public static  SymbolAtom True = P.SymbolTable.getSymbol("t") ;
		public static  SymbolAtom V = P.SymbolTable.getSymbol("v") ;
		public static  SymbolAtom Strength = P.SymbolTable.getSymbol("strength") ;
		public static  SymbolAtom CallXOperator = P.SymbolTable.getSymbol("callxoperator") ;
		public static  SymbolAtom TString = P.SymbolTable.getSymbol("tstring") ;
		public static  SymbolAtom TInteger = P.SymbolTable.getSymbol("tinteger") ;
		public static  SymbolAtom ToRef = P.SymbolTable.getSymbol("toref") ;
		public static  SymbolAtom IsRefInDynamic = P.SymbolTable.getSymbol("refindynamic?") ;
		public static  SymbolAtom VbType = P.SymbolTable.getSymbol("vbtype") ;
		public static  SymbolAtom Self = P.SymbolTable.getSymbol("self") ;
		public static  SymbolAtom Myself = P.SymbolTable.getSymbol("myself") ;
		public static  SymbolAtom Me = P.SymbolTable.getSymbol("me") ;
		public static  SymbolAtom Segment = P.SymbolTable.getSymbol("segment") ;
		public static  SymbolAtom Tid = P.SymbolTable.getSymbol("tid") ;
		public static  SymbolAtom Clone = P.SymbolTable.getSymbol("clone") ;
		public static  SymbolAtom NumberToString = P.SymbolTable.getSymbol("number->string") ;
		public static  SymbolAtom GetInitial = P.SymbolTable.getSymbol("getinitial") ;
		public static  SymbolAtom InstanceKeyword = P.SymbolTable.getSymbol(":instance") ;
		public static  SymbolAtom Initial = P.SymbolTable.getSymbol("initial") ;
		public static  SymbolAtom N = P.SymbolTable.getSymbol("n") ;
		public static  SymbolAtom S = P.SymbolTable.getSymbol("s") ;
		public static  SymbolAtom StringAppend = P.SymbolTable.getSymbol("string-append") ;
		public static  SymbolAtom TrimR = P.SymbolTable.getSymbol("trimr") ;
		public static  SymbolAtom Type = P.SymbolTable.getSymbol("type") ;
		public static  SymbolAtom IsSomeInSegment = P.SymbolTable.getSymbol("some-in-segment?") ;
		public static  SymbolAtom IsSame = P.SymbolTable.getSymbol("same?") ;
		public static  SymbolAtom BangKeyword = P.SymbolTable.getSymbol(":!") ;
		public static  SymbolAtom NullKeyword = P.SymbolTable.getSymbol(":null") ;
		public static  SymbolAtom SameAsFuncReturnKeyword = P.SymbolTable.getSymbol(":same-as-func-return") ;
		public static  SymbolAtom Fail = P.SymbolTable.getSymbol("fail") ;
		public static  SymbolAtom ToStringSymbol = P.SymbolTable.getSymbol("tostring") ;
		public static  SymbolAtom M = P.SymbolTable.getSymbol("m") ;
		public static  SymbolAtom Flat = P.SymbolTable.getSymbol("flat") ;
		public static  SymbolAtom IsEqual = P.SymbolTable.getSymbol("equal?") ;
		public static  SymbolAtom Member = P.SymbolTable.getSymbol("member") ;
		/// <summary>
		/// All members are static, so an instance carries no state. Being [Serializable] with no
		/// instance fields, a serialized instance stores nothing, and the static atoms are not part
		/// of it.
		/// </summary>
		public KnownSymbols () {}
	} // class KnownSymbols
} // namespace PHPTyper.Closures6
namespace PHPTyper.Closures6
{
	[Serializable]
	public partial class TypeLabels
	{
		/// <summary>
		/// Each StringAtom field is declared without an initializer and gets its value in the
		/// static constructor below. As with KnownSymbols, none are readonly.
		/// </summary>
		public static  StringAtom CloseParenSpace ;
		public static  StringAtom NothingLabel ;
		public static  StringAtom ULongLabel ;
		public static  StringAtom EmptyLabel ;
		public static  StringAtom NumberLabel ;
		public static  StringAtom DoubleLabel ;
		public static  StringAtom ByteLabel ;
		public static  StringAtom LongLabel ;
		public static  StringAtom ObjectLabel ;
		public static  StringAtom RemLabel ;
		public static  StringAtom IntegerLabel ;
		public static  StringAtom StringLabel ;
		public static  StringAtom NullLabel ;
		public static  StringAtom BottomLabel ;
		public static  StringAtom CurrencyLabel ;
		public static  StringAtom ArrayLabel ;
		public static  StringAtom DateLabel ;
		public static  StringAtom SameAsReturnLabel ;
		public static  StringAtom CloseParen ;
		public static  StringAtom DecimalLabel ;
		public static  StringAtom SingleLabel ;
		public static  StringAtom ArrayOpenLabel ;
		public static  StringAtom BooleanLabel ;
		public static  StringAtom ZeroLabel ;
		public static  StringAtom VariantLabel ;
		public static  StringAtom OpenParen ;
		public static  StringAtom UInt32Label ;
		public static  StringAtom UIntegerLabel ;
		/// <summary>
		/// Each Compound field is assigned null at the end of the static constructor. Any code that
		/// reads one before it is set elsewhere gets null rather than an entry.
		/// </summary>
		public static  Compound NumberEntry ;
		public static  Compound ByteEntry ;
		public static  Compound ZeroEntry ;
		public static  Compound Entries ;
		public static  Compound SameAsReturnEntry ;
		public static  Compound DecimalEntry ;
		public static  Compound BottomEntry ;
		public static  Compound SingleEntry ;
		public static  Compound RemEntry ;
		public static  Compound NullEntry ;
		public static  Compound ObjectEntry ;
		public static  Compound NothingEntry ;
		public static  Compound UIntegerEntry ;
		public static  Compound UInt32Entry ;
		public static  Compound IntegerEntry ;
		public static  Compound CurrencyEntry ;
		public static  Compound DateEntry ;
		public static  Compound DoubleEntry ;
		public static  Compound EmptyEntry ;
		public static  Compound ULongEntry ;
		public static  Compound BooleanEntry ;
		public static  Compound LongEntry ;
		public static  Compound StringEntry ;
		/// <summary>
		/// An explicit static constructor runs exactly once, before the first access to any static
		/// member or the first instance is made. That guarantees every label below holds its text
		/// before any reader can see it. It first builds all the labels, then clears all the
		/// Compound slots, so the order of the two blocks does not affect any value.
		/// </summary>
		static TypeLabels () {
			#line 427 "Structure/phonetype.phd"
			// Each #line directive makes compiler messages and debugger steps for the next
			// statement refer to the given line of Structure/phonetype.phd instead of this file.
			// CloseParenSpace keeps a space after the parenthesis, while CloseParen does not.
			CloseParenSpace = new StringAtom(") ") ;
			#line 742 "Structure/phonetype.phd"
			// Most type labels end in one space. Joining two of them in a row keeps the words
			// apart: "Nothing " followed by "Variant " gives "Nothing Variant ".
			NothingLabel = new StringAtom("Nothing ") ;
			#line 1189 "Structure/phonetype.phd"
			ULongLabel = new StringAtom("ULong ") ;
			#line 234 "Structure/phonetype.phd"
			EmptyLabel = new StringAtom("Empty ") ;
			#line 1073 "Structure/phonetype.phd"
			NumberLabel = new StringAtom("Number ") ;
			#line 1150 "Structure/phonetype.phd"
			DoubleLabel = new StringAtom("Double ") ;
			#line 430 "Structure/phonetype.phd"
			ByteLabel = new StringAtom("Byte ") ;
			#line 1227 "Structure/phonetype.phd"
			LongLabel = new StringAtom("Long ") ;
			#line 622 "Structure/phonetype.phd"
			ObjectLabel = new StringAtom("Object ") ;
			#line 632 "Structure/phonetype.phd"
			// Unlike most labels, RemLabel is a single apostrophe with no trailing space. Text
			// joined right after it starts with no gap.
			RemLabel = new StringAtom("'") ;
			#line 1112 "Structure/phonetype.phd"
			IntegerLabel = new StringAtom("Integer ") ;
			#line 1035 "Structure/phonetype.phd"
			StringLabel = new StringAtom("String ") ;
			#line 88 "Structure/phonetype.phd"
			NullLabel = new StringAtom("") ;
			#line 529 "Structure/phonetype.phd"
			// BottomLabel is the three characters "_|_" plus a space, not a word.
			BottomLabel = new StringAtom("_|_ ") ;
			#line 748 "Structure/phonetype.phd"
			CurrencyLabel = new StringAtom("Currency ") ;
			#line 1199 "Structure/phonetype.phd"
			// ArrayLabel has no trailing space and no parenthesis. ArrayOpenLabel adds "("
			// directly, so the two give different text when followed by another label.
			ArrayLabel = new StringAtom("Array") ;
			#line 754 "Structure/phonetype.phd"
			DateLabel = new StringAtom("Date ") ;
			#line 637 "Structure/phonetype.phd"
			SameAsReturnLabel = new StringAtom("Same as return ") ;
			#line 374 "Structure/phonetype.phd"
			// CloseParen has no trailing space. Joining ArrayOpenLabel, IntegerLabel and
			// CloseParen gives "Array(Integer )", with the space that IntegerLabel carries before
			// the parenthesis.
			CloseParen = new StringAtom(")") ;
			#line 1150 "Structure/phonetype.phd"
			// DecimalLabel, SingleLabel and DoubleLabel are all mapped to the same source line,
			// 1150. A diagnostic on any of these three statements points at that one line.
			DecimalLabel = new StringAtom("Decimal ") ;
			#line 1150 "Structure/phonetype.phd"
			SingleLabel = new StringAtom("Single ") ;
			#line 1189 "Structure/phonetype.phd"
			// ArrayOpenLabel is tagged with the same source line as ULongLabel. Both statements
			// are reported against that one line.
			ArrayOpenLabel = new StringAtom("Array(") ;
			#line 1158 "Structure/phonetype.phd"
			BooleanLabel = new StringAtom("Boolean ") ;
			#line 503 "Structure/phonetype.phd"
			ZeroLabel = new StringAtom("Zero ") ;
			#line 740 "Structure/phonetype.phd"
			VariantLabel = new StringAtom("Variant ") ;
			#line 426 "Structure/phonetype.phd"
			// OpenParen is a bare "(" with no space after it. Text joined right after it begins at
			// the parenthesis.
			OpenParen = new StringAtom("(") ;
			#line 1142 "Structure/phonetype.phd"
			UInt32Label = new StringAtom("UInt32 ") ;
			#line 1173 "Structure/phonetype.phd"
			UIntegerLabel = new StringAtom("UInteger ") ;
			// From here on, every Compound field is set to null explicitly. Each entry starts
			// empty no matter what value it held before this constructor ran.
			NumberEntry = null ;
			ByteEntry = null ;
			ZeroEntry = null ;
			// Entries is cleared along with the individual entries, so it holds no collection
			// until something assigns one.
			Entries = null ;
			SameAsReturnEntry = null ;
			DecimalEntry = null ;
			BottomEntry = null ;
			SingleEntry = null ;
			RemEntry = null ;
			NullEntry = null ;
			ObjectEntry = null ;
			NothingEntry = null ;
			UIntegerEntry = null ;
			UInt32Entry = null ;
			IntegerEntry = null ;
			CurrencyEntry = null ;
			DateEntry = null ;
			DoubleEntry = null ;
			EmptyEntry = null ;
			ULongEntry = null ;
			BooleanEntry = null ;
			LongEntry = null ;
			StringEntry = null ;
		}
		/// <summary>
		/// Like KnownSymbols, TypeLabels keeps all its data in static fields. Creating an instance
		/// triggers the static constructor the first time but adds no state of its own.
		/// </summary>
		public TypeLabels () {}
	} // class TypeLabels
} // namespace PHPTyper.Closures6
