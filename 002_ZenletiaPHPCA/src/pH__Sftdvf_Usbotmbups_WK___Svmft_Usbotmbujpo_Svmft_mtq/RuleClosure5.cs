/*
 * Runs one of four rule variants, chosen by closureid. Each variant matches the argument list into
 * a fresh frame and, on success, runs its body in the closure environment extended with that
 * frame. The matcher and body methods live in the other part of this partial class.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	[System.Serializable]
	public partial class RuleClosure5 : ClosureAtom
	{
		int closureid = 0;
		/// <summary>
		/// globals is accepted here but not stored; each apply call receives its own globals.
		/// </summary>
		public RuleClosure5(int cid, Environment env, Globals globals):base(env)
		{
			this.closureid=cid;
		}
		/* Overriding the closure apply function. */
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flow = null;
			Flowable argsflow = null;
			switch(closureid)
			{
			case 3:
				argsflow = MatchPatternHead(args, this.env, globals);
				if(argsflow != KStream.theEmptyStream)
				{
					if(exp!=RuleSymbols.CallXOperator)
						flow = BuildTemplateExpression(this.env.adjoin((Frame)argsflow.getHead()), globals);
					else 
					{
						// With CallXOperator, every matching frame is expanded through call label
						// 21, not only the first frame as in the other branch.
						flow = argsflow.flatmap(new GenericInternalFunction(this, 21, globals));
					}
				}
				break;
			case 2:
				argsflow = BindFourPatternVariables(args, this.env, globals);
				if(argsflow != KStream.theEmptyStream)
					flow = ForceVariableSolutions(this.env.adjoin((Frame)argsflow.getHead()), globals);
				break;
			case 1:
				argsflow = BindTwoPatternVariables(args, this.env, globals);
				if(argsflow != KStream.theEmptyStream)
					flow = DefineMatchedVariable(this.env.adjoin((Frame)argsflow.getHead()), globals);
				break;
			case 0:
				argsflow = BindPairPatternVariables(args, this.env, globals);
				if(argsflow != KStream.theEmptyStream)
					flow = DefineSegmentVariables(this.env.adjoin((Frame)argsflow.getHead()), globals);
				break;
			}
			// When matching failed, CallXOperator gets an empty stream, a bare symbol is handed
			// back unchanged, and any other expression raises OutOfTheLanguageException.
			if(argsflow == KStream.theEmptyStream)
				if(exp == RuleSymbols.CallXOperator)
					flow = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					flow = exp; //Return the expression passed as an argument.
				else
					throw new OutOfTheLanguageException(exp);

			return flow;
		}
	}
}
