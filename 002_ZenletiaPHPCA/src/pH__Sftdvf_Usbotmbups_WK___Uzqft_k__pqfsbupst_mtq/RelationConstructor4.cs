/*
 * Builds a two-operand relation type in the Kablok runtime. The constructor registers the instance
 * under VjExpression, and DefineRelation also binds it to a given functor. match accepts only
 * two-element expressions, binding them as LeftSide and RightSide. execbody installs the type's
 * members as RuleClosure15 ids 0 to 3 and SpecialFormClosure2 ids 0 to 3, and forces each
 * definition before making the next.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[Serializable]
public class RelationConstructor4 : TypeConstructor
{
	public static Flowable DefineRelation(SymbolAtom functor, Environment env, Globals globals)
	{
	   // The constructor has already bound the new instance to VjExpression in env, so after this
	   // call env holds it under two names.
	   return env.defineVariable(functor,new RelationConstructor4(env, globals));
	}

	public override void execbody(Environment env,Globals globals)
	{
	        // The member rules must run before the append rule, because DefineAppendRule calls
	        // Myself, which DefineMemberRule defines and which writes TSelf.
	        DefineTermRule(env,globals).forceAllSolutions();

	       DefineMemberRule(env,globals).forceAllSolutions();

	       DefineAppendRule(env,globals).forceAllSolutions();

	       env.defineVariable(KnownSymbols.CalcType, new SpecialFormClosure2(2, env,globals));

	       env.defineVariable(KnownSymbols.Trans, new SpecialFormClosure2(3, env,globals));

	  
	}
	
	public Flowable DefineAppendRule(Environment env,Globals globals)
	{
	   // Calls Myself with a one-element list holding the value of Self; closure 1 binds that
	   // value as Me and stores it in TSelf.
	   env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons((Sexp) Compound.nil),null, globals).forceAllSolutions();
	   env.defineVariable(KnownSymbols.TostringName,new RuleClosure15(3, env,globals)).forceAllSolutions();
	   env.defineVariable(KnownSymbols.UpdateOper,new SpecialFormClosure2(0, env,globals)).forceAllSolutions();
	   return env.defineVariable(KnownSymbols.ToType, new SpecialFormClosure2(1, env, globals));
	}
	public Flowable DefineMemberRule(Environment env,Globals globals)
	{
	   env.defineVariable(KnownSymbols.TSelf, (Sexp) Compound.nil).forceAllSolutions();

	   env.defineVariable(KnownSymbols.Myself,new RuleClosure15(1, env,globals)).forceAllSolutions();
	     
	   env.defineVariable(KnownSymbols.MyType, (Sexp) Compound.nil).forceAllSolutions();
	   // Only the last definition is returned unforced, and execbody forces it.
	   return env.defineVariable(KnownSymbols.Clone, new RuleClosure15(2, env,globals));
	}
	public Flowable DefineTermRule(Environment env,Globals globals)
	{
	   env.defineVariable(KnownSymbols.TypeKeyword, (Sexp) Compound.nil).forceAllSolutions();
	   return env.defineVariable(KnownSymbols.GetExpType, new RuleClosure15(0, env, globals));
	}
	
	public override Flowable match(Compound exp, Environment env, Globals globals)
	{
	    Frame newenv = PairFrame.nil;
	    // An expression of any other length yields the empty stream, meaning no match; for (a b),
	    // LeftSide is bound to a and RightSide to b.
	    if(exp.Length()==2)
	    {
	       newenv = newenv.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
	       exp = exp.cdr;

	       newenv = newenv.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
	       exp = exp.cdr;
	       return newenv;  
	    }
	    else 
	      return KStream.theEmptyStream;
	}

	public RelationConstructor4(Environment e, Globals g) : base(KnownSymbols.DollarEqualBitXor)
	
	{

	     env = e;
	     globals = g;

	     type = KnownSymbols.VjExpression;
	     
	     e.defineVariable(KnownSymbols.VjExpression, this);
	}


}
}
