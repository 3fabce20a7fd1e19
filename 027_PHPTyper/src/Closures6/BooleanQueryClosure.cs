/*
 * Implements four built-in procedures, chosen by the closure id passed to the constructor, that
 * match their argument list and answer with TRUE, FALSE or the result of calling another bound
 * procedure. apply turns a successful match into a frame stream. It then either runs the case body
 * on the head frame, or, when exp is the z12789 symbol, flat-maps the body over the stream through
 * call with label 0. A failed match falls back to the empty stream, to exp itself when it is a
 * symbol, or to an OutOfTheLanguageException.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures6{
[Serializable]
public class BooleanQueryClosure : ClosureAtom
{
public override Flowable call (int label, object[] state, Sexp arg)
{
Flowable result=null;
switch(label)
{
case 0:{
{
// The adjoined environment passes through the shared InternalFunction.addjoinresult field, which
// each call overwrites; ReturnTrue ignores it and yields TRUE for every frame.
InternalFunction.addjoinresult=env.adjoin((Frame)(object)arg.getHead());
result=ReturnTrue(InternalFunction.addjoinresult,(Globals)state[0]);
}
}
break;
}
return result;
}

private int closureid = 0; 
public BooleanQueryClosure(int cid, Environment env, Globals globals) : 
base(env){ this.closureid = cid;}


public override Flowable apply (Compound args, Flowable exp, Globals globals) 
{ Flowable result=null; Flowable intervalue=null;
switch(closureid) 
{
case 3:{
// Case 3 matches only a single argument that is a z13305 form with no operands, e.g. (z13305);
// (z13305 x) or two arguments give the empty stream.
intervalue=EvaluateSingleArgument(args,env,globals);
if(intervalue!=KStream.theEmptyStream)
 { if((object)exp!=(object)KnownSymbols.z12789) 
 { result=ReturnTrue(env.adjoin((Frame)(object)intervalue.getHead()),globals);} 
 else { result=intervalue.flatmap(
 new GenericInternalFunction(this,0,new object[]{globals})); }}} 
 break;
 /*End of 3*/
case 2:{
// Any single argument matches and the answer is FALSE; zero or two arguments fall through to the
// failure handling below.
intervalue=CheckSingleArgument(args,env,globals);
if(intervalue!=KStream.theEmptyStream)
 { result=ReturnFalse(env.adjoin((Frame)(object)intervalue.getHead()),globals);}} 
 break;
 /*End of 2*/
case 1:{
// Succeeds only with no arguments, in which case it calls the procedure bound to z13305 with an
// empty argument list.
if(args==Compound.nil)
 { intervalue=PairFrame.nil;
 result=InvokeNamedProcedure(env.adjoin((Frame)(object)intervalue.getHead()),globals);}
 else intervalue=KStream.theEmptyStream;} 
 break;
 /*End of 1*/
case 0:{
if(args==Compound.nil)
 { intervalue=PairFrame.nil;
 // Calls the procedure bound to m2742 with a cached one-element argument list.
 result=ApplyCachedArguments(env.adjoin((Frame)(object)intervalue.getHead()),globals);}
 else intervalue=KStream.theEmptyStream;} 
 break;
 /*End of 0*/
}/*End Switch*/
// Reached whenever a case's match failed; a non-symbol, non-z12789 exp cannot be answered and is
// rejected.
if(intervalue==KStream.theEmptyStream)
 { if((object)exp==(object)KnownSymbols.z12789) result=KStream.theEmptyStream;
 else if(exp is SymbolAtom) result=exp;
 else throw new OutOfTheLanguageException(exp);}
 return result;}

public Flowable ApplyCachedArguments(Environment env,Globals globals)
{Flowable procedure=env.lookupVariable((Sexp)KnownSymbols.m2742);
Compound arguments;
// The argument list holding m3308 is built on first use and kept in the static TypeLabels.z13309,
// so later calls reuse the same Compound.
if(TypeLabels.z13309!=null) arguments=TypeLabels.z13309;
else { arguments=new Compound((Sexp)TypeLabels.m3308,(Compound)Compound.nil);
 TypeLabels.z13309=arguments; }
return procedure.apply(arguments,(Flowable)null,globals);

}

public Flowable ReturnTrue(Environment env,Globals globals)
{return Globals.TRUE;

}

public Flowable InvokeNamedProcedure(Environment env,Globals globals)
{return env.lookupVariable((Sexp)KnownSymbols.z13305).apply((Compound)Compound.nil,(Flowable)null,globals);

}

public Flowable ReturnFalse(Environment env,Globals globals)
{return Globals.FALSE;

}

public Flowable CheckSingleArgument(Compound exp,Environment env, Globals globals)
{Frame cframe=PairFrame.nil;
 if(exp!=Compound.nil)
 if(exp.cdr==Compound.nil)
 return cframe;
 else return KStream.theEmptyStream;
else return KStream.theEmptyStream;

}
public Flowable FinishArgumentList(Compound exp,Frame cframe, Environment env, Globals globals)
{if(exp==Compound.nil)
return cframe;
 return KStream.theEmptyStream;

}
public Flowable ProcessFunctorArguments(Sexp exp,Frame cframe,Environment env,Globals globals)
{exp=WfeHelper.wfeFunctorCheckExpression((Sexp)exp,(Sexp)KnownSymbols.z13305); 
if(exp!=null) 
return FinishArgumentList((Compound)((Compound)exp).cdr,cframe,env,globals);
 return KStream.theEmptyStream;

}
public Flowable EvaluateSingleArgument(Compound exp,Environment env, Globals globals)
{Frame cframe=PairFrame.nil;
 if(exp!=Compound.nil)
 if(exp.cdr==Compound.nil)
 return ProcessFunctorArguments((Sexp)exp.car,cframe,env,globals);
 else return KStream.theEmptyStream;
else return KStream.theEmptyStream;

}
}
}
