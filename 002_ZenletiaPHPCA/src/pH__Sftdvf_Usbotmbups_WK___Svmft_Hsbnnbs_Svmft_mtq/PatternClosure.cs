namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq {
	using System;
	using Zenletia.Kablok.Runtime.processor.contextual;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.io;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.matcher;
	/// <summary>
	/// Each instance runs one clause, picked by closureid in apply, and the inherited env is the
	/// environment that template lookups and the per-frame adjoin calls extend. Every
	/// GenericPromise and GenericInternalFunction created here is given this instance, so deferred
	/// work comes back through call into the same clause methods.
	/// </summary>
	[System.Serializable]
	public class PatternClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Body of clause 3: looks up the Segment variable in the given environment and applies it
		/// to an empty argument list, passing null as exp. apply calls this only after checking
		/// that the clause received no arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateWithoutArgs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable( CommonSymbols.Segment ).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals );
		}
		/// <summary>
		/// Pattern for clause 2: the argument list must hold exactly one element, and that element
		/// must be a SegmentAtom whose contents contain the argument-free SameLineNode form.
		/// Returns a stream of frames binding Section1 and Section2, or theEmptyStream. For
		/// example, an argument list (a b) fails at the cdr test before any segment work is done.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Matching starts from the empty frame, so every binding produced comes from this
			// match alone.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp theexp = null;
				theexp = exp;
				if(( ((object)theexp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					// A list of two or more arguments is rejected here, and an empty list is
					// rejected in the outer else.
					if(( ((object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)theexp).cdr)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
						return MatchSegmentElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)theexp).car, pframe, env, globals); }
					else {
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
		}
		/// <summary>
		/// Only a SegmentAtom can match; any other element type, including a plain compound, yields
		/// theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom s = null;
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp allbb = null;
				if(( ((object)exp) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom )) {
					s = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp;
					{
						// The segment's contents are cast to Compound, so segmentValue must give a
						// proper list, possibly nil, for the loop in MatchSegmentSequence.
						allbb = s.segmentValue();
						return MatchSegmentBody((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)allbb, cframe, env, globals); }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
		}
		/// <summary>
		/// Starts the segment scan with iseg equal to exp, so the first Section1 candidate is
		/// empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return MatchSegmentSequence( exp, exp, cframe, env, globals ); }
		/// <summary>
		/// Finds Section1 as a prefix of the list, shortest first. At each position it tries
		/// MatchArgumentList on the remainder. On the first success it returns that stream
		/// interleaved with a promise (label 6) that restarts the scan one element later, so longer
		/// prefixes are produced lazily. Example with (a X b), where X is an argument-free
		/// SameLineNode form: at (a X b) the element a fails, exp moves to (X b) and Section1
		/// becomes (a). X then matches, Section2 binds (b), and the promise would resume at (b).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// This is the frame before Section1 is added. The promise stores it so the resumed
			// scan binds a fresh Section1 instead of stacking a second binding on top.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame argsbb = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable x0006 = null;
			// The segment runs from iseg up to exp. setEnd moves its end forward in place, so the
			// Section1 binding in cframe reflects the current split point.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom kb = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section1, kb));
			while (( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				// The result is compared by reference with the shared theEmptyStream instance,
				// which is how every matcher here signals failure.
				if(( ((object)(x0006 = MatchArgumentList(exp, cframe, env, globals))) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
					return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0006).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 6,exp , iseg , argsbb , env , globals)); 
					 }
				// Advancing exp and then calling setEnd grows Section1 by one element; without
				// setEnd the bound segment would keep its old length while the remainder moved on.
				exp = exp.cdr;
				kb.setEnd(exp);
			}
			// exp is nil here, and MatchArgumentList returns theEmptyStream for nil. A Section1
			// covering the whole list therefore never matches: at least one element must remain
			// for the SameLineNode form.
			return MatchArgumentList(exp, cframe, env, globals);
		}
		/// <summary>
		/// The first remaining element must be the SameLineNode form. The deferred label 5 step
		/// then binds Section2 to everything after it, for each frame the element match yields.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArgumentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				// The GenericInternalFunction state here is (exp.cdr, env, globals), which call
				// case 5 reads as state[0], state[1] and state[2], with the frame arriving as arg.
				return MatchFunctorExpression(exp.car, cframe, env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 5,exp.cdr , env , globals)); 
			} else {
				return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
			}
		}
		/// <summary>
		/// Label 5 target; passes exp twice, so the core method receives the same list as both the
		/// start and the segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return BindSegmentPatternCore( exp, exp, cframe, env, globals ); }
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentPatternCore(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Binds Section2 to the segment from exp to nil, which is the whole remainder of the
			// list. The extended frame itself is returned as the result stream, since frames serve
			// as Flowables throughout this file.
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
		/// <summary>
		/// Accepts an element only if wfeFunctorCheckExpression, given SameLineNode, returns a
		/// non-null compound. That compound replaces exp, and its cdr, the form's arguments, must
		/// then be empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.SameLineNode) ))!=null) ) {
				return MatchEmptyRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
			else {
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
		}
		/// <summary>
		/// Succeeds with the unchanged frame when no arguments follow the functor, so a
		/// SameLineNode form carrying any argument does not match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(( ((object)exp)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				{
					return cframe; }
			}
			else {
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
		}
		/// <summary>
		/// Output of clause 2: Section1 and Section2 are cross-appended onto nil into one argument
		/// list and Segment is applied to it. That result is consed into a one-element list, and
		/// DeleteSameLines is applied to that list. The matched SameLineNode element itself is left
		/// out. Both inner applies pass null as exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable( CommonSymbols.DeleteSameLines ).apply( env.lookupVariable( CommonSymbols.Segment ).apply( env.lookupVariable( CommonSymbols.Section1 ).crossAppend( env.lookupVariable( CommonSymbols.Section2 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ); }
		/// <summary>
		/// Pattern for clause 1: the argument list must have exactly one element, which is bound to
		/// S in a fresh frame. Zero arguments, or more than one, give theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp theexp = null;
				theexp = exp;
				if(( ((object)theexp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					if(( ((object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)theexp).cdr)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
						// Returns the frame directly; no further matching follows, so the result
						// is a single frame.
						pframe = pframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( CommonSymbols.S, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)theexp).car )); return pframe; }
					else {
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
		}
		/// <summary>
		/// The result of clause 1 is the value bound to S, so for an argument list (v) the clause
		/// returns v unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupMatchedItem(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable( CommonSymbols.S ); }
		/// <summary>
		/// Pattern for clause 0: scans the argument list for one ScriptForm element. The elements
		/// before it are bound as Unit0, the ones after it as Section7, and the pieces inside it by
		/// the nested matchers.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return MatchSequenceElements( exp, exp, cframe, env, globals );
		}
		/// <summary>
		/// Same prefix scan as MatchSegmentSequence, except that the prefix is bound to Unit0 and
		/// each remainder is tried with MatchElementList. The promise label is 3, which resumes
		/// this method at the next position from the saved frame argsbb.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame argsbb = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable x0006 = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom kb = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			// Unit0 holds the segment from iseg up to exp and is widened in place by setEnd below.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Unit0, kb));
			while (( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				// The first success ends this call; the remaining split points are explored only
				// when the consumer forces the promise.
				if(( ((object)(x0006 = MatchElementList(exp, cframe, env, globals))) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
					return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0006).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 3,exp , iseg , argsbb , env , globals)); 
					 }
				exp = exp.cdr;
				kb.setEnd(exp);
			}
			// exp is nil here, so this call returns theEmptyStream and Unit0 can never absorb the
			// whole argument list.
			return MatchElementList(exp, cframe, env, globals);
		}
		/// <summary>
		/// The first remaining element must be a ScriptForm matched by MatchElementFunctor; label 2
		/// then binds Section7 to the elements after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElementList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				return MatchElementFunctor(exp.car, cframe, env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 2,exp.cdr , env , globals)); 
			} else {
				return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
			}
		}
		/// <summary>
		/// Label 2 target; the list passed in is the tail after the ScriptForm element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindElementSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return BindElementSegmentCore( exp, exp, cframe, env, globals ); }
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindElementSegmentCore(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Binds Section7 to the whole tail, which is nil when the ScriptForm was the last
			// argument.
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section7, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
		/// <summary>
		/// Accepts only a form whose functor check against ScriptForm succeeds, then matches the
		/// form's own arguments with MatchElementRest.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElementFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.ScriptForm) ))!=null) ) {
				return MatchElementRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
			else {
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
		}
		/// <summary>
		/// Scans the ScriptForm's arguments with iseg equal to exp, so Section1 starts empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElementRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return MatchPatternSequence( exp, exp, cframe, env, globals ); }
		/// <summary>
		/// Inside the ScriptForm, binds Section1 to a prefix, shortest first, and tries
		/// MatchSchemaArgs on each remainder. The promise label 1 resumes the scan at the next
		/// element from the saved frame argsbb.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame argsbb = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable x0006 = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom kb = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			// This Section1 binding belongs to clause 0 and is separate from the Section1 of
			// clause 2, since each clause matches from its own empty frame.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section1, kb));
			while (( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				if(( ((object)(x0006 = MatchSchemaArgs(exp, cframe, env, globals))) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
					return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0006).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 1,exp , iseg , argsbb , env , globals)); 
					 }
				exp = exp.cdr;
				kb.setEnd(exp);
			}
			// exp is nil, and MatchSchemaArgs returns theEmptyStream for nil, so an element after
			// Section1 is required.
			return MatchSchemaArgs(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches one ScriptForm argument through the shared matcher machinery, then binds
		/// Section6 to what follows it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemaArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
				// Three stages run in order. First, MatchSchArgs applies a one-matcher list
				// holding a ChainPatternMatcher to exp.car. Next, each resulting frame goes
				// through a SchMatcherInternalFunction given Schema1, the same matcher list and
				// exp.car. Finally, label 0 binds Section6 to exp.cdr. A fresh ChainPatternMatcher
				// is built for each of the first two stages, each capturing env.
				return new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply(new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((Zenletia.Kablok.Runtime.matcher.SchMatcherFunc)new PatternClosure.ChainPatternMatcher( env ), (Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList)null), exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction( CommonSymbols.Schema1, new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((Zenletia.Kablok.Runtime.matcher.SchMatcherFunc)new PatternClosure.ChainPatternMatcher( env ), (Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList)null), exp.car, env)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 0,exp.cdr , env , globals)); 
			} else {
				return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
			}
		}
		/// <summary>
		/// Label 0 target; passes the tail after the schema element as both exp and iseg.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return BindPatternSegment( exp, exp, cframe, env, globals ); }
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPatternSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Binds Section6 to the entire tail of the ScriptForm's arguments after the schema
			// element.
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section6, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
		/// <summary>
		/// Output of clause 0, built inside out. SeqForm is applied to Section3 then Section4, and
		/// CaretSymbol to Schema2 and that form. ClassConstructorForm takes Section2, that caret
		/// form and Section5, and CaretSymbol takes Schema1 and that form. ScriptForm takes
		/// Section1, that caret form and Section6, and UnitForm takes Unit0, Comments1, the
		/// ScriptForm result and Section7. The two CommentBlockForm markers matched inside the
		/// SeqForm are dropped, and the Comments1 items between them move out to follow Unit0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequenceTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable( CommonSymbols.UnitForm ).apply( env.lookupVariable( CommonSymbols.Unit0 ).crossAppend( env.lookupVariable( CommonSymbols.Comments1 ).crossAppend( env.lookupVariable( CommonSymbols.ScriptForm ).apply( env.lookupVariable( CommonSymbols.Section1 ).crossAppend( env.lookupVariable( CommonSymbols.CaretSymbol ).apply( env.lookupVariable( CommonSymbols.Schema1 ).crossCons( env.lookupVariable( CommonSymbols.ClassConstructorForm ).apply( env.lookupVariable( CommonSymbols.Section2 ).crossAppend( env.lookupVariable( CommonSymbols.CaretSymbol ).apply( env.lookupVariable( CommonSymbols.Schema2 ).crossCons( env.lookupVariable( CommonSymbols.SeqForm ).apply( env.lookupVariable( CommonSymbols.Section3 ).crossAppend( env.lookupVariable( CommonSymbols.Section4 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ).crossCons( env.lookupVariable( CommonSymbols.Section5 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ).crossCons( env.lookupVariable( CommonSymbols.Section6 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ).crossCons( env.lookupVariable( CommonSymbols.Section7 ).crossAppend( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) ) ) ), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals ); }
		/// <summary>
		/// Entry point for deferred work. Labels 0, 2 and 5 come from GenericInternalFunction
		/// objects with state (tail, env, globals) and the matched frame in arg. Labels 1, 3 and 6
		/// come from GenericPromise objects with state (exp, iseg, frame, env, globals) and resume
		/// a scan at exp.cdr. Labels 4 and 7 come from apply with state (globals) only. A label
		/// with no case returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
			switch (label) {
				// The frame from the schema stages arrives in arg, and Section6 is bound on it.
				case 0: retval = MatchPatternSegment( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
				// Resumes the Section1 scan one element past the earlier success, starting again
				// from the frame saved before Section1 was bound.
				case 1: retval = MatchPatternSequence( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); break;
				case 2: retval = BindElementSegment( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
				// Resumes the Unit0 scan the same way for clause 0's outer list.
				case 3: retval = MatchSequenceElements( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); break;
				// The frame taken from arg via getHead is added to this closure's env before
				// expanding, so the template sees that frame's bindings. The adjoined environment
				// passes through the static slot InternalFunction.addjoinresult and is read on the
				// next line.
				case 4: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					retval = ExpandSequenceTemplate(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); break;
				case 5: retval = BindSegmentPattern( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
				// Same resumption as label 1, for the clause 2 scan.
				case 6: retval = MatchSegmentSequence( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); break;
				// Per-frame form of clause 2's expansion, used when every match is requested.
				case 7: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					retval = ExpandTemplate(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); break;
			}
			return retval;
		}
		/// <summary>
		/// Selects the clause that apply runs; only the values 0 to 3 have a case.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The environment goes to the base class, where it becomes the env read by apply and call.
		/// </summary>
		public PatternClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base( env) {
			closureid = cid;
		}

		/// <summary>
		/// Runs the clause chosen by closureid, comparing exp by reference with CallXOperator. When
		/// exp is that operator, a failed match gives theEmptyStream and a successful one gives a
		/// stream with one expansion per frame. Otherwise only the first frame is expanded. A
		/// failed match then returns exp itself if it is a SymbolAtom, or throws
		/// OutOfTheLanguageException.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable x0001 = null;
			switch (closureid) {
				case 3:
					// Clause 3 matches only an empty argument list. It adjoins the frame taken
					// from PairFrame.nil via getHead, the same starting frame the other clauses
					// match from.
					if(( ((object)args)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
						x0001 = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						retval = EvaluateWithoutArgs(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0001).getHead()), globals); }
					else {
						// Any argument makes x0001 empty, which sends control to the fallback
						// after the switch.
						x0001 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
					break;
				// Clause 2 keeps the match stream in x0001, so the fallback after the switch can
				// tell a failed match apart.
				case 2:
					x0001 = MatchSingleArgument(args, env, globals);
					if(( ((object)x0001) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						// Without CallXOperator, only the first frame is used, via getHead, even
						// if further splits would match.
						if(( ((object)exp) != ((object)CommonSymbols.CallXOperator) )) {
							{
								retval = ExpandTemplate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0001).getHead()), globals); }
						}
						else {
							{
								// With CallXOperator, every frame becomes one expansion through
								// label 7. A segment (X a X) with two SameLineNode elements yields
								// one frame per split at each X, giving two expansions.
								retval = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0001).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 7,globals)); }
						}
					} break;
				case 1:
					x0001 = MatchSingleItem(args, env, globals);
					if(( ((object)x0001) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						{
							// Clause 1 has a single possible frame, so there is no CallXOperator
							// branch; the result is the bound argument.
							retval = LookupMatchedItem(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0001).getHead()), globals); }
					} break;
				case 0:
					// Clause 0 mirrors clause 2, with MatchSequence as the pattern and
					// ExpandSequenceTemplate, or label 4 per frame, as the output.
					x0001 = MatchSequence(args, env, globals);
					if(( ((object)x0001) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						if(( ((object)exp) != ((object)CommonSymbols.CallXOperator) )) {
							{
								retval = ExpandSequenceTemplate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0001).getHead()), globals); }
						}
						else {
							{
								retval = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0001).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 4,globals)); }
						}
					} break;
			}
			// Shared fallback for a failed match in any clause, including clause 3 when it is
			// given arguments.
			if(( ((object)x0001) == ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
				if(( ((object)exp) == ((object)CommonSymbols.CallXOperator) )) { retval = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
				else {
					// A symbol given as exp is returned as the result. The templates above call
					// apply with a null exp, which is not a SymbolAtom, so a PatternClosure
					// reached that way with no match throws instead of returning.
					if(( exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom )) { retval = exp; }
					else {
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp); }
				}
			}
			return retval;
		}

		/// <summary>
		/// Matcher for a SeqForm element, used inside ChainPatternMatcher. Its arguments must read:
		/// Section3, a CommentBlockForm whose only argument equals FalseTermPattern, Comments1
		/// items each accepted by MatchListItemCell, a CommentBlockForm whose only argument equals
		/// EmptyTermPattern, then Section4. It has its own env and call labels 0 to 9, separate
		/// from the closure's.
		/// </summary>
		[System.Serializable]
		public class ListPatternMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc {
			/// <summary>
			/// Captured at construction because labels 0, 2, 5 and 7 in call receive only (exp,
			/// iseg, globals) in state and take the environment from this field.
			/// </summary>
			private Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
			public ListPatternMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e) {
				env = e;
			}
			/// <summary>
			/// Entry for match: the element must pass the functor check against SeqForm, after
			/// which its argument list is scanned.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.SeqForm) ))!=null) ) {
					return MatchListRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchListItems( exp, exp, cframe, env, globals ); }
			/// <summary>
			/// Prefix scan binding Section3, shortest first; the promise label 9 resumes it at the
			/// next element from the saved frame argsbb.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Zenletia.Kablok.Runtime.evaluator.environments.Frame argsbb = cframe;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable x0006 = null;
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom kb = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section3, kb));
				while (( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					if(( ((object)(x0006 = MatchListItem(exp, cframe, env, globals))) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0006).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 9,exp , iseg , argsbb , env , globals)); 
						 }
					exp = exp.cdr;
					kb.setEnd(exp);
				}
				// exp is nil, and MatchListItem returns theEmptyStream for nil, so the
				// FalseTermPattern marker must be present.
				return MatchListItem(exp, cframe, env, globals);
			}
			/// <summary>
			/// The first remaining element must be the opening CommentBlockForm marker checked by
			/// MatchListHead; label 8 then scans what follows for Comments1.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					return MatchListHead(exp.car, cframe, env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 8,exp.cdr , env , globals)); 
				} else {
					return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
				}
			}
			/// <summary>
			/// Label 8 target; starts the Comments1 scan with iseg equal to exp, so Comments1 may
			/// be empty. The callee takes env before cframe.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyListTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchListSegmentItems( exp, exp, env, cframe, globals ); }
			/// <summary>
			/// Unlike the other scans, each element added to this prefix must itself match
			/// MatchListItemCell. At every position it first tries MatchListItemSequence, the
			/// closing marker. On success it returns that stream interleaved with a promise (label
			/// 6) that accepts the current element as a cell and continues. Example for (B E r),
			/// where B is a one-argument BlankLineForm and E the EmptyTermPattern CommentBlockForm:
			/// at B the marker fails and B is accepted, so Comments1 becomes (B). At E the marker
			/// matches and Section4 binds (r).
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListSegmentItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
				// newbb carries the Comments1 binding and is what the closing-marker test sees.
				// first starts as the incoming frame and carries the frames produced by the cell
				// matches.
				Zenletia.Kablok.Runtime.evaluator.environments.Frame newbb = cframe;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable first = cframe;
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom kb = null;
				kb = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
				// Comments1 is bound once here, and setEnd moves its end, so newbb sees its
				// current extent.
				newbb = newbb.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Comments1, kb));
				while (( (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )) {
					if(( ((retval = MatchListItemSequence(exp, newbb, env, globals)))!=((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						// The promise stores the original cframe, so the resumed path rebinds
						// Comments1 from scratch through label 5.
						return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)retval).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 6,exp , iseg , cframe , env , globals)); }
					else {
						// If the current element is neither the closing marker nor an acceptable
						// cell, no longer Comments1 can work, so the scan stops with
						// theEmptyStream.
						if(( ((first = MatchListItemCell(exp.car, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)first, env, globals)))!=((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
							exp = exp.cdr;
							// A single frame keeps the loop going in place. Several frames hand
							// the rest of the scan to label 7, which restarts this method for each
							// frame at the already advanced exp and rebinds Comments1 from iseg.
							if ( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).isSingletonStream() ) {
								first = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).getHead(); }
							else {
								return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 7,exp , iseg , globals)); }
						}
						else {
							return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
					}
					// setEnd runs only after exp has advanced past an accepted cell.
					kb.setEnd(exp);
				}
				// Reached when the list runs out. exp is nil, so MatchListItemSequence returns
				// theEmptyStream and the closing marker is required.
				return MatchListItemSequence(exp, newbb, env, globals);
			}
			/// <summary>
			/// A cell is accepted by MatchSchemaItem, which tries a one-argument BlankLineForm
			/// first and then, lazily, a CommentBlockForm with any arguments.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItemCell(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchSchemaItem( exp, cframe, env, globals ); }
			/// <summary>
			/// Tests the closing marker at the current position and, through label 4, binds
			/// Section4 to the elements after it.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItemSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					return MatchTagExpression(exp.car, cframe, env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 4,exp.cdr , env , globals)); 
				} else {
					return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
				}
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTagItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return BindTagSegment( exp, exp, cframe, env, globals ); }
			/// <summary>
			/// Binds Section4 to the whole tail after the closing marker.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTagSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section4, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
			/// <summary>
			/// Closing marker check: functor CommentBlockForm, then MatchTagRest on the arguments.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTagExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CommentBlockForm) ))!=null) ) {
					return MatchTagRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// Needs exactly one argument equal, by equalp, to PhpSymbolTable.EmptyTermPattern; the
			/// frame passes through unchanged.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTagRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( (((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (((object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car).equalp(PhpSymbolTable.EmptyTermPattern)) )) {
					{
						return cframe; }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// Offers two alternatives: the BlankLineForm match now, interleaved with a promise
			/// (label 3) for the CommentBlockForm match, so the second kind of cell is not tried
			/// eagerly. newbb is the same frame as cframe and is what the promise stores.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemaItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Zenletia.Kablok.Runtime.evaluator.environments.Frame newbb = cframe;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable first = null;
				first = MatchFlagExpression(exp, cframe, env, globals);
				return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 3,exp , newbb , env , globals)); }
			/// <summary>
			/// Label 3 target; forwards to MatchSchemaHead unchanged.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemaSentinel(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchSchemaHead( exp, cframe, env, globals ); }
			/// <summary>
			/// Second cell alternative: a CommentBlockForm element, whose arguments are then walked
			/// by MatchSchemaItems.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemaHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CommentBlockForm) ))!=null) ) {
					return MatchSchemaRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemaRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchSchemaItems( exp, exp, env, cframe, globals ); }
			/// <summary>
			/// Walks the CommentBlockForm's arguments, starting with iseg equal to exp, and binds
			/// nothing. While exp is non-nil, MatchNilTail yields theEmptyStream, so each argument
			/// goes to SkipSchemaItem, which returns the frame unchanged. Once the list is
			/// exhausted, MatchNilTail returns the frame. A CommentBlockForm with arguments (p q)
			/// matches after two passes through the loop; one with no arguments matches at once.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSchemaItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
				Zenletia.Kablok.Runtime.evaluator.environments.Frame newbb = cframe;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable first = cframe;
				while (( ((object)exp) != ((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					if(( ((retval = MatchNilTail(exp, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)first, env, globals)))!=((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)retval).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 1,exp , iseg , cframe , env , globals)); }
					else {
						// If SkipSchemaItem's result is not a singleton stream, label 2 continues
						// the walk for each frame from the advanced exp.
						if(( ((first = SkipSchemaItem(exp.car, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)first, env, globals)))!=((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
							exp = exp.cdr;
							if ( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).isSingletonStream() ) {
								first = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).getHead(); }
							else {
								return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)first).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 2,exp , iseg , globals)); }
						}
						else {
							return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
					}
				}
				// exp is nil here, so this returns the current frame.
				return MatchNilTail(exp, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)first, env, globals);
			}
			/// <summary>
			/// Accepts any element and adds no binding.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SkipSchemaItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return cframe; }
			/// <summary>
			/// Succeeds only at the end of a list, returning the frame as the single result.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNilTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((object)exp)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					{
						return cframe; }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// First cell alternative: a form whose functor check against BlankLineForm succeeds.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFlagExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.BlankLineForm) ))!=null) ) {
					return MatchFlagRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// Requires exactly one argument, of any value; no argument or two or more give
			/// theEmptyStream.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFlagRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					if(( ((object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
						{
							return cframe; }
					}
					else {
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// Opening marker check: functor CommentBlockForm, then MatchSingleFlag on the
			/// arguments.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CommentBlockForm) ))!=null) ) {
					return MatchSingleFlag( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// Needs exactly one argument equal, by equalp, to PhpSymbolTable.FalseTermPattern.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleFlag(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( (((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (((object)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr)==((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car).equalp(PhpSymbolTable.FalseTermPattern)) )) {
					{
						return cframe; }
				}
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			/// <summary>
			/// Dispatches this matcher's deferred work. Labels 0, 2, 5 and 7 continue a walk at the
			/// stored exp, using the frame from arg and this object's env. Labels 1 and 6 retry the
			/// element at state[0] as a skipped item or a cell and continue at its cdr through
			/// labels 0 and 5. Labels 3, 4, 8 and 9 resume the schema, tag, tail and Section3
			/// steps.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
				switch (label) {
					case 0: retval = MatchSchemaItems( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], env, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 1: retval = SkipSchemaItem( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).car, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 0,((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1] , (Zenletia.Kablok.Runtime.evaluator.Globals)state[4])); break;
					case 2: retval = MatchSchemaItems( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], env, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 3: retval = MatchSchemaSentinel( (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]); break;
					case 4: retval = MatchTagItems( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 5: retval = MatchListSegmentItems( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], env, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 6: retval = MatchListItemCell( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).car, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 5,((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr , (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1] , (Zenletia.Kablok.Runtime.evaluator.Globals)state[4])); break;
					case 7: retval = MatchListSegmentItems( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], env, (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 8: retval = MatchEmptyListTail( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 9: retval = MatchListItems( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); break;
				}
				return retval;
			}
			/// <summary>
			/// Called with the element under test; delegates to the SeqForm check.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchListExpression(exp, cframe, env, globals); }
		}
		/// <summary>
		/// Matcher for a ClassConstructorForm element, used by the closure's MatchSchemaArgs. Its
		/// arguments must read: Section2, one element accepted by ListPatternMatcher and handed to
		/// the Schema2 stage, then Section5.
		/// </summary>
		[System.Serializable]
		public class ChainPatternMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc {
			private Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
			public ChainPatternMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e) {
				env = e;
			}
			/// <summary>
			/// Entry for match: the element must pass the functor check against
			/// ClassConstructorForm.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChainExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.ClassConstructorForm) ))!=null) ) {
					return MatchChainRest( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals); }
				else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChainRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchChainItems( exp, exp, cframe, env, globals ); }
			/// <summary>
			/// Prefix scan binding Section2, shortest first; promise label 1 resumes it at the next
			/// element from the saved frame argsbb.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChainItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Zenletia.Kablok.Runtime.evaluator.environments.Frame argsbb = cframe;
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable x0006 = null;
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom kb = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section2, kb));
				while (( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					if(( ((object)(x0006 = MatchChainItem(exp, cframe, env, globals))) != ((object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) )) {
						return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)x0006).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 1,exp , iseg , argsbb , env , globals)); 
						 }
					exp = exp.cdr;
					kb.setEnd(exp);
				}
				// exp is nil, and MatchChainItem returns theEmptyStream for nil, so the SeqForm
				// element is required.
				return MatchChainItem(exp, cframe, env, globals);
			}
			/// <summary>
			/// Same three-stage shape as the closure's MatchSchemaArgs, one level down:
			/// ListPatternMatcher tests exp.car, the SchMatcherInternalFunction stage is given
			/// Schema2, and label 0 binds Section5 to exp.cdr.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChainItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				if(( ((object)exp)!=((object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )) {
					return new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply(new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((Zenletia.Kablok.Runtime.matcher.SchMatcherFunc)new PatternClosure.ListPatternMatcher( env ), (Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList)null), exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction( CommonSymbols.Schema2, new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList((Zenletia.Kablok.Runtime.matcher.SchMatcherFunc)new PatternClosure.ListPatternMatcher( env ), (Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList)null), exp.car, env)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction( (Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 0,exp.cdr , env , globals)); 
				} else {
					return  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
				}
			}
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchChainHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return BindChainSegment( exp, exp, cframe, env, globals ); }
			/// <summary>
			/// Binds Section5 to the whole tail after the matched SeqForm element.
			/// </summary>
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindChainSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section5, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); }
			/// <summary>
			/// Label 0 finishes a match by binding Section5; label 1 resumes the Section2 scan from
			/// the saved frame.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
				switch (label) {
					case 0: retval = MatchChainHead( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); break;
					case 1: retval = MatchChainItems( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); break;
				}
				return retval;
			}
			/// <summary>
			/// Delegates to the ClassConstructorForm check.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				return MatchChainExpression(exp, cframe, env, globals); }
		}
	}
}
