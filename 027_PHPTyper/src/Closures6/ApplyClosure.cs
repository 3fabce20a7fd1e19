/*
 * Runs one of four behaviours picked by the closure id given at construction. Each behaviour runs
 * in the captured environment, extended by the frame its argument match produces. Id 0 takes
 * exactly one argument and binds it as m2614, then calls z12711 with a list holding a new id-1
 * closure over that environment and the argument. Id 1 later takes one argument as m2714 and runs
 * it through MUtils.the_sexecuting with m2644 as its argument. Ids 2 and 3 take no arguments and
 * return m2644.
 */
using Zenletia.Kablok.Runtime.cki;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures6
{[Serializable]
public class ApplyClosure : ClosureAtom {
   /// <summary>
   /// Picks the apply branch. Ids 0 to 3 are handled; any other id leaves both runResult and flow
   /// null, so apply returns null without reaching the fallback.
   /// </summary>
   private int closureid=0;
   public ApplyClosure( int cid, Environment env, Globals globals):base(env){      closureid = cid;   }
   public Flowable ReturnEmptyResult(Environment env, Globals globals){return env.lookupVariable(KnownSymbols.m2644);}
   public Flowable ReturnResultCopy(Environment env, Globals globals){return env.lookupVariable(KnownSymbols.m2644);}
   /// <summary>
   /// Matches a one-element argument list: (x) gives a frame binding m2614 to x, while () or (x y)
   /// gives the empty stream, which apply treats as no match.
   /// </summary>
   public Flowable BindNameArgument(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         {frame = frame.addBinding(new Binding(KnownSymbols.m2614, exp.car));
         }
         return frame;
      }else return KStream.theEmptyStream; 
   }

   /// <summary>
   /// The id-1 closure is built over env after m2614 has been bound, so that binding stays in scope
   /// when z12711 calls it back.
   /// </summary>
   public Flowable ApplyNextStep( Environment env, Globals globals){      return (env.lookupVariable(KnownSymbols.z12711)).apply(new ApplyClosure(1,env,globals).crossCons((((env.lookupVariable(KnownSymbols.m2614)).crossCons(Compound.nil)))),null,globals);
   }

   /// <summary>
   /// Same one-argument shape check as BindNameArgument, but it binds m2714 for the id-1 branch.
   /// </summary>
   public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals){
	   Frame frame = PairFrame.nil;
      if(exp != Compound.nil &&
         exp.cdr == Compound.nil){
         {frame = frame.addBinding(new Binding(KnownSymbols.m2714, exp.car));
         }
         return frame;
      }else return KStream.theEmptyStream; 
   }

   public Flowable ExecuteSecondBinding( Environment env, Globals globals){      return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply((((env.lookupVariable(KnownSymbols.m2644)).crossCons(Compound.nil))),null,globals);
   }

      public override Flowable apply(Compound args, Flowable exp, Globals globals){
      Flowable flow = null;Flowable runResult=null;
      switch(closureid){
         case 1:
         runResult = BindSecondArgument(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = ExecuteSecondBinding(env.adjoin((Frame)runResult.getHead()),globals);
      break; case 3:
         if(args == Compound.nil){runResult  = PairFrame.nil; flow =  ReturnEmptyResult(env.adjoin((Frame)runResult.getHead()),globals);}else runResult = KStream.theEmptyStream;
      break; case 2:
         if(args == Compound.nil){runResult  = PairFrame.nil; flow =  ReturnResultCopy(env.adjoin((Frame)runResult.getHead()),globals);}else runResult = KStream.theEmptyStream;
      break; case 0:
         runResult = BindNameArgument(args,env,globals);
         if(runResult != KStream.theEmptyStream) flow = ApplyNextStep(env.adjoin((Frame)runResult.getHead()),globals);
      break;}
      // On a failed match exp decides the result: z12789 gives the empty stream, any other symbol
      // is returned as it is, and anything else raises OutOfTheLanguageException.
      if(runResult == KStream.theEmptyStream)
         if(exp == KnownSymbols.z12789) flow = KStream.theEmptyStream;
         else if(exp is SymbolAtom) flow = exp;
         else throw new OutOfTheLanguageException(exp);
      return flow;
  }}
}
