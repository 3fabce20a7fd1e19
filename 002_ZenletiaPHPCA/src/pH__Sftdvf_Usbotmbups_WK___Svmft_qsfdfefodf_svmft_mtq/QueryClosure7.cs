/*
 * Rewrites a list of goals by finding one goal whose head passes a fixed check, splitting the list
 * around it and handing a rebuilt list to a function looked up in the environment. apply picks one
 * of four parallel pipelines by closureid: Retrieve, Find, ProveAll or Solve. Each pipeline scans
 * positions in the argument list lazily, and each match yields a frame binding SegmentKey,
 * HeadKey, RestSegmentKey and TailSegmentKey. The matching Run*Query method reads those bindings
 * back from the environment extended with that frame. Deferred steps come back through call, keyed
 * by integer labels that must match the ones each construction site passes in.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	/// <summary>
	/// Closure whose behaviour is fixed by closureid; the environment given to the base constructor
	/// is the env that apply and call extend with solution frames.
	/// </summary>
	[Serializable]
	public class QueryClosure7 : ClosureAtom
	{
		/// <summary>
		/// Entry point for closureid 3: starts with the empty frame and scans from the head of
		/// args, using args both as the current position and as the segment start.
		/// </summary>
		public Flowable Solve(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return SolveAllGoals(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Walks the list from exp, trying each position as the matched goal, and returns the
		/// frames from the first position that yields any, interleaved with a promise that resumes
		/// the scan one element later. If no position matches, it falls through to SolveGoalList on
		/// nil, which gives the empty stream.
		/// </summary>
		public Flowable SolveAllGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Frame as it was before SegmentKey was bound; the resumed scan starts from it so
			// SegmentKey is never bound twice.
			Frame isframe = cframe;
			Flowable rvals = null;
			// The segment runs from iseg to the current position. Its end is moved only while
			// earlier positions yielded nothing, so frames already emitted keep the end at their
			// own position. A resumed call builds a new SegmentAtom.
			SegmentAtom segxp = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, segxp));
			// Reference comparison against the shared nil sentinel; the comma step advances exp
			// first and then moves the segment end to the new position.
			for (;
(object)exp != (object)Compound.nil;exp = exp.cdr,segxp.setEnd(exp))
				if ((object)(rvals = SolveGoalList(exp, cframe, env, globals)) != (object)KStream.theEmptyStream)
				{
					Flowable src = rvals;
					QueryClosure7 target = this;
					int label = 10;
					object[] state = {exp, iseg, isframe, env, globals};
					// Label 10 in call re-enters SolveAllGoals at exp.cdr with the same segment
					// start and the saved frame, so later matching positions are interleaved with
					// this one's frames rather than dropped.
					return src.interleave(new GenericPromise(target, label, state));
				}
			return SolveGoalList(exp, cframe, env, globals);
		}
		/// <summary>
		/// Solves the goal at the front of exp, then maps every resulting frame through label 9,
		/// which binds the elements after that goal; an empty list gives the empty stream.
		/// </summary>
		public Flowable SolveGoalList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				Flowable heads = SolveTerm((exp).car, cframe, env, globals);
				QueryClosure7 target = this;
				int label = 9;
				// Only the tail after the current goal, env and globals are carried; call's case 9
				// receives the frame itself as arg.
				object[] state = {(exp).cdr, env, globals};
				return heads.flatmap(new GenericInternalFunction(target, label, state));
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Continuation for label 9: records everything after the matched goal under
		/// TailSegmentKey.
		/// </summary>
		public Flowable SolveFrame(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds RestSegmentKey to the goal's arguments, from exp to the end of the list. The
		/// extended frame is itself returned as the result stream.
		/// </summary>
		public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Binds TailSegmentKey to the elements from exp to the end of the list, in the same way as
		/// BindRemainder.
		/// </summary>
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// A null result from wfeCheckExpression means no solutions; any other result is treated as
		/// a Compound.
		/// </summary>
		public Flowable SolveTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return SolveHeadedGoal((Compound)(object)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts a goal only when its head equals m23480 directly, or is a typed expression whose
		/// expression equals it. An empty compound or any other head gives the empty stream.
		/// </summary>
		public Flowable SolveHeadedGoal(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				if (!exp.car.equalp(PatternSymbols.m23480) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.m23480)))
					return KStream.theEmptyStream;
				// The head is stored as written, typed wrapper included, and is later applied as
				// the function of the goal.
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindRemainder(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Rebuilds the list with the matched goal replaced: the head is applied to the arguments,
		/// ConcatFunction is applied to the one-element list of that result, and the value is
		/// consed onto the tail and appended after the prefix. For args ((g 0) (h 1 2) (k)),
		/// assuming (g 0) fails the head check, h applied to (1 2) gives r and ConcatFunction of
		/// (r) gives c. z123461 then receives ((g 0) c (k)).
		/// </summary>
		public Flowable RunJoinQuery(Environment env, Globals globals)
		{
			return (env.lookupVariable(PatternSymbols.z123461).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}
		/// <summary>
		/// Entry point for closureid 2; the Prove methods follow the Solve pipeline step for step
		/// but use labels 6, 7 and 8.
		/// </summary>
		public Flowable ProveAll(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return ProveGoals(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Same position scan as SolveAllGoals; the label 7 promise resumes at exp.cdr from the
		/// frame saved before SegmentKey was bound.
		/// </summary>
		public Flowable ProveGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame isframe = cframe;
			Flowable rvals = null;
			SegmentAtom segxp = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, segxp));
			for (;
(object)exp != (object)Compound.nil;exp = exp.cdr,segxp.setEnd(exp))
				if ((object)(rvals = ProveGoalList(exp, cframe, env, globals)) != (object)KStream.theEmptyStream)
				{
					Flowable src = rvals;
					QueryClosure7 target = this;
					int label = 7;
					object[] state = {exp, iseg, isframe, env, globals};
					return src.interleave(new GenericPromise(target, label, state));
				}
			return ProveGoalList(exp, cframe, env, globals);
		}
		/// <summary>
		/// Solves the front goal and maps each frame through label 6 so the rest of the list is
		/// bound as the tail.
		/// </summary>
		public Flowable ProveGoalList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				Flowable heads = ProveTerm((exp).car, cframe, env, globals);
				QueryClosure7 target = this;
				int label = 6;
				object[] state = {(exp).cdr, env, globals};
				return heads.flatmap(new GenericInternalFunction(target, label, state));
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable ProveFrame(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindProveSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds TailSegmentKey to the elements after the matched goal.
		/// </summary>
		public Flowable BindProveSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		public Flowable ProveTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return ProveHeadedGoal((Compound)(object)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Applies the same head check as SolveHeadedGoal, then binds the head and passes its
		/// arguments on to be bound as the rest segment.
		/// </summary>
		public Flowable ProveHeadedGoal(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				if (!exp.car.equalp(PatternSymbols.m23480) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.m23480)))
					return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindProveRemainder(exp, exp, cframe, env, globals);
		}
		public Flowable BindProveRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Builds the same rebuilt list as RunJoinQuery but passes it to the function bound to
		/// z123465.
		/// </summary>
		public Flowable RunUnionQuery(Environment env, Globals globals)
		{
			return (env.lookupVariable(PatternSymbols.z123465).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}
		/// <summary>
		/// Entry point for closureid 1; the Find methods repeat the scan with labels 3, 4 and 5.
		/// </summary>
		public Flowable Find(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return FindGoals(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Position scan for Find; on the first position with frames, label 4 defers the remaining
		/// positions through interleave.
		/// </summary>
		public Flowable FindGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame isframe = cframe;
			Flowable rvals = null;
			SegmentAtom segxp = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, segxp));
			for (;
(object)exp != (object)Compound.nil;exp = exp.cdr,segxp.setEnd(exp))
				if ((object)(rvals = FindGoalList(exp, cframe, env, globals)) != (object)KStream.theEmptyStream)
				{
					Flowable src = rvals;
					QueryClosure7 target = this;
					int label = 4;
					object[] state = {exp, iseg, isframe, env, globals};
					return src.interleave(new GenericPromise(target, label, state));
				}
			return FindGoalList(exp, cframe, env, globals);
		}
		/// <summary>
		/// Maps frames of the front goal through label 3 to bind the tail after it.
		/// </summary>
		public Flowable FindGoalList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				Flowable heads = FindTerm((exp).car, cframe, env, globals);
				QueryClosure7 target = this;
				int label = 3;
				object[] state = {(exp).cdr, env, globals};
				return heads.flatmap(new GenericInternalFunction(target, label, state));
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable FindFrame(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindFindSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindFindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		public Flowable FindTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return FindHeadedGoal((Compound)(object)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same head check and HeadKey binding as the other pipelines.
		/// </summary>
		public Flowable FindHeadedGoal(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				if (!exp.car.equalp(PatternSymbols.m23480) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.m23480)))
					return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindFindRemainder(exp, exp, cframe, env, globals);
		}
		public Flowable BindFindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Rebuilds the list as RunJoinQuery does and applies the function bound to m23464.
		/// </summary>
		public Flowable RunCrossQuery(Environment env, Globals globals)
		{
			return (env.lookupVariable(PatternSymbols.m23464).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}
		/// <summary>
		/// Entry point for closureid 0; the Retrieve methods use labels 0, 1 and 2.
		/// </summary>
		public Flowable Retrieve(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return RetrieveGoals(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Position scan for Retrieve; label 1 resumes at the next position with the saved frame.
		/// </summary>
		public Flowable RetrieveGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame isframe = cframe;
			Flowable rvals = null;
			SegmentAtom segxp = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, segxp));
			for (;
(object)exp != (object)Compound.nil;exp = exp.cdr,segxp.setEnd(exp))
				if ((object)(rvals = RetrieveGoalList(exp, cframe, env, globals)) != (object)KStream.theEmptyStream)
				{
					Flowable src = rvals;
					QueryClosure7 target = this;
					int label = 1;
					object[] state = {exp, iseg, isframe, env, globals};
					return src.interleave(new GenericPromise(target, label, state));
				}
			return RetrieveGoalList(exp, cframe, env, globals);
		}
		/// <summary>
		/// Maps frames of the front goal through label 0 to bind the tail after it.
		/// </summary>
		public Flowable RetrieveGoalList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				Flowable heads = RetrieveTerm((exp).car, cframe, env, globals);
				QueryClosure7 target = this;
				int label = 0;
				object[] state = {(exp).cdr, env, globals};
				return heads.flatmap(new GenericInternalFunction(target, label, state));
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable RetrieveFrame(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindRetrieveSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindRetrieveSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		public Flowable RetrieveTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return RetrieveHeadedGoal((Compound)(object)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same head check and HeadKey binding as the other pipelines.
		/// </summary>
		public Flowable RetrieveHeadedGoal(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp != (object)Compound.nil)
			{
				if (!exp.car.equalp(PatternSymbols.m23480) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.m23480)))
					return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindRetrieveRemainder(exp, exp, cframe, env, globals);
		}
		public Flowable BindRetrieveRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Rebuilds the list as RunJoinQuery does and applies the function bound to z123467.
		/// </summary>
		public Flowable RunRetrieveQuery(Environment env, Globals globals)
		{
			return (env.lookupVariable(PatternSymbols.z123467).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}
		/// <summary>
		/// Chooses the pipeline in apply: 0 Retrieve, 1 Find, 2 ProveAll, 3 Solve.
		/// </summary>
		private int closureid = 0;

		public QueryClosure7(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Dispatches deferred work by label. Labels 0, 3, 6 and 9 bind the tail segment, with
		/// state holding the tail list and arg the frame. Labels 1, 4, 7 and 10 resume a position
		/// scan at the next element. Labels 2, 5, 8 and 11 run a query per solution.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
				case 0:
					{
						result = RetrieveFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
						break;
					}
				case 1:
					{
						result = RetrieveGoals((((Compound)state[0])).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
						break;
					}
				// The frame comes from the head of arg, unlike the tail-binding labels, which cast
				// arg itself. The extended environment is stored in the static
				// InternalFunction.addjoinresult before it is passed on.
				case 2:
					{
						InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
						result = RunRetrieveQuery(InternalFunction.addjoinresult, (Globals)state[0]);
						break;
					}
				case 3:
					{
						result = FindFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
						break;
					}
				case 4:
					{
						result = FindGoals((((Compound)state[0])).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
						break;
					}
				case 5:
					{
						InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
						result = RunCrossQuery(InternalFunction.addjoinresult, (Globals)state[0]);
						break;
					}
				case 6:
					{
						result = ProveFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
						break;
					}
				case 7:
					{
						result = ProveGoals((((Compound)state[0])).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
						break;
					}
				case 8:
					{
						InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
						result = RunUnionQuery(InternalFunction.addjoinresult, (Globals)state[0]);
						break;
					}
				case 9:
					{
						result = SolveFrame((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
						break;
					}
				case 10:
					{
						result = SolveAllGoals((((Compound)state[0])).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
						break;
					}
				case 11:
					{
						InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
						result = RunJoinQuery(InternalFunction.addjoinresult, (Globals)state[0]);
						break;
					}
			}
			return result;
		}
		/// <summary>
		/// Runs the pipeline chosen by closureid over args. When solutions exist and exp is not
		/// TerminatorKey, only the first frame is used to build one result. When exp is
		/// TerminatorKey, every frame is mapped lazily through the per-solution label.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable rvals = null;
			Flowable solutions = null;
			switch (closureid)
			{
				case 3:
					solutions = Solve(args, env, globals);
					// Identity check: only the shared empty stream counts as no solutions.
					if ((object)solutions != (object)KStream.theEmptyStream)
						if ((object)exp != (object)PatternSymbols.TerminatorKey)
							rvals = RunJoinQuery(env.adjoin((Frame)(object)solutions.getHead()), globals);
						else
						{
							Flowable source = solutions;
							QueryClosure7 target = this;
							int label = 11;
							object[] state = {globals};
							// Label 11 repeats the extend-and-run step for each solution as the
							// stream is consumed.
							rvals = source.flatmap(new GenericInternalFunction(target, label, state));
						}
					break;
				case 2:
					solutions = ProveAll(args, env, globals);
					if ((object)solutions != (object)KStream.theEmptyStream)
						if ((object)exp != (object)PatternSymbols.TerminatorKey)
							rvals = RunUnionQuery(env.adjoin((Frame)(object)solutions.getHead()), globals);
						else
						{
							Flowable source = solutions;
							QueryClosure7 target = this;
							int label = 8;
							object[] state = {globals};
							rvals = source.flatmap(new GenericInternalFunction(target, label, state));
						}
					break;
				case 1:
					solutions = Find(args, env, globals);
					if ((object)solutions != (object)KStream.theEmptyStream)
						if ((object)exp != (object)PatternSymbols.TerminatorKey)
							rvals = RunCrossQuery(env.adjoin((Frame)(object)solutions.getHead()), globals);
						else
						{
							Flowable source = solutions;
							QueryClosure7 target = this;
							int label = 5;
							object[] state = {globals};
							rvals = source.flatmap(new GenericInternalFunction(target, label, state));
						}
					break;
				case 0:
					solutions = Retrieve(args, env, globals);
					if ((object)solutions != (object)KStream.theEmptyStream)
						if ((object)exp != (object)PatternSymbols.TerminatorKey)
							rvals = RunRetrieveQuery(env.adjoin((Frame)(object)solutions.getHead()), globals);
						else
						{
							Flowable source = solutions;
							QueryClosure7 target = this;
							int label = 2;
							object[] state = {globals};
							rvals = source.flatmap(new GenericInternalFunction(target, label, state));
						}
					break;
			}
			// With no solutions, TerminatorKey gives the empty stream and a symbol exp is returned
			// unchanged. Any other exp raises OutOfTheLanguageException.
			if ((object)solutions == (object)KStream.theEmptyStream)
				if ((object)exp == (object)PatternSymbols.TerminatorKey)
					rvals = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
					return exp;
				else
					throw new OutOfTheLanguageException(exp);
			// Holds the query result from the chosen pipeline, or the empty stream set in the
			// fallback above.
			return rvals;
		}
	}
}
