/*
 * Provides two holder classes of public static atoms. xxxx keeps symbol atoms, each fetched from
 * SymbolTable.getSymbol by its text. xxxxx keeps eleven Compound slots plus string and integer
 * literal atoms. All values are set by field initializers when each class is initialized, so
 * callers read them as xxxx.Name or xxxxx.Name without creating instances. None of the fields is
 * readonly, so any code can replace one, and every later reader then sees the new value.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.Maps.OdbcSupport
{
    /// <summary>
    /// Instance serialization skips static fields, and this class has no instance fields, so a
    /// serialized instance carries none of these atoms.
    /// </summary>
    [System.Serializable()]
    public class xxxx
    {
        /// <summary>
        /// Each initializer runs once, in textual order, before any static field of xxxx is first
        /// read. The C# field name and the symbol text can differ: Minus looks up "%-", and
        /// LogDifferentBehavior looks up "logm-different-behavior-1001".
        /// </summary>
        public static SymbolAtom SuppOrderedMap = SymbolTable.getSymbol("supp-orderedmap");
        public static SymbolAtom GetSupportClassname = SymbolTable.getSymbol("get-support-classname");
        public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
        public static SymbolAtom LogDifferentBehavior = SymbolTable.getSymbol("logm-different-behavior-1001");
        public static SymbolAtom RemoveExpression = SymbolTable.getSymbol("remove-expression");
        public static SymbolAtom RefParam = SymbolTable.getSymbol("%ref-param");
        public static SymbolAtom Minus = SymbolTable.getSymbol("%-");
        public static SymbolAtom ValueInArray = SymbolTable.getSymbol("%valinarray");
        public static SymbolAtom LogReturnDiffValue = SymbolTable.getSymbol("logm-return-diff-value-1007");
        /// <summary>
        /// The pattern fields are not declared in numeric order, but each one looks up its own
        /// lowercase text, such as "p6" here and "b" for PatternB.
        /// </summary>
        public static SymbolAtom Pattern6 = SymbolTable.getSymbol("p6");
        public static SymbolAtom Pattern7 = SymbolTable.getSymbol("p7");
        public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
        public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
        public static SymbolAtom Identifier = SymbolTable.getSymbol("%id");
        public static SymbolAtom DollarCall = SymbolTable.getSymbol("$call");
        public static SymbolAtom PatternB = SymbolTable.getSymbol("b");
        public static SymbolAtom Pattern = SymbolTable.getSymbol("p");
        public static SymbolAtom NotMap = SymbolTable.getSymbol("not-map");
        public static SymbolAtom Pattern1 = SymbolTable.getSymbol("p1");
        public static SymbolAtom Pattern2 = SymbolTable.getSymbol("p2");
        public static SymbolAtom Call = SymbolTable.getSymbol("%call");
        public static SymbolAtom Dot = SymbolTable.getSymbol("%dot");
        public static SymbolAtom Arrow = SymbolTable.getSymbol("->");
        public static SymbolAtom Param = SymbolTable.getSymbol("%param");
        public static SymbolAtom Pattern3 = SymbolTable.getSymbol("p3");
        public static SymbolAtom Pattern4 = SymbolTable.getSymbol("p4");
        public static SymbolAtom Pattern5 = SymbolTable.getSymbol("p5");
        public static SymbolAtom AddPreStats = SymbolTable.getSymbol("maps-add-pre-stats");
        public static SymbolAtom AddSupport = SymbolTable.getSymbol("add-support");
        public static SymbolAtom SuppOdbcSupport = SymbolTable.getSymbol("supp-odbcsupport");

        /// <summary>
        /// The constructor does nothing, since all state is static.
        /// </summary>
        public xxxx()
        {
        }
    }

    /// <summary>
    /// Carries the same serialization caveat as xxxx: all members are static, so an instance
    /// serializes nothing.
    /// </summary>
    [System.Serializable()]
    public class xxxxx
    {
        /// <summary>
        /// The eleven Compound fields start as null, and nothing in this file assigns them. Code
        /// that reads one before some other code stores a Compound gets null.
        /// </summary>
        public static Compound OdbcCompound1 = null;
        public static Compound OdbcCompound2 = null;
        public static Compound OdbcCompound3 = null;
        public static Compound OdbcCompound4 = null;
        public static Compound OdbcCompound5 = null;
        public static Compound OdbcCompound6 = null;
        public static Compound OdbcCompound7 = null;
        public static Compound OdbcCompound8 = null;
        public static Compound OdbcCompound9 = null;
        public static Compound OdbcCompound10 = null;
        public static Compound OdbcCompound11 = null;
        /// <summary>
        /// Each StringAtom wraps its literal text and is built once during type initialization, so
        /// every reader shares the same object.
        /// </summary>
        public static StringAtom CountName = new StringAtom("Count");
        /// <summary>
        /// One is passed the long literal 1L, so its value is the 64-bit integer 1.
        /// </summary>
        public static IntegerAtom One = new IntegerAtom(1L);
        public static StringAtom ToStringName = new StringAtom("ToString");
        public static StringAtom DisposeName = new StringAtom("Dispose");
        public static StringAtom DummyTarget = new StringAtom("dummytarget");
        public static StringAtom Ordinal = new StringAtom("Ordinal");
        public static StringAtom Connect = new StringAtom("Connect");
        /// <summary>
        /// NullLiteral holds the four-character text "null", not a C# null reference.
        /// </summary>
        public static StringAtom NullLiteral = new StringAtom("null");
        public static StringAtom ODBCSupport = new StringAtom("ODBCSupport");
        public static StringAtom FetchInto = new StringAtom("FetchInto");
        public static StringAtom FetchRow = new StringAtom("FetchRow");
        public static StringAtom ColumnName = new StringAtom("ColumnName");
        public static StringAtom Rows = new StringAtom("Rows");
        public static StringAtom Close = new StringAtom("Close");
        public static StringAtom DataType = new StringAtom("DataType");
        public static StringAtom GetResult = new StringAtom("GetResult");
        public static StringAtom FetchAssociative = new StringAtom("FetchAssociative");
        public static StringAtom Query = new StringAtom("Query");
        public static StringAtom Columns = new StringAtom("Columns");
        public static StringAtom Execute = new StringAtom("Execute");
        public static StringAtom Prepare = new StringAtom("Prepare");
        /// <summary>
        /// QualifiedConnect holds the whole text ".ODBCSupport.Connect" as one atom; it is not
        /// built from ODBCSupport and Connect above.
        /// </summary>
        public static StringAtom QualifiedConnect = new StringAtom(".ODBCSupport.Connect");

        /// <summary>
        /// This constructor is empty as well; creating an instance changes nothing.
        /// </summary>
        public xxxxx()
        {
        }
    }
}
