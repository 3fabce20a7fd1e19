/*
 * Defines a closure whose body is chosen by an integer id fixed at construction. Ids 0 and 1
 * accept only an empty argument list. Each extends the closure's environment with a frame, copies
 * one variable's value into another in that environment, and then calls the closure bound to
 * ClosureSymbols.z116811 with no arguments. When arguments are supplied, the result depends on exp
 * instead.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq
{
	[Serializable]
	public class BindingClosure : ClosureAtom
	{
		/// <summary>
		/// Copies the value of ClosureSymbols.m16808 into z116809 and forces that assignment, so it
		/// is done before z116811 is looked up and applied to Compound.nil. Closure id 1 calls this
		/// method.
		/// </summary>
		public Flowable ApplyWithFirstBinding(Environment env, Globals globals)
		{
			env.setVariable(ClosureSymbols.z116809, env.lookupVariable(ClosureSymbols.m16808)).forceAllSolutions();
			return env.lookupVariable(ClosureSymbols.z116811).apply(Compound.nil, null, globals);
		}

		/// <summary>
		/// Same steps, except that m16806 receives the value of z116805. Closure id 0 calls this
		/// method.
		/// </summary>
		public Flowable ApplyWithSecondBinding(Environment env, Globals globals)
		{
			env.setVariable(ClosureSymbols.m16806, env.lookupVariable(ClosureSymbols.z116805)).forceAllSolutions();
			return env.lookupVariable(ClosureSymbols.z116811).apply(Compound.nil, null, globals);
		}

		private int closureid;
		public BindingClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable obj = null;
			Flowable obj2 = null;
			switch (closureid)
			{
			case 0:
				// Matches only the empty list, by reference. The new frame is the head of
				// PairFrame.nil, cast to Frame and adjoined to the closure's env.
				if (args == Compound.nil)
				{
					obj = PairFrame.nil;
					obj2 = ApplyWithSecondBinding(env.adjoin((Frame)(object)obj.getHead()), globals);
				}
				else
				{
					obj = KStream.theEmptyStream;
				}
				break;
			case 1:
				if (args == Compound.nil)
				{
					obj = PairFrame.nil;
					obj2 = ApplyWithFirstBinding(env.adjoin((Frame)(object)obj.getHead()), globals);
				}
				else
				{
					obj = KStream.theEmptyStream;
				}
				break;
			}
			// Reached when arguments were supplied. An exp equal to ClosureSymbols.m16864 yields
			// the empty stream, any other SymbolAtom is returned as it is, and anything else
			// throws OutOfTheLanguageException.
			if (obj == KStream.theEmptyStream)
			{
				if (exp == ClosureSymbols.m16864)
				{
					obj2 = KStream.theEmptyStream;
				}
				else if (exp is SymbolAtom)
				{
					obj2 = exp;
				}
				else
				{
					throw new OutOfTheLanguageException(exp);
				}
			}
			return obj2;
		}
	}
}
