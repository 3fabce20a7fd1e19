/*
 * Finds the elements of an argument list that are well-formed expressions led by the pattern head,
 * and rewrites the list around each match by calling a rule function looked up in the environment.
 * Four parallel pipelines (sequence, phrase, clause and block) run the same steps and differ only
 * in the rule function they call and the labels they use. In each pipeline the Top method starts
 * an empty frame and the Body method binds the prefix segment while trying each position in turn.
 * The Element and Form methods then bind the head and its rest, and the Segment method binds the
 * tail after the match. Matches come back lazily as a stream of frames, and deferred steps
 * re-enter through call with an integer label and a state array. apply picks the pipeline by
 * closure id and either applies the rule to the first frame or maps it over every frame.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
	[System.Serializable]
	public class EvaluationClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Re-entry point for deferred work: each GenericInternalFunction and GenericPromise built
		/// below carries this closure, a label and a state array, and the label chosen here must
		/// match the layout of that array. Labels come in triples per pipeline: 0–2 sequence, 3–5
		/// phrase, 6–8 clause, 9–11 block. The first of each triple binds the tail after a matched
		/// element, the second resumes the scan one position further, and the third applies the
		/// rule to one match frame.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
			// A label outside 0–11 falls through the switch, so null is returned.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
switch(label){
// State is {list after the matched element, env, globals} as packed by EvaluateSequenceItems; arg
// is the frame produced for that element, so the tail binding is stacked on top of it.
case 0:result=RunSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);break;
// State is {position that just matched, list start, frame before the segment binding, env,
// globals} as packed by the promise in EvaluateSequenceBody; taking cdr restarts the scan one
// element further with a fresh prefix segment.
case 1:result=EvaluateSequenceBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);break;
// Each match frame is adjoined to this closure's env so the rule can look up the bound keys. The
// result goes into the static InternalFunction.addjoinresult, which every instance shares; each of
// these cases overwrites it and reads it back at once.
case 2:Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
// State holds only globals, the one-item array built in apply for label 2.
result=ApplySequenceRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);break;
// Phrase counterpart of label 0: arg is the element's frame and state comes from
// EvaluatePhraseItems.
case 3:result=EvaluatePhraseSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);break;
// Phrase counterpart of label 1, forced lazily when the interleaved stream from EvaluatePhraseBody
// needs more matches.
case 4:result=EvaluatePhraseBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);break;
// Same adjoin-then-apply step as label 2, feeding ApplyPhraseRule.
case 5:Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
result=ApplyPhraseRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);break;
// Clause counterpart of label 0, reached from the flatmap in EvaluateClauseItems.
case 6:result=EvaluateClauseSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);break;
// Clause counterpart of label 1; state[2] is the frame saved before SegmentKey was bound, so the
// resumed scan binds its own segment.
case 7:result=EvaluateClauseBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);break;
// Same adjoin-then-apply step, feeding ApplyClauseRule.
case 8:Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
result=ApplyClauseRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);break;
// Block counterpart of label 0, reached from the flatmap in EvaluateBlockItems.
case 9:result=EvaluateBlockSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);break;
// Block counterpart of label 1, resuming EvaluateBlockBody after the position that matched.
case 10:result=EvaluateBlockBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);break;
// Same adjoin-then-apply step, feeding ApplyBlockRule.
case 11:Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
result=ApplyBlockRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);break;
}
return result;
}
		/// <summary>
		/// Selects the pipeline in apply: 0 sequence, 1 phrase, 2 clause, 3 block. It is set once
		/// in the constructor.
		/// </summary>
		private int closureid=0;
		/// <summary>
		/// With a cid other than 0–3, apply matches no case and returns null.
		/// </summary>
		public EvaluationClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){
closureid=cid;}
		/// <summary>
		/// args is the list to scan and exp decides what to return. With at least one match, a
		/// non-nil exp means only the first match frame is used, at once; a nil exp flatmaps over
		/// every match frame lazily through label 2, 5, 8 or 11. With no match, a nil exp gives the
		/// empty stream, a SymbolAtom exp is returned unchanged, and any other exp raises
		/// OutOfTheLanguageException.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
Zenletia.Kablok.Runtime.evaluator.Globals globals){
// trial is the stream of match frames; it stays null when closureid is not 0–3.
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null,trial=null;
switch(closureid){
// Block pipeline. trial.getHead() is the first match frame, adjoined to env so ApplyBlockRule can
// find SegmentKey, HeadKey, RestSegmentKey and TailSegmentKey.
case 3:trial=EvaluateBlockTop(args,env,globals);
// Compared by reference with the shared empty-stream instance, which every pipeline returns on
// failure.
if(trial!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.Sexp._nil)
result=ApplyBlockRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)trial.getHead()),globals);
else result=trial.flatmap(
new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,11,
new object[1]{globals}));}break;
// Clause pipeline, with the same two result modes and label 8 for the lazy mapping.
case 2:trial=EvaluateClauseTop(args,env,globals);
if(trial!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.Sexp._nil)
result=ApplyClauseRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)trial.getHead()),globals);
else result=trial.flatmap(
new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,
new object[1]{globals}));}break;
// Phrase pipeline, using label 5 for the lazy mapping over all frames.
case 1:trial=EvaluatePhraseTop(args,env,globals);
if(trial!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.Sexp._nil)
result=ApplyPhraseRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)trial.getHead()),globals);
else result=trial.flatmap(
new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,
new object[1]{globals}));}break;
// Sequence pipeline, using label 2 for the lazy mapping over all frames.
case 0:trial=EvaluateSequenceTop(args,env,globals);
if(trial!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.Sexp._nil)
result=ApplySequenceRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)trial.getHead()),globals);
else result=trial.flatmap(
new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,
new object[1]{globals}));}break;
}
// Runs after the switch; when trial is the empty stream, result is still null here and one of the
// three no-match outcomes replaces it.
if(trial==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if(exp==Zenletia.Kablok.Runtime.parser.sexpressions.Sexp._nil) result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result=exp;
else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp);
return result;
}
		/// <summary>
		/// The scan starts from the empty PairFrame with iseg equal to exp, so the first prefix
		/// segment is empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBlockTop(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame nextframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateBlockBody(exp,exp,nextframe,env,globals);}
		/// <summary>
		/// exp is the current scan position, iseg the list start, and cframe the frame to extend.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBlockBody(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Saved before SegmentKey is added so a resumed scan (label 10) rebinds SegmentKey from the
// caller's frame.
Zenletia.Kablok.Runtime.evaluator.environments.Frame hokey=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
// segout spans from iseg up to the current position. It is bound into cframe once and then moved
// in place by setEnd, so the binding always reflects the position where a match was found.
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segout=
new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segout));
// setEnd runs after exp advances, so the segment ends at the new position. Example: for (a (H x)
// b) with H the pattern head and only (H x) matching, the try at a fails and the segment then
// spans (a). The try at (H x) yields a frame with SegmentKey (a), HeadKey H, RestSegmentKey (x)
// and TailSegmentKey (b). The first non-empty result is returned interleaved with a promise that
// scans later positions only when forced.
for(;exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr, segout.setEnd(exp))
 if((result=EvaluateBlockItems(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
   return result.interleave(
(Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(this,
					10,
					new object[]{exp,iseg,hokey,env,globals}));
// Reached only when every position failed; exp is nil here, so this returns the empty stream.
return EvaluateBlockItems(exp,cframe,env,globals);}
		/// <summary>
		/// Tests only the element at the head of exp; the list after it is carried to label 9 so
		/// each frame the element yields also gets its tail bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBlockItems(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
   return (EvaluateBlockElement(
	exp.car,
	cframe,
	env,globals)).flatmap(
(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new
 Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,9,
 new object[]{exp.cdr,env,globals}));
	// A nil position has no element to test, so there is no match.
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Receives the list after the matched element as exp and the element's frame as cframe.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBlockSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return BindBlockSegment(exp,exp,cframe,env,globals);}
		/// <summary>
		/// Binds TailSegmentKey to the segment from exp to the end of the list; the updated frame
		/// itself is the return value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBlockSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}

		/// <summary>
		/// wfeCheckExpression decides whether the element is a well-formed expression. A non-null
		/// match is used as a Compound and its shape checked by EvaluateBlockForm; a null match
		/// gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBlockElement(
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp match=null;
if((match=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateBlockForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)match,cframe,env,globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Matches when the first item equals PatternHead, or when it is a typed expression whose
		/// inner expression equals PatternHead. A nil list or any other head gives the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBlockForm(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
   // The typed-expression test is consulted only when the plain comparison fails.
   if(!exp.car.equalp(PatternSymbols.PatternHead))
	if(!exp.car.typedExpressionp()||
	   !exp.car.getExpression().equalp(PatternSymbols.PatternHead))
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
   // HeadKey holds the first item as written, including its type wrapper if it is typed.
   cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
   // After this step exp starts at the first argument after the head.
   exp=exp.cdr;}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return BindBlockRest(exp,exp,cframe,env,globals);}
		/// <summary>
		/// Binds RestSegmentKey to every argument after the head, up to the end of the list, and
		/// returns the frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBlockRest(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// Builds one argument list and applies BlockFunction to it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyBlockRule(
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// The argument list is the SegmentKey elements, then one item, then the TailSegmentKey elements.
// The item is ConcatFunction applied to a one-element list holding the result of applying HeadKey
// to the RestSegmentKey elements. Example: SegmentKey (a), HeadKey H, RestSegmentKey (x y) and
// TailSegmentKey (b) give (a, Concat((H applied to x y)), b). crossAppend with nil turns each
// segment into a list, and crossCons puts the new item in front of the tail.
return env.lookupVariable(PatternSymbols.BlockFunction)
	.apply(env.lookupVariable(PatternSymbols.SegmentKey)
		.crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction)
			.apply(env.lookupVariable(PatternSymbols.HeadKey)
				.apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
				.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
			(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
			.crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
	(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);}

		/// <summary>
		/// Starts the clause scan from the empty PairFrame with an empty prefix segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauseTop(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame nextframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateClauseBody(exp,exp,nextframe,env,globals);}
		/// <summary>
		/// Same scan as EvaluateBlockBody, with promise label 7 and EvaluateClauseItems per
		/// position.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauseBody(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Frame before SegmentKey is bound; stored in the promise state as state[2].
Zenletia.Kablok.Runtime.evaluator.environments.Frame hokey=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
// Moved forward by setEnd as the loop advances, so the prefix stops just before the element that
// matched.
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segout=
new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segout));
// Ends at the first position whose items stream is non-empty. Later positions are reached only
// through the label 7 promise, interleaved with the current results.
for(;exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr, segout.setEnd(exp))
 if((result=EvaluateClauseItems(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
   return result.interleave(
(Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(this,
					7,
					new object[]{exp,iseg,hokey,env,globals}));
// exp is nil here, so EvaluateClauseItems gives the empty stream.
return EvaluateClauseItems(exp,cframe,env,globals);}
		/// <summary>
		/// Tests the clause element at the current position; frames it yields flow to label 6 with
		/// the remaining list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauseItems(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
   return (EvaluateClauseElement(
	exp.car,
	cframe,
	env,globals)).flatmap(
(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new
 Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,6,
 new object[]{exp.cdr,env,globals}));
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// The remaining list after the element becomes the tail segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauseSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return BindClauseSegment(exp,exp,cframe,env,globals);}
		/// <summary>
		/// TailSegmentKey spans exp to the end of the list; the frame is returned as the result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindClauseSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// A non-null wfeCheckExpression match is used as a Compound and checked by
		/// EvaluateClauseForm.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauseElement(
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp match=null;
if((match=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateClauseForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)match,cframe,env,globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Accepts a list led by PatternHead, plainly or as a typed expression; otherwise, or for
		/// nil, there is no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauseForm(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
   if(!exp.car.equalp(PatternSymbols.PatternHead))
	if(!exp.car.typedExpressionp()||
	   !exp.car.getExpression().equalp(PatternSymbols.PatternHead))
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
   // HeadKey keeps the original first item, typed or not.
   cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
   exp=exp.cdr;}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return BindClauseRest(exp,exp,cframe,env,globals);}
		/// <summary>
		/// Binds RestSegmentKey to the arguments after the head.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindClauseRest(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// Same argument layout as ApplyBlockRule, passed to ClauseFunction: prefix, Concat of the
		/// head's result on the rest, then tail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyClauseRule(
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return env.lookupVariable(PatternSymbols.ClauseFunction)
	.apply(env.lookupVariable(PatternSymbols.SegmentKey)
		.crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction)
			.apply(env.lookupVariable(PatternSymbols.HeadKey)
				.apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
				.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
			(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
			.crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
	(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);}

		/// <summary>
		/// Starts the phrase scan with the empty PairFrame and with iseg equal to exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePhraseTop(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame nextframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluatePhraseBody(exp,exp,nextframe,env,globals);}
		/// <summary>
		/// Same scan as the other Body methods, using label 4 for the deferred later positions.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePhraseBody(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Restored by the label 4 promise so the next attempt binds its own SegmentKey.
Zenletia.Kablok.Runtime.evaluator.environments.Frame hokey=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segout=
new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segout));
// Returns at the first position with a non-empty items stream; the rest of the search is deferred.
for(;exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr, segout.setEnd(exp))
 if((result=EvaluatePhraseItems(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
   return result.interleave(
(Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(this,
					4,
					new object[]{exp,iseg,hokey,env,globals}));
// Reached with exp nil, which gives the empty stream.
return EvaluatePhraseItems(exp,cframe,env,globals);}
		/// <summary>
		/// Only the phrase element at the head of exp is tested; the list after it goes to label 3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePhraseItems(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
   return (EvaluatePhraseElement(
	exp.car,
	cframe,
	env,globals)).flatmap(
(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new
 Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,
 new object[]{exp.cdr,env,globals}));
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Called through label 3 with the element's frame as cframe.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePhraseSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return BindPhraseSegment(exp,exp,cframe,env,globals);}
		/// <summary>
		/// TailSegmentKey covers the elements after the match up to the end of the list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPhraseSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// The element must pass wfeCheckExpression before its head is examined.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePhraseElement(
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp match=null;
if((match=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluatePhraseForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)match,cframe,env,globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Succeeds only when the first item is PatternHead, directly or inside a typed expression.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluatePhraseForm(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
   if(!exp.car.equalp(PatternSymbols.PatternHead))
	if(!exp.car.typedExpressionp()||
	   !exp.car.getExpression().equalp(PatternSymbols.PatternHead))
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
   // Binds HeadKey before moving exp past the head.
   cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
   exp=exp.cdr;}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return BindPhraseRest(exp,exp,cframe,env,globals);}
		/// <summary>
		/// RestSegmentKey holds everything after the head.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPhraseRest(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// PhraseFunction receives prefix, Concat of the head's result on the rest, then tail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyPhraseRule(
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return env.lookupVariable(PatternSymbols.PhraseFunction)
	.apply(env.lookupVariable(PatternSymbols.SegmentKey)
		.crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction)
			.apply(env.lookupVariable(PatternSymbols.HeadKey)
				.apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
				.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
			(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
			.crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
	(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);}

		/// <summary>
		/// Starts the sequence scan with the empty PairFrame, so the first prefix segment is empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceTop(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame nextframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateSequenceBody(exp,exp,nextframe,env,globals);}
		/// <summary>
		/// Same scan as the other Body methods, with label 1 for the deferred later positions.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceBody(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Saved for the label 1 promise, which restarts from this frame one position further on.
Zenletia.Kablok.Runtime.evaluator.environments.Frame hokey=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segout=
new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segout));
// Each failed position extends the prefix segment by one element before the next try.
for(;exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr, segout.setEnd(exp))
 if((result=EvaluateSequenceItems(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
   return result.interleave(
(Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(this,
					1,
					new object[]{exp,iseg,hokey,env,globals}));
// exp is nil here, so this yields the empty stream.
return EvaluateSequenceItems(exp,cframe,env,globals);}
		/// <summary>
		/// Tests the sequence element at the head of exp and passes each frame to label 0 with the
		/// list after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceItems(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
   return (EvaluateSequenceElement(
	exp.car,
	cframe,
	env,globals)).flatmap(
(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new
 Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,
 new object[]{exp.cdr,env,globals}));
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Reached through label 0; binds the tail after the matched element onto its frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSequence(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return BindSequenceSegment(exp,exp,cframe,env,globals);}
		/// <summary>
		/// TailSegmentKey spans exp to the end of the list, and the frame is returned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceSegment(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// Non-null wfeCheckExpression results go to EvaluateSequenceForm as a Compound; anything
		/// else gives no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceElement(
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp match=null;
if((match=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
	return EvaluateSequenceForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)match,cframe,env,globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		/// <summary>
		/// Requires PatternHead as the first item, plain or typed; nil or any other head gives the
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceForm(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
   if(!exp.car.equalp(PatternSymbols.PatternHead))
	if(!exp.car.typedExpressionp()||
	   !exp.car.getExpression().equalp(PatternSymbols.PatternHead))
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
   // HeadKey keeps the head exactly as it appears in the element.
   cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
   exp=exp.cdr;}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return BindSequenceRest(exp,exp,cframe,env,globals);}
		/// <summary>
		/// RestSegmentKey holds the arguments following the head.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSequenceRest(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		/// <summary>
		/// SequenceFunction receives prefix, Concat of the head's result on the rest, then tail,
		/// built the same way as ApplyBlockRule.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySequenceRule(
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return env.lookupVariable(PatternSymbols.SequenceFunction)
	.apply(env.lookupVariable(PatternSymbols.SegmentKey)
		.crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction)
			.apply(env.lookupVariable(PatternSymbols.HeadKey)
				.apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
				.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
			(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals)
			.crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
	(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);}
	}
}
