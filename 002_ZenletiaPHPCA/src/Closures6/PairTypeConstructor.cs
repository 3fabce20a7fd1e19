/*
 * Registers a type constructor for two-element expressions in an environment and, when its body
 * runs, binds a set of closures there. Define builds the instance, and its constructor binds
 * VjExpression to it. Execbody then binds TypeKeyword, GetExpType, CalcType, CalcHandle, Trans and
 * ToType, forcing the definition streams.
 */
namespace Zenletia.PHPCA.Closures6 {
using System;

using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.builtins;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.prolog;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

[Serializable]
public class PairTypeConstructor:TypeConstructor {
	public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
	{
		// The constructor binds VjExpression in env before functor is bound to the same instance.
		return env.defineVariable(functor, new PairTypeConstructor(env, globals));
	}
	public override void execbody(Environment env, Globals globals) {

// This call is forced here because BuildSolutionStream returns the GetExpType definition stream
// without forcing it.
BuildSolutionStream(env,globals).forceAllSolutions();
env.defineVariable(WellKnownSymbols.CalcType, new MatchClosure2(1, env, globals));
env.defineVariable(WellKnownSymbols.CalcHandle, new MatchClosure2(2, env, globals));
env.defineVariable(WellKnownSymbols.Trans, new MatchClosure2(3, env, globals));
env.defineVariable(WellKnownSymbols.ToType, new TypeCheckClosure(0, env, globals));
        }
public Flowable BuildSolutionStream(Environment env, Globals globals) {
env.defineVariable(WellKnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
 return env.defineVariable(WellKnownSymbols.GetExpType, new MatchClosure2(0, env, globals));
}
public override Flowable match(Compound exp,Environment env,Globals globals) {
 Frame solution=PairFrame.nil;
// Only an expression of exactly two elements matches: for (x y), A binds to x and B to y, and any
// other length yields the empty stream.
if(exp.Length()==2) {
solution=solution.addBinding(new Binding(WellKnownSymbols.A,exp.car));exp=exp.cdr;
solution=solution.addBinding(new Binding(WellKnownSymbols.B,exp.car));exp=exp.cdr;
 return solution; }
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
public PairTypeConstructor(Environment e, Globals g) : base(WellKnownSymbols.DollarArrow) {
 env=e;
 globals=g;
 type=WellKnownSymbols.VjExpression;
 e.defineVariable(WellKnownSymbols.VjExpression, this ); }

}

}    
