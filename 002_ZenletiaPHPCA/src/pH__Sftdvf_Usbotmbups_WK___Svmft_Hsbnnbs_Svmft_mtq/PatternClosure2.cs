/*
 * Implements five rewrite closures over parsed expression lists, and the id given to the
 * constructor picks which one runs. Each closure matches its argument list against a pattern and,
 * on success, builds a replacement from the variables the match bound. Matching returns Flowable
 * streams of Frames: KStream.theEmptyStream means no match, and a Frame returned directly is the
 * result of a single match. Alternatives and longer prefix segments are produced lazily through
 * GenericPromise objects, and follow-on steps through GenericInternalFunction objects. Both kinds
 * call back into this object with a numeric label, which call maps to the next method, and
 * ifmethod does the same for conditional steps. apply runs a closure either for every match or for
 * the first match only, depending on whether exp is CallXOperator.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
	/// <summary>
	/// One closure value. closureid picks which of the five rule bodies apply runs, and the env
	/// kept by the base class is the environment that the builders and continuations adjoin match
	/// frames onto.
	/// </summary>
	[System.Serializable]
	public class PatternClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Continuation for ifinternalfunction steps. Labels 2415 and 2416 are the pair created in
		/// TestMatchResult, and 2413 and 2414 are the pair created in case 2416, so the outcome of
		/// VerifyMatch decides whether MatchRuleEntry runs at all. Each label yields the TRUE or
		/// FALSE constant itself. CheckMatchResult compares with FALSE by identity, so these
		/// constants must be returned as they are and not rebuilt. An unknown label returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				
				case 2415: 
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				
				
				case 2416: 
					// MatchRuleEntry runs on the same env, and its constant goes through a second
					// ifinternalfunction whose two labels, 2414 and 2413, give FALSE and TRUE
					// respectively.
					result = MatchRuleEntry(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2414, 2413, this, env, globals));
					break;
				
				
				case 2413: 
					result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				
				
				case 2414: 
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				
				}
			return result;
		}
		/// <summary>
		/// Entry matcher for closure 3. The argument list must hold exactly one element, and that
		/// element must be a SegmentAtom. Its list is then split into a prefix (Section0), a run of
		/// comment nodes (Comms), one declaration (Decl) and the remainder (Section1). Matching
		/// starts from the empty PairFrame.nil, so every binding the builder later reads comes from
		/// this match. Zero arguments, or two or more, give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOneArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchSegmentItem(exp.car, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// A single argument that is not a SegmentAtom fails here, so closure 3 only applies
			// when its one argument is a SegmentAtom.
			if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
				return MatchSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp).segmentValue(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Starts the prefix search with the whole list as both the current position and the
		/// segment start, so the first Section0 tried is empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchSegmentSequence(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Enumerates the splits of the list into Section0 and a tail whose first element begins
		/// the rest of the pattern. charget is bound as Section0 before the loop, and the loop step
		/// moves exp and charget's end together, so failed attempts grow the same segment in place.
		/// On the first success the method returns at once, so frames in the result keep the
		/// segment as it was at that point. Longer splits come lazily through promise 19. Example:
		/// for [x, c, d] with x not a comment node, x fails with Section0 = [], c is tried with
		/// Section0 = [x], and later promise 19 tries d with Section0 = [x, c].
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Frame before Section0 is added, captured by promise 19 so each retry binds its own
			// fresh Section0 segment onto it.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame initframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom charget = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section0, charget));
			for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, charget.setEnd(exp))
			{
				if ((result = MatchFirstElement(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 19, new object[]{exp, iseg, initframe, env, globals}));
				
			}
			// Reached only when every start position failed. MatchFirstElement on the empty list
			// returns the empty stream, so a split where Section0 takes the whole list never
			// matches.
			return MatchFirstElement(exp, cframe, env, globals);
		}
		/// <summary>
		/// The element right after Section0 must be a comment node with exactly one argument
		/// (MatchTailFunctor). Each resulting frame is passed by label 18 to MatchSequenceTail with
		/// the following elements, and with exp itself as the start of the Comms segment. As a
		/// result, the comment node just matched is the first member of Comms.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchPatternElement(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 18, new object[]{exp.cdr, exp, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Extends Comms over the following one-argument comment nodes, then hands the first
		/// element that is not one to MatchRemainingElements. Comms is a SegmentAtom from iseg to
		/// exp whose end the loop step moves, so in [c1, c2, d] it covers [c1] after entry and [c1,
		/// c2] once c2 has matched. There is no backtracking to shorter runs: a following
		/// one-argument comment node is always taken into Comms and is never offered as Decl.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame initframe = cframe;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom charget = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Comms, charget));
			for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; charget.setEnd(exp))
			{
				// Each candidate is tested against initframe rather than cframe, so the frame
				// carried forward does not gain a second Comms binding. On success
				// MatchSingleFunctor returns the frame it was given unchanged.
				if ((result = MatchPattern(exp.car, initframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// One result just advances the loop. Several results are each continued by
					// label 17, which re-enters this method at the new position with that frame
					// and the same Comms start.
					if (result.isSingletonStream())
						initframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead();
					else
						
						return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 17, new object[]{exp, iseg, env, globals}));
				}
				else
					
					return MatchRemainingElements(exp, cframe, env, globals);
			}
			// Reached when the list ends inside the comment run. MatchRemainingElements on the
			// empty list gives the empty stream, so a declaration must follow the comments.
			return MatchRemainingElements(exp, cframe, env, globals);
		}		
		/// <summary>
		/// Test used for each later member of the Comms run: a comment node with exactly one
		/// argument, adding no binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchSingleFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// Test for the first member of Comms. It applies the same check as MatchPattern through a
		/// separate chain of methods.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchTailFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// The current element must pass one of the Decl alternatives. Each resulting frame is
		/// passed by label 16 to MatchGroup, which binds everything after that element as Section1.
		/// An empty list means there is no declaration and gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainingElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchAlternative(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 16, new object[]{exp.cdr, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Section1 takes the whole remainder, even when it is empty, so Decl may be the last
		/// element of the segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// iseg is not used here. The segment runs from exp to the end of the list, marked by
		/// Compound.nil, and the frame is returned as the single result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section1, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Collects every frame from the ordered alternatives and, through label 15, binds the
		/// element itself as Decl in each one. Decl is therefore always the whole matched
		/// expression, never a part of it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternative(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			result = MatchOrdered(exp, cframe, env, globals);
			return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 15, new object[]{exp, env, globals}));
		}
		/// <summary>
		/// Adds Decl and returns the frame as a single-match result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingle(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Decl, exp));
			return cframe;
		}
		/// <summary>
		/// Tries three alternatives for Decl in this order. First comes the VjBodyDecl type check
		/// here, then a VjClassDecl type check through promise 14, then the CallNode form through
		/// promise 13. interleave pulls the later alternatives only when they are needed. An
		/// element that passes several checks yields one frame per passing check.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOrdered(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame initframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			result = MatchAtomType(exp, cframe, env, globals);
			return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 14, new object[]{exp, initframe, env, globals}));
		}
		/// <summary>
		/// Third Decl alternative, reached through promise 13.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return MatchFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// Second Decl alternative. AMHelper.isType makes the type test against the environment,
		/// and on success the frame passes through unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (! Zenletia.Kablok.Runtime.matcher.AMHelper.isType(CommonSymbols.VjClassDecl, exp, env, globals))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
				return cframe;
		}
		/// <summary>
		/// First Decl alternative, the VjBodyDecl type test. It adds no binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAtomType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (! Zenletia.Kablok.Runtime.matcher.AMHelper.isType(CommonSymbols.VjBodyDecl, exp, env, globals))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
				return cframe;
		}
		/// <summary>
		/// wfeFunctorCheckExpression gives null when exp is not a CallNode form, and the compound
		/// otherwise. That result replaces exp before the cast, so the cast to Compound only runs
		/// once the check has passed. Its cdr, the argument list, is matched next.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CallNode)) != null)
				return MatchFunctorArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The first call argument must be an IdNode form holding only PhpSymbolTable.z137519, and
		/// through label 12 the remaining arguments are bound as P. A call with no arguments fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchFunctorHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 12, new object[]{exp.cdr, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}		
		/// <summary>
		/// Hands the remaining call arguments to BindFunctorGroup with exp as both the position and
		/// the segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindFunctorGroup(exp, exp, cframe, env, globals);			
		}
		/// <summary>
		/// P covers exp to the end of the list, and iseg is unused. When the IdNode was the only
		/// argument, P is an empty segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFunctorGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.P, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Passes the IdNode's argument list to MatchSingleEllipsis. Any other form gives the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.IdNode)) != null)
				return MatchSingleEllipsis(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly one argument equal, by equalp, to PhpSymbolTable.z137519. No binding is
		/// added.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleEllipsis(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(PhpSymbolTable.z137519))
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Comment-node test for the Comms run. The argument list is checked by
		/// MatchSingleArguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentNode)) != null)
				return MatchSingleArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Exactly one argument is required, and its value is not bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Comment-node test for the first member of Comms. The argument list is checked by
		/// MatchTailArguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentNode)) != null)
				return MatchTailArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Exactly one argument is required, and its value is not bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Result builder for closure 3, run in an environment that holds the match's bindings. It
		/// builds the list Section0 ++ M ++ [Decl] ++ Section1, where M is the MapSegment binding
		/// applied to a new closure 4 over this environment and the Comms segment. It then applies
		/// Segment to that list, and CommentsDeclProcess to a one-element list of the result.
		/// Example: with Section0 = [x], Comms = [c1, c2], Decl = d and Section1 = [e], Segment
		/// receives [x, M..., d, e].
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AssembleMatchedList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return env.lookupVariable(CommonSymbols.CommentsDeclProcess).apply(env.lookupVariable(CommonSymbols.Segment).apply(env.lookupVariable(CommonSymbols.Section0).crossAppend(env.lookupVariable(CommonSymbols.MapSegment).apply((new PatternClosure2(4, env, globals)).crossCons((env.lookupVariable(CommonSymbols.Comms).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossAppend(env.lookupVariable(CommonSymbols.Decl).crossCons((env.lookupVariable(CommonSymbols.Section1).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		}
		/// <summary>
		/// Entry matcher for closure 4. It takes exactly one argument, which must be a comment node
		/// with exactly one argument, and binds that inner argument as Comment in a fresh frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchSingleTerm(exp.car, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// A comment-node form passes its argument list on to BindSingleTerm; anything else fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentNode)) != null)
				return BindSingleTerm(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the comment node's only argument as Comment. Zero arguments, or several, give the
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Comment, exp.car));
				return cframe;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Builder for closure 4. It applies the CommentDeclNode binding to the one-element list
		/// (Comment), so a matched comment node with argument t is rebuilt as that binding applied
		/// to (t).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnBoundTerm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return env.lookupVariable(CommonSymbols.CommentDeclNode).apply(env.lookupVariable(CommonSymbols.Comment).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		}
		/// <summary>
		/// Entry matcher for closure 2. It takes one SegmentAtom argument and splits its list into
		/// Section0, one element bound as CSymbol that must pass CheckMatchResult, a Decl that must
		/// pass the term alternatives, and Section1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSingleSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchSegmentTerm(exp.car, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// A single argument that is not a SegmentAtom fails, so closure 2 only applies to a
		/// SegmentAtom.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
				return MatchSegmentValues(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp).segmentValue(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Starts the prefix search with the whole list as both position and segment start, so the
		/// first Section0 tried is empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentValues(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return MatchSegmentList(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Same prefix enumeration as MatchSegmentSequence, with MatchSegmentItems as the test
		/// after Section0 and promise 9 for the longer prefixes. The loop returns on the first
		/// success, so the bound segment is no longer moved after that.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame initframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom charget = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section0, charget));
			for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, charget.setEnd(exp))
			{
				if ((result = MatchSegmentItems(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 9, new object[]{exp, iseg, initframe, env, globals}));
				
			}
			// Only reached after every position failed. MatchSegmentItems on the empty list
			// returns the empty stream.
			return MatchSegmentItems(exp, cframe, env, globals);
		}
		/// <summary>
		/// The element after Section0 is bound as CSymbol first and then tested by
		/// CheckMatchResult, which reads CSymbol back from an environment built on that frame. The
		/// binding must therefore come before the test. Frames that survive go by label 8 to
		/// MatchSegmentRest with the following elements.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckMatchResult(BindInputExpression(exp.car, cframe, env, globals), env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[]{exp.cdr, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The next element must pass MatchSegmentPattern, which binds it as Decl, and label 7 then
		/// binds all later elements as Section1. An empty remainder fails, so CSymbol can never be
		/// the last element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchSegmentPattern(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[]{exp.cdr, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}		
		/// <summary>
		/// Hands the elements after Decl to BindSegmentGroup with exp as both the position and the
		/// segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindSegmentGroup(exp, exp, cframe, env, globals);			
		}
		/// <summary>
		/// Section1 covers exp to the end of the list, and iseg is unused. An empty remainder gives
		/// an empty Section1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Section1, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Binds the element as Decl, through label 6, in every frame the three term alternatives
		/// produce.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			result = MatchTermPattern(exp, cframe, env, globals);
			return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[]{exp, env, globals}));
		}
		/// <summary>
		/// Adds Decl and returns the frame as a single-match result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Decl, exp));
			return cframe;
		}
		/// <summary>
		/// Offers the same three alternatives as MatchOrdered, in the same order. VjBodyDecl is
		/// tested here, VjClassDecl through promise 5, and the CallNode form through promise 4.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame initframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			result = RequireTermList(exp, cframe, env, globals);
			return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new object[]{exp, initframe, env, globals}));
		}
		/// <summary>
		/// Third term alternative, reached through promise 4.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermDispatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return MatchTermFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// Second term alternative, the VjClassDecl type test. On success the frame passes through
		/// unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTermAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (! Zenletia.Kablok.Runtime.matcher.AMHelper.isType(CommonSymbols.VjClassDecl, exp, env, globals))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
				return cframe;
		}
		/// <summary>
		/// First term alternative, the VjBodyDecl type test.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTermList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (! Zenletia.Kablok.Runtime.matcher.AMHelper.isType(CommonSymbols.VjBodyDecl, exp, env, globals))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
				return cframe;
		}
		/// <summary>
		/// Requires a CallNode form. Its argument list is matched by MatchTermArguments; any other
		/// form gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CallNode)) != null)
				return MatchTermArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The first call argument must be an IdNode form holding only PhpSymbolTable.z137519.
		/// Through label 3 the remaining arguments become P, and a call with no arguments fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchTermHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}		
		/// <summary>
		/// Hands the remaining call arguments to BindTermGroup with exp as both the position and
		/// the segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindTermGroup(exp, exp, cframe, env, globals);			
		}
		/// <summary>
		/// P covers exp to the end of the list and may be empty. iseg is unused.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTermGroup(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.P, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Passes the IdNode's argument list to MatchTermEnd. Any other form gives the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.IdNode)) != null)
				return MatchTermEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly one argument equal, by equalp, to PhpSymbolTable.z137519. No binding is
		/// added.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(PhpSymbolTable.z137519))
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Filters a candidate match through the guard TestMatchResult, which runs in env adjoined
		/// with the candidate frame so the guard can read CSymbol. An empty candidate stays empty.
		/// A single guard result passes the frame when it is anything but the FALSE constant, and
		/// drops it otherwise. A longer guard stream is mapped by label 2, which does the same for
		/// each value, so the frame is passed once for each non-FALSE value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else 
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
				res = TestMatchResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult), globals);
				if (res == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (res.isSingletonStream())
					if (res != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
						res = matchresult;
					else
						res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					
					res = res.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{matchresult}));
				return res;
			}
		}
		/// <summary>
		/// Guard for closure 2. VerifyMatch's outcome selects label 2416 or 2415 in ifmethod, and
		/// 2416 goes on to test MatchRuleEntry. See ifmethod for the constant each label yields.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestMatchResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return VerifyMatch(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2416, 2415, this, env, globals));
		}
		/// <summary>
		/// Binds the candidate element as CSymbol so the guard can look it up by name.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindInputExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.CSymbol, exp));
			return cframe;
		}
		/// <summary>
		/// Reads the head of the CSymbol binding and gives TRUE when it is a CommentBlockNode form,
		/// FALSE otherwise. That match runs in a fresh frame and the frame is dropped, so the
		/// Comments binding made by BindRuleArguments never reaches the builder.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable VerifyMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp objget = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.lookupVariable(CommonSymbols.CSymbol).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable lookobj = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((lookobj = MatchRuleHead(objget, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			else
			{
				lookobj = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
		/// <summary>
		/// A CommentBlockNode form passes its argument list to MatchRuleArguments; any other form
		/// gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.CommentBlockNode)) != null)
				return MatchRuleArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Hands the block's arguments to BindRuleArguments with exp as both the position and the
		/// segment start.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindRuleArguments(exp, exp, cframe, env, globals);			
		}
		/// <summary>
		/// Comments covers the whole argument list of the comment block, and iseg is unused.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRuleArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Comments, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Gives TRUE when the head of CSymbol passes the JlcaSpecialComment type test, and FALSE
		/// otherwise. Only the constant is used; no binding survives.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleEntry(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp objget = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.lookupVariable(CommonSymbols.CSymbol).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable lookobj = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((lookobj = MatchRuleExpression(objget, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			else
			{
				lookobj = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}		
		/// <summary>
		/// JlcaSpecialComment type test. On success the frame passes through unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (! Zenletia.Kablok.Runtime.matcher.AMHelper.isType(CommonSymbols.JlcaSpecialComment, expr, env, globals))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
				return cframe;
		}
		/// <summary>
		/// Builder for closure 2. It builds Section0 ++ [K, Decl] ++ Section1, where K is the
		/// CommentBlockDeclNode binding applied to the list that MUtils.the_sexecuting gives for
		/// the Comments symbol and the CSymbol value. It then wraps the list with Segment and
		/// CommentsDeclProcess as AssembleMatchedList does. The match frames hold no Comments
		/// binding, since VerifyMatch drops its frame, so the symbol and the CSymbol value are
		/// passed in instead. Example: with Section0 = [x], Decl = d and Section1 = [], Segment
		/// receives [x, K, d].
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRuleTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return env.lookupVariable(CommonSymbols.CommentsDeclProcess).apply(env.lookupVariable(CommonSymbols.Segment).apply(env.lookupVariable(CommonSymbols.Section0).crossAppend(env.lookupVariable(CommonSymbols.CommentBlockDeclNode).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(CommonSymbols.Comments, env.lookupVariable(CommonSymbols.CSymbol)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(CommonSymbols.Decl).crossCons((env.lookupVariable(CommonSymbols.Section1).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		}
		/// <summary>
		/// Entry matcher for closure 1. Any single argument is bound as S in a fresh frame, and
		/// zero or several arguments give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleRuleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.S, exp.car));
				return cframe;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Builder for closure 1. It returns the value bound to S unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupRuleResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return env.lookupVariable(CommonSymbols.S);
		}
		/// <summary>
		/// Entry matcher for closure 0. The first argument must be a BangNode form with exactly one
		/// argument, bound as A, and label 0 then requires exactly one more argument, bound as B.
		/// So (Bang(a), b) matches, while (Bang(a)) and (Bang(a), b, c) do not.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleArgumentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchRuleFunctor(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals}));
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly one element after the BangNode argument and binds it as B. An empty or
		/// longer remainder gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRuleFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.B, exp.car));
				return cframe;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires a BangNode form. Its argument list is matched by MatchRuleFunctorArguments; any
		/// other form gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BangNode)) != null)
				return MatchRuleFunctorArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The BangNode must have exactly one argument, which is bound as A.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.A, exp.car));
				return cframe;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Builder for closure 0. It applies the AssignNode binding to (A, B), then the BangNode
		/// binding to a one-element list of that result. With the names above, (Bang(a), b) yields
		/// Bang(Assign(a, b)), built from those two bindings.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRuleExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			return env.lookupVariable(CommonSymbols.BangNode).apply(env.lookupVariable(CommonSymbols.AssignNode).apply(env.lookupVariable(CommonSymbols.A).crossCons(env.lookupVariable(CommonSymbols.B).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		}
		/// <summary>
		/// Continuation dispatcher for the GenericInternalFunction and GenericPromise objects made
		/// in this class. label picks the step, state holds the values captured when the object was
		/// made, and arg is the stream element being continued, usually a Frame. Label numbers and
		/// the order of the state entries must match the creation sites exactly, because every cast
		/// here relies on them.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			int lbl = label;
			switch (lbl)
			{
				
				// From MatchRuleArgumentList: checks the arguments after the BangNode against the
				// frame that holds A.
				case 0: 
					result = BindRuleFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// From apply for closure 0 in CallXOperator mode. Each matching frame is adjoined
				// to the closure's env, stored in the static InternalFunction.addjoinresult and
				// read back at once, and the rewrite is built in that environment.
				case 1: 
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) arg.getHead());
					result = BuildRuleExpansion(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
					break;
				
				
				// From CheckMatchResult when the guard yields several values. Each non-FALSE value
				// passes the captured frame again, and FALSE ends this branch with the empty
				// stream.
				case 2: 
					if (arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
						result = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) state[0];
					else
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				
				
				// From MatchTermArguments: binds the call arguments after the IdNode as P.
				case 3: 
					result = MatchTermGroup(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// Promise from case 5: the third term alternative, the CallNode form.
				case 4: 
					result = MatchTermDispatch((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);
					break;
				
				
				// Promise from MatchTermPattern. It runs the second term alternative, VjClassDecl,
				// and chains promise 4 for the third, so all three stay lazy.
				case 5: 
					result = RequireTermAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]}));
					break;
				
				
				// From MatchSegmentPattern: binds the matched element as Decl.
				case 6: 
					result = BindTerm((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// From MatchSegmentRest: binds the elements after Decl as Section1.
				case 7: 
					result = MatchSegmentGroup(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// From MatchSegmentItems: continues after CSymbol with the next element.
				case 8: 
					result = MatchSegmentRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// Promise from MatchSegmentList. It restarts one element further on, so Section0
				// grows by one, from the frame saved before Section0 was bound.
				case 9: 
					result = MatchSegmentList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[4]));
					break;
				
				
				// From apply for closure 2 in CallXOperator mode. The frame is adjoined to env
				// through addjoinresult, and BuildRuleTemplate builds the result there.
				case 10: 
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) arg.getHead());
					result = BuildRuleTemplate(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
					break;
				
				
				// From apply for closure 4 in CallXOperator mode. The frame is adjoined to env,
				// and ReturnBoundTerm builds the result there.
				case 11: 
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) arg.getHead());
					result = ReturnBoundTerm(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
					break;
				
				
				// From MatchFunctorArguments: binds the call arguments after the IdNode as P.
				case 12: 
					result = MatchFunctorGroup(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// Promise from case 14: the third Decl alternative, the CallNode form.
				case 13: 
					result = MatchTypedItem((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);
					break;
				
				
				// Promise from MatchOrdered. It runs the second Decl alternative, VjClassDecl, and
				// chains promise 13 for the third.
				case 14: 
					result = MatchListType((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 13, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]}));
					break;
				
				
				// From MatchAlternative: binds the matched element as Decl.
				case 15: 
					result = BindSingle((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// From MatchRemainingElements: binds the elements after Decl as Section1.
				case 16: 
					result = MatchGroup(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				
				
				// From MatchSequenceTail when one comment-node test yields several frames. It
				// continues the Comms run at the next position with each frame.
				case 17: 
					result = MatchSequenceTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[3]));
					break;
				
				
				// From MatchFirstElement. state[1] is the list starting at the first comment node,
				// and it becomes the start of Comms.
				case 18: 
					result = MatchSequenceTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[3]));
					break;
				
				
				// Promise from MatchSegmentSequence. It restarts one element further on with the
				// frame saved before Section0 was bound.
				case 19: 
					result = MatchSegmentSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[4]));
					break;
				
				
				// From apply for closure 3 in CallXOperator mode. The frame is adjoined to env,
				// and AssembleMatchedList builds the result there.
				case 20: 
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) arg.getHead());
					result = AssembleMatchedList(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) state[0]));
					break;
				
				}
			return result;
		}


		/// <summary>
		/// Selects the rule body in apply, 0 to 4. It is set once, by the constructor.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// globals is not stored. The base class keeps env, which apply and the builders adjoin
		/// match frames onto.
		/// </summary>
		public PatternClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			this.closureid = cid;
		}
		
		/// <summary>
		/// Runs the rule chosen by closureid on args. On a match, when exp is not CallXOperator
		/// only the first frame is used and the rewrite is built at once. When exp is
		/// CallXOperator, each frame is rewritten lazily through its continuation label (1, 10, 11
		/// or 20), so every way the pattern matches yields a result. Closure 1 has no such branch
		/// and always uses the first frame.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable retval = null;
			
			
			
			// Result of the chosen entry matcher. The failure handling after the switch compares
			// it with the empty stream.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable restoid = null;
			
			switch (closureid)
			{
				
				// Closure 4 turns one comment node into the CommentDeclNode form.
				case 4: 
					if ((restoid = ExtractSingleTerm(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != CommonSymbols.CallXOperator)
							retval = ReturnBoundTerm(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) restoid.getHead()), globals);
						else
							retval = restoid.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[]{globals}));
					break;
				
				
				// Closure 3 rewrites a segment around a run of comment nodes followed by a
				// declaration.
				case 3: 
					if ((restoid = MatchOneArgument(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != CommonSymbols.CallXOperator)
							retval = AssembleMatchedList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) restoid.getHead()), globals);
						else
							retval = restoid.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 20, new object[]{globals}));
					break;
				
				
				// Closure 2 rewrites a segment around a guarded comment block followed by a
				// declaration.
				case 2: 
					if ((restoid = ExtractSingleSegment(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != CommonSymbols.CallXOperator)
							retval = BuildRuleTemplate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) restoid.getHead()), globals);
						else
							retval = restoid.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 10, new object[]{globals}));
					break;
				
				
				// Closure 1 returns its single argument.
				case 1: 
					if ((restoid = BindSingleRuleArgument(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						retval = LookupRuleResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) restoid.getHead()), globals);
					break;
				
				
				// Closure 0 rewrites (Bang(a), b) into a BangNode over an AssignNode.
				case 0: 
					if ((restoid = MatchRuleArgumentList(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != CommonSymbols.CallXOperator)
							retval = BuildRuleExpansion(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) restoid.getHead()), globals);
						else
							retval = restoid.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{globals}));
					break;
				
				}
			// When nothing matched, CallXOperator mode gives the empty stream, a SymbolAtom exp is
			// returned unchanged, and any other exp raises OutOfTheLanguageException. Example:
			// closure 1 called with two arguments and a SymbolAtom exp returns that symbol.
			if (restoid == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == CommonSymbols.CallXOperator)
					retval = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					retval = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			
			
			return retval;
		}
	}
}
