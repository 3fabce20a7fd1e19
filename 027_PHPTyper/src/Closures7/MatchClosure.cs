/*
 * Depending on the id given at construction, this closure scans an argument list for one or two
 * marked elements in order. It binds the segments around them as S, R and T, and in one variant
 * binds the element itself as X, then builds a rewritten value from those bindings. Each scan
 * yields a lazy stream of frames: it returns the first hit at once, and a promise resumes the scan
 * one element further on. apply runs the scan, adjoins a frame to the closure's environment and
 * evaluates the rewrite. call and ifmethod are the numbered continuations that flatmap, promises
 * and conditional continuations jump back into.
 */
namespace PHPTyper.Closures7
{
	[System.Serializable()]
	public class MatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the ifinternalfunction continuations built in the Expand* methods;
		/// each continuation names two labels here, and the one that runs gets the environment
		/// already extended with the match frame, so S, R, T and X resolve. Labels not listed
		/// return null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				// Non-empty rewrite for the pair variant (closureid 2). SimplyFlat receives S, a
				// fresh value from applying the NothingKeyword variable to no arguments, then R
				// and T. The EmptyKeyword element is left out, and the NothingKeyword element is
				// replaced by that fresh value. Example: S=(a), R=(b), T=(c) give SimplyFlat the
				// pieces (a), the fresh value, (b) and (c).
				case 359:
				{
					result = env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(env.lookupVariable(SymbolConstants.NothingKeyword).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolConstants.R).crossAppend(env.lookupVariable(SymbolConstants.T).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
					break;
				}
				// Reached when S, R and T are all empty, meaning the argument list held just the
				// two marked elements; Segment then receives a one-element list holding a fresh
				// NothingKeyword value.
				case 360:
				{
					result = env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.NothingKeyword).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				// FALSE arm of the S test: a non-empty S makes the combined emptiness test fail
				// without R or T being looked at.
				case 357:
				{
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				// S is empty, so R is tested next; its answer picks 356 or 355.
				case 358:
				{
					result = env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.R).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(356, 355, this, env, globals));
					break;
				}
				// R is not empty, so the combined test is FALSE.
				case 355:
				{
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				// S and R are empty, so the emptiness of T alone decides the combined test.
				case 356:
				{
					result = env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.T).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				// Same rewrite as 359, used by the list variant (closureid 1), where the
				// EmptyKeyword element comes before the NothingKeyword one; here too the
				// EmptyKeyword element is dropped and a fresh NothingKeyword value sits between S
				// and R.
				case 353:
				{
					result = env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(env.lookupVariable(SymbolConstants.NothingKeyword).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolConstants.R).crossAppend(env.lookupVariable(SymbolConstants.T).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
					break;
				}
				// Same as 360: reached only when the argument list was exactly the two marked
				// elements.
				case 354:
				{
					result = env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.NothingKeyword).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				// First test of ExpandRuleList failed because S is not empty.
				case 351:
				{
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				// S is empty; R is tested next, picking 350 or 349.
				case 352:
				{
					result = env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.R).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(350, 349, this, env, globals));
					break;
				}
				// R is not empty, so the combined test is FALSE.
				case 349:
				{
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				// S and R are empty; T's emptiness is the final answer.
				case 350:
				{
					result = env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.T).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				// Template variant (closureid 0) when S or T is non-empty: SimplyFlat gets S then
				// T, so the element bound to X is left out. Example: args (a x b) with x accepted
				// by the guard give S=(a), T=(b).
				case 347:
				{
					result = env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(env.lookupVariable(SymbolConstants.T).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				}
				// S and T both empty means X was the only argument, and Segment is applied to a
				// one-element list holding it.
				case 348:
				{
					result = env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.X).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				// S is not empty, so the rewrite falls to 347.
				case 345:
				{
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				// S is empty; whether T is empty decides between 348 and 347.
				case 346:
				{
					result = env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.T).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				// Unknown labels leave result null.
				default:
				{
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Entry scan for closureid 3: starts from the empty PairFrame, with the segment start and
		/// the scan position both at the head of the list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpression(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return MatchSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Finds the first position at or after exp whose element passes MatchHead, with S bound to
		/// the segment from iseg up to that element. iseg is passed through unchanged on every
		/// resume, so S starts at the list head and only its end moves. On a hit, the method
		/// returns those frames interleaved with a promise that runs call label 15 to restart one
		/// element later.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The frame as received, before S is bound; the promise gets this one, so a resumed
			// scan binds its own fresh S instead of stacking a second binding.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			// Segment from iseg to the current position; on a first call exp equals iseg, so a hit
			// on the very first element gives an empty S.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom cursor = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			// The binding holds the cursor object itself, which the loop below widens while
			// elements fail.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, cursor));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// Failure is the theEmptyStream singleton, so a reference comparison is the test.
				if((result = MatchHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					// The method returns at the first hit, so the cursor is not moved after frames
					// built on it are produced; later hits come from the promise, which carries
					// exp, iseg and aframe to call label 15.
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 15, new System.Object[]{exp, iseg, aframe, env, globals}));
				}
				// Step past a failing element and widen S by one: for (a b X c), after a and b
				// fail the cursor ends at X and S covers (a b).
				exp = exp.cdr;
				cursor.setEnd(exp);
			}
			// exp is nil here, so this yields theEmptyStream: no element in the list matched.
			return MatchHead(exp, cframe, env, globals);
		}

		/// <summary>
		/// Tests the element at exp; each frame it yields goes to call label 14 together with the
		/// rest of the list, where T is bound. An exhausted list yields the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return MatchFunctorOne(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 14, new System.Object[]{exp.cdr, env, globals}));
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Continuation target of label 14: binds T over everything after the matched element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindTailSegment(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// T is SegmentAtom(exp, nil), running to the end of the list; for (a b X c d) it covers (c
		/// d). The extended frame is returned as the single result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTailSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.T, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		
		/// <summary>
		/// The element matches when WfeHelper returns a non-null expression for the BottomKeyword
		/// check and the cdr of that compound is nil; anything else gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.BottomKeyword)) != null)
			{
				return RequireEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Accepts only an empty remainder and then returns the frame unchanged as the one result;
		/// any further item makes the element fail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Rewrite for closureid 3 and for call label 16: SimplyFlat is applied to S then T, so the
		/// BottomKeyword element is left out. Example: (a b X c d) gives S=(a b), T=(c d).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ConcatSegments(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(env.lookupVariable(SymbolConstants.T).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Entry scan for closureid 2: looks for a NothingKeyword element with S before it, then an
		/// EmptyKeyword element further on, with R between them and T after.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return MatchPairSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Outer scan of the pair variant, using the same cursor and backtracking scheme as
		/// MatchSegments; the promise resumes it through call label 12.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom cursor = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, cursor));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((result = MatchPairItem(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 12, new System.Object[]{exp, iseg, aframe, env, globals}));
				}
				exp = exp.cdr;
				cursor.setEnd(exp);
			}
			return MatchPairItem(exp, cframe, env, globals);
		}

		/// <summary>
		/// On a NothingKeyword hit, the frame that holds S continues through label 11 into the
		/// inner scan over the elements that follow.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return MatchBodyHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new System.Object[]{exp.cdr, env, globals}));
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// The inner scan starts at the element after the NothingKeyword one, so R begins there and
		/// both its start and its cursor point to that element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchGroupSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Inner scan binding R; its promise, label 10, restarts it one element later from the
		/// frame that holds S but not R. Together with the outer promise, each ordered pair of a
		/// NothingKeyword position and a later EmptyKeyword position can be produced.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom cursor = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			// R, not S, is bound here, so the outer S stays visible in the same frame.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.R, cursor));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((result = MatchGroupItem(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10, new System.Object[]{exp, iseg, aframe, env, globals}));
				}
				exp = exp.cdr;
				cursor.setEnd(exp);
			}
			return MatchGroupItem(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// On an EmptyKeyword hit, label 9 binds T over what follows it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return MatchGroupHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new System.Object[]{exp.cdr, env, globals}));
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Continuation target of label 9; the frame passed in already holds S and R.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindGroupRest(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// T runs from exp to the end of the list, giving a frame with S, R and T as the one
		/// result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGroupRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.T, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		
		/// <summary>
		/// EmptyKeyword check allowing no further items; same shape as MatchFunctorOne.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.EmptyKeyword)) != null)
			{
				return RequireGroupEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Empty remainder keeps the frame; anything else rejects the element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireGroupEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// NothingKeyword check for the first marked element of the pair variant.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBodyHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.NothingKeyword)) != null)
			{
				return RequireBodyEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Empty remainder keeps the frame; anything else rejects the element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireBodyEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Rewrite for closureid 2 and call label 13. The IsEmptySegment result for S feeds
		/// ifmethod 358/357, which tests R and then T, so the chain is non-FALSE only when all
		/// three segments are empty. That value then picks 360, where only the marked elements were
		/// given, or 359, which rebuilds from S, R and T. Example: args (N E) leave S, R and T
		/// empty and take 360.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRuleAlternatives(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.S).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(358, 357, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(360, 359, this, env, globals));
		}
		
		/// <summary>
		/// Entry scan for closureid 1: the mirror of MatchPairs, with the EmptyKeyword element
		/// first and the NothingKeyword element after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return MatchListSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Outer scan binding S; its promise resumes through call label 7 from the frame without S.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom cursor = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, cursor));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((result = MatchListItem(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new System.Object[]{exp, iseg, aframe, env, globals}));
				}
				exp = exp.cdr;
				cursor.setEnd(exp);
			}
			return MatchListItem(exp, cframe, env, globals);
		}

		/// <summary>
		/// An EmptyKeyword hit continues through label 6 into the scan for the NothingKeyword
		/// element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return MatchListHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new System.Object[]{exp.cdr, env, globals}));
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Continuation target of label 6: starts the inner scan right after the EmptyKeyword
		/// element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchListTailSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Inner scan binding R; its promise resumes through label 5 from the frame that holds S
		/// only.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListTailSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom cursor = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.R, cursor));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((result = MatchListTailItem(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new System.Object[]{exp, iseg, aframe, env, globals}));
				}
				exp = exp.cdr;
				cursor.setEnd(exp);
			}
			return MatchListTailItem(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// A NothingKeyword hit continues through label 4, which binds T.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListTailItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return MatchListRestHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new System.Object[]{exp.cdr, env, globals}));
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Continuation target of label 4; the frame passed in holds S and R.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindListTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindListRest(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// T covers the rest of the list after the NothingKeyword element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindListRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.T, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		
		/// <summary>
		/// NothingKeyword check for the second marked element of the list variant.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListRestHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.NothingKeyword)) != null)
			{
				return RequireListEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Empty remainder keeps the frame; anything else rejects the element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireListEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// EmptyKeyword check for the first marked element of the list variant.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.EmptyKeyword)) != null)
			{
				return RequireListHeadEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Empty remainder keeps the frame; anything else rejects the element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireListHeadEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Rewrite for closureid 1 and call label 8. It makes the same decision as
		/// ExpandRuleAlternatives through ifmethod labels 352/351, 350/349 and 354/353. In both
		/// variants the EmptyKeyword element is dropped and a fresh NothingKeyword value goes
		/// between S and R.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRuleList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.S).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(352, 351, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(354, 353, this, env, globals));
		}
		
		/// <summary>
		/// Entry scan for closureid 0: the marked element is any element for which the IsNullable
		/// guard gives a non-FALSE value; it is bound as X, with S before it and T after it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTemplate(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return MatchTemplateSegments(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Scan for the template variant; the promise resumes it through call label 2 from the
		/// frame without S.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTemplateSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom cursor = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S, cursor));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((result = MatchTemplateItem(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new System.Object[]{exp, iseg, aframe, env, globals}));
				}
				exp = exp.cdr;
				cursor.setEnd(exp);
			}
			return MatchTemplateItem(exp, cframe, env, globals);
		}

		/// <summary>
		/// BindMatchedSexp extends the frame with X without any test, so the guard in
		/// ApplyTemplateResult is what accepts or rejects the element; accepted frames go to label
		/// 1, which binds T.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTemplateItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return ApplyTemplateResult(BindMatchedSexp(exp.car, cframe, env, globals), env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new System.Object[]{exp.cdr, env, globals}));
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Continuation target of label 1; the frame holds S and X.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTemplateTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindTemplateRest(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// T covers everything after the element bound to X.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTemplateRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.T, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		
		/// <summary>
		/// Guard for the template scan: RunSubstitution is evaluated in the closure environment
		/// extended with the frame, and the frame is kept only for non-FALSE values. A singleton
		/// answer is decided at once. A longer stream is mapped through call label 0, giving one
		/// copy of the frame per non-FALSE value, so values (v, FALSE, w) give the frame twice.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTemplateResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
				// Adjoining the frame makes X resolve to the element under test.
				result = RunSubstitution(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matchresult), globals);
				if(result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
				{
					// A singleton answer is compared by reference with the FALSE singleton.
					if(result.isSingletonStream())
					{
						if(result != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
						{
							result = matchresult;
						}
						else
						{
							result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
						}
					}
					else
					{
						result = result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new System.Object[]{matchresult}));
					}
				}
				return result;
			}
		}
		
		/// <summary>
		/// Looks up X, hands it with IsNullable to MUtils.the_sexecuting, and applies what comes
		/// back to no arguments; the resulting stream is the guard's answer.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSubstitution(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.IsNullable, env.lookupVariable(SymbolConstants.X)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}

		/// <summary>
		/// Binds X to the element under test; this step cannot fail, so the returned frame is the
		/// single result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindMatchedSexp(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.X, exp));
			return cframe;
		}
		
		/// <summary>
		/// Rewrite for closureid 0 and call label 3. If S and T are both empty, label 348 runs: X
		/// was the whole list, and Segment receives it alone. Otherwise label 347 hands SimplyFlat
		/// S then T, and X is dropped.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTemplateRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.S).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(346, 345, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(348, 347, this, env, globals));
		}
		
		/// <summary>
		/// Numbered continuations reached from GenericInternalFunction and GenericPromise. For
		/// labels 1, 4, 6, 9, 11 and 14 arg is a frame from a scan. For 3, 8, 13 and 16 its head is
		/// cast to a frame, and for 0 it is a guard value. Resume labels 2, 5, 7, 10, 12 and 15
		/// ignore arg and restart a scan from the state array. Unlisted labels return null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				case 0:
				{
					// Multi-valued guard step of ApplyTemplateResult: keep the frame held in
					// state[0] unless this value is FALSE.
					if(arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
					{
						result = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
					}
					else
					{
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					}
					break;
				}
				case 1:
				{
					// state holds the list after X, env and globals; arg is the frame that already
					// binds S and X.
					result = MatchTemplateTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 2:
				{
					// Resume the template scan one element past the last hit, from the frame
					// without S, with the list start unchanged.
					result = MatchTemplateSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				}
				case 3:
				{
					// call has no environment parameter, so this uses the closure's own env field.
					// The adjoined environment passes through the shared static
					// InternalFunction.addjoinresult before the rewrite reads it.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
					result = ExpandTemplateRules(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
				case 4:
				{
					// Bind T after the NothingKeyword element of the list variant.
					result = BindListTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 5:
				{
					// Resume the inner list scan one element later, keeping the frame with S only.
					result = MatchListTailSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				}
				case 6:
				{
					// After an EmptyKeyword hit, start the scan for the NothingKeyword element.
					result = MatchListTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 7:
				{
					// Resume the outer list scan one element later.
					result = MatchListSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				}
				case 8:
				{
					// Per-frame rewrite for closureid 1 when apply was given CallXOperator.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
					result = ExpandRuleList(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
				case 9:
				{
					// Bind T after the EmptyKeyword element of the pair variant.
					result = MatchGroupTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 10:
				{
					// Resume the inner pair scan one element later, keeping the frame with S only.
					result = MatchGroupSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				}
				case 11:
				{
					// After a NothingKeyword hit, start the scan for the EmptyKeyword element.
					result = MatchPairTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 12:
				{
					// Resume the outer pair scan one element later.
					result = MatchPairSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				}
				case 13:
				{
					// Per-frame rewrite for closureid 2 when apply was given CallXOperator.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
					result = ExpandRuleAlternatives(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
				case 14:
				{
					// Bind T after the BottomKeyword element.
					result = BindTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 15:
				{
					// Resume the closureid 3 scan one element past the last hit.
					result = MatchSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
					break;
				}
				case 16:
				{
					// Per-frame rewrite for closureid 3 when apply was given CallXOperator.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
					result = ConcatSegments(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Picks the scan and rewrite that apply runs: 0 template, 1 list, 2 pair, 3 expression.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// env goes to the base closure, where apply and call read it; globals is not kept.
		/// </summary>
		public MatchClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Runs the selected scan over args. Unless exp is the CallXOperator symbol, only the first
		/// frame is used and the rewrite runs once. With CallXOperator, each frame is rewritten
		/// through a flatmap. When nothing matches, CallXOperator gets the empty stream, a symbol
		/// exp is returned as it is, and any other exp raises OutOfTheLanguageException.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null;
			switch (closureid)
			{
				case 3:
				{
					matched = MatchExpression(args, env, globals);
					if(matched != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						// Reference comparison with CallXOperator chooses between first match only
						// and all matches.
						if(exp != SymbolConstants.CallXOperator)
						{
							// The head frame is adjoined to the closure environment so S and T
							// resolve during the rewrite.
							result = ConcatSegments(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
						}
						else
						{
							// Label 16 rewrites each frame as the stream reaches it.
							result = matched.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 16, new System.Object[]{globals}));
						}
					}
					break;
				}
				case 2:
				{
					matched = MatchPairs(args, env, globals);
					if(matched != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						if(exp != SymbolConstants.CallXOperator)
						{
							result = ExpandRuleAlternatives(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
						}
						else
						{
							result = matched.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 13, new System.Object[]{globals}));
						}
					}
					break;
				}
				case 1:
				{
					matched = MatchListItems(args, env, globals);
					if(matched != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						if(exp != SymbolConstants.CallXOperator)
						{
							result = ExpandRuleList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
						}
						else
						{
							result = matched.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new System.Object[]{globals}));
						}
					}
					break;
				}
				case 0:
				{
					matched = MatchTemplate(args, env, globals);
					if(matched != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						if(exp != SymbolConstants.CallXOperator)
						{
							result = ExpandTemplateRules(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matched.getHead()), globals);
						}
						else
						{
							result = matched.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new System.Object[]{globals}));
						}
					}
					break;
				}
			}
			// Fallback for a scan that produced no frame at all.
			if(matched == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				if(exp == SymbolConstants.CallXOperator)
				{
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
				{
					// A symbol exp is handed back unchanged as the result.
					result = exp;
				}
				else
				{
					// Neither CallXOperator nor a symbol: the unmatched input cannot be handled
					// here.
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}
			return result;
		}
	}
}
