/*
 * Holds the four operations that a PairTypeConstructor environment installs as z11641, z11647,
 * m1652 and z11657, chosen by closureid. Ids 0, 1 and 2 each take exactly one argument and store
 * it into z11639, z11633 or m1636 of the environment the closure captured. Id 3 takes no arguments
 * and builds a result from the stored z11633 and m1636 values. Each call first matches its
 * arguments into a fresh frame, adjoins that frame to the captured environment and runs the body
 * there; on a mismatch the exp argument decides the outcome.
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
public class AssignmentClosure:ClosureAtom
{
	/// <summary>
	/// Selects which branch of apply runs; it is fixed at construction.
	/// </summary>
	private int closureid=0;
	/* Constructor */
	public AssignmentClosure(int cid,Environment env, Globals globals)
	: base (env)
	{
	closureid=cid;
	}

	public override Flowable apply(Compound args,Flowable exp,Globals globals)
	{
	Flowable result = null;
	Flowable frame = null;
	switch (closureid) { 
		// Id 3 accepts only an empty argument list, and the empty PairFrame is adjoined so the
		// body still runs in a new scope.
		case 3: if (args==Compound.nil) {
			frame = PairFrame.nil;
			result = ComposePairResult(env.adjoin((Frame)frame.getHead()),globals);
			} else frame = KStream.theEmptyStream; break; 
		// Ids 0 to 2 hand matching to a Match method, which yields a frame on success or
		// theEmptyStream. Only on success is that frame's head adjoined and the body run.
		case 2: frame = MatchSecondBinding(args,env,globals); 
			if (frame!=KStream.theEmptyStream) result = AssignSecondParameter(env.adjoin((Frame)frame.getHead()),globals); break; 
		case 1: frame = MatchFirstBinding(args,env,globals); 
			if (frame!=KStream.theEmptyStream) result = AssignFirstParameter(env.adjoin((Frame)frame.getHead()),globals); break; 
		case 0: frame = MatchZeroBinding(args,env,globals); 
			if (frame!=KStream.theEmptyStream) result = AssignBinding(env.adjoin((Frame)frame.getHead()),globals); break; 
		}
	// Reached on a mismatch. If exp is z11821 the result is theEmptyStream, any other symbol is
	// returned as it is, and anything else throws OutOfTheLanguageException. For example, id 1
	// called with two arguments and exp = z11821 yields theEmptyStream.
	if (frame==KStream.theEmptyStream)
	if (exp==TyperSymbols.z11821) 
	result = KStream.theEmptyStream;
    else if (exp is SymbolAtom) result = exp; 
	else throw new OutOfTheLanguageException(exp);
	return result;
	}
	/// <summary>
	/// Calls z11661 with a two-element list: first the result of executing z11657 on the current
	/// z11633 value with no arguments, then the same for the m1636 value.
	/// </summary>
	public Flowable ComposePairResult(Environment env,Globals globals)
	{
	return
	env.lookupVariable(TyperSymbols.z11661).
	apply(MUtils.the_sexecuting(TyperSymbols.z11657,env.lookupVariable(TyperSymbols.z11633)).apply(Compound.nil,null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.z11657,env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals);
	}
	
	public Flowable MatchSecondBinding(Compound exp,Environment env,Globals globals)
	{
	Frame cframe = PairFrame.nil;
	// Succeeds only for a one-element list. (a) gives a frame binding m1654 to a; nil or (a b)
	// give theEmptyStream.
	if (exp!=Compound.nil && exp.cdr==Compound.nil) {
	cframe=cframe.addBinding(new Binding(TyperSymbols.m1654, exp.car));
	return cframe;}
	else return KStream.theEmptyStream;
	}
	
	public Flowable AssignSecondParameter(Environment env,Globals globals)
	{
	
    // m1636 is not in the adjoined frame, which holds only m1654. forceAllSolutions runs the set
    // right away, before the current z11639 value is returned.
    env.setVariable(TyperSymbols.m1636, env.lookupVariable(TyperSymbols.m1654)).forceAllSolutions();
	return env.lookupVariable(TyperSymbols.z11639);
	}
	
	public Flowable MatchFirstBinding(Compound exp,Environment env,Globals globals)
	{
	Frame cframe = PairFrame.nil;
	if (exp!=Compound.nil && exp.cdr==Compound.nil) {
	cframe=cframe.addBinding(new Binding(TyperSymbols.z11649, exp.car));
	return cframe;}
	else return KStream.theEmptyStream;
	}
	
	public Flowable AssignFirstParameter(Environment env,Globals globals)
	{
	
    // Same pattern as id 2, but z11649 feeds z11633.
    env.setVariable(TyperSymbols.z11633, env.lookupVariable(TyperSymbols.z11649)).forceAllSolutions();
	return env.lookupVariable(TyperSymbols.z11639);
	}
	
	public Flowable MatchZeroBinding(Compound exp,Environment env,Globals globals)
	{
	Frame cframe = PairFrame.nil;
	if (exp!=Compound.nil && exp.cdr==Compound.nil) {
	cframe=cframe.addBinding(new Binding(TyperSymbols.m1644, exp.car));
	return cframe;}
	else return KStream.theEmptyStream;
	}
	
	public Flowable AssignBinding(Environment env,Globals globals)
	{
	// Unlike ids 1 and 2, id 0 returns the setVariable result itself rather than looking a
	// variable up.
	return env.setVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1644));
	}

}

}
