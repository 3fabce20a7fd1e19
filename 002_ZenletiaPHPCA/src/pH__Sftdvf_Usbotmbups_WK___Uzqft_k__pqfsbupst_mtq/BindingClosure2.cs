/*
 * Implements four closures over one shared environment, chosen by the id given to the constructor:
 * id 0 computes and keeps a type value, id 1 stores its single argument in TSelf, id 2 reads TSelf
 * back, and id 3 builds a string from LeftSide and RightSide. apply matches the arguments, extends
 * the closure environment with the resulting frame through adjoin, and calls the matching helper.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
[System.Serializable]
public class BindingClosure2 : ClosureAtom
{
	/// <summary>
	/// Callback for the ifinternalfunction built in ExpandItems: label 813 returns the stored
	/// TypeKeyword value, while 814 calls CalcType with no arguments and stores the result with
	/// setVariable. Any other label returns null.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		Flowable s1 = null;
		switch (label)

{
	case (813):
		s1 = env.lookupVariable(KnownSymbols.TypeKeyword);
		break;
	case (814):
		s1 = env.setVariable(KnownSymbols.TypeKeyword,
			env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
		break;
}
		return s1;
	}

	/// <summary>
	/// Passes StringAppend one list in which the tostring* forms of LeftSide and RightSide sit
	/// between the operator tokens in the order shown.
	/// </summary>
	public Flowable BuildInvocation(Environment env, Globals globals)
	{
		return
			env.lookupVariable(KnownSymbols.StringAppend).apply(OperatorTokens.OpenParenSpaced.crossCons(
				   env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(
					   OperatorTokens.EqualOp.crossCons(
					   OperatorTokens.SpaceText.crossCons(
						   env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(
						   OperatorTokens.EmptyString.crossCons(
						   OperatorTokens.CloseParenSpaced.crossCons(
						   Compound.nil
						   ))))))), null, globals
				);
	}
	public Flowable LookupTargetVariable(Environment env, Globals globals)
	{
		return
			env.lookupVariable(KnownSymbols.TSelf)
			;
	}
	/// <summary>
	/// Succeeds only for a list of exactly one element and binds it to Me. For example, (x) gives a
	/// frame with Me bound to x, while () or (x y) give the empty stream.
	/// </summary>
	public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
	{
		Frame s1 = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil)
	{
		s1 = s1.addBinding(new Binding(KnownSymbols.Me, exp.car));
		return s1;
	}
	else
	    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	/// <summary>
	/// Updates the TSelf binding that ObjectTypeConstructor defines as nil, so later id-2 calls
	/// return the stored argument.
	/// </summary>
	public Flowable StoreArgument(Environment env, Globals globals)
{
	return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
}
	/// <summary>
	/// Tests TypeKeyword with NullQuestion and flat-maps the result back into ifmethod, so the
	/// CalcType value is computed on demand and kept in TypeKeyword.
	/// </summary>
	public Flowable ExpandItems(Environment env, Globals globals)
	{
		return
			env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(814, 813, this, env, globals))
			;
	}


private int closureid = 0;
	public BindingClosure2(int cid, Environment env, Globals globals) : base(env)
	{
		this.closureid = cid;
	}
	public override Flowable apply(Compound args, Flowable exp,Globals globals)
	{
		Flowable p1 = null;
		Flowable s1a = null;

		switch (this.closureid)
                    {
			// Ids 3, 2 and 0 take no arguments. An empty args list matches with an empty frame,
			// and any argument makes the match fail.
			case
            3: 
                if (args == Compound.nil) {s1a = PairFrame.nil; p1 = BuildInvocation(env.adjoin(s1a.getHead()), globals); } else s1a = Zenletia.Kablok.
                Runtime.
                evaluator.
                streams.
                KStream.
                theEmptyStream;
				break;
			case
            2: 
                if (args == Compound.nil) {s1a = PairFrame.nil; p1 = LookupTargetVariable(env.adjoin(s1a.getHead()), globals); } else s1a = Zenletia.Kablok.
                Runtime.
                evaluator.
                streams.
                KStream.
                theEmptyStream;
				break;
			case
            1: 
                s1a = MatchSingleArgument(args, env, globals);
				if( s1a != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) p1 = StoreArgument(env.adjoin(s1a.getHead()), globals);

				break;
			case
            0: 
                if (args == Compound.nil) {s1a = PairFrame.nil; p1 = ExpandItems(env.adjoin(s1a.getHead()), globals); } else s1a = Zenletia.Kablok.
                Runtime.
                evaluator.
                streams.
                KStream.
                theEmptyStream;
				break;
}

		// On a failed match, a CallXOperator expression gives the empty stream, any other symbol
		// is returned unchanged, and anything else raises OutOfTheLanguageException. An id outside
		// 0 to 3 leaves both values null, so null is returned.
		if(s1a == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	if(exp == KnownSymbols.CallXOperator)
	p1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	else if(exp is SymbolAtom) p1 = exp;
	else throw new OutOfTheLanguageException(exp);
	return p1;
	}




}
}
