/*
 * Computes a value for MyType from the key returned by GetTyperKey and that key's state in one
 * Scope argument, then returns it. apply binds the argument as Sco. SetUpAndEvaluate caches
 * several queries about the key as variables, then either rebinds MyType at once or first reduces
 * a chain of boolean tests that picks how to set it. Each stage of that chain is a flatmap whose
 * integer labels route back into ifmethod or call, so the case numbers in those switches must stay
 * in step with the labels passed to ifinternalfunction and GenericInternalFunction.
 * EvaluateClauses then classifies the head of MyType and returns it.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.strings;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.exceptions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.filters;
using Zenletia.Kablok.Runtime.parser.sexpressions.smartstring;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams.permutatorstream;
using Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.Closures6 {
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


/// <summary>
/// Only closure id 0 has a body; the env inherited from ClosureAtom holds every variable the stages
/// read.
/// </summary>
[Serializable]
public class IfClosure : ClosureAtom {
	/// <summary>
	/// Target of the ifinternalfunction stages, which name two of these cases each; cases 477 to
	/// 481 and 483/484 produce constant booleans, normalizing a tested value to TRUE or FALSE.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals) {
		Flowable __ = null;
		switch (label) {
		case 487:
			// Rebinds MyType to RestTag applied to VariantMarker and BangKeyword's result on
			// VariantMarker's Initial value, then passes TSelf and that value through LeftArrow
			// into Sco's AddBinding; case 485 is identical.
			__ = MUtils.the_sexecuting(WellKnownSymbols.AddBinding,env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.LeftArrow).apply(env.lookupVariable(WellKnownSymbols.TSelf).crossCons(env.setVariable(WellKnownSymbols.MyType,env.lookupVariable(WellKnownSymbols.RestTag).apply(env.lookupVariable(WellKnownSymbols.VariantMarker).crossCons(env.lookupVariable(WellKnownSymbols.BangKeyword).apply(MUtils.the_sexecuting(WellKnownSymbols.Initial,env.lookupVariable(WellKnownSymbols.VariantMarker)).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
			break;
		case 488:
			// ProcessingSub is normalized to a boolean, reduced by the or-chain starting at label
			// 4 (ReduceConditionStep3), and the outcome selects case 486 or 485.
			__ = env.lookupVariable(WellKnownSymbols.ProcessingSub).flatmap(new ifinternalfunction(484,483,this,env,globals)).flatmap(new GenericInternalFunction(this,4,new object[] { env, globals })).flatmap(new ifinternalfunction(486,485,this,env,globals));
			break;
		case 485:
			__ = MUtils.the_sexecuting(WellKnownSymbols.AddBinding,env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.LeftArrow).apply(env.lookupVariable(WellKnownSymbols.TSelf).crossCons(env.setVariable(WellKnownSymbols.MyType,env.lookupVariable(WellKnownSymbols.RestTag).apply(env.lookupVariable(WellKnownSymbols.VariantMarker).crossCons(env.lookupVariable(WellKnownSymbols.BangKeyword).apply(MUtils.the_sexecuting(WellKnownSymbols.Initial,env.lookupVariable(WellKnownSymbols.VariantMarker)).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
			break;
		case 486:
			// Takes MyType from what Sco reports as BoundTo for BoundKey instead of building a new
			// binding.
			__ = env.setVariable(WellKnownSymbols.MyType,MUtils.the_sexecuting(WellKnownSymbols.BoundTo,env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.BoundKey).crossCons(Compound.nil),null,globals));
			break;
		case 483:
			__ = Globals.TRUE;
			break;
		case 484:
			__ = Globals.FALSE;
			break;
		case 481:
			__ = Globals.FALSE;
			break;
		case 482:
			// Second half of the presence test: ParentBound is normalized through cases 477 and
			// 478.
			__ = env.lookupVariable(WellKnownSymbols.ParentBound).flatmap(new ifinternalfunction(478,477,this,env,globals));
			break;
		case 479:
			__ = Globals.TRUE;
			break;
		case 480:
			__ = Globals.FALSE;
			break;
		case 477:
			__ = Globals.TRUE;
			break;
		case 478:
			__ = Globals.FALSE;
			break;
		}
		return (__);
	}

	/// <summary>
	/// Succeeds only for exactly one argument of type Scope, returning a frame binding Sco to it;
	/// zero or several arguments, or a non-Scope one, give the empty stream, which apply treats as
	/// a failed match.
	/// </summary>
	public Flowable BindCondition(Compound exp,Environment env,Globals globals) {
		Frame vars=PairFrame.nil;
		if(exp!=Compound.nil&&exp.cdr==Compound.nil) {
			if(AMHelper.isType(WellKnownSymbols.Scope,exp.car,env,globals)) vars=vars.addBinding(new Binding(WellKnownSymbols.Sco,exp.car)); else return KStream.theEmptyStream; {
				return vars;
			}
		} else return KStream.theEmptyStream;
	}

	/// <summary>
	/// BoundKey is defined first because the four later queries all take it; ParentBound asks Sco's
	/// parent whether the key is locally bound. Every definition and the IsBound branch are forced
	/// with forceAllSolutions, so the values and MyType exist before EvaluateClauses reads MyType.
	/// </summary>
	public Flowable SetUpAndEvaluate(Environment env,Globals globals) {
		((Sexp)env.defineVariable(WellKnownSymbols.BoundKey,env.lookupVariable(WellKnownSymbols.GetTyperKey).apply(Compound.nil,null,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(WellKnownSymbols.IsBound,MUtils.the_sexecuting(WellKnownSymbols.IsBound,env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.BoundKey).crossCons(Compound.nil),null,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(WellKnownSymbols.LocalBound,MUtils.the_sexecuting(WellKnownSymbols.LocallyBound,env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.BoundKey).crossCons(Compound.nil),null,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(WellKnownSymbols.ParentBound,MUtils.theexecuting(new Compound(WellKnownSymbols.Parent,new Compound(WellKnownSymbols.LocallyBound,Compound.nil)),env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.BoundKey).crossCons(Compound.nil),null,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(WellKnownSymbols.IsGlobal,MUtils.the_sexecuting(WellKnownSymbols.IsGlobalVar,env.lookupVariable(WellKnownSymbols.Sco)).apply(env.lookupVariable(WellKnownSymbols.BoundKey).crossCons(Compound.nil),null,globals))).forceAllSolutions();
		env.lookupVariable(WellKnownSymbols.IsBound).flatmap(new ifinternalfunction(488,487,this,env,globals)).forceAllSolutions();
		return EvaluateClauses(env,globals);
	}

	/// <summary>
	/// Tests the head of MyType in a fixed order: TConstraint, Frame, TClass, an InstanceTag form,
	/// then fallback; only the first branch changes MyType.
	/// </summary>
	public Flowable EvaluateClauses(Environment env,Globals globals) {
		Sexp exp=env.lookupVariable(WellKnownSymbols.MyType).getHead();
		Flowable res=null;
		Frame frame=PairFrame.nil;
		if((res=MatchLeadingClause(exp,PairFrame.nil,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)res.getHead());
			// MyType becomes the the_sexecuting result for Dynamic on the current MyType, left
			// unapplied.
			return env.setVariable(WellKnownSymbols.MyType,MUtils.the_sexecuting(WellKnownSymbols.Dynamic,env.lookupVariable(WellKnownSymbols.MyType)));
		} else if((res=MatchPrimaryClause(exp,PairFrame.nil,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)res.getHead());
			return env.lookupVariable(WellKnownSymbols.MyType);
		} else if((res=MatchSecondaryClause(exp,PairFrame.nil,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)res.getHead());
			return env.lookupVariable(WellKnownSymbols.MyType);
		} else if((res=MatchElseClause(exp,frame,env,globals))!=KStream.theEmptyStream) {
			env=env.adjoin((Frame)res.getHead());
			return env.lookupVariable(WellKnownSymbols.MyType);
		} else {
			res=PairFrame.nil;
			env=env.adjoin((Frame)res.getHead());
			return env.lookupVariable(WellKnownSymbols.MyType);
		}
	}

	/// <summary>
	/// Matches a compound headed by InstanceTag and passes on its argument list; any other
	/// expression yields the empty stream.
	/// </summary>
	public Flowable MatchElseClause(Sexp exp,Frame cframe,Environment env,Globals globals) {
		if((exp=WfeHelper.wfeFunctorCheckExpression(exp,WellKnownSymbols.InstanceTag))!=null) return ProcessElseBody(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
	}

	public Flowable ProcessElseBody(Compound exp,Frame cframe,Environment env,Globals globals) {
		return AddSegmentBinding(exp,exp,cframe,env,globals);
	}

	/// <summary>
	/// Binds S to a SegmentAtom over the whole argument list, so an InstanceTag form with arguments
	/// a b binds S to the segment a b.
	/// </summary>
	public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
		return cframe=cframe.addBinding(new Binding(WellKnownSymbols.S,new SegmentAtom(exp,Compound.nil)));
	}

	/// <summary>
	/// Like the other two type matchers, returns the incoming frame unchanged when the type test
	/// holds.
	/// </summary>
	public Flowable MatchSecondaryClause(Sexp expr,Frame cframe,Environment env,Globals globals) {
		if(!AMHelper.isType(WellKnownSymbols.TClass,expr,env,globals)) return KStream.theEmptyStream; else return cframe;
	}

	public Flowable MatchPrimaryClause(Sexp expr,Frame cframe,Environment env,Globals globals) {
		if(!AMHelper.isType(WellKnownSymbols.Frame,expr,env,globals)) return KStream.theEmptyStream; else return cframe;
	}

	public Flowable MatchLeadingClause(Sexp expr,Frame cframe,Environment env,Globals globals) {
		if(!AMHelper.isType(WellKnownSymbols.TConstraint,expr,env,globals)) return KStream.theEmptyStream; else return cframe;
	}

	/// <summary>
	/// Each ReduceConditionStep is one disjunct of an or-chain: a symbolic argument aborts with
	/// UnknownErrorException, any value other than FALSE is returned at once, and FALSE moves on to
	/// the next test. For example, ProcessingSub giving FALSE here while LocalBound is TRUE makes
	/// ReduceConditionStep2 receive TRUE and return it, skipping the later tests.
	/// </summary>
	public Flowable ReduceConditionStep3(Sexp arg,Environment env,Globals globals) {
		if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
		if(arg==Globals.FALSE) {
			// Next test is LocalBound, continued through label 3.
			return env.lookupVariable(WellKnownSymbols.LocalBound).flatmap(new GenericInternalFunction(this,3,new object[] { env, globals }));
		} else return arg;
	}

	public Flowable ReduceConditionStep2(Sexp arg,Environment env,Globals globals) {
		if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
		if(arg==Globals.FALSE) {
			// Next test is IsGlobal, continued through label 2.
			return env.lookupVariable(WellKnownSymbols.IsGlobal).flatmap(new GenericInternalFunction(this,2,new object[] { env, globals }));
		} else return arg;
	}

	public Flowable ReduceConditionStep1(Sexp arg,Environment env,Globals globals) {
		if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
		if(arg==Globals.FALSE) {
			// Next test asks StMarker's IsConstant about Name, continued through label 1.
			return MUtils.the_sexecuting(WellKnownSymbols.IsConstant,env.lookupVariable(WellKnownSymbols.StMarker)).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil),null,globals).flatmap(new GenericInternalFunction(this,1,new object[] { env, globals }));
		} else return arg;
	}

	public Flowable ReduceConditionStep0(Sexp arg,Environment env,Globals globals) {
		if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
		if(arg==Globals.FALSE) {
			// Last disjunct combines EvaluateClausePresence with ParentBound through cases 479 to
			// 482, then hands the outcome to ReduceConstantCondition through label 0.
			return EvaluateClausePresence(env,globals).flatmap(new ifinternalfunction(480,479,this,env,globals)).flatmap(new ifinternalfunction(482,481,this,env,globals)).flatmap(new GenericInternalFunction(this,0,new object[] { env, globals }));
		} else return arg;
	}

	/// <summary>
	/// TRUE only when BoundKey's head is an AmpersandId form with exactly one argument; no argument
	/// or two arguments give FALSE.
	/// </summary>
	public Flowable EvaluateClausePresence(Environment env,Globals globals) {
		Sexp exp=env.lookupVariable(WellKnownSymbols.BoundKey).getHead();
		Flowable res=null;
		Frame frame=PairFrame.nil;
		if((res=MatchClauseExpression(exp,frame,env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
		res=PairFrame.nil;
		return Globals.FALSE;
	}

	public Flowable MatchClauseExpression(Sexp exp,Frame cframe,Environment env,Globals globals) {
		if((exp=WfeHelper.wfeFunctorCheckExpression(exp,WellKnownSymbols.AmpersandId))!=null) return RequireSingleElement(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
	}

	public Flowable RequireSingleElement(Compound exp,Frame cframe,Environment env,Globals globals) {
		// Exactly one element: a non-empty list whose tail is nil.
		if(exp!=Compound.nil&&exp.cdr==Compound.nil) return cframe; else return KStream.theEmptyStream;
	}

	/// <summary>
	/// End of the chain: still rejects symbolic values, and FALSE or any other constant is returned
	/// unchanged.
	/// </summary>
	public Flowable ReduceConstantCondition(Sexp arg,Environment env,Globals globals) {
		if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
		if(arg==Globals.FALSE) return Globals.FALSE; else return arg;
	}

	/// <summary>
	/// Maps GenericInternalFunction labels to the reduction steps; the callers here always pack the
	/// environment first and the globals second into state.
	/// </summary>
	public override Flowable call(int label,object[] state,Sexp arg) {
		Flowable __ = null;
		switch (label) {
		case 0:
			__ = ReduceConstantCondition(arg,(Environment)state[0],(Globals)state[1]);
			break;
		case 1:
			__ = ReduceConditionStep0(arg,(Environment)state[0],(Globals)state[1]);
			break;
		case 2:
			__ = ReduceConditionStep1(arg,(Environment)state[0],(Globals)state[1]);
			break;
		case 3:
			__ = ReduceConditionStep2(arg,(Environment)state[0],(Globals)state[1]);
			break;
		case 4:
			__ = ReduceConditionStep3(arg,(Environment)state[0],(Globals)state[1]);
			break;
		}
		return(__);
	}
	/// <summary>
	/// Selects which body apply runs; set once by the constructor.
	/// </summary>
	private int closureid = 0;
	public IfClosure(int cid,Environment env,Globals globals) : base(env) {
  closureid = cid;
}
	public override Flowable apply(Compound args,Flowable exp,Globals globals) {
		Flowable result = null;
		Flowable b= null;
		switch (closureid) {
		case 0: {
			b = BindCondition(args,env,globals);
			// Setup runs in env adjoined with the frame that binds Sco.
			if(b!=KStream.theEmptyStream) result = SetUpAndEvaluate(env.adjoin((Frame)b.getHead()),globals);
			break;
		}
		}
		// On a failed match, CallXOperator as exp yields the empty stream, any other symbol is
		// returned as the result, and a non-symbol raises OutOfTheLanguageException.
		if(b == KStream.theEmptyStream) if(exp==WellKnownSymbols.CallXOperator) result=KStream.theEmptyStream; else if(exp is SymbolAtom) result=exp; else throw new OutOfTheLanguageException(exp);

  return result;
	}
}
}
