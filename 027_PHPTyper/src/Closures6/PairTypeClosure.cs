/*
 * Provides four closure behaviours, chosen by closureid, over the environment captured at
 * construction. Ids 0 and 2 take no arguments and return the current m2644 value. Id 1 takes one
 * argument of type z12677 and calls the m2672 closure. Id 3 takes one argument of type z12689 and
 * stores it in m2650. Arguments are checked and bound into a fresh frame, and a body helper then
 * runs in the environment extended with that frame.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.datasources;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.bool_machine;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.modules;
using Zenletia.Kablok.Runtime.evaluator.modules.types;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.vars;

namespace PHPTyper.Closures6
{
	[System.Serializable]
	public class PairTypeClosure : ClosureAtom
	{
		/// <summary>
		/// Accepts only a one-element list. For (x), where x passes isType for z12689, it returns a
		/// frame binding z12685 to x; an empty list, a longer list or a failing type check gives
		/// the empty stream.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
					frame = frame.addBinding(new Binding(KnownSymbols.z12685, exp.car));
				else
					return KStream.theEmptyStream;
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Copies the value bound to z12685 in the adjoined frame into m2650 and returns the result
		/// of setVariable.
		/// </summary>
		public Flowable SetOutputVariable(Environment env, Globals globals)
		{
			return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
		}

		public Flowable ReadNilVariable(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}

		/// <summary>
		/// Uses the same one-element check as BindTypedArgument, but tests for type z12677 and
		/// binds the value to z12675.
		/// </summary>
		public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals))
					frame = frame.addBinding(new Binding(KnownSymbols.z12675, exp.car));
				else
					return KStream.theEmptyStream;
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Calls the closure held in m2672 with an empty argument list and a null expression, and
		/// returns its stream.
		/// </summary>
		public Flowable InvokeFactory(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);
		}

		public Flowable ReadNilBinding(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}

		private int closureid = 0;

		public PairTypeClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Each case sets frame to the empty stream when the arguments do not fit, leaving result
		/// null so the block after the switch decides the outcome.
		/// </summary>
		public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame = null;
			switch (closureid)
			{
				case 0:
				{
					if (args == Compound.nil)
					{
						frame = PairFrame.nil;
						result = ReadNilBinding(env.adjoin(frame.getHead()), globals);
					}
					else
						frame = KStream.theEmptyStream;
					break;
				}

				case 1:
				{
					frame = BindSecondArgument(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = InvokeFactory(env.adjoin(frame.getHead()), globals);
					break;
				}

				case 2:
				{
					if (args == Compound.nil)
					{
						frame = PairFrame.nil;
						result = ReadNilVariable(env.adjoin(frame.getHead()), globals);
					}
					else
						frame = KStream.theEmptyStream;
					break;
				}

				case 3:
				{
					frame = BindTypedArgument(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = SetOutputVariable(env.adjoin(frame.getHead()), globals);
					break;
				}
			}
			// On a failed match the outcome depends on exp: the symbol z12789 gives the empty
			// stream, any other symbol is returned as is, and anything else throws
			// OutOfTheLanguageException. An id outside 0 to 3 leaves frame and result null, so
			// apply returns null.
			if (frame == KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
