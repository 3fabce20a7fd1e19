/*
 * Holds a fixed set of Lisp-style atoms as public static fields, so C# code can refer to them by
 * field instead of building them at each use. TranslatorSymbols gets each SymbolAtom by passing
 * its name text to SymbolTable.getSymbol. LiteralAtoms builds string, character and integer atoms
 * directly with their constructors. Neither class keeps instance state or exposes methods; code
 * that uses them only reads the fields. Both sets are filled during type initialization, so they
 * are ready on first access with no setup call required.
 */
namespace Zenletia.PHPCA.Evaluation {
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser;
    using System;
    
    
    [System.SerializableAttribute()]
    public partial class TranslatorSymbols {
        /// <summary>
        /// Each field is set by its own initializer, and C# runs static field initializers in
        /// textual order. The getSymbol lookups therefore happen one by one in the listed order,
        /// before any of these fields is first read. After that, each use reads the stored atom and
        /// does not repeat the lookup.
        /// </summary>
        public static SymbolAtom CharToIntegerSymbol = SymbolTable.getSymbol("char->integer");
        public static SymbolAtom ParamsSymbol = SymbolTable.getSymbol("params");
        public static SymbolAtom NullPredicateSymbol = SymbolTable.getSymbol("null?");
        public static SymbolAtom GetHashSymbol = SymbolTable.getSymbol("gethash");
        /// <summary>
        /// Short names such as s1, s2, s4, s, r1 and r2 are passed to getSymbol exactly as written;
        /// the longer field names only label them in C#.
        /// </summary>
        public static SymbolAtom SourceTwoSymbol = SymbolTable.getSymbol("s2");
        public static SymbolAtom SourceOneSymbol = SymbolTable.getSymbol("s1");
        public static SymbolAtom GetMapSymbol = SymbolTable.getSymbol("get-map");
        public static SymbolAtom CompleteNameSymbol = SymbolTable.getSymbol("complete-name");
        public static SymbolAtom GetLeftSideSymbol = SymbolTable.getSymbol("get-left-side");
        public static SymbolAtom SingleNameSymbol = SymbolTable.getSymbol("single-name");
        public static SymbolAtom LeftSideSymbol = SymbolTable.getSymbol("left-side");
        public static SymbolAtom RightSideSymbol = SymbolTable.getSymbol("right-side");
        public static SymbolAtom GetRightSideSymbol = SymbolTable.getSymbol("get-right-side");
        public static SymbolAtom GetWholeRightSideSymbol = SymbolTable.getSymbol("get-whole-right-side");
        public static SymbolAtom PlToStringSymbol = SymbolTable.getSymbol("pl->string");
        /// <summary>
        /// The %id, %dot and %array symbols are separate from the $id, $dot and $array symbols
        /// further down, because their name text differs in the first character.
        /// </summary>
        public static SymbolAtom IdSymbol = SymbolTable.getSymbol("%id");
        public static SymbolAtom DotSymbol = SymbolTable.getSymbol("%dot");
        public static SymbolAtom ArraySymbol = SymbolTable.getSymbol("%array");
        public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("type");
        public static SymbolAtom DimsSymbol = SymbolTable.getSymbol("dims");
        public static SymbolAtom PlIdAuxSymbol = SymbolTable.getSymbol("pl->id-aux");
        public static SymbolAtom AstToStringSymbol = SymbolTable.getSymbol("ast->string");
        /// <summary>
        /// This symbol's name is the same text as LiteralAtoms.DollarThisText, but one is a
        /// SymbolAtom from the table and the other is a StringAtom, so they are different kinds of
        /// atom.
        /// </summary>
        public static SymbolAtom ThisSymbol = SymbolTable.getSymbol("$this");
        public static SymbolAtom DollarIdSymbol = SymbolTable.getSymbol("$id");
        public static SymbolAtom DollarDotSymbol = SymbolTable.getSymbol("$dot");
        /// <summary>
        /// The name is the three characters dollar, colon, colon; LiteralAtoms.DoubleColonText
        /// holds only the two colons as a string atom.
        /// </summary>
        public static SymbolAtom DoubleColonSymbol = SymbolTable.getSymbol("$::");
        public static SymbolAtom DollarArraySymbol = SymbolTable.getSymbol("$array");
        public static SymbolAtom MethodSymbol = SymbolTable.getSymbol("method");
        public static SymbolAtom DollarCallSymbol = SymbolTable.getSymbol("$call");
        public static SymbolAtom VarSymbol = SymbolTable.getSymbol("var");
        /// <summary>
        /// The name is a dollar sign followed by an equals sign, unlike the plain "var" and "init"
        /// names near it.
        /// </summary>
        public static SymbolAtom DollarAssignSymbol = SymbolTable.getSymbol("$=");
        public static SymbolAtom PlIdSymbol = SymbolTable.getSymbol("pl->id");
        public static SymbolAtom StringToNumbersSymbol = SymbolTable.getSymbol("string->numbers");
        public static SymbolAtom LettersSymbol = SymbolTable.getSymbol("letters");
        public static SymbolAtom GeneralNameCorrectionSymbol = SymbolTable.getSymbol("general-name-correction");
        public static SymbolAtom GetDefaultArgsSymbol = SymbolTable.getSymbol("get-default-args");
        public static SymbolAtom TmpClassNameSymbol = SymbolTable.getSymbol("tmp-class-name");
        public static SymbolAtom TmpMethodNameSymbol = SymbolTable.getSymbol("tmp-method-name");
        public static SymbolAtom InitStValuesSymbol = SymbolTable.getSymbol("init-st-values");
        public static SymbolAtom ClassTypeSymbol = SymbolTable.getSymbol("class-type");
        public static SymbolAtom GetTypeSymbol = SymbolTable.getSymbol("get-type");
        public static SymbolAtom ClassNameSymbol = SymbolTable.getSymbol("class-name");
        public static SymbolAtom ProcessingClassSymbol = SymbolTable.getSymbol("processing-class");
        /// <summary>
        /// The asterisks are part of the name text, so this symbol differs from one named st
        /// without them; the same holds for *default-value-types* below.
        /// </summary>
        public static SymbolAtom StSymbol = SymbolTable.getSymbol("*st*");
        public static SymbolAtom SetProcessingClassSymbol = SymbolTable.getSymbol("set-processing-class");
        public static SymbolAtom MethodNameSymbol = SymbolTable.getSymbol("method-name");
        public static SymbolAtom ProcessingFunctionSymbol = SymbolTable.getSymbol("processing-function");
        public static SymbolAtom SetProcessingFunctionSymbol = SymbolTable.getSymbol("set-processing-function");
        public static SymbolAtom CountSymbol = SymbolTable.getSymbol("count");
        public static SymbolAtom ResSymbol = SymbolTable.getSymbol("res");
        public static SymbolAtom InitSymbol = SymbolTable.getSymbol("init");
        public static SymbolAtom StGetVarInitValueSymbol = SymbolTable.getSymbol("st+get-var-init-value");
        public static SymbolAtom ParamNamesSymbol = SymbolTable.getSymbol("param-names");
        public static SymbolAtom DollarNullSymbol = SymbolTable.getSymbol("$null");
        public static SymbolAtom DefaultValueTypesSymbol = SymbolTable.getSymbol("*default-value-types*");
        public static SymbolAtom TypesSymbol = SymbolTable.getSymbol("types");
        public static SymbolAtom FixIncludePathSymbol = SymbolTable.getSymbol("fix-include-path");
        public static SymbolAtom IncludedFileNameSymbol = SymbolTable.getSymbol("included-file-name");
        public static SymbolAtom FixSlashSymbol = SymbolTable.getSymbol("fix-slash");
        public static SymbolAtom SubdirSymbol = SymbolTable.getSymbol("subdir");
        public static SymbolAtom GetSubdirSymbol = SymbolTable.getSymbol("getsubdir");
        public static SymbolAtom DeldotsSymbol = SymbolTable.getSymbol("deldots");
        public static SymbolAtom PathSymbol = SymbolTable.getSymbol("path");
        public static SymbolAtom SourceFourSymbol = SymbolTable.getSymbol("s4");
        public static SymbolAtom ResultTwoSymbol = SymbolTable.getSymbol("r2");
        public static SymbolAtom FilenameSymbol = SymbolTable.getSymbol("filename");
        /// <summary>
        /// Operator names such as "&gt;", "+" and "-" go through getSymbol the same way as word
        /// names; nothing here treats them differently.
        /// </summary>
        public static SymbolAtom GreaterThanSymbol = SymbolTable.getSymbol(">");
        public static SymbolAtom PlusSymbol = SymbolTable.getSymbol("+");
        public static SymbolAtom MinusSymbol = SymbolTable.getSymbol("-");
        public static SymbolAtom ExpSymbol = SymbolTable.getSymbol("exp");
        public static SymbolAtom EqualPredicateSymbol = SymbolTable.getSymbol("equal?");
        public static SymbolAtom SegmentFirstSymbol = SymbolTable.getSymbol("segment-first");
        public static SymbolAtom SourceSymbol = SymbolTable.getSymbol("s");
        public static SymbolAtom SegmentLengthSymbol = SymbolTable.getSymbol("segment-length");
        public static SymbolAtom StringSymbol = SymbolTable.getSymbol("string");
        public static SymbolAtom SegmentPredicateSymbol = SymbolTable.getSymbol("segment?");
        public static SymbolAtom MapSegmentSymbol = SymbolTable.getSymbol("map-segment");
        public static SymbolAtom SegmentNthRestSymbol = SymbolTable.getSymbol("segment-nth-rest");
        public static SymbolAtom StringAppendSymbol = SymbolTable.getSymbol("string-append");
        public static SymbolAtom ValueSymbol = SymbolTable.getSymbol("value");
        public static SymbolAtom FileNameSymbol = SymbolTable.getSymbol("file-name");
        public static SymbolAtom NameSymbol = SymbolTable.getSymbol("name");
        public static SymbolAtom StringPredicateSymbol = SymbolTable.getSymbol("string?");
        public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
        public static SymbolAtom StrSymbol = SymbolTable.getSymbol("str");
        public static SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
        public static SymbolAtom ResultOneSymbol = SymbolTable.getSymbol("r1");
        public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
        
        /// <summary>
        /// The constructor has no body. The symbols are static, so they are read through the type
        /// and creating an instance gives no other access to them.
        /// </summary>
        public TranslatorSymbols() {
        }
    }
    
    /// <summary>
    /// Groups the literal atoms that are not symbols: strings, characters and one integer. They are
    /// created once and then read from the fields, so each use shares the same atom object rather
    /// than building a new one.
    /// </summary>
    [System.SerializableAttribute()]
    public class LiteralAtoms {
        /// <summary>
        /// The fields here have no initializers and stay null until the static constructor below
        /// assigns them. C# runs that constructor before any static member of this class is first
        /// accessed, so outside readers never see the null value.
        /// </summary>
        public static StringAtom DollarText;
        
        public static CharacterAtom SlashChar;
        
        public static StringAtom ThisText;
        
        public static StringAtom AssignmentText;
        
        public static StringAtom CloseBracketText;
        
        public static IntegerAtom OneValue;
        
        public static CharacterAtom DotChar;
        
        public static CharacterAtom BackslashChar;
        
        public static StringAtom ParenPairText;
        
        public static StringAtom DoubleColonText;
        
        public static StringAtom DotText;
        
        public static StringAtom DollarThisText;
        
        public static StringAtom OpenBracketText;
        
        public static StringAtom DefaultText;
        
        /// <summary>
        /// Assigns every field declared above once, in this order. Because it is an explicit static
        /// constructor, all fourteen atoms are created together on first use of the class, not one
        /// by one.
        /// </summary>
        static LiteralAtoms() {
            // DollarText and ThisText hold the two parts of "$this" separately, while
            // DollarThisText below holds the whole text as a single atom.
            LiteralAtoms.DollarText = new StringAtom("$");
            LiteralAtoms.SlashChar = new CharacterAtom('/');
            LiteralAtoms.ThisText = new StringAtom("this");
            // The text has one space on each side of the equals sign, so text joined around it
            // does not need extra spaces.
            LiteralAtoms.AssignmentText = new StringAtom(" = ");
            LiteralAtoms.CloseBracketText = new StringAtom("]");
            // Holds the integer 1 as an IntegerAtom, so a single shared instance can be reused
            // wherever that value is needed as an atom.
            LiteralAtoms.OneValue = new IntegerAtom(1);
            // DotChar is a CharacterAtom, while DotText below holds the same dot as a
            // one-character StringAtom; the two are different atom types.
            LiteralAtoms.DotChar = new CharacterAtom('.');
            // In C# source '\\' is an escape sequence for one backslash character, the counterpart
            // of SlashChar above.
            LiteralAtoms.BackslashChar = new CharacterAtom('\\');
            // Holds the two characters of an empty pair of parentheses as one string atom.
            LiteralAtoms.ParenPairText = new StringAtom("()");
            LiteralAtoms.DoubleColonText = new StringAtom("::");
            LiteralAtoms.DotText = new StringAtom(".");
            LiteralAtoms.DollarThisText = new StringAtom("$this");
            LiteralAtoms.OpenBracketText = new StringAtom("[");
            LiteralAtoms.DefaultText = new StringAtom("");
        }
    }
}
