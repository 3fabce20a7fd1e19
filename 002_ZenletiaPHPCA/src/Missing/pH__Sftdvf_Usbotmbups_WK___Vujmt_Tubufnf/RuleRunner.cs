using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq {
  /// <summary>
  /// The >>statements-control type, that pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq/CodeBehindRuntimeFile.cs:237 defines
  /// and GlobalVars (PrologLibrary) applies to no arguments to make *statements-control*. Its
  /// object keeps a stack of blocks (blocks-stack), one per init-new-block, each a
  /// (%statements-block pre-stats post-stats kill-pre&amp;post-stats? remove? log-instructions
  /// rollback-log-instructions? comment? new-stats) record as QueryClosure 1 builds it, and the
  /// counter of inhibit-requests. The messages are the module's closures that nothing else creates
  /// (each read off its body: arity, the record field it rebuilds, the slot it sets); the ones
  /// whose closure is lost are StatementsControlMethod.
  /// </summary>
  [Serializable]
  public class RuleRunner : TypeConstructor {
    public RuleRunner(Environment e, Globals g, Sexp f) : base(f) { env = e; globals = g; type = Symbols.StatementsControlRule; }
    public static Flowable Run(Sexp functor, Environment env, Globals globals) => env.defineVariable(functor, new RuleRunner(env, globals, functor));
    public override void execbody(Environment env, Globals globals) {
      // The slots first: the methods capture this environment and read them.
      ((Sexp)env.defineVariable(Symbols.z122577, env.lookupVariable(Symbols.m22578).apply(Compound.nil, null, globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.z122579, ExpressionSource.Zero)).forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.m22588, Globals.FALSE)).forceAllSolutions();
      env.defineVariable(Symbols.InitNewBlock, new QueryClosure(1, env, globals));
      env.defineVariable(Symbols.CloseBlock, new QueryClosure(2, env, globals));
      env.defineVariable(Symbols.EnableInhibitRequests, new QueryClosure(4, env, globals));
      env.defineVariable(Symbols.RemoveCurrentStat, new ControlClosure(0, env, globals));
      env.defineVariable(Symbols.RollbackLogInstructions, new ControlClosure(1, env, globals));
      env.defineVariable(Symbols.CommentCurrentStat, new ControlClosure(3, env, globals));
      env.defineVariable(Symbols.AddLogInstruction, new MatchClosure(0, env, globals));
      env.defineVariable(Symbols.AddPreStats, new StatementsControlMethod(0, env, globals));
      env.defineVariable(Symbols.AddPostStats, new StatementsControlMethod(1, env, globals));
      env.defineVariable(Symbols.ApplyChanges, new StatementsControlMethod(2, env, globals));
      env.defineVariable(Symbols.DisableInhibitRequests, new StatementsControlMethod(3, env, globals));
      env.defineVariable(Symbols.z122581, new StatementsControlMethod(4, env, globals));
      env.defineVariable(Symbols.z122593, new StatementsControlMethod(5, env, globals));
      // The outermost block, so that requests made outside any init-new-block/close-block pair
      // have a block to go to.
      env.lookupVariable(Symbols.InitNewBlock).apply(Compound.nil, null, globals).forceAllSolutions();
    }
    /// <summary>The type is applied to no arguments.</summary>
    public override Flowable match(Compound exp, Environment env, Globals globals) {
      return exp == Compound.nil ? (Flowable)PairFrame.nil : KStream.theEmptyStream;
    }
  }
}
