/*
 * Keeps two values in variables of its captured environment and exposes them through four closure
 * ids. Id 3 stores its single argument into m2652 and returns m2644, and id 2 reads m2652 back. Id
 * 1 accepts one argument of type z12689 and replaces m2650 with z12695 applied to the old m2650
 * and that argument, so repeated calls fold arguments into m2650. Id 0 reads the folded value. Ids
 * 2 and 0 accept only an empty argument list, and failed matches fall back on exp.
 */
using Zenletia.Kablok.Runtime.cki;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures6
{[Serializable]
public class AssertionClosure : ClosureAtom {
	 public Flowable BindSubject(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         {frame = frame.addBinding(new Binding(KnownSymbols.m2706, exp.car));
         }
         return frame;
      }else return KStream.theEmptyStream; 
   }
public Flowable StoreSubject( Environment env, Globals globals){
      // forceAllSolutions makes the assignment to m2652 take effect before this method returns
      // m2644.
      env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();; 
      return env.lookupVariable(KnownSymbols.m2644);
   }
   public Flowable ReturnStoredSubject( Environment env, Globals  globals){return  env.lookupVariable(KnownSymbols.m2652);}

/// <summary>
/// Succeeds only for exactly one argument that AMHelper.isType accepts under z12689, binding it to
/// z12685. A wrong type gives the empty stream, just as a wrong argument count does.
/// </summary>
public Flowable CheckTypedArgument(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         {if(AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals)) frame = frame.addBinding(new Binding(KnownSymbols.z12685, exp.car));
         else return KStream.theEmptyStream;
         }
         return frame;
      }else return KStream.theEmptyStream; 
   }

    public Flowable ApplyAndStore( Environment env, Globals globals){
      // Example: with m2650 holding a and the argument b, m2650 becomes the result of z12695
      // applied to (a b). The Flowable returned by setVariable is returned as it is.
      return  env.setVariable(KnownSymbols.m2650,(env.lookupVariable(KnownSymbols.z12695)).apply(((env.lookupVariable(KnownSymbols.m2650)).crossCons((env.lookupVariable(KnownSymbols.z12685)).crossCons(Compound.nil))),null,globals));
   }
public Flowable ReturnAccumulator( Environment env, Globals  globals){return  env.lookupVariable(KnownSymbols.m2650);}
 
  /// <summary>
  /// Set once by the constructor; it selects the apply branch, and ids outside 0 to 3 make apply
  /// return null.
  /// </summary>
  private int closureid=0;
   public AssertionClosure ( int cid, Environment env, Globals globals):base(env){
      closureid = cid;
   }public override Flowable apply(Compound args, Flowable exp, Globals globals){
      Flowable flow = null;Flowable runResult=null;
      switch(closureid){
         case 3:
         runResult = BindSubject(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = StoreSubject(env.adjoin((Frame)runResult.getHead()),globals);
      break; case 2:
         if(args == Compound.nil){runResult  = PairFrame.nil; flow =  ReturnStoredSubject(env.adjoin((Frame)runResult.getHead()),globals);}else runResult = KStream.theEmptyStream;
      break; case 1:
         runResult = CheckTypedArgument(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = ApplyAndStore(env.adjoin((Frame)runResult.getHead()),globals);
      break; case 0:
         if(args == Compound.nil){runResult  = PairFrame.nil; flow =  ReturnAccumulator(env.adjoin((Frame)runResult.getHead()),globals);}else runResult = KStream.theEmptyStream;
      break;}
      // No match: z12789 yields the empty stream, any other symbol is returned, and anything else
      // throws OutOfTheLanguageException.
      if(runResult == KStream.theEmptyStream)
         if(exp == KnownSymbols.z12789) flow = KStream.theEmptyStream;
         else if(exp is SymbolAtom) flow = exp;
         else throw new OutOfTheLanguageException(exp);
      return flow;
  }}
}
