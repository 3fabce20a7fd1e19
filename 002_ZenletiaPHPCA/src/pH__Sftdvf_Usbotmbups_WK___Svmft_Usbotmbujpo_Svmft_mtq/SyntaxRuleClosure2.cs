/*
 * Rewrites an argument list by one of four rules, chosen by the id given at construction, each
 * matching the list against a pattern and rebuilding it from the bound variables. Matchers return
 * a stream of frames binding XSymbol, YSymbol, S0 and S1. apply adjoins the first frame to the
 * closure environment and runs a builder, or, when exp is RuleSymbols.CallXOperator, flatmaps
 * every frame through call. call is the single continuation entry point: each label and its state
 * array layout are fixed where the GenericInternalFunction or GenericPromise is created, so both
 * sides must change together.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{

	[Serializable]
	public class SyntaxRuleClosure2 : ClosureAtom
	{

		/// <summary>
		/// Selects the rule in apply: 3 joins two adjacent elements, 2 drops one element, 1 and 0
		/// match a one-element list. Any other value leaves tempEnvs null, so apply returns null.
		/// </summary>
		private int closureid = 0;

		public SyntaxRuleClosure2(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Runs the selected matcher on args and builds the result from the matching frames. If
		/// nothing matches, the result depends on exp: an empty stream for CallXOperator, exp
		/// itself if it is a symbol, otherwise an exception.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable forResult = null;
			Flowable tempEnvs = null;
			switch (closureid)
			{
				case 3:
					tempEnvs = MatchPattern(args, env, globals);
					if (tempEnvs != KStream.theEmptyStream)
					{
						// Outside the CallXOperator case only the first match is used, and later
						// split points are never forced.
						if (exp != RuleSymbols.CallXOperator)
						{
							forResult = BuildTemplateExpansion(env.adjoin((Frame)tempEnvs.getHead()), globals);
						}
						else
						{
							// Label 9 in call rebuilds a template result for every frame in the
							// stream.
							forResult = tempEnvs.flatmap(new GenericInternalFunction(this, 9, new object[]
							{
								 globals
							}));
						}
					}
					break;
				case 2:
					// Finds an element equal to AtomTable.EmptyString and removes it.
					tempEnvs = MatchLiteralSequence(args, env, globals);
					if (tempEnvs != KStream.theEmptyStream)
					{
						if (exp != RuleSymbols.CallXOperator)
						{
							forResult = BuildSequenceResult(env.adjoin((Frame)tempEnvs.getHead()), globals);
						}
						else
						{
							forResult = tempEnvs.flatmap(new GenericInternalFunction(this, 3, new object[]
							{
								 globals
							}));
						}
					}
					break;
				case 1:
					// Accepts a single element that passes the StringCheck predicate and returns
					// that element.
					tempEnvs = MatchSingleElement(args, env, globals);
					if (tempEnvs != KStream.theEmptyStream)
					{
						if (exp != RuleSymbols.CallXOperator)
						{
							forResult = LookupPatternVariable(env.adjoin((Frame)tempEnvs.getHead()), globals);
						}
						else
						{
							forResult = tempEnvs.flatmap(new GenericInternalFunction(this, 1, new object[]
							{
								 globals
							}));
						}
					}
					break;
				case 0:
					// Like case 1 but without a predicate check, and without the CallXOperator
					// branch, so only the first frame is used.
					tempEnvs = MatchSingleBinding(args, env, globals);
					if (tempEnvs != KStream.theEmptyStream)
					{
						forResult = LookupSingleVariable(env.adjoin((Frame)tempEnvs.getHead()), globals);
					}
					break;
			}
			// Also reached when a matcher returned an empty stream, because forResult is still
			// null at this point.
			if (tempEnvs == KStream.theEmptyStream)
			{
				if (exp == RuleSymbols.CallXOperator)
				{
					forResult = KStream.theEmptyStream;
				}
				else
				{
					if (exp is SymbolAtom)
					{
						forResult = exp;
					}
					else
					{
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
					}
				}
			}
			return forResult;
		}

		/// <summary>
		/// Continuation dispatcher. Labels 0, 4 and 5 keep a frame per non-FALSE predicate value,
		/// labels 1, 3 and 9 build results, labels 2 and 8 resume scans, and labels 6 and 7
		/// continue a pair match.
		/// </summary>
		public override Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
				case 0:
					if (!(arg == Globals.FALSE))
					{
						result = (Flowable)state[0];
					}
					else
					{
						return KStream.theEmptyStream;
					}
					break;
				case 9:
					// The adjoined environment goes into a shared static field before the build,
					// so this call overwrites whatever a previous continuation left there.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = BuildTemplateExpansion(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 3:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = BuildSequenceResult(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 8:
					// Resumes the scan one position past where the last match started. It uses the
					// saved frame that has no S0 binding, so a fresh S0 segment is created.
					result = MatchEllipsisSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 7:
					// Receives the frame with X bound and tries to bind Y to the next element.
					result = MatchPairPattern((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 6:
					result = MatchEllipsisTail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 5:
					if (!(arg == Globals.FALSE))
					{
						result = (Flowable)state[0];
					}
					else
					{
						return KStream.theEmptyStream;
					}
					break;
				case 4:
					if (!(arg == Globals.FALSE))
					{
						result = (Flowable)state[0];
					}
					else
					{
						return KStream.theEmptyStream;
					}
					break;
				case 1:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = LookupPatternVariable(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 2:
					result = MatchSequenceItems(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
			}
			return result;
		}

		/// <summary>
		/// Lazily tries each split point of the list. S0 holds the prefix before the current
		/// position, and the remainder is handed to MatchEachItem. The first success is returned
		/// interleaved with a promise for the remaining split points.
		/// </summary>
		public Flowable MatchEllipsisSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame tmpframe = cframe;
			Flowable tempEnv = null;
			// The segment object is already inside the binding, so later setEnd calls change what
			// S0 covers in cframe.
			SegmentAtom segmentpart = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S0, segmentpart));
			// exp advances first and then the segment end moves to it, so S0 always spans iseg up
			// to the current position, excluding it.
			for (; exp != Compound.nil; exp = exp.cdr, segmentpart.setEnd(exp))
			{
				if ((tempEnv = MatchEachItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					return tempEnv.interleave(new GenericPromise(this, 8, new object[]
					{
						 exp,
						 iseg,
						 tmpframe,
						 env,
						 globals
					}));
				}
			}
			// exp is nil here, so MatchEachItem returns an empty stream.
			return MatchEachItem(exp, cframe, env, globals);
		}

		public Flowable MatchPattern(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			return MatchEllipsisSequence(exp, exp, frame, env, globals);
		}

		public Flowable MatchEllipsisTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindEllipsisRest(exp, exp, cframe, env, globals);
		}

		public Flowable MatchEachItem(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				// Binds X to the current element and keeps the frame only if the predicate accepts
				// X. Label 7 then tries to match Y against the element that follows.
				return MatchRestOfPair(BindPatternCar(exp.car, cframe, env, globals), env, globals).flatmap(new GenericInternalFunction(this, 7, new object[]
				{
					 exp.cdr,
					 env,
					 globals
				}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchPairPattern(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				// Binds Y to the element after X, filters it by the predicate, then label 6 binds
				// S1 to whatever follows Y.
				return CheckRestMatch(BindPatternHead(exp.car, cframe, env, globals), env, globals).flatmap(new GenericInternalFunction(this, 6, new object[]
				{
					 exp.cdr,
					 env,
					 globals
				}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable BindEllipsisRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// S1 is the tail from exp to the end of the list, and it may be empty.
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Turns the predicate result into frames. Empty gives empty, and a single value gives the
		/// frame unless the value is FALSE. A stream of several values gives the frame once per
		/// non-FALSE value via label 5.
		/// </summary>
		public Flowable CheckRestMatch(Flowable matchresult, Environment env, Globals globals)
		{
			if (matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				Flowable scond = null;
				scond = ApplyRestMatcher(env.adjoin((Frame)matchresult), globals);
				if (scond == KStream.theEmptyStream)
				{
					scond = KStream.theEmptyStream;
				}
				else
				{
					if (scond.isSingletonStream())
					{
						if (scond != Globals.FALSE)
						{
							scond = matchresult;
						}
						else
						{
							scond = KStream.theEmptyStream;
						}
					}
					else
					{
						scond = scond.flatmap(new GenericInternalFunction(this, 5, new object[]
						{
							 matchresult
						}));
					}
				}
				return scond;
			}
		}

		public Flowable ApplyRestMatcher(Environment env, Globals globals)
		{
			// Looks up the predicate and applies it to the one-element list (Y).
			return env.lookupVariable(RuleSymbols.StringCheck).apply(env.lookupVariable(RuleSymbols.YSymbol).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindPatternHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.YSymbol, exp));
			return cframe;
		}

		public Flowable MatchRestOfPair(Flowable matchresult, Environment env, Globals globals)
		{
			if (matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				Flowable scond = null;
				scond = ApplyPairMatcher(env.adjoin((Frame)matchresult), globals);
				if (scond == KStream.theEmptyStream)
				{
					scond = KStream.theEmptyStream;
				}
				else
				{
					if (scond.isSingletonStream())
					{
						if (scond != Globals.FALSE)
						{
							scond = matchresult;
						}
						else
						{
							scond = KStream.theEmptyStream;
						}
					}
					else
					{
						scond = scond.flatmap(new GenericInternalFunction(this, 4, new object[]
						{
							 matchresult
						}));
					}
				}
				return scond;
			}
		}

		public Flowable ApplyPairMatcher(Environment env, Globals globals)
		{
			return env.lookupVariable(RuleSymbols.StringCheck).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindPatternCar(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp));
			return cframe;
		}

		public Flowable BuildTemplateExpansion(Environment env, Globals globals)
		{
			// Applies ConcatMarker to S0 ++ (StringAppend(X Y) :: S1). For example, with (a b c d)
			// where b and c pass, S0=(a), X=b, Y=c and S1=(d), so the arguments become (a,
			// StringAppend(b c), d).
			return env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(env.lookupVariable(RuleSymbols.YSymbol).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil))), null, globals);
		}

		public Flowable MatchLiteralSequence(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			return MatchSequenceItems(exp, exp, frame, env, globals);
		}

		public Flowable MatchSequenceItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame tmpframe = cframe;
			Flowable tempEnv = null;
			SegmentAtom segmentpart = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S0, segmentpart));
			for (; exp != Compound.nil; exp = exp.cdr, segmentpart.setEnd(exp))
			{
				if ((tempEnv = MatchLeadingKeyword(exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					return tempEnv.interleave(new GenericPromise(this, 2, new object[]
					{
						 exp,
						 iseg,
						 tmpframe,
						 env,
						 globals
					}));
				}
			}
			return MatchLeadingKeyword(exp, cframe, env, globals);
		}

		public Flowable MatchLeadingKeyword(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Only an element equal (by equalp) to AtomTable.EmptyString matches. It is skipped,
			// and the rest of the list becomes S1.
			if (exp != Compound.nil && (exp.car).equalp(AtomTable.EmptyString))
			{
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return BindKeywordRest(exp, exp, cframe, env, globals);
		}

		public Flowable BindKeywordRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		public Flowable BuildSequenceResult(Environment env, Globals globals)
		{
			// Applies ConcatMarker to S0 ++ S1, which drops the matched element. For example, (a E
			// b) with E the matched element gives (a b).
			return env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(env.lookupVariable(RuleSymbols.S1).crossAppend(Compound.nil)), null, globals);
		}

		public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			// The list must have exactly one element: both nil and longer lists give an empty
			// stream.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return CheckSingleMatch(BindSingleItem(exp.car, frame, env, globals), env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable CheckSingleMatch(Flowable matchresult, Environment env, Globals globals)
		{
			if (matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				Flowable scond = null;
				scond = ApplySingleMatcher(env.adjoin((Frame)matchresult), globals);
				if (scond == KStream.theEmptyStream)
				{
					scond = KStream.theEmptyStream;
				}
				else
				{
					if (scond.isSingletonStream())
					{
						if (scond != Globals.FALSE)
						{
							scond = matchresult;
						}
						else
						{
							scond = KStream.theEmptyStream;
						}
					}
					else
					{
						// Label 0 keeps the frame once for each non-FALSE value of a multi-valued
						// predicate result.
						scond = scond.flatmap(new GenericInternalFunction(this, 0, new object[]
						{
							 matchresult
						}));
					}
				}
				return scond;
			}
		}

		public Flowable ApplySingleMatcher(Environment env, Globals globals)
		{
			return env.lookupVariable(RuleSymbols.StringCheck).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindSingleItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp));
			return cframe;
		}

		public Flowable LookupPatternVariable(Environment env, Globals globals)
		{
			// X holds the single element that passed the predicate.
			return env.lookupVariable(RuleSymbols.XSymbol);
		}

		public Flowable MatchSingleBinding(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			// Same one-element requirement as MatchSingleElement, but the frame is returned
			// directly with no predicate check.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
				return frame;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable LookupSingleVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(RuleSymbols.XSymbol);
		}
	}

}
