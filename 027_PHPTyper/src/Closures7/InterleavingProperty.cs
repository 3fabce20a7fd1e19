/*
 * Matches an expression against four alternative functor patterns and merges their results into
 * one stream of frames. The entry point starts from an empty pair frame and evaluates the Plus
 * pattern first. The Ampersand, Bang and Array patterns follow through a chain of promises that
 * reenter call with labels 2, 1 and 0, each interleaving its own result with the next. Plus and
 * Ampersand bind S to a segment of the expression's arguments, while Bang and Array accept exactly
 * one argument and leave the frame unchanged. A pattern whose keyword check fails contributes the
 * empty stream.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.types;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures7 {
using LISTOFCOMPOUNDS = System.Collections.Generic.List<Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound>;

                
/// <summary>
/// Subclass of Property: smatch is the entry point, and call is the target the promises created
/// here are built around.
/// </summary>
[System.Serializable]
public class InterleavingProperty :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
	// helper methods
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateInterleaved( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// Kept so that the deferred patterns are started from the same frame that was handed to the
	// Plus pattern.
	Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame = cframe;
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
	// Only the Plus pattern is evaluated right away, and its result heads the interleaved stream.
	result = this.MatchFourthFunctor( exp, cframe, env, globals);
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = result;
	InterleavingProperty promiseTarget = this;
	// Label 2 makes call evaluate Ampersand next, which defers Bang under label 1, which defers
	// Array under label 0.
	int label = 2;
	// The order exp, frame, env, globals is fixed. Every case in call casts state[0] to state[3]
	// in exactly this order, so reordering breaks each continuation.
	object[] state = new object[] { exp, savedFrame, env, globals};
	// The three remaining patterns are not evaluated here; they sit behind the promise given to
	// interleave.
	return stream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(promiseTarget, label , state));
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHead( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return this.MatchHeadFunctor( exp, cframe, env, globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSecond( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return this.MatchSecondFunctor( exp, cframe, env, globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateThird( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return this.MatchThirdFunctor( exp, cframe, env, globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadFunctor( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// A null from the keyword check counts as no match and yields the empty stream. Otherwise exp
	// is cast to Compound and its cdr, the argument list, is passed on.
	exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.ArrayKeyword);
	if(exp != null)
	return SingleArgumentFrame(((Compound)exp).cdr, cframe, env, globals);
	else return KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SingleArgumentFrame( Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// Succeeds only for a one-element argument list. With one argument x the list is (x), non-nil
	// with a nil tail, so cframe is returned unchanged. No arguments gives nil and two arguments
	// leave a non-nil tail, so both yield the empty stream.
	if(exp != Compound.nil && exp.cdr == Compound.nil) return cframe;
	else return KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondFunctor( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// Same keyword test as the head pattern, here for the Bang keyword.
	exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.BangKeyword);
	if(exp != null)
	return SingleArgumentFrameOfSecond(((Compound)exp).cdr, cframe, env, globals);
	else return KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SingleArgumentFrameOfSecond( Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// Same one-argument rule as SingleArgumentFrame: the frame passes through and nothing is
	// bound.
	if(exp != Compound.nil && exp.cdr == Compound.nil) return cframe;
	else return KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdFunctor( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// The Ampersand form has no arity check; its whole argument list is handed on to be bound as a
	// segment.
	exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.AmpersandKeyword);
	if(exp != null)
	return BindSegmentFrame(((Compound)exp).cdr, cframe, env, globals);
	else return KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame( Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	// The argument list is passed twice, as the segment contents and as iseg.
	return this.AddSegmentBinding( exp, exp, cframe, env, globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	// Binds S to a segment running from the start of the argument list up to nil. With no
	// arguments the segment both starts and ends at nil. The extended frame is returned directly
	// as this pattern's result.
	return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFourthFunctor( Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	// Checked like the other patterns; this is the one evaluated eagerly, from
	// EvaluateInterleaved.
	exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.PlusKeyword);
	if(exp != null)
	return BindSegmentFrameTail(((Compound)exp).cdr, cframe, env, globals);
	else return KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrameTail( Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return this.AddSegmentBindingTail( exp, exp, cframe, env, globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBindingTail(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	// Same binding as AddSegmentBinding, so Plus and Ampersand matches produce frames of the same
	// shape and differ only in which keyword matched.
	return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
}
/// <summary>
/// Entry point for the promises: label selects the pattern to run, and state carries the arguments
/// of the original smatch call.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call( int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
	// helper method invocations
	switch(label) {
		// Label 0 ends the chain: the Array pattern is evaluated with no further promise.
		case 0:
			return EvaluateHead((Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
		// Label 1 evaluates Bang and defers Array behind label 0, rebuilding the state array from
		// the same four values.
		case 1:
			return EvaluateSecond((Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { (Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
		// Label 2 evaluates Ampersand and defers Bang behind label 1. The full order of
		// alternatives is therefore Plus, Ampersand, Bang, Array.
		case 2:
			return EvaluateThird((Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[] { (Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
	}
	return null;
}
	// constructors
	public InterleavingProperty(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g):base(){
	// The instance keeps env and globals, but smatch reads its own parameters of the same names
	// instead of these fields.
	this.env = e;
	this.globals = g;
	this.type = SymbolConstants.DominantType;
	// Constructing an instance defines DominantType in e as this object, so e must be non-null and
	// creation changes that environment.
	this.env.defineVariable(SymbolConstants.DominantType, this);
	}
	// entry point method
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
	// Matching always begins from the empty pair frame, so any binding in a result comes from the
	// segment patterns.
	Zenletia.Kablok.Runtime.evaluator.environments.Frame startFrame = PairFrame.nil;
	result = this.EvaluateInterleaved( exp, startFrame, env, globals);
	return result;
}
}
}
