/*
 * Defines a type constructor tied to the assign operator symbol, which binds itself in its
 * environment under the statement-expression symbol when built. Install binds a new instance to a
 * given functor. match accepts only two-element compounds and binds their first and second
 * elements as the left and right sides in a fresh frame. execbody sets up the type's variables: it
 * runs DefineEntries and DefineStreams first, then applies the MySelfSymbol closure to a list
 * holding the SelfSymbol value, then binds a series of symbols to numbered closures and builtins
 * that share the same env and globals.
 */
using Boolean = System.Boolean;
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{

  using KablokEnvironment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
  using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
  using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
  using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
  using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
  using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
  using PairFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
  using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
  using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
  using KStream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;

  [Serializable]
  public class RelationConstructor: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
  {
    /// <summary>
    /// Returns the Flowable from defineVariable unforced, so the caller decides when the binding is
    /// run; constructing the instance already binds VjStatementExpressionSymbol in env before
    /// functor is defined.
    /// </summary>
    public static Flowable Install(SymbolAtom functor, KablokEnvironment env,Globals globals) {
      return env.defineVariable(functor, new RelationConstructor(env,globals)); 
    }

    public override void execbody( KablokEnvironment env,Globals globals)
    {
      // Order matters here: MySelfSymbol, looked up two lines below, is only defined inside
      // DefineStreams, so both calls must run and be forced first.
      DefineEntries(env,globals).forceAllSolutions();
      DefineStreams(env,globals).forceAllSolutions();
      // crossCons with Compound.nil builds a one-element argument list from the SelfSymbol value;
      // the resulting stream is forced and discarded, so the call is run only for its effects.
      env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
      env.defineVariable(SymbolCatalog.CalcTypeSymbol, new VariableClosure(3,env,globals));
      // FullRightSideSymbol takes whatever RightSideSymbol resolves to at this moment, so
      // RightSideSymbol must already be bound in env; match is the code that binds it.
      env.defineVariable(SymbolCatalog.FullRightSideSymbol, env.lookupVariable(SymbolCatalog.RightSideSymbol));
      // Several symbols below are defined more than once, each time with an instance of the same
      // or another closure class that differs only by its integer argument; every instance
      // receives the same env and globals.
      env.defineVariable(SymbolCatalog.ArrayAccessPredicateSymbol, new LogicalClosure(0,env,globals)); 
      env.defineVariable(SymbolCatalog.ArrayAccessPredicateSymbol, new LogicalClosure(1,env,globals)); 
      env.defineVariable(SymbolCatalog.ArrayAccessPredicateSymbol, new LogicalClosure(2,env,globals)); 
      env.defineVariable(SymbolCatalog.ArrayAccessPredicateSymbol, new LogicalClosure(3,env,globals)); 
      env.defineVariable(SymbolCatalog.SetInitValueSymbol, new GoalClosure(0,env,globals)); 
      env.defineVariable(SymbolCatalog.SetInitValueSymbol, new GoalClosure(1,env,globals)); 
      env.defineVariable(SymbolCatalog.IsConstantPredicateSymbol, new GoalClosure(2,env,globals)); 
      env.defineVariable(SymbolCatalog.IsConstantPredicateSymbol, new GoalClosure(3,env,globals)); 
      env.defineVariable(SymbolCatalog.GetConstantSymbol, new BuiltinMember(0,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateLeftArrayAccessSymbol, new BuiltinMember(1,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateLeftArrayAccessSymbol, new BuiltinMember(3,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateLeftArrayAccessSymbol, new BuiltinLength(0,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateLeftArrayAccessSymbol, new BuiltinLength(1,env,globals)); 
      env.defineVariable(SymbolCatalog.ErrorReferencePredicateSymbol, new BuiltinLength(3,env,globals)); 
      env.defineVariable(SymbolCatalog.ErrorReferencePredicateSymbol, new BuiltinAssoc(0,env,globals)); 
      env.defineVariable(SymbolCatalog.ErrorReferencePredicateSymbol, new BuiltinAssoc(1,env,globals)); 
      env.defineVariable(SymbolCatalog.ErrorReferencePredicateSymbol, new BuiltinAssoc(2,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateErrorAccessSymbol, new BuiltinAssoc(3,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateErrorAccessSymbol, new BuiltinEquals(0,env,globals)); 
      env.defineVariable(SymbolCatalog.GenerateErrorAccessSymbol, new BuiltinEquals(1,env,globals)); 
      env.defineVariable(SymbolCatalog.TransSymbol, new BuiltinEquals(2,env,globals)); 
      env.defineVariable(SymbolCatalog.GetLeftSideConstraintSymbol, new BuiltinEquals(4,env,globals)); 
      env.defineVariable(SymbolCatalog.ToTypeAsListSymbol, new RuleClosure3(0,env,globals)); 
      env.defineVariable(SymbolCatalog.ToTypeSymbol, new RuleClosure3(2,env,globals)); 
      env.defineVariable(SymbolCatalog.ToTypeAsTypicalSymbol, new RuleClosure3(3,env,globals)); 
    }

    /// <summary>
    /// Binds TSelfSymbol and MyTypeSymbol to the empty list, and MySelfSymbol and CloneSymbol to
    /// VariableClosure instances 1 and 2; the first three are forced here, and the last is returned
    /// for execbody to force.
    /// </summary>
    public Flowable DefineStreams( KablokEnvironment env,Globals globals) {
      (env.defineVariable(SymbolCatalog.TSelfSymbol, Compound.nil)).forceAllSolutions();
      (env.defineVariable(SymbolCatalog.MySelfSymbol, new VariableClosure(1,env,globals))).forceAllSolutions();
      (env.defineVariable(SymbolCatalog.MyTypeSymbol, Compound.nil)).forceAllSolutions();
      return env.defineVariable(SymbolCatalog.CloneSymbol, new VariableClosure(2,env,globals)); 
    }

    /// <summary>
    /// Binds TypeSymbol to the empty list and returns the unforced definition of GetExpTypeSymbol
    /// as VariableClosure 0.
    /// </summary>
    public Flowable DefineEntries( KablokEnvironment env,Globals globals) {
      (env.defineVariable(SymbolCatalog.TypeSymbol, Compound.nil)).forceAllSolutions();
      return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, new VariableClosure(0,env,globals)); 
    }

    /// <summary>
    /// Yields one frame only for two-element compounds; for example (a b) gives LeftSideSymbol=a
    /// and RightSideSymbol=b, while (a) or (a b c) gives the empty stream, meaning no match.
    /// </summary>
    public override Flowable match(Compound exp, KablokEnvironment env,Globals globals )
    {
      Frame f = PairFrame.nil;
      if (exp.Length()==2) {
        f = f.addBinding(new Binding(SymbolCatalog.LeftSideSymbol, exp.car));
        // Moves to the tail so that car now refers to the second element.
        exp=exp.cdr;
        f = f.addBinding(new Binding(SymbolCatalog.RightSideSymbol, exp.car));
        exp=exp.cdr;
        // The frame itself serves as the single-result stream.
        return f;
      }
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Passes AssignOperatorSymbol to the base constructor, stores env and globals in inherited
    /// fields, and sets the type to VjStatementExpressionSymbol.
    /// </summary>
    public RelationConstructor(KablokEnvironment e,Globals g): base(SymbolCatalog.AssignOperatorSymbol) {
      env=e; globals=g;
      type=SymbolCatalog.VjStatementExpressionSymbol;
      // This binding is made on every construction, including each Install call, and its returned
      // stream is not forced here.
      e.defineVariable(SymbolCatalog.VjStatementExpressionSymbol, this);
  }
}

}
