/*
 * Builds one shared set of atoms: fifteen string atoms (markers, punctuation, two keywords and two
 * message texts), three integer atoms for 1, -1 and 0, and two compound slots. The static
 * constructor creates every atom exactly once, so all readers share the same instances. It leaves
 * both compound slots null.
 */
namespace PHPTyper.Closures8
{
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

    /// <summary>
    /// .NET serialization does not write static fields, so this attribute carries none of the
    /// values below; each process gets them from the static constructor.
    /// </summary>
    [System.Serializable]
    public class Literals {
        /// <summary>
        /// Ends in an asterisk. ObjectSlash is the same prefix ending in a slash, and ClassMarker
        /// and ClassSlash repeat that pair for Class.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ObjectMarker;
        /// <summary>
        /// Built from the long literal 1L, as IntegerMinusOne and IntegerZero are built from -1L
        /// and 0L, so each IntegerAtom is constructed from a 64-bit value.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerOne;
        /// <summary>
        /// A dollar sign followed by a plus. Dollar is the bare dollar sign, and DollarSpace is a
        /// dollar sign followed by one space.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DollarPlus;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerMinusOne;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom Dash;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ObjectSlash;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerZero;
        /// <summary>
        /// The text is exactly as written, with no trailing period or space; NullDeepValueMessage
        /// follows the same rule.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CircularReferenceMessage;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ClassMarker;
        /// <summary>
        /// Both keyword atoms end in one space. CloseParen is a closing parenthesis followed by a
        /// space, while OpenParen is the bare character, so the two brackets are not the same
        /// length.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PrivateKeyword;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ClassSlash;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EmptyString;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OpenParen;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PublicKeyword;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CloseParen;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DollarSpace;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom NullDeepValueMessage;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom Dollar;
        /// <summary>
        /// These two slots get no atom. The static constructor sets both to null, so anything that
        /// reads them has to allow for null until some code assigns them.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound SavedCompoundOne;
        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound SavedCompoundTwo;

        /// <summary>
        /// Runs once per application domain, before the first access to any static member of
        /// Literals, so every field is set before a reader sees it. The fields are public and not
        /// readonly, so replacing one changes what every later reader gets.
        /// </summary>
        static Literals() {
            ObjectMarker = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Object*")));
            IntegerOne = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(1L)));
            DollarPlus = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("$+")));
            IntegerMinusOne = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom((-1L))));
            Dash = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("-")));
            ObjectSlash = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Object/")));
            IntegerZero = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(0L)));
            CircularReferenceMessage = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Circular references are not allowed")));
            ClassMarker = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Class*")));
            PrivateKeyword = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("private ")));
            ClassSlash = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Class/")));
            EmptyString = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("")));
            OpenParen = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("(")));
            PublicKeyword = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("public ")));
            CloseParen = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(") ")));
            DollarSpace = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("$ ")));
            NullDeepValueMessage = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Null deep val")));
            Dollar = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("$")));
            // The explicit nulls run after all the atoms are built; nothing in this constructor
            // fills the compound slots.
            SavedCompoundOne = null;
            SavedCompoundTwo = null;
        }
    }
}
