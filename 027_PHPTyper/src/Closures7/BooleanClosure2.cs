/*
 * Selects one of four argument patterns by the id fixed at construction and evaluates the matching
 * body. Each pattern yields a binding frame or the empty stream, and a frame is adjoined to the
 * closure's environment before the body runs. One body chains two RefCheck calls through stream
 * continuations that re-enter call with a label and an env/globals state array.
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
public class BooleanClosure2 : ClosureAtom {
/// <summary>
/// Accepts exactly one argument and binds nothing, so the frame is empty; any other argument count
/// gives the empty stream.
/// </summary>
public Flowable MatchEmptyArguments(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
return  frame; else
return KStream.theEmptyStream;
}

public Flowable EvaluateFalse(Environment env, Globals globals) {
return  Globals.FALSE; 
}

/// <summary>
/// Accepts one argument that AMHelper.isType reports as ArefCaret and binds it to R; a wrong type
/// or count gives the empty stream.
/// </summary>
public Flowable BindPredicateArgument(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) {
if(AMHelper.isType(SymbolConstants.ArefCaret,exp.car,env,globals)) frame = frame.addBinding(new Binding(SymbolConstants.R,exp.car)); else
return KStream.theEmptyStream;
return frame;} else return KStream.theEmptyStream;
}

/// <summary>
/// Applies the RefCheck of the Args value to R, and the continuation with label 1 passes each
/// result to ReduceConditionValue.
/// </summary>
public Flowable ApplyPredicateResult(Environment env, Globals globals) {
return  (MUtils.the_sexecuting(SymbolConstants.RefCheck,env.lookupVariable(SymbolConstants.Args))).apply(env.lookupVariable(SymbolConstants.R).crossCons(Compound.nil),null,globals).flatmap(
new GenericInternalFunction
(this
,(int) 1
,new object[]{ env, globals
}
));
}

/// <summary>
/// A non-FALSE constant is returned as is; FALSE runs the same RefCheck on the Obj value, whose
/// results go through label 0 to ReduceConstantValue.
/// </summary>
public Flowable ReduceConditionValue(Sexp arg, Environment env, Globals globals) {
// Symbolic results cannot be decided here, so they abort with an exception instead of flowing on.
if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE)
return 
			MUtils.the_sexecuting(SymbolConstants.RefCheck,env.lookupVariable(SymbolConstants.Obj)).apply(env.lookupVariable(SymbolConstants.R).crossCons(Compound.nil),null,globals).flatmap(
		new GenericInternalFunction
		(this
		,(int) 0
		,new object[]{ env, globals
		}
		));
else return arg;
}

/// <summary>
/// Example: if the Args check gives FALSE and the Obj check gives a non-symbolic X, the chain
/// yields X; if both give FALSE, the result is FALSE.
/// </summary>
public Flowable ReduceConstantValue(Sexp arg, Environment env, Globals globals) {
if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE)
return Globals.FALSE;
else return arg;
}

/// <summary>
/// Dereferences Args and Obj with no arguments and applies the Arrow value to that pair, Args
/// first.
/// </summary>
public Flowable ApplyCombinedCheck(Environment env, Globals globals) {
return  env.lookupVariable(SymbolConstants.Arrow).apply(MUtils.the_sexecuting(SymbolConstants.Deref,env.lookupVariable(SymbolConstants.Args)).apply(Compound.nil,null,globals).crossCons(MUtils.the_sexecuting(SymbolConstants.Deref,env.lookupVariable(SymbolConstants.Obj)).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals);
}

public Flowable BindSingleTest(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) {
if(AMHelper.isType(SymbolConstants.ArefCaret,exp.car,env,globals)) frame = frame.addBinding(new Binding(SymbolConstants.R,exp.car)); else
return KStream.theEmptyStream;
return frame;} else return KStream.theEmptyStream;
}

/// <summary>
/// Same shape as ApplyCombinedCheck, but both Deref calls receive R as their single argument.
/// </summary>
public Flowable ApplyCombinedTests(Environment env, Globals globals) {
return  env.lookupVariable(SymbolConstants.Arrow).apply(MUtils.the_sexecuting(SymbolConstants.Deref,env.lookupVariable(SymbolConstants.Args)).apply(env.lookupVariable(SymbolConstants.R).crossCons(Compound.nil),null,globals).crossCons(MUtils.the_sexecuting(SymbolConstants.Deref,env.lookupVariable(SymbolConstants.Obj)).apply(env.lookupVariable(SymbolConstants.R).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
}

/// <summary>
/// state[0] is the environment and state[1] the globals; any label other than 0 or 1 returns null.
/// </summary>
public override Flowable call(int label, object [ ] state, Sexp arg) {

Flowable result = null;

switch(label) {

case  (int)0 : result  = this.ReduceConstantValue(arg,(Environment) state[0],(Globals) state[1] );break;

case  (int)1 : result  = this.ReduceConditionValue(arg,(Environment) state[0],(Globals) state[1] );break;

}
return  result;
}
private int closureid= (int) 0;
public BooleanClosure2
(int cid, Environment env, Globals globals) : base(env){
closureid = cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals) {

Flowable   ans= null;
Flowable matched = null;


switch (closureid) {
case 3 :

 matched = this.MatchEmptyArguments(args, env, globals);



if(matched != KStream.theEmptyStream)
ans = 
		this.EvaluateFalse(
			env.adjoin(matched.getHead()), globals);




break;


case 2 :

 matched = this.BindPredicateArgument(args, env, globals);



if(matched != KStream.theEmptyStream)
ans = 
		this.ApplyPredicateResult(
			env.adjoin(matched.getHead()), globals);




break;


case 1 :

// Case 1 takes only an empty argument list, so its frame adds no bindings.
if(args == Compound.nil) { matched = PairFrame.nil;
ans = 
		this.ApplyCombinedCheck(
env.adjoin(matched.getHead()), globals);
}else matched = KStream.theEmptyStream;


break;


case 0 :

 matched = this.BindSingleTest(args, env, globals);



if(matched != KStream.theEmptyStream)
ans = 
		this.ApplyCombinedTests(
			env.adjoin(matched.getHead()), globals);




break;

}

// On a failed match, CallXOperator yields the empty stream, another symbol atom is returned
// unchanged, and any other exp is rejected as outside the language.
if(matched == KStream.theEmptyStream)

if(exp == SymbolConstants.CallXOperator) ans= KStream.theEmptyStream;
else if(exp is SymbolAtom) ans = exp;
else throw new OutOfTheLanguageException(exp);

return ans;
}
}
}
