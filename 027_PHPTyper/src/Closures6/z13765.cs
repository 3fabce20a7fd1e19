/*
 * A closure whose behaviour is chosen by an integer id. Id 3 returns Globals.TRUE when its one
 * argument is a z13767 form with no arguments, and id 2 returns Globals.FALSE for any single
 * argument. Ids 1 and 0 accept only an empty argument list and call a function found in the
 * captured environment. All ids share apply's fallback: the empty stream for exp z12789, the
 * symbol itself for other symbols, and an exception otherwise.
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
// Built as z13765 by PrimitiveInstaller.cs; TypePredicateClosure is the class of TypePredicateAndPrimitiveCallClosures.cs.
public class z13765 : ClosureAtom {
/// <summary>
/// An id outside 0–3 makes apply return null.
/// </summary>
private int closureid = 0;
public z13765(int cid, Environment env, Globals globals) : base(env) {
this.closureid = cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable flow = null;
Flowable retFlow = null;
switch (this.closureid) {
case 3:
flow = null;
retFlow = this.MatchTypeArgument(args, this.env, globals);
if (retFlow != KStream.theEmptyStream) {
// With exp z12789, every matched frame passes through label 0 of call; id 2 has no such branch and
// uses only the head frame.
if (exp != KnownSymbols.z12789) {
flow = this.ReturnTrue(this.env.adjoin(retFlow.getHead()), globals);
} else {
Flowable tmp_flowable_1 = retFlow;;
GenericInternalFunction igen_1 = new GenericInternalFunction(this, 0, new Object[]{globals});;
flow = tmp_flowable_1.flatmap(igen_1);
}
}
break;
case 2:
flow = null;
retFlow = this.MatchAnyArgument(args, this.env, globals);
if (retFlow != KStream.theEmptyStream) {
flow = this.ReturnFalse(this.env.adjoin(retFlow.getHead()), globals);
}
break;
case 1:
flow = null;
if (args == Compound.nil) { 
Frame frame = PairFrame.nil;
retFlow = frame;
flow = this.CallTypeFunction(this.env.adjoin(retFlow.getHead()), globals);
}else {
retFlow = KStream.theEmptyStream;
}
break;
case 0:
flow = null;
if (args == Compound.nil) { 
Frame frame = PairFrame.nil;
retFlow = frame;
flow = this.CallWithLabel(this.env.adjoin(retFlow.getHead()), globals);
}else {
retFlow = KStream.theEmptyStream;
}
break;
}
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
public override Flowable call(int label, object[] state, Sexp arg) {
Flowable flow = null;
// Only label 0 is handled; any other label returns null.
if (label == 0) {
InternalFunction.addjoinresult = this.env.adjoin(arg.getHead());
flow = this.ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
}
return flow;
}
public Flowable MatchTypeArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return this.MatchTypeFunctor(exp.car, cframe, env, globals);
}else {
return KStream.theEmptyStream;
}
}
public Flowable MatchTypeFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
Sexp tmp_sexp_5;
Sexp tmp_sexp_7;
Flowable tmp_flowable_8;

tmp_sexp_5 = exp;
tmp_sexp_7 = KnownSymbols.z13767;
// Yields null unless exp is headed by z13767, which gives the empty stream below.
exp = WfeHelper.wfeFunctorCheckExpression(tmp_sexp_5, tmp_sexp_7);
if (exp != null) {
tmp_flowable_8 = this.MatchEmptyArguments((Compound)((Compound)exp).cdr, cframe, env, globals);
return tmp_flowable_8;
}else {
return KStream.theEmptyStream;
}
}
public Flowable MatchEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp == Compound.nil) {
return cframe;
}else {
return KStream.theEmptyStream;
}
}
public Flowable ReturnTrue(Environment env, Globals globals) {
return Globals.TRUE;
}
/// <summary>
/// Checks only that there is exactly one argument; its content is not inspected.
/// </summary>
public Flowable MatchAnyArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return cframe;
}else {
return KStream.theEmptyStream;
}
}
public Flowable ReturnFalse(Environment env, Globals globals) {
return Globals.FALSE;
}
public Flowable CallTypeFunction(Environment env, Globals globals) {
return env.lookupVariable(KnownSymbols.z13767).apply(Compound.nil, null, globals);
}
public Flowable CallWithLabel(Environment env, Globals globals) {
Flowable flow_2 = env.lookupVariable(KnownSymbols.m2742);
Compound compound_0;
// TypeLabels.z13771 caches the one-element list (m3770): the first call builds and stores it, and
// later calls pass the same Compound.
if (TypeLabels.z13771 != null) { 
compound_0 = TypeLabels.z13771;
}else{
compound_0 = new Compound(TypeLabels.m3770, Compound.nil);
TypeLabels.z13771 = compound_0;
}
Flowable tmp_flowable_0 = flow_2.apply(compound_0, null, globals);
return tmp_flowable_0;
}
}
}
