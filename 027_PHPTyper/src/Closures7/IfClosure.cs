/*
 * Chooses one of four argument patterns by the id fixed at construction and evaluates the matching
 * body in the closure's environment extended with the pattern's bindings. Most bodies compare Self
 * with a bound value through IsSame, executed either on that value or through the (Obj IsSame)
 * path on Self. Under CallXOperator the Arrow-pair pattern is deferred through a stream
 * continuation that re-enters call.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures7 {
[System.Serializable]
public class IfClosure : ClosureAtom {
/// <summary>
/// Targets of EvaluateTest's continuation: label 369 yields FALSE, while label 370 runs for Args
/// the IsSame step that EvaluateTest ran for Obj. Other labels return null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals) {
Flowable result = null;
switch(label) {
case  (int)369 : result = Globals.FALSE;break;
case  (int)370 : result = MUtils.theexecuting(new Compound(SymbolConstants.Args, new Compound(SymbolConstants.IsSame, Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil), null, globals);break;
}
return  result;
}

/// <summary>
/// Accepts one argument of DominantType, bound to Other; anything else gives the empty stream.
/// </summary>
public Flowable BindCondition(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) {
if(AMHelper.isType(SymbolConstants.DominantType,exp.car,env,globals)) frame = frame.addBinding(new Binding(SymbolConstants.Other,exp.car)); else
return KStream.theEmptyStream;
return frame;} else return KStream.theEmptyStream;
}

public Flowable ApplyConsequent(Environment env, Globals globals) {
return  MUtils.the_sexecuting(SymbolConstants.IsSame,env.lookupVariable(SymbolConstants.Other)).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil),null,globals);
}

/// <summary>
/// Requires exactly one argument and hands it to MatchFunctorForm with an empty frame.
/// </summary>
public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
return  MatchFunctorForm(exp.car, frame, env, globals); else return KStream.theEmptyStream;
}

/// <summary>
/// Continues only when WfeHelper accepts the expression as an Arrow functor form; the form's
/// argument list (the cdr) is then bound.
/// </summary>
public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
if((exp= exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.Arrow)) != null) 
return  BindPairArguments(((Compound) exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}

public Flowable BindPairArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
// Exactly two arguments are required: for an Arrow form with arguments a and b, Args is bound to a
// and Obj to b. With one or three arguments the result is the empty stream.
if(exp.Length() == 2) {
cframe = cframe.addBinding(new Binding(SymbolConstants.Args,exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(SymbolConstants.Obj,exp.car));
exp = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}

/// <summary>
/// Compares Obj with Self through the (Obj IsSame) path and lets the ifinternalfunction
/// continuation route into ifmethod label 370 or 369.
/// </summary>
public Flowable EvaluateTest(Environment env, Globals globals) {
return  MUtils.theexecuting(new Compound(SymbolConstants.Obj, new Compound(SymbolConstants.IsSame, Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Obj).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(370,369, this, env, globals));
}

public Flowable MatchEmptyFrame(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
return  frame; else
return KStream.theEmptyStream;
}

public Flowable EvaluateFalse(Environment env, Globals globals) {
return  Globals.FALSE; 
}

/// <summary>
/// Same check as BindCondition, but the argument must be of VbType.
/// </summary>
public Flowable BindAlternativeCondition(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) {
if(AMHelper.isType(SymbolConstants.VbType,exp.car,env,globals)) frame = frame.addBinding(new Binding(SymbolConstants.Other,exp.car)); else
return KStream.theEmptyStream;
return frame;} else return KStream.theEmptyStream;
}

/// <summary>
/// Checks Other against Self through the (Obj IsSame) path, with no continuation.
/// </summary>
public Flowable ExecuteAlternative(Environment env, Globals globals) {
return  MUtils.theexecuting(new Compound(SymbolConstants.Obj, new Compound(SymbolConstants.IsSame, Compound.nil)), env.lookupVariable(SymbolConstants.Self)).apply(env.lookupVariable(SymbolConstants.Other).crossCons(Compound.nil), null, globals);
}

public override Flowable call(int label, object [ ] state, Sexp arg) {

Flowable result = null;

switch(label) {

// Deferred path of case 2: arg's head is the frame from MatchSingleArgument. The frame is adjoined
// to this closure's own environment and the result is stored in InternalFunction.addjoinresult.
// EvaluateTest then runs there.
case  0 : InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); result = this.EvaluateTest(InternalFunction.addjoinresult,(Globals) state[0] );break;

}
return  result;
}

private int closureid= (int) 0;
public IfClosure (int cid, Environment env, Globals globals) : base(env){
closureid = cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals) {

Flowable   ans= null;
Flowable matched = null;


switch (closureid) {
case 3 :

 matched = this.BindCondition(args, env, globals);



if(matched != KStream.theEmptyStream)
ans = 
		this.ApplyConsequent(
			env.adjoin(matched.getHead()), globals);




break;


case 2 :

 matched = this.MatchSingleArgument(args, env, globals);



// Under CallXOperator the frame stream is flatmapped into call label 0 instead of being evaluated
// at once. state carries only the globals, because call uses the closure's environment.
if(matched != KStream.theEmptyStream) { if(exp != SymbolConstants.CallXOperator) ans = 
		this.EvaluateTest(
			env.adjoin(matched.getHead()), globals); else{ Flowable pending =  matched; IfClosure target = this ; int callLabel = 0 ; object [ ] state=  new object[1]; state[(int)0]=globals;ans = pending.flatmap(new GenericInternalFunction(target,callLabel,state));



}}

break;


case 1 :

 matched = this.MatchEmptyFrame(args, env, globals);



if(matched != KStream.theEmptyStream)
ans = 
		this.EvaluateFalse(
			env.adjoin(matched.getHead()), globals);




break;


case 0 :

 matched = this.BindAlternativeCondition(args, env, globals);



if(matched != KStream.theEmptyStream)
ans = 
		this.ExecuteAlternative(
			env.adjoin(matched.getHead()), globals);




break;

}

// Same fallback as the other closures: empty stream for CallXOperator, the symbol itself for other
// symbol atoms, otherwise an exception.
if(matched == KStream.theEmptyStream)

if(exp == SymbolConstants.CallXOperator) ans= KStream.theEmptyStream;
else if(exp is SymbolAtom) ans = exp;
else throw new OutOfTheLanguageException(exp);

return ans;
}
}
}
