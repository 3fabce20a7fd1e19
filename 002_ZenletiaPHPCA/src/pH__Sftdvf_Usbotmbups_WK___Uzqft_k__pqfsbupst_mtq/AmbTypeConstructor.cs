/*
 * A type constructor whose execbody installs state variables and procedures into an environment:
 * AmbClosure instances with ids 0 to 3, plus SpecialFormClosure entries. match accepts a
 * two-element operand list and binds its parts to LeftSide and RightSide. The constructor also
 * defines VjExpression as itself in the environment it is given.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {

    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;

    [System.Serializable]
public class AmbTypeConstructor : TypeConstructor{

  public static Flowable DefineAmbType(SymbolAtom functor, Environment env, Globals globals){
        return env.defineVariable(functor, (Flowable) (new AmbTypeConstructor(env, globals )) );
  }

  /// <summary>
  /// InstallChoiceProcedures defines TSelf and Myself, and InstallBacktrackProcedures then calls
  /// Myself, so the choice step must run before the backtrack step.
  /// </summary>
  public override void execbody(Environment env, Globals globals){
      this.InstallBaseProcedure(env, globals).forceAllSolutions();
    this.InstallChoiceProcedures(env, globals).forceAllSolutions();
    this.InstallBacktrackProcedures(env, globals).forceAllSolutions();
     env.defineVariable(KnownSymbols.CalcType, ((Flowable)new SpecialFormClosure((int)2, env, globals)));
     env.defineVariable(KnownSymbols.Trans, ((Flowable)new SpecialFormClosure((int)3, env, globals)));
  }

  public Flowable InstallBacktrackProcedures(Environment env, Globals globals){
      // Calls Myself, which is AmbClosure id 1, with the value of Self. Through PushSingleValue,
      // that value is stored in TSelf.
      env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(((Flowable)((Compound)Compound.nil))), ((Flowable)(null)), globals).forceAllSolutions();
    ((Sexp)env.defineVariable(KnownSymbols.TostringName, ((Flowable)new AmbClosure((int)3, env, globals)))).forceAllSolutions();
    ((Sexp)env.defineVariable(KnownSymbols.UpdateOper, ((Flowable)new SpecialFormClosure((int)0, env, globals)))).forceAllSolutions();
    return env.defineVariable(KnownSymbols.ToType, ((Flowable)new SpecialFormClosure((int)1, env, globals)));
  }

  public Flowable InstallChoiceProcedures(Environment env, Globals globals){
      ((Sexp)env.defineVariable(KnownSymbols.TSelf, ((Flowable)((Compound)Compound.nil)))).forceAllSolutions();
    ((Sexp)env.defineVariable(KnownSymbols.Myself, ((Flowable)new AmbClosure((int)1, env, globals)))).forceAllSolutions();
    ((Sexp)env.defineVariable(KnownSymbols.MyType, ((Flowable)((Compound)Compound.nil)))).forceAllSolutions();
    return env.defineVariable(KnownSymbols.Clone, ((Flowable)new AmbClosure((int)2, env, globals)));
  }

  public Flowable InstallBaseProcedure(Environment env, Globals globals){
      ((Sexp)env.defineVariable(KnownSymbols.TypeKeyword, ((Flowable)((Compound)Compound.nil)))).forceAllSolutions();
    return env.defineVariable(KnownSymbols.GetExpType, ((Flowable)new AmbClosure((int)0, env, globals)));
  }

  /// <summary>
  /// For example, (a b) binds LeftSide to a and RightSide to b. A list of any other length gives
  /// the empty stream as a failed match.
  /// </summary>
  public override Flowable match(Compound exp, Environment env, Globals globals){
   Frame bs = PairFrame.nil;
    if(exp.Length() == 2){
     bs=((Frame)bs.addBinding(new Binding(KnownSymbols.LeftSide, (Flowable)(exp.car))));
     exp = exp.cdr;
     bs=((Frame)bs.addBinding(new Binding(KnownSymbols.RightSide, (Flowable)(exp.car))));
     exp = exp.cdr;
     return bs;
    }
    return KStream.theEmptyStream;
  }

  /// <summary>
  /// Stores env and globals for later use, and registers this instance under VjExpression in e.
  /// </summary>
  public AmbTypeConstructor(Environment e, Globals g):base(KnownSymbols.DollarBitOr){  env = e; globals = g;   type = KnownSymbols.VjExpression;
    e.defineVariable(KnownSymbols.VjExpression, (Flowable) this);
  }
}
}
