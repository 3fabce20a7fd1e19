/*
 * Matches s-expression forms against a declaration pattern and returns a stream of binding frames,
 * where KStream.theEmptyStream means no match and a bare Frame serves as a one-result stream.
 * MatchEntry accepts a DimMarker form: a run of RenamesToMarker items, then an optional bare
 * WithEventsMarker form, an optional type and one string equal to the frame's VAtom value.
 * MatchFlatmapped starts from a DimArrayMarker form instead. Each step either fails or passes an
 * extended frame on, and when a step yields several frames the rest of the match is handed to a
 * numbered GenericInternalFunction or GenericPromise and merged with flatmap or interleave.
 */
namespace PHPTyper
{
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.persistence;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator.terminal;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.utils;
	using System;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	
	public partial class ClosureMatchAtom : ClosureAtom
	{
		/// <summary>
		/// Runs the interleaved match, then flatmaps every resulting frame through the function
		/// tagged 21, which receives the original expression, environment and globals but not the
		/// starting frame.
		/// </summary>
		public Flowable MatchFlatmapped(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable partialResult=null;
			partialResult = MatchInterleaved(exp, cframe, env, globals);
			Flowable result=partialResult;
			ClosureMatchAtom current = this;
			return result.flatmap(new GenericInternalFunction(current, 21, exp, env, globals));
		}	public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.Decl, exp));
			return cframe;
		}	public Flowable MatchInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame copycframe=cframe;
			Flowable partialResult=null;
			partialResult = MatchExpressionBody(exp, cframe, env, globals);
			Flowable result=partialResult;
			ClosureMatchAtom current = this;
			return result.interleave(new GenericPromise(current, 20, exp, copycframe, env, globals));
		}	public Flowable MatchEntry(Sexp exp, Frame cframe, Environment env, Globals globals){return MatchBody(exp, cframe,  env, globals);}
		public Flowable MatchBody(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression yields null when exp is not a form headed by DimMarker.
			// Otherwise only the argument list after the head is matched further.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.DimMarker)) != null)
			return MatchCompoundBody(((Compound)exp).cdr, cframe,  env, globals);
			else
			return KStream.theEmptyStream;
		}
		public Flowable MatchCompoundBody(Compound exp, Frame cframe, Environment env, Globals globals){return MatchSegmentSequence(exp, exp, cframe,  env, globals);}
		/// <summary>
		/// Greedy run: items are consumed while MatchItem succeeds. The first item that fails, or
		/// the end of the list, ends the run, and what is left goes to MatchCompoundTail. The
		/// IsRenames segment starts at iseg, and its end is moved after every step of the loop, so
		/// it covers exactly the consumed items.
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable partialResult=null;
			Frame copycframe=cframe;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.IsRenames, segment));
			// Items are matched against copycframe, which carries forward the frame from each
			// single-result item.
			for (; exp != Compound.nil; segment.setEnd(exp)) if ((partialResult = MatchItem(exp.car, copycframe, env, globals)) != KStream.theEmptyStream)
			{
				exp = exp.cdr;
				// A single result keeps the loop going in place. Several results cannot be
				// followed in one pass, so the remaining list and segment start are handed to the
				// function tagged 19 for each frame.
				if (partialResult.isSingletonStream()) copycframe = (Frame)partialResult.getHead();
				else
				{
					Flowable result=partialResult;
					ClosureMatchAtom current = this;
					return result.flatmap(new GenericInternalFunction(current, 19, exp, iseg, env, globals));
				}
			}
			else return MatchCompoundTail(exp, cframe,  env, globals);
			return MatchCompoundTail(exp, cframe,  env, globals);
		}
		public Flowable MatchItem(Sexp exp, Frame cframe, Environment env, Globals globals){return MatchCheckedExpression(exp, cframe,  env, globals);}
		public Flowable MatchCompoundTail(Compound exp, Frame cframe, Environment env, Globals globals){return MatchOptionalCompound(exp, cframe,  env, globals);}
		/// <summary>
		/// Makes the WithEvents element optional. If the first element is a bare WithEventsMarker
		/// form, the callback tagged 18 continues from there, interleaved with the branch that
		/// skips it. The skipping branch prepends FALSE as a flag so that MatchFirstElement binds
		/// IsWithEvents to FALSE. An empty list takes only the skipping branch.
		/// </summary>
		public Flowable MatchOptionalCompound(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (Compound.nil == exp)
			return MatchFirstElement(new Compound(Globals.FALSE, exp), cframe,  env, globals);
			else
			{
				Flowable alternative = MatchOptionalItem(exp.car, cframe,  env, globals);
				if (alternative != KStream.theEmptyStream)
				{
					Flowable result=alternative;
					ClosureMatchAtom current = this;
					return result.flatmap(new GenericInternalFunction(current, 18, exp, env, globals)).interleave(MatchFirstElement(new Compound(Globals.FALSE, exp), cframe, 
							env, 
							globals));
				}
				return MatchFirstElement(new Compound(Globals.FALSE, exp), cframe,  env, globals);
			}
		}
		public Flowable MatchOptionalItem(Sexp exp, Frame cframe, Environment env, Globals globals){return MatchNilCheck(exp, cframe,  env, globals);}
		/// <summary>
		/// The first element here is always a flag put in front by the caller. It is bound to
		/// IsWithEvents and dropped. The nil case cannot arise from MatchOptionalCompound, which
		/// always prepends a flag.
		/// </summary>
		public Flowable MatchFirstElement(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.IsWithEvents, exp.car));
				exp = exp.cdr;
			}
			else
			return KStream.theEmptyStream;
			return MatchRemainingElements(exp, cframe,  env, globals);
		}
		/// <summary>
		/// Makes the type element optional, again by prepending a flag. For a rest of (T "x") with
		/// T a type, the TRUE branch gets (TRUE "x") with OrigType bound, while the FALSE branch
		/// gets (FALSE T "x"), which MatchEqualPair rejects by length. An empty rest becomes
		/// (FALSE), which also fails.
		/// </summary>
		public Flowable MatchRemainingElements(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (Compound.nil == exp)
			return MatchEqualPair(new Compound(Globals.FALSE, exp), cframe,  env, globals);
			else
			{
				Flowable option = MatchTypedElement(exp.car, cframe,  env, globals);
				if (option != KStream.theEmptyStream)
				return MatchEqualPair(new Compound(Globals.TRUE, exp.cdr), (Frame)option,  env, globals).interleave(MatchEqualPair(new Compound(Globals.FALSE, exp), cframe, 
							env, 
							globals));
				return MatchEqualPair(new Compound(Globals.FALSE, exp), cframe,  env, globals);
			}
		}
		public Flowable MatchTypedElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (AMHelper.isType(TyperSymbols.TType, exp, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.OrigType, exp));
			else
			return KStream.theEmptyStream;
			return cframe;
		}
		/// <summary>
		/// Needs exactly a flag plus one element. The flag is bound to IsType, and the element must
		/// be a TString that is equalp to the first value bound to VAtom, which an earlier match
		/// has to have supplied.
		/// </summary>
		public Flowable MatchEqualPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.IsType, exp.car));
				exp = exp.cdr;
				if (AMHelper.isType(TyperSymbols.TString, exp.car, env, globals))
				{
					if (!cframe.getBinding(TyperSymbols.VAtom).firstValue().equalp(exp.car))
					return KStream.theEmptyStream;
				}
				else
				return KStream.theEmptyStream;
				exp = exp.cdr;
				return cframe;
			}
			else
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts only a WithEventsMarker form with no arguments, since MatchEndOfList requires an
		/// empty tail.
		/// </summary>
		public Flowable MatchNilCheck(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.WithEventsMarker)) != null)
			return MatchEndOfList(((Compound)exp).cdr, cframe,  env, globals);
			else
			return KStream.theEmptyStream;
		}
		public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			return cframe;
			else
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Each item in the greedy run must be a RenamesToMarker form, and its argument list is
		/// matched as a whole.
		/// </summary>
		public Flowable MatchCheckedExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.RenamesToMarker)) != null)
			return MatchWithOptionalBinding(((Compound)exp).cdr, cframe,  env, globals);
			else
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The first RenamesToMarker item binds SAtom to its argument list. Any later item in the
		/// same frame must repeat that list exactly.
		/// </summary>
		public Flowable MatchWithOptionalBinding(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (cframe.getValue(TyperSymbols.SAtom) != null)
			return MatchBoundSegment3(exp, cframe,  env, globals);
			return MatchSegmentBinding(exp, exp, cframe,  env, globals);
		}
		/// <summary>
		/// MatchNilEnd only succeeds on nil, and inside the loop exp is never nil, so the loop
		/// walks to the end of the list. The segment bound to SAtom then runs from iseg to nil,
		/// covering the whole argument list.
		/// </summary>
		public Flowable MatchSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable partialResult=null;
			Frame copycframe=cframe;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, segment));
			for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((partialResult = MatchNilEnd(exp, cframe,  env, globals)) != KStream.theEmptyStream)
			{
				Flowable result=partialResult;
				ClosureMatchAtom current = this;
				return result.interleave(new GenericPromise(current, 17, exp, iseg, copycframe, env, globals));
			}
			return MatchNilEnd(exp, cframe,  env, globals);
		}
		/// <summary>
		/// Compares the arguments element by element, using equalp, with the segment bound earlier
		/// to SAtom. If that segment covered (a b), then (a b) matches, (a) fails when the
		/// arguments run out, and (a b c) fails at the final nil check.
		/// </summary>
		public Flowable MatchBoundSegment3(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp seg = cframe.getBinding(TyperSymbols.SAtom).firstValue();
			if (seg is SegmentAtom)
			{
				SegmentAtom sa = (SegmentAtom)seg;
				end = sa.getEnd();
				start = sa.getStart();
			}
			else
			throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			// The walk stops when start reaches the segment's end, which is not necessarily nil.
			for (; start != end; start = start.cdr, exp = exp.cdr) if (exp != Compound.nil)
			{
				if (!exp.car.equalp(start.car))
				return KStream.theEmptyStream;
			}
			else
			return KStream.theEmptyStream;
			return MatchEmptyEnd2(exp, cframe,  env, globals);
		}
		public Flowable MatchEmptyEnd2(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			return cframe;
			else
			return KStream.theEmptyStream;
		}
		public Flowable MatchNilEnd(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			return cframe;
			else
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same functor check as MatchBody, but for DimArrayMarker. The arguments go through two
		/// greedy runs in turn.
		/// </summary>
		public Flowable MatchExpressionBody(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.DimArrayMarker)) != null)
			return MatchExpressionTail(((Compound)exp).cdr, cframe,  env, globals);
			else
			return KStream.theEmptyStream;
		}
		public Flowable MatchExpressionTail(Compound exp, Frame cframe, Environment env, Globals globals){return MatchExpressionSequence(exp, exp, cframe,  env, globals);}
		/// <summary>
		/// First greedy run: items matched by MatchVariableForm are gathered into the segment bound
		/// to IsRenames. Multi-result items are handed to the callback tagged 16.
		/// </summary>
		public Flowable MatchExpressionSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable partialResult=null;
			Frame copycframe=cframe;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.IsRenames, segment));
			for (; exp != Compound.nil; segment.setEnd(exp)) if ((partialResult = MatchSingleExpression(exp.car, copycframe, env, globals))  != KStream.theEmptyStream)
			{
				exp = exp.cdr;
				if (partialResult.isSingletonStream()) copycframe = (Frame)partialResult.getHead();
				else
				{
					Flowable result=partialResult;
					ClosureMatchAtom current = this;
					return result.flatmap(new GenericInternalFunction(current, 16, exp, iseg, env, globals));
				}
			}
			else return MatchTailSequence(exp, cframe,  env, globals);
			return MatchTailSequence(exp, cframe,  env, globals);
		}
		public Flowable MatchSingleExpression(Sexp exp, Frame cframe, Environment env, Globals globals){return MatchVariableForm(exp, cframe,  env, globals);}
		public Flowable MatchTailSequence(Compound exp, Frame cframe, Environment env, Globals globals){return MatchTailExpressions(exp, exp, cframe,  env, globals);}
		/// <summary>
		/// Second greedy run, starting where the first stopped: items matched by
		/// MatchFunctorOperand go into the segment bound to IsNew. Multi-result items go to the
		/// callback tagged 15, and the remainder goes to MatchSegmentPattern.
		/// </summary>
		public Flowable MatchTailExpressions(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable partialResult=null;
			Frame copycframe=cframe;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.IsNew, segment));
			for (; exp != Compound.nil; segment.setEnd(exp)) if ((partialResult = MatchExpressionItem(exp.car, copycframe,  env, globals))  != KStream.theEmptyStream)
			{
				exp = exp.cdr;
				if (partialResult.isSingletonStream()) copycframe = (Frame)partialResult.getHead();
				else
				{
					Flowable result=partialResult;
					ClosureMatchAtom current = this;
					return result.flatmap(new GenericInternalFunction(current, 15, exp, iseg, env, globals));
				}
			}
			else return MatchCompoundSequence(exp, cframe,  env, globals);
			return MatchCompoundSequence(exp, cframe,  env, globals);
		}
		public Flowable MatchExpressionItem(Sexp exp, Frame cframe, Environment env, Globals globals){return MatchFunctorOperand(exp, cframe,  env, globals);}
		public Flowable MatchCompoundSequence(Compound exp, Frame cframe, Environment env, Globals globals){return MatchSegmentPattern(exp, exp, cframe,  env, globals);}
	}
}
