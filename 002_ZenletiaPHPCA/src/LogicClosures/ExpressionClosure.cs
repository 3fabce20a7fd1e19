/*
 * Each instance is a callable closure over a captured environment, and its closureid picks one of
 * four bodies that act on the Expression variable. Ids 0, 1 and 2 take no arguments. They return
 * Expression's complete name, its computed handle or its type symbol. Id 3 takes exactly one
 * argument, which it binds as Tl. It first runs an equality test whose true/false outcome is
 * routed back through ifmethod. Then it returns the PercentJoker result. A call with the wrong
 * argument shape goes to a shared fallback that depends on the exp passed to apply.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.LogicClosures
{
	[System.Serializable]
	public class ExpressionClosure : ClosureAtom
	{

		/// <summary>
		/// Set once by the constructor and only read by apply's switch; values outside 0–3 leave
		/// apply returning null.
		/// </summary>
		int closureid = 0;

		public ExpressionClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			// Labels 2165 and 2166 are the two values ApplyPercentJoker hands to
			// ifinternalfunction; any other label returns null.
			switch (label)
			{
				case 2165:
					result = Globals.TRUE;
					break;
				case 2166:
					Flowable setInside = MUtils.the_sexecuting(MappingSymbols.SetInsideJokerStatement, env.lookupVariable(MappingSymbols.Expression));
					// The one-element list holding TRUE is built on first use and then shared
					// through PrimitiveConstants, so later calls reuse the same Compound.
					Compound trueArgs = PrimitiveConstants.CachedCompoundA;
					if (trueArgs == null)
					{
						trueArgs = new Compound((Sexp)Globals.TRUE, Compound.nil);
						PrimitiveConstants.CachedCompoundA = trueArgs;
					}
					result = setInside.apply(trueArgs, null, globals);
					break;
			}
			return result;
		}

		public Flowable MatchTlArgs(Compound exp, Environment env, Globals globals)
		{
			Frame f = PairFrame.nil;
			// Accepts exactly one argument: for (x) Tl is bound to x, while () or (x y) yield
			// theEmptyStream, which apply treats as a mismatch.
			if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				f = f.addBinding(new Binding(MappingSymbols.Tl, (Flowable)exp.car));
			}
			else
				return KStream.theEmptyStream;
			return f;
		}

		public Flowable ApplyPercentJoker(Environment env, Globals globals)
		{
			// The returned stream is forced here only for its side effects, so the label-2166
			// work, if chosen, has happened before the PercentJoker call below; the value itself
			// is discarded. The arguments are the list (Expression, ThisSymbol()).
			env.lookupVariable(MappingSymbols.IsEqual).apply(env.lookupVariable(MappingSymbols.Expression).crossCons(env.lookupVariable(MappingSymbols.ThisSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(2166, 2165, this, env, globals)).forceAllSolutions();
			// Builds (Arrow(Expression)) and passes that one-element list to PercentJoker, whose
			// result is the closure's result.
			return env.lookupVariable(MappingSymbols.PercentJoker).apply(env.lookupVariable(MappingSymbols.Arrow).apply(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
		}

		public Flowable TypeSymbolOfExpression(Environment env, Globals globals)
		{
			return env.lookupVariable(MappingSymbols.GetTypeSymbol).apply(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil), null, globals);
		}

		public Flowable CalcHandleOfExpression(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(MappingSymbols.CalcHandle, env.lookupVariable(MappingSymbols.Expression)).apply(Compound.nil, null, globals);
		}

		public Flowable CompleteNameOfExpression(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(MappingSymbols.GetCompleteName, env.lookupVariable(MappingSymbols.Expression)).apply(Compound.nil, null, globals);
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable envh = null;

			// Each case either binds its arguments in a fresh frame and runs its body, or leaves
			// envh as theEmptyStream to signal a mismatch.
			switch (closureid)
			{

				case 3:
					envh = MatchTlArgs(args, env, globals);
					if (envh != KStream.theEmptyStream)
						result = ApplyPercentJoker(env.adjoin((Frame)envh.getHead()), globals);
					break;
				case 2:
					if (args == Compound.nil)
					{
						// envh is set to PairFrame.nil rather than left null so the no-argument
						// match is not mistaken for a mismatch, and the body still runs in an
						// adjoined frame.
						envh = PairFrame.nil;
						result = TypeSymbolOfExpression(env.adjoin((Frame)envh.getHead()), globals);
					}
					else
						envh = KStream.theEmptyStream;
					break;
				case 1:
					if (args == Compound.nil)
					{
						envh = PairFrame.nil;
						result = CalcHandleOfExpression(env.adjoin((Frame)envh.getHead()), globals);
					}
					else
						envh = KStream.theEmptyStream;
					break;
				case 0:
					if (args == Compound.nil)
					{
						envh = PairFrame.nil;
						result = CompleteNameOfExpression(env.adjoin((Frame)envh.getHead()), globals);
					}
					else
						envh = KStream.theEmptyStream;
					break;
			}

			// On mismatch, CallXOperator yields an empty stream, any other symbol is returned
			// unchanged, and any other exp raises OutOfTheLanguageException.
			if (envh == KStream.theEmptyStream)
			{
				if (exp == MappingSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
	}
}
