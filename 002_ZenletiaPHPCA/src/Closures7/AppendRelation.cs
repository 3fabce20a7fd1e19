/*
 * Implements four small relation bodies behind one closure type, and the closure id given to the
 * constructor picks which one runs. A call to apply first matches the argument list against that
 * body's arity. It binds the arguments by name in a new frame adjoined to the captured
 * environment, then evaluates the body there. Bodies that branch chain ifinternalfunction objects
 * onto result streams; each carries two labels and calls back into ifmethod with the same
 * environment, which maps each label to one branch result. When the arity does not match, the
 * result falls back to the empty stream, the call expression itself, or an exception.
 */
namespace Zenletia.PHPCA.Closures7 { 
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;


[System.Serializable]
public class AppendRelation:ClosureAtom
{
 
/// <summary>
/// Only the closure id is kept; an id outside 0 to 3 matches no case in apply, so apply then
/// returns null.
/// </summary>
public AppendRelation(int cid, Environment env, Globals globals):base(env)
{ closureid = cid; }

public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
 Flowable tmp = null; Flowable curargs = null;
 switch (closureid)
 {
 
  case 3:
   curargs = BindSingleArgFirst(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = CallAppendRelation(env.adjoin((Frame)curargs.getHead()), globals);
   break;
 
  case 2:
   curargs = BindAppendArgs(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = SolveAppendChain(env.adjoin((Frame)curargs.getHead()), globals);
   break;
 
  case 1:
   curargs = BindSingleArgSecond(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = CallSingleArgRelation(env.adjoin((Frame)curargs.getHead()), globals);
   break;
 
  case 0:
   curargs = BindSingleArgThird(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = RunRelationSetup(env.adjoin((Frame)curargs.getHead()), globals);
   break;
  }
 // Reached only when the selected binder rejected the arguments: a call-operator expression yields
 // no solutions, a symbol is returned unevaluated, and any other expression raises an exception.
 if(curargs == KStream.theEmptyStream)
  { 
      if(exp == PredefinedSymbols.CallXOperator) tmp = KStream.theEmptyStream;
      else
      { if (exp is SymbolAtom) tmp = exp;
         else throw new OutOfTheLanguageException(exp);
      }
   }
 return tmp;
}

/// <summary>
/// Branch targets for the ifinternalfunction chains; labels come in pairs, each pair tied to one
/// test built in SolveAppendChain, RunRelationSetup or a nested case below.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
 Flowable tmp = null;
 switch (label)
 {
 
  case 1573:
   tmp = Globals.TRUE;
   break;
 
  case 1574:
   // Nested test reached from the second pair in SolveAppendChain: asks SegmentP about Handle and
   // chains the 1569/1570 pair on its answer.
   tmp = env.lookupVariable(PredefinedSymbols.SegmentP).apply(env.lookupVariable(PredefinedSymbols.Handle).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1570, 1569, (Ifable)this, env, globals));
   break;
 
  case 1571:
   tmp = Globals.TRUE;
   break;
 
  case 1572:
   tmp = Globals.FALSE;
   break;
 
  case 1569:
   // Sends StIsBuiltinP to Handle itself, the same call CallSingleArgRelation makes, and maps its
   // answer onto the 1567/1568 constants.
   tmp = env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StIsBuiltinP).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1568, 1567, (Ifable)this, env, globals));
   break;
 
  case 1570:
   // Queries IsBuiltinP through the StarSt value with both bound arguments, Handle followed by
   // Context.
   tmp = MUtils.the_sexecuting(PredefinedSymbols.IsBuiltinP, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).crossAppend(env.lookupVariable(PredefinedSymbols.Context).crossCons(Compound.nil)), null, globals);
   break;
 
  case 1567:
   tmp = Globals.TRUE;
   break;
 
  case 1568:
   tmp = Globals.FALSE;
   break;
 
  case 1565:
   tmp = env.lookupVariable(PredefinedSymbols.R);
   break;
 
  case 1566:
   tmp = Compound.nil;
   break;
  }
 return tmp;
}

public Flowable BindSingleArgFirst(Compound exp, Environment env, Globals globals)
{
 Frame bindings = PairFrame.nil;
 if(exp != Compound.nil)
  {
   // Accepts exactly one argument: a nil list or a list with a second element falls through to the
   // empty stream, which apply treats as a mismatch.
   if(exp.cdr==Compound.nil)
    {
     bindings=bindings.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
     return bindings;
    };
  };
  return KStream.theEmptyStream;
}

public Flowable CallAppendRelation(Environment env, Globals globals) 
{
return env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Name).crossCons(Compound.nil), null, globals);}

public Flowable BindAppendArgs(Compound exp, Environment env, Globals globals)
{
   Frame bindings = PairFrame.nil;
   // Exactly two arguments, bound in order as Handle then Context; any other count is rejected.
   if (exp.Length()==2)
      {
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Handle, (Flowable)exp.car));
      exp=exp.cdr;
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Context, (Flowable)exp.car));
      exp=exp.cdr;
      return bindings;
   };
  return KStream.theEmptyStream;
}

public Flowable SolveAppendChain(Environment env, Globals globals) 
{
// Tests NullP on Handle and turns the answer into a boolean through labels 1571/1572, then feeds
// that boolean into the 1573/1574 pair, where one branch is TRUE and the other goes on to the
// SegmentP test.
return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Handle).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1572, 1571, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(1574, 1573, (Ifable)this, env, globals));}

public Flowable BindSingleArgSecond(Compound exp, Environment env, Globals globals)
{
 Frame bindings = PairFrame.nil;
 if(exp != Compound.nil)
  {
   if(exp.cdr==Compound.nil)
    {
     bindings=bindings.addBinding(new Binding(PredefinedSymbols.Handle, (Flowable)exp.car));
     return bindings;
    };
  };
  return KStream.theEmptyStream;
}

public Flowable CallSingleArgRelation(Environment env, Globals globals) 
{
return env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StIsBuiltinP).crossCons(Compound.nil), null, globals);}

public Flowable BindSingleArgThird(Compound exp, Environment env, Globals globals)
{
 Frame bindings = PairFrame.nil;
 if(exp != Compound.nil)
  {
   if(exp.cdr==Compound.nil)
    {
     bindings=bindings.addBinding(new Binding(PredefinedSymbols.Handle, (Flowable)exp.car));
     return bindings;
    };
  };
  return KStream.theEmptyStream;
}

/// <summary>
/// Defines R as DollarId applied to Handle's StParent answer, forcing all solutions so the binding
/// exists before the lookups that follow read R from env.
/// </summary>
public Flowable RunRelationSetup(Environment env, Globals globals)
{
 ((Sexp)env.defineVariable(PredefinedSymbols.R, env.lookupVariable(PredefinedSymbols.DollarId).apply(env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StParent).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
 // Runs SetContextClassification on R with TypeName only for its effect; the forced result is
 // discarded.
 MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification, env.lookupVariable(PredefinedSymbols.R)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
 Flowable equalP = env.lookupVariable(PredefinedSymbols.EqualP);
 Flowable relation = env.lookupVariable(PredefinedSymbols.R);
 Flowable dollarId = env.lookupVariable(PredefinedSymbols.DollarId);
 Compound emptyArgs;
 // The argument list for the DollarId call, a one-element list holding nil, is built once and
 // cached in a shared static for later calls.
 if (WellKnownAtoms.EmptyCompound6 != null) emptyArgs = WellKnownAtoms.EmptyCompound6;
 else
 {
  emptyArgs = new Compound((Sexp)Compound.nil, (Compound)Compound.nil);
  WellKnownAtoms.EmptyCompound6 = emptyArgs;
 }
 // Compares R with what DollarId returns for that list; the 1565/1566 pair then turns the outcome
 // into either R itself or nil.
 Flowable ans = equalP.apply(relation.crossCons(dollarId.apply(emptyArgs, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1566, 1565, (Ifable)this, env, globals));
 return ans;
}
/// <summary>
/// Selects which body apply runs; set only in the constructor.
/// </summary>
private int closureid = 0;}
}
