/*
 * Implements four compiled Kablok closures, chosen by the closure id given at construction, that
 * rewrite the list held in a single segment argument. Id 3 finds two elements that pass the
 * CorrectorVbNumericType check, with any elements before, between and after them. It replaces both
 * with the type from TyperHighestNumericType after setting that type's strength, and hands the new
 * list to Lattice. Id 1 finds adjacent elements X and Y whose strengths satisfy LessOp, swaps
 * them, and applies BubbleSort to the result, while ids 0 and 2 return their single argument.
 * Matching yields lazy streams of frames, and deferred work goes through GenericPromise and
 * GenericInternalFunction objects whose labels come back into call.
 */
namespace PHPTyper
{
	using System;
	using Zenletia.Kablok.Runtime;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	
	/// <summary>
	/// Closure whose body is chosen by closureid; match frames are adjoined to the environment
	/// captured by the base ClosureAtom before a body runs.
	/// </summary>
	[Serializable]
	public class QueryClosure : ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the conditional built in PrepareMatchState: label 757 sets Tipo's
		/// strength to PlusOp of XSt and YSt, and label 758 sets it to DefaultStrength. Both read
		/// variables from env, so PrepareMatchState must define them first.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label) {
			case 757:
				result = MUtils.the_sexecuting (TyperSymbols.SetStrength, env.lookupVariable (TyperSymbols.Tipo)).apply (env.lookupVariable (TyperSymbols.PlusOp).apply (env.lookupVariable (TyperSymbols.XSt).crossCons (env.lookupVariable (TyperSymbols.YSt).crossCons ((Flowable)(Compound.nil))), (Flowable)(null), globals).crossCons ((Flowable)(Compound.nil)), (Flowable)(null), globals);
				break;
			case 758:
				// The one-element argument list holding DefaultStrength is built on first use and
				// kept in CachedConstants, so later calls reuse the same Compound.
				result = MUtils.the_sexecuting (TyperSymbols.SetStrength, env.lookupVariable (TyperSymbols.Tipo)).apply ((((CachedConstants.DefaultStrengthArgs != null) ? CachedConstants.DefaultStrengthArgs : (CachedConstants.DefaultStrengthArgs = new Compound ((Sexp)CachedConstants.DefaultStrength, (Compound)(Compound.nil))))), (Flowable)(null), globals);
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Entry for closure id 3, which matches only when args holds exactly one element, starting
		/// from an empty frame. For any other count the empty stream makes apply fall back.
		/// </summary>
		public Flowable EvaluateSingleQuery (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((((exp != Compound.nil) && (exp.cdr == Compound.nil))))
				return EvaluateSegment (exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable EvaluateSegment (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Only a SegmentAtom argument is matched, and its elements come from segmentValue.
			if (exp is SegmentAtom)
				return MatchSegmentFrom (((SegmentAtom)exp).segmentValue (), cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchSegmentFrom (Compound exp, Frame cframe, Environment env, Globals globals) => MatchSegmentElements (exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Matches the leading segment S, trying the shortest first. fiseg spans iseg up to exp, so
		/// S starts empty, and each failed try moves exp on and stretches S by one element. On the
		/// first success, longer splits are wrapped in a GenericPromise (call label 5) that
		/// restarts from exp.cdr with prevframe, the frame without the S binding.
		/// </summary>
		public Flowable MatchSegmentElements (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			var prevframe = cframe;
			Flowable result = null;
			SegmentAtom fiseg = new SegmentAtom (iseg, exp);
			cframe = cframe.addBinding (new Binding (TyperSymbols.SAtom, (Flowable)(fiseg)));
			while((exp != Compound.nil))
			{
				if (((Flowable)((result = MatchElementType (exp, cframe, env, globals))) != KStream.theEmptyStream))
				{
					Flowable tmpresult = result;
					QueryClosure self = this;
					// interleave merges this split's results with the deferred ones; the promise
					// is only forced when more results are demanded.
					return tmpresult.interleave ((Forzable)(new GenericPromise (self, 5, new object[] { exp, iseg, prevframe, env, globals })));
				}
				exp = exp.cdr;
				// setEnd changes the SegmentAtom already bound in cframe, so the S binding follows
				// the new split without rebuilding the frame.
				fiseg.setEnd (exp);
			}
			// Here exp is nil and S is the whole list, so this last try always gives the empty
			// stream, since MatchElementType needs an element.
			return MatchElementType (exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Binds X to the first element after S, but only if AMHelper.isType accepts it as
		/// CorrectorVbNumericType; otherwise this split fails and the caller tries a longer S.
		/// </summary>
		public Flowable MatchElementType (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil))
			{
				if (AMHelper.isType (TyperSymbols.CorrectorVbNumericType, exp.car, env, globals))
					cframe = cframe.addBinding (new Binding (TyperSymbols.XAtom, (Flowable)(exp.car)));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return MatchRestSegments (exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Same shortest-first segment search as MatchSegmentElements, here for the gap F between X
		/// and Y; retries with a longer F come back through call label 4.
		/// </summary>
		public Flowable MatchRestSegments (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			var prevframe = cframe;
			Flowable result = null;
			SegmentAtom fiseg = new SegmentAtom (iseg, exp);
			cframe = cframe.addBinding (new Binding (TyperSymbols.FAtom, (Flowable)(fiseg)));
			while((exp != Compound.nil))
			{
				if (((Flowable)((result = MatchRestElement (exp, cframe, env, globals))) != KStream.theEmptyStream))
				{
					Flowable tmpresult = result;
					QueryClosure self = this;
					return tmpresult.interleave ((Forzable)(new GenericPromise (self, 4, new object[] { exp, iseg, prevframe, env, globals })));
				}
				exp = exp.cdr;
				fiseg.setEnd (exp);
			}
			return MatchRestElement (exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Y must pass the same type check as X. Everything after Y becomes R, so a successful
		/// match ends with one frame.
		/// </summary>
		public Flowable MatchRestElement (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil))
			{
				if (AMHelper.isType (TyperSymbols.CorrectorVbNumericType, exp.car, env, globals))
					cframe = cframe.addBinding (new Binding (TyperSymbols.YAtom, (Flowable)(exp.car)));
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindTailSegment (exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// R spans from exp to the end of the list, and the value of the assignment expression is
		/// the extended frame, returned as the single result.
		/// </summary>
		public Flowable BindTailSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => 
		cframe = cframe.addBinding (new Binding (TyperSymbols.RAtom, (Flowable)(new SegmentAtom ((Compound)(exp), (Compound)(Compound.nil)))));
		
		/// <summary>
		/// For input (p a q b r) where only a and b pass the type check, the frame holds S=(p),
		/// X=a, F=(q), Y=b and R=(r), and Segment receives (p T q r) with T the value of Tipo.
		/// PrepareMatchState runs while the argument list is built, after S is looked up and before
		/// F and R.
		/// </summary>
		public Flowable CollectAllMatches (Environment env, Globals globals) => env.lookupVariable (TyperSymbols.Lattice).apply (env.lookupVariable (TyperSymbols.Segment).apply (env.lookupVariable (TyperSymbols.SAtom).crossAppend (PrepareMatchState (env, globals).crossCons (env.lookupVariable (TyperSymbols.FAtom).crossAppend (env.lookupVariable (TyperSymbols.RAtom).crossAppend ((Flowable)(Compound.nil))))), (Flowable)(null), globals).crossCons ((Flowable)(Compound.nil)), (Flowable)(null), globals);
		
		/// <summary>
		/// Defines XSt and YSt as the GetStrength results of X and Y, and Tipo as
		/// TyperHighestNumericType of X and Y, then calls AdjustContext with Tipo, X and Y. Each
		/// step is forced with forceAllSolutions so it runs now and in order, because later steps
		/// read variables defined by earlier ones. Tipo is returned for the rebuilt list.
		/// </summary>
		public Flowable PrepareMatchState (Environment env, Globals globals)
		{
			((Sexp)((env.defineVariable (TyperSymbols.XSt, MUtils.the_sexecuting (TyperSymbols.GetStrength, env.lookupVariable (TyperSymbols.XAtom)).apply ((Compound)(Compound.nil), (Flowable)(null), globals))))).forceAllSolutions ();
			((Sexp)((env.defineVariable (TyperSymbols.YSt, MUtils.the_sexecuting (TyperSymbols.GetStrength, env.lookupVariable (TyperSymbols.YAtom)).apply ((Compound)(Compound.nil), (Flowable)(null), globals))))).forceAllSolutions ();
			((Sexp)((env.defineVariable (TyperSymbols.Tipo, env.lookupVariable (TyperSymbols.TyperHighestNumericType).apply (env.lookupVariable (TyperSymbols.XAtom).crossCons (env.lookupVariable (TyperSymbols.YAtom).crossCons ((Flowable)(Compound.nil))), (Flowable)(null), globals))))).forceAllSolutions ();
			env.lookupVariable (TyperSymbols.AdjustContext).apply (env.lookupVariable (TyperSymbols.Tipo).crossCons (env.lookupVariable (TyperSymbols.XAtom).crossCons (env.lookupVariable (TyperSymbols.YAtom).crossCons ((Flowable)(Compound.nil)))), (Flowable)(null), globals).forceAllSolutions ();
			// Each value from GetContext on Tipo goes through an ifinternalfunction that selects
			// between the ifmethod branches 758 and 757, setting Tipo's strength.
			MUtils.the_sexecuting (TyperSymbols.GetContext, env.lookupVariable (TyperSymbols.Tipo)).apply ((Compound)(Compound.nil), (Flowable)(null), globals).flatmap ((InternalFunction)(new ifinternalfunction (758, 757, (Ifable)this, env, globals))).forceAllSolutions ();
			return env.lookupVariable (TyperSymbols.Tipo);
		}
		
		/// <summary>
		/// Closure id 2 binds X to the sole argument, and any other argument count gives the empty
		/// stream.
		/// </summary>
		public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((((exp != Compound.nil) && (exp.cdr == Compound.nil))))
			{
				cframe = cframe.addBinding (new Binding (TyperSymbols.XAtom, (Flowable)(exp.car)));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ReturnArgument (Environment env, Globals globals) => env.lookupVariable (TyperSymbols.XAtom);
		
		/// <summary>
		/// Entry for closure id 1, with the same single-segment-argument rule as
		/// EvaluateSingleQuery.
		/// </summary>
		public Flowable MatchOneArgument (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((((exp != Compound.nil) && (exp.cdr == Compound.nil))))
				return MatchOneSegment (exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchOneSegment (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is SegmentAtom)
				return MatchSegmentValue (((SegmentAtom)exp).segmentValue (), cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchSegmentValue (Compound exp, Frame cframe, Environment env, Globals globals) => MatchSegmentTail (exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Shortest-first search for the prefix S, as in MatchSegmentElements; retries with a
		/// longer S come back through call label 2.
		/// </summary>
		public Flowable MatchSegmentTail (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			var prevframe = cframe;
			Flowable result = null;
			SegmentAtom fiseg = new SegmentAtom (iseg, exp);
			cframe = cframe.addBinding (new Binding (TyperSymbols.SAtom, (Flowable)(fiseg)));
			while((exp != Compound.nil))
			{
				if (((Flowable)((result = MatchHeadThenRest (exp, cframe, env, globals))) != KStream.theEmptyStream))
				{
					Flowable tmpresult = result;
					QueryClosure self = this;
					return tmpresult.interleave ((Forzable)(new GenericPromise (self, 2, new object[] { exp, iseg, prevframe, env, globals })));
				}
				exp = exp.cdr;
				fiseg.setEnd (exp);
			}
			return MatchHeadThenRest (exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Unlike the id 3 path, X and Y are just the next two elements, with no type check and no
		/// gap, and at least two elements must remain. For (a b c) with S empty, X=a, Y=b and
		/// R=(c), and CollectPairResults then builds (b a c).
		/// </summary>
		public Flowable MatchHeadThenRest (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil))
			{
				cframe = cframe.addBinding (new Binding (TyperSymbols.XAtom, (Flowable)(exp.car)));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if ((exp != Compound.nil))
			{
				// The frame with Y bound is filtered by the strength test in ApplyMatchResult.
				// Each surviving frame goes to call label 1, which binds R to the elements after
				// Y.
				Flowable tmpresult = ApplyMatchResult (BindMatchedTerm (exp.car, cframe, env, globals), env, globals);
				QueryClosure self = this;
				return tmpresult.flatmap ((InternalFunction)(new GenericInternalFunction (self, 1, new object[] { exp.cdr, env, globals })));
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable BindSegmentRest (Compound exp, Frame cframe, Environment env, Globals globals) => BindRemainderSegment (exp, exp, cframe, env, globals);
		
		public Flowable BindRemainderSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => 
		cframe = cframe.addBinding (new Binding (TyperSymbols.RAtom, (Flowable)(new SegmentAtom ((Compound)(exp), (Compound)(Compound.nil)))));
		
		/// <summary>
		/// Evaluates LookupMatcherFor in env extended with the frame. An empty result drops the
		/// frame, and a single value keeps it unless that value is Globals.FALSE. Several values
		/// are mapped through call label 0, which yields the frame once for each value that is not
		/// FALSE.
		/// </summary>
		public Flowable ApplyMatchResult (Flowable matchresult, Environment env, Globals globals)
		{
			if ((matchresult == KStream.theEmptyStream))
				return KStream.theEmptyStream;
			Flowable result = null;
			result = LookupMatcherFor (env.adjoin ((Frame)(matchresult)), globals);
			if ((result == KStream.theEmptyStream))
				result = KStream.theEmptyStream;
			else if (result.isSingletonStream ())
			{
				if ((result != Globals.FALSE))
					result = matchresult;
				else
					result = KStream.theEmptyStream;
			}
			else
	{
				Flowable tmpresult = result;
				QueryClosure self = this;
				result = tmpresult.flatmap ((InternalFunction)(new GenericInternalFunction (self, 0, new object[] { matchresult })));
			}
			return result;
		}
		
		/// <summary>
		/// Applies LessOp to the Strength of X and the Strength of Y, in that order.
		/// </summary>
		public Flowable LookupMatcherFor (Environment env, Globals globals) => env.lookupVariable (TyperSymbols.LessOp).apply (MUtils.the_sexecuting (TyperSymbols.Strength, env.lookupVariable (TyperSymbols.XAtom)).crossCons (MUtils.the_sexecuting (TyperSymbols.Strength, env.lookupVariable (TyperSymbols.YAtom)).crossCons ((Flowable)(Compound.nil))), (Flowable)(null), globals);
		
		public Flowable BindMatchedTerm (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding (new Binding (TyperSymbols.YAtom, (Flowable)(exp)));
			return cframe;
		}
		
		/// <summary>
		/// Rebuilds the list as S, then Y, then X, then R, so X and Y trade places, and applies
		/// BubbleSort to the result of Segment.
		/// </summary>
		public Flowable CollectPairResults (Environment env, Globals globals) => env.lookupVariable (TyperSymbols.BubbleSort).apply (env.lookupVariable (TyperSymbols.Segment).apply (env.lookupVariable (TyperSymbols.SAtom).crossAppend (env.lookupVariable (TyperSymbols.YAtom).crossCons (env.lookupVariable (TyperSymbols.XAtom).crossCons (env.lookupVariable (TyperSymbols.RAtom).crossAppend ((Flowable)(Compound.nil))))), (Flowable)(null), globals).crossCons ((Flowable)(Compound.nil)), (Flowable)(null), globals);
		
		/// <summary>
		/// Closure id 0, with the same binding rule as id 2.
		/// </summary>
		public Flowable BindSingleArgumentFrame (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((((exp != Compound.nil) && (exp.cdr == Compound.nil))))
			{
				cframe = cframe.addBinding (new Binding (TyperSymbols.XAtom, (Flowable)(exp.car)));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ReturnBoundArgument (Environment env, Globals globals) => env.lookupVariable (TyperSymbols.XAtom);
		
		/// <summary>
		/// Continuation entry for the promises and internal functions made above, with state
		/// holding the values captured then. Labels 2, 4 and 5 resume a segment search one element
		/// further on with the saved frame, 1 binds R after a pair match and 0 filters by a truth
		/// value. Labels 3 and 6 run the id 1 or id 3 body on the head frame of arg.
		/// </summary>
		public override Flowable call (int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label) {
			case 0:
				if ((arg != Globals.FALSE))
					return (Flowable)(state [0]);
				else
					return KStream.theEmptyStream;
			case 1:
				return BindSegmentRest ((Compound)(state [0]), (Frame)(arg), (Environment)(state [1]), (Globals)(state [2]));
			case 2:
				return MatchSegmentTail (((Compound)(state [0])).cdr, (Compound)(state [1]), (Frame)(state [2]), (Environment)(state [3]), (Globals)(state [4]));
			case 3:
				// The adjoined environment goes through the static InternalFunction.addjoinresult,
				// and env here is the one captured by this closure.
				InternalFunction.addjoinresult = env.adjoin (((Frame)(arg.getHead ())));
				return CollectPairResults (InternalFunction.addjoinresult, (Globals)(state [0]));
			case 4:
				return MatchRestSegments (((Compound)(state [0])).cdr, (Compound)(state [1]), (Frame)(state [2]), (Environment)(state [3]), (Globals)(state [4]));
			case 5:
				return MatchSegmentElements (((Compound)(state [0])).cdr, (Compound)(state [1]), (Frame)(state [2]), (Environment)(state [3]), (Globals)(state [4]));
			case 6:
				InternalFunction.addjoinresult = env.adjoin (((Frame)(arg.getHead ())));
				return CollectAllMatches (InternalFunction.addjoinresult, (Globals)(state [0]));
			}
			return result;
		}
		private int closureid = 0;
		
		/// <summary>
		/// cid chooses which body apply runs; env is kept by the base class.
		/// </summary>
		public QueryClosure (int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Runs the matcher for closureid on args. When exp is not CallXOperator only the first
		/// matching frame is used. When it is, every frame is mapped through call (label 6 for id
		/// 3, label 3 for id 1), giving a stream of all rewrites.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable smexp = null;
			switch (closureid) {
			case 3:
				smexp = EvaluateSingleQuery (args, env, globals);
				if ((smexp != KStream.theEmptyStream))
				{
					if ((exp != TyperSymbols.CallXOperator))
						result = CollectAllMatches (env.adjoin (((Frame)(smexp.getHead ()))), globals);
					else
	{
						Flowable tmpresult = smexp;
						QueryClosure self = this;
						result = tmpresult.flatmap ((InternalFunction)(new GenericInternalFunction (self, 6, new object[] { globals })));
					}
				}
				break;
			case 2:
				smexp = BindSingleArgument (args, env, globals);
				if ((smexp != KStream.theEmptyStream))
					result = ReturnArgument (env.adjoin (((Frame)(smexp.getHead ()))), globals);
				break;
			case 1:
				smexp = MatchOneArgument (args, env, globals);
				if ((smexp != KStream.theEmptyStream))
				{
					if ((exp != TyperSymbols.CallXOperator))
						result = CollectPairResults (env.adjoin (((Frame)(smexp.getHead ()))), globals);
					else
	{
						Flowable tmpresult = smexp;
						QueryClosure self = this;
						result = tmpresult.flatmap ((InternalFunction)(new GenericInternalFunction (self, 3, new object[] { globals })));
					}
				}
				break;
			case 0:
				smexp = BindSingleArgumentFrame (args, env, globals);
				if ((smexp != KStream.theEmptyStream))
					result = ReturnBoundArgument (env.adjoin (((Frame)(smexp.getHead ()))), globals);
				break;
			}
			// With no match, CallXOperator yields the empty stream, a symbol exp is returned as
			// the value, and any other exp raises OutOfTheLanguageException.
			if ((smexp == KStream.theEmptyStream))
			{
				if ((exp == TyperSymbols.CallXOperator))
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = (Flowable)(exp);
				else
					throw new OutOfTheLanguageException (exp);
			}
			return result;
		}
	}
	
}
