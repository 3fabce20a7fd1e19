/*
 * Implements four built-in procedures selected by the closure id. Each matches its argument list
 * into a frame stream and, when exp is the z12789 symbol, flat-maps the case body through call
 * instead of running it on the head frame. In case 1 the single argument must be an m2624 form
 * with exactly one operand, and label 1 binds the whole form to z12761 in each frame.
 * DefineAndForceSolutions then runs the m2766 executor over that form, stores the result as m2772,
 * and passes it with the form to m2760. Case 0 returns the value of m2644 for a bare z12809 form,
 * while cases 2 and 3 take no arguments and call bound procedures.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures6{
[Serializable]
public class CollectSolutionsClosure : ClosureAtom
{
public override Flowable call (int label, object[] state, Sexp arg)
{
Flowable result=null;
switch(label)
{
case 0:{
{
// Labels 0 and 2 are the deferred bodies of apply cases 0 and 1; label 1 is the binding step
// queued by EvaluateThenFlatMap, whose state array holds the form, environment and globals in that
// order.
InternalFunction.addjoinresult=env.adjoin((Frame)(object)arg.getHead());
result=ReturnBoundList(InternalFunction.addjoinresult,(Globals)state[0]);
}
}
break;
case 1:{
{
result=BindArgument((Sexp)state[0],(Frame)(object)arg,(Environment)state[1],(Globals)state[2]);
}
}
break;
case 2:{
{
InternalFunction.addjoinresult=env.adjoin((Frame)(object)arg.getHead());
result=DefineAndForceSolutions(InternalFunction.addjoinresult,(Globals)state[0]);
}
}
break;
}
return result;
}

private int closureid = 0; 
public CollectSolutionsClosure(int cid, Environment env, Globals globals) : 
base(env){ this.closureid = cid;}


public override Flowable apply (Compound args, Flowable exp, Globals globals) 
{ Flowable result=null; Flowable intervalue=null;
switch(closureid) 
{
case 3:{
if(args==Compound.nil)
 { intervalue=PairFrame.nil;
 result=InvokeDefaultProcedure(env.adjoin((Frame)(object)intervalue.getHead()),globals);}
 else intervalue=KStream.theEmptyStream;} 
 break;
 /*End of 3*/
case 2:{
if(args==Compound.nil)
 { intervalue=PairFrame.nil;
 result=ApplyCrossProduct(env.adjoin((Frame)(object)intervalue.getHead()),globals);}
 else intervalue=KStream.theEmptyStream;} 
 break;
 /*End of 2*/
case 1:{
// Frames coming out of this match already carry z12761 bound to the matched form, which
// DefineAndForceSolutions reads.
intervalue=ExtractSingleArgument(args,env,globals);
if(intervalue!=KStream.theEmptyStream)
 { if((object)exp!=(object)KnownSymbols.z12789) 
 { result=DefineAndForceSolutions(env.adjoin((Frame)(object)intervalue.getHead()),globals);} 
 else { result=intervalue.flatmap(
 new GenericInternalFunction(this,2,new object[]{globals})); }}} 
 break;
 /*End of 1*/
case 0:{
intervalue=ExtractOneArgument(args,env,globals);
if(intervalue!=KStream.theEmptyStream)
 { if((object)exp!=(object)KnownSymbols.z12789) 
 { result=ReturnBoundList(env.adjoin((Frame)(object)intervalue.getHead()),globals);} 
 else { result=intervalue.flatmap(
 new GenericInternalFunction(this,0,new object[]{globals})); }}} 
 break;
 /*End of 0*/
}/*End Switch*/
// Same failure handling as a failed match anywhere: the empty stream for z12789, exp itself for
// any other symbol, otherwise an exception.
if(intervalue==KStream.theEmptyStream)
 { if((object)exp==(object)KnownSymbols.z12789) result=KStream.theEmptyStream;
 else if(exp is SymbolAtom) result=exp;
 else throw new OutOfTheLanguageException(exp);}
 return result;}

public Flowable InvokeDefaultProcedure(Environment env,Globals globals)
{return env.lookupVariable((Sexp)KnownSymbols.z13305).apply((Compound)Compound.nil,(Flowable)null,globals);

}

/// <summary>
/// Conses the value of m2644 onto the empty list and passes that list to the procedure bound to
/// m2624.
/// </summary>
public Flowable ApplyCrossProduct(Environment env,Globals globals)
{return env.lookupVariable((Sexp)KnownSymbols.m2624).apply(env.lookupVariable((Sexp)KnownSymbols.m2644).crossCons((Flowable)Compound.nil),(Flowable)null,globals);

}

public Flowable ExtractSingleArgument(Compound exp,Environment env, Globals globals)
{Frame cframe=PairFrame.nil;
 if(exp!=Compound.nil)
 if(exp.cdr==Compound.nil)
 return EvaluateThenFlatMap((Sexp)exp.car,cframe,env,globals);
 else return KStream.theEmptyStream;
else return KStream.theEmptyStream;

}
public Flowable EvaluateThenFlatMap(Sexp exp,Frame cframe, Environment env, Globals globals)
{Flowable intervalue=MatchFunctorArguments(exp,cframe,env,globals);
// The binding step runs after the functor match, so only matched frames receive the z12761
// binding.
return intervalue.flatmap(
 new GenericInternalFunction(this,1,new object[]{exp,env,globals}));

}
public Flowable BindArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
{cframe=cframe.addBinding(new Binding(KnownSymbols.z12761,(Flowable)exp));
return cframe;

}
public Flowable MatchFunctorArguments(Sexp exp,Frame cframe,Environment env,Globals globals)
{exp=WfeHelper.wfeFunctorCheckExpression((Sexp)exp,(Sexp)KnownSymbols.m2624); 
if(exp!=null) 
return ReturnSingleFrame((Compound)((Compound)exp).cdr,cframe,env,globals);
 return KStream.theEmptyStream;

}
/// <summary>
/// Exactly one operand is required: (m2624) or (m2624 a b) give the empty stream.
/// </summary>
public Flowable ReturnSingleFrame(Compound exp,Frame cframe, Environment env, Globals globals)
{if(exp!=Compound.nil)
 if(exp.cdr==Compound.nil)
return cframe;
 return KStream.theEmptyStream;

}

/// <summary>
/// Order matters: m2772 is defined here and its solutions forced before the next statement looks it
/// up, so swapping the two statements would break that lookup.
/// </summary>
public Flowable DefineAndForceSolutions(Environment env,Globals globals)
{((Sexp)env.defineVariable(KnownSymbols.m2772,MUtils.the_sexecuting(KnownSymbols.m2766,env.lookupVariable((Sexp)KnownSymbols.z12761)).apply(env.lookupVariable((Sexp)KnownSymbols.m2644).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();

// Applies m2760 to the list (m2772's value, z12761's value) and forces its solutions; the result
// is discarded, and m2772's value is returned instead.
env.lookupVariable((Sexp)KnownSymbols.m2760).apply(env.lookupVariable((Sexp)KnownSymbols.m2772).crossCons(env.lookupVariable((Sexp)KnownSymbols.z12761).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).forceAllSolutions();
return env.lookupVariable((Sexp)KnownSymbols.m2772);

}

public Flowable ExtractOneArgument(Compound exp,Environment env, Globals globals)
{Frame cframe=PairFrame.nil;
 if(exp!=Compound.nil)
 if(exp.cdr==Compound.nil)
 return MatchAlternateFunctor((Sexp)exp.car,cframe,env,globals);
 else return KStream.theEmptyStream;
else return KStream.theEmptyStream;

}
public Flowable MatchAlternateFunctor(Sexp exp,Frame cframe, Environment env, Globals globals)
{exp=WfeHelper.wfeFunctorCheckExpression((Sexp)exp,(Sexp)KnownSymbols.z12809); 
if(exp!=null) 
return FinishAlternateArguments((Compound)((Compound)exp).cdr,cframe,env,globals);
 return KStream.theEmptyStream;

}
public Flowable FinishAlternateArguments(Compound exp,Frame cframe, Environment env, Globals globals)
{if(exp==Compound.nil)
return cframe;
 return KStream.theEmptyStream;

}
public Flowable ReturnBoundList(Environment env,Globals globals)
{return env.lookupVariable((Sexp)KnownSymbols.m2644);

}
}
}
