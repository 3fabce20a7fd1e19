/*
 * Sets up a typing environment by defining closures and state variables.
 * TyperTypesConstructor.execbody binds everything into one environment. StateClosure,
 * TypedStateClosure and ConstraintClosure capture that environment and read or write the state
 * variables m2644, m2648 and m2650 through it. Each closure's apply picks a body by its closureid,
 * matches the argument list into a frame, adjoins that frame to the captured environment and runs
 * the body. When matching fails, the result depends on exp: an empty stream for z12789, the symbol
 * itself for any other SymbolAtom, and an OutOfTheLanguageException otherwise.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kdm;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Util;

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Has four bodies chosen by closureid. Cases 0 and 2 return the current m2644 for an empty
	/// argument list. Case 1 calls the m2672 value after a typed one-argument check. Case 3 stores
	/// a typed single argument into m2650.
	/// </summary>
	[System.Serializable]
	public class TypedStateClosure : ClosureAtom
	{
		/// <summary>
		/// Chooses the body in apply; the constructor sets it once, and execbody creates instances
		/// with ids 0 through 3.
		/// </summary>
		private int closureid=0;
public TypedStateClosure(int cid,Environment env,Globals globals):base(env)
{closureid=cid;} 
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{Flowable fvalue5_15797=null;Flowable argumentList5_15798=null;switch(closureid)
{ case 3: argumentList5_15798=this.MatchSetterArgument(args, env, globals);
// The head of the match result is the binding frame; adjoining it lets SetValue see z12685 while
// m2650 still resolves through the captured environment.
if(argumentList5_15798!=KStream.theEmptyStream){fvalue5_15797=this.SetValue(env.adjoin((Frame)(argumentList5_15798.getHead())), globals);}
 // Empty-argument cases use no matcher: an empty list matches with the empty frame PairFrame.nil,
 // and any argument makes the match fail.
 break;case 2: if(args==Compound.nil){argumentList5_15798=PairFrame.nil;
fvalue5_15797=this.ReadCurrentState(env.adjoin((Frame)(argumentList5_15798.getHead())), globals);}
else{argumentList5_15798=KStream.theEmptyStream;
}
 break;case 1: argumentList5_15798=this.MatchCallArgument(args, env, globals);
if(argumentList5_15798!=KStream.theEmptyStream){fvalue5_15797=this.InvokeFactory(env.adjoin((Frame)(argumentList5_15798.getHead())), globals);}
 break;case 0: if(args==Compound.nil){argumentList5_15798=PairFrame.nil;
fvalue5_15797=this.ReadCurrent(env.adjoin((Frame)(argumentList5_15798.getHead())), globals);}
else{argumentList5_15798=KStream.theEmptyStream;
}
 break;}
// For example, calling closure 2 with one argument and exp set to some other SymbolAtom returns
// that symbol and computes no value.
if(argumentList5_15798==KStream.theEmptyStream)if(exp==KnownSymbols.z12789){return KStream.theEmptyStream;}
 else if(exp is SymbolAtom){return exp;}
 else{throw new OutOfTheLanguageException(exp);}



return fvalue5_15797;}
/// <summary>
/// Accepts exactly one argument, which must pass AMHelper.isType against z12689, and returns a
/// frame binding it to z12685. Zero arguments, two or more, or a failed type check give the empty
/// stream. The do/while(false) body runs once.
/// </summary>
public Flowable MatchSetterArgument(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp!=Compound.nil)if(exp.cdr==Compound.nil){if(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))cframe=cframe.addBinding(new Binding(KnownSymbols.z12685, (Flowable)(exp.car)));else{return KStream.theEmptyStream;}
return cframe;}
else{return KStream.theEmptyStream;}
} while(false);
return KStream.theEmptyStream;}
public Flowable SetValue(Environment env,Globals globals)
{return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));}
public Flowable ReadCurrentState(Environment env,Globals globals)
{return env.lookupVariable(KnownSymbols.m2644);}
/// <summary>
/// Same shape as MatchSetterArgument, but checks type z12677 and binds z12675.
/// </summary>
public Flowable MatchCallArgument(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp!=Compound.nil)if(exp.cdr==Compound.nil){if(AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals))cframe=cframe.addBinding(new Binding(KnownSymbols.z12675, (Flowable)(exp.car)));else{return KStream.theEmptyStream;}
return cframe;}
else{return KStream.theEmptyStream;}
} while(false);
return KStream.theEmptyStream;}
/// <summary>
/// Looks up m2672 at call time and applies it to an empty argument list with a null exp.
/// </summary>
public Flowable InvokeFactory(Environment env,Globals globals)
{return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);}
public Flowable ReadCurrent(Environment env,Globals globals)
{return env.lookupVariable(KnownSymbols.m2644);}
	}
		/// <summary>
		/// Accessors for two state variables. Case 0 stores one argument into m2644, case 3 stores
		/// one into m2648, case 2 reads m2648, and case 1 returns FALSE for an empty argument list.
		/// </summary>
		[System.Serializable]
	public class StateClosure : ClosureAtom
	{
		private int closureid=0;
public StateClosure(int cid,Environment env,Globals globals):base(env)
{closureid=cid;} 
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{Flowable fvalue3_15787=null;Flowable argumentList3_15788=null;switch(closureid)
{ case 3: argumentList3_15788=this.MatchFlagArgument(args, env, globals);
if(argumentList3_15788!=KStream.theEmptyStream){fvalue3_15787=this.SetFlag(env.adjoin((Frame)(argumentList3_15788.getHead())), globals);}
 break;case 2: if(args==Compound.nil){argumentList3_15788=PairFrame.nil;
fvalue3_15787=this.ReadFlag(env.adjoin((Frame)(argumentList3_15788.getHead())), globals);}
else{argumentList3_15788=KStream.theEmptyStream;
}
 break;case 1: if(args==Compound.nil){argumentList3_15788=PairFrame.nil;
fvalue3_15787=this.ReturnFalse(env.adjoin((Frame)(argumentList3_15788.getHead())), globals);}
else{argumentList3_15788=KStream.theEmptyStream;
}
 break;case 0: argumentList3_15788=this.MatchCurrentArgument(args, env, globals);
if(argumentList3_15788!=KStream.theEmptyStream){fvalue3_15787=this.SetCurrent(env.adjoin((Frame)(argumentList3_15788.getHead())), globals);}
 break;}
if(argumentList3_15788==KStream.theEmptyStream)if(exp==KnownSymbols.z12789){return KStream.theEmptyStream;}
 else if(exp is SymbolAtom){return exp;}
 else{throw new OutOfTheLanguageException(exp);}



return fvalue3_15787;}
/// <summary>
/// Binds a single argument of any type to m2664; unlike the typed matchers, there is no isType
/// check.
/// </summary>
public Flowable MatchFlagArgument(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp!=Compound.nil)if(exp.cdr==Compound.nil){cframe=cframe.addBinding(new Binding(KnownSymbols.m2664, (Flowable)(exp.car)));return cframe;}
else{return KStream.theEmptyStream;}
} while(false);
return KStream.theEmptyStream;}
public Flowable SetFlag(Environment env,Globals globals)
{return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));}
public Flowable ReadFlag(Environment env,Globals globals)
{return env.lookupVariable(KnownSymbols.m2648);}
public Flowable ReturnFalse(Environment env,Globals globals)
{return Globals.FALSE;}
/// <summary>
/// Binds a single argument of any type to z12645, which SetCurrent then copies.
/// </summary>
public Flowable MatchCurrentArgument(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp!=Compound.nil)if(exp.cdr==Compound.nil){cframe=cframe.addBinding(new Binding(KnownSymbols.z12645, (Flowable)(exp.car)));return cframe;}
else{return KStream.theEmptyStream;}
} while(false);
return KStream.theEmptyStream;}
/// <summary>
/// Writes the m2644 that TypedStateClosure reads and that ConstraintClosure passes to the z12713
/// executor, for closures created on the same environment.
/// </summary>
public Flowable SetCurrent(Environment env,Globals globals)
{return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));}
	}
	/// <summary>
	/// A type constructor whose execbody fills its environment with the typing closures and state;
	/// creating one also binds it under z12765.
	/// </summary>
	[System.Serializable]
public class TyperTypesConstructor : TypeConstructor 
{ 
/// <summary>
/// The constructor itself binds the instance under z12765, so after Define the same instance is
/// reachable under both functor and z12765.
/// </summary>
public static Flowable Define(SymbolAtom functor,Environment env,Globals globals){return env.defineVariable(functor,  new TyperTypesConstructor(env, globals));}
public override void execbody(Environment env, Globals globals)
{
{env.defineVariable(KnownSymbols.z12641,  new StateClosure(0, env, globals));
// These three copy values that must already be visible from env under z12649, z12651 and z12653;
// they give the initial state that the closures later read and overwrite.
env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
env.defineVariable(KnownSymbols.m2654,  new StateClosure(1, env, globals));
env.defineVariable(KnownSymbols.z12657,  new StateClosure(2, env, globals));
env.defineVariable(KnownSymbols.m2660,  new StateClosure(3, env, globals));
env.defineVariable(KnownSymbols.z12667,  new TypedStateClosure(0, env, globals));
env.defineVariable(KnownSymbols.m2670,  new TypedStateClosure(1, env, globals));
env.defineVariable(KnownSymbols.m2678,  new TypedStateClosure(2, env, globals));
env.defineVariable(KnownSymbols.z12681,  new TypedStateClosure(3, env, globals));
env.defineVariable(KnownSymbols.m2690,  new VariableTypeRule(0, env, globals));
env.defineVariable(KnownSymbols.z12693,  new VariableTypeRule(1, env, globals));
env.defineVariable(KnownSymbols.z12699,  new VariableTypeRule(2, env, globals));
env.defineVariable(KnownSymbols.m2702,  new VariableTypeRule(3, env, globals));
env.defineVariable(KnownSymbols.z12709,  new ExpressionTypeRule(0, env, globals));
env.defineVariable(KnownSymbols.z12719,  new ExpressionTypeRule(2, env, globals));
env.defineVariable(KnownSymbols.m2722,  new ExpressionTypeRule(3, env, globals));
env.defineVariable(KnownSymbols.m2722,  new ListTypeRule(0, env, globals));
env.defineVariable(KnownSymbols.z12731,  new ListTypeRule(1, env, globals));
env.defineVariable(KnownSymbols.z12735, Globals.FALSE);
// m2644 starts as the result of calling m2736 with no arguments; it must be bound before the
// z12737 call below reads it.
env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));
env.defineVariable(KnownSymbols.z12737,  new ListTypeRule(2, env, globals));
env.defineVariable(KnownSymbols.z12741, Globals.TRUE);
env.defineVariable(KnownSymbols.m2742,  new ListTypeRule(3, env, globals));
env.defineVariable(KnownSymbols.m2756,  new TypeRuleClosure4(0, env, globals));
env.defineVariable(KnownSymbols.m2766,  new TypeRuleClosure4(1, env, globals));
env.defineVariable(KnownSymbols.m2766,  new TypeRuleClosure4(2, env, globals));
env.defineVariable(KnownSymbols.m2766,  new TypeRuleClosure4(3, env, globals));
env.defineVariable(KnownSymbols.m2766,  new BindingClosure6(0, env, globals));
env.defineVariable(KnownSymbols.m2766,  new BindingClosure6(1, env, globals));
env.defineVariable(KnownSymbols.z12819,  new BindingClosure6(2, env, globals));
((Sexp)Compound.nil).forceAllSolutions();
// Runs the z12737 rule once on a one-element list holding the current m2644 and forces all
// solutions, so its effects happen during construction; both names must be defined above.
env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.z12839,  new BindingClosure6(3, env, globals));
env.defineVariable(KnownSymbols.z12843,  new ArgumentListClosure(0, env, globals));
env.defineVariable(KnownSymbols.z12759,  new ArgumentListClosure(1, env, globals));
env.defineVariable(KnownSymbols.z12713,  new ArgumentListClosure(2, env, globals));
env.defineVariable(KnownSymbols.z12713,  new ArgumentListClosure(3, env, globals));
env.defineVariable(KnownSymbols.z12713,  new ExecuteClosure(0, env, globals));
 
}







} 
/// <summary>
/// Accepts only an empty argument list and yields an empty frame; any argument yields the empty
/// stream.
/// </summary>
public override Flowable match(Compound exp, Environment env, Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp==(Compound.nil)){return cframe;}
} while(false);
return KStream.theEmptyStream;}
/// <summary>
/// Keeps env and globals for execbody and registers the instance under z12765, which also becomes
/// its type.
/// </summary>
public TyperTypesConstructor(Environment e, Globals g):base(KnownSymbols.z15947)
{env=e;
globals=g;
type=KnownSymbols.z12765;
e.defineVariable(KnownSymbols.z12765,  this);}
}
	/// <summary>
	/// Two bodies chosen by closureid. Case 2 runs an executable argument on the current m2644.
	/// Case 1 succeeds when the single argument is an m2672 form with no arguments.
	/// </summary>
	[System.Serializable]
	public class ConstraintClosure : ClosureAtom
	{
		private int closureid=0;
public ConstraintClosure(int cid,Environment env,Globals globals):base(env)
{closureid=cid;} 
/// <summary>
/// The continuation for the flatmap in apply case 1. For label 0 it adjoins the head frame of each
/// solution and returns TRUE, taking globals from state[0]. The adjoined environment passes through
/// the static InternalFunction.addjoinresult, which every caller shares.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{Flowable fvalue1_15759=null;switch(label)
{ case 0: InternalFunction.addjoinresult = env.adjoin((Frame)(arg.getHead()));

fvalue1_15759=this.ReturnTrue(InternalFunction.addjoinresult, (Globals)(state[0]));
 break;}
return fvalue1_15759;}
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{Flowable fvalue1_15783=null;Flowable argumentList1_15784=null;switch(closureid)
{ case 2: argumentList1_15784=this.MatchExecutableArgument(args, env, globals);
if(argumentList1_15784!=KStream.theEmptyStream){fvalue1_15783=this.ExecuteOnCurrent(env.adjoin((Frame)(argumentList1_15784.getHead())), globals);}
 break;case 1: argumentList1_15784=this.MatchFactoryCall(args, env, globals);
// If exp is not z12789, a single TRUE is returned. If exp is z12789, the match result is
// flat-mapped through call with label 0, so the caller gets a stream.
if(argumentList1_15784!=KStream.theEmptyStream){if(exp!=KnownSymbols.z12789){fvalue1_15783=this.ReturnTrue(env.adjoin((Frame)(argumentList1_15784.getHead())), globals);}
else{fvalue1_15783=argumentList1_15784.flatmap((InternalFunction)new GenericInternalFunction(this,0,new object[]{globals}));}
}
 break;}
if(argumentList1_15784==KStream.theEmptyStream)if(exp==KnownSymbols.z12789){return KStream.theEmptyStream;}
 else if(exp is SymbolAtom){return exp;}
 else{throw new OutOfTheLanguageException(exp);}



return fvalue1_15783;}
public Flowable MatchExecutableArgument(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp!=Compound.nil)if(exp.cdr==Compound.nil){if(AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))cframe=cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable)(exp.car)));else{return KStream.theEmptyStream;}
return cframe;}
else{return KStream.theEmptyStream;}
} while(false);
return KStream.theEmptyStream;}
/// <summary>
/// Wraps the bound argument with MUtils.the_sexecuting under z12713 and applies it to a one-element
/// list holding the current m2644.
/// </summary>
public Flowable ExecuteOnCurrent(Environment env,Globals globals)
{return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);}
public Flowable MatchFactoryCall(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;do {if(exp!=Compound.nil)if(exp.cdr==Compound.nil)return MatchFactoryFunctor(exp.car,cframe, env, globals);
else{return KStream.theEmptyStream;}
} while(false);
return KStream.theEmptyStream;}
/// <summary>
/// A non-null result from wfeFunctorCheckExpression means exp has functor m2672. Its cdr, the
/// arguments after the functor, must then be empty for the match to succeed.
/// </summary>
public Flowable MatchFactoryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{Sexp match_result=null;if((match_result=WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2672))!=null){return MatchEmptyArguments(((Compound)match_result).cdr, cframe, env, globals);}
else{return KStream.theEmptyStream;}
;}
/// <summary>
/// Passes the unchanged frame through only for an empty list; anything else fails with the empty
/// stream.
/// </summary>
public Flowable MatchEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{if(exp==Compound.nil){return cframe;}
else{return KStream.theEmptyStream;}
;}
public Flowable ReturnTrue(Environment env,Globals globals)
{return Globals.TRUE;}
	}
}
