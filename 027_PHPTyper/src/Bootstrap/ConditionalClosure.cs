/*
 * A closure whose apply runs one of four match-then-build pairs, chosen by the id given at
 * construction. Each matcher tries to bind parts of the argument list into a new frame. On
 * success, its paired builder runs in the closure environment adjoined with that frame. Builders
 * look up functions in the environment and apply them, and later steps come back through call by
 * labels 0, 1 and 2 with env and globals passed in state arrays. When a match fails, the result
 * depends on exp: an empty stream, the symbol itself, or an exception.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Bootstrap
{
[Serializable]
public class ConditionalClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Label 551 yields TRUE and 552 yields FALSE; any other label returns null. EvaluateBranch passes
/// these two labels to ifinternalfunction.
/// </summary>
public override Flowable ifmethod(int label,Environment env,Globals globals)
{
Flowable result=null;
switch(label)
{
case 551:
result=Globals.TRUE; break;
case 552:
result=Globals.FALSE; break;
}
return result;
}
/// <summary>
/// Accepts only a one-element list and binds that element to XSymbol, so (a) binds X to a while nil
/// or (a b) give the empty stream.
/// </summary>
public Flowable MatchSingleOperand(Compound exp, Environment env,Globals globals)
{
Frame frame=PairFrame.nil;
if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))
{
frame=frame.addBinding(new Binding(Symbols.XSymbol,exp.car));
return frame;
}
return KStream.theEmptyStream;
}
public Flowable LookupOperand(Environment env,Globals globals)
{
return env.lookupVariable(Symbols.XSymbol);
}
/// <summary>
/// Same shape check as MatchSingleOperand, but the element must also pass the TidSymbol type test
/// and is bound to VarSymbol.
/// </summary>
public Flowable MatchTypedOperand(Compound exp, Environment env,Globals globals)
{
Frame frame=PairFrame.nil;
if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))
{
if((Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.TidSymbol,exp.car,env,globals)))
{
frame=frame.addBinding(new Binding(Symbols.VarSymbol,exp.car));
}else
return KStream.theEmptyStream;
return frame;
}
return KStream.theEmptyStream;
}
public Flowable EvaluateBranch(Environment env,Globals globals)
{
// Runs Val on the bound Var, applies GetHash to that value and Primitives, and tests the result
// against nil with EqualPredicate. The boolean then passes through ifinternalfunction with the
// labels ifmethod maps to FALSE and TRUE.
Flowable condition = env.lookupVariable(Symbols.EqualPredicateSymbol).apply(env.lookupVariable(Symbols.GetHashSymbol).apply((Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.ValSymbol,env.lookupVariable(Symbols.VarSymbol)).crossCons((env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(Compound.nil)))),null,globals).crossCons(((Sexp)Compound.nil).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(552,551,this,env,globals));
// The condition continues through call label 2, which is ReduceCondition.
return condition.flatmap(new GenericInternalFunction(this,2,new object[]{env,globals}));
}
/// <summary>
/// A symbolic argument cannot be decided, so it throws. FALSE triggers ExternalBoundPredicate on
/// Var, and that result continues through label 1. Any other constant is returned unchanged.
/// </summary>
public Flowable ReduceCondition(Sexp arg, Environment env,Globals globals)
{
if((arg.symbolicP())){
throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");}
if(((arg==Globals.FALSE))){
return  env.lookupVariable(Symbols.ExternalBoundPredicateSymbol).apply(env.lookupVariable(Symbols.VarSymbol).crossCons(Compound.nil),null,globals).flatmap(new GenericInternalFunction(this,1,new object[]{env,globals}));
}
else
return arg;
}
/// <summary>
/// Final step of the chain: it still rejects symbolic values, and every non-symbolic value, FALSE
/// included, comes back as given.
/// </summary>
public Flowable ReduceConditionConstant(Sexp arg, Environment env,Globals globals)
{
if((arg.symbolicP())){
throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");}
if(((arg==Globals.FALSE))){
return  Globals.FALSE;
}
else
return arg;
}
/// <summary>
/// Needs exactly two elements: the first is bound to Key, and the second is bound to Value only if
/// it satisfies TypeConstraint.
/// </summary>
public Flowable MatchTwoPartClause(Compound exp, Environment env,Globals globals)
{
Frame frame=PairFrame.nil;
if((exp.Length()==2))
{
frame=frame.addBinding(new Binding(Symbols.KeySymbol,exp.car));
exp=exp.cdr;
if((Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.TypeConstraintSymbol,exp.car,env,globals)))
{
frame=frame.addBinding(new Binding(Symbols.ValueSymbol,exp.car));
}else
return KStream.theEmptyStream;
exp=exp.cdr;
return frame;
}
return KStream.theEmptyStream;
}
public Flowable BuildTwoPartResult(Environment env,Globals globals)
{
// Calls PutHash with Key, Primitives and an Entry built from a clone of Value plus Op. Op is not
// bound by MatchTwoPartClause, so it is read from the enclosing environment.
return      env.lookupVariable(Symbols.PutHashSymbol).apply(env.lookupVariable(Symbols.KeySymbol).crossCons(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(env.lookupVariable(Symbols.EntrySymbol).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.CloneSymbol,env.lookupVariable(Symbols.ValueSymbol)).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(Symbols.OpSymbol).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil))),null,globals);
}
/// <summary>
/// For example, (k (entry v op)) binds Key to k and hands (entry v op) to MatchFunctorClause; any
/// extra element fails.
/// </summary>
public Flowable MatchClauseBody(Compound exp, Environment env,Globals globals)
{
Frame frame=PairFrame.nil;
if((exp!=Compound.nil))
{
frame=frame.addBinding(new Binding(Symbols.KeySymbol,exp.car));
exp=exp.cdr;
}else
return KStream.theEmptyStream;
if(((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))
return  MatchFunctorClause(exp.car,frame,env,globals);
return KStream.theEmptyStream;
}
public Flowable MatchFunctorClause(Sexp exp, Frame cframe,Environment env,Globals globals)
{
// A non-null check result is cast to Compound, and its cdr, the functor's arguments, is bound
// next.
if((((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.EntrySymbol)))!=null))
return BindClauseParts(((Compound)exp).cdr,cframe,env,globals);
return KStream.theEmptyStream;
}
public Flowable BindClauseParts(Compound exp, Frame cframe,Environment env,Globals globals)
{
// Exactly two arguments are bound to Value and Op, added to the frame carried in from
// MatchClauseBody.
if((exp.Length()==2))
{
cframe=cframe.addBinding(new Binding(Symbols.ValueSymbol,exp.car));
exp=exp.cdr;
cframe=cframe.addBinding(new Binding(Symbols.OpSymbol,exp.car));
exp=exp.cdr;
return cframe;
}
return KStream.theEmptyStream;
}
public Flowable BuildClauseResult(Environment env,Globals globals)
{
// Builds the same PutHash call as BuildTwoPartResult, here with Op taken from the matched clause.
return      env.lookupVariable(Symbols.PutHashSymbol).apply(env.lookupVariable(Symbols.KeySymbol).crossCons(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(env.lookupVariable(Symbols.EntrySymbol).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.CloneSymbol,env.lookupVariable(Symbols.ValueSymbol)).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(Symbols.OpSymbol).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil))),null,globals);
}
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable result=null;
switch(label)
{
case 0:
// The adjoined environment is kept in the static addjoinresult before use. For label 0, state[0]
// holds globals, while labels 1 and 2 carry env at 0 and globals at 1.
InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
result= BuildClauseResult(InternalFunction.addjoinresult,(Globals) state[0]);
break;
case 1:
result= ReduceConditionConstant(arg,(Environment) state[0],(Globals) state[1]);
break;
case 2:
result= ReduceCondition(arg,(Environment) state[0],(Globals) state[1]);
break;
}
return result;
}
int closureid=0;
public ConditionalClosure(int cid,Environment env, Globals globals):base(env)
{
closureid=cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable result = null;
Flowable r = null;
switch(closureid)
{
case 3:
r=MatchSingleOperand(args,env,globals);
if(r!=KStream.theEmptyStream)
result=LookupOperand(env.adjoin((Frame) r.getHead()),globals);
break;
case 2:
r=MatchTypedOperand(args,env,globals);
if(r!=KStream.theEmptyStream)
result=EvaluateBranch(env.adjoin((Frame) r.getHead()),globals);
break;
case 1:
r=MatchTwoPartClause(args,env,globals);
if(r!=KStream.theEmptyStream)
result=BuildTwoPartResult(env.adjoin((Frame) r.getHead()),globals);
break;
case 0:
r=MatchClauseBody(args,env,globals);
if(r!=KStream.theEmptyStream)
{
// With CallXOperator, every frame in the stream goes through call label 0; otherwise only the head
// frame is built.
if(exp != Symbols.CallXOperatorSymbol)
result=BuildClauseResult(env.adjoin((Frame) r.getHead()),globals);
else
result= r.flatmap(new GenericInternalFunction(this,0,new object[]{globals}));
}
break;
}
if(r==KStream.theEmptyStream)
{
// A failed match with CallXOperator yields no results, a symbol expression is returned as is, and
// any other expression is outside the language.
if(exp==Symbols.CallXOperatorSymbol)
result= KStream.theEmptyStream;
else
if((exp is SymbolAtom))
result= exp;
else 
throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
return result;
}
}
}
