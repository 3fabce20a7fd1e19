/*
 * Gives the Closures3 typer code one shared set of symbol atoms and literal atoms, so it can use
 * class fields instead of building them again at each use. SymbolNames obtains each symbol once
 * from SymbolTable.getSymbol by its exact text. LiteralAtoms holds ready-made integer and string
 * atoms and two compound slots that start empty. Every member is a public static field that is not
 * readonly, so all readers share one value and any code can replace it. C# runs these field
 * initializers in textual order, once per class, no later than the first access to one of its
 * static fields.
 */
namespace PHPTyper.Closures3 {
    using System;
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.locations;
    
    
    /// <summary>
    /// Only static fields are declared, so a serialized instance of this class carries no symbol
    /// data. Each field holds whatever getSymbol returned for its text when the class was
    /// initialized.
    /// </summary>
    [Serializable()]
    public class SymbolNames {
        
        /// <summary>
        /// Every initializer below has the same shape: one getSymbol call with a literal name. The
        /// field name is only a C# alias, and the text passed in is the symbol's real name.
        /// </summary>
        public static SymbolAtom Ancestor = SymbolTable.getSymbol("ancestor");
        
        public static SymbolAtom Member = SymbolTable.getSymbol("memb");
        
        public static SymbolAtom EPair = SymbolTable.getSymbol("epair");
        
        /// <summary>
        /// The leading ampersand is part of the symbol text, so "&amp;id" and "id" (Id, further
        /// down) are two different names.
        /// </summary>
        public static SymbolAtom AmpersandId = SymbolTable.getSymbol("&id");
        
        public static SymbolAtom SymbolA = SymbolTable.getSymbol("a");
        
        public static SymbolAtom SymbolB = SymbolTable.getSymbol("b");
        
        public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
        
        public static SymbolAtom Self = SymbolTable.getSymbol("self");
        
        /// <summary>
        /// Inside SymbolNames the identifier Type names this field and hides System.Type, so any
        /// code added to this class must qualify System.Type to reach the framework type.
        /// </summary>
        public static SymbolAtom Type = SymbolTable.getSymbol("type");
        
        public static SymbolAtom Eval = SymbolTable.getSymbol("eval");
        
        /// <summary>
        /// "set-typer-project-scope" and "*typer-project-scope*" on the next field are separate
        /// names. Only the second has the surrounding asterisks, and they belong to its text.
        /// </summary>
        public static SymbolAtom SetTyperProjectScope = SymbolTable.getSymbol("set-typer-project-scope");
        
        public static SymbolAtom TyperProjectScope = SymbolTable.getSymbol("*typer-project-scope*");
        
        public static SymbolAtom Val = SymbolTable.getSymbol("val");
        
        /// <summary>
        /// The trailing question mark is part of the name, as in "bound?", "free?", "equal?", "eq?"
        /// and "null?" below.
        /// </summary>
        public static SymbolAtom IsSame = SymbolTable.getSymbol("same?");
        
        public static SymbolAtom Clear = SymbolTable.getSymbol("clear");
        
        public static SymbolAtom Rehash = SymbolTable.getSymbol("rehash");
        
        /// <summary>
        /// Field names do not follow one suffix rule: this field is "update-binding!" and
        /// UpdateBindingBang is "update-binding!!". Check the string, not the field name, before
        /// using either.
        /// </summary>
        public static SymbolAtom UpdateBinding = SymbolTable.getSymbol("update-binding!");
        
        /// <summary>
        /// AddBindings maps to "add-bindings!" with the bang, while AddBindingsPlain maps to
        /// "add-bindings" without it. AddGlobalBindingsBang and AddGlobalBindings repeat that split
        /// for the global variants.
        /// </summary>
        public static SymbolAtom AddBindings = SymbolTable.getSymbol("add-bindings!");
        
        public static SymbolAtom Binds = SymbolTable.getSymbol("binds");
        
        public static SymbolAtom TyperProjectName = SymbolTable.getSymbol("*typer-project-name*");
        
        public static SymbolAtom IsBound = SymbolTable.getSymbol("bound?");
        
        public static SymbolAtom Caret = SymbolTable.getSymbol("^");
        
        /// <summary>
        /// The asterisks are part of the name, so a lookup by "ext-symboltable-type" alone would
        /// not match this symbol.
        /// </summary>
        public static SymbolAtom ExtSymbolTableType = SymbolTable.getSymbol("*ext-symboltable-type*");
        
        public static SymbolAtom SymbolV = SymbolTable.getSymbol("v");
        
        public static SymbolAtom Primitives = SymbolTable.getSymbol("*primitives*");
        
        public static SymbolAtom Args = SymbolTable.getSymbol("args");
        
        public static SymbolAtom Parent = SymbolTable.getSymbol("parent");
        
        public static SymbolAtom Owner = SymbolTable.getSymbol("owner");
        
        public static SymbolAtom Binding = SymbolTable.getSymbol("binding");
        
        public static SymbolAtom LetterTypeModifier = SymbolTable.getSymbol("lettertypemodifier");
        
        public static SymbolAtom GlobalVars = SymbolTable.getSymbol("globalvars");
        
        public static SymbolAtom Full = SymbolTable.getSymbol("full");
        
        public static SymbolAtom RecordType = SymbolTable.getSymbol("record-type");
        
        public static SymbolAtom Done = SymbolTable.getSymbol("done");
        
        public static SymbolAtom SetParent = SymbolTable.getSymbol("setparent");
        
        public static SymbolAtom SymbolP = SymbolTable.getSymbol("p");
        
        public static SymbolAtom BoundTo = SymbolTable.getSymbol("bound-to");
        
        public static SymbolAtom ConvertClass = SymbolTable.getSymbol("convert-class");
        
        public static SymbolAtom NewClass = SymbolTable.getSymbol("newclass");
        
        public static SymbolAtom SetConverted = SymbolTable.getSymbol("setconverted");
        
        public static SymbolAtom VbTable = SymbolTable.getSymbol("vbtable");
        
        public static SymbolAtom IsFree = SymbolTable.getSymbol("free?");
        
        public static SymbolAtom IsEqual = SymbolTable.getSymbol("equal?");
        
        public static SymbolAtom GetTypeModif = SymbolTable.getSymbol("gettypemodif");
        
        public static SymbolAtom OtherType = SymbolTable.getSymbol("othertype");
        
        public static SymbolAtom SymbolR = SymbolTable.getSymbol("r");
        
        public static SymbolAtom SymbolM = SymbolTable.getSymbol("m");
        
        public static SymbolAtom SymbolE = SymbolTable.getSymbol("e");
        
        public static SymbolAtom AmpersandDotWith = SymbolTable.getSymbol("&dot-with");
        
        public static SymbolAtom LeftSideBind = SymbolTable.getSymbol("leftsidebind");
        
        public static SymbolAtom BindFrame = SymbolTable.getSymbol("bindframe");
        
        public static SymbolAtom MemberBind = SymbolTable.getSymbol("memberbind");
        
        public static SymbolAtom OrigExp = SymbolTable.getSymbol("origexp");
        
        public static SymbolAtom IsPrimitive = SymbolTable.getSymbol("isprimitive?");
        
        /// <summary>
        /// Two exclamation marks: this is a separate name from "update-binding!" held in
        /// UpdateBinding.
        /// </summary>
        public static SymbolAtom UpdateBindingBang = SymbolTable.getSymbol("update-binding!!");
        
        public static SymbolAtom AddGlobalBinding = SymbolTable.getSymbol("add-global-binding!");
        
        public static SymbolAtom AddBindingsPlain = SymbolTable.getSymbol("add-bindings");
        
        public static SymbolAtom AddGlobalBindingsBang = SymbolTable.getSymbol("add-global-bindings!");
        
        public static SymbolAtom Restore = SymbolTable.getSymbol("restore");
        
        /// <summary>
        /// "tostringnl" here and "tostring" in ToStringName are two separate names, not a prefix
        /// match.
        /// </summary>
        public static SymbolAtom ToStringNl = SymbolTable.getSymbol("tostringnl");
        
        public static SymbolAtom LeftMargin = SymbolTable.getSymbol("*leftmargin*");
        
        public static SymbolAtom Globals = SymbolTable.getSymbol("*globals*");
        
        public static SymbolAtom StoreTypeModif = SymbolTable.getSymbol("storetypemodif");
        
        public static SymbolAtom Letters = SymbolTable.getSymbol("letters");
        
        public static SymbolAtom SymbolS0 = SymbolTable.getSymbol("s0");
        
        public static SymbolAtom AddGlobalVar = SymbolTable.getSymbol("add-global-var!");
        
        public static SymbolAtom IsGlobalVar = SymbolTable.getSymbol("is-global-var?");
        
        public static SymbolAtom ToVbClassTable = SymbolTable.getSymbol("->vbclasstable");
        
        public static SymbolAtom AddGlobalBindings = SymbolTable.getSymbol("add-global-bindings");
        
        public static SymbolAtom SetTyperLibraryScope = SymbolTable.getSymbol("set-typer-library-scope");
        
        public static SymbolAtom Left = SymbolTable.getSymbol("left");
        
        public static SymbolAtom Right = SymbolTable.getSymbol("right");
        
        /// <summary>
        /// Operator characters such as "+" are passed as plain text, like any other name.
        /// </summary>
        public static SymbolAtom Plus = SymbolTable.getSymbol("+");
        
        public static SymbolAtom MakeString = SymbolTable.getSymbol("make-string");
        
        /// <summary>
        /// Three related names differ only in trailing asterisks: "&lt;-" in Arrow, "&lt;-*" here
        /// and "&lt;-**" in ArrowDoubleStar. Each is its own getSymbol call.
        /// </summary>
        public static SymbolAtom ArrowStar = SymbolTable.getSymbol("<-*");
        
        public static SymbolAtom Tid = SymbolTable.getSymbol("tid");
        
        public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
        
        public static SymbolAtom Frame = SymbolTable.getSymbol("frame");
        
        public static SymbolAtom ToSeg = SymbolTable.getSymbol("->seg");
        
        /// <summary>
        /// The leading colon is part of the text, as in ":rest", ":class" and ":empty" below.
        /// </summary>
        public static SymbolAtom Instance = SymbolTable.getSymbol(":instance");
        
        public static SymbolAtom Rest = SymbolTable.getSymbol(":rest");
        
        /// <summary>
        /// Inside SymbolNames the identifier String names this field and hides System.String. Code
        /// added to this class must use the keyword string or System.String to mean the framework
        /// type.
        /// </summary>
        public static SymbolAtom String = SymbolTable.getSymbol("string");
        
        public static SymbolAtom ModuleName = SymbolTable.getSymbol("*module-name*");
        
        public static SymbolAtom SymbolC = SymbolTable.getSymbol("c");
        
        public static SymbolAtom IsLocallyBound = SymbolTable.getSymbol("locally-bound?");
        
        /// <summary>
        /// Arrow holds "&lt;-" with no asterisk.
        /// </summary>
        public static SymbolAtom Arrow = SymbolTable.getSymbol("<-");
        
        public static SymbolAtom Id = SymbolTable.getSymbol("id");
        
        public static SymbolAtom Fail = SymbolTable.getSymbol("fail");
        
        public static SymbolAtom Converted = SymbolTable.getSymbol("converted");
        
        public static SymbolAtom ExternalBound = SymbolTable.getSymbol("externalbound");
        
        public static SymbolAtom ExternalGetMemberType = SymbolTable.getSymbol("external-getmembertype");
        
        public static SymbolAtom AmpersandDot = SymbolTable.getSymbol("&dot");
        
        public static SymbolAtom GetInitial = SymbolTable.getSymbol("getinitial");
        
        public static SymbolAtom AmpersandCall = SymbolTable.getSymbol("&call");
        
        public static SymbolAtom Clone = SymbolTable.getSymbol("clone");
        
        public static SymbolAtom WithNewline = SymbolTable.getSymbol("*withnewline*");
        
        public static SymbolAtom Tabbing = SymbolTable.getSymbol("*tabbing*");
        
        public static SymbolAtom NewOwner = SymbolTable.getSymbol("new-owner");
        
        public static SymbolAtom RecordLocal = SymbolTable.getSymbol("recordlocal");
        
        public static SymbolAtom TyperLibraryScope = SymbolTable.getSymbol("*typer-library-scope*");
        
        public static SymbolAtom Car = SymbolTable.getSymbol("car");
        
        /// <summary>
        /// ToStringName holds "tostring", the plain name next to ToStringNl's "tostringnl".
        /// </summary>
        public static SymbolAtom ToStringName = SymbolTable.getSymbol("tostring");
        
        public static SymbolAtom Sco = SymbolTable.getSymbol("sco");
        
        public static SymbolAtom ArrowDoubleStar = SymbolTable.getSymbol("<-**");
        
        public static SymbolAtom SetOwner = SymbolTable.getSymbol("setowner");
        
        public static SymbolAtom TyperCurrentProcScope = SymbolTable.getSymbol("*typer-current-proc-scope*");
        
        public static SymbolAtom NullEnv = SymbolTable.getSymbol("nullenv");
        
        public static SymbolAtom IsNull = SymbolTable.getSymbol("null?");
        
        public static SymbolAtom FullOwner = SymbolTable.getSymbol("fullowner");
        
        public static SymbolAtom TyperLastEvaluatedType = SymbolTable.getSymbol("*typer-last-evaluated-type*");
        
        public static SymbolAtom SymbolX = SymbolTable.getSymbol("x");
        
        public static SymbolAtom Local = SymbolTable.getSymbol("local");
        
        public static SymbolAtom Cdr = SymbolTable.getSymbol("cdr");
        
        public static SymbolAtom Res = SymbolTable.getSymbol("res");
        
        public static SymbolAtom TopWithStack = SymbolTable.getSymbol("top-with-stack");
        
        public static SymbolAtom AddBinding = SymbolTable.getSymbol("add-binding!");
        
        public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
        
        public static SymbolAtom Cache = SymbolTable.getSymbol("cache");
        
        public static SymbolAtom IsEq = SymbolTable.getSymbol("eq?");
        
        /// <summary>
        /// ":class" here and "class" in Class further down are separate names because of the colon.
        /// </summary>
        public static SymbolAtom ClassKeyword = SymbolTable.getSymbol(":class");
        
        public static SymbolAtom EmptyKeyword = SymbolTable.getSymbol(":empty");
        
        public static SymbolAtom SymbolS = SymbolTable.getSymbol("s");
        
        public static SymbolAtom SymbolK = SymbolTable.getSymbol("k");
        
        public static SymbolAtom TrimRight = SymbolTable.getSymbol("trimr");
        
        public static SymbolAtom Break = SymbolTable.getSymbol("break");
        
        public static SymbolAtom End = SymbolTable.getSymbol("end");
        
        public static SymbolAtom Class = SymbolTable.getSymbol("class");
        
        public static SymbolAtom SymbolS1 = SymbolTable.getSymbol("s1");
        
        public static SymbolAtom Scope = SymbolTable.getSymbol("scope");
        
        public static SymbolAtom ValForTable = SymbolTable.getSymbol("valfortable");
        
        /// <summary>
        /// Symbols starting with "segment" or ending in "-segment" or "-segment?" are separate
        /// names, each with its own field, and no field is derived from another.
        /// </summary>
        public static SymbolAtom IsSomeInSegment = SymbolTable.getSymbol("some-in-segment?");
        
        public static SymbolAtom Format = SymbolTable.getSymbol("format");
        
        public static SymbolAtom Name = SymbolTable.getSymbol("name");
        
        public static SymbolAtom ExtSymbolTableEnv = SymbolTable.getSymbol("*ext-symboltable-env*");
        
        public static SymbolAtom ClassName = SymbolTable.getSymbol("class-name");
        
        public static SymbolAtom ConsSegment = SymbolTable.getSymbol("cons-segment");
        
        public static SymbolAtom AppendSegment = SymbolTable.getSymbol("append-segment");
        
        public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
        
        public static SymbolAtom SegmentRest = SymbolTable.getSymbol("segment-rest");
        
        public static SymbolAtom IsEmptySegment = SymbolTable.getSymbol("empty-segment?");
        
        public static SymbolAtom IsModuleName = SymbolTable.getSymbol("is-module-name?");
        
        public static SymbolAtom ExternalGetAncestor = SymbolTable.getSymbol("external-getancestor");
        
        /// <summary>
        /// Last symbol field. A new symbol needs its own line with its exact text.
        /// </summary>
        public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
    }
    
    /// <summary>
    /// Atoms are built directly with new and not looked up through SymbolTable. Each field holds
    /// one shared instance that all users of the field see.
    /// </summary>
    [Serializable()]
    public class LiteralAtoms {
        
        /// <summary>
        /// ZeroAtom wraps 0 and OneAtom wraps 1. Since the fields are not readonly, reassigning one
        /// changes the value for every later reader.
        /// </summary>
        public static IntegerAtom ZeroAtom = new IntegerAtom(0);
        
        public static IntegerAtom OneAtom = new IntegerAtom(1);
        
        /// <summary>
        /// Wraps a zero-length string. The field name is the only thing that tells it apart from
        /// the other string atoms here.
        /// </summary>
        public static StringAtom EmptyStringAtom = new StringAtom("");
        
        public static StringAtom BracesString = new StringAtom("{}");
        
        /// <summary>
        /// Literal format text with the tildes kept as they are. It contains a single "~a"
        /// placeholder between braces.
        /// </summary>
        public static StringAtom NewlineFormat = new StringAtom("~% {~a} ~%");
        
        public static StringAtom CloseBraceSpace = new StringAtom("} ");
        
        public static StringAtom LibrariesName = new StringAtom("Libraries");
        
        /// <summary>
        /// A one-character atom holding only the tilde.
        /// </summary>
        public static StringAtom TildeString = new StringAtom("~");
        
        public static StringAtom OpenBraceString = new StringAtom("{");
        
        /// <summary>
        /// Holds three "~a" placeholders and one "~%" between the first and second, so any caller
        /// formatting with it must pass values for all three placeholders.
        /// </summary>
        public static StringAtom ThreeArgFormat = new StringAtom("~a ~%~a ~a");
        
        /// <summary>
        /// A one-character atom holding a single period.
        /// </summary>
        public static StringAtom DotString = new StringAtom(".");
        
        /// <summary>
        /// CompoundSlotA and CompoundSlotB start as null, so any code that reads them before
        /// something assigns them gets null.
        /// </summary>
        public static Compound CompoundSlotA = null;
        
        public static Compound CompoundSlotB = null;
    }
}
