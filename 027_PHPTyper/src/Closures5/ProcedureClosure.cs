/*
 * Runs one of four zero-argument procedures, chosen by an id fixed at construction. Ids 0 and 1
 * send RecordLocal to the project and library scopes, id 2 sends ToStringSymbol to the solved
 * types, and id 3 builds a scope value, applies SetOwner to it and stores it as the current module
 * scope. Each body runs in the captured environment extended by the head of the empty PairFrame. A
 * call with any arguments runs no body, and apply derives its result from the call expression
 * instead.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures5 {
[ Serializable ]
public class ProcedureClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
/// <summary>
/// setVariable writes into a binding that already exists, and its return value becomes this call's
/// result.
/// </summary>
public Flowable StoreResult ( Environment env, Globals globals ) => env.setVariable ( TyperSymbols.TyperCurrentModuleScope , EvaluateBody ( env, globals ) );
public Flowable EvaluateBody ( Environment env, Globals globals ) {
// A child environment keeps the ScoSymbol definition local to this call. That definition applies
// LeftArrowDoubleStar to a list built with crossCons from LeftArrowStar's no-argument result and
// the project scope, and forces every solution so the value exists before SetOwner uses it.
env = new Environment ( env );
( ( Sexp )env.defineVariable ( TyperSymbols.ScoSymbol , env.lookupVariable ( TyperSymbols.LeftArrowDoubleStar ).apply ( env.lookupVariable ( TyperSymbols.LeftArrowStar ).apply ( ( Compound )Compound.nil , ( Flowable )null , globals ).crossCons ( env.lookupVariable ( TyperSymbols.TyperProjectScope ).crossCons ( ( Flowable )Compound.nil ) ) , ( Flowable )null , globals ) ) ).forceAllSolutions ( );
Flowable a = MUtils.the_sexecuting ( TyperSymbols.SetOwner , env.lookupVariable ( TyperSymbols.ScoSymbol ) );
Compound b;
// The one-element argument list holding the empty string atom is built on first use and then
// reused from the shared static cache.
if ( AtomConstants.CachedCompound11 != null ) b = AtomConstants.CachedCompound11; else {
b = new Compound ( ( Sexp )AtomConstants.EmptyString , ( Compound )Compound.nil );
AtomConstants.CachedCompound11 = b;
}
a.apply ( b , ( Flowable )null , globals ).forceAllSolutions ( );
// The value bound to ScoSymbol after SetOwner has been applied to it.
return env.lookupVariable ( TyperSymbols.ScoSymbol );
}
public Flowable RunStep2 ( Environment env, Globals globals ) => MUtils.the_sexecuting ( TyperSymbols.ToStringSymbol , env.lookupVariable ( TyperSymbols.SolvedTypes ) ).apply ( ( Compound )Compound.nil , ( Flowable )null , globals );
public Flowable RunStep1 ( Environment env, Globals globals ) => MUtils.the_sexecuting ( TyperSymbols.RecordLocal , env.lookupVariable ( TyperSymbols.TyperLibraryScope ) ).apply ( ( Compound )Compound.nil , ( Flowable )null , globals );
public Flowable RunStep0 ( Environment env, Globals globals ) => MUtils.the_sexecuting ( TyperSymbols.RecordLocal , env.lookupVariable ( TyperSymbols.TyperProjectScope ) ).apply ( ( Compound )Compound.nil , ( Flowable )null , globals );
/// <summary>
/// Selects which body apply runs; the constructor sets it once.
/// </summary>
private int closureid = 0;
public ProcedureClosure ( int cid , Environment env, Globals globals ) : base ( env ) => closureid = cid;
public override Flowable apply ( Compound args, Flowable exp, Globals globals ) {
Flowable a = null;
Flowable b = null;
switch ( closureid ) {
case 3:
// Only an empty argument list runs a body. Any other list marks b as the empty stream so the check
// after the switch decides the result.
if ( ( Object )args == ( Object )Compound.nil ) {
b = PairFrame.nil;
a = StoreResult ( env.adjoin ( (Frame)( Object )b.getHead ( ) ) , globals );
}
else b = KStream.theEmptyStream;
break;
case 2:
if ( ( Object )args == ( Object )Compound.nil ) {
b = PairFrame.nil;
a = RunStep2 ( env.adjoin ( (Frame)( Object )b.getHead ( ) ) , globals );
}
else b = KStream.theEmptyStream;
break;
case 1:
if ( ( Object )args == ( Object )Compound.nil ) {
b = PairFrame.nil;
a = RunStep1 ( env.adjoin ( (Frame)( Object )b.getHead ( ) ) , globals );
}
else b = KStream.theEmptyStream;
break;
case 0:
if ( ( Object )args == ( Object )Compound.nil ) {
b = PairFrame.nil;
a = RunStep0 ( env.adjoin ( (Frame)( Object )b.getHead ( ) ) , globals );
}
else b = KStream.theEmptyStream;
break;
}
// With arguments rejected, a CallXOperator call expression yields the empty stream, any other
// symbol becomes the result itself, and anything else raises OutOfTheLanguageException.
if ( ( Object )b == ( Object )KStream.theEmptyStream ) if ( ( Object )exp == ( Object )TyperSymbols.CallXOperator ) a = KStream.theEmptyStream; else if ( exp is SymbolAtom ) a = exp; else throw new OutOfTheLanguageException ( exp );
return a;
}
}
}
