/*
 * Builds a two-part type under the DollarPercent functor: match accepts only two-element
 * expressions and binds them as LeftSide and RightSide. execbody fills the type's environment with
 * its state slots and operations, some as ClosureProcedure instances and others as RuleClosure5
 * instances. Each definition's result is forced, so the bindings exist once execbody returns.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {

[System.Serializable]
public class PairConstructor : TypeConstructor
{

	static public Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
	{
		return env.defineVariable(functor,
	                            (Flowable)new PairConstructor(env, globals));
	}

	public override void execbody(Environment env, Globals globals)
	{
		// Order matters: DefineClauseForms calls Myself, which DefineQueryForms defines.
		DefineBaseForm(env, globals).forceAllSolutions();
		DefineQueryForms(env, globals).forceAllSolutions();
		DefineClauseForms(env, globals).forceAllSolutions();
		// CalcType is defined last, but GetExpType looks it up only when it runs, so the binding
		// is in place by then.
		env.defineVariable(KnownSymbols.CalcType, (Flowable)new RuleClosure5(2, env, globals));
		env.defineVariable(KnownSymbols.Trans, (Flowable)new RuleClosure5(3, env, globals));
	}

	public Flowable DefineClauseForms(Environment env, Globals globals)
	{
		// Calls Myself with the value of Self, which sets TSelf to it.
		env.lookupVariable(KnownSymbols.Myself)
			.apply(env.lookupVariable(KnownSymbols.Self).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
			.forceAllSolutions();
		env.defineVariable(KnownSymbols.TostringName, (Flowable)new ClosureProcedure(3, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.UpdateOper, (Flowable)new RuleClosure5(0, env, globals)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.ToType, (Flowable)new RuleClosure5(1, env, globals));
	}

	public Flowable DefineQueryForms(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.TSelf, (Flowable)Compound.nil).forceAllSolutions();
		env.defineVariable(KnownSymbols.Myself, (Flowable)new ClosureProcedure(1, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.MyType, (Flowable)Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.Clone, (Flowable)new ClosureProcedure(2, env, globals));
	}

	public Flowable DefineBaseForm(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.TypeKeyword, (Flowable)Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.GetExpType, (Flowable)new ClosureProcedure(0, env, globals));
	}

	/// <summary>
	/// For (a b) this returns a frame with LeftSide = a and RightSide = b. Any other length yields
	/// the empty stream.
	/// </summary>
	public override Flowable match(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp.Length() == 2)
		{
			frame = frame.addBinding(new Binding(KnownSymbols.LeftSide, (Flowable)exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(new Binding(KnownSymbols.RightSide, (Flowable)exp.car));
			return frame;
		}
		return KStream.theEmptyStream;
	}

	/*Constructor*/
	public PairConstructor(Environment e, Globals g) : base(KnownSymbols.DollarPercent)
	{
		env = e;
		globals = g;
		type = KnownSymbols.VjExpression;
		// Binds VjExpression to this constructor in the environment it was given.
		e.defineVariable(KnownSymbols.VjExpression, (Flowable)this);
	}
	/*endConstructor*/

}

}
