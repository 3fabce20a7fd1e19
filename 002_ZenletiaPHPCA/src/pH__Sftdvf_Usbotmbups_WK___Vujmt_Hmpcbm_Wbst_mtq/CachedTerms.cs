/*
 * Builds one shared set of s-expression atoms for the whole process: integer atoms for 0 and 1, a
 * string atom with no characters, string atoms holding PHP function names, and two string atoms
 * holding directory paths for the standard and declarations maps. The static constructor creates
 * every atom value, and the runtime runs it before the first access to any static member. After
 * that, all readers get the same instances instead of allocating new atoms. Many of the names come
 * in pairs of a PHP alias and its canonical function, such as chop and rtrim, or sizeof and count.
 * The Compound fields carry the alias names, and the constructor leaves all of them unset.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq {
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime;
    
    
    [SerializableAttribute()]
    public partial class CachedTerms {
        
        /// <summary>
        /// Every field is public, static and not readonly, so any code can replace an instance, and
        /// every later reader in the process then sees the replacement rather than the atom built
        /// below.
        /// </summary>
        public static IntegerAtom ZeroAtom;
        
        public static StringAtom MysqlSelectDbFunction;
        
        public static StringAtom GetIncludedFilesFunction;
        
        public static IntegerAtom OneAtom;
        
        public static StringAtom ShowSourceFunction;
        
        public static StringAtom MysqlSelectdbFunction;
        
        public static StringAtom IsIntFunction;
        
        public static StringAtom DoublevalFunction;
        
        public static StringAtom CountFunction;
        
        public static StringAtom ComPropputFunction;
        
        public static StringAtom CurrentClassName;
        
        public static StringAtom IniAlterFunction;
        
        public static StringAtom HighlightFileFunction;
        
        public static StringAtom ImplodeFunction;
        
        public static StringAtom ChopFunction;
        
        public static StringAtom EmptyString;
        
        public static StringAtom ComSetFunction;
        
        public static StringAtom IsFloatFunction;
        
        public static StringAtom IsLongFunction;
        
        public static StringAtom StreamSetWriteBufferFunction;
        
        public static StringAtom MysqlDropDbFunction;
        
        public static StringAtom ComPropgetFunction;
        
        public static StringAtom SizeofFunction;
        
        public static StringAtom IsRealFunction;
        
        public static StringAtom StrchrFunction;
        
        public static StringAtom OdbcDoFunction;
        
        public static StringAtom MysqlDropdbFunction;
        
        public static StringAtom RtrimFunction;
        
        public static StringAtom FputsFunction;
        
        public static StringAtom UserErrorFunction;
        
        public static StringAtom FloatvalFunction;
        
        public static StringAtom SetFileBufferFunction;
        
        public static StringAtom StrstrFunction;
        
        public static StringAtom PosFunction;
        
        public static StringAtom IsDoubleFunction;
        
        public static StringAtom IsWriteableFunction;
        
        public static StringAtom IsIntegerFunction;
        
        public static StringAtom CurrentFunction;
        
        public static StringAtom TriggerErrorFunction;
        
        public static StringAtom ApacheRequestHeadersFunction;
        
        public static StringAtom GetRequiredFilesFunction;
        
        public static StringAtom GetallheadersFunction;
        
        public static StringAtom IniSetFunction;
        
        public static StringAtom JoinFunction;
        
        public static StringAtom OdbcExecFunction;
        
        public static StringAtom ComGetFunction;
        
        public static StringAtom DiskFreeSpaceFunction;
        
        public static StringAtom IsWritableFunction;
        
        public static StringAtom StandardMapsPath;
        
        public static StringAtom ComPropsetFunction;
        
        public static StringAtom DeclarationsMapsPath;
        
        public static StringAtom FwriteFunction;
        
        public static StringAtom DiskfreespaceFunction;
        
        /// <summary>
        /// The Compound fields are named after the alias spellings (is_real, is_long, sizeof, chop,
        /// join, pos and so on), plus CurrentClass. Canonical names such as rtrim, count and
        /// is_float have no Compound field. The static constructor assigns none of them, so each
        /// one reads as null until something assigns it after type initialization.
        /// </summary>
        public static Compound IsRealCompound;
        
        public static Compound IsLongCompound;
        
        public static Compound GetallheadersCompound;
        
        public static Compound IsIntegerCompound;
        
        public static Compound IniAlterCompound;
        
        public static Compound IsDoubleCompound;
        
        public static Compound GetRequiredFilesCompound;
        
        public static Compound DoublevalCompound;
        
        public static Compound UserErrorCompound;
        
        public static Compound ShowSourceCompound;
        
        public static Compound IsWriteableCompound;
        
        public static Compound MysqlSelectdbCompound;
        
        public static Compound SetFileBufferCompound;
        
        public static Compound MysqlDropdbCompound;
        
        public static Compound FputsCompound;
        
        public static Compound CurrentClassCompound;
        
        public static Compound DiskfreespaceCompound;
        
        public static Compound ComPropsetCompound;
        
        public static Compound ComPropputCompound;
        
        public static Compound ComPropgetCompound;
        
        public static Compound PosCompound;
        
        public static Compound SizeofCompound;
        
        public static Compound OdbcDoCompound;
        
        public static Compound StrchrCompound;
        
        public static Compound JoinCompound;
        
        public static Compound ChopCompound;
        
        /// <summary>
        /// This runs once per application domain, and the runtime guards it, so concurrent first
        /// readers cannot see half-built fields. The fields do not depend on each other, so the
        /// assignment order does not matter. If any atom constructor throws, every later access to
        /// this type raises a TypeInitializationException.
        /// </summary>
        static CachedTerms() {
            // ZeroAtom and OneAtom are the only numeric atoms cached here, wrapping 0 and 1.
            CachedTerms.ZeroAtom = new IntegerAtom(0);
            // mysql_select_db and its PHP alias mysql_selectdb (four lines below) are separate
            // atoms. The same holds for mysql_drop_db and mysql_dropdb further down, so each
            // spelling has its own instance.
            CachedTerms.MysqlSelectDbFunction = new StringAtom("mysql_select_db");
            CachedTerms.GetIncludedFilesFunction = new StringAtom("get_included_files");
            CachedTerms.OneAtom = new IntegerAtom(1);
            CachedTerms.ShowSourceFunction = new StringAtom("show_source");
            CachedTerms.MysqlSelectdbFunction = new StringAtom("mysql_selectdb");
            CachedTerms.IsIntFunction = new StringAtom("is_int");
            CachedTerms.DoublevalFunction = new StringAtom("doubleval");
            CachedTerms.CountFunction = new StringAtom("count");
            CachedTerms.ComPropputFunction = new StringAtom("com_propput");
            // Unlike its neighbours, this is not a PHP function name. It holds the text
            // CurrentClass, which matches the CurrentClassCompound field.
            CachedTerms.CurrentClassName = new StringAtom("CurrentClass");
            CachedTerms.IniAlterFunction = new StringAtom("ini_alter");
            CachedTerms.HighlightFileFunction = new StringAtom("highlight_file");
            CachedTerms.ImplodeFunction = new StringAtom("implode");
            CachedTerms.ChopFunction = new StringAtom("chop");
            CachedTerms.EmptyString = new StringAtom("");
            CachedTerms.ComSetFunction = new StringAtom("com_set");
            // is_float is the canonical PHP name, and is_double and is_real below are its aliases.
            // Likewise, is_int is canonical, and is_long and is_integer are its aliases.
            CachedTerms.IsFloatFunction = new StringAtom("is_float");
            CachedTerms.IsLongFunction = new StringAtom("is_long");
            CachedTerms.StreamSetWriteBufferFunction = new StringAtom("stream_set_write_buffer");
            CachedTerms.MysqlDropDbFunction = new StringAtom("mysql_drop_db");
            // com_propget is a PHP alias of com_get, and com_propput and com_propset are aliases
            // of com_set. All of them are kept as separate atoms.
            CachedTerms.ComPropgetFunction = new StringAtom("com_propget");
            CachedTerms.SizeofFunction = new StringAtom("sizeof");
            CachedTerms.IsRealFunction = new StringAtom("is_real");
            CachedTerms.StrchrFunction = new StringAtom("strchr");
            CachedTerms.OdbcDoFunction = new StringAtom("odbc_do");
            CachedTerms.MysqlDropdbFunction = new StringAtom("mysql_dropdb");
            CachedTerms.RtrimFunction = new StringAtom("rtrim");
            CachedTerms.FputsFunction = new StringAtom("fputs");
            CachedTerms.UserErrorFunction = new StringAtom("user_error");
            CachedTerms.FloatvalFunction = new StringAtom("floatval");
            CachedTerms.SetFileBufferFunction = new StringAtom("set_file_buffer");
            CachedTerms.StrstrFunction = new StringAtom("strstr");
            // In PHP, pos is an alias of current, sizeof of count, join of implode, chop of rtrim
            // and strchr of strstr. Each side of these pairs has its own atom here.
            CachedTerms.PosFunction = new StringAtom("pos");
            CachedTerms.IsDoubleFunction = new StringAtom("is_double");
            // is_writeable is the alias spelling, and is_writable is assigned near the end. The
            // two atoms hold different strings and are distinct instances.
            CachedTerms.IsWriteableFunction = new StringAtom("is_writeable");
            CachedTerms.IsIntegerFunction = new StringAtom("is_integer");
            CachedTerms.CurrentFunction = new StringAtom("current");
            CachedTerms.TriggerErrorFunction = new StringAtom("trigger_error");
            // apache_request_headers is the canonical name for getallheaders, assigned two lines
            // later. Similarly, get_included_files is canonical for get_required_files.
            CachedTerms.ApacheRequestHeadersFunction = new StringAtom("apache_request_headers");
            CachedTerms.GetRequiredFilesFunction = new StringAtom("get_required_files");
            CachedTerms.GetallheadersFunction = new StringAtom("getallheaders");
            CachedTerms.IniSetFunction = new StringAtom("ini_set");
            CachedTerms.JoinFunction = new StringAtom("join");
            // odbc_exec is canonical for odbc_do, ini_set for ini_alter, trigger_error for
            // user_error and fwrite for fputs.
            CachedTerms.OdbcExecFunction = new StringAtom("odbc_exec");
            CachedTerms.ComGetFunction = new StringAtom("com_get");
            CachedTerms.DiskFreeSpaceFunction = new StringAtom("disk_free_space");
            CachedTerms.IsWritableFunction = new StringAtom("is_writable");
            // StandardMapsPath and DeclarationsMapsPath are fixed absolute drive paths written
            // into the assembly. They are not computed from configuration or from the working
            // directory.
            CachedTerms.StandardMapsPath = new StringAtom("G:\\Rescue\\Translator\\KablokMaps\\StandardMaps");
            CachedTerms.ComPropsetFunction = new StringAtom("com_propset");
            CachedTerms.DeclarationsMapsPath = new StringAtom("G:\\Rescue\\Translator\\KablokMaps\\DeclarationsMaps");
            CachedTerms.FwriteFunction = new StringAtom("fwrite");
            // diskfreespace is the PHP alias of disk_free_space. This is the last assignment, and
            // after it every StringAtom and IntegerAtom field declared above is non-null.
            CachedTerms.DiskfreespaceFunction = new StringAtom("diskfreespace");
        }
    }
}
