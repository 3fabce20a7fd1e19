/*
 * Implements four control forms in one closure type: the id given at construction picks which
 * matcher checks the argument list and which body then runs in env extended by the matched frame.
 * Matchers return KStream.theEmptyStream or frames binding z12761, sometimes also m2614. Bodies
 * look names up in that extended environment and call stored values through apply and
 * MUtils.the_sexecuting. Where several frames can result, continuations go to flatmap, interleave
 * or a promise as labelled GenericInternalFunction or GenericPromise objects, and the runtime
 * calls back into call. Each state array's layout must match the casts in its call case.
 */
using System;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher.arm;

namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class ControlFormClosure: ClosureAtom
    {
	/// <summary>
	/// globals is accepted but not kept; env goes to the base and cid selects the case in apply.
	/// </summary>
	public ControlFormClosure(int cid,Environment env,Globals globals):base(env)
	{
		this.closureid = cid;
	}

	/// <summary>
	/// Ids 0 to 3 have cases in apply; any other id leaves x null, so apply returns null.
	/// </summary>
	private int closureid=0;
	

	/// <summary>
	/// A match runs the body with env adjoined by the first frame. In cases 2 and 3, when exp is
	/// KnownSymbols.z12789, every frame is run through flatmap instead. With no match, z12789 gives
	/// the empty stream, a SymbolAtom exp is returned as is, and any other exp throws
	/// OutOfTheLanguageException.
	/// </summary>
	public override Flowable apply(Compound args,Flowable exp,Globals globals)
	{                
		Flowable  result= null;
                Flowable  x= null;
		switch (closureid)
		{
			case (3):
				x = this.EvaluateSingleGoal
				  (
				   args
				  ,env
				  ,globals
				  );
				if (x != KStream.theEmptyStream)
			        {
					// Any exp other than z12789 uses only the head frame, so later results from
					// the matcher are dropped.
					if (exp != KnownSymbols.z12789)
					{
						result = this.RunSecondaryGoal
							(
							 env.adjoin(
								(Frame)x.getHead()
							)
							,globals
							);
					}
					else
					{
						// Label 4 in call adjoins each result's head frame and runs
						// RunSecondaryGoal, so every match contributes.
						result = x.flatmap(
							new GenericInternalFunction(this, 4, new Object[]{ globals }));
					}
				}
				break;
			case (2):
				x = this.StartSingleArgMatch
				  (
				   args
				  ,env
				  ,globals
				  );
				if (x != KStream.theEmptyStream)
			        {
					if (exp != KnownSymbols.z12789)
					{
						result = this.DefineAndRunCollection
							(
							 env.adjoin(
								(Frame)x.getHead()
							)
							,globals
							);
					}
					else
					{
						result = x.flatmap(
							new GenericInternalFunction(this, 2, new Object[]{ globals }));
					}
				}
				break;
			case (1):
				x = this.MatchTypedAtom
				  (
				   args
				  ,env
				  ,globals
				  );
				// Cases 1 and 0 ignore exp: their matchers yield at most one frame, so the head is
				// the whole result.
				if (x != KStream.theEmptyStream)
			        {
						result = this.RunFunctorAndApply
							(
							 env.adjoin(
								(Frame)x.getHead()
							)
							,globals
							);
				}
				break;
			case (0):
				x = this.MatchTypedSingleton
				  (
				   args
				  ,env
				  ,globals
				  );
				if (x != KStream.theEmptyStream)
			        {
						result = this.DefineAndRunSequence
							(
							 env.adjoin(
								(Frame)x.getHead()
							)
							,globals
							);
				}
				break;
		}
		// After a matching case x is not empty, so the body's result is kept.
		if (x == KStream.theEmptyStream)
		{
			if (exp == KnownSymbols.z12789)
			{
				result = KStream.theEmptyStream;
			}
			else
			{
				if (exp is SymbolAtom)
				{
					result = exp;
				}
				else
				{
					throw new OutOfTheLanguageException(exp);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// arg is the stream element being processed; label 0, a promise, does not read it.
	/// </summary>
	public override Flowable call(int label,Object[] state,Sexp arg)
	{
		Flowable result = null;
		switch (label) 
		{
			// Deferred second alternative of InterleaveMatches; state is {exp, prefix frame, env,
			// globals}.
			case 0:
				result =
	  TryFunctorMatch((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
	break;
			// From ChainMatches: arg is one frame from InterleaveMatches, and the whole expression
			// from state[0] is bound to z12761 in it.
			case 1:
				result =
	  AddExpressionBinding(((Sexp)state[0]), ((Frame)(Frame)arg), (Environment)state[1], (Globals)state[2]);
	break;
			case 2:
				// The adjoined environment is stored in the static InternalFunction.addjoinresult
				// and read back at once; state is {globals} as built in apply.
				InternalFunction.addjoinresult = env.adjoin(((Frame)(Frame)arg.getHead()));
				result =
	  DefineAndRunCollection(InternalFunction.addjoinresult, (Globals)state[0]);
	break;
			case 3:
				// Filter for ContinueIfMatched: a value other than Globals.FALSE yields the match
				// frame in state[0], FALSE yields nothing. Values a, FALSE, b give the frame
				// twice.
				if (arg != Globals.FALSE)
				result = (Flowable)state[0];
				else
				return KStream.theEmptyStream;
	break;
			case 4:
				InternalFunction.addjoinresult = env.adjoin(((Frame)(Frame)arg.getHead()));
				result =
	  RunSecondaryGoal(InternalFunction.addjoinresult, (Globals)state[0]);
	break;
		}
		return result;
	}

/// <summary>
/// Matcher for case 3: args (e) go on with e, while () or (e f) give the empty stream.
/// </summary>
public Flowable EvaluateSingleGoal(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil)
    return ContinueIfMatched
      (
       BindUnmatchedExpression(exp.car, cframe, env, globals)
      ,env
      ,globals
      );
  else
    return KStream.theEmptyStream;
}

/// <summary>
/// Adjoins the frame, runs InvokeStoredSolver on the bound expression, and keeps matchresult only
/// where that answers something other than Globals.FALSE.
/// </summary>
public Flowable ContinueIfMatched(Flowable matchresult, Environment env, Globals globals)
{
  if (matchresult == KStream.theEmptyStream)
    return KStream.theEmptyStream;
  else
    {
      Flowable result = null;
      result = InvokeStoredSolver
          (
           env.adjoin((Frame)matchresult)
          ,globals
          );
      // A singleton answer is tested directly. A longer stream is filtered element by element via
      // label 3, so matchresult can appear once per non-FALSE answer.
      if (result == KStream.theEmptyStream)
	result = KStream.theEmptyStream;
      else if (result.isSingletonStream())
	if (result != Globals.FALSE)
	result = matchresult;
	else
	result = KStream.theEmptyStream;
      else
	result = result
	    .flatmap(
		new GenericInternalFunction(this,3,new Object[]{ matchresult }));
      return result;
    }
}

/// <summary>
/// Applies z12713's value to a one-element list holding z12761's value, passing null as the
/// expression.
/// </summary>
public Flowable InvokeStoredSolver(Environment env, Globals globals) =>
    env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals) ;

/// <summary>
/// A negative pattern: a z12627 form with exactly one argument makes the match fail. Any other exp
/// is bound to z12761.
/// </summary>
public Flowable BindUnmatchedExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if (MatchFunctorTail(exp, cframe, env, globals) !=
		  KStream.theEmptyStream)
	return KStream.theEmptyStream;
  else
    {
      cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
      return cframe;
    }
}

/// <summary>
/// A non-null result from wfeFunctorCheckExpression is cast to Compound and its cdr is the argument
/// list; null means no match.
/// </summary>
public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627))!=null)
    return RequireSingleArgument
        (
         ((Compound)exp).cdr
        ,cframe
        ,env
        ,globals
        );
    else return KStream.theEmptyStream;
}

/// <summary>
/// Returns cframe unchanged only for a list of exactly one element.
/// </summary>
public Flowable RequireSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals)
{
  if (exp != Compound.nil && exp.cdr == Compound.nil)
    return cframe;
  else
    return KStream.theEmptyStream;
}

/// <summary>
/// Body for case 3: calls what MUtils.the_sexecuting returns for m2756 and m2644's value, with
/// z12761's value as the single argument.
/// </summary>
public Flowable RunSecondaryGoal(Environment env, Globals globals) =>
    MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals) ;

/// <summary>
/// Matcher for case 2: exactly one argument, then ChainMatches yields every frame for it.
/// </summary>
public Flowable StartSingleArgMatch(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil; 
  if (exp != Compound.nil && exp.cdr == Compound.nil)
    return ChainMatches
        (
         exp.car
        ,cframe
        ,env
        ,globals
        );
  else
    return KStream.theEmptyStream;
}

/// <summary>
/// Label 1 adds z12761, bound to the whole expression, to each frame from InterleaveMatches.
/// </summary>
public Flowable ChainMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  Flowable x = InterleaveMatches(exp, cframe, env, globals);
	return
	x
	.flatmap(
		new GenericInternalFunction(this, 1,new Object[]{exp, env, globals}));
}

public Flowable AddExpressionBinding(Sexp exp, Frame cframe, Environment env, Globals globals)
{
      cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
      return cframe;
}

/// <summary>
/// Tries the z12617 and z12621 forms of exp, both from the same starting frame. The GenericPromise
/// delays the z12621 attempt until interleave needs it.
/// </summary>
public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
{
	Frame prefix = cframe;
	Flowable x = CheckFunctorForSegment(exp, cframe, env, globals);
	return
	x
	.interleave(
		new GenericPromise(this,0,new Object[]{exp, prefix, env, globals}));
}

public Flowable TryFunctorMatch(Sexp exp, Frame cframe, Environment env, Globals globals) =>
  CheckFunctorAndMatchTail(exp, cframe, env, globals);

public Flowable CheckFunctorAndMatchTail(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621))!=null)
    return MatchArgumentList
        (
         ((Compound)exp).cdr
        ,cframe
        ,env
        ,globals
        );
    else return KStream.theEmptyStream;
}

public Flowable MatchArgumentList(Compound exp, Frame cframe, Environment env, Globals globals) =>
  BindSegmentList
    (
     exp
    ,exp
    ,cframe
    ,env
    ,globals
    );

/// <summary>
/// Binds m2614 to a SegmentAtom built from the whole argument list and Compound.nil. (z12621 a b)
/// binds it to the segment from (a b).
/// </summary>
public Flowable BindSegmentList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) =>
    cframe = cframe.addBinding(new Binding(KnownSymbols.m2614,  new SegmentAtom(exp, Compound.nil))) ;

/// <summary>
/// Same binding as CheckFunctorAndMatchTail, but for the z12617 form.
/// </summary>
public Flowable CheckFunctorForSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617))!=null)
    return MatchSegmentTail
        (
         ((Compound)exp).cdr
        ,cframe
        ,env
        ,globals
        );
    else return KStream.theEmptyStream;
}

public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals) =>
  BindSegmentAtom
    (
     exp
    ,exp
    ,cframe
    ,env
    ,globals
    );

public Flowable BindSegmentAtom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) =>
    cframe = cframe.addBinding(new Binding(KnownSymbols.m2614,  new SegmentAtom(exp, Compound.nil))) ;

/// <summary>
/// Body for case 2. m2772 is defined first because the next call looks it up. forceAllSolutions
/// finishes each call before the next starts.
/// </summary>
public Flowable DefineAndRunCollection(Environment env, Globals globals)
{
  ((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
  // Applies m2760's value to (m2772's value, z12761's value). Its result is forced and then
  // discarded.
  env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
  return env.lookupVariable(KnownSymbols.m2772);
}

/// <summary>
/// Matcher for case 1: one argument that AMHelper.isType accepts for z12765, bound to z12761.
/// </summary>
public Flowable MatchTypedAtom(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil; 
  if (exp != Compound.nil && exp.cdr == Compound.nil)
    if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
        cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
    else
        return KStream.theEmptyStream;
  else
    return KStream.theEmptyStream;
  return cframe;
}

/// <summary>
/// Body for case 1: applies z12617's value to (m2644's value, z12761's value). It then calls, with
/// no arguments, what MUtils.the_sexecuting returns for m2678 and that result.
/// </summary>
public Flowable RunFunctorAndApply(Environment env, Globals globals) =>
    MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals) ;

/// <summary>
/// Same test and binding as MatchTypedAtom, used by case 0.
/// </summary>
public Flowable MatchTypedSingleton(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil; 
  if (exp != Compound.nil && exp.cdr == Compound.nil)
    if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
        cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
    else
        return KStream.theEmptyStream;
  else
    return KStream.theEmptyStream;
  return cframe;
}

/// <summary>
/// Body for case 0: defines m2758 from z12759 called with no arguments, runs three forced calls
/// against it in order, and returns m2758's value.
/// </summary>
public Flowable DefineAndRunSequence(Environment env, Globals globals)
{
  ((Sexp)env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil, null, globals))).forceAllSolutions();
  MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).forceAllSolutions();
  env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
  // The m2690 callable of z12761's value runs with no arguments. Its result becomes the single
  // argument of m2758's z12693 callable.
  MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
  return env.lookupVariable(KnownSymbols.m2758);
}
  }
}
