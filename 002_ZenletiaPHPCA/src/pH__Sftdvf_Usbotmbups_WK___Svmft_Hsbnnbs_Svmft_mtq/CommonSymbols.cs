/*
 * Looks up 313 names in the Kablok parser's SymbolTable and keeps each resulting SymbolAtom in a
 * public static field, so other code can refer to a symbol by a field instead of repeating its
 * string. The class has no static constructor, so under C# rules the initializers run once, top to
 * bottom from JlcaSpecialComment to IsForm, at some point before the first static field is read.
 * Each initializer makes exactly one getSymbol call with a string literal, and nothing else is
 * computed or shared. Several families show in the strings: every field whose name ends in Form
 * holds a name starting with %, and every field ending in Node holds a name starting with $. The
 * fields are not readonly, so an assignment anywhere replaces the value for every later reader in
 * the process.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq {
/// <summary>
/// The attribute covers instances only, and static fields are never part of an instance's
/// serialized state. This class declares no instance fields, so a serialized instance carries none
/// of these symbols; readers always get them from the type itself.
/// </summary>
[System.Serializable]
public class CommonSymbols {
    /// <summary>
    /// First in textual order, so this is the first getSymbol call made when the type initializes.
    /// If any of the 313 calls throws, the runtime wraps it in a TypeInitializationException, and
    /// every later read of any field here throws again for the rest of the application domain's
    /// life.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom JlcaSpecialComment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("jlca-special-comment");
    /// <summary>
    /// One of four strings here wrapped in asterisks, with InsideFunction, TargetLanguage and
    /// StatementsControl; the asterisks are part of the literal passed to getSymbol, so removing
    /// them requests a different name.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenameVarEnv = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*rename-var-env*");
    /// <summary>
    /// Sits with NewName, NewVarName, ChangeVarName and GetNewVar, all separate lookups with their
    /// own strings; editing one literal leaves the others untouched.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-name");
    /// <summary>
    /// Despite the Operator suffix, this string carries the % prefix used by the Form fields.
    /// CommentNode holds the $-prefixed name with the same stem, and CommentBlockForm and
    /// CommentBlockNode hold the matching pair for the block form.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%//");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Vb7 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vb7");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dim = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dim");
    /// <summary>
    /// Another %-prefixed string whose field does not end in Form, like CommentOperator and
    /// UpgradeTodo; the literal, not the field suffix, decides which family a symbol belongs to.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrivateModifier = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%private");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ErrorForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%error");
    /// <summary>
    /// FirstN, SecondN and N hold three distinct names. The field name and the literal are
    /// independent: renaming FirstN changes nothing getSymbol sees, while editing the literal
    /// changes the symbol for every user of the field.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FirstN = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("n1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SecondN = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("n2");
    /// <summary>
    /// Its string and NetModifier's differ both in the leading % and in one letter of the first
    /// word, so the two are easy to confuse when editing either literal.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewModifierForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%new-modifier");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NetModifier = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("net-modifier");
    /// <summary>
    /// Stat0, Stat1 and Stat hold three separate names; the numbered ones are not derived from the
    /// unnumbered one but looked up on their own.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Stat1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("stat1");
    /// <summary>
    /// Str, Str1, Str2, Str3, Str4 and Strs form one family spread through the class; their
    /// initializers run in file order, so Str1 here is requested before Str even though its number
    /// is higher.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Str1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("str1");
    /// <summary>
    /// LeftSide and RightSide form a pair; Left, further down, has no matching Right among these
    /// fields.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LeftSide = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left-side");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RightSide = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("right-side");
    /// <summary>
    /// IdForm, IdNode and Id share one stem, with the %, $ and bare spellings each looked up
    /// separately.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
    /// <summary>
    /// Its $-prefixed partner is DollarDot, not a field named DotNode, so searching by the Node
    /// suffix will miss it.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Type = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type");
    /// <summary>
    /// Exp, Exp1, Exp2 and Exps are four independent names; NewExp and TypeExp carry the same stem
    /// only as part of longer hyphenated strings.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exp1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("exp1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exp2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("exp2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%do");
    /// <summary>
    /// Strings ending in a question mark get an Is prefix on the field instead, as with
    /// IsEmptySegment and IsEqual; the question mark stays in the literal.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsNumber = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("number?");
    /// <summary>
    /// The $-prefixed counterpart of DotForm, named by its prefix rather than with the Node suffix
    /// the other $ fields use.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DollarDot = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$dot");
    /// <summary>
    /// PlusSymbol and MinusSymbol hold the bare operator characters, while PlusForm and MinusForm
    /// hold the same characters behind the % prefix; they are four distinct names.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("+");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MinusSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("-");
    /// <summary>
    /// CallNode pairs with CallForm, and AssignNode with AssignForm; in each pair only the leading
    /// character of the string differs.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$call");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$=");
    /// <summary>
    /// One of five strings beginning with two dollar signs, with UpdateNode, ModifiersNode,
    /// ParamListNode and ThrowsNode. The bare Inits, Modifiers and Throws fields hold the same
    /// stems without any prefix.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitsNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$inits");
    /// <summary>
    /// Holds the bare greater-than character; GreaterForm holds it behind %, and GreaterEqualForm
    /// and ShiftRightForm hold longer strings that also start with it after the prefix.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GreaterSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$update");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Condition = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("condition");
    /// <summary>
    /// Related by stem to ConstructorForm, ConstructorNode, Constructor0 and Constructor1, each a
    /// separate lookup; only this one also carries the class- stem.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassConstructorForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%class-constructor");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Str = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("str");
    /// <summary>
    /// ArrayAccessForm and ArrayAccessNode form a %/$ pair; ArrayRef and ArrayNode are further
    /// names with the same first word.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayAccessForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%array-access");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("class-name");
    /// <summary>
    /// A one-character string, like F, N, O, P, S, A and B further down; the longer c- strings in
    /// CMods, CName, CExtends and CImpl are separate lookups, not built from this one.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("c");
    /// <summary>
    /// ForForm pairs with ForNode by stem; both are fixed at initialization like every other field
    /// here.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%for");
    /// <summary>
    /// The $ partner of ArrayAccessForm above; the two differ only in the first character of the
    /// literal.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayAccessNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array-access");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("exp");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetInfo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("set-info");
    /// <summary>
    /// The $ member of the id trio with IdForm and Id.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Value = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("value");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%new");
    /// <summary>
    /// Eight fields named Section0 to Section7 hold strings s0 to s7, but they are declared out of
    /// numeric order, so initialization follows the file: s4 is requested here before s3, and s0 is
    /// requested well after both.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section4 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s4");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section3 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s3");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Code = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("code");
    /// <summary>
    /// Schema, Schema1 and Schema2 hold three abbreviated strings; the field names spell the word
    /// out while the literals do not.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Schema = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sch");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
    /// <summary>
    /// A $-prefixed name with no %-prefixed partner among these fields.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$boolean");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%=");
    /// <summary>
    /// CastForm and CastNode form a %/$ pair; Ctype and Ctype2 are unrelated strings despite
    /// touching on types.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CastForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%cast");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exps = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("exps");
    /// <summary>
    /// Block0, Block1 and Block2 are spread through the class, joined by Block, BlockNode,
    /// MethodBlock0 to MethodBlock2 and TempBlockForm, each a separate lookup.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Block0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("block0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Unit1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unit1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Block1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("block1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Stat0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("stat0");
    /// <summary>
    /// Param3 is declared before Param1 and Param2, so its lookup runs first; Param, Params, P,
    /// ParamForm, ParamNode and ParamListNode hold further names on the same stem.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param3 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p3");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExtraFields = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extra-fields");
    /// <summary>
    /// Mods, CMods, Modifiers, MethodModifiers and ModifiersNode are five distinct strings, so
    /// picking the field by meaning alone can pick the wrong symbol.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Mods = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mods");
    /// <summary>
    /// Indexes1 and Indexes2, like Dims1, Dims2 and ExtraDims after them, are separate lookups
    /// whose numbers sit inside the literal.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Indexes1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("indexes1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Indexes2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("indexes2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExtraDims = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extra-dims");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dims1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dims1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dims2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dims2");
    /// <summary>
    /// Class0, Class1, Class2, ClassForm, ClassDeclNode, ClassName, ClassExtends, OtherClass and
    /// VjClassDecl all name classes in some way, yet each holds a different string.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Class0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("class0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodModifiers = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-modifiers");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Method0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModifiersNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$modifiers");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Modifiers = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("modifiers");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-type");
    /// <summary>
    /// NotIsForm and IsForm, the last field in the class, are separate names; one is not derived
    /// from the other.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotIsForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%not-is");
    /// <summary>
    /// One of four vj- strings, with VjClassDecl, VjBodyDecl and VjVariableDecl; unlike those, its
    /// second part is written as one word without hyphens.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjSingleLineOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-singlelineoperator");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Extends = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extends");
    /// <summary>
    /// ParenNew, ParenForm, ParenthesisNode and RemoveParen are separate names; ParenthesisNode
    /// spells the stem out in full while the others use the short form.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParenNew = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("paren-new");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ChangeVarName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("change-var-name");
    /// <summary>
    /// One of several comment-related names alongside Comments, Comments1, Comments2, Comms,
    /// Comment and CommentsDeclProcess, each a distinct string.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbComments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("emb-comments");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TheField = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("the-field");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Field0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("field0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WhileForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%while");
    /// <summary>
    /// ImportForm and ImportsForm differ by a single letter in both field and literal, so a
    /// one-letter slip in either swaps the symbol.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ImportForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%import");
    /// <summary>
    /// SameLineCommentForm, SameLineForm and SameLineNode share a stem; DeleteSameLines holds a
    /// related string with no hyphens.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SameLineCommentForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%same-line-comment");
    /// <summary>
    /// NamespaceForm and NameSpace differ beyond the prefix: the Form literal is one word, while
    /// NameSpace's literal is hyphenated.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NamespaceForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%namespace");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NameSpace = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name-space");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DirectiveComment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("directive-comment");
    /// <summary>
    /// Sits with Define a few lines below; the two are separate lookups, and the longer string is
    /// not built from the shorter one.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MustBeAfterDefine = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("must-be-after-define");
    /// <summary>
    /// The plural partner of ImportForm; see the note there on the one-letter difference.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ImportsForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%imports");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Define = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("define");
    /// <summary>
    /// Section6 and Section7 appear here, between Section3 and Section5 in file order; see Section4
    /// for the family.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section6 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s6");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Schema1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sch1");
    /// <summary>
    /// Comments, Comments1 and Comments2 are three strings; Comments2 is declared before Comments1,
    /// so its lookup runs first.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comments = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comments");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Number = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("number");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section7 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s7");
    /// <summary>
    /// The literal is one run of letters with no hyphens, unlike most strings here, while the field
    /// name splits it into words; match the literal, not the field name.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DeleteSameLines = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("deletesamelines");
    /// <summary>
    /// RenderFunction sits with HtmlTag, Htmls and HtmlStringNode, each looked up on its own
    /// string.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenderFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("render-function");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Others = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("others");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom HtmlTag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("html-tag");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Strs = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("strs");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Htmls = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("htmls");
    /// <summary>
    /// MethodBlock0 to MethodBlock2 and MethodOthers share the method- prefix; Others holds the
    /// bare second word as a separate name.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodBlock0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-block0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodBlock1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-block1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodBlock2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-block2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodOthers = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("method-others");
    /// <summary>
    /// VoidForm and VoidLines hold distinct strings that share only their first word.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VoidForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%void");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$for");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Str3 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("str3");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Str4 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("str4");
    /// <summary>
    /// CMods, CName, CExtends and CImpl all start with the c- prefix; their suffixes overlap with
    /// Mods, Extends and Implements, which are separate lookups.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CMods = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("c-mods");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("c-name");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CExtends = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("c-extends");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CImpl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("c-impl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OtherClass = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("other-class");
    /// <summary>
    /// NewArrayForm pairs with NewArrayNode, and NewForm holds the shorter stem; the three are
    /// separate strings.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewArrayForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%new-array");
    /// <summary>
    /// The literal is the % prefix followed by an opening and a closing brace, three characters in
    /// all.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BraceForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%{}");
    /// <summary>
    /// RedimForm and VbRedimForm differ by the vb- segment inside the literal, so both must be kept
    /// in step by hand when one is renamed.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RedimForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%redim");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VbRedimForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%vb-redim");
    /// <summary>
    /// Ctype and Ctype2 have no Ctype1 between them; the 2 is part of the literal, not an index
    /// into anything.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Ctype = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ctype");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Ctype2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ctype2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnNEmptyStrings = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("return-n-empty-strings");
    /// <summary>
    /// The error family mixes singular and plural: Errors1, Errors2, LastError1, FirstErrors1,
    /// RestErrors2 and FirstError2. FirstErrors1 is plural while FirstError2 is singular, and each
    /// field is tied to its exact literal.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Errors1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("errors1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VoidLines = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("void-lines");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Errors2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("errors2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LastError1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("last-error1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FirstErrors1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("first-errors1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestErrors2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest-errors2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FirstError2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("first-error2");
    /// <summary>
    /// BlankLinesForm is plural, while BlankLineForm and BlankLineNode are singular; the three are
    /// distinct names, and one letter is all that separates the two Form strings.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlankLinesForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%blank-lines");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RepeatedModifier = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("repeated-modifier");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnedValue = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("returned-value");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassExtends = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("class-extends");
    /// <summary>
    /// Seq0, Constructor0, Seq1 and Constructor1 are interleaved, so they initialize in that
    /// alternating order; SeqForm and SeqTransitionForm hold further names with the seq stem.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Seq0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("seq0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Constructor0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("constructor0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Seq1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("seq1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Constructor1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("constructor1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExtendsName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extends-name");
    /// <summary>
    /// Sits with Sum and Elem just after it, three separate strings looked up one after another.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlanksSumatory = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("blanks-sumatory");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Sum = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sum");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Elem = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("elem");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comms = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comms");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Ups = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ups");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlockNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$block");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SeqForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%seq");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom F1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("f1");
    /// <summary>
    /// Holds the bare word for the type name; Str, StringAppend and StrConcatNode hold related but
    /// different strings.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string");
    /// <summary>
    /// The $ name on the method stem; MethodForm, near the end of the class, holds the %-prefixed
    /// stem without the -decl suffix.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodDeclNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$method-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Left = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("left");
    /// <summary>
    /// FieldsDeclForm and FieldDeclForm differ by one letter, as do FieldsDeclNode and
    /// FieldDeclNode; Field, Field0, Field1 and TheField are further separate names.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldsDeclForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%fields-decl");
    /// <summary>
    /// PlusForm and MinusForm hold the operators behind %, paired with the bare PlusSymbol and
    /// MinusSymbol near the top.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%+");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldDeclForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%field-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom HtmlStringNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$html-string");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapVariableParamsNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$map-variable-params");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VirtualForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%virtual");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%class");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Class1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("class1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Class2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("class2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MinusForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%-");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjClassDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-class-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeExp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type-exp");
    /// <summary>
    /// Three division-related names exist: DivForm with the slash, DivKeywordForm with a spelled
    /// word, and DivAssignForm with the slash followed by an equals sign.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DivForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%/");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-function*");
    /// <summary>
    /// Here the % prefix is followed by the remainder operator itself, so the literal is two
    /// percent signs. ModAssignForm adds an equals sign, and AssignForm's literal matches the last
    /// two characters of ModAssignForm's literal, yet they are different names.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%%");
    /// <summary>
    /// ShiftLeftForm and ShiftRightForm have assignment partners below;
    /// UnsignedShiftRightAssignForm, near the end, has no non-assigning partner among these fields.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftLeftForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%<<");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Field1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("field1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftRightForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>>");
    /// <summary>
    /// Declared before Comments1, so within the comment family its lookup runs first.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comments2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comments2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comments1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comments1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom O = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("o");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassDeclNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$class-decl");
    /// <summary>
    /// SegmentFlatten, MapSegment, Segment and IsEmptySegment share the segment stem, each a
    /// separate lookup.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFlatten = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-flatten");
    /// <summary>
    /// OrForm, AndForm and XorForm hold logical names, while BitOrForm, BitAndForm, BitXorForm and
    /// BitNotForm hold the bit- forms; AndNode is the only $ partner among them.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OrForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%or");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IfForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%if");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$array");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom XorForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%xor");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentsDeclProcess = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comments-decl-proccess");
    /// <summary>
    /// BangNode and BangForm pair on the exclamation mark; NotEqualForm starts with the same
    /// character after %, followed by an equals sign.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BangNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$!");
    /// <summary>
    /// One of four bit- forms with BitOrForm, BitNotForm and BitXorForm, scattered through the
    /// class rather than declared together.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BitAndForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%bit-and");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Stat = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("stat");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Body = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("body");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BitOrForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%bit-or");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Str2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("str2");
    /// <summary>
    /// AtSymbol and CaretSymbol hold single punctuation characters with no prefix.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AtSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("@");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BitNotForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%bit-not");
    /// <summary>
    /// UnitForm and UnitNode form a %/$ pair; Unit0 and Unit1 are numbered names with the same
    /// stem.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnitForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%unit");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ScriptForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%script");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom QuestionForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%?");
    /// <summary>
    /// The comparison forms less, less-or-equal, greater, greater-or-equal, not-equal and equal are
    /// declared close together, each with the % prefix.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LessForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%<");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Content = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("content");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LessEqualForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%<=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GreaterForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExtendsForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%extends");
    /// <summary>
    /// As with LessEqualForm, NotEqualForm and EqualForm, the literal ends in an equals sign, so a
    /// trailing equals sign here does not mark an assignment.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GreaterEqualForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotEqualForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%!=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%==");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MulForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%*");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom F = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("f");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEmptySegment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Block = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("block");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Eval = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("eval");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Implements = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("implements");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-name");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AndForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%and");
    /// <summary>
    /// StaticVarNode and StaticNode are separate $ names; the shorter one is not a prefix lookup of
    /// the longer.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StaticVarNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$static-var");
    /// <summary>
    /// InNode, OutNode and InOutNode form a trio; InOut below hyphenates its literal while
    /// InOutNode's literal does not, so the two spellings are not interchangeable.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$in");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OutNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$out");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InOutNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$inout");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InOut = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("in-out");
    /// <summary>
    /// DeclareForm sits with InitExpression; the two are separate lookups.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DeclareForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%declare");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitExpression = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("init-expression");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BangForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%!");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CaretSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("^");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnitNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unit");
    /// <summary>
    /// Sits near TargetLanguage, one of the asterisk-wrapped strings; the two are separate lookups
    /// with unrelated literals.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CSharp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("csharp");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$param");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjBodyDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-body-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom N = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("n");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Decl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldDeclNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$field-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Inits = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("inits");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Decls = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("decls");
    /// <summary>
    /// GetNewVar and NewVarName share the new-var segment inside longer literals and are looked up
    /// independently.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetNewVar = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-new-var");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewVarName = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-var-name");
    /// <summary>
    /// StrConcatNode and StringAppend name string joining with different stems and prefixes; they
    /// are distinct symbols.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StrConcatNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$str-concat");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Schema2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sch2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section5 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s5");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEqual = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("param");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arr = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arr");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Field = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("field");
    /// <summary>
    /// Wrapped in asterisks like RenameVarEnv, InsideFunction and StatementsControl.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TargetLanguage = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*target-language*");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldsDeclNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$fields-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GlobalNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$global");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AndNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$and");
    /// <summary>
    /// Section0 is the last of the Section family but one to initialize, well after Section3 to
    /// Section7; see Section4.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CastNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$cast");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParenForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%paren");
    /// <summary>
    /// Seven compound assignment forms are declared together here, each being the % prefix, an
    /// operator and a trailing equals sign; UnsignedShiftRightAssignForm is the eighth, declared
    /// apart near the end.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%+=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MinusAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%-=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MulAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%*=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DivAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%/=");
    /// <summary>
    /// The literal is two percent signs and an equals sign: the % prefix, the remainder operator,
    /// then the assignment mark; see ModForm.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%%=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftLeftAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%<<=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ShiftRightAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>>=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Unit0 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unit0");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BitXorForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%bit-xor");
    /// <summary>
    /// The $ partner of NewArrayForm, declared much later, so the pair initializes far apart.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewArrayNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$new-array");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Values = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("values");
    /// <summary>
    /// NullForm, NullStatementForm and NullStatementNode are three separate names on the null stem.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%null");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemoveParen = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("remove-paren");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParenthesisNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$parenthesis");
    /// <summary>
    /// ParentNode and ParenthesisNode differ only after their first six characters, so a slip in
    /// one literal can easily land on the other.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParentNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$parent");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayRef = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("array-ref");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjVariableDecl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vj-variable-decl");
    /// <summary>
    /// Both ParamListNode and ThrowsNode use the double-dollar prefix; Throws, declared later,
    /// holds the bare word.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamListNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$param-list");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ThrowsNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$$throws");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Bag = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bag");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnType = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("return-type");
    /// <summary>
    /// XSymbol and YSymbol hold single-letter strings; their longer field names do not change what
    /// is looked up.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom XSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom YSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("y");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SwitchForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%switch");
    /// <summary>
    /// A one-word literal with no hyphens, as with DeleteSameLines.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
    /// <summary>
    /// The numeric suffix is part of the literal; only a name with exactly that suffix is
    /// requested.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogmNotOverrideFunction = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("logm-not-override-function-1014");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NameSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name");
    /// <summary>
    /// Spelled as a word rather than the slash used by DivForm; the two are distinct symbols.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DivKeywordForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%div");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewExp = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-exp");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnresolvedNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Result = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("result");
    /// <summary>
    /// A single lowercase run with no hyphens, unlike most %-prefixed forms here.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ValInArrayForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%valinarray");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EPair = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("epair");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Section1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Block2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("block2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Throws = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("throws");
    /// <summary>
    /// The $ member of the constructor stem; ConstructorForm and ClassConstructorForm hold the %
    /// names.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstructorNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$constructor");
    /// <summary>
    /// Param1 and Param2 initialize after Param3, since all follow file order rather than number.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param1 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p1");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Op = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("op");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StaticNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$static");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param2 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p2");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlankLineForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%blank-line");
    /// <summary>
    /// PropertyForm, TempBlockForm and ConstructorForm are declared one after another and
    /// initialize in that order.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PropertyForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%property");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TempBlockForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%temp-block");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstructorForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%constructor");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullStatementNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$null-statement");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SameLineForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%same-line");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SameLineNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$same-line");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlankLineNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$blank-line");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comment = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("comment");
    /// <summary>
    /// CommentDeclNode and CommentBlockDeclNode add a -decl suffix to the comment operators after
    /// the $ prefix; CommentNode and CommentBlockNode hold the same operators without it.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentDeclNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$//-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Id = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("id");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%method");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rest = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentBlockDeclNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$/*-decl");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentBlockNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$/*");
    /// <summary>
    /// Sits between CommentBlockNode and Params; it has no prefix and no partner among the fields.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStats = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-pre-stats");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Params = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("params");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom A = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("a");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom B = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullStatementForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%null-statement");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%return");
    /// <summary>
    /// %-prefixed though its field does not end in Form; see PrivateModifier.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpgradeTodo = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%upgrade-todo");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OverrideForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%override");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
    /// <summary>
    /// Extends the seq stem used by SeqForm, Seq0 and Seq1 with a -transition suffix.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SeqTransitionForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%seq-transition");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentNode = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$//");
    /// <summary>
    /// The only compound assignment declared apart from the seven above, and the only one with a
    /// three-character operator before the equals sign.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnsignedShiftRightAssignForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%>>>=");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommentBlockForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%/*");
    /// <summary>
    /// The last of the four asterisk-wrapped strings, with RenameVarEnv, InsideFunction and
    /// TargetLanguage.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControl = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
    /// <summary>
    /// The last initializer; once it runs, all 313 fields hold their symbols, and no later code in
    /// this class changes them.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsForm = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%is");
    /// <summary>
    /// Does nothing: every field is static and shared by all instances, so an instance adds no
    /// state, and code that only reads the fields never needs to construct one.
    /// </summary>
    public CommonSymbols() {
    }
}
}
