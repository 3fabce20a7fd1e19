/*
 * Defines a type constructor that installs closures and state slots into its environment. The
 * constructor binds the instance under VjExpression, and Define also binds it under a given
 * functor. execbody sets the TypeKeyword, TSelf and MyType slots to nil, and binds names to
 * PatternClosure2 ids 0 to 3 and IfFormRewriter ids 0 to 3. match splits its two operands into
 * LeftSide and RightSide.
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
public class PatternTypeConstructor : TypeConstructor
{
	public static evaluator.streams.Flowable Define(SymbolAtom functor, Environment env, Globals globals)
	{
		return env.defineVariable(functor,new PatternTypeConstructor(env,globals));
	}

	/// <summary>
	/// The order of these calls matters. RegisterSequenceRule calls Myself, which
	/// RegisterBranchRule defines, and Myself writes into TSelf, which RegisterBranchRule also
	/// defines.
	/// </summary>
	public override void execbody(Environment env, Globals globals)
	{
		RegisterLoopRule(env, globals).forceAllSolutions();
		RegisterBranchRule(env, globals).forceAllSolutions();
		RegisterSequenceRule(env, globals).forceAllSolutions();
		env.defineVariable(KnownSymbols.CalcType,new IfFormRewriter(2, env, globals));
		env.defineVariable(KnownSymbols.Trans,new IfFormRewriter(3, env, globals));
	}

	public evaluator.streams.Flowable RegisterSequenceRule(Environment env, Globals globals)
	{
		// Myself, PatternClosure2 id 1, stores Self in TSelf before the remaining names are bound.
		env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
		env.defineVariable(KnownSymbols.TostringName,new PatternClosure2(3, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.UpdateOper,new IfFormRewriter(0, env, globals)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.ToType,new IfFormRewriter(1, env, globals));
	}

	public evaluator.streams.Flowable RegisterBranchRule(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.TSelf,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
		env.defineVariable(KnownSymbols.Myself,new PatternClosure2(1, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.MyType,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.Clone,new PatternClosure2(2, env, globals));
	}

	public evaluator.streams.Flowable RegisterLoopRule(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.TypeKeyword,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.GetExpType,new PatternClosure2(0, env, globals));
	}

	/// <summary>
	/// Accepts exactly two elements: (l r) binds LeftSide = l and RightSide = r. Any other length
	/// gives the empty stream.
	/// </summary>
	public override evaluator.streams.Flowable match(Compound exp, Environment env, Globals globals)
	{
		evaluator.environments.Frame newFrame = evaluator.environments.PairFrame.nil;

		if (exp.Length() == 2)
		{
			newFrame = newFrame.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
			exp = exp.cdr;
			newFrame = newFrame.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
			exp = exp.cdr;
			return newFrame;
		}

		return KStream.theEmptyStream;
	}

	public PatternTypeConstructor(Environment e, Globals g)
	:base(KnownSymbols.DollarBitAnd)
	{
		env = e;
		globals = g;
		// type and the binding made in e both use the name VjExpression, so the instance can be
		// found under that name.
		type = KnownSymbols.VjExpression;
		e.defineVariable(KnownSymbols.VjExpression,this);
	}

}
}
