/*
 * Holds, as public static fields, symbol atoms obtained from the runtime parser's symbol table by
 * name, so other code can refer to fixed type, resource and form symbols without repeating the
 * lookup text. Each field is filled by a call to SymbolTable.getSymbol in its own initializer, and
 * C# runs these initializers in textual order when the class is first initialized, before any
 * field is read. The class declares no instance state and no methods, so callers only read the
 * fields.
 */
namespace Zenletia.PHPCA.Expressions {
    /// <summary>
    /// The attribute affects instance serialization only. Static fields are not part of serialized
    /// data, and the class has no instance fields, so a serialized instance carries none of these
    /// atoms.
    /// </summary>
    [System.Serializable()]
    public class BuiltinSymbols {
        /// <summary>
        /// Resource-kind symbols follow the pattern type_&lt;name&gt;_resource with underscores,
        /// unlike the hyphenated names further down. The exact text, underscores included, is what
        /// gets looked up, so editing the string changes which atom the field holds.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOdbcPrepareResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_odbc_prepare_resource");

        /// <summary>
        /// Primitive type symbols carry a leading dollar sign, as with $long here and $float,
        /// $double, $boolean, $integer, $string, $void, $array, $object and $id further down. The
        /// dollar sign is part of the name passed to getSymbol, not decoration added later.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LongSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$long");

        /// <summary>
        /// The name is wrapped in double asterisks on both sides, and those four characters are
        /// part of the looked-up text.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BuiltinsTable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("**builtins-table**");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FloatSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$float");

        /// <summary>
        /// Hyphenated lowercase names such as this one and type-name below carry no dollar sign,
        /// which keeps them apart by text from the dollar-prefixed type symbols.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetContextClassification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-context-classification");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type-name");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOcilogonResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_ocilogon_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$double");

        /// <summary>
        /// vector, together with list, list*, segment and hash-table further down, is a plain name
        /// with neither a dollar prefix nor asterisk wrapping.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VectorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vector");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$boolean");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$integer");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$string");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VoidSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$void");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArraySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeXmlParserCreateResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_xml_parser_create_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ObjectSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$object");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ListSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list");

        /// <summary>
        /// Differs from the list field above only by the trailing asterisk, so the two fields are
        /// looked up with distinct strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ListStarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list*");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");

        /// <summary>
        /// Unlike its neighbors, this name uses neither the dollar prefix nor the type_..._resource
        /// pattern.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DummyObjectClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dummy_object_class");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeFileResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_file_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMysqlConnectResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mysql_connect_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMysqlPconnectResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mysql_pconnect_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMysqlQueryResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mysql_query_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMysqlListFieldsResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mysql_list_fields_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOpendirResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_opendir_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMssqlInitResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mssql_init_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMssqlConnectResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mssql_connect_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMssqlPconnectResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mssql_pconnect_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMssqlQueryResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mssql_query_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMssqlBindResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mssql_bind_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMysqlUnbufferedQueryResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mysql_unbuffered_query_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeMysqlDbQueryResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_mysql_db_query_resource");

        /// <summary>
        /// The single hyphen is part of the key, so hash-table and a spelling such as hash_table
        /// would be separate lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom HashTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("hash-table");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOcinlogonResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_ocinlogon_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOciplogonResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_ociplogon_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOciparseResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_ociparse_resource");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOcibindbynameResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_ocibindbyname_resource");

        /// <summary>
        /// None of the fields is readonly, so an assignment to this or any other field replaces the
        /// atom seen by every reader in the process from then on.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeOdbcConnectResource = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type_odbc_connect_resource");
    }
}
