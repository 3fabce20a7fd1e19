/*
 * Provides four one-argument behaviours chosen by closure id, plus the branch bodies of a
 * two-stage conditional run through ifmethod. Id 3 takes one argument of type z12755 as m2614 and
 * passes z12741 through two ifinternalfunction stages, whose label pairs select ifmethod cases. Id
 * 2 stores its argument into m2644 and then passes it to z12641. Ids 1 and 0 accept one argument
 * of type m2730 without binding it: id 1 yields Globals.FALSE and id 0 yields m2644. Arguments
 * that fail these checks fall back on exp, as in the other closures.
 */
using System;
using Zenletia.Kablok.Runtime.cki;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures6
{
	[Serializable]
public class RelationClosure : ClosureAtom {
   /// <summary>
   /// Runs the branch body for a label handed to an ifinternalfunction in ProcessDisjunction;
   /// labels other than 293 to 296 leave flow null.
   /// </summary>
   public override Flowable ifmethod(int label, Environment env, Globals globals){
      Flowable flow = null;
      switch(label){
      // Label 295 returns the bound argument m2614 unchanged.
      case 295: {
         flow = env.lookupVariable(KnownSymbols.m2614);
      break;
      }
      case 296: {
         // Builds a four-element list: z12747 applied to m2614, then TypeLabels.m2748, then z12749
         // applied to m2650, then TypeLabels.m2750. It then applies m2746 to that list.
         flow = env.lookupVariable(KnownSymbols.m2746).apply(((env.lookupVariable(KnownSymbols.z12747)).apply(((env.lookupVariable(KnownSymbols.m2614)).crossCons(Compound.nil)),null,globals)).crossCons(TypeLabels.m2748.crossCons(((env.lookupVariable(KnownSymbols.z12749)).apply(((env.lookupVariable(KnownSymbols.m2650)).crossCons(Compound.nil)),null,globals)).crossCons(TypeLabels.m2750.crossCons(Compound.nil)))),null,globals);
      break;
      }
      case 293: {
         flow = Globals.FALSE;
      break;
      }
      // Applies z12751 to the two-element list (m2650 z12651).
      case 294: {
         flow = env.lookupVariable(KnownSymbols.z12751).apply((((env.lookupVariable(KnownSymbols.m2650)).crossCons((((env.lookupVariable(KnownSymbols.z12651)).crossCons(Compound.nil))))))
		  ,null,globals);
      break;
      }
      }
      return flow;
   }
   /// <summary>
   /// Picks the apply branch; ids outside 0 to 3 leave runResult and flow null, so apply returns
   /// null.
   /// </summary>
   private int closureid=0;
   public RelationClosure ( int cid, Environment env, Globals globals):base(env){
      closureid = cid;
   }
   public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      // Requires exactly one argument that isType accepts under z12755; otherwise no frame is
      // produced and apply falls back.
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         {if(AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals)) frame = frame.addBinding(new Binding(KnownSymbols.m2614, exp.car));
         else return KStream.theEmptyStream;
         }
         return frame;
      }else return KStream.theEmptyStream; 
   }

public Flowable ProcessDisjunction( Environment env, Globals globals){
      // The first flatmap runs an ifinternalfunction with labels 294 and 293 over z12741. Its
      // output feeds a second one with labels 296 and 295. Both stages capture this env, where
      // m2614 is bound.
      return (env.lookupVariable(KnownSymbols.z12741)).flatmap(new ifinternalfunction(294,293,this,env,globals)).flatmap(new ifinternalfunction(296,295,this,env,globals));
   }

/// <summary>
/// Binds the single argument to z12645 with no type check.
/// </summary>
public Flowable BindHeadArgument(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         {frame = frame.addBinding(new Binding(KnownSymbols.z12645, exp.car));
         }
         return frame;
      }else return KStream.theEmptyStream; 
   }

  public Flowable StoreAndApply( Environment env, Globals globals){
      // The assignment is forced first, so the new m2644 is already in place when z12641 is
      // applied to (z12645).
      env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();; return (env.lookupVariable(KnownSymbols.z12641)).apply((((env.lookupVariable(KnownSymbols.z12645)).crossCons(Compound.nil))),null,globals);
   }

   public Flowable CheckNotTypeFrame(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         // Returns the empty frame when the argument passes isType under m2730, and the empty
         // stream otherwise. So AlwaysFalse runs only for such arguments.
         if(!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;else return frame;
      }else return KStream.theEmptyStream; 
   }

    public Flowable AlwaysFalse( Environment env, Globals  globals){return Globals.FALSE;}

   public Flowable CheckNotTypeEmpty(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         // Same check as CheckNotTypeFrame; on success, ReturnResult gives the value of m2644.
         if(!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;else return frame;
      }else return KStream.theEmptyStream; 
   }public Flowable ReturnResult( Environment env, Globals  globals){return  env.lookupVariable(KnownSymbols.m2644);}
 
      public override Flowable apply(Compound args, Flowable exp, Globals globals){
      Flowable flow = null;Flowable runResult=null;
      // Ids 1 and 0 run the same type check, so which result comes back depends only on the id,
      // not on the argument.
      switch(closureid){
         case 3:
         runResult = BindSingleArgument(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = ProcessDisjunction(env.adjoin((Frame)runResult.getHead()),globals);
      break; case 2:
         runResult = BindHeadArgument(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = StoreAndApply(env.adjoin((Frame)runResult.getHead()),globals);
      break; case 1:
         runResult = CheckNotTypeFrame(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = AlwaysFalse(env.adjoin((Frame)runResult.getHead()),globals);
      break; case 0:
         runResult = CheckNotTypeEmpty(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = ReturnResult(env.adjoin((Frame)runResult.getHead()),globals);
      break;}
      // On no match: z12789 gives the empty stream, any other symbol is returned as the result,
      // and other values raise OutOfTheLanguageException.
      if(runResult == KStream.theEmptyStream)
         if(exp == KnownSymbols.z12789) flow = KStream.theEmptyStream;
         else if(exp is SymbolAtom) flow = exp;
         else throw new OutOfTheLanguageException(exp);
      return flow;
  }
}

}
