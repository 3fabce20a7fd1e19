/*
 * Id 3 type-checks its single argument against z12755, binds it to m2614, and passes z12741
 * through two flatmap stages whose steps are the labelled branches in ifmethod. Id 2 stores its
 * argument into m2644 and applies z12641 to it. Ids 1 and 0 each accept one argument of type m2730
 * without binding it; id 1 returns FALSE and id 0 returns the current m2644.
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
public class VariableEvaluationClosure : ClosureAtom {

/// <summary>
/// Runs the code behind a label held by an ifinternalfunction: 278 and 277 are paired for the first
/// flatmap stage, and 280 and 279 for the second. A label outside these four leaves the result
/// null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
 Flowable result =null ;
 switch (label){
case 279:
{
result= env.lookupVariable(KnownSymbols.m2614);
break;
}
case 280:
{
// Calls m2746 on a four-element list: z12747 applied to m2614, the constant TypeLabels.m2748,
// z12749 applied to m2650, and TypeLabels.m2750.
result= env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable)Compound.nil),(Flowable)null, globals).crossCons((TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons((Flowable)Compound.nil),(Flowable)null, globals).crossCons((TypeLabels.m2750).crossCons((Flowable)Compound.nil)))), (Flowable)null, globals);
break;
}
case 277:
{
result= Globals.FALSE;
break;
}
case 278:
{
// Applies z12751 to the list (m2650 z12651), with both values read from the env passed in.
result= env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
break;
}
 }
 return result;
}
public Flowable MatchCase3 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     // Binds the argument to m2614 only if it passes the z12755 type check; otherwise the result
     // is the empty stream.
     if(AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals)) newFrame= newFrame.addBinding(new Binding( KnownSymbols.m2614, (Flowable)exp.car)); else return KStream.theEmptyStream;
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase3 (Environment env, Globals globals)
{
 // Each ifinternalfunction gets the adjoined env, which holds the m2614 binding that labels 279
 // and 280 read. The second flatmap runs over the stream produced by the first.
 return env.lookupVariable(KnownSymbols.z12741).flatmap((InternalFunction)new ifinternalfunction ( 278, 277, this, env, globals )).flatmap((InternalFunction)new ifinternalfunction ( 280, 279, this, env, globals ));
}

public Flowable MatchCase2 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     newFrame= newFrame.addBinding(new Binding( KnownSymbols.z12645, (Flowable)exp.car));
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase2 (Environment env, Globals globals)
{
 // The assignment to m2644 is forced before z12641 is applied to the same bound value.
 env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
 return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
}

public Flowable MatchCase1 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     // Admits only a single argument of type m2730 and binds nothing, so the evaluate step sees
     // the captured env plus an empty frame.
     if(!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) return KStream.theEmptyStream;
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase1 (Environment env, Globals globals)
{
 return Globals.FALSE;
}

public Flowable MatchCase0 (Compound exp, Environment env, Globals globals)
{
Frame newFrame= PairFrame.nil;
if( (exp != Compound.nil)) {
 if( ((exp.cdr == Compound.nil))) {
     // This is the same test as MatchCase1, and the closure id alone decides which runs: id 0
     // answers with m2644 where id 1 answers FALSE.
     if(!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) return KStream.theEmptyStream;
return newFrame;
} else return KStream.theEmptyStream;
} else return KStream.theEmptyStream;
}

public Flowable EvaluateCase0 (Environment env, Globals globals)
{
 return env.lookupVariable(KnownSymbols.m2644);
}
public VariableEvaluationClosure ( int cid, Environment env, Globals globals ) : base( env ) { closureid = cid; }
private int closureid = 0;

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
   frame= MatchCase2 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase2 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
  case 1 : 
   frame= MatchCase1 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase1 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
  case 0 : 
   frame= MatchCase0 (args, env, globals);
   if (!(frame==KStream.theEmptyStream))  result = EvaluateCase0 (env.adjoin((Frame)(object) frame.getHead()), globals);
   break;
 }
 // On a failed match, z12789 yields the empty stream, a symbol is returned as is, and anything
 // else throws OutOfTheLanguageException.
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
