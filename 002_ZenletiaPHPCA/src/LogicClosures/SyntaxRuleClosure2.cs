namespace Zenletia.PHPCA.LogicClosures{

 /// <summary>
 /// One class serves four rules: the constructor stores which one in closureid, and apply switches
 /// on it. Every matcher passes env and globals through unchanged and returns
 /// KStream.theEmptyStream on failure, so callers detect failure by reference comparison with that
 /// single object.
 /// </summary>
 [System.Serializable]
 public class SyntaxRuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

  /// <summary>
  /// Entry matcher for rule 3. It starts from the empty PairFrame, so the frame it yields holds
  /// only what this match adds; the result is a stream of frames, or the empty stream when the
  /// arguments do not have the required shape.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame aFrame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    // Accepts exactly one argument: an empty list, or a list with a second element, falls through
    // to failure.
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      return this.MatchStringArgument(exp.car, aFrame, env, globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Only a StringAtom can match; its characters become a list of character atoms that the matchers
  /// below walk with car and cdr. Any other atom or a list yields the empty stream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringArgument(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchStringChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// The list is passed twice: the first copy is the cursor that advances, the second stays at the
  /// start and is carried along as iseg for deferred continuations.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringChars(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchCharSequence(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Consumes a leading run of elements accepted by MatchSymbolFrame (equal to CharSpace), zero or
  /// more, then hands the remainder to MatchHeaderKeywords. The run is greedy with no backtracking:
  /// once a non-space is reached the whole run is committed. Example: with [space, space, CharL,
  /// ...] two elements are skipped and MatchHeaderKeywords starts at CharL; with [CharL, ...]
  /// nothing is skipped.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharSequence(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // frameTemp1 is the frame carried across iterations; frameTemp2 holds each element matcher's
    // result so it can be compared with the empty stream and then unwrapped.
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    // On the first element that is not accepted, the loop returns MatchHeaderKeywords on the rest.
    // The element matchers add no bindings, so cframe carries the same bindings as frameTemp1 at
    // that point.
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolFrame(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	// A singleton result is unwrapped and the loop continues inline. A stream with several frames
	// is flatmapped with label 18 instead, which re-enters this method once per frame; exp has
	// already moved past the element, so the resumed loop starts after it.
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,18,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchHeaderKeywords(exp,cframe,env,globals);
    // Reached only when the loop consumed the whole list, so MatchHeaderKeywords sees nil and
    // fails; a string made only of spaces never matches.
    return this.MatchHeaderKeywords(exp,cframe,env,globals);
  }

  /// <summary>
  /// Accepts one element equalp to CharSpace. Success returns the incoming frame itself, which
  /// type-checks because a Frame is a Flowable; the loops rely on this by casting getHead back to
  /// Frame.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolFrame(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharSpace))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Requires the list to start with CharL, CharO, CharC, CharA, CharT, CharI, CharO, CharN in that
  /// order. Each step tests for nil before reading car, so a list shorter than eight yields the
  /// empty stream instead of reading past the end; any mismatch also yields the empty stream. No
  /// bindings are made.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeaderKeywords(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharL))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharO))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharC))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharA))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharI))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharO))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharN))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    // The cursor, now just past the eighth constant, is passed twice so the next loop has a fixed
    // start for its continuations.
    return this.MatchBindingSequence(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Same loop shape as MatchCharSequence, but the element test is CharColon and a multi-frame
  /// result resumes through label 17. Any number of colons, including none, is consumed before
  /// MatchTrailerA.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingSequence(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolOnly(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,17,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchTrailerA(exp,cframe,env,globals);
    return this.MatchTrailerA(exp,cframe,env,globals);
  }

  /// <summary>
  /// Accepts one element equalp to CharColon and returns the frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolOnly(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharColon))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Forwards to MatchPatternSequence with the cursor doubled as start and position.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrailerA(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchPatternSequence(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Skips a run of CharSpace elements after the colons, resuming through label 16 for multi-frame
  /// results, then hands the rest to MatchTrailerB. Example: for [CharColon, space, space, a, ...]
  /// MatchBindingSequence eats the colon and this loop eats both spaces, leaving [a, ...].
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternSequence(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolFrameB(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,16,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchTrailerB(exp,cframe,env,globals);
    return this.MatchTrailerB(exp,cframe,env,globals);
  }

  /// <summary>
  /// Same test as MatchSymbolFrame: one CharSpace element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolFrameB(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharSpace))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Forwards to MatchSegmentBody; both copies of the cursor mark where the segment bound to S1
  /// begins.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrailerB(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchSegmentBody(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Searches split points from the shortest prefix upward for one where MatchBindingHeader
  /// succeeds, binding S1 to the chars before it. Each success is returned at once with the rest of
  /// the search interleaved lazily, so every split point is eventually tried. Example with [a, b,
  /// CharDot, CharP, CharH, CharP, CharThree, c]: at a and b the test fails and S1 widens; at
  /// CharDot it matches with S1 = [a, b] and S2 = [c]; the deferred search resumes at CharP with S1
  /// growing further.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // frame keeps the incoming frame without the S1 binding, so deferred resumptions start from it
    // and add their own S1 binding instead of stacking a second one.
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable mtemp166=null;
    // The segment runs from iseg up to, not including, exp; it starts empty and is widened in
    // place by setEnd. The frame holds this same object, so widening it changes what S1 denotes in
    // cframe.
    Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom bindingRef=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.S1,bindingRef));
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
      // On success the method returns at once, so a SegmentAtom already handed out is never
      // widened afterwards. The promise with label 15 resumes the search at exp.cdr, where call
      // builds a fresh SegmentAtom for the later candidates.
      if ((mtemp166=this.MatchBindingHeader(exp, cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	return mtemp166.interleave(
	  new Zenletia.Kablok.Runtime.utils.GenericPromise(
	    this,15,new object[]{exp,iseg,frame,env,globals}));
      else exp=exp.cdr;
      // Moves the end after each failed try, so at the next try S1 covers every char before the
      // cursor.
      bindingRef.setEnd(exp);
    }
    // After the loop exp is nil and MatchBindingHeader needs at least five elements, so this
    // yields the empty stream; a string without the suffix constants fails here.
    return this.MatchBindingHeader(exp,cframe,env,globals);
  }

  /// <summary>
  /// Requires CharDot, CharP, CharH, CharP, CharThree at the cursor in that order, with a nil test
  /// before each car; on success BindRestSegment binds what follows. Fewer than five remaining
  /// elements or any mismatch yields the empty stream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingHeader(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharDot))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharP))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharH))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharP))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharThree))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindRestSegment(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds S2 to the whole remainder, from exp to the end of the list; iseg is not used. It always
  /// succeeds, so a string ending right after the suffix gives an empty S2.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.S2,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// Body of rule 3, run in the closure environment extended with one match frame; it forwards
  /// unchanged to EvaluateGuardedFormBody.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGuardedForm(
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.EvaluateGuardedFormBody(env,globals);
  }

  /// <summary>
  /// Calls StringSymbol at most twice. The first result, res1, is tested against the three string
  /// patterns combined in InterleavePatternA; if one matches, the segments are rebuilt around the
  /// suffix constants that were matched and StringSymbol's result on that is returned, otherwise
  /// res1 itself is returned.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGuardedFormBody(
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // Builds, through crossAppend and crossCons, the list of S1's chars, then CharDot, CharA,
    // CharS, CharP, CharX, then S2's chars, applies StringSymbol to it and keeps only the head of
    // the resulting stream. Example: with S1 = [a] and S2 = [b] the list is [a, CharDot, CharA,
    // CharS, CharP, CharX, b]. S1, S2 and StringSymbol must all be bound in env.
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp res1=
         env.lookupVariable(MappingSymbols.StringSymbol).apply(env.lookupVariable(MappingSymbols.S1).crossAppend(PrimitiveConstants.CharDot.crossCons(PrimitiveConstants.CharA.crossCons(PrimitiveConstants.CharS.crossCons(PrimitiveConstants.CharP.crossCons(PrimitiveConstants.CharX.crossCons(env.lookupVariable(MappingSymbols.S2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
	,null,globals).getHead();
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=
           Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    // Only the head frame of the combined stream is used. Its bindings (Letter and Path, or Url)
    // are adjoined to env, but the rebuilt list below reads only S1 and S2, which come from the
    // outer match frame.
    if ((frameTemp2=this.InterleavePatternA(res1, frame, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
      env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead());
      // Rebuilds the list with CharDot, CharP, CharH, CharP, CharThree between S1 and S2, the same
      // five constants MatchBindingHeader matched, and returns the whole StringSymbol stream
      // rather than just its head.
      return env.lookupVariable(MappingSymbols.StringSymbol).apply(env.lookupVariable(MappingSymbols.S1).crossAppend(PrimitiveConstants.CharDot.crossCons(PrimitiveConstants.CharP.crossCons(PrimitiveConstants.CharH.crossCons(PrimitiveConstants.CharP.crossCons(PrimitiveConstants.CharThree.crossCons(env.lookupVariable(MappingSymbols.S2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
	       ,null,globals);
    }
    else
     if ((frameTemp2=this.BindExpression(res1,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
      // BindExpression returns the frame it built, so this branch binds Res to res1 and returns
      // res1 unchanged.
      env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead());
      return env.lookupVariable(MappingSymbols.Res);
    }
    else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
  }

  /// <summary>
  /// Binds Res to expr in the given frame and returns that frame; expr is not inspected and there
  /// is no failing path.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Res,expr));
    return cframe;
  }

  /// <summary>
  /// Tries three alternatives on one string: MatchStringAtomC now, then through label 14
  /// MatchStringAtomB, then through label 13 MatchStringAtomA. interleave lets the later
  /// alternatives supply frames without being forced until needed; when MatchStringAtomC succeeds
  /// its frame heads the stream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleavePatternA(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable mtemp166=null;
    mtemp166=this.MatchStringAtomC(exp, cframe, env, globals);
    return mtemp166.interleave(
	  new Zenletia.Kablok.Runtime.utils.GenericPromise(
	    this,14,new object[]{exp,frame,env,globals}));
  }

  /// <summary>
  /// Target of label 13: the last alternative, MatchStringAtomA.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchStringPattern(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchStringAtomA(exp,cframe,env,globals);
  }

  /// <summary>
  /// Target of label 14, which call interleaves further with label 13: the second alternative,
  /// MatchStringAtomB.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchStringPatternB(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchStringAtomB(exp,cframe,env,globals);
  }

  /// <summary>
  /// Only a StringAtom is split into chars and checked by MatchStringKeywordsA; anything else gives
  /// the empty stream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomA(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchStringKeywordsA(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Requires CharH, CharT, CharT, CharP at the very start, with no leading spaces skipped, then
  /// continues with MatchSequenceB on the rest.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringKeywordsA(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharH))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharP))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.MatchSequenceB(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Consumes any number of CharS after that prefix, resuming through label 12 for multi-frame
  /// results, then requires MatchKeywordTailA. Example: [CharH, CharT, CharT, CharP, CharS,
  /// CharColon, CharSlash, CharSlash, x] passes one CharS; with no CharS it also passes, and two or
  /// more are accepted as well.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceB(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolC(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,12,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchKeywordTailA(exp,cframe,env,globals);
    return this.MatchKeywordTailA(exp,cframe,env,globals);
  }

  /// <summary>
  /// Accepts a single CharS element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolC(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharS))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Requires CharColon, CharSlash, CharSlash, then binds Url to everything after them through
  /// BindSegmentA.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTailA(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharColon))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharSlash))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharSlash))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentA(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds Url to the remainder from exp to the end of the list; iseg is ignored and the remainder
  /// may be empty.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentA(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Url,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// Second alternative: a StringAtom whose chars are checked by MatchKeywordTailB; other values
  /// fail.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomB(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchKeywordTailB(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Requires three CharW followed by CharDot at the very start and binds Url to the rest.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTailB(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharW))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharW))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharW))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharDot))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentB(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Url becomes the remainder after the matched prefix, as in BindSegmentA.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentB(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Url,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// First alternative: a StringAtom whose chars go to BindFirstAndRest; other values fail.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomC(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.BindFirstAndRest(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Takes any first char as Letter, requires CharColon as the second, and binds Path to the rest.
  /// Example: [q, CharColon, r, s] gives Letter = q and Path = [r, s]; a one-char string, or one
  /// whose second char is not CharColon, gives the empty stream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstAndRest(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
      // Unlike the constant checks, this step accepts any element and records it before the colon
      // is tested; on a later failure the extended frame is simply dropped in favour of the empty
      // stream.
      cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Letter,exp.car));
      exp=exp.cdr;
    }
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharColon))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentC(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds Path to the remainder after the colon; it succeeds even when nothing follows.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentC(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Path,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// Entry matcher for rule 2, with the same one-argument check as MatchSingleArgument, but the
  /// string goes to MatchStringAtomD, whose chain ends in a four-constant suffix instead of five.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgumentB(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame aFrame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      return this.MatchStringAtomD(exp.car, aFrame, env, globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Non-strings fail; a StringAtom's chars go to MatchPatternC.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomD(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchPatternC(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Doubles the cursor for MatchSequenceC.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternC(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchSequenceC(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Leading run of CharSpace elements, resuming through label 10 for multi-frame results, then
  /// MatchKeywordsE; mirrors MatchCharSequence.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceC(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolD(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,10,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchKeywordsE(exp,cframe,env,globals);
    return this.MatchKeywordsE(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharSpace element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolD(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharSpace))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Same eight-constant run as MatchHeaderKeywords with the same nil tests; colons are then
  /// skipped by MatchSequenceD.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordsE(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharL))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharO))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharC))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharA))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharI))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharO))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharN))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.MatchSequenceD(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Run of CharColon elements, resuming through label 9, then MatchTailE.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceD(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolE(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,9,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchTailE(exp,cframe,env,globals);
    return this.MatchTailE(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharColon element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolE(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharColon))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Doubles the cursor for MatchSequenceI.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailE(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchSequenceI(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Run of CharSpace elements after the colons, resuming through label 8, then MatchTailF.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceI(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolF(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchTailF(exp,cframe,env,globals);
    return this.MatchTailF(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharSpace element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolF(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharSpace))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Doubles the cursor so MatchInterleaveSeq knows where S1 starts.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailF(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchInterleaveSeq(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Same split-point search as MatchSegmentBody, testing MatchKeywordsF at each position and
  /// resuming through label 7. Example with [a, CharDot, CharP, CharH, CharP, b]: at a the test
  /// fails and S1 widens to [a]; at CharDot it succeeds with S1 = [a] and S2 = [b]. With [a,
  /// CharDot, CharP, CharH, CharP, CharThree] it also succeeds, giving S2 = [CharThree].
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInterleaveSeq(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable mtemp166=null;
    Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom bindingRef=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.S1,bindingRef));
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
      // Returns on the first success; label 7 restarts the search one position further, from the
      // frame saved before S1 was bound.
      if ((mtemp166=this.MatchKeywordsF(exp, cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	return mtemp166.interleave(
	  new Zenletia.Kablok.Runtime.utils.GenericPromise(
	    this,7,new object[]{exp,iseg,frame,env,globals}));
      else exp=exp.cdr;
      // Widens S1 to end at the new cursor after each failed try.
      bindingRef.setEnd(exp);
    }
    // exp is nil here, so the call fails; a string without the suffix yields the empty stream.
    return this.MatchKeywordsF(exp,cframe,env,globals);
  }

  /// <summary>
  /// Requires CharDot, CharP, CharH, CharP at the cursor and binds S2 to what follows through
  /// BindSegmentD.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordsF(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharDot))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharP))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharH))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharP))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentD(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// S2 becomes the remainder after the suffix, possibly empty; iseg is unused.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentD(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.S2,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// Body of rule 2; forwards to EvaluateGuardedFormC.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGuardedFormB(
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.EvaluateGuardedFormC(env,globals);
  }

  /// <summary>
  /// Same two-step rewrite as EvaluateGuardedFormBody: the first StringSymbol result is built with
  /// CharDot, CharA, CharS, CharP, CharX between S1 and S2; if it matches a pattern of
  /// InterleaveResultA, the segments are rebuilt with the four constants MatchKeywordsF matched,
  /// otherwise the first result is returned.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGuardedFormC(
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp res1=
         env.lookupVariable(MappingSymbols.StringSymbol).apply(env.lookupVariable(MappingSymbols.S1).crossAppend(PrimitiveConstants.CharDot.crossCons(PrimitiveConstants.CharA.crossCons(PrimitiveConstants.CharS.crossCons(PrimitiveConstants.CharP.crossCons(PrimitiveConstants.CharX.crossCons(env.lookupVariable(MappingSymbols.S2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
	,null,globals).getHead();
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=
           Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if ((frameTemp2=this.InterleaveResultA(res1, frame, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
      env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead());
      // The rebuilt list has no CharThree, matching the four-constant suffix this rule accepted;
      // the full StringSymbol stream is returned.
      return env.lookupVariable(MappingSymbols.StringSymbol).apply(env.lookupVariable(MappingSymbols.S1).crossAppend(PrimitiveConstants.CharDot.crossCons(PrimitiveConstants.CharP.crossCons(PrimitiveConstants.CharH.crossCons(PrimitiveConstants.CharP.crossCons(env.lookupVariable(MappingSymbols.S2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))
	       ,null,globals);
    }
    else
     if ((frameTemp2=this.BindExpressionB(res1,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
      // BindExpressionB hands back the frame with Res bound to res1, so this returns res1 itself.
      env=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead());
      return env.lookupVariable(MappingSymbols.Res);
    }
    else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
  }

  /// <summary>
  /// Binds Res to expr and returns the frame, with no failing path; same as BindExpression.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpressionB(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Res,expr));
    return cframe;
  }

  /// <summary>
  /// Same three alternatives as InterleavePatternA, chained through labels 6 and 5 instead of 14
  /// and 13: MatchStringAtomG first, then MatchStringAtomF, then MatchStringAtomE.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveResultA(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable mtemp166=null;
    mtemp166=this.MatchStringAtomG(exp, cframe, env, globals);
    return mtemp166.interleave(
	  new Zenletia.Kablok.Runtime.utils.GenericPromise(
	    this,6,new object[]{exp,frame,env,globals}));
  }

  /// <summary>
  /// Target of label 5: the CharH, CharT, CharT, CharP alternative, last in the chain.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchPatternB(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchStringAtomE(exp,cframe,env,globals);
  }

  /// <summary>
  /// Target of label 6: the three-CharW alternative.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchPatternC(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchStringAtomF(exp,cframe,env,globals);
  }

  /// <summary>
  /// StringAtom only; its chars go to MatchKeywordsG.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomE(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchKeywordsG(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// CharH, CharT, CharT, CharP prefix at the start, then MatchSequenceE; same as
  /// MatchStringKeywordsA.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordsG(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharH))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharP))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.MatchSequenceE(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Any number of CharS, resuming through label 4, then MatchKeywordsH.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceE(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolG(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,4,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchKeywordsH(exp,cframe,env,globals);
    return this.MatchKeywordsH(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharS element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolG(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharS))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// CharColon, CharSlash, CharSlash, then BindSegmentE binds Url to the rest.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordsH(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharColon))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharSlash))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharSlash))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentE(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Url becomes the remainder; the binding never fails.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentE(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Url,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// StringAtom only; its chars go to MatchKeywordsI.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomF(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchKeywordsI(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Three CharW and a CharDot at the start, then Url is bound to the rest.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordsI(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharW))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharW))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharW))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharDot))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentF(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Url becomes the remainder after the prefix, possibly empty.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentF(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Url,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// StringAtom only; its chars go to BindFirstAndRestB.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomG(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.BindFirstAndRestB(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Any first char is bound as Letter, the second must be CharColon, and the rest is bound as
  /// Path; same as BindFirstAndRest. A string of fewer than two chars fails.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstAndRestB(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
      cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Letter,exp.car));
      exp=exp.cdr;
    }
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharColon))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.BindSegmentG(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Path becomes the remainder after the colon, possibly empty.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentG(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Path,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// Entry matcher for rule 1, one string argument as in the other rules; MatchStringAtomH leads to
  /// a chain that binds only S1 and has no suffix search.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgumentC(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame aFrame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      return this.MatchStringAtomH(exp.car, aFrame, env, globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// StringAtom only; its chars go to MatchInnerC.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtomH(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      return this.MatchInnerC(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Doubles the cursor for MatchSequenceF.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInnerC(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchSequenceF(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Leading run of CharSpace elements, resuming through label 2, then MatchKeywordsJ.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceF(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolH(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchKeywordsJ(exp,cframe,env,globals);
    return this.MatchKeywordsJ(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharSpace element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolH(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharSpace))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Same eight-constant run as MatchHeaderKeywords; colons are then skipped by MatchSequenceG.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordsJ(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharL))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharO))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharC))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharA))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharT))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharI))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharO))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(PrimitiveConstants.CharN))
      exp=exp.cdr;
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return this.MatchSequenceG(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Run of CharColon elements, resuming through label 1, then MatchTailG.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceG(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolI(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchTailG(exp,cframe,env,globals);
    return this.MatchTailG(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharColon element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolI(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharColon))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Doubles the cursor for MatchSequenceH.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailG(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.MatchSequenceH(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Run of CharSpace elements, resuming through label 0, then MatchTailH, which cannot fail, so
  /// this rule succeeds once the constant run is found.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceH(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame frameTemp1=cframe;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameTemp2=null;
    while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      if ((frameTemp2=this.MatchSymbolJ(exp.car, frameTemp1, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
	exp=exp.cdr;
	if (frameTemp2.isSingletonStream())
	  frameTemp1=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)frameTemp2.getHead();
	else return frameTemp2.flatmap(
	   new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,
	    new object[]{exp,iseg,env,globals}));
      }
      else return this.MatchTailH(exp,cframe,env,globals);
    return this.MatchTailH(exp,cframe,env,globals);
  }

  /// <summary>
  /// One CharSpace element, frame unchanged.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolJ(
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    if (!exp.equalp(PrimitiveConstants.CharSpace))
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    return cframe;
  }

  /// <summary>
  /// Passes the cursor on to BindSegmentH.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailH(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return this.BindSegmentH(exp,exp,cframe,env,globals);
  }

  /// <summary>
  /// Binds S1 to everything after the spaces, possibly empty. Example: [space, the eight constants,
  /// CharColon, space, a, b] gives S1 = [a, b].
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentH(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.S1,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    return cframe;
  }

  /// <summary>
  /// Body of rule 1: applies StringSymbol from env to S1's chars alone and returns its whole result
  /// stream, with no second pass.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGuardedFormD(
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(MappingSymbols.StringSymbol).apply(
	   env.lookupVariable(MappingSymbols.S1).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) ,null,globals);
  }

  /// <summary>
  /// Matcher for rule 0: succeeds on exactly one argument of any type, binding it unchanged to
  /// SSymbol in a fresh frame; zero or several arguments give the empty stream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleBinding(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame aFrame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
      aFrame=aFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.SSymbol,exp.car));
      return aFrame;
    }
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }

  /// <summary>
  /// Body of rule 0: applies the procedure bound to Arrow in env to a one-element list holding the
  /// SSymbol value.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBindingD(
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    return env.lookupVariable(MappingSymbols.Arrow).apply(
	     env.lookupVariable(MappingSymbols.SSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) ,
	   null,globals);
  }

  /// <summary>
  /// Resumes deferred work. label picks the continuation, state is the array stored when the
  /// GenericInternalFunction or GenericPromise was created, and arg is the stream element flatmap
  /// is processing. Each case reads state index for index in the layout its creation site stored,
  /// so the two must change together or the casts fail.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(
   int label, object[] state,
           Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable  result=null;
    switch(label){
      // Labels 0, 1, 2, 4, 8, 9, 10, 12, 16, 17 and 18 re-enter a sequence loop with state = {exp,
      // iseg, env, globals} and the frame taken from arg, so each frame of a multi-frame result
      // continues the run where the loop stopped.
      case 0: result=this.MatchSequenceH((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      case 1: result=this.MatchSequenceG((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      case 2: result=this.MatchSequenceF((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Labels 3, 11 and 19 serve apply's flatmap path: arg's head is a match frame, adjoined to
      // the closure's env member (no env parameter exists here), and state = {globals}. The
      // adjoined environment passes through the static InternalFunction.addjoinresult before the
      // body gets it.
      case 3: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
          result=this.EvaluateGuardedFormD(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
          break;
      case 4: result=this.MatchSequenceE((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Label 5 ends rule 2's chain of alternatives, so nothing more is interleaved after it.
      case 5: result=this.DispatchPatternB((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Label 6 tries the three-CharW alternative and interleaves label 5 after it, copying the
      // same four state entries {exp, frame, env, globals}.
      case 6: result=this.DispatchPatternC((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
            			(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
            			(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
          	 			(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(
		   new Zenletia.Kablok.Runtime.utils.GenericPromise(
	       this,5,
	       new object[]{state[0], 
	           				state[1],
	           				state[2],
	           				state[3]}));
          break;
      // Labels 7 and 15 restart a split-point search at the element after the stored cursor, with
      // state = {exp, iseg, frame, env, globals}; arg is not used, and the frame passed on is the
      // one saved before S1 was bound.
      case 7: result=this.MatchInterleaveSeq(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
          break;
      case 8: result=this.MatchSequenceI((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      case 9: result=this.MatchSequenceD((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      case 10: result=this.MatchSequenceC((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Runs rule 2's body for one match frame, as label 3 does for rule 1.
      case 11: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
          result=this.EvaluateGuardedFormB(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
          break;
      case 12: result=this.MatchSequenceB((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Label 13 ends rule 3's chain of alternatives.
      case 13: result=this.DispatchStringPattern((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Label 14 tries the three-CharW alternative and queues label 13 after it.
      case 14: result=this.DispatchStringPatternB((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
            			(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
            			(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
          	 			(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(
		   new Zenletia.Kablok.Runtime.utils.GenericPromise(
	       this,13,
	       new object[]{state[0], 
	           				state[1],
	           				state[2],
	           				state[3]}));
          break;
      case 15: result=this.MatchSegmentBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
          break;
      case 16: result=this.MatchPatternSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      case 17: result=this.MatchBindingSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      case 18: result=this.MatchCharSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
            (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
            (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
      // Runs rule 3's body for one match frame.
      case 19: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
          result=this.EvaluateGuardedForm(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
           (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
          break;
    }
    return result;
  }

   /// <summary>
   /// Selects the rule apply runs; the switch there has cases 0, 1, 2 and 3.
   /// </summary>
   private int closureid=0;
   /// <summary>
   /// env goes to the base class; globals is not stored, since apply receives it on each call.
   /// </summary>
   public SyntaxRuleClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
       Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
       closureid=cid;
  }


  /// <summary>
  /// Applies the selected rule to args. Comparing exp with MappingSymbols.CallXOperator picks the
  /// mode: when equal, every match frame is evaluated lazily through flatmap; otherwise only the
  /// head frame is adjoined and evaluated at once. When the matcher fails, exp decides the outcome.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, 
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, 
    Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    // mtemp167 is the value returned; res1 keeps the matcher's result so the failure test after
    // the switch can see it.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable mtemp167=null;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable res1=null;
    switch (closureid) {
	// Rule 3, using the closure's own env. Example: one string of a space, the eight constants,
	// CharColon, a space, then a, CharDot, CharP, CharH, CharP, CharThree, b binds S1 = [a] and S2
	// = [b] before EvaluateGuardedForm runs.
	case 3: if ((res1=this.MatchSingleArgument(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	    if (exp!= MappingSymbols.CallXOperator)
	      mtemp167=this.EvaluateGuardedForm(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res1.getHead()),globals);
	    else mtemp167= res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,19,new object[]{globals}));
	  break;
	// Rule 2: as rule 3 but with the four-constant suffix, and label 11 for the lazy path.
	case 2: if ((res1=this.MatchSingleArgumentB(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	    if (exp!= MappingSymbols.CallXOperator)
	      mtemp167=this.EvaluateGuardedFormB(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res1.getHead()),globals);
	    else mtemp167= res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,11,new object[]{globals}));
	  break;
	// Rule 1: binds only S1 and its body applies StringSymbol to it; the lazy path goes through
	// label 3.
	case 1: if ((res1=this.MatchSingleArgumentC(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	    if (exp!= MappingSymbols.CallXOperator)
	      mtemp167=this.EvaluateGuardedFormD(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res1.getHead()),globals);
	    else mtemp167= res1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[]{globals}));
	  break;
	// Rule 0 has no lazy path: its matcher yields a single frame, so the body runs directly
	// whatever exp is.
	case 0: if ((res1=this.BindSingleBinding(args, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	    mtemp167=this.EvaluateBindingD(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)res1.getHead()),globals);
	  break;
    }
   // On matcher failure, a CallXOperator call gets the empty stream, a SymbolAtom exp is returned
   // unchanged, and any other exp raises OutOfTheLanguageException carrying exp.
   if (res1==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
    if (exp==MappingSymbols.CallXOperator)
     mtemp167=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
     mtemp167=exp;
    else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
    return mtemp167;
  }

 }

}
