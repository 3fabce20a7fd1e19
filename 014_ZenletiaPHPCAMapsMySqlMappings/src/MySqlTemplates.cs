/*
 * Holds prebuilt s-expression templates and name atoms for mapping PHP MySQL calls onto .NET
 * support classes. Each non-null template is parsed from literal text once, during static
 * initialization, and cast to Compound. A non-null parse result of another type makes the cast
 * throw, which surfaces as a type initialization failure on first use of any member. The templates
 * pair definitions of collect-inventory and change-representation with one-line calls to
 * change-representation, a require, an import and the lookup table in CompoundTemplate18, whose
 * member names repeat many of the StringAtom fields below. Every field is public, static and
 * writable, so all users share one instance of each.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;

namespace Zenletia.PHPCA.Maps.MySqlMappings
{
    /// <summary>
    /// Adapter Map to remplace funtion related with Database management System MySQL to .NET framework.
    /// </summary>
    [Serializable]
    public class MySqlTemplates
    {
        /// <summary>
        /// Defines three public methods in one expression. change-status-semantic-analyzer passes
        /// supp-mysqlsupport as both arguments of add-support. collect-inventory reaches
        /// add-support only when p passes not-map, matches (p2 id call param) against makesupports,
        /// and findf finds a non-void entry in the class names returned for p2; otherwise its value
        /// is #f. change-representation uses the same match-then-findf shape and raises its error
        /// text when the p4 check fails.
        /// </summary>
        public static Compound CompoundTemplate02 = (Compound)SymbolTable.parse(
                                "(expression (define/public-method (change-status-semantic-analyzer name) " +
			"    (add-support 'supp-mysqlsupport 'supp-mysqlsupport))" +
                                "	(define/public-method (collect-inventory p) " +
				"    (if (and (not-map p) (map (p2 id call param) makesupports)) " +
                                "            (let ([p1 (get-support-classname p2)]) " +
                                "              (when (findf (lambda (x) (! (void? x))) p1) " +
                                "                (add-support (representation-map p1) (representation-map p1)))) " +
                                "            #f))" +
                                "	(define/public (change-representation a) " +
                                "    (p (id call param) " +
                                "       (if (and (map (id2 firstParam) makesupports) " +
				"                        (p22 (id param)) " +
				"                        (let ([p1 (get-support-classname id2)]) " +
				"			    (findf (lambda (x) (! (void? x))) p1))) " +
				"           (p32 (j2 id true/false) " +
				"                (if (p4 (id param)) " +
				"                    (p5 firstParam) " +
				"                    (error \"To do --------- stateless method\")) " +
				"                also)) " +
				"           #f)))");

        /// <summary>
        /// Starts as null and is writable, so any reader must handle null.
        /// </summary>
        public static Compound CompoundTemplate13 = null;

        /// <summary>
        /// Calls change-representation on a, the method defined in CompoundTemplate02 and
        /// CompoundTemplate09.
        /// </summary>
        public static Compound CompoundTemplate07 = (Compound)SymbolTable.parse("(expression (change-representation a))");

        /// <summary>
        /// Statefull form of collect-inventory: it binds r to the not-map result and gives back r,
        /// not #f, when the match against makesupports23 fails, so the else value reflects not-map.
        /// </summary>
        public static Compound CompoundTemplate11 = (Compound)SymbolTable.parse(
				"(expression  (define/public-statefull-method (collect-inventory p) " +
				"(let ([r (not-map p)]) " +
				"  (if (and r (map (p1 id call param) makesupports23)) " +
				"            (let ([p2 (get-support-classname p1)]) " +
				"              (when (findf (lambda (x) (! (void? x))) p2) " +
				"                (add-support (representation-map p2) (representation-map p2)))) " +
				"            r))))");

        /// <summary>
        /// Statefull change-representation: after matches against both makesupports and changeconn
        /// it builds p2 and p4 forms, each raising its error text when its p3 or p5 check fails.
        /// </summary>
        public static Compound CompoundTemplate09 = (Compound)SymbolTable.parse(
				"(expression (define/public-statefull-method (change-representation a) " +
				"    (p (id2 call param) " +
				"       (if (and (map (id cc param) makesupports) " +
				"                        (map (id #f) changeconn)) " +
				"           (p2 (j (s false true) " +
				"             (if (p3 (id param)) " +
				"                 (s true false) " +
				"                 (error \"To do - No Stateless construct to convert\"))) " +
				"           (p4 (j (false true) " +
				"             (if (p5 (id param)) " +
				"                 (false true) " +
				"                 (error \"To do -  No Stateless construct to convert\")))) " +
				"           #f)) " +
				"       also)))");
        /// <summary>
        /// Same text as CompoundTemplate07, produced by a separate parse call.
        /// </summary>
        public static Compound CompoundTemplate10 = (Compound)SymbolTable.parse("(expression (change-representation a))");

        /// <summary>
        /// Requires StringSupport, the class name held by StringSupportName, from
        /// PHPCA.Map.MySQLFunctions.
        /// </summary>
        public static Compound CompoundTemplate12 = (Compound)SymbolTable.parse(
				"(expression   (require (PHPCA.Map.MySQLFunctions path-dotnet StringSupport)))");
        /// <summary>
        /// Applies a lambda that returns its argument twice through values, with id and param as
        /// operands.
        /// </summary>
        public static Compound CompoundTemplate08 = (Compound)SymbolTable.parse("(expression ((lambda (x) (values x x)) id param))");

        public static StringAtom StringSupportName = new StringAtom("StringSupport");

        /// <summary>
        /// Lookup table of member names. Entries with a type suffix such as :int use %id with the
        /// literal 2, and the rest use %dot with a target of MySQLSupport, resultId, result or
        /// MySQLResult. Some names repeat with other targets or suffixes: Columns appears under
        /// resultId and under result, and Release appears under MySQLResult, under MySQLSupport and
        /// as Release:void. The trailing form matches (id call param) and chains support-map, a
        /// representation map, p2 over all-args-list and import.
        /// </summary>
        public static Compound CompoundTemplate18 = (Compound)SymbolTable.parse(
				"(expression" +
				"(map ((MySQLFunctions:int %id 2) " +
				"       (MySqlResultAdapter:int %id 2) " +
				"       (StringSupport:object %id 2) " +
				"       (Release:void %dot MySQLSupport) " +
				"       (MySqlResultAdapter:object %id 2) " +
				"       (StringSupport:string %id 2) " +
				"       (ChangeColumnIndex %dot resultId) " +
				"       (ChangeDatabase %dot MySQLSupport) " +
				"       (ChangeRowIndex %dot resultId) " +
				"       (CloseConnection %dot MySQLSupport) " +
				"       (Columns %dot resultId) " +
				"       (Columns %dot result) " +
				"       (Connect:bool %dot MySQLSupport) " +
				"       (ConnectionObject %dot MySQLSupport) " +
				"       (Construct %dot MySQLSupport) " +
				"       (CreateDatabase %dot MySQLSupport) " +
				"       (DataType %dot resultId) " +
				"       (DropDatabase %dot MySQLSupport) " +
				"       (FetchArray %dot resultId) " +
				"       (FetchAssociative %dot resultId) " +
				"       (FetchRow %dot resultId) " +
				"       (GetResult %dot MySQLSupport) " +
				"       (GetThreadId %dot MySQLSupport) " +
				"       (ListFields %dot resultId) " +
				"       (ListTables %dot MySQLSupport) " +
				"       (Ping %dot MySQLSupport) " +
				"       (Query %dot MySQLSupport) " +
				"       (Release %dot MySQLResult) " +
				"       (Release %dot MySQLSupport) " +
				"       (Rows %dot result) " +
                                "	(SelectDB %dot MySQLSupport) " +
				"       (ServerVersion %dot MySQLSupport) " +
				"       (SetPrimitiveType %dot resultId) " +
				"       (StringSupport %dot MySQLSupport)) " +
				"     #t (id call param) " +
				"        (let ([p1 (support-map p)]) " +
				"          (and (map p1 representation) " +
                                "               (p2 (true false) all-args-list)" +
                                "               (import p3))))" +
			")");
        /// <summary>
        /// Matches the %dot target MySQLSupport in CompoundTemplate18.
        /// </summary>
        public static StringAtom MySqlSupportName = new StringAtom("MySQLSupport");

        public static Compound CompoundTemplate19 = (Compound)SymbolTable.parse("(expression   (import (System)))");

        /// <summary>
        /// This field and the ten after it start as null and are writable, so readers must handle
        /// null.
        /// </summary>
        public static Compound CompoundTemplate01 = null;
        public static Compound CompoundTemplate03 = null;
        public static Compound CompoundTemplate04 = null;
        public static Compound CompoundTemplate05 = null;
        public static Compound CompoundTemplate06 = null;
        public static Compound CompoundTemplate14 = null;
        public static Compound CompoundTemplate15 = null;
        public static Compound CompoundTemplate16 = null;
        public static Compound CompoundTemplate17 = null;
        public static Compound CompoundTemplate20 = null;
        public static Compound CompoundTemplate21 = null;

        /// <summary>
        /// Holds the same value as the literal 2 in the %id entries of CompoundTemplate18.
        /// </summary>
        public static IntegerAtom TwoInteger = new IntegerAtom(2L);

        /// <summary>
        /// Each StringAtom from here on wraps one name, and several, such as DropDatabase, Query
        /// and Ping, repeat names listed in CompoundTemplate18.
        /// </summary>
        public static StringAtom DropDatabaseName = new StringAtom("DropDatabase");

        public static StringAtom CloseName = new StringAtom("Close");

        public static StringAtom AffectedRowsName = new StringAtom("AffectedRows");

        public static StringAtom ChangeDatabaseName = new StringAtom("ChangeDatabase");

        public static StringAtom QueryName = new StringAtom("Query");

        public static StringAtom DummyTargetName = new StringAtom("dummytarget");

        public static StringAtom ColumnsName = new StringAtom("Columns");

        public static StringAtom ToStringName = new StringAtom("ToString");

        public static StringAtom PingName = new StringAtom("Ping");

        public static StringAtom ColumnNameName = new StringAtom("ColumnName");

        public static StringAtom DataTypeName = new StringAtom("DataType");

        public static StringAtom ServerVersionName = new StringAtom("ServerVersion");

        public static StringAtom FetchAssociativeName = new StringAtom("FetchAssociative");

        public static StringAtom RowsName = new StringAtom("Rows");
        public static StringAtom LastInsertIdName = new StringAtom("LastInsertId");
        public static StringAtom CountName = new StringAtom("Count");
        public static StringAtom ListFieldsName = new StringAtom("ListFields");
        /// <summary>
        /// Qualified form with a leading dot and class name, separate from the bare ConnectName;
        /// MySqlQueryName and StringSupportAddSlashesName follow the same pattern.
        /// </summary>
        public static StringAtom MySqlConnectName = new StringAtom(".MySQLSupport.Connect");
        public static StringAtom CloseConnectionName = new StringAtom("CloseConnection");
        public static StringAtom ConnectName = new StringAtom("Connect");

        public static StringAtom GetThreadIdName = new StringAtom("GetThreadId");

        public static StringAtom CreateDatabaseName = new StringAtom("CreateDatabase");

        public static StringAtom FetchRowName = new StringAtom("FetchRow");

        public static StringAtom AddSlashesName = new StringAtom("AddSlashes");

        public static StringAtom MySqlQueryName = new StringAtom(".MySQLSupport.Query");

        public static StringAtom StringSupportAddSlashesName = new StringAtom(".StringSupport.AddSlashes");

        /// <summary>
        /// Holds the four-letter text null, not a C# null reference.
        /// </summary>
        public static StringAtom NullName = new StringAtom("null");

        public static StringAtom ChangeColumnIndexName = new StringAtom("ChangeColumnIndex");

        /// <summary>
        /// The escaped literal yields two characters, a backslash and the digit 0, not a NUL
        /// character.
        /// </summary>
        public static StringAtom NullCharacterName = new StringAtom("\\0");

        public static StringAtom GetResultName = new StringAtom("GetResult");

        public static StringAtom ChangeRowIndexName = new StringAtom("ChangeRowIndex");

        public static StringAtom FetchArrayName = new StringAtom("FetchArray");
    }
}
