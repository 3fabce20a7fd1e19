/*
 * Holds shared constants for the calendar function mappings. One class exposes symbol atoms
 * fetched by name from SymbolTable.getSymbol. The other exposes string and integer atoms plus
 * fourteen compound slots. All members are public static fields, so each class creates its values
 * once, when the class is first used, and other code reads them directly instead of passing them
 * around. Nothing here runs on its own; the values matter only where other code matches against
 * them or builds expressions from them.
 */
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.Maps.CalendarFunctionMappings
{
    /// <summary>
    /// The Serializable attribute covers instance state only, and this class has none, so
    /// serializing an instance carries none of these symbols.
    /// </summary>
    [System.Serializable]
    public class SymbolAtoms
    {
        /// <summary>
        /// Static field initializers run in declaration order the first time the class is touched,
        /// so each symbol below is requested from SymbolTable in this order. The fields are not
        /// readonly, so assigning one replaces it for every reader.
        /// </summary>
        public static SymbolAtom EqualSymbol = SymbolTable.getSymbol("equal?");
        public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
        public static SymbolAtom IdSymbol = SymbolTable.getSymbol("%id");
        public static SymbolAtom DollarCallSymbol = SymbolTable.getSymbol("$call");
        public static SymbolAtom BSymbol = SymbolTable.getSymbol("b");
        public static SymbolAtom P1Symbol = SymbolTable.getSymbol("p1");
        public static SymbolAtom P2Symbol = SymbolTable.getSymbol("p2");
        public static SymbolAtom P3Symbol = SymbolTable.getSymbol("p3");
        public static SymbolAtom NotMapSymbol = SymbolTable.getSymbol("not-map");
        public static SymbolAtom RemoveExpressionSymbol = SymbolTable.getSymbol("remove-expression");
        public static SymbolAtom PercentCallSymbol = SymbolTable.getSymbol("%call");
        public static SymbolAtom DotSymbol = SymbolTable.getSymbol("%dot");
        public static SymbolAtom NewSymbol = SymbolTable.getSymbol("%new");
        public static SymbolAtom ParamSymbol = SymbolTable.getSymbol("%param");
        public static SymbolAtom ArrowSymbol = SymbolTable.getSymbol("->");
        public static SymbolAtom MapsAddPreStatsSymbol = SymbolTable.getSymbol("maps-add-pre-stats");
        public static SymbolAtom DollarIdSymbol = SymbolTable.getSymbol("$id");
        public static SymbolAtom AddSupportSymbol = SymbolTable.getSymbol("add-support");
        public static SymbolAtom SupportCalendarSymbol = SymbolTable.getSymbol("supp-calendarsupport");
        public static SymbolAtom SupportDateTimeSymbol = SymbolTable.getSymbol("supp-datetimesupport");
        public static SymbolAtom SupportOrderedMapSymbol = SymbolTable.getSymbol("supp-orderedmap");
        public static SymbolAtom PrintWarningSymbol = SymbolTable.getSymbol("print-warning");
        /// <summary>
        /// The name string is passed to getSymbol exactly as written, numeric suffix included, so
        /// any lookup by name must use the same spelling.
        /// </summary>
        public static SymbolAtom LogReturnDiffValueSymbol = SymbolTable.getSymbol("logm-return-diff-value-1007");
        public static SymbolAtom GetSupportClassNameSymbol = SymbolTable.getSymbol("get-support-classname");
        public static SymbolAtom PSymbol = SymbolTable.getSymbol("p");
        public static SymbolAtom P4Symbol = SymbolTable.getSymbol("p4");
        public static SymbolAtom PercentMinusSymbol = SymbolTable.getSymbol("%-");
    }

    /// <summary>
    /// Like SymbolAtoms, this class has only static members, so the Serializable attribute adds
    /// nothing to what an instance carries.
    /// </summary>
    [System.Serializable]
    public class CalendarConversionData
    {
        /// <summary>
        /// The fourteen compound slots start as null and nothing in this class assigns them, so any
        /// reader must assign a slot first or cope with null.
        /// </summary>
        public static Compound CompoundCache1 = null;
        public static Compound CompoundCache2 = null;
        public static Compound CompoundCache3 = null;
        public static Compound CompoundCache4 = null;
        public static Compound CompoundCache5 = null;
        public static Compound CompoundCache6 = null;
        public static Compound CompoundCache7 = null;
        public static Compound CompoundCache8 = null;
        public static Compound CompoundCache9 = null;
        public static Compound CompoundCache10 = null;
        public static Compound CompoundCache11 = null;
        public static Compound CompoundCache12 = null;
        public static Compound CompoundCache13 = null;
        public static Compound CompoundCache14 = null;
        /// <summary>
        /// Each atom is built once here, and every user of the field shares that same instance.
        /// </summary>
        public static StringAtom DateTimeInfoText = new StringAtom("DateTimeInfo");
        /// <summary>
        /// Holds the integer 1, given as a long literal.
        /// </summary>
        public static IntegerAtom OneInteger = new IntegerAtom(1L);
        public static StringAtom JulianToJulianDayName = new StringAtom("JulianToJulianDay");
        /// <summary>
        /// The two calendar type names are fully qualified System.Globalization type names stored
        /// as text rather than Type objects, so whatever reads them decides how to resolve them.
        /// </summary>
        public static StringAtom JulianCalendarTypeName = new StringAtom("System.Globalization.JulianCalendar");
        public static StringAtom GetDaysInMonthName = new StringAtom("GetDaysInMonth");
        public static StringAtom DummyTargetText = new StringAtom("dummytarget");
        public static StringAtom JulianDayToTimestampName = new StringAtom("JulianDayToTimestamp");
        /// <summary>
        /// The CAL_JULIAN and CAL_GREGORIAN atoms hold those constant names as plain strings, next
        /// to the conversion method names they are used with.
        /// </summary>
        public static StringAtom CalJulianText = new StringAtom("CAL_JULIAN");
        public static StringAtom TimestampToJulianDayName = new StringAtom("TimestampToJulianDay");
        public static StringAtom CalGregorianText = new StringAtom("CAL_GREGORIAN");
        public static StringAtom GregorianToJulianDayName = new StringAtom("GregorianToJulianDay");
        public static StringAtom CalendarSupportText = new StringAtom("CalendarSupport");
        public static StringAtom JulianDayToGregorianName = new StringAtom("JulianDayToGregorian");
        public static StringAtom JulianDayToJulianName = new StringAtom("JulianDayToJulian");
        public static StringAtom GregorianCalendarTypeName = new StringAtom("System.Globalization.GregorianCalendar");
    }
}
