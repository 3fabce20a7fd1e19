/*
 * Provides symbol atoms for call-mapping code, each fetched from SymbolTable.getSymbol by its
 * text. The lookups run as static field initializers, in declaration order, the first time
 * MappingSymbols is touched, and every caller then shares the stored atoms. The fields are public
 * and writable, so reassigning one changes what all readers see.
 */
namespace Zenletia.PHPCA.Maps.CallMappings
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.expressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.interfaces;
    using Zenletia.Kablok.Runtime.parser.SRC_Parser;
    using Zenletia.Kablok.Runtime.parser.SRC_Parser.Generated;
    using Zenletia.Kablok.Runtime.parser.SRC_Parser.Misc;
    using Zenletia.Kablok.Runtime.parser.util;
    using Zenletia.Kablok.Runtime.parser;
    using System;
    using System.Runtime;

    [System.Serializable]
    public class MappingSymbols
    {
        /// <summary>
        /// If any getSymbol call in these initializers throws, the whole class fails with a
        /// TypeInitializationException, and every later access to it fails the same way.
        /// </summary>
        public static SymbolAtom CallSymbol = SymbolTable.getSymbol("$call");
        public static SymbolAtom SymbolB = SymbolTable.getSymbol("b");
        public static SymbolAtom SymbolP = SymbolTable.getSymbol("p");
        public static SymbolAtom PlusSymbol = SymbolTable.getSymbol("%+");
        public static SymbolAtom PercentCallSymbol = SymbolTable.getSymbol("%call");
        public static SymbolAtom DotSymbol = SymbolTable.getSymbol("%dot");
        public static SymbolAtom ArrowSymbol = SymbolTable.getSymbol("->");
        public static SymbolAtom ParamSymbol = SymbolTable.getSymbol("%param");
        public static SymbolAtom AddPreStatsSymbol = SymbolTable.getSymbol("maps-add-pre-stats");
        public static SymbolAtom AddSupportSymbol = SymbolTable.getSymbol("add-support");
        public static SymbolAtom ProgramExecSupportSymbol = SymbolTable.getSymbol("supp-programexecsupport");
        public static SymbolAtom OrderedMapSupportSymbol = SymbolTable.getSymbol("supp-orderedmap");
        public static SymbolAtom GetSupportClassNameSymbol = SymbolTable.getSymbol("get-support-classname");
        public static SymbolAtom SymbolP1 = SymbolTable.getSymbol("p1");
        public static SymbolAtom SymbolP2 = SymbolTable.getSymbol("p2");
        public static SymbolAtom RefParamSymbol = SymbolTable.getSymbol("%ref-param");
        public static SymbolAtom SymbolP3 = SymbolTable.getSymbol("p3");
        public static SymbolAtom PrintWarningSymbol = SymbolTable.getSymbol("print-warning");
        /// <summary>
        /// The numeric suffix is part of the symbol text, so code that matches this symbol must use
        /// the full name, suffix included.
        /// </summary>
        public static SymbolAtom LogDifferentBehaviorSymbol = SymbolTable.getSymbol("logm-different-behavior-1001");
        public static SymbolAtom StringAppendSymbol = SymbolTable.getSymbol("string-append");
        public static SymbolAtom NotMapSymbol = SymbolTable.getSymbol("not-map");
        public static SymbolAtom AssignSymbol = SymbolTable.getSymbol("%=");
        public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
        /// <summary>
        /// Prefixes are part of each text, so %call and $call are two different lookups, and %id
        /// differs from a plain id.
        /// </summary>
        public static SymbolAtom IdSymbol = SymbolTable.getSymbol("%id");
    }
}
