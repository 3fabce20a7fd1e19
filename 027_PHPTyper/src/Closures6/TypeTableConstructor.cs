/*
 * Defines a type constructor whose body fills an environment with the closures and values used by
 * the sibling closure classes. Define creates an instance, which registers itself under z12765 in
 * its constructor, and then binds it to the given functor. match accepts only an empty argument
 * list. execbody binds state slots, StateSlotClosure and TypeSlotClosure instances, rule closures
 * and several plain values, all over the same environment, and runs one call through z12737
 * partway through.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures6 {

[Serializable]
public class TypeTableConstructor : TypeConstructor {
/// <summary>
/// Returns whatever defineVariable returns for the functor binding; by then the new instance has
/// already bound itself to z12765 in env.
/// </summary>
public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return(env.defineVariable(functor, new TypeTableConstructor(env,globals)));
}
public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
env.defineVariable(KnownSymbols.z12641,new StateSlotClosure(0,env,globals));
// Copies the current values of z12649, z12651 and z12653 into the slots that the closures read and
// write, so those source names must already be bound when execbody runs.
env.defineVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.z12649));
env.defineVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12651));
env.defineVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.z12653));
env.defineVariable(KnownSymbols.m2654,new StateSlotClosure(1,env,globals));
env.defineVariable(KnownSymbols.z12657,new StateSlotClosure(2,env,globals));
env.defineVariable(KnownSymbols.m2660,new StateSlotClosure(3,env,globals));
env.defineVariable(KnownSymbols.z12667,new TypeSlotClosure(0,env,globals));
env.defineVariable(KnownSymbols.m2670,new TypeSlotClosure(1,env,globals));
env.defineVariable(KnownSymbols.m2678,new TypeSlotClosure(2,env,globals));
env.defineVariable(KnownSymbols.z12681,new TypeSlotClosure(3,env,globals));
env.defineVariable(KnownSymbols.m2690,new ValueRule(0,env,globals));
env.defineVariable(KnownSymbols.z12693,new ValueRule(1,env,globals));
env.defineVariable(KnownSymbols.z12699,new ValueRule(2,env,globals));
env.defineVariable(KnownSymbols.m2702,new ValueRule(3,env,globals));
env.defineVariable(KnownSymbols.z12709,new ListRule(0,env,globals));
env.defineVariable(KnownSymbols.z12719,new ListRule(2,env,globals));
env.defineVariable(KnownSymbols.m2722,new ListRule(3,env,globals));
env.defineVariable(KnownSymbols.m2722,new ConditionalRule(0,env,globals));
env.defineVariable(KnownSymbols.z12731,new ConditionalRule(1,env,globals));
env.defineVariable(KnownSymbols.z12735,Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
// m2644 gets the result of calling m2736 once with no arguments; StateSlotClosure id 0 can later
// overwrite it through setVariable.
env.defineVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil,null, globals));
env.defineVariable(KnownSymbols.z12737,new ConditionalRule(2,env,globals));
env.defineVariable(KnownSymbols.z12741,Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
env.defineVariable(KnownSymbols.m2742,new ConditionalRule(3,env,globals));
env.defineVariable(KnownSymbols.m2756,new ClauseClosure(0,env,globals));
env.defineVariable(KnownSymbols.m2766,new ClauseClosure(1,env,globals));
env.defineVariable(KnownSymbols.m2766,new ClauseClosure(2,env,globals));
env.defineVariable(KnownSymbols.m2766,new ClauseClosure(3,env,globals));
env.defineVariable(KnownSymbols.m2766,new z14043(0,env,globals));
env.defineVariable(KnownSymbols.m2766,new z14043(1,env,globals));
env.defineVariable(KnownSymbols.z12819,new z14043(2,env,globals));
Compound.nil.forceAllSolutions();
// Depends on z12737 and m2644 both being defined above. It applies the ConditionalRule bound to
// z12737 to a list built from m2644 and calls forceAllSolutions on the resulting stream before the
// remaining names are defined.
env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.z12839,new z14043(3,env,globals));
env.defineVariable(KnownSymbols.z12843,new z14073(0,env,globals));
env.defineVariable(KnownSymbols.z12759,new z14073(1,env,globals));
env.defineVariable(KnownSymbols.z12713,new z14073(2,env,globals));
env.defineVariable(KnownSymbols.z12713,new z14073(3,env,globals));
env.defineVariable(KnownSymbols.z12713,new SolverQueryClosure(0,env,globals));
}
/// <summary>
/// Succeeds with an empty frame only for (); any argument yields KStream.theEmptyStream.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Frame frame = PairFrame.nil; if (exp == Compound.nil ) return frame; else return KStream.theEmptyStream; }
/// <summary>
/// Passes z14075 to the base and keeps e and g as the environment and globals for the body. It sets
/// type to z12765 and binds z12765 in e to this instance, so constructing one changes e.
/// </summary>
public TypeTableConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g):base(KnownSymbols.z14075) {env = e;globals = g;type = KnownSymbols.z12765;e.defineVariable(KnownSymbols.z12765,this);}
}
}
