/*
 * Implements a compiled rule as a closure whose apply method picks one of three entry paths by
 * closureid. Path 0 matches a head element plus a trailing segment of argument-free
 * WithoutMapShift forms. Path 1 computes the rule's result. Path 2 matches a single Scope argument
 * and installs scope and type bindings. Multi-solution results continue through
 * GenericInternalFunction labels handled in call, and conditionals through ifinternalfunction
 * label pairs resolved in ifmethod. Steps share state through Environment variables written with
 * defineVariable or setVariable, such as NewLeftSide, Temp, MyDotScope and LeftSideFrame, and path
 * 0 hands off to path 1 by building a fresh closure over the adjoined environment.
 */
using Zenletia.Kablok.Runtime.evaluator;



using Zenletia.Kablok.Runtime.evaluator.environments;



using Zenletia.Kablok.Runtime.evaluator.streams;



using Zenletia.Kablok.Runtime.exceptions;



using Zenletia.Kablok.Runtime.parser.sexpressions;



using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;



using Zenletia.Kablok.Runtime.matcher;



using Zenletia.Kablok.Runtime.utils;





using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;



namespace Zenletia.PHPCA.Closures6
{
  /// <summary>
  /// Each instance carries an environment through the ClosureAtom base and a closureid, fixed at
  /// construction, that decides which branch of apply runs.
  /// </summary>
  [System.Serializable]
  public class RuleClosure4 : ClosureAtom
  {
    /// <summary>
    /// 0 selects head-and-segment matching, 1 the result computation and 2 single-Scope
    /// installation; any other value leaves apply with null aux and a null result.
    /// </summary>
    private int closureid = 0;
    /// <summary>
    /// The globals argument is not stored; every method receives globals again through its own
    /// parameters.
    /// </summary>
    public RuleClosure4(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
    /// <summary>
    /// Maps a branch label from an ifinternalfunction back to the expression it stands for. Labels
    /// come in pairs, one pair per conditional built in this class, and an unknown label yields
    /// null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable __res = null;
      switch (label)
      {
      case 393: __res = Globals.TRUE; break;
      // Replaces the MyDotScope that InstallRule defined with a scope built from LeftSideFrame;
      // the alternative, 393, only yields TRUE and keeps the earlier scope.
      case 394: __res = env.setVariable(WellKnownSymbols.MyDotScope, ApplyToEnvironment(env, globals)); break;
      case 391: __res = Globals.TRUE; break;
      case 392: __res = Globals.FALSE; break;
      // Labels 387 and 389 both return the Temp already computed, for the outcome of a null test
      // on Temp that keeps it.
      case 389: __res = env.lookupVariable(WellKnownSymbols.Temp); break;
      // The other outcome of the null test on Temp in CollectResults recomputes Temp through
      // RefreshResults.
      case 390: __res = RefreshResults(env, globals); break;
      case 387: __res = env.lookupVariable(WellKnownSymbols.Temp); break;
      // Stage 382/381 turns the emptiness test of the WithoutMapOpt segment into FALSE or TRUE.
      // Label 3 falls back to comparing MtLastMapStatus with NotMap only on FALSE. Stage 384/383
      // then runs IsMatchable or yields FALSE, and the last stage chooses between 386 and
      // AdvanceState.
      case 388: __res = env.lookupVariable(WellKnownSymbols.IsEmptySegment).apply(env.lookupVariable(WellKnownSymbols.WithoutMapOpt).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(382, 381, (Ifable)this, env, globals)).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 3, new object[] { env, globals })).flatmap(new ifinternalfunction(384, 383, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(386, 385, (Ifable)this, env, globals)); break;
      case 385: __res = AdvanceState(env, globals); break;
      // Unlike AdvanceState, this leaves NewLeftSide unchanged and passes Arrow applied to
      // NewLeftSide and the WithoutMapShift result, with the same name-correction argument.
      case 386: __res = env.lookupVariable(WellKnownSymbols.PercentDot).apply(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.NewLeftSide).crossCons(env.lookupVariable(WellKnownSymbols.WithoutMapShift).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.DotNameCorrection).apply(env.lookupVariable(WellKnownSymbols.RenameIfNeeded).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.GetCompleteName).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.NoWarning).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals); break;
      case 383: __res = Globals.FALSE; break;
      case 384: __res = IsMatchable(env, globals); break;
      case 381: __res = Globals.TRUE; break;
      case 382: __res = Globals.FALSE; break;
      case 379: __res = Compound.nil; break;
      // Paired with 379 (nil), so RefreshResults stores either this MtMap result for Self or nil
      // in Temp.
      case 380: __res = env.lookupVariable(WellKnownSymbols.MtMap).apply(env.lookupVariable(WellKnownSymbols.Self).crossCons(Compound.nil), null, globals); break;
      case 377: __res = Compound.nil; break;
      // Paired with 377 (nil), so CollectResults stores either Arrow of NewLeftSide or nil in
      // Temp.
      case 378: __res = env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.NewLeftSide).crossCons(Compound.nil), null, globals); break;
      case 375: __res = Globals.FALSE; break;
      // Compares LeftSide's type with DollarObject; on FALSE, label 1 tries DollarUnresolved, so
      // either type passes.
      case 376: __res = env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.GetType).apply(env.lookupVariable(WellKnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.DollarObject).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 1, new object[] { env, globals })); break;
      }
      return __res;
    }
    /// <summary>
    /// Pattern for closureid 2: succeeds with a frame binding Sco only for exactly one argument of
    /// type Scope. Example: (s) with s a Scope gives {Sco: s}; (), (s t) or a non-Scope element
    /// gives the empty stream.
    /// </summary>
    public Flowable MatchSingleton(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
      {
        if (AMHelper.isType(WellKnownSymbols.Scope, exp.car, env, globals))
          cframe = cframe.addBinding(new Binding(WellKnownSymbols.Sco, exp.car));
        else
          return KStream.theEmptyStream;
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Runs in the frame from MatchSingleton. Each step is forced with forceAllSolutions so its
    /// variable exists before the next reads it: Rightside before its context classification is set
    /// and its typer key is used for LeftSideFrame, and LeftSideFrame before its null test.
    /// </summary>
    public Flowable InstallRule(Environment env, Globals globals)
    {
      ((Sexp)env.defineVariable(WellKnownSymbols.Rightside, env.lookupVariable(WellKnownSymbols.DollarId).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification, env.lookupVariable(WellKnownSymbols.Rightside)).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(Compound.nil), null, globals).forceAllSolutions();
      ((Sexp)env.defineVariable(WellKnownSymbols.MyDotScope, ApplyWithNewFrame(env, globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(WellKnownSymbols.LeftSideType, env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.LeftSide).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(WellKnownSymbols.LeftSideFrame, env.lookupVariable(WellKnownSymbols.GetTypeClassFrame).apply(env.lookupVariable(WellKnownSymbols.GetAncestorForMember).apply(MUtils.the_sexecuting(WellKnownSymbols.Deref, env.lookupVariable(WellKnownSymbols.LeftSideType)).apply(Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(WellKnownSymbols.GetTyperKey, env.lookupVariable(WellKnownSymbols.Rightside)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      // Pair 392/391 maps the null test of LeftSideFrame to FALSE or TRUE. Pair 394/393 then
      // either rebuilds MyDotScope through ApplyToEnvironment or keeps the ApplyWithNewFrame
      // scope.
      env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.LeftSideFrame).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(392, 391, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(394, 393, (Ifable)this, env, globals)).forceAllSolutions();
      // Set only after the possible replacement above, so DotScopeMarker holds the final scope.
      env.setVariable(WellKnownSymbols.DotScopeMarker, env.lookupVariable(WellKnownSymbols.MyDotScope)).forceAllSolutions();
      // The returned stream is the setVariable of MyType, built from Rightside and the final
      // MyDotScope.
      return env.setVariable(WellKnownSymbols.MyType, env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.Rightside).crossCons(env.lookupVariable(WellKnownSymbols.MyDotScope).crossCons(Compound.nil)), null, globals));
    }
    public Flowable ApplyToEnvironment(Environment env, Globals globals)
    {
      // A child environment lets Sco be redefined locally without touching the caller's Sco. The
      // lookup inside the definition still reaches the outer Sco, because arguments are evaluated
      // before defineVariable runs.
      env = new Environment(env);
      ((Sexp)env.defineVariable(WellKnownSymbols.Sco, env.lookupVariable(WellKnownSymbols.ArrowDoubleStar).apply(env.lookupVariable(WellKnownSymbols.LeftSideFrame).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      // Sends SetOwner to the new scope with the single-element (DotScopeLabel) message.
      Flowable __sfn = MUtils.the_sexecuting(WellKnownSymbols.SetOwner, env.lookupVariable(WellKnownSymbols.Sco));
      Compound __ssig;
      // The message compound is built once into SexpLiterals.CachedCompound2 and reused, including
      // by ApplyWithNewFrame.
      if (SexpLiterals.CachedCompound2 != null)
        __ssig = SexpLiterals.CachedCompound2;
      else
      {
        __ssig = new Compound(SexpLiterals.DotScopeLabel, Compound.nil);
        SexpLiterals.CachedCompound2 = __ssig;
      }
      __sfn.apply(__ssig, null, globals).forceAllSolutions();
      return env.lookupVariable(WellKnownSymbols.Sco);
    }
    /// <summary>
    /// Same steps as ApplyToEnvironment, but the new scope's first argument is ArrowStar called
    /// with no arguments instead of LeftSideFrame.
    /// </summary>
    public Flowable ApplyWithNewFrame(Environment env, Globals globals)
    {
      env = new Environment(env);
      ((Sexp)env.defineVariable(WellKnownSymbols.Sco, env.lookupVariable(WellKnownSymbols.ArrowDoubleStar).apply(env.lookupVariable(WellKnownSymbols.ArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      Flowable __sfn = MUtils.the_sexecuting(WellKnownSymbols.SetOwner, env.lookupVariable(WellKnownSymbols.Sco));
      Compound __ssig;
      if (SexpLiterals.CachedCompound2 != null)
        __ssig = SexpLiterals.CachedCompound2;
      else
      {
        __ssig = new Compound(SexpLiterals.DotScopeLabel, Compound.nil);
        SexpLiterals.CachedCompound2 = __ssig;
      }
      __sfn.apply(__ssig, null, globals).forceAllSolutions();
      return env.lookupVariable(WellKnownSymbols.Sco);
    }
    /// <summary>
    /// Pattern for closureid 0: binds Tl to the first argument and hands the rest to MatchSegment;
    /// an empty list fails. Example: (x) binds Tl to x with an empty segment; (x a b) succeeds only
    /// if a and b each pass MatchExpression.
    /// </summary>
    public Flowable MatchHeadAndTail(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (!ReferenceEquals(exp, Compound.nil))
      {
        cframe = cframe.addBinding(new Binding(WellKnownSymbols.Tl, exp.car));
        exp = exp.cdr;
      }
      else
        return KStream.theEmptyStream;
      // The rest is passed twice: as the part still to scan and as the fixed start of the segment.
      return MatchSegment(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds WithoutMapOpt to a SegmentAtom starting at iseg. The loop step setEnd(exp) runs after
    /// exp moves to cdr, so the segment grows over each matched item. A failing item stops the
    /// scan, and FinishMatch then succeeds only if nothing remained, so the segment must cover the
    /// whole rest.
    /// </summary>
    public Flowable MatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Flowable aux = null;
      Frame saveframe = cframe;
      SegmentAtom tempseg = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(WellKnownSymbols.WithoutMapOpt, tempseg));
      for (; !ReferenceEquals(exp, Compound.nil); tempseg.setEnd(exp))
        if (!ReferenceEquals(aux = MatchItem(exp.car, saveframe, env, globals), KStream.theEmptyStream))
        {
          exp = exp.cdr;
          // A singleton result stays inline as the frame for the next item; several frames each
          // resume the scan through call label 4 with the remaining items and the same segment
          // start.
          if (aux.isSingletonStream())
            saveframe = (Frame)(object)aux.getHead();
          else
            return aux.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 4, new object[] { exp, iseg, env, globals }));
        }
        else
          return FinishMatch(exp, cframe, env, globals);
      return FinishMatch(exp, cframe, env, globals);
    }
    public Flowable MatchItem(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchExpression(exp, cframe, env, globals);
    /// <summary>
    /// Succeeds with the frame only when the whole list was consumed.
    /// </summary>
    public Flowable FinishMatch(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (ReferenceEquals(exp, Compound.nil))
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Accepts an element only when wfeFunctorCheckExpression returns non-null for WithoutMapShift
    /// and MatchEmptyTail finds no arguments after it.
    /// </summary>
    public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (!ReferenceEquals(exp = WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.WithoutMapShift), null))
        return MatchEmptyTail(((Compound)(object)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    public Flowable MatchEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (ReferenceEquals(exp, Compound.nil))
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Seeds NewLeftSide from LeftSide, then runs path 1 in a fresh closure over this environment,
    /// so CollectResults sees Tl, WithoutMapOpt and the seeded NewLeftSide.
    /// </summary>
    public Flowable StartLoop(Environment env, Globals globals)
    {
      ((Sexp)env.defineVariable(WellKnownSymbols.NewLeftSide, env.lookupVariable(WellKnownSymbols.LeftSide))).forceAllSolutions();
      return new RuleClosure4(1, env, globals).apply(Compound.nil, null, globals);
    }
    /// <summary>
    /// Temp comes from testing that Name equals ScalarTag and LeftSide's type is DollarObject or
    /// DollarUnresolved, routed through pairs 376/375 and 378/377 to Arrow of NewLeftSide or nil. A
    /// null test on Temp then returns it or calls RefreshResults.
    /// </summary>
    public Flowable CollectResults(Environment env, Globals globals)
    {
      ((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(SexpLiterals.ScalarTag.crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(376, 375, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(378, 377, (Ifable)this, env, globals)))).forceAllSolutions();
      return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(390, 389, (Ifable)this, env, globals));
    }
    /// <summary>
    /// Uses setVariable, so the Temp that CollectResults defined is overwritten rather than
    /// shadowed. Temp becomes MtMap of Self or nil depending on whether the WithoutMapOpt segment
    /// is empty, and a second null test picks Temp or the label 388 computation.
    /// </summary>
    public Flowable RefreshResults(Environment env, Globals globals)
    {
      env.setVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsEmptySegment).apply(env.lookupVariable(WellKnownSymbols.WithoutMapOpt).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(380, 379, (Ifable)this, env, globals))).forceAllSolutions();
      return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(388, 387, (Ifable)this, env, globals));
    }
    /// <summary>
    /// Label 3: a symbolic argument cannot be decided and raises UnknownErrorException. FALSE moves
    /// on to comparing MtLastMapStatus with NotMap, finished by label 2, and any other constant is
    /// the result.
    /// </summary>
    public Flowable ReduceIfFalse(Sexp arg, Environment env, Globals globals)
    {
      if (arg.symbolicP())
        throw new UnknownErrorException("Condition not reducible to constant");
      if (ReferenceEquals(arg, Globals.FALSE))
        return env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.MtLastMapStatus).crossCons(env.lookupVariable(WellKnownSymbols.NotMap).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 2, new object[] { env, globals }));
      else
        return arg;
    }
    /// <summary>
    /// Label 2, the last step of that test: returns FALSE or the constant, still rejecting symbolic
    /// arguments.
    /// </summary>
    public Flowable ReduceConstant(Sexp arg, Environment env, Globals globals)
    {
      if (arg.symbolicP())
        throw new UnknownErrorException("Condition not reducible to constant");
      if (ReferenceEquals(arg, Globals.FALSE))
        return Globals.FALSE;
      else
        return arg;
    }
    /// <summary>
    /// Tests the head of NewLeftSide's value and yields TRUE only when MatchTypeGuard accepts it.
    /// </summary>
    public Flowable IsMatchable(Environment env, Globals globals)
    {
      Sexp expr = env.lookupVariable(WellKnownSymbols.NewLeftSide).getHead();
      Flowable aux = null;
      if (!ReferenceEquals(aux = MatchTypeGuard(expr, PairFrame.nil, env, globals), KStream.theEmptyStream))
        return Globals.TRUE;
      else
        return Globals.FALSE;
    }
    /// <summary>
    /// Passes the frame through when expr has type VjNamesReference, otherwise the empty stream.
    /// </summary>
    public Flowable MatchTypeGuard(Sexp expr, Frame cframe, Environment env, Globals globals)
    {
      if (!AMHelper.isType(WellKnownSymbols.VjNamesReference, expr, env, globals))
        return KStream.theEmptyStream;
      else
        return cframe;
    }
    /// <summary>
    /// Advances NewLeftSide by applying Arrow and stores it before the PercentDot call, so that
    /// call uses the new value.
    /// </summary>
    public Flowable AdvanceState(Environment env, Globals globals)
    {
      env.setVariable(WellKnownSymbols.NewLeftSide, env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.NewLeftSide).crossCons(Compound.nil), null, globals)).forceAllSolutions();
      return env.lookupVariable(WellKnownSymbols.PercentDot).apply(env.lookupVariable(WellKnownSymbols.NewLeftSide).crossCons(env.lookupVariable(WellKnownSymbols.DotNameCorrection).apply(env.lookupVariable(WellKnownSymbols.RenameIfNeeded).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.GetCompleteName).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.NoWarning).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
    }
    /// <summary>
    /// Label 1: on FALSE, compares LeftSide's type with DollarUnresolved and finishes through label
    /// 0; symbolic arguments raise UnknownErrorException.
    /// </summary>
    public Flowable ReduceFalseBranch(Sexp arg, Environment env, Globals globals)
    {
      if (arg.symbolicP())
        throw new UnknownErrorException("Condition not reducible to constant");
      if (ReferenceEquals(arg, Globals.FALSE))
        return env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.GetType).apply(env.lookupVariable(WellKnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.DollarUnresolved).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction((DelayedCallInterface)this, 0, new object[] { env, globals }));
      else
        return arg;
    }
    /// <summary>
    /// Label 0, the last step after the DollarUnresolved comparison, with the same rules as
    /// ReduceConstant.
    /// </summary>
    public Flowable SimplifyCondition(Sexp arg, Environment env, Globals globals)
    {
      if (arg.symbolicP())
        throw new UnknownErrorException("Condition not reducible to constant");
      if (ReferenceEquals(arg, Globals.FALSE))
        return Globals.FALSE;
      else
        return arg;
    }
    /// <summary>
    /// Matches args with the pattern for this closureid and runs the body in env adjoined with the
    /// first frame. When exp is CallXOperator, a failed match returns the empty stream and a
    /// closureid 0 match continues per frame through call label 5. Otherwise a failed match returns
    /// exp if it is a SymbolAtom and throws OutOfTheLanguageException for anything else.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable __res = null;
      Flowable aux = null;
      switch (closureid)
      {
      case 1:
        // Path 1 takes no arguments; a non-empty list counts as a failed match.
        if (ReferenceEquals(args, Compound.nil))
        {
          aux = PairFrame.nil;
          // env here is the base-class environment, not a parameter, so it is the one StartLoop
          // passed to the constructor.
          __res = CollectResults(env.adjoin((Frame)(object)aux.getHead()), globals);
        }
        else
          aux = KStream.theEmptyStream;
        break;
      case 2:
        aux = MatchSingleton(args, env, globals);
        if (!ReferenceEquals(aux, KStream.theEmptyStream))
          __res = InstallRule(env.adjoin((Frame)(object)aux.getHead()), globals);
        break;
      case 0:
        aux = MatchHeadAndTail(args, env, globals);
        if (!ReferenceEquals(aux, KStream.theEmptyStream))
          if (!ReferenceEquals(exp, WellKnownSymbols.CallXOperator))
            __res = StartLoop(env.adjoin((Frame)(object)aux.getHead()), globals);
          else
            __res = aux.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 5, new object[] { globals }));
        break;
      }
      if (ReferenceEquals(aux, KStream.theEmptyStream))
        if (ReferenceEquals(exp, WellKnownSymbols.CallXOperator))
          __res = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
          __res = exp;
        else
          throw new OutOfTheLanguageException(exp);
      return __res;
    }
    /// <summary>
    /// Resumes continuations from GenericInternalFunction. Each case must unpack state in the order
    /// it was built: labels 0 to 3 hold environment and globals, label 4 holds remaining list,
    /// segment start, environment and globals with arg as the next frame, and label 5 holds only
    /// globals.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable __res = null;
      switch (label)
      {
      case 0:
        __res = SimplifyCondition(arg, (Environment)state[0], (Globals)state[1]);
        break;
      case 1:
        __res = ReduceFalseBranch(arg, (Environment)state[0], (Globals)state[1]);
        break;
      case 2:
        __res = ReduceConstant(arg, (Environment)state[0], (Globals)state[1]);
        break;
      case 3:
        __res = ReduceIfFalse(arg, (Environment)state[0], (Globals)state[1]);
        break;
      case 4:
        __res = MatchSegment((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
        break;
      case 5:
        // Adjoins the frame's head to the closure's own environment, keeps it in the shared
        // InternalFunction.addjoinresult and starts the loop there.
        InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
        __res = StartLoop(InternalFunction.addjoinresult, (Globals)state[0]);
        break;
      }
      return __res;
    }
  }
}
