/*
 * Runs one of four bodies chosen by the closure id. Each body takes no arguments and reads or sets
 * typer variables in the closure's environment. Id 0 builds a new scope object and stores it as
 * both the current module scope and the current procedure scope. Id 1 creates a temporary scope,
 * and id 2 adds a binding for the project name to the project scope. Id 3 loads the module for the
 * current file and types it against the current module scope, which is the variable id 0 sets.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures5 {
   [Serializable]
   public class DefinitionClosure: ClosureAtom {
      /// <summary>
      /// Runs three steps in order. The first two are forced, so the module is loaded and typed
      /// before its scope is used. The last result is returned lazily.
      /// </summary>
      public Flowable CompileRules(Environment env, Globals globals) {
         // Builds the path by appending the temp directory, the current file name and
         // AstExtension, then passes it with env.optimize() to Load. The forced assignment makes
         // TyperCurrentModule hold the loaded module before the next line reads it.
         env.setVariable(TyperSymbols.TyperCurrentModule, env.lookupVariable(TyperSymbols.Load).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.TyperTmpdir).crossCons(env.lookupVariable(TyperSymbols.TyperCurrentFileName).crossCons((((Sexp)(AtomConstants.AstExtension))).crossCons(Compound.nil))), null, globals).crossCons((((Sexp)(env.optimize()))).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
         // Sends ToType to the loaded module, passing the current module scope as the only
         // argument.
         MUtils.the_sexecuting(TyperSymbols.ToType, env.lookupVariable(TyperSymbols.TyperCurrentModule)).apply(env.lookupVariable(TyperSymbols.TyperCurrentModuleScope).crossCons(Compound.nil), null, globals).forceAllSolutions();
         return MUtils.the_sexecuting(TyperSymbols.RecordLocal, env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)).apply(Compound.nil, null, globals);
      }
      public Flowable RunSetupPipeline(Environment env, Globals globals) {
         // Pairs the AmpId of the project name with the project scope's LocalSymbol through
         // LeftArrow, and hands that one pair to the project scope's AddBinding.
         return MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.TyperProjectName).crossCons(Compound.nil), null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.LocalSymbol, env.lookupVariable(TyperSymbols.TyperProjectScope)).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
      }
      public Flowable InitializeRules(Environment env, Globals globals) {
         // Uses the same construction as BuildRuleEnvironment. The second argument here is the
         // NullEnv result, where that method passes the project scope.
         return env.setVariable(TyperSymbols.TyperTemporaryScope, env.lookupVariable(TyperSymbols.LeftArrowDoubleStar).apply(env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.NullEnv).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals));
      }
      public Flowable BuildAndStoreRules(Environment env, Globals globals) {
         // Forcing the assignment makes the module scope exist before the next line copies it, so
         // both variables refer to the same scope object.
         env.setVariable(TyperSymbols.TyperCurrentModuleScope, BuildRuleEnvironment(env, globals)).forceAllSolutions();
         return env.setVariable(TyperSymbols.TyperCurrentProcScope, env.lookupVariable(TyperSymbols.TyperCurrentModuleScope));
      }
      public Flowable BuildRuleEnvironment(Environment env, Globals globals) {
         // A child environment keeps the ScoSymbol definition out of the closure's own
         // environment.
         env = new Environment(env);
         ((Sexp)env.defineVariable(TyperSymbols.ScoSymbol, env.lookupVariable(TyperSymbols.LeftArrowDoubleStar).apply(env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.TyperProjectScope).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
         // SetOwner receives ModuleName and is forced, so ownership is set before the scope is
         // returned.
         MUtils.the_sexecuting(TyperSymbols.SetOwner, env.lookupVariable(TyperSymbols.ScoSymbol)).apply(env.lookupVariable(TyperSymbols.ModuleName).crossCons(Compound.nil), null, globals).forceAllSolutions();
         return env.lookupVariable(TyperSymbols.ScoSymbol);
      }

      /// <summary>
      /// Selects which of the four bodies apply runs. It is fixed at construction.
      /// </summary>
      int closureid = 0;
      public DefinitionClosure(int cid, Environment env, Globals globals) : base (env) {
         closureid = cid;
      }
      /// <summary>
      /// Every id accepts only an empty argument list. Any other list marks the call as failed by
      /// setting cframe to the empty stream. An id outside 0–3 leaves output null, and apply
      /// returns null.
      /// </summary>
      override public Flowable apply(Compound args, Flowable exp, Globals globals) {
         Flowable output = null;
         Flowable cframe = null;
         switch (closureid) {
            case 3: {
               if ((Object)args == (Object)(Compound.nil)) {
                  cframe = PairFrame.nil;
                  // The bodies run in the closure environment extended by the head of an empty
                  // frame, because they take no parameters.
                  output = CompileRules(env.adjoin((Frame)(cframe.getHead())), globals);
               }
               else
                  cframe = KStream.theEmptyStream;
               break;
            }
            case 2: {
               if ((Object)args == (Object)(Compound.nil)) {
                  cframe = PairFrame.nil;
                  output = RunSetupPipeline(env.adjoin((Frame)(cframe.getHead())), globals);
               }
               else
                  cframe = KStream.theEmptyStream;
               break;
            }
            case 1: {
               if ((Object)args == (Object)(Compound.nil)) {
                  cframe = PairFrame.nil;
                  output = InitializeRules(env.adjoin((Frame)(cframe.getHead())), globals);
               }
               else
                  cframe = KStream.theEmptyStream;
               break;
            }
            case 0: {
               if ((Object)args == (Object)(Compound.nil)) {
                  cframe = PairFrame.nil;
                  output = BuildAndStoreRules(env.adjoin((Frame)(cframe.getHead())), globals);
               }
               else
                  cframe = KStream.theEmptyStream;
               break;
            }
         }
         // On a failed argument match, a CallXOperator caller gets the empty stream and a symbol
         // caller gets its own symbol back. Any other caller raises OutOfTheLanguageException.
         if (cframe == KStream.theEmptyStream)
            if (exp == TyperSymbols.CallXOperator)
               output = KStream.theEmptyStream;
            else if (exp is SymbolAtom)
               output = exp;
            else
               throw new OutOfTheLanguageException(exp);
         return output;
      }
    }
}
