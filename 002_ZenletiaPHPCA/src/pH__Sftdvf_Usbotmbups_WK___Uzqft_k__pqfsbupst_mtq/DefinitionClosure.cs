/*
 * Provides four procedures, selected by an integer id, that read and write variables in the
 * environment captured at construction. Each apply call first matches the argument list. On
 * success it adjoins the match frame to that environment and runs the chosen body. On failure it
 * uses the shared fallback at the end. Ids 1 and 2 write and read TSelf, id 3 renders LeftSide and
 * RightSide as text, and id 0 fills TypeKeyword through CalcType.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq;
[Serializable]
public class DefinitionClosure : ClosureAtom
{
	private int closureid;
	/// <summary>
	/// Continuation bodies for the conditional built in SolveForEachItem, chosen by label: 801
	/// returns the stored TypeKeyword value, while 802 calls CalcType with no arguments and stores
	/// the result in TypeKeyword; any other label yields null.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		switch (label)
		{
		case 801:
			return env.lookupVariable(KnownSymbols.TypeKeyword);
		case 802:
			return env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType)
				.apply(Compound.nil, null, globals));
		default:
			return null;
		}
	}

	public Flowable SolveTail(Environment environment, Globals globals)
	{
		return environment.lookupVariable(KnownSymbols.TSelf);
	}

	/// <summary>
	/// Accepts exactly one argument: for (x) it returns a frame binding Me to x, while nil or a
	/// list of two or more yields the empty stream, which apply treats as a failed match.
	/// </summary>
	public Flowable MatchSingleArgument(Compound exp, Environment environment, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			frame = frame.addBinding(new Binding(KnownSymbols.Me, exp.car));
			return frame;
		}
		return KStream.theEmptyStream;
	}

	public Flowable BindArgument(Environment env, Globals globals)
	{
		return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
	}

	/// <summary>
	/// Tests TypeKeyword with NullQuestion and routes the outcome to label 801 or 802 of ifmethod,
	/// so one branch recomputes and stores the type and the other returns the stored value.
	/// </summary>
	public Flowable SolveForEachItem(Environment environment, Globals globals)
	{
		return environment.lookupVariable(KnownSymbols.NullQuestion).apply(environment.lookupVariable(KnownSymbols.TypeKeyword)
			.crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(802, 801, this, environment, globals));
	}

	/// <summary>
	/// Builds the text by string-appending, in order, OpenParenSpaced, the tostring* of LeftSide,
	/// GreaterOrEqualOp, SpaceText, the tostring* of RightSide, EmptyString and CloseParenSpaced;
	/// LeftSide and RightSide are looked up through enclosing frames.
	/// </summary>
	public Flowable ExpandSecondClause(Environment environment, Globals globals)
	{
		return environment.lookupVariable(KnownSymbols.StringAppend).apply(OperatorTokens.OpenParenSpaced.crossCons(environment.lookupVariable(KnownSymbols.TostringStar).apply(environment.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.GreaterOrEqualOp.crossCons(OperatorTokens.SpaceText.crossCons(environment.lookupVariable(KnownSymbols.TostringStar).apply(environment.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.EmptyString.crossCons(OperatorTokens.CloseParenSpaced.crossCons(Compound.nil))))))), null, globals);
	}

	public DefinitionClosure(int cid, Environment env, Globals globals)
		: base(env)
	{
		closureid = cid;
	}

	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		// flowable holds the result and flowable2 the match outcome; an id outside 0–3 leaves both
		// null, so apply returns null.
		Flowable flowable = null;
		Flowable flowable2 = null;
		switch (closureid)
		{
		// Ids 0, 2 and 3 take no arguments: a nil list adjoins the frame from the empty match and
		// returns the body's result directly, while any argument marks the match as failed.
		case 3:
			if (args == Compound.nil)
			{
				flowable2 = PairFrame.nil;
				return ExpandSecondClause(env.adjoin((Frame)flowable2.getHead()), globals);
			}
			flowable2 = KStream.theEmptyStream;
			break;
		case 2:
			if (args == Compound.nil)
			{
				flowable2 = PairFrame.nil;
				return SolveTail(env.adjoin((Frame)flowable2.getHead()), globals);
			}
			flowable2 = KStream.theEmptyStream;
			break;
		// Id 1 runs BindArgument, which copies Me into TSelf, only when MatchSingleArgument
		// produced a frame binding Me.
		case 1:
			flowable2 = MatchSingleArgument(args, env, globals);
			if (flowable2 != KStream.theEmptyStream)
			{
				flowable = BindArgument(env.adjoin((Frame)flowable2.getHead()), globals);
			}
			break;
		case 0:
			if (args == Compound.nil)
			{
				flowable2 = PairFrame.nil;
				return SolveForEachItem(env.adjoin((Frame)flowable2.getHead()), globals);
			}
			flowable2 = KStream.theEmptyStream;
			break;
		}
		// Failed match: a CallXOperator caller gets the empty stream, a symbol is returned
		// unchanged, and any other value raises OutOfTheLanguageException.
		if (flowable2 == KStream.theEmptyStream)
		{
			if (exp == KnownSymbols.CallXOperator)
			{
				flowable = KStream.theEmptyStream;
			}
			else
			{
				if (!(exp is SymbolAtom))
				{
					throw new OutOfTheLanguageException(exp);
				}
				flowable = exp;
			}
		}
		return flowable;
	}
}
