/*
 * Matches an argument list against a pattern that needs exactly one element starting with the
 * FormKey symbol somewhere in the list, and rebuilds the list around that element. The integer
 * closureid picks one of four copies of the same pipeline, each ending in its own function symbol
 * (JoinFunction, AlternativeFunction, IterationFunction or GroupFunction). Each pipeline starts
 * with an empty frame, moves a split point along the list, checks the element at the split, and
 * records prefix, head, rest and tail as frame bindings. Deferred steps come back through call,
 * keyed by integer labels. Each family uses three labels, so a label must stay in step with the
 * case that unpacks its state array.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	/// <summary>
	/// Closure whose apply is chosen by closureid, and whose lazy continuations all route back
	/// through call with a label and a captured object array.
	/// </summary>
	[Serializable]
	public class QueryClosure5 : ClosureAtom
	{
		/// <summary>
		/// Entry point for closureid 3; the search begins with the whole list as both the current
		/// position and the segment start.
		/// </summary>
		public Flowable EvaluateBody(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return EvaluateBodyFrom(exp, exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Tries each split point in turn. Example: for (a b c) it first tests a with an empty
		/// prefix. If a yields frames, the rest of the search (starting at (b c) with prefix (a))
		/// is deferred through label 10. If a yields nothing, the loop moves to b without
		/// deferring.
		/// </summary>
		public Flowable EvaluateBodyFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Keeps the caller's frame without the SegmentKey binding, so that a resumed search
			// adds a fresh segment instead of stacking a second one.
			Frame tframe = cframe;
			Flowable arg = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
			// The increment advances exp first and then moves the segment end to the new exp, so
			// the segment always ends at the element being tested.
			for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			{
				if ((arg = EvaluateSequence(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					Flowable obj_arg = arg;
					ClosureAtom objectToCallOn = this;
					int label = 10;
					// Order must match case 10 in call: position, segment start, base frame,
					// environment, globals; case 10 advances past state[0] itself.
					object[] staticState = {exp, iseg, tframe, env, globals};
					return obj_arg.interleave(new GenericPromise(objectToCallOn, label, staticState));
				}
			}
			// Only reached when every split failed, with exp now nil, so this returns the empty
			// stream.
			return EvaluateSequence(exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Checks the element at the split and, for every frame it produces, binds the remainder
		/// after that element through label 9.
		/// </summary>
		public Flowable EvaluateSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				Flowable obj_arg = EvaluateSexp(exp.car, cframe, env, globals);
				ClosureAtom objectToCallOn = this;
				int label = 9;
				// Case 9 receives each produced frame as its arg, so only the remainder,
				// environment and globals are captured here.
				object[] staticState = {exp.cdr, env, globals};
				return obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
			}
			return KStream.theEmptyStream;
		}
		
		
		/// <summary>
		/// Continuation for label 9: binds TailSegmentKey to everything after the matched element,
		/// running to the list end.
		/// </summary>
		public Flowable ExtendFrameWithRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return ExtendFrameWithRestSegment(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The frame itself is returned as the Flowable, so one matched element contributes a
			// single result.
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		/// <summary>
		/// Elements that wfeCheckExpression rejects (null result) produce no frames, and the split
		/// moves on.
		/// </summary>
		public Flowable EvaluateSexp(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateTypedForm((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		
		/// <summary>
		/// Accepts a compound whose first item is FormKey, either directly or as the expression
		/// inside a typed expression; an empty compound or any other head yields no frames.
		/// </summary>
		public Flowable EvaluateTypedForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if ((!(exp.car.equalp(Symbols3.FormKey))))
				{
					if ((!(exp.car.typedExpressionp()) || !exp.car.getExpression().equalp(Symbols3.FormKey)))
					{
						return KStream.theEmptyStream;
					}
				}
				// HeadKey holds the FormKey item itself, and the form's remaining items go on to
				// RestSegmentKey.
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return ExtendFrameWithTail(exp, exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Binds RestSegmentKey to the items of the form after its head, up to the end of the form.
		/// </summary>
		public Flowable ExtendFrameWithTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		/// <summary>
		/// Reads the four bindings from env, which must already hold an adjoined match frame. It
		/// applies HeadKey to the rest items, wraps that result in a one-item list for
		/// ConcatFunction, conses the concatenation onto the tail items, appends the prefix in
		/// front, and passes the whole list to JoinFunction.
		/// </summary>
		public Flowable BuildJoinedFlow(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.JoinFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
		}
		
		
		
		/// <summary>
		/// Same pipeline as EvaluateBody for closureid 2, using labels 7 (resume), 6 (bind
		/// remainder) and 8 (build per frame).
		/// </summary>
		public Flowable EvaluateAlternatives(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return EvaluateAlternativesFrom(exp, exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Identical split search to EvaluateBodyFrom; only the deferred label differs.
		/// </summary>
		public Flowable EvaluateAlternativesFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame tframe = cframe;
			Flowable arg = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
			for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			{
				if ((arg = EvaluateAlternativeList(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					Flowable obj_arg = arg;
					ClosureAtom objectToCallOn = this;
					int label = 7;
					object[] staticState = {exp, iseg, tframe, env, globals};
					// Case 7 resumes the search at state[0].cdr with the original segment start
					// and base frame.
					return obj_arg.interleave(new GenericPromise(objectToCallOn, label, staticState));
				}
			}
			return EvaluateAlternativeList(exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Each frame from the element check is passed to case 6 with the remainder after this
		/// element.
		/// </summary>
		public Flowable EvaluateAlternativeList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				Flowable obj_arg = EvaluateAlternativeSexp(exp.car, cframe, env, globals);
				ClosureAtom objectToCallOn = this;
				int label = 6;
				object[] staticState = {exp.cdr, env, globals};
				return obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
			}
			return KStream.theEmptyStream;
		}
		
		
		public Flowable EvaluateSegmentedAlternatives(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return ExtendFrameWithAlternatives(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithAlternatives(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		/// <summary>
		/// Rejected elements give the empty stream, which makes the caller try the next split
		/// point.
		/// </summary>
		public Flowable EvaluateAlternativeSexp(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateAlternativeForm((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		
		/// <summary>
		/// Same head test as EvaluateTypedForm, so a change to the accepted head must be made in
		/// all four copies.
		/// </summary>
		public Flowable EvaluateAlternativeForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if ((!(exp.car.equalp(Symbols3.FormKey))))
				{
					if ((!(exp.car.typedExpressionp()) || !exp.car.getExpression().equalp(Symbols3.FormKey)))
					{
						return KStream.theEmptyStream;
					}
				}
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return ExtendFrameWithAlternativeTail(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithAlternativeTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		/// <summary>
		/// Same rebuild as BuildJoinedFlow, but the final list goes to AlternativeFunction.
		/// </summary>
		public Flowable BuildAlternativeFlow(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.AlternativeFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
		}
		
		
		
		/// <summary>
		/// Same pipeline for closureid 1, using labels 4 (resume), 3 (bind remainder) and 5 (build
		/// per frame).
		/// </summary>
		public Flowable EvaluateIterations(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return EvaluateIterationsFrom(exp, exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Split search as in EvaluateBodyFrom; when no element matches, the search falls through
		/// to EvaluateIterationList on nil.
		/// </summary>
		public Flowable EvaluateIterationsFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame tframe = cframe;
			Flowable arg = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
			for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			{
				if ((arg = EvaluateIterationList(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					Flowable obj_arg = arg;
					ClosureAtom objectToCallOn = this;
					int label = 4;
					object[] staticState = {exp, iseg, tframe, env, globals};
					return obj_arg.interleave(new GenericPromise(objectToCallOn, label, staticState));
				}
			}
			return EvaluateIterationList(exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Case 3 receives each frame from EvaluateIterationSexp and binds the tail after this
		/// element.
		/// </summary>
		public Flowable EvaluateIterationList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				Flowable obj_arg = EvaluateIterationSexp(exp.car, cframe, env, globals);
				ClosureAtom objectToCallOn = this;
				int label = 3;
				object[] staticState = {exp.cdr, env, globals};
				return obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
			}
			return KStream.theEmptyStream;
		}
		
		
		public Flowable EvaluateIterationSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return ExtendFrameWithIterationSegment(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithIterationSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		public Flowable EvaluateIterationSexp(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateIterationForm((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		
		/// <summary>
		/// Only the FormKey head test decides a match; the form's arguments are not inspected here.
		/// </summary>
		public Flowable EvaluateIterationForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if ((!(exp.car.equalp(Symbols3.FormKey))))
				{
					if ((!(exp.car.typedExpressionp()) || !exp.car.getExpression().equalp(Symbols3.FormKey)))
					{
						return KStream.theEmptyStream;
					}
				}
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return ExtendFrameWithIterationTail(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithIterationTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		/// <summary>
		/// Same rebuild as BuildJoinedFlow, with IterationFunction applied to the final list.
		/// </summary>
		public Flowable BuildIterationFlow(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.IterationFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
		}
		
		
		
		/// <summary>
		/// Same pipeline for closureid 0, using labels 1 (resume), 0 (bind remainder) and 2 (build
		/// per frame).
		/// </summary>
		public Flowable EvaluateGroups(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return EvaluateGroupsFrom(exp, exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Split search as in EvaluateBodyFrom, with label 1 as the deferred resume.
		/// </summary>
		public Flowable EvaluateGroupsFrom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame tframe = cframe;
			Flowable arg = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, segment));
			for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
			{
				if ((arg = EvaluateGroupList(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					Flowable obj_arg = arg;
					ClosureAtom objectToCallOn = this;
					int label = 1;
					object[] staticState = {exp, iseg, tframe, env, globals};
					return obj_arg.interleave(new GenericPromise(objectToCallOn, label, staticState));
				}
			}
			return EvaluateGroupList(exp, cframe, env, globals);
		}
		
		
		/// <summary>
		/// Case 0 binds the tail for each frame this element produces.
		/// </summary>
		public Flowable EvaluateGroupList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				Flowable obj_arg = EvaluateGroupSexp(exp.car, cframe, env, globals);
				ClosureAtom objectToCallOn = this;
				int label = 0;
				object[] staticState = {exp.cdr, env, globals};
				return obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
			}
			return KStream.theEmptyStream;
		}
		
		
		public Flowable EvaluateGroupSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return ExtendFrameWithGroupSegment(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithGroupSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		public Flowable EvaluateGroupSexp(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return EvaluateGroupForm((Compound) exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		
		/// <summary>
		/// A non-matching head returns the empty stream, not an exception; apply decides how a
		/// total miss is reported.
		/// </summary>
		public Flowable EvaluateGroupForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if ((!(exp.car.equalp(Symbols3.FormKey))))
				{
					if ((!(exp.car.typedExpressionp()) || !exp.car.getExpression().equalp(Symbols3.FormKey)))
					{
						return KStream.theEmptyStream;
					}
				}
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return ExtendFrameWithGroupTail(exp, exp, cframe, env, globals);
		}
		
		
		public Flowable ExtendFrameWithGroupTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		
		
		/// <summary>
		/// Same rebuild as BuildJoinedFlow, with GroupFunction applied to the final list.
		/// </summary>
		public Flowable BuildGroupFlow(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.GroupFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
		}
		
		
		/// <summary>
		/// Dispatcher for every deferred step. Labels fall into threes per family: bind remainder
		/// (0, 3, 6, 9), resume split search (1, 4, 7, 10) and build from one match (2, 5, 8, 11).
		/// The state layout each case reads is fixed by the method that created the promise or
		/// function.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable returnResult = null;
			switch (label) 
			{
 				// Here arg is the frame produced by the element check, and state holds remainder,
 				// environment and globals.
 				case 0:
				{
					returnResult = EvaluateGroupSegment(((Compound) state[0]), ((Frame) arg), ((Environment) state[1]), ((Globals) state[2]));
					break;
				}
 				// Resumes one position past the split that already produced results, keeping the
 				// original segment start and base frame.
 				case 1:
				{
					returnResult = EvaluateGroupsFrom(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;
				}
 				case 2:
				{
					// arg is one element of the match stream; its head is the frame adjoined to
					// this closure's environment and kept in the shared
					// InternalFunction.addjoinresult before building.
					InternalFunction.addjoinresult = env.adjoin(((Frame) arg.getHead()));
					returnResult = BuildGroupFlow(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;
				}
 				case 3:
				{
					returnResult = EvaluateIterationSegment(((Compound) state[0]), ((Frame) arg), ((Environment) state[1]), ((Globals) state[2]));
					break;
				}
 				case 4:
				{
					returnResult = EvaluateIterationsFrom(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;
				}
 				case 5:
				{
					InternalFunction.addjoinresult = env.adjoin(((Frame) arg.getHead()));
					returnResult = BuildIterationFlow(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;
				}
 				case 6:
				{
					returnResult = EvaluateSegmentedAlternatives(((Compound) state[0]), ((Frame) arg), ((Environment) state[1]), ((Globals) state[2]));
					break;
				}
 				case 7:
				{
					returnResult = EvaluateAlternativesFrom(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;
				}
 				case 8:
				{
					InternalFunction.addjoinresult = env.adjoin(((Frame) arg.getHead()));
					returnResult = BuildAlternativeFlow(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;
				}
 				case 9:
				{
					returnResult = ExtendFrameWithRest(((Compound) state[0]), ((Frame) arg), ((Environment) state[1]), ((Globals) state[2]));
					break;
				}
 				case 10:
				{
					returnResult = EvaluateBodyFrom(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;
				}
 				case 11:
				{
					InternalFunction.addjoinresult = env.adjoin(((Frame) arg.getHead()));
					returnResult = BuildJoinedFlow(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;
				}
			}
			return returnResult;
		}
		
		/// <summary>
		/// Chooses which family apply runs: 3 body/join, 2 alternatives, 1 iterations, 0 groups.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// Only env is passed to the base class; the globals argument is not stored.
		/// </summary>
		public QueryClosure5(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		
		/// <summary>
		/// Runs the selected search on args. If exp is not TerminatorKey, only the head of the
		/// match stream is rebuilt. If exp is TerminatorKey, each match is rebuilt lazily through a
		/// flatmap.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable returnResult = null;
			Flowable arg = null;
			
			#region Call form processing
			// An id outside 0–3 leaves arg null, so the unresolved block below is skipped and null
			// is returned.
			switch (closureid) 
			{
				case 3:
				{
					// The comparison is by reference against the shared empty stream, which is
					// what every miss path returns.
					if (((arg = EvaluateBody(args, env, globals)) != KStream.theEmptyStream))
					{
						if (((exp != Symbols3.TerminatorKey)))
						{
							// Only the first match is used here; later split points are never
							// explored.
							returnResult = BuildJoinedFlow(env.adjoin(((Frame) arg.getHead())), globals);
						}
						else
						{
							Flowable obj_arg = arg;
							ClosureAtom objectToCallOn = this;
							// Label 11 makes call adjoin and rebuild every frame of the stream,
							// not just the first.
							int label = 11;
							object[] staticState = {globals};
							returnResult = obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
						}
					}
					break;
				}
 				case 2:
				{
					if (((arg = EvaluateAlternatives(args, env, globals)) != KStream.theEmptyStream))
					{
						if (((exp != Symbols3.TerminatorKey)))
						{
							returnResult = BuildAlternativeFlow(env.adjoin(((Frame) arg.getHead())), globals);
						}
						else
						{
							Flowable obj_arg = arg;
							ClosureAtom objectToCallOn = this;
							int label = 8;
							object[] staticState = {globals};
							returnResult = obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
						}
					}
					break;
				}
 				case 1:
				{
					if (((arg = EvaluateIterations(args, env, globals)) != KStream.theEmptyStream))
					{
						if (((exp != Symbols3.TerminatorKey)))
						{
							returnResult = BuildIterationFlow(env.adjoin(((Frame) arg.getHead())), globals);
						}
						else
						{
							Flowable obj_arg = arg;
							ClosureAtom objectToCallOn = this;
							int label = 5;
							object[] staticState = {globals};
							returnResult = obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
						}
					}
					break;
				}
 				case 0:
				{
					if (((arg = EvaluateGroups(args, env, globals)) != KStream.theEmptyStream))
					{
						if (((exp != Symbols3.TerminatorKey)))
						{
							returnResult = BuildGroupFlow(env.adjoin(((Frame) arg.getHead())), globals);
						}
						else
						{
							Flowable obj_arg = arg;
							ClosureAtom objectToCallOn = this;
							int label = 2;
							object[] staticState = {globals};
							returnResult = obj_arg.flatmap(new GenericInternalFunction(objectToCallOn, label, staticState));
						}
					}
					break;
				}
			}
			#endregion
			#region Unresolved instance processing
			// Reached when no split point matched.
			if (((arg == KStream.theEmptyStream)))
			{
				// With TerminatorKey, a miss is an empty stream rather than an error.
				if (((exp == Symbols3.TerminatorKey)))
				{
					returnResult = KStream.theEmptyStream;
				}
				else
				{
					// A symbol passed as exp is returned unchanged as the result of a miss.
					if ((exp is SymbolAtom))
					{
						returnResult = exp;
					}
					else
					{
						// Any other non-terminator exp on a miss is reported as an
						// OutOfTheLanguageException.
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			#endregion
			return returnResult;
		}
	}
}
