namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
  /// <summary>
  /// One class serves four behaviours, picked by the closure id given at construction: 0 answers
  /// the type, 1 stores its single argument, 2 returns the stored value, and 3 renders the two
  /// operands as text. ModuleTypeConstructor binds ids 0 to 3 to GetExpType, Myself, Clone and
  /// TostringName, and apply checks the argument count before running any of them.
  /// </summary>
  [System.SerializableAttribute]
  public class PrimitiveClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
    /// <summary>
    /// Callback for the conditional built in MapOverArguments, where labels 671 and 672 are its two
    /// branches; any other label returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null;
      switch (label) {
        case 671 : {
          result = env.lookupVariable(KnownSymbols.TypeKeyword);
          break;
        }
        case 672 : {
          // Calls CalcType with no arguments and stores what it returns in TypeKeyword, so the
          // value stays in the environment for label 671 to read.
          result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
          break;
        }
      }
      return result;
    }
    /// <summary>
    /// Passes StringAppend a four-element list: the text of LeftSide, the ShiftRightOp token, the
    /// text of RightSide, then SpaceText. Each operand is wrapped in a one-element list before
    /// TostringStar is applied to it. LeftSide and RightSide are read from the environment, and
    /// ModuleTypeConstructor.match is what binds them.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildCombinations(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(OperatorTokens.ShiftRightOp)).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(OperatorTokens.SpaceText)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
    }
    /// <summary>
    /// Reads TSelf, which starts as nil and is replaced by StoreResult.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(KnownSymbols.TSelf);
    }
    /// <summary>
    /// Succeeds only for exactly one argument, returning a frame that binds Me to it. No arguments,
    /// or two or more, give the empty stream, which apply treats as a failed match. For example,
    /// (7) binds Me to 7, while (7 8) fails because its cdr is not nil.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame eq_frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
        eq_frame = eq_frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Me, exp.car));
        return eq_frame;
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Copies the value that MatchSingleArgument bound to Me into TSelf, where LookupResult and
    /// Clone read it.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
    }
    /// <summary>
    /// Applies NullQuestion to TypeKeyword and flat-maps the result into ifinternalfunction, which
    /// calls back into ifmethod with label 672 or 671. Label 672 computes and stores the type
    /// through CalcType, and 671 returns the stored one. CalcType is bound at the end of
    /// ModuleTypeConstructor.execbody, after GetExpType, so it is looked up only when this runs,
    /// not at definition time.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MapOverArguments(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword)
                                                                                               .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)
                                                                                   .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(672, 671, (Zenletia.Kablok.Runtime.utils.Ifable)(this), env, globals));
    }
    /// <summary>
    /// Selects the branch in apply; ids outside 0 to 3 match no case.
    /// </summary>
    private int closureid = 0;
    public PrimitiveClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
      closureid = cid;
    }
    /// <summary>
    /// Each id first checks its arguments: ids 0, 2 and 3 take none and id 1 takes one. On success
    /// it runs its body in the closure's environment, extended with the match frame. For id 1 with
    /// args (x), the frame binds Me to x and StoreResult writes x to TSelf.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchResult = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null;
      switch (this.closureid) {
        case 3 : {
          // With no arguments the match frame is the empty frame, so adjoining it gives the body a
          // fresh frame over the closure's environment with no new bindings.
          if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
            matchResult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.BuildCombinations(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchResult.getHead()), globals);
          }
          else {
            matchResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          }
          break;
        }
        case 2 : {
          if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
            matchResult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.LookupResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchResult.getHead()), globals);
          }
          else {
            matchResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          }
          break;
        }
        case 1 : {
          matchResult = this.MatchSingleArgument(args, env, globals);
          if ((matchResult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
            result = this.StoreResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchResult.getHead()), globals);
          }
          break;
        }
        case 0 : {
          if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
            matchResult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.MapOverArguments(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchResult.getHead()), globals);
          }
          else {
            matchResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          }
          break;
        }
      }
      // On a failed match, an exp equal to CallXOperator gives the empty stream, a symbol exp is
      // returned unchanged, and any other exp raises OutOfTheLanguageException. Calling Clone with
      // an argument, for example, lands here.
      if ((matchResult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
        if ((exp == KnownSymbols.CallXOperator)) {
          result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        else {
          if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
            result = exp;
          }
          else {
            throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
          }
        }
      }
      return result;
    }
  }
  /// <summary>
  /// Type constructor keyed by DollarShiftRight: match accepts a two-operand form, and execbody
  /// fills the environment with the state and closures that PrimitiveClosure and FormClosure read.
  /// </summary>
  [System.SerializableAttribute]
  public class ModuleTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
    /// <summary>
    /// Binds functor to a new constructor, whose own construction also binds VjExpression in env to
    /// that same instance.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineType(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.defineVariable(functor, new ModuleTypeConstructor(env, globals));
    }
    /// <summary>
    /// The order matters: DefineFrameOperations must define Myself before DefineListOperations
    /// calls it, and TypeKeyword and TSelf get their nil defaults before anything reads them. Each
    /// returned result is forced so that the definitions happen here and are not left pending.
    /// </summary>
    public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      this.DefineLookupOperation(env, globals).forceAllSolutions();
      this.DefineFrameOperations(env, globals).forceAllSolutions();
      this.DefineListOperations(env, globals).forceAllSolutions();
      env.defineVariable(KnownSymbols.CalcType, new FormClosure(2, env, globals));
      env.defineVariable(KnownSymbols.Trans, new FormClosure(3, env, globals));
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineListOperations(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Calls Myself with the value of Self, which stores that value in TSelf; Self must already
      // be bound in env.
      env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(KnownSymbols.TostringName, new PrimitiveClosure(3, env, globals)))).forceAllSolutions();
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(KnownSymbols.UpdateOper, new FormClosure(0, env, globals)))).forceAllSolutions();
      return env.defineVariable(KnownSymbols.ToType, new FormClosure(1, env, globals));
    }
    /// <summary>
    /// Sets TSelf and MyType to nil, then binds Myself (id 1) and Clone (id 2), which write and
    /// read TSelf.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineFrameOperations(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(KnownSymbols.TSelf, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(KnownSymbols.Myself, new PrimitiveClosure(1, env, globals)))).forceAllSolutions();
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(KnownSymbols.MyType, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
      return env.defineVariable(KnownSymbols.Clone, new PrimitiveClosure(2, env, globals));
    }
    /// <summary>
    /// TypeKeyword starts as nil; GetExpType (id 0) tests it with NullQuestion to choose a branch
    /// in ifmethod.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineLookupOperation(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(KnownSymbols.TypeKeyword, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
      return env.defineVariable(KnownSymbols.GetExpType, new PrimitiveClosure(0, env, globals));
    }
    /// <summary>
    /// Accepts only forms with exactly two elements, binding the first to LeftSide and the second
    /// to RightSide; any other length returns the empty stream. For example, (a b) gives LeftSide a
    /// and RightSide b, while (a b c) fails.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame eq_frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if ((exp.Length() == 2)) {
        eq_frame = eq_frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.LeftSide, exp.car));
        exp = exp.cdr;
        eq_frame = eq_frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.RightSide, exp.car));
        exp = exp.cdr;
        return eq_frame;
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Keeps e and g in the base fields and sets type to VjExpression. It then registers this
    /// instance under VjExpression in e as a side effect of construction.
    /// </summary>
    public ModuleTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(KnownSymbols.DollarShiftRight) {
      this.env = e;
      this.globals = g;
      type = KnownSymbols.VjExpression;
      e.defineVariable(KnownSymbols.VjExpression, this);
    }
  }
}
