/*
 * Defines a type constructor whose match accepts a two-element compound only when both elements
 * pass the target-language type check, and then returns their bindings as a frame. Construction
 * registers the instance under its own type symbol, and execbody fills an environment with
 * accessors for element slots 0 to 3.
 */
namespace PHPTyper.PairTypes {
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
[Serializable]
public class RuleRunner : TypeConstructor {
public static Flowable Define (SymbolAtom functor,Environment env,Globals globals) { return env.defineVariable(functor,(Flowable)new RuleRunner(env,globals)); }
/// <summary>
/// MySelf must be defined before the forced call below applies it to a one-element list holding
/// Self, so the order of these definitions matters.
/// </summary>
public override  void execbody (Environment env,Globals globals) { env.defineVariable(KnownSymbols.SelfSymbol,((Flowable)env.lookupVariable((KnownSymbols.FailSymbol))).apply(Compound.nil, null, globals));
env.defineVariable(KnownSymbols.MySelfSymbol,(Flowable)new ElementAccessor (0, env, globals));
env.defineVariable(KnownSymbols.MyTypeSymbol,((Flowable)env.lookupVariable((KnownSymbols.FailSymbol))).apply(Compound.nil, null, globals));
env.defineVariable(KnownSymbols.CloneSymbol,(Flowable)new ElementAccessor (1, env, globals));
((Flowable)env.lookupVariable((KnownSymbols.MySelfSymbol))).apply(((Flowable)env.lookupVariable((KnownSymbols.SelfSymbol))).crossCons(Compound.nil), null, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.ToStringNameSymbol,(Flowable)new ElementAccessor (2, env, globals));
env.defineVariable(KnownSymbols.ToTypeNameSymbol,(Flowable)new ElementAccessor (3, env, globals));
 }
/// <summary>
/// For a compound (a b) where both elements pass, the result binds Expressions to a and AType to b;
/// any other length, or a failed check, gives the empty stream.
/// </summary>
public override Flowable match (Compound exp, Environment env, Globals globals) { Frame bindingsList= PairFrame.nil;
if (2 == exp.Length()) {
if(AMHelper.isType(KnownSymbols.TargetLangSymbol, exp.car, env, globals)) {
bindingsList = bindingsList.addBinding(new Binding(KnownSymbols.ExpressionsSymbol, (Flowable)exp.car));
}else
	{
		return KStream.theEmptyStream;
	}
exp = exp.cdr;
if(AMHelper.isType(KnownSymbols.TargetLangSymbol, exp.car, env, globals)) {
bindingsList = bindingsList.addBinding(new Binding(KnownSymbols.ATypeSymbol, (Flowable)exp.car));
}else
	{
		return KStream.theEmptyStream;
	}
exp = exp.cdr;
return bindingsList;
}else
	{
		return KStream.theEmptyStream;
	}
 }
/// <summary>
/// The instance is bound under TrLangSymbol here, and under the functor as well when created
/// through Define.
/// </summary>
public RuleRunner (Environment e,Globals g) : base(KnownSymbols.IsTypeSymbol)
{ env = e;
globals = g;
type = KnownSymbols.TrLangSymbol;
e.defineVariable(KnownSymbols.TrLangSymbol, (Flowable)this);}
}
}
