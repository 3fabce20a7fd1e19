/*
 * Matches an argument list against a head symbol in four variants and rebuilds each match through
 * an operator looked up in the environment. apply picks the variant from closureid: 3 is Segment,
 * 2 Root, 1 List and 0 Tail. In each variant the Streams method starts from an empty frame and the
 * Chain method walks the suffixes of the list. The Item and Tagged methods test the first element
 * of each suffix, and the Bind methods extend a frame with SegmentKey, HeadKey, RestSegmentKey and
 * TailSegmentKey. Later matches and per-frame work are wrapped in GenericPromise and
 * GenericInternalFunction objects whose labels lead back into call, and the Build methods turn an
 * adjoined frame into the result.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {

/// <summary>
/// Closure atom that holds one of the four variants. The closureid given at construction fixes
/// which variant apply runs, and labels 0 to 11 of call are the re-entry points for its deferred
/// steps, three per variant.
/// </summary>
[System.SerializableAttribute]
public class PatternClosure2 : Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
  /// <summary>
  /// Entry point of the Segment variant. It starts from PairFrame.nil so each application builds
  /// its bindings from an empty frame, and passes args as both the current suffix and the segment
  /// start, so the first prefix segment starts and ends at the same cell.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentStreams(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    Kablok.Runtime.evaluator.environments.Frame cframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;

    return this.EvaluateSegmentChain(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Searches the suffixes from exp onward for the first element that matches. It returns that
  /// element's frames interleaved with a promise that resumes the search one element later; iseg
  /// stays fixed as the start of every prefix segment. If nothing matches, the loop runs out and
  /// the empty stream is returned.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentChain(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    // rframe keeps the frame without the SegmentKey binding. The search resumed by label 10
    // therefore binds a SegmentAtom of its own instead of stacking a second SegmentKey onto this
    // one.
    Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
    // The segment runs from iseg up to the current suffix and is moved forward by setEnd as the
    // loop advances. A match returns at once, so this object's end is no longer moved after it has
    // been handed out in a frame.
    Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
    // SegmentKey is bound once before the loop, and every element tested in this call sees that
    // same SegmentAtom through cframe.
    cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, segment));
    // The increment runs left to right: exp moves to its cdr, then setEnd receives that new exp,
    // so the segment end always equals the suffix about to be tested. Example: for (a b c) where
    // only b matches, a is tried with an empty segment, then the end moves to (b c) and the
    // segment covers a when b is tried.
    for (; exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
    {
      Kablok.Runtime.evaluator.streams.Flowable result = null;
      // A failed match is recognised only by reference equality with the KStream.theEmptyStream
      // singleton, so every failing path below must return that exact instance.
      if ((result = this.EvaluateSegmentElements(exp,cframe,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
      {
        // state for label 10 holds the matched suffix itself, not its cdr. call takes the cdr, so
        // the resumed search starts just past the element matched here and reuses rframe and iseg.
        return result.interleave(new Kablok.Runtime.utils.GenericPromise(this, 10, new object[] { exp, iseg, rframe, env, globals }));
      }
    }
    // Reached only once exp has become Compound.nil, where EvaluateSegmentElements returns the
    // empty stream. A list with no matching element, or an empty list, therefore yields
    // theEmptyStream.
    return this.EvaluateSegmentElements(exp, cframe, env, globals);
  }

  /// <summary>
  /// Matches the first element of the suffix through EvaluateSegmentItem. For each frame that
  /// produces, label 9 calls BindSegmentFrame, which adds the elements after the match as the tail.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentElements(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }else{
      Kablok.Runtime.evaluator.streams.Flowable result = this.EvaluateSegmentItem((exp.car),cframe,env,globals);
      // exp.cdr is captured in state[0] so that label 9 can bind it as the tail segment; the frame
      // from the item match arrives in call as arg.
      return result.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals }));
    }
  }

  /// <summary>
  /// Reached from label 9 with the frame produced by the item match; exp, the list after the
  /// matched element, is passed as both arguments of BindSegmentRest.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return this.BindSegmentRest(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Adds TailSegmentKey, bound to a SegmentAtom from exp to Compound.nil, and returns the extended
  /// frame itself as the stream element. Example: matching b in (a b c) binds the tail to the
  /// segment that starts at (c).
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// Normalises one element with WfeHelper.wfeCheckExpression. A null result means the element
  /// cannot match and gives the empty stream; any other result goes on as a Compound.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentItem(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    exp = Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp);
    if (exp != null) {
      // The cast expects a non-null result of wfeCheckExpression to be a Compound; any other Sexp
      // would throw InvalidCastException here.
      return this.EvaluateSegmentTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound) exp,cframe,env,globals);
    }else{
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// Accepts the element only when its first item is PatternHeadKey, either directly or as a typed
  /// expression whose getExpression equals it. On success it binds HeadKey to that first item and
  /// RestSegmentKey to the items after it. Example: for (P x y), with P being the key, HeadKey
  /// becomes P and the rest segment starts at (x y).
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
    {
      // Rejection needs both tests to fail. The second test applies only when typedExpressionp is
      // true, so getExpression is called only on typed expressions.
      if ((!(exp.car.equalp(Symbols3.PatternHeadKey))
       && (!(exp.car.typedExpressionp
              ()
       && exp.car.getExpression().equalp(Symbols3.PatternHeadKey))))) {
        return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      // HeadKey keeps exp.car as it stands, typed wrapper included. BuildSegmentResult later looks
      // up this value and calls apply on it with the rest segment.
      cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    } else {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    // After the cdr step, exp is the list of arguments that follow the head.
    return this.BindSegmentTagRest(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Adds RestSegmentKey, bound to a SegmentAtom from exp to Compound.nil, and returns the frame.
  /// The flatmap in EvaluateSegmentElements then passes this frame to label 9.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindSegmentTagRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// Rebuilds the matched list from the bindings visible in env. env must therefore come from
  /// env.adjoin of a frame that holds SegmentKey, HeadKey, RestSegmentKey and TailSegmentKey, or
  /// the lookups fail.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BuildSegmentResult(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    // From the inside out: the value of HeadKey is applied to RestSegmentKey crossAppended with
    // nil, and crossCons is called on that with nil. The result goes to ConcatFunction, crossCons
    // joins its outcome with TailSegmentKey crossAppended with nil, and SegmentKey is
    // crossAppended with all of that. SegmentOperatorKey's value is applied to the whole, and
    // every apply gets null as its second argument.
    return ((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.SegmentOperatorKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.SegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.ConcatFunction).apply(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.HeadKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals));
  }

  /// <summary>
  /// Root counterpart of EvaluateSegmentStreams, with the same empty starting frame and the same
  /// walk, using labels 6 to 8 instead of 9 to 11.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateRootStreams(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    Kablok.Runtime.evaluator.environments.Frame cframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;

    return this.EvaluateRootChain(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Same suffix search as EvaluateSegmentChain. A match is interleaved with a promise for label 7,
  /// which resumes at the cdr of the matched suffix with rframe and the same iseg.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateRootChain(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    // rframe lacks SegmentKey, so each resumed search binds its own segment.
    Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
    Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, segment));
    // exp advances before setEnd reads it, keeping the segment end equal to the suffix being
    // tested.
    for (; exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
    {
      Kablok.Runtime.evaluator.streams.Flowable result = null;
      // Failure is recognised only by reference to KStream.theEmptyStream.
      if ((result = this.EvaluateRootElements(exp,cframe,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
      {
        return result.interleave(new Kablok.Runtime.utils.GenericPromise(this, 7, new object[] { exp, iseg, rframe, env, globals }));
      }
    }
    // Only reached with exp at Compound.nil, so this returns the empty stream.
    return this.EvaluateRootElements(exp, cframe, env, globals);
  }

  /// <summary>
  /// Matches the suffix's first element through EvaluateRootItem and flatmaps label 6 over the
  /// frames, carrying exp.cdr as the start of the tail.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateRootElements(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }else{
      Kablok.Runtime.evaluator.streams.Flowable result = this.EvaluateRootItem((exp.car),cframe,env,globals);
      return result.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
    }
  }

  /// <summary>
  /// Label 6 entry point: the frame that call received as arg arrives here as cframe.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindRootFrame(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return this.BindRootRest(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds TailSegmentKey to the elements after the matched one and returns the frame as the stream
  /// element.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindRootRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// A null result from wfeCheckExpression yields the empty stream; any other result must be a
  /// Compound for the cast.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateRootItem(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    exp = Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp);
    if (exp != null) {
      return this.EvaluateRootTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound) exp,cframe,env,globals);
    }else{
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// Uses the same PatternHeadKey test as the Segment variant. Segment, Root and List therefore
  /// accept the same elements and differ only in the operator their Build method applies.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateRootTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
    {
      if ((!(exp.car.equalp(Symbols3.PatternHeadKey))
       && (!(exp.car.typedExpressionp
              ()
       && exp.car.getExpression().equalp(Symbols3.PatternHeadKey))))) {
        return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      // HeadKey is bound to the head as found, typed wrapper included.
      cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    } else {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    return this.BindRootTagRest(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Binds RestSegmentKey to the arguments after the head.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindRootTagRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// Same construction as BuildSegmentResult, with RootOperatorKey as the outer operator.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BuildRootResult(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return ((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.RootOperatorKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.SegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.ConcatFunction).apply(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.HeadKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals));
  }

  /// <summary>
  /// List counterpart of the entry point, using labels 3 to 5.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateListStreams(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    Kablok.Runtime.evaluator.environments.Frame cframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;

    return this.EvaluateListChain(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Same suffix search; the promise for label 4 resumes past the matched element with rframe and
  /// iseg.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateListChain(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    // Same reason as in the other variants: rframe lacks SegmentKey so a resumed search binds its
    // own segment.
    Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
    Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, segment));
    for (; exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
    {
      Kablok.Runtime.evaluator.streams.Flowable result = null;
      // Only the exact KStream.theEmptyStream instance counts as no match.
      if ((result = this.EvaluateListElements(exp,cframe,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
      {
        return result.interleave(new Kablok.Runtime.utils.GenericPromise(this, 4, new object[] { exp, iseg, rframe, env, globals }));
      }
    }
    // exp is Compound.nil here, so the result is the empty stream.
    return this.EvaluateListElements(exp, cframe, env, globals);
  }

  /// <summary>
  /// Matches the first element through EvaluateListItem and flatmaps label 3 over the frames, with
  /// exp.cdr as the tail start.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateListElements(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }else{
      Kablok.Runtime.evaluator.streams.Flowable result = this.EvaluateListItem((exp.car),cframe,env,globals);
      return result.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
    }
  }

  public Kablok.Runtime.evaluator.streams.Flowable BindListFrame(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return this.BindListRest(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds TailSegmentKey to everything after the matched element and returns the frame.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindListRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// A null result from wfeCheckExpression gives the empty stream; any other result is cast to
  /// Compound.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateListItem(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    exp = Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp);
    if (exp != null) {
      return this.EvaluateListTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound) exp,cframe,env,globals);
    }else{
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// Same PatternHeadKey test as the Segment and Root variants; HeadKey and RestSegmentKey are
  /// bound the same way.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateListTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
    {
      if ((!(exp.car.equalp(Symbols3.PatternHeadKey))
       && (!(exp.car.typedExpressionp
              ()
       && exp.car.getExpression().equalp(Symbols3.PatternHeadKey))))) {
        return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    } else {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    return this.BindListTagRest(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Binds RestSegmentKey to the arguments after the head and returns the frame.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindListTagRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// Same construction as the other Build methods, with SeparatorKey as the outer operator.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BuildListResult(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return ((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.SeparatorKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.SegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.ConcatFunction).apply(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.HeadKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals));
  }

  /// <summary>
  /// Tail counterpart of the entry point, using labels 0 to 2.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateTailStreams(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    Kablok.Runtime.evaluator.environments.Frame cframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;

    return this.EvaluateTailChain(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Same suffix search; the promise for label 1 resumes one element past the match with rframe and
  /// iseg.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateTailChain(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    Kablok.Runtime.evaluator.environments.Frame rframe = cframe;
    Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.SegmentKey, segment));
    for (; exp!=Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
    {
      Kablok.Runtime.evaluator.streams.Flowable result = null;
      // Only the exact KStream.theEmptyStream instance counts as no match.
      if ((result = this.EvaluateTailElements(exp,cframe,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
      {
        return result.interleave(new Kablok.Runtime.utils.GenericPromise(this, 1, new object[] { exp, iseg, rframe, env, globals }));
      }
    }
    return this.EvaluateTailElements(exp, cframe, env, globals);
  }

  /// <summary>
  /// Matches the first element through EvaluateTailItem and flatmaps label 0 over the frames,
  /// carrying exp.cdr.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateTailElements(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }else{
      Kablok.Runtime.evaluator.streams.Flowable result = this.EvaluateTailItem((exp.car),cframe,env,globals);
      return result.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
    }
  }

  public Kablok.Runtime.evaluator.streams.Flowable BindTailFrame(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return this.BindTailRest(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds TailSegmentKey to everything after the matched element and returns the frame.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindTailRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.TailSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// A null result from wfeCheckExpression gives the empty stream; any other result is cast to
  /// Compound.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateTailItem(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    exp = Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp);
    if (exp != null) {
      return this.EvaluateTailTagged((Kablok.Runtime.parser.sexpressions.compounds.Compound) exp,cframe,env,globals);
    }else{
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// The only variant that tests for TailHeadKey instead of PatternHeadKey; the bindings it adds
  /// follow the same pattern as the others.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable EvaluateTailTagged(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
    {
      // Accepts TailHeadKey directly or as the expression inside a typed expression; getExpression
      // is reached only when typedExpressionp is true.
      if ((!(exp.car.equalp(Symbols3.TailHeadKey))
       && (!(exp.car.typedExpressionp
              ()
       && exp.car.getExpression().equalp(Symbols3.TailHeadKey))))) {
        return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    } else {
      return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    return this.BindTailTagRest(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Binds RestSegmentKey to the arguments after the head and returns the frame.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BindTailTagRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals)
  {
    return cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(Symbols3.RestSegmentKey, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
  }

  /// <summary>
  /// Same construction as the other Build methods, with TailOperatorKey as the outer operator.
  /// </summary>
  public Kablok.Runtime.evaluator.streams.Flowable BuildTailResult(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
    return ((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.TailOperatorKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.SegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.ConcatFunction).apply(((Kablok.Runtime.evaluator.streams.Flowable)((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.HeadKey).apply(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals)).crossCons(((Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Kablok.Runtime.evaluator.streams.Flowable)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Kablok.Runtime.evaluator.streams.Flowable)null), globals));
  }

  /// <summary>
  /// Re-entry point for the deferred steps. label picks the step, state holds the arguments
  /// captured when the promise or function was created, and arg is the stream element being
  /// processed. The labels come in threes per variant (bind tail frame, resume chain, build
  /// result): 0 to 2 are Tail, 3 to 5 List, 6 to 8 Root and 9 to 11 Segment. A label outside 0 to
  /// 11 matches no case and returns null.
  /// </summary>
  public override Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Kablok.Runtime.parser.sexpressions.Sexp arg)
  {
    Kablok.Runtime.evaluator.streams.Flowable result = null;
    switch (label)
    {
      case 0:
      // state is { exp.cdr, env, globals } as packed in EvaluateTailElements; arg is the frame
      // from the item match and is cast to Frame.
      result = this.BindTailFrame((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],(Kablok.Runtime.evaluator.environments.Frame) arg,(Kablok.Runtime.evaluator.environments.Environment) state[1],(Kablok.Runtime.evaluator.Globals) state[2]);
      break;
      case 1:
      // state is { matched suffix, iseg, rframe, env, globals } from EvaluateTailChain. Taking the
      // cdr here makes the search continue after the matched element; arg plays no part in this
      // step.
      result = this.EvaluateTailChain(((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],(Kablok.Runtime.evaluator.environments.Frame) state[2],(Kablok.Runtime.evaluator.environments.Environment) state[3],(Kablok.Runtime.evaluator.Globals) state[4]);
      break;
      case 2:
      // The frame is taken from arg.getHead() and adjoined to the closure's own env field, not to
      // an environment from state. The result is held in the static InternalFunction.addjoinresult
      // on its way to BuildTailResult, and state[0] is the globals packed in apply.
      Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
      result = this.BuildTailResult(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals) state[0]);
      break;
      case 3:
      // Same as label 0, for the List variant.
      result = this.BindListFrame((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],(Kablok.Runtime.evaluator.environments.Frame) arg,(Kablok.Runtime.evaluator.environments.Environment) state[1],(Kablok.Runtime.evaluator.Globals) state[2]);
      break;
      case 4:
      // Same as label 1: resumes the List search after the matched element.
      result = this.EvaluateListChain(((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],(Kablok.Runtime.evaluator.environments.Frame) state[2],(Kablok.Runtime.evaluator.environments.Environment) state[3],(Kablok.Runtime.evaluator.Globals) state[4]);
      break;
      case 5:
      // Same as label 2: adjoins the frame from arg.getHead() to env and builds the List result.
      Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
      result = this.BuildListResult(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals) state[0]);
      break;
      case 6:
      // Same as label 0, for the Root variant.
      result = this.BindRootFrame((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],(Kablok.Runtime.evaluator.environments.Frame) arg,(Kablok.Runtime.evaluator.environments.Environment) state[1],(Kablok.Runtime.evaluator.Globals) state[2]);
      break;
      case 7:
      // Resumes the Root search after the matched element.
      result = this.EvaluateRootChain(((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],(Kablok.Runtime.evaluator.environments.Frame) state[2],(Kablok.Runtime.evaluator.environments.Environment) state[3],(Kablok.Runtime.evaluator.Globals) state[4]);
      break;
      case 8:
      // Adjoins the frame from arg.getHead() to env and builds the Root result.
      Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
      result = this.BuildRootResult(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals) state[0]);
      break;
      case 9:
      // Same as label 0, for the Segment variant.
      result = this.BindSegmentFrame((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0],(Kablok.Runtime.evaluator.environments.Frame) arg,(Kablok.Runtime.evaluator.environments.Environment) state[1],(Kablok.Runtime.evaluator.Globals) state[2]);
      break;
      case 10:
      // Resumes the Segment search after the matched element.
      result = this.EvaluateSegmentChain(((Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr,(Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1],(Kablok.Runtime.evaluator.environments.Frame) state[2],(Kablok.Runtime.evaluator.environments.Environment) state[3],(Kablok.Runtime.evaluator.Globals) state[4]);
      break;
      case 11:
      // Adjoins the frame from arg.getHead() to env and builds the Segment result.
      Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
      result = this.BuildSegmentResult(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Kablok.Runtime.evaluator.Globals) state[0]);
      break;
    }
    return result;
  }

  /// <summary>
  /// Selects the variant in apply; the constructor sets it from cid.
  /// </summary>
  private int closureid = 0;
  /// <summary>
  /// env goes to the ClosureAtom base, and that is the environment apply and call later adjoin
  /// match frames to.
  /// </summary>
  public PatternClosure2(int cid, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) : base(env){
    closureid = cid;
  }

  /// <summary>
  /// Runs the variant chosen by closureid on args. exp acts as a mode flag and as a fallback:
  /// compared by reference with Symbols3.TerminatorKey, it decides whether only the first match or
  /// every match is rebuilt, and what is returned when nothing matches.
  /// </summary>
  public override Kablok.Runtime.evaluator.streams.Flowable apply(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Kablok.Runtime.evaluator.streams.Flowable exp, Kablok.Runtime.evaluator.Globals globals)
  {
    Kablok.Runtime.evaluator.streams.Flowable result = null;
    Kablok.Runtime.evaluator.streams.Flowable temp = null;
    // Cases 3, 2, 1 and 0 select Segment, Root, List and Tail. Any other closureid leaves temp and
    // result null, skips the no-match branch and returns null.
    switch (closureid)
    {
      case 3:
      {
        // temp is the stream of match frames; an empty result is detected by reference to the
        // singleton.
        if ((temp = this.EvaluateSegmentStreams(args,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          // When exp is not the terminator, only the first frame, temp.getHead(), is adjoined and
          // rebuilt, giving a single result even if later matches exist.
          if (exp != Symbols3.TerminatorKey) {
            result = this.BuildSegmentResult(env.adjoin((Kablok.Runtime.evaluator.environments.Frame) temp.getHead()),globals);
          }else{
            // When exp is the terminator, label 11 is flatmapped over temp so every match frame is
            // adjoined and rebuilt, with globals carried in state[0].
            result = temp.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[] { globals }));
          }
        }
      }
      break;
      case 2:
      {
        if ((temp = this.EvaluateRootStreams(args,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          // Not the terminator: only the first Root match is rebuilt.
          if (exp != Symbols3.TerminatorKey) {
            result = this.BuildRootResult(env.adjoin((Kablok.Runtime.evaluator.environments.Frame) temp.getHead()),globals);
          }else{
            // Terminator: label 8 rebuilds every Root match.
            result = temp.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] { globals }));
          }
        }
      }
      break;
      case 1:
      {
        if ((temp = this.EvaluateListStreams(args,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          // Not the terminator: only the first List match is rebuilt.
          if (exp != Symbols3.TerminatorKey) {
            result = this.BuildListResult(env.adjoin((Kablok.Runtime.evaluator.environments.Frame) temp.getHead()),globals);
          }else{
            // Terminator: label 5 rebuilds every List match.
            result = temp.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] { globals }));
          }
        }
      }
      break;
      case 0:
      {
        if ((temp = this.EvaluateTailStreams(args,env,globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          // Not the terminator: only the first Tail match is rebuilt.
          if (exp != Symbols3.TerminatorKey) {
            result = this.BuildTailResult(env.adjoin((Kablok.Runtime.evaluator.environments.Frame) temp.getHead()),globals);
          }else{
            // Terminator: label 2 rebuilds every Tail match.
            result = temp.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals }));
          }
        }
      }
      break;
    }
    // No element matched. Example: with closureid 1 and no element headed by PatternHeadKey, a
    // terminator exp gives the empty stream, a SymbolAtom exp is returned unchanged, and any other
    // exp throws OutOfTheLanguageException carrying exp.
    if (temp==Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
      if (exp==Symbols3.TerminatorKey) {
        result = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }else{
        // A symbol passed as exp becomes the result itself, so a call that finds no match hands
        // back that symbol.
        if (exp is Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
          result = exp;
        }else{
          throw new Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
        }
      }
    }
    return result;
  }
}

}
