/*
 * Installs a relation type constructor into an evaluator environment and matches two-element
 * expressions against it. DefineRelation binds a functor to a new instance, and that instance's
 * constructor also binds VjExpression to the same object. execbody then fills the environment with
 * rule closures and conditional atoms in three forced stages. match turns a two-element expression
 * into a frame that binds LeftSide and RightSide.
 */
#pragma warning disable
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.comments;
using Zenletia.Kablok.Runtime.parser.sexpressions.whitespaces;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.frames;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[Serializable]
public class RelationType : TypeConstructor { 
	public static Flowable DefineRelation(SymbolAtom functor, Environment env, Globals globals) => 
		env.defineVariable(functor, new RelationType(env, globals));

	/// <summary>
	/// Construction has a side effect: it registers the new object under VjExpression in the given
	/// environment, so each new instance rebinds that name.
	/// </summary>
	public RelationType(Environment e, Globals g) : base(KnownSymbols.DollarShiftLeft) {
		this.env = e;
		this.globals = g;
		this.type = KnownSymbols.VjExpression;
		e.defineVariable(KnownSymbols.VjExpression, this);
	}

	public override void execbody (Environment env, Globals globals)
	{
		// The order of these stages matters: DefineDerivedRules applies Myself, which only
		// DefineListRules binds, so swapping them would look up Myself before it exists.
		DefineBaseRule(env, globals).forceAllSolutions();
		DefineListRules(env, globals).forceAllSolutions();
		DefineDerivedRules(env, globals).forceAllSolutions();
		// CalcType is bound after GetExpType, which is safe because GetExpType's closure looks
		// CalcType up only when it is called.
		env.defineVariable(KnownSymbols.CalcType, new ConditionalAtom(2, env, globals));
		env.defineVariable(KnownSymbols.Trans, new ConditionalAtom(3, env, globals));
	}

	public Flowable DefineDerivedRules(Environment env, 
Globals globals) { 
		// Applies Myself to a one-element list holding Self's value, which makes closure 1 store
		// that value into TSelf.
		env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), 
			null, globals).forceAllSolutions();
		env.defineVariable(KnownSymbols.TostringName, new RuleClosure6(3, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.UpdateOper, new ConditionalAtom(0, env, globals)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.ToType, new ConditionalAtom(1, env, globals));
	}

	public Flowable DefineListRules(Environment env, 
Globals globals) { 
		env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
		env.defineVariable(KnownSymbols.Myself, new RuleClosure6(1, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.Clone, new RuleClosure6(2, env, globals));
	}

	public Flowable DefineBaseRule(Environment env, 
Globals globals) { 
		env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.GetExpType, new RuleClosure6(0, env, globals));
	}

	public override Flowable match(Compound exp, Environment env,Globals globals)
	{
		// The frame itself is returned as the match result, so for (a b) LeftSide is a and
		// RightSide is b; any other length gives the empty stream, meaning no match.
		Frame frame = PairFrame.nil;
		if( exp.Length() == 2 )	{
			frame = frame.addBinding(
			new Binding(KnownSymbols.LeftSide, exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(
			new Binding(KnownSymbols.RightSide, exp.car));
			exp = exp.cdr;
			return frame;
		} else {
			return KStream.theEmptyStream;
		}
	}


}
}
