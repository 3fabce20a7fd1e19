/*
 * Implements the four closures a pair type installs in its environment, picked by the id given to
 * the constructor: 0 returns the cached type, 1 stores its one argument as the current self, 2
 * returns that self, and 3 renders a pair as text. apply checks the argument count, extends the
 * closure's environment with a frame of parameter bindings and runs the matching body. Closure 0
 * calls back into ifmethod through an ifinternalfunction, so the stored type value is shared state
 * read and written across calls.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {

[System.Serializable]
public class ClosureProcedure : ClosureAtom
{

	/// <summary>
	/// The two labels match those handed to the ifinternalfunction in FlatMapItems: 657 returns the
	/// stored TypeKeyword value, and 658 computes one by calling CalcType with no arguments and
	/// stores it under TypeKeyword. Any other label yields null.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		Flowable returning = null;

		switch (label)
		{
			case 657 :
			{
				returning = env.lookupVariable(KnownSymbols.TypeKeyword);
			}
			break;

			case 658 :
			{
				returning = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply((Compound)Compound.nil, (Flowable)null, globals));
			}
			break;
		}
		return returning;
	}

	/// <summary>
	/// Calls StringAppend on a four-item list: TostringStar of LeftSide, the modulo token,
	/// TostringStar of RightSide and the space token. LeftSide and RightSide must already be bound,
	/// as PairConstructor.match does for a two-element expression.
	/// </summary>
	public Flowable ExpandClause(Environment env, Globals globals)
	{
		return env.lookupVariable(KnownSymbols.StringAppend)
			.apply(env.lookupVariable(KnownSymbols.TostringStar)
					.apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
					.crossCons(((Sexp)OperatorTokens.ModuloOp)
						.crossCons(env.lookupVariable(KnownSymbols.TostringStar)
							.apply(env.lookupVariable(KnownSymbols.RightSide).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
							.crossCons(((Sexp)OperatorTokens.SpaceText).crossCons((Flowable)Compound.nil))))
				, (Flowable)null
				, globals);
	}

	public Flowable LookupResults(Environment env, Globals globals)
	{
		return env.lookupVariable(KnownSymbols.TSelf);
	}

	/// <summary>
	/// Accepts exactly one argument: for (x) it returns a frame binding Me to x. For an empty or
	/// longer list it returns the empty stream, which apply treats as a failed match. The nil check
	/// comes first so cdr is never read on nil.
	/// </summary>
	public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			frame = frame.addBinding(new Binding(KnownSymbols.Me, (Flowable)exp.car));
			return frame;
		}
		return KStream.theEmptyStream;
	}

	public Flowable StoreSingleArgument(Environment env, Globals globals)
	{
		return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
	}

	/// <summary>
	/// Tests TypeKeyword with NullQuestion and flat-maps each test result through an
	/// ifinternalfunction carrying labels 658 and 657, which lead back into ifmethod.
	/// </summary>
	public Flowable FlatMapItems(Environment env, Globals globals)
	{
		return env.lookupVariable(KnownSymbols.NullQuestion)
			.apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons((Flowable)Compound.nil),
				(Flowable)null,
				globals).flatmap(
					new ifinternalfunction(
						658
						, 657
						, (Ifable)this,
						env,
						globals));
	}

	#region Parcial Runtime Functor Code

	/// <summary>
	/// Chooses which body apply runs, from 0 to 3. Any other value matches no case, so apply
	/// returns null.
	/// </summary>
	private int closureid = 0;

	/*Constructor*/
		public ClosureProcedure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
	/*endConstructor*/
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable firstCondition = null;
		Flowable runOrPop = null;

		// Cases 0, 2 and 3 take no arguments and bind nothing; case 1 needs exactly one. A body
		// runs in env extended with the head of runOrPop, which holds the frame of bindings.
		switch (closureid)
		{
			case 3 :
			{
				if (args == Compound.nil)
				{
					runOrPop = PairFrame.nil;
					firstCondition = ExpandClause(env.adjoin((Frame)runOrPop.getHead()), globals);
				}
				else
				{
					runOrPop = KStream.theEmptyStream;
				}
			}
			break;

			case 2 :
			{
				if (args == Compound.nil)
				{
					runOrPop = PairFrame.nil;
					firstCondition = LookupResults(env.adjoin((Frame)runOrPop.getHead()), globals);
				}
				else
				{
					runOrPop = KStream.theEmptyStream;
				}
			}
			break;

			case 1 :
			{
				runOrPop = BindSingleArgument(args, env, globals);
				if (runOrPop != KStream.theEmptyStream)
					firstCondition = StoreSingleArgument(env.adjoin((Frame)runOrPop.getHead()), globals);
			}
			break;

			case 0 :
			{
				if (args == Compound.nil)
				{
					runOrPop = PairFrame.nil;
					firstCondition = FlatMapItems(env.adjoin((Frame)runOrPop.getHead()), globals);
				}
				else
				{
					runOrPop = KStream.theEmptyStream;
				}
			}
			break;
		}

		// On an argument mismatch, CallXOperator as exp gives the empty stream, any other symbol
		// is returned unchanged, and anything else throws.
		if (runOrPop == KStream.theEmptyStream)
		{
			if (exp == KnownSymbols.CallXOperator)
				firstCondition = KStream.theEmptyStream;
			else if (exp is SymbolAtom)
				firstCondition = exp;
			else
				throw new OutOfTheLanguageException(exp);
		}

		return firstCondition;
	}
	#endregion

}

}
