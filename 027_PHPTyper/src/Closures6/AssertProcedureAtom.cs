/*
 * Runs one clause as a callable closure. apply accepts an argument list only if it holds exactly
 * one element that AMHelper.isType accepts against KnownSymbols.m2864. It binds that element to
 * z12761 in a new frame and evaluates the clause body in the captured environment extended by that
 * frame. A failed match goes to the shared fallback at the end of apply.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures6 {

[Serializable]
public class AssertProcedureAtom : ClosureAtom {
/// <summary>
/// Returns the bound frame on success and KStream.theEmptyStream on failure, and apply tells the
/// two apart by reference. For (x) with x of the right type, the frame holds z12761 = x; for () or
/// (x y) the length test fails before isType runs.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {  if (AMHelper.isType(KnownSymbols.m2864,exp.car,env,globals))  frame=frame.addBinding(new Binding(KnownSymbols.z12761,exp.car));
else return KStream.theEmptyStream;return frame;
} else return KStream.theEmptyStream;       }
/// <summary>
/// Gets a closure from MUtils.the_sexecuting using z12713 and the bound z12761 value. It applies
/// that closure to an argument list built by crossCons of the current m2644 value with the empty
/// list.
/// </summary>
public Flowable EvalClause0 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null, globals)); }
int closureid = 0;
public AssertProcedureAtom (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env) {
closureid = cid;
}
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Flowable result = null;
Flowable premise = null;
// Only id 0 has a clause here; any other id leaves premise null, which matches neither branch
// below, so apply returns null.
switch (this.closureid) {case 0: premise = MatchClause0(args,env,globals);
// On a failed match the caller's exp decides the outcome: z12789 yields an empty stream, any other
// SymbolAtom is returned unchanged, and anything else raises OutOfTheLanguageException.
if (premise != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EvalClause0(env.adjoin((Frame)premise.getHead()), globals);break; }if(premise==KStream.theEmptyStream){    if (exp == KnownSymbols.z12789) { result=KStream.theEmptyStream; }    else if (exp is SymbolAtom) { result=exp; }    else { throw new OutOfTheLanguageException(exp); }}
return result;
}
}
}
