/*
 * Rewrites one element of an argument list, in four variants chosen by the closure id
 * (conjunction, disjunction, choice, recursion) that differ only in their label numbers and in the
 * function that receives the rebuilt list. Each Run method walks the list one position at a time
 * and tries to match the element there against a compound whose first item equals
 * PatternSymbols.z123477. A match yields a frame binding SegmentKey to the prefix before the
 * element, HeadKey to its first item, RestSegmentKey to its remaining items and TailSegmentKey to
 * the list after it. The matching Build method rebuilds the list from those bindings and hands it
 * to a function looked up in the environment. Lazy steps go through GenericPromise and
 * GenericInternalFunction, which carry an integer label and a state array back into call, so each
 * label there must agree with the state array built where it is created.
 */
using System;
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

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
  /// <summary>
  /// Runs against the environment inherited from ClosureAtom, which call and apply both read as
  /// env; the integer id given at construction selects which variant apply runs.
  /// </summary>
  [Serializable]
  public class GoalClosure : ClosureAtom
  {
    public Flowable
    RunConjunction
      (Compound
       exp,
       Environment
       env,
       Globals globals)
    {
      // Matching starts from an empty frame, and the whole list is passed twice: once as the
      // position to try and once as the start of the prefix segment.
      Frame cframe=PairFrame.nil;
      return RunConjunctionFrom
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    /// <summary>
    /// Tries each position from exp onward and returns the first non-empty stream, interleaved with
    /// a promise (label 10) that resumes at the next position. For example, with list (a b c) where
    /// only b is a compound led by z123477, position (a b c) fails on a, the prefix grows to (a),
    /// and b matches with TailSegmentKey bound to (c). The promise later resumes at (c) with the
    /// prefix (a b). When no position matches, the result is KStream.theEmptyStream.
    /// </summary>
    public Flowable
    RunConjunctionFrom
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      // The incoming frame is kept so that the resumed call starts from a frame without this
      // call's SegmentKey binding, and SegmentKey is bound only once per frame.
      Frame lframe=cframe;
      Flowable result=null;
      // The prefix runs from iseg up to exp, so it is empty on the first try.
      SegmentAtom fseg=new SegmentAtom(iseg,exp);
      cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,fseg));
      while(exp!=Compound.nil)
	{
	  // A position counts as matched as soon as its stream differs from KStream.theEmptyStream, so
	  // later positions are reached only through the promise.
	  if((result=EvaluateGoalSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
	    return result.interleave(new GenericPromise((DelayedCallInterface)this,10,new Object[]{exp,iseg,lframe,env,globals}));
	  exp=exp.cdr;
	  // setEnd changes the same SegmentAtom object that was passed to the SegmentKey binding, so
	  // the prefix grows by one element without building a new frame.
	  fseg.setEnd(exp);
	} // while
      // exp is Compound.nil here, and EvaluateGoalSequence returns KStream.theEmptyStream for it.
      return EvaluateGoalSequence(exp,cframe,env,globals);
    }
    /// <summary>
    /// Matches only the element at exp.car; the flatmap hands each resulting frame to label 9,
    /// whose state holds exp.cdr, so TailSegmentKey gets the list after the matched element.
    /// </summary>
    public Flowable
    EvaluateGoalSequence
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	return EvaluateGoal(exp.car,cframe,env,globals).flatmap
	  (
	   new GenericInternalFunction
	     ((DelayedCallInterface)this,9,new Object[]{exp.cdr,env,globals})
	   );
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// The tail runs from exp to Compound.nil, which means everything after the matched element.
    /// </summary>
    public Flowable
    BindSegmentFrame
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>
      BindRemainderFrame(exp,exp,cframe,env,globals);
    /// <summary>
    /// The assignment's value, the frame extended with TailSegmentKey, is the result. The
    /// assignment itself changes only the local parameter.
    /// </summary>
    public Flowable
    BindRemainderFrame
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    /// <summary>
    /// wfeCheckExpression decides whether the element is usable. A null answer means no match, and
    /// any other value is treated as a Compound.
    /// </summary>
    public Flowable
    EvaluateGoal
      (Sexp
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateKeyedGoal
	  (
	   (Compound)exp,
	   cframe,
	   env,
	   globals);
      return KStream.theEmptyStream;
    }
    public Flowable
    EvaluateKeyedGoal
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	{
	  // The first item must equal z123477 either directly or as the expression inside a typed
	  // expression. Anything else, such as an atom in that place, gives the empty stream.
	  if(!exp.car.equalp(PatternSymbols.z123477)
	     && (!exp.car.typedExpressionp() ||
		 !exp.car.getExpression().equalp(PatternSymbols.z123477)))
	    return KStream.theEmptyStream;
	  // HeadKey holds the first item as it appears in the list, typed wrapper included, and Build
	  // later applies that value.
	  cframe=cframe.addBinding
	    (new Binding(PatternSymbols.HeadKey,exp.car));
	  exp=exp.cdr;
	} // if
      else
	return KStream.theEmptyStream;
      // exp now points past the first item, so the remainder bound next holds only the element's
      // own remaining items.
      return BindKeyedRemainder
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    /// <summary>
    /// RestSegmentKey covers the element's items after its first one, up to Compound.nil.
    /// </summary>
    public Flowable
    BindKeyedRemainder
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    /// <summary>
    /// Rebuilds the list and applies z123461 to it. The HeadKey value is applied to the
    /// RestSegmentKey items. Its result is crossCons'ed with Compound.nil and given to
    /// ConcatFunction. That result is crossCons'ed with the TailSegmentKey items, and the
    /// SegmentKey prefix is crossAppend'ed to it. With prefix (a), rest (x y) and tail (c), the
    /// head is applied to (x y), and the final list is built from (a), that result and (c). The
    /// environment must already hold all four keys, as env.adjoin of a match frame provides.
    /// </summary>
    public Flowable
    BuildConjunctionResult
      (Environment
       env,
       Globals globals)
    =>env.lookupVariable(PatternSymbols.z123461).apply
	(env.lookupVariable(PatternSymbols.SegmentKey)
	 .crossAppend
	    (env.lookupVariable(PatternSymbols.ConcatFunction).apply
	       (env.lookupVariable(PatternSymbols.HeadKey).apply
		  (env.lookupVariable(PatternSymbols.RestSegmentKey)
		   .crossAppend(Compound.nil),null,globals).crossCons
		  (Compound.nil),null,globals).crossCons
	       (env.lookupVariable(PatternSymbols.TailSegmentKey)
		.crossAppend(Compound.nil))),null,globals);
    /// <summary>
    /// Same walk as RunConjunction, using labels 6, 7 and 8.
    /// </summary>
    public Flowable
    RunDisjunction
      (Compound
       exp,
       Environment
       env,
       Globals globals)
    {
      Frame cframe=PairFrame.nil;
      return RunDisjunctionFrom
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    /// <summary>
    /// Same stepping as RunConjunctionFrom, but its promise carries label 7 so that call resumes it
    /// here.
    /// </summary>
    public Flowable
    RunDisjunctionFrom
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      Frame lframe=cframe;
      Flowable result=null;
      SegmentAtom fseg=new SegmentAtom(iseg,exp);
      cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,fseg));
      while(exp!=Compound.nil)
	{
	  if((result=EvaluateDisjunctionGoals(exp,cframe,env,globals))!=KStream.theEmptyStream)
	    return result.interleave(new GenericPromise((DelayedCallInterface)this,7,new Object[]{exp,iseg,lframe,env,globals}));
	  exp=exp.cdr;
	  fseg.setEnd(exp);
	} // while
      return EvaluateDisjunctionGoals(exp,cframe,env,globals);
    }
    public Flowable
    EvaluateDisjunctionGoals
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	return EvaluateDisjunctionHead(exp.car,cframe,env,globals).flatmap
	  (
	   new GenericInternalFunction
	     ((DelayedCallInterface)this,6,new Object[]{exp.cdr,env,globals})
	   );
      return KStream.theEmptyStream;
    }
    public Flowable
    EvaluateDisjunctionTail
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>
      BindDisjunctionTail(exp,exp,cframe,env,globals);
    public Flowable
    BindDisjunctionTail
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    public Flowable
    EvaluateDisjunctionHead
      (Sexp
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateDisjunctionKeyed
	  (
	   (Compound)exp,
	   cframe,
	   env,
	   globals);
      return KStream.theEmptyStream;
    }
    public Flowable
    EvaluateDisjunctionKeyed
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	{
	  if(!exp.car.equalp(PatternSymbols.z123477)
	     && (!exp.car.typedExpressionp() ||
		 !exp.car.getExpression().equalp(PatternSymbols.z123477)))
	    return KStream.theEmptyStream;
	  cframe=cframe.addBinding
	    (new Binding(PatternSymbols.HeadKey,exp.car));
	  exp=exp.cdr;
	} // if
      else
	return KStream.theEmptyStream;
      return BindDisjunctionRemainder
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    public Flowable
    BindDisjunctionRemainder
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    /// <summary>
    /// Same rebuilding as BuildConjunctionResult, but the rebuilt list is passed to the value of
    /// z123465.
    /// </summary>
    public Flowable
    BuildDisjunctionResult
      (Environment
       env,
       Globals globals)
    =>env.lookupVariable(PatternSymbols.z123465).apply
	(env.lookupVariable(PatternSymbols.SegmentKey)
	 .crossAppend
	    (env.lookupVariable(PatternSymbols.ConcatFunction).apply
	       (env.lookupVariable(PatternSymbols.HeadKey).apply
		  (env.lookupVariable(PatternSymbols.RestSegmentKey)
		   .crossAppend(Compound.nil),null,globals).crossCons
		  (Compound.nil),null,globals).crossCons
	       (env.lookupVariable(PatternSymbols.TailSegmentKey)
		.crossAppend(Compound.nil))),null,globals);
    /// <summary>
    /// Choice variant, using labels 3, 4 and 5.
    /// </summary>
    public Flowable
    RunChoice
      (Compound
       exp,
       Environment
       env,
       Globals globals)
    {
      Frame cframe=PairFrame.nil;
      return RunChoiceFrom
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    public Flowable
    RunChoiceFrom
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      Frame lframe=cframe;
      Flowable result=null;
      SegmentAtom fseg=new SegmentAtom(iseg,exp);
      cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,fseg));
      while(exp!=Compound.nil)
	{
	  if((result=EvaluateChoiceGoals(exp,cframe,env,globals))!=KStream.theEmptyStream)
	    return result.interleave(new GenericPromise((DelayedCallInterface)this,4,new Object[]{exp,iseg,lframe,env,globals}));
	  exp=exp.cdr;
	  fseg.setEnd(exp);
	} // while
      return EvaluateChoiceGoals(exp,cframe,env,globals);
    }
    public Flowable
    EvaluateChoiceGoals
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	return EvaluateChoiceGoal(exp.car,cframe,env,globals).flatmap
	  (
	   new GenericInternalFunction
	     ((DelayedCallInterface)this,3,new Object[]{exp.cdr,env,globals})
	   );
      return KStream.theEmptyStream;
    }
    public Flowable
    BindChoiceFrame
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>
      BindChoiceRemainder(exp,exp,cframe,env,globals);
    public Flowable
    BindChoiceRemainder
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    public Flowable
    EvaluateChoiceGoal
      (Sexp
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateChoiceKeyed
	  (
	   (Compound)exp,
	   cframe,
	   env,
	   globals);
      return KStream.theEmptyStream;
    }
    public Flowable
    EvaluateChoiceKeyed
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	{
	  if(!exp.car.equalp(PatternSymbols.z123477)
	     && (!exp.car.typedExpressionp() ||
		 !exp.car.getExpression().equalp(PatternSymbols.z123477)))
	    return KStream.theEmptyStream;
	  cframe=cframe.addBinding
	    (new Binding(PatternSymbols.HeadKey,exp.car));
	  exp=exp.cdr;
	} // if
      else
	return KStream.theEmptyStream;
      return BindChoiceKeyedRemainder
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    public Flowable
    BindChoiceKeyedRemainder
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    /// <summary>
    /// Same rebuilding as BuildConjunctionResult, but the rebuilt list is passed to the value of
    /// m23464.
    /// </summary>
    public Flowable
    BuildChoiceResult
      (Environment
       env,
       Globals globals)
    =>env.lookupVariable(PatternSymbols.m23464).apply
	(env.lookupVariable(PatternSymbols.SegmentKey)
	 .crossAppend
	    (env.lookupVariable(PatternSymbols.ConcatFunction).apply
	       (env.lookupVariable(PatternSymbols.HeadKey).apply
		  (env.lookupVariable(PatternSymbols.RestSegmentKey)
		   .crossAppend(Compound.nil),null,globals).crossCons
		  (Compound.nil),null,globals).crossCons
	       (env.lookupVariable(PatternSymbols.TailSegmentKey)
		.crossAppend(Compound.nil))),null,globals);
    /// <summary>
    /// Recursion variant, using labels 0, 1 and 2.
    /// </summary>
    public Flowable
    RunRecursion
      (Compound
       exp,
       Environment
       env,
       Globals globals)
    {
      Frame cframe=PairFrame.nil;
      return RunRecursionFrom
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    public Flowable
    RunRecursionFrom
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      Frame lframe=cframe;
      Flowable result=null;
      SegmentAtom fseg=new SegmentAtom(iseg,exp);
      cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,fseg));
      while(exp!=Compound.nil)
	{
	  if((result=EvaluateRecursionGoals(exp,cframe,env,globals))!=KStream.theEmptyStream)
	    return result.interleave(new GenericPromise((DelayedCallInterface)this,1,new Object[]{exp,iseg,lframe,env,globals}));
	  exp=exp.cdr;
	  fseg.setEnd(exp);
	} // while
      return EvaluateRecursionGoals(exp,cframe,env,globals);
    }
    public Flowable
    EvaluateRecursionGoals
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	return EvaluateRecursionGoal(exp.car,cframe,env,globals).flatmap
	  (
	   new GenericInternalFunction
	     ((DelayedCallInterface)this,0,new Object[]{exp.cdr,env,globals})
	   );
      return KStream.theEmptyStream;
    }
    public Flowable
    BindRecursionFrame
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>
      BindRecursionRemainder(exp,exp,cframe,env,globals);
    public Flowable
    BindRecursionRemainder
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    public Flowable
    EvaluateRecursionGoal
      (Sexp
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateRecursionKeyed
	  (
	   (Compound)exp,
	   cframe,
	   env,
	   globals);
      return KStream.theEmptyStream;
    }
    public Flowable
    EvaluateRecursionKeyed
      (Compound
       exp,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    {
      if(exp!=Compound.nil)
	{
	  if(!exp.car.equalp(PatternSymbols.z123477)
	     && (!exp.car.typedExpressionp() ||
		 !exp.car.getExpression().equalp(PatternSymbols.z123477)))
	    return KStream.theEmptyStream;
	  cframe=cframe.addBinding
	    (new Binding(PatternSymbols.HeadKey,exp.car));
	  exp=exp.cdr;
	} // if
      else
	return KStream.theEmptyStream;
      return BindRecursionKeyedRemainder
	(exp,
	 exp,
	 cframe,
	 env,
	 globals);
    }
    public Flowable
    BindRecursionKeyedRemainder
      (Compound
       exp,
       Compound
       iseg,
       Frame
       cframe,
       Environment
       env,
       Globals globals)
    =>cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,
       Compound.nil)));
    /// <summary>
    /// Same rebuilding as BuildConjunctionResult, but the rebuilt list is passed to the value of
    /// z123467.
    /// </summary>
    public Flowable
    BuildRecursionResult
      (Environment
       env,
       Globals globals)
    =>env.lookupVariable(PatternSymbols.z123467).apply
	(env.lookupVariable(PatternSymbols.SegmentKey)
	 .crossAppend
	    (env.lookupVariable(PatternSymbols.ConcatFunction).apply
	       (env.lookupVariable(PatternSymbols.HeadKey).apply
		  (env.lookupVariable(PatternSymbols.RestSegmentKey)
		   .crossAppend(Compound.nil),null,globals).crossCons
		  (Compound.nil),null,globals).crossCons
	       (env.lookupVariable(PatternSymbols.TailSegmentKey)
		.crossAppend(Compound.nil))),null,globals);
    /// <summary>
    /// Selects the variant in apply: 3 conjunction, 2 disjunction, 1 choice, 0 recursion.
    /// </summary>
    private int
    closureid=0;
    public
    GoalClosure
      (int
       cid,
       Environment
       env,
       Globals globals)
      : base(env)
    {
      closureid=cid;
    }
    /// <summary>
    /// Resumes a delayed step by label. The state array layout is fixed by the place that created
    /// the label, and arg carries the value being mapped. A label outside 0 to 11 leaves result as
    /// null.
    /// </summary>
    public override Flowable
    call
      (int
       label,
       object[]
       state,
       Sexp
       arg)
    {
      Flowable result=null;
      switch(label)
	{
	// Labels 0, 3, 6 and 9 take a match frame in arg and add the TailSegmentKey binding; their
	// state is {rest of list, env, globals}.
	case 0:
	  result=BindRecursionFrame
	    (
	      (Compound)  state[0],
	      (Frame)  arg,
	      (Environment)  state[1],
	      (Globals)  state[2]
	     );
	  break;
	// Labels 1, 4, 7 and 10 resume the position walk. The state is {matched position, prefix
	// start, frame before SegmentKey, env, globals}, and the cdr moves the walk one element on.
	case 1:
	  result=RunRecursionFrom
	    (
	      ((Compound)  state[0]).cdr,
	      (Compound)  state[1],
	      (Frame)  state[2],
	      (Environment)  state[3],
	      (Globals)  state[4]
	     );
	  break;
	case 2:
	  // Labels 2, 5, 8 and 11 extend the closure's own environment with the frame at the head of
	  // arg. The result is also stored in the static InternalFunction.addjoinresult before Build
	  // reads it.
	  InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
	  result=BuildRecursionResult
	    (
	      InternalFunction.addjoinresult,
	      (Globals)  state[0]
	     );
	  break;
	case 3:
	  result=BindChoiceFrame
	    (
	      (Compound)  state[0],
	      (Frame)  arg,
	      (Environment)  state[1],
	      (Globals)  state[2]
	     );
	  break;
	case 4:
	  result=RunChoiceFrom
	    (
	      ((Compound)  state[0]).cdr,
	      (Compound)  state[1],
	      (Frame)  state[2],
	      (Environment)  state[3],
	      (Globals)  state[4]
	     );
	  break;
	case 5:
	  InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
	  result=BuildChoiceResult
	    (
	      InternalFunction.addjoinresult,
	      (Globals)  state[0]
	     );
	  break;
	case 6:
	  result=EvaluateDisjunctionTail
	    (
	      (Compound)  state[0],
	      (Frame)  arg,
	      (Environment)  state[1],
	      (Globals)  state[2]
	     );
	  break;
	case 7:
	  result=RunDisjunctionFrom
	    (
	      ((Compound)  state[0]).cdr,
	      (Compound)  state[1],
	      (Frame)  state[2],
	      (Environment)  state[3],
	      (Globals)  state[4]
	     );
	  break;
	case 8:
	  InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
	  result=BuildDisjunctionResult
	    (
	      InternalFunction.addjoinresult,
	      (Globals)  state[0]
	     );
	  break;
	case 9:
	  result=BindSegmentFrame
	    (
	      (Compound)  state[0],
	      (Frame)  arg,
	      (Environment)  state[1],
	      (Globals)  state[2]
	     );
	  break;
	case 10:
	  result=RunConjunctionFrom
	    (
	      ((Compound)  state[0]).cdr,
	      (Compound)  state[1],
	      (Frame)  state[2],
	      (Environment)  state[3],
	      (Globals)  state[4]
	     );
	  break;
	case 11:
	  InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
	  result=BuildConjunctionResult
	    (
	      InternalFunction.addjoinresult,
	      (Globals)  state[0]
	     );
	  break;
	}
      return result;
    }
    /// <summary>
    /// Runs the variant chosen by closureid over args. exp selects the mode. With
    /// PatternSymbols.TerminatorKey, every match frame is mapped through Build lazily. With any
    /// other value, only the first frame is built, eagerly, and exp is the fallback when nothing
    /// matches.
    /// </summary>
    public override Flowable
    apply
      (Compound
       args,
       Flowable
       exp,
       Globals
       globals)
    {
      Flowable result=null;
      Flowable fl=null;
      switch(closureid)
	{
	case 3:
	  fl=RunConjunction(args,env,globals);
	  // The emptiness check compares against the shared KStream.theEmptyStream object, the same
	  // one every helper here returns for no match.
	  if(fl!=KStream.theEmptyStream)
	    if(exp!=PatternSymbols.TerminatorKey)
	      result=BuildConjunctionResult(env.adjoin((Frame)fl.getHead()),globals);
	    else
	      result=fl.flatmap
		(new GenericInternalFunction
		    ((DelayedCallInterface)this,11,new Object[]{globals}));
	  break;
	case 2:
	  fl=RunDisjunction(args,env,globals);
	  if(fl!=KStream.theEmptyStream)
	    if(exp!=PatternSymbols.TerminatorKey)
	      result=BuildDisjunctionResult(env.adjoin((Frame)fl.getHead()),globals);
	    else
	      result=fl.flatmap
		(new GenericInternalFunction
		    ((DelayedCallInterface)this,8,new Object[]{globals}));
	  break;
	case 1:
	  fl=RunChoice(args,env,globals);
	  if(fl!=KStream.theEmptyStream)
	    if(exp!=PatternSymbols.TerminatorKey)
	      result=BuildChoiceResult(env.adjoin((Frame)fl.getHead()),globals);
	    else
	      result=fl.flatmap
		(new GenericInternalFunction
		    ((DelayedCallInterface)this,5,new Object[]{globals}));
	  break;
	case 0:
	  fl=RunRecursion(args,env,globals);
	  if(fl!=KStream.theEmptyStream)
	    if(exp!=PatternSymbols.TerminatorKey)
	      result=BuildRecursionResult(env.adjoin((Frame)fl.getHead()),globals);
	    else
	      result=fl.flatmap
		(new GenericInternalFunction
		    ((DelayedCallInterface)this,2,new Object[]{globals}));
	  break;
	} // switch
      // No match: in TerminatorKey mode the result is the empty stream. Otherwise exp is returned
      // unchanged if it is a SymbolAtom, and any other value raises OutOfTheLanguageException.
      if(fl==KStream.theEmptyStream)
	if(exp==PatternSymbols.TerminatorKey)
	  result=KStream.theEmptyStream;
	else
	  {
	    if(exp is SymbolAtom)
	      result=exp;
	    else
	      throw new OutOfTheLanguageException(exp);
	  }
      return result;
    }
  } // class
} // namespace
