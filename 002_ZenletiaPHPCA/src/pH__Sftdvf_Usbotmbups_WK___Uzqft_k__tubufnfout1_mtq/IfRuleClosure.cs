/*
 * Handles three argument shapes with one closure class, picked by the closureid fixed at
 * construction. apply runs the Match method for that id and adjoins the head of its result as a
 * frame to the closure's environment. It then calls the matching Apply method in that extended
 * environment. When no match is found, the caller-supplied exp decides the outcome.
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
	public class IfRuleClosure : ClosureAtom
	{
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame res = PairFrame.nil;
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			{
				// The argument is bound to m12548 only if AMHelper.isType accepts it against
				// m12550. Otherwise this fails the same way a wrong argument count does.
				if(AMHelper.isType(Symbols.m12550,exp.car,env, globals))
					res = res.addBinding(new Binding(Symbols.m12548,exp.car));
				else return KStream.theEmptyStream;
				return res;
			}
			else return KStream.theEmptyStream;

		}

		public Flowable ApplyTypedCase(Environment env, Globals globals)
		{
			// The m12548 binding is not read here; z112545 is applied to an empty argument list.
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
			// MatchSingleArgument binds nothing, so m12598 is found through the environment given
			// at construction. Its value is wrapped by crossCons into a one-element list for
			// z112605.
			return env.lookupVariable(Symbols.z112605).apply(env.lookupVariable(Symbols.m12598).crossCons(Compound.nil),null,globals);
		}

		public Flowable ApplyEmptyCase(Environment env, Globals globals)
		{
			return Compound.nil;
		}


		public IfRuleClosure(int cid,Environment env,Globals globals): base(env)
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
					// Id 0 matches only an empty argument list, and PairFrame.nil then serves as
					// the match result whose head is adjoined.
					if (args == Compound.nil)
					{
						iter = PairFrame.nil;
						result = ApplyEmptyCase (env.adjoin( ((Frame)iter.getHead()) ),globals);
					}
					else iter = KStream.theEmptyStream;
					break;

			}
			// The else belongs to the nearer if. After a failed match, exp equal to m12790 gives
			// the empty stream, a SymbolAtom exp is returned unchanged, and any other exp throws
			// OutOfTheLanguageException. An id outside 0 to 2 matches no case and returns null.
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
