/*
 * Implements four closures, chosen by the id given at construction, that answer map queries in the
 * Kablok runtime: a per-name hit counter, a "not map" test on a name's left side, and
 * extensibility-map lookups for dollar-dot and dollar-id expressions. apply matches the argument
 * list against a pattern that yields a Frame of bindings or the empty stream; on a match it runs
 * the body in the environment adjoined with that frame, so the body reads the bound symbols
 * through lookupVariable. Branches and continuations are stored as integer labels: ifmethod runs
 * the labels given to ifinternalfunction, and call runs the labels given to
 * GenericInternalFunction and GenericPromise, using their captured state arrays. Body statements
 * are forced one by one with forceAllSolutions, so a variable defined earlier is visible to the
 * statements after it.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.LogicClosures
{
    /// <summary>
    /// Serializable closure whose behaviour is set by closureid; every method shares the
    /// environment and Globals it is handed, plus the inherited env field used by call labels 1 and
    /// 5.
    /// </summary>
    [Serializable]
    public class StringPrimitives : ClosureAtom
    {
    /// <summary>
    /// Runs a branch label handed to ifinternalfunction; labels come in pairs, one for each outcome
    /// of a condition stream, and an unknown label returns null.
    /// </summary>
    public override Flowable ifmethod(Int32 label, Environment env, Globals globals)
      {
      Flowable result = null ;
      switch(label)
      {
        // Pair 2080/2079: 2080 resets the context-keyed hit counter to zero, and 2079 leaves it
        // unchanged and yields TRUE.
        case 2079 : result = Globals.TRUE ; break; 
        case 2080 : result = env.setVariable(MappingSymbols.MapHitsCounterWithContext, PrimitiveConstants.IntegerZero); break; 
        case 2077 : result = Globals.TRUE ; break; 
        // Pair 2078/2077 does the same for the plain hit counter read from MapsCounter.
        case 2078 : result = env.setVariable(MappingSymbols.MapHitsCounter,PrimitiveConstants.IntegerZero); break; 
        case 2075 : result = Globals.TRUE ; break; 
        // Applies the left side's map function to ClassTypeExpression, compares the result with
        // NotMap, sends the comparison through label 7 (EvalEqualityCondition), then branches on
        // 2072/2071.
        case 2076 : result = env.lookupVariable(MappingSymbols.IsEqual).apply(env.lookupVariable(MappingSymbols.LeftSideMapFunction).apply(env.lookupVariable(MappingSymbols.ClassTypeExpression).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(MappingSymbols.NotMap).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 7, new Object[] { env, globals })).flatmap(new ifinternalfunction(2072,2071, this, env, globals)); break; 
        case 2073 : result = Globals.TRUE ; break; 
        // Pair 2074/2073 turns the null test on LeftSideMapFunction into the opposite boolean, so
        // the equality check under label 2076 runs only when a map function exists.
        case 2074 : result = Globals.FALSE ; break; 
        case 2071 : result = Globals.TRUE ; break; 
        // Pair 2072/2071: 2072 records the not-map result, and 2071 is a no-op TRUE.
        case 2072 : result = SetNotMapResult(env, globals); break; 
        case 2069 : result = Globals.FALSE ; break; 
        // Pair 2070/2069, keyed on UsingExtensibility: 2070 checks whether the map function
        // returns a NotMap form, and 2069 gives FALSE.
        case 2070 : result = ReturnsNotMap(env, globals); break; 
        // Non-constructor case: looks up the extensibility map by the handle of LeftSide's type
        // symbol, the member Name and CompleteName.
        case 2067 : result = env.lookupVariable(MappingSymbols.GetExtensibilityMap).apply(MUtils.the_sexecuting(MappingSymbols.GetHandle,env.lookupVariable(MappingSymbols.GetTypeSymbol).apply(env.lookupVariable(MappingSymbols.LeftSide).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil))), null, globals); break; 
        // Constructor case: pairs the map found for the Ref expression's complete name with
        // StIsFromUser, computed from Ref's handle and the context classification.
        case 2068 : result = env.lookupVariable(MappingSymbols.Epair).apply(env.lookupVariable(MappingSymbols.GetMap).apply(MUtils.the_sexecuting(MappingSymbols.GetCompleteName,env.lookupVariable(MappingSymbols.Ref)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(MappingSymbols.StIsFromUser).apply(MUtils.the_sexecuting(MappingSymbols.GetHandle,env.lookupVariable(MappingSymbols.Ref)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(MappingSymbols.ContextClassification).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals); break; 
    }
            return result;
      }
    /// <summary>
    /// Pattern for closure 3: the list must hold exactly one element, bound as CompleteName; any
    /// other length gives the empty stream.
    /// </summary>
    public Flowable MatchMapHitArgs(Compound exp, Environment env, Globals globals)
      {
      Frame cframe = PairFrame.nil;
    if ((exp!=Compound.nil && exp.cdr==Compound.nil))
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.CompleteName, exp.car));
    return cframe;
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Counts a hit for CompleteName twice, once in the MapsCounter table and once in the
    /// MapsCounterWithContext table under a key from GetMapsCounterKeyInfo. For example, a first
    /// hit reads null, resets to 0 and stores 1; the next hit reads 1 and stores 2.
    /// </summary>
    public Flowable CountMapHit(Environment env, Globals globals)
      {
      // Defines the counter in this adjoined environment first, so the setVariable calls below
      // update a local binding.
      env.defineVariable(MappingSymbols.MapHitsCounter,PrimitiveConstants.IntegerZero).forceAllSolutions();
    env.setVariable(MappingSymbols.MapHitsCounter, env.lookupVariable(MappingSymbols.Gethash).apply(env.lookupVariable(MappingSymbols.CompleteName).crossCons(env.lookupVariable(MappingSymbols.MapsCounter).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
    // A missing entry comes back as null and is reset to zero here, so the addition below always
    // gets an integer.
    env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.MapHitsCounter).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2078,2077, this, env, globals)).forceAllSolutions();
    // Stores counter + 1 back under CompleteName.
    env.lookupVariable(MappingSymbols.Puthash).apply(env.lookupVariable(MappingSymbols.CompleteName).crossCons(env.lookupVariable(MappingSymbols.MapsCounter).crossCons(env.lookupVariable(MappingSymbols.Plus).apply(env.lookupVariable(MappingSymbols.MapHitsCounter).crossCons(PrimitiveConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals).forceAllSolutions();
    // Derives the context-aware key from CompleteName, then repeats the read, reset and increment
    // steps on the second table.
    env.defineVariable(MappingSymbols.MapsCounterWithContextKey, env.lookupVariable(MappingSymbols.GetMapsCounterKeyInfo).apply(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil), null, globals)).forceAllSolutions();
    env.defineVariable(MappingSymbols.MapHitsCounterWithContext, env.lookupVariable(MappingSymbols.Gethash).apply(env.lookupVariable(MappingSymbols.MapsCounterWithContextKey).crossCons(env.lookupVariable(MappingSymbols.MapsCounterWithContext).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
    env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.MapHitsCounterWithContext).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2080,2079, this, env, globals)).forceAllSolutions();
    // The result of the final puthash is the closure's result.
    return env.lookupVariable(MappingSymbols.Puthash).apply(env.lookupVariable(MappingSymbols.MapsCounterWithContextKey).crossCons(env.lookupVariable(MappingSymbols.MapsCounterWithContext).crossCons(env.lookupVariable(MappingSymbols.Plus).apply(env.lookupVariable(MappingSymbols.MapHitsCounterWithContext).crossCons(PrimitiveConstants.IntegerOne.crossCons(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals);
      }
    /// <summary>
    /// Pattern for closure 2: exactly one argument, bound as CompleteName.
    /// </summary>
    public Flowable MatchNotMapArgs(Compound exp, Environment env, Globals globals)
      {
      Frame cframe = PairFrame.nil;
    if ((exp!=Compound.nil && exp.cdr==Compound.nil))
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.CompleteName, exp.car));
    return cframe;
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Computes whether CompleteName's left side maps to NotMap, by direct equality or, under
    /// extensibility, by the shape the map function returns. IsNotMap starts as FALSE and becomes
    /// TRUE only through SetNotMapResult.
    /// </summary>
    public Flowable EvalIsNotMap(Environment env, Globals globals)
      {
      env.defineVariable(MappingSymbols.IsNotMap,Globals.FALSE).forceAllSolutions();
    // Request inhibition is switched on around the checks and off before returning; an exception
    // thrown in between skips the disable call.
    MUtils.the_sexecuting(MappingSymbols.EnableInhibitRequests,env.lookupVariable(MappingSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
    // Derives the left side, its single map function (possibly null) and its DollarId class
    // expression; the branch chain below reads all three.
    env.defineVariable(MappingSymbols.CompleteNameLeftSide, env.lookupVariable(MappingSymbols.GetLeftSide).apply(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil), null, globals)).forceAllSolutions();
    env.defineVariable(MappingSymbols.LeftSideMapFunction, env.lookupVariable(MappingSymbols.GetSingleMap).apply(env.lookupVariable(MappingSymbols.CompleteNameLeftSide).crossCons(Compound.nil), null, globals)).forceAllSolutions();
    env.defineVariable(MappingSymbols.ClassTypeExpression, env.lookupVariable(MappingSymbols.DollarId).apply(env.lookupVariable(MappingSymbols.CompleteNameLeftSide).crossCons(Compound.nil), null, globals)).forceAllSolutions();
    // Null map function leads to FALSE and the chain stops; otherwise the equality and NotMap
    // checks run.
    env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.LeftSideMapFunction).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2074,2073, this, env, globals)).flatmap(new ifinternalfunction(2076,2075, this, env, globals)).forceAllSolutions();
    MUtils.the_sexecuting(MappingSymbols.DisableInhibitRequests,env.lookupVariable(MappingSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
    return env.lookupVariable(MappingSymbols.IsNotMap);
      }
    /// <summary>
    /// Continuation for the NotMap equality test. A symbolic, unreduced value is rejected; FALSE
    /// falls back to the extensibility route; any other value passes through unchanged for the
    /// 2072/2071 branch.
    /// </summary>
    public Flowable EvalEqualityCondition(Sexp arg, Environment env, Globals globals)
      {
      if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant") ;
      // The fallback result goes through label 6, which checks it in the same way.
      if (arg==Globals.FALSE) return env.lookupVariable(MappingSymbols.UsingExtensibility).flatmap(new ifinternalfunction(2070,2069, this, env, globals)).flatmap(new GenericInternalFunction(this, 6, new Object[] { env, globals }));
      return arg;
      }
    /// <summary>
    /// Returns TRUE when the map function applied to ClassTypeExpression yields a head of the form
    /// (NotMap ...), otherwise FALSE.
    /// </summary>
    public Flowable ReturnsNotMap(Environment env, Globals globals)
      {
      var e16 = env.lookupVariable(MappingSymbols.LeftSideMapFunction).apply(env.lookupVariable(MappingSymbols.ClassTypeExpression).crossCons(Compound.nil), null, globals).getHead();
    Flowable result_2081 = null ;
    Frame exceptionFrame = PairFrame.nil;
    // A non-empty match stream means the head had the NotMap functor; the frame's bindings are not
    // used.
    if (!((result_2081 = (MatchNotMapFunctor(e16, exceptionFrame, env, globals)))==KStream.theEmptyStream)) return Globals.TRUE ;
    result_2081 = PairFrame.nil;
      return Globals.FALSE;
      }
    /// <summary>
    /// Matches only expressions whose functor is NotMap and then binds their arguments; anything
    /// else gives the empty stream.
    /// </summary>
    public Flowable MatchNotMapFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      if ((exp=WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.NotMap))!=null) return MatchNotMapSegment(((Compound)exp).cdr, cframe, env, globals);
      return KStream.theEmptyStream ;
      
      }
    /// <summary>
    /// Binds the whole argument list as a segment under Params; this always succeeds, whatever the
    /// length.
    /// </summary>
    public Flowable MatchNotMapSegment(Compound exp, Frame cframe, Environment env, Globals globals) => this.BindParams(exp, exp, cframe, env, globals);
    public Flowable BindParams(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe.addBinding(new Binding(MappingSymbols.Params, new SegmentAtom(exp, Compound.nil)));
    /// <summary>
    /// Continuation for the extensibility fallback: rejects symbolic values and returns FALSE or
    /// the value as it is.
    /// </summary>
    public Flowable EvalExtensibilityCondition(Sexp arg, Environment env, Globals globals)
      {
      if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant") ;
      if (arg==Globals.FALSE) return Globals.FALSE;
      return arg;
      }
    /// <summary>
    /// Marks the name as not-map and records its left side as the current map's complete name.
    /// </summary>
    public Flowable SetNotMapResult(Environment env, Globals globals)
      {
      env.setVariable(MappingSymbols.IsNotMap,Globals.TRUE).forceAllSolutions();
    return env.setVariable(MappingSymbols.CurrentMapCompleteNameWithAllInfo,env.lookupVariable(MappingSymbols.CompleteNameLeftSide));
      }
    /// <summary>
    /// Pattern for closure 1: the first argument must be a DollarDot form, and the rest must be
    /// exactly CompleteName and ContextClassification. Continuation 4 threads each frame from the
    /// first match into the binding of the remaining arguments.
    /// </summary>
    public Flowable MatchDollarDotArgs(Compound exp, Environment env, Globals globals)
      {
      Frame cframe = PairFrame.nil;
    if ((exp!=Compound.nil))
      {
      Flowable x13 = MatchDollarDotRef(exp.car, cframe, env, globals);
      return x13.flatmap(new GenericInternalFunction(this, 4, new Object[] { exp.cdr, env, globals }));
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Binds the two trailing arguments; a list of any other length gives the empty stream.
    /// </summary>
    public Flowable BindDollarDotCompleteNameAndContext(Compound exp, Frame cframe, Environment env, Globals globals)
      {
      if (exp.Length()==2)
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.CompleteName, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(MappingSymbols.ContextClassification, exp.car));
    exp = exp.cdr;
    return cframe;
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// After the DollarDot form matches, continuation 3 also binds the whole form as Ref, which the
    /// constructor branch (label 2068) uses.
    /// </summary>
    public Flowable MatchDollarDotRef(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      Flowable result_1969 = null;
    result_1969 = MatchDollarDotFunctor(exp, cframe, env, globals);
      Flowable x15 = result_1969;
      return x15.flatmap(new GenericInternalFunction(this, 3, new Object[] { exp, env, globals }));
      }
    /// <summary>
    /// Binds the matched expression itself under Ref.
    /// </summary>
    public Flowable BindRef(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.Ref, exp));
    return cframe;
      }
    /// <summary>
    /// Accepts only forms with the DollarDot functor and passes their argument list on for binding.
    /// </summary>
    public Flowable MatchDollarDotFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      if ((exp=WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarDot))!=null) return BindLeftSideAndName(((Compound)exp).cdr, cframe, env, globals);
      return KStream.theEmptyStream ;
      
      }
    /// <summary>
    /// Requires exactly two arguments, bound as LeftSide and Name in that order.
    /// </summary>
    public Flowable BindLeftSideAndName(Compound exp, Frame cframe, Environment env, Globals globals)
      {
      if (exp.Length()==2)
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.LeftSide, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(MappingSymbols.Name, exp.car));
    exp = exp.cdr;
    return cframe;
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Chooses the constructor branch (2068) or the type-map branch (2067) from
    /// IsConstructorContext's boolean.
    /// </summary>
    public Flowable EvalDollarDotMap(Environment env, Globals globals) => this.IsConstructorContext(env, globals).flatmap(new ifinternalfunction(2068,2067, this, env, globals));
    /// <summary>
    /// Yields TRUE when matching the head of ContextClassification produces a non-empty stream,
    /// otherwise FALSE.
    /// </summary>
    public Flowable IsConstructorContext(Environment env, Globals globals)
      {
      var e13 = env.lookupVariable(MappingSymbols.ContextClassification).getHead();
    Flowable result_1970 = null ;
    Frame exceptionFrame = PairFrame.nil;
    if (!((result_1970 = (MatchContextClassification(e13, exceptionFrame, env, globals)))==KStream.theEmptyStream)) return Globals.TRUE ;
    result_1970 = PairFrame.nil;
      return Globals.FALSE;
      }
    /// <summary>
    /// Binds the value as ConstructorName and lazily interleaves an alternative that binds it as
    /// TypeName; the promise captures the original frame, so the two alternatives do not share
    /// bindings.
    /// </summary>
    public Flowable MatchContextClassification(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      Frame backup_1 = cframe;
    Flowable result_1971 = null;
    result_1971 = BindConstructorName(exp, cframe, env, globals);
      Flowable x11 = result_1971;
      return x11.interleave(new GenericPromise(this, 2, new Object[] { exp, backup_1, env, globals }));
      }
    public Flowable BindTypeName(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.TypeName, exp));
    return cframe;
      }
    public Flowable BindConstructorName(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.ConstructorName, exp));
    return cframe;
      }
    /// <summary>
    /// Pattern for closure 0: the first argument must be a DollarId form with one element (Name),
    /// followed by exactly CompleteName and ContextClassification, joined through continuation 0.
    /// </summary>
    public Flowable MatchDollarIdArgs(Compound exp, Environment env, Globals globals)
      {
      Frame cframe = PairFrame.nil;
    if ((exp!=Compound.nil))
      {
      Flowable x14 = MatchDollarIdFunctor(exp.car, cframe, env, globals);
      return x14.flatmap(new GenericInternalFunction(this, 0, new Object[] { exp.cdr, env, globals }));
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Binds the two trailing arguments; a list of any other length gives the empty stream.
    /// </summary>
    public Flowable BindDollarIdCompleteNameAndContext(Compound exp, Frame cframe, Environment env, Globals globals)
      {
      if (exp.Length()==2)
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.CompleteName, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(MappingSymbols.ContextClassification, exp.car));
    exp = exp.cdr;
    return cframe;
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Accepts only forms with the DollarId functor and binds their single argument.
    /// </summary>
    public Flowable MatchDollarIdFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
      {
      if ((exp=WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarId))!=null) return BindName(((Compound)exp).cdr, cframe, env, globals);
      return KStream.theEmptyStream ;
      
      }
    /// <summary>
    /// Requires a one-element list, bound as Name.
    /// </summary>
    public Flowable BindName(Compound exp, Frame cframe, Environment env, Globals globals)
      {
      if ((exp!=Compound.nil && exp.cdr==Compound.nil))
      {
      cframe = cframe.addBinding(new Binding(MappingSymbols.Name, exp.car));
    return cframe;
      }
      return KStream.theEmptyStream ;
      }
    /// <summary>
    /// Looks up the extensibility map from the handle of the current this symbol's type, Name and
    /// CompleteName; unlike dollar-dot, it does not branch on context.
    /// </summary>
    public Flowable EvalDollarIdMap(Environment env, Globals globals) => env.lookupVariable(MappingSymbols.GetExtensibilityMap).apply(MUtils.the_sexecuting(MappingSymbols.GetHandle,env.lookupVariable(MappingSymbols.GetTypeSymbol).apply(env.lookupVariable(MappingSymbols.ThisSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil))), null, globals);
      /// <summary>
      /// Runs GenericInternalFunction and GenericPromise continuations: arg holds the incoming
      /// frame or value, and state holds the objects captured when the continuation was built.
      /// </summary>
      public override Flowable call(Int32 label, Object[] state, Sexp arg)
        {
        Flowable result = null;
        switch(label)
        {
        case 0 : result = BindDollarIdCompleteNameAndContext((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
        // Labels 1 and 5 evaluate a body once for each matched frame, adjoining it to the
        // closure's own env; they are used when apply receives CallXOperator.
        case 1 : InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = EvalDollarIdMap(InternalFunction.addjoinresult, (Globals)state[0]); break;
        case 2 : result = BindTypeName((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
        case 3 : result = BindRef((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
        case 4 : result = BindDollarDotCompleteNameAndContext((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
        case 5 : InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = EvalDollarDotMap(InternalFunction.addjoinresult, (Globals)state[0]); break;
        case 6 : result = EvalExtensibilityCondition(arg, (Environment)state[0], (Globals)state[1]); break;
        case 7 : result = EvalEqualityCondition(arg, (Environment)state[0], (Globals)state[1]); break;
      }
        return result;
        
        }
      
	/// <summary>
	/// Selects which of the four closures apply runs.
	/// </summary>
	private Int32 closureid = 0 ;
    /// <summary>
    /// The environment goes to the base class; globals is not stored.
    /// </summary>
    public StringPrimitives(Int32 cid, Environment env, Globals globals) : base(env) => closureid = cid;
      /// <summary>
      /// Dispatches on closureid. exp is compared with CallXOperator: for closures 0 and 1 it
      /// chooses between evaluating the first matched frame at once or mapping over every frame,
      /// and on a failed match it decides between the empty stream, the symbol itself, or an
      /// exception.
      /// </summary>
      override public Flowable apply(Compound args, Flowable exp, Globals globals)
      {
      Flowable result = null;
      Flowable result_184 = null;
      switch(closureid)
      {
        // Closures 3 and 2 always evaluate with the first matched frame only.
        case 3 : if (!((result_184=MatchMapHitArgs(args, env, globals))==KStream.theEmptyStream)) result = CountMapHit(env.adjoin((Frame)result_184.getHead()), globals); break; 
        case 2 : if (!((result_184=MatchNotMapArgs(args, env, globals))==KStream.theEmptyStream)) result = EvalIsNotMap(env.adjoin((Frame)result_184.getHead()), globals); break; 
        // With CallXOperator the body runs for each frame through continuation 5; otherwise only
        // the head frame is used.
        case 1 : if (!((result_184=MatchDollarDotArgs(args, env, globals))==KStream.theEmptyStream)) if (exp != MappingSymbols.CallXOperator) result = EvalDollarDotMap(env.adjoin((Frame)result_184.getHead()), globals); else result = result_184.flatmap(new GenericInternalFunction(this, 5, new Object[] { globals })); break; 
        case 0 : if (!((result_184=MatchDollarIdArgs(args, env, globals))==KStream.theEmptyStream)) if (exp != MappingSymbols.CallXOperator) result = EvalDollarIdMap(env.adjoin((Frame)result_184.getHead()), globals); else result = result_184.flatmap(new GenericInternalFunction(this, 1, new Object[] { globals })); break; 
      }
      // On a failed match, CallXOperator gives the empty stream, a SymbolAtom in exp is returned
      // unchanged, and any other exp throws OutOfTheLanguageException.
      if (result_184 == KStream.theEmptyStream) if (exp == MappingSymbols.CallXOperator) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp ; else throw new OutOfTheLanguageException(exp) ;
      return result;
      }
      }
   }
