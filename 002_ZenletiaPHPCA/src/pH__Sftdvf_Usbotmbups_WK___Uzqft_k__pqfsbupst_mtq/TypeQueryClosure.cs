/*
 * Provides two procedures, selected by an integer id, that derive a value from the LeftSide and
 * RightSide variables visible through the captured environment. Id 1 accepts only the CSharp
 * symbol, bare or wrapped as a typed expression. It casts Self, tests the cast for null and,
 * through chained ifmethod labels, either returns it or picks between two ways of combining the
 * sides. Id 0 accepts a scope argument, converts both sides in that scope, joins the results and
 * returns MyType. A failed match falls back to returning the caller's symbol, an empty stream or
 * an exception.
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
public class TypeQueryClosure : ClosureAtom
{
	private int closureid;
	/// <summary>
	/// Continuation bodies for the conditionals, chosen by label: 799 returns Casted as is, 800
	/// checks LeftSide's type against DollarBoolean() and chains two more conditionals, 797/798 are
	/// the two ways to combine the sides, 795/796 belong to the inner check; other labels yield
	/// null.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		switch (label)
		{
		case 799:
			return env.lookupVariable(KnownSymbols.Casted);
		case 800:
			// The first flatmap pairs 796, which repeats the DollarBoolean check for RightSide,
			// with 795, which yields FALSE and skips that check. The second flatmap then routes
			// the combined outcome to 798 or 797.
			return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(796, 795, this, env, globals))
				.flatmap(new ifinternalfunction(798, 797, this, env, globals));
		case 797:
			return BuildChainedRule(env, globals);
		case 798:
			// Combines the Arrow form of LeftSide with PercentBang applied to the Arrow form of
			// RightSide, through PercentAndWord.
			return env.lookupVariable(KnownSymbols.PercentAndWord).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.PercentBang).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
		case 795:
			return Globals.FALSE;
		case 796:
			return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
		default:
			return null;
		}
	}

	/// <summary>
	/// Accepts one argument equal to CSharp, or a typed expression whose expression is CSharp, and
	/// returns a frame with no bindings; for example (CSharp) matches, while (x) or (CSharp x)
	/// yield the empty stream.
	/// </summary>
	public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			if (!exp.car.equalp((Sexp)KnownSymbols.CSharp) && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)KnownSymbols.CSharp)))
			{
				return KStream.theEmptyStream;
			}
			return frame;
		}
		return KStream.theEmptyStream;
	}

	public Flowable ProcessSymbolMatch(Environment environment, Globals globals)
	{
		// Casted is defined in the adjoined frame before the null test because label 799 reads it
		// back from that same environment.
		environment.defineVariable(KnownSymbols.Casted, environment.lookupVariable(KnownSymbols.CastRelationalOperator).apply(environment.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals)).forceAllSolutions();
		return environment.lookupVariable(KnownSymbols.NullQuestion).apply(environment.lookupVariable(KnownSymbols.Casted).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(800, 799, this, environment, globals));
	}

	/// <summary>
	/// Stores the TypeExpQuestion result for the two sides as WinnerType, then applies
	/// PercentGreater to both sides after ForceType converts each to WinnerType.
	/// </summary>
	public Flowable BuildChainedRule(Environment environment, Globals globals)
	{
		environment.defineVariable(KnownSymbols.WinnerType, environment.lookupVariable(KnownSymbols.TypeExpQuestion).apply(environment.lookupVariable(KnownSymbols.LeftSide).crossCons(environment.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		return environment.lookupVariable(KnownSymbols.PercentGreater).apply(environment.lookupVariable(KnownSymbols.ForceType).apply(environment.lookupVariable(KnownSymbols.WinnerType).crossCons(environment.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)), null, globals).crossCons(environment.lookupVariable(KnownSymbols.ForceType).apply(environment.lookupVariable(KnownSymbols.WinnerType).crossCons(environment.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
	}

	/// <summary>
	/// Accepts one argument that AMHelper.isType recognises as a Scope and binds it to Sco; a
	/// non-scope argument, or a list of any other length, gives the empty stream.
	/// </summary>
	public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			if (!AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
			{
				return KStream.theEmptyStream;
			}
			frame = frame.addBinding(new Binding(KnownSymbols.Sco, exp.car));
			return frame;
		}
		return KStream.theEmptyStream;
	}

	public Flowable ExecuteTypedQuery(Environment environment, Globals globals)
	{
		environment.setVariable(KnownSymbols.MyType, environment.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
		environment.defineVariable(KnownSymbols.Tipo1, environment.lookupVariable(KnownSymbols.TotypeStar).apply(environment.lookupVariable(KnownSymbols.LeftSide).crossCons(environment.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		// The Joint result from ExecuteSubQuery is forced and discarded, so this method returns
		// whatever MyType holds, here the ColonBoolean() value set above.
		ExecuteSubQuery(environment, globals).forceAllSolutions();
		return environment.lookupVariable(KnownSymbols.MyType);
	}

	public Flowable ExecuteSubQuery(Environment environment, Globals globals)
	{
		// Tipo2 mirrors Tipo1 from ExecuteTypedQuery, converting RightSide in the same scope Sco,
		// so both operands of Joint exist before the message is sent.
		environment.defineVariable(KnownSymbols.Tipo2, environment.lookupVariable(KnownSymbols.TotypeStar).apply(environment.lookupVariable(KnownSymbols.RightSide).crossCons(environment.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		// Sends Joint to Tipo1 through MUtils.the_sexecuting, with Tipo2 as the only argument.
		return MUtils.the_sexecuting(KnownSymbols.Joint, environment.lookupVariable(KnownSymbols.Tipo1)).apply(environment.lookupVariable(KnownSymbols.Tipo2).crossCons(Compound.nil), null, globals);
	}

	public TypeQueryClosure(int cid, Environment env, Globals globals)
		: base(env)
	{
		closureid = cid;
	}

	/// <summary>
	/// Id 1 feeds the CSharp check into ProcessSymbolMatch and id 0 feeds the scope match into
	/// ExecuteTypedQuery; any other id leaves both locals null, so apply returns null.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable flowable = null;
		Flowable flowable2 = null;
		switch (closureid)
		{
		case 1:
			flowable2 = MatchSingleSymbol(args, env, globals);
			if (flowable2 != KStream.theEmptyStream)
			{
				flowable = ProcessSymbolMatch(env.adjoin((Frame)flowable2.getHead()), globals);
			}
			break;
		case 0:
			flowable2 = MatchTypedArgument(args, env, globals);
			if (flowable2 != KStream.theEmptyStream)
			{
				flowable = ExecuteTypedQuery(env.adjoin((Frame)flowable2.getHead()), globals);
			}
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
