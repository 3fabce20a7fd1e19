/*
 * Selects one of three argument cases by the closureid given at construction. apply runs that
 * case's matcher, adjoins the head of the match result as a frame to the closure's environment,
 * and evaluates the case there. On a failed match the result depends on exp.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	[System.Serializable]
	public class SwitchRuleClosure : ClosureAtom
	{
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame res = PairFrame.nil;
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			{
				// The typed case requires AMHelper.isType to accept the sole argument against
				// m12550 before binding it to m12548.
				if(AMHelper.isType(Symbols.m12550,exp.car,env,globals))
					res = res.addBinding(new Binding(Symbols.m12548,exp.car));
				else return KStream.theEmptyStream;
				return res;
			}
			else return KStream.theEmptyStream;

		}

		public Flowable ApplyTypedCase(Environment env, Globals globals)
		{
			// z112545 receives no arguments, so the bound m12548 is unused by this case.
			return env.lookupVariable(Symbols.z112545).apply(Compound.nil,null,globals);
		}

		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame res = PairFrame.nil;
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			return res;
			else return KStream.theEmptyStream;

		}

		public Flowable ApplySingleCase(Environment env, Globals globals)
		{
			// m12578 is not bound by MatchSingleArgument; it is found through the constructing
			// environment, where SwitchRule.match is the shown code that binds it. It is passed to
			// z112583 as a one-element list.
			return env.lookupVariable(Symbols.z112583).apply(env.lookupVariable(Symbols.m12578).crossCons(Compound.nil),null,globals);
		}

		public Flowable ApplyEmptyCase(Environment env, Globals globals)
		{
			return Compound.nil;
		}


		public SwitchRuleClosure(int cid,Environment env,Globals globals): base(env)
		{
			closureid = cid;
		}

		int closureid = 0;
		public override Flowable apply(Compound args,Flowable exp,Globals globals) {
			Flowable result = null;
			Flowable iter   = null;
			switch (closureid)
			{
				case 2:
					iter = MatchTypedArgument(args,env,globals);
					if (iter!=KStream.theEmptyStream)  result = ApplyTypedCase (env.adjoin( ((Frame)iter.getHead()) ),globals);
					break;
				case 1:
					iter = MatchSingleArgument(args,env,globals);
					if (iter!=KStream.theEmptyStream)  result = ApplySingleCase (env.adjoin( ((Frame)iter.getHead()) ),globals);
					break;
				case 0:
					// Id 0 accepts only an empty argument list, with PairFrame.nil as the match
					// result.
					if (args == Compound.nil)
					{
						iter = PairFrame.nil;
						result = ApplyEmptyCase (env.adjoin( ((Frame)iter.getHead()) ),globals);
					}
					else iter = KStream.theEmptyStream;
					break;

			}
			// Nested ifs: when no match is found, m12790 gives the empty stream, a SymbolAtom exp
			// is returned, and any other exp throws OutOfTheLanguageException. An unknown id falls
			// through every case and returns null.
			if (iter == KStream.theEmptyStream)
				if (exp == Symbols.m12790)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
			else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
