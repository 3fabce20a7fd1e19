/*
 * Dispatches on a fixed closureid in the same way as IfRuleClosure, with a different
 * single-argument case. That case applies z112605 to the value of m12598, appends the result to
 * z112603, and passes the combined list to m12604. It stores the outcome back into z112603 and
 * then calls m12604 again with no arguments. A failed match falls back on exp.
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
	public class ReturnRuleClosure : ClosureAtom
	{
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame res = PairFrame.nil;
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			{
				// The argument is bound to m12548 only when AMHelper.isType accepts it for m12550.
				if(AMHelper.isType(Symbols.m12550,exp.car,env,globals))
					res = res.addBinding(new Binding(Symbols.m12548,exp.car));
				else return KStream.theEmptyStream;
				return res;
			}
			else return KStream.theEmptyStream;

		}

		public Flowable ApplyTypedCase(Environment env, Globals globals)
		{
			// z112545 is called with no arguments; the frame built by the match is not consulted.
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

		/// <summary>
		/// Steps, innermost first: the value of m12598 becomes a one-element list and is applied to
		/// z112605. That result becomes a one-element list crossAppended to z112603's current
		/// value. m12604 is applied to the combined list, and its result is set into z112603.
		/// forceAllSolutions is called on what setVariable returns before the second m12604 call,
		/// so the store comes first.
		/// </summary>
		public Flowable ApplySingleCase(Environment env, Globals globals)
		{
			env.setVariable(Symbols.z112603,env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z112603).crossAppend(env.lookupVariable(Symbols.z112605).apply(env.lookupVariable(Symbols.m12598).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals)).forceAllSolutions();

			// The result of this case is m12604 applied to an empty list, made after z112603 was
			// updated above.
			return env.lookupVariable(Symbols.m12604).apply(Compound.nil,null,globals);
		}

		public Flowable ApplyEmptyCase(Environment env, Globals globals)
		{
			return Compound.nil;
		}


		public ReturnRuleClosure(int cid,Environment env,Globals globals): base(env)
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
					// An empty argument list is the only match for id 0.
					if (args == Compound.nil)
					{
						iter = PairFrame.nil;
						result = ApplyEmptyCase (env.adjoin( ((Frame)iter.getHead()) ),globals);
					}
					else iter = KStream.theEmptyStream;
					break;

			}
			// The else pairs with the nearer if. After a failed match, m12790 gives the empty
			// stream, a SymbolAtom exp is returned, and anything else throws. Ids outside 0 to 2
			// return null.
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
