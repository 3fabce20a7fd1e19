/*
 * Provides four procedures in one closure, chosen by the id passed at construction. Id 3 takes one
 * argument, a name, and hands its string form to MapManager.SearchReference. Ids 2, 1 and 0 each
 * take two arguments bound as Index and Key, and pass them to UiGetExtStringLink,
 * UiGetExtStringNoLink and UiGetExtString respectively. The arguments are shape-checked and bound
 * in a fresh frame that extends the closure's environment before a body runs. On a mismatch, apply
 * falls back on the call expression.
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
   public class ReferenceSearchClosure: ClosureAtom{
      
      
      /// <summary>
      /// Picks the body that apply runs: 3 is the name search, and 2, 1 and 0 are the three string
      /// lookups.
      /// </summary>
      private int closureid = 0;
      
      public ReferenceSearchClosure(int cid, Environment env,Globals globals) : base (env){
         closureid = cid;
      }
      
      /// <summary>
      /// Parses args into a frame, adjoins that frame's head to env and runs the body chosen by
      /// closureid; exp matters only when parsing fails.
      /// </summary>
      public override Flowable apply(Compound args, Flowable exp, Globals globals) {
         Flowable result = null;
         Flowable env0 = null;
         switch(closureid) {
            case 3:
{
               
               env0 = ParseReferenceName(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = SearchByName(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
            case 2:
{
               
               env0 = ParseReferencePair(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = ApplyReferenceLookup(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
            case 1:
{
               
               env0 = ParseReferenceSymbolPair(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = ApplyPairLookup(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
            case 0:
{
               
               env0 = ParseLookupPair(args, env, globals);
               if (env0 != KStream.theEmptyStream) result = ApplyLookupQuery(env.adjoin((Frame)env0.getHead()),globals);
               
               break;
            }
         }
         // theEmptyStream from a parser marks a shape mismatch. CallXOperator then gives no
         // solutions, any other symbol is returned unchanged, and any other expression throws
         // OutOfTheLanguageException.
         if(env0 == KStream.theEmptyStream)
            if(exp == RuleSymbols.CallXOperator) result = KStream.theEmptyStream;
            else if(exp is SymbolAtom) result = exp;
            else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
         return result;
      }
      /// <summary>
      /// Matches a single-element list and binds the element to Name; an empty or longer list gives
      /// theEmptyStream.
      /// </summary>
      public Flowable ParseReferenceName( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  if((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)){
            env0 = env0.addBinding(new Binding(RuleSymbols.Name, (Flowable)((Compound)exp).car));
            return env0;
         }else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Delegates to SearchReference, passing the extended environment unchanged.
      /// </summary>
      public Flowable SearchByName( Environment env , Globals globals){
         return SearchReference(env,globals);
      }
      public Flowable SearchReference( Environment env , Globals globals){
         
         // ImportUtils.unWrapAsString turns the bound Name value into a string for MapManager.
         // Nothing from the search is passed back, and the procedure returns Compound.nil.
         MapManager.SearchReference(ImportUtils.unWrapAsString(env.lookupVariable(RuleSymbols.Name)));
         return Compound.nil;
      }
      public Flowable ParseReferencePair( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  // Needs exactly two arguments: the first is bound to Index and the second to
                  // Key. ParseReferenceSymbolPair and ParseLookupPair repeat this check and these
                  // bindings.
                  if(exp.Length() == 2){
            env0 = env0.addBinding(new Binding(RuleSymbols.Index, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            env0 = env0.addBinding(new Binding(RuleSymbols.Key, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            return env0;
         }else return KStream.theEmptyStream;
      }
      public Flowable ApplyReferenceLookup( Environment env , Globals globals){
         
         // Applies UiGetExtStringLink to the list (Index Key), built with crossCons onto
         // Compound.nil, and returns the result unchanged.
         return env.lookupVariable(RuleSymbols.UiGetExtStringLink)
             .apply(env.lookupVariable(RuleSymbols.Index)
                .crossCons(env.lookupVariable(RuleSymbols.Key)
                   .crossCons(Compound.nil))
                ,null,
                globals);
      }
      public Flowable ParseReferenceSymbolPair( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  if(exp.Length() == 2){
            env0 = env0.addBinding(new Binding(RuleSymbols.Index, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            env0 = env0.addBinding(new Binding(RuleSymbols.Key, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            return env0;
         }else return KStream.theEmptyStream;
      }
      public Flowable ApplyPairLookup( Environment env , Globals globals){
         
         // Sends the same (Index Key) list as ApplyReferenceLookup, but to UiGetExtStringNoLink.
         return env.lookupVariable(RuleSymbols.UiGetExtStringNoLink)
             .apply(env.lookupVariable(RuleSymbols.Index)
                .crossCons(env.lookupVariable(RuleSymbols.Key)
                   .crossCons(Compound.nil))
                ,null,
                globals);
      }
      public Flowable ParseLookupPair( Compound exp , Environment env, Globals globals){
         Frame env0= PairFrame.nil;
                  if(exp.Length() == 2){
            env0 = env0.addBinding(new Binding(RuleSymbols.Index, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            env0 = env0.addBinding(new Binding(RuleSymbols.Key, (Flowable)((Compound)exp).car));
            exp = ((Compound)exp).cdr;
            return env0;
         }else return KStream.theEmptyStream;
      }
      public Flowable ApplyLookupQuery( Environment env , Globals globals){
         
         // Sends the same (Index Key) list to UiGetExtString and returns its result.
         return env.lookupVariable(RuleSymbols.UiGetExtString)
             .apply(env.lookupVariable(RuleSymbols.Index)
                .crossCons(env.lookupVariable(RuleSymbols.Key)
                   .crossCons(Compound.nil))
                ,null,
                globals);
      }
   }
}
