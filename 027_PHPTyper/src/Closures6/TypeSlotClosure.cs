/*
 * Provides four clauses over shared type slots, selected by the id passed at construction. Ids 0
 * and 2 accept only an empty argument list and return the current m2644 value. Id 1 accepts one
 * argument that passes AMHelper.isType against z12677, then calls the closure held in m2672 with
 * no arguments. Id 3 accepts one argument that passes isType against z12689 and stores it in
 * m2650. TypeTableConstructor.execbody builds all four over the environment where it defines m2644
 * and m2650.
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
public class TypeSlotClosure : ClosureAtom {
/// <summary>
/// Requires exactly one argument that passes the isType test. For (t) of the right type the frame
/// binds z12685 to t, while a wrong type or any other length returns KStream.theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {  if (AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals))  frame=frame.addBinding(new Binding(KnownSymbols.z12685,exp.car));
else return KStream.theEmptyStream;return frame;
} else return KStream.theEmptyStream;       }
/// <summary>
/// Writes the matched value into m2650 through the extended environment, replacing the value
/// execbody copied from z12651.
/// </summary>
public Flowable EvalClause3 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685))); }
public Flowable EvalClause2 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.lookupVariable(KnownSymbols.m2644)); }
/// <summary>
/// Like MatchClause3, but tests against z12677 and binds the element to z12675.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {  if (AMHelper.isType(KnownSymbols.z12677,exp.car,env,globals))  frame=frame.addBinding(new Binding(KnownSymbols.z12675,exp.car));
else return KStream.theEmptyStream;return frame;
} else return KStream.theEmptyStream;       }
/// <summary>
/// m2672 is looked up when the clause runs rather than when the closure is built, so it only has to
/// be bound by call time; the closure gets an empty argument list and a null exp.
/// </summary>
public Flowable EvalClause1 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil,null, globals)); }
public Flowable EvalClause0 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.lookupVariable(KnownSymbols.m2644)); }
int closureid = 0;
public TypeSlotClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env) {
closureid = cid;
}
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Flowable result = null;
Flowable premise = null;
switch (this.closureid) {case 3: premise = MatchClause3(args,env,globals);
// For ids 2 and 0, an empty argument list goes straight to the body with an empty frame. A
// non-empty list sets the premise to KStream.theEmptyStream so the fallback below runs. Ids 1 and
// 3 go through their match methods first.
if (premise != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EvalClause3(env.adjoin((Frame)premise.getHead()), globals); break;case 2: if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {premise = PairFrame.nil;
result = EvalClause2(env.adjoin((Frame)premise.getHead()), globals);} else premise = KStream.theEmptyStream;break;case 1: premise = MatchClause1(args,env,globals);
if (premise != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EvalClause1(env.adjoin((Frame)premise.getHead()), globals);break;case 0: if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {premise = PairFrame.nil;
// An id outside 0–3 leaves premise null and returns null. A failed match returns an empty stream
// for z12789, returns any other SymbolAtom unchanged, and throws OutOfTheLanguageException for
// everything else.
result = EvalClause0(env.adjoin((Frame)premise.getHead()), globals);} else premise = KStream.theEmptyStream;break; }if(premise==KStream.theEmptyStream){    if (exp == KnownSymbols.z12789) { result=KStream.theEmptyStream; }    else if (exp is SymbolAtom) { result=exp; }    else { throw new OutOfTheLanguageException(exp); }}
return result;
}
}
}
