/*
 * Matches s-expression patterns for a typing rule, returning a Frame of variable bindings on
 * success or KStream.theEmptyStream on failure. Each method handles one step and passes the rest
 * of the list and the growing frame to the next, so a match is a chain of calls that ends either
 * in a frame or in the empty stream. Segment variables such as Params, S, Renames and TypeWord are
 * bound to a SegmentAtom whose end setEnd moves forward as a loop tries longer prefixes. Where a
 * split succeeds, the result is interleaved with a numbered GenericPromise, or flatmapped through
 * a GenericInternalFunction, that carries the current position, the segment start and the frame.
 * EvaluateMatch builds a target through environment functions, matches it, and chooses which
 * function to call by whether a match was found.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures
{
	public partial class RuleClosure : ClosureAtom
	{
		/// <summary>
		/// Binds Params to a prefix of exp that grows by one element per pass and stops at the
		/// first split where exactly one element remains, which becomes TypeWord. Example: for (a b
		/// c), the prefixes () and (a) fail because three or two elements remain; at (a b) the
		/// remainder (c) succeeds.
		/// </summary>
		public Flowable MatchSegmentStreams(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame old_cframe = cframe;
			Flowable current_stream = null;
			SegmentAtom sa = new SegmentAtom(iseg, exp);
			// setEnd in the loop step changes this same SegmentAtom after it has been bound.
			cframe = cframe.addBinding(new Binding(TyperSymbols.Params, sa));
			// The step advances exp first and then sets the segment end to it, so the segment
			// spans from iseg up to, but not including, the current exp.
			for (; exp != Compound.nil; exp = exp.cdr, sa.setEnd(exp))
			{
				if ((current_stream = MatchSegmentSingleTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Promise 10 gets old_cframe, the frame from before Params was bound, together
					// with the current position and iseg.
					return current_stream.interleave(new GenericPromise(this, 10, exp, iseg, old_cframe, env, globals));
				}
			}

			return MatchSegmentSingleTail(exp, cframe, env, globals);
		}

		public Flowable MatchSegmentSingleTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Succeeds only on a one-element list; the frame itself is returned as the single
			// result.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.TypeWord, exp.car));
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only an AmpersandRenamesTo form and matches its arguments, which are the form's
		/// cdr.
		/// </summary>
		public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandRenamesTo)) != null)
			{
				return MatchSegmentBody(((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// If S is already bound in this frame, the arguments must repeat that segment instead
			// of binding a new one.
			if (cframe.getValue(TyperSymbols.S) != null)
			{
				return MatchBoundSegment(exp, cframe, env, globals);
			}

			return MatchSegmentStart(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// S ends up covering the whole of exp. The remainder check passes only on an empty list,
		/// which is reached after the loop, when setEnd has moved the segment end to nil.
		/// </summary>
		public Flowable MatchSegmentStart(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame old_cframe = cframe;
			Flowable current_stream = null;
			SegmentAtom sa = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.S, sa));
			for (; exp != Compound.nil; exp = exp.cdr, sa.setEnd(exp))
			{
				if ((current_stream = MatchRemainderEmpty(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					return current_stream.interleave(new GenericPromise(this, 9, exp, iseg, old_cframe, env, globals));
				}
			}

			return MatchRemainderEmpty(exp, cframe, env, globals);
		}

		/// <summary>
		/// Walks the bound segment from start to end in step with exp, comparing elements with
		/// equalp, then requires exp to be used up. Example: with S bound to (x y), the input (x y)
		/// matches, while (x), (x z) and (x y z) give the empty stream.
		/// </summary>
		public Flowable MatchBoundSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound seg_end = null;
			Compound seg_start = null;
			Sexp seg_binding = cframe.getBinding(TyperSymbols.S).firstValue();
			// Any value bound to S that is not a SegmentAtom raises an exception instead of
			// failing the match.
			if (seg_binding is SegmentAtom)
			{
				SegmentAtom sb = (SegmentAtom)seg_binding;
				seg_end = sb.getEnd();
				seg_start = sb.getStart();
			}
			else
			{
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			}

			for (; seg_start != seg_end; seg_start = seg_start.cdr, exp = exp.cdr)
			{
				if (exp != Compound.nil)
				{
					if (!exp.car.equalp(seg_start.car))
					{
						return KStream.theEmptyStream;
					}
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}

			return MatchSegmentEmpty(exp, cframe, env, globals);
		}

		public Flowable MatchSegmentEmpty(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			{
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchRemainderEmpty(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			{
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only an AmpersandInterfaceSubDecl form and hands its arguments to
		/// MatchSegmentPattern.
		/// </summary>
		public Flowable MatchPatternHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandInterfaceSubDecl)) != null)
			{
				return MatchPatternRest(((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchPatternRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentPattern(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Consumes leading elements that match as AmpersandRenamesTo forms, binds Renames to that
		/// run, and hands the rest to MatchLeadingElement. The first such form binds S to its
		/// arguments in old_cframe, so each later form must repeat the same arguments.
		/// </summary>
		public Flowable MatchSegmentPattern(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable current_stream = null;
			Frame old_cframe = cframe;
			SegmentAtom sa = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.Renames, sa));
			// exp moves forward only inside the body, when an element matches; setEnd then extends
			// Renames to cover that element.
			for (; exp != Compound.nil; sa.setEnd(exp))
			{
				// Elements are matched against old_cframe, which lacks Renames;
				// MatchLeadingElement gets cframe, which has Renames but not the bindings gathered
				// in old_cframe.
				if ((current_stream = MatchElement(exp.car, old_cframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A single resulting frame is kept and the loop goes on; more than one result
					// is flatmapped through function 8, starting from the position after the
					// matched element.
					if (current_stream.isSingletonStream())
					{
						old_cframe = (Frame)current_stream.getHead();
					}
					else
					{
						return current_stream.flatmap(new GenericInternalFunction(this, 8, exp, iseg, env, globals));
					}
				}
				else
				{
					return MatchLeadingElement(exp, cframe, env, globals);
				}
			}

			return MatchLeadingElement(exp, cframe, env, globals);
		}

		public Flowable MatchElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchFunctorHead2(exp, cframe, env, globals);
		}

		/// <summary>
		/// Needs at least one element. It binds Modifiers to that element and matches the remaining
		/// elements as a sequence.
		/// </summary>
		public Flowable MatchLeadingElement(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Modifiers, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}

			return MatchSegmentSequence(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds TypeWord to a growing prefix and stops where exactly a name and an
		/// AmpersandArgList form remain. Example: for (int foo F), where F is an AmpersandArgList
		/// form with arguments (x y), prefix () fails; prefix (int) binds Name to foo and Args to
		/// (x y).
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame old_cframe = cframe;
			Flowable current_stream = null;
			SegmentAtom sa = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.TypeWord, sa));
			for (; exp != Compound.nil; exp = exp.cdr, sa.setEnd(exp))
			{
				if ((current_stream = MatchPairWithRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					// Promise 7 gets old_cframe, which has no TypeWord binding, plus the current
					// position and iseg.
					return current_stream.interleave(new GenericPromise(this, 7, exp, iseg, old_cframe, env, globals));
				}
			}

			return MatchPairWithRest(exp, cframe, env, globals);
		}

		public Flowable MatchPairWithRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}

			// After the name, exactly one element must remain, and it must be an AmpersandArgList
			// form.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchFunctorTail2(exp.car, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorTail2(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandArgList)) != null)
			{
				return MatchFunctorArguments(((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindFunctorRemainder(exp, exp, cframe, env, globals);
		}

		public Flowable BindFunctorRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Args is bound to all of exp, with the segment ending at nil, and the frame is
			// returned as the single result.
			return cframe = cframe.addBinding(new Binding(TyperSymbols.Args, new SegmentAtom(exp, Compound.nil)));
		}

		public Flowable MatchFunctorHead2(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandRenamesTo)) != null)
			{
				return MatchFunctorBody(((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Same rule as in MatchSegmentBody: an S bound by an earlier element must be matched
			// element by element.
			if (cframe.getValue(TyperSymbols.S) != null)
			{
				return MatchBoundFunctorSegment(exp, cframe, env, globals);
			}

			return MatchFunctorSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// As in MatchSegmentStart, S ends up covering all the arguments, because the remainder is
		/// empty only once the loop has finished.
		/// </summary>
		public Flowable MatchFunctorSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame old_cframe = cframe;
			Flowable current_stream = null;
			SegmentAtom sa = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.S, sa));
			for (; exp != Compound.nil; exp = exp.cdr, sa.setEnd(exp))
			{
				if ((current_stream = MatchFunctorRemainderEmpty(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					return current_stream.interleave(new GenericPromise(this, 6, exp, iseg, old_cframe, env, globals));
				}
			}

			return MatchFunctorRemainderEmpty(exp, cframe, env, globals);
		}

		/// <summary>
		/// Same walk as MatchBoundSegment: the arguments must equal the bound segment exactly, with
		/// nothing left over.
		/// </summary>
		public Flowable MatchBoundFunctorSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound seg_end = null;
			Compound seg_start = null;
			Sexp seg_binding = cframe.getBinding(TyperSymbols.S).firstValue();
			if (seg_binding is SegmentAtom)
			{
				SegmentAtom sb = (SegmentAtom)seg_binding;
				seg_end = sb.getEnd();
				seg_start = sb.getStart();
			}
			else
			{
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			}

			for (; seg_start != seg_end; seg_start = seg_start.cdr, exp = exp.cdr)
			{
				if (exp != Compound.nil)
				{
					if (!exp.car.equalp(seg_start.car))
					{
						return KStream.theEmptyStream;
					}
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}

			return MatchFunctorEmpty(exp, cframe, env, globals);
		}

		public Flowable MatchFunctorEmpty(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			{
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorRemainderEmpty(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			{
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		public Flowable MatchFunctorPair(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null)
			{
				return MatchPairBindings(((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Exactly two arguments bind Name to the first and S to the second; any other length
		/// fails.
		/// </summary>
		public Flowable MatchPairBindings(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.S, exp.car));
				exp = exp.cdr;
				return cframe;
			}

			return KStream.theEmptyStream;
		}

		public Flowable EvaluateMatch(Environment env, Globals globals)
		{
			// The target is the head of the stream from the Epair function, applied to the
			// Classfordef value and to the result of the Gethash function applied to the ModName
			// and Hash values.
			Sexp target = env.lookupVariable(TyperSymbols.Epair).apply(env.lookupVariable(TyperSymbols.Classfordef).crossCons(env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.ModName).crossCons(env.lookupVariable(TyperSymbols.Hash).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).getHead();
			Flowable out1 = null;
			Frame theCF = PairFrame.nil;
			// Only the first frame of a successful match is used. Its bindings are adjoined to
			// env, which the following lookups of HashtableObjSegment, HashStructure and Defstable
			// then read.
			if ((out1 = MatchExpression(target, theCF, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)out1.getHead());
				// Calls HashtableObjSegment with a one-element argument list, built by
				// MUtils.the_sexecuting from HashStructure and the Defstable value.
				return env.lookupVariable(TyperSymbols.HashtableObjSegment).apply(MUtils.the_sexecuting(TyperSymbols.HashStructure, env.lookupVariable(TyperSymbols.Defstable)).crossCons(Compound.nil), null, globals);
			}
			else
			{
				// When nothing matches, an empty frame is adjoined instead, and Segment is called
				// with no arguments.
				out1 = PairFrame.nil;
				env = env.adjoin((Frame)out1.getHead());
				return env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals);
			}
		}

		public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Entry point used by EvaluateMatch: it requires an Epair form and passes the form's
			// arguments to MatchBindingPair.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null)
			{
				return MatchBindingPair(((Compound)exp).cdr, cframe, env, globals);
			}

			return KStream.theEmptyStream;
		}
	}
}
