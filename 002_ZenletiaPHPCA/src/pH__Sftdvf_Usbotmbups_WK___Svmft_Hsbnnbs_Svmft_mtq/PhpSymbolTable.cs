/*
 * Keeps one shared instance of each S-expression atom for PHP built-in function names, language
 * keywords, upper-case directive names and marker strings, so callers can reuse these values
 * instead of building new atoms. It also holds a set of Compound slots. Every member is a public
 * static field on a serializable partial class. The atoms are created once by field initializers,
 * while the Compound fields are left unassigned here, and neither constructor does any work.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
	[Serializable()]
	public partial class PhpSymbolTable
	{
		/// <summary>
		/// These fields are not readonly, so any code can replace an atom and every later reader in
		/// the process sees the replacement; callers comparing against them should treat them as
		/// constants.
		/// </summary>
		public static IntegerAtom Zero = new IntegerAtom(0);

		public static IntegerAtom One = new IntegerAtom(1);

		/// <summary>
		/// Upper-case forms such as DEFINE, INCLUDE, ECHO and PRINT are separate atoms from their
		/// lower-case counterparts, so a match against one spelling does not cover the other.
		/// </summary>
		public static StringAtom DefineUpper = new StringAtom("DEFINE");

		public static StringAtom ArrayIntersect = new StringAtom("array_intersect");

		/// <summary>
		/// This atom and FalseTermPattern differ only by one leading dollar sign, three here
		/// against two there, so use the exact field the consumer expects.
		/// </summary>
		public static StringAtom TripleEndJavaMarker = new StringAtom("$$$jsp@endjava");

		public static StringAtom Min = new StringAtom("min");

		public static StringAtom Isset = new StringAtom("isset");

		public static IntegerAtom Seven = new IntegerAtom(7);

		public static StringAtom IncludeUpper = new StringAtom("INCLUDE");

		public static StringAtom UncommentDefine = new StringAtom("@UNCOMMENTAFTERMIGATION#define");

		public static StringAtom This = new StringAtom("this");

		public static StringAtom EmptyString = new StringAtom("");

		public static StringAtom ArrayDiff = new StringAtom("array_diff");

		public static StringAtom ArrayPush = new StringAtom("array_push");

		public static StringAtom Static = new StringAtom("static");

		public static StringAtom ArrayMergeRecursive = new StringAtom("array_merge_recursive");

		public static StringAtom SetValue = new StringAtom("SetValue");

		public static StringAtom Temp = new StringAtom("temp");

		public static StringAtom HtmlMarker = new StringAtom("$$jsp@html");

		public static StringAtom SessionRegister = new StringAtom("session_register");

		public static StringAtom EchoUpper = new StringAtom("ECHO");

		public static CharacterAtom NewLine = new CharacterAtom('\n');

		public static StringAtom TypeOf = new StringAtom("typeof");

		public static StringAtom UncommentUndef = new StringAtom("@UNCOMMENTAFTERMIGATION#undef");

		public static StringAtom Global = new StringAtom("global");

		public static StringAtom Compact = new StringAtom("compact");

		public static StringAtom Base = new StringAtom("base");

		public static StringAtom CallUserFunc = new StringAtom("call_user_func");

		public static StringAtom ArrayIntersectAssoc = new StringAtom("array_intersect_assoc");

		public static StringAtom CallUserMethod = new StringAtom("call_user_method");

		public static StringAtom ArrayMap = new StringAtom("array_map");

		public static StringAtom Echo = new StringAtom("echo");

		public static StringAtom Parent = new StringAtom("parent");

		public static StringAtom VarDump = new StringAtom("var_dump");

		public static StringAtom PrintUpper = new StringAtom("PRINT");

		public static StringAtom FalseTermPattern = new StringAtom("$$jsp@endjava");

		public static StringAtom Var = new StringAtom("var");

		public static StringAtom RequireOnceUpper = new StringAtom("REQUIRE_ONCE");

		public static StringAtom Max = new StringAtom("max");

		public static StringAtom Unset = new StringAtom("unset");

		public static StringAtom ArrayMultisort = new StringAtom("array_multisort");

		public static StringAtom IncludeOnceUpper = new StringAtom("INCLUDE_ONCE");

		public static StringAtom ArrayUnshift = new StringAtom("array_unshift");

		public static StringAtom RequireUpper = new StringAtom("REQUIRE");

		public static StringAtom GetValue = new StringAtom("GetValue");

		public static StringAtom EmptyTermPattern = new StringAtom("$$jsp@beginjava");

		public static StringAtom ArrayMerge = new StringAtom("array_merge");

		public static StringAtom ArrayDiffAssoc = new StringAtom("array_diff_assoc");

		/// <summary>
		/// Holds the four-letter text null as a string atom, not a C# null reference.
		/// </summary>
		public static StringAtom Null = new StringAtom("null");

		/// <summary>
		/// The Compound fields below have no initializer and the static constructor leaves them
		/// alone, so each reads as null until some other code stores a term in it; readers must
		/// check for null.
		/// </summary>
		public static Compound TempTermCache;

		public static Compound UnsetTermCache;

		public static Compound SetValueTermCache;

		public static Compound IssetTermCache;

		public static Compound SevenTermCache;

		public static Compound EchoTermCache;

		public static Compound TypeOfTermCache;

		public static Compound FalseTermCache;

		public static Compound OtherTermCache;

		public static Compound BaseTermCache;

		public static Compound OneTermCache;

		public static Compound EmptyTermCache;

		public PhpSymbolTable()
		{
		}

		/// <summary>
		/// Because an explicit static constructor is present, the field initializers above run when
		/// the type is first accessed, not at an earlier point chosen by the runtime.
		/// </summary>
		static PhpSymbolTable()
		{
		}
	}
}
