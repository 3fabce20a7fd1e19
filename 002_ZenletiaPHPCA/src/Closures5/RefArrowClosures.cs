/*
 * Three serializable closure types run numbered entry points, chosen by the id passed to their
 * constructors. Each apply call checks the argument list against the shape that entry expects.
 * When it matches, any single argument is bound in a fresh frame adjoined to the captured
 * environment and the entry's body runs. When it does not match, the result is an empty stream,
 * the exp symbol itself, or an exception, depending on exp. Several bodies pass a variable through
 * NullQuery and flatmap the result with an ifinternalfunction that carries two ifmethod labels:
 * one computes and stores the variable, the other returns a held value or TRUE. Some entries build
 * a new closure of the same class and apply it at once to run another entry in the current
 * environment.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
namespace Zenletia.PHPCA.Closures5
{




/// <summary>
/// Ids 2 and 3 take exactly one argument and ids 0 and 1 take none; each body works from the value
/// bound to Expression.
/// </summary>
[Serializable]
public class ProcedureClosure : ClosureAtom{

/// <summary>
/// Selects the entry apply runs; an id outside the switch cases leaves both ret and jfa null, so
/// apply returns null.
/// </summary>
private int closureid = 0;
public ProcedureClosure(int cid,Environment env,Globals globals):
base(env){

this.closureid=cid;
}
/// <summary>
/// jfa holds the binding outcome: a frame-bearing value when args match, or KStream.theEmptyStream
/// when they do not.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){
Flowable ret=null;
Flowable jfa=null;

switch(this.closureid){
case 3:
jfa=BindTypedArgument(args,env,globals);
if(jfa != KStream.theEmptyStream){
ret=ApplyPairedArgs(env.adjoin((Frame)jfa.getHead()), globals); }
break; 
case 2:
jfa=BindSingleArgument(args,env,globals);
if(jfa != KStream.theEmptyStream){
ret=ApplyNestedCall(env.adjoin((Frame)jfa.getHead()), globals); }
break; 
case 1:
// Zero-argument entries match only the empty list; PairFrame.nil supplies an empty frame, so the
// body still runs in a new layer over env.
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=ExecuteSexecuting(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 0:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=InvokeWithArgument(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
}/*closes switch statement*/
// On a mismatch, an exp of CallXOperator gives an empty stream, any other SymbolAtom is returned
// unchanged, and anything else raises OutOfTheLanguageException. Example: calling id 0 with one
// argument and a plain symbol as exp returns that symbol.
if(jfa == KStream.theEmptyStream){
if(exp == TranslatorSymbols.CallXOperator)
ret = KStream.theEmptyStream;
else if (exp is SymbolAtom)
ret = exp;
else
 throw new OutOfTheLanguageException(exp);
}
return ret;
}/*closes apply or method*/
/// <summary>
/// Matches exactly one argument that AMHelper.isType accepts as Scope, and binds it to ScopeSymbol.
/// For args (x), exp.car is x and exp.cdr is nil, so x is type-checked; for (x y) the cdr is not
/// nil and the empty stream is returned, as it is when the type check fails.
/// </summary>
public Flowable BindTypedArgument(Compound exp,Environment env,Globals globals) {Frame outEnv =PairFrame.nil ;if (exp != Compound.nil  && exp.cdr == Compound.nil){ if(AMHelper.isType(TranslatorSymbols.Scope,exp.car,env,globals)){ outEnv=outEnv.addBinding( new Binding(TranslatorSymbols.ScopeSymbol,(Flowable) exp.car));}else{ return KStream.theEmptyStream; }return outEnv;} else{return KStream.theEmptyStream;}}
/// <summary>
/// Calls ToTypeStar with the two-element list (Expression, ScopeSymbol), built by crossCons onto
/// nil, so the scope bound by BindTypedArgument is the second argument.
/// </summary>
public Flowable ApplyPairedArgs(Environment env,Globals globals) {return env.lookupVariable(TranslatorSymbols.ToTypeStar).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.ScopeSymbol).crossCons((Flowable)Compound.nil)),null, globals);}
/// <summary>
/// Same one-argument check as BindTypedArgument, but with no type test; the argument is bound to
/// Tl.
/// </summary>
public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals) {Frame outEnv =PairFrame.nil ;if (exp != Compound.nil  && exp.cdr == Compound.nil){ outEnv=outEnv.addBinding( new Binding(TranslatorSymbols.Tl,(Flowable) exp.car));return outEnv;} else{return KStream.theEmptyStream;}}
/// <summary>
/// Applies ArrowOperator to Expression, then passes that single result as the only argument to
/// ParenMarker.
/// </summary>
public Flowable ApplyNestedCall(Environment env,Globals globals) {return env.lookupVariable(TranslatorSymbols.ParenMarker).apply(env.lookupVariable(TranslatorSymbols.ArrowOperator).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Flowable)Compound.nil),null, globals).crossCons((Flowable)Compound.nil),null, globals);}
/// <summary>
/// MUtils.the_sexecuting receives CalcHandle and the value of Expression, and the object it returns
/// is applied to the empty list.
/// </summary>
public Flowable ExecuteSexecuting(Environment env,Globals globals) {return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.CalcHandle,env.lookupVariable(TranslatorSymbols.Expression)).apply((Compound)Compound.nil,null, globals);}
public Flowable InvokeWithArgument(Environment env,Globals globals) {return env.lookupVariable(TranslatorSymbols.GetTypeName).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons((Flowable)Compound.nil),null, globals);}

}/* closes the class */

/// <summary>
/// Id 0 re-enters id 1 through a new closure, id 1 evaluates FromUserQuery through the Temp and
/// NullQuery sequence, and ids 2 and 3 each take one argument.
/// </summary>
[Serializable]
public class SolverClosure : ClosureAtom{

private int closureid = 0;
public SolverClosure(int cid,Environment env,Globals globals):
base(env){

this.closureid=cid;
}
/// <summary>
/// Serves the two labels SolveAndCollect passes to ifinternalfunction: 572 computes and stores
/// FromUserQuery, and 571 returns the value held in Temp.
/// </summary>
public override Flowable ifmethod (int label,Environment env,Globals globals){
Flowable ret = null;


switch(label){

case 571:
ret = env.lookupVariable(TranslatorSymbols.Temp);
break;
// Overwrites FromUserQuery with StIsFromUser applied to the handle from GetHandle; whatever
// setVariable returns is this label's result.
case 572:
ret = env.setVariable(TranslatorSymbols.FromUserQuery,
env.lookupVariable(
TranslatorSymbols.StIsFromUser).apply(
env.lookupVariable(
TranslatorSymbols.GetHandle).apply(
(Compound)Compound.nil, null, globals).crossCons(
(Flowable)Compound.nil),null, globals));

break;
} /*closes switch*/

return ret;
}
public override Flowable apply(Compound args,Flowable exp,Globals globals){
Flowable ret=null;
Flowable jfa=null;

switch(this.closureid){
case 1:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=SolveAndCollect(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 3:
jfa=BindResultArgument(args,env,globals);
if(jfa != KStream.theEmptyStream){
ret=StoreResult(env.adjoin((Frame)jfa.getHead()), globals); }
break; 
case 2:
jfa=BindOperandArgument(args,env,globals);
if(jfa != KStream.theEmptyStream){
ret=ReturnNil(env.adjoin((Frame)jfa.getHead()), globals); }
break; 
case 0:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=RunFirstStep(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
}/*closes switch statement*/
// Same mismatch handling as ProcedureClosure.apply; for ids 0 and 1, any non-empty args land here.
if(jfa == KStream.theEmptyStream){
if(exp == TranslatorSymbols.CallXOperator)
ret = KStream.theEmptyStream;
else if (exp is SymbolAtom)
ret = exp;
else
 throw new OutOfTheLanguageException(exp);
}
return ret;
}/*closes apply or method*/
/// <summary>
/// Binds a single argument to Params; zero or several arguments yield the empty stream.
/// </summary>
public Flowable BindResultArgument(Compound exp,Environment env,Globals globals) {Frame outEnv =PairFrame.nil ;if (exp != Compound.nil  && exp.cdr == Compound.nil){ outEnv=outEnv.addBinding( new Binding(TranslatorSymbols.Params,(Flowable) exp.car));return outEnv;} else{return KStream.theEmptyStream;}}
/// <summary>
/// Copies the argument bound by BindResultArgument into ParametersList and returns what setVariable
/// returns.
/// </summary>
public Flowable StoreResult(Environment env,Globals globals) {return env.setVariable(TranslatorSymbols.ParametersList,env.lookupVariable(TranslatorSymbols.Params));}
public Flowable BindOperandArgument(Compound exp,Environment env,Globals globals) {Frame outEnv =PairFrame.nil ;if (exp != Compound.nil  && exp.cdr == Compound.nil){ outEnv=outEnv.addBinding( new Binding(TranslatorSymbols.Value,(Flowable) exp.car));return outEnv;} else{return KStream.theEmptyStream;}}
/// <summary>
/// Returns nil whatever was bound to Value.
/// </summary>
public Flowable ReturnNil(Environment env,Globals globals) {return Compound.nil;}
/// <summary>
/// Builds a SolverClosure with id 1 over the current environment and applies it to the empty list,
/// which runs SolveAndCollect; nil args always match id 1, so the mismatch branch that would
/// inspect the null exp is not reached.
/// </summary>
public Flowable RunFirstStep(Environment env,Globals globals) {return new SolverClosure(1 ,env, globals).apply((Compound)Compound.nil, null, globals);}
/// <summary>
/// Defines Temp as the current FromUserQuery and forces all of its solutions before NullQuery tests
/// it; the flatmap then uses ifmethod labels 572 and 571. The cast to Sexp requires defineVariable
/// to return an Sexp.
/// </summary>
public Flowable SolveAndCollect(Environment env,Globals globals) {((Sexp)env.defineVariable(TranslatorSymbols.Temp,env.lookupVariable(TranslatorSymbols.FromUserQuery))).forceAllSolutions(); return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons((Flowable)Compound.nil),null, globals).flatmap(new ifinternalfunction(572, 571, this, env, globals));}

}/* closes the class */

/// <summary>
/// Ids 2 and 4 re-enter ids 3 and 5 through new closures, while ids 0, 1, 3 and 5 each test one
/// variable with NullQuery and flatmap into ifmethod labels; every id takes no arguments.
/// </summary>
[Serializable]
public class ConstraintClosure : ClosureAtom{

private int closureid = 0;
public ConstraintClosure(int cid,Environment env,Globals globals):
base(env){

this.closureid=cid;
}
/// <summary>
/// Label pairs are 569/570 for Parent, 567/568 for CompleteName, 565/566 for Handle and 563/564 for
/// TypeSymbol; in each pair the even label recomputes and stores the variable.
/// </summary>
public override Flowable ifmethod (int label,Environment env,Globals globals){
Flowable ret = null;


switch(label){

case 569:
ret = env.lookupVariable(TranslatorSymbols.Temp);
break;
case 570:
ret = env.setVariable(TranslatorSymbols.Parent,
env.lookupVariable(
TranslatorSymbols.StGetParent).apply(
env.lookupVariable(
TranslatorSymbols.GetHandle).apply(
(Compound)Compound.nil, null, globals).crossCons(
(Flowable)Compound.nil),null, globals));

break;

case 567:
ret = env.lookupVariable(TranslatorSymbols.Temp);
break;
case 568:
ret = env.setVariable(TranslatorSymbols.CompleteName,
env.lookupVariable(
TranslatorSymbols.StGetCompleteName).apply(
env.lookupVariable(
TranslatorSymbols.GetHandle).apply(
(Compound)Compound.nil, null, globals).crossCons(
(Flowable)Compound.nil),null, globals));

break;

// The Handle pair yields TRUE rather than the variable, because ForceConstraintSolutions only
// forces this stream and then reads Handle itself.
case 565:
ret = Globals.TRUE ;
break;
// MakeHandle gets a two-element list: the value of ContextClassification and the result of calling
// CalcHandle with no arguments.
case 566:
ret = env.setVariable(TranslatorSymbols.Handle,
env.lookupVariable(
TranslatorSymbols.MakeHandle).apply(
env.lookupVariable(
TranslatorSymbols.ContextClassification).crossCons(
env.lookupVariable(
TranslatorSymbols.CalcHandle).apply(
(Compound)Compound.nil, null, globals).crossCons(
(Flowable)Compound.nil)),null, globals));

break;

// TypeSymbol is read directly instead of through Temp, matching ExpandStageZero, which never
// defines Temp.
case 563:
ret = env.lookupVariable(TranslatorSymbols.TypeSymbol);
break;
case 564:
ret = env.setVariable(TranslatorSymbols.TypeSymbol,
env.lookupVariable(
TranslatorSymbols.CalcType).apply(
(Compound)Compound.nil,null, globals));

break;
} /*closes switch*/

return ret;
}
/// <summary>
/// Every entry requires an empty argument list, so any non-empty args reach the mismatch handling
/// below.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){
Flowable ret=null;
Flowable jfa=null;

switch(this.closureid){
case 5:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=SolveStageFive(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 3:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=SolveStageThree(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 4:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=RunStageFive(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 2:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=RunStageThree(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 1:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=ForceConstraintSolutions(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
case 0:
if(args == Compound.nil){
jfa=PairFrame.nil;
ret=ExpandStageZero(env.adjoin((Frame)jfa.getHead()), globals);
}else{
jfa= KStream.theEmptyStream;
}
break; 
}/*closes switch statement*/
if(jfa == KStream.theEmptyStream){
if(exp == TranslatorSymbols.CallXOperator)
ret = KStream.theEmptyStream;
else if (exp is SymbolAtom)
ret = exp;
else
 throw new OutOfTheLanguageException(exp);
}
return ret;
}/*closes apply or method*/
/// <summary>
/// Runs entry 5 in a new closure whose captured environment is the current one.
/// </summary>
public Flowable RunStageFive(Environment env,Globals globals) {return new ConstraintClosure(5 ,env, globals).apply((Compound)Compound.nil, null, globals);}
/// <summary>
/// Same sequence as SolverClosure.SolveAndCollect, but for Parent: Temp takes Parent's current
/// value and is fully forced, then NullQuery's result is flatmapped with labels 570 and 569.
/// </summary>
public Flowable SolveStageFive(Environment env,Globals globals) {((Sexp)env.defineVariable(TranslatorSymbols.Temp,env.lookupVariable(TranslatorSymbols.Parent))).forceAllSolutions(); return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons((Flowable)Compound.nil),null, globals).flatmap(new ifinternalfunction(570, 569, this, env, globals));}
public Flowable RunStageThree(Environment env,Globals globals) {return new ConstraintClosure(3 ,env, globals).apply((Compound)Compound.nil, null, globals);}
/// <summary>
/// Same sequence for CompleteName, with labels 568 and 567.
/// </summary>
public Flowable SolveStageThree(Environment env,Globals globals) {((Sexp)env.defineVariable(TranslatorSymbols.Temp,env.lookupVariable(TranslatorSymbols.CompleteName))).forceAllSolutions(); return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Temp).crossCons((Flowable)Compound.nil),null, globals).flatmap(new ifinternalfunction(568, 567, this, env, globals));}
/// <summary>
/// Unlike the other stages, this one forces the flatmapped stream and discards it, then returns a
/// fresh lookup of Handle, so the caller sees whatever label 566 stored.
/// </summary>
public Flowable ForceConstraintSolutions(Environment env,Globals globals) {env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.Handle).crossCons((Flowable)Compound.nil),null, globals).flatmap(new ifinternalfunction(566, 565, this, env, globals)).forceAllSolutions(); return env.lookupVariable(TranslatorSymbols.Handle);}
/// <summary>
/// Returns the flatmapped stream unforced; label 564 computes TypeSymbol through CalcType, and
/// label 563 returns the held TypeSymbol.
/// </summary>
public Flowable ExpandStageZero(Environment env,Globals globals) {return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons((Flowable)Compound.nil),null, globals).flatmap(new ifinternalfunction(564, 563, this, env, globals));}

}/* closes the class */
}//fin de paquete
