/*
 * Implements a set of pattern-matching closures chosen by the id given at construction. apply
 * matches the argument list against that id's pattern, adjoins the resulting binding frame to the
 * captured environment and evaluates that id's body, while unmatched calls fall through to a
 * shared failure path. The body for id 2 builds a new id-3 closure over its own extended
 * environment and maps it across InitValues, so that closure's lookups of Sco resolve to the
 * binding id 2 made. Id 1 can also run once per frame through call, which writes the adjoined
 * environment into the shared InternalFunction.addjoinresult before using it.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.util;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Closures6
{
	[System.Serializable]
	public class DefineClosure3 : ClosureAtom
	{

		/// <summary>
		/// Succeeds only for a list of exactly one element that AMHelper.isType accepts as Scope,
		/// binding it to Sco. An empty list, a longer list or a rejected type yields the empty
		/// stream.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			{
				if ((exp != Compound.nil && exp.cdr == Compound.nil))
				{

					if (AMHelper.isType(WellKnownSymbols.Scope, exp.car, env, globals))
					{
						cframe = cframe.addBinding(new Binding(WellKnownSymbols.Sco, exp.car));
					}

					else
					{
						return KStream.theEmptyStream;
					}
					return cframe;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
		}

		/// <summary>
		/// Body for id 2. The steps run in this order because MyType is set from Arrtype, which
		/// exists only after the second step defines it.
		/// </summary>
		public Flowable ExpandDefinition(Environment env, Globals globals)
		{
			// The first EmptyTag result is forced for its effect, and its value is not kept.
			env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Compound.nil, (Flowable) null, globals).forceAllSolutions();
			((Sexp) (env.defineVariable(WellKnownSymbols.Arrtype, env.lookupVariable(WellKnownSymbols.BangKeyword).apply(env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Compound.nil, (Flowable) null, globals).crossCons(Compound.nil), (Flowable) null, globals)))).forceAllSolutions();
			// The id-3 closure captures env, which holds the Sco binding, so each InitValues
			// element mapped through it sees that binding in BuildExpansion.
			env.lookupVariable(WellKnownSymbols.MapSegment).apply(new DefineClosure3(3, env, globals).crossCons(env.lookupVariable(WellKnownSymbols.InitValues).crossCons(Compound.nil)), (Flowable) null, globals).forceAllSolutions();
			return env.setVariable(WellKnownSymbols.MyType, env.lookupVariable(WellKnownSymbols.Arrtype));
		}

		/// <summary>
		/// Succeeds for exactly one argument and binds it to X, with no type check, unlike
		/// MatchSingleArgument.
		/// </summary>
		public Flowable MatchHeadArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			{
				if ((exp != Compound.nil && exp.cdr == Compound.nil))
				{
					cframe = cframe.addBinding(new Binding(WellKnownSymbols.X, exp.car));
					return cframe;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
		}

		/// <summary>
		/// Body for id 3: defines Elemtype as ToTypeMarker applied to X and Sco. X comes from this
		/// call's frame, and Sco comes from the environment captured when id 2 built this closure.
		/// </summary>
		public Flowable BuildExpansion(Environment env, Globals globals)
		{
			return env.defineVariable(WellKnownSymbols.Elemtype, env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.X).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons(Compound.nil)), (Flowable) null, globals));
		}

		/// <summary>
		/// Needs at least one argument: binds the first to Tl and hands the rest to BuildSegment.
		/// For args (a b c), Tl is a and Params wraps (b c); for (a), Params wraps the empty list.
		/// </summary>
		public Flowable MatchSegments(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			{
				if (exp != Compound.nil)
				{
					cframe = cframe.addBinding(new Binding(WellKnownSymbols.Tl, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			return BuildSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BuildSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.Params, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Body for id 1: AddSupport is called with SuppOrderedMap and forced before the
		/// PercentCall expression is built and returned unforced.
		/// </summary>
		public Flowable ApplyPattern(Environment env, Globals globals)
		{
			env.lookupVariable(WellKnownSymbols.AddSupport).apply(env.lookupVariable(WellKnownSymbols.SuppOrderedMap).crossCons(Compound.nil), (Flowable) null, globals).forceAllSolutions();
			// The one-element ListTag compound is built on first use and cached in
			// SexpLiterals.CachedCompound3, which ApplyEmptyPattern also reads and fills.
			return env.lookupVariable(WellKnownSymbols.PercentCall).apply(env.lookupVariable(WellKnownSymbols.PercentId).apply(((SexpLiterals.CachedCompound3 != (Compound) null) ? SexpLiterals.CachedCompound3 : (SexpLiterals.CachedCompound3 = ((new Compound(SexpLiterals.ListTag, Compound.nil))))), (Flowable) null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentParam).apply(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.InitValues).crossCons(Compound.nil), (Flowable) null, globals).crossAppend(Compound.nil), (Flowable) null, globals).crossCons(Compound.nil)), (Flowable) null, globals);
		}

		/// <summary>
		/// Body for id 0, reached only when the argument list is empty.
		/// </summary>
		public Flowable ApplyEmptyPattern(Environment env, Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.Segment).apply(((SexpLiterals.CachedCompound3 != (Compound) null) ? SexpLiterals.CachedCompound3 : (SexpLiterals.CachedCompound3 = ((new Compound(SexpLiterals.ListTag, Compound.nil))))), (Flowable) null, globals);
		}

		/// <summary>
		/// Continuation for id 1 under CallXOperator: label 0 takes each frame from the match
		/// stream, adjoins it to the captured environment and runs ApplyPattern with the Globals
		/// passed in state[0]. Other labels return null.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable result = null;

			switch (label)
			{
				case 0:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = ApplyPattern(InternalFunction.addjoinresult, (Globals) (state[0]));
					break;
				}
			}
			return result;
		}

		private int closureid = 0;
		public DefineClosure3(int cid, Environment env, Globals globals)
			: base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Each id sets matchresult to a frame or to the empty stream, and a match runs that id's
		/// body. An id outside 0 to 3 leaves both matchresult and result null and returns null.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matchresult = null;

			switch (closureid)
			{
				case 3:
				{
					matchresult = MatchHeadArgument(args, env, globals);

					if (matchresult != KStream.theEmptyStream)
					{
						result = BuildExpansion(env.adjoin((Frame) matchresult.getHead()), globals);
					}
					break;
				}
				case 2:
				{
					matchresult = MatchSingleArgument(args, env, globals);

					if (matchresult != KStream.theEmptyStream)
					{
						result = ExpandDefinition(env.adjoin((Frame) matchresult.getHead()), globals);
					}
					break;
				}
				case 1:
				{
					matchresult = MatchSegments(args, env, globals);

					if (matchresult != KStream.theEmptyStream)
					{
						{
							// With CallXOperator the body runs once per frame through call label 0
							// and yields a flattened stream; otherwise only the first frame is
							// used.
							if (exp != WellKnownSymbols.CallXOperator)
							{
								result = ApplyPattern(env.adjoin((Frame) matchresult.getHead()), globals);
							}
							else
							{
								result = matchresult.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
							}
						}
					}
					break;
				}
				case 0:
				{
					if (args == Compound.nil)
					{
						matchresult = PairFrame.nil;
						result = ApplyEmptyPattern(env.adjoin((Frame) matchresult.getHead()), globals);
					}
					else
					{
						matchresult = KStream.theEmptyStream;
					}
					break;
				}
			}

			// A failed match returns the empty stream for CallXOperator, returns exp itself when
			// it is a symbol, and throws OutOfTheLanguageException for anything else.
			if (matchresult == KStream.theEmptyStream)
			{
				if (exp == WellKnownSymbols.CallXOperator)
				{
					result = KStream.theEmptyStream;
				}
				else
				{
					if (exp is SymbolAtom)
					{
						result = exp;
					}
					else
					{
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			return result;
		}
	}
}
