#pragma warning disable 108
using System;
using System.IO;
namespace PHPTyper.Closures
{
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    /// <summary>
    /// The Serializable attribute covers instance state only, and this class declares no instance
    /// fields, so a serialized TyperSymbols carries none of these atoms. Every member is static,
    /// and the class declares no static constructor, so the runtime may run all the initializers at
    /// any point before the first field access.
    /// </summary>
    [Serializable]
    public class TyperSymbols
    {
        /// <summary>
        /// The field names follow the symbol text loosely: "!" becomes Bang, a trailing "?" often
        /// becomes an Is prefix, "-&gt;" becomes To, and starred globals often take a Value suffix.
        /// The string literal, not the field name, decides which atom a field holds, so "set!" here
        /// differs from SetWord's "set".
        /// </summary>
        public static SymbolAtom SetBang = SymbolTable.getSymbol("set!");
        /// <summary>
        /// If any getSymbol call in this class throws, the runtime wraps it in a
        /// TypeInitializationException, and every later access to any field of TyperSymbols throws
        /// again for the rest of the application domain.
        /// </summary>
        public static SymbolAtom N = SymbolTable.getSymbol("n");
        public static SymbolAtom S = SymbolTable.getSymbol("s");
        /// <summary>
        /// "is-a-enum?" here and "typerisaenum?" in TyperIsAEnum are different strings, so choose
        /// between the two fields by their text, not by how alike the names look.
        /// </summary>
        public static SymbolAtom IsAEnum = SymbolTable.getSymbol("is-a-enum?");
        /// <summary>
        /// S1, S2, S0, S00 and S01 each get the atom for their own lowercase text, and "s0", "s00"
        /// and "s01" are three separate strings.
        /// </summary>
        public static SymbolAtom S1 = SymbolTable.getSymbol("s1");
        public static SymbolAtom GetOnlyPath = SymbolTable.getSymbol("getonlypath");
        public static SymbolAtom F = SymbolTable.getSymbol("f");
        /// <summary>
        /// The leading "&gt;&gt;" is part of the text, so this atom is for
        /// "&gt;&gt;multiple-hashtable" and not "multiple-hashtable". The same holds for
        /// TypeDefinition, which holds "&gt;&gt;type-definition".
        /// </summary>
        public static SymbolAtom MultipleHashtable = SymbolTable.getSymbol(">>multiple-hashtable");
        public static SymbolAtom Y = SymbolTable.getSymbol("y");
        public static SymbolAtom Z = SymbolTable.getSymbol("z");
        /// <summary>
        /// "hashtableobj-&gt;segment" here and "hashtable-&gt;segment" in HashtableToSegment differ
        /// only by "obj", and the field names spell the arrow differently (ObjSegment against
        /// ToSegment). Check the literal before you use either one.
        /// </summary>
        public static SymbolAtom HashtableObjSegment = SymbolTable.getSymbol("hashtableobj->segment");
        public static SymbolAtom Result = SymbolTable.getSymbol("result");
        public static SymbolAtom IsLibraryActivex = SymbolTable.getSymbol("is-library-activex?");
        /// <summary>
        /// Name holds the bare "name". The longer strings TypeName ("type-name"), ClassName
        /// ("class-name"), ModuleName ("module-name") and BindingName ("binding-name") are separate
        /// texts.
        /// </summary>
        public static SymbolAtom Name = SymbolTable.getSymbol("name");
        public static SymbolAtom TyperIsActivex = SymbolTable.getSymbol("typer-is-activex?");
        public static SymbolAtom CompleteName = SymbolTable.getSymbol("complete-name");
        public static SymbolAtom GetLeftSide = SymbolTable.getSymbol("get-left-side");
        public static SymbolAtom GetRightSide = SymbolTable.getSymbol("get-right-side");
        public static SymbolAtom Pair = SymbolTable.getSymbol("pair");
        public static SymbolAtom S2 = SymbolTable.getSymbol("s2");
        public static SymbolAtom Epair = SymbolTable.getSymbol("epair");
        public static SymbolAtom Str = SymbolTable.getSymbol("str");
        /// <summary>
        /// Each "external-" atom here has an unprefixed counterpart: ExternalBound and IsBound
        /// ("bound?"), ExternalBoundTo and BoundTo, ExternalGetTypeCompleteName and
        /// Gettypecompletename, ExternalGetMemberType and GetMemberType, ExternalIsUserClass and
        /// IsUserClass, and ExternalGetAncestor and GetAncestor.
        /// </summary>
        public static SymbolAtom ExternalBound = SymbolTable.getSymbol("external-bound?");
        /// <summary>
        /// A leading "&amp;" is spelled Ampersand in the field name, while the string passed to
        /// getSymbol keeps the ampersand, so "&amp;id" becomes AmpersandId and "&amp;type" becomes
        /// AmpersandType.
        /// </summary>
        public static SymbolAtom AmpersandId = SymbolTable.getSymbol("&id");
        public static SymbolAtom Ret = SymbolTable.getSymbol("ret");
        public static SymbolAtom A = SymbolTable.getSymbol("a");
        public static SymbolAtom B = SymbolTable.getSymbol("b");
        /// <summary>
        /// TypeWord holds the plain "type". TypeValue holds "type-value", which has no asterisks
        /// even though it carries the Value suffix.
        /// </summary>
        public static SymbolAtom TypeWord = SymbolTable.getSymbol("type");
        /// <summary>
        /// The trailing "-&gt;&gt;" stays in the text, so this is the atom for
        /// "unexpected-condition-&gt;&gt;". The field name drops the arrow.
        /// </summary>
        public static SymbolAtom UnexpectedCondition = SymbolTable.getSymbol("unexpected-condition->>");
        public static SymbolAtom SetTyperProjectScope = SymbolTable.getSymbol("set-typer-project-scope");
        /// <summary>
        /// This breaks the Value-suffix pattern: "*typer-project-scope*" has asterisks, but the
        /// field is named TyperProjectScope, and its setter atom "set-typer-project-scope" sits
        /// just above. TyperTemporaryScope, TyperCurrentModuleScope and TyperCurrentProcScope also
        /// keep starred names without the suffix.
        /// </summary>
        public static SymbolAtom TyperProjectScope = SymbolTable.getSymbol("*typer-project-scope*");
        public static SymbolAtom SetTyperTemporaryScope = SymbolTable.getSymbol("set-typer-temporary-scope");
        public static SymbolAtom TyperTemporaryScope = SymbolTable.getSymbol("*typer-temporary-scope*");
        public static SymbolAtom TyperCurrentModuleScope = SymbolTable.getSymbol("*typer-current-module-scope*");
        public static SymbolAtom SetTyperCurrentFileName = SymbolTable.getSymbol("set-typer-current-file-name");
        public static SymbolAtom SetModuleName = SymbolTable.getSymbol("set-module-name");
        /// <summary>
        /// ModuleNameValue is the starred "*module-name*" and SetModuleName is "set-module-name".
        /// ModuleName and GetModuleName further down hold "module-name" and "get-module-name", so
        /// these are four distinct strings.
        /// </summary>
        public static SymbolAtom ModuleNameValue = SymbolTable.getSymbol("*module-name*");
        public static SymbolAtom SetTyperProjectName = SymbolTable.getSymbol("set-typer-project-name");
        public static SymbolAtom SetExtSymboltableType = SymbolTable.getSymbol("set-ext-symboltable-type");
        /// <summary>
        /// IsString holds "string?" and StringWord holds "string". The Word suffix appears on
        /// StringWord, TypeWord, ClassWord and SetWord, and each of them holds just the bare word.
        /// </summary>
        public static SymbolAtom IsString = SymbolTable.getSymbol("string?");
        public static SymbolAtom StringWord = SymbolTable.getSymbol("string");
        public static SymbolAtom Args = SymbolTable.getSymbol("args");
        public static SymbolAtom AddBinding = SymbolTable.getSymbol("add-binding!");
        public static SymbolAtom Binding = SymbolTable.getSymbol("binding");
        public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
        public static SymbolAtom AddModuleBindingWithClass = SymbolTable.getSymbol("add-module-binding-with-class");
        public static SymbolAtom Table = SymbolTable.getSymbol("table");
        public static SymbolAtom IsBuiltinId = SymbolTable.getSymbol("isbuiltinid?");
        public static SymbolAtom BoundTo = SymbolTable.getSymbol("bound-to");
        /// <summary>
        /// A leading ":" gives the field a Keyword suffix. ClassKeyword is ":class" and differs
        /// from ClassWord's "class". RestKeyword, InstanceKeyword, VariantKeyword and
        /// UpgradeTodoKeyword are built the same way.
        /// </summary>
        public static SymbolAtom ClassKeyword = SymbolTable.getSymbol(":class");
        public static SymbolAtom AddModuleBinding = SymbolTable.getSymbol("add-module-binding");
        public static SymbolAtom RestKeyword = SymbolTable.getSymbol(":rest");
        public static SymbolAtom R = SymbolTable.getSymbol("r");
        public static SymbolAtom ModDefKey = SymbolTable.getSymbol("moddefkey");
        public static SymbolAtom AddModuleFrameBinding = SymbolTable.getSymbol("add-module-frame-binding");
        public static SymbolAtom ExternalBoundTo = SymbolTable.getSymbol("external-bound-to");
        /// <summary>
        /// LeftArrow "&lt;-", LeftArrowStar "&lt;-*" and LeftArrowDoubleStar "&lt;-**" are three
        /// separate texts, so a single star more or less selects another atom.
        /// </summary>
        public static SymbolAtom LeftArrow = SymbolTable.getSymbol("<-");
        public static SymbolAtom Mod = SymbolTable.getSymbol("mod");
        public static SymbolAtom AmpersandType = SymbolTable.getSymbol("&type");
        public static SymbolAtom GetInitial = SymbolTable.getSymbol("getinitial");
        public static SymbolAtom Reset = SymbolTable.getSymbol("reset");
        public static SymbolAtom Car = SymbolTable.getSymbol("car");
        public static SymbolAtom Cdr = SymbolTable.getSymbol("cdr");
        public static SymbolAtom SymbolSource = SymbolTable.getSymbol("symbolsource");
        public static SymbolAtom Myenv = SymbolTable.getSymbol("myenv");
        public static SymbolAtom Init = SymbolTable.getSymbol("init");
        public static SymbolAtom St = SymbolTable.getSymbol("st");
        /// <summary>
        /// StrToTypeDot is "str-&gt;typedot" with no hyphen, CompleteNameToTypeDot is
        /// "complete-name-&gt;type-dot", and CompleteNameToDot is "complete-name-&gt;dot" without
        /// "type". These three spellings can't stand in for one another.
        /// </summary>
        public static SymbolAtom StrToTypeDot = SymbolTable.getSymbol("str->typedot");
        public static SymbolAtom CompleteNameToTypeDot = SymbolTable.getSymbol("complete-name->type-dot");
        public static SymbolAtom Defs = SymbolTable.getSymbol("defs");
        public static SymbolAtom GetMemberType = SymbolTable.getSymbol("getmembertype");
        public static SymbolAtom Tipo = SymbolTable.getSymbol("tipo");
        public static SymbolAtom GetDotType2 = SymbolTable.getSymbol("get-dot-type2");
        /// <summary>
        /// SymbolTableValue holds the atom for "*symbol-table*". At the C# level it is only a field
        /// and has nothing to do with the SymbolTable class that builds it.
        /// </summary>
        public static SymbolAtom SymbolTableValue = SymbolTable.getSymbol("*symbol-table*");
        public static SymbolAtom NotFound = SymbolTable.getSymbol("notfound");
        /// <summary>
        /// ConvertedType ("converted-type") and Convertedtype ("convertedtype") differ by a hyphen
        /// in the text and by letter case in C#. Because C# names are case-sensitive, both compile
        /// as separate fields, and a one-letter slip picks the other atom.
        /// </summary>
        public static SymbolAtom ConvertedType = SymbolTable.getSymbol("converted-type");
        public static SymbolAtom AmpersandUnresolvedType = SymbolTable.getSymbol("&unresolved-type");
        public static SymbolAtom GetAncestor = SymbolTable.getSymbol("getancestor");
        public static SymbolAtom ClassRef = SymbolTable.getSymbol("classref");
        /// <summary>
        /// A leading "$" stays in the text: DollarId is "$id" and DollarUnresolved is
        /// "$unresolved". AmpersandUnresolved and AmpersandUnresolvedType are the "&amp;" forms of
        /// similar names.
        /// </summary>
        public static SymbolAtom DollarId = SymbolTable.getSymbol("$id");
        public static SymbolAtom GetParent = SymbolTable.getSymbol("get-parent");
        public static SymbolAtom GetMigSymb = SymbolTable.getSymbol("getmigsymb");
        public static SymbolAtom Symb = SymbolTable.getSymbol("symb");
        public static SymbolAtom GetSymbName = SymbolTable.getSymbol("getsymbname");
        public static SymbolAtom GetExtSymbType = SymbolTable.getSymbol("getextsymbtype");
        public static SymbolAtom GetType = SymbolTable.getSymbol("get-type");
        /// <summary>
        /// The trailing "*" is spelled Star in the name, as in LeftArrowStar, and the text passed
        /// stays "list*".
        /// </summary>
        public static SymbolAtom ListStar = SymbolTable.getSymbol("list*");
        public static SymbolAtom ExtendableArg = SymbolTable.getSymbol("extendablearg");
        /// <summary>
        /// IsBuiltinClass, IsBuiltinFunc and IsBuiltinId use unhyphenated texts such as
        /// "isbuiltinclass?", while IsBuiltin at the end holds the hyphenated "is-builtin?".
        /// </summary>
        public static SymbolAtom IsBuiltinClass = SymbolTable.getSymbol("isbuiltinclass?");
        public static SymbolAtom GetFunction = SymbolTable.getSymbol("get-function");
        public static SymbolAtom IsBuiltinFunc = SymbolTable.getSymbol("isbuiltinfunc?");
        public static SymbolAtom Fname = SymbolTable.getSymbol("fname");
        public static SymbolAtom InitialSymbols = SymbolTable.getSymbol("initial-symbols");
        public static SymbolAtom SecureDowncase = SymbolTable.getSymbol("secure-downcase");
        public static SymbolAtom Idname = SymbolTable.getSymbol("idname");
        public static SymbolAtom IsNull = SymbolTable.getSymbol("null?");
        public static SymbolAtom InstanceKeyword = SymbolTable.getSymbol(":instance");
        public static SymbolAtom Typerbuildfunc = SymbolTable.getSymbol("typerbuildfunc");
        public static SymbolAtom TsymtableKey = SymbolTable.getSymbol("tsymtablekey");
        public static SymbolAtom Converttype = SymbolTable.getSymbol("converttype");
        public static SymbolAtom HashStructure = SymbolTable.getSymbol("hash-structure");
        public static SymbolAtom D = SymbolTable.getSymbol("d");
        public static SymbolAtom Convertedtype = SymbolTable.getSymbol("convertedtype");
        public static SymbolAtom C = SymbolTable.getSymbol("c");
        public static SymbolAtom TyperProjectRecordLocal = SymbolTable.getSymbol("typer-project-record-local");
        public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
        /// <summary>
        /// AmpersandPrimitivesSymboltable and PrimitivesSymboltable differ only by the leading
        /// "&amp;" in "&amp;primitivessymboltable".
        /// </summary>
        public static SymbolAtom AmpersandPrimitivesSymboltable = SymbolTable.getSymbol("&primitivessymboltable");
        public static SymbolAtom PrimitivesSymboltable = SymbolTable.getSymbol("primitivessymboltable");
        public static SymbolAtom SolvedTypesToString = SymbolTable.getSymbol("solved-types-tostring");
        public static SymbolAtom GetPropDef = SymbolTable.getSymbol("get-prop-def");
        public static SymbolAtom Fields = SymbolTable.getSymbol("fields");
        public static SymbolAtom Sco = SymbolTable.getSymbol("sco");
        public static SymbolAtom UpdateScopeGlobalRef = SymbolTable.getSymbol("update-scope-global-ref");
        public static SymbolAtom Setowner = SymbolTable.getSymbol("setowner");
        public static SymbolAtom SetTyperCurrentModuleScopeModuleName = SymbolTable.getSymbol("set-typer-current-module-scope-module-name");
        public static SymbolAtom TyperCurrentProcScope = SymbolTable.getSymbol("*typer-current-proc-scope*");
        public static SymbolAtom Nullenv = SymbolTable.getSymbol("nullenv");
        public static SymbolAtom TyperProjectScopeAddBinding = SymbolTable.getSymbol("typer-project-scope-add-binding");
        public static SymbolAtom TyperRecordLocalCurrentModuleScope = SymbolTable.getSymbol("typer-record-local-current-module-scope");
        public static SymbolAtom Totype = SymbolTable.getSymbol("totype");
        public static SymbolAtom Ast = SymbolTable.getSymbol("ast");
        public static SymbolAtom Tocorrectsymboltable = SymbolTable.getSymbol("tocorrectsymboltable");
        public static SymbolAtom Saveresults = SymbolTable.getSymbol("saveresults");
        public static SymbolAtom Filesuffix = SymbolTable.getSymbol("filesuffix");
        public static SymbolAtom I = SymbolTable.getSymbol("i");
        public static SymbolAtom Tmpscope = SymbolTable.getSymbol("tmpscope");
        public static SymbolAtom Propname = SymbolTable.getSymbol("propname");
        public static SymbolAtom Info = SymbolTable.getSymbol("info");
        public static SymbolAtom Buildutframe = SymbolTable.getSymbol("buildutframe");
        public static SymbolAtom Methodname = SymbolTable.getSymbol("methodname");
        public static SymbolAtom LeftArrowStar = SymbolTable.getSymbol("<-*");
        /// <summary>
        /// BindingNameField holds "bindingname" with no hyphen, next to BindingName
        /// ("binding-name") and BindingNameType ("binding-name-type"). The Field suffix does not
        /// appear in the text.
        /// </summary>
        public static SymbolAtom BindingNameField = SymbolTable.getSymbol("bindingname");
        public static SymbolAtom Symtabletype = SymbolTable.getSymbol("symtabletype");
        public static SymbolAtom LeftArrowDoubleStar = SymbolTable.getSymbol("<-**");
        public static SymbolAtom Symbtype = SymbolTable.getSymbol("symbtype");
        public static SymbolAtom LookupConstant = SymbolTable.getSymbol("lookup-constant");
        public static SymbolAtom H = SymbolTable.getSymbol("h");
        public static SymbolAtom Gettypeid = SymbolTable.getSymbol("gettypeid");
        public static SymbolAtom AmpersandTypeDot = SymbolTable.getSymbol("&type-dot");
        public static SymbolAtom Importsymboltablefile = SymbolTable.getSymbol("importsymboltablefile");
        public static SymbolAtom FileSymbol = SymbolTable.getSymbol("file-symbol");
        public static SymbolAtom TypeOfClass = SymbolTable.getSymbol("type-of-class");
        public static SymbolAtom AppendSegment = SymbolTable.getSymbol("append-segment");
        public static SymbolAtom Segfile = SymbolTable.getSymbol("segfile");
        public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
        public static SymbolAtom SegmentRest = SymbolTable.getSymbol("segment-rest");
        /// <summary>
        /// Among the segment atoms, "empty-segment?" and "segment?" take an Is prefix
        /// (IsEmptySegment, IsSegment), but "segment-includes?" is just SegmentIncludes. You can't
        /// tell from the Is prefix alone whether a text ends in "?".
        /// </summary>
        public static SymbolAtom IsEmptySegment = SymbolTable.getSymbol("empty-segment?");
        /// <summary>
        /// Symboltable, with a lowercase t, holds "symboltable". Because C# is case-sensitive,
        /// SymbolTable in each initializer still resolves to the type. A field spelled exactly
        /// SymbolTable would take precedence inside this class and stop every initializer from
        /// compiling.
        /// </summary>
        public static SymbolAtom Symboltable = SymbolTable.getSymbol("symboltable");
        public static SymbolAtom VariantKeyword = SymbolTable.getSymbol(":variant");
        public static SymbolAtom ImportTypeDefs = SymbolTable.getSymbol("import-type-defs");
        public static SymbolAtom Classfordef = SymbolTable.getSymbol("classfordef");
        public static SymbolAtom ModName = SymbolTable.getSymbol("mod-name");
        public static SymbolAtom IsSegment = SymbolTable.getSymbol("segment?");
        public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
        public static SymbolAtom Generateadditionaldefsformodule = SymbolTable.getSymbol("generateadditionaldefsformodule");
        public static SymbolAtom SetIsLibraryClass = SymbolTable.getSymbol("set-is-library-class?");
        public static SymbolAtom Typerenv = SymbolTable.getSymbol("typerenv");
        public static SymbolAtom Otherhash = SymbolTable.getSymbol("otherhash");
        public static SymbolAtom AmpersandInterfaceSubDecl = SymbolTable.getSymbol("&interface-sub-decl");
        public static SymbolAtom SegmentIncludes = SymbolTable.getSymbol("segment-includes?");
        public static SymbolAtom AmpersandArgList = SymbolTable.getSymbol("&arg-list");
        public static SymbolAtom Modifiers = SymbolTable.getSymbol("modifiers");
        /// <summary>
        /// Renames holds "renames?" although the name has no Is prefix. Modified, IgnoreMember,
        /// UsertypeMember, ExternalBound, SegmentIncludes and TyperDeclaredWithNew also end in "?"
        /// without one.
        /// </summary>
        public static SymbolAtom Renames = SymbolTable.getSymbol("renames?");
        public static SymbolAtom ExternalGetTypeCompleteName = SymbolTable.getSymbol("external-gettypecompletename");
        public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
        public static SymbolAtom ClassWord = SymbolTable.getSymbol("class");
        public static SymbolAtom IgnoreMember = SymbolTable.getSymbol("ignoremember?");
        public static SymbolAtom Mapeo = SymbolTable.getSymbol("mapeo");
        /// <summary>
        /// ModName ("mod-name"), ModNameInt ("mod-name-int"), ModNameDef ("mod-name-def") and
        /// ModNameSymbol ("modname") are four separate texts, and only the suffix after "mod-name"
        /// tells the hyphenated three apart.
        /// </summary>
        public static SymbolAtom ModNameInt = SymbolTable.getSymbol("mod-name-int");
        public static SymbolAtom S01 = SymbolTable.getSymbol("s01");
        public static SymbolAtom S00 = SymbolTable.getSymbol("s00");
        public static SymbolAtom ModNameDef = SymbolTable.getSymbol("mod-name-def");
        public static SymbolAtom Scope = SymbolTable.getSymbol("scope");
        public static SymbolAtom Utfields = SymbolTable.getSymbol("utfields");
        public static SymbolAtom AmpersandFunType = SymbolTable.getSymbol("&fun-type");
        public static SymbolAtom Processfile = SymbolTable.getSymbol("processfile");
        public static SymbolAtom SaveFile = SymbolTable.getSymbol("save-file");
        /// <summary>
        /// FileNamesValue holds "*file-names*" and follows the starred-to-Value pattern, as do
        /// UserTypesValue, InterfaceInfoValue, ClassesWithInterfaceValue, LibraryTypesValue and
        /// SolvedTypesValue.
        /// </summary>
        public static SymbolAtom FileNamesValue = SymbolTable.getSymbol("*file-names*");
        public static SymbolAtom RsUpdateStatus = SymbolTable.getSymbol("rs-update-status");
        public static SymbolAtom IdsTypingMsg = SymbolTable.getSymbol("ids-typing-msg");
        public static SymbolAtom UserTypesValue = SymbolTable.getSymbol("*user-types*");
        public static SymbolAtom InterfaceInfoValue = SymbolTable.getSymbol("*interface-info*");
        public static SymbolAtom ClassesWithInterfaceValue = SymbolTable.getSymbol("*classes-with-interface*");
        public static SymbolAtom GetModuleName = SymbolTable.getSymbol("get-module-name");
        public static SymbolAtom Ini = SymbolTable.getSymbol("ini");
        public static SymbolAtom AmpersandTyper = SymbolTable.getSymbol("&typer");
        /// <summary>
        /// Eval and Throw are legal field names because C# keywords are lowercase: "throw" is
        /// reserved, while "Throw" is an ordinary identifier. The texts passed are the lowercase
        /// "eval" and "throw".
        /// </summary>
        public static SymbolAtom Eval = SymbolTable.getSymbol("eval");
        public static SymbolAtom Throw = SymbolTable.getSymbol("throw");
        public static SymbolAtom Argumenttypes = SymbolTable.getSymbol("argumenttypes");
        public static SymbolAtom Arg = SymbolTable.getSymbol("arg");
        public static SymbolAtom VjPrimitiveType = SymbolTable.getSymbol("vj-primitive-type");
        public static SymbolAtom Methods = SymbolTable.getSymbol("methods");
        public static SymbolAtom Completenamememb = SymbolTable.getSymbol("completenamememb");
        public static SymbolAtom Buidinstance = SymbolTable.getSymbol("buidinstance");
        public static SymbolAtom Converttypeseg = SymbolTable.getSymbol("converttypeseg");
        public static SymbolAtom CompleteNameToDot = SymbolTable.getSymbol("complete-name->dot");
        public static SymbolAtom Num = SymbolTable.getSymbol("num");
        public static SymbolAtom Gethash = SymbolTable.getSymbol("gethash");
        public static SymbolAtom Lprint = SymbolTable.getSymbol("lprint");
        public static SymbolAtom HashtableToSegment = SymbolTable.getSymbol("hashtable->segment");
        public static SymbolAtom UpgradeTodoKeyword = SymbolTable.getSymbol(":upgrade-todo");
        public static SymbolAtom Ancestor = SymbolTable.getSymbol("ancestor");
        /// <summary>
        /// TyperIsAEnum holds "typerisaenum?", which is unhyphenated and unlike IsAEnum's
        /// "is-a-enum?".
        /// </summary>
        public static SymbolAtom TyperIsAEnum = SymbolTable.getSymbol("typerisaenum?");
        public static SymbolAtom Remhash = SymbolTable.getSymbol("remhash");
        public static SymbolAtom Cn = SymbolTable.getSymbol("cn");
        public static SymbolAtom GetCompleteName = SymbolTable.getSymbol("get-complete-name");
        public static SymbolAtom Maphash = SymbolTable.getSymbol("maphash");
        public static SymbolAtom Caret = SymbolTable.getSymbol("^");
        /// <summary>
        /// The texts "-is-a-property?", "-is-a-property-with-let?", "-is-a-property-with-get?" and
        /// "-is-a-property-with-set?" begin with a hyphen that the field names drop. The nearby
        /// typer atoms such as "typerisaproplet?" contain no hyphens at all.
        /// </summary>
        public static SymbolAtom IsAProperty = SymbolTable.getSymbol("-is-a-property?");
        /// <summary>
        /// CompleteNameText holds "completename", which differs from CompleteName
        /// ("complete-name"), GetCompleteName ("get-complete-name") and Completenamememb
        /// ("completenamememb").
        /// </summary>
        public static SymbolAtom CompleteNameText = SymbolTable.getSymbol("completename");
        public static SymbolAtom TyperIdIsAProperty = SymbolTable.getSymbol("typer-id-is-a-property?");
        public static SymbolAtom TyperIsAProplet = SymbolTable.getSymbol("typerisaproplet?");
        public static SymbolAtom IsAPropertyWithLet = SymbolTable.getSymbol("-is-a-property-with-let?");
        public static SymbolAtom TyperIsAPropGet = SymbolTable.getSymbol("typerisapropget?");
        public static SymbolAtom IsAPropertyWithGet = SymbolTable.getSymbol("-is-a-property-with-get?");
        public static SymbolAtom TyperIsAPropSet = SymbolTable.getSymbol("typerisapropset?");
        public static SymbolAtom IsAPropertyWithSet = SymbolTable.getSymbol("-is-a-property-with-set?");
        /// <summary>
        /// The text is "typerisaneventdecl?" with "an", while the field name reads IsAEventDecl.
        /// Code that uses this field gets the atom for the text with "an".
        /// </summary>
        public static SymbolAtom TyperIsAEventDecl = SymbolTable.getSymbol("typerisaneventdecl?");
        public static SymbolAtom CurrentModuleNameValue = SymbolTable.getSymbol("*current-module-name*");
        public static SymbolAtom EventDeclaration = SymbolTable.getSymbol("event-declaration?");
        public static SymbolAtom TyperIsAUserControl = SymbolTable.getSymbol("typerisausercontrol?");
        public static SymbolAtom IsAUserControl = SymbolTable.getSymbol("is-a-usercontrol?");
        public static SymbolAtom VjType = SymbolTable.getSymbol("vj-type");
        public static SymbolAtom Programelement = SymbolTable.getSymbol("programelement");
        public static SymbolAtom Elementname = SymbolTable.getSymbol("elementname");
        public static SymbolAtom ActivexEventInterfaceValue = SymbolTable.getSymbol("*activex-event-interface*");
        public static SymbolAtom ModNameSymbol = SymbolTable.getSymbol("modname");
        public static SymbolAtom Memb = SymbolTable.getSymbol("memb");
        /// <summary>
        /// Inside TyperSymbols the simple names Path and File mean these SymbolAtom fields and hide
        /// System.IO.Path and System.IO.File, which the using directive brings in. Code added to
        /// this class must write System.IO.Path or System.IO.File to reach the types.
        /// </summary>
        public static SymbolAtom Path = SymbolTable.getSymbol("path");
        public static SymbolAtom VbCommentStatement = SymbolTable.getSymbol("vb-comment-statement");
        /// <summary>
        /// IsEqual holds "equal?" and is the Is-prefix form of the "?" ending.
        /// </summary>
        public static SymbolAtom IsEqual = SymbolTable.getSymbol("equal?");
        public static SymbolAtom Typersymboltableinterface = SymbolTable.getSymbol("typersymboltableinterface");
        public static SymbolAtom Origtype = SymbolTable.getSymbol("origtype");
        public static SymbolAtom ClassName = SymbolTable.getSymbol("class-name");
        public static SymbolAtom GetStr = SymbolTable.getSymbol("get-str");
        public static SymbolAtom AmpersandVbInterfaceProp = SymbolTable.getSymbol("&vb-interface-prop");
        public static SymbolAtom ToRes = SymbolTable.getSymbol("to-res");
        public static SymbolAtom UsertypeMember = SymbolTable.getSymbol("usertypemember?");
        public static SymbolAtom AmpersandRemtyper = SymbolTable.getSymbol("&remtyper");
        public static SymbolAtom IsUserClass = SymbolTable.getSymbol("isuserclass?");
        public static SymbolAtom IsActivex = SymbolTable.getSymbol("is-activex?");
        public static SymbolAtom DollarUnresolved = SymbolTable.getSymbol("$unresolved");
        public static SymbolAtom BindingType = SymbolTable.getSymbol("binding-type");
        public static SymbolAtom LibraryTypesValue = SymbolTable.getSymbol("*library-types*");
        public static SymbolAtom TyperIsAProp = SymbolTable.getSymbol("typerisaprop?");
        public static SymbolAtom ExternalGetAncestor = SymbolTable.getSymbol("external-getancestor");
        public static SymbolAtom TyperUtilsValue = SymbolTable.getSymbol("*typer-utils*");
        public static SymbolAtom BindingNameType = SymbolTable.getSymbol("binding-name-type");
        public static SymbolAtom ModuleName = SymbolTable.getSymbol("module-name");
        public static SymbolAtom ClassnameText = SymbolTable.getSymbol("classname");
        public static SymbolAtom IsBound = SymbolTable.getSymbol("bound?");
        public static SymbolAtom Elems = SymbolTable.getSymbol("elems");
        public static SymbolAtom AmpersandFunction = SymbolTable.getSymbol("&function");
        /// <summary>
        /// StValue is the starred "*st*" and St is the plain "st", two distinct texts.
        /// </summary>
        public static SymbolAtom StValue = SymbolTable.getSymbol("*st*");
        public static SymbolAtom Importfile = SymbolTable.getSymbol("importfile");
        public static SymbolAtom SolvedTypesValue = SymbolTable.getSymbol("*solved-types*");
        /// <summary>
        /// VariantValue holds "*variant*" and VariantKeyword holds ":variant". Only the asterisks
        /// or the colon tell them apart.
        /// </summary>
        public static SymbolAtom VariantValue = SymbolTable.getSymbol("*variant*");
        public static SymbolAtom Params = SymbolTable.getSymbol("params");
        public static SymbolAtom TyperDeclaredWithNew = SymbolTable.getSymbol("typer-declared-with-new?");
        public static SymbolAtom Parent = SymbolTable.getSymbol("parent");
        public static SymbolAtom Defs2 = SymbolTable.getSymbol("defs2");
        public static SymbolAtom ImportOneSymbol = SymbolTable.getSymbol("import-one-symbol");
        public static SymbolAtom Getonlyfilename = SymbolTable.getSymbol("getonlyfilename");
        public static SymbolAtom Flag = SymbolTable.getSymbol("flag");
        /// <summary>
        /// AmpersandRenamesTo holds "&amp;renames-to", which is unrelated in text to Renames
        /// ("renames?").
        /// </summary>
        public static SymbolAtom AmpersandRenamesTo = SymbolTable.getSymbol("&renames-to");
        public static SymbolAtom Typerapi = SymbolTable.getSymbol("typerapi");
        public static SymbolAtom CambieMultiples = SymbolTable.getSymbol("cambie-multiples");
        public static SymbolAtom ObjName = SymbolTable.getSymbol("obj-name");
        public static SymbolAtom Tid = SymbolTable.getSymbol("tid");
        public static SymbolAtom AccessMod = SymbolTable.getSymbol("access-mod");
        public static SymbolAtom Newclass = SymbolTable.getSymbol("newclass");
        public static SymbolAtom Setconverted = SymbolTable.getSymbol("setconverted");
        public static SymbolAtom ExternalGetMemberType = SymbolTable.getSymbol("external-getmembertype");
        public static SymbolAtom ExternalIsUserClass = SymbolTable.getSymbol("external-isuserclass?");
        public static SymbolAtom AmpersandDot = SymbolTable.getSymbol("&dot");
        public static SymbolAtom BindingName = SymbolTable.getSymbol("binding-name");
        /// <summary>
        /// SetWord is the bare "set". It differs from SetBang ("set!") and from the many "set-..."
        /// atoms such as "set-module-name".
        /// </summary>
        public static SymbolAtom SetWord = SymbolTable.getSymbol("set");
        public static SymbolAtom Sourcefiles = SymbolTable.getSymbol("sourcefiles");
        public static SymbolAtom Modified = SymbolTable.getSymbol("modified?");
        public static SymbolAtom Projectname = SymbolTable.getSymbol("projectname");
        public static SymbolAtom LoadedFiles = SymbolTable.getSymbol("loaded-files");
        public static SymbolAtom GetClass = SymbolTable.getSymbol("get-class");
        public static SymbolAtom Filename = SymbolTable.getSymbol("filename");
        public static SymbolAtom Importsymboltable = SymbolTable.getSymbol("importsymboltable");
        public static SymbolAtom Processast = SymbolTable.getSymbol("processast");
        /// <summary>
        /// TotypeValue is "*totype*" and Totype is the plain "totype".
        /// </summary>
        public static SymbolAtom TotypeValue = SymbolTable.getSymbol("*totype*");
        public static SymbolAtom TypeValue = SymbolTable.getSymbol("type-value");
        public static SymbolAtom Initializeexternalstructure = SymbolTable.getSymbol("initializeexternalstructure");
        public static SymbolAtom S0 = SymbolTable.getSymbol("s0");
        public static SymbolAtom Gettypecompletename = SymbolTable.getSymbol("gettypecompletename");
        public static SymbolAtom TypeDefinition = SymbolTable.getSymbol(">>type-definition");
        public static SymbolAtom X = SymbolTable.getSymbol("x");
        public static SymbolAtom SetTyperLibraryScope = SymbolTable.getSymbol("set-typer-library-scope");
        public static SymbolAtom AmpersandUnresolved = SymbolTable.getSymbol("&unresolved");
        public static SymbolAtom Source = SymbolTable.getSymbol("source");
        public static SymbolAtom T = SymbolTable.getSymbol("t");
        public static SymbolAtom Project = SymbolTable.getSymbol("project");
        public static SymbolAtom Tmpdir = SymbolTable.getSymbol("tmpdir");
        public static SymbolAtom Callxoperator = SymbolTable.getSymbol("callxoperator");
        /// <summary>
        /// File holds "file" and, inside this class, hides System.IO.File in the same way Path
        /// hides System.IO.Path.
        /// </summary>
        public static SymbolAtom File = SymbolTable.getSymbol("file");
        public static SymbolAtom Myenvm = SymbolTable.getSymbol("myenvm");
        public static SymbolAtom Hash = SymbolTable.getSymbol("hash");
        public static SymbolAtom Defstable = SymbolTable.getSymbol("defstable");
        public static SymbolAtom Other = SymbolTable.getSymbol("other");
        public static SymbolAtom Handle = SymbolTable.getSymbol("handle");
        public static SymbolAtom Origsymb = SymbolTable.getSymbol("origsymb");
        /// <summary>
        /// IsBuiltin holds the hyphenated "is-builtin?", which differs from the unhyphenated
        /// "isbuiltinid?", "isbuiltinclass?" and "isbuiltinfunc?" above.
        /// </summary>
        public static SymbolAtom IsBuiltin = SymbolTable.getSymbol("is-builtin?");
    }
}
