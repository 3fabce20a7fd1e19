/*
 * A four-clause closure that reads and sets the Stored and Result slots, which BuiltinsConstructor
 * binds in the shared environment, choosing the clause by the id it was built with. Ids 3 and 0
 * each take one argument and assign it with setVariable to Stored or Result, respectively. Id 2
 * takes no arguments and returns Stored, and id 1 takes none and returns Globals.FALSE.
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
using MType = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor;
using Zenletia.Kablok.Runtime.matcher;
using PTSymbol = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.PatternAtom;
using PTClosure = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.PatternClosure;
using Zenletia.Kablok.Runtime.evaluator.types;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures6{
[Serializable]
public class FlagClosure:ClosureAtom{
/// <summary>
/// Accepts exactly one argument of any value. (v) gives a frame binding StoredValue to v, while ()
/// or (v w) give the empty stream.
/// </summary>
public Flowable MatchAnyArgument(Compound exp,Environment env,Globals globals){ Frame tmp_frame= PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil) { tmp_frame = tmp_frame.addBinding(new Binding(KnownSymbols.StoredValue,(Flowable)exp.car)); return tmp_frame; } else return KStream.theEmptyStream; }
/// <summary>
/// Runs in the matched frame adjoined to the closure's environment, so StoredValue resolves to the
/// argument. The value returned by setVariable becomes the closure's result.
/// </summary>
public Flowable StoreAnyArgument(Environment env,Globals globals){ return env.setVariable(KnownSymbols.Stored,env.lookupVariable(KnownSymbols.StoredValue)); }
public Flowable LoadStored(Environment env,Globals globals){ return env.lookupVariable(KnownSymbols.Stored); }
public Flowable ReturnFalse(Environment env,Globals globals){ return Globals.FALSE; }
/// <summary>
/// Has the same one-argument shape as MatchAnyArgument, with no type test, but binds the value as
/// ResultValue for StoreTypedArgument to read.
/// </summary>
public Flowable MatchTypedArgument(Compound exp,Environment env,Globals globals){ Frame tmp_frame= PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil) { tmp_frame = tmp_frame.addBinding(new Binding(KnownSymbols.ResultValue,(Flowable)exp.car)); return tmp_frame; } else return KStream.theEmptyStream; }
public Flowable StoreTypedArgument(Environment env,Globals globals){ return env.setVariable(KnownSymbols.Result,env.lookupVariable(KnownSymbols.ResultValue)); }
private int closureid=0;
public FlagClosure(int cid, Environment env,Globals globals)
: base(env) { closureid=cid; }
public override Flowable apply(Compound args, Flowable exp,
Globals globals)
{Flowable result=null;
Flowable tmp_frame=null;
switch(closureid)
{
// Zero-argument cases 2 and 1 compare args with Compound.nil by reference. If any argument is
// given, they set tmp_frame to the empty stream, so the shared fallback below treats it like a
// failed match.
case 3:tmp_frame=MatchAnyArgument(args,env,globals);if(tmp_frame!=KStream.theEmptyStream)result=StoreAnyArgument(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);break;case 2:if(args==Compound.nil){tmp_frame=PairFrame.nil;result=LoadStored(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);}else tmp_frame=KStream.theEmptyStream;break;case 1:if(args==Compound.nil){tmp_frame=PairFrame.nil;result=ReturnFalse(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);}else tmp_frame=KStream.theEmptyStream;break;case 0:tmp_frame=MatchTypedArgument(args,env,globals);if(tmp_frame!=KStream.theEmptyStream)result=StoreTypedArgument(env.adjoin((Frame)(object)tmp_frame.getHead()),globals);break;}
// Uses the same failure convention as the other closures: z12789 gives the empty stream, a symbol is
// echoed back, and anything else is out of the language.
if(tmp_frame == KStream.theEmptyStream)if(exp == KnownSymbols.z12789)
result=KStream.theEmptyStream;
else if(exp is SymbolAtom)
result=exp;
else throw new OutOfTheLanguageException(exp);
return result;
}
}
}
