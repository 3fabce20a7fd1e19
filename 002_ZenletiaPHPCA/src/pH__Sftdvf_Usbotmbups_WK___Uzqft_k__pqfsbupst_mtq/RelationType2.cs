/*
 * Sets up a two-sided relation type that holds a left and a right operand. The constructor
 * registers the object under VjExpression, and run binds a new instance to a given symbol.
 * execbody installs its members, taking the methods from RuleClosure8 by number. match splits a
 * two-element expression into LeftSide and RightSide, which those methods later read.
 */
#pragma warning disable 109
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq{

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;

[System.Serializable]
public class RelationType2 : TypeConstructor
{
    public static Flowable run(SymbolAtom functor, Environment env, Globals globals){
		return env.defineVariable(functor,new RelationType2(env, globals)); 
	}
	/// <summary>
	/// Each step is forced before the next one runs. This order matters because InitStringMembers
	/// calls Myself, which InitSelfMembers defines.
	/// </summary>
	public override void execbody(Environment env, Globals globals){
		InitTypeMembers(env, globals).forceAllSolutions();
		InitSelfMembers(env, globals).forceAllSolutions();
		InitStringMembers(env, globals).forceAllSolutions();
		// TypeKeyword is first defined as nil in InitTypeMembers, and only here is it given the
		// result of calling DollarBoolean with no arguments.
		env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.Trans, new TypedExpressionRules(1, env, globals));
	}
	public Flowable InitStringMembers(Environment env, Globals globals){
		// Calls Myself with the value of Self, so TSelf holds that value before TostringName or
		// Clone can use it.
		env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
		env.defineVariable(KnownSymbols.TostringName, new RuleClosure8(3, env, globals)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.ToType, new TypedExpressionRules(0, env, globals));
	}
	public Flowable InitSelfMembers(Environment env, Globals globals){
		env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
		env.defineVariable(KnownSymbols.Myself, new RuleClosure8(1, env, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.Clone, new RuleClosure8(2, env, globals));
	}
	public Flowable InitTypeMembers(Environment env, Globals globals){
		env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
		return env.defineVariable(KnownSymbols.GetExpType, new RuleClosure8(0, env, globals));
	}
	/// <summary>
	/// For example, (a b) gives LeftSide=a and RightSide=b. A list of any other length gives the
	/// empty stream, meaning no match.
	/// </summary>
	public override Flowable match(Compound exp, Environment env, Globals globals){
	Frame frame0 = PairFrame.nil;
	 if(exp.Length()==2){
	 frame0 = frame0.addBinding(new Binding(KnownSymbols.LeftSide,exp.car));
	 exp = exp.cdr;
	 frame0 = frame0.addBinding(new Binding(KnownSymbols.RightSide,exp.car));
	 exp = exp.cdr;
	return frame0;
	}else return KStream.theEmptyStream;
	}
public RelationType2(Environment e, Globals g) : base(KnownSymbols.DollarLess) { env=e; globals=g;type=KnownSymbols.VjExpression;e.defineVariable(KnownSymbols.VjExpression,this);}
}}
