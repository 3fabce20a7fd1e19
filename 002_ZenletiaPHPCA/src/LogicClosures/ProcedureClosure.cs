/*
 * Builds the lazily computed attributes of a module-expression object for a logic-style evaluator,
 * plus the patterns that recognize enclosing-instance references. ModuleTypeConstructor defines
 * slot variables that start as nil, along with getter closures, in the environment it is given.
 * Each getter is a ProcedureClosure whose id selects a Resolve method. That method tests a slot
 * with IsNull and hands the result to ifinternalfunction with two labels whose bodies live in
 * ifmethod: one computes and stores the value, the other returns what is held. TypedSymbolProperty
 * and SymbolProperty match DollarDot and DollarId forms naming the enclosing instance.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.LogicClosures
{
	/// <summary>
	/// A zero-argument closure whose closureid picks the body: 0 resolves the type symbol, 1 the
	/// handle, 2 and 3 the complete name, and 4 and 5 the parent. Ids 2 and 4 get there through a
	/// fresh closure with id 3 or 5.
	/// </summary>
	[Serializable]
public class ProcedureClosure : ClosureAtom
{
/// <summary>
/// Fixed at construction; an id outside 0 to 5 matches no case in apply, which then leaves flag and
/// result null and returns null.
/// </summary>
private int closureid = 0;
/// <summary>
/// env goes to the base and becomes the env field that apply extends with adjoin; globals is not
/// stored here.
/// </summary>
public ProcedureClosure (int cid,Environment env, Globals globals)
 :base(env)
{
	closureid = cid;
}
/// <summary>
/// Runs the selected body only when args is the empty list, in env extended by adjoin. For any
/// other args the body is skipped: exp equal to CallXOperator yields the empty stream, any other
/// SymbolAtom is returned as is, and anything else raises OutOfTheLanguageException.
/// </summary>
public override Flowable apply (Compound args,Flowable exp, Globals globals)
{
 Flowable result  = null;
Flowable flag  = null;
switch(closureid)
{
case 5:	 	if(args == Compound.nil)
	{
		flag  = PairFrame.nil;
		result  = ResolveAllPages(env.adjoin(((Frame) (flag.getHead()))) , globals );
	}
	else
		flag  = KStream.theEmptyStream ;
	 break;
case 3:	 	if(args == Compound.nil)
	{
		flag  = PairFrame.nil;
		result  = ResolveAllUnits(env.adjoin(((Frame) (flag.getHead()))) , globals );
	}
	else
		flag  = KStream.theEmptyStream ;
	 break;
// Id 4 does not resolve directly: RunClosureFive builds closure 5 and applies it, which ends in
// ResolveAllPages.
case 4:
	 	if(args == Compound.nil)
	{
		flag  = PairFrame.nil;
		result  = RunClosureFive(env.adjoin(((Frame) (flag.getHead()))) , globals );
	}
	else
		flag  = KStream.theEmptyStream ;
	 break;
// Id 2 likewise goes through RunClosureThree, i.e. closure 3 and ResolveAllUnits.
case 2:	 	if(args == Compound.nil)
	{
		flag  = PairFrame.nil;
		result  = RunClosureThree(env.adjoin(((Frame) (flag.getHead()))) , globals );
	}
	else
		flag  = KStream.theEmptyStream ;
	 break;
case 1:	 	if(args == Compound.nil)
	{
		flag  = PairFrame.nil;
		result  = ResolveAllLists(env.adjoin(((Frame) (flag.getHead()))) , globals );
	}
	else
		flag  = KStream.theEmptyStream ;
	 break;
case 0:	 	if(args == Compound.nil)
	{
		flag  = PairFrame.nil;
		result  = ResolveAllNames(env.adjoin(((Frame) (flag.getHead()))) , globals );
	}
	else
		flag  = KStream.theEmptyStream ;
	 break;
}
 // Only a non-empty argument list sets flag to the empty stream. For example, args (a) with exp
 // being the SymbolAtom a returns a unchanged.
 if(flag == KStream.theEmptyStream)
if(exp == MappingSymbols.CallXOperator)
	result  =  KStream.theEmptyStream ;
else if(exp is SymbolAtom)
	result  = exp;
 else
 throw new OutOfTheLanguageException(exp);
return result;
}
/// <summary>
/// Branch bodies addressed by the labels handed to ifinternalfunction. Each Resolve method passes a
/// pair whose first label computes and stores (2162, 2160, 2158, 2156) and whose second returns a
/// held value. Unknown labels return null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable result = null;
switch(label)
{
case 2161 : result = env.lookupVariable(MappingSymbols.Temp); break;
// GetHandle is called with no arguments and its handle is passed to StGetParent, so resolving the
// parent first resolves the handle.
case 2162 : result = env.setVariable(MappingSymbols.Parent,env.lookupVariable(MappingSymbols.StGetParent).apply(env.lookupVariable(MappingSymbols.GetHandle).apply(((Compound)Compound.nil) , null, globals).crossCons(((Compound)Compound.nil)) , null, globals)); break;
case 2159 : result = env.lookupVariable(MappingSymbols.Temp); break;
case 2160 : result = env.setVariable(MappingSymbols.CompleteName,env.lookupVariable(MappingSymbols.StGetCompleteName).apply(env.lookupVariable(MappingSymbols.GetHandle).apply(((Compound)Compound.nil) , null, globals).crossCons(((Compound)Compound.nil)) , null, globals)); break;
case 2157 : result = Globals.TRUE ; break;
// The handle is built by MakeHandle from the current ContextClassification and a fresh CalcHandle
// result; the paired label 2157 yields TRUE rather than the handle.
case 2158 : result = env.setVariable(MappingSymbols.Handle,env.lookupVariable(MappingSymbols.MakeHandle).apply(env.lookupVariable(MappingSymbols.ContextClassification).crossCons(env.lookupVariable(MappingSymbols.CalcHandle).apply(((Compound)Compound.nil) , null,  globals).crossCons(((Compound)Compound.nil))),null,globals)); break;
case 2155 : result = env.lookupVariable(MappingSymbols.TypeSymbol) ; break;
// CalcType is called with no arguments, and its result becomes the stored TypeSymbol.
case 2156 : result = env.setVariable(MappingSymbols.TypeSymbol,env.lookupVariable(MappingSymbols.CalcType).apply(((Compound)Compound.nil) , null,  globals)); break;
}
return result;
}
/// <summary>
/// Re-enters apply on a new closure with id 5 and empty args, with env as its base environment.
/// </summary>
public Flowable RunClosureFive (Environment env,Globals globals)
{
	return new ProcedureClosure (5,env,globals).apply(((Compound)Compound.nil) , null, globals);
}
/// <summary>
/// Copies Parent into Temp before the test, so the non-computing label 2161 returns the stored
/// parent through Temp.
/// </summary>
public Flowable ResolveAllPages (Environment env,Globals globals)
{
((Sexp)env.defineVariable(MappingSymbols.Temp , env.lookupVariable(MappingSymbols.Parent))).forceAllSolutions();
return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Temp).crossCons(((Compound)Compound.nil)) , null, globals).flatmap(new ifinternalfunction(2162 , 2161 , this,env,globals));
}
public Flowable ResolveAllUnits (Environment env,Globals globals)
{
((Sexp)env.defineVariable(MappingSymbols.Temp , env.lookupVariable(MappingSymbols.CompleteName))).forceAllSolutions();
return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Temp).crossCons(((Compound)Compound.nil)) , null, globals).flatmap(new ifinternalfunction(2160 , 2159 , this,env,globals));
}
/// <summary>
/// Unlike the other resolvers, this one forces the branch stream here and then reads Handle. The
/// caller therefore gets the handle variable's value instead of the branch result.
/// </summary>
public Flowable ResolveAllLists (Environment env,Globals globals)
{
env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Handle).crossCons(((Compound)Compound.nil)) , null, globals).flatmap(new ifinternalfunction(2158 , 2157 , this,env,globals)).forceAllSolutions();
return env.lookupVariable(MappingSymbols.Handle);
}
/// <summary>
/// Re-enters apply on a new closure with id 3 and empty args, ending in ResolveAllUnits.
/// </summary>
public Flowable RunClosureThree (Environment env,Globals globals)
{
	return new ProcedureClosure (3,env,globals).apply(((Compound)Compound.nil) , null, globals);
}
/// <summary>
/// Tests TypeSymbol directly, without a Temp copy, and returns the branch stream unforced.
/// </summary>
public Flowable ResolveAllNames (Environment env,Globals globals)
{
return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.TypeSymbol).crossCons(((Compound)Compound.nil)) , null, globals).flatmap(new ifinternalfunction(2156 , 2155 , this,env,globals));
}
}
	/// <summary>
	/// Type constructor for module expressions: building one registers it under VjExpression, and
	/// execbody fills the environment it receives with slots and closures.
	/// </summary>
	[Serializable]
public class ModuleTypeConstructor : TypeConstructor
{
/// <summary>
/// Binds functor in env to a new constructor; the constructor itself also binds VjExpression to
/// that same instance in env.
/// </summary>
public static Flowable DefineTypeConstructor(SymbolAtom functor ,Environment env, Globals globals)
{
	return env.defineVariable(functor,new ModuleTypeConstructor(env, globals));
}
public override void execbody (Environment env, Globals globals)
{
// Core slots and getters are defined first, then the method and expression closures, all created
// over the same env.
DefineCoreVariables (env, globals).forceAllSolutions ();
env.defineVariable(MappingSymbols.SetHandle , new SymbolMethodClosure(0,env,globals));
env.defineVariable(MappingSymbols.AppendNames , new SymbolMethodClosure(1,env,globals));
env.defineVariable(MappingSymbols.Clone , new SymbolMethodClosure(2,env,globals));
env.defineVariable(MappingSymbols.SetContextClassification , new SymbolMethodClosure(3,env,globals));
env.defineVariable(MappingSymbols.GetCompleteName , new ExpressionClosure(0,env,globals));
env.defineVariable(MappingSymbols.CalcHandle , new ExpressionClosure(1,env,globals));
env.defineVariable(MappingSymbols.CalcType , new ExpressionClosure(2,env,globals));
env.defineVariable(MappingSymbols.Trans , new ExpressionClosure(3,env,globals));
}
/// <summary>
/// Slots start as nil, which is the state the getters' IsNull test inspects. ContextClassification
/// and ParametersList are computed right away, so ExpressionName and Segment must already be bound
/// in env.
/// </summary>
public Flowable DefineCoreVariables (Environment env, Globals globals)
{
 DefineHeadVariable (env, globals).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.Handle ,Compound.nil)).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.CompleteName ,Compound.nil)).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.Parent ,Compound.nil)).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.Path ,Compound.nil)).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.FromUser ,Compound.nil)).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.ContextClassification , env.lookupVariable(MappingSymbols.ExpressionName))).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.ParametersList , env.lookupVariable(MappingSymbols.Segment).apply(((Compound)Compound.nil) , null, globals))).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.GetHandle , new ProcedureClosure (1,env,globals))).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.GetCompleteName , new ProcedureClosure (2,env,globals))).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.GetParent , new ProcedureClosure (4,env,globals))).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.IsFromUser , new SymbolQueryClosure(0,env,globals))).forceAllSolutions ();
((Sexp)env.defineVariable(MappingSymbols.SetContextClassification , new SymbolQueryClosure(2,env,globals))).forceAllSolutions ();
// Returns the defineVariable result of this last binding, which execbody forces.
return env.defineVariable(MappingSymbols.SetParametersList , new SymbolQueryClosure(3,env,globals));
}
/// <summary>
/// The type slot and its getter: GetExpType is closure 0, so calling it runs ResolveAllNames.
/// </summary>
public Flowable DefineHeadVariable (Environment env, Globals globals)
{
((Sexp)env.defineVariable(MappingSymbols.TypeSymbol ,Compound.nil)).forceAllSolutions ();
return env.defineVariable(MappingSymbols.GetExpType , new ProcedureClosure (0,env,globals));
}
/// <summary>
/// base receives DollarJoker; env, globals and type are set here, and the instance registers itself
/// under VjExpression in e.
/// </summary>
public ModuleTypeConstructor (Environment e, Globals g)
:base (MappingSymbols.DollarJoker)
{
	env = e;
	globals = g;
	type = MappingSymbols.VjExpression;
	e.defineVariable(MappingSymbols.VjExpression,this);
}
/// <summary>
/// Accepts only a one-element list and binds Expression to that element in a fresh frame. For
/// example, (x) gives a frame binding Expression to x, while nil or (x y) yields the empty stream.
/// </summary>
public override Flowable match (Compound exp,Environment env, Globals globals)
{
 Frame frame  = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
	{
		frame  = frame.addBinding(new Binding(MappingSymbols.Expression , exp.car));
		return frame;
	}
	else
		return KStream.theEmptyStream ;
}
}
	/// <summary>
	/// Matches a DollarDot form whose two operands are an enclosing-instance sequence and the
	/// enclosing-instance name; the constructor registers the property under
	/// EnclosingInstanceSequence.
	/// </summary>
	[Serializable]
public class TypedSymbolProperty : Property
{
public TypedSymbolProperty(Environment e, Globals g)
{
	env = e;
	globals = g;
	type = MappingSymbols.EnclosingInstanceSequence;
	env.defineVariable(MappingSymbols.EnclosingInstanceSequence,this);
}
/// <summary>
/// Starts from the empty frame PairFrame.nil; a successful match returns that frame unchanged, so
/// it adds no bindings.
/// </summary>
public override Flowable smatch (Sexp exp,Environment env, Globals globals)
{
Flowable flag  = null;
Frame frame  = PairFrame.nil;
flag  = MatchExpression (exp , frame , env, globals);
return flag;
}
public Flowable MatchExpression (Sexp exp,Frame cframe, Environment env, Globals globals)
{
// A non-null result from wfeFunctorCheckExpression is treated as a Compound whose cdr holds the
// operands.
if((exp = WfeHelper.wfeFunctorCheckExpression (exp,MappingSymbols.DollarDot)) != null)
	return MatchTypeAndSymbol((((Compound)exp)).cdr , cframe , env, globals);
else
	return KStream.theEmptyStream ;
}
public Flowable MatchTypeAndSymbol (Compound exp,Frame cframe, Environment env, Globals globals)
{
// Operands (s n) match only when AMHelper.isType finds s of type EnclosingInstanceSequence and n
// equals EnclosingInstanceName; any length other than 2 fails.
if(exp.Length () == 2)
if(	(!AMHelper.isType(MappingSymbols.EnclosingInstanceSequence , exp.car, env, globals)))
	return KStream.theEmptyStream ;
else
{
 exp  = exp.cdr;
if(!(exp.car.equalp(PrimitiveConstants.EnclosingInstanceName)))
return KStream.theEmptyStream ;
else
{
 exp  = exp.cdr;
return cframe;
}
}
else
	return KStream.theEmptyStream ;
}
}
	/// <summary>
	/// Single-operand counterpart of TypedSymbolProperty for DollarId forms; it registers under the
	/// same EnclosingInstanceSequence name and type.
	/// </summary>
	[Serializable]
public class SymbolProperty : Property
{
public SymbolProperty(Environment e, Globals g)
{
	env = e;
	globals = g;
	type = MappingSymbols.EnclosingInstanceSequence;
	env.defineVariable(MappingSymbols.EnclosingInstanceSequence,this);
}
public override Flowable smatch (Sexp exp,Environment env, Globals globals)
{
Flowable flag  = null;
Frame frame  = PairFrame.nil;
flag  = MatchExpression (exp , frame , env, globals);
return flag;
}
public Flowable MatchExpression (Sexp exp,Frame cframe, Environment env, Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression (exp,MappingSymbols.DollarId)) != null)
	return MatchSymbolOnly((((Compound)exp)).cdr , cframe , env, globals);
else
	return KStream.theEmptyStream ;
}
/// <summary>
/// Succeeds only for exactly one operand equal to EnclosingInstanceName; nil, or two or more
/// operands, fail.
/// </summary>
public Flowable MatchSymbolOnly (Compound exp,Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(PrimitiveConstants.EnclosingInstanceName))
	return cframe;
else
	return KStream.theEmptyStream ;
}
}
}
