/*
 * Fetches symbol atoms through SymbolTable.getSymbol once, during static initialization, and
 * exposes them as public writable static fields. The names fall into operators with a % prefix or
 * the arrow, procedure names p through p5, support ids with a supp- prefix, and helper or logging
 * names. Many of them match tokens written in the MySqlTemplates text, such as expression, %id,
 * %dot, add-support, not-map and get-support-classname.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;

namespace Zenletia.PHPCA.Maps.MySqlMappings
{
    /// <summary>
    /// Interface Map to remplace PHP MySQL functions into .NET MySQL Class.
    /// </summary>
    [Serializable]
    public class SymbolNames
    {
        /// <summary>
        /// Heads every non-null template parsed in MySqlTemplates.
        /// </summary>
        public static SymbolAtom Expression = SymbolTable.getSymbol("expression");

        /// <summary>
        /// Used by the typed entries of CompoundTemplate18, while the untyped entries use %dot.
        /// </summary>
        public static SymbolAtom IdOperator = SymbolTable.getSymbol("%id");

        public static SymbolAtom ProcedureB = SymbolTable.getSymbol("b");

        public static SymbolAtom AddSupport = SymbolTable.getSymbol("add-support");

        public static SymbolAtom OrderedMapSupport = SymbolTable.getSymbol("supp-orderedmap");

        public static SymbolAtom DotOperator = SymbolTable.getSymbol("%dot");

        /// <summary>
        /// p and p1 through p5 share their names with symbols written in the MySqlTemplates
        /// patterns.
        /// </summary>
        public static SymbolAtom ProcedureP = SymbolTable.getSymbol("p");

        public static SymbolAtom ArrowOperator = SymbolTable.getSymbol("->");

        public static SymbolAtom ProcedureOne = SymbolTable.getSymbol("p1");

        public static SymbolAtom NotMap = SymbolTable.getSymbol("not-map");

        public static SymbolAtom ProcedureFour = SymbolTable.getSymbol("p4");

        /// <summary>
        /// Both logm names keep their numeric suffixes as part of the symbol text.
        /// </summary>
        public static SymbolAtom LogReturnDiffValue = SymbolTable.getSymbol("logm-return-diff-value-1007");

        public static SymbolAtom LogDifferentBehavior = SymbolTable.getSymbol("logm-different-behavior-1001");

        public static SymbolAtom ProcedureFive = SymbolTable.getSymbol("p5");

        public static SymbolAtom PlusOperator = SymbolTable.getSymbol("%+");

        public static SymbolAtom ValueInArray = SymbolTable.getSymbol("%valinarray");

        public static SymbolAtom DollarCall = SymbolTable.getSymbol("$call");

        public static SymbolAtom AddPreStats = SymbolTable.getSymbol("maps-add-pre-stats");

        /// <summary>
        /// Same text as the quoted argument passed twice to add-support in CompoundTemplate02.
        /// </summary>
        public static SymbolAtom MySqlSupportSymbol = SymbolTable.getSymbol("supp-mysqlsupport");

        public static SymbolAtom CallOperator = SymbolTable.getSymbol("%call");

        /// <summary>
        /// Called in collect-inventory in both CompoundTemplate02 and CompoundTemplate11.
        /// </summary>
        public static SymbolAtom GetSupportClassName = SymbolTable.getSymbol("get-support-classname");

        public static SymbolAtom ParamOperator = SymbolTable.getSymbol("%param");

        public static SymbolAtom ProcedureTwo = SymbolTable.getSymbol("p2");

        public static SymbolAtom ProcedureThree = SymbolTable.getSymbol("p3");

        public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");

        public static SymbolAtom MathSupport = SymbolTable.getSymbol("supp-mathsupport");

        public static SymbolAtom StringSupportSymbol = SymbolTable.getSymbol("supp-stringsupport");

        public static SymbolAtom RemoveExpression = SymbolTable.getSymbol("remove-expression");

        public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
    }
}
