/*
 * Runs translated pattern-match rules as closures. apply picks a rule by closureid, checks the
 * shape of the argument list, binds names such as X, Cases, CaseKeyword, Values and Block into a
 * Frame, and runs the rule body in the closure's environment extended with that frame. Rule 1
 * takes a BlockToken term and maps rule 2 over its arguments to gather case types into AllTypes.
 * It then tests whether exactly one distinct type remains and whether that type is a bare
 * UnresolvedToken term, giving either that type or nil. Deferred steps come back to the same
 * object through the call and ifmethod labels.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.utils;
	/// <summary>
	/// One class holds several closures; the closureid fixed at construction decides which argument
	/// pattern and body apply runs, and closures 2 and 3 are new instances sharing the current
	/// environment.
	/// </summary>
	[System.Serializable]
	public class QueryClosure : ClosureAtom	{
		/// <summary>
		/// Selects the apply branch; only ids 0 to 4 have branches.
		/// </summary>
		int closureid = 0;

		public QueryClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Branch bodies for the conditionals built in EvaluateQuery and its case 1326; each
		/// ifinternalfunction carries two of these labels, one per outcome of the value it tests,
		/// and the chosen case's value flows on through flatmap.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable ifresult = null;
			switch(label)
			{
				case 1327:
					// Result for one outcome of the outer AllTypes test: the empty list.
					ifresult = Compound.nil;
					break;
				case 1328:
					// Result for the other outcome: the first element of AllTypes, taken through
					// SegmentFirst.
					ifresult = env.lookupVariable(TranslatorSymbols.SegmentFirst).apply(env.lookupVariable(TranslatorSymbols.AllTypes).crossCons(Compound.nil), null, globals);
					break;
				case 1325:
					ifresult = Globals.FALSE;
					break;
				case 1326:
					// IsMatch checks whether the single remaining type is an UnresolvedToken term
					// with no arguments, and its boolean is turned into a boolean again through
					// labels 1324 and 1323.
					ifresult = IsMatch(env, globals).flatmap(new ifinternalfunction(1324, 1323, this, env, globals));
					break;
				case 1323:
					ifresult = Globals.TRUE;
					break;
				case 1324:
					ifresult = Globals.FALSE;
					break;
			}
			return ifresult;
		}


		/// <summary>
		/// Closure 4 pattern: the argument list must hold exactly one element, bound to X in a
		/// fresh frame; any other length, including empty, gives the empty stream so apply falls
		/// back.
		/// </summary>
		public Flowable BindSingleVariable(Compound exp, Environment env, Globals globals)
		{
			Frame addjoinresult = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				addjoinresult = addjoinresult.addBinding(new Binding(TranslatorSymbols.X, exp.car));
				return addjoinresult;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Closure 4 body: returns the bound argument unchanged.
		/// </summary>
		public Flowable GetBoundValue(Environment env, Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.X);
		}

		/// <summary>
		/// Closure 1 pattern: exactly one argument, which must then pass the BlockToken functor
		/// check.
		/// </summary>
		public Flowable MatchSingleTerm(Compound exp, Environment env, Globals globals)
		{
			Frame addjoinresult = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
				return MatchFunctorArguments(exp.car, addjoinresult, env, globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// A non-null helper result is the accepted term; its cdr is the functor's argument
			// list.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.BlockToken)) != null)
				return MatchSegmentArguments(((Compound)(object)exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Binds Cases to a segment spanning the whole argument list, from exp to the end
			// (nil).
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.Cases, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Closure 1 body: for each element of Cases, closure 2 yields a list of case types;
		/// MapSegment gathers them, SegmentFlatten joins them, SegmentUnique drops repeats, and the
		/// result is defined as AllTypes. forceAllSolutions evaluates it fully before the next
		/// statement reads AllTypes.
		/// </summary>
		public Flowable EvaluateQuery(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(TranslatorSymbols.AllTypes, env.lookupVariable(TranslatorSymbols.SegmentUnique).apply(env.lookupVariable(TranslatorSymbols.SegmentFlatten).apply(env.lookupVariable(TranslatorSymbols.MapSegment).apply(new QueryClosure(2, env, globals).crossCons(env.lookupVariable(TranslatorSymbols.Cases).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			// Compares the length of AllTypes with One; that outcome selects branch 1326 or 1325,
			// and the resulting boolean selects 1328 (first type) or 1327 (nil). For example,
			// types A, A collapse to (A) with length 1, while A, B leave length 2.
			return env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.AllTypes).crossCons(Compound.nil), null, globals).crossCons(((Sexp)RuleLiterals.One).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1326, 1325, this, env, globals)).flatmap(new ifinternalfunction(1328, 1327, this, env, globals));
		}

		public Flowable IsMatch(Environment env, Globals globals)
		{
			// Only the head solution of SegmentFirst(AllTypes) is examined.
			var solutions = env.lookupVariable(TranslatorSymbols.SegmentFirst).apply(env.lookupVariable(TranslatorSymbols.AllTypes).crossCons(Compound.nil), null, globals).getHead();
			var solution = null as Flowable;
			Frame ___frame___ = PairFrame.nil;
			// TRUE when that term is an UnresolvedToken functor with no arguments, otherwise
			// FALSE.
			if (!ReferenceEquals(solution = MatchTerm(solutions, ___frame___, env, globals), KStream.theEmptyStream))
			{
				return Globals.TRUE;
			}
			return Globals.FALSE;
		}

		public Flowable MatchTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.UnresolvedToken)) != null)
				return FinishMatch(((Compound)(object)exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// The functor's argument list must be empty, so (UnresolvedToken x) is rejected.
		/// </summary>
		public Flowable FinishMatch(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (ReferenceEquals(exp, Compound.nil))
				return cframe;
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Closure 2 pattern: exactly one argument, bound to CaseKeyword.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame addjoinresult = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				addjoinresult = addjoinresult.addBinding(new Binding(TranslatorSymbols.CaseKeyword, exp.car));
				return addjoinresult;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ExecuteAssertion(Environment env, Globals globals)
		{
			return ExecuteAssertionBody(env, globals);
		}

		public Flowable ExecuteAssertionBody(Environment env, Globals globals)
		{
			// Only the first solution of the CaseKeyword value is matched.
			var solutions = env.lookupVariable(TranslatorSymbols.CaseKeyword).getHead();
			var solution = null as Flowable;
			Frame ___frame___ = PairFrame.nil;
			if (!ReferenceEquals(solution = MatchHead(solutions, ___frame___, env, globals), KStream.theEmptyStream))
			{
				// Uses only the first frame, so Values and Block come from the first split
				// MatchSequence finds; closure 3 is then mapped over Values, giving one
				// GetCaseType result per value.
				env = env.adjoin((Frame)solution.getHead());
				return env.lookupVariable(TranslatorSymbols.MapSegment).apply(new QueryClosure(3, env, globals).crossCons(env.lookupVariable(TranslatorSymbols.Values).crossCons(Compound.nil)), null, globals);
			}
			// When the term lacks the CaseToken shape or has no arguments, the result is Segment
			// applied to no arguments.
			solution = PairFrame.nil;
			env = env.adjoin((Frame)solution.getHead());
			return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals);
		}

		/// <summary>
		/// Closure 3 pattern: exactly one argument, bound to X.
		/// </summary>
		public Flowable BindSingleTerm(Compound exp, Environment env, Globals globals)
		{
			Frame addjoinresult = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				addjoinresult = addjoinresult.addBinding(new Binding(TranslatorSymbols.X, exp.car));
				return addjoinresult;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Closure 3 body: GetCaseType applied to X.
		/// </summary>
		public Flowable InvokeVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.GetCaseType).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Accepts a CaseToken functor term and passes its argument list on.
		/// </summary>
		public Flowable MatchHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.CaseToken)) != null)
				return MatchBody(((Compound)(object)exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSequence(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Walks exp down the argument list; Values spans from iseg up to, not including, exp, and
		/// BindLastTerm succeeds only at the last cell. With (a b c), the tries at (a b c) and (b
		/// c) fail; at (c), Values spans (a b) and Block is c. The promise resumes at nil, where
		/// BindLastTerm fails, so that split is the only solution.
		/// </summary>
		public Flowable MatchSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The frame from before Values was bound is kept for the promise, so a resumed walk
			// binds Values afresh.
			Frame ___frame___ = cframe;
			Flowable solution = null;
			// setEnd mutates this segment as exp advances; the frame holds the same object, so the
			// bound span follows the loop.
			var _listvalue_81 = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.Values, _listvalue_81));
			while(!ReferenceEquals(exp, Compound.nil))
			{
				// On a hit the frame is returned interleaved with a promise (call label 2) that
				// restarts the walk at exp.cdr, keeping further splits lazy.
				if(!ReferenceEquals(solution = BindLastTerm(exp, cframe, env, globals), KStream.theEmptyStream))
					return solution.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, ___frame___, env, globals }));
				exp = exp.cdr;
				_listvalue_81.setEnd(exp);
			}
			return BindLastTerm(exp, cframe, env, globals);
		}

		/// <summary>
		/// Succeeds only for a one-element list, binding that element to Block.
		/// </summary>
		public Flowable BindLastTerm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(TranslatorSymbols.Block, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Closure 0 pattern: exactly one argument, bound to X, kept only if the IsInteger guard
		/// accepts it.
		/// </summary>
		public Flowable MatchOneArgument(Compound exp, Environment env, Globals globals)
		{
			Frame addjoinresult = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
				return ApplyMatchResult(BindTerm(exp.car, addjoinresult, env, globals), env, globals);
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Filters a match frame by the guard. Empty stays empty; a single-value guard keeps the
		/// frame unless the value is FALSE; a multi-valued guard is flatmapped through call label
		/// 0, which keeps the frame for each non-FALSE value.
		/// </summary>
		public Flowable ApplyMatchResult(Flowable matchresult, Environment env, Globals globals)
		{
			if (ReferenceEquals(matchresult, KStream.theEmptyStream))
				return KStream.theEmptyStream;
			var condresult = null as Flowable;

			// The guard runs in the environment extended with the match frame, so it sees X.
			if (ReferenceEquals(condresult = InvokeMatcher(env.adjoin((Frame)matchresult), globals), KStream.theEmptyStream))
				condresult = KStream.theEmptyStream;
			else if (condresult.isSingletonStream())
			{
				if (!ReferenceEquals(condresult, Globals.FALSE))
					condresult = matchresult;
				else
					condresult = KStream.theEmptyStream;
			}
			else
				condresult = condresult.flatmap(new GenericInternalFunction(this, 0, new object[] { matchresult }));
			return condresult;
		}

		public Flowable InvokeMatcher(Environment env, Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.IsInteger).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, exp));
			return cframe;
		}

		/// <summary>
		/// Closure 0 body: calls IntegerMarker with no arguments.
		/// </summary>
		public Flowable InvokeGoal(Environment env, Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.IntegerMarker).apply(Compound.nil, null, globals);
		}

		/// <summary>
		/// Resumes deferred work; state holds what each call site packed. Labels 1 and 3 take the
		/// frame from arg, extend this closure's own environment with it, and run the body of
		/// closure 0 or closure 1.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable callresult = null;
			switch(label)
			{
				// Guard continuation: the captured match frame passes for any value except FALSE.
				case 0:
					if (!ReferenceEquals(arg, Globals.FALSE))
						callresult = (Flowable)state[0];
					else
						return KStream.theEmptyStream;
					break;
				case 1:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					callresult = InvokeGoal(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 2:
					// MatchSequence continuation: state holds exp, iseg, the pre-binding frame,
					// env and globals, and the walk moves past exp.
					callresult = MatchSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 3:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					callresult = EvaluateQuery(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			}
			return callresult;
		}

		/// <summary>
		/// Matches args against the pattern for closureid, then runs the body in env extended with
		/// the first match frame. For closures 0 and 1, when exp is CallXOperator, the body runs
		/// for every match frame through flatmap instead.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable applyresult = null;
			Flowable solution = null;
			switch(closureid)
			{
				case 3:
					if (!ReferenceEquals(solution = BindSingleTerm(args, env, globals), KStream.theEmptyStream))
					{
						Environment ___frame___ = env.adjoin((Frame)solution.getHead());
						applyresult = InvokeVariable(___frame___, globals);
					}
					break;
				case 2:
					if (!ReferenceEquals(solution = BindSingleArgument(args, env, globals), KStream.theEmptyStream))
					{
						Environment ___frame___ = env.adjoin((Frame)solution.getHead());
						applyresult = ExecuteAssertion(___frame___, globals);
					}
					break;
				case 4:
					if (!ReferenceEquals(solution = BindSingleVariable(args, env, globals), KStream.theEmptyStream))
					{
						Environment ___frame___ = env.adjoin((Frame)solution.getHead());
						applyresult = GetBoundValue(___frame___, globals);
					}
					break;
				case 1:
					if (!ReferenceEquals(solution = MatchSingleTerm(args, env, globals), KStream.theEmptyStream))
					{
						if (!ReferenceEquals(exp, TranslatorSymbols.CallXOperator))
						{
							Environment ___frame___ = env.adjoin((Frame)solution.getHead());
							applyresult = EvaluateQuery(___frame___, globals);
						}
						else
						{
							applyresult = solution.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
						}
					}
					break;
				case 0:
					if (!ReferenceEquals(solution = MatchOneArgument(args, env, globals), KStream.theEmptyStream))
					{
						if (!ReferenceEquals(exp, TranslatorSymbols.CallXOperator))
						{
							Environment ___frame___ = env.adjoin((Frame)solution.getHead());
							applyresult = InvokeGoal(___frame___, globals);
						}
						else
						{
							applyresult = solution.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
						}
					}
					break;
			}
			// After a failed pattern, CallXOperator gives no solution, a symbol exp is returned as
			// the result, and any other exp raises OutOfTheLanguageException.
			if (ReferenceEquals(solution, KStream.theEmptyStream))
			{
				if (ReferenceEquals(exp, TranslatorSymbols.CallXOperator))
					applyresult = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					applyresult = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return applyresult;
		}
	}
}
