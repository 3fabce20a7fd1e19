/*
 * Four small closures share one apply dispatcher, picked by the id given at construction. apply
 * first matches the argument list: ids 0 and 3 need exactly one argument, and ids 1 and 2 need
 * none. It then adjoins the resulting frame to the captured environment and runs that id's body
 * there. Ids 0 and 3 copy their argument into a variable, id 2 reads back the variable id 3
 * writes, and id 1 yields Globals.FALSE.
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
  using Zenletia.Kablok.Runtime.utils;
  [System.Serializable]
  public class SingleArgClosure : ClosureAtom
  {
    /// <summary>
    /// Picks the body in apply. Only 0 to 3 have cases, so any other id leaves bindings null, skips
    /// the fallback and makes apply return null.
    /// </summary>
    private int closureid = 0;
    public SingleArgClosure(int cid, Environment env, Globals globals)
    : base(env)
    { 
      this.closureid = cid;
    }
    
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      { Flowable bindings = null;
        switch (this.closureid) {
          case (3) :
            bindings = this.BindFirstArgument(args, env, globals);
            // BindFirstArgument returns KStream.theEmptyStream on a wrong argument count.
            // Otherwise the head of its result is adjoined as a frame, so AssignFirstArgument can
            // see z18017.
            if (!object.ReferenceEquals(bindings, KStream.theEmptyStream))
              result = this.AssignFirstArgument(
              env.adjoin((Frame) (object) bindings.getHead()), globals);
            break;
          case (2) :
            // Ids 2 and 1 accept only the empty list. A call with (x) sets bindings to the empty
            // stream and goes to the fallback.
            if (object.ReferenceEquals(args, Compound.nil))
            { bindings = PairFrame.nil;
              result = this.ReadAssignedValue(env.adjoin((Frame) (object) bindings.getHead()), globals); }
            else bindings = KStream.theEmptyStream;
            break;
          case (1) :
            if (object.ReferenceEquals(args, Compound.nil))
            { bindings = PairFrame.nil;
              result = this.ReturnFalse(env.adjoin((Frame) (object) bindings.getHead()), globals); }
            else bindings = KStream.theEmptyStream;
            break;
          case (0) :
            bindings = this.BindArgumentRecord(args, env, globals);
            if (!object.ReferenceEquals(bindings, KStream.theEmptyStream))
              result = this.AssignArgumentRecord(
              env.adjoin((Frame) (object) bindings.getHead()), globals);
            break;
        }
        // This is the fallback for a failed match. An exp equal to m7956 yields the empty stream,
        // any other SymbolAtom is returned unchanged, and anything else raises
        // OutOfTheLanguageException.
        if (object.ReferenceEquals(bindings, KStream.theEmptyStream))
          if (object.ReferenceEquals(exp, SymbolTable2.m7956))
            result = KStream.theEmptyStream;
          else if (exp is SymbolAtom)
            result = exp;
          else throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
    
    /// <summary>
    /// Copies the matched argument z18017 into z18001, the variable id 2 reads back, and returns
    /// whatever setVariable returns.
    /// </summary>
    public Flowable AssignFirstArgument(Environment env, Globals globals)
    { return env.setVariable(SymbolTable2.z18001, env.lookupVariable(SymbolTable2.z18017)); }
    
    public Flowable ReadAssignedValue(Environment env, Globals globals)
    { return env.lookupVariable(SymbolTable2.z18001); }
    
    /// <summary>
    /// Succeeds only for a one-element list: (v) gives a fresh frame binding z18017 to v, while ()
    /// or (v w) give the empty stream.
    /// </summary>
    public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if ((!object.ReferenceEquals(exp, Compound.nil)) &&
      object.ReferenceEquals(exp.cdr, Compound.nil))
      {
        cframe = cframe.addBinding(new
        Binding(SymbolTable2.z18017, (Flowable) exp.car));
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    public Flowable ReturnFalse(Environment env, Globals globals)
    { return Globals.FALSE; }
    
    public Flowable BindArgumentRecord(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if ((!object.ReferenceEquals(exp, Compound.nil)) &&
      object.ReferenceEquals(exp.cdr, Compound.nil))
      {
        cframe = cframe.addBinding(new
        Binding(SymbolTable2.m7998, (Flowable) exp.car));
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Copies m7998, bound by BindArgumentRecord's identical one-element check, into z17997.
    /// </summary>
    public Flowable AssignArgumentRecord(Environment env, Globals globals)
    { return env.setVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.m7998)); }
  }
}
