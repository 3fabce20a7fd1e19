/*
 * Rewrites an argument list by searching it for an element whose head is the Symbols3.m23476
 * symbol, then building a new call from the split parts. One of four copies of the same pipeline
 * runs, chosen by the closure id: a Root method starts from an empty frame, a Segments method
 * walks every split point, a Tail method matches the element there, and a Build method assembles
 * the result. Each match yields a frame binding SegmentKey (elements before the match), HeadKey,
 * RestSegmentKey (the matched element's remaining items) and TailSegmentKey (elements after the
 * match). Lazy steps come back through call, whose integer labels must agree with the state arrays
 * built here.
 */
using System;

using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
/// <summary>
/// A closure atom whose four query families share one dispatch; apply picks the family and call
/// resumes deferred steps by label.
/// </summary>
[Serializable]
public class JoinClosure : ClosureAtom

{
  /// <summary>
  /// The environment goes to the base closure and is later extended with each match frame before a
  /// query is built.
  /// </summary>
  public JoinClosure(int cid, Environment env, 

                Globals globals)
    : base(env)
  {
    closureid = cid;
  }

  /// <summary>
  /// Family selector: 0 product, 1 filter, 2 join, 3 recursive. Any other value matches no case in
  /// apply, so matchres stays null and apply returns null.
  /// </summary>
  private int closureid = 0;

  /// <summary>
  /// Matches args against the selected family's pattern. With a non-terminator exp only the first
  /// match is rewritten; with Symbols3.TerminatorKey every match is rewritten lazily through
  /// flatmap.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals)
  {
    Flowable r = null;
    Flowable matchres = null;
    switch (closureid)
    {
      // Case 3 pairs RunTopLevel with BuildRecursiveJoin; cases 2, 1 and 0 repeat this shape with
      // the join, filter and product methods.
      case 3:
      matchres = RunTopLevel(args, env, globals);
      // On a match, a non-terminator exp builds from the first frame only; the terminator maps
      // every frame through call label 11, which does the same adjoin and build per frame.
      if (matchres != KStream.theEmptyStream)
      { if (exp != Symbols3.TerminatorKey)
        { r = BuildRecursiveJoin(env.adjoin((Frame)matchres.getHead()), globals); }
        else
        { return matchres.flatmap(new GenericInternalFunction(this, 11, new 
            System.Object[] { globals }
            )); }
      }
      break;
      case 2:
      matchres = EvaluateJoinRoot(args, env, globals);
      if (matchres != KStream.theEmptyStream)
      { if (exp != Symbols3.TerminatorKey)
        { r = BuildJoinQuery(env.adjoin((Frame)matchres.getHead()), globals); }
        else
        { return matchres.flatmap(new GenericInternalFunction(this, 8, new 
            System.Object[] { globals }
            )); }
      }
      break;
      case 1:
      matchres = EvaluateFilterRoot(args, env, globals);
      if (matchres != KStream.theEmptyStream)
      { if (exp != Symbols3.TerminatorKey)
        { r = BuildFilterQuery(env.adjoin((Frame)matchres.getHead()), globals); }
        else
        { return matchres.flatmap(new GenericInternalFunction(this, 5, new 
            System.Object[] { globals }
            )); }
      }
      break;
      case 0:
      matchres = EvaluateProductRoot(args, env, globals);
      if (matchres != KStream.theEmptyStream)
      { if (exp != Symbols3.TerminatorKey)
        { r = BuildProductQuery(env.adjoin((Frame)matchres.getHead()), globals); }
        else
        { return matchres.flatmap(new GenericInternalFunction(this, 2, new 
            System.Object[] { globals }
            )); }
      }
      break;
    }
    // No match: the terminator yields an empty stream, a symbol exp is handed back unchanged, and
    // any other exp is rejected with OutOfTheLanguageException.
    if (matchres == KStream.theEmptyStream)
    { if (exp == Symbols3.TerminatorKey)
      { r = KStream.theEmptyStream; }
      else
      { if (exp is SymbolAtom)
        { r = exp; }
        else
        { throw new OutOfTheLanguageException(exp); }
      }
    }
    return r;
  }


//-----------------------------------------------------

  public override Flowable call(int label, System.Object[] state, Sexp arg)
  {
    // Labels come in blocks of three per family: bind the tail segment, resume the segment search,
    // or build a query from one match frame.
    Flowable r1 = null;
    switch (label)
    {
      case 0:
      // Label 0 receives state {rest of list, env, globals} from EvaluateProductTail and the
      // matched frame as arg.
      r1 = BindProductFrame((Compound)state[0], (Frame)(Frame)arg, (Environment) state[1], (Globals) state[2]);
      break;
      case 1:
      // Label 1 receives {current list position, initial list, start frame, env, globals}; taking
      // cdr resumes the search one element past the last match.
      r1 = EvaluateProductSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
      break;
      case 2:
      // Label 2 serves apply's terminator path; the adjoined environment goes through the static
      // InternalFunction.addjoinresult before BuildProductQuery reads it.
      InternalFunction.addjoinresult = env.adjoin((Frame)(Frame)arg.getHead());
      r1 = BuildProductQuery(InternalFunction.addjoinresult, (Globals) state[0]);
      break;
      case 3:
      r1 = BindFilterFrame((Compound)state[0], (Frame)(Frame)arg, (Environment) state[1], (Globals) state[2]);
      break;
      case 4:
      r1 = EvaluateFilterSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
      break;
      case 5:
      InternalFunction.addjoinresult = env.adjoin((Frame)(Frame)arg.getHead());
      r1 = BuildFilterQuery(InternalFunction.addjoinresult, (Globals) state[0]);
      break;
      case 6:
      r1 = BindJoinFrame((Compound)state[0], (Frame)(Frame)arg, (Environment) state[1], (Globals) state[2]);
      break;
      case 7:
      r1 = EvaluateJoinSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
      break;
      case 8:
      InternalFunction.addjoinresult = env.adjoin((Frame)(Frame)arg.getHead());
      r1 = BuildJoinQuery(InternalFunction.addjoinresult, (Globals) state[0]);
      break;
      case 9:
      r1 = BindAndEvaluateList((Compound)state[0], (Frame)(Frame)arg, (Environment) state[1], (Globals) state[2]);
      break;
      case 10:
      r1 = EvaluateSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment) state[3], (Globals) state[4]);
      break;
      case 11:
      InternalFunction.addjoinresult = env.adjoin((Frame)(Frame)arg.getHead());
      // BuildRecursiveJoin applies the value bound to Symbols3.z123465 to a list made of the
      // prefix segment, followed by ConcatFunction's result on a one-element list holding HeadKey
      // applied to the rest segment, followed by the tail segment.
      r1 = BuildRecursiveJoin(InternalFunction.addjoinresult, (Globals) state[0]);
      break;
    }
    return r1;
  }


//-----------------------------------------------------

  public Flowable BuildRecursiveJoin(Environment env, Globals globals)
  { return (env.lookupVariable(Symbols3.z123465)).apply(env
    .lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
    .apply(env.lookupVariable(Symbols3.HeadKey).apply(env
    .lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil)
    , null, globals).crossCons(Compound.nil), null, globals)
    .crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil)
    )), null, globals); }
    


  /// <summary>
  /// Entry for family 3: searches the whole argument list starting from an empty frame.
  /// </summary>
  public Flowable RunTopLevel(Compound exp, Environment env, Globals globals)
  { Frame cframe = PairFrame.nil;
    return EvaluateSegments(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Tries each split point in turn. For (a b c) with only b matching: the prefix starts empty, a
  /// fails, setEnd makes the prefix (a), and b matches with SegmentKey (a) and TailSegmentKey (c).
  /// </summary>
  public Flowable EvaluateSegments(Compound exp, Compound iseg, Frame cframe, 
                          Environment env, Globals globals)
  {
    // The frame before SegmentKey is bound is kept so a resumed search rebinds SegmentKey on a
    // clean frame instead of stacking bindings.
    Frame startFrame = cframe;
    Flowable res = null;
    SegmentAtom segment = new SegmentAtom(iseg, exp);
    // The same SegmentAtom stays bound while setEnd below moves its end, so a failed position
    // grows the prefix without rebinding.
    cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
    while (exp != Compound.nil)
    {
      // The first position that yields any frame ends the loop; later positions are left to the
      // promise.
      if ((res = EvaluateList(exp, cframe, env, globals)) != KStream.theEmptyStream)
      { Flowable tmpres = res;
        JoinClosure clos = this;
        int lbl = 10;
        // State layout must match call label 10, which restarts from exp.cdr with a fresh prefix
        // segment running from iseg to that point.
        System.Object[] sta = new System.Object[] {exp, iseg, startFrame, env, globals};
        GenericPromise prom = new GenericPromise(clos, lbl, sta);

        // Interleaving lets results from this position and later positions alternate instead of
        // one stream hiding the other.
        return tmpres.interleave(prom); }
      exp = exp.cdr;
      // The prefix now ends before the next element to be tried.
      segment.setEnd(exp);
    }
    // The loop stops only when exp is nil, so this call yields the empty stream.
    return EvaluateList(exp, cframe, env, globals);
  }


  /// <summary>
  /// Matches the element at the front of exp and, for each frame produced, binds the elements after
  /// it through call label 9.
  /// </summary>
  public Flowable EvaluateList(Compound exp, Frame cframe, Environment env, 
                              Globals globals)
  {
    if (exp != Compound.nil)
    { Flowable tmpres = EvaluateExpression(exp.car, cframe, env, globals);
      JoinClosure clos = this;
      int lbl = 9;
      // exp.cdr is saved here because the tail segment must start after the matched element, not
      // at it.
      System.Object[] sta = new System.Object[] {exp.cdr, env, globals};
      GenericInternalFunction intf = new GenericInternalFunction(clos, lbl, sta);

      return tmpres.flatmap(intf);
       }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Label 9 target: binds the tail after the matched element into the match frame.
  /// </summary>
  public Flowable BindAndEvaluateList(Compound exp, Frame cframe, 
                                      Environment env, Globals globals)
  { return AddSegmentBinding(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Returns the extended frame itself as the stream of one result.
  /// </summary>
  public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, 
                                    Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }


  /// <summary>
  /// Elements rejected by WfeHelper.wfeCheckExpression produce no match; accepted ones are treated
  /// as compounds.
  /// </summary>
  public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
    { return MatchHead((Compound)exp, cframe, env, globals); }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Matches an element whose first item is Symbols3.m23476, either directly or as a typed
  /// expression wrapping it; an empty compound never matches.
  /// </summary>
  public Flowable MatchHead(Compound exp, Frame cframe, Environment env, 
                          Globals globals)
  {
    if (exp != Compound.nil)
    {
      // A head that is neither the symbol nor a typed expression around it ends the match with the
      // empty stream.
      if (!(exp.car.equalp(Symbols3.m23476))) if (!(exp.car.typedExpressionp()) || !(exp.car.getExpression().equalp(Symbols3.m23476))) { return KStream.theEmptyStream; }
      cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    }
    else
    { return KStream.theEmptyStream; }
    // Passes on the items after the head, which become the rest segment.
    return BindRemainder(exp, exp, cframe, env, globals);
  }


  /// <summary>
  /// Binds the matched element's remaining items to RestSegmentKey and returns the frame as the
  /// single result.
  /// </summary>
  public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, 
                               Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }
    

//----


  public Flowable EvaluateJoinRoot(Compound exp, Environment env, Globals globals)
  { Frame cframe = PairFrame.nil;
    return EvaluateJoinSegments(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Join family copy of EvaluateSegments; its promise resumes through call label 7.
  /// </summary>
  public Flowable EvaluateJoinSegments(Compound exp, Compound iseg, Frame cframe, 
                               Environment env, Globals globals)
  {
    Frame startFrame = cframe;
    Flowable res = null;
    SegmentAtom segment = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
    while (exp != Compound.nil)
    {
      // The first split position that yields a frame ends the scan.
      if ((res = EvaluateJoinTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
      { Flowable tmpres = res;
        JoinClosure clos = this;
        int lbl = 7;
        // Must match call label 7's reading of state.
        System.Object[] sta = new System.Object[] {exp, iseg, startFrame, env, globals};
        GenericPromise prom = new GenericPromise(clos, lbl, sta);

        return tmpres.interleave(prom); }
      exp = exp.cdr;
      // Extends the shared prefix segment past the element that failed.
      segment.setEnd(exp);
    }
    // Reached only with exp nil, so this is the empty stream.
    return EvaluateJoinTail(exp, cframe, env, globals);
  }


  /// <summary>
  /// Join copy of EvaluateList; matched frames continue at call label 6.
  /// </summary>
  public Flowable EvaluateJoinTail(Compound exp, Frame cframe, Environment env, 
                                   Globals globals)
  {
    if (exp != Compound.nil)
    { Flowable tmpres = EvaluateJoinExpression(exp.car, cframe, env, globals);
      JoinClosure clos = this;
      int lbl = 6;
      System.Object[] sta = new System.Object[] {exp.cdr, env, globals};
      GenericInternalFunction intf = new GenericInternalFunction(clos, lbl, sta);

      return tmpres.flatmap(intf);
       }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Label 6 target for the join family.
  /// </summary>
  public Flowable BindJoinFrame(Compound exp, Frame cframe, 
                                Environment env, Globals globals)
  { return BindJoinSegment(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Returns the frame with TailSegmentKey bound to the elements after the match.
  /// </summary>
  public Flowable BindJoinSegment(Compound exp, Compound iseg, Frame cframe, 
                                  Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }


  /// <summary>
  /// Rejected elements give the empty stream; others go to MatchJoinHead.
  /// </summary>
  public Flowable EvaluateJoinExpression(Sexp exp, Frame cframe, Environment env, 
                         Globals globals)
  {
    if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
    { return MatchJoinHead((Compound)exp, cframe, env, globals); }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Same head test as MatchHead, used for the join family.
  /// </summary>
  public Flowable MatchJoinHead(Compound exp, Frame cframe, 
                                           Environment env, Globals globals)
  {
    if (exp != Compound.nil)
    {
      // Fails unless the head is Symbols3.m23476 or a typed expression around it.
      if (!(exp.car.equalp(Symbols3.m23476))) if (!(exp.car.typedExpressionp()) || !(exp.car.getExpression().equalp(Symbols3.m23476))) { return KStream.theEmptyStream; }
      cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    }
    else
    { return KStream.theEmptyStream; }
    return BindJoinRemainder(exp, exp, cframe, env, globals);
  }


  /// <summary>
  /// Binds RestSegmentKey to the items after the head.
  /// </summary>
  public Flowable BindJoinRemainder(Compound exp, Compound iseg, Frame cframe, 
                              Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }
    

//----


  public Flowable BuildJoinQuery(Environment env, Globals globals)
  { return (env.lookupVariable(Symbols3.m23464)).apply(env
    .lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
    .apply(env.lookupVariable(Symbols3.HeadKey).apply(env
    .lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil)
    , null, globals).crossCons(Compound.nil), null, globals)
    .crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil)
    )), null, globals); }
    


  /// <summary>
  /// Entry for family 1, starting from an empty frame.
  /// </summary>
  public Flowable EvaluateFilterRoot(Compound exp, Environment env, Globals globals)
  { Frame cframe = PairFrame.nil;
    return EvaluateFilterSegments(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Filter copy of EvaluateSegments; its promise resumes through call label 4.
  /// </summary>
  public Flowable EvaluateFilterSegments(Compound exp, Compound iseg, Frame cframe, 
                        Environment env, Globals globals)
  {
    Frame startFrame = cframe;
    Flowable res = null;
    SegmentAtom segment = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
    while (exp != Compound.nil)
    {
      // The first split position that yields a frame ends the scan.
      if ((res = EvaluateFilterTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
      { Flowable tmpres = res;
        JoinClosure clos = this;
        int lbl = 4;
        // State layout must match call label 4.
        System.Object[] sta = new System.Object[] {exp, iseg, startFrame, env, globals};
        GenericPromise prom = new GenericPromise(clos, lbl, sta);

        return tmpres.interleave(prom); }
      exp = exp.cdr;
      // Moves the prefix end past the failed element.
      segment.setEnd(exp);
    }
    // Always the empty stream here, since exp is nil.
    return EvaluateFilterTail(exp, cframe, env, globals);
  }


  /// <summary>
  /// Filter copy of EvaluateList; frames continue at call label 3.
  /// </summary>
  public Flowable EvaluateFilterTail(Compound exp, Frame cframe, Environment env, 
                            Globals globals)
  {
    if (exp != Compound.nil)
    { Flowable tmpres = EvaluateFilterExpression(exp.car, cframe, env, globals);
      JoinClosure clos = this;
      int lbl = 3;
      System.Object[] sta = new System.Object[] {exp.cdr, env, globals};
      GenericInternalFunction intf = new GenericInternalFunction(clos, lbl, sta);

      return tmpres.flatmap(intf);
       }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Label 3 target for the filter family.
  /// </summary>
  public Flowable BindFilterFrame(Compound exp, Frame cframe, 
                                  Environment env, Globals globals)
  { return BindFilterSegment(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Binds TailSegmentKey to the elements after the match and returns the frame.
  /// </summary>
  public Flowable BindFilterSegment(Compound exp, Compound iseg, Frame cframe, 
                                    Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }


  /// <summary>
  /// Rejected elements give the empty stream; others go to MatchFilterHead.
  /// </summary>
  public Flowable EvaluateFilterExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
  {
    if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
    { return MatchFilterHead((Compound)exp, cframe, env, globals); }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Same head test as MatchHead, for the filter family.
  /// </summary>
  public Flowable MatchFilterHead(Compound exp, Frame cframe, 
                                    Environment env, Globals globals)
  {
    if (exp != Compound.nil)
    {
      // Fails unless the head is Symbols3.m23476 or a typed expression around it.
      if (!(exp.car.equalp(Symbols3.m23476))) if (!(exp.car.typedExpressionp()) || !(exp.car.getExpression().equalp(Symbols3.m23476))) { return KStream.theEmptyStream; }
      cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    }
    else
    { return KStream.theEmptyStream; }
    return BindFilterRemainder(exp, exp, cframe, env, globals);
  }


  /// <summary>
  /// Binds RestSegmentKey to the items after the head.
  /// </summary>
  public Flowable BindFilterRemainder(Compound exp, Compound iseg, Frame cframe, 
                         Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }
    

//----


  public Flowable BuildFilterQuery(Environment env, Globals globals)
  { return (env.lookupVariable(Symbols3.z123467)).apply(env
    .lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
    .apply(env.lookupVariable(Symbols3.HeadKey).apply(env
    .lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil)
    , null, globals).crossCons(Compound.nil), null, globals)
    .crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil)
    )), null, globals); }
    


  /// <summary>
  /// Entry for family 0, starting from an empty frame.
  /// </summary>
  public Flowable EvaluateProductRoot(Compound exp, Environment env, Globals globals)
  { Frame cframe = PairFrame.nil;
    return EvaluateProductSegments(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Product copy of EvaluateSegments; its promise resumes through call label 1.
  /// </summary>
  public Flowable EvaluateProductSegments(Compound exp, Compound iseg, Frame cframe, 
                          Environment env, Globals globals)
  {
    Frame startFrame = cframe;
    Flowable res = null;
    SegmentAtom segment = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
    while (exp != Compound.nil)
    {
      // The first split position that yields a frame ends the scan.
      if ((res = EvaluateProductTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
      { Flowable tmpres = res;
        JoinClosure clos = this;
        int lbl = 1;
        // State layout must match call label 1.
        System.Object[] sta = new System.Object[] {exp, iseg, startFrame, env, globals};
        GenericPromise prom = new GenericPromise(clos, lbl, sta);

        return tmpres.interleave(prom); }
      exp = exp.cdr;
      // The prefix now covers every element tried so far.
      segment.setEnd(exp);
    }
    // Always the empty stream here, since exp is nil.
    return EvaluateProductTail(exp, cframe, env, globals);
  }


  /// <summary>
  /// Product copy of EvaluateList; frames continue at call label 0.
  /// </summary>
  public Flowable EvaluateProductTail(Compound exp, Frame cframe, Environment env, 
                          Globals globals)
  {
    if (exp != Compound.nil)
    { Flowable tmpres = EvaluateProductExpression(exp.car, cframe, env, globals);
      JoinClosure clos = this;
      int lbl = 0;
      // The rest of the list, not the matched element, is what label 0 binds as the tail.
      System.Object[] sta = new System.Object[] {exp.cdr, env, globals};
      GenericInternalFunction intf = new GenericInternalFunction(clos, lbl, sta);

      return tmpres.flatmap(intf);
       }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Label 0 target for the product family.
  /// </summary>
  public Flowable BindProductFrame(Compound exp, Frame cframe, Environment env, 
                         Globals globals)
  { return BindProductSegment(exp, exp, cframe, env, globals); }


  /// <summary>
  /// Binds TailSegmentKey to the elements after the match and returns the frame.
  /// </summary>
  public Flowable BindProductSegment(Compound exp, Compound iseg, Frame cframe, 
                             Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }
    

//----


  public Flowable EvaluateProductExpression(Sexp exp, Frame cframe, Environment env, 
                          Globals globals)
  {
    // Rejected elements give the empty stream; others go to MatchProductHead.
    if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
    { return MatchProductHead((Compound)exp, cframe, env, globals); }
    else
    { return KStream.theEmptyStream; }
  }


  /// <summary>
  /// Same head test as MatchHead, for the product family.
  /// </summary>
  public Flowable MatchProductHead(Compound exp, Frame cframe, Environment env, 
                          Globals globals)
  {
    if (exp != Compound.nil)
    {
      // Fails unless the head is Symbols3.m23476 or a typed expression around it.
      if (!(exp.car.equalp(Symbols3.m23476))) if (!(exp.car.typedExpressionp()) || !(exp.car.getExpression().equalp(Symbols3.m23476))) { return KStream.theEmptyStream; }
      cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
      exp = exp.cdr;
    }
    else
    { return KStream.theEmptyStream; }
    return BindProductRemainder(exp, exp, cframe, env, globals);
  }


  /// <summary>
  /// Binds RestSegmentKey to the items after the head.
  /// </summary>
  public Flowable BindProductRemainder(Compound exp, Compound iseg, Frame cframe, 
                             Environment env, Globals globals)
  { return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey
    , new SegmentAtom(exp, Compound.nil))); }


  /// <summary>
  /// Reads the four segment bindings from an environment that already has the match frame adjoined,
  /// and calls the function bound to Symbols3.m23466 on prefix, ConcatFunction's result and tail;
  /// the join, filter and recursive builders differ only in the function symbol.
  /// </summary>
  public Flowable BuildProductQuery(Environment env, Globals globals)
  { return (env.lookupVariable(Symbols3.m23466)).apply(env
    .lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
    .apply(env.lookupVariable(Symbols3.HeadKey).apply(env
    .lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil)
    , null, globals).crossCons(Compound.nil), null, globals)
    .crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil)
    )), null, globals); }
}
}
