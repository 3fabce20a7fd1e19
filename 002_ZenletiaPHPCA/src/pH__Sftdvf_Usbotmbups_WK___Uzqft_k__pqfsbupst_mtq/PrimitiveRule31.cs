/*
 * Builds a rule object for the DollarAt functor that accepts a single argument expression. When
 * its body runs, it installs four numbered closures in the environment: GetExpType as 0, CalcType
 * as 1, Trans as 2 and ToType as 3. TypeKeyword is reset to nil before GetExpType is defined, so
 * the first type lookup finds nothing stored.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
			[System.Serializable]
			public class PrimitiveRule31:TypeConstructor {
public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)  => env.defineVariable(functor, new PrimitiveRule31(env,globals));
/// <summary>
/// DefineExpTypeCache is forced first, so TypeKeyword and GetExpType exist before the other
/// closures are bound; all four capture this env, and the number picks the branch in
/// PrimitiveRule31Closure.apply.
/// </summary>
public override void execbody(Environment env, Globals globals)  { DefineExpTypeCache(env,globals).forceAllSolutions();
											  env.defineVariable(KnownSymbols.CalcType, new PrimitiveRule31Closure(1,env,globals));
											  env.defineVariable(KnownSymbols.Trans, new PrimitiveRule31Closure(2,env,globals));
											  env.defineVariable(KnownSymbols.ToType, new PrimitiveRule31Closure(3,env,globals));
											}
											public Flowable DefineExpTypeCache(Environment env, Globals globals)
														   {
		  (env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil)).forceAllSolutions();
		  return env.defineVariable(KnownSymbols.GetExpType, new PrimitiveRule31Closure(0,env,globals)); }
		  public override Flowable match(Compound exp, Environment env, Globals globals) {
				Frame bs=PairFrame.nil;
				// Only a one-element argument list matches: (x) binds Expression to x, while () or
				// (x y) gives the empty stream.
				if(exp!=Compound.nil&&exp.cdr==Compound.nil)
				  { bs = bs.addBinding(new Binding(KnownSymbols.Expression,exp.car));
				    return bs;}
				else return KStream.theEmptyStream; }
				/// <summary>
				/// Besides being bound to its functor by Define, the instance also registers itself
				/// under VjExpression in the passed environment.
				/// </summary>
				public PrimitiveRule31(Environment e, Globals g):base(KnownSymbols.DollarAt) {
	env=e;
	globals=g;			
	type = KnownSymbols.VjExpression;
	e.defineVariable(KnownSymbols.VjExpression,this);
}
								}
}
