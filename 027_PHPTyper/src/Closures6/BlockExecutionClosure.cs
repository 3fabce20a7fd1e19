/*
 * apply dispatches on the closure id. Id 0 binds one argument to m2614 and hands z12711 a fresh
 * id-1 closure together with that argument. Id 1 binds one argument to m2714 and runs it through
 * MUtils.the_sexecuting. Ids 2 and 3 take no arguments and both return m2644.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper.Closures6 {
[System.Serializable]
public class BlockExecutionClosure : ClosureAtom {

public Flowable EvaluateCase3 (Environment env, Globals globals)
{
 return env.lookupVariable(KnownSymbols.m2644);
}

public Flowable EvaluateCase2 (Environment env, Globals globals)
{
 return env.lookupVariable(KnownSymbols.m2644);
}

/// <summary>
/// Matches exactly one argument, with no type test, and binds it to m2614; an empty or longer list
/// yields KStream.theEmptyStream.
/// </summary>
public Flowable MatchCase0 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     newFrame= newFrame.addBinding(new Binding( KnownSymbols.m2614, (Flowable)exp.car));
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase0 (Environment env, Globals globals)
{
 // The id-1 closure is built over the adjoined env, so it still holds the m2614 binding. It is
 // passed as the first element of the list (closure, m2614).
 return env.lookupVariable(KnownSymbols.z12711).apply(new BlockExecutionClosure (1,env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
}

public Flowable MatchCase1 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     newFrame= newFrame.addBinding(new Binding( KnownSymbols.m2714, (Flowable)exp.car));
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase1 (Environment env, Globals globals)
{
 // Applies whatever MUtils.the_sexecuting returns for z12713 and the bound m2714 to the
 // one-element list (m2644).
 return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
}
/// <summary>
/// The id picks the case apply runs. Every case evaluates in the env passed to the base
/// constructor, extended by the match frame.
/// </summary>
public BlockExecutionClosure ( int cid, Environment env, Globals globals ) : base( env ) { closureid = cid; }
private int closureid = 0;

public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
 Flowable result = null;
 Flowable frame = null;
 switch(closureid){
  case 1 : 
   frame= MatchCase1 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase1 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
  case 3 : 
   if (args == Compound.nil){
            frame= PairFrame.nil;
 result = EvaluateCase3 (env.adjoin((Frame)(object) frame.getHead()), globals);
}
       else
          frame = KStream.theEmptyStream;
   break;
  case 2 : 
   if (args == Compound.nil){
            frame= PairFrame.nil;
 result = EvaluateCase2 (env.adjoin((Frame)(object) frame.getHead()), globals);
}
       else
          frame = KStream.theEmptyStream;
   break;
  case 0 : 
   frame= MatchCase0 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase0 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
 }
 // On no match, z12789 gives the empty stream, a symbol exp is returned unchanged, and any other
 // exp throws OutOfTheLanguageException.
 if( frame==KStream.theEmptyStream) {
	 if (exp==KnownSymbols.z12789)
		 result = KStream.theEmptyStream;
	 else if (exp is SymbolAtom)
		 result = exp; 
	else
		throw new OutOfTheLanguageException(exp);
 }
 return result;
}
}
}
