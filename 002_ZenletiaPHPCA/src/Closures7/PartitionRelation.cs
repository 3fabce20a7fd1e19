/*
 * Provides four relation bodies over a method name and its parameter list, and the closure id
 * given to the constructor selects one. apply checks the argument count, binds Name, ParamList
 * and, for the three-argument body, Handle in a frame adjoined to the captured environment, then
 * runs the body. The three-argument body looks up a method through the handle's complete name and
 * tests it against nil. One branch answers nil; the other reads the method's entry info and entry
 * procedure and returns either the procedure or nil, depending on whether its parameter vector
 * length equals ParamList's segment length. Variables defined along the way live in that shared
 * environment, which ifmethod receives back through each ifinternalfunction.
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
public class PartitionRelation:ClosureAtom
{
 
/// <summary>
/// Only the closure id is kept; an id outside 0 to 3 matches no case in apply, so apply then
/// returns null.
/// </summary>
public PartitionRelation(int cid, Environment env, Globals globals):base(env)
{ closureid = cid; }

public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
 Flowable tmp = null; Flowable curargs = null;
 switch (closureid)
 {
 
  case 3:
   curargs = BindPairArgsFirst(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = EmptyResult(env.adjoin((Frame)curargs.getHead()), globals);
   break;
 
  case 2:
   curargs = BindPairArgsSecond(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = CheckMembership(env.adjoin((Frame)curargs.getHead()), globals);
   break;
 
  case 1:
   curargs = BindTripleArgs(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = SolvePartitions(env.adjoin((Frame)curargs.getHead()), globals);
   break;
 
  case 0:
   curargs = BindPairArgsLast(args, env, globals);
   if(curargs != KStream.theEmptyStream) tmp = CallSplitRelation(env.adjoin((Frame)curargs.getHead()), globals);
   break;
  }
 // Same fallback on an arity mismatch: the empty stream for a call-operator expression, the symbol
 // itself, or an exception for anything else.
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

public override Flowable ifmethod(int label, Environment env, Globals globals)
{
 Flowable tmp = null;
 switch (label)
 {
 
  case 1581:
   tmp = Compound.nil;
   break;
 
  case 1582:
   // Runs with the environment SolvePartitions captured in its ifinternalfunction, so the Method
   // and Params it defined are visible here.
   tmp = ExpandPartitions(env, globals);
   break;
 
  case 1579:
   tmp = Globals.TRUE;
   break;
 
  case 1580:
   tmp = Globals.FALSE;
   break;
 
  case 1577:
   tmp = Compound.nil;
   break;
 
  case 1578:
   // Compares ParamList's SegmentLength with the VectorLength of Params; for example, a
   // two-segment ParamList and a two-element Params vector give EqualP equal inputs, and the
   // 1575/1576 pair then chooses between nil and EntryProc.
   tmp = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.SegmentLength).apply(env.lookupVariable(PredefinedSymbols.ParamList).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.VectorLength).apply(env.lookupVariable(PredefinedSymbols.Params).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1576, 1575, (Ifable)this, env, globals));
   break;
 
  case 1575:
   tmp = Compound.nil;
   break;
 
  case 1576:
   // EntryProc is defined by ExpandPartitions before this label can be reached, since this pair is
   // only chained from the 1578 branch it sets up.
   tmp = env.lookupVariable(PredefinedSymbols.EntryProc);
   break;
  }
 return tmp;
}

public Flowable BindPairArgsFirst(Compound exp, Environment env, Globals globals)
{
   Frame bindings = PairFrame.nil;
   // Exactly two arguments, bound in order as Name then ParamList; the three two-argument binders
   // in this class do the same thing.
   if (exp.Length()==2)
      {
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      exp=exp.cdr;
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.ParamList, (Flowable)exp.car));
      exp=exp.cdr;
      return bindings;
   };
  return KStream.theEmptyStream;
}

/// <summary>
/// Ignores its bindings and always answers the zero integer.
/// </summary>
public Flowable EmptyResult(Environment env, Globals globals) 
{
return WellKnownAtoms.ZeroInteger;}

public Flowable BindPairArgsSecond(Compound exp, Environment env, Globals globals)
{
   Frame bindings = PairFrame.nil;
   if (exp.Length()==2)
      {
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      exp=exp.cdr;
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.ParamList, (Flowable)exp.car));
      exp=exp.cdr;
      return bindings;
   };
  return KStream.theEmptyStream;
}

public Flowable CheckMembership(Environment env, Globals globals) 
{
// Asks IsMethodOverrided through the StarSt value with Name and ParamList, in that order.
return MUtils.the_sexecuting(PredefinedSymbols.IsMethodOverrided, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Name).crossCons(env.lookupVariable(PredefinedSymbols.ParamList).crossCons(Compound.nil)), null, globals);}

public Flowable BindTripleArgs(Compound exp, Environment env, Globals globals)
{
   Frame bindings = PairFrame.nil;
   // Exactly three arguments, bound in order as Handle, Name, ParamList.
   if (exp.Length()==3)
      {
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Handle, (Flowable)exp.car));
      exp=exp.cdr;
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      exp=exp.cdr;
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.ParamList, (Flowable)exp.car));
      exp=exp.cdr;
      return bindings;
   };
  return KStream.theEmptyStream;
}

/// <summary>
/// Defines Method from GetMethodInClass, given Handle's StCompleteName answer and Name, then
/// defines Params from a zero-argument Segment call; both are forced so that later lookups and the
/// assignment in ExpandPartitions find existing bindings.
/// </summary>
public Flowable SolvePartitions(Environment env, Globals globals)
{
 ((Sexp)env.defineVariable(PredefinedSymbols.Method, MUtils.the_sexecuting(PredefinedSymbols.GetMethodInClass, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StCompleteName).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.Name).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
 ((Sexp)env.defineVariable(PredefinedSymbols.Params, env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
 // Tests Method against nil, turns the outcome into a boolean via 1579/1580, and that boolean
 // chooses between nil (1581) and ExpandPartitions (1582).
 Flowable ans = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Method).crossCons(((Sexp)(Compound.nil)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1580, 1579, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(1582, 1581, (Ifable)this, env, globals));
 return ans;
}

/// <summary>
/// Defines EntryInfo and EntryProc from Method, forcing each, before anything reads them.
/// </summary>
public Flowable ExpandPartitions(Environment env, Globals globals)
{
 ((Sexp)env.defineVariable(PredefinedSymbols.EntryInfo, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Method).crossCons(Compound.nil), null, globals))).forceAllSolutions();
 ((Sexp)env.defineVariable(PredefinedSymbols.EntryProc, env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Method).crossCons(Compound.nil), null, globals))).forceAllSolutions();
 // Assigns to Params, already defined by SolvePartitions in this environment; the new value is the
 // second element of EntryInfo, taken as Car of its Cdr.
 env.setVariable(PredefinedSymbols.Params, env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.EntryInfo).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
 // VectorP on the new Params picks between label 1578, which compares lengths, and label 1577,
 // which answers nil.
 Flowable ans = env.lookupVariable(PredefinedSymbols.VectorP).apply(env.lookupVariable(PredefinedSymbols.Params).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1578, 1577, (Ifable)this, env, globals));
 return ans;
}

public Flowable BindPairArgsLast(Compound exp, Environment env, Globals globals)
{
   Frame bindings = PairFrame.nil;
   if (exp.Length()==2)
      {
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      exp=exp.cdr;
      bindings=bindings.addBinding(new Binding(PredefinedSymbols.ParamList, (Flowable)exp.car));
      exp=exp.cdr;
      return bindings;
   };
  return KStream.theEmptyStream;
}

public Flowable CallSplitRelation(Environment env, Globals globals) 
{
// Passes Name alone to Segment.
return env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Name).crossCons(Compound.nil), null, globals);}
/// <summary>
/// Selects which body apply runs; set only in the constructor.
/// </summary>
private int closureid = 0;}
}
