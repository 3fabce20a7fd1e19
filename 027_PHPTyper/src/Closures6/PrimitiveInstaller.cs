/*
 * Installs the primitive bindings of this closure set into an environment. DefineTypeConstructor
 * binds a given functor to a new PrimitiveInstaller, and that instance's constructor also binds
 * z12765 to itself. execbody then defines closure instances with their case ids, values copied
 * from other symbols, the constants Globals.FALSE and Globals.TRUE, and m2644 computed by applying
 * m2736, forcing two evaluations along the way. Later steps in execbody read names that earlier
 * steps define, so the order of its steps matters.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.molecules;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.errors;
using SType = Zenletia.Kablok.Runtime.parser.sexpressions.molecules.Stype;
using Env = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using Stream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using F = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using C = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Cons;
using N = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.EmptyList;
using L = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using CK = Zenletia.Kablok.Runtime.parser.sexpressions.molecules.Klass;
using CE = Zenletia.Kablok.Runtime.parser.sexpressions.molecules.Exception;
using Name = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using Id = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using B = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using AHelper=Zenletia.Kablok.Runtime.matcher.AMHelper;

namespace PHPTyper.Closures6 {

[Serializable()]
public class PrimitiveInstaller : TypeConstructor {

  /// <summary>
  /// Returns what env.defineVariable returns; because constructing the installer binds z12765 as
  /// well, one call binds two names.
  /// </summary>
  public static F DefineTypeConstructor(Id functor,Env env,Globals globals) 
  {
    return env.defineVariable(functor, 
      new PrimitiveInstaller(env,globals));
  }

  /// <summary>
  /// Every closure created here receives this env, so their bodies read and write variables defined
  /// here, such as m2644, m2648 and m2650.
  /// </summary>
  public override void execbody(Env env,Globals globals)
  {
    // BooleanClosure ids select bodies: 0 stores its argument into m2644, 1 returns FALSE, 2 reads
    // m2648, and 3 stores its argument into m2648.
    env.defineVariable(KnownSymbols.z12641, new PHPTyper.Closures6.BooleanClosure(0,env,globals));
    // z12649, z12651 and z12653 are not defined in this method and must already be resolvable
    // through env when it runs.
    env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
    env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
    env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
    env.defineVariable(KnownSymbols.m2654, new PHPTyper.Closures6.BooleanClosure(1,env,globals));
    env.defineVariable(KnownSymbols.z12657, new PHPTyper.Closures6.BooleanClosure(2,env,globals));
    env.defineVariable(KnownSymbols.m2660, new PHPTyper.Closures6.BooleanClosure(3,env,globals));
    // TypedUnaryClosure ids 0 and 2 read m2644, id 1 calls m2672 with no arguments, and id 3
    // stores a typed argument into m2650.
    env.defineVariable(KnownSymbols.z12667, new PHPTyper.Closures6.TypedUnaryClosure(0,env,globals));
    env.defineVariable(KnownSymbols.m2670, new PHPTyper.Closures6.TypedUnaryClosure(1,env,globals));
    env.defineVariable(KnownSymbols.m2678, new PHPTyper.Closures6.TypedUnaryClosure(2,env,globals));
    env.defineVariable(KnownSymbols.z12681, new PHPTyper.Closures6.TypedUnaryClosure(3,env,globals));
    env.defineVariable(KnownSymbols.m2690, new PHPTyper.Closures6.DefinitionClosure(0,env,globals));
    env.defineVariable(KnownSymbols.z12693, new PHPTyper.Closures6.DefinitionClosure(1,env,globals));
    env.defineVariable(KnownSymbols.z12699, new PHPTyper.Closures6.DefinitionClosure(2,env,globals));
    env.defineVariable(KnownSymbols.m2702, new PHPTyper.Closures6.DefinitionClosure(3,env,globals));
    env.defineVariable(KnownSymbols.z12709, new PHPTyper.Closures6.SequenceClosure2(0,env,globals));
    env.defineVariable(KnownSymbols.z12719, new PHPTyper.Closures6.SequenceClosure2(2,env,globals));
    env.defineVariable(KnownSymbols.m2722, new PHPTyper.Closures6.SequenceClosure2(3,env,globals));
    env.defineVariable(KnownSymbols.m2722, new PHPTyper.Closures6.TypeGuardClosure(0,env,globals));
    env.defineVariable(KnownSymbols.z12731, new PHPTyper.Closures6.TypeGuardClosure(1,env,globals));
    env.defineVariable(KnownSymbols.z12735, Globals.FALSE);
    // m2736 must already be bound to something applicable; its result for an empty argument list
    // becomes m2644, which later steps and several closures read.
    env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil,null,globals));
    env.defineVariable(KnownSymbols.z12737, new PHPTyper.Closures6.TypeGuardClosure(2,env,globals));
    env.defineVariable(KnownSymbols.z12741, Globals.TRUE);
    env.defineVariable(KnownSymbols.m2742, new PHPTyper.Closures6.TypeGuardClosure(3,env,globals));
    env.defineVariable(KnownSymbols.m2756, new PHPTyper.Closures6.SpecialFormClosure(0,env,globals));
    env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.SpecialFormClosure(1,env,globals));
    // Lines 70 to 74 bind the same symbol five times; only the last, TypeConstructorClosure case 1, remains
    // visible.
    env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.SpecialFormClosure(2,env,globals));
    env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.SpecialFormClosure(3,env,globals));
    env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.TypeConstructorClosure(0,env,globals));
    env.defineVariable(KnownSymbols.m2766, new PHPTyper.Closures6.TypeConstructorClosure(1,env,globals));
    env.defineVariable(KnownSymbols.z12819, new PHPTyper.Closures6.TypeConstructorClosure(2,env,globals));
    ((Sexp) Compound.nil).forceAllSolutions();
    // Needs m2644 and z12737 (TypeGuardClosure case 2) to be defined first: it applies that guard
    // to a list built from m2644's value and forces all of its solutions at install time.
    env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals).forceAllSolutions();
    env.defineVariable(KnownSymbols.z12839, new PHPTyper.Closures6.TypeConstructorClosure(3,env,globals));
    env.defineVariable(KnownSymbols.z12843, new PHPTyper.Closures6.z13765(0,env,globals));
    env.defineVariable(KnownSymbols.z12759, new PHPTyper.Closures6.z13765(1,env,globals));
    env.defineVariable(KnownSymbols.z12713, new PHPTyper.Closures6.z13765(2,env,globals));
    env.defineVariable(KnownSymbols.z12713, new PHPTyper.Closures6.z13765(3,env,globals));
    env.defineVariable(KnownSymbols.z12713, new PHPTyper.Closures6.ExecuteAtom2(0,env,globals));
  }

  /// <summary>
  /// Accepts only an empty argument list and returns the empty frame PairFrame.nil for it; any
  /// argument makes the match fail with Stream.theEmptyStream.
  /// </summary>
  public override F match(L exp,Env env,Globals globals)
  {
    Frame matchedEnv = PairFrame.nil;
    if(exp==Compound.nil) return matchedEnv;
    return Stream.theEmptyStream;
  }

  /// <summary>
  /// Passes z13767 to the TypeConstructor base, stores e and g in the inherited fields, and records
  /// z12765 as the type. As a side effect of construction it also defines z12765 in e as this
  /// instance.
  /// </summary>
  public PrimitiveInstaller(Env e,Globals g) : base(KnownSymbols.z13767) { env = e; globals = g; type=KnownSymbols.z12765; 
    e.defineVariable(KnownSymbols.z12765,this);
  }

} // end of class PrimitiveInstaller
} // end of namespace PHPTyper.Closures6
