/*
 * Holds a shared set of parser atoms: string atoms with member names, type names and attribute
 * names, integer atoms, and character atoms, plus a run of compound slots. Everything is a public
 * static field, so every user reads the same object instead of building its own atom each time.
 * The atoms are built once by field initializers when the class is first touched. The compound
 * slots get no value here and stay null until something stores one.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.rewrite;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.output.streams;

namespace PHPTyper.Closures5
{
    /// <summary>
    /// The class declares only static fields, and serialization stores instance fields, so a
    /// serialized instance carries none of these values.
    /// </summary>
    [Serializable]
    public class AtomConstants
    {
        /// <summary>
        /// These fields are not readonly, so any code can replace an atom, and that change is seen
        /// by every later reader of the field.
        /// </summary>
        public static StringAtom CountName = new StringAtom("Count");

        public static IntegerAtom One = new IntegerAtom(1L);

        public static IntegerAtom Two = new IntegerAtom(2L);

        public static StringAtom RemoveName = new StringAtom("Remove");

        public static StringAtom ItemName = new StringAtom("Item");

        /// <summary>
        /// Has no initializer, so it starts as null, like every CachedCompound slot below; callers
        /// must handle null until a value is assigned.
        /// </summary>
        public static Compound CachedCompound01;

        public static Compound CachedCompound02;

        public static IntegerAtom Three = new IntegerAtom(3L);

        public static Compound CachedCompound03;

        public static Compound CachedCompound04;

        public static Compound CachedCompound05;

        public static Compound CachedCompound06;

        public static Compound CachedCompound07;

        public static Compound CachedCompound08;

        public static Compound CachedCompound09;

        public static StringAtom VbRunName = new StringAtom("VBRUN");

        public static StringAtom AstExtension = new StringAtom(".ast");

        public static StringAtom OleColorType = new StringAtom("stdole.OLE_COLOR");

        public static StringAtom ControlTypeAttribute = new StringAtom("@control_type");

        public static StringAtom SerializedStringMarker = new StringAtom("~S");

        public static StringAtom EmptyString = new StringAtom("");

        public static CharacterAtom NewLineChar = new CharacterAtom('\n');

        public static StringAtom StdoleName = new StringAtom("stdole");

        public static StringAtom OleCancelBoolType = new StringAtom("stdole.OLE_CANCELBOOL");

        /// <summary>
        /// Holds -2147483648, the smallest 32-bit signed integer, written as a long literal like
        /// the other IntegerAtom values; it pairs with IntMaxValue.
        /// </summary>
        public static IntegerAtom IntMinValue = new IntegerAtom(-2147483648L);

        public static StringAtom OleOptExclusiveType = new StringAtom("stdole.OLE_OPTEXCLUSIVE");

        public static Compound CachedCompound10;

        public static Compound CachedCompound11;

        public static Compound CachedCompound12;

        public static IntegerAtom Zero = new IntegerAtom(0L);

        public static StringAtom OleHandleType = new StringAtom("stdole.OLE_HANDLE");

        public static StringAtom ElementTypeAttribute = new StringAtom("@element_type");

        public static StringAtom VbaName = new StringAtom("VBA");

        public static StringAtom LBoundName = new StringAtom("LBound");

        public static StringAtom ControlArrayVirtualName = new StringAtom("~virtual.@ControlArray");

        public static Compound CachedCompound13;

        public static StringAtom UBoundName = new StringAtom("UBound");

        public static CharacterAtom SpaceChar = new CharacterAtom(' ');

        public static StringAtom IndexName = new StringAtom("Index");

        public static Compound CachedCompound14;

        public static StringAtom VbaCollectionType = new StringAtom("VBA.Collection");

        public static CharacterAtom CaretChar = new CharacterAtom('^');

        public static CharacterAtom UnderscoreChar = new CharacterAtom('_');

        /// <summary>
        /// The encoding name is kept as an atom here, like the other text values, rather than as a
        /// .NET Encoding object.
        /// </summary>
        public static StringAtom Utf16LeEncoding = new StringAtom("UTF-16LE");

        public static StringAtom OleXSizeHimetricType = new StringAtom("stdole.OLE_XSIZE_HIMETRIC");

        public static Compound CachedCompound15;

        public static StringAtom IdName = new StringAtom("ID");

        public static StringAtom VbName = new StringAtom("VB");

        public static CharacterAtom DotChar = new CharacterAtom('.');

        public static StringAtom NameAttribute = new StringAtom("name");

        public static StringAtom AddName = new StringAtom("Add");

        /// <summary>
        /// Holds 2147483647, the largest 32-bit signed integer; with IntMinValue it marks both ends
        /// of the Int32 range.
        /// </summary>
        public static IntegerAtom IntMaxValue = new IntegerAtom(2147483647L);

        public static StringAtom OleYSizeHimetricType = new StringAtom("stdole.OLE_YSIZE_HIMETRIC");

        public static StringAtom OleTriStateType = new StringAtom("stdole.OLE_TRISTATE");

        public static StringAtom CtlName = new StringAtom("Ctl");

        /// <summary>
        /// The explicit null matches the default value the other CachedCompound slots already get,
        /// so this slot behaves the same as they do.
        /// </summary>
        public static Compound CachedCompound16 = null;

    }
}
