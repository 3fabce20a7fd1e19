/*
 * Searches a single list argument for a split with five parts: a prefix, a list element led by a
 * string, a middle stretch, a later list element whose leading string begins with the same
 * characters, and a tail. It yields a lazy stream of binding frames, one for each split that
 * passes BuildConditionalResult. Matching is written in continuation style: each Match method
 * returns a Flowable that is empty on failure. Steps are chained through flatmap with a
 * GenericInternalFunction, and further split positions are queued through a GenericPromise; both
 * re-enter call with a label and a saved state array. apply runs the match and turns frames into
 * output through BuildMatchOutput.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq {
#region subclasses
#endregion
#region outer_fields
#endregion
#region closures
/// <summary>
/// Only closureid 0 is handled in apply; for any other id apply returns null.
/// </summary>
[Serializable]
public class PatternClosure:ClosureAtom
{
#region body
public PatternClosure(int cid,Environment env,Globals globals):base(env){this.closureid=cid;}
 private int closureid =0;
/// <summary>
/// Supplies the two branch values for the ifinternalfunction built in BuildConditionalResult: label
/// 2207 gives TRUE, 2208 gives FALSE, and any other label gives null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals) {
  Flowable result = null;
  switch(label){
   case 2207: result = Globals.TRUE;
    break;
   case 2208: result = Globals.FALSE;
    break;
  }
  return result;
}
	#region adicionales
	/// <summary>
	/// Succeeds only when exactly one argument is given. It starts from the empty frame
	/// PairFrame.nil, so every binding in a result frame comes from this match.
	/// </summary>
	public Flowable MatchFirstArgument(Compound exp, Environment env, Globals globals) {
  Frame cframe = PairFrame.nil;
  if ( exp != Compound.nil && exp.cdr == Compound.nil ) return this.MatchElement(exp.car, cframe, env, globals);
  else return KStream.theEmptyStream;
}
/// <summary>
/// The argument must be a SegmentAtom; its contents are the list that gets scanned.
/// </summary>
public Flowable MatchElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
  if ( exp is SegmentAtom ) return this.MatchSegment(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable MatchSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
  return this.MatchSegmentChoices(exp, exp, cframe, env, globals);
}
/// <summary>
/// Tries every split point for the prefix bound to Symbol1, from empty up to the whole list. With
/// (a b c), the first try binds Symbol1 to the empty segment and matches from a. The promise later
/// retries from (b c) with Symbol1 covering (a), and so on.
/// </summary>
public Flowable MatchSegmentChoices(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
  Frame vis_cframe = cframe;
  Flowable candidate = null;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  // The binding is added once, and segatom is then mutated by setEnd as the loop advances, so the
  // frame always sees the current prefix end.
  cframe = cframe.addBinding(new Binding(SymbolNames.Symbol1, segatom));;
  for (; exp != Compound.nil; exp = exp.cdr, segatom.setEnd(exp) ) {
    // On the first position that gives frames, the loop stops, which freezes segatom. Later
    // positions are produced lazily by label 7, which restarts from vis_cframe without this
    // binding and so builds a fresh SegmentAtom instead of moving the end of frames already
    // returned.
    if ( (candidate = this.MatchSequence(exp, cframe, env, globals)) != KStream.theEmptyStream ) return candidate.interleave(new GenericPromise(this,7,exp,iseg,vis_cframe,env,globals));
  }
  // After the loop exp is nil, and MatchSequence on nil yields the empty stream.
  return this.MatchSequence(exp, cframe, env, globals);
}
/// <summary>
/// Matches the pattern element at the split point, then, through label 6, searches the rest of the
/// list for the second element.
/// </summary>
public Flowable MatchSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
  if ( exp != Compound.nil ) return this.MatchPattern(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,6,exp.cdr,env,globals));
  else return KStream.theEmptyStream;
}
public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals) {
  return this.MatchSegmentSequence(exp, exp, cframe, env, globals);
}
/// <summary>
/// Same split search as MatchSegmentChoices, but the prefix is bound to Symbol2 and each position
/// is tried with MatchPairSequence; label 5 resumes at the next position.
/// </summary>
public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
  Frame vis_cframe = cframe;
  Flowable candidate = null;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(SymbolNames.Symbol2, segatom));;
  for (; exp != Compound.nil; exp = exp.cdr, segatom.setEnd(exp) ) {
    if ( (candidate = this.MatchPairSequence(exp, cframe, env, globals)) != KStream.theEmptyStream ) return candidate.interleave(new GenericPromise(this,5,exp,iseg,vis_cframe,env,globals));
  }
  return this.MatchPairSequence(exp, cframe, env, globals);
}
/// <summary>
/// Three chained steps: match the list element against the bound key, filter each frame through the
/// condition (label 3), then bind whatever follows the element to Symbol3 (label 4).
/// </summary>
public Flowable MatchPairSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
  if ( exp != Compound.nil ) return this.MatchExpression(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,3,env,globals)).flatmap(new GenericInternalFunction(this,4,exp.cdr,env,globals));
  else return KStream.theEmptyStream;
}
public Flowable MatchRestBinding(Compound exp, Frame cframe, Environment env, Globals globals) {
  return this.AddSegmentBinding(exp, exp, cframe, env, globals);
}
public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
  return cframe = cframe.addBinding(new Binding(SymbolNames.Symbol3, new SegmentAtom(exp, Compound.nil)));
}
/// <summary>
/// Calls the function bound to EqualPredicate on two arguments: the result of SegmentIntersection
/// applied to References1 and References2, and References1 itself. The boolean is mapped through
/// ifmethod labels 2207/2208.
/// </summary>
public Flowable BuildConditionalResult(Environment env, Globals globals) {
  return env.lookupVariable(SymbolNames.EqualPredicate).apply(env.lookupVariable(SymbolNames.SegmentIntersection).apply(env.lookupVariable(SymbolNames.References1).crossCons(env.lookupVariable(SymbolNames.References2).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.References1).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(2208,2207,this,env,globals));
}
public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
  return this.MatchListAtom(exp, cframe, env, globals);
}
/// <summary>
/// The element must be a ListAtom with at least two items: a leading StringAtom and a non-empty
/// rest, which MatchListWithEnding binds to References2.
/// </summary>
public Flowable MatchListAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
  if ( exp is ListAtom ) return this.MatchList(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable MatchList(Compound exp, Frame cframe, Environment env, Globals globals) {
  if ( exp != Compound.nil ) return this.MatchSexp(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,1,exp.cdr,env,globals));
  else return KStream.theEmptyStream;
}
public Flowable MatchListWithEnding(Compound exp, Frame cframe, Environment env, Globals globals) {
  if ( exp != Compound.nil ) return this.BindRemainder(exp.withEndingAtomToKons(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable BindRemainder(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.References2, exp));
  return cframe;
}
public Flowable MatchSexp(Sexp exp, Frame cframe, Environment env, Globals globals) {
  if ( exp is StringAtom ) return this.MatchStringChars(((StringAtom)exp).toCharList(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable MatchStringChars(Compound exp, Frame cframe, Environment env, Globals globals) {
  return this.MatchBoundSegment(exp, cframe, env, globals);
}
/// <summary>
/// Requires KeyChars to be bound to a segment already, which MatchPatternString guarantees because
/// it runs earlier in the same chain; otherwise this throws. It checks that the string's characters
/// begin with every key character. For example, key "ab" against "abc" leaves (c) for RestChars,
/// "a" fails by running out, and "xb" fails on the first compare.
/// </summary>
public Flowable MatchBoundSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
  Compound start = null, end = null;
  Sexp csexp = cframe.getBinding(SymbolNames.KeyChars).firstValue();
  if ( csexp is SegmentAtom  ){SegmentAtom casexp = (SegmentAtom)csexp;
   end = casexp.getEnd();
   start = casexp.getStart();
  }else{throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");}
  for (; start != end; start = start.cdr, exp = exp.cdr ) {
    if ( exp != Compound.nil ) { if( !exp.car.equalp(start.car)) return KStream.theEmptyStream;  }
    else return KStream.theEmptyStream;
  }
  return this.MatchRemainder(exp, cframe, env, globals);
}
public Flowable MatchRemainder(Compound exp, Frame cframe, Environment env, Globals globals) {
  return this.BindSegmentRemainder(exp, exp, cframe, env, globals);
}
/// <summary>
/// Binds the unconsumed characters, from exp up to nil, as RestChars.
/// </summary>
public Flowable BindSegmentRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
  return cframe = cframe.addBinding(new Binding(SymbolNames.RestChars, new SegmentAtom(exp, Compound.nil)));
}
/// <summary>
/// The first pattern element must also be a ListAtom with a leading StringAtom and a non-empty
/// rest. Its characters become KeyChars and its rest becomes References1 through label 0.
/// </summary>
public Flowable MatchPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
  if ( exp is ListAtom ) return this.MatchPatternList(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable MatchPatternList(Compound exp, Frame cframe, Environment env, Globals globals) {
  if ( exp != Compound.nil ) return this.MatchPatternString(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this,0,exp.cdr,env,globals));
  else return KStream.theEmptyStream;
}
public Flowable MatchPatternWithEnding(Compound exp, Frame cframe, Environment env, Globals globals) {
  if ( exp != Compound.nil ) return this.BindPatternEnding(exp.withEndingAtomToKons(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable BindPatternEnding(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.References1, exp));
  return cframe;
}
public Flowable MatchPatternString(Sexp exp, Frame cframe, Environment env, Globals globals) {
  if ( exp is StringAtom ) return this.MatchStringPattern(((StringAtom)exp).toCharList(), cframe, env, globals);
  else return KStream.theEmptyStream;
}
public Flowable MatchStringPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
  return this.BindStringPattern(exp, exp, cframe, env, globals);
}
/// <summary>
/// Binds the whole character list of the first string as KeyChars, so its start-to-end span later
/// drives the prefix compare in MatchBoundSegment.
/// </summary>
public Flowable BindStringPattern(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
  return cframe = cframe.addBinding(new Binding(SymbolNames.KeyChars, new SegmentAtom(exp, Compound.nil)));
}
/// <summary>
/// Evaluates against an environment that includes one match frame. It calls Segment on Symbol1,
/// then a ListStar of StringSymbol(KeyChars) and References1, then Symbol2, then a ListStar of
/// StringSymbol(KeyChars followed by RestChars) and Segment(References2 followed by References1),
/// then Symbol3. The result is passed as the only argument to MergeReferencesSpec.
/// </summary>
public Flowable BuildMatchOutput(Environment env, Globals globals) {
  return env.lookupVariable(SymbolNames.MergeReferencesSpec).apply(env.lookupVariable(SymbolNames.Segment).apply(env.lookupVariable(SymbolNames.Symbol1).crossAppend(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.StringSymbol).apply(env.lookupVariable(SymbolNames.KeyChars).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolNames.References1).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.Symbol2).crossAppend(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.StringSymbol).apply(env.lookupVariable(SymbolNames.KeyChars).crossAppend(env.lookupVariable(SymbolNames.RestChars).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.Segment).apply(env.lookupVariable(SymbolNames.References2).crossAppend(env.lookupVariable(SymbolNames.References1).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolNames.Symbol3).crossAppend(Compound.nil))))), null, globals).crossCons(Compound.nil), null, globals);
}
	#endregion
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
  Flowable result = null;
  Flowable param = null;
  switch(closureid){
   case 0:
    param = this.MatchFirstArgument(args, env, globals);
    // With a match, only the head frame is used unless exp is CallXOperator, in which case every
    // frame is mapped through label 8.
    if ( param != KStream.theEmptyStream )
      if ( exp != SymbolNames.CallXOperator ) result = this.BuildMatchOutput(env.adjoin((Frame)param.getHead()), globals);
      else result = param.flatmap(new GenericInternalFunction(this,8,globals));
    // Without a match: CallXOperator gets the empty stream, a symbol is returned unchanged, and
    // anything else raises OutOfTheLanguageException.
    if ( param == KStream.theEmptyStream )
      if ( exp == SymbolNames.CallXOperator ) result = KStream.theEmptyStream;
      else if (exp is SymbolAtom) result = exp;
      else throw new OutOfTheLanguageException(exp);
    break;
  }
  return result;
}
/// <summary>
/// Resumes a continuation. state holds, in order, the values given after the label when the
/// GenericInternalFunction or GenericPromise was built, and arg is the frame or value that flowed
/// in.
/// </summary>
public override Flowable call(int label, Object[] state, Sexp arg) {
  Flowable result = null;
  switch(label){
   case 0: result = this.MatchPatternWithEnding((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
    break;
   case 1: result = this.MatchListWithEnding((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
    break;
   // Per-value filter for label 3: it passes the saved frame on when the value is not FALSE.
   case 2:  {
     if ( arg != Globals.FALSE ) result = (Flowable)state[0];
      else  return KStream.theEmptyStream;
   }
    break;
   // Adjoins the frame to the saved environment and evaluates the condition. A single non-FALSE
   // value keeps the frame and a single FALSE drops it; a stream of several values is filtered
   // element by element through label 2.
   case 3:  {
     Flowable tmp_0 = null;
     tmp_0 = this.BuildConditionalResult(((Environment)state[0]).adjoin((Frame)arg), (Globals)state[1]);
     if ( tmp_0 == KStream.theEmptyStream ) result = KStream.theEmptyStream;
     else if ( tmp_0.isSingletonStream() ) { if ( tmp_0 != Globals.FALSE ) return arg; result = KStream.theEmptyStream;}
     else return tmp_0.flatmap(new GenericInternalFunction(this,2,arg));
   }
    break;
   case 4: result = this.MatchRestBinding((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
    break;
   // Advances the Symbol2 split by one element from the saved position, keeping the original
   // segment start and the frame from before that binding.
   case 5: result = this.MatchSegmentSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
    break;
   case 6: result = this.MatchTail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
    break;
   // Advances the Symbol1 split in the same way as label 5.
   case 7: result = this.MatchSegmentChoices(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
    break;
   // Builds the output for each frame against the closure's own environment. The adjoined
   // environment is stored in the static InternalFunction.addjoinresult before use.
   case 8: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = this.BuildMatchOutput(InternalFunction.addjoinresult, (Globals)state[0]);
    break;
  }
  return result;
}
#endregion
}
#endregion closures
}
