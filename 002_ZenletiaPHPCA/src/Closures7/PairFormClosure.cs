/*
 * Implements a closure that takes exactly two arguments, binds them as K and V in a fresh frame
 * and evaluates Puthash in its environment extended by that frame. apply runs the match with
 * BindPairArguments and builds the result with BuildPairResult; if the match fails, it returns an
 * empty stream under CallXOperator, returns a symbol expression as is, or throws.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.phpparsertrees;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime;
namespace Zenletia.PHPCA.Closures7 {
[Serializable]
public class PairFormClosure : ClosureAtom {
public Flowable BindPairArguments(Compound exp, Environment env, Globals globals) { 
Frame cdnmframe = PairFrame.nil;
// Any argument count other than two gives the empty stream, which apply treats as a failed match;
// e.g. (a b) binds K=a and V=b, while (a) or (a b c) fail.
if (exp.Length() == 2) {
cdnmframe = cdnmframe.addBinding(new Binding(PredefinedSymbols.K, (Flowable)exp.car));
exp = exp.cdr;
cdnmframe = cdnmframe.addBinding(new Binding(PredefinedSymbols.V, (Flowable)exp.car));
exp = exp.cdr;
return (((Frame)(cdnmframe)));
} else {
 return KStream.theEmptyStream; 
}
}
public Flowable BuildPairResult(Environment env, Globals globals) {
// Read from the inside out: MakeEntry is applied to (V) first, then Puthash gets the list (K
// InitialSymbols entry); null is passed as the expression argument to both calls.
return ((Flowable)env.lookupVariable(PredefinedSymbols.Puthash)).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons(((Flowable)env.lookupVariable(PredefinedSymbols.MakeEntry)).apply(env.lookupVariable(PredefinedSymbols.V).crossCons(Compound.nil), (Flowable)null, globals).crossCons(Compound.nil))), (Flowable)null, globals);
}
int closureid = 0;
public PairFormClosure(int cid, Environment env, Globals globals):base(env){
closureid = cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Flowable ihpptemp = null;
Flowable ihpptemp1 = null;
switch(closureid){
case 0: 
ihpptemp1 = (BindPairArguments(args, env, globals));
if (ihpptemp1 != KStream.theEmptyStream) ihpptemp = (BuildPairResult(env.adjoin((Frame)ihpptemp1.getHead()), globals));
break;
 }
// A failed match is not an error under CallXOperator, where it gives the empty stream; any other
// symbol is returned unevaluated, and anything else throws OutOfTheLanguageException.
if(ihpptemp1== KStream.theEmptyStream){
if(exp==PredefinedSymbols.CallXOperator) ihpptemp = (KStream.theEmptyStream);
else if(exp is SymbolAtom) ihpptemp = exp;
else throw new OutOfTheLanguageException(exp);
}
return ihpptemp;
}
}}
