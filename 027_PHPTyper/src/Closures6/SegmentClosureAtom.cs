/*
 * Implements four zero-argument closures, chosen by the closure id given at construction, that
 * inspect the head of the value bound to KnownSymbols.m6284 and pass results to procedures looked
 * up by name. Id 2 turns a functor test into Globals.TRUE or FALSE and branches back through
 * ifmethod. Id 1 tries two functor patterns in interleaved order, defines KnownSymbols.m6348 from
 * the outcome and hands it on. A call with arguments falls to the shared non-match handling at the
 * end of apply.
 */
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures6 {

	[System.Serializable]
	public class SegmentClosureAtom : ClosureAtom{
		
		/// <summary>
		/// Continuation for the branch built in FlatmapSegmentTest. Labels 325 and 326 both call
		/// the procedure bound to KnownSymbols.m2746 with a list holding a type label and the
		/// result of running KnownSymbols.z12843 on the KnownSymbols.m6284 value. Label 325 adds
		/// TypeLabels.z16367 as a third element, and any other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable res = null;
			switch (label) {
				case 325:
					res = env.lookupVariable(KnownSymbols.m2746).apply(TypeLabels.m6366.crossCons(MUtils.the_sexecuting(KnownSymbols.z12843, env.lookupVariable(KnownSymbols.m6284)).apply(Compound.nil, null, globals).crossCons(TypeLabels.z16367.crossCons(Compound.nil))), null, globals);
					break;
				case 326:
					res = env.lookupVariable(KnownSymbols.m2746).apply(TypeLabels.m6368.crossCons(MUtils.the_sexecuting(KnownSymbols.z12843, env.lookupVariable(KnownSymbols.m6284)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
					break;
			}
			return res;
		}

		public Flowable RunConsequentBranch(Environment env, Globals globals) {
			return env.lookupVariable(KnownSymbols.z12627).apply(MUtils.the_sexecuting(KnownSymbols.z12759, env.lookupVariable(KnownSymbols.m6284)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
		}

		public Flowable FlatmapSegmentTest(Environment env, Globals globals) {
			// The condition yields Globals.TRUE or Globals.FALSE. Flatmapping it through an
			// ifinternalfunction that carries labels 326 and 325 hands control back to ifmethod
			// under one of those labels.
			return EvaluateSegmentCondition(env, globals).flatmap(new ifinternalfunction(326, 325, this, env, globals));
		}

		/// <summary>
		/// Matches the head of the KnownSymbols.m6284 value against functor KnownSymbols.z12617 in
		/// an empty frame. The frame itself is discarded: only whether the match stream is empty
		/// decides TRUE or FALSE.
		/// </summary>
		public Flowable EvaluateSegmentCondition(Environment env, Globals globals) {
			Sexp exp = env.lookupVariable(KnownSymbols.m6284).getHead();
			Flowable env0 = null;
			Frame cframe = PairFrame.nil;
			if ((env0 = MatchConditionFunctor(exp, cframe, env, globals)) != KStream.theEmptyStream)
				return Globals.TRUE;
			else {
				env0 = PairFrame.nil;
				return Globals.FALSE;
			}
		}

		public Flowable MatchConditionFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// wfeFunctorCheckExpression gives null unless exp is a compound headed by the given
			// functor. On a match, the compound's cdr (its argument list) is what gets bound.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null)
				return BuildConditionFrame(((Compound)exp).cdr, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}

		public Flowable BuildConditionFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindConditionSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindConditionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// Binds KnownSymbols.m2614 to a SegmentAtom over the whole argument list, so arguments
			// (a b) give one binding to the segment (a b). The new frame is returned as the
			// result.
			cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Forcing every solution of the defined value before the lookup below means the procedure
		/// bound to KnownSymbols.z12627 receives it fully evaluated.
		/// </summary>
		public Flowable DefineAndApplyValue(Environment env, Globals globals) {
			((Sexp)env.defineVariable(KnownSymbols.m6348, ResolveDefinedValue(env, globals))).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.z12627).apply(env.lookupVariable(KnownSymbols.m6348).crossCons(Compound.nil), null, globals);
		}

		public Flowable ResolveDefinedValue(Environment env, Globals globals) {
			Sexp exp = env.lookupVariable(KnownSymbols.m6284).getHead();
			Flowable env0 = null;
			Frame cframe = PairFrame.nil;
			// A non-empty stream means the head matched KnownSymbols.m6354 or KnownSymbols.m6358.
			// The first frame is adjoined and the whole KnownSymbols.m6284 value, not its head, is
			// returned. With no match, that value goes to the procedure bound to
			// KnownSymbols.z16363 instead.
			if ((env0 = InterleaveSegments(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)env0.getHead());
				return env.lookupVariable(KnownSymbols.m6284);
			}
			else {
				env0 = PairFrame.nil;
				env = env.adjoin((Frame)env0.getHead());
				return env.lookupVariable(KnownSymbols.z16363).apply(env.lookupVariable(KnownSymbols.m6284).crossCons(Compound.nil), null, globals);
			}
		}

		public Flowable InterleaveSegments(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame cfr = cframe;
			Flowable env0 = null;
			env0 = MatchHeadSegment(exp, cframe, env, globals);
			// Frames from the KnownSymbols.m6354 match are interleaved with the KnownSymbols.m6358
			// match. That second match is deferred in a GenericPromise with label 0, which call
			// runs through EvaluateSegmentMatch.
			return env0.interleave(new GenericPromise(this, 0, new object[] { exp, cfr, env, globals }));
		}

		public Flowable EvaluateSegmentMatch(Sexp exp, Frame cframe, Environment env, Globals globals) {
			return MatchSegmentFunctor(exp, cframe, env, globals);
		}

		public Flowable MatchSegmentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m6358)) != null)
				return BuildSegmentBinding(((Compound)exp).cdr, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}

		public Flowable BuildSegmentBinding(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindSegmentResult(exp, exp, cframe, env, globals);
		}

		public Flowable BindSegmentResult(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		public Flowable MatchHeadSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m6354)) != null)
				return BuildHeadSegment(((Compound)exp).cdr, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}

		public Flowable BuildHeadSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindHeadResult(exp, exp, cframe, env, globals);
		}

		public Flowable BindHeadResult(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		public Flowable InvokeMainProcedure(Environment env, Globals globals) {
			return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Label 0 resumes the promise made in InterleaveSegments. Its state array holds exp,
		/// frame, environment and globals in that order, matching the casts here.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable res = null;
			switch (label) {
				case 0:
					res = EvaluateSegmentMatch((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
					break;
			}
			return res;
		}

		/// <summary>
		/// Selects the body apply runs (0 to 3). Any other id leaves the result null.
		/// </summary>
		private int closureid = 0;

		public SegmentClosureAtom(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable res = null;
			Flowable env = null;
			switch (closureid) {
				case 3:
					// Each body needs an empty argument list and runs in the captured environment
					// adjoined with the head of PairFrame.nil.
					if (args == Compound.nil) {
						env = PairFrame.nil;
						res = RunConsequentBranch(this.env.adjoin((Frame)env.getHead()), globals);
					}
					else 
						env = KStream.theEmptyStream;
					break;
				case 2:
					if (args == Compound.nil) {
						env = PairFrame.nil;
						res = FlatmapSegmentTest(this.env.adjoin((Frame)env.getHead()), globals);
					}
					else 
						env = KStream.theEmptyStream;
					break;
				case 1:
					if (args == Compound.nil) {
						env = PairFrame.nil;
						res = DefineAndApplyValue(this.env.adjoin((Frame)env.getHead()), globals);
					}
					else 
						env = KStream.theEmptyStream;
					break;
				case 0:
					if (args == Compound.nil) {
						env = PairFrame.nil;
						res = InvokeMainProcedure(this.env.adjoin((Frame)env.getHead()), globals);
					}
					else 
						env = KStream.theEmptyStream;
					break;
			}
			// Reached when the arguments failed. With exp equal to KnownSymbols.z12789 the result
			// is the empty stream, and any other symbol is returned as is. A non-symbol throws
			// OutOfTheLanguageException.
			if (env == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					res = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					res = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return res;
		}
	}
}
