/*
 * Corrects entries of a symbol table. Each RuleClosure object's closureid picks one of five entry
 * points in apply. Every entry binds its arguments into a frame, adjoins that frame to the
 * captured environment and runs its body. The top-level entry prepares the current external table
 * and Declarations, then runs CorrectSymbolTable. The other entries walk a segment with
 * SegmentIterate, creating a new RuleClosure so that each index comes back through apply. For each
 * element, chains of TryMatch/Match/Bind methods test the term against functor shapes and thread
 * frames through flatmap, interleave and the numbered continuations in call. The first shape that
 * matches decides which correction function runs.
 */
using System;
using Zenletia.Kablok.Runtime.readers;
using Zenletia.Kablok.Runtime.lex;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace PHPTyper
{
  /// <summary>
  /// Intermediate values live as variables in the captured Environment rather than in fields. Each
  /// define or set is forced with forceAllSolutions before a later step looks the variable up.
  /// </summary>
  [Serializable]
  public class RuleClosure: ClosureAtom
  {

    /// <summary>
    /// Branch targets used by the ifinternalfunction objects in ExpandRuleBody. Labels 691 and 693
    /// yield TRUE, 692 yields FALSE, and 694 runs RunQuery in the current environment. Any other
    /// label returns null.
    /// </summary>
    public override Flowable ifmethod (int label, Environment env, Globals globals)
    {
      Flowable ret = null;
      switch (label)
      {
        case 691:
          ret = Globals.TRUE;
          break;
        case 692:
          ret = Globals.FALSE;
          break;
        case 693:
          ret = Globals.TRUE;
          break;
        case 694:
          ret = RunQuery (env, globals);
          break;
      }
      return ret;
    }

    /// <summary>
    /// Entry binding for closureid 3. It succeeds only with exactly two arguments, binding the
    /// first to ContainerPrefix and the second to Name in a fresh frame. Any other count yields the
    /// empty stream, which apply treats as arguments that did not fit.
    /// </summary>
    public Flowable BindPairForm (Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp.Length () == 2)
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.ContainerPrefix, (Flowable) exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding (new Binding (TyperSymbols.Name, (Flowable) exp.car));
        exp = exp.cdr;
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Looks up the key FunctionPrefix+Name in CurrExternalTable through GetHash and tests the
    /// result with IsNull. The first flatmap sends that result through labels 692/691, which yield
    /// FALSE or TRUE. The second flatmap sends the outcome through 694/693, where one branch runs
    /// RunQuery and the other just yields TRUE. Which label a value takes is decided inside
    /// ifinternalfunction.
    /// </summary>
    public Flowable ExpandRuleBody (Environment env, Globals globals)
    {
      return env.lookupVariable (TyperSymbols.IsNull).apply (env.lookupVariable (TyperSymbols.GetHash).apply (
        env.lookupVariable (TyperSymbols.StringAppend).apply (((Sexp) CachedConstants.FunctionPrefix).crossCons (
      env.lookupVariable (TyperSymbols.Name).crossCons ((Compound) Compound.nil)), null, globals).crossCons (
      env.lookupVariable (TyperSymbols.CurrExternalTable).crossCons ((Compound) Compound.nil)), null, globals).crossCons (
      (Compound) Compound.nil), null, globals).flatmap (
      new ifinternalfunction (692, 691, this, env, globals)).flatmap (new ifinternalfunction (694, 693, this, env, globals));
    }

    /// <summary>
    /// Builds the segment of a class's elements and walks it, in this order. ClassType comes from
    /// ToTypeVar over the TypeMarker of Name and TyperProjectScope. LeftSideFrame comes from
    /// GetTypeClassFrame of ClassType after Deref. ClsElementsSeg comes from ToSeg on that frame,
    /// and SegLength from SegmentLength. Elem is defined as nil so that PrepareQuery can set it for
    /// each index.
    /// </summary>
    public Flowable RunQuery (Environment env, Globals globals)
    {
      ((Sexp) env.defineVariable (TyperSymbols.ClassType, 
        env.lookupVariable (TyperSymbols.ToTypeVar).apply (
        env.lookupVariable (TyperSymbols.TypeMarker).apply (
        env.lookupVariable (TyperSymbols.Name).crossCons ((Compound) Compound.nil), null, globals).crossCons (
        env.lookupVariable (TyperSymbols.TyperProjectScope).crossCons ((Compound) Compound.nil)), null, globals)))
        .forceAllSolutions ();
      
      ((Sexp) env.defineVariable (TyperSymbols.LeftSideFrame, env.lookupVariable (TyperSymbols.GetTypeClassFrame).apply (
        MUtils.the_sexecuting (TyperSymbols.Deref, 
        env.lookupVariable (TyperSymbols.ClassType)).apply ((Compound) Compound.nil, 
      null, globals).crossCons ((Compound) Compound.nil), null, globals)))
        .forceAllSolutions ();

      ((Sexp) env.defineVariable (TyperSymbols.ClsElementsSeg, 
        MUtils.the_sexecuting (TyperSymbols.ToSeg, env.lookupVariable (TyperSymbols.LeftSideFrame)).apply (
        (Compound) Compound.nil, null, globals)))
        .forceAllSolutions ();

      ((Sexp) env.defineVariable (TyperSymbols.SegLength, env.lookupVariable (TyperSymbols.SegmentLength).apply (
        env.lookupVariable (TyperSymbols.ClsElementsSeg).crossCons ((Compound) Compound.nil),
        null, globals)))
        .forceAllSolutions ();

      ((Sexp) env.defineVariable (TyperSymbols.Elem, (Flowable) Compound.nil)).forceAllSolutions ();
      
      // SegmentIterate gets a closureid-4 RuleClosure that captures this env, together with
      // IndexBase and SegLength. Each callback binds one index to IAtom and runs ExecuteRule.
      return env.lookupVariable (TyperSymbols.SegmentIterate).apply (new RuleClosure (4, env, globals).crossCons (
        ((Sexp) CachedConstants.IndexBase).crossCons (env.lookupVariable (TyperSymbols.SegLength).crossCons ((Compound) Compound.nil))),
        null,
        globals);
    }

    /// <summary>
    /// Entry binding for closureid 4. Exactly one argument, the index, is bound to IAtom. Nil or
    /// more than one argument gives the empty stream.
    /// </summary>
    public Flowable BindSingleForm(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding(new Binding(TyperSymbols.IAtom, (Flowable)exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Handles one index of ClsElementsSeg by delegating to PrepareQuery.
    /// </summary>
    public Flowable ExecuteRule (Environment env, Globals globals)
    {
      return PrepareQuery (env, globals);
    }

    public Flowable PrepareQuery (Environment env, Globals globals)
    {
      // Elem is set, not defined, so this updates the Elem binding that RunQuery defined in the
      // captured env. The index is shifted by IndexBase before SegmentRef reads it. For example,
      // an index equal to IndexBase reads offset zero, and IndexBase plus 2 reads offset 2.
      env.setVariable (TyperSymbols.Elem, 
        env.lookupVariable (TyperSymbols.SegmentRef).apply (
        env.lookupVariable (TyperSymbols.MinusOp).apply (
        env.lookupVariable (TyperSymbols.IAtom).crossCons (((Sexp) CachedConstants.IndexBase).crossCons ((Compound) Compound.nil)), null, globals).crossCons (
        env.lookupVariable (TyperSymbols.ClsElementsSeg).crossCons ((Compound) Compound.nil)), null, globals)).forceAllSolutions ();
      return EvaluateGoal (env, globals);
    }

    /// <summary>
    /// Classifies the current element by trying two shapes in order. A ListAtom led by
    /// (FunctionMarker f) with at least one more item binds FName and FType. A ListAtom led by
    /// (IdMarker i) with at least one more item binds IdName and IdType. The first shape that
    /// matches corrects the symbol-table entry. Anything else returns nil and leaves the table
    /// untouched.
    /// </summary>
    public Flowable EvaluateGoal (Environment env, Globals globals)
    {
      // Only the first solution of Elem is examined.
      Sexp conteo = env.lookupVariable (TyperSymbols.Elem).getHead ();
      Flowable ___ = null;
      Frame ret_bindings = PairFrame.nil;
      // Function shape. CorrectSymbTableElem gets five values: SymbCatFunc, the key
      // FunctionPrefix+Name+ResultPrefix, FName, FType wrapped by Dynamic, and Name.
      if ((___ = TryMatchList (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        // Only the head frame of the match stream is adjoined, so any further alternative matches
        // are ignored.
        env = env.adjoin ((Frame) ___.getHead ());
        return env.lookupVariable (TyperSymbols.CorrectSymbTableElem).apply (
          env.lookupVariable (TyperSymbols.SymbCatFunc).crossCons (
        env.lookupVariable (TyperSymbols.StringAppend).apply (((Sexp) CachedConstants.FunctionPrefix).crossCons (
        env.lookupVariable (TyperSymbols.Name).crossCons (((Sexp) CachedConstants.ResultPrefix).crossCons ((Compound) Compound.nil))), null, globals).crossCons (
        env.lookupVariable (TyperSymbols.FName).crossCons (
        MUtils.the_sexecuting (TyperSymbols.Dynamic, 
        env.lookupVariable (TyperSymbols.FType)).crossCons (
        env.lookupVariable (TyperSymbols.Name).crossCons ((Compound) Compound.nil))))), 
        null, globals);
      }
      else if ((___ = TryMatchListAtom (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        // Variable shape. This is the same five-value call, but with SymbCatVar, the key
        // IdPrefix+Name+ResultPrefix, IdName and IdType.
        env = env.adjoin ((Frame) ___.getHead ());
        return env.lookupVariable (TyperSymbols.CorrectSymbTableElem).apply (
          env.lookupVariable (TyperSymbols.SymbCatVar).crossCons (
        env.lookupVariable (TyperSymbols.StringAppend).apply (((Sexp) CachedConstants.IdPrefix).crossCons (
        env.lookupVariable (TyperSymbols.Name).crossCons (((Sexp) CachedConstants.ResultPrefix).crossCons ((Compound) Compound.nil))), null, globals).crossCons (
        env.lookupVariable (TyperSymbols.IdName).crossCons (
        MUtils.the_sexecuting (TyperSymbols.Dynamic, 
        env.lookupVariable (TyperSymbols.IdType)).crossCons (
        env.lookupVariable (TyperSymbols.Name).crossCons ((Compound) Compound.nil))))), 
        null, globals);
      }
      else
      {
        ___ = PairFrame.nil;
        // No recognised shape, so nil is returned as the result.
        return Compound.nil;
      }
    }

    /// <summary>
    /// Accepts only a ListAtom and matches its expanded content item by item. Any other term fails
    /// with the empty stream.
    /// </summary>
    public Flowable TryMatchListAtom (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is ListAtom) 
        return MatchListItems (((ListAtom) exp).getExpandedListContent (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Matches the first item against (IdMarker x). For each resulting frame it continues with call
    /// label 7, MatchTailSegment, on the remaining items. An empty list fails.
    /// </summary>
    public Flowable MatchListItems (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {
        Flowable ___ = MatchHeadItem(exp.car, cframe, env, globals);
        return ___.flatmap(new GenericInternalFunction(this, 7, exp.cdr, env, globals));
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// At least one item must follow the IdMarker form. For example, (IdMarker a) alone fails,
    /// while (IdMarker a) b c goes on with the remainder (b c).
    /// </summary>
    public Flowable MatchTailSegment (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
        return BindTailSegment (exp.withEndingAtomToKons (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Never fails: the remainder, after withEndingAtomToKons, becomes IdType.
    /// </summary>
    public Flowable BindTailSegment (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding (new Binding (TyperSymbols.IdType, (Flowable) exp));
      return cframe;
    }

    /// <summary>
    /// A non-null result from wfeFunctorCheckExpression means exp is headed by IdMarker. Its cdr is
    /// the argument list passed to BindHeadItem.
    /// </summary>
    public Flowable MatchHeadItem (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.IdMarker))) != null) 
        return BindHeadItem (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument, which is bound to IdName.
    /// </summary>
    public Flowable BindHeadItem (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.IdName, (Flowable) exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Uses the same ListAtom test as TryMatchListAtom, but the leading item must be a
    /// FunctionMarker form.
    /// </summary>
    public Flowable TryMatchList (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is ListAtom) 
        return MatchListRest (((ListAtom) exp).getExpandedListContent (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// The head must be (FunctionMarker f). Call label 6 then requires the rest and binds it as
    /// FType.
    /// </summary>
    public Flowable MatchListRest (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {
        Flowable ___ = MatchRestItem(exp.car, cframe, env, globals);
        return ___.flatmap(new GenericInternalFunction(this, 6, exp.cdr, env, globals));
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// At least one item must follow the FunctionMarker form, otherwise the match fails.
    /// </summary>
    public Flowable MatchRestSegment (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
        return BindRestSegment (exp.withEndingAtomToKons (), cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Never fails: the remainder, after withEndingAtomToKons, becomes FType.
    /// </summary>
    public Flowable BindRestSegment (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding (new Binding (TyperSymbols.FType, (Flowable) exp));
      return cframe;
    }

    /// <summary>
    /// Accepts only a FunctionMarker-headed form and passes its argument list on.
    /// </summary>
    public Flowable MatchRestItem (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.FunctionMarker))) != null) 
        return BindRestItem (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument, which is bound to FName.
    /// </summary>
    public Flowable BindRestItem (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.FName, (Flowable) exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Handles one index of Declarations by delegating to PrepareAssertion.
    /// </summary>
    public Flowable ExecuteAssertion (Environment env, Globals globals)
    {
      return PrepareAssertion (env, globals);
    }

    public Flowable PrepareAssertion(Environment env, Globals globals)
    {
      // Applies the same IndexBase shift as PrepareQuery. Here it reads the Declarations segment
      // bound by closureid 1 and updates the Elem defined in RunAssertion's env.
      env.setVariable (TyperSymbols.Elem, 
        env.lookupVariable (TyperSymbols.SegmentRef).apply (
        env.lookupVariable (TyperSymbols.MinusOp).apply (
        env.lookupVariable (TyperSymbols.IAtom).crossCons (((Sexp) CachedConstants.IndexBase).crossCons ((Compound) Compound.nil)), null, globals).crossCons (
        env.lookupVariable (TyperSymbols.Declarations).crossCons ((Compound) Compound.nil)), null, globals)).forceAllSolutions ();
      return EvaluateAssertionGoal (env, globals);
    }

    /// <summary>
    /// Wraps the remaining arguments of a ClassKeyword form in a SegmentAtom bound to SAtom. It
    /// never fails, so any number of remaining items is accepted, including none.
    /// </summary>
    public Flowable BindSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      return cframe = cframe.addBinding (new Binding (TyperSymbols.SAtom, 
        (Flowable) (new SegmentAtom (exp, (Compound) Compound.nil))));
    }

    /// <summary>
    /// Binds the whole argument list of the first ArrowKeyword form, as a SegmentAtom, under RAtom.
    /// It never fails.
    /// </summary>
    public Flowable MatchAltSegment (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return BindAltSegment (exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Each Declarations entry must be an EPair form. Any other entry fails here and
    /// EvaluateAssertionGoal returns nil.
    /// </summary>
    public Flowable TryMatchStep (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.EPair))) != null) 
        return BindSteps (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly two arguments: the first is bound to VAtom and the second to TAtom. The
    /// TAtom term is what EvaluateSequence classifies.
    /// </summary>
    public Flowable BindSteps (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp.Length () == 2)
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.VAtom, (Flowable) exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding (new Binding (TyperSymbols.TAtom, (Flowable) exp.car));
        exp = exp.cdr;
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Continuation dispatcher for GenericInternalFunction and GenericPromise. Labels 0, 2, 4, 5, 6
    /// and 7 receive [rest, env, globals] as state and the frame from the previous match as arg,
    /// then match the rest of an argument list. Labels 1 and 3 are deferred alternatives; they take
    /// [term, frame, env, globals] and ignore arg. Other labels return null.
    /// </summary>
    public override Flowable call (int label, Object[] state, Sexp arg)
    {
      Flowable ret = null;
      switch (label)
      {
        case 0:
          ret = MatchGoalFrame ((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
          break;
        case 1:
          ret = TryMatchBody ((Sexp) state [0], (Frame) state [1], (Environment) state [2], (Globals) state [3]);
          break;
        case 2:
          ret = MatchSingleRule ((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
          break;
        case 3:
          ret = TryMatchPattern ((Sexp) state [0], (Frame) state [1], (Environment) state [2], (Globals) state [3]);
          break;
        case 4:
          ret = BindQueryAtom ((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
          break;
        case 5:
          ret = MatchSegmentBody ((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
          break;
        case 6:
          ret = MatchRestSegment ((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
          break;
        case 7:
          ret = MatchTailSegment ((Compound) state [0], (Frame) arg, (Environment) state [1], (Globals) state [2]);
          break;
      }
      return ret;
    }

    /// <summary>
    /// Entry binding for closureid 1. Exactly two arguments are required, bound to ContainerPrefix
    /// and Declarations.
    /// </summary>
    public Flowable BindAssertionPair (Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp.Length () == 2)
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.ContainerPrefix, (Flowable) exp.car));
        exp = exp.cdr;
        cframe = cframe.addBinding (new Binding (TyperSymbols.Declarations, (Flowable) exp.car));
        exp = exp.cdr;
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Walks every Declarations entry with a closureid-2 RuleClosure. SegLength and Elem are
    /// defined in this env so that the per-index closure, which captures it, can set Elem and read
    /// Declarations.
    /// </summary>
    public Flowable RunAssertion (Environment env, Globals globals)
    {
      ((Sexp) env.defineVariable (TyperSymbols.SegLength, env.lookupVariable (TyperSymbols.SegmentLength).apply (
        env.lookupVariable (TyperSymbols.Declarations).crossCons ((Compound) Compound.nil),
        null, globals)))
        .forceAllSolutions ();

      ((Sexp) env.defineVariable (TyperSymbols.Elem, (Flowable) Compound.nil)).forceAllSolutions ();

      // The iteration is forced only for its effect on the symbol table. Its result is dropped and
      // nil is returned.
      env.lookupVariable (TyperSymbols.SegmentIterate).apply (new RuleClosure (2, env, globals).crossCons (
        ((Sexp)CachedConstants.IndexBase).crossCons (env.lookupVariable (TyperSymbols.SegLength).crossCons ((Compound) Compound.nil))), null, globals)
        .forceAllSolutions ();

      return Compound.nil;
    }

    /// <summary>
    /// Entry binding for closureid 2. It uses the same one-argument rule as BindSingleForm, binding
    /// the index to IAtom.
    /// </summary>
    public Flowable BindSingleAssertion(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding(new Binding(TyperSymbols.IAtom, (Flowable)exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Succeeds with the unchanged frame only for an empty argument list. So (ObjectKeyword)
    /// matches, but (ObjectKeyword x) does not.
    /// </summary>
    public Flowable MatchEmptyObject (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) 
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Accepts either (VariantKeyword) or (ObjectKeyword) with no arguments. The Variant match is
    /// tried at once, while the Object match is deferred through GenericPromise label 1. interleave
    /// merges the two, so frames from both alternatives can appear.
    /// </summary>
    public Flowable MatchAssertionItem (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Frame retEnv = cframe;
      Flowable ret = null;
      ret = TryMatchBodyHead (exp, cframe, env, globals);
      Flowable dret = ret;
      return dret.interleave(new GenericPromise(this, 1, exp, retEnv, env, globals));
    }

    /// <summary>
    /// The deferred alternative reached through call label 1.
    /// </summary>
    public Flowable TryMatchBody (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return TryMatchEmptyBody (exp, cframe, env, globals);
    }

    /// <summary>
    /// Accepts only an ObjectKeyword-headed form and checks that its argument list is empty.
    /// </summary>
    public Flowable TryMatchEmptyBody (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.ObjectKeyword))) != null) 
        return CheckEmptyBody (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    public Flowable CheckEmptyBody (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) 
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Uses only the first solution of Elem. An EPair entry is split into VAtom and TAtom and
    /// handed to EvaluateSequence; anything else returns nil.
    /// </summary>
    public Flowable EvaluateAssertionGoal (Environment env, Globals globals)
    {
      Sexp conteo = env.lookupVariable (TyperSymbols.Elem).getHead ();
      Flowable ___ = null;
      Frame ret_bindings = PairFrame.nil;
      
      if ((___ = TryMatchStep (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        env = env.adjoin ((Frame) ___.getHead ());
        return EvaluateSequence (env, globals);
      }
      else
        {
          ___ = PairFrame.nil;
          return Compound.nil;
        }
    }

    /// <summary>
    /// Classifies the TAtom term by trying four shapes in a fixed order and acting on the first
    /// match. (RestKeyword (ArrowKeyword ...) (ArrowKeyword ...)) runs RunNegation. (RestKeyword
    /// (VariantKeyword|ObjectKeyword) (BangKeyword r)) and (RestKeyword (ArrayKeyword
    /// (VariantKeyword|ObjectKeyword)) r) both correct a variable entry. (ClassKeyword (TypeMarker
    /// n) ...) corrects a class entry. The three RestKeyword shapes differ by the functor of their
    /// first argument.
    /// </summary>
    public Flowable EvaluateSequence (Environment env, Globals globals)
    {
      Sexp conteo = env.lookupVariable (TyperSymbols.TAtom).getHead ();
      Flowable ___ = null;
      Frame ret_bindings = PairFrame.nil;

      if ((___ = TryMatchNegated (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        env = env.adjoin ((Frame) ___.getHead ());
        return RunNegation (env, globals);
      }
      else
      if ((___ = TryMatchRule (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        env = env.adjoin ((Frame) ___.getHead ());
        // Variable entry keyed by ContainerPrefix. It passes four values: SymbCatVar,
        // ContainerPrefix, RemoveVal applied to VAtom, and TAtom wrapped by Dynamic.
        return env.lookupVariable (TyperSymbols.CorrectSymbTableElem).apply (
          env.lookupVariable (TyperSymbols.SymbCatVar).crossCons (
        env.lookupVariable (TyperSymbols.ContainerPrefix).crossCons (
        env.lookupVariable (TyperSymbols.RemoveVal).apply (
        env.lookupVariable (TyperSymbols.VAtom).crossCons ((Compound) Compound.nil), null, globals).crossCons (
        MUtils.the_sexecuting (TyperSymbols.Dynamic, 
        env.lookupVariable (TyperSymbols.TAtom)).crossCons ((Compound) Compound.nil)))), 
        null, globals);
      }
      else
      if ((___ = TryMatchGoalChain (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        env = env.adjoin ((Frame) ___.getHead ());
        // Makes the same call as the previous branch; only the shape that matched differs.
        return env.lookupVariable (TyperSymbols.CorrectSymbTableElem).apply (
          env.lookupVariable (TyperSymbols.SymbCatVar).crossCons (
        env.lookupVariable (TyperSymbols.ContainerPrefix).crossCons (
        env.lookupVariable (TyperSymbols.RemoveVal).apply (
        env.lookupVariable (TyperSymbols.VAtom).crossCons ((Compound) Compound.nil), null, globals).crossCons (
        MUtils.the_sexecuting (TyperSymbols.Dynamic, 
        env.lookupVariable (TyperSymbols.TAtom)).crossCons ((Compound) Compound.nil)))), 
        null, globals);
      }
      else
      if ((___ = TryMatchHeadGoal (conteo, ret_bindings, env, globals)) != KStream.theEmptyStream) 
      {
        env = env.adjoin ((Frame) ___.getHead ());
        // Class shape. Name here is the TypeMarker argument just bound, which shadows any outer
        // binding of Name.
        return env.lookupVariable (TyperSymbols.CorrectSymbTableClass).apply (
        env.lookupVariable (TyperSymbols.ContainerPrefix).crossCons (
        env.lookupVariable (TyperSymbols.Name).crossCons (
        (Compound) Compound.nil)), null, globals);
      }
      else
      {
        ___ = PairFrame.nil;
        // No shape matched, so the entry is skipped and nil is returned.
        return Compound.nil;
      }
    }

    /// <summary>
    /// Accepts only a ClassKeyword-headed form.
    /// </summary>
    public Flowable TryMatchHeadGoal (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.ClassKeyword))) != null) 
        return MatchGoalList (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// The first argument must be (TypeMarker n). Call label 5 then wraps the remaining items into
    /// SAtom. An empty argument list fails.
    /// </summary>
    public Flowable MatchGoalList (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {
        Flowable ___ = MatchSegmentHead(exp.car, cframe, env, globals);
        return ___.flatmap(new GenericInternalFunction(this, 5, exp.cdr, env, globals));
      }
      else
        return KStream.theEmptyStream;
    }
    
    public Flowable MatchSegmentBody (Compound exp, Frame cframe, Environment env, Globals globals) => BindSegment (exp, exp, cframe, env, globals);

    /// <summary>
    /// Accepts only a TypeMarker-headed form and passes its argument list on.
    /// </summary>
    public Flowable MatchSegmentHead (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.TypeMarker))) != null) 
        return BindSegmentHead (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument, which is bound to Name.
    /// </summary>
    public Flowable BindSegmentHead (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.Name, (Flowable) exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Accepts only a RestKeyword-headed form and passes its argument list on.
    /// </summary>
    public Flowable TryMatchGoalChain (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.RestKeyword))) != null) 
        return MatchGoalChain (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// The first argument must be an ArrayKeyword form. Call label 4 then requires exactly one more
    /// item, bound to RAtom.
    /// </summary>
    public Flowable MatchGoalChain (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {
        Flowable ___ = TryMatchQuery(exp.car, cframe, env, globals);
        return ___.flatmap(new GenericInternalFunction(this, 4, exp.cdr, env, globals));
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one remaining item, which is bound to RAtom.
    /// </summary>
    public Flowable BindQueryAtom (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.RAtom, (Flowable) exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires an ArrayKeyword form with exactly one argument, which must itself be a no-argument
    /// VariantKeyword or ObjectKeyword form.
    /// </summary>
    public Flowable TryMatchQuery (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.ArrayKeyword))) != null) 
        return MatchQueryPair (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Reached through call label 2 after the first RestKeyword argument matched. The remainder
    /// must be exactly one BangKeyword form.
    /// </summary>
    public Flowable MatchSingleRule (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
        return TryMatchAssertion (exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument, which is passed on to MatchSingleQuery.
    /// </summary>
    public Flowable MatchQueryPair (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
        return MatchSingleQuery (exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Uses the same interleaving as MatchAssertionItem, with call label 3 deferring the
    /// ObjectKeyword alternative.
    /// </summary>
    public Flowable MatchSingleQuery (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Frame retEnv = cframe;

      Flowable ret = null;
      ret = TryMatchTail (exp, cframe, env, globals);
      Flowable dret = ret;
      return dret.interleave(new GenericPromise(this, 3, exp, retEnv, env, globals));
    }

    public Flowable TryMatchPattern (Sexp exp, Frame cframe, Environment env, Globals globals) => TryMatchEmpty (exp, cframe, env, globals);

    /// <summary>
    /// Accepts only a no-argument ObjectKeyword form.
    /// </summary>
    public Flowable TryMatchEmpty (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.ObjectKeyword))) != null) 
        return MatchEmptyObject (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    public Flowable MatchEmptyTail (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) 
        return cframe;
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Accepts only a no-argument VariantKeyword form.
    /// </summary>
    public Flowable TryMatchTail (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.VariantKeyword))) != null) 
        return MatchEmptyTail (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Accepts only a RestKeyword-headed form and passes its argument list on.
    /// </summary>
    public Flowable TryMatchRule (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.RestKeyword))) != null) 
        return MatchRuleChain (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// The first argument must be a no-argument Variant or Object form. Call label 2 then checks
    /// the rest.
    /// </summary>
    public Flowable MatchRuleChain (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {
        Flowable ___ = MatchAssertionItem(exp.car, cframe, env, globals);
        return ___.flatmap(new GenericInternalFunction(this, 2, exp.cdr, env, globals));
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Accepts only a BangKeyword-headed form.
    /// </summary>
    public Flowable TryMatchAssertion (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.BangKeyword))) != null) 
        return BindAssertion (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument, which is bound to RefV.
    /// </summary>
    public Flowable BindAssertion (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
      {
        cframe = cframe.addBinding (new Binding (TyperSymbols.RefV, (Flowable) exp.car));
        return cframe;
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Accepts only a no-argument VariantKeyword form.
    /// </summary>
    public Flowable TryMatchBodyHead (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.VariantKeyword))) != null) 
        return MatchBodyRest (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    public Flowable MatchBodyRest (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) 
        return cframe;
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Sets IsLastTypeArrow to TRUE around a single function-entry correction, so that correction
    /// runs while the flag is TRUE. The call is forced to finish before the flag is set back to
    /// FALSE, and the result of that reset is returned.
    /// </summary>
    public Flowable RunNegation(Environment env, Globals globals)
    {
      env.setVariable(TyperSymbols.IsLastTypeArrow, (Flowable)Globals.TRUE).forceAllSolutions();

      env.lookupVariable(TyperSymbols.CorrectSymbTableElem).apply(env.lookupVariable(TyperSymbols.SymbCatFunc).crossCons(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(env.lookupVariable(TyperSymbols.RemoveVal).apply(env.lookupVariable(TyperSymbols.VAtom).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.Dynamic, env.lookupVariable(TyperSymbols.TAtom)).crossCons((Compound)Compound.nil)))), (Flowable)null, globals).forceAllSolutions();

      return env.setVariable(TyperSymbols.IsLastTypeArrow, (Flowable)Globals.FALSE);
    }

    /// <summary>
    /// Accepts only a RestKeyword-headed form and passes its argument list on.
    /// </summary>
    public Flowable TryMatchNegated (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.RestKeyword))) != null) 
        return MatchNegatedGoals (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Both arguments of RestKeyword must be ArrowKeyword forms. Call label 0 checks that exactly
    /// one follows the first.
    /// </summary>
    public Flowable MatchNegatedGoals (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {
        Flowable ___ = TryMatchHead(exp.car, cframe, env, globals);
        return ___.flatmap(new GenericInternalFunction(this, 0, exp.cdr, env, globals));
      }
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one remaining item, which must be an ArrowKeyword form.
    /// </summary>
    public Flowable MatchGoalFrame (Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) 
        return TryMatchAltItem (exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Accepts only an ArrowKeyword-headed form.
    /// </summary>
    public Flowable TryMatchAltItem (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.ArrowKeyword))) != null) 
        return MatchAltBody (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    public Flowable MatchAltBody (Compound exp, Frame cframe, Environment env, Globals globals) => BindAltBody (exp, exp, cframe, env, globals);

    /// <summary>
    /// Accepts the first ArrowKeyword form and stores its arguments under RAtom.
    /// </summary>
    public Flowable TryMatchHead (Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, (Sexp) (TyperSymbols.ArrowKeyword))) != null) 
        return MatchAltSegment (((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Stores the second ArrowKeyword form's arguments, wrapped in a SegmentAtom, under R1. It
    /// never fails.
    /// </summary>
    public Flowable BindAltBody (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => 
      cframe = cframe.addBinding (new Binding (TyperSymbols.R1, 
        (Flowable) (new SegmentAtom (exp, (Compound) Compound.nil))));

    /// <summary>
    /// Stores the first ArrowKeyword form's arguments, wrapped in a SegmentAtom, under RAtom. It
    /// never fails.
    /// </summary>
    public Flowable BindAltSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding (new Binding (TyperSymbols.RAtom, 
        (Flowable) (new SegmentAtom (exp, (Compound) Compound.nil))));

    /// <summary>
    /// Entry for closureid 0. It sets CurrExternalTable to the Cdr of GetCurrentTable on
    /// ExtSymbTable and registers PhpPrjName through AddSymbol. It then defines Declarations as
    /// FrameOf SymbolWord and runs CorrectSymbolTable in CorrectionMode over it. Finally it returns
    /// RemoveSymbol of PhpPrjName, so the add and the remove surround the correction. Each step is
    /// forced before the next one reads its result.
    /// </summary>
    public Flowable RunTopLevel (Environment env, Globals globals)
    {
      env.setVariable (TyperSymbols.CurrExternalTable, env.lookupVariable (TyperSymbols.Cdr).apply (
      MUtils.the_sexecuting (TyperSymbols.GetCurrentTable, 
        env.lookupVariable (TyperSymbols.ExtSymbTable)).apply (
      (Compound) Compound.nil, null, globals).crossCons ((Compound) Compound.nil), null, globals))
        .forceAllSolutions ();

      env.lookupVariable (TyperSymbols.AddSymbol).apply (
        env.lookupVariable (TyperSymbols.PhpPrjName).crossCons ((Compound) Compound.nil), null, globals)
        .forceAllSolutions ();

      ((Sexp) env.defineVariable (TyperSymbols.Declarations, env.lookupVariable (TyperSymbols.FrameOf).apply (
        env.lookupVariable (TyperSymbols.SymbolWord).crossCons ((Compound) Compound.nil), null, globals)))
        .forceAllSolutions ();

      env.lookupVariable (TyperSymbols.CorrectSymbolTable).apply (
        ((Sexp) CachedConstants.CorrectionMode).crossCons (
      env.lookupVariable (TyperSymbols.Declarations).crossCons ((Compound) Compound.nil)), null, globals)
        .forceAllSolutions ();

      return env.lookupVariable (TyperSymbols.RemoveSymbol).apply (
        env.lookupVariable (TyperSymbols.PhpPrjName).crossCons ((Compound) Compound.nil), null, globals);
    }

    /// <summary>
    /// Selects the entry in apply. 0 is the top-level entry, 1 is the pass over Declarations, 2
    /// handles one declaration, 3 takes a (ContainerPrefix, Name) pair that may lead to RunQuery,
    /// and 4 handles one class element.
    /// </summary>
    private int closureid = 0;

    /// <summary>
    /// The base class captures the environment, which apply later reads as env. globals reaches the
    /// methods through apply's own parameter.
    /// </summary>
    public RuleClosure (int cid, Environment env, Globals globals) : base (env)
    {
      closureid = cid;
    }

    /// <summary>
    /// Binds args for the current closureid into a frame, adjoins the head of that frame to the
    /// captured env and runs the entry. An unknown closureid leaves ___ null, skips the fallback
    /// and returns null.
    /// </summary>
    public override Flowable apply (Compound args, Flowable exp, Globals globals)
    {
      Flowable ret = null;
      Flowable ___ = null;
      switch (closureid)
      {
        case 4:
          ___ = BindSingleForm (args, env, globals);
          if (___ != KStream.theEmptyStream)
            ret = ExecuteRule (env.adjoin ((Frame) ___.getHead ()), globals);
          break;
        case 2:
          ___ = BindSingleAssertion (args, env, globals);
          if (___ != KStream.theEmptyStream)
            ret = ExecuteAssertion (env.adjoin ((Frame) ___.getHead ()), globals);
          break;
        case 3:
          ___ = BindPairForm (args, env, globals);
          if (___ != KStream.theEmptyStream)
            ret = ExpandRuleBody (env.adjoin ((Frame) ___.getHead ()), globals);
          break;
        case 1:
          ___ = BindAssertionPair (args, env, globals);
          if (___ != KStream.theEmptyStream)
            ret = RunAssertion (env.adjoin ((Frame) ___.getHead ()), globals);
          break;
        // This entry takes no arguments. Non-nil args become the empty stream so the fallback
        // below applies.
        case 0:
          if (args == Compound.nil)
          {
            ___ = PairFrame.nil;
            ret = RunTopLevel (env.adjoin ((Frame) ___.getHead ()), globals);
          }
          else
            ___ = KStream.theEmptyStream;
          break;
      }
      // Fallback when the arguments did not fit. If exp is CallXOperator the result is the empty
      // stream, meaning no solutions. A SymbolAtom exp is returned as it is. Any other exp raises
      // OutOfTheLanguageException.
      if (___ == KStream.theEmptyStream)
      {
        if (exp == TyperSymbols.CallXOperator)
          ret = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
          ret = exp;
        else
          throw new OutOfTheLanguageException (exp);
      }
      return ret;
    }
  }
}
