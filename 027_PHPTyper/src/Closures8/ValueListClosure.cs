/*
 * Two closures, chosen by id, each apply the value bound to z18125 to two arguments. The first is
 * z17989's value; the second is the result of a the_sexecuting call on z17991's value. Id 1 takes
 * exactly one argument of type z17993 and passes it to the z18151 call; id 0 takes none and calls
 * the z18159 variant with none. Mismatched arguments reach the same exp-driven fallback as
 * SingleArgClosure.
 */
namespace PHPTyper.Closures8
{
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.matcher;
  [System.Serializable]
  public class ValueListClosure : ClosureAtom
  {
    /// <summary>
    /// Only 0 and 1 have cases in apply. Any other id returns null without reaching the fallback.
    /// </summary>
    private int closureid = 0;
    public ValueListClosure(int cid, Environment env, Globals globals)
    : base(env)
    { 
      this.closureid = cid;
    }
    
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      { Flowable bindings = null;
        switch (this.closureid) {
          case (1) :
            bindings = this.MatchSingleType(args, env, globals);
            if (!object.ReferenceEquals(bindings, KStream.theEmptyStream))
              result = this.ExpandNestedPairs(
              env.adjoin((Frame) (object) bindings.getHead()), globals);
            break;
          case (0) :
            if (object.ReferenceEquals(args, Compound.nil))
            { bindings = PairFrame.nil;
              result = this.ExpandEmptyPairs(env.adjoin((Frame) (object) bindings.getHead()), globals); }
            else bindings = KStream.theEmptyStream;
            break;
        }
        if (object.ReferenceEquals(bindings, KStream.theEmptyStream))
          if (object.ReferenceEquals(exp, SymbolTable2.m7956))
            result = KStream.theEmptyStream;
          else if (exp is SymbolAtom)
            result = exp;
          else throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
    
    public Flowable MatchSingleType(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      // (t) with t of type z17993 binds z18109 to t. (), (t u) or a t of another type yields the
      // empty stream, which sends apply to its fallback.
      if ((!object.ReferenceEquals(exp, Compound.nil)) &&
      object.ReferenceEquals(exp.cdr, Compound.nil))
      {
        if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals))
        cframe = cframe.addBinding(new
        Binding(SymbolTable2.z18109, (Flowable) exp.car));
        else return KStream.theEmptyStream;
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// The inner call is the_sexecuting(z18151, z17991's value) applied to (z18109's value).
    /// z17989's value is then consed in front of that result to form the argument list for z18125.
    /// </summary>
    public Flowable ExpandNestedPairs(Environment env, Globals globals)
    { return env.lookupVariable(SymbolTable2.z18125).apply(
      env.lookupVariable(SymbolTable2.z17989).crossCons(MUtils.the_sexecuting(
      SymbolTable2.z18151,
      env.lookupVariable(SymbolTable2.z17991)).apply(
      env.lookupVariable(SymbolTable2.z18109).crossCons((Flowable)
      Compound.nil), (Flowable) null,
      globals).crossCons((Flowable) Compound.nil)),
      (Flowable) null, globals); }
    
    /// <summary>
    /// Same shape as ExpandNestedPairs, but it uses z18159 and calls it with the empty list, so no
    /// matched argument is involved.
    /// </summary>
    public Flowable ExpandEmptyPairs(Environment env, Globals globals)
    { return env.lookupVariable(SymbolTable2.z18125).apply(
      env.lookupVariable(SymbolTable2.z17989).crossCons(MUtils.the_sexecuting(
      SymbolTable2.z18159,
      env.lookupVariable(SymbolTable2.z17991)).apply((Compound)
      Compound.nil, (Flowable) null, globals).crossCons((Flowable)
      Compound.nil)), (Flowable) null, globals); }
  }
}
