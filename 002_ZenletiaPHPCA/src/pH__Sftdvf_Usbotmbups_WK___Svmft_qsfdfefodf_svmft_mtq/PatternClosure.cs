/*
 * Finds, in an argument list, an element whose first item is a pattern-head symbol, given plain or
 * as a typed expression. It then rebuilds the list around that element by calling one of four
 * functions looked up in the environment, chosen by a numeric closure id. Matching walks the list
 * position by position and builds a frame that binds the prefix before the element, its head, the
 * rest of the element and the tail after it. Results from later positions are produced lazily
 * through a promise and interleaved with earlier ones. The four variants run identical matching
 * code and differ only in the outer function their builder calls. Continuations go to the stream
 * library as labelled GenericInternalFunction and GenericPromise objects and come back through
 * call, so each label created here must match the case in call that handles it.
 */
#pragma warning disable
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.matcher;
	using System;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

	/// <summary>
	/// Serializable closure whose behaviour is fixed at construction by closureid; the environment
	/// it captured is used to adjoin match frames both in apply and in call.
	/// </summary>
	[Serializable]
	public class PatternClosure : ClosureAtom
	{
		/// <summary>
		/// Selects the variant: 3 uses SegmentFunction, 2 AlternateFunction, 1 OneOrMoreFunction
		/// and 0 ZeroOrMoreFunction as the outer function of the rebuilt result.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// Stores the id and passes env to the base closure, which apply and call later read as
		/// env.
		/// </summary>
		public PatternClosure(int cid, Environment env, Globals globals) : 
			base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Matches args and, when exp is nil, rewrites every match lazily via flatmap; otherwise it
		/// builds a result only from the first frame in the match stream. With no match, a nil exp
		/// yields the empty stream, a symbol exp is returned unchanged, and any other exp raises
		/// OutOfTheLanguageException.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable check = null;

			// Each case pairs a start method with the call label that builds its result (3 with
			// 11, 2 with 8, 1 with 5, 0 with 2); changing one side without the other sends frames
			// to the wrong builder.
			switch (closureid)
			{
				case 3:
					check = StartSegmentMatch(args, env, globals);
					// The test is by reference against the shared empty-stream instance; adjoining
					// the frame onto the captured env turns its bindings into variables the
					// builder can look up.
					if (check != KStream.theEmptyStream)
						if (exp != Compound.nil)
							ret = BuildResultStream(env.adjoin((Frame) check.getHead()), globals);
						else
							ret = check.flatmap(new GenericInternalFunction(this, 11, new object[]{globals}));
					break;

				case 2:
					check = StartDirectMatch(args, env, globals);
					if (check != KStream.theEmptyStream)
						if (exp != Compound.nil)
							ret = BuildAlternateResult(env.adjoin((Frame) check.getHead()), globals);
						else
							ret = check.flatmap(new GenericInternalFunction(this, 8, new object[]{globals}));
					break;

				case 1:
					check = StartOneOrMore(args, env, globals);
					if (check != KStream.theEmptyStream)
						if (exp != Compound.nil)
							ret = BuildOneOrMoreResult(env.adjoin((Frame) check.getHead()), globals);
						else
							ret = check.flatmap(new GenericInternalFunction(this, 5, new object[]{globals}));
					break;

				case 0:
					check = StartZeroOrMore(args, env, globals);
					if (check != KStream.theEmptyStream)
						if (exp != Compound.nil)
							ret = BuildZeroOrMoreResult(env.adjoin((Frame) check.getHead()), globals);
						else
							ret = check.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
					break;
			}

			// Runs after the switch so that an empty match from any variant is handled in one
			// place.
			if (check == KStream.theEmptyStream)
				if (exp == Compound.nil)
					ret = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						ret = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return ret;
		}

		/// <summary>
		/// Starts from an empty frame with the segment start equal to the list itself, so the first
		/// prefix segment covers no elements.
		/// </summary>
		public Flowable StartSegmentMatch(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return MatchSegmentLoop(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Tries each position of exp in turn while iseg stays fixed at the list start, marking
		/// where the prefix segment begins. At the first position that yields matches, it returns
		/// them interleaved with a promise that resumes at the next position, so later matches are
		/// computed only when the stream is forced. newframe keeps the frame without the SegmentKey
		/// binding, so the resumed call binds a fresh segment of its own.
		/// </summary>
		public Flowable MatchSegmentLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame newframe = cframe;
			Flowable results = null;
			SegmentAtom value;
			// The SegmentAtom is bound once and then moved by setEnd as exp advances, so the
			// binding spans iseg up to the current position; returning right after a hit means no
			// later setEnd touches frames already handed out.
			value = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, value));
			while (exp != Compound.nil)
			{
				{
					// Example: for a list (a (H x) b) where only (H x) matches, the try at a is
					// empty, exp moves to ((H x) b) and the segment end moves with it, so the
					// match binds a prefix covering a and a tail covering b.
					if ((results = MatchSequenceRest(exp, cframe, env, globals)) != KStream.theEmptyStream)
						return results.interleave(new GenericPromise(this, 10, new object[]{exp, iseg, newframe, env, globals}));
				}
				exp = exp.cdr;
				value.setEnd(exp);
			}
			// Reached only when exp is nil, where MatchSequenceRest returns the empty stream, so
			// running off the list ends the stream.
			return MatchSequenceRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// Matches the element at the current position and, for each resulting frame, continues
		/// through label 9, which binds the tail after that element.
		/// </summary>
		public Flowable MatchSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
				return MatchElement(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[]{exp.cdr, env, globals}));
			else
				return KStream.theEmptyStream;
		}

		public Flowable StartSequenceMatch(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentTail(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds TailSegmentKey to the segment from exp to the end of the list and returns that
		/// frame as the single result for this match.
		/// </summary>
		public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// A null from wfeCheckExpression rejects the element; any non-null result is treated as a
		/// Compound.
		/// </summary>
		public Flowable MatchElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchPrefixedSequence((Compound) exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only a non-empty compound whose first item equals the pattern-head symbol,
		/// either directly or as the expression inside a typed expression; anything else gives the
		/// empty stream.
		/// </summary>
		public Flowable MatchPrefixedSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if (!exp.car.equalp(Symbols3.PatternHeadSymbol))
					if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.PatternHeadSymbol)))
						return KStream.theEmptyStream;
				// HeadKey holds the original first item, so a typed head keeps its type wrapper.
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindPrefixedRest(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// RestSegmentKey spans the element's items after its head, up to the end of the element.
		/// </summary>
		public Flowable BindPrefixedRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// Works in an environment where a match frame is adjoined, so the four keys resolve to the
		/// bound values. HeadKey's value is applied to the rest segment, the result is crossConsed
		/// onto nil and passed to ConcatFunction, that is crossConsed onto the tail segment and
		/// crossAppended after the prefix segment; SegmentFunction is applied to the whole. Each
		/// apply passes null as its expression argument.
		/// </summary>
		public Flowable BuildResultStream(Environment env, Globals globals)
		{
			return (env.lookupVariable(Symbols3.SegmentFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}

		/// <summary>
		/// Same matching as StartSegmentMatch; this variant differs only in its builder and its
		/// call labels 6, 7 and 8.
		/// </summary>
		public Flowable StartDirectMatch(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return MatchDirectLoop(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Same walk as MatchSegmentLoop, resuming later positions through label 7.
		/// </summary>
		public Flowable MatchDirectLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame newframe = cframe;
			Flowable results = null;
			SegmentAtom value;
			value = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, value));
			while (exp != Compound.nil)
			{
				{
					if ((results = MatchDirectSequence(exp, cframe, env, globals)) != KStream.theEmptyStream)
						return results.interleave(new GenericPromise(this, 7, new object[]{exp, iseg, newframe, env, globals}));
				}
				exp = exp.cdr;
				value.setEnd(exp);
			}
			return MatchDirectSequence(exp, cframe, env, globals);
		}

		/// <summary>
		/// Continues each element match through label 6 to bind the tail.
		/// </summary>
		public Flowable MatchDirectSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
				return MatchDirectElement(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[]{exp.cdr, env, globals}));
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Entry for label 6; binds the tail exactly as BindSegmentTail does.
		/// </summary>
		public Flowable StartDirectSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindDirectTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindDirectTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// Same element check as MatchElement.
		/// </summary>
		public Flowable MatchDirectElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchDirectPrefixed((Compound) exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Same head test and bindings as MatchPrefixedSequence.
		/// </summary>
		public Flowable MatchDirectPrefixed(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if (!exp.car.equalp(Symbols3.PatternHeadSymbol))
					if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.PatternHeadSymbol)))
						return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindDirectPrefixedRest(exp, exp, cframe, env, globals);
		}

		public Flowable BindDirectPrefixedRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// Same construction as BuildResultStream, with AlternateFunction as the outer function.
		/// </summary>
		public Flowable BuildAlternateResult(Environment env, Globals globals)
		{
			return (env.lookupVariable(Symbols3.AlternateFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}

		/// <summary>
		/// One-or-more variant, using call labels 3, 4 and 5.
		/// </summary>
		public Flowable StartOneOrMore(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return MatchOneOrMoreLoop(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Same walk as MatchSegmentLoop, resuming later positions through label 4.
		/// </summary>
		public Flowable MatchOneOrMoreLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame newframe = cframe;
			Flowable results = null;
			SegmentAtom value;
			value = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, value));
			while (exp != Compound.nil)
			{
				{
					if ((results = MatchOneOrMoreSequence(exp, cframe, env, globals)) != KStream.theEmptyStream)
						return results.interleave(new GenericPromise(this, 4, new object[]{exp, iseg, newframe, env, globals}));
				}
				exp = exp.cdr;
				value.setEnd(exp);
			}
			return MatchOneOrMoreSequence(exp, cframe, env, globals);
		}

		/// <summary>
		/// Continues each element match through label 3 to bind the tail.
		/// </summary>
		public Flowable MatchOneOrMoreSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
				return MatchOneOrMoreElement(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals}));
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Entry for label 3; binds the tail exactly as BindSegmentTail does.
		/// </summary>
		public Flowable StartOneOrMoreTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindOneOrMoreTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindOneOrMoreTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		public Flowable MatchOneOrMoreElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchOneOrMorePrefixed((Compound) exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Same head test and bindings as MatchPrefixedSequence.
		/// </summary>
		public Flowable MatchOneOrMorePrefixed(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if (!exp.car.equalp(Symbols3.PatternHeadSymbol))
					if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.PatternHeadSymbol)))
						return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindOneOrMorePrefixedRest(exp, exp, cframe, env, globals);
		}

		public Flowable BindOneOrMorePrefixedRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// Same construction as BuildResultStream, with OneOrMoreFunction as the outer function.
		/// </summary>
		public Flowable BuildOneOrMoreResult(Environment env, Globals globals)
		{
			return (env.lookupVariable(Symbols3.OneOrMoreFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}

		/// <summary>
		/// Zero-or-more variant, using call labels 0, 1 and 2.
		/// </summary>
		public Flowable StartZeroOrMore(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return MatchZeroOrMoreLoop(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Same walk as MatchSegmentLoop, resuming later positions through label 1.
		/// </summary>
		public Flowable MatchZeroOrMoreLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame newframe = cframe;
			Flowable results = null;
			SegmentAtom value;
			value = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, value));
			while (exp != Compound.nil)
			{
				{
					if ((results = MatchZeroOrMoreSequence(exp, cframe, env, globals)) != KStream.theEmptyStream)
						return results.interleave(new GenericPromise(this, 1, new object[]{exp, iseg, newframe, env, globals}));
				}
				exp = exp.cdr;
				value.setEnd(exp);
			}
			return MatchZeroOrMoreSequence(exp, cframe, env, globals);
		}

		/// <summary>
		/// Continues each element match through label 0 to bind the tail.
		/// </summary>
		public Flowable MatchZeroOrMoreSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
				return MatchZeroOrMoreElement(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals}));
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Entry for label 0; binds the tail exactly as BindSegmentTail does.
		/// </summary>
		public Flowable StartZeroOrMoreTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindZeroOrMoreTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindZeroOrMoreTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		public Flowable MatchZeroOrMoreElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return MatchZeroOrMorePrefixed((Compound) exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Same head test and bindings as MatchPrefixedSequence.
		/// </summary>
		public Flowable MatchZeroOrMorePrefixed(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				if (!exp.car.equalp(Symbols3.PatternHeadSymbol))
					if (!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(Symbols3.PatternHeadSymbol)))
						return KStream.theEmptyStream;
				cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindZeroOrMorePrefixedRest(exp, exp, cframe, env, globals);
		}

		public Flowable BindZeroOrMorePrefixedRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// Same construction as BuildResultStream, with ZeroOrMoreFunction as the outer function.
		/// </summary>
		public Flowable BuildZeroOrMoreResult(Environment env, Globals globals)
		{
			return (env.lookupVariable(Symbols3.ZeroOrMoreFunction).apply(env.lookupVariable(Symbols3.SegmentKey).crossAppend(env.lookupVariable(Symbols3.ConcatFunction).apply(env.lookupVariable(Symbols3.HeadKey).apply(env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(Compound.nil))), null, globals));
		}

		/// <summary>
		/// Dispatches continuations created by this class: state holds the values captured when the
		/// object was built, and arg is the value the stream supplies. Labels come in triples per
		/// variant: one binds the tail after a matched element, one resumes the loop at
		/// state[0].cdr with the saved frame, and one builds the result.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable returnValue = null;

			switch (label)
			{
				// arg is the frame produced by matching the element; state[0] is the list after
				// that element.
				case 0:
					returnValue = StartZeroOrMoreTail(((Compound) state[0]), (Frame) arg, ((Environment) state[1]), ((Globals) state[2]));
					break;

				// state[0] is the position that just matched; resuming at its cdr keeps that
				// position from being tried twice.
				case 1:
					returnValue = MatchZeroOrMoreLoop(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;

				// Takes the frame from the head of arg and adjoins it to the captured env. The
				// environment is stored in the static InternalFunction.addjoinresult before
				// building, so that field holds the most recently adjoined environment.
				case 2:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					returnValue = BuildZeroOrMoreResult(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;

				// Tail binding for the one-or-more variant, laid out like case 0.
				case 3:
					returnValue = StartOneOrMoreTail(((Compound) state[0]), (Frame) arg, ((Environment) state[1]), ((Globals) state[2]));
					break;

				// Loop resume for the one-or-more variant, laid out like case 1.
				case 4:
					returnValue = MatchOneOrMoreLoop(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;

				// Result build for the one-or-more variant, laid out like case 2.
				case 5:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					returnValue = BuildOneOrMoreResult(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;

				// Tail binding for the alternate variant.
				case 6:
					returnValue = StartDirectSequence(((Compound) state[0]), (Frame) arg, ((Environment) state[1]), ((Globals) state[2]));
					break;

				// Loop resume for the alternate variant.
				case 7:
					returnValue = MatchDirectLoop(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;

				// Result build for the alternate variant.
				case 8:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					returnValue = BuildAlternateResult(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;

				// Tail binding for the segment variant.
				case 9:
					returnValue = StartSequenceMatch(((Compound) state[0]), (Frame) arg, ((Environment) state[1]), ((Globals) state[2]));
					break;

				// Loop resume for the segment variant.
				case 10:
					returnValue = MatchSegmentLoop(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
					break;

				// Result build for the segment variant, reached from apply when exp is nil.
				case 11:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					returnValue = BuildResultStream(InternalFunction.addjoinresult, ((Globals) state[0]));
					break;
			}

			// Stays null for a label outside 0 to 11.
			return returnValue;
		}
	}
}
