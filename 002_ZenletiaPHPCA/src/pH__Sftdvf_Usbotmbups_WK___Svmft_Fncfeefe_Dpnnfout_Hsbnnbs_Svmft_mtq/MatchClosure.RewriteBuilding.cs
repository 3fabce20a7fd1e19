/*
 * Matches s-expression patterns against expressions and builds a rewritten output from variables
 * looked up in an environment. Each matcher takes an expression and a frame and returns a
 * Flowable. KStream.theEmptyStream means no match; success yields a frame extended with bindings,
 * or a stream of such frames. Those streams are combined through flatmap or interleave with
 * GenericInternalFunction or GenericPromise continuations, each identified by a numeric tag.
 * Functor matchers test the head symbol with WfeHelper.wfeFunctorCheckExpression, then pass the
 * argument list (the cdr) to argument matchers that bind SegmentAtom values. BuildRewrite tries
 * several pattern shapes in a fixed order, adjoins the first frame of the first success to the
 * environment, and builds its result from the now-bound variables; BuildOutput wraps that result
 * in further list construction.
 */
using System;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.grammar;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq {
	public partial class MatchClosure : ClosureAtom {
		/// <summary>
		/// Yields the frames from MatchThirdFunctor first and interleaves them with a promise
		/// tagged 23. The promise captures the expression and the frame exactly as passed in, so
		/// the deferred branch starts from the caller's frame rather than from bindings the first
		/// branch added.
		/// </summary>
		public Flowable MatchAlternatives(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame originalFrame = cframe;
			Flowable firstMatch = null;
			firstMatch = MatchThirdFunctor(exp, cframe, env, globals);
			Flowable matches = firstMatch;
			Flowable result = matches.interleave((Forzable)new GenericPromise(this, 23, new object[] { exp, originalFrame, env, globals }));
			return result;
		}

		/// <summary>
		/// Thin entry point; all matching happens in MatchFirstFunctor, as MatchSecondPattern
		/// likewise defers to MatchSecondFunctor.
		/// </summary>
		public Flowable MatchFirstPattern(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return MatchFirstFunctor(exp, cframe, env, globals);
		}
		public Flowable MatchSecondPattern(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return MatchSecondFunctor(exp, cframe, env, globals);
		}
		/// <summary>
		/// Succeeds only when exp has functor Symbols.m38290. The checked expression is cast to
		/// Compound so its cdr, the argument list, can be bound; any other shape returns the empty
		/// stream, which callers treat as failure.
		/// </summary>
		public Flowable MatchFirstFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38290)) != null) return MatchFirstArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchFirstArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return BindFirstSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Symbols.m38366 to a segment running from the first argument to the end of the
		/// list, so the whole argument list is captured. For arguments (p q) the segment spans (p
		/// q); with no arguments it spans the empty list. The extended frame is returned directly
		/// as the match result.
		/// </summary>
		public Flowable BindFirstSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return cframe.addBinding(new Binding(Symbols.m38366, new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Same shape as MatchFirstFunctor but keyed on Symbols.m38298.
		/// </summary>
		public Flowable MatchSecondFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38298)) != null) return MatchSecondArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchSecondArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return BindSecondSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Symbols.z137965 to the whole argument list. BindThirdSegment binds the same
		/// symbol, so either matcher fills the variable that BuildRewrite later reads as
		/// Symbols.z137965.
		/// </summary>
		public Flowable BindSecondSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return cframe.addBinding(new Binding(Symbols.z137965, new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Keyed on Symbols.m38272; this is the branch MatchAlternatives tries before its deferred
		/// alternative.
		/// </summary>
		public Flowable MatchThirdFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38272)) != null) return MatchThirdArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchThirdArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return BindThirdSegment(exp, exp, cframe, env, globals);
		}
		public Flowable BindThirdSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return cframe.addBinding(new Binding(Symbols.z137965, new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// The function in Symbols.m38156 is looked up before BuildRewrite runs, and the inner
		/// applications complete before the outer apply receives its argument list. That list
		/// starts with BuildRewrite's result. It continues with the application of Symbols.z138339
		/// followed by Symbols.m38346. The z138339 argument nests applications of Symbols.m38482
		/// and Symbols.m37964, plus the elements of Symbols.z138485 mapped through flatmap with an
		/// ifinternalfunction tagged 2430 and 2429.
		/// </summary>
		public Flowable BuildOutput(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return env.lookupVariable(Symbols.m38156).apply(BuildRewrite(env, globals).crossAppend(env.lookupVariable(Symbols.z138339).apply(env.lookupVariable(Symbols.z137707).crossAppend(env.lookupVariable(Symbols.m38482).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z138343).crossAppend(env.lookupVariable(Symbols.m38344).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.z138483).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.z138485).flatmap(new ifinternalfunction(2430, 2429, this, env, globals)).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.m38346).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
		}
		public Flowable BuildRewrite(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			// The value inspected is the head of applying Symbols.z138263 to the list of
			// Symbols.m38264 and Symbols.z138265. Only that first element is matched; any further
			// alternatives in that stream are ignored.
			Sexp pattern = env.lookupVariable(Symbols.z138263).apply(env.lookupVariable(Symbols.m38264).crossCons(env.lookupVariable(Symbols.z138265).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).getHead();
			Flowable match = null;
			// Each shape is tried against the empty PairFrame.nil, so bindings from one attempt
			// never carry into the next.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Shapes are tried in order and the first non-empty stream wins. Only its head frame
			// is adjoined, so any later frames in that stream are discarded.
			if ((object)(match = MatchRemainderFunctor(pattern, emptyFrame, env, globals)) != (object)KStream.theEmptyStream) {
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)match.getHead());
				Flowable first = env.lookupVariable(Symbols.m37998);
				Flowable second = env.lookupVariable(Symbols.m38282);
				Flowable third = env.lookupVariable(Symbols.m38290);
				Compound arguments; Compound cached;
				// Lazily builds the one-element argument list from ResourceStrings.z138291 and
				// caches it in ResourceStrings.m38292, so later calls reuse the same Compound
				// instead of allocating a new one.
				if ((object)(cached = ResourceStrings.m38292) != null) arguments = cached; else { arguments = ResourceStrings.m38292 = new Compound(ResourceStrings.z138291, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); }
				// Applies the function in Symbols.m37998 to Symbols.m38282 spliced before two
				// elements. The first is Symbols.m38290 applied to the cached list; the second is
				// Symbols.m38272 applied to Symbols.z138269 spliced with Symbols.z137965. All
				// these names are looked up in the environment extended with the match frame.
				return first.apply(second.crossAppend(third.apply(arguments, null, globals).crossCons(env.lookupVariable(Symbols.m38272).apply(env.lookupVariable(Symbols.z138269).crossAppend(env.lookupVariable(Symbols.z137965).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
			}
			Flowable valueMatch;
			// MatchValueFunctor and MatchSegmentFunctor both require functor Symbols.z138263 and
			// differ only in how the first argument is matched. Because the value form is tried
			// first, it takes precedence when both could succeed.
			if ((object)(valueMatch = MatchValueFunctor(pattern, emptyFrame, env, globals)) != (object)KStream.theEmptyStream) {
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)valueMatch.getHead());
				// The result is the value Symbols.m38264 has once the matched frame is adjoined.
				return env.lookupVariable(Symbols.m38264);
			}
			Flowable segmentMatch;
			if ((object)(segmentMatch = MatchSegmentFunctor(pattern, emptyFrame, env, globals)) != (object)KStream.theEmptyStream) {
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)segmentMatch.getHead());
				return env.lookupVariable(Symbols.m38264);
			}
			// When no shape matches, the head of the empty PairFrame.nil is adjoined. The output
			// is then Symbols.m37998 applied to Symbols.m38264 spliced before Symbols.z138265.
			valueMatch = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)valueMatch.getHead());
			return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38264).crossAppend(env.lookupVariable(Symbols.z138265).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		public Flowable MatchSegmentFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138263)) != null) return MatchSegmentArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// An empty argument list fails. Otherwise the first argument goes through
		/// MatchSegmentAtom, and flatmap maps each resulting frame through the continuation tagged
		/// 21, which receives the remaining arguments, env and globals.
		/// </summary>
		public Flowable MatchSegmentArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				Flowable segmentMatches = MatchSegmentAtom(exp.car, cframe, env, globals);
				Flowable result = segmentMatches.flatmap(new GenericInternalFunction(this, 21, new object[] { exp.cdr, env, globals }));
				return result;
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only a one-element list: for (t) it matches t with MatchRepeatedFunctor, while
		/// () and (t u) return the empty stream.
		/// </summary>
		public Flowable MatchSingleRepeated(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchRepeatedFunctor(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Keyed on Symbols.m38290, the same functor the tail matcher requires.
		/// </summary>
		public Flowable MatchRepeatedFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38290)) != null) return MatchRepeatedArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchRepeatedArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return MatchRepeatedSegment(exp, cframe, env, globals);
		}
		/// <summary>
		/// Requires that the frame already binds Symbols.z138319 to a SegmentAtom, as
		/// BindTailSegment does. Any other bound value throws an exception instead of returning the
		/// empty stream.
		/// </summary>
		public Flowable MatchRepeatedSegment(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Compound segmentEnd = null; Compound segmentStart = null;
			Sexp bound = cframe.getBinding(Symbols.z138319).firstValue();
			if (bound is SegmentAtom) {
				SegmentAtom segment = (SegmentAtom)bound;
				segmentEnd = segment.getEnd();
				segmentStart = segment.getStart();
			} else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			// Walks the bound segment and exp in lockstep, comparing elements with equalp. A
			// mismatch fails, and so does exp running out before the segment end. For a segment
			// spanning (x y), exp (x y) passes, (x z) fails on the second element and (x) fails on
			// exhaustion.
			for ( ; (object)segmentStart != (object)segmentEnd; segmentStart = segmentStart.cdr, exp = exp.cdr) if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				if (!exp.car.equalp(segmentStart.car)) return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
			// After the walk exp must be fully consumed, so (x y z) against segment (x y) fails in
			// MatchEnd. The match therefore requires exp to equal the segment element for element.
			return MatchEnd(exp, cframe, env, globals);
		}
		public Flowable MatchEnd(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			// Success returns the frame unchanged; leftover elements give the empty stream.
			if ((object)exp == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Only a SegmentAtom can match; the list returned by its segmentValue is then split.
		/// </summary>
		public Flowable MatchSegmentAtom(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Flowable result = null;
			if ((object)exp is SegmentAtom) {
				SegmentAtom segment = (SegmentAtom)exp;
				result = MatchSegmentList(segment.segmentValue(), cframe, env, globals);
				return result;
			} else return KStream.theEmptyStream;
		}

		public Flowable MatchSegmentList(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return MatchSegmentSplits(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Tries each split of exp into a prefix, bound to Symbols.m38282, and a suffix handed to
		/// MatchSingleTail. The one SegmentAtom bound here is moved forward by setEnd as the loop
		/// advances. The frame therefore sees the prefix grow from empty towards the whole list
		/// without any new binding.
		/// </summary>
		public Flowable MatchSegmentSplits(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame originalFrame = cframe;
			Flowable tailMatch = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols.m38282, segment));
			// MatchSingleTail needs a one-element suffix, so only the split before the last
			// element can succeed. For (a b c) the tries are: prefix () with (a b c), then (a)
			// with (b c), then (a b) with (c). On success the frames are interleaved with a
			// promise tagged 20 that captures the current position, iseg and the unextended
			// originalFrame.
			for ( ; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object)(tailMatch = MatchSingleTail(exp, cframe, env, globals)) != (object)KStream.theEmptyStream) {
				Flowable matches = tailMatch;
				return matches.interleave(new GenericPromise(this, 20, new object[] { exp, iseg, originalFrame, env, globals }));
			}
			// Reached when no split succeeded; exp is nil here, so MatchSingleTail returns the
			// empty stream.
			return MatchSingleTail(exp, cframe, env, globals);
		}
		/// <summary>
		/// Accepts only a one-element list and matches its sole element against functor
		/// Symbols.m38290.
		/// </summary>
		public Flowable MatchSingleTail(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchTailFunctor(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchTailFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38290)) != null) return MatchTailArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchTailArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return BindTailSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Symbols.z138319 to a segment over the tail's whole argument list.
		/// MatchRepeatedSegment later reads this binding and compares against it.
		/// </summary>
		public Flowable BindTailSegment(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			return cframe.addBinding(new Binding(Symbols.z138319, new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Uses the same functor, Symbols.z138263, as MatchSegmentFunctor; only the argument
		/// matching differs.
		/// </summary>
		public Flowable MatchValueFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138263)) != null) return MatchValueArguments(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Mirrors MatchSegmentArguments, but uses MatchSegmentValue for the first argument and the
		/// continuation tagged 19 for the rest; an empty argument list fails.
		/// </summary>
		public Flowable MatchValueArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				Flowable valueMatches = MatchSegmentValue(exp.car, cframe, env, globals);
				Flowable result = valueMatches.flatmap(new GenericInternalFunction(this, 19, new object[] { exp.cdr, env, globals }));
				return result;
			} else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only a one-element list. Its element must carry functor Symbols.m38298 before
		/// its arguments reach Apply together with the current frame.
		/// </summary>
		public Flowable MatchSingleApply(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchApplyFunctor(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable MatchApplyFunctor(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Sexp checkedExpression;
			if ((object)(checkedExpression = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38298)) != null) return Apply(((Compound)checkedExpression).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

	}
}
