/*
 * Holds a fixed set of S-expression atoms as public static fields of the serializable class xxxxx.
 * Most are StringAtom instances whose text is one segment of a .NET namespace, type or member
 * name, such as "System", "Net" or "OdbcType". A few hold a dotted path such as "System.Math.PI"
 * or digit text, and a handful are IntegerAtom instances with small integer values. Each atom
 * field is built by a static field initializer when the type is first used, so every field refers
 * to one shared instance. The Compound fields start as null, and nothing in this class builds
 * them.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.escape;
using Zenletia.Kablok.Runtime.parser.sexpressions.manipulators;
using System;

namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_Dpotubout_Sfmfbtf_Dpotubout_nmtq
{
    #region Class:RainbowsConstants
    /// <summary>
    /// This class contain static translation data.
    /// The global translation metada in S-expression format.
    /// </summary>
    [Serializable]
    public class xxxxx {

#region Variable declarations.
/// <summary>
/// Name segments are kept one per field, each as its own atom, in contrast to the dotted strings
/// such as z1673 and m640 held whole in a single atom.
/// </summary>
public static StringAtom z181 = new StringAtom("System");
public static StringAtom z183 = new StringAtom("Net");
public static StringAtom z185 = new StringAtom("ConnectionClosed");
public static StringAtom z11073 = new StringAtom("Environment");
public static StringAtom z11105 = new StringAtom("Version");
public static StringAtom z11149 = new StringAtom("SeekOrigin");
public static StringAtom z11157 = new StringAtom("End");
public static StringAtom z11171 = new StringAtom("this");
public static StringAtom z11173 = new StringAtom("Page");
public static StringAtom z11175 = new StringAtom("SessionID");
public static StringAtom z11199 = new StringAtom("OrderedMap");
public static StringAtom z11209 = new StringAtom("SORTREGULAR");
public static StringAtom z11233 = new StringAtom("OdbcType");
public static StringAtom z11241 = new StringAtom("Binary");
public static StringAtom z11255 = new StringAtom("Char");
public static StringAtom z11347 = new StringAtom("Decimal");
public static StringAtom z11385 = new StringAtom("Int");
public static StringAtom z11405 = new StringAtom("VarChar");
public static StringAtom z11443 = new StringAtom("Real");
public static StringAtom z11481 = new StringAtom("Time");
public static StringAtom z11495 = new StringAtom("TinyInt");
public static StringAtom z11545 = new StringAtom("Float");
public static StringAtom z1147 = new StringAtom("Text");
public static StringAtom z1149 = new StringAtom("UTF7");
public static StringAtom z1249 = new StringAtom("ToString");
public static StringAtom z1251 = new StringAtom("IO");
public static StringAtom z1253 = new StringAtom("DirectorySeparatorChar");
public static StringAtom z1399 = new StringAtom("Append");
public static StringAtom z1623 = new StringAtom("Math");
public static StringAtom z1631 = new StringAtom("E");
/// <summary>
/// Unlike the single-segment atoms around it, this text is a complete dotted member path in one
/// atom; m640, m638 and m650 have the same form.
/// </summary>
public static StringAtom z1673 = new StringAtom("System.Math.PI");
/// <summary>
/// Digits like these are stored as StringAtom text, not as numbers, so this atom's content is the
/// character "4"; integer values live only in the IntegerAtom fields.
/// </summary>
public static StringAtom z1681 = new StringAtom("4");
public static StringAtom z1689 = new StringAtom("1");
public static StringAtom z1703 = new StringAtom("System.Math.Sqrt");
public static StringAtom z1723 = new StringAtom("3");
public static StringAtom z1743 = new StringAtom("0");
public static StringAtom z1745 = new StringAtom("57721566490153286061");
/// <summary>
/// An IntegerAtom holding 3, a different kind of atom from z1723, which holds the text "3".
/// </summary>
public static IntegerAtom z1795 = new IntegerAtom(3);
public static StringAtom z1815 = new StringAtom("OracleClient");
public static StringAtom z1817 = new StringAtom("BFile");
public static StringAtom z1831 = new StringAtom("Blob");
public static StringAtom z1851 = new StringAtom("Cursor");
public static StringAtom z1865 = new StringAtom("Byte");
public static StringAtom z1969 = new StringAtom("DateTime");
/// <summary>
/// IntegerAtom with value 1; z1689 holds the same digit as a string instead.
/// </summary>
public static IntegerAtom z129 = new IntegerAtom(1);
public static StringAtom z113 = new StringAtom("dummyparent");
#endregion

#region Static Term definitions.
/// <summary>
/// These Compound fields are initialized to null and no code in this class assigns them, so reading
/// one yields null until it is assigned, and a caller that dereferences it first will throw a
/// NullReferenceException.
/// </summary>
public static Compound m14 = null;
public static Compound m1172 = null;
public static Compound z11219 = null;
public static Compound z1651 = null;
public static Compound m690 = null;
public static Compound m744 = null;
public static Compound m682 = null;
public static Compound z1643 = null;
public static Compound m674 = null;
public static Compound m724 = null;
public static Compound z1641 = null;
public static Compound z1639 = null;
public static Compound m82 = null;
public static Compound m1210 = null;
public static Compound z1665 = null;
public static Compound z11201 = null;
public static Compound m704 = null;
/// <summary>
/// From here the region mixes atom fields back in among the Compound ones; these are created once
/// by static initializers, like the atoms in the first region.
/// </summary>
public static IntegerAtom m22 = new IntegerAtom(0);
public static IntegerAtom m776 = new IntegerAtom(2);
/// <summary>
/// Whole dotted path in one atom, while the bare segment "PI" is held separately in m624.
/// </summary>
public static StringAtom m640 = new StringAtom("System.Math.E");
public static StringAtom m638 = new StringAtom("System.Math.Log");
public static StringAtom m98 = new StringAtom("Timeout");
public static StringAtom m156 = new StringAtom("UTF8");
public static StringAtom m252 = new StringAtom("Path");
public static StringAtom m424 = new StringAtom("ASCII");
public static StringAtom m398 = new StringAtom("FileMode");
public static StringAtom m814 = new StringAtom("Data");
public static StringAtom m624 = new StringAtom("PI");
public static StringAtom m642 = new StringAtom("2");
public static StringAtom m248 = new StringAtom("Convert");
public static StringAtom m1000 = new StringAtom("PathSeparator");
public static StringAtom m148 = new StringAtom("Encoding");
public static StringAtom m650 = new StringAtom("System.Math.Log10");
/// <summary>
/// The integer atoms in this class hold 0, 1, 2, 3, 127 and 256; every other numeric-looking value
/// here, such as "10" or "2", is string text.
/// </summary>
public static IntegerAtom m1112 = new IntegerAtom(256);
public static StringAtom m1150 = new StringAtom("Current");
public static StringAtom m1232 = new StringAtom("Odbc");
public static StringAtom m1234 = new StringAtom("BigInt");
public static StringAtom m1248 = new StringAtom("Bit");
public static StringAtom m1398 = new StringAtom("VarBinary");
public static StringAtom m1474 = new StringAtom("SmallInt");
public static StringAtom m1488 = new StringAtom("Timestamp");
public static StringAtom m84 = new StringAtom("WebExceptionStatus");
public static StringAtom m816 = new StringAtom("OracleType");
public static StringAtom m824 = new StringAtom("LongRaw");
public static StringAtom m664 = new StringAtom("10");
public static StringAtom m858 = new StringAtom("RowId");
public static IntegerAtom m36 = new IntegerAtom(127);
public static StringAtom m890 = new StringAtom("NClob");
public static StringAtom m1200 = new StringAtom("SORTNUMERIC");
public static StringAtom m1218 = new StringAtom("SORTSTRING");
public static StringAtom m1354 = new StringAtom("Double");
public static StringAtom m1424 = new StringAtom("Numeric");
public static StringAtom m1340 = new StringAtom("Date");
public static StringAtom m844 = new StringAtom("Clob");
public static StringAtom m1164 = new StringAtom("Begin");
public static StringAtom m1074 = new StringAtom("OSVersion");
public static StringAtom m1174 = new StringAtom("Session");
/// <summary>
/// The fields are public and not readonly, so any code can replace an atom, and since there is a
/// single static copy the replacement is seen by every user of the class.
/// </summary>
public static StringAtom m1532 = new StringAtom("SqlDbType");
#endregion
}
    #endregion
}
