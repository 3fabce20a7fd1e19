/*
 * Maps expressions of a small s-expression language to types and type-related forms by compiled
 * pattern matching. apply uses closureid to pick one of four argument patterns, builds a Frame of
 * bindings, adjoins it to the closure environment and runs a body that calls evaluator functions
 * looked up by symbol. Closure 1 maps a type expression to a type through an ordered chain of
 * functor patterns. Closure 2 builds dimension and message segments for a typed pair, closure 3
 * splices generated dimensions into a compound expression, and closure 0 dereferences a bang form.
 * Steps that cannot run inline are stored as GenericInternalFunction, GenericPromise or
 * ifinternalfunction objects that carry an integer label, and call or ifmethod turns that label
 * back into the right method. State shared between steps lives in environment variables such as
 * IsLastTypeArray and IsLastTypeInstance, which InitQueryState resets and later steps read.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Evaluator = Zenletia.Kablok.Runtime.evaluator;
namespace PHPTyper
{
	/**
	 * A compiled closure.
	 */
	[System.Serializable()]
	public class QueryClosure2 : ClosureAtom
	{
			/**
			 * The body of the closure.
			 */
		public override Flowable ifmethod(int label, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			// Each case is one branch of a conditional built with new ifinternalfunction(a, b,
			// ...) in this class. Read as then/else pairs, they give consistent logic: (844, 843)
			// turns TRUE into FALSE and FALSE into TRUE, which is a negation. Each case runs in
			// the env captured when its pair was created.
			switch (label)
			{
				case 847: 
				{
					// Case 847 comes from SolveGoal when IsEmptySegment(Vars) is false, so there
					// are variables whose generated dimensions must be spliced into CAtom.
					_tmp_result = SolveHeadMatch(env, globals);
					break;
				}
				
				case 848: 
				{
					// Case 848 is the branch for an empty Vars. Nothing needs to be inserted, so
					// CAtom is returned exactly as it came in.
					_tmp_result = env.lookupVariable(TyperSymbols.CAtom);
					break;
				}
				
				case 845: 
				{
					// Case 845 is the final branch of RunBodyQuery when Msgs is empty. The answer
					// is just DimListMarker applied to the one-element list (VarDim).
					_tmp_result = env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.VarDim).crossCons(Compound.nil), null, globals);
					break;
				}
				
				case 846: 
				{
					// Case 846 is taken when Msgs is non-empty. It builds a Segment from the Msgs
					// elements spliced in by crossAppend, followed by one DimListMarker(VarDim),
					// so the messages come before the marker. Example: Msgs holding m1 and m2
					// gives Segment(m1, m2, DimListMarker(VarDim)).
					_tmp_result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Msgs).crossAppend(env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.VarDim).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
					break;
				}
				
				case 843: 
				{
					// Cases 843 and 844 negate IsEmptySegment(Msgs). An empty Msgs yields FALSE
					// here, and the next ifinternalfunction then chooses case 845.
					_tmp_result = Evaluator.Globals.TRUE;
					break;
				}
				
				case 844: 
				{
					_tmp_result = Evaluator.Globals.FALSE;
					break;
				}
				
				case 841: 
				{
					// Case 841 is the else branch of the ScalarToArray check. It is an empty
					// Segment, so AppendSegment in RunBodyQuery adds nothing to Msgs.
					_tmp_result = env.lookupVariable(TyperSymbols.Segment).apply((Compound) Compound.nil, null, globals);

					break;
				}
				
				case 842: 
				{
					// Case 842 is reached only when IsProcessingSkeleton is false, OriginalType is
					// not an ArrayMarker form, and IsLastTypeArray holds. It produces a
					// one-element Segment holding LogEwi applied to ScalarToArray and VAtom.
					_tmp_result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.ScalarToArray).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
					break;
				}
				
				case 839: 
				{
					// Case 839 is the branch for a skeleton run. The OriginalType and
					// IsLastTypeArray checks are skipped, and the chain yields FALSE, which leads
					// to case 841.
					_tmp_result = Evaluator.Globals.FALSE;
					break;
				}
				
				case 840: 
				{
					// Case 840 is a conjunction. TestFirstAlternative is negated by cases 834/833,
					// and only a TRUE from that negation goes on to read IsLastTypeArray in case
					// 836; otherwise case 835 gives FALSE. The net value is: OriginalType is not
					// ArrayMarker(x), and IsLastTypeArray holds.
					_tmp_result = TestFirstAlternative(env, globals).flatmap(new ifinternalfunction(834, 833, this, env, globals)).flatmap(new ifinternalfunction(836, 835, this, env, globals));
					break;
				}
				
				case 837: 
				{
					// Cases 837 and 838 negate IsProcessingSkeleton at the start of the chain
					// passed to AppendSegment in RunBodyQuery.
					_tmp_result = Evaluator.Globals.TRUE;
					break;
				}
				
				case 838: 
				{
					_tmp_result = Evaluator.Globals.FALSE;
					break;
				}
				
				case 835: 
				{
					// Case 835 short-circuits when OriginalType did match ArrayMarker(x):
					// IsLastTypeArray is not read at all.
					_tmp_result = Evaluator.Globals.FALSE;
					break;
				}
				
				case 836: 
				{
					_tmp_result = env.lookupVariable(TyperSymbols.IsLastTypeArray);
					break;
				}
				
				case 833: 
				{
					// Cases 833 and 834 negate the TRUE/FALSE returned by TestFirstAlternative.
					_tmp_result = Evaluator.Globals.TRUE;
					break;
				}
				
				case 834: 
				{
					_tmp_result = Evaluator.Globals.FALSE;
					break;
				}
				
				case 831: 
				{
					// Case 831 builds the message used when the skeleton check is false and
					// neither TAtom nor NewType is a bare VariantMarker or ObjectMarker form. It
					// is a one-element Segment holding LogEwi over VarKeyword, VAtom, a cached
					// constant and GetStr applied to NewType.
					_tmp_result = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.VarKeyword).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(((Sexp) CachedConstants.m12578).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil), null, globals);
					break;
				}
				
				case 832: 
				{
					// Case 832 is used when any of the conditions in the ReduceCondition chain
					// held. No message is produced, so Msgs starts as an empty Segment.
					_tmp_result = env.lookupVariable(TyperSymbols.Segment).apply((Compound) Compound.nil, null, globals);

					break;
				}
				
				case 829: 
				{
					// Case 829 is the else branch of IsLastTypeArray while VarDim is built. It
					// falls back to IsLastTypeInstance, which picks DimNewMarker (case 828) when
					// true and DimMarker (case 827) when false.
					_tmp_result = env.lookupVariable(TyperSymbols.IsLastTypeInstance).flatmap(new ifinternalfunction(828, 827, this, env, globals));
					break;
				}
				
				case 830: 
				{
					// Case 830 is the array case: DimArrayMarker(NewType, VAtom). It wins over the
					// instance case because IsLastTypeArray is tested first.
					_tmp_result = env.lookupVariable(TyperSymbols.DimArrayMarker).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(Compound.nil)), null, globals);
					break;
				}
				
				case 827: 
				{
					// Case 827 is the default dimension form DimMarker(NewType, VAtom), used when
					// both flags are false.
					_tmp_result = env.lookupVariable(TyperSymbols.DimMarker).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(Compound.nil)), null, globals);
					break;
				}
				
				case 828: 
				{
					_tmp_result = env.lookupVariable(TyperSymbols.DimNewMarker).apply(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(Compound.nil)), null, globals);
					break;
				}
				
				case 825: 
				{
					// Cases 825 and 826 turn the IsConcrete result in BindBatchResult into a plain
					// FALSE or TRUE, which is stored in IsLastTypeInstance.
					_tmp_result = Evaluator.Globals.FALSE;
					break;
				}
				
				case 826: 
				{
					_tmp_result = Evaluator.Globals.TRUE;
					break;
				}
				
			}
			// The result is null when the label matches none of the cases.
			return _tmp_result;
		}
		
		/// <summary>
		/// This is the argument pattern of closure 3: exactly two arguments, the first bound to
		/// Vars and the second to CAtom. Example: (a b) gives Vars = a and CAtom = b. Any other
		/// count returns the empty stream, which apply treats as a failed match. The cdr steps only
		/// keep exp aligned with the bindings.
		/// </summary>
		public Flowable MakeBinaryFrame(Compound exp, Environment env, Evaluator.Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Vars, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.CAtom, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the body of closure 3. It applies IsEmptySegment to (Vars) and branches through
		/// labels 848/847: CAtom is returned unchanged when Vars is empty, otherwise SolveHeadMatch
		/// runs.
		/// </summary>
		public Flowable SolveGoal(Environment env, Evaluator.Globals globals) => env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.Vars).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(848, 847, this, env, globals));

		/// <summary>
		/// Rewrites the head value of CAtom by trying three shapes in order, where the first match
		/// wins. The spliced part is the result of SegmentFlatten over MapSegment of GenerateAstDim
		/// and Vars. A SeqMarker form gets it in front of its own arguments. A three-element form
		/// ending in a ClassMarker form gets it after the leading ExtendsMarker/VbAttributeMarker
		/// entries inside the ClassMarker. Any other compound of two or more elements gets it after
		/// the leading marker entries that follow FAtom and Name. When nothing matches, CAtom
		/// itself is returned.
		/// </summary>
		public Flowable SolveHeadMatch(Environment env, Evaluator.Globals globals)
		{
			// Only the head value of CAtom is matched. Later values in its stream are not
			// examined.
			Sexp _r1 = env.lookupVariable(TyperSymbols.CAtom).getHead();
			Flowable _tmp_result = null;
			Frame cframe = PairFrame.nil;
			// Each try starts from an empty frame. On success, only the first frame of the match
			// stream is adjoined, so any alternative matches are ignored.
			if ((_tmp_result = TryMatchPattern(_r1, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// Example: CAtom = SeqMarker(s1, s2) with generated entries d1 and d2 yields
				// SeqMarker(d1, d2, s1, s2). The generated entries go first, and the Seq segment
				// is spliced after them by crossAppend.
				return env.lookupVariable(TyperSymbols.SeqMarker).apply(env.lookupVariable(TyperSymbols.SegmentFlatten).apply(env.lookupVariable(TyperSymbols.MapSegment).apply(env.lookupVariable(TyperSymbols.GenerateAstDim).crossCons(env.lookupVariable(TyperSymbols.Vars).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossAppend(env.lookupVariable(TyperSymbols.Seq).crossAppend(Compound.nil)), null, globals);
			}
			else if ((_tmp_result = TryMatchTernary(_r1, cframe, env, globals)) != KStream.theEmptyStream)
			{
				// TryMatchTernary is tried before TryMatchCompound because every three-element
				// compound also fits the looser two-prefix pattern. This order lets the
				// ClassMarker shape keep its own splice point.
				env = env.adjoin((Frame) _tmp_result.getHead());
				// Rebuilds FAtom(Name, ClassMarker(Name1, Prev..., generated..., Rest...)).
				// Example: (f N ClassMarker(C, ExtendsMarker(B), m1)) with generated d1 becomes
				// f(N, ClassMarker(C, ExtendsMarker(B), d1, m1)).
				return env.lookupVariable(TyperSymbols.FAtom).apply(env.lookupVariable(TyperSymbols.Name).crossCons(env.lookupVariable(TyperSymbols.ClassMarker).apply(env.lookupVariable(TyperSymbols.Name1).crossCons(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.SegmentFlatten).apply(env.lookupVariable(TyperSymbols.MapSegment).apply(env.lookupVariable(TyperSymbols.GenerateAstDim).crossCons(env.lookupVariable(TyperSymbols.Vars).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossAppend(env.lookupVariable(TyperSymbols.Rest).crossAppend(Compound.nil)))), null, globals).crossCons(Compound.nil)), null, globals);
			}
			else if ((_tmp_result = TryMatchCompound(_r1, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// Rebuilds FAtom(Name, Prev..., generated..., Rest...), so the generated entries
				// land between the leading marker forms and the remaining elements.
				return env.lookupVariable(TyperSymbols.FAtom).apply(env.lookupVariable(TyperSymbols.Name).crossCons(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.SegmentFlatten).apply(env.lookupVariable(TyperSymbols.MapSegment).apply(env.lookupVariable(TyperSymbols.GenerateAstDim).crossCons(env.lookupVariable(TyperSymbols.Vars).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossAppend(env.lookupVariable(TyperSymbols.Rest).crossAppend(Compound.nil)))), null, globals);
			}
			else
			{
				// No shape matched: an empty frame is adjoined and CAtom is returned unchanged.
				_tmp_result = PairFrame.nil;
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.CAtom);
			}
		}
		
		/// <summary>
		/// Accepts any expression for which WfeHelper.wfeCheckExpression returns non-null, casting
		/// it to Compound and passing it to MatchTwoPrefix. A null result gives the empty stream,
		/// meaning no match.
		/// </summary>
		public Flowable TryMatchCompound(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchTwoPrefix((Compound) exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Binds the first element to FAtom and the second to Name, and fails on a list with fewer
		/// than two elements. The remainder, which may be empty, is split into Prev and Rest by
		/// MatchSegmentSequence.
		/// </summary>
		public Flowable MatchTwoPrefix(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// exp is passed twice: once as the moving scan position, and once as iseg, the fixed
			// start of the Prev segment.
			return MatchSegmentSequence(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Greedily collects the longest prefix whose elements each pass MatchSingleElement into
		/// Prev, and binds the remainder to Rest. Prev is a SegmentAtom from iseg to the scan
		/// position; the frame holds this same object, so each setEnd call widens the bound
		/// segment. Example: (ExtendsMarker(B), VbPropMarker(p), m1) gives Prev = the first two
		/// elements and Rest = (m1). An empty list gives an empty Prev and an empty Rest.
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			// orig_frame is the frame that element checks extend. cframe, which carries Prev, is
			// the frame finally returned, so bindings made while checking elements do not reach
			// the result.
			Frame orig_frame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.Prev, seg));
			while (exp != Compound.nil)
			{
				// Elements are matched against orig_frame, so the Prev binding is not visible to
				// the element patterns.
				if ((_tmp_result = MatchSingleElement(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A singleton stream continues inline. Otherwise the stream is flatmapped with
					// label 24, which re-enters this method for each frame with exp already
					// advanced and iseg unchanged, so Prev then runs from iseg to the new
					// position.
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 24, exp, iseg, env, globals));
				}
				else
					return MatchRestSegment(exp, cframe, env, globals);
				// Runs after each accepted element, so Prev ends just before the element the next
				// iteration inspects.
				seg.setEnd(exp);
			}
			// The whole list matched, so Rest is bound to the empty remainder.
			return MatchRestSegment(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// An element belongs to Prev when it is a form headed by ExtendsMarker, VbPropMarker,
		/// VbObjectMarker or VbAttributeMarker. These are tried in that order through
		/// MatchInterleaved and the promise labels 23, 22 and 21.
		/// </summary>
		public Flowable MatchSingleElement(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchInterleaved(exp, cframe, env, globals);

		public Flowable MatchRestSegment(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => BindSegmentRest(exp, exp, cframe, env, globals);

		/// <summary>
		/// Binds Rest to the segment from exp to the end of the list; iseg is not read. The
		/// assignment to cframe only produces the extended frame that is returned.
		/// </summary>
		public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		/// <summary>
		/// Returns the solutions of the ExtendsMarker pattern interleaved with a GenericPromise for
		/// label 23. In call, that label tries VbPropMarker and adds promises for VbObjectMarker
		/// (label 22) and VbAttributeMarker (label 21).
		/// </summary>
		public Flowable MatchInterleaved(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			// orig keeps the incoming frame, so every deferred alternative starts from the same
			// bindings as the first try.
			Frame orig = cframe;
			Flowable _tmp_result = null;
			_tmp_result = MatchPatternFunctor(exp, cframe, env, globals);
			return _tmp_result.interleave(new GenericPromise(this, 23, exp, orig, env, globals));
		}
		
		public Flowable MatchAlternative(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchFunctorBody(exp, cframe, env, globals);

		public Flowable MatchBoundary(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchFunctorTail(exp, cframe, env, globals);

		public Flowable MatchDeferred(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchFunctorHead(exp, cframe, env, globals);

		/// <summary>
		/// Matches a form headed by VbAttributeMarker with any number of arguments. A non-null
		/// result from wfeFunctorCheckExpression is cast to Compound, and its cdr is the argument
		/// list.
		/// </summary>
		public Flowable MatchFunctorBody(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VbAttributeMarker)) != null)
				return MatchArgList(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchArgList(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchArgsLoop(exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Walks the argument list with KeepFrame, which returns the frame it is given, so each
		/// argument is accepted without new bindings and FinishMatch then sees the consumed list.
		/// MatchTailLoop, MatchHeadLoop, MatchPatternLoop, MatchStepLoop and MatchCallLoop have the
		/// same shape. Each re-enters itself through its own call label (19, 18, 17, 14, 13; 20
		/// here) when a step yields more than one frame.
		/// </summary>
		public Flowable MatchArgsLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			while (exp != Compound.nil)
			{
				if ((_tmp_result = KeepFrame(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 20, exp, iseg, env, globals));
				}
				else
					return FinishMatch(exp, cframe, env, globals);
			}
			return FinishMatch(exp, cframe, env, globals);
		}
		
		public Flowable KeepFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => cframe;

		/// <summary>
		/// Succeeds with cframe only when the whole argument list was consumed; any leftover gives
		/// the empty stream.
		/// </summary>
		public Flowable FinishMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches a form headed by VbObjectMarker with any arguments. It is the third alternative
		/// in the MatchInterleaved chain.
		/// </summary>
		public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VbObjectMarker)) != null)
				return MatchTailArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchTailArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchTailLoop(exp, exp, cframe, env, globals);
		
		public Flowable MatchTailLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			while (exp != Compound.nil)
			{
				if ((_tmp_result = KeepTailFrame(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 19, exp, iseg, env, globals));
				}
				else
					return FinishTailMatch(exp, cframe, env, globals);
			}
			return FinishTailMatch(exp, cframe, env, globals);
		}
		
		public Flowable KeepTailFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => cframe;

		public Flowable FinishTailMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches a form headed by VbPropMarker with any arguments. It is the second alternative
		/// in the MatchInterleaved chain.
		/// </summary>
		public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VbPropMarker)) != null)
				return MatchHeadArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchHeadArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchHeadLoop(exp, exp, cframe, env, globals);
		
		public Flowable MatchHeadLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			while (exp != Compound.nil)
			{
				if ((_tmp_result = KeepHeadFrame(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 18, exp, iseg, env, globals));
				}
				else
					return FinishHeadMatch(exp, cframe, env, globals);
			}
			return FinishHeadMatch(exp, cframe, env, globals);
		}
		
		public Flowable KeepHeadFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => cframe;

		public Flowable FinishHeadMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches a form headed by ExtendsMarker with any arguments. It is the first alternative
		/// tried by MatchInterleaved.
		/// </summary>
		public Flowable MatchPatternFunctor(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ExtendsMarker)) != null)
				return MatchPatternArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchPatternArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchPatternLoop(exp, exp, cframe, env, globals);
		
		public Flowable MatchPatternLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			while (exp != Compound.nil)
			{
				if ((_tmp_result = KeepPatternFrame(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 17, exp, iseg, env, globals));
				}
				else
					return FinishPatternMatch(exp, cframe, env, globals);
			}
			return FinishPatternMatch(exp, cframe, env, globals);
		}
		
		public Flowable KeepPatternFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => cframe;

		public Flowable FinishPatternMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Uses the same entry check as TryMatchCompound but requires exactly three elements:
		/// FAtom, Name and a final ClassMarker form.
		/// </summary>
		public Flowable TryMatchTernary(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchThreeArgs((Compound) exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchThreeArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// Exactly one element must remain after FAtom and Name. Example: (f n c x) fails here
			// and is left to TryMatchCompound.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchLastArg(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The third element must be a ClassMarker form with at least one argument. Its first
		/// argument goes to Name1, and the rest are split by MatchOrderedSegments.
		/// </summary>
		public Flowable MatchLastArg(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassMarker)) != null)
				return MatchRestArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchRestArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name1, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return MatchOrderedSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Performs the same greedy split into Prev and Rest as MatchSegmentSequence, but an
		/// element qualifies only as an ExtendsMarker or VbAttributeMarker form, and multi-frame
		/// steps resume through label 16. Example: ClassMarker(C, VbAttributeMarker(a), m1, m2)
		/// gives Name1 = C, Prev = (VbAttributeMarker(a)) and Rest = (m1, m2).
		/// </summary>
		public Flowable MatchOrderedSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.Prev, seg));
			while (exp != Compound.nil)
			{
				// Each element is checked against orig_frame, while the Prev binding lives only in
				// cframe.
				if ((_tmp_result = MatchOrderedElement(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 16, exp, iseg, env, globals));
				}
				else
					return FinishOrderedMatch(exp, cframe, env, globals);
				// Widens Prev past the element just accepted. The frame refers to this same
				// SegmentAtom, so no rebinding is needed.
				seg.setEnd(exp);
			}
			return FinishOrderedMatch(exp, cframe, env, globals);
		}
		
		public Flowable MatchOrderedElement(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => InterleaveOrdered(exp, cframe, env, globals);

		public Flowable FinishOrderedMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => BindOrderedSegment(exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Binds Rest to the elements from exp to the end; iseg is not read.
		/// </summary>
		public Flowable BindOrderedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		/// <summary>
		/// Tries ExtendsMarker first, then VbAttributeMarker through the promise label 15, starting
		/// both tries from the same incoming frame.
		/// </summary>
		public Flowable InterleaveOrdered(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Frame orig = cframe;
			Flowable _tmp_result = null;
			_tmp_result = MatchCallStep(exp, cframe, env, globals);
			return _tmp_result.interleave(new GenericPromise(this, 15, exp, orig, env, globals));
		}
		
		public Flowable DispatchMatch(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchFunctorStep(exp, cframe, env, globals);

		/// <summary>
		/// Matches a form headed by VbAttributeMarker with any arguments. It is the deferred
		/// alternative of InterleaveOrdered.
		/// </summary>
		public Flowable MatchFunctorStep(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VbAttributeMarker)) != null)
				return MatchStepArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchStepArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchStepLoop(exp, exp, cframe, env, globals);
		
		public Flowable MatchStepLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			while (exp != Compound.nil)
			{
				if ((_tmp_result = KeepStepFrame(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 14, exp, iseg, env, globals));
				}
				else
					return FinishStepMatch(exp, cframe, env, globals);
			}
			return FinishStepMatch(exp, cframe, env, globals);
		}
		
		public Flowable KeepStepFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => cframe;

		public Flowable FinishStepMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches a form headed by ExtendsMarker with any arguments. It is the first alternative
		/// of InterleaveOrdered.
		/// </summary>
		public Flowable MatchCallStep(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ExtendsMarker)) != null)
				return MatchCallArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchCallArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchCallLoop(exp, exp, cframe, env, globals);
		
		public Flowable MatchCallLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Frame orig_frame = cframe;
			while (exp != Compound.nil)
			{
				if ((_tmp_result = KeepCallFrame(exp.car, orig_frame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (_tmp_result.isSingletonStream())
						orig_frame = (Frame) _tmp_result.getHead();
					else
						return _tmp_result.flatmap(new GenericInternalFunction(this, 13, exp, iseg, env, globals));
				}
				else
					return FinishCallMatch(exp, cframe, env, globals);
			}
			return FinishCallMatch(exp, cframe, env, globals);
		}
		
		public Flowable KeepCallFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => cframe;

		public Flowable FinishCallMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches a form headed by SeqMarker and binds Seq to all of its arguments as one segment,
		/// which may be empty, so any argument count matches.
		/// </summary>
		public Flowable TryMatchPattern(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.SeqMarker)) != null)
				return MatchPatternTail(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchPatternTail(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => BindTailSegment(exp, exp, cframe, env, globals);
		
		public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.Seq, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		/// <summary>
		/// This is the argument pattern of closure 2: exactly one argument, which must be an EPair
		/// form with exactly two arguments, bound to VAtom and TAtom. Example: (EPair(v, t)) gives
		/// VAtom = v and TAtom = t. Passing EPair(v) or two arguments fails.
		/// </summary>
		public Flowable MatchSingleArg(Compound exp, Environment env, Evaluator.Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchArgWithFunctor(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchArgWithFunctor(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
				return MatchTwoBindings(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Length() must be exactly 2. The first element is bound to VAtom and the second to TAtom.
		/// </summary>
		public Flowable MatchTwoBindings(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the body of closure 2, run with VAtom and TAtom bound. The order matters:
		/// NewType = GetAstType(TAtom) is read by the VarDim and Msgs steps. VarDim picks
		/// DimArrayMarker, DimNewMarker or DimMarker from the IsLastTypeArray and
		/// IsLastTypeInstance flags. Msgs is a one-message Segment or an empty one, chosen through
		/// label 11 and ReduceCondition. Each definition is forced before the next line looks it
		/// up.
		/// </summary>
		public Flowable RunBodyQuery(Environment env, Evaluator.Globals globals)
		{
			((Sexp) env.defineVariable(TyperSymbols.NewType, env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.VarDim, env.lookupVariable(TyperSymbols.IsLastTypeArray).flatmap(new ifinternalfunction(830, 829, this, env, globals)))).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.Msgs, env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new GenericInternalFunction(this, 11, env, globals)).flatmap(new ifinternalfunction(832, 831, this, env, globals)))).forceAllSolutions();
			// Msgs is replaced by AppendSegment(conditional segment, Msgs). The conditional
			// segment is Segment(LogEwi(ScalarToArray, VAtom)) when the run is not a skeleton run,
			// OriginalType is not ArrayMarker(x), and IsLastTypeArray holds; otherwise it is
			// empty. The old Msgs is looked up inside the argument before setVariable overwrites
			// it.
			env.setVariable(TyperSymbols.Msgs, env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(838, 837, this, env, globals)).flatmap(new ifinternalfunction(840, 839, this, env, globals)).flatmap(new ifinternalfunction(842, 841, this, env, globals)).crossCons(env.lookupVariable(TyperSymbols.Msgs).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			// The negated IsEmptySegment(Msgs) chooses label 846 (the messages followed by
			// DimListMarker(VarDim) in one Segment) or label 845 (DimListMarker(VarDim) alone).
			return env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.Msgs).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(844, 843, this, env, globals)).flatmap(new ifinternalfunction(846, 845, this, env, globals));
		}
		
		/// <summary>
		/// Returns TRUE when the head value of OriginalType is an ArrayMarker form with exactly one
		/// argument, and FALSE otherwise. The TypeSymbol binding made by the match is discarded.
		/// </summary>
		public Flowable TestFirstAlternative(Environment env, Evaluator.Globals globals)
		{
			Frame orig = PairFrame.nil;
			Flowable _tmp_result;
			if ((_tmp_result = MatchClauseFunctor(env.lookupVariable(TyperSymbols.OriginalType).getHead(), orig, env, globals)) != KStream.theEmptyStream)
				return Evaluator.Globals.TRUE;
			_tmp_result = PairFrame.nil;
			return Evaluator.Globals.FALSE;
		}
		
		public Flowable MatchClauseFunctor(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			// Only a form headed by ArrayMarker reaches BindClauseHead. Anything else yields the
			// empty stream, which becomes FALSE in TestFirstAlternative.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayMarker)) != null)
				return BindClauseHead(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Requires exactly one argument. ArrayMarker() and ArrayMarker(a, b) both fail.
		/// </summary>
		public Flowable BindClauseHead(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the continuation for label 11 in the Msgs definition, and the first link of an
		/// or over three tests. A value that is still symbolic throws, because the branch needs a
		/// constant. Any non-FALSE value is passed on as it is. FALSE moves on to TestBranchGoal on
		/// TAtom, whose result reaches ReduceConditionAlt through label 10. Example: skeleton flag
		/// FALSE and TAtom a bare ObjectMarker form gives TRUE, so Msgs starts empty.
		/// </summary>
		public Flowable ReduceCondition(Sexp arg, Environment env, Evaluator.Globals globals)
		{
			if (arg.symbolicP())
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if (arg == Evaluator.Globals.FALSE)
				return TestBranchGoal(env, globals).flatmap(new GenericInternalFunction(this, 10, env, globals));
			
			else
				return arg;
		}
		
		/// <summary>
		/// Returns TRUE when the head of TAtom is a VariantMarker or ObjectMarker form with no
		/// arguments. Such forms that carry arguments do not count.
		/// </summary>
		public Flowable TestBranchGoal(Environment env, Evaluator.Globals globals)
		{
			Frame orig = PairFrame.nil;
			Flowable _tmp_result;
			if ((_tmp_result = MatchBranchTest(env.lookupVariable(TyperSymbols.TAtom).getHead(), orig, env, globals)) != KStream.theEmptyStream)
				return Evaluator.Globals.TRUE;
			_tmp_result = PairFrame.nil;
			return Evaluator.Globals.FALSE;
		}
		
		/// <summary>
		/// VariantMarker is tried first, and label 9 defers the ObjectMarker check. Both tries
		/// start from the same frame.
		/// </summary>
		public Flowable MatchBranchTest(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Frame orig = cframe;
			Flowable _tmp_result = null;
			_tmp_result = MatchBranchHead(exp, cframe, env, globals);
			return _tmp_result.interleave(new GenericPromise(this, 9, exp, orig, env, globals));
		}
		
		public Flowable MatchBranchFunctor(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchBranchTail(exp, cframe, env, globals);

		public Flowable MatchBranchTail(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null)
				return FinishBranchMatch(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The ObjectMarker form must have no arguments; any argument makes the match fail.
		/// </summary>
		public Flowable FinishBranchMatch(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchBranchHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null)
				return FinishBranchHead(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishBranchHead(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the second link of the or chain. FALSE here runs TestBranchGoalAlt on NewType,
		/// whose value goes through label 8 to ReduceConditionSimple. A symbolic value throws, as
		/// in ReduceCondition.
		/// </summary>
		public Flowable ReduceConditionAlt(Sexp arg, Environment env, Evaluator.Globals globals)
		{
			if (arg.symbolicP())
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if (arg == Evaluator.Globals.FALSE)
				return TestBranchGoalAlt(env, globals).flatmap(new GenericInternalFunction(this, 8, env, globals));
			else
				return arg;
		}
		
		/// <summary>
		/// Applies the same bare VariantMarker/ObjectMarker test as TestBranchGoal to the head of
		/// NewType. This is why RunBodyQuery must define NewType before Msgs.
		/// </summary>
		public Flowable TestBranchGoalAlt(Environment env, Evaluator.Globals globals)
		{
			Frame orig = PairFrame.nil;
			Flowable _tmp_result;
			if ((_tmp_result = MatchBranchAlt(env.lookupVariable(TyperSymbols.NewType).getHead(), orig, env, globals)) != KStream.theEmptyStream)
				return Evaluator.Globals.TRUE;
			_tmp_result = PairFrame.nil;
			return Evaluator.Globals.FALSE;
		}
		
		public Flowable MatchBranchAlt(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Frame orig = cframe;
			Flowable _tmp_result = null;
			_tmp_result = MatchBranchAltHead(exp, cframe, env, globals);
			return _tmp_result.interleave(new GenericPromise(this, 7, exp, orig, env, globals));
		}
		
		public Flowable MatchBranchAltFunctor(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchBranchAltTail(exp, cframe, env, globals);
		
		public Flowable MatchBranchAltTail(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null)
				return FinishBranchAltTail(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishBranchAltTail(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchBranchAltHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null)
				return FinishBranchAltHead(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishBranchAltHead(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the last link of the chain. After the symbolic check, which throws for a
		/// non-constant value, both branches return the argument's own value, so the chain's result
		/// is the TestBranchGoalAlt outcome.
		/// </summary>
		public Flowable ReduceConditionSimple(Sexp arg, Environment env, Evaluator.Globals globals)
		{
			if (arg.symbolicP())
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if (arg == Evaluator.Globals.FALSE)
				return Evaluator.Globals.FALSE;
			
			else
				return arg;
		}
		
		/// <summary>
		/// This is the argument pattern of closure 1: exactly one argument, bound to TAtom. Zero or
		/// several arguments fail.
		/// </summary>
		public Flowable MatchSingleDefine(Compound exp, Environment env, Evaluator.Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Resets IsLastTypeArray and IsLastTypeInstance to FALSE before dispatch, so a flag set by
		/// an earlier run does not carry over. BindBatchResult may set IsLastTypeInstance again
		/// while RunQueryBody runs.
		/// </summary>
		public Flowable InitQueryState(Environment env, Evaluator.Globals globals)
		{
			env.setVariable(TyperSymbols.IsLastTypeArray, Evaluator.Globals.FALSE).forceAllSolutions();
			env.setVariable(TyperSymbols.IsLastTypeInstance, Evaluator.Globals.FALSE).forceAllSolutions();
			return RunQueryBody(env, globals);
		}
		
		/// <summary>
		/// Maps the head value of TAtom to a type by trying its shape against a fixed list of
		/// patterns in order. The first pattern that yields a frame decides the result, and its
		/// bindings are adjoined first. Keyword forms without arguments map directly to a type-name
		/// function; for example, (IntegerKeyword), (Uint32Keyword), (UintegerKeyword) and
		/// (SingleKeyword) all give IntegerTypeName(). A keyword form with arguments, such as
		/// (IntegerKeyword x), matches none of these and ends at UnresolvedTypeName().
		/// </summary>
		public Flowable RunQueryBody(Environment env, Evaluator.Globals globals)
		{
			Sexp _r1 = env.lookupVariable(TyperSymbols.TAtom).getHead();
			Flowable _tmp_result;
			Frame orig = PairFrame.nil;
			// An ArrayKeyword form with exactly one argument gives ArrayTypeName applied to
			// UnresolvedTypeName() and a cached constant. The AAtom and Arr bindings are not read.
			if ((_tmp_result = DispatchGoal(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.ArrayTypeName).apply(env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals).crossCons(((Sexp) CachedConstants.m11730).crossCons(Compound.nil)), null, globals);
			}
			else if ((_tmp_result = MatchGroupHead(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// A RestKeyword form with exactly two arguments (bound to EAtom and DAtom) gets
				// its type from GetAstType over MUtils.the_sexecuting(Dynamic, TAtom).
				return env.lookupVariable(TyperSymbols.GetAstType).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Dynamic, env.lookupVariable(TyperSymbols.TAtom)).crossCons(Compound.nil), null, globals);
			}
			else if ((_tmp_result = MatchGroupForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// An InstanceKeyword form with at least one argument: the first argument is
				// ClassSymbol and the rest is SAtom. BindBatchResult computes the type and updates
				// IsLastTypeInstance.
				return BindBatchResult(env, globals);
			}
			else if ((_tmp_result = MatchBatchForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// A PlusKeyword form with any arguments binds RAtom to the whole form, which
				// BindChainResult reads.
				return BindChainResult(env, globals);
			}
			else if ((_tmp_result = MatchChainForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// A BangKeyword form with any arguments binds VAtom to the whole form, and the
				// type comes from GetAstType over the_sexecuting(Val, VAtom).
				return env.lookupVariable(TyperSymbols.GetAstType).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Val, env.lookupVariable(TyperSymbols.VAtom)).crossCons(Compound.nil), null, globals);
			}
			else if ((_tmp_result = MatchSeedForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// A ClassKeyword form whose first argument is IdMarker(x) or TypeMarker(x): x
				// becomes Name and is rewrapped as TypeKeyword(Name) before GetAstType.
				return env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TypeKeyword).apply(env.lookupVariable(TyperSymbols.Name).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
			}
			else if ((_tmp_result = MatchFrameForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.StringTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchBlockForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.DoubleTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchScopeForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				// A TypeKeyword form with exactly one argument is handled by BindQueryVariables,
				// which defines a new TAtom and returns it.
				return BindQueryVariables(env, globals);
			}
			else if ((_tmp_result = MatchLabelForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.BooleanTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchResultForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchRecordForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchTraceForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchNodeForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchEdgeForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.LongTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchPathForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.DoubleTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchRouteForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.StringTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchTagValueForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.StringTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchMarkForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.IntegerTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchTokenForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.IntegerTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchValueForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.IntegerTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchKeyForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.DoubleTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchItemForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.IntegerTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchEntryForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.ByteTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchSlotForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.LongTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchGuardForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.VoidTypeName).apply((Compound) Compound.nil, null, globals);
			}
			else if ((_tmp_result = MatchTagForm(_r1, orig, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame) _tmp_result.getHead());
				return env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals);
			}
			// No pattern matched, so an empty frame is adjoined and the type is
			// UnresolvedTypeName().
			_tmp_result = PairFrame.nil;
			env = env.adjoin((Frame) _tmp_result.getHead());
			return env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound) Compound.nil, null, globals);
		}
		
		public Flowable MatchTagForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NullKeyword)) != null)
				return FinishTagForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The keyword form must have no arguments; a non-empty remainder fails. Every Finish
		/// method for the nullary keyword forms below performs the same check.
		/// </summary>
		public Flowable FinishTagForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// A VoidKeyword form maps to VoidTypeName() in RunQueryBody.
		/// </summary>
		public Flowable MatchGuardForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidKeyword)) != null)
				return FinishGuardForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishGuardForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// An UlongKeyword form maps to LongTypeName() in RunQueryBody, like LongKeyword.
		/// </summary>
		public Flowable MatchSlotForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.UlongKeyword)) != null)
				return FinishSlotForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishSlotForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// A ByteKeyword form maps to ByteTypeName() in RunQueryBody.
		/// </summary>
		public Flowable MatchEntryForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ByteKeyword)) != null)
				return FinishEntryForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishEntryForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchItemForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.SingleKeyword)) != null)
				return FinishItemForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishItemForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// A DecimalKeyword form maps to DoubleTypeName() in RunQueryBody, like DoubleKeyword and
		/// NumberKeyword.
		/// </summary>
		public Flowable MatchKeyForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DecimalKeyword)) != null)
				return FinishKeyForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishKeyForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchValueForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.UintegerKeyword)) != null)
				return FinishValueForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishValueForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchTokenForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Uint32Keyword)) != null)
				return FinishTokenForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishTokenForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchMarkForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.IntegerKeyword)) != null)
				return FinishMarkForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishMarkForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// A CurrencyKeyword form maps to StringTypeName() in RunQueryBody.
		/// </summary>
		public Flowable MatchTagValueForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.CurrencyKeyword)) != null)
				return FinishTagValueForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishTagValueForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// A DateKeyword form maps to StringTypeName() in RunQueryBody.
		/// </summary>
		public Flowable MatchRouteForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DateKeyword)) != null)
				return FinishRouteForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishRouteForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchPathForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DoubleKeyword)) != null)
				return FinishPathForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishPathForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchEdgeForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.LongKeyword)) != null)
				return FinishEdgeForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishEdgeForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// An ObjectKeyword form maps to UnresolvedTypeName() in RunQueryBody, as do the
		/// VariantKeyword, EmptyKeyword, NothingKeyword and NullKeyword forms.
		/// </summary>
		public Flowable MatchNodeForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectKeyword)) != null)
				return FinishNodeForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishNodeForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchTraceForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NothingKeyword)) != null)
				return FinishTraceForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishTraceForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchRecordForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EmptyKeyword)) != null)
				return FinishRecordForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishRecordForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchResultForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantKeyword)) != null)
				return FinishResultForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishResultForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchLabelForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BooleanKeyword)) != null)
				return FinishLabelForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishLabelForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Defines TAtom anew as IdTypeName(NAtom). It then calls SetContextClassification through
		/// MUtils.the_sexecuting on that value with TypeName as the argument, and returns the new
		/// TAtom. The definition must come first because the following calls look TAtom up.
		/// </summary>
		public Flowable BindQueryVariables(Environment env, Evaluator.Globals globals)
		{
			((Sexp) env.defineVariable(TyperSymbols.TAtom, env.lookupVariable(TyperSymbols.IdTypeName).apply(env.lookupVariable(TyperSymbols.NAtom).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			// The result of this call is forced and then dropped; only the TAtom looked up next is
			// returned.
			Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.SetContextClassification, env.lookupVariable(TyperSymbols.TAtom)).apply(env.lookupVariable(TyperSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.TAtom);
		}
		
		public Flowable MatchScopeForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.TypeKeyword)) != null)
				return BindScopeFrame(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Requires exactly one argument, bound to NAtom. TypeKeyword() and TypeKeyword(a, b) fail
		/// and fall through to later patterns.
		/// </summary>
		public Flowable BindScopeFrame(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.NAtom, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchBlockForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NumberKeyword)) != null)
				return FinishBlockForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishBlockForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchFrameForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.StringKeyword)) != null)
				return FinishFrameForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishFrameForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchSeedForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null)
				return FinishSeedForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Needs at least one argument. The first is matched by InterleaveStage, and for each
		/// resulting frame label 6 binds the remaining arguments to SAtom through MatchStageForm.
		/// Example: ClassKeyword(IdMarker(n), a, b) gives Name = n and SAtom = (a, b).
		/// </summary>
		public Flowable FinishSeedForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil)
				return InterleaveStage(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, exp.cdr, env, globals));
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchStageForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => BindStageSegment(exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Binds SAtom to the arguments after the first; iseg is not read.
		/// </summary>
		public Flowable BindStageSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		/// <summary>
		/// IdMarker(x) is tried first and TypeMarker(x) second, through label 5. Both bind x to
		/// Name, so a form matching either produces the same bindings.
		/// </summary>
		public Flowable InterleaveStage(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Frame orig = cframe;
			Flowable _tmp_result = null;
			_tmp_result = MatchPhaseHead(exp, cframe, env, globals);
			return _tmp_result.interleave(new GenericPromise(this, 5, exp, orig, env, globals));
		}
		
		public Flowable DispatchStage(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals) => MatchPhaseForm(exp, cframe, env, globals);

		public Flowable MatchPhaseForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.TypeMarker)) != null)
				return FinishPhaseForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishPhaseForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			// TypeMarker must carry exactly one argument, bound to Name.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchPhaseHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.IdMarker)) != null)
				return FinishPhaseHead(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishPhaseHead(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			// IdMarker must carry exactly one argument, bound to Name.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches the BangKeyword head, then label 4 adds a binding of VAtom to the whole original
		/// expression, so the frame holds both S1 (the arguments) and the complete form.
		/// </summary>
		public Flowable MatchChainForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			_tmp_result = MatchChainHead(exp, cframe, env, globals);
			return _tmp_result.flatmap(new GenericInternalFunction(this, 4, exp, env, globals));
		}
		
		public Flowable BindChainFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp));
			return cframe;
		}
		
		public Flowable MatchChainHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BangKeyword)) != null)
				return MatchChainTail(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchChainTail(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => BindChainSegment(exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Binds S1 to all arguments of the BangKeyword form, which may be empty; iseg is not read.
		/// </summary>
		public Flowable BindChainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.S1, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		/// <summary>
		/// Defines NewComposedType = AdjustStrength(RAtom), then CompType =
		/// GetAstType(ResolveMultiType(the_sexecuting(GivenArgs, NewComposedType))). The second
		/// definition reads the first, so the two cannot be swapped; both are forced before
		/// CompType is returned.
		/// </summary>
		public Flowable BindChainResult(Environment env, Evaluator.Globals globals)
		{
			((Sexp) env.defineVariable(TyperSymbols.NewComposedType, env.lookupVariable(TyperSymbols.AdjustStrength).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(TyperSymbols.CompType, env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.ResolveMultiType).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.GivenArgs, env.lookupVariable(TyperSymbols.NewComposedType)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.CompType);
		}
		
		/// <summary>
		/// Matches a PlusKeyword form with any arguments into SAtom, then label 3 binds RAtom to
		/// the whole form for BindChainResult.
		/// </summary>
		public Flowable MatchBatchForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			_tmp_result = MatchBatchHead(exp, cframe, env, globals);
			return _tmp_result.flatmap(new GenericInternalFunction(this, 3, exp, env, globals));
		}
		
		public Flowable BindBatchFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom, exp));
			return cframe;
		}
		
		public Flowable MatchBatchHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.PlusKeyword)) != null)
				return MatchBatchTail(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchBatchTail(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals) => BindBatchSegment(exp, exp, cframe, env, globals);
		
		public Flowable BindBatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		/// <summary>
		/// InstanceType is GetAstType(ClassSymbol). IsLastTypeInstance is overwritten with TRUE or
		/// FALSE from the IsConcrete check on ClassSymbol (labels 826/825), and the VarDim step of
		/// RunBodyQuery later reads this flag.
		/// </summary>
		public Flowable BindBatchResult(Environment env, Evaluator.Globals globals)
		{
			((Sexp) env.defineVariable(TyperSymbols.InstanceType, env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.ClassSymbol).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			env.setVariable(TyperSymbols.IsLastTypeInstance, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.IsConcrete, env.lookupVariable(TyperSymbols.ClassSymbol)).flatmap(new ifinternalfunction(826, 825, this, env, globals))).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.InstanceType);
		}
		
		public Flowable MatchGroupForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null)
				return FinishGroupForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The first argument goes to ClassSymbol and the rest to SAtom. InstanceKeyword() with no
		/// arguments fails.
		/// </summary>
		public Flowable FinishGroupForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.ClassSymbol, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindGroupSegment(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindGroupSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Evaluator.Globals globals) => cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom(exp, (Compound) Compound.nil)));
		
		public Flowable MatchGroupHead(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RestKeyword)) != null)
				return FinishGroupHead(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Requires exactly two arguments: the first is bound to EAtom and the second to DAtom.
		/// </summary>
		public Flowable FinishGroupHead(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.EAtom, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches ArrayKeyword with one argument (AAtom), then label 2 adds Arr bound to the whole
		/// form.
		/// </summary>
		public Flowable DispatchGoal(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			_tmp_result = MatchSeqForm(exp, cframe, env, globals);
			return _tmp_result.flatmap(new GenericInternalFunction(this, 2, exp, env, globals));
		}
		
		public Flowable BindGroupFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.Arr, exp));
			return cframe;
		}
		
		public Flowable MatchSeqForm(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayKeyword)) != null)
				return FinishSeqForm(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishSeqForm(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			// ArrayKeyword must carry exactly one argument.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.AAtom, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the argument pattern of closure 0: exactly one argument, a BangKeyword form with
		/// exactly one argument (XAtom); label 0 then binds RAtom to that whole form.
		/// BangKeyword(a, b) fails here, although MatchChainForm in closure 1 accepts it.
		/// </summary>
		public Flowable MatchBranchForm(Compound exp, Environment env, Evaluator.Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchBranchBody(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchBranchBody(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			_tmp_result = MatchBranchArgs(exp, cframe, env, globals);
			return _tmp_result.flatmap(new GenericInternalFunction(this, 0, exp, env, globals));
		}
		
		public Flowable BindBranchFrame(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom, exp));
			return cframe;
		}
		
		public Flowable MatchBranchArgs(Sexp exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BangKeyword)) != null)
				return FinishBranchArgs(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable FinishBranchArgs(Compound exp, Frame cframe, Environment env, Evaluator.Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// This is the body of closure 0. It applies the_sexecuting(Deref, RAtom) to no arguments
		/// and passes the result to DeepDeref.
		/// </summary>
		public Flowable RunBranchQuery(Environment env, Evaluator.Globals globals) => env.lookupVariable(TyperSymbols.DeepDeref).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Deref, env.lookupVariable(TyperSymbols.RAtom)).apply((Compound) Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
	
		/// <summary>
		/// Dispatches GenericInternalFunction and GenericPromise continuations. For flatmap labels,
		/// arg is the frame from the previous step and state holds the values captured at
		/// construction, in order. For the promise labels 5, 7, 9, 15, 21, 22 and 23, the frame
		/// comes from state[1] and arg is not read. Labels 8, 10 and 11 receive a condition value
		/// instead of a frame.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable _tmp_result = null;
			switch (label)
			{
				case 0: 
				{
					_tmp_result = BindBranchFrame((Sexp) state[0], (Frame) arg, (Environment) state[1], (Evaluator.Globals) state[2]);
					break;
				}
				
				case 1: 
				{
					// Labels 1 and 12 are the CallXOperator paths of closures 0 and 2. Each frame
					// from the match is adjoined to the closure's env field and stored in the
					// static InternalFunction.addjoinresult, which is read at once as the body's
					// environment.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					_tmp_result = RunBranchQuery(InternalFunction.addjoinresult, (Evaluator.Globals) state[0]);
					break;
				}
				
				case 2: 
				{
					_tmp_result = BindGroupFrame((Sexp) state[0], (Frame) arg, (Environment) state[1], (Evaluator.Globals) state[2]);
					break;
				}
				
				case 3: 
				{
					_tmp_result = BindBatchFrame((Sexp) state[0], (Frame) arg, (Environment) state[1], (Evaluator.Globals) state[2]);
					break;
				}
				
				case 4: 
				{
					_tmp_result = BindChainFrame((Sexp) state[0], (Frame) arg, (Environment) state[1], (Evaluator.Globals) state[2]);
					break;
				}
				
				case 5: 
				{
					// Label 5 is the deferred TypeMarker alternative of InterleaveStage, using the
					// expression and frame saved in state.
					_tmp_result = DispatchStage((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 6: 
				{
					_tmp_result = MatchStageForm((Compound) state[0], (Frame) arg, (Environment) state[1], (Evaluator.Globals) state[2]);
					break;
				}
				
				case 7: 
				{
					_tmp_result = MatchBranchAltFunctor((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 8: 
				{
					// Labels 8, 10 and 11 carry the condition value along the or chain that starts
					// in the Msgs definition of RunBodyQuery.
					_tmp_result = ReduceConditionSimple(arg, (Environment) state[0], (Evaluator.Globals) state[1]);
					break;
				}
				
				case 9: 
				{
					_tmp_result = MatchBranchFunctor((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 10: 
				{
					_tmp_result = ReduceConditionAlt(arg, (Environment) state[0], (Evaluator.Globals) state[1]);
					break;
				}
				
				case 11: 
				{
					_tmp_result = ReduceCondition(arg, (Environment) state[0], (Evaluator.Globals) state[1]);
					break;
				}
				
				case 12: 
				{
					// Follows the same pattern as label 1 but runs RunBodyQuery for closure 2.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					_tmp_result = RunBodyQuery(InternalFunction.addjoinresult, (Evaluator.Globals) state[0]);
					break;
				}
				
				case 13: 
				{
					_tmp_result = MatchCallLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 14: 
				{
					_tmp_result = MatchStepLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 15: 
				{
					_tmp_result = DispatchMatch((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 16: 
				{
					// Labels 13 to 20 and 24 resume a list scan from the saved position, with arg
					// as the frame produced for the element just consumed.
					_tmp_result = MatchOrderedSegments((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 17: 
				{
					_tmp_result = MatchPatternLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 18: 
				{
					_tmp_result = MatchHeadLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 19: 
				{
					_tmp_result = MatchTailLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 20: 
				{
					_tmp_result = MatchArgsLoop((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 21: 
				{
					_tmp_result = MatchAlternative((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
				case 22: 
				{
					// Label 22 tries VbObjectMarker and defers label 21, VbAttributeMarker, again
					// from the saved frame.
					_tmp_result = MatchBoundary((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]).interleave(new GenericPromise(this, 21, (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]));
					break;
				}
				
				case 23: 
				{
					// Label 23 is the first deferred step of MatchInterleaved. It tries
					// VbPropMarker and interleaves it with the promise for label 22, so the four
					// marker alternatives are explored in turn.
					_tmp_result = MatchDeferred((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]).interleave(new GenericPromise(this, 22, (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Evaluator.Globals) state[3]));
					break;
				}
				
				case 24: 
				{
					_tmp_result = MatchSegmentSequence((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Evaluator.Globals) state[3]);
					break;
				}
				
			}
			return _tmp_result;
		}
		
		/// <summary>
		/// Selects which argument pattern and body apply runs: 3, 2, 1 or 0. The constructor sets
		/// it once.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// env goes to the ClosureAtom base class and is the environment every match frame is
		/// adjoined to in apply and call.
		/// </summary>
		public QueryClosure2(int cid, Environment env, Evaluator.Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		
		/**
		 * Applies this closure.
		 * Takes the arguments, binds the evaluator to compute.
		 */
		public override Flowable apply(Compound args, Flowable exp, Evaluator.Globals globals)
		{
			Flowable _tmp_result = null;
			Flowable _match = null;
			// Each case matches args against its closure's pattern; on success, the first frame is
			// adjoined to this.env and the body runs. When exp is CallXOperator, closures 0 and 2
			// instead flatmap the whole match stream, so the body runs once per frame. Closures 1
			// and 3 always use only the first frame.
			switch (this.closureid)
			{
				case 3: 
				{
					// Closure 3 takes two arguments, Vars and CAtom, then runs SolveGoal.
					if ((_match = MakeBinaryFrame(args, this.env, globals)) != KStream.theEmptyStream)
						_tmp_result = SolveGoal(this.env.adjoin((Frame) _match.getHead()), globals);
					break;
				}
				
				case 2: 
				{
					// Closure 2 takes one EPair(v, t) argument, then runs RunBodyQuery.
					if ((_match = MatchSingleArg(args, this.env, globals)) != KStream.theEmptyStream)
						if (exp != TyperSymbols.CallXOperator)
							_tmp_result = RunBodyQuery(this.env.adjoin((Frame) _match.getHead()), globals);
						else
							_tmp_result = _match.flatmap(new GenericInternalFunction(this, 12, globals));
					break;
				}
				
				case 1: 
				{
					// Closure 1 takes one type expression, then runs InitQueryState.
					if ((_match = MatchSingleDefine(args, this.env, globals)) != KStream.theEmptyStream)
						_tmp_result = InitQueryState(this.env.adjoin((Frame) _match.getHead()), globals);
					break;
				}
				
				case 0: 
				{
					// Closure 0 takes one single-argument BangKeyword form, then runs
					// RunBranchQuery.
					if ((_match = MatchBranchForm(args, this.env, globals)) != KStream.theEmptyStream)
						if (exp != TyperSymbols.CallXOperator)
							_tmp_result = RunBranchQuery(this.env.adjoin((Frame) _match.getHead()), globals);
						else
							_tmp_result = _match.flatmap(new GenericInternalFunction(this, 1, globals));
					break;
				}
				
			}

			// This block is reached when the case's pattern failed. Under CallXOperator, the
			// failure becomes the empty stream; a SymbolAtom exp is returned as the answer; any
			// other exp throws OutOfTheLanguageException. With a closureid outside 0 to 3, _match
			// stays null, this block is skipped, and null is returned.
			if (_match == KStream.theEmptyStream)
			{
				if (exp == TyperSymbols.CallXOperator)
					_tmp_result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					_tmp_result = exp; //An atom could have the answer for the application
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			return _tmp_result;
		}
	}
}
