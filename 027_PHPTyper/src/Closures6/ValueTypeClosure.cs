/*
 * Provides four closure behaviours over a captured environment, with no type checks. Id 0 stores
 * its single argument in m2644, id 3 stores its single argument in m2648, id 2 returns the current
 * m2648 value, and id 1 returns FALSE. Because they write through setVariable to shared names, a
 * later call with id 2 sees what id 3 stored.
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
	public class ValueTypeClosure : ClosureAtom
	{
		/// <summary>
		/// Takes exactly one element and binds it to m2664. For example, (5) binds m2664 to 5,
		/// while () or (5 6) returns the empty stream.
		/// </summary>
		public Flowable BindHeadValue(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(KnownSymbols.m2664, exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Stores the bound value into m2648, which id 2 returns. execbody first copies the value
		/// of z12649 into m2648.
		/// </summary>
		public Flowable StoreHeadValue(Environment env, Globals globals)
		{
			return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));
		}

		public Flowable ReadStoredValue(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2648);
		}

		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return Globals.FALSE;
		}

		/// <summary>
		/// Uses the same one-element rule as BindHeadValue, but binds the value to z12645.
		/// </summary>
		public Flowable BindArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(KnownSymbols.z12645, exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Writes the argument into m2644, the variable read by the no-argument helpers of closures
		/// built over the same environment.
		/// </summary>
		public Flowable StoreArgument(Environment env, Globals globals)
		{
			return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));
		}

		private int closureid = 0;

		public ValueTypeClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame = null;
			switch (closureid)
			{
				case 0:
				{
					frame = BindArgument(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = StoreArgument(env.adjoin(frame.getHead()), globals);
					break;
				}

				case 1:
				{
					if (args == Compound.nil)
					{
						frame = PairFrame.nil;
						result = ReturnFalse(env.adjoin(frame.getHead()), globals);
					}
					else
						frame = KStream.theEmptyStream;
					break;
				}

				case 2:
				{
					if (args == Compound.nil)
					{
						frame = PairFrame.nil;
						result = ReadStoredValue(env.adjoin(frame.getHead()), globals);
					}
					else
						frame = KStream.theEmptyStream;
					break;
				}

				case 3:
				{
					frame = BindHeadValue(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = StoreHeadValue(env.adjoin(frame.getHead()), globals);
					break;
				}
			}
			// If the arguments did not match, z12789 gives the empty stream, any other symbol is
			// returned as is, and any other expression throws OutOfTheLanguageException.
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
