/*
 * Implements a closure that rewrites an argument list using one of four pattern rules, chosen by
 * the id given to the constructor. Each rule scans the list for the first element that is a
 * compound whose head equals PatternSymbols.m23476, either directly or as the inner expression of
 * a typed expression. A match binds four keys in a frame: SegmentKey (the elements before it),
 * HeadKey, RestSegmentKey (the rest of that element) and TailSegmentKey (the elements after it).
 * The frames come back as a lazy stream that yields one frame per matching position. The rewrite
 * extends the closure's environment with a frame and applies a rule-specific function to the
 * rebuilt list. Deferred steps are created with numeric labels, and call routes those labels back
 * into the matching and rewriting methods.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.tokenizers;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
// region dispH
	[System.Serializable]
public class RewriteRulesClosure : ClosureAtom {
	// region disp
private int closureid = 0;
/// <summary>
/// The id selects the rule that apply uses; the switch there handles the values 0 to 3.
/// </summary>
public RewriteRulesClosure( int cid , Environment env, Globals globals) : base(env){
	closureid = cid;
}
/// <summary>
/// Matches args against the selected rule. When exp is not TerminatorKey, only the first match is
/// rewritten. When exp is TerminatorKey, every match in the stream is rewritten. When nothing
/// matches, exp itself decides the result.
/// </summary>
public override  Flowable apply(Compound args, Flowable exp, Globals globals)
{
	Flowable val = null;
	Flowable testresult = null;
	// The match and rewrite methods for each id are fixed by this switch. The rules' match methods
	// are identical apart from the labels they pass to their continuations.
	switch(closureid)
	{
	
		case 3:
		testresult = MatchRule3(args, env, globals);
		// A failed match is the shared empty stream, compared by reference. The fallback after the
		// switch uses the same check.
		if (testresult != KStream.theEmptyStream){
			// Only the head of the match stream is adjoined, so later matching positions are never
			// computed on this path.
			if (exp != PatternSymbols.TerminatorKey) {
				
				
				val = RewriteRule3( env.adjoin((Frame)testresult.getHead()), globals);
				
			} else 
			{
				// Label 11 makes call adjoin each frame in the stream and rewrite with rule 3. The
				// results of all matching positions are joined by flatmap.
				val = testresult.flatmap(new GenericInternalFunction(this, 11, new object[]{globals}));
			}
		}
		
		break;
	
	
		case 2:
		testresult = MatchRule2(args, env, globals);
		if (testresult != KStream.theEmptyStream){
			if (exp != PatternSymbols.TerminatorKey) {
				
				
				val = RewriteRule2( env.adjoin((Frame)testresult.getHead()), globals);
				
			} else 
			{
				val = testresult.flatmap(new GenericInternalFunction(this, 8, new object[]{globals}));
			}
		}
		
		break;
	
	
		case 1:
		testresult = MatchRule0(args, env, globals);
		if (testresult != KStream.theEmptyStream){
			if (exp != PatternSymbols.TerminatorKey) {
				
				
				val = RewriteRule1( env.adjoin((Frame)testresult.getHead()), globals);
				
			} else 
			{
				val = testresult.flatmap(new GenericInternalFunction(this, 5, new object[]{globals}));
			}
		}
		
		break;
	
	
		case 0:
		testresult = MatchRule1(args, env, globals);
		if (testresult != KStream.theEmptyStream){
			if (exp != PatternSymbols.TerminatorKey) {
				
				
				val = RewriteRule0( env.adjoin((Frame)testresult.getHead()), globals);
				
			} else 
			{
				val = testresult.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
			}
		}
		
		break;
	
	
	
	}
	// executes when none of the matching rules can be applied
	if (testresult == KStream.theEmptyStream){
		// A terminator with no match gives an empty stream. A bare symbol is returned unchanged.
		// Any other expression is rejected with an exception.
		if (exp == PatternSymbols.TerminatorKey) {
			val = KStream.theEmptyStream;
		}else if (exp is SymbolAtom) {
			val = exp;
		} else {
			throw new OutOfTheLanguageException(exp);
		}
	}
	return val;
}
	// endregion disp
	// region eval-meleverything
public   Flowable MatchRule3(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
	// Starts the scan at the first element with an empty frame, so the segment before a match
	// begins at the list start.
	return (MatchRule3Segment(exp, exp, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals));
}
/// <summary>
/// Tries each position in turn, from exp to the end of the list. At the first position where the
/// element matches, it returns those frames interleaved with a promise. When forced, the promise
/// restarts the scan one element further on, so every matching position is reached lazily.
/// </summary>
public Flowable MatchRule3Segment (Compound exp , Compound iseg , Frame cframe, Environment env, Globals globals) {
	// Holds the frame from before SegmentKey was bound. A retry can then bind a new segment
	// without keeping the old one.
	Frame iframe = cframe;
	Flowable partresult = null;
	// The segment runs from iseg to the current position. setEnd in the loop step moves its end as
	// exp advances. A match at the first element therefore gives an empty prefix.
	SegmentAtom cseg = new SegmentAtom (iseg, exp);
	cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cseg));
	// Example for the list (a (m x y) b), where m is the required head. Suppose a fails the
	// element check. At (m x y) the frame gets Segment (a), Head m, Rest (x y) and Tail (b). The
	// promise then resumes the scan at b.
	for(; exp != Compound.nil; exp = exp.cdr, cseg.setEnd(exp))
	{
		 if ((partresult = MatchRule3Element(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				 // Label 10 calls this method again with exp.cdr, the same iseg and the saved
				 // iframe. A new SegmentAtom is therefore built for the next position.
				 return (partresult.interleave(new GenericPromise(this, 10, new object[]{exp, iseg, iframe, env, globals})));
		 }
	}
	// The loop only ends when exp is nil, and for nil MatchRule3Element returns the empty stream.
	return (MatchRule3Element(exp, cframe, env, globals));
}
	// region eval-basic
public   Flowable MatchRule3Element(Compound exp, Frame cframe, Environment env, Globals globals) {
	// Matches the element at the current position. Label 9 then binds the elements after it,
	// exp.cdr, as the tail on each frame that results.
	if (exp != Compound.nil) {
		return (MatchRule3Application(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[]{exp.cdr, env, globals})));
	} else
		return (KStream.theEmptyStream);
}
/// <summary>
/// The iseg argument passed on here is not used; the tail always runs from exp to the end of the
/// list.
/// </summary>
public Flowable BindRule3Tail(Compound exp, Frame cframe, Environment env, Globals globals){
	return (BindRule3TailSegment(exp, exp, cframe, env, globals));
}
public Flowable BindRule3TailSegment (Compound exp , Compound iseg,Frame cframe, Environment env, Globals globals) {
	// The frame is returned directly as the Flowable result, giving a single frame for this match.
	cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion eval-basic
	// region meval-application
public   Flowable MatchRule3Application(Sexp exp, Frame cframe, Environment env, Globals globals) {
	// Only elements that wfeCheckExpression accepts go on to the head test. The cast requires the
	// checked result to be a Compound.
	if((exp = WfeHelper.wfeCheckExpression(exp)) != null){
		return (MatchRule3Head((Compound)exp, cframe, env, globals));
	}
	return (KStream.theEmptyStream);
}
/// <summary>
/// An empty compound fails. Otherwise the head must equal m23476, or be a typed expression whose
/// inner expression equals it.
/// </summary>
public Flowable MatchRule3Head (Compound exp,Frame cframe, Environment env, Globals globals) {
	if(exp != Compound.nil) {
		if (!exp.car.equalp(PatternSymbols.m23476))
		 if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.m23476)))
			return KStream.theEmptyStream;
		 // HeadKey holds the car as found, including any typed wrapper. The rewrite applies this
		 // bound value as a function.
		 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
		 exp = exp.cdr;
	} else return KStream.theEmptyStream;
	return (BindRule3Rest(exp, exp, cframe, env, globals));
}
public Flowable BindRule3Rest (Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	// RestSegmentKey covers everything after the head within the matched element.
	cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion meval-application
	// endregion eval-meleverything
	// region eval-application
public   Flowable RewriteRule3( Environment env, Globals globals) {
	// Builds the rewrite in these steps. The bound head is applied to the Rest elements.
	// ConcatFunction is applied to a one-element list holding that result. The Concat result is
	// consed onto the Tail elements. Segment is prepended to that list. Finally the function bound
	// to z123455 is applied to the whole list. With the earlier example this gives z123455 applied
	// to (a, Concat(m applied to (x y)), b).
	return (env.lookupVariable(PatternSymbols.z123455).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null, globals).crossCons(Compound.nil),null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null, globals));
}
	// endregion eval-application
	// region eval-meleverything
public   Flowable MatchRule2(Compound exp, Environment env, Globals globals) {
	// Same scan as rule 3. Its continuations use labels 6 (tail binding) and 7 (retry).
	return (MatchRule2Segment(exp, exp, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals));
}
/// <summary>
/// Restarts through label 7 from the position after the first match. iframe keeps the frame without
/// the segment binding.
/// </summary>
public Flowable MatchRule2Segment (Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	Frame iframe = cframe;
	Flowable partresult = null;
	SegmentAtom cseg = new SegmentAtom (iseg, exp);
	cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cseg));
	for(; exp != Compound.nil; exp = exp.cdr, cseg.setEnd(exp))
	{
		 if ((partresult = MatchRule2Element(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				 return (partresult.interleave(new GenericPromise(this, 7, new object[]{exp, iseg, iframe, env, globals})));
		 }
	}
	return (MatchRule2Element(exp, cframe, env, globals));
}
	// region eval-basic
public   Flowable MatchRule2Element(Compound exp, Frame cframe, Environment env, Globals globals) {
	if (exp != Compound.nil) {
		// Label 6 binds the elements after the matched element as TailSegmentKey on each frame.
		return (MatchRule2Application(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[]{exp.cdr, env, globals})));
	} else
		return (KStream.theEmptyStream);
}
public Flowable BindRule2Tail(Compound exp, Frame cframe, Environment env, Globals globals){
	return (BindRule2TailSegment(exp, exp, cframe, env, globals));
}
public Flowable BindRule2TailSegment (Compound exp , Compound iseg,Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion eval-basic
	// region meval-application
public   Flowable MatchRule2Application(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if((exp = WfeHelper.wfeCheckExpression(exp)) != null){
		return (MatchRule2Head((Compound)exp, cframe, env, globals));
	}
	return (KStream.theEmptyStream);
}
/// <summary>
/// Head test identical to rule 3: the head must be m23476, directly or as the inner expression of a
/// typed expression.
/// </summary>
public Flowable MatchRule2Head (Compound exp,Frame cframe, Environment env, Globals globals) {
	if(exp != Compound.nil) {
		if (!exp.car.equalp(PatternSymbols.m23476))
		 if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.m23476)))
			return KStream.theEmptyStream;
		 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
		 exp = exp.cdr;
	} else return KStream.theEmptyStream;
	return (BindRule2Rest(exp, exp, cframe, env, globals));
}
public Flowable BindRule2Rest(Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion meval-application
	// endregion eval-meleverything
	// region eval-application
public   Flowable RewriteRule2( Environment env, Globals globals) {
	// Same list construction as rule 3, but the outer function is the one bound to z123463.
	return (env.lookupVariable(PatternSymbols.z123463).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null, globals).crossCons(Compound.nil),null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null, globals));
}
	// endregion eval-application
	// region eval-meleverything
public   Flowable MatchRule1(Compound exp, Environment env, Globals globals) {
	// Same scan again. Its continuations use labels 3 (tail binding) and 4 (retry).
	return (MatchRule1Segment(exp, exp, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals));
}
public Flowable MatchRule1Segment (Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	Frame iframe = cframe;
	Flowable partresult = null;
	SegmentAtom cseg = new SegmentAtom (iseg, exp);
	cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cseg));
	for(; exp != Compound.nil; exp = exp.cdr, cseg.setEnd(exp))
	{
		 if ((partresult = MatchRule1Element(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				 // Label 4 resumes this scan one element past the position that just matched.
				 return (partresult.interleave(new GenericPromise(this, 4, new object[]{exp, iseg, iframe, env, globals})));
		 }
	}
	return (MatchRule1Element(exp, cframe, env, globals));
}
	// region eval-basic
public   Flowable MatchRule1Element(Compound exp, Frame cframe, Environment env, Globals globals) {
	if (exp != Compound.nil) {
		// Label 3 binds the tail on each frame from the head match.
		return (MatchRule1Application(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals})));
	} else
		return (KStream.theEmptyStream);
}
public Flowable BindRule1Tail(Compound exp, Frame cframe, Environment env, Globals globals){
	return (BindRule1TailSegment(exp, exp, cframe, env, globals));
}
public Flowable BindRule1TailSegment (Compound exp , Compound iseg,Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion eval-basic
	// region meval-application
public   Flowable MatchRule1Application(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if((exp = WfeHelper.wfeCheckExpression(exp)) != null){
		return (MatchRule1Head((Compound)exp, cframe, env, globals));
	}
	return (KStream.theEmptyStream);
}
public Flowable MatchRule1Head (Compound exp,Frame cframe, Environment env, Globals globals) {
	if(exp != Compound.nil) {
		if (!exp.car.equalp(PatternSymbols.m23476))
		 if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.m23476)))
			return KStream.theEmptyStream;
		 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
		 exp = exp.cdr;
	} else return KStream.theEmptyStream;
	return (BindRule1Rest(exp, exp, cframe, env, globals));
}
public Flowable BindRule1Rest (Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion meval-application
	// endregion eval-meleverything
	// region eval-application
public   Flowable RewriteRule1( Environment env, Globals globals) {
	// Same list construction, with the outer function bound to m23462.
	return (env.lookupVariable(PatternSymbols.m23462).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null, globals).crossCons(Compound.nil),null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null, globals));
}
	// endregion eval-application
	// region eval-meleverything
public   Flowable MatchRule0(Compound exp, Environment env, Globals globals) {
	// Same scan. Its continuations use labels 0 (tail binding) and 1 (retry).
	return (MatchRule0Segment(exp, exp, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals));
}
public Flowable MatchRule0Segment (Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	Frame iframe = cframe;
	Flowable partresult = null;
	SegmentAtom cseg = new SegmentAtom (iseg, exp);
	cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, cseg));
	for(; exp != Compound.nil; exp = exp.cdr, cseg.setEnd(exp))
	{
		 if ((partresult = MatchRule0Element(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				 // Label 1 resumes the scan one element past the position that just matched.
				 return (partresult.interleave(new GenericPromise(this, 1, new object[]{exp, iseg, iframe, env, globals})));
		 }
	}
	return (MatchRule0Element(exp, cframe, env, globals));
}
	// region eval-basic
public   Flowable MatchRule0Element(Compound exp, Frame cframe, Environment env, Globals globals) {
	if (exp != Compound.nil) {
		// Label 0 binds the tail on each frame from the head match.
		return (MatchRule0Application(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals})));
	} else
		return (KStream.theEmptyStream);
}
public Flowable BindRule0Tail(Compound exp, Frame cframe, Environment env, Globals globals){
	return (BindRule0TailSegment(exp, exp, cframe, env, globals));
}
public Flowable BindRule0TailSegment (Compound exp , Compound iseg,Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion eval-basic
	// region meval-application
public   Flowable MatchRule0Application(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if((exp = WfeHelper.wfeCheckExpression(exp)) != null){
		return (MatchRule0Head((Compound)exp, cframe, env, globals));
	}
	return (KStream.theEmptyStream);
}
public Flowable MatchRule0Head (Compound exp,Frame cframe, Environment env, Globals globals) {
	if(exp != Compound.nil) {
		if (!exp.car.equalp(PatternSymbols.m23476))
		 if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.m23476)))
			return KStream.theEmptyStream;
		 cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
		 exp = exp.cdr;
	} else return KStream.theEmptyStream;
	return (BindRule0Rest(exp, exp, cframe, env, globals));
}
public Flowable BindRule0Rest(Compound exp , Compound iseg, Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
	return (cframe);
}
	// endregion meval-application
	// endregion eval-meleverything
	// region eval-application
public   Flowable RewriteRule0( Environment env, Globals globals) {
	// Same list construction, with the outer function bound to z123461.
	return (env.lookupVariable(PatternSymbols.z123461).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null, globals).crossCons(Compound.nil),null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null, globals));
}
	// endregion eval-application
	// region call
public override Flowable call(int label, object[] state, Sexp arg)
{
	// Resumes a deferred step by its label. A label not listed here leaves the result null.
	Flowable val = null;
	// The state array is laid out by the creating call. Tail labels get {rest, env, globals} with
	// the frame as arg. Retry labels get {position, iseg, iframe, env, globals}. Rewrite labels
	// get {globals} with a match stream as arg.
	switch(label)
	{
		// Labels 0, 3, 6 and 9 bind the tail for rules 0 to 3 on the frame passed in as arg.
		case 0:
		val = BindRule0Tail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
		break;
		// Labels 1, 4, 7 and 10 restart the segment scan at the element after state[0].
		case 1:
		val = MatchRule0Segment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
		break;
		case 2:
		// Labels 2, 5, 8 and 11 adjoin the head frame of arg to the closure's own env, not an env
		// from state. The extended environment is stored in InternalFunction.addjoinresult before
		// the rewrite uses it.
		InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		val = RewriteRule0(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
		case 3:
		val = BindRule1Tail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
		break;
		case 4:
		val = MatchRule1Segment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
		break;
		case 5:
		InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		val = RewriteRule1(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
		case 6:
		val = BindRule2Tail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
		break;
		case 7:
		val = MatchRule2Segment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
		break;
		case 8:
		InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		val = RewriteRule2(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
		case 9:
		val = BindRule3Tail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
		break;
		case 10:
		val = MatchRule3Segment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
		break;
		case 11:
		InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		val = RewriteRule3(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
	}
	return val;
}
	// endregion call
}
// endregion dispH
}
