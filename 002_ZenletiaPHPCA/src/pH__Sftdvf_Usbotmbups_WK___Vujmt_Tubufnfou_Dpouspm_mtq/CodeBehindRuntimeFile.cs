/*
 * Holds shared static atoms and runs three solvers in a fixed order. Two partial classes keep the
 * atoms: Symbols holds symbols fetched by name, and ExpressionSource holds fixed character,
 * integer and string atoms plus two compound slots. The initialize method of CodeBehindRuntimeFile
 * builds a StatementRewriter and then a BlockRewriter over the same environment and globals,
 * forcing all solutions of each. It then runs the rule named by Symbols.StatementsControlRule. The
 * static fields are created the first time their class is used, so every reader of a field gets
 * the same atom instance.
 */
using System;
using Microsoft.Win32;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.number.units;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.closures;
using Zenletia.Kablok.Runtime.evaluator.predefined;
using Zenletia.Kablok.Runtime.evaluator.values;
using Zenletia.Kablok.Runtime.utils;
 
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq {
   [Serializable]
   public partial class Symbols { // code behind rt
     /// <summary>
     /// Every field in this class is a public static SymbolAtom taken from SymbolTable.getSymbol
     /// with a fixed text, evaluated once when the class is first used. The C# field name and the
     /// symbol text can differ, as with StringSymbol for "string", so search by the quoted text
     /// rather than by the field name.
     /// </summary>
     public static SymbolAtom GeneratedCode = SymbolTable.getSymbol("generated-code");
     public static SymbolAtom NewTranslatedStat = SymbolTable.getSymbol("new-translated-stat");
     public static SymbolAtom Bag = SymbolTable.getSymbol("bag");
     public static SymbolAtom DoMoveToCodeBehindP = SymbolTable.getSymbol("do-move-to-code-behind?");
     public static SymbolAtom DontMove = SymbolTable.getSymbol("dont-move");
     public static SymbolAtom TheFooterComments = SymbolTable.getSymbol("the-footer-comments");
     public static SymbolAtom TheStatements = SymbolTable.getSymbol("the-statements");
     public static SymbolAtom TheHeaderComments = SymbolTable.getSymbol("the-header-comments");
     public static SymbolAtom ResultStat = SymbolTable.getSymbol("result-stat");
     public static SymbolAtom MethodNameLetters = SymbolTable.getSymbol("method-name-letters");
     public static SymbolAtom FooterComments = SymbolTable.getSymbol("footer-comments");
     public static SymbolAtom Case = SymbolTable.getSymbol("case");
     public static SymbolAtom StatementsControl = SymbolTable.getSymbol("statements-control");
     public static SymbolAtom NetDeclaration = SymbolTable.getSymbol("net-declaration");
     public static SymbolAtom BlockCommentTag = SymbolTable.getSymbol("%/*");
     /// <summary>
     /// The four numbered symbols are declared apart: S0 here, and S2, S1 and S3 further down.
     /// Search the whole class before adding another numbered one, because declaring a field name
     /// twice in one class fails to compile.
     /// </summary>
     public static SymbolAtom S0 = SymbolTable.getSymbol("s0");
     public static SymbolAtom DoDisplayLog = SymbolTable.getSymbol("do-display-log");
     public static SymbolAtom Link = SymbolTable.getSymbol("link");
     public static SymbolAtom TryTag = SymbolTable.getSymbol("%try");
     public static SymbolAtom CatchTag = SymbolTable.getSymbol("%catch");
     public static SymbolAtom DoDisplayLogExt = SymbolTable.getSymbol("do-display-log-ext");
     public static SymbolAtom Epair = SymbolTable.getSymbol("epair");
     public static SymbolAtom CallxOperator = SymbolTable.getSymbol("callxoperator");
     public static SymbolAtom Rest = SymbolTable.getSymbol("rest");
     public static SymbolAtom S2 = SymbolTable.getSymbol("s2");
     public static SymbolAtom S1 = SymbolTable.getSymbol("s1");
     public static SymbolAtom AppendSegment = SymbolTable.getSymbol("append-segment");
     public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
     public static SymbolAtom SegmentRest = SymbolTable.getSymbol("segment-rest");
     public static SymbolAtom EmptySegmentP = SymbolTable.getSymbol("empty-segment?");
     public static SymbolAtom SegmentLength = SymbolTable.getSymbol("segment-length");
     public static SymbolAtom LogEwiParams = SymbolTable.getSymbol("log-ewi-params");
     public static SymbolAtom Text = SymbolTable.getSymbol("text");
     public static SymbolAtom EnableInhibitRequests = SymbolTable.getSymbol("enable-inhibit-requests");
     public static SymbolAtom DisableInhibitRequests = SymbolTable.getSymbol("disable-inhibit-requests");
     public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
     public static SymbolAtom LineCommentExtTag = SymbolTable.getSymbol("%//-ext");
     public static SymbolAtom TempBlockTag = SymbolTable.getSymbol("%temp-block");
     public static SymbolAtom HeaderComments = SymbolTable.getSymbol("header-comments");
     public static SymbolAtom AddLogInstruction = SymbolTable.getSymbol("add-log-instruction");
     public static SymbolAtom BlocksStack = SymbolTable.getSymbol("blocks-stack");
     public static SymbolAtom InhibitRequestsCounter = SymbolTable.getSymbol("inhibit-requests-counter");
     public static SymbolAtom InhibitRequestsP = SymbolTable.getSymbol("inhibit-requests?");
     public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
     /// <summary>
     /// Minus, Plus and GreaterThan hold the one-character texts -, + and &gt;. They are looked up
     /// the same way as any other name, not treated as C# operators.
     /// </summary>
     public static SymbolAtom Minus = SymbolTable.getSymbol("-");
     public static SymbolAtom Plus = SymbolTable.getSymbol("+");
     public static SymbolAtom EwiParams = SymbolTable.getSymbol("ewi-params");
     public static SymbolAtom SeqTag = SymbolTable.getSymbol("%seq");
     public static SymbolAtom LineCommentTag = SymbolTable.getSymbol("%//");
     public static SymbolAtom Stmt = SymbolTable.getSymbol("stmt");
     public static SymbolAtom GreaterThan = SymbolTable.getSymbol(">");
     public static SymbolAtom FieldsDeclTag = SymbolTable.getSymbol("%fields-decl");
     public static SymbolAtom MoveToCodeBehindP = SymbolTable.getSymbol("move-to-code-behind?");
     public static SymbolAtom ApplyChanges = SymbolTable.getSymbol("apply-changes");
     public static SymbolAtom ClassTag = SymbolTable.getSymbol("%class");
     public static SymbolAtom PostStats = SymbolTable.getSymbol("post-stats");
     public static SymbolAtom PreStats = SymbolTable.getSymbol("pre-stats");
     public static SymbolAtom LogEwiExt = SymbolTable.getSymbol("log-ewi-ext");
     public static SymbolAtom CrsSupportAdd = SymbolTable.getSymbol("crssupport-add");
     public static SymbolAtom LogAddSupport = SymbolTable.getSymbol("log-add-support");
     public static SymbolAtom TranslatedStat = SymbolTable.getSymbol("translated-stat");
     public static SymbolAtom UpgradeTodoTag = SymbolTable.getSymbol("%upgrade-todo");
     public static SymbolAtom MakeMethod = SymbolTable.getSymbol("make-method");
     /// <summary>
     /// StatementsControlRule, with text &gt;&gt;statements-control, is the symbol that initialize
     /// passes to RuleRunner.Run. It differs from StatementsControl, declared above, only by the
     /// &gt;&gt; prefix, so editing either text changes which name is looked up for that field
     /// alone.
     /// </summary>
     public static SymbolAtom StatementsControlRule = SymbolTable.getSymbol(">>statements-control");
     public static SymbolAtom Contents = SymbolTable.getSymbol("contents");
     public static SymbolAtom BlankLineTag = SymbolTable.getSymbol("%blank-line");
     public static SymbolAtom InitNewBlock = SymbolTable.getSymbol("init-new-block");
     public static SymbolAtom StringSymbol = SymbolTable.getSymbol("string");
     public static SymbolAtom IdTag = SymbolTable.getSymbol("%id");
     public static SymbolAtom DotTag = SymbolTable.getSymbol("%dot");
     public static SymbolAtom Params = SymbolTable.getSymbol("params");
     public static SymbolAtom FieldDeclTag = SymbolTable.getSymbol("%field-decl");
     public static SymbolAtom Dim = SymbolTable.getSymbol("dim");
     public static SymbolAtom AddPostStats = SymbolTable.getSymbol("add-post-stats");
     public static SymbolAtom DocCommentTag = SymbolTable.getSymbol("%///");
     public static SymbolAtom NetComment = SymbolTable.getSymbol("net-comment");
     public static SymbolAtom EqualP = SymbolTable.getSymbol("equal?");
     public static SymbolAtom MethodTag = SymbolTable.getSymbol("%method");
     public static SymbolAtom CloseBlock = SymbolTable.getSymbol("close-block");
     public static SymbolAtom AddPreStats = SymbolTable.getSymbol("add-pre-stats");
     public static SymbolAtom Init = SymbolTable.getSymbol("init");
     public static SymbolAtom Anything = SymbolTable.getSymbol("anything");
     public static SymbolAtom TheBlankLine = SymbolTable.getSymbol("the-blank-line");
     public static SymbolAtom S3 = SymbolTable.getSymbol("s3");
     public static SymbolAtom StructureTag = SymbolTable.getSymbol("%structure");
     public static SymbolAtom PropertyTag = SymbolTable.getSymbol("%property");
     public static SymbolAtom AssignTag = SymbolTable.getSymbol("%=");
     public static SymbolAtom VariableTag = SymbolTable.getSymbol("%variable");
     public static SymbolAtom VarTag = SymbolTable.getSymbol("%var");
     public static SymbolAtom CodeBehindMethodName = SymbolTable.getSymbol("code-behind-method-name");
     public static SymbolAtom DontRemove = SymbolTable.getSymbol("dont-remove");
     public static SymbolAtom RemoveSingle = SymbolTable.getSymbol("remove-single");
     public static SymbolAtom RemoveAll = SymbolTable.getSymbol("remove-all");
     public static SymbolAtom CommitLogInstruction = SymbolTable.getSymbol("commit-log-instruction");
     public static SymbolAtom LogInstructions = SymbolTable.getSymbol("log-instructions");
     public static SymbolAtom RollbackLogInstructionsP = SymbolTable.getSymbol("rollback-log-instructions?");
     public static SymbolAtom RestBlocks = SymbolTable.getSymbol("rest-blocks");
     public static SymbolAtom Instruction = SymbolTable.getSymbol("instruction");
     public static SymbolAtom NewStats = SymbolTable.getSymbol("new-stats");
     public static SymbolAtom RemoveCurrentStat = SymbolTable.getSymbol("remove-current-stat");
     public static SymbolAtom NewRemove = SymbolTable.getSymbol("new-remove");
     /// <summary>
     /// The text kill-pre&amp;post-stats? keeps its ampersand and trailing question mark verbatim
     /// in the name passed to SymbolTable.getSymbol.
     /// </summary>
     public static SymbolAtom KillPreAndPostStatsP = SymbolTable.getSymbol("kill-pre&post-stats?");
     public static SymbolAtom RemoveP = SymbolTable.getSymbol("remove?");
     public static SymbolAtom CommentCurrentStat = SymbolTable.getSymbol("comment-current-stat");
     public static SymbolAtom CommentP = SymbolTable.getSymbol("comment?");
     public static SymbolAtom RollbackLogInstructions = SymbolTable.getSymbol("rollback-log-instructions");
     public static SymbolAtom Name = SymbolTable.getSymbol("name");
     public static SymbolAtom TryCatch = SymbolTable.getSymbol("try-catch");
     public static SymbolAtom AddTryCatch = SymbolTable.getSymbol("add-try-catch");
     public static SymbolAtom SetSendToCodeBehind = SymbolTable.getSymbol("set-send-to-code-behind");
     public static SymbolAtom NewLogInstruction = SymbolTable.getSymbol("new-log-instruction");
     public static SymbolAtom RemoveRepeatedStats = SymbolTable.getSymbol("remove-repeated-stats");
     public static SymbolAtom Stats = SymbolTable.getSymbol("stats");
     public static SymbolAtom ExtractAssignments = SymbolTable.getSymbol("extract-assignments");
     public static SymbolAtom NewAssignments = SymbolTable.getSymbol("new-assignments");
     public static SymbolAtom ProcessedElems = SymbolTable.getSymbol("processed-elems");
     public static SymbolAtom NotAFieldDecl = SymbolTable.getSymbol("not-a-field-decl");
     public static SymbolAtom IsADeclarationIn = SymbolTable.getSymbol("is-a-declaration-in");
     public static SymbolAtom OfAVarUsedIn = SymbolTable.getSymbol("of-a-var-used-in");
   } // class code behind rt

   [Serializable]
   public partial class ExpressionSource { // code behind rt
     /// <summary>
     /// These atoms are built directly with their constructors instead of through a table. They are
     /// single characters, the integers 0, 1 and 2, and the strings Exception and System, each kept
     /// as one shared static instance.
     /// </summary>
     public static CharacterAtom CharO = new CharacterAtom('o');
     public static CharacterAtom CharP = new CharacterAtom('p');
     public static CharacterAtom CharAt = new CharacterAtom('@');
     public static IntegerAtom One = new IntegerAtom(1);
     public static StringAtom ExceptionName = new StringAtom("Exception");
     public static CharacterAtom CharT = new CharacterAtom('t');
     public static IntegerAtom Two = new IntegerAtom(2);
     public static CharacterAtom CharSpace = new CharacterAtom(' ');
     public static CharacterAtom CharStar = new CharacterAtom('*');
     public static CharacterAtom CharX = new CharacterAtom('x');
     public static CharacterAtom CharSlash = new CharacterAtom('/');
     /// <summary>
     /// Zero is declared after One and Two, but order does not matter here, since each IntegerAtom
     /// initializer uses only its own literal.
     /// </summary>
     public static IntegerAtom Zero = new IntegerAtom(0);
     public static CharacterAtom CharS = new CharacterAtom('s');
     public static StringAtom EmptyString = new StringAtom("");
     public static CharacterAtom CharN = new CharacterAtom('n');
     public static CharacterAtom CharA = new CharacterAtom('a');
     /// <summary>
     /// CharUpperB and CharUpperM hold capital letters, while the other Char fields hold lower-case
     /// letters or punctuation, so choose the field by the exact character and case.
     /// </summary>
     public static CharacterAtom CharUpperB = new CharacterAtom('B');
     public static CharacterAtom CharD = new CharacterAtom('d');
     public static CharacterAtom CharE = new CharacterAtom('e');
     public static CharacterAtom CharG = new CharacterAtom('g');
     public static CharacterAtom CharH = new CharacterAtom('h');
     public static CharacterAtom CharI = new CharacterAtom('i');
     public static CharacterAtom CharJ = new CharacterAtom('j');
     public static CharacterAtom CharUpperM = new CharacterAtom('M');
     public static StringAtom SystemName = new StringAtom("System");
     /// <summary>
     /// FirstCompound and SecondCompound start as null, and code reading them must accept null
     /// until some Compound is assigned. Because the fields are static and not readonly, any
     /// assignment is seen by every reader.
     /// </summary>
     public static Compound FirstCompound = null;
     public static Compound SecondCompound = null;
   } // class code behind rt

   /// <summary>
   /// The class carries Serializable and derives from FileBase. Its only member is initialize,
   /// which takes the environment and globals from the caller rather than storing them.
   /// </summary>
   [Serializable]
   public class CodeBehindRuntimeFile : FileBase {
      /// <summary>
      /// Runs three stages against one environment and one globals object: a StatementRewriter,
      /// then a BlockRewriter, then the rule under &gt;&gt;statements-control. Each stage has
      /// forceAllSolutions called on it, so every solution of one stage is produced before the next
      /// stage is built. The rewriters are cast to Sexp to reach that call. The nested braces and
      /// stray semicolons only group statements and change nothing about this order.
      /// </summary>
      public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
        {
          ((Sexp)new StatementRewriter(env,globals)).forceAllSolutions();;
         {
          ((Sexp)new BlockRewriter(env,globals)).forceAllSolutions();;
         // RuleRunner.Run receives the rule symbol along with the same env and globals as the two
         // rewriters, and its result is forced the same way. It starts only after both rewriters
         // have produced all their solutions.
         RuleRunner.Run(Symbols.StatementsControlRule,
                    env,
                    globals).forceAllSolutions();
         ;}
         } 
       // Returns 1 on every path that reaches this line. If any forceAllSolutions call throws, the
       // exception leaves initialize, no value is returned, and later stages do not run.
       return 1;} 
  } 
 } 
