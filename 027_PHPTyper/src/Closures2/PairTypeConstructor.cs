/*
 * Defines a type constructor for two-element instances. match accepts exactly two arguments, the
 * first of type z11635 and the second of type m1638, and binds them as z11633 and m1636. execbody
 * builds the per-instance environment with the same variable names as ElementTypeConstructor, but
 * its operations are AssignmentClosure and ListBuilderClosure2 instances that all capture that one
 * environment.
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
public class PairTypeConstructor:TypeConstructor 
{
	/// <summary>
	/// Binds functor to a new instance, and the constructor also binds z12029 to it.
	/// </summary>
	public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
	{
	return env.defineVariable(functor,(Flowable) new PairTypeConstructor(env,globals));
	}
  
	public override void execbody(Environment env, Globals globals)
	{
	env.defineVariable(TyperSymbols.z11633, Compound.nil);
	env.defineVariable(TyperSymbols.m1636, Compound.nil);
	// z11639 starts as the result of calling m1640 with no arguments.
	env.defineVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1640).apply(Compound.nil, null, globals));
	// Ids 0 to 2 store into z11639, z11633 and m1636, and id 3 builds a result from z11633 and
	// m1636.
	env.defineVariable(TyperSymbols.z11641, new AssignmentClosure(0,env,globals));
	env.defineVariable(TyperSymbols.z11647, new AssignmentClosure(1,env,globals));
	env.defineVariable(TyperSymbols.m1652, new AssignmentClosure(2,env,globals));
	env.defineVariable(TyperSymbols.z11657, new AssignmentClosure(3,env,globals));
	env.defineVariable(TyperSymbols.z11663, new ListBuilderClosure2(0,env,globals));
	env.defineVariable(TyperSymbols.m1666, new ListBuilderClosure2(1,env,globals));
	// Each store is called with its variable's current value and forced so it runs now. It depends
	// on the definitions above.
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
	// Length must be exactly 2. (a b), with a of type z11635 and b of type m1638, yields one frame
	// binding z11633 to a and m1636 to b; (), (a b c) or a wrongly typed element yields
	// theEmptyStream.
	if (exp.Length()==2) {
	 if (AMHelper.isType(TyperSymbols.z11635,exp.car,env,globals))
	cframe=cframe.addBinding(new Binding(TyperSymbols.z11633, exp.car));
	else return KStream.theEmptyStream;
	exp=exp.cdr;
	 if (AMHelper.isType(TyperSymbols.m1638,exp.car,env,globals))
	cframe=cframe.addBinding(new Binding(TyperSymbols.m1636, exp.car));
	else return KStream.theEmptyStream;
	exp=exp.cdr;
	return cframe;
	}
	else return KStream.theEmptyStream;
	}
	
	/* Constructor */
	public PairTypeConstructor(Environment e, Globals g)
			: base(TyperSymbols.z11661)
	{
		// Records env and globals on the instance and binds z12029 in e to this instance.
		env = e;
		globals = g;
		type = TyperSymbols.z12029;
		e.defineVariable(TyperSymbols.z12029, this);
	}
}

}
