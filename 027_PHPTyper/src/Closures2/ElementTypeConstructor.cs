/*
 * Defines a type constructor whose instances take a first argument of type z11635 and a second
 * argument that is either of type z11681 or a Compound that passes WfeHelper's check against
 * m1686. match checks the first argument. The single remaining argument then yields solutions from
 * both alternatives, merged by interleave, and a flatmap binds m1636 to that argument in each
 * solution frame. The deferred steps come back through call, keyed by label. execbody sets up the
 * per-instance environment: z11633, m1636 and z11639 variables plus ConsAccessorClosure and
 * ListBuilderClosure operations.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
namespace PHPTyper.Closures2 {
[System.Serializable]
public class ElementTypeConstructor:TypeConstructor 
{
	/// <summary>
	/// Binds functor in env to a new instance. The constructor also binds z12029 to that same
	/// instance, so one call makes two bindings.
	/// </summary>
	public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
	{
	return env.defineVariable(functor,(Flowable) new ElementTypeConstructor(env,globals));
	}
  
	public override void execbody(Environment env, Globals globals)
	{
	// Both slots start as nil. The closures below capture env, so they read and write these same
	// variables.
	env.defineVariable(TyperSymbols.z11633, Compound.nil);
	env.defineVariable(TyperSymbols.m1636, Compound.nil);
	// z11639 starts as the result of calling m1640 with no arguments.
	env.defineVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1640).apply(Compound.nil, null, globals));
	env.defineVariable(TyperSymbols.z11641, new ConsAccessorClosure(0,env,globals));
	env.defineVariable(TyperSymbols.z11647, new ConsAccessorClosure(1,env,globals));
	env.defineVariable(TyperSymbols.m1652, new ConsAccessorClosure(2,env,globals));
	env.defineVariable(TyperSymbols.z11657, new ConsAccessorClosure(3,env,globals));
	env.defineVariable(TyperSymbols.z11663, new ListBuilderClosure(0,env,globals));
	env.defineVariable(TyperSymbols.m1666, new ListBuilderClosure(1,env,globals));
	// Each accessor is called with its variable's current value and forced so the calls run now.
	// They need the definitions above to exist first.
	env.lookupVariable(TyperSymbols.z11647).
	apply(env.lookupVariable(TyperSymbols.z11633).crossCons(Compound.nil),null,globals).
	forceAllSolutions();
	env.lookupVariable(TyperSymbols.m1652).
	apply(env.lookupVariable(TyperSymbols.m1636).crossCons(Compound.nil),null,globals).
	forceAllSolutions();
	env.lookupVariable(TyperSymbols.z11641).
	apply(env.lookupVariable(TyperSymbols.z11639).crossCons(Compound.nil),null,globals).
	forceAllSolutions();
	
	}
  
	public override Flowable match(Compound exp, Environment env,Globals globals)
	{
	Frame cframe = PairFrame.nil;
	// The argument list must be non-empty with a first element of type z11635, so (a b) binds
	// z11633 to a. Both () and a first element of another type give theEmptyStream.
	if (exp!=Compound.nil) {
	 if (AMHelper.isType(TyperSymbols.z11635,exp.car,env,globals))
	cframe=cframe.addBinding(new Binding(TyperSymbols.z11633, exp.car));
	else return KStream.theEmptyStream;
	exp=exp.cdr;} 
	else return KStream.theEmptyStream;
	 // Exactly one argument must remain after the first; (a) and (a b c) fail here.
	 if (exp!=Compound.nil && exp.cdr==Compound.nil) return ExpandSolutions(exp.car,cframe,env,globals);
	else return KStream.theEmptyStream;
	}
	
    /// <summary>
    /// Runs the interleaved alternatives for exp, then flat-maps each resulting frame through call
    /// with label 1. The state array {exp, env, globals} matches the casts made there.
    /// </summary>
    public Flowable ExpandSolutions(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
		Flowable result = null;
        result = InterleaveWithPromise(exp,cframe,env,globals);
        Flowable r = result;
		ElementTypeConstructor closure = this;
		int id = 1;
		object[] closurestate = new object[]{exp,env,globals};
        return r.flatmap(new GenericInternalFunction(closure, id, closurestate));
	}
	
	/// <summary>
	/// Runs once per solution frame and binds m1636 to the whole second argument, whichever
	/// alternative produced the frame.
	/// </summary>
	public Flowable BindSecondArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
	cframe = cframe.addBinding(new Binding(TyperSymbols.m1636,exp));
	return cframe;
	}
	
    /// <summary>
    /// The direct type test runs now. The functor alternative is wrapped in a GenericPromise for
    /// label 0 with state {exp, xcframe, env, globals}, and interleave merges the two streams.
    /// </summary>
    public Flowable InterleaveWithPromise(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
	Frame xcframe = cframe;
		Flowable result = null;
        result = RequireType(exp,cframe,env,globals);
        Flowable r = result;
		ElementTypeConstructor closure = this;
		int id = 0;
		object[] closurestate = new object[]{exp,xcframe,env,globals};
        return r.interleave(new GenericPromise(closure, id, closurestate));
	}
	
	public Flowable ProcessExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
	
    return CheckFunctorExpression(exp,cframe,env,globals);
	
	}
	
    /// <summary>
    /// Yields cframe itself as the single solution when exp has type z11681, otherwise
    /// theEmptyStream.
    /// </summary>
    public Flowable RequireType(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
	if (!AMHelper.isType(TyperSymbols.z11681, exp, env, globals))
	return
	KStream.theEmptyStream;
	return
	cframe;
	
	}
	
    public Flowable CheckFunctorExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
	{
	// A non-null result from wfeFunctorCheckExpression is treated as a Compound, and its tail
	// after the head becomes the segment.
	if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.m1686))!=null)
	return MatchSegmentTail(((Compound)exp).cdr,cframe,env,globals);
	else return KStream.theEmptyStream;
	}
	
    public Flowable MatchSegmentTail(Compound exp,Frame cframe,Environment env,Globals globals)
	{
		
    return BindSegment(exp, exp, cframe, env, globals);
	
	
	}
	
	public Flowable BindSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
	{
	// Binds z11683 to a SegmentAtom running over the whole list and ending at nil. For a checked
	// Compound (h x y), z11683 covers (x y).
	cframe = cframe.addBinding(new Binding(TyperSymbols.z11683, new SegmentAtom(exp,Compound.nil)));
	return cframe;
	
	}
	/// <summary>
	/// Resumes deferred steps. Each label uses its own layout for state, which must match what
	/// InterleaveWithPromise and ExpandSolutions store. Label 1 takes its frame from arg, and any
	/// other label returns null.
	/// </summary>
	public override Flowable call(int label, object[] state, Sexp arg)
    {
Flowable result = null;
switch (label) {
case 0: result = ProcessExpression((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
break;
case 1: result = BindSecondArgument((Sexp)state[0],(Frame)(arg),(Environment)state[1],(Globals)state[2]);
break;
}
return result;
    }
	/* Constructor */
	public ElementTypeConstructor(Environment e, Globals g)
			: base(TyperSymbols.z11661)
	{
		// Records env and globals on the instance, then binds z12029 in e to this instance on top
		// of any binding made by Define.
		env = e;
		globals = g;
		type = TyperSymbols.z12029;
		e.defineVariable(TyperSymbols.z12029, this);
	}
}

}
