/*
 * Runs four callable procedures from one closure class, chosen by the id given at construction.
 * Each call first checks the shape of the argument list (exactly one element or exactly two) and
 * binds the elements in a fresh frame. The chosen body then runs in the closure's environment
 * extended by that frame. Each body gets the current project through GetProject, turns it into a
 * project-info value with CrsProjectInfoGetSimpObject, and passes that value with the bound
 * arguments to a project operation looked up by symbol. When the arguments don't match, apply
 * answers from the call expression instead of running a body.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams.primitives.fileio;
namespace Zenletia.PHPCA.Closures2{
   [Serializable]
   public class QueryClosure2: ClosureAtom{
      
      
      /// <summary>
      /// Selects which body apply runs; the switch handles ids 3, 2, 1 and 0.
      /// </summary>
      private int closureid = 0;
      
      /// <summary>
      /// The globals argument is not kept; the environment goes to the base class, where it becomes
      /// the env that every body extends with its argument frame.
      /// </summary>
      public QueryClosure2(int cid, Environment env,Globals globals) : base (env){
         closureid = cid;
      }
      
      /// <summary>
      /// args is the evaluated argument list; exp is the call expression, which is consulted only
      /// when the arguments fail the shape check.
      /// </summary>
      public override Flowable apply(Compound args, Flowable exp, Globals globals) {
         Flowable result = null;
         Flowable env0 = null;
         switch(closureid) {
            case 3:
{
               
               // Case 3 takes one argument bound as Filename; on a match the frame's head is
               // adjoined to env so that CollectSolutions can look the binding up.
               env0 = ParseSingleArgument(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = CollectSolutions(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
            case 2:
{
               
               // Case 2 binds Param1 and Param2, which BuildPairQuery reads back through the
               // extended environment.
               env0 = ParseArgumentPair(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = BuildPairQuery(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
            case 1:
{
               
               // Case 1 binds Index and RefName for BuildNamedPairQuery.
               env0 = ParseNamedPair(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = BuildNamedPairQuery(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
            case 0:
{
               
               // Case 0 binds one argument as Param1 for ForceSolutionsOnly.
               env0 = ParseSingleOperand(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = ForceSolutionsOnly(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
         }
         // A parser returns theEmptyStream when the shape doesn't match. A CallXOperator
         // expression then yields the empty stream (no solutions), any other symbol is returned as
         // it is, and anything else raises OutOfTheLanguageException.
         if(env0 == KStream.theEmptyStream)
            if(exp == RuleSymbols.CallXOperator) result = KStream.theEmptyStream;
            else if(exp is SymbolAtom) result = exp;
            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
         return result;
      }
      /// <summary>
      /// Accepts a list of exactly one element, that is, non-nil with a nil tail. For (x), Filename
      /// is bound to x; for () or (x y), the empty stream reports the mismatch.
      /// </summary>
      public Flowable ParseSingleArgument( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  if((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)){
            env0 = env0.addBinding(new Binding(RuleSymbols.Filename, (Flowable)((Compound)exp).car));
            return env0;
         }else return KStream.theEmptyStream;
      }
      public Flowable CollectSolutions( Environment env , Globals globals){
         
         // Sends the StrongNameKeyLabel list to WriteDebug first, and forceAllSolutions drives
         // that lazy result so the debug step runs before the key step. The compound is built on
         // first use, stored in LispConstants.CachedCompound4 and reused on later calls.
         env.lookupVariable(RuleSymbols.WriteDebug)
             .apply(LispConstants.CachedCompound4==null? LispConstants.CachedCompound4 = new Compound(LispConstants.StrongNameKeyLabel, Compound.nil): LispConstants.CachedCompound4, null,
                globals)
            .forceAllSolutions();
         // Builds the argument list (info Filename) with crossCons, where info is
         // CrsProjectInfoGetSimpObject applied to the result of GetProject. The stream from
         // CvjProjectGenerateStrongNameKey is returned without being forced.
         return env.lookupVariable(RuleSymbols.CvjProjectGenerateStrongNameKey)
             .apply(env.lookupVariable(RuleSymbols.CrsProjectInfoGetSimpObject)
                .apply(env.lookupVariable(RuleSymbols.GetProject)
                   .apply(Compound.nil,null,
                      globals)
                   .crossCons(Compound.nil)
                   ,null,
                   globals)
                .crossCons(env.lookupVariable(RuleSymbols.Filename)
                   .crossCons(Compound.nil)
                   ),null,
                globals);
      }
      public Flowable ParseArgumentPair( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  // Accepts exactly two arguments, binding the first to Param1 and the second to
                  // Param2; a list of any other length gives the empty stream.
                  if(exp.Length() == 2){
            env0 = env0.addBinding(new Binding(RuleSymbols.Param1, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            env0 = env0.addBinding(new Binding(RuleSymbols.Param2, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            return env0;
         }else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Calls CvjProjectAddAssemblyInfo with (info Param1 Param2), where info comes from the same
      /// GetProject and CrsProjectInfoGetSimpObject chain, and returns that call's stream.
      /// </summary>
      public Flowable BuildPairQuery( Environment env , Globals globals){
         
         return env.lookupVariable(RuleSymbols.CvjProjectAddAssemblyInfo)
             .apply(env.lookupVariable(RuleSymbols.CrsProjectInfoGetSimpObject)
                .apply(env.lookupVariable(RuleSymbols.GetProject)
                   .apply(Compound.nil,null,
                      globals)
                   .crossCons(Compound.nil)
                   ,null,
                   globals)
                .crossCons(env.lookupVariable(RuleSymbols.Param1)
                   .crossCons(env.lookupVariable(RuleSymbols.Param2)
                      .crossCons(Compound.nil))
                   ),null,
                globals);
      }
      /// <summary>
      /// Same two-element check as ParseArgumentPair, but the bindings are Index and RefName.
      /// </summary>
      public Flowable ParseNamedPair( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  if(exp.Length() == 2){
            env0 = env0.addBinding(new Binding(RuleSymbols.Index, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            env0 = env0.addBinding(new Binding(RuleSymbols.RefName, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            return env0;
         }else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Calls CvjProjectAddExtReference with (info Index RefName) and returns its result stream to
      /// apply.
      /// </summary>
      public Flowable BuildNamedPairQuery( Environment env , Globals globals){
         
         return env.lookupVariable(RuleSymbols.CvjProjectAddExtReference)
             .apply(env.lookupVariable(RuleSymbols.CrsProjectInfoGetSimpObject)
                .apply(env.lookupVariable(RuleSymbols.GetProject)
                   .apply(Compound.nil,null,
                      globals)
                   .crossCons(Compound.nil)
                   ,null,
                   globals)
                .crossCons(env.lookupVariable(RuleSymbols.Index)
                   .crossCons(env.lookupVariable(RuleSymbols.RefName)
                      .crossCons(Compound.nil))
                   ),null,
                globals);
      }
      /// <summary>
      /// Same one-element check as ParseSingleArgument, binding the element to Param1.
      /// </summary>
      public Flowable ParseSingleOperand( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  if((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)){
            env0 = env0.addBinding(new Binding(RuleSymbols.Param1, (Flowable)((Compound)exp).car));
            return env0;
         }else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Runs CvjProjectAddReference with (info Param1) and forces every solution for its effects;
      /// the caller gets Compound.nil, not those solutions.
      /// </summary>
      public Flowable ForceSolutionsOnly( Environment env , Globals globals){
         
         env.lookupVariable(RuleSymbols.CvjProjectAddReference)
             .apply(env.lookupVariable(RuleSymbols.CrsProjectInfoGetSimpObject)
                .apply(env.lookupVariable(RuleSymbols.GetProject)
                   .apply(Compound.nil,null,
                      globals)
                   .crossCons(Compound.nil)
                   ,null,
                   globals)
                .crossCons(env.lookupVariable(RuleSymbols.Param1)
                   .crossCons(Compound.nil)
                   ),null,
                globals).forceAllSolutions();
         return Compound.nil;
      }
   }
}
