/*
 * Sets up a Kablok runtime environment and starts a program in it from the command line. Main
 * turns the process arguments into a Kablok list and passes it to mainmethod. mainmethod creates
 * Globals and the user environment once and binds the arguments. It then runs a fixed sequence of
 * module initializers that all write into the same env and globals. After that it loads the
 * compiled program named by ResourceStrings.ProgramSymbol and binds a set of MigrationSymbols
 * entries, two path variables and a hash table in that environment. ResourceStrings holds the
 * shared constant atoms and the lazily filled compound caches that this code reads.
 */
namespace Zenletia.PHPCA {
using System;
using System.IO;
using Zenletia;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
  [Serializable] public partial class ResourceStrings {
    /// <summary>
    /// ResourceStrings keeps its constants as public static fields, so every reader shares one atom
    /// instance instead of building a new one at each use. Because the class is partial, its
    /// members may be declared in more than one file. These string atoms hold their text exactly as
    /// written in the literals.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SourceExtension = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".pl"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EntryPointCanceledMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Migration Canceled in entry-point"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom LetterS = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('s'));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom LinkerModeMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("maps linker mode: "));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ResolvePropertyConflictsTag = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("resolve-property-conflicts-rec"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom LetterT = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('t'));
    /// <summary>
    /// The C# escape \" gives a one-character string, so QuoteText holds a single double-quote
    /// character.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom QuoteText = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("\""));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PreProcessEnvCanceledMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Migration Canceled in *pre-process-env*"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom InitFinalizedMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Init Finalized"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PreProcessFinalizedMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Pre-process Finalized"));
    /// <summary>
    /// At run time this literal is a quote, a space, two quotes and then the two characters ~%,
    /// because each \" escape yields one quote character.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom QuotedSpaceFormat = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("\" \"\"~%"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PropertiesTableLabel = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("properties hash-table:"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom TranslateFinalizedMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Translate Finalized"));
    /// <summary>
    /// PreprocessErrorFormat, TypingErrorFormat and TranslateErrorFormat each end with a ~A
    /// placeholder after "File:", ready to be filled by whatever formats them.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PreprocessErrorFormat = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Unknown Exeption While Preprocessing File: ~A"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom DotChar = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('.'));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom TypingErrorFormat = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Unknown Exception While Typing File: ~A"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom TranslateFilesCanceledMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Migration Canceled in translate-files"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ProgramSymbol = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("PHPTyper:PHPTyper"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.FloatAtom SmallThreshold = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.FloatAtom(0.12D));
    /// <summary>
    /// CounterFilePath, ListFilePath and KablokFilePath each begin with a single backslash, since
    /// \\ in a C# literal becomes one character; the file name follows that separator.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CounterFilePath = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("\\maps counter.txt"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ListFilePath = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("\\list.pls"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom AstExtension = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".ast"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PreProcessFilesCanceledMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Migration Canceled in pre-process-files"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EndPreprocessingMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("End Preprocessing"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CompareSegmentsFailedTag = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("compare-segments-failed:"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom KablokFilePath = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("\\kablok.txt"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SymbolExtension = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".sym"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.FloatAtom LargeThreshold = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.FloatAtom(0.9D));
    /// <summary>
    /// '\\' is the C# escape for one backslash, so BackslashChar holds exactly one character.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom BackslashChar = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('\\'));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EmptyText = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(""));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom BeginPreprocessingMessage = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Begin Preprocessing"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom LetterA = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('a'));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom TranslateErrorFormat = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Unknown Exeption While Translating File: ~A"));
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.FloatAtom TinyThreshold = (new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.FloatAtom(0.05D));
    /// <summary>
    /// These Compound fields start as null. ProgramCompound is built by mainmethod on first use and
    /// reused after that, because the null check there stores the new compound back into the field.
    /// </summary>
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound EmptyArgumentList = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedRootCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedBindingsCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedOutputCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedFlagsCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedPathsCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedOptionsCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedResultCompound = null;
    public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ProgramCompound = null;
  }
  /// <summary>
  /// mainclass is the entry class. It overrides mainmethod from MainBase and uses the env and
  /// globals members it inherits, since neither is declared here.
  /// </summary>
  [Serializable] public class mainclass : MainBase {
    /// <summary>
    /// mainmethod returns the forced Flowable from its last defineVariable call, the one that binds
    /// MapAstNames.
    /// </summary>
    public override Flowable mainmethod(SegmentAtom arguments) {
      // Globals and the environment are created only when both are still null. A second call on
      // the same instance therefore reuses the existing environment and does not rebind
      // CommandLineArguments. If only one of the two were set, neither would be created here.
      if ((globals == null) && (env == null)) {
        globals = new Globals();
        // reinitializeKablok is called on the new Globals before env is taken from its
        // THE_USER_ENVIRONMENT.
        globals.reinitializeKablok();
        env = globals.THE_USER_ENVIRONMENT;
        // The SegmentAtom from Main is bound unchanged under CommandLineArguments, so code running
        // in this environment can look the arguments up by that symbol.
        env.addBinding(new Binding(MigrationSymbols.CommandLineArguments, arguments)); 
      }
      // Each initializer below gets the same env and globals and runs in the order listed. These
      // calls sit outside the null check, so they run on every call of mainmethod, not just the
      // first. Each line creates a module object that is used only for its single initialize call.
      new Statistics.StatisticsModule().initialize(env, globals);
      new Closures3.ProfilerModule().initialize(env, globals);
      new SpecialForms.IoModule().initialize(env, globals);
      new Prelude.StandardLibrary().initialize(env, globals);
      new Closures2.EnvironmentInitializer().initialize(env, globals);
      new Closures.FileModule().initialize(env, globals);
      new Evaluation.PrimitiveLoader().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_DTibsq_Svmft_dtibsq_svmft_mtq.SequencingModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tqfdjbm_dmbttft_mtq.SpecialClassesModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq.Bootstrap().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot_mtq.Bootstrap().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot2_mtq.DeclarationsFile().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq.FieldDeclarationsModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq.MethodDeclarationModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efgjojujpot_mtq.ModifierBindingsFile().initialize(env, globals);
      new Closures6.PrimitiveLoader().initialize(env, globals);
      new Closures5.RuntimeInitializer().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq.PreludeFile().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.OtherStatementsModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq.BuiltinLoader().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.ConstructsFile().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq.InitializationScript().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.TranslationRules().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq.FlowControlModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq.PrimitiveBootstrap().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq.AdvanceControlModule().initialize(env, globals);
      new Expressions.ProgramBuilder().initialize(env, globals);
      new Closures7.EnvironmentBootstrap().initialize(env, globals);
      new LogicClosures.PrimitiveRegistrar().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq.CodeBehindRuntimeFile().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq.PrologLibrary().initialize(env, globals);
      new PreStats.PreStatsModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq.RulesModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq.DeclarationConflictsFile().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq.PreludeLoader().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft2_mtq.Translation2Module().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Ofx_Wbst_mtq.UpdateNewVarNameFile().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.GrammarRulesModule().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq.PrimitiveLibrary().initialize(env, globals);
      new pH__Sftdvf_Usbotmbups_WK___Svmft_Nfuipe_Efdmbsbujpo_Gvodujpot_mtq.ParamTypeModule().initialize(env, globals);
      new Closures4.PreProcessRulesModule().initialize(env, globals);
      // This line does three things in order. First, ForceNilSolutions runs and its result is
      // forced. Second, LoadCompiled is looked up and applied to ProgramCompound with a null
      // Flowable, and the result is forced; ProgramCompound is a Compound of ProgramSymbol with
      // Compound.nil as its tail, built once and cached in ResourceStrings. Third, CompareSegments
      // gets its first definition.
      ForceNilSolutions(env, globals).forceAllSolutions(); env.lookupVariable(MigrationSymbols.LoadCompiled).apply((ResourceStrings.ProgramCompound != null ? ResourceStrings.ProgramCompound : (ResourceStrings.ProgramCompound = new Compound(ResourceStrings.ProgramSymbol, Compound.nil))), (Flowable)null, globals).forceAllSolutions();     env.defineVariable(MigrationSymbols.CompareSegments, new OrdinalValueStream(0, env, globals)).forceAllSolutions();
     // Every definition below follows one pattern: a symbol is bound to a closure object picked by
     // kind and integer index, and forceAllSolutions runs before the next definition starts.
     // Several symbols are defined more than once in a row, each time with a different object.
     // CompareSegments gets three OrdinalValueStreams, and ResolveConflicts gets an
     // OrdinalValueStream and then a ConditionalClosure. How repeated definitions combine is
     // decided by defineVariable.
     env.defineVariable(MigrationSymbols.CompareSegments, new OrdinalValueStream(1, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.CompareSegments, new OrdinalValueStream(2, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.ResolveConflicts, new OrdinalValueStream(3, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.ResolveConflicts, new ConditionalClosure(0, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.ResolvePropertyConflictsRec, new ConditionalClosure(1, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.ResolvePropertyConflictsRec, new ConditionalClosure(2, env, globals)).forceAllSolutions();
     // PreProcessObject is defined four times: first with ConditionalClosure 3, then with
     // MatchClosure 0, 1 and 2.
     env.defineVariable(MigrationSymbols.PreProcessObject, new ConditionalClosure(3, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.PreProcessObject, new MatchClosure(0, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.PreProcessObject, new MatchClosure(1, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.PreProcessObject, new MatchClosure(2, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.PreProcessFiles, new MatchClosure(4, env, globals)).forceAllSolutions();
     // The RuleClosure indices used here are 0, 1, 2 and 7, and each is bound to a different
     // symbol.
     env.defineVariable(MigrationSymbols.GetCurrentFileName, new RuleClosure(0, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.GetInternalFileName, new RuleClosure(1, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.TranslateFiles, new RuleClosure(2, env, globals)).forceAllSolutions();
     env.defineVariable(MigrationSymbols.InitMigration, new RuleClosure(7, env, globals)).forceAllSolutions();
     // EntryPoint is the only symbol bound to a SpecialFormClosure in this method.
     env.defineVariable(MigrationSymbols.EntryPoint, new SpecialFormClosure(0, env, globals)).forceAllSolutions();
     // GlobalSourcePath and CurrentAstFilePath start bound to the shared EmptyText atom. Code that
     // reads them before any reassignment therefore gets a StringAtom.
     env.defineVariable(MigrationSymbols.GlobalSourcePath, ResourceStrings.EmptyText).forceAllSolutions();
     // MakeHash is looked up and applied to Compound.nil, which is an empty argument list. Its
     // result is bound to MapAstNames, and the forced Flowable from this defineVariable becomes
     // mainmethod's return value.
     env.defineVariable(MigrationSymbols.CurrentAstFilePath, ResourceStrings.EmptyText).forceAllSolutions();      return             env.defineVariable(MigrationSymbols.MapAstNames, env.lookupVariable(MigrationSymbols.MakeHash).apply(Compound.nil, (Flowable)null, globals)).forceAllSolutions();    }
    /// <summary>
    /// ForceNilSolutions calls forceAllSolutions on Compound.nil 38 times and then returns
    /// Compound.nil. It never reads its env and globals parameters, so its result depends only on
    /// Compound.nil.
    /// </summary>
    public Flowable ForceNilSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
      for (int i = 0; i < 38; i++)
        Compound.nil.forceAllSolutions();
      return Compound.nil;
    } public static void Main(string[] args) {
      // Main starts from the empty list and puts each argument at the front, wrapped in a
      // StringAtom. This builds the list in reverse order; for args "a" and "b" it gives (b a).
      Compound arglist = Compound.nil;
      for (int i = 0; i < args.Length; i++)
        arglist = new Compound(new StringAtom(args[i]), arglist);
      // reverse restores the command-line order, so (b a) becomes (a b) and the first argument
      // comes first. An empty args array leaves Compound.nil unchanged.
      arglist = arglist.reverse();
      // The list becomes a SegmentAtom with Compound.nil as its second part. The Flowable that
      // mainmethod returns is discarded.
      new mainclass().mainmethod(new SegmentAtom(arglist, Compound.nil));
    }
  }
}
