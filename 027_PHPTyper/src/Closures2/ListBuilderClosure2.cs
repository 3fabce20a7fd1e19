/*
 * Provides the two no-argument operations that a PairTypeConstructor environment installs as
 * z11663 (id 0) and m1666 (id 1). Both read the z11633 and m1636 values stored in the captured
 * environment. Id 0 calls z11661 with the first value unchanged and the second passed through
 * z11663. Id 1 calls m1668 with a five-element list that wraps both values, each passed through
 * m1666, between the constants z11669 and m1670. Any non-empty argument list counts as a mismatch
 * and is settled by exp, as in AssignmentClosure.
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
public class ListBuilderClosure2:ClosureAtom
{
	private int closureid=0;
	/* Constructor */
	public ListBuilderClosure2(int cid,Environment env, Globals globals)
	: base (env)
	{
	closureid=cid;
	}

	public override Flowable apply(Compound args,Flowable exp,Globals globals)
	{
	Flowable result = null;
	Flowable frame = null;
	switch (closureid) { 
		// Both ids accept only an empty argument list, and the empty PairFrame is adjoined so the
		// body runs in its own scope.
		case 1: if (args==Compound.nil) {
			frame = PairFrame.nil;
			result = ComposeResult(env.adjoin((Frame)frame.getHead()),globals);
			} else frame = KStream.theEmptyStream; break; 
		case 0: if (args==Compound.nil) {
			frame = PairFrame.nil;
			result = ComposeFirstResult(env.adjoin((Frame)frame.getHead()),globals);
			} else frame = KStream.theEmptyStream; break; 
		}
	// On a mismatch, z11821 yields theEmptyStream, another symbol is returned unchanged, and any
	// other exp throws.
	if (frame==KStream.theEmptyStream)
	if (exp==TyperSymbols.z11821) 
	result = KStream.theEmptyStream;
    else if (exp is SymbolAtom) result = exp; 
	else throw new OutOfTheLanguageException(exp);
	return result;
	}
	public Flowable ComposeResult(Environment env,Globals globals)
	{
	// The list passed to m1668 is (z11669, m1666 of z11633, m1670, m1666 of m1636, z11669), built
	// right to left with crossCons.
	return
	env.lookupVariable(TyperSymbols.m1668).
	apply(TyperConstants.z11669.crossCons(MUtils.the_sexecuting(TyperSymbols.m1666,env.lookupVariable(TyperSymbols.z11633)).apply(Compound.nil,null,globals).crossCons(TyperConstants.m1670.crossCons(MUtils.the_sexecuting(TyperSymbols.m1666,env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil,null,globals).crossCons(TyperConstants.z11669.crossCons(Compound.nil))))),null,globals);
	}
	
	public Flowable ComposeFirstResult(Environment env,Globals globals)
	{
	// Only the m1636 value goes through z11663; the z11633 value is passed as stored.
	return env.lookupVariable(TyperSymbols.z11661).
	apply(env.lookupVariable(TyperSymbols.z11633).crossCons(MUtils.the_sexecuting(TyperSymbols.z11663,env.lookupVariable(TyperSymbols.m1636)).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals);
	}
}

}
