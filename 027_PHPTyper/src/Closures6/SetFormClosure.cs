/*
 * Holds two write-then-read pairs of clauses selected by closureid. Clause 3 stores its single
 * argument in m2652, and clause 2 reads m2652 back. Clause 1 replaces m2650 with z12695 applied to
 * the old m2650 and a typed argument, and clause 0 reads m2650. The stored values live in the
 * environment, not in the closure's fields.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using PHPTyper;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
[Serializable()]
public class SetFormClosure : ClosureAtom{
  public Flowable
  BindFirstArgument(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          frame = frame.addBinding(new Binding(KnownSymbols.m2706,(Flowable)exp.car));
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  StoreFirstArgument(Environment env, Globals globals){
    // The assignment is forced before returning, and the value returned is m2644, not the argument
    // just stored.
    env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
    return env.lookupVariable(KnownSymbols.m2644);
  }
  public Flowable
  ReadStoredArgument(Environment env, Globals globals){
    return env.lookupVariable(KnownSymbols.m2652);
  }
  public Flowable
  BindTypedArgument(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          // Only a single argument that AMHelper.isType accepts for z12689 matches, and it is
          // bound to z12685. Any other list yields the empty stream.
          if (AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals))frame = frame.addBinding(new Binding(KnownSymbols.z12685,(Flowable)exp.car)); else return KStream.theEmptyStream;
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  AccumulateTypedArgument(Environment env, Globals globals){
    // Performs one folding step: with the old m2650 = v and argument t, m2650 becomes z12695
    // applied to (v t). Unlike StoreFirstArgument, the stream from setVariable is returned to the
    // caller and not forced here.
    return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(
env.lookupVariable(KnownSymbols.z12685).crossCons(
            Compound.nil
          ))
, null, globals));
  }
  public Flowable
  ReadAccumulatedArgument(Environment env, Globals globals){
    return env.lookupVariable(KnownSymbols.m2650);
  }
  private Int32 closureid = 0;
  public SetFormClosure(Int32 cid,Environment env,Globals globals):base(env){ closureid = cid; }
  /// <summary>
  /// Uses the same fallback as the other closures: z12789 gives the empty stream, a SymbolAtom is
  /// returned, and anything else throws OutOfTheLanguageException.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp,Globals globals){
    Flowable result = null;Flowable test=null;
     switch(closureid){
      case 3: test = BindFirstArgument(args,env,globals);if (test!=KStream.theEmptyStream)result = StoreFirstArgument((Environment)env.adjoin((Frame)test.getHead()),globals);break;
      case 2: if (args==Compound.nil){test=PairFrame.nil;result = ReadStoredArgument((Environment)env.adjoin((Frame)test.getHead()),globals);}else test = KStream.theEmptyStream;break;
      case 1: test = BindTypedArgument(args,env,globals);if (test!=KStream.theEmptyStream)result = AccumulateTypedArgument((Environment)env.adjoin((Frame)test.getHead()),globals);break;
      case 0: if (args==Compound.nil){test=PairFrame.nil;result = ReadAccumulatedArgument((Environment)env.adjoin((Frame)test.getHead()),globals);}else test = KStream.theEmptyStream;break;
  }    if (test==KStream.theEmptyStream)
    if (exp==KnownSymbols.z12789) result = KStream.theEmptyStream;
      else if (exp is SymbolAtom) result = exp;
          else throw new OutOfTheLanguageException(exp);
    return result;
  }
}
}
