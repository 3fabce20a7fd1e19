/*
 * Matches an argument list against rule patterns and, for each match, calls a rule function from
 * the environment with an argument list rebuilt around that match. The closure id chosen at
 * construction selects one of four pipelines, numbered 0 to 3. The pipelines differ only in the
 * rule function they look up and the callback labels they use. In each pipeline, MatchArgs scans
 * the list for an element that is a compound headed by the marker symbol. Each match yields a
 * frame that binds the prefix before the element, the element's head, its remaining items and the
 * list after it; Evaluate reads those bindings back from an environment adjoined with that frame.
 * Deferred steps are GenericPromise and GenericInternalFunction objects carrying a label and a
 * state array, and call routes each label back to the method it stands for.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.quasiquotation.parser;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	/// <summary>
	/// Its behaviour is fixed by closureid; the env that call and apply use is the one handed to
	/// the base constructor.
	/// </summary>
	[Serializable]
	public class RuleMatchClosure: ClosureAtom{
		/// <summary>
		/// Starts the variant 3 scan with an empty frame; the whole list is both the current
		/// position and the start of the prefix segment.
		/// </summary>
		public Flowable MatchArgs3(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			return MatchArgsSegment3(exp,exp,iframe,env,globals);
		}

		/// <summary>
		/// Returns a lazy stream of frames, one per marker element at or after exp. iseg stays the
		/// list's first cell, so each frame's Segment binding covers everything before its matched
		/// element.
		/// </summary>
		public Flowable MatchArgsSegment3(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
		  	// Frame without the Segment binding, saved so that a resumed scan binds its own
		  	// Segment instead of adding a second one on top of this one.
		  	Frame ccframe = cframe;
		    Flowable ret = null;
		    // The segment starts empty, with start and end both at exp, and setEnd moves its end
		    // forward in place as elements are skipped. The same object sits in the binding below,
		    // so the frame sees every move; once a match returns, no further move happens.
		    SegmentAtom segment = new SegmentAtom(iseg, exp);
		    cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable) segment));
		    while(exp != Compound.nil){
		      // The first position that gives a non-empty stream ends the loop. Example: for (a b
		      // c) where only b is a marker compound, a fails and the segment end moves to (b c),
		      // so the frame for b binds Segment to (a).
		      if((ret = MatchHead3(exp, cframe, env, globals)) != KStream.theEmptyStream){
		        // Later matches come through the promise with label 10, which reruns this method
		        // from exp.cdr with the saved frame and the same iseg, so it builds a fresh
		        // SegmentAtom. interleave merges that stream with this one.
		        return ret.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, ccframe, env, globals }));
		      }
		      exp = exp.cdr;
		      segment.setEnd(exp);
		    }
		    // Reached only with exp at nil, where MatchHead yields the empty stream, so a list
		    // with no marker element gives no frames.
		    return MatchHead3(exp, cframe, env, globals);
		}

		/// <summary>
		/// Tries the element at exp; label 9 passes each frame from the head match on to MatchTail,
		/// together with the cells after that element.
		/// </summary>
		public Flowable MatchHead3(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      return (MatchHeadExpression3(exp.car, cframe, env, globals)
		              .flatmap(new GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals })));
		    }
		    return KStream.theEmptyStream;
		}

		/// <summary>
		/// Binds Tail and returns the extended frame directly as the Flowable result.
		/// </summary>
		public Flowable MatchTail3(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindTailSegment3(exp,exp,cframe,env,globals);
		}
		public Flowable BindTailSegment3(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    // Tail runs from exp to the end of the list. In the (a b c) example with b matched,
		    // Tail is (c); it is empty when the marker element is last.
		    return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		public Flowable MatchHeadExpression3(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		    // An element that wfeCheckExpression rejects with null cannot match; a non-null result
		    // is cast to Compound here.
		    if((exp = WfeHelper.wfeCheckExpression(exp))!=null)
		        return MatchHeadCompound3((Compound)exp, cframe, env, globals);
		    return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only a non-empty compound whose first item is the marker symbol, or a typed
		/// expression whose expression is the marker symbol. Any other element yields the empty
		/// stream, which makes MatchArgsSegment move on to the next element.
		/// </summary>
		public Flowable MatchHeadCompound3(Compound exp, Frame cframe, Environment env, Globals globals)
		{ if(exp != Compound.nil){
		      if(exp.car.equalp(PatternSymbols.MarkerKey) ||
		        (exp.car.typedExpressionp() &&
		         exp.car.getExpression().equalp(PatternSymbols.MarkerKey)))
		      {
				// Head is bound to the first item as it stands, including any typed wrapper. exp
				// then steps past it, so Rest holds only the items after the marker.
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,(Flowable)exp.car));
				exp = exp.cdr;
		      } else {
		        return KStream.theEmptyStream;
		      }
		    } else {
		      return KStream.theEmptyStream;
		    }
		    return BindRestSegment3(exp,exp,cframe,env,globals);
		}
		public Flowable BindRestSegment3(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    // Rest runs from exp to the end of the compound; for an element whose items are the
		    // marker, x and y, Rest holds x and y.
		    return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Needs an environment that binds Segment, Head, Rest and Tail, so it is only called on
		/// env adjoined with a match frame. The Rest items (crossAppend with nil) are passed to the
		/// Head value. That result, crossCons'd onto nil, goes to ConcatFunction. The concat result
		/// is crossCons'd onto the Tail items, and the Segment items are crossAppend'ed in front,
		/// giving the argument list for RuleFunction3.
		/// </summary>
		public Flowable Evaluate3(Environment env, Globals globals)
		{
			return env.lookupVariable(PatternSymbols.RuleFunction3)
				.apply(
					env.lookupVariable(PatternSymbols.SegmentKey)
						.crossAppend(
							env.lookupVariable(PatternSymbols.ConcatFunction)
								.apply(
									env.lookupVariable(PatternSymbols.HeadKey)
										.apply(
											env.lookupVariable(PatternSymbols.RestSegmentKey)
												.crossAppend((Flowable)Compound.nil),
											null,
											globals)
										.crossCons((Flowable)Compound.nil),
									null,
									globals)
								.crossCons(
									env.lookupVariable(PatternSymbols.TailSegmentKey)
										.crossAppend((Flowable)Compound.nil)
								)
						),
					null,
					globals)
			;
		}

		/// <summary>
		/// Variant 2 repeats the variant 3 steps, with label 6 for the tail step, 7 for resuming
		/// the scan and 8 for evaluation.
		/// </summary>
		public Flowable MatchArgs2(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			return MatchArgsSegment2(exp,exp,iframe,env,globals);
		}
		/// <summary>
		/// Same prefix scan as MatchArgsSegment3; ccframe again leaves out Segment, so the label 7
		/// resume rebinds it from scratch.
		/// </summary>
		public Flowable MatchArgsSegment2(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
	      	Frame ccframe = cframe;
			Flowable ret = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable) segment));
			while(exp != Compound.nil){
				if((ret = MatchHead2(exp, cframe, env, globals)) != KStream.theEmptyStream){
					return ret.interleave(new GenericPromise(this, 7, new object[] { exp, iseg, ccframe, env, globals }));
				}
				exp = exp.cdr;
				segment.setEnd(exp);
			}
			return MatchHead2(exp, cframe, env, globals);
		}
		/// <summary>
		/// Frames from the head match reach MatchTail2 through label 6.
		/// </summary>
		public Flowable MatchHead2(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      return (MatchHeadExpression2(exp.car, cframe, env, globals)
		              .flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals })));
		    }
		    return KStream.theEmptyStream;
		}
		public Flowable MatchTail2(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindTailSegment2(exp,exp,cframe,env,globals);
		}
		public Flowable BindTailSegment2(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}
		public Flowable MatchHeadExpression2(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		    if((exp = WfeHelper.wfeCheckExpression(exp))!=null)
		        return MatchHeadCompound2((Compound)exp, cframe, env, globals);
		    return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same marker test as MatchHeadCompound3; a non-marker element gives the empty stream.
		/// </summary>
		public Flowable MatchHeadCompound2(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      if(exp.car.equalp(PatternSymbols.MarkerKey) ||
		        (exp.car.typedExpressionp() &&
		         exp.car.getExpression().equalp(PatternSymbols.MarkerKey)))
		      {
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,(Flowable)exp.car));
				exp = exp.cdr;
		      } else {
		        return KStream.theEmptyStream;
		      }
		    } else {
		      return KStream.theEmptyStream;
		    }
			return BindRestSegment2(exp,exp,cframe,env,globals);
		}
		public Flowable BindRestSegment2(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}
		/// <summary>
		/// Same argument list shape as Evaluate3, passed to RuleFunction2.
		/// </summary>
		public Flowable Evaluate2(Environment env, Globals globals)
		{
			return env.lookupVariable(PatternSymbols.RuleFunction2)
				.apply(
					env.lookupVariable(PatternSymbols.SegmentKey)
						.crossAppend(
							env.lookupVariable(PatternSymbols.ConcatFunction)
								.apply(
									env.lookupVariable(PatternSymbols.HeadKey)
										.apply(
											env.lookupVariable(PatternSymbols.RestSegmentKey)
												.crossAppend((Flowable)Compound.nil),
											null,
											globals)
										.crossCons((Flowable)Compound.nil),
									null,
									globals)
								.crossCons(
									env.lookupVariable(PatternSymbols.TailSegmentKey)
										.crossAppend((Flowable)Compound.nil)
								)
						),
					null,
					globals)
			;
		}

		/// <summary>
		/// Variant 1 uses label 3 for the tail step, 4 for resuming the scan and 5 for evaluation.
		/// </summary>
		public Flowable MatchArgs1(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			return MatchArgsSegment1(exp,exp,iframe,env,globals);
		}
		/// <summary>
		/// Resumes through label 4 from the cell after each match, with the frame saved before
		/// Segment was bound.
		/// </summary>
		public Flowable MatchArgsSegment1(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
	      	Frame ccframe = cframe;
			Flowable ret = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable) segment));
			while(exp != Compound.nil){
				if((ret = MatchHead1(exp, cframe, env, globals)) != KStream.theEmptyStream){
					return ret.interleave(new GenericPromise(this, 4, new object[] { exp, iseg, ccframe, env, globals }));
				}
				exp = exp.cdr;
				segment.setEnd(exp);
			}
			return MatchHead1(exp, cframe, env, globals);
		}
		/// <summary>
		/// Frames from the head match reach MatchTail1 through label 3.
		/// </summary>
		public Flowable MatchHead1(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      return (MatchHeadExpression1(exp.car, cframe, env, globals)
		              .flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals })));
		    }
		    return KStream.theEmptyStream;
		}
		public Flowable MatchTail1(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindTailSegment1(exp,exp,cframe,env,globals);
		}
		public Flowable BindTailSegment1(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}
		public Flowable MatchHeadExpression1(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		    if((exp = WfeHelper.wfeCheckExpression(exp))!=null)
		        return MatchHeadCompound1((Compound)exp, cframe, env, globals);
		    return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same marker test as the other variants.
		/// </summary>
		public Flowable MatchHeadCompound1(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      if(exp.car.equalp(PatternSymbols.MarkerKey) ||
		        (exp.car.typedExpressionp() &&
		         exp.car.getExpression().equalp(PatternSymbols.MarkerKey)))
		      {
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,(Flowable)exp.car));
				exp = exp.cdr;
		      } else {
		        return KStream.theEmptyStream;
		      }
		    } else {
		      return KStream.theEmptyStream;
		    }
			return BindRestSegment1(exp,exp,cframe,env,globals);
		}
		public Flowable BindRestSegment1(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}
		/// <summary>
		/// Same argument list shape as Evaluate3, passed to RuleFunction1.
		/// </summary>
		public Flowable Evaluate1(Environment env, Globals globals)
		{
			return env.lookupVariable(PatternSymbols.RuleFunction1)
				.apply(
					env.lookupVariable(PatternSymbols.SegmentKey)
						.crossAppend(
							env.lookupVariable(PatternSymbols.ConcatFunction)
								.apply(
									env.lookupVariable(PatternSymbols.HeadKey)
										.apply(
											env.lookupVariable(PatternSymbols.RestSegmentKey)
												.crossAppend((Flowable)Compound.nil),
											null,
											globals)
										.crossCons((Flowable)Compound.nil),
									null,
									globals)
								.crossCons(
									env.lookupVariable(PatternSymbols.TailSegmentKey)
										.crossAppend((Flowable)Compound.nil)
								)
						),
					null,
					globals)
			;
		}

		/// <summary>
		/// Variant 0 uses label 0 for the tail step, 1 for resuming the scan and 2 for evaluation.
		/// </summary>
		public Flowable MatchArgs0(Compound exp, Environment env, Globals globals)
		{
			Frame iframe = PairFrame.nil;
			return MatchArgsSegment0(exp,exp,iframe,env,globals);
		}
		/// <summary>
		/// Resumes through label 1; as in the other variants, the mutable segment is fresh for each
		/// call.
		/// </summary>
		public Flowable MatchArgsSegment0(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
		  	Frame ccframe = cframe;
		    Flowable ret = null;
		    SegmentAtom segment = new SegmentAtom(iseg, exp);
		    cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable) segment));
		    while(exp != Compound.nil){
		      if((ret = MatchHead0(exp, cframe, env, globals)) != KStream.theEmptyStream){
		        return ret.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, ccframe, env, globals }));
		      }
		      exp = exp.cdr;
		      segment.setEnd(exp);
		    }
		    return MatchHead0(exp, cframe, env, globals);
		}
		/// <summary>
		/// Frames from the head match reach MatchTail0 through label 0.
		/// </summary>
		public Flowable MatchHead0(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      return (MatchHeadExpression0(exp.car, cframe, env, globals)
		              .flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals })));
		    }
		    return KStream.theEmptyStream;
		}
		public Flowable MatchTail0(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindTailSegment0(exp,exp,cframe,env,globals);
		}
		public Flowable BindTailSegment0(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}
		public Flowable MatchHeadExpression0(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
		    if((exp = WfeHelper.wfeCheckExpression(exp))!=null)
		        return MatchHeadCompound0((Compound)exp, cframe, env, globals);
		    return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same marker test as the other variants.
		/// </summary>
		public Flowable MatchHeadCompound0(Compound exp, Frame cframe, Environment env, Globals globals)
		{
		    if(exp != Compound.nil){
		      if(exp.car.equalp(PatternSymbols.MarkerKey) ||
		        (exp.car.typedExpressionp() &&
		         exp.car.getExpression().equalp(PatternSymbols.MarkerKey)))
		      {
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey,(Flowable)exp.car));
				exp = exp.cdr;
		      } else {
		        return KStream.theEmptyStream;
		      }
		    } else {
		      return KStream.theEmptyStream;
		    }
			return BindRestSegment0(exp,exp,cframe,env,globals);
		}
		public Flowable BindRestSegment0(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
		    return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));
		}
		/// <summary>
		/// Same argument list shape as Evaluate3, passed to RuleFunction0.
		/// </summary>
		public Flowable Evaluate0(Environment env, Globals globals)
		{
			return env.lookupVariable(PatternSymbols.RuleFunction0)
				.apply(
					env.lookupVariable(PatternSymbols.SegmentKey)
						.crossAppend(
							env.lookupVariable(PatternSymbols.ConcatFunction)
								.apply(
									env.lookupVariable(PatternSymbols.HeadKey)
										.apply(
											env.lookupVariable(PatternSymbols.RestSegmentKey)
												.crossAppend((Flowable)Compound.nil),
											null,
											globals)
										.crossCons((Flowable)Compound.nil),
									null,
									globals)
								.crossCons(
									env.lookupVariable(PatternSymbols.TailSegmentKey)
										.crossAppend((Flowable)Compound.nil)
								)
						),
					null,
					globals)
			;
		}

		/// <summary>
		/// Each label fixes both the variant and the step. Labels 0, 3, 6 and 9 get a head-match
		/// frame as arg and bind Tail. Labels 1, 4, 7 and 10 resume the scan from saved state:
		/// position, list start, frame without Segment, env and globals. Labels 2, 5, 8 and 11 take
		/// a match frame from arg, adjoin it to the closure's env and evaluate. Any other label
		/// returns null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable ret = null;
			switch(label){
			case 0:
				// state was packed by MatchHead0 as the cells after the matched element, then env
				// and globals.
				ret = MatchTail0((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
				break;
			case 1:
				// state[0] is the position of the last match, so cdr resumes the scan one cell
				// after it.
				ret = MatchArgsSegment0(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				break;
			case 2:
				// The adjoined environment goes through the static InternalFunction.addjoinresult,
				// which every instance shares, and is read back on the next line.
				InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
				ret = Evaluate0(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 3:
				ret = MatchTail1((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
				break;
			case 4:
				ret = MatchArgsSegment1(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				break;
			case 5:
				InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
				ret = Evaluate1(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 6:
				ret = MatchTail2((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
				break;
			case 7:
				ret = MatchArgsSegment2(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				break;
			case 8:
				InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
				ret = Evaluate2(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			case 9:
				ret = MatchTail3((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
				break;
			case 10:
				ret = MatchArgsSegment3(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
				break;
			case 11:
				InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
				ret = Evaluate3(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
			return ret;
		}

		/// <summary>
		/// Set only by the constructor; it picks which numbered pipeline apply runs.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The base constructor keeps env, which apply and call later pass to the match and
		/// evaluate steps.
		/// </summary>
		public RuleMatchClosure(int cid, Environment env, Globals globals) : base(env){ closureid = cid; }
		/// <summary>
		/// Runs the selected variant's match on args. If there is a match and exp is not the
		/// terminator, only the first frame is evaluated now, giving one rule result. With the
		/// terminator, flatmap over the evaluate label evaluates every frame lazily.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable argsflwbl = null;
			switch(closureid){
			case 3:
			    // The same pattern follows for each id below; only the methods and the evaluate
			    // label change.
			    argsflwbl = MatchArgs3(args, env, globals);
			    if(argsflwbl != KStream.theEmptyStream){
			      if(exp != PatternSymbols.TerminatorKey)
			        ret = Evaluate3(env.adjoin((Frame)(object)argsflwbl.getHead()), globals);
			      else
			        ret = argsflwbl.flatmap(new GenericInternalFunction(this, 11, new object[] { globals }));
			    }
				break;
			case 2:
			    argsflwbl = MatchArgs2(args, env, globals);
			    if(argsflwbl != KStream.theEmptyStream){
			      if(exp != PatternSymbols.TerminatorKey)
			        ret = Evaluate2(env.adjoin((Frame)(object)argsflwbl.getHead()), globals);
			      else
			        ret = argsflwbl.flatmap(new GenericInternalFunction(this, 8, new object[] { globals }));
			    }
				break;
			case 1:
			    argsflwbl = MatchArgs1(args, env, globals);
			    if(argsflwbl != KStream.theEmptyStream){
			      if(exp != PatternSymbols.TerminatorKey)
			        ret = Evaluate1(env.adjoin((Frame)(object)argsflwbl.getHead()), globals);
			      else
			        ret = argsflwbl.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));
			    }
				break;
			case 0:
			    argsflwbl = MatchArgs0(args, env, globals);
			    if(argsflwbl != KStream.theEmptyStream){
			      if(exp != PatternSymbols.TerminatorKey)
			        ret = Evaluate0(env.adjoin((Frame)(object)argsflwbl.getHead()), globals);
			      else
			        ret = argsflwbl.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
			    }
				break;
			}
		    // No match: the terminator yields the empty stream, a symbol exp is returned
		    // unchanged, and any other exp throws OutOfTheLanguageException carrying it.
		    if(argsflwbl == KStream.theEmptyStream)
		      if(exp == PatternSymbols.TerminatorKey)
		        ret = KStream.theEmptyStream;
		      else if(exp is SymbolAtom)
		        ret = exp;
		      else
		        throw new OutOfTheLanguageException(exp);
			return ret;
		}
	}
}
