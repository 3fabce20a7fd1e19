/*
 * A closure whose behaviour is fixed by an integer id given at construction. Ids 3 and 2 accept
 * only an empty argument list and call a function looked up in the captured environment. Ids 1 and
 * 0 require one argument of a given functor shape, build a frame, extend the environment with the
 * frame's head, and run a body. When no match is found, apply returns the empty stream, echoes a
 * symbol, or throws, depending on exp. The call method is the re-entry point for the
 * GenericInternalFunction continuations built here, so its labels and state layouts must match
 * those constructions.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6 {
[Serializable]
public class TypeConstructorClosure : ClosureAtom {
/// <summary>
/// Selects the branch apply runs; an id outside 0–3 leaves flow and retFlow null, so apply returns
/// null.
/// </summary>
private int closureid = 0;
public TypeConstructorClosure(int cid, Environment env, Globals globals) : base(env) {
this.closureid = cid;
}
/// <summary>
/// retFlow holds the match result (a frame or the empty stream) and flow holds the body result.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable flow = null;
Flowable retFlow = null;
switch (this.closureid) {
case 3:
flow = null;
// Any non-empty argument list sets retFlow to the empty stream, so the fallback below decides the
// result.
if (args == Compound.nil) { 
Frame frame = PairFrame.nil;
retFlow = frame;
flow = this.CallTypeFunction(this.env.adjoin(retFlow.getHead()), globals);
}else {
retFlow = KStream.theEmptyStream;
}
break;
case 2:
flow = null;
if (args == Compound.nil) { 
Frame frame = PairFrame.nil;
retFlow = frame;
flow = this.CallConstructorWithArgument(this.env.adjoin(retFlow.getHead()), globals);
}else {
retFlow = KStream.theEmptyStream;
}
break;
case 1:
flow = null;
retFlow = this.MatchConstructorArgument(args, this.env, globals);
if (retFlow != KStream.theEmptyStream) {
// If exp is not z12789, only the head frame of the match runs the body; otherwise every matched
// frame is flatmapped through label 2 of call.
if (exp != KnownSymbols.z12789) {
flow = this.DefineConstructedType(this.env.adjoin(retFlow.getHead()), globals);
} else {
Flowable tmp_flowable_9 = retFlow;;
// Label 2 and the state {globals} must agree with case 2 in call, which casts state[0] to Globals.
GenericInternalFunction igen_9 = new GenericInternalFunction(this, 2, new Object[]{globals});;
flow = tmp_flowable_9.flatmap(igen_9);
}
}
break;
case 0:
flow = null;
retFlow = this.MatchNullaryArgument(args, this.env, globals);
if (retFlow != KStream.theEmptyStream) {
if (exp != KnownSymbols.z12789) {
flow = this.LookupArgument(this.env.adjoin(retFlow.getHead()), globals);
} else {
Flowable tmp_flowable_10 = retFlow;;
GenericInternalFunction igen_10 = new GenericInternalFunction(this, 0, new Object[]{globals});;
flow = tmp_flowable_10.flatmap(igen_10);
}
}
break;
}
// Shared fallback. For example, id 3 with args (x) gives the empty stream: exp z12789 yields the
// empty stream, any other SymbolAtom is returned as is, and anything else throws
// OutOfTheLanguageException.
if (retFlow == KStream.theEmptyStream) { 
if (exp == KnownSymbols.z12789) {
flow = KStream.theEmptyStream;
}else if (exp is SymbolAtom) {
flow = exp;
}else{
throw new OutOfTheLanguageException(exp);
}
}
return flow;
}
/// <summary>
/// Label 1 comes from MatchConstructorAndBind with state {exp, env, globals}; labels 0 and 2 carry
/// {globals}. InternalFunction.addjoinresult is a static slot written just before each use.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg) {
Flowable flow = null;
switch (label) {
case 0:
InternalFunction.addjoinresult = this.env.adjoin(arg.getHead());
flow = this.LookupArgument(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 1:
flow = this.BindArgument((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 2:
InternalFunction.addjoinresult = this.env.adjoin(arg.getHead());
flow = this.DefineConstructedType(InternalFunction.addjoinresult, (Globals)state[0]);
break;
}
return flow;
}
public Flowable CallTypeFunction(Environment env, Globals globals) {
return env.lookupVariable(KnownSymbols.z13767).apply(Compound.nil, null, globals);
}
public Flowable CallConstructorWithArgument(Environment env, Globals globals) {
// Applies the function bound to m2624 to a one-element list holding the value of m2644.
return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
}
public Flowable MatchConstructorArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
// Requires exactly one argument: () and (a b) both give the empty stream.
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return this.MatchConstructorAndBind(exp.car, cframe, env, globals);
}else {
return KStream.theEmptyStream;
}
}
/// <summary>
/// Each frame from the functor match passes through label 1 of call, which adds a binding for the
/// whole argument.
/// </summary>
public Flowable MatchConstructorAndBind(Sexp exp, Frame cframe, Environment env, Globals globals) {
Flowable flow = null;
flow = this.MatchConstructorFunctor(exp, cframe, env, globals);
Flowable tmp_flowable_11 = flow;;
GenericInternalFunction igen_11 = new GenericInternalFunction(this, 1, new Object[]{exp, env, globals});;
return tmp_flowable_11.flatmap(igen_11);
}
public Flowable BindArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
Binding tmp_Binding_0;
// The value bound is the original argument expression captured in the state array, not its inner
// argument.
tmp_Binding_0 = new Binding(KnownSymbols.z12761, (Flowable)exp);
cframe = cframe.addBinding(tmp_Binding_0);
return cframe;
}
public Flowable MatchConstructorFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
// A null result counts as a mismatch; otherwise the result is cast to Compound and its cdr is
// taken as the functor's argument list.
exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624);
if (exp != null) {
return this.MatchSingleArgument((Compound)((Compound)exp).cdr, cframe, env, globals);
}else {
return KStream.theEmptyStream;
}
}
public Flowable MatchSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
// The functor must have exactly one argument, which is left unbound.
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return cframe;
}else {
return KStream.theEmptyStream;
}
}
/// <summary>
/// Defines m2772 by applying m2766, run against z12761's value, to (m2644's value), then applies
/// m2760 to (m2772, z12761) and discards that result. The order matters because the second step
/// reads m2772. Both results are forced to all solutions before the value of m2772 is returned.
/// </summary>
public Flowable DefineConstructedType(Environment env, Globals globals) {
((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
return env.lookupVariable(KnownSymbols.m2772);
}
public Flowable MatchNullaryArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return this.MatchNullaryFunctor(exp.car, cframe, env, globals);
}else {
return KStream.theEmptyStream;
}
}
/// <summary>
/// Matches when the single argument is headed by z12809.
/// </summary>
public Flowable MatchNullaryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809);
if (exp != null) {
return this.MatchEmptyArguments((Compound)((Compound)exp).cdr, cframe, env, globals);
}else {
return KStream.theEmptyStream;
}
}
public Flowable MatchEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
// The z12809 form must have no arguments of its own.
if (exp == Compound.nil) {
return cframe;
}else {
return KStream.theEmptyStream;
}
}
/// <summary>
/// Reads m2644 from the environment extended by the match.
/// </summary>
public Flowable LookupArgument(Environment env, Globals globals) {
return env.lookupVariable(KnownSymbols.m2644);
}
}
}
