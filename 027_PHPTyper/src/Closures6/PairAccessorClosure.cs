/*
 * A closure with four clauses, chosen by id, that works on the Result, Argument and FirstPair
 * names of its captured environment. Ids 0 and 2 take no arguments and return Result. Id 3 takes
 * one argument of ArgumentType and assigns it to Argument. Id 1 takes one argument of
 * SingleValueType and then calls whatever is bound to FirstPair with no arguments.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using LexicalAddress = Zenletia.Kablok.Runtime.evaluator.syntax_analysis.LexicalAddress;
using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.types;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures6{
[Serializable]
public class PairAccessorClosure:ClosureAtom{
/// <summary>
/// Needs exactly one argument, and that argument must pass AMHelper.isType against ArgumentType.
/// For (a) with a of that type, the frame binds ArgumentValue to a; a mistyped a, (), or (a b) give
/// the empty stream.
/// </summary>
public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals){ Frame tmp_frame= PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil) { if(AMHelper.isType(KnownSymbols.ArgumentType,exp.car,env,globals)) tmp_frame = tmp_frame.addBinding(new Binding(KnownSymbols.ArgumentValue,(Flowable)exp.car)); else return KStream.theEmptyStream; return tmp_frame; } else return KStream.theEmptyStream; }
public Flowable StoreArgument(Environment env,Globals globals){ return env.setVariable(KnownSymbols.Argument,env.lookupVariable(KnownSymbols.ArgumentValue)); }
public Flowable LoadResult(Environment env,Globals globals){ return env.lookupVariable(KnownSymbols.Result); }
/// <summary>
/// Has the same shape as MatchSingleArgument, but tests against SingleValueType and binds the value
/// as SingleValue.
/// </summary>
public Flowable MatchSingleValue(Compound exp,Environment env,Globals globals){ Frame tmp_frame= PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil) { if(AMHelper.isType(KnownSymbols.SingleValueType,exp.car,env,globals)) tmp_frame = tmp_frame.addBinding(new Binding(KnownSymbols.SingleValue,(Flowable)exp.car)); else return KStream.theEmptyStream; return tmp_frame; } else return KStream.theEmptyStream; }
/// <summary>
/// Calls the closure bound to FirstPair with an empty argument list and a null exp, and returns its
/// result as this closure's result.
/// </summary>
public Flowable InvokeFirstPair(Environment env,Globals globals){ return env.lookupVariable(KnownSymbols.FirstPair).apply(Compound.nil, null, globals); }
public Flowable LoadResultFallback(Environment env,Globals globals){ return env.lookupVariable(KnownSymbols.Result); }
private int closureid=0;
public PairAccessorClosure(int cid, Environment env,Globals globals)
: base(env) { closureid=cid; }
public override Flowable apply(Compound args, Flowable exp,
Globals globals)
{Flowable result=null;
Flowable tmp_frame=null;
switch(closureid)
{
// Typed cases 3 and 1 leave tmp_frame as the empty stream when the type test fails. A mistyped
// argument therefore reaches the same fallback as a wrong argument count.
case 3:tmp_frame=MatchSingleArgument(args,env,globals);if(tmp_frame!=KStream.theEmptyStream)result=StoreArgument(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);break;case 2:if(args==Compound.nil){tmp_frame=PairFrame.nil;result=LoadResult(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);}else tmp_frame=KStream.theEmptyStream;break;case 1:tmp_frame=MatchSingleValue(args,env,globals);if(tmp_frame!=KStream.theEmptyStream)result=InvokeFirstPair(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);break;case 0:if(args==Compound.nil){tmp_frame=PairFrame.nil;result=LoadResultFallback(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);}else tmp_frame=KStream.theEmptyStream;break;}
// When no clause matched, the caller's exp decides the outcome. KnownSymbols.z12789 yields the empty
// stream, any other symbol is returned as the result, and anything else throws
// OutOfTheLanguageException.
if(tmp_frame == KStream.theEmptyStream)if(exp == KnownSymbols.z12789)
result=KStream.theEmptyStream;
else if(exp is SymbolAtom)
result=exp;
else throw new OutOfTheLanguageException(exp);
return result;
}
}
}
