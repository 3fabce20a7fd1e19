/*
 * Closure with four behaviours chosen by closureid, used to read and write two shared variables.
 * Id 0 takes one argument and assigns it to m2644, and id 3 takes one argument and assigns it to
 * m2648. Id 2 takes no arguments and returns m2648, and id 1 takes none and returns FALSE. When
 * the arguments do not fit, apply falls back on exp.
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
public class LiteralRuleAtom : ClosureAtom
{
	/// <summary>
	/// Succeeds only for a one-element list. For example, (x) gives a frame binding m2664 to x,
	/// while () or (x y) give the empty stream.
	/// </summary>
	public Flowable MatchValueArgument(Compound exp, Environment env, Globals globals){
		Frame currentFrame = PairFrame.nil;
		if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)	{
			currentFrame = currentFrame.addBinding(new Binding(KnownSymbols.m2664,
					(Flowable)((Compound)exp).car));
			return currentFrame;
		}
		else
			return KStream.theEmptyStream;
	}

	/// <summary>
	/// Runs in env adjoined with the match frame, so m2664 resolves to the argument. setVariable
	/// then assigns it to m2648, which case 2 reads back.
	/// </summary>
	public Flowable BindValueVariable(Environment env, Globals globals){
		return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));
	}
	public Flowable LookupValue(Environment env, Globals globals){
		return env.lookupVariable(KnownSymbols.m2648);
	}
	public Flowable ReturnFalse(Environment env, Globals globals){
		return (Flowable)Globals.FALSE;
	}
	public Flowable MatchLiteral(Compound exp, Environment env, Globals globals){
		Frame currentFrame = PairFrame.nil;
		if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)	{
			currentFrame = currentFrame.addBinding(new Binding(KnownSymbols.z12645,
					(Flowable)((Compound)exp).car));
			return currentFrame;
		}
		else
			return KStream.theEmptyStream;
	}

	public Flowable BindLiteral(Environment env, Globals globals){
		return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));
	}

	private int closureid = 0;
	public LiteralRuleAtom (int cid, Environment env, Globals globals) : base (env)
	{ closureid = cid; }
	public override Flowable apply (Compound args, Flowable exp, Globals globals)
	{
		Flowable result = null;
		Flowable fa = null;

			switch (closureid)
		{
		case 3: 
		{


		fa = MatchValueArgument(args, env, globals);

		if (fa!=KStream.theEmptyStream)
			result = BindValueVariable(env.adjoin((Frame) fa.getHead()), globals);

			break;
		}
		case 2: 
		{


		if (args == Compound.nil)
		{

		fa = PairFrame.nil;
		result = LookupValue(env.adjoin((Frame)fa.getHead()), globals);
}
		else
			fa = KStream.theEmptyStream;
			break;
		}
		case 1: 
		{


		if (args == Compound.nil)
		{

		fa = PairFrame.nil;
		result = ReturnFalse(env.adjoin((Frame)fa.getHead()), globals);
}
		else
			fa = KStream.theEmptyStream;
			break;
		}
		case 0: 
		{


		fa = MatchLiteral(args, env, globals);

		if (fa!=KStream.theEmptyStream)
			result = BindLiteral(env.adjoin((Frame) fa.getHead()), globals);

			break;
		}
		}

		// Fallback when no case matched. An exp equal to z12789 gives the empty stream, any other
		// symbol is returned as the result, and anything else throws OutOfTheLanguageException. An
		// id outside 0 to 3 leaves fa null, skips this fallback and returns null.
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
