/*
 * Matches nested s-expression forms against fixed shapes and builds a rewritten form from the
 * pieces it captures. Each matcher takes a Frame of bindings and returns a Flowable: the Frame
 * itself for one success, the shared empty stream for failure, or a stream of frames when several
 * splits succeed. Segment matchers bind a symbol to a SegmentAtom that starts empty and whose end
 * is pushed forward in place as a loop consumes elements. At each split they try the rest of the
 * pattern, and further splits are deferred through this object's delayed-call interface.
 * BuildMatchResult and InitializeMatchState work on an Environment instead: each defines variables
 * and forces all solutions, in an order where later lookups read earlier definitions.
 */
namespace PHPTyper
{
	using System;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.evaluator;
	
	
	public partial class ClosureMatchAtom: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		
		/// <summary>
		/// Binds IsType to a segment that greedily absorbs leading elements passing MatchTypeCheck;
		/// there is no retry with a shorter segment. The first failing element must then equal
		/// VAtom's value. Example: for (a b X c) where a and b pass and X fails, IsType covers (a
		/// b), X is compared with VAtom, and (c) goes to ArraySize.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentPattern (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame prevcframe = cframe;
			// The segment begins at iseg and ends at exp; because setEnd mutates this same atom,
			// the binding added next always reflects how far the loop has got.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom memory = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			// addBinding yields a new frame; prevcframe keeps the frame without IsType, and that
			// is the frame the per-element type checks receive.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.IsType,memory));
			while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// The first element that fails the type check ends the segment, and the remainder
				// is handed to the literal match using the frame that carries IsType.
				if ((result = MatchTypeCheck(exp.car,prevcframe,env,globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A single-result check just advances the threaded frame; a multi-result check
					// hands the rest of the scan, with the already advanced list, to a
					// continuation run once for each result.
					if (result.isSingletonStream())
						prevcframe = result.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame;
					else
						return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this as Zenletia.Kablok.Runtime.utils.DelayedCallInterface,14,new object[]{exp,iseg,env,globals}));
				}
				else
					return MatchLiteralHead(exp,cframe,env,globals);
				// Extending the end after exp has advanced keeps the consumed element inside the
				// segment: after one step from (a b X c) the segment is (a).
				memory.setEnd(exp);
			}
			// Reached only when every element passed the type check; MatchLiteralHead then gets
			// nil and yields no solutions.
			return MatchLiteralHead(exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Succeeds only when AMHelper.isType holds for VbType, and then returns the unchanged
		/// frame as its single solution.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeCheck (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.VbType,exp,env,globals))
				return KStream.theEmptyStream;
			return cframe;
		}
		
		/// <summary>
		/// Requires a non-empty list whose head is equalp to the first value bound to VAtom; the
		/// whole tail after it is then captured.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralHead (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && cframe.getBinding(TyperSymbols.VAtom).firstValue().equalp(exp.car)))
				exp = exp.cdr;
			else
				return KStream.theEmptyStream;
			// Passing exp as both arguments makes the captured segment start right after the
			// matched head.
			return BindSegmentRest(exp,exp,cframe,env,globals);
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The segment reaches to nil, so ArraySize holds every remaining element, possibly
			// none; this step cannot fail.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ArraySize,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// A non-null result from the functor check is treated as a Compound whose cdr is the
		/// argument list; the form matches only if that list is empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorOperand (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.NewVarMarker)) != null)
				return MatchEndOfInput(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Succeeds only when no input remains, returning the frame unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfInput (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// After the RenamesToMarker functor check, the arguments go to MatchVariableTail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariableForm (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.RenamesToMarker)) != null)
				return MatchVariableTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// If SAtom is already bound, the arguments must reproduce that segment exactly; otherwise
		/// a new segment is collected and bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariableTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (cframe.getValue(TyperSymbols.SAtom) != null)
				return MatchBoundSegment2(exp,cframe,env,globals);
			return CollectSegmentMatches(exp,exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Binds SAtom to a growing segment and tests at each split whether nothing remains, so a
		/// successful match always binds the whole list. Example: for (x y), the tests at (x y) and
		/// (y) fail, the loop ends at nil with SAtom covering (x y), and the final test returns the
		/// frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSegmentMatches (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame prevcframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			// The segment starts empty and is widened in place after each advance, so the SAtom
			// binding sees every extension.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom memory = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SAtom,memory));
			while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if ((result = MatchEmptyRest(exp,cframe,env,globals)) != KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this as Zenletia.Kablok.Runtime.utils.DelayedCallInterface,13,new object[]{exp,iseg,prevcframe,env,globals}));
				}
				exp = exp.cdr;
				memory.setEnd(exp);
			}
			return MatchEmptyRest(exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Compares the input element by element against the segment already bound to SAtom, then
		/// requires the input to end there. Example: with SAtom bound to (x y), input (x y)
		/// succeeds, (x z) fails on the second element, and (x y z) fails on the leftover z.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBoundSegment2 (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound lookend = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound looks = null;
			// Only a SegmentAtom binding can be replayed; any other value is reported as an error
			// rather than a match failure.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp oldBinding = cframe.getBinding(TyperSymbols.SAtom).firstValue();
			if (oldBinding is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom memory = (oldBinding as Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom);
				lookend = memory.getEnd();
				looks = memory.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment"
				);
			// The loop stops when looks becomes the same object as the recorded end, so the end
			// must be a tail of the start list; a segment ending at nil is walked to its end.
			while (looks != lookend)
			{
				if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					// Input that runs out before the bound segment does is a failure, as is any
					// element that is not equalp to the stored one.
					if (!exp.car.equalp(looks.car))
						return KStream.theEmptyStream;
				}
				else
					return KStream.theEmptyStream;
				looks = looks.cdr;
				exp = exp.cdr;
			}
			// Leftover input after the replayed segment makes the whole match fail.
			return MatchTailEnd(exp,cframe,env,globals);
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailEnd (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Succeeds only on an empty remainder; CollectSegmentMatches calls it at each split.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches an EPair form and passes its arguments to the two-argument matcher.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.EPair)) != null)
				return MatchTwoArgumentForm(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Exactly two arguments are required: the first is bound to VAtom and the second to TAtom,
		/// so (EPair v t) binds v and t, and a one- or three-argument form yields nothing.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoArgumentForm (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.VAtom,exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TAtom,exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Defines IsDimDecl first, because the conditional steps below look it up; NewType is
		/// defined next from GetAstType applied to a one-element list of TAtom's value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildMatchResult (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(TyperSymbols.IsDimDecl,TestMatchSucceeds(env,globals)))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(TyperSymbols.NewType,env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)))).forceAllSolutions();
			// Run only for side effects: the two conditional functions are chained over IsDimDecl
			// and all their solutions forced, discarding the result.
			env.lookupVariable(TyperSymbols.IsDimDecl).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1164,1163,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1166,1165,this,env,globals)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(TyperSymbols.CorrectedDecl,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(TyperSymbols.IsDimDecl).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1174,1173,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1176,1175,this,env,globals))))))).forceAllSolutions();
			// Builds FAtom applied to (Name R), where R is ClassMarker applied to Prev's elements
			// followed by D and then Rest's elements, and D is DimListMarker applied to PrevDim's
			// elements, then CorrectedDecl, then RestDim's elements; this places CorrectedDecl
			// between PrevDim and RestDim.
			return env.lookupVariable(TyperSymbols.FAtom).apply(env.lookupVariable(TyperSymbols.Name).crossCons(env.lookupVariable(TyperSymbols.ClassMarker).apply(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.PrevDim).crossAppend(env.lookupVariable(TyperSymbols.CorrectedDecl).crossCons(env.lookupVariable(TyperSymbols.RestDim).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals).crossCons(env.lookupVariable(TyperSymbols.Rest).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
		}
		
		/// <summary>
		/// Defines IsNew and ArraySize, each from a separate call of Segment with an empty argument
		/// list, and returns what defining ArraySize yields.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitializeMatchState (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(TyperSymbols.IsNew,env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)))).forceAllSolutions();
			return env.defineVariable(TyperSymbols.ArraySize,env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals));
		}
		
		/// <summary>
		/// Matches the head of Decl's stream against the DimMarker form, starting from an empty
		/// frame, and reduces the outcome to TRUE or FALSE; the bindings the match produces are
		/// dropped.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestMatchSucceeds (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(TyperSymbols.Decl).getHead()
			;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame prevcframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((result = MatchTestFunctor(exp,prevcframe,env,globals)) != KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		
		/// <summary>
		/// Once the DimMarker functor check passes, the remaining steps always succeed, so this
		/// result depends on that check alone.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTestFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.DimMarker)) != null)
				return MatchTestArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTestArguments (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindSegmentArgument(exp,exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Binds SAtom to all the arguments, from exp to the end of the list; this step cannot
		/// fail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentArgument (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SAtom,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Starts from an empty frame, matches the first element with MatchTwoPartPattern, and runs
		/// a continuation over the remaining elements for each frame that produces; an empty list
		/// gives no solutions.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceItems (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyCframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchTwoPartPattern(exp.car,emptyCframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this as Zenletia.Kablok.Runtime.utils.DelayedCallInterface,11,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Accepts only a list of exactly one element and matches that element as a list
		/// expression.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchListExpression(exp.car,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// A non-null result from wfeCheckExpression is used as a Compound; otherwise there is no
		/// match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListExpression (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchTwoElementList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)),cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Expects exactly three elements: the first is bound to FAtom, the second to Name, and the
		/// third, which must be last, has to be a ClassMarker form. Example: (f n (ClassMarker
		/// ...)) matches, while (f n) and (f n c d) do not.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoElementList (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.FAtom,exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Name,exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// The check that the cdr is nil rejects extra trailing elements.
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchPairOperator(exp.car,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairOperator (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// After the ClassMarker functor check, its arguments are searched for a split into a
			// Prev prefix and a matched tail.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ClassMarker)) != null)
				return MatchOperatorArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);
			return KStream.theEmptyStream;
		}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOperatorArguments (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchInterleavedSegments(exp,exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Binds Prev to a prefix that grows from empty and tries MatchSequenceTail on the rest at
		/// each split. On the first success it interleaves those results with a deferred promise
		/// that captures the current position, the original list and the frame without Prev, so
		/// later splits are only explored on demand. Example: for (a b c) it tries Prev=() with
		/// tail (a b c) first.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchInterleavedSegments (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame prevcframe = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom memory = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Prev,memory));
			while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if ((result = MatchSequenceTail(exp,cframe,env,globals)) != KStream.theEmptyStream)
				{
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this as Zenletia.Kablok.Runtime.utils.DelayedCallInterface,10,new object[]{exp,iseg,prevcframe,env,globals}));
				}
				exp = exp.cdr;
				// Moving the end after advancing makes Prev cover every element skipped so far.
				memory.setEnd(exp);
			}
			// Reached when no split matched; the tail is then nil, which MatchSequenceTail
			// rejects, so Prev can never take every element.
			return MatchSequenceTail(exp,cframe,env,globals);
		}
		
		/// <summary>
		/// Needs at least one element: the head is matched with MatchSequenceExpression, and a
		/// continuation over the cdr is run for each frame that yields.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchSequenceExpression(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this as Zenletia.Kablok.Runtime.utils.DelayedCallInterface,9,new object[]{exp.cdr,env,globals}));
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Passes the same list as both the segment start and the current position to
		/// BindWholeSegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceEntry (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindWholeSegment(exp,exp,cframe,env,globals);
		}
	}
}
