/*
 * Matches an argument list against a pattern of the form prefix, keyword form, tail, and rebuilds
 * the list around the keyword form's result. `closureid` picks one of four parallel families (0
 * span, 1 clause, 2 block, 3 sequence). Each family follows the same path: Interleaved walks every
 * split point, Rest and Item test one element, KeywordForm and the Bind methods add bindings to a
 * frame, and a Combine or Apply method evaluates the rebuilt list. Continuations are created as
 * `GenericPromise` or `GenericInternalFunction` objects carrying a numeric label and a state
 * array, and `call` routes each label back to the matching method.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
 	/// <summary>
 	/// Closure whose behaviour is fixed at construction by `closureid`; the environment captured by
 	/// the base class is used both to run the match and to evaluate each resulting frame.
 	/// </summary>
 	[Serializable]
	public class FlowClosure : ClosureAtom
	{
		/// <summary>
		/// Selects the family run by `apply`: 0 span, 1 clause, 2 block, 3 sequence. Any other
		/// value matches nothing in the switch, leaves `loc_cs` null, and makes `apply` return
		/// null.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// `globals` is accepted but not stored; `apply` receives its own `globals` on each call.
		/// </summary>
		public FlowClosure(int cid, Environment env, Globals globals) 
			: base(env)
		{
 			closureid = cid;
 		} 
		
		/// <summary>
		/// Runs the selected family over `args` to get a stream of match frames. A non-terminator
		/// `exp` keeps only the first frame and returns that frame's combined result. The
		/// terminator key instead maps every frame through the label-2/5/8/11 continuation in
		/// `call`. With no match, the terminator yields the empty stream, a symbol `exp` is
		/// returned unchanged, and anything else throws.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) 
		{
			Flowable res = null;
			Flowable loc_cs = null;
 			switch (closureid) 
			{
 				case 3:
					loc_cs = RunSequence(args, env, globals);
					// Comparisons are by reference against the shared empty-stream instance, so
					// only that exact object counts as "no match".
					if ((object)loc_cs != KStream.theEmptyStream)
					{
						// Single-result mode: the head frame is layered over the captured
						// environment so that the combine step can look up the segment and head
						// bindings by name.
						if ((object)exp != Symbols3.TerminatorKey)
						{
							res = ApplyClauseCombination(env.adjoin((Frame)(object)loc_cs.getHead()), globals);
						}
						else
						{
							// The state array carries only `globals`; `call` uses the closure's
							// own `env` field for the environment.
							object[] _joinstate = { globals };
							res = loc_cs.flatmap((InternalFunction)new GenericInternalFunction(this, 11, _joinstate));
						}
					}
					break;
 				case 2:
					loc_cs = RunBlock(args, env, globals);
					if ((object)loc_cs != KStream.theEmptyStream)
					{
						if ((object)exp != Symbols3.TerminatorKey)
						{
							res = CombineBlockResults(env.adjoin((Frame)(object)loc_cs.getHead()), globals);
						}
						else
						{
							object[] _joinstate = { globals };
							res = loc_cs.flatmap((InternalFunction)new GenericInternalFunction(this, 8, _joinstate));
						}
					}
					break;
 				case 1:
					loc_cs = RunClause(args, env, globals);
					if ((object)loc_cs != KStream.theEmptyStream)
					{
						if ((object)exp != Symbols3.TerminatorKey)
						{
							res = ApplyClauseJoin(env.adjoin((Frame)(object)loc_cs.getHead()), globals);
						}
						else
						{
							object[] _joinstate = { globals };
							res = loc_cs.flatmap((InternalFunction)new GenericInternalFunction(this, 5, _joinstate));
						}
					}
					break;
 				case 0:
					loc_cs = RunSpan(args, env, globals);
					if ((object)loc_cs != KStream.theEmptyStream)
					{
						if ((object)exp != Symbols3.TerminatorKey)
						{
							res = CombineSpanResults(env.adjoin((Frame)(object)loc_cs.getHead()), globals);
						}
						else
						{
							object[] _joinstate = { globals };
							res = loc_cs.flatmap((InternalFunction)new GenericInternalFunction(this, 2, _joinstate));
						}
					}
					break;
 			}
			// This test also runs after a successful branch, but there `loc_cs` is non-empty, so
			// `res` is kept as it is.
			if ((object)loc_cs == KStream.theEmptyStream)
			{
				if ((object)exp == Symbols3.TerminatorKey)
				{
					res = KStream.theEmptyStream;
				}
				else if ((object)exp is SymbolAtom)
				{
					res = exp;
				}
				else
				{
					// A non-symbol, non-terminator `exp` has no fallback value when nothing
					// matched.
					throw new OutOfTheLanguageException(exp);
				}
			}
			return res;
		}

		/// <summary>
		/// Entry for the sequence family; the search starts from an empty frame, with the prefix
		/// segment beginning at the first argument.
		/// </summary>
		public Flowable RunSequence(Compound exp, Environment env, Globals globals)
		{
			Frame _cframe = PairFrame.nil;
			return RunSequenceInterleaved(exp, exp, _cframe, env, globals);
		}

		/// <summary>
		/// Tries each split point of `exp` in order. The prefix segment runs from `iseg` up to the
		/// current position, and a matching element is tried at that position. At the first
		/// position that yields matches, those matches are interleaved with a lazy promise (label
		/// 10) that resumes at the next position. All matches are produced without searching every
		/// position eagerly.
		/// </summary>
		public Flowable RunSequenceInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame _lv_1 = cframe;
			Flowable _car_ = null;
			// A single `SegmentAtom` is created per call and its end is moved by `setEnd` as the
			// loop advances, so the binding added to `cframe` always reflects the current split.
			SegmentAtom _ai_ = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)_ai_));
			// Example: for args (a F b), where only F is a keyword form, positions a fails, so the
			// end moves past a. At F the match succeeds with prefix (a).
			for (; (object)exp != Compound.nil; exp = exp.cdr, _ai_.setEnd(exp))
			{
				if ((object)(_car_ = RunSequenceRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// The promise keeps the frame from before this call's segment binding
					// (`_lv_1`), so the resumed call binds a fresh prefix segment instead of
					// stacking on this one.
					object[] _state = { exp, iseg, _lv_1, env, globals };
					return _car_.interleave((Forzable)new GenericPromise(this, 10, _state));
				}
			}
			// Reached only when every position failed; with `exp` now nil this returns the empty
			// stream.
			return RunSequenceRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// Matches the element at `exp.car`. Each resulting frame is then passed to label 9, which
		/// binds the elements after it (`exp.cdr`) as the tail segment.
		/// </summary>
		public Flowable RunSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			Flowable _car_ = RunSequenceItem(exp.car, cframe, env, globals);
			object[] _state = { exp.cdr, env, globals };
			return _car_.flatmap((InternalFunction)new GenericInternalFunction(this, 9, _state));
		}

		/// <summary>
		/// The frame returned by the bind step is itself used as the result stream element.
		/// </summary>
		public Flowable RunSequenceTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSequenceSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds the tail segment to the elements from `exp` to the end of the list; for the last
		/// element of the args this is an empty segment.
		/// </summary>
		public Flowable BindSequenceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Elements rejected by `wfeCheckExpression` (null result) produce no match.
		/// </summary>
		public Flowable RunSequenceItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return RunKeywordForm((Compound)(object)exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts a compound whose first element equals the keyword symbol, either directly or as
		/// the inner expression of a typed expression. The head is bound under `HeadKey` and the
		/// remaining elements under `RestSegmentKey`.
		/// </summary>
		public Flowable RunKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			// Both tests must fail to reject: a plain head that differs and is either not typed or
			// typed around a different expression.
			if (!exp.car.equalp((Sexp)Symbols3.KeywordSymbol)
				&& (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.KeywordSymbol)))
			{
				return KStream.theEmptyStream;
			}
			cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
			// Example: for (K p q), `HeadKey` is bound to K and the rest segment becomes (p q).
			exp = exp.cdr;
			return BindKeywordSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindKeywordSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Evaluates one sequence match. The head's value is applied to the rest segment, and that
		/// result, wrapped in a one-element list, is passed to the concat function. The concat
		/// result is consed onto the tail segment and appended after the prefix segment. The
		/// rebuilt list is finally handed to the repetition join function. Every lookup relies on
		/// the frame having bound all four segment and head keys.
		/// </summary>
		public Flowable ApplyClauseCombination(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.RepetitionJoinFunction).apply(
				env.lookupVariable(Symbols3.SegmentKey).crossAppend(
					env.lookupVariable(Symbols3.ConcatFunction).apply(
						env.lookupVariable(Symbols3.HeadKey).apply(
							env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
							(Flowable)null, globals).crossCons((Flowable)Compound.nil),
						(Flowable)null, globals).crossCons(
							env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
				(Flowable)null, globals);
		}

		/// <summary>
		/// Block family; it mirrors the sequence family step for step, with labels 6, 7 and 8 and
		/// the choice join function.
		/// </summary>
		public Flowable RunBlock(Compound exp, Environment env, Globals globals)
		{
			Frame _cframe = PairFrame.nil;
			return RunBlockInterleaved(exp, exp, _cframe, env, globals);
		}

		/// <summary>
		/// Same split-point walk as `RunSequenceInterleaved`; label 7 resumes at the next position.
		/// </summary>
		public Flowable RunBlockInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame _lv_1 = cframe;
			Flowable _car_ = null;
			SegmentAtom _ai_ = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)_ai_));
			for (; (object)exp != Compound.nil; exp = exp.cdr, _ai_.setEnd(exp))
			{
				if ((object)(_car_ = RunBlockRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					object[] _state = { exp, iseg, _lv_1, env, globals };
					return _car_.interleave((Forzable)new GenericPromise(this, 7, _state));
				}
			}
			return RunBlockRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// Label 6 binds the tail segment after the matched element.
		/// </summary>
		public Flowable RunBlockRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			Flowable _car_ = RunBlockItem(exp.car, cframe, env, globals);
			object[] _state = { exp.cdr, env, globals };
			return _car_.flatmap((InternalFunction)new GenericInternalFunction(this, 6, _state));
		}

		public Flowable RunBlockTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindBlockSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindBlockSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Uses the same well-formedness check and keyword test as the sequence family.
		/// </summary>
		public Flowable RunBlockItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return RunBlockKeywordForm((Compound)(object)exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable RunBlockKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			if (!exp.car.equalp((Sexp)Symbols3.KeywordSymbol)
				&& (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.KeywordSymbol)))
			{
				return KStream.theEmptyStream;
			}
			cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
			exp = exp.cdr;
			return BindBlockKeywordSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindBlockKeywordSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Builds the same rebuilt list as `ApplyClauseCombination` but hands it to the choice join
		/// function.
		/// </summary>
		public Flowable CombineBlockResults(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.ChoiceJoinFunction).apply(
				env.lookupVariable(Symbols3.SegmentKey).crossAppend(
					env.lookupVariable(Symbols3.ConcatFunction).apply(
						env.lookupVariable(Symbols3.HeadKey).apply(
							env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
							(Flowable)null, globals).crossCons((Flowable)Compound.nil),
						(Flowable)null, globals).crossCons(
							env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
				(Flowable)null, globals);
		}

		/// <summary>
		/// Clause family; it mirrors the sequence family with labels 3, 4 and 5 and the sequence
		/// join function.
		/// </summary>
		public Flowable RunClause(Compound exp, Environment env, Globals globals)
		{
			Frame _cframe = PairFrame.nil;
			return RunClauseInterleaved(exp, exp, _cframe, env, globals);
		}

		/// <summary>
		/// Label 4 resumes the split walk at the next position with the original frame.
		/// </summary>
		public Flowable RunClauseInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame _lv_1 = cframe;
			Flowable _car_ = null;
			SegmentAtom _ai_ = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)_ai_));
			for (; (object)exp != Compound.nil; exp = exp.cdr, _ai_.setEnd(exp))
			{
				if ((object)(_car_ = RunClauseRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					object[] _state = { exp, iseg, _lv_1, env, globals };
					return _car_.interleave((Forzable)new GenericPromise(this, 4, _state));
				}
			}
			return RunClauseRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// Label 3 routes the matched frame to `BindClauseSegment` to bind the tail.
		/// </summary>
		public Flowable RunClauseRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			Flowable _car_ = RunClauseItem(exp.car, cframe, env, globals);
			object[] _state = { exp.cdr, env, globals };
			return _car_.flatmap((InternalFunction)new GenericInternalFunction(this, 3, _state));
		}

		public Flowable BindClauseSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindClauseSegmentTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindClauseSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// A null check result means no match, as in the other families.
		/// </summary>
		public Flowable RunClauseItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return RunClauseKeywordForm((Compound)(object)exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// The head may be the keyword symbol itself or a typed expression wrapping it.
		/// </summary>
		public Flowable RunClauseKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			if (!exp.car.equalp((Sexp)Symbols3.KeywordSymbol)
				&& (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.KeywordSymbol)))
			{
				return KStream.theEmptyStream;
			}
			cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
			exp = exp.cdr;
			return BindClauseKeywordSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindClauseKeywordSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Same rebuilt list as the other families, joined by the sequence join function.
		/// </summary>
		public Flowable ApplyClauseJoin(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.SequenceJoinFunction).apply(
				env.lookupVariable(Symbols3.SegmentKey).crossAppend(
					env.lookupVariable(Symbols3.ConcatFunction).apply(
						env.lookupVariable(Symbols3.HeadKey).apply(
							env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
							(Flowable)null, globals).crossCons((Flowable)Compound.nil),
						(Flowable)null, globals).crossCons(
							env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
				(Flowable)null, globals);
		}

		/// <summary>
		/// Span family; it mirrors the sequence family with labels 0, 1 and 2 and the span join
		/// function.
		/// </summary>
		public Flowable RunSpan(Compound exp, Environment env, Globals globals)
		{
			Frame _cframe = PairFrame.nil;
			return RunSpanInterleaved(exp, exp, _cframe, env, globals);
		}

		/// <summary>
		/// Label 1 resumes the walk one element further on.
		/// </summary>
		public Flowable RunSpanInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame _lv_1 = cframe;
			Flowable _car_ = null;
			SegmentAtom _ai_ = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)_ai_));
			for (; (object)exp != Compound.nil; exp = exp.cdr, _ai_.setEnd(exp))
			{
				if ((object)(_car_ = RunSpanRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					object[] _state = { exp, iseg, _lv_1, env, globals };
					return _car_.interleave((Forzable)new GenericPromise(this, 1, _state));
				}
			}
			return RunSpanRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// Label 0 binds the tail segment after the matched element.
		/// </summary>
		public Flowable RunSpanRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			Flowable _car_ = RunSpanItem(exp.car, cframe, env, globals);
			object[] _state = { exp.cdr, env, globals };
			return _car_.flatmap((InternalFunction)new GenericInternalFunction(this, 0, _state));
		}

		public Flowable RunSpanTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSpanSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindSpanSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.TailSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		public Flowable RunSpanItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)(exp = WfeHelper.wfeCheckExpression(exp)) != null)
			{
				return RunSpanKeywordForm((Compound)(object)exp, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Rejects nil and any compound not headed by the keyword symbol.
		/// </summary>
		public Flowable RunSpanKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((object)exp == Compound.nil)
			{
				return KStream.theEmptyStream;
			}
			if (!exp.car.equalp((Sexp)Symbols3.KeywordSymbol)
				&& (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)Symbols3.KeywordSymbol)))
			{
				return KStream.theEmptyStream;
			}
			cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
			exp = exp.cdr;
			return BindSpanKeywordSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindSpanKeywordSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe.addBinding(new Binding(Symbols3.RestSegmentKey, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
		}

		/// <summary>
		/// Same rebuilt list, joined by the span join function.
		/// </summary>
		public Flowable CombineSpanResults(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols3.SpanJoinFunction).apply(
				env.lookupVariable(Symbols3.SegmentKey).crossAppend(
					env.lookupVariable(Symbols3.ConcatFunction).apply(
						env.lookupVariable(Symbols3.HeadKey).apply(
							env.lookupVariable(Symbols3.RestSegmentKey).crossAppend((Flowable)Compound.nil),
							(Flowable)null, globals).crossCons((Flowable)Compound.nil),
						(Flowable)null, globals).crossCons(
							env.lookupVariable(Symbols3.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
				(Flowable)null, globals);
		}

		/// <summary>
		/// Continuation dispatcher for every promise and function created in this class. Labels 0,
		/// 3, 6 and 9 bind the tail segment onto the matched frame in `arg`. Labels 1, 4, 7 and 10
		/// resume a split walk at `state[0].cdr`. Labels 2, 5, 8 and 11 evaluate one frame in
		/// terminator mode. An unknown label returns null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) 
		{
			Flowable res = null;
			switch (label)
			{
				// `state` holds {remaining elements, env, globals}, built in `RunSpanRest`.
				case 0:
				{
					res = RunSpanTail((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				
				// `state` holds {current position, segment start, original frame, env, globals},
				// built in `RunSpanInterleaved`.
				case 1:
				{
					res = RunSpanInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				
				case 2:
				{
					// The adjoined environment is stored in the static
					// `InternalFunction.addjoinresult` field before it is used, so that field is
					// shared with every other user of it.
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
					res = CombineSpanResults(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				
				case 3:
				{
					// Same layout as label 0, built in `RunClauseRest`.
					res = BindClauseSegment((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				
				case 4:
				{
					res = RunClauseInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				
				case 5:
				{
					// Terminator-mode step for the clause family, started from `apply` case 1.
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
					res = ApplyClauseJoin(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				
				case 6:
				{
					// `state` comes from `RunBlockRest`.
					res = RunBlockTail((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				
				case 7:
				{
					res = RunBlockInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				
				case 8:
				{
					// Terminator-mode step for the block family, started from `apply` case 2.
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
					res = CombineBlockResults(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				
				case 9:
				{
					res = RunSequenceTail((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				
				case 10:
				{
					// `state` comes from `RunSequenceInterleaved`; `.cdr` moves past the position
					// that already produced matches.
					res = RunSequenceInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				}
				
				case 11:
				{
					// Terminator-mode step for the sequence family, started from `apply` case 3.
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
					res = ApplyClauseCombination(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
			}
			return res;
		}
	}


}
