/*
 * Defines a type constructor under the DollarGreaterEqual functor whose instances match
 * two-element lists and, when their body runs, fill the environment with state variables and
 * closures. DefineTypeConstructor binds a new instance to a given functor, and the constructor
 * also binds VjExpression to that instance. execbody runs the three Define steps in order, forcing
 * each result, then sets TypeKeyword and defines Trans.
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
public class PairTypeConstructor : TypeConstructor
{
	public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals)
	{
		return env.defineVariable(functor, new PairTypeConstructor(env, globals));
	}

	/// <summary>
	/// Order matters: DefineTertiaryRules calls Myself, which DefineSecondaryRules defines, and
	/// TypeKeyword is created as nil by DefineInitialRule before setVariable replaces it with the
	/// DollarBoolean result, so GetExpType's null test starts from that value.
	/// </summary>
	public override void execbody(Environment env, Globals globals)
	{
		DefineInitialRule(env, globals).forceAllSolutions();
		DefineSecondaryRules(env, globals).forceAllSolutions();
		DefineTertiaryRules(env, globals).forceAllSolutions();
		env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.Trans, new TypeCheckClosure2(1, env, globals));
	}

	public Flowable DefineTertiaryRules(Environment env, Globals globals)
	{
		// Invokes the id 1 closure with the value of Self, so TSelf ends up holding that value.
		env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
		env.defineVariable(KnownSymbols.TostringName, new DefinitionClosure(3, env, globals)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.ToType, new TypeCheckClosure2(0, env, globals));
	}

	public Flowable DefineSecondaryRules(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
		env.defineVariable(KnownSymbols.Myself, new DefinitionClosure(1, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.Clone, new DefinitionClosure(2, env, globals));
	}

	public Flowable DefineInitialRule(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.GetExpType, new DefinitionClosure(0, env, globals));
	}

	/// <summary>
	/// Matches exactly two elements: (a b) yields a frame with LeftSide bound to a and RightSide to
	/// b; any other length gives the empty stream.
	/// </summary>
	public override Flowable match(Compound exp, Environment environment, Globals globals)
	{
		Frame frame = PairFrame.nil;
		if (exp.Length() == 2)
		{
			frame = frame.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
			exp = exp.cdr;
			return frame;
		}
		return KStream.theEmptyStream;
	}

	public PairTypeConstructor(Environment e, Globals g)
		: base(KnownSymbols.DollarGreaterEqual)
	{
		env = e;
		globals = g;
		type = KnownSymbols.VjExpression;
		e.defineVariable(KnownSymbols.VjExpression, this);
	}
}
