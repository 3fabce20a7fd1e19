/*
 * Implements five rule closures, selected by a numeric id, that each match an argument list by
 * building a frame of RuleSymbols bindings and then evaluate a body in the environment extended by
 * that frame. apply runs the matcher for the id. A direct call runs the body on the first frame. A
 * call through CallXOperator defers the body to call via a GenericInternalFunction whose label
 * selects it. Matchers return a Frame as a Flowable on success, or KStream.theEmptyStream on
 * failure.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures2
{
 /// <summary>
 /// Each instance keeps its id in closureid; the constructor passes its environment to the base,
 /// and the inherited env field is what matched frames are adjoined to.
 /// </summary>
 [Serializable()]
 public class QueryClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
 {
  /// <summary>
  /// Matcher for id 3. The first argument must pass the EPair functor check with two items, bound
  /// to Num and Message, and the remaining arguments are bound as one segment to Params. For
  /// ((EPair 5 m) a b) the frame holds Num=5, Message=m and Params=(a b).
  /// </summary>
  public Flowable EvaluateFirstThenRest(Compound exp, Environment env, Globals globals)
  {
   Frame frame = PairFrame.nil;
   if(!Object.ReferenceEquals(exp,Compound.nil))
   {
    Flowable firstResult = CheckFunctorThenBindRest(exp.car,frame,env,globals);
    QueryClosure self = this;
    int label = 3;
    object[] state = new object[3];
    state[0] = (object)exp.cdr;
    state[1] = (object)env;
    state[2] = (object)globals;
    // The rest list, env and globals travel in state so that call, under label 3, can finish each
    // frame firstResult produced.
    return firstResult.flatmap(new GenericInternalFunction(self,label,state));
   }
   else
    return KStream.theEmptyStream;
  }
  public Flowable BindRestSegment(Compound exp, Frame cframe, Environment env, Globals globals)
  {
   return BindRestSegmentFrame(exp,exp,cframe,env,globals);
  }
  public Flowable BindRestSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
   // The segment spans the whole remaining list up to Compound.nil, even an empty one, so this
   // step never fails.
   cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp,Compound.nil)));
   return cframe;
  }
  public Flowable CheckFunctorThenBindRest(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
   // wfeFunctorCheckExpression returns null when exp fails the EPair check; otherwise the cdr of
   // its result holds the items to bind.
   if(!Object.ReferenceEquals((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.EPair)),null))
    return BindTwoItems(((Compound)exp).cdr,cframe,env,globals);
   return KStream.theEmptyStream;
  }
  public Flowable BindTwoItems(Compound exp, Frame cframe, Environment env, Globals globals)
  {
   // Exactly two items are needed: one or three items give the empty stream.
   if(exp.Length() == 2)
   {
    cframe = cframe.addBinding(new Binding(RuleSymbols.Num,exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(RuleSymbols.Message,exp.car));
    exp = exp.cdr;
    return cframe;
   }
   return KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for id 3. Each call but the last is drained with forceAllSolutions, so only its side
  /// effects matter, in this order: open the error message from the string resource for Message,
  /// map a new id 4 closure over Params, log Num with the collected message, then close the
  /// message.
  /// </summary>
  public Flowable RunSetupSequence(Environment env, Globals globals)
  {
   env.lookupVariable(RuleSymbols.BeginErrorMsg).apply(env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.Message).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
   env.lookupVariable(RuleSymbols.MapSegment).apply(new QueryClosure(4,env,globals).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil)),null,globals).forceAllSolutions();
   env.lookupVariable(RuleSymbols.WriteToLog).apply(env.lookupVariable(RuleSymbols.Num).crossCons(env.lookupVariable(RuleSymbols.GetErrorMsg).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).forceAllSolutions();
   env.lookupVariable(RuleSymbols.EndErrorMsg).apply(Compound.nil,null,globals).forceAllSolutions();
   return env.lookupVariable(RuleSymbols.NullStatement).apply(Compound.nil,null,globals);
  }
  /// <summary>
  /// Matcher for id 4: succeeds only on exactly one item, bound to OperandX.
  /// </summary>
  public Flowable BindSingleItem(Compound exp, Environment env, Globals globals)
  {
   Frame frame = PairFrame.nil;
   if(!Object.ReferenceEquals(exp,Compound.nil) && Object.ReferenceEquals(exp.cdr,Compound.nil))
   {
    frame = frame.addBinding(new Binding(RuleSymbols.OperandX,exp.car));
    return frame;
   }
   else
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for id 4: formats OperandX with AnyFormat and passes the text to AddErrorMsgArg.
  /// </summary>
  public Flowable BuildResultList(Environment env, Globals globals)
  {
   return env.lookupVariable(RuleSymbols.AddErrorMsgArg).apply(env.lookupVariable(RuleSymbols.Format).apply(Compound.nil.crossCons(LispConstants.AnyFormat.crossCons(env.lookupVariable(RuleSymbols.OperandX).crossCons(Compound.nil))),null,globals).crossCons(Compound.nil),null,globals);
  }
  /// <summary>
  /// Matcher for id 2: needs at least one argument; (e a b) gives InvalidError=e and Params=(a b),
  /// and (e) gives an empty Params.
  /// </summary>
  public Flowable BindHeadThenRest(Compound exp, Environment env, Globals globals)
  {
   Frame frame = PairFrame.nil;
   if(!Object.ReferenceEquals(exp,Compound.nil))
   {
    frame = frame.addBinding(new Binding(RuleSymbols.InvalidError,exp.car));
    exp = exp.cdr;
   }
   else
    return KStream.theEmptyStream;
   return BindSegmentToFrame(exp,exp,frame,env,globals);
  }
  public Flowable BindSegmentToFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
   cframe = cframe.addBinding(new Binding(RuleSymbols.Params, new SegmentAtom(exp,Compound.nil)));
   return cframe;
  }
  /// <summary>
  /// Body for id 2: formats InvalidError and Params with PairFormat and displays the text under
  /// LogmInvalidError.
  /// </summary>
  public Flowable BuildRecordResult(Environment env, Globals globals)
  {
   return env.lookupVariable(RuleSymbols.DoDisplayLog).apply(env.lookupVariable(RuleSymbols.LogmInvalidError).crossCons(env.lookupVariable(RuleSymbols.Format).apply(Compound.nil.crossCons(LispConstants.PairFormat.crossCons(env.lookupVariable(RuleSymbols.InvalidError).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil)))),null,globals).crossCons(Compound.nil)),null,globals);
  }
  /// <summary>
  /// Matcher for id 1: exactly one argument, which must be an EPair form with two items, bound to
  /// OperandA and OperandB.
  /// </summary>
  public Flowable CheckSingleFunctorArgument(Compound exp, Environment env, Globals globals)
  {
   Frame frame = PairFrame.nil;
   if(!Object.ReferenceEquals(exp,Compound.nil) && Object.ReferenceEquals(exp.cdr,Compound.nil))
    return CheckFunctorThenBindPair(exp.car,frame,env,globals);
   return KStream.theEmptyStream;
  }
  public Flowable CheckFunctorThenBindPair(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
   if(!Object.ReferenceEquals((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.EPair)),null))
    return BindPairItems(((Compound)exp).cdr,cframe,env,globals);
   return KStream.theEmptyStream;
  }
  public Flowable BindPairItems(Compound exp, Frame cframe, Environment env, Globals globals)
  {
   if(exp.Length() == 2)
   {
    cframe = cframe.addBinding(new Binding(RuleSymbols.OperandA,exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(RuleSymbols.OperandB,exp.car));
    exp = exp.cdr;
    return cframe;
   }
   return KStream.theEmptyStream;
  }
  public Flowable LookupFirstItem(Environment env, Globals globals)
  {
   return env.lookupVariable(RuleSymbols.OperandA);
  }
  /// <summary>
  /// Matcher for id 0: binds the whole argument list, even an empty one, as a segment to OperandX,
  /// so it never fails.
  /// </summary>
  public Flowable BindAllFromStart(Compound exp, Environment env, Globals globals)
  {
   Frame frame = PairFrame.nil;
   return BindSegmentAsWhole(exp,exp,frame,env,globals);
  }
  public Flowable BindSegmentAsWhole(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
   cframe = cframe.addBinding(new Binding(RuleSymbols.OperandX, new SegmentAtom(exp,Compound.nil)));
   return cframe;
  }
  /// <summary>
  /// Body for id 0 ignores its bindings and gives ZeroValue.
  /// </summary>
  public Flowable ConstantResult(Environment env, Globals globals)
  {
   return LispConstants.ZeroValue;
  }
 

  /// <summary>
  /// Labels 0, 1, 2 and 4 adjoin the frame from arg.getHead() and run the body of id 0, 1, 2 and 3,
  /// with globals in state[0]. Label 3 instead casts arg itself to a Frame and completes id 3's
  /// matcher from state. Any other label returns null.
  /// </summary>
  public override Flowable call(int label, object[] state, Sexp arg)
  {
   Flowable result = null;
   switch(label)
   {
    case 0:
     // The adjoined environment goes through the static InternalFunction.addjoinresult, shared by
     // all closures, and is read right away.
     InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
     result = ConstantResult(InternalFunction.addjoinresult, (Globals)state[0]);
     break;
    case 1:
     InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
     result = LookupFirstItem(InternalFunction.addjoinresult, (Globals)state[0]);
     break;
    case 2:
     InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
     result = BuildRecordResult(InternalFunction.addjoinresult, (Globals)state[0]);
     break;
    case 3:
     result = BindRestSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
     break;
    case 4:
     InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
     result = RunSetupSequence(InternalFunction.addjoinresult, (Globals)state[0]);
     break;
   }
   return result;
  }
  int closureid = 0;
  public QueryClosure(int cid, Environment env, Globals globals) : base(env)
  {
   closureid = cid;
  }
  /// <summary>
  /// Id 4 always runs its body directly on a match. If the match fails, a CallXOperator call yields
  /// the empty stream, a SymbolAtom exp is returned unchanged, and any other exp raises
  /// OutOfTheLanguageException. An unknown closureid leaves aux null, so null is returned.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals)
  {
   Flowable result = null;
   Flowable aux = null;
   switch(closureid)
   {
    case 4:
     aux = BindSingleItem(args,env,globals);
     if (!Object.ReferenceEquals(aux,KStream.theEmptyStream))
      result = BuildResultList(env.adjoin((Frame)aux.getHead()),globals);
     break;
    case 3:
     aux = EvaluateFirstThenRest(args,env,globals);
     if (!Object.ReferenceEquals(aux,KStream.theEmptyStream))
      if(!Object.ReferenceEquals(exp,RuleSymbols.CallXOperator))
       result = RunSetupSequence(env.adjoin((Frame)aux.getHead()),globals);
      else
       result = aux.flatmap(new GenericInternalFunction(this,4,new object[]{globals}));
     break;
    case 2:
     aux = BindHeadThenRest(args,env,globals);
     if (!Object.ReferenceEquals(aux,KStream.theEmptyStream))
      if(!Object.ReferenceEquals(exp,RuleSymbols.CallXOperator))
       result = BuildRecordResult(env.adjoin((Frame)aux.getHead()),globals);
      else
       result = aux.flatmap(new GenericInternalFunction(this,2,new object[]{globals}));
     break;
    case 1:
     aux = CheckSingleFunctorArgument(args,env,globals);
     if (!Object.ReferenceEquals(aux,KStream.theEmptyStream))
      if(!Object.ReferenceEquals(exp,RuleSymbols.CallXOperator))
       result = LookupFirstItem(env.adjoin((Frame)aux.getHead()),globals);
      else
       result = aux.flatmap(new GenericInternalFunction(this,1,new object[]{globals}));
     break;
    case 0:
     aux = BindAllFromStart(args,env,globals);
     if (!Object.ReferenceEquals(aux,KStream.theEmptyStream))
      if(!Object.ReferenceEquals(exp,RuleSymbols.CallXOperator))
       result = ConstantResult(env.adjoin((Frame)aux.getHead()),globals);
      else
       result = aux.flatmap(new GenericInternalFunction(this,0,new object[]{globals}));
     break;
   }
   // The failure test is by reference, so only the shared theEmptyStream instance counts as no
   // match.
   if (Object.ReferenceEquals(aux,KStream.theEmptyStream))
    if (Object.ReferenceEquals(exp,RuleSymbols.CallXOperator))
     result = KStream.theEmptyStream;
    else
     if (exp is SymbolAtom)
      result = exp;
     else
      throw new OutOfTheLanguageException(exp);
   return result;
  }
 }
}
