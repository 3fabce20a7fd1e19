/*
 * Bundles four small clauses over shared slots, and the id given at construction picks which one
 * apply runs. Ids 0 and 3 take exactly one argument, bind it, and assign it into m2644 or m2648.
 * Id 2 takes no argument and reads m2648, and id 1 takes no argument and returns Globals.FALSE.
 * TypeTableConstructor.execbody creates all four over the same environment in which it defines
 * m2644 and m2648, so the writes of ids 0 and 3 and the read of id 2 act on bindings that execbody
 * sets up.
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
public class StateSlotClosure : ClosureAtom {
/// <summary>
/// Matches a one-element argument list with no type test and binds the element to m2664; an empty
/// or longer list gives KStream.theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {frame=frame.addBinding(new Binding(KnownSymbols.m2664,exp.car));
return frame;
} else return KStream.theEmptyStream;       }
/// <summary>
/// Assigns the bound m2664 value to m2648 through the extended environment and returns whatever
/// setVariable returns.
/// </summary>
public Flowable EvalClause3 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664))); }
public Flowable EvalClause2 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.lookupVariable(KnownSymbols.m2648)); }
/// <summary>
/// Ignores its environment and always yields Globals.FALSE.
/// </summary>
public Flowable EvalClause1 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE); }
/// <summary>
/// Same shape as MatchClause3, but binds the element to z12645 instead.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {frame=frame.addBinding(new Binding(KnownSymbols.z12645,exp.car));
return frame;
} else return KStream.theEmptyStream;       }
/// <summary>
/// Copies the bound z12645 value into m2644, the slot that execbody initialises from m2736.
/// </summary>
public Flowable EvalClause0 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return(env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645))); }
int closureid = 0;
public StateSlotClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env) {
closureid = cid;
}
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Flowable result = null;
Flowable premise = null;
switch (this.closureid) {case 3: premise = MatchClause3(args,env,globals);
// Ids 2 and 1 skip matching. An empty argument list goes ahead with PairFrame.nil as the premise,
// so the body sees only the captured environment. Any argument makes the premise
// KStream.theEmptyStream and sends control to the fallback.
if (premise != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EvalClause3(env.adjoin((Frame)premise.getHead()), globals); break;case 2: if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {premise = PairFrame.nil;
result = EvalClause2(env.adjoin((Frame)premise.getHead()), globals);} else premise = KStream.theEmptyStream;break;case 1: if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {premise = PairFrame.nil;
result = EvalClause1(env.adjoin((Frame)premise.getHead()), globals);} else premise = KStream.theEmptyStream;break;case 0: premise = MatchClause0(args,env,globals);
// An id outside 0–3 leaves premise null, so the fallback is skipped and null is returned. On a
// failed match, an exp equal to z12789 gives an empty stream, another SymbolAtom is returned as
// is, and any other exp throws OutOfTheLanguageException.
if (premise != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EvalClause0(env.adjoin((Frame)premise.getHead()), globals);break; }if(premise==KStream.theEmptyStream){    if (exp == KnownSymbols.z12789) { result=KStream.theEmptyStream; }    else if (exp is SymbolAtom) { result=exp; }    else { throw new OutOfTheLanguageException(exp); }}
return result;
}
}
}
