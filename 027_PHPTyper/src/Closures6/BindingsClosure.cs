/*
 * Behaviour is fixed by the closure id given at construction, and apply routes the argument list
 * to that id's match and evaluate pair. Ids 3 and 1 take exactly one argument and write a
 * variable, while ids 2 and 0 take none and read it back: id 3 stores into m2652, which id 2
 * returns, and id 1 replaces m2650, which id 0 returns.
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
public class BindingsClosure : ClosureAtom {

/// <summary>
/// Accepts only a one-element list: for (x) it returns a frame binding m2706 to x, and for () or (x
/// y) it returns KStream.theEmptyStream, which apply treats as no match.
/// </summary>
public Flowable MatchCase3 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     newFrame= newFrame.addBinding(new Binding( KnownSymbols.m2706, (Flowable)exp.car));
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase3 (Environment env, Globals globals)
{
 // The bound argument is copied into m2652, and forceAllSolutions is called on the assignment's
 // result before m2644 is looked up and returned.
 env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
 return env.lookupVariable(KnownSymbols.m2644);
}

public Flowable EvaluateCase2 (Environment env, Globals globals)
{
 return env.lookupVariable(KnownSymbols.m2652);
}

public Flowable MatchCase1 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     // The single argument must also pass AMHelper.isType against z12689; a failed type check
     // gives the empty stream, just as a wrong argument count does.
     if(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)) newFrame= newFrame.addBinding(new Binding( KnownSymbols.z12685, (Flowable)exp.car)); else return KStream.theEmptyStream;
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase1 (Environment env, Globals globals)
{
 // Applies z12695 to the two-element list (current m2650, argument) and writes the outcome back
 // into m2650, so each call feeds the previous result into the next.
 return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons((Flowable)Compound.nil)), (Flowable)null, globals));
}

public Flowable EvaluateCase0 (Environment env, Globals globals)
{
 return env.lookupVariable(KnownSymbols.m2650);
}
public BindingsClosure ( int cid, Environment env, Globals globals ) : base( env ) { closureid = cid; }
private int closureid = 0;

/// <summary>
/// Zero-argument ids build PairFrame.nil inline instead of calling a match method, and any
/// non-empty list marks the frame as the empty stream.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
 Flowable result = null;
 Flowable frame = null;
 switch(closureid){
  case 3 : 
   frame= MatchCase3 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase3 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
  case 2 : 
   if (args == Compound.nil){
            frame= PairFrame.nil;
 result = EvaluateCase2 (env.adjoin((Frame)(object) frame.getHead()), globals);
}
       else
          frame = KStream.theEmptyStream;
   break;
  case 1 : 
   frame= MatchCase1 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase1 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
  case 0 : 
   if (args == Compound.nil){
            frame= PairFrame.nil;
 result = EvaluateCase0 (env.adjoin((Frame)(object) frame.getHead()), globals);
}
       else
          frame = KStream.theEmptyStream;
   break;
 }
 // With no match, exp decides the outcome: z12789 gives the empty stream, any other symbol is
 // returned as is, and anything else throws OutOfTheLanguageException.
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
