/*
 * Runs one of four clauses, chosen by the closureid given at construction, against an argument
 * list. Each clause's matcher checks the list and returns a Frame, or KStream.theEmptyStream on no
 * match. apply adjoins that frame to the closure's environment and runs the clause body in it.
 * Clause 3 continues through ApplyInternalFunctions, whose labels ifmethod turns into branch
 * bodies.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using PHPTyper;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
[Serializable()]
public class ConditionalClosure4 : ClosureAtom{
  /// <summary>
  /// Labels 281 to 284 are the same numbers handed to ifinternalfunction in ApplyInternalFunctions;
  /// any other label falls through the switch and returns null.
  /// </summary>
  public override Flowable
  ifmethod(Int32 label, Environment env, Globals globals){
    Flowable result = null;
    switch(label){
      case 283: 
           result = env.lookupVariable(KnownSymbols.m2614);
        break;
      case 284: 
           // Calls m2746 with a four-element list in this order: z12747 applied to (m2614), the
           // label TypeLabels.m2748, z12749 applied to (m2650), and the label TypeLabels.m2750.
           result = 
          env.lookupVariable(KnownSymbols.m2746).apply(
        env.lookupVariable(KnownSymbols.z12747).apply(
            env.lookupVariable(KnownSymbols.m2614).crossCons(
            Compound.nil
          ), null, globals).crossCons(
          (((Sexp)TypeLabels.m2748)            .crossCons(
          env.lookupVariable(KnownSymbols.z12749).apply(
        env.lookupVariable(KnownSymbols.m2650).crossCons(
            Compound.nil
          ), null, globals).crossCons(
          (((Sexp)TypeLabels.m2750)            .crossCons(Compound.nil))))))
, null, globals);
        break;
      case 281: 
           result = Globals.FALSE;
        break;
      case 282: 
           result = 
          env.lookupVariable(KnownSymbols.z12751).apply(
        env.lookupVariable(KnownSymbols.m2650).crossCons(
          env.lookupVariable(KnownSymbols.z12651).crossCons(
            Compound.nil
          )), null, globals);
        break;
    }
    return result;
  }
  /// <summary>
  /// Matches exactly one argument that AMHelper.isType accepts for z12755 and binds it to m2614. An
  /// empty list, two or more arguments, or a failed type test all give the empty stream, so no
  /// frame is adjoined.
  /// </summary>
  public Flowable
  MatchVariableArgument(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          if (AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals))frame = frame.addBinding(new Binding(KnownSymbols.m2614,(Flowable)exp.car)); else return KStream.theEmptyStream;
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  ApplyInternalFunctions(Environment env, Globals globals){
    // The second flatmap, with labels 284 and 283, runs over the stream produced by the first,
    // with labels 282 and 281, so the order of the two calls matters.
    return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(282,281,this,env,globals)).flatmap(new ifinternalfunction(284,283,this,env,globals));
  }
  public Flowable
  BindSingleArgument(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          frame = frame.addBinding(new Binding(KnownSymbols.z12645,(Flowable)exp.car));
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  EvaluateBoundArgument(Environment env, Globals globals){
    // The stream from setVariable is forced here because the method returns the call below instead
    // of that stream.
    env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
    return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645)
.crossCons(Compound.nil),null,globals);
  }
  /// <summary>
  /// Accepts one argument only when isType holds for m2730, whatever the name says, and binds
  /// nothing. Clause 0 uses the same test and differs only in its body.
  /// </summary>
  public Flowable
  CheckPrimaryNotType(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          if (!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  ReturnFalse(Environment env, Globals globals){
    return Globals.FALSE;
  }
  public Flowable
  CheckPrimaryNotTypeArgs(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          if (!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;
          return frame;
      } else return KStream.theEmptyStream;
  }
  /// <summary>
  /// m2644 is found through the environment, since clause 0 binds no argument.
  /// </summary>
  public Flowable
  ReturnBoundArgument(Environment env, Globals globals){
    return env.lookupVariable(KnownSymbols.m2644);
  }
  private Int32 closureid = 0;
  public ConditionalClosure4(Int32 cid,Environment env,Globals globals):base(env){ closureid = cid; }
  /// <summary>
  /// When the matcher fails, exp decides the outcome: z12789 gives the empty stream, any other
  /// SymbolAtom is returned as is, and anything else throws OutOfTheLanguageException. So clause 2
  /// called with (a b) and a symbol s returns s. An id with no case leaves test null, which skips
  /// the fallback and returns null.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp,Globals globals){
    Flowable result = null;Flowable test=null;
     switch(closureid){
      case 3: test = MatchVariableArgument(args,env,globals);if (test!=KStream.theEmptyStream)result = ApplyInternalFunctions((Environment)env.adjoin((Frame)test.getHead()),globals);break;
      case 2: test = BindSingleArgument(args,env,globals);if (test!=KStream.theEmptyStream)result = EvaluateBoundArgument((Environment)env.adjoin((Frame)test.getHead()),globals);break;
      case 1: test = CheckPrimaryNotType(args,env,globals);if (test!=KStream.theEmptyStream)result = ReturnFalse((Environment)env.adjoin((Frame)test.getHead()),globals);break;
      case 0: test = CheckPrimaryNotTypeArgs(args,env,globals);if (test!=KStream.theEmptyStream)result = ReturnBoundArgument((Environment)env.adjoin((Frame)test.getHead()),globals);break;
  }    if (test==KStream.theEmptyStream)
    if (exp==KnownSymbols.z12789) result = KStream.theEmptyStream;
      else if (exp is SymbolAtom) result = exp;
          else throw new OutOfTheLanguageException(exp);
    return result;
  }
}
}
