/*
 * Implements four closures that share variables in the environment, chosen by closureid. Id 1
 * stores its single argument in TSelf, and id 2 reads TSelf back. Id 0 returns TypeKeyword,
 * filling it from CalcType through labels 715 and 716 as the NullQuestion result directs. Id 3
 * builds a string from LeftSide and RightSide. Ids 0, 2 and 3 accept only an empty argument list,
 * and any failed match uses the fallback at the end of apply.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds ;
using Zenletia.Kablok.Runtime.worldstate;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using evaluator = Zenletia.Kablok.Runtime.evaluator;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[System.Serializable]
public class PatternClosure2 : ClosureAtom
{
	/// <summary>
	/// Label 715 returns TypeKeyword as it is stored. Label 716 calls CalcType with no arguments
	/// and writes the result into TypeKeyword, returning what setVariable returns.
	/// </summary>
	public override evaluator.streams.Flowable ifmethod(int label, Environment env, Globals globals)
	{
		evaluator.streams.Flowable result = null;
		switch(label)
		{
			case 715:
				result = env.lookupVariable(KnownSymbols.TypeKeyword);
				break;

			case 716:
			{
				result = env.setVariable(KnownSymbols.TypeKeyword,env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Passes four arguments, in order, to a single StringAppend call: the string form of LeftSide,
	/// the BitwiseAndOp token, the string form of RightSide and the SpaceText token.
	/// </summary>
	public evaluator.streams.Flowable BuildSequenceCall(Environment env, Globals globals) // APPLICATION
	{
		return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.BitwiseAndOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
	} // APPLICATION END

	public evaluator.streams.Flowable GetResultVariable(Environment env, Globals globals) // LOOKUP
	{
		return env.lookupVariable(KnownSymbols.TSelf);
	} // LOOKUP END

	/// <summary>
	/// Binds Me to the element of a one-element list. Any other length gives the empty stream.
	/// </summary>
	public evaluator.streams.Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) // BODY
	{
		evaluator.environments.Frame newFrame = evaluator.environments.PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
		{

			newFrame = newFrame.addBinding(new Binding(KnownSymbols.Me, exp.car));
			return newFrame;
		}

		return KStream.theEmptyStream;
	} // BODY END

	/// <summary>
	/// Writes Me into TSelf, which GetResultVariable later returns.
	/// </summary>
	public evaluator.streams.Flowable StoreSingleArgument(Environment env, Globals globals)
	{
		return env.setVariable(KnownSymbols.TSelf,env.lookupVariable(KnownSymbols.Me));
	}

	/// <summary>
	/// The result of NullQuestion applied to the current TypeKeyword selects label 716 or 715 in
	/// ifmethod.
	/// </summary>
	public evaluator.streams.Flowable EvaluateTypeKeyword(Environment env, Globals globals)
	{
		return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new ifinternalfunction(716, 715, this, env, globals));
	}

	int closureid = 0;

	public PatternClosure2(int cid, Environment env, Globals globals) : base(env)
	{
		closureid = cid;
	}

		public override evaluator.streams.Flowable apply(Compound args, evaluator.streams.Flowable exp, Globals globals)
		{
			evaluator.streams.Flowable result = null;
			evaluator.streams.Flowable myGrammarResult = null;
			switch(closureid)
			{
				case 3:
				{
					// An empty args list matches with the nil frame, and any other list means no
					// match.
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						myGrammarResult = evaluator.environments.PairFrame.nil;
						result = BuildSequenceCall(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals); // APPLICATION
					}
					else
						myGrammarResult = KStream.theEmptyStream;
				break;
				}

				case 2:
				{
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						myGrammarResult = evaluator.environments.PairFrame.nil;
						result = GetResultVariable(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals); // LOOKUP
					}
					else
						myGrammarResult = KStream.theEmptyStream;
				break;
				}

				case 1:
				{
					myGrammarResult = BindSingleArgument(args, env, globals);
					if(myGrammarResult != KStream.theEmptyStream)
						result = StoreSingleArgument(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals);
				break;
				}

				case 0:
				{
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						myGrammarResult = evaluator.environments.PairFrame.nil;
						result = EvaluateTypeKeyword(env.adjoin((evaluator.environments.Frame)myGrammarResult.getHead()), globals);
					}
					else
						myGrammarResult = KStream.theEmptyStream;
				break;
				}
			}

			// When no pattern matched: CallXOperator gives the empty stream, a SymbolAtom exp is
			// returned, and anything else throws. An id outside 0 to 3 leaves myGrammarResult
			// null, so this block is skipped and null is returned.
			if(myGrammarResult == KStream.theEmptyStream)
				if (exp == KnownSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else
					if(exp is SymbolAtom)
						result = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return result;
		}	
}
}
