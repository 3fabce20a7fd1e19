/*
 * Matches s-expression lists, built from Compound cells ending in Compound.nil, against fixed
 * shapes and records the parts it captures as named bindings on a Frame. Each routine returns the
 * extended Frame on success, KStream.theEmptyStream on failure, or a stream merged with a deferred
 * call that carries a numeric tag. The entry points are MatchMemberHeader, MatchRenamesToPattern
 * and MatchEpair. Each begins with a functor check or a positional bind, then passes the remaining
 * cells to the next routine. Segment binders bind a SegmentAtom over a run of cells and widen it
 * one cell at a time until the rest of the list fits. The variable S is shared: the first match
 * binds it, and every later match must repeat the same elements.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures
{
	public partial class RuleClosure : ClosureAtom
	{
		/// <summary>
		/// Matches a form whose functor is AmpersandRenamesTo; the matching is delegated to
		/// MatchRenamesToFunctor.
		/// </summary>
		public Flowable MatchRenamesToPattern(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchRenamesToFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds the first three cells to AccessMod, Modifiers and Name, in that order, then hands
		/// the rest to the Params/TypeWord split; a list with fewer than three cells fails.
		/// </summary>
		public Flowable MatchMemberHeader(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.AccessMod, 
						(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.Modifiers, 
						(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.Name, 
						(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// The remainder is passed as both the current position and the segment start, so
			// Params begins empty.
			return BindParamsSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Splits the list so that Params takes every cell but the last and TypeWord takes the
		/// last; for (a b c) Params covers (a b) and TypeWord is c, and an empty list fails.
		/// </summary>
		public Flowable BindParamsSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Keeps the frame from before the Params binding so the deferred call can start again
			// without it.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe2 = cframe;
			// The binding holds this same SegmentAtom object, so each later setEnd widens the
			// Params value that cframe already contains.
			SegmentAtom segmentAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(
				new Binding(
					TyperSymbols.Params, 
					(Flowable)segmentAtom));
			// The step advances exp and then moves the segment end to it, so after k steps Params
			// covers the first k cells.
			for (; exp != Compound.nil; exp = exp.cdr, segmentAtom.setEnd(exp))
			{
				Flowable flowable2;
				// The tail check accepts only a one-cell remainder; for (a b c) it fails at (a b
				// c) and (b c) and succeeds at (c), with Params covering (a b).
				if ((flowable2 = MatchTypeWordTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// The match is returned merged with a deferred call tagged 23, which gets the
					// current position, the segment start and the frame without Params.
					return flowable2.interleave(
						(Forzable)new GenericPromise(
							(DelayedCallInterface)this, 
							23, 
							new Object[]
							{
								exp, 
								iseg, 
								cframe2, 
								env, 
								globals
							}));
				}
			}
			// This is reached only when exp is nil, so it returns the empty stream.
			return MatchTypeWordTail(exp, cframe, env, globals);
		}
		/// <summary>
		/// Succeeds only when exactly one cell remains; that cell's car is bound to TypeWord and
		/// the frame is returned as the single result.
		/// </summary>
		public Flowable MatchTypeWordTail(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.TypeWord, 
						(Flowable)exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// wfeFunctorCheckExpression gives a non-null result when exp has AmpersandRenamesTo as its
		/// functor; its cdr, the argument list, is matched next.
		/// </summary>
		public Flowable MatchRenamesToFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp exp2;
			if ((exp2 = WfeHelper.wfeFunctorCheckExpression(
				exp, 
				(Sexp)TyperSymbols.AmpersandRenamesTo)) != null)
			{
				return MatchRenamesToArgs(
					((Compound)exp2).cdr, 
					cframe, 
					env, 
					globals);
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// When S is already bound, the arguments must repeat its elements exactly; otherwise S is
		/// bound to them here.
		/// </summary>
		public Flowable MatchRenamesToArgs(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (null != cframe.getValue(
				TyperSymbols.S))
			{
				return MatchRenamesToBoundSegment(exp, cframe, env, globals);
			}
			else
				return BindRenamesToSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// The end check accepts only an empty remainder, so no step inside the loop succeeds, and
		/// S ends up covering every argument; for (x y), S covers (x y).
		/// </summary>
		public Flowable BindRenamesToSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe2 = cframe;
			SegmentAtom segmentAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(
				new Binding(
					TyperSymbols.S, 
					(Flowable)segmentAtom));
			// As in the Params split, exp advances before the segment end moves, so the segment
			// trails exp by zero cells.
			for (; exp != Compound.nil; exp = exp.cdr, segmentAtom.setEnd(exp))
			{
				Flowable flowable2;
				if ((flowable2 = MatchRenamesToSegmentEnd(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					return flowable2.interleave(
						(Forzable)new GenericPromise(
							(DelayedCallInterface)this, 
							22, 
							new Object[]
							{
								exp, 
								iseg, 
								cframe2, 
								env, 
								globals
							}));
				}
			}
			// exp is nil here, so this returns cframe with S spanning the whole argument list.
			return MatchRenamesToSegmentEnd(exp, cframe, env, globals);
		}
		/// <summary>
		/// Compares the arguments with the segment already bound to S, using equalp on each
		/// element, and then requires that no argument is left over.
		/// </summary>
		public Flowable MatchRenamesToBoundSegment(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Compound compound = null;
			Compound compound2 = null;
			// The start and end of the earlier segment are read from the first value bound to S.
			Sexp sexp = cframe.getBinding(
				TyperSymbols.S)
				.firstValue();
			// Any S value that is not a SegmentAtom raises an exception instead of a failed match.
			if (sexp is SegmentAtom)
			{
				SegmentAtom segmentAtom = (SegmentAtom)sexp;
				compound = segmentAtom.getEnd();
				compound2 = segmentAtom.getStart();
			}
			else
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			// Walks the stored segment from its start to its end and moves through exp in step; if
			// exp runs out first, the match fails.
			for (; compound2 != compound; compound2 = compound2.cdr, exp = exp.cdr)
			{
				if (exp != Compound.nil)
				{
					if (!exp.car.equalp(compound2.car))
						return KStream.theEmptyStream;
				}
				else
					return KStream.theEmptyStream;
			}
			// With S = (x y), the arguments (x y) match, while (x y z) fails here and (x) fails in
			// the loop.
			return MatchRenamesToEnd(exp, cframe, env, globals);
		}
		/// <summary>
		/// Accepts only an exhausted list and returns the frame unchanged.
		/// </summary>
		public Flowable MatchRenamesToEnd(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts only an exhausted list, which makes the S segment take every remaining cell.
		/// </summary>
		public Flowable MatchRenamesToSegmentEnd(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches a form with Epair as its functor and sends its arguments on to MatchEpairArgs.
		/// </summary>
		public Flowable MatchEpair(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp exp2;
			if ((exp2 = WfeHelper.wfeFunctorCheckExpression(
				exp, 
				(Sexp)TyperSymbols.Epair)) != null)
			{
				return MatchEpairArgs(
					((Compound)exp2).cdr, 
					cframe, 
					env, 
					globals);
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Expects exactly two arguments: the first is bound to ModName, and the second must be an
		/// AmpersandInterfaceSubDecl form.
		/// </summary>
		public Flowable MatchEpairArgs(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.ModName, 
						(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// Exactly one cell must remain; the form in that cell is matched, not the list that
			// holds it.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchInterfaceSubDecl(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches a form with AmpersandInterfaceSubDecl as its functor and sends its arguments to
		/// MatchInterfaceSubDeclArgs.
		/// </summary>
		public Flowable MatchInterfaceSubDecl(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp exp2;
			if ((exp2 = WfeHelper.wfeFunctorCheckExpression(
				exp, 
				(Sexp)TyperSymbols.AmpersandInterfaceSubDecl)) != null)
			{
				return MatchInterfaceSubDeclArgs(
					((Compound)exp2).cdr, 
					cframe, 
					env, 
					globals);
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// The argument list is the current position and the start of the Renames segment, so
		/// Renames begins empty.
		/// </summary>
		public Flowable MatchInterfaceSubDeclArgs(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchRenamesSequence(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Consumes the longest run of leading cells that are AmpersandRenamesTo forms and binds
		/// that run to Renames; the first cell that fails to match ends the run, and the modifiers
		/// step continues from there.
		/// </summary>
		public Flowable MatchRenamesSequence(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Flowable flowable = null;
			// cframe2 collects the bindings that each matched element makes, so once the first
			// element binds S, every later element must repeat those same arguments.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe2 = cframe;
			SegmentAtom segmentAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(
				new Binding(
					TyperSymbols.Renames, 
					(Flowable)segmentAtom));
			// Only the segment end moves in the loop step, because exp is advanced inside the body
			// and only after a match.
			for (; exp != Compound.nil; segmentAtom.setEnd(exp))
			{
				// When an element fails, the Renames segment covers just the elements matched
				// before it, and the modifiers step takes the remaining cells, starting with the
				// failing one.
				if ((flowable = MatchRenamesElement(exp.car, cframe2, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// With a single result, that frame becomes the base for the next element and
					// the loop keeps going.
					if (flowable.isSingletonStream())
						cframe2 = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)flowable.getHead();
					else
					{
						// With several results, each frame is passed to an internal function
						// tagged 21, together with the rest of the list, the segment start, env
						// and globals.
						return flowable.flatmap(
							(InternalFunction)new GenericInternalFunction(
								(DelayedCallInterface)this, 
								21, 
								new Object[]
								{
									exp, 
									iseg, 
									env, 
									globals
								}));
					}
				}
				else
					return MatchSubDeclModifiers(exp, cframe, env, globals);
			}
			// The modifiers step continues from cframe, the frame holding Renames, not from
			// cframe2.
			return MatchSubDeclModifiers(exp, cframe, env, globals);
		}
		public Flowable MatchRenamesElement(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchRenamesElementFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds the first remaining cell to Modifiers, then splits the rest into TypeWord cells, a
		/// Name and a final ArgList form; an empty remainder fails.
		/// </summary>
		public Flowable MatchSubDeclModifiers(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.Modifiers, 
						(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindTypeWordSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// For (t1 t2 foo L), the name check fails at (t1 t2 foo L) and (t2 foo L) and succeeds at
		/// (foo L), so TypeWord covers (t1 t2), Name is foo, and L must be an ArgList form.
		/// </summary>
		public Flowable BindTypeWordSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe2 = cframe;
			SegmentAtom segmentAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(
				new Binding(
					TyperSymbols.TypeWord, 
					(Flowable)segmentAtom));
			for (; exp != Compound.nil; exp = exp.cdr, segmentAtom.setEnd(exp))
			{
				Flowable flowable2;
				// Each candidate split binds Name to the cell at exp, using the frame that already
				// holds the TypeWord segment.
				if ((flowable2 = MatchSubDeclName(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// The match is returned merged with a deferred call tagged 20, which gets the
					// frame from before TypeWord was bound.
					return flowable2.interleave(
						(Forzable)new GenericPromise(
							(DelayedCallInterface)this, 
							20, 
							new Object[]
							{
								exp, 
								iseg, 
								cframe2, 
								env, 
								globals
							}));
				}
			}
			// exp is nil here, so the name check fails and the split returns the empty stream.
			return MatchSubDeclName(exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds one cell to Name and then requires that exactly one cell remains, which must be an
		/// AmpersandArgList form.
		/// </summary>
		public Flowable MatchSubDeclName(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(
					new Binding(
						TyperSymbols.Name, 
						(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchArgList(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches a form with AmpersandArgList as its functor and passes its arguments on to be
		/// bound as Args.
		/// </summary>
		public Flowable MatchArgList(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp exp2;
			if ((exp2 = WfeHelper.wfeFunctorCheckExpression(
				exp, 
				(Sexp)TyperSymbols.AmpersandArgList)) != null)
			{
				return MatchArgListArgs(
					((Compound)exp2).cdr, 
					cframe, 
					env, 
					globals);
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchArgListArgs(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindArgsSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Args to a segment from exp to nil, which covers every argument; an empty list
		/// binds an empty segment, so this step never fails.
		/// </summary>
		public Flowable BindArgsSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding(
				new Binding(
					TyperSymbols.Args, 
					(Flowable)new SegmentAtom(
						exp, 
						(Compound)Compound.nil)));
		}
		/// <summary>
		/// This is the same functor check as MatchRenamesToFunctor, used for each cell in the
		/// Renames run.
		/// </summary>
		public Flowable MatchRenamesElementFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Sexp exp2;
			if ((exp2 = WfeHelper.wfeFunctorCheckExpression(
				exp, 
				(Sexp)TyperSymbols.AmpersandRenamesTo)) != null)
			{
				return MatchRenamesElementArgs(
					((Compound)exp2).cdr, 
					cframe, 
					env, 
					globals);
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matching depends on the frame: if it already has S, the element's arguments must equal
		/// S; otherwise S is bound to them.
		/// </summary>
		public Flowable MatchRenamesElementArgs(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (null != cframe.getValue(
				TyperSymbols.S))
			{
				return MatchRenamesElementBoundSegment(exp, cframe, env, globals);
			}
			else
				return BindRenamesElementSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// The end check accepts only an empty remainder, so the loop never returns early, and S
		/// covers all of the element's arguments.
		/// </summary>
		public Flowable BindRenamesElementSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe2 = cframe;
			SegmentAtom segmentAtom = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(
				new Binding(
					TyperSymbols.S, 
					(Flowable)segmentAtom));
			for (; exp != Compound.nil; exp = exp.cdr, segmentAtom.setEnd(exp))
			{
				Flowable flowable2;
				if ((flowable2 = MatchRenamesElementSegmentEnd(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					return flowable2.interleave(
						(Forzable)new GenericPromise(
							(DelayedCallInterface)this, 
							19, 
							new Object[]
							{
								exp, 
								iseg, 
								cframe2, 
								env, 
								globals
							}));
				}
			}
			return MatchRenamesElementSegmentEnd(exp, cframe, env, globals);
		}
		/// <summary>
		/// Checks, using equalp on each element, that this element's arguments equal the segment
		/// bound to S by an earlier element; a mismatch, too few arguments or extra arguments make
		/// it fail.
		/// </summary>
		public Flowable MatchRenamesElementBoundSegment(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Compound compound = null;
			Compound compound2 = null;
			// An S value that is not a SegmentAtom causes an exception.
			Sexp sexp = cframe.getBinding(
				TyperSymbols.S)
				.firstValue();
			if (sexp is SegmentAtom)
			{
				SegmentAtom segmentAtom = (SegmentAtom)sexp;
				compound = segmentAtom.getEnd();
				compound2 = segmentAtom.getStart();
			}
			else
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			// Steps through the bound segment and the element's arguments together until the
			// segment's end cell is reached.
			for (; compound2 != compound; compound2 = compound2.cdr, exp = exp.cdr)
			{
				if (exp != Compound.nil)
				{
					if (!exp.car.equalp(compound2.car))
						return KStream.theEmptyStream;
				}
				else
					return KStream.theEmptyStream;
			}
			return MatchRenamesElementEnd(exp, cframe, env, globals);
		}
		/// <summary>
		/// Accepts only an exhausted argument list.
		/// </summary>
		public Flowable MatchRenamesElementEnd(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts only an empty remainder, which makes S take the element's whole argument list.
		/// </summary>
		public Flowable MatchRenamesElementSegmentEnd(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Sets IgnoreMember to true in env and then applies the value of VariantKeyword to an
		/// empty argument list, returning what that call returns.
		/// </summary>
		public Flowable IgnoreMemberAndContinue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Forcing every solution of the assignment makes it take effect before the
			// continuation is looked up and called.
			env.setVariable(TyperSymbols.IgnoreMember, (Flowable)Globals.TRUE)
			.forceAllSolutions();
			// The continuation gets nil as its arguments and null as its second parameter, and its
			// result is returned.
			return env.lookupVariable(TyperSymbols.VariantKeyword)
			.apply((Compound)Compound.nil, (Flowable)null, globals);
		}
	}
}
