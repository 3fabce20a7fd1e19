/*
 * Matches pattern expressions using nested helpers. Each helper takes an expression and a frame of
 * bindings and returns a stream: the extended frame on success, or KStream.theEmptyStream on
 * failure. Functor checks through WfeHelper.wfeFunctorCheckExpression accept an expression only
 * when it is headed by the expected symbol, and then pass on its argument list. List walkers match
 * the first element and chain the rest through flatmap continuations, which this object dispatches
 * by number; interleave with numbered promises adds alternative matches lazily. ResolveBindings
 * and ComposeClosureStream read the resulting bindings back from the environment and apply
 * environment-bound functions to lists built with crossCons and crossAppend.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq
{
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

  public partial class MatchClosure : ClosureAtom
  {
  /// <summary>
  /// Ends a match path by binding Symbols.m38340 to the whole expression. The resulting frame is
  /// returned directly as a one-result stream.
  /// </summary>
  public Flowable BindArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    {
      cframe = cframe.addBinding(new Binding(Symbols.m38340, (Flowable)exp));
      return (Flowable)cframe;
    }
  }

  /// <summary>
  /// Succeeds only on a list of exactly two elements. The first is bound to Symbols.z138341 and the
  /// second must pass EvaluateFunctorArgs. For (a b), a is bound and b is checked; nil, (a) and (a
  /// b c) all yield the empty stream.
  /// </summary>
  public Flowable BindPairedArguments(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    if (exp != Compound.nil)
    {
      cframe = cframe.addBinding(new Binding(Symbols.z138341, (Flowable)exp.car));
      exp = exp.cdr;
    }
    else
    {
      return KStream.theEmptyStream;
    }
    // The first element is already consumed here, so this demands exactly one element after it.
    if (exp != Compound.nil && exp.cdr == Compound.nil)
    {
      return this.EvaluateFunctorArgs(exp.car, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateFunctorArgs(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    // The expression must be headed by Symbols.m38342; only its argument list goes on to
    // EvaluateHeadThenRest.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m38342)) != null)
    {
      return this.EvaluateHeadThenRest(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateHeadThenRest(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    if (exp != Compound.nil)
    {
      // The first argument is matched as a body functor, and each frame it yields is handed to
      // continuation 11 together with the remaining arguments. An empty argument list fails rather
      // than succeeding with no bindings.
      Flowable _tmp203 = this.EvaluateFunctorBody(exp.car, cframe, env, globals);
      return _tmp203.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 11, new object[]{exp.cdr, env, globals}));
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    // The segment starts at the current position, so exp serves both as the segment start and as
    // the position to scan from.
    return this.BindSegment(exp, exp, cframe, env, globals);
  }

  public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
    {
      // Binds Symbols.z138345 to a segment holding everything from exp to the end of the list.
      cframe = cframe.addBinding(new Binding(Symbols.z138345, (Flowable)new SegmentAtom(exp, Compound.nil)));
      return (Flowable)cframe;
    }
  }

  public Flowable EvaluateFunctorBody(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m37964)) != null)
    {
      return this.EvaluateBodyList(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// Starts the segment search with the segment beginning and ending at the first element, which
  /// means it is initially empty.
  /// </summary>
  public Flowable EvaluateBodyList(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    return this.InterleaveSequence(exp, exp, cframe, env, globals);
  }

  public Flowable InterleaveSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
    // The frame from before the segment binding is kept, so the promise below can resume from it.
    Frame _tmp204 = cframe;
    Flowable item = null;
    // The segment runs from iseg up to, but not including, exp. The frame holds this same atom, so
    // setEnd in the loop step widens the bound segment as the scan moves.
    SegmentAtom sega = (SegmentAtom)new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(Symbols.z138343, (Flowable)sega));
    // In the loop step exp advances first and setEnd then receives the new position. For (x y z),
    // the segment grows from empty to (x), then (x y), and so on.
    for (;exp != Compound.nil;
    exp = exp.cdr, sega.setEnd(exp))
    {
      // Stops at the first split whose remaining elements match. That split's results come first,
      // and the promise carries the current position, the segment start and the earlier frame for
      // the further alternatives.
      if ((item = this.EvaluateEachThenFlatten(exp, cframe, env, globals)) != KStream.theEmptyStream)
      {
        Flowable _tmp205 = item;
        return _tmp205.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 10, new object[]{exp, iseg, _tmp204, env, globals}));
      }
    }
    // Reached only after exp has become nil, where EvaluateEachThenFlatten yields the empty
    // stream.
    return this.EvaluateEachThenFlatten(exp, cframe, env, globals);
  }

  public Flowable EvaluateEachThenFlatten(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    // Matches the list element by element: the head through EvaluateFirstThenFlatten, and the rest
    // through continuation 9 for each frame produced. A nil list yields no results.
    if (exp != Compound.nil)
    {
      Flowable _tmp206 = this.EvaluateFirstThenFlatten(exp.car, cframe, env, globals);
      return _tmp206.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 9, new object[]{exp.cdr, env, globals}));
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateRestSegment(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    return this.BindRestSegment(exp, exp, cframe, env, globals);
  }

  public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
    {
      // Binds Symbols.m38344 to the segment from exp to the end of the list.
      cframe = cframe.addBinding(new Binding(Symbols.m38344, (Flowable)new SegmentAtom(exp, Compound.nil)));
      return (Flowable)cframe;
    }
  }

  public Flowable EvaluateFirstThenFlatten(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    Flowable _tmp207 = null;
    // Collects every alternative match of the single element, then passes each resulting frame,
    // with the element itself, to continuation 8.
    _tmp207 = this.InterleaveSingle(exp, cframe, env, globals);
    Flowable _tmp208 = _tmp207;
    return _tmp208.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 8, new object[]{exp, env, globals}));
  }

  public Flowable BindSelf(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    {
      // Binds Symbols.z138265 to the element as it stands.
      cframe = cframe.addBinding(new Binding(Symbols.z138265, (Flowable)exp));
      return (Flowable)cframe;
    }
  }

  public Flowable InterleaveSingle(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    Frame _tmp209 = cframe;
    Flowable item = null;
    // Results from the head-functor pattern come first. Promise 7 receives the element and the
    // unbound frame, so it can supply further alternatives lazily.
    item = this.EvaluateFunctorHead(exp, cframe, env, globals);
    Flowable _tmp210 = item;
    return _tmp210.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 7, new object[]{exp, _tmp209, env, globals}));
  }

  /// <summary>
  /// Delegates unchanged to the Symbols.m38290 functor check.
  /// </summary>
  public Flowable EvaluateAlternate(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    return this.EvaluateFunctorPass(exp, cframe, env, globals);
  }

  /// <summary>
  /// Delegates unchanged to the Symbols.m38298 functor check.
  /// </summary>
  public Flowable EvaluateViaLookup(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    return this.EvaluateFunctorRest(exp, cframe, env, globals);
  }

  public Flowable EvaluateFunctorPass(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    // The expression must be headed by Symbols.m38290; its argument list is then bound as a tail
    // segment.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m38290)) != null)
    {
      return this.EvaluateTailPass(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateTailPass(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    return this.BindTailSegment(exp, exp, cframe, env, globals);
  }

  public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
    {
      // Binds Symbols.m38366 to all of the remaining arguments as one segment.
      cframe = cframe.addBinding(new Binding(Symbols.m38366, (Flowable)new SegmentAtom(exp, Compound.nil)));
      return (Flowable)cframe;
    }
  }

  public Flowable EvaluateFunctorRest(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    // The expression must be headed by Symbols.m38298; its argument list is then bound as a rest
    // segment.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m38298)) != null)
    {
      return this.EvaluateRestPass(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateRestPass(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    return this.BindRestTail(exp, exp, cframe, env, globals);
  }

  public Flowable BindRestTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
    {
      // Binds Symbols.z137965 to the remaining arguments, the same symbol that BindHeadSegment2
      // fills.
      cframe = cframe.addBinding(new Binding(Symbols.z137965, (Flowable)new SegmentAtom(exp, Compound.nil)));
      return (Flowable)cframe;
    }
  }

  public Flowable EvaluateFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    // The expression must be headed by Symbols.m38272; its arguments are captured under
    // Symbols.z137965.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m38272)) != null)
    {
      return this.EvaluateHeadPass(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateHeadPass(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    return this.BindHeadSegment2(exp, exp, cframe, env, globals);
  }

  public Flowable BindHeadSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
  {
    {
      cframe = cframe.addBinding(new Binding(Symbols.z137965, (Flowable)new SegmentAtom(exp, Compound.nil)));
      return (Flowable)cframe;
    }
  }

  public Flowable ComposeClosureStream(Environment env, Globals globals)
  {
    // Assembles a result by applying the function bound to Symbols.m38156 to a nested list. Inside
    // that list, the ResolveBindings output is joined with values read from bindings that the
    // matchers in this class set up, such as the segments under Symbols.z138343 and
    // Symbols.m38344. The binding under Symbols.z138341 is mapped through an ifinternalfunction
    // before it is joined in.
    return env.lookupVariable(Symbols.m38156).apply(this.ResolveBindings(env, globals).crossAppend(env.lookupVariable(Symbols.z138339).apply(env.lookupVariable(Symbols.z137707).crossAppend(env.lookupVariable(Symbols.z138341).flatmap((InternalFunction)new ifinternalfunction(2428, 2427, this, env, globals)).crossAppend(env.lookupVariable(Symbols.m38342).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z138343).crossAppend(env.lookupVariable(Symbols.m38344).crossAppend((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.z138345).crossAppend((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.m38346).crossAppend((Flowable)Compound.nil))), null, globals);
  }

  public Flowable ResolveBindings(Environment env, Globals globals)
  {
    // Builds the expression to classify by applying the function bound to Symbols.z138263 to the
    // values of Symbols.m38264 and Symbols.z138265, and keeps only the head of the result.
    Sexp same = env.lookupVariable(Symbols.z138263).apply(env.lookupVariable(Symbols.m38264).crossCons(env.lookupVariable(Symbols.z138265).crossCons((Flowable)Compound.nil)), null, globals).getHead();
    Flowable stream = null;
    Frame frame = PairFrame.nil;
    // Three patterns are tried in order, each against an empty frame. The first that yields
    // anything wins, and only its first frame is adjoined to the environment, so later lookups see
    // its bindings.
    if ((stream = this.MatchFunctorAlternative(same, frame, env, globals)) != KStream.theEmptyStream)
    {
      env = env.adjoin((Frame)stream.getHead());
      Flowable _tmp211 = env.lookupVariable(Symbols.m37998);
      Flowable _tmp212 = env.lookupVariable(Symbols.m38282);
      Flowable _tmp213 = env.lookupVariable(Symbols.m38290);
      Compound _tmp214;
      // The one-element list is built once from ResourceStrings.z138291 and cached in
      // ResourceStrings.m38292 for later calls.
      if (ResourceStrings.m38292 != null)
      {
        _tmp214 = ResourceStrings.m38292;
      }
      else
      {
        _tmp214 = new Compound(ResourceStrings.z138291, Compound.nil);
        ResourceStrings.m38292 = _tmp214;
      }
      // Combines the Symbols.m38282 value with the result of the Symbols.m38290 function applied
      // to the cached list, and with the Symbols.m38272 form of the Symbols.z138269 and
      // Symbols.z137965 values.
      return _tmp211.apply(_tmp212.crossAppend(_tmp213.apply(_tmp214, null, globals).crossCons(env.lookupVariable(Symbols.m38272).apply(env.lookupVariable(Symbols.z138269).crossAppend(env.lookupVariable(Symbols.z137965).crossAppend((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil))), null, globals);
    }
    else
    {
      if ((stream = this.MatchFunctorSequence(same, frame, env, globals)) != KStream.theEmptyStream)
      {
        env = env.adjoin((Frame)stream.getHead());
        // For a sequence or optional match, the value of Symbols.m38264 is returned as looked up
        // in the extended environment.
        return env.lookupVariable(Symbols.m38264);
      }
      else
      {
        if ((stream = this.EvaluateOptionalFunctor(same, frame, env, globals)) != KStream.theEmptyStream)
        {
          env = env.adjoin((Frame)stream.getHead());
          return env.lookupVariable(Symbols.m38264);
        }
        else
        {
          // When no pattern matches, the environment is adjoined from the head of PairFrame.nil.
          // The result then joins the values of Symbols.m38264 and Symbols.z138265 through the
          // Symbols.m37998 function.
          stream = PairFrame.nil;
          env = env.adjoin((Frame)stream.getHead());
          return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38264).crossAppend(env.lookupVariable(Symbols.z138265).crossCons((Flowable)Compound.nil)), null, globals);
        }
      }
    }
  }

  public Flowable EvaluateOptionalFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    // Uses the same head symbol that built the expression in ResolveBindings, so this branch can
    // match only when that application still yields a form with this head.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.z138263)) != null)
    {
      return this.EvaluateOptionalList(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateOptionalList(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    // The first argument is matched with MatchSegmentAtom, and the rest goes to continuation 5 for
    // each frame produced.
    if (exp != Compound.nil)
    {
      Flowable _tmp215 = this.MatchSegmentAtom(exp.car, cframe, env, globals);
      return _tmp215.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 5, new object[]{exp.cdr, env, globals}));
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
  {
    // Requires exactly one element: nil and lists of two or more elements fail.
    if (exp != Compound.nil && exp.cdr == Compound.nil)
    {
      return this.EvaluateSingleFunctor(exp.car, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }

  public Flowable EvaluateSingleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    // The element must be headed by Symbols.m38290; its arguments are then passed to
    // MatchSegmentEntry.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m38290)) != null)
    {
      return this.MatchSegmentEntry(((Compound)exp).cdr, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
  }
  }
}
