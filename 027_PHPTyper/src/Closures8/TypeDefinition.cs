/*
 * A type constructor whose match accepts a value of type m8030, a value of type m8212 and an
 * optional third value of type m8030. It binds these to z18207, m8210 and z18213, and binds z18219
 * to TRUE or FALSE depending on whether the third value was present. execbody fills an environment
 * with closures and values in a fixed order and runs the m7994 closure once. It then routes each
 * z18219 value through ifinternalfunction callbacks into ifmethod, whose labelled cases read m8210
 * and z18213 and set z18299.
 */
namespace PHPTyper.Closures8
{
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.matcher;
  [System.Serializable]
  public class TypeDefinition : TypeConstructor
  {
    /// <summary>
    /// Also defines z17993 in e as this instance, and sets type to that same symbol, which
    /// ValueListClosure checks its argument against.
    /// </summary>
    public TypeDefinition(Environment e, Globals g)
    : base(SymbolTable2.z18367)
    { env = e;
      globals = g;
      type = SymbolTable2.z17993;
      e.defineVariable(SymbolTable2.z17993, (Flowable) this);}
    
    /// <summary>
    /// Binds functor to a new instance. Because the constructor also defines z17993, one call
    /// leaves both names pointing at the same object.
    /// </summary>
    public static Flowable DefineTypeConstructor(SymbolAtom functor,
    Environment env, Globals globals)
    { return env.defineVariable(functor, (Flowable) new TypeDefinition(env,
      globals)); }
    
    /// <summary>
    /// The order matters because later steps read earlier ones. z17997 must exist before the m7994
    /// closure runs below, and z18299 is defined before cases 451 and 452 set it.
    /// </summary>
    public override void execbody(Environment env, Globals globals)
    { { env.defineVariable(SymbolTable2.z17997, env.lookupVariable(
      SymbolTable2.z18085).apply((Compound) Compound.nil, (Flowable) null,
      globals));
      env.defineVariable(SymbolTable2.m7994, (Flowable) new SingleArgClosure(0, env,
      globals));
      env.defineVariable(SymbolTable2.z18001, env.lookupVariable(
      SymbolTable2.m8002));
      env.defineVariable(SymbolTable2.z18003, env.lookupVariable(
      SymbolTable2.m8004));
      env.defineVariable(SymbolTable2.z18005, env.lookupVariable(
      SymbolTable2.m8006));
      env.defineVariable(SymbolTable2.z18007, (Flowable) new SingleArgClosure(1, env,
      globals));
      env.defineVariable(SymbolTable2.m8010, (Flowable) new SingleArgClosure(2, env,
      globals));
      env.defineVariable(SymbolTable2.z18013, (Flowable) new SingleArgClosure(3, env,
      globals));
      env.defineVariable(SymbolTable2.z18023, (Flowable) new PairOperations(0, env,
      globals));
      env.defineVariable(SymbolTable2.z18031, (Flowable) new PairOperations(1, env,
      globals));
      env.defineVariable(SymbolTable2.m8148, (Flowable) new PairOperations(2, env,
      globals));
      env.defineVariable(SymbolTable2.m8034, (Flowable) new PairOperations(3, env,
      globals));
      env.defineVariable(SymbolTable2.z18043, (Flowable) new NumberOperations(0, env,
      globals));
      env.defineVariable(SymbolTable2.m8046, (Flowable) new NumberOperations(1, env,
      globals));
      env.defineVariable(SymbolTable2.z18103, (Flowable) new NumberOperations(2, env,
      globals));
      env.defineVariable(SymbolTable2.m8052, (Flowable) new NumberOperations(3, env,
      globals));
      env.defineVariable(SymbolTable2.z18055, (Flowable) new ComparisonOperations(0, env,
      globals));
      env.defineVariable(SymbolTable2.m8062, (Flowable) new ComparisonOperations(1, env,
      globals));
      env.defineVariable(SymbolTable2.z18151, (Flowable) new ComparisonOperations(3, env,
      globals));
      env.defineVariable(SymbolTable2.m8156, (Flowable) new StringOperations(0, env,
      globals));
      env.defineVariable(SymbolTable2.z18071, (Flowable) new StringOperations(1, env,
      globals));
      env.defineVariable(SymbolTable2.z18159, (Flowable) new StringOperations(2, env,
      globals));
      env.defineVariable(SymbolTable2.z18159, (Flowable) new StringOperations(3, env,
      globals));
      env.defineVariable(SymbolTable2.m8074, (Flowable) new LetClosure(0, env,
      globals));
      env.defineVariable(SymbolTable2.z18081, (Flowable) new LetClosure(1, env,
      globals));
      env.defineVariable(SymbolTable2.m8084, (Flowable) Globals.FALSE);
      // Runs the m7994 closure (SingleArgClosure id 0) with z17997's value as its one argument,
      // which writes z17997 via setVariable. forceAllSolutions drives the returned stream so that
      // write happens here.
      env.lookupVariable(SymbolTable2.m7994).apply(env.lookupVariable(
      SymbolTable2.z17997).crossCons((Flowable) Compound.nil), (Flowable) null,
      globals).forceAllSolutions();
      env.defineVariable(SymbolTable2.m8292, (Flowable) Literals.IntegerZero);
      env.defineVariable(SymbolTable2.m8294, (Flowable) new LetClosure(2, env,
      globals));
      env.defineVariable(SymbolTable2.m8298, (Flowable) Globals.TRUE);
      env.defineVariable(SymbolTable2.z18299, env.lookupVariable(
      SymbolTable2.z18085).apply((Compound) Compound.nil, (Flowable) null,
      globals));
      env.defineVariable(SymbolTable2.m8300, env.lookupVariable(
      SymbolTable2.z17909).apply((Compound) Compound.nil, (Flowable) null,
      globals));
      // Flatmaps the z18219 flag through an ifinternalfunction carrying labels 452 and 451, which
      // calls back into ifmethod; both of those cases set z18299. Forcing the stream completes the
      // assignment before the definitions below.
      env.lookupVariable(SymbolTable2.z18219).flatmap(
      (InternalFunction) new ifinternalfunction(452, 451, (Ifable) this,
      env, globals)).forceAllSolutions();
      env.defineVariable(SymbolTable2.m8020, (Flowable) new LetClosure(3, env,
      globals));
      env.defineVariable(SymbolTable2.m8308, (Flowable) Globals.FALSE);
      env.defineVariable(SymbolTable2.z18309, (Flowable) new AssignClosure2(0, env,
      globals));
      env.defineVariable(SymbolTable2.m8314, MUtils.the_sexecuting(SymbolTable2.z18311,
      env.lookupVariable(SymbolTable2.z18207)));
      env.defineVariable(SymbolTable2.z18315, (Flowable) new AssignClosure2(1, env,
      globals));
      env.defineVariable(SymbolTable2.z17943, (Flowable) new AssignClosure2(2, env,
      globals));
      env.defineVariable(SymbolTable2.z17943, (Flowable) new AssignClosure2(3, env,
      globals));
      env.defineVariable(SymbolTable2.z17943, (Flowable) new IfClosure(0, env,
      globals));
      env.defineVariable(SymbolTable2.z17957, (Flowable) new IfClosure(1, env,
      globals));
      env.defineVariable(SymbolTable2.m8338, (Flowable) new IfClosure(2, env,
      globals));
      env.defineVariable(SymbolTable2.m8344, (Flowable) new IfClosure(3, env,
      globals));
      env.defineVariable(SymbolTable2.z18353, (Flowable) new SyntaxClosure(0, env,
      globals));}
    }
    
    /// <summary>
    /// This is the callback for this class's ifinternalfunction objects: execbody supplies labels
    /// 451 and 452, and case 452 supplies 449 and 450. Any other label returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env,
    Globals globals)
    { Flowable result = null;
      switch (label) {
        case (449) :
          return env.lookupVariable(SymbolTable2.z18025).apply((Compound) Compound.nil,
        (Flowable) null, globals);
        case (450) :
          return MUtils.the_sexecuting(SymbolTable2.m8302, env.lookupVariable(
        SymbolTable2.m8210));
        case (451) :
          return env.setVariable(SymbolTable2.z18299, env.lookupVariable(
        SymbolTable2.z18301).apply((Compound) Compound.nil, (Flowable) null,
        globals));
        case (452) :
          // Applies the_sexecuting(z18303, value of m8210) to the optional third argument z18213.
          // The result is fed through another ifinternalfunction with labels 450 and 449 and
          // stored in z18299.
          return env.setVariable(SymbolTable2.z18299, MUtils.the_sexecuting(
        SymbolTable2.z18303, env.lookupVariable(SymbolTable2.m8210)).apply(
        env.lookupVariable(SymbolTable2.z18213).crossCons((Flowable) Compound.nil),
        (Flowable) null, globals).flatmap((InternalFunction)
        new ifinternalfunction(450, 449, (Ifable) this, env, globals)));
      }
      return result;
    }
    
    
    /// <summary>
    /// Consumes the list from the left. The first element must have type m8030 and the second type
    /// m8212; a failed check or a list shorter than two returns the empty stream. The remaining
    /// tail goes to MatchArgumentList with the frame built so far.
    /// </summary>
    public override Flowable match(Compound exp, Environment env,
    Globals globals)
    { Frame cframe = PairFrame.nil;
      if ((!object.ReferenceEquals(exp, Compound.nil)) &&
      AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals))
      {
        cframe = cframe.addBinding(new
        Binding(SymbolTable2.z18207, (Flowable) exp.car));
        exp = exp.cdr;
      }
      else return KStream.theEmptyStream;
      if ((!object.ReferenceEquals(exp, Compound.nil)) &&
      AMHelper.isType(SymbolTable2.m8212, exp.car, env, globals))
      {
        cframe = cframe.addBinding(new
        Binding(SymbolTable2.m8210, (Flowable) exp.car));
        exp = exp.cdr;
      }
      else return KStream.theEmptyStream;
      return MatchArgumentList(exp, cframe, env, globals);
    }
    
    /// <summary>
    /// For (a b) the tail is empty and z18219 becomes FALSE. For (a b c) with c of type m8030,
    /// z18213 = c and z18219 = TRUE. With a non-empty tail the FALSE alternatives wrap that tail,
    /// so BindLastArgument rejects them, and (a b c d) or a c of another type yields the empty
    /// stream.
    /// </summary>
    public Flowable MatchArgumentList(Compound exp, Frame cframe, Environment env,
    Globals globals)
    { if (object.ReferenceEquals(Compound.nil, exp))
      return BindLastArgument(new Compound((Sexp) Globals.FALSE, exp), cframe, env,
      globals);
      else {
        Flowable matched;
        if (!object.ReferenceEquals((matched = BindSexpression(exp.car,
        cframe, env,
        globals)), KStream.theEmptyStream))
        return BindLastArgument(new Compound((Sexp) Globals.TRUE, exp.cdr),
        (Frame) (object) matched, env, globals).interleave(
        (Forzable) (object) BindLastArgument(new Compound((Sexp) Globals.FALSE,
        exp), cframe, env, globals));
        else return BindLastArgument(new Compound((Sexp) Globals.FALSE, exp),
        cframe, env, globals);
      }
    }
    
    /// <summary>
    /// Returns the extended frame, or the empty stream when exp is not of type m8030, which
    /// MatchArgumentList tests by reference.
    /// </summary>
    public Flowable BindSexpression(Sexp exp, Frame cframe, Environment env,
    Globals globals)
    { if (AMHelper.isType(SymbolTable2.m8030, exp, env, globals))
      cframe = cframe.addBinding(new
      Binding(SymbolTable2.z18213, (Flowable) exp));
      else return KStream.theEmptyStream;
      return cframe;
    }
    
    /// <summary>
    /// The callers cons the flag onto the remaining tail, so this succeeds only when that tail is
    /// nil.
    /// </summary>
    public Flowable BindLastArgument(Compound exp, Frame cframe, Environment env,
    Globals globals)
    { if ((!object.ReferenceEquals(exp, Compound.nil)) &&
      object.ReferenceEquals(exp.cdr, Compound.nil))
      {
        cframe = cframe.addBinding(new
        Binding(SymbolTable2.z18219, (Flowable) exp.car));
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
  }
}
