/*
 * A closure whose apply method picks one of four match and action pairs by the integer id given at
 * construction. Each Match method checks the argument list and returns a frame of bindings on
 * success or the empty stream on failure. On success the frame is adjoined to the captured
 * environment and the matching action runs in it. On failure the result depends on exp: a specific
 * keyword gives the empty stream, a symbol is returned as it is, and anything else throws.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.conditions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq {
/// <summary>
/// Generated closures of a rule, each one storing its environment.
/// </summary>
[Serializable]
public class DebugCodeClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
	/// <summary>
	/// Given id, which of the generated closures is being called.
	/// </summary>
	private int closureid=0;
	 /// <summary>
	 /// The id chooses the branch in apply; the globals argument is not stored.
	 /// </summary>
	 public DebugCodeClosure(int cid,Environment env,Globals globals)
: base(env){
	closureid=cid;
}
/// <summary>
/// An id other than 0 to 3 leaves r null, so the failure block is skipped and null is returned.
/// </summary>
public override Flowable apply (Compound args, Flowable exp, Globals globals) {
	Flowable result=null;
	Flowable r=null;
	switch(closureid){
	case 3:
		r=MatchKeyword((Compound)args,env,globals);
		// The head of the match result is adjoined as a frame, so the action can look up the
		// variables the matcher bound.
		if(r!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)			result=ApplyKeyword(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)r.getHead()),globals);
		break;
	case 2:
		r=MatchTyped((Compound)args,env,globals);
		if(r!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)			result=ApplyTyped(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)r.getHead()),globals);
		break;
	case 1:
		// Id 1 takes no arguments: only an empty list matches, and it binds nothing.
		if(args==Compound.nil){
			r= PairFrame.nil;
			result=GetValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)r.getHead()),globals);
		}else r=KStream.theEmptyStream;
		break;
	case 0:
		r=MatchValue((Compound)args,env,globals);
		if(r!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)			result=SetValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)r.getHead()),globals);
		break;
	}
	// Reached only when the chosen matcher rejected the arguments.
	if(r==KStream.theEmptyStream){
		if(exp==KeywordSymbols.m9658)
			result=KStream.theEmptyStream;
		else if(exp is SymbolAtom)
			result=exp;
		else
			throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
	}
	return result;
}
public Flowable MatchKeyword (Compound exp, Environment env, Globals globals){
	PairFrame t=PairFrame.nil;
	// Exactly one argument is accepted, either the keyword m9464 itself or a typed expression
	// whose inner expression equals it; nothing is bound.
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
	if(!exp.car.equalp(KeywordSymbols.m9464))
		if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(KeywordSymbols.m9464))
			return KStream.theEmptyStream;
		return t;
	}
	return KStream.theEmptyStream;
}

public Flowable ApplyKeyword (Environment env, Globals globals){
	// Calls the function bound to m9460 twice, first with the m9408 value and z19461, then with
	// the z19409 value, and passes both results as a two-element list to the function bound to
	// z19459.
	return env.lookupVariable(KeywordSymbols.z19459).apply(env.lookupVariable(KeywordSymbols.m9460).apply(env.lookupVariable(KeywordSymbols.m9408).crossCons(((Sexp)KeywordSymbols.z19461).crossCons((Flowable)Compound.nil)),null,globals).crossCons(env.lookupVariable(KeywordSymbols.m9460).apply(env.lookupVariable(KeywordSymbols.z19409).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals);
}
public Flowable MatchTyped (Compound exp, Environment env, Globals globals){
	Frame t=PairFrame.nil;
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
	// A single argument passes if AMHelper.isType reports it as type m9454, and it is then bound
	// to m9452.
	if(AMHelper.isType(KeywordSymbols.m9454,exp.car,env,globals))
			t=t.addBinding(new Binding(KeywordSymbols.m9452,exp.car));
		else 
			return KStream.theEmptyStream;
		return t;
	}
	return KStream.theEmptyStream;
}

public Flowable ApplyTyped (Environment env, Globals globals){
	// Calls the function bound to z19449 with an empty argument list.
	return env.lookupVariable(KeywordSymbols.z19449).apply((Compound)Compound.nil,null,globals);
}
public Flowable GetValue (Environment env, Globals globals){
	// Returns the value bound to z19411 without applying it.
	return env.lookupVariable(KeywordSymbols.z19411);
}
public Flowable MatchValue (Compound exp, Environment env, Globals globals){
	Frame t=PairFrame.nil;
	// Any single argument matches: (x) yields a frame binding z19441 to x, while () or (x y) yield
	// the empty stream.
	if(exp!=Compound.nil&&exp.cdr==Compound.nil){
		t=t.addBinding(new Binding(KeywordSymbols.z19441,exp.car));
		return t;
	}
	return KStream.theEmptyStream;
}

public Flowable SetValue (Environment env, Globals globals){
	// Stores the z19441 value into z19411, then returns z19411 as read back from the environment.
	env.setVariable(KeywordSymbols.z19411,env.lookupVariable(KeywordSymbols.z19441)).forceAllSolutions();
	return env.lookupVariable(KeywordSymbols.z19411);
}
}
}
