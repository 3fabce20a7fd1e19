/*
 * Implements a family of interpreter closures. The closure id given at construction picks the
 * behaviour: apply binds the expected argument into a new frame and runs one body in the adjoined
 * environment. Two bodies test a handle against the StarSt object. They chain null-p checks
 * through ifinternalfunction branch labels that call back into ifmethod and end in TRUE or FALSE
 * constants. A UserThrownKablokException raised while building their result stream is passed to a
 * catch closure of this class with id 1 or 4, whose bodies return FALSE. Because streams are lazy,
 * InterleaveHead and InterleaveTail go back through call via a GenericPromise, so each later tail
 * is forced under the same handler.
 */
#pragma warning disable 109
using Zenletia.Kablok.Runtime;using Zenletia.Kablok.Runtime.evaluator;using Zenletia.Kablok.Runtime.evaluator.environments;using Zenletia.Kablok.Runtime.evaluator.streams;using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;using Zenletia.Kablok.Runtime.parser;using Zenletia.Kablok.Runtime.parser.sexpressions;using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;using Zenletia.Kablok.Runtime.parser.sexpressions.normalatoms;using Zenletia.Kablok.Runtime.parser.sexpressions.quantifiedatoms;using Zenletia.Kablok.Runtime.utils;using Zenletia.Kablok;using Zenletia.Kablok.CLRInterop;
using System;using System.Collections.Generic;
namespace Zenletia.PHPCA.Closures7 {
  [Serializable]
  public class ProtectedClosureAtom:ClosureAtom{
    /// <summary>
    /// Branch targets for the ifinternalfunction objects built in this class. The two labels given
    /// to one ifinternalfunction name its two outcomes, and each case yields either a constant or a
    /// further test stream.
    /// </summary>
    public override Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Flowable result = null;
      switch(label){
        case 1603:
          // Tests with null-p the lookup of the value got by applying SegmentReverse and then
          // SegmentFirst to Handle. The first flatmap turns that test into TRUE or FALSE
          // (1593/1594); the second branches on it, giving FALSE (1595) or the class test of label
          // 1596.
          result = env.lookupVariable(PredefinedSymbols.NullP).apply(MUtils.the_sexecuting(PredefinedSymbols.LookupVariable,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.SegmentFirst).apply(env.lookupVariable(PredefinedSymbols.SegmentReverse).apply(env.lookupVariable(PredefinedSymbols.Handle).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(1594,1593,this,env,globals)).flatmap(new ifinternalfunction(1596,1595,this,env,globals));
          break;
        case 1604:
          // Asks is-builtin-p of Handle with MethodName appended as a further element. One outcome
          // is FALSE (1602); the other is the lookup test of label 1601.
          result = MUtils.the_sexecuting(PredefinedSymbols.IsBuiltinP,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).crossAppend(env.lookupVariable(PredefinedSymbols.MethodName).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(1602,1601,this,env,globals));
          break;
        case 1601:
          // Same two-step pattern as 1603, but the lookup uses the whole Handle. The outcome is
          // FALSE (1599) or the get-function test of label 1600.
          result = env.lookupVariable(PredefinedSymbols.NullP).apply(MUtils.the_sexecuting(PredefinedSymbols.LookupVariable,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(1598,1597,this,env,globals)).flatmap(new ifinternalfunction(1600,1599,this,env,globals));
          break;
        case 1602:
          result = Globals.FALSE;
          break;
        case 1599:
          result = Globals.FALSE;
          break;
        case 1600:
          // Null-p of get-function on Handle; its stream is the final answer for this branch.
          result = env.lookupVariable(PredefinedSymbols.NullP).apply(MUtils.the_sexecuting(PredefinedSymbols.GetFunction,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
          break;
        case 1597:
          result = Globals.TRUE;
          break;
        case 1598:
          result = Globals.FALSE;
          break;
        case 1595:
          result = Globals.FALSE;
          break;
        case 1596:
          // Null-p of get-class on the same value that label 1603 derived from Handle.
          result = env.lookupVariable(PredefinedSymbols.NullP).apply(MUtils.the_sexecuting(PredefinedSymbols.GetClass,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.SegmentFirst).apply(env.lookupVariable(PredefinedSymbols.SegmentReverse).apply(env.lookupVariable(PredefinedSymbols.Handle).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
          break;
        case 1593:
          result = Globals.TRUE;
          break;
        case 1594:
          result = Globals.FALSE;
          break;
        case 1591:
          result = Globals.TRUE;
          break;
        case 1592:
          result = Globals.FALSE;
          break;
      }return result;
    }
    /// <summary>
    /// Accepts exactly one argument and binds it to Handle. For args (h) it yields the frame
    /// {Handle: h}; for () or (a b) it yields theEmptyStream, which apply treats as a failed match.
    /// </summary>
    public Flowable BindValueArgument(Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Frame result = PairFrame.nil;
      if(exp!=Compound.nil && exp.cdr==Compound.nil){
        result = result.addBinding(new Binding(PredefinedSymbols.Handle,exp.car));
        return result;
      }else return KStream.theEmptyStream;
    }
    public Flowable EvaluateProtectedEntry(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals)=>EvaluateProtected(env,globals);
    public Flowable HandleUserThrow(UserThrownKablokException c,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      // Only a throw whose type equals the quoted NotFound symbol is handled; any other thrown
      // type propagates unchanged.
      if((object)MatchQuotedSymbol(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)throw c;
      // Recovery runs catch closure id 4, which binds the thrown value to X and returns FALSE,
      // then hands the exception to KCatchInternalFunction.
      return new ProtectedClosureAtom(4,env,globals).flatmap(new KCatchInternalFunction(c,globals));
    }
    public Flowable BindTestArgument(Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Frame result = PairFrame.nil;
      if(exp!=Compound.nil && exp.cdr==Compound.nil){
        result = result.addBinding(new Binding(PredefinedSymbols.X,exp.car));
        return result;
      }else return KStream.theEmptyStream;
    }
    public Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals)=>Globals.FALSE;
    /// <summary>
    /// An empty or single-element stream is returned as is. Otherwise the head is interleaved with
    /// a promise for the rest, so the rest is forced only on demand.
    /// </summary>
    public Flowable InterleaveTail(Flowable result,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      if(result==KStream.theEmptyStream || result.isSingletonStream())return result;else{
        var head = result.getHead();
        ProtectedClosureAtom self = this;
        int label = 1;
        // Layout read back by call: state[0] is the stream whose tail is still pending, state[1]
        // the environment, state[2] the globals.
        object[] state = new object[]{result,env,globals};
         return head.interleave(new GenericPromise(self,label,state));
      }
    }
    /// <summary>
    /// The try covers only building the first part of the stream. Later tails are forced through
    /// call label 1, which repeats the same catch.
    /// </summary>
    public Flowable EvaluateProtected(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Flowable stream = null;Flowable outcome = null;
      try{
        // Tests whether SegmentLength of Handle equals 1. Labels 1604 and 1603 are the two
        // outcomes.
        stream = ((env.lookupVariable(PredefinedSymbols.EqualSign).apply(env.lookupVariable(PredefinedSymbols.SegmentLength).apply(env.lookupVariable(PredefinedSymbols.Handle).crossCons(Compound.nil),null,globals).crossCons(((Sexp)WellKnownAtoms.OneInteger).crossCons(Compound.nil)),null,globals)).flatmap(new ifinternalfunction(1604,1603,this,env,globals)));
      }catch(UserThrownKablokException c){
        outcome = HandleUserThrow(c,env,globals);
      }
      // A non-null outcome means a throw was recovered. The recovery stream is then returned
      // without wrapping; otherwise the normal stream is wrapped for lazy, protected traversal.
      if(outcome==null)outcome=InterleaveTail(stream,env,globals);
      return outcome;
    }
    public Flowable MatchQuotedSymbol(Sexp exp,Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Flowable result = null;
      // Matches only the quoted NotFound symbol. On a match it returns the caller's frame
      // unchanged; any other value gives theEmptyStream.
      if(!exp.equalp(new QuotedAtom(PredefinedSymbols.NotFound)))return KStream.theEmptyStream;else
      {
        result = cframe;
        return result;
      }
    }
    public Flowable BindNoArguments(Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Frame result = PairFrame.nil;
      // Despite binding nothing, this requires exactly one argument equal to ZeroInteger. Args (0)
      // gives the empty frame; (), (1) or (0 0) give theEmptyStream.
      if(exp!=Compound.nil && exp.cdr==Compound.nil && exp.car.equalp(WellKnownAtoms.ZeroInteger))return result;else return KStream.theEmptyStream;
    }
    public Flowable ForceAllSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Flowable writeDebug = env.lookupVariable(PredefinedSymbols.WriteDebug);
      Compound message;

      // The message compound is built once and cached in the shared WellKnownAtoms.EmptyCompound5
      // field; later calls reuse the cached object.
      if (WellKnownAtoms.EmptyCompound5!= null) message = WellKnownAtoms.EmptyCompound5;
      else
      {
        message = new Compound(WellKnownAtoms.IsClassZeroString, Compound.nil);
        WellKnownAtoms.EmptyCompound5= message;
      }

      (writeDebug.apply(message, null,globals)).forceAllSolutions();
      // The write-debug stream is forced fully, so its effects happen before FALSE is returned
      // even though its results are discarded.
      return Globals.FALSE;
    }
    public Flowable BindFirstArgument(Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Frame result = PairFrame.nil;
      if(exp!=Compound.nil && exp.cdr==Compound.nil){
        result = result.addBinding(new Binding(PredefinedSymbols.Handle,exp.car));
        return result;
      }else return KStream.theEmptyStream;
    }
    public Flowable EvaluateDispatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals)=>EvaluateWithRecovery(env,globals);
    public Flowable RecoverFromThrow(UserThrownKablokException c,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      // The throw is rethrown only if AddBindingFrame returns theEmptyStream. Otherwise catch
      // closure id 1 binds the thrown value to Error and returns FALSE.
      if((object)AddBindingFrame(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)throw c;
      return new ProtectedClosureAtom(1,env,globals).flatmap(new KCatchInternalFunction(c,globals));
    }
    public Flowable BindThirdArgument(Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Frame result = PairFrame.nil;
      if(exp!=Compound.nil && exp.cdr==Compound.nil){
        result = result.addBinding(new Binding(PredefinedSymbols.Error,exp.car));
        return result;
      }else return KStream.theEmptyStream;
    }
    public Flowable ReturnFalseOutcome(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals)=>Globals.FALSE;
    /// <summary>
    /// Same as InterleaveTail, but the promise uses label 0, so later tails are recovered through
    /// RecoverFromThrow instead of HandleUserThrow.
    /// </summary>
    public Flowable InterleaveHead(Flowable result,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      if(result==KStream.theEmptyStream || result.isSingletonStream())return result;else{
        var head = result.getHead();
        ProtectedClosureAtom self = this;
        int label = 0;
        object[] state = new object[]{result,env,globals};
         return head.interleave(new GenericPromise(self,label,state));
      }
    }
    public Flowable EvaluateWithRecovery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Flowable stream = null;Flowable outcome = null;
      try{
        // Applies Handle to StCompleteName, passes the result to get-class on StarSt, then tests
        // it with null-p. Labels 1591 and 1592 turn the test into TRUE or FALSE.
        stream = env.lookupVariable(PredefinedSymbols.NullP).apply(MUtils.the_sexecuting(PredefinedSymbols.GetClass,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StCompleteName).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(1592,1591,this,env,globals));
      }catch(UserThrownKablokException c){
        outcome = RecoverFromThrow(c,env,globals);
      }
      // The recovery stream, when present, is returned unwrapped; only the normal stream gets lazy
      // protected interleaving.
      if(outcome==null)outcome=InterleaveHead(stream,env,globals);
      return outcome;
    }
    public Flowable AddBindingFrame(Sexp exp,Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals){
      Flowable result = null;
      // Binds the thrown exception's type to E in a copy of the given frame; the caller passes the
      // empty frame.
      cframe=cframe.addBinding(new Binding(PredefinedSymbols.E,exp));
      result = cframe;
      return result;
    }
    /// <summary>
    /// Resumes a deferred tail created by InterleaveHead (label 0) or InterleaveTail (label 1). It
    /// forces the stored stream's tail under the matching handler and wraps the rest again, so
    /// protection extends one element at a time.
    /// </summary>
    public override Flowable call(int label,object[] state,Sexp arg){
      Flowable result = null;
      switch(label){
        case 0:
          Flowable headRest = null;Flowable headOutcome = null;
          try{
            // Forcing the tail may evaluate further code, so a user throw can surface here rather
            // than in EvaluateWithRecovery.
            headRest = ((Flowable)state[0]).tail();
          }catch(UserThrownKablokException c){
            headOutcome = RecoverFromThrow(c,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Globals)state[2]);
          }
          if(headOutcome==null)headOutcome=InterleaveHead(headRest,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Globals)state[2]);
          result = headOutcome;
          break;
        case 1:
          Flowable tailRest = null;Flowable tailOutcome = null;
          try{
            tailRest = ((Flowable)state[0]).tail();
          }catch(UserThrownKablokException c){
            tailOutcome = HandleUserThrow(c,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Globals)state[2]);
          }
          // Each resumed tail is wrapped again, which keeps the remaining elements deferred and
          // protected.
          if(tailOutcome==null)tailOutcome=InterleaveTail(tailRest,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Globals)state[2]);
          result = tailOutcome;
          break;
      }return result;
    }
    /// <summary>
    /// Selects which argument binder and body apply runs: 0 and 3 test a handle, 1 and 4 are catch
    /// bodies, and 2 writes a debug message.
    /// </summary>
    private int closureid=0;
    public ProtectedClosureAtom(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Globals globals):base(env) => closureid = cid;
    public override Flowable apply(Compound args,Flowable exp,Globals globals){
      Flowable result=null;
      Flowable tmp=null;
      // For a closureid outside 0–4 no case runs, tmp stays null, and apply returns null.
      switch(closureid){
        case 4:
        {
          tmp= BindTestArgument(args,env,globals);
          // The binder's frame is the head of its returned stream; the body runs in env extended
          // by that frame.
          if(tmp!=KStream.theEmptyStream)
            result = ReturnFalse(env.adjoin((Frame)tmp.getHead()),globals);
            break;
        }
        case 1:
        {
          tmp= BindThirdArgument(args,env,globals);
          if(tmp!=KStream.theEmptyStream)
            result = ReturnFalseOutcome(env.adjoin((Frame)tmp.getHead()),globals);
            break;
        }
        case 3:
        {
          tmp= BindValueArgument(args,env,globals);
          if(tmp!=KStream.theEmptyStream)
            result = EvaluateProtectedEntry(env.adjoin((Frame)tmp.getHead()),globals);
            break;
        }
        case 2:
        {
          tmp= BindNoArguments(args,env,globals);
          if(tmp!=KStream.theEmptyStream)
            result = ForceAllSolutions(env.adjoin((Frame)tmp.getHead()),globals);
            break;
        }
        case 0:
        {
          tmp= BindFirstArgument(args,env,globals);
          if(tmp!=KStream.theEmptyStream)
            result = EvaluateDispatch(env.adjoin((Frame)tmp.getHead()),globals);
            break;
        }
      }
      // A failed argument match gives an empty stream when called through CallXOperator. A symbol
      // expression is returned as the result. Any other expression raises
      // OutOfTheLanguageException.
      if (tmp==KStream.theEmptyStream) {
        if (exp == PredefinedSymbols.CallXOperator)
            result = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
            result = exp;
        else throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
  }
}
