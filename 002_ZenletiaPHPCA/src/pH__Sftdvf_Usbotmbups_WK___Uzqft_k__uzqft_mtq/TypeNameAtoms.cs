/*
 * Holds shared string and integer atoms that are built once in the static constructor, which the
 * runtime runs before any of these fields is first accessed. The strings cover plain type names
 * such as int, long, float, double, boolean, char, byte, string, object and void, and VB
 * conversion function names such as CInt, CStr and CBool. They also include the markers
 * "~unresolved" and "null-type", the name ".OrderedMap" and the text "[]". The integers are 0, 1
 * and -1. The fields are public static and not readonly, so any code can replace an atom, and
 * every later reader then sees the replacement.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[Serializable]
	public class TypeNameAtoms
	{
		/// <summary>
		/// Each field refers to one atom instance created in the static constructor, so every
		/// reader of a field gets that same shared instance.
		/// </summary>
		public static StringAtom VbBoolTypeName;
		public static StringAtom VbDoubleTypeName;
		public static IntegerAtom ZeroInteger;
		public static StringAtom CharTypeName;
		public static StringAtom UnresolvedTypeName;
		public static StringAtom VbByteTypeName;
		public static IntegerAtom MinusOneInteger;
		public static IntegerAtom OneInteger;
		public static StringAtom EmptyString;
		public static StringAtom ByteTypeName;
		public static StringAtom ArraySuffix;
		public static StringAtom VbStringTypeName;
		public static StringAtom StringTypeName;
		public static StringAtom VbIntTypeName;
		public static StringAtom VbCharTypeName;
		public static StringAtom DoubleTypeName;
		public static StringAtom VbSingleTypeName;
		public static StringAtom OrderedMapName;
		public static StringAtom NullTypeName;
		public static StringAtom IntTypeName;
		public static StringAtom LongTypeName;
		public static StringAtom FloatTypeName;
		public static StringAtom BooleanTypeName;
		public static StringAtom VoidTypeName;
		public static StringAtom ObjectTypeName;
		public static StringAtom VbLongTypeName;

		/// <summary>
		/// The assignments are not in declaration order, but that has no effect because all of them
		/// complete before any field can be read.
		/// </summary>
		static TypeNameAtoms()
		{
			VbBoolTypeName = new StringAtom("CBool");
			VbDoubleTypeName = new StringAtom("CDbl");
			ZeroInteger = new IntegerAtom(0);
			CharTypeName = new StringAtom("char");
			// Holds a name beginning with a tilde, which keeps it distinct from every plain type
			// name in this class.
			UnresolvedTypeName = new StringAtom("~unresolved");
			VbByteTypeName = new StringAtom("CByte");
			MinusOneInteger = new IntegerAtom(-1);
			OneInteger = new IntegerAtom(1);
			EmptyString = new StringAtom("");
			ByteTypeName = new StringAtom("byte");
			ArraySuffix = new StringAtom("[]");
			VbStringTypeName = new StringAtom("CStr");
			StringTypeName = new StringAtom("string");
			VbIntTypeName = new StringAtom("CInt");
			VbCharTypeName = new StringAtom("CChar");
			DoubleTypeName = new StringAtom("double");
			VbSingleTypeName = new StringAtom("CSng");
			OrderedMapName = new StringAtom(".OrderedMap");
			NullTypeName = new StringAtom("null-type");
			IntTypeName = new StringAtom("int");
			LongTypeName = new StringAtom("long");
			FloatTypeName = new StringAtom("float");
			BooleanTypeName = new StringAtom("boolean");
			VoidTypeName = new StringAtom("void");
			ObjectTypeName = new StringAtom("object");
			VbLongTypeName = new StringAtom("CLng");
		}
	}
}
