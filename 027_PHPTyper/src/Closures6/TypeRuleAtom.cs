/*
 * Closure with four behaviours chosen by closureid, built around the shared variables m2644 and
 * m2650. Ids 0 and 2 take no arguments and both return m2644. Id 3 takes one argument that passes
 * AMHelper.isType against z12689 and assigns it to m2650. Id 1 takes one argument that passes
 * isType against z12677 and calls the procedure bound to m2672 with no arguments. Arguments that
 * do not fit fall back on exp.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures6 {
[System.Serializable()]
public class TypeRuleAtom : ClosureAtom
{
	/// <summary>
	/// For example, (t) with t passing the z12689 check gives a frame binding z12685 to t. A
	/// failing t, () or (t u) gives the empty stream.
	/// </summary>
	public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals){
		Frame currentFrame = PairFrame.nil;
		if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)	{
			if (AMHelper.isType(KnownSymbols.z12689, ((Compound)exp).car, env, globals))
				currentFrame = currentFrame.addBinding(new Binding(KnownSymbols.z12685,
					(Flowable)((Compound)exp).car));
			else
				return KStream.theEmptyStream;
			return currentFrame;
		}
		else
			return KStream.theEmptyStream;
	}

	public Flowable BindTypedVariable(Environment env, Globals globals){
		return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
	}
	public Flowable LookupTypeResult(Environment env, Globals globals){
		return env.lookupVariable(KnownSymbols.m2644);
	}
	public Flowable MatchSingleType(Compound exp, Environment env, Globals globals){
		Frame currentFrame = PairFrame.nil;
		if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)	{
			if (AMHelper.isType(KnownSymbols.z12677, ((Compound)exp).car, env, globals))
				currentFrame = currentFrame.addBinding(new Binding(KnownSymbols.z12675,
					(Flowable)((Compound)exp).car));
			else
				return KStream.theEmptyStream;
			return currentFrame;
		}
		else
			return KStream.theEmptyStream;
	}

	/// <summary>
	/// Returns whatever the procedure bound to m2672 returns. The z12675 binding made by
	/// MatchSingleType is visible in the adjoined env but is not passed as an argument.
	/// </summary>
	public Flowable ApplyTypeProcedure(Environment env, Globals globals){
		return (Flowable)env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);
	}
	public Flowable LookupTypeFallback(Environment env, Globals globals){
		return env.lookupVariable(KnownSymbols.m2644);
	}

	private int closureid = 0;
	public TypeRuleAtom (int cid, Environment env, Globals globals) : base (env)
	{ closureid = cid; }
	public override Flowable apply (Compound args, Flowable exp, Globals globals)
	{
		Flowable result = null;
		Flowable fa = null;

			switch (closureid)
		{
		case 3: 
		{


		fa = MatchTypedArgument(args, env, globals);

		if (fa!=KStream.theEmptyStream)
			result = BindTypedVariable(env.adjoin((Frame) fa.getHead()), globals);

			break;
		}
		case 2: 
		{


		if (args == Compound.nil)
		{

		fa = PairFrame.nil;
		result = LookupTypeResult(env.adjoin((Frame)fa.getHead()), globals);
}
		else
			fa = KStream.theEmptyStream;
			break;
		}
		case 1: 
		{


		fa = MatchSingleType(args, env, globals);

		if (fa!=KStream.theEmptyStream)
			result = ApplyTypeProcedure(env.adjoin((Frame) fa.getHead()), globals);

			break;
		}
		case 0: 
		{


		if (args == Compound.nil)
		{

		fa = PairFrame.nil;
		result = LookupTypeFallback(env.adjoin((Frame)fa.getHead()), globals);
}
		else
			fa = KStream.theEmptyStream;
			break;
		}
		}

		// Same fallback as in the other closures. z12789 gives the empty stream, another symbol is
		// returned unchanged, and anything else throws OutOfTheLanguageException. An unhandled id
		// returns null.
		if (fa ==KStream.theEmptyStream)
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
