/*
 * Defines a two-argument closure that binds Name and IsVar, accepts the call only when IsBoolean
 * applied to IsVar is not FALSE, and then runs RunClause in the extended environment. The guard
 * may yield one value or a stream; for a stream, call label 0 keeps the frame once per non-FALSE
 * value. RunClause defines Tmp from DollarId of Name and chains two ifinternalfunction stages
 * whose labels select cases in ifmethod, so those labels must stay in step with its switch.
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
	public class MatchClosure : ClosureAtom
	{

		/// <summary>
		/// Branch bodies for the ifinternalfunction stages in RunClause. Labels 489 and 490 give
		/// TRUE and FALSE. Label 491 applies SetVariableFunction to Tmp with TRUE, and label 492
		/// applies SetContextClassification to Tmp with ConstantName.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;

			switch (label)
			{
				case 491:
				{
					Flowable w = MUtils.the_sexecuting(WellKnownSymbols.SetVariableFunction, env.lookupVariable(WellKnownSymbols.Tmp)).apply(((SexpLiterals.CachedCompound8 != (Compound) null) ? SexpLiterals.CachedCompound8 : (SexpLiterals.CachedCompound8 = ((new Compound(Globals.TRUE, Compound.nil))))), (Flowable) null, globals);
					result = w;
					break;
				}
				case 492:
				{
					result = MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification, env.lookupVariable(WellKnownSymbols.Tmp)).apply(WellKnownSymbols.ConstantName.crossCons(Compound.nil), (Flowable) null, globals);
					break;
				}
				case 489:
				{
					result = Globals.TRUE;
					break;
				}
				case 490:
				{
					result = Globals.FALSE;
					break;
				}
			}
			return result;

		}

		/// <summary>
		/// Accepts exactly two arguments, binding the first to Name and the second to IsVar before
		/// the guard runs. For (n v), Name is n and IsVar is v; zero, one, or three or more
		/// arguments yield the empty stream.
		/// </summary>
		public Flowable MatchArguments(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			{
				if (exp != Compound.nil)
				{
					cframe = cframe.addBinding(new Binding(WellKnownSymbols.Name, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			if ((exp != Compound.nil && exp.cdr == Compound.nil))
			{
				return CheckMatchResult(BindExpression(exp.car, cframe, env, globals), env, globals);
			}
			
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Here matchresult is the frame itself, so it is cast to Frame directly rather than read
		/// through getHead.
		/// </summary>
		public Flowable CheckMatchResult(Flowable matchresult, Environment env, Globals globals)
		{
			if (matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				Flowable result = null;
				result = EvaluateCondition(env.adjoin((Frame) matchresult), globals);
				if (result == KStream.theEmptyStream)
				{
					result = KStream.theEmptyStream;
				}
				else
				{
					// A single FALSE rejects the match, and any other single value keeps the frame
					// unchanged.
					if (result.isSingletonStream())
					{
						if (result != Globals.FALSE)
						{
							result = matchresult;
						}
						else
						{
							result = KStream.theEmptyStream;
						}
					}
					else
					{
						// For a multi-valued guard, call label 0 maps each value to the saved
						// frame or to the empty stream, so the frame can appear once per non-FALSE
						// value.
						result = result.flatmap(new GenericInternalFunction(this, 0, new object[] { matchresult }));
					}
				}
				return result;
			}
		}

		public Flowable EvaluateCondition(Environment env, Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.IsBoolean).apply(env.lookupVariable(WellKnownSymbols.IsVar).crossCons(Compound.nil), (Flowable) null, globals);
		}

		public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.IsVar, exp));
			return cframe;
		}

		/// <summary>
		/// Tmp must be defined before the conditional stages because labels 491 and 492 look it up.
		/// Its final value is what the closure returns.
		/// </summary>
		public Flowable RunClause(Environment env, Globals globals)
		{
			((Sexp) (env.defineVariable(WellKnownSymbols.Tmp, env.lookupVariable(WellKnownSymbols.DollarId).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), (Flowable) null, globals)))).forceAllSolutions();
			// Each IsVar value passes through the 490/489 stage and then the 492/491 stage, all
			// forced here so their calls on Tmp finish before Tmp is returned.
			env.lookupVariable(WellKnownSymbols.IsVar).flatmap(new ifinternalfunction(490, 489, this, env, globals)).flatmap(new ifinternalfunction(492, 491, this, env, globals)).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.Tmp);
		}

		/// <summary>
		/// Label 0 serves the guard stream in CheckMatchResult. Label 1 runs RunClause per frame
		/// for calls made with CallXOperator, storing the adjoined environment in the shared
		/// InternalFunction.addjoinresult first.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable result = null;

			switch (label)
			{
				case 0:
				{
					if (arg != Globals.FALSE)
					{
						result = (Flowable) state[0];
					}
					else
					{
						return KStream.theEmptyStream;
					}
					break;
				}
				case 1:
				{
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = RunClause(InternalFunction.addjoinresult, (Globals) (state[0]));
					break;
				}
			}

			return result;

		}

		private int closureid = 0;
		public MatchClosure(int cid, Environment env, Globals globals)
			: base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Only id 0 has a pattern. Any other id leaves matchresult null, so neither the body nor
		/// the failure path runs and null is returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matchresult = null;

			switch (closureid)
			{
				case 0:
				{
					matchresult = MatchArguments(args, env, globals);

					if (matchresult != KStream.theEmptyStream)
					{
						{
							if (exp != WellKnownSymbols.CallXOperator)
							{
								result = RunClause(env.adjoin((Frame) matchresult.getHead()), globals);
							}
							else
							{
								result = matchresult.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
							}
						}
					}
					break;
				}
			}

			// Same failure handling as DefineClosure3: the empty stream for CallXOperator, exp
			// itself for a symbol, and OutOfTheLanguageException otherwise.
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
