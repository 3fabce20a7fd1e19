/*
 * Looks up a fixed set of strings through SymbolTable.getSymbol, once each, and keeps every
 * returned SymbolAtom in its own public static field, so other code can read the atom without
 * repeating the lookup. The only state is these static fields. The runtime fills them in the order
 * they are written when the type is initialized, which happens before any of them is first read.
 * Nothing inside the class reads or changes them afterwards. The class declares no instance fields
 * and its constructor is empty, so an instance carries no symbol data.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq {
    using System;

    /// <summary>
    /// The attribute lets instances go through .NET serialization, but static fields are never part
    /// of an instance's serialized state. With no instance fields declared, a serialized instance
    /// holds no atoms. After deserialization the fields still hold whatever this process's own
    /// initializers stored.
    /// </summary>
    [System.Serializable()]
    public class SymbolRegistry {
        
        /// <summary>
        /// Every field follows one pattern: its string literal is passed once to
        /// SymbolTable.getSymbol and the returned atom is stored. Here that is getSymbol("%param").
        /// The fields are public, static and not readonly, so any code may assign a different atom
        /// to one of them. Because there is one shared copy, every later read anywhere sees that
        /// assignment.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentParam = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
        
        /// <summary>
        /// Only the literal reaches the lookup; the field name plays no part in it. Renaming
        /// TlSymbol leaves the stored atom unchanged, while editing "tl" changes which string is
        /// looked up for every reader of this field. The same holds for every field below.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TlSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tl");
        
        /// <summary>
        /// The literal "$overrides" is not a spelled-out form of the field name. No other field
        /// here passes that string, so code that needs the atom for "$overrides" has to come
        /// through this field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OverridesDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$overrides");
        
        /// <summary>
        /// The arrow literals are all distinct strings: ":--&gt;" here, "-&gt;" in Arrow, and
        /// "&lt;-", "&lt;-*" and "&lt;-**" in LeftArrow, LeftArrowStar and LeftArrowDoubleStar.
        /// Each is a separate getSymbol call with its own exact text, so choosing a different one
        /// of these fields passes a different string to the lookup.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ColonArrow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":-->");
        
        /// <summary>
        /// Only the two characters "-&gt;" are passed. The longer ":--&gt;" belongs to ColonArrow
        /// above, so the two fields do not share a lookup string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("->");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Joint = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("joint");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-name");
        
        /// <summary>
        /// Literals wrapped in asterisks, such as "*current-method*", are passed with the asterisks
        /// included, while the field names drop them. Searching the code by literal therefore has
        /// to include the asterisks. The same applies to CurrentClassName, InsideFunction, the
        /// *typer-...* group and the other starred strings below.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-method*");
        
        /// <summary>
        /// The one-letter literal "d" is looked up exactly as written. Other short literals below
        /// ("s", "r", "t", "p", "g", "x", "s0", "s1", "s2") are likewise separate lookups, each
        /// stored in its own field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("d");
        
        /// <summary>
        /// The "st+" prefix is part of the looked-up string. This field and GetVarInitValue further
        /// down differ only in "set" versus "get". InitValue and InitExpression pass strings
        /// without the prefix, so the four are four distinct lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetVarInitValue = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+set-var-init-value");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCompleteName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-complete-name");
        
        /// <summary>
        /// "$in", "$out" and "$inout" all start with a dollar sign. InOut passes "in-out" without
        /// it and IsInOut passes "in-out?", so the dollar, the hyphen and the question mark each
        /// make a different lookup string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$in");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OutSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$out");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InOutSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$inout");
        
        /// <summary>
        /// InOut passes "in-out", with a hyphen and no dollar sign. It is not the same string as
        /// InOutSymbol's "$inout" two lines up.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InOut = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("in-out");
        
        /// <summary>
        /// The literal starts with two dollar signs. DoubleDollarParamList, DoubleDollarThrows and
        /// DoubleDollarModifiers follow the same form. Modifiers and Throws pass "modifiers" and
        /// "throws" with no prefix at all, so each pair is two lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleDollarInit = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$init");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitExpression = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-expression");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DimensionOpt = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dimension-opt");
        
        /// <summary>
        /// The trailing question mark is kept in the literal "in-out?". It separates this lookup
        /// from InOut's "in-out" and InOutSymbol's "$inout".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsInOut = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("in-out?");
        
        /// <summary>
        /// Single-character operator literals "-", "+", "&lt;", "&gt;" and "^" (Minus, Plus, Less,
        /// Greater, Caret) are each passed as one-character strings. Only the character itself
        /// separates them.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Minus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("-");
        
        /// <summary>
        /// "%variable" is the long form. PercentVar further down passes the shorter "%var", a
        /// different string, so each of the two fields holds its own lookup result.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentVariable = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%variable");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Plus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("+");
        
        /// <summary>
        /// "$param" differs from PercentParam's "%param" only in the first character. Params,
        /// MethodParams and NewParams pass "params", "method-params" and "new-params", so five
        /// fields cover five distinct strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarParam = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$param");
        
        /// <summary>
        /// The literal "vj-body-decl" is passed unchanged, hyphens included.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjBodyDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-body-decl");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Less = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Greater = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Inits = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("inits");
        
        /// <summary>
        /// "tself", "myself", "me", "self" and "$this" (TSelf, Myself, Me, Self, DollarThis) are
        /// five separate literals. Each field stores only the atom for its own string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TSelf = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tself");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Myself = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myself");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Me = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("me");
        
        /// <summary>
        /// "mytype" is one word with no hyphen. Type-related literals elsewhere ("type",
        /// "get-type", "type-name", "&amp;type") are different strings stored in other fields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mytype");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Clone = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clone");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom End = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("end");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Break = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("break");
        
        /// <summary>
        /// "$public" and "$private" share the dollar-prefixed form. "$virtual", "$native",
        /// "$static", "$abstract" and "$final" further down use the same form, each with its own
        /// lookup.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarPublic = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$public");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarPrivate = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$private");
        
        /// <summary>
        /// "get-handle" here, "method-handle" in MethodHandle and "st+get-method-handle" in
        /// GetMethodHandle are three distinct literals. Their near-identical field names do not
        /// mean a shared atom source.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-handle");
        
        /// <summary>
        /// The dollar-prefixed plural "$fields-decl" is stored here. PercentFieldsDecl passes
        /// "%fields-decl" and PercentFieldDecl passes the singular "%field-decl", so the prefix and
        /// the trailing "s" both matter.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarFieldsDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$fields-decl");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarGlobal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$global");
        
        /// <summary>
        /// "s0" is a two-character literal. It is not related by the code to S, S1 or S2, which
        /// pass "s", "s1" and "s2".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s0");
        
        /// <summary>
        /// The percent sign belongs to the string "%temp-block", as it does in every Percent...
        /// field's literal.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentTempBlock = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%temp-block");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
        
        /// <summary>
        /// "&amp;id" differs from PercentId's "%id" and DollarId's "$id" only in the first
        /// character. All three are separate getSymbol calls, and the prefix decides which atom a
        /// reader gets.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpId = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("&id");
        
        /// <summary>
        /// The exclamation mark is part of "add-binding!". Passing "add-binding" without it would
        /// be a different lookup string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddBinding = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-binding!");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftArrow = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<-");
        
        /// <summary>
        /// ":rest" keeps its leading colon. Rest passes "rest" and SegmentRest passes
        /// "segment-rest", so three fields hold three different lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ColonRest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":rest");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Parent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parent");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
        
        /// <summary>
        /// The field name is shorter than the literal. getSymbol receives the whole
        /// "*current-class-name-for-log-instructions*", asterisks included, which is a different
        /// string from CurrentClassName's "*current-class-name*".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassNameForLog = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-name-for-log-instructions*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-section*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-name*");
        
        /// <summary>
        /// "$$param-list" keeps both dollar signs and its hyphen. It is a separate string from
        /// "params", "method-params" and the other param literals.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleDollarParamList = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$param-list");
        
        /// <summary>
        /// "$$throws" and Throws' "throws" on the next field differ only by the doubled dollar
        /// sign. Throw further down passes "throw", without the "s".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleDollarThrows = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$throws");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Throws = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("throws");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("return-type");
        
        /// <summary>
        /// Several literals here are run together without hyphens: "adjustsegsize", "padelem",
        /// "getancestorformember", "removepropprefix". They are looked up exactly as written, so a
        /// hyphenated spelling would be a different string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AdjustSegSize = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("adjustsegsize");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Seg = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("seg");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PadElem = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("padelem");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Size = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("size");
        
        /// <summary>
        /// The literal is "newsco", shorter than the field name NewScope suggests. Sco further down
        /// passes "sco", so these are two distinct strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("newsco");
        
        /// <summary>
        /// The *typer-...* literals ("*typer-current-func-name*", "*typer-current-proc-scope*",
        /// "*typer-project-scope*", "*typer-current-module-scope*", "*typer-current-class-name*")
        /// each keep both asterisks. Each goes to its own field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperCurrentFuncName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-current-func-name*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperCurrentProcScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-current-proc-scope*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Proc = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("proc");
        
        /// <summary>
        /// "&amp;function" shares its leading ampersand with AmpId's "&amp;id" and AmpType's
        /// "&amp;type". Only the text after the ampersand separates the three lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("&function");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemovePropPrefix = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("removepropprefix");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FunType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("funtype");
        
        /// <summary>
        /// "args-list", "subargs", "args", "givenargs" and "%args" (ArgsList, SubArgs, Args,
        /// GivenArgs, PercentArgs) are distinct literals. Hyphenation and prefixes differ between
        /// them.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArgsList = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("args-list");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SubArgs = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("subargs");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dynamic = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dynamic");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Args = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("args");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotFound = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("not-found");
        
        /// <summary>
        /// The literal "arg-uno" is passed as written, with its hyphen.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArgUno = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arg-uno");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VarRest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("varrest");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefArgValueAssignments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("defargvalueassignments");
        
        /// <summary>
        /// ":!" is a two-character literal: a colon followed by an exclamation mark.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ColonBang = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":!");
        
        /// <summary>
        /// "s" is the one-letter literal. S0, S1 and S2 pass two-character strings and are separate
        /// lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarObject = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$object");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddArgVar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("addargvar");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefaultVal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("defaultval");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldMethodName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-method-name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RecordLocal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("recordlocal");
        
        /// <summary>
        /// "ancestorclass", "ancestorname" and "ancestor" are unhyphenated. ExternalGetAncestor
        /// passes the hyphenated "external-getancestor", so word joins differ between these
        /// literals.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AncestorClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ancestorclass");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AncestorName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ancestorname");
        
        /// <summary>
        /// "rs-update-status" is passed as written, with both hyphens.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RsUpdateStatus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rs-update-status");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Ancestor = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ancestor");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Params = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("params");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetAncestorForMember = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getancestorformember");
        
        /// <summary>
        /// "deref", "thismethod", "mydotscope", "parentframe", "gettypeclassframe" and "parenttype"
        /// are single run-together words. Each is looked up exactly in that form.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Deref = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("deref");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ThisMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("thismethod");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyDotScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mydotscope");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParentFrame = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parentframe");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetTypeClassFrame = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("gettypeclassframe");
        
        /// <summary>
        /// "*dot-scope*" keeps its asterisks and hyphen. MyDotScope's "mydotscope" and DollarDot's
        /// "$dot" are different strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*dot-scope*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParentType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("parenttype");
        
        /// <summary>
        /// "r" is looked up as a one-letter string, just as "d", "s", "t", "p", "g" and "x" are in
        /// their fields.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom R = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("r");
        
        /// <summary>
        /// "old-method" and OldMethodName's "old-method-name" are two literals, one extending the
        /// other. They are separate lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-method");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CompleteMethodName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("complete-method-name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TranslatedName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("translated-name");
        
        /// <summary>
        /// The literal spelling "overrided" is passed unchanged. OverridedModifier
        /// ("overrided-modifier"), GetOverridedModifier ("get-overrided-modifier") and
        /// IsMethodOverrided ("st+is-method-overrided") use the same spelling, and any change to it
        /// alters the looked-up string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Overrided = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("overrided");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewVarCountersLocal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*new-var-counters-local*");
        
        /// <summary>
        /// "constructor-name", "$constructor" (DollarConstructor) and "%constructor"
        /// (PercentConstructor) differ by prefix and suffix. Each is a separate getSymbol call.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstructorName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("constructor-name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarConstructor = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$constructor");
        
        /// <summary>
        /// The literal "param-list-&gt;string" contains "-&gt;" in the middle. It is one string
        /// passed whole, not combined with Arrow's "-&gt;".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamListToString = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("param-list->string");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetOverridedModifier = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-overrided-modifier");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarVirtual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$virtual");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarNative = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$native");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarStatic = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$static");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarAbstract = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$abstract");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarFinal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$final");
        
        /// <summary>
        /// The trailing question mark is part of "is-reference-method?". RefModifier below passes
        /// "$&amp;-ref-modifier", which starts with both a dollar sign and an ampersand.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsReferenceMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-reference-method?");
        
        /// <summary>
        /// The literal begins with "$&amp;-". Both prefix characters belong to the single string
        /// given to getSymbol, so this field matches neither the dollar-prefixed nor the
        /// ampersand-prefixed groups by first character alone.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RefModifier = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$&-ref-modifier");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StandardMethodTrans = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("standard-method-trans");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AfterConstructorHeader = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("after-constructor-header");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewResultantType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-resultant-type");
        
        /// <summary>
        /// "%constructor" carries the percent prefix. It differs from DollarConstructor's
        /// "$constructor" only in that first character.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentConstructor = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%constructor");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TBody = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("t-body");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodVariables = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-variables");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetLocalVariables = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-local-variables");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LookupFunctionDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("lookup-function-decl");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantBody = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-body");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AfterHead = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("after-head");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentComment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%/*");
        
        /// <summary>
        /// "net-comment" and SpecialComment's "special-comment" are separate literals. The header,
        /// footer and embedded comment fields further down pass their own distinct strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NetComment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("net-comment");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TheBody = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("the-body");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SpecialComment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("special-comment");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewMods = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-mods");
        
        /// <summary>
        /// "%method" differs from MethodSymbol's "method" only by the percent prefix. They are two
        /// lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%method");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentArgs = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%args");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-params");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlattenResultantBody = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flatten-resultant-body");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OverridedModifier = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("overrided-modifier");
        
        /// <summary>
        /// "%embedded-comments" here, "embedded-comments" (EmbeddedComments), "$embedded-comments"
        /// (DollarEmbeddedComments) and the set-/get- forms make five literals. The prefix alone
        /// separates the first three.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentEmbeddedComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%embedded-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Components = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("components");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MResult = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("m-result");
        
        /// <summary>
        /// "t" is one character. TlSymbol passes "tl" and TBody passes "t-body", so none of these
        /// share a lookup string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom T = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("t");
        
        /// <summary>
        /// The field name has no "St", but the literal does start with "st+". The prefix is passed
        /// along with the rest of "st+is-method-overrided".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsMethodOverrided = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+is-method-overrided");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewResult = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-result");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStats = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-pre-stats");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapStatus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-status");
        
        /// <summary>
        /// "has-return?" keeps its question mark. DollarReturn passes "$return", a different
        /// string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom HasReturn = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("has-return?");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarReturn = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$return");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PreProcessGlobal = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("pre-process-global");
        
        /// <summary>
        /// The literal is "null?" with the question mark included, while the field name puts "Is"
        /// in front instead.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsNull = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("null?");
        
        /// <summary>
        /// "p" is looked up as a one-letter string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitValue = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-value");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsVariableArgs = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("is-variable-args?");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-handle");
        
        /// <summary>
        /// "st+set-function-type" includes the "st+" prefix, like the other st+ literals (set/get
        /// var init value, is-method-overrided, get-parent, is-from-user?, get-method-handle).
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetFunctionType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+set-function-type");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentId = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
        
        /// <summary>
        /// "find-overriden-method-from-parent" extends FindOverridenMethod's
        /// "find-overriden-method" near the end of the class. The two lookups differ only by the
        /// suffix.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FindOverridenMethodFromParent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("find-overriden-method-from-parent");
        
        /// <summary>
        /// The segment-* literals ("segment-rest", "segment-unique", "segment-minus",
        /// "segment-first", "segment-length", "segment-includes?", "segment-flatten",
        /// "segment-nth-first") all share the hyphenated prefix. Segment passes the bare "segment",
        /// so it matches none of them.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentRest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-rest");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-params");
        
        /// <summary>
        /// "st+get-parent" carries the st+ prefix. Parent passes "parent", with no prefix, so the
        /// two fields are different lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetParent = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+get-parent");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CutOverride = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cut-override");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentUnique = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-unique");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewMapMods = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-map-mods");
        
        /// <summary>
        /// "%virtual" and PercentOverride's "%override" use the percent prefix. DollarVirtual
        /// passes "$virtual", so the prefix separates the two virtual lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentVirtual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%virtual");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentOverride = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%override");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
        
        /// <summary>
        /// "&gt;&gt;new-mods" starts with two greater-than signs. NewMods passes "new-mods" and
        /// NewMapMods passes "new-map-mods", three literals in all.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleGreaterNewMods = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">>new-mods");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CompleteMapName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("complete-map-name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OverridingClassHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("overriding-class-handle");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariableParams = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("variable-params");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GivenArgs = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("givenargs");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FunRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("fun-ref");
        
        /// <summary>
        /// "append-segment" and ConsSegment's "cons-segment" put "segment" last. The segment-*
        /// group puts it first, so word order matters in these strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AppendSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("append-segment");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentMinus = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-minus");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFirst = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-first");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarUnresolved = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentLength = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-length");
        
        /// <summary>
        /// The question mark in "segment-includes?" is part of the string, like the one in
        /// "empty-segment?" for IsEmptySegment.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentIncludes = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-includes?");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProcessingClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("processing-class");
        
        /// <summary>
        /// The field St holds the atom for "*st*", with asterisks. That is a whole literal, not the
        /// "st+" prefix used inside other strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom St = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*st*");
        
        /// <summary>
        /// "external-getancestor" is hyphenated only after "external". It differs from both
        /// "ancestor" and "getancestorformember".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExternalGetAncestor = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("external-getancestor");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperProjectScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-project-scope*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetProcessingFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-processing-function");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFlatten = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-flatten");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetVarInitValue = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+get-var-init-value");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentNthFirst = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-nth-first");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConsSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cons-segment");
        
        /// <summary>
        /// "throw" has no trailing "s". It differs from Throws' "throws" and DoubleDollarThrows'
        /// "$$throws".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Throw = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("throw");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarDot = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$dot");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentVar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%var");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Error = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("error");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarCall = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$call");
        
        /// <summary>
        /// "$=" is a two-character literal: a dollar sign followed by an equals sign.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarEquals = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$=");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PutHash = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("puthash");
        
        /// <summary>
        /// "sch" is passed as a three-letter lowercase string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Sch = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sch");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentCall = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
        
        /// <summary>
        /// Word order in "empty-segment?" puts "empty" first and ends with a question mark. It is
        /// not one of the "segment-" prefixed strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEmptySegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
        
        /// <summary>
        /// "st+is-from-user?" carries both the st+ prefix and a trailing question mark. Both belong
        /// to the looked-up string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsFromUser = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+is-from-user?");
        
        /// <summary>
        /// "get-type" here, TypeSymbol's "type", TypeName's "type-name", AmpType's "&amp;type" and
        /// GetTypeClassFrame's "gettypeclassframe" are five distinct strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-type");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Caret = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("^");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-type");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProcessingFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("processing-function");
        
        /// <summary>
        /// "fail" and Error's "error" are separate literals. Each is looked up and stored
        /// independently.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Fail = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("fail");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleDollarModifiers = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$modifiers");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Modifiers = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("modifiers");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarId = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method");
        
        /// <summary>
        /// "equal?" keeps its question mark; the field name puts "Is" in front instead.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEqual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldInsideFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-inside-function");
        
        /// <summary>
        /// "set-environment" and RestoreEnvironment's "restore-environment" are two distinct
        /// lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetEnvironment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-environment");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GeneralNameCorrection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("general-name-correction");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentClassRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-class-ref*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Self = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("self");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-function*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetContextClassification = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-context-classification");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type-name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestoreEnvironment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("restore-environment");
        
        /// <summary>
        /// The header and footer groups each pass three literals: "header-comments",
        /// "add-header-comments", "get-header-comments", and the matching footer strings. Each
        /// literal goes to its own field.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom HeaderComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("header-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddHeaderComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-header-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetHeaderComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-header-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FooterComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("footer-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddFooterComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-footer-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetFooterComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-footer-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbeddedComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("embedded-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarEmbeddedComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$embedded-comments");
        
        /// <summary>
        /// The dollar-prefixed literals from here on ("$class-decl", "$while", "$try", "$catch",
        /// "$finally", "$if", "$do", "$for", "$switch", "$case", "$method-decl") are passed with
        /// the dollar sign. A name without it would be a different string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarClassDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$class-decl");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarWhile = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$while");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarTry = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$try");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarCatch = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$catch");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarFinally = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$finally");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarIf = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$if");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarDo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$do");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarFor = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$for");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarSwitch = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$switch");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarCase = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$case");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarMethodDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$method-decl");
        
        /// <summary>
        /// "set-embedded-comments" and "get-embedded-comments" differ only in their first word.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetEmbeddedComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-embedded-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetEmbeddedComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-embedded-comments");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Body = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("body");
        
        /// <summary>
        /// "totype" is passed without asterisks. ToTypeStar passes "*totype*", which is a different
        /// string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("totype");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BoundTo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bound-to");
        
        /// <summary>
        /// "ids-upgrading-msg" is looked up as written, with both hyphens.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdsUpgradingMsg = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ids-upgrading-msg");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("&type");
        
        /// <summary>
        /// "&lt;-*" adds one asterisk to LeftArrow's "&lt;-". LeftArrowDoubleStar below adds two,
        /// so three fields hold three lookups.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftArrowStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<-*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperCurrentModuleScope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-current-module-scope*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftArrowDoubleStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<-**");
        
        /// <summary>
        /// "setowner" is one run-together word with no hyphen.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetOwner = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setowner");
        
        /// <summary>
        /// "*processing-sub?*" combines asterisks with a question mark before the closing asterisk.
        /// All of these characters are part of the string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProcessingSub = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*processing-sub?*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TyperCurrentClassName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-current-class-name*");
        
        /// <summary>
        /// The asterisks around "*totype*" separate this lookup from ToType's "totype".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeStar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*totype*");
        
        /// <summary>
        /// ":empty" keeps its leading colon, like ":rest" and ":!".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ColonEmpty = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":empty");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Scope = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("scope");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PreProcess = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("pre-process");
        
        /// <summary>
        /// "*inside-class*", "*class-level*" and "*class-segment*" are starred literals, as are
        /// "*script-segment*", "*function-level*" and "*inside-flow-control-statement*" further
        /// down.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-class*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Trans = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("trans");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassLevel = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*class-level*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*class-segment*");
        
        /// <summary>
        /// "$void" is dollar-prefixed, like the statement literals above.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarVoid = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$void");
        
        /// <summary>
        /// The literal is "st+get-method-handle", with the prefix. MethodHandle passes
        /// "method-handle" and GetHandle passes "get-handle".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetMethodHandle = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+get-method-handle");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarBlock = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$block");
        
        /// <summary>
        /// "%seq" keeps the percent prefix.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentSeq = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%seq");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Bag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bag");
        
        /// <summary>
        /// "x" is a one-letter literal.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom XSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
        
        /// <summary>
        /// The field name leaves out the digits that end the literal. getSymbol receives the full
        /// "logm-member-not-sup-1000", digits included, so the three logm fields cannot be matched
        /// to their strings by name alone.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmMemberNotSup = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-member-not-sup-1000");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentFieldDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%field-decl");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenameIfNeeded = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rename-if-needed");
        
        /// <summary>
        /// "callxoperator" and "expression-name" are passed exactly as written; the first has no
        /// hyphens.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression-name");
        
        /// <summary>
        /// "sco" is a three-letter literal, shorter than NewScope's "newsco".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Sco = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sco");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ScriptSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*script-segment*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FunctionLevel = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*function-level*");
        
        /// <summary>
        /// The literal "*inside-flow-control-statement*" is longer than the field name shows. The
        /// whole starred string is what getSymbol receives.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFlowControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-flow-control-statement*");
        
        /// <summary>
        /// As with LogmMemberNotSup, the trailing digits are part of "logm-relocated-function-1010"
        /// and of LogmFunctionNotOverride's "logm-function-not-override-1017", though the field
        /// names omit them.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmRelocatedFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-relocated-function-1010");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmFunctionNotOverride = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-function-not-override-1017");
        
        /// <summary>
        /// "result" is plain. MResult passes "m-result" and NewResult passes "new-result".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("result");
        
        /// <summary>
        /// "g" is looked up as a one-letter string.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom G = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("g");
        
        /// <summary>
        /// "*current-file-name*" keeps its asterisks, like the other *current-...* literals.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentFileName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*current-file-name*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarThis = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$this");
        
        /// <summary>
        /// "*variable-args-func*" and VarArgsFuncHash's "*var-args-func-hash*" abbreviate
        /// "variable" differently. IsVariableArgs passes "is-variable-args?", so three separate
        /// lookups are involved.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariableArgsFunc = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*variable-args-func*");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VarArgsFuncHash = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*var-args-func-hash*");
        
        /// <summary>
        /// S2 is declared before S1, so its getSymbol call runs first. Initializers follow the
        /// written order, not the numbers in the strings.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s2");
        
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
        
        /// <summary>
        /// "%fields-decl" is plural. PercentFieldDecl passes the singular "%field-decl" and
        /// DollarFieldsDecl passes "$fields-decl".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PercentFieldsDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%fields-decl");
        
        /// <summary>
        /// "old-section" and CurrentSection's "*current-section*" are unrelated strings as far as
        /// the lookup goes; one has asterisks and the other a hyphenated prefix.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldSection = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-section");
        
        /// <summary>
        /// "find-overriden-method" is the shorter of two related literals.
        /// FindOverridenMethodFromParent passes the same text followed by "-from-parent".
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FindOverridenMethod = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("find-overriden-method");
        
        /// <summary>
        /// The constructor does nothing. C# only allows static members to be reached through the
        /// type name, not through an instance, so every atom here is read as
        /// SymbolRegistry.FieldName whether or not an instance exists.
        /// </summary>
        public SymbolRegistry() {
        }
    }
}
