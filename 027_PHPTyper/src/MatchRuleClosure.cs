/*
 * Runs a set of interpreter closures chosen by closureid; each call to apply checks the shape of
 * the argument list, binds the arguments in a fresh frame on top of the captured environment, and
 * runs the matching body. Closure 3 takes no arguments and hands closure 4 and SourceFiles to
 * MapSegment; closure 4 passes its argument to ProcessFile, and closure 2 stores its argument in
 * CurrentFile. Closure 0 turns a string into a segment and hands closure 1 to MapHash with
 * RecordTypes. Closure 1 matches each key against that segment and appends rewritten pairs to
 * Result, which both closures share through the captured environment.
 */
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System.Xml.XPath;

using Zenletia.Kablok.Runtime; using Zenletia.Kablok.Runtime.evaluator; using Zenletia.Kablok.Runtime.evaluator.streams; using Zenletia.Kablok.Runtime.evaluator.environments; using Zenletia.Kablok.Runtime.exceptions; using Zenletia.Kablok.Runtime.parser.sexpressions; using Zenletia.Kablok.Runtime.parser.sexpressions.atoms; using Zenletia.Kablok.Runtime.parser.sexpressions.compounds; using Zenletia.Kablok.Runtime.utils; using Zenletia.Kablok.Runtime.pragmas; using Zenletia.Kablok.Runtime.loaders; using Zenletia.Kablok.Runtime.matcher; 

namespace PHPTyper
{
	[Serializable]
	public class MatchRuleClosure : ClosureAtom { public Flowable ExecuteNilBranch (Environment env, Globals globals)
 { return env.lookupVariable (TyperSymbols.MapSegment).apply (new MatchRuleClosure(4, env, globals).crossCons (env.lookupVariable (TyperSymbols.SourceFiles).crossCons (Compound.nil)), null, globals); }
 public Flowable BindFirstArgument (Compound exp, Environment env, Globals globals)
 { Frame cframe = PairFrame.nil;
 // The condition is true only for a list of exactly one element; a nil list or one with two or
 // more elements yields the empty stream, which makes apply fall back.
 if (!((exp == Compound.nil) || (exp.cdr != Compound.nil))) {
 cframe = cframe.addBinding(new Binding (TyperSymbols.FAtom, exp.car));
 return cframe; }
 else return KStream.theEmptyStream;

 }
 public Flowable ExecuteSingleArgument (Environment env, Globals globals)
 { return env.lookupVariable (TyperSymbols.ProcessFile).apply (env.lookupVariable (TyperSymbols.FAtom).crossCons (Compound.nil), null, globals); }
 public Flowable BindOperand (Compound exp, Environment env, Globals globals)
 { Frame cframe = PairFrame.nil;
 if (!((exp == Compound.nil) || (exp.cdr != Compound.nil))) {
 cframe = cframe.addBinding(new Binding (TyperSymbols.FAtom, exp.car));
 return cframe; }
 else return KStream.theEmptyStream;

 }
 /// <summary>
 /// Returns whatever setVariable returns, so the value of this closure is the result of the
 /// assignment.
 /// </summary>
 public Flowable StoreOperandValue (Environment env, Globals globals)
 { return env.setVariable (TyperSymbols.CurrentFile, env.lookupVariable (TyperSymbols.FAtom)); }
 public Flowable BindTemplateArgument (Compound exp, Environment env, Globals globals)
 { Frame cframe = PairFrame.nil;
 if (!((exp == Compound.nil) || (exp.cdr != Compound.nil))) {
 cframe = cframe.addBinding(new Binding (TyperSymbols.SAtom, exp.car));
 return cframe; }
 else return KStream.theEmptyStream;

 }
 /// <summary>
 /// Result starts as an empty segment and SSeg holds the segment form of the string s; closure 1 is
 /// then built over this same environment so that its setVariable calls update this Result.
 /// </summary>
 public Flowable RunMatchPipeline (Environment env, Globals globals)
 { (env.defineVariable(TyperSymbols.Result, env.lookupVariable (TyperSymbols.Segment).apply (Compound.nil, null, globals))).forceAllSolutions ();
 (env.defineVariable(TyperSymbols.SSeg, env.lookupVariable (TyperSymbols.StringToSegment).apply (env.lookupVariable (TyperSymbols.SAtom).crossCons (Compound.nil), null, globals))).forceAllSolutions ();
 // Only the side effects on Result matter here; forcing all solutions makes every MapHash callback
 // run before Result is read.
 env.lookupVariable (TyperSymbols.MapHash).apply ((new MatchRuleClosure(1, env, globals).crossCons (env.lookupVariable (TyperSymbols.RecordTypes).crossCons (Compound.nil))), null, globals).forceAllSolutions ();
 return env.lookupVariable (TyperSymbols.Result); }
 /// <summary>
 /// Accepts exactly two arguments and binds them to x and y in that order; any other length gives
 /// the empty stream.
 /// </summary>
 public Flowable BindTwoArguments (Compound exp, Environment env, Globals globals)
 { Frame cframe = PairFrame.nil;
 if ((exp.Length () == 2)) {
 cframe = cframe.addBinding(new Binding (TyperSymbols.XAtom, exp.car));
 exp = exp.cdr;
 cframe = cframe.addBinding(new Binding (TyperSymbols.YAtom, exp.car));
 exp = exp.cdr;
 return cframe; }
 else return KStream.theEmptyStream;

 }
 public Flowable MatchSegmentPattern (Environment env, Globals globals)
 { return MatchAndRewrite(env, globals); }
 /// <summary>
 /// The pair built by EPair from SSeg and x is taken apart by the pattern chain. It succeeds when x
 /// is a string that starts with the characters of SSeg, followed by the marker, followed by a
 /// remainder that contains no further marker.
 /// </summary>
 public Flowable MatchAndRewrite (Environment env, Globals globals)
 { Sexp gram = env.lookupVariable (TyperSymbols.EPair).apply (env.lookupVariable (TyperSymbols.SSeg).crossCons (env.lookupVariable (TyperSymbols.XAtom).crossCons (Compound.nil)), null, globals).getHead ();
 Flowable matchresults = null;
 Frame cframe = PairFrame.nil;
 if (!((matchresults = CheckFunctorPattern (gram, cframe, env, globals)) == KStream.theEmptyStream)) {
 env = env.adjoin (matchresults.getHead () as Frame);
 // Appends a one-pair segment to Result: s joined with ResultPrefix and with the symbol string
 // made from the remainder r, paired with y. crossAppend spreads the characters of r out as
 // separate arguments to StringSymbol.
 return (env.setVariable(TyperSymbols.Result, env.lookupVariable (TyperSymbols.AppendSegment).apply (env.lookupVariable (TyperSymbols.Result).crossCons (env.lookupVariable (TyperSymbols.Segment).apply (env.lookupVariable (TyperSymbols.EPair).apply (env.lookupVariable (TyperSymbols.StringAppend).apply (env.lookupVariable (TyperSymbols.SAtom).crossCons ((CachedConstants.ResultPrefix).crossCons (env.lookupVariable (TyperSymbols.StringSymbol).apply (env.lookupVariable (TyperSymbols.RAtom).crossAppend (Compound.nil), null, globals).crossCons (Compound.nil))), null, globals).crossCons (env.lookupVariable (TyperSymbols.YAtom).crossCons (Compound.nil)), null, globals).crossCons (Compound.nil), null, globals).crossCons (Compound.nil)), null, globals)));
 };
 // A key that does not match leaves Result unchanged.
 return Compound.nil;

 }
 public Flowable CheckFunctorPattern (Sexp exp, Frame cframe, Environment env, Globals globals)
 { exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.EPair);
 if (!(exp == null)) return BindPatternTail ((exp as Compound).cdr, cframe, env, globals);
 else return KStream.theEmptyStream;

 }
 /// <summary>
 /// Binds the first element to SSeg, then requires exactly one more element, which must be a string
 /// atom.
 /// </summary>
 public Flowable BindPatternTail (Compound exp, Frame cframe, Environment env, Globals globals)
 { if (!(exp == Compound.nil)) {
 cframe = cframe.addBinding(new Binding (TyperSymbols.SSeg, exp.car));
 exp = exp.cdr; }
 else return KStream.theEmptyStream;

 if (!((exp == Compound.nil) || (exp.cdr != Compound.nil)))
 return MatchStringPattern (exp.car, cframe, env, globals);
 else return KStream.theEmptyStream;

 }
 public Flowable MatchStringPattern (Sexp exp, Frame cframe, Environment env, Globals globals)
 { if (exp is StringAtom) return MatchCharListPattern ((exp as StringAtom).toCharList (), cframe, env, globals);
 else return KStream.theEmptyStream;

 }
 public Flowable MatchCharListPattern (Compound exp, Frame cframe, Environment env, Globals globals)
 { return MatchSegmentBinding (exp, cframe, env, globals); }
 /// <summary>
 /// Walks the segment from start to end and requires each of its elements to equal the next
 /// character of the string. Example: a segment of a,b against the string a,b,marker,c,d leaves
 /// marker,c,d for the next step; a string shorter than the segment fails.
 /// </summary>
 public Flowable MatchSegmentBinding (Compound exp, Frame cframe, Environment env, Globals globals)
 { Compound end = null;
 Compound start = null;
 Sexp val = cframe.getBinding (TyperSymbols.SSeg).firstValue ();
 if (val is SegmentAtom) { SegmentAtom sval = val as SegmentAtom;
 end = sval.getEnd ();
 start = sval.getStart (); }
 else throw new System.Exception ("Matcher evaluation error #3055: Invalid binding of segment");
 while (!(start == end)) {
 if (!(exp == Compound.nil)) {
 if (!exp.car.equalp (start.car))
 return KStream.theEmptyStream;
 }
 else return KStream.theEmptyStream;
 start = start.cdr;
 exp = exp.cdr; }
 return SkipLeadingMarker (exp, cframe, env, globals);

 }
 /// <summary>
 /// The character right after the prefix must be the marker; a string that ends exactly at the
 /// prefix fails here.
 /// </summary>
 public Flowable SkipLeadingMarker (Compound exp, Frame cframe, Environment env, Globals globals)
 { if ((!(exp == Compound.nil)) && exp.car.equalp (CachedConstants.SegmentMarker))
 exp = exp.cdr;
 else return KStream.theEmptyStream;

 return MatchSegmentSequence (exp, exp, cframe, env, globals);

 }
 /// <summary>
 /// r is bound to a segment that starts empty at iseg and whose end moves forward one element for
 /// each character accepted. With c,d left after the marker, r ends as c,d; with nothing left, r is
 /// an empty segment and the match still succeeds.
 /// </summary>
 public Flowable MatchSegmentSequence (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
 { Flowable matchresults = null;
 Frame cframeClosure = cframe;
 SegmentAtom s = new SegmentAtom (iseg, exp);
 cframe = cframe.addBinding(new Binding (TyperSymbols.RAtom, s));
 while (!(exp == Compound.nil)) {
 // Each element is checked against cframeClosure, which lacks the r binding; the frame that is
 // finally returned is cframe, which carries r.
 if (!((matchresults = TryMatchElement (exp.car, cframeClosure, env, globals)) == KStream.theEmptyStream)) {

 exp = exp.cdr;
 if (matchresults.isSingletonStream ())
 cframeClosure = matchresults.getHead () as Frame;
 else {
 // When a step gives several frames, the rest of the scan continues once for each frame through
 // call label 0, with the position already advanced.
 Flowable resultsClosure = matchresults;
 object[] state = new object[] { exp, iseg, env, globals };
 return resultsClosure.flatmap (new GenericInternalFunction (this, 0, state)); } }
 else return MatchEndOfList (exp, cframe, env, globals);
 s.setEnd (exp); }
 return MatchEndOfList (exp, cframe, env, globals);

 }
 /// <summary>
 /// Inverts MatchMarkerSymbol: the marker is rejected and any other element passes with the frame
 /// unchanged.
 /// </summary>
 public Flowable TryMatchElement (Sexp exp, Frame cframe, Environment env, Globals globals)
 { if (!(MatchMarkerSymbol (exp, cframe, env, globals) == KStream.theEmptyStream))
 return KStream.theEmptyStream;
 else return cframe;

 }
 public Flowable MatchEndOfList (Compound exp, Frame cframe, Environment env, Globals globals)
 { if (exp == Compound.nil) return cframe;
 else return KStream.theEmptyStream;

 }
 public Flowable MatchMarkerSymbol (Sexp exp, Frame cframe, Environment env, Globals globals)
 { if (!(exp.equalp (CachedConstants.SegmentMarker)))
 return KStream.theEmptyStream;
 else return cframe;

 }

 /// <summary>
 /// Resumes MatchSegmentSequence for the flatmap set up in MatchSegmentSequence, taking the saved
 /// position, segment start, environment and globals from state and the frame from arg.
 /// </summary>
 public override Flowable call(int label, object[] state, Sexp arg){ Flowable retvalue = null; switch (label) {case 0: retvalue = MatchSegmentSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
default: retvalue = null; break; } return retvalue; }
 /// <summary>
 /// closureid selects the body that apply runs; the environment passed to base is the env that
 /// every body is adjoined onto.
 /// </summary>
 private int closureid = 0; public MatchRuleClosure(int cid, Environment env, Globals globals): base(env) {  closureid = cid; }

 /// <summary>
 /// Each case binds the arguments, and only when the binding succeeds does it run the body in env
 /// adjoined with the new frame; otherwise matchresult stays empty for the fallback below.
 /// </summary>
 public override Flowable apply (Compound args, Flowable exp, Globals globals) {
Flowable matchresult=null;
Flowable retvalue=null;
switch(closureid) {
case 4: matchresult = BindFirstArgument (args, env, globals);
 if (matchresult!=KStream.theEmptyStream) retvalue=ExecuteSingleArgument (env.adjoin(matchresult.getHead () as Frame), globals);
break;
case 1: matchresult = BindTwoArguments (args, env, globals);
 if (matchresult!=KStream.theEmptyStream) retvalue=MatchSegmentPattern (env.adjoin(matchresult.getHead () as Frame), globals);
break;
// Closure 3 accepts only the nil argument list and binds nothing, so it uses the empty PairFrame.
case 3: if (args == Compound.nil) { matchresult = PairFrame.nil;
 retvalue=ExecuteNilBranch (env.adjoin(matchresult.getHead () as Frame), globals); }
 else matchresult=KStream.theEmptyStream;
break;
case 2: matchresult = BindOperand (args, env, globals);
 if (matchresult!=KStream.theEmptyStream) retvalue=StoreOperandValue (env.adjoin(matchresult.getHead () as Frame), globals);
break;
case 0: matchresult = BindTemplateArgument (args, env, globals);
 if (matchresult!=KStream.theEmptyStream) retvalue=RunMatchPipeline (env.adjoin(matchresult.getHead () as Frame), globals);
break;
	}
 // Reached when the arguments did not fit: the CallXOperator marker gives the empty stream, any
 // other symbol is returned as it is, and anything else throws.
 if (matchresult == KStream.theEmptyStream) {
 if (exp == TyperSymbols.CallXOperator) retvalue = KStream.theEmptyStream;
 else if (exp is SymbolAtom) retvalue = exp;
 else throw new OutOfTheLanguageException (exp); }
// An unknown closureid leaves both values null, so null is returned.
return retvalue;
 }
}
}
