/*
 * Installs builtins into an environment: building the constructor binds KnownSymbols.BuiltinsType
 * to it, and execbody binds the names in KnownSymbols to closures chosen by an id, all built over
 * the same env and globals. Stored, Argument and Extra start from the values of their Default
 * names, and Result starts from calling CreateResult, so those names must already be visible
 * through env when execbody runs. The closures then read and set these slots, so execbody has to
 * run before any of them is called.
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
public class BuiltinsConstructor:MType{

/// <summary>
/// Binds BuiltinsType to this instance in e straight away, so it can be reached by that name before
/// execbody runs.
/// </summary>
public BuiltinsConstructor(Environment e,Globals g)
: base(KnownSymbols.BuiltinsName)
{
env = e;
globals = g;
type = KnownSymbols.BuiltinsType;
e.defineVariable(
KnownSymbols.BuiltinsType, this);}

/// <summary>
/// The new constructor has already bound BuiltinsType in env. This also binds functor to the same
/// instance and returns what defineVariable returns.
/// </summary>
public static Flowable RegisterConstructor(SymbolAtom functor, Environment env,
Globals globals)
{ return env.defineVariable(functor, new BuiltinsConstructor(env, globals)); }

public override void execbody(Environment env, Globals globals)
{
// FlagClosure ids: 0 sets Result from one argument, 1 returns FALSE, 2 returns Stored, and 3 sets
// Stored from one argument.
env.defineVariable(KnownSymbols.SetResult,new FlagClosure(0,env,globals));
// These lookups read the Default names at this moment, so each of those names must already be
// bound and visible through env.
env.defineVariable(KnownSymbols.Stored,env.lookupVariable(KnownSymbols.StoredDefault));
env.defineVariable(KnownSymbols.Argument,env.lookupVariable(KnownSymbols.ArgumentDefault));
env.defineVariable(KnownSymbols.Extra,env.lookupVariable(KnownSymbols.ExtraDefault));
env.defineVariable(KnownSymbols.FalseFunction,new FlagClosure(1,env,globals));
env.defineVariable(KnownSymbols.GetStored,new FlagClosure(2,env,globals));
env.defineVariable(KnownSymbols.SetStored,new FlagClosure(3,env,globals));
// PairAccessorClosure ids: 0 and 2 return Result, 1 takes one SingleValueType argument and calls
// FirstPair, and 3 sets Argument from one ArgumentType argument.
env.defineVariable(KnownSymbols.ResultFallback,new PairAccessorClosure(0,env,globals));
env.defineVariable(KnownSymbols.InvokeFirstPair,new PairAccessorClosure(1,env,globals));
env.defineVariable(KnownSymbols.GetResult,new PairAccessorClosure(2,env,globals));
env.defineVariable(KnownSymbols.SetArgument,new PairAccessorClosure(3,env,globals));
env.defineVariable(KnownSymbols.AccessorFirst,new AccessorClosure(0,env,globals));
env.defineVariable(KnownSymbols.AccessorSecond,new AccessorClosure(1,env,globals));
env.defineVariable(KnownSymbols.AccessorThird,new AccessorClosure(2,env,globals));
env.defineVariable(KnownSymbols.AccessorFourth,new AccessorClosure(3,env,globals));
env.defineVariable(KnownSymbols.UpdateFirst,new UpdateClosure(0,env,globals));
env.defineVariable(KnownSymbols.UpdateThird,new UpdateClosure(2,env,globals));
env.defineVariable(KnownSymbols.UpdateFourth,new UpdateClosure(3,env,globals));
env.defineVariable(KnownSymbols.UpdateFourth,new ResultClosure(0,env,globals));
env.defineVariable(KnownSymbols.ResultSecond,new ResultClosure(1,env,globals));
env.defineVariable(KnownSymbols.FalseFlag,Globals.FALSE);
// CreateResult is called with no arguments and a null exp, and its return value becomes Result.
env.defineVariable(KnownSymbols.Result,env.lookupVariable(KnownSymbols.CreateResult).apply(Compound.nil, null, globals));
env.defineVariable(KnownSymbols.ResultThird,new ResultClosure(2,env,globals));
env.defineVariable(KnownSymbols.TrueFlag,Globals.TRUE);
env.defineVariable(KnownSymbols.ResultFourth,new ResultClosure(3,env,globals));
env.defineVariable(KnownSymbols.MatchFirst,new MatchClosure(0,env,globals));
env.defineVariable(KnownSymbols.MatchRest,new MatchClosure(1,env,globals));
env.defineVariable(KnownSymbols.MatchRest,new MatchClosure(2,env,globals));
env.defineVariable(KnownSymbols.MatchRest,new MatchClosure(3,env,globals));
env.defineVariable(KnownSymbols.MatchRest,new QueryClosure3(0,env,globals));
env.defineVariable(KnownSymbols.MatchRest,new QueryClosure3(1,env,globals));
env.defineVariable(KnownSymbols.QueryThird,new QueryClosure3(2,env,globals));
Compound.nil.forceAllSolutions();
// Applies ResultThird to a list built from Result and forces all its solutions. It must come after
// the bindings of both Result and ResultThird above.
env.lookupVariable(KnownSymbols.ResultThird).apply(env.lookupVariable(KnownSymbols.Result).crossCons(Compound.nil), null, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.QueryFourth,new QueryClosure3(3,env,globals));
env.defineVariable(KnownSymbols.JoinFirst,new JoinClosure(0,env,globals));
env.defineVariable(KnownSymbols.JoinSecond,new JoinClosure(1,env,globals));
env.defineVariable(KnownSymbols.Executor,new JoinClosure(2,env,globals));
env.defineVariable(KnownSymbols.Executor,new JoinClosure(3,env,globals));
env.defineVariable(KnownSymbols.Executor,new ExecuteProcedure2(0,env,globals));
 }

/// <summary>
/// Matches only when exp is Compound.nil itself and then returns an empty frame. Any other argument
/// list gives the empty stream, meaning no match.
/// </summary>
public override Flowable match(Compound exp, Environment env,
Globals globals)
{ Frame tmp_frame= PairFrame.nil; if(exp == Compound.nil){ return tmp_frame; } else return KStream.theEmptyStream; }
}
}
