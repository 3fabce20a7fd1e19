/*
 * Builds a type-constructor object that fills an environment with variables and closures in three
 * forced stages, then binds two-part expressions by position when matched. The constructor
 * registers the new instance under VjExpression, and DefineTypeConstructor also binds it under a
 * caller-chosen symbol. execbody runs the root, listing and solutions stages, then overwrites
 * TypeKeyword and adds Trans.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;


[Serializable]
public class StreamTypeConstructor : TypeConstructor {
  public static Flowable DefineTypeConstructor(SymbolAtom functor,
                               Environment env,
                               Globals globals) {
    return env.defineVariable(functor, (Flowable) new StreamTypeConstructor(env, globals));
  }

  public override void execbody(Environment env, Globals globals) {
    // Order matters: the solutions stage looks up and applies Myself, which only the listing stage
    // defines, so listing must run before solutions.
    InitializeRoot(env, globals).forceAllSolutions();
    InitializeListing(env, globals).forceAllSolutions();
    InitializeSolutions(env, globals).forceAllSolutions();
    // TypeKeyword was bound to nil by the root stage; here it is replaced by the result of
    // applying the DollarBoolean value to nil.
    env.setVariable(KnownSymbols.TypeKeyword, 
env.lookupVariable(KnownSymbols.DollarBoolean).
apply(Compound.nil, null, globals)).forceAllSolutions();
    env.defineVariable(KnownSymbols.Trans, new SequenceClosure(2, env, globals));
  }

  public Flowable InitializeSolutions(Environment env, Globals globals) {
    // Calls the Myself closure from the listing stage, passing Self's value crossCons'd with nil.
    env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).
crossCons(Compound.nil), null, globals).forceAllSolutions();
    env.defineVariable(KnownSymbols.TostringName, new CellAccessClosure(3, env, globals)).forceAllSolutions();
    env.defineVariable(KnownSymbols.UpdateOper, new SequenceClosure(0, env, globals)).forceAllSolutions();
    // Each stage returns its last definition unforced, so the caller must force it, as execbody
    // does.
    return env.defineVariable(KnownSymbols.ToType, new SequenceClosure(1, env, globals));
  }

  public Flowable InitializeListing(Environment env, Globals globals) {
    env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
    env.defineVariable(KnownSymbols.Myself, new CellAccessClosure(1, env, globals)).forceAllSolutions();
    env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
    return env.defineVariable(KnownSymbols.Clone, new CellAccessClosure(2, env, globals));
  }

  public Flowable InitializeRoot(Environment env, Globals globals) {
    env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
    return env.defineVariable(KnownSymbols.GetExpType, new CellAccessClosure(0, env, globals));
  }

  public override Flowable match(Compound exp,
                                 Environment env,
                                 Globals globals) {
    Frame parms = PairFrame.nil;
    // Only a two-element compound matches: for (a b) the frame binds LeftSide to a and RightSide
    // to b. Any other length returns the empty stream, meaning no match.
    if(exp.Length() == 2) {
      parms = parms.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
      exp = exp.cdr;
      parms = parms.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
      exp = exp.cdr;
      return parms;
    }
  
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  public  StreamTypeConstructor(
  Environment e,
  Globals g) : base(KnownSymbols.DollarXor)
{
// The fields are set before the instance is published under VjExpression, so whatever reads that
// binding sees an initialised object.
this.env = e;
this.globals = g;
this.type = KnownSymbols.VjExpression;
e.defineVariable(KnownSymbols.VjExpression, this); }
}
}
