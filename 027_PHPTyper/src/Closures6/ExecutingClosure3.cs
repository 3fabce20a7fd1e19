/*
 * A closure whose only clause, id 0, takes exactly one argument of ExecutableType and binds it as
 * ExecutableValue. It passes that value, together with KnownSymbols.Executor, to
 * MUtils.the_sexecuting, and applies the closure that comes back to a list built from the
 * environment's Result.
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
public class ExecutingClosure3:ClosureAtom{
/// <summary>
/// Needs a list of exactly one element. For (x), the match succeeds only if x is of ExecutableType,
/// giving a frame that binds ExecutableValue to x. A mistyped x, (), or (x y) gives the empty
/// stream.
/// </summary>
public Flowable MatchTypedHead(Compound exp,Environment env,Globals globals){ Frame tmp_frame= PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil) { if(AMHelper.isType(KnownSymbols.ExecutableType,exp.car,env,globals)) tmp_frame = tmp_frame.addBinding(new Binding(KnownSymbols.ExecutableValue,(Flowable)exp.car)); else return KStream.theEmptyStream; return tmp_frame; } else return KStream.theEmptyStream; }
public Flowable ExecuteSexecuting(Environment env,Globals globals){ return MUtils.the_sexecuting(KnownSymbols.Executor,env.lookupVariable(KnownSymbols.ExecutableValue)).apply(env.lookupVariable(KnownSymbols.Result).crossCons(Compound.nil), null, globals); }
private int closureid=0;
public ExecutingClosure3(int cid, Environment env,Globals globals)
: base(env) { closureid=cid; }
public override Flowable apply(Compound args, Flowable exp,
Globals globals)
{Flowable result=null;
Flowable tmp_frame=null;
// With an id other than 0 no case runs, so tmp_frame stays null, the fallback below is skipped,
// and apply returns null.
switch(closureid)
{
case 0:tmp_frame=MatchTypedHead(args,env,globals);if(tmp_frame!=KStream.theEmptyStream)result=ExecuteSexecuting(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);break;}
// A failed match is settled by exp alone: z12789 gives the empty stream, another symbol is
// returned as the result, and anything else throws.
if(tmp_frame == KStream.theEmptyStream)if(exp == KnownSymbols.z12789)
result=KStream.theEmptyStream;
else if(exp is SymbolAtom)
result=exp;
else throw new OutOfTheLanguageException(exp);
return result;
}
}
}
