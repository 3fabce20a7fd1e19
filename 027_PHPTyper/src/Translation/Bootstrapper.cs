/*
 * Seeds an interpreter environment with its starting global bindings through three FileBase
 * subclasses, each with an initialize(env, globals) that returns 1. Bootstrapper binds flags,
 * prefixes, limits, empty slots, a stack value with three closures over it, and a wrapped
 * hashtable. ReferenceInitializer binds the "*references*" symbol to a shared zero atom.
 * SegmentInitializer applies the function bound to "segment" to nil and discards the result.
 * Several bindings are computed by calling functions that must already be in env, so those must be
 * defined before these initializers run.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Translation {
[Serializable]
public class Bootstrapper: FileBase {
public int initialize(Environment env, Globals globals) {
// The value is the result of calling whatever is bound to Symbols.Fail with nil, so Fail must be
// bound before this line.
env.defineVariable(Symbols.NullMarker, env.lookupVariable(Symbols.Fail).apply(Compound.nil, null, globals)).forceAllSolutions();
env.defineVariable(Symbols.HashLimit, Literals.Ten ).forceAllSolutions();
env.defineVariable(Symbols.WithNewline, Globals.FALSE ).forceAllSolutions();
env.defineVariable(Symbols.Tabbing, Literals.Five ).forceAllSolutions();
// The one-element compound holding the newline character is built on the first call, cached in
// Literals.EmptyCompound and reused by later calls; it is then passed to the function bound to
// Symbols.StringKeyword.
env.defineVariable(Symbols.Newline, env.lookupVariable(Symbols.StringKeyword).apply(Literals.EmptyCompound ?? (Literals.EmptyCompound = new Compound(Literals.NewlineChar, Compound.nil)), null, globals)).forceAllSolutions();
env.defineVariable(Symbols.MinStrength, Literals.One ).forceAllSolutions();
env.defineVariable(Symbols.TypePrefix, Literals.TypeMarker ).forceAllSolutions();
env.defineVariable(Symbols.IdPrefix, Literals.IdMarker ).forceAllSolutions();
env.defineVariable(Symbols.FuncPrefix, Literals.FuncMarker ).forceAllSolutions();
env.defineVariable(Symbols.PropGetPrefix, Literals.PropGetMarker ).forceAllSolutions();
env.defineVariable(Symbols.PropSetPrefix, Literals.PropSetMarker ).forceAllSolutions();
env.defineVariable(Symbols.PropLetPrefix, Literals.PropLetMarker ).forceAllSolutions();
env.defineVariable(Symbols.DotScope, Compound.nil ).forceAllSolutions();
// These two objects are built against env and globals but are not bound to a symbol here; only
// their forceAllSolutions result is used.
new IntegerTypeProperty( env, globals ).forceAllSolutions();
new StringTypeProperty( env, globals ).forceAllSolutions();
env.defineVariable(Symbols.ProcessingSubFlag, Globals.FALSE ).forceAllSolutions();
env.defineVariable(Symbols.CurrentFuncName, Literals.EmptyString ).forceAllSolutions();
env.defineVariable(Symbols.CurrentClassName, Literals.EmptyString ).forceAllSolutions();
env.defineVariable(Symbols.ProcessingFuncTypeFlag, Globals.FALSE ).forceAllSolutions();
env.defineVariable(Symbols.ProcessingGlobalFlag, Globals.FALSE ).forceAllSolutions();
env.defineVariable(Symbols.DeepRefValue, Compound.nil ).forceAllSolutions();
env.defineVariable(Symbols.RefDepthCalculated, Globals.FALSE ).forceAllSolutions();
env.defineVariable(Symbols.EnableOptimRefToString, Globals.TRUE ).forceAllSolutions();
env.defineVariable(Symbols.MarkedRef, Globals.FALSE ).forceAllSolutions();
env.defineVariable(Symbols.LastExpInLoop, Compound.nil ).forceAllSolutions();
env.defineVariable(Symbols.EnableDefPropExtraction, Globals.TRUE ).forceAllSolutions();
env.defineVariable(Symbols.LastEvaluatedType, Compound.nil ).forceAllSolutions();
env.defineVariable(Symbols.LastEvaluatedFunc, Compound.nil ).forceAllSolutions();
// The stack starts as whatever the function bound to Symbols.SegmentSymbol returns for nil, so
// that function must already be defined.
env.defineVariable(Symbols.WithTypesStack, env.lookupVariable(Symbols.SegmentSymbol).apply(Compound.nil, null, globals)).forceAllSolutions();
// The push, pop and top symbols get the same closure type, told apart only by the selector 0, 1 or
// 2 and sharing this env and globals.
env.defineVariable(Symbols.PushWithStackSymbol, new WithStackClosure( 0,  env, globals )).forceAllSolutions();
env.defineVariable(Symbols.PopWithStackSymbol, new WithStackClosure( 1,  env, globals )).forceAllSolutions();
env.defineVariable(Symbols.TopWithStackSymbol, new WithStackClosure( 2,  env, globals )).forceAllSolutions();
env.defineVariable(Symbols.PhpProjectName, Literals.ProjectName ).forceAllSolutions();
// Wrapping a new MyHashtable with ImportUtils.wrapSexp lets it be stored as an ordinary variable
// value.
env.defineVariable(Symbols.MyHashTable, Zenletia.Kablok.Runtime.kni.ImportUtils.wrapSexp( new Zenletia.PHPCA.MyHashtable())).forceAllSolutions();
// The result is 1 on every path through this method.
return 1;
}
}
}
namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Hmpcbmt_Qspgjmjoh_mtq {
[Serializable]
public class ReferenceSymbols {
/// <summary>
/// Resolved once when the type is initialised and reused on each initialize call.
/// </summary>
public static SymbolAtom ReferencesSymbol = SymbolTable.getSymbol("*references*");
}
[Serializable]
public class ZeroHolder {
public static IntegerAtom ZeroAtom = new IntegerAtom( 0 );
}
[Serializable]
public class ReferenceInitializer: FileBase {
public int initialize(Environment env, Globals globals) {
// Every call binds the same IntegerAtom instance, not a fresh zero.
env.defineVariable(ReferenceSymbols.ReferencesSymbol, ZeroHolder.ZeroAtom ).forceAllSolutions();
Compound.nil.forceAllSolutions();
return 1;
}
}
}
namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uppmt_UUppmtN_mtq {
[Serializable]
public class SegmentSymbols {
public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
}
[Serializable]
public class SegmentHolder {
}
[Serializable]
public class SegmentInitializer: FileBase {
/// <summary>
/// Only the last step reads env; it looks up "segment", so that symbol must be bound before this
/// runs, and the applied result is discarded after forceAllSolutions.
/// </summary>
public int initialize(Environment env, Globals globals) {
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
Compound.nil.forceAllSolutions();
env.lookupVariable(SegmentSymbols.SegmentSymbol).apply(Compound.nil, null, globals).forceAllSolutions();
return 1;
}
}
}
