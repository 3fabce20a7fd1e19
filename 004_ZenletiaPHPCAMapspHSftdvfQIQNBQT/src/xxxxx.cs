/*
 * Holds one shared set of S-expression atoms for the parser runtime: an IntegerAtom for zero and a
 * series of StringAtoms whose text is a method or type name such as "Reduce", "Walk" or
 * "OrderedMap". All of these live in public static fields, so callers read the same instances
 * rather than building new atoms. The static constructor creates every atom field exactly once,
 * before any static member of the class is first used. The Compound fields are declared alongside
 * the atoms, but the constructor does not assign them, so they stay null unless code outside the
 * constructor stores a value in them.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.exceptions;
using Zenletia.Kablok.Runtime.parser.lexical;
using Zenletia.Kablok.Runtime.parser.matchers;
namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_BssbzGvodujpot_Sfmfbtf_Bssbz_nmtq {
	/// <summary>
	/// The attribute only affects instances, and serialization never writes static fields. The
	/// class declares no instance fields, so a serialized instance carries none of these atoms.
	/// </summary>
	[Serializable]   
    public class xxxxx {
/// <summary>
/// None of these Compound fields is set by the static constructor below. Each reads as null until
/// some other assignment stores a value, so a reader must check for null before using one.
/// </summary>
public static Compound m548;
public static Compound m88;
public static Compound m604;
public static Compound m530;
public static Compound m344;
public static Compound z1145;
public static Compound m334;
public static Compound z1487;
public static Compound z1309;
public static Compound m78;
public static Compound m296;
public static Compound m474;
public static Compound z1285;
public static Compound z1135;
public static Compound z1257;
public static Compound m410;
public static Compound z1115;
public static Compound z1125;
public static Compound m110;
public static Compound m390;
public static Compound m108;
public static Compound z167;
public static Compound m52;
public static Compound m34;
public static Compound m244;
public static Compound m594;
public static Compound m98;
public static Compound m584;
public static Compound z1207;
public static Compound z1571;
public static Compound m14;
public static Compound z1561;
public static Compound m188;
public static Compound z1377;
        /// <summary>
        /// This is an integer atom and not a string, unlike the fields that follow. It is built
        /// from a long literal, so the value has 64-bit width from the start.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom z137; // 0
        /// <summary>
        /// The fields are not readonly, so any code can replace an atom. Every later reader would
        /// then see the replacement, because all callers share one static slot. Declaration order
        /// here does not match assignment order in the constructor; only the constructor body
        /// decides when each field is set.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1243; // Reduce
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1231; // GetRandomKey
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m486; // SortKeyPreserve
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m520; // Previous
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m426; // Each
        /// <summary>
        /// This field holds a StringAtom whose text is the four letters "null". It is a real atom
        /// and not a null reference, so comparing it with null yields false.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1109; // null
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1473; // SortKeyPreserveReverse
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1161; // GetKeysOrderedMap
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1389; // SortValuePreserve
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1223; // Push
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1271; // Search
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m206; // Pad
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1295; // Slice
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m352; // GetValuesOrderedMap
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m324; // SumValues
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1215; // Pop
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m284; // Shift
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1343; // Unshift
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1529; // CreateRange
        /// <summary>
        /// Like every other string atom in this class, its text is a plain literal, and nothing in
        /// this class compares it with or checks it against the other names.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z113; // dummytarget
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1187; // Merge
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m66; // CountValues
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m124; // Flip
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m418; // Current
        /// <summary>
        /// As with the "null" atom above, this is ordinary string text that happens to match a C#
        /// keyword. The keyword carries no meaning inside the atom.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m114; // this
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m364; // Walk
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m256; // Reverse
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m512; // Next
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m570; // SortValue
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m560; // Shuffle
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1593; // SortKeyPreserveUser
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z187; // Difference
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m234; // GetRandomKeys
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1107; // Filter
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z177; // DifferenceWithKey
        /// <summary>
        /// The whole dotted text, including the leading period, is stored as one StringAtom.
        /// Nothing here splits it into "OrderedMap" and "Walk". The separate atoms m32 and m364
        /// hold those two words on their own.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1363; // .OrderedMap.Walk
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1333; // Unique
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1153; // KeyExists
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m308; // Splice
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z151; // Chunk
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1547; // SortValueReverse
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m538; // Reset
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m434; // End
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1603; // SortValueUser
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1409; // CountElements
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m376; // SortValuePreserveReverse
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m464; // Key
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m144; // Intersection
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1583; // SortValuePreserveUser
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m134; // IntersectionWithKey
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m32; // OrderedMap
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z197; // Fill
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z133; // ChangeCase

        /// <summary>
        /// The runtime runs this static constructor once per application domain, before the first
        /// access to any static member, and guards it so that concurrent first uses wait for it. If
        /// any atom constructor here throws, the type fails with a TypeInitializationException, and
        /// every later access to the class fails as well. A new atom needs both a field declaration
        /// above and an assignment here. Without the assignment the field stays null.
        /// </summary>
        static xxxxx() {
            // The literal 0L passes a long to IntegerAtom rather than an int.
            z137 = new IntegerAtom(0L);
            z1243 = new StringAtom("Reduce");
            z1231 = new StringAtom("GetRandomKey");
            m486 = new StringAtom("SortKeyPreserve");
            m520 = new StringAtom("Previous");
            m426 = new StringAtom("Each");
            z1109 = new StringAtom("null");
            z1473 = new StringAtom("SortKeyPreserveReverse");
            z1161 = new StringAtom("GetKeysOrderedMap");
            z1389 = new StringAtom("SortValuePreserve");
            z1223 = new StringAtom("Push");
            z1271 = new StringAtom("Search");
            m206 = new StringAtom("Pad");
            z1295 = new StringAtom("Slice");
            m352 = new StringAtom("GetValuesOrderedMap");
            m324 = new StringAtom("SumValues");
            z1215 = new StringAtom("Pop");
            m284 = new StringAtom("Shift");
            z1343 = new StringAtom("Unshift");
            z1529 = new StringAtom("CreateRange");
            z113 = new StringAtom("dummytarget");
            z1187 = new StringAtom("Merge");
            m66 = new StringAtom("CountValues");
            m124 = new StringAtom("Flip");
            m418 = new StringAtom("Current");
            m114 = new StringAtom("this");
            m364 = new StringAtom("Walk");
            m256 = new StringAtom("Reverse");
            m512 = new StringAtom("Next");
            m570 = new StringAtom("SortValue");
            m560 = new StringAtom("Shuffle");
            z1593 = new StringAtom("SortKeyPreserveUser");
            z187 = new StringAtom("Difference");
            m234 = new StringAtom("GetRandomKeys");
            z1107 = new StringAtom("Filter");
            z177 = new StringAtom("DifferenceWithKey");
            z1363 = new StringAtom(".OrderedMap.Walk");
            z1333 = new StringAtom("Unique");
            z1153 = new StringAtom("KeyExists");
            m308 = new StringAtom("Splice");
            z151 = new StringAtom("Chunk");
            z1547 = new StringAtom("SortValueReverse");
            m538 = new StringAtom("Reset");
            m434 = new StringAtom("End");
            z1603 = new StringAtom("SortValueUser");
            z1409 = new StringAtom("CountElements");
            m376 = new StringAtom("SortValuePreserveReverse");
            m464 = new StringAtom("Key");
            m144 = new StringAtom("Intersection");
            z1583 = new StringAtom("SortValuePreserveUser");
            m134 = new StringAtom("IntersectionWithKey");
            m32 = new StringAtom("OrderedMap");
            z197 = new StringAtom("Fill");
            // This is the last assignment. After it returns, every atom field is non-null, while
            // each Compound field still holds null unless it is assigned elsewhere.
            z133 = new StringAtom("ChangeCase");
        }
    }
}
