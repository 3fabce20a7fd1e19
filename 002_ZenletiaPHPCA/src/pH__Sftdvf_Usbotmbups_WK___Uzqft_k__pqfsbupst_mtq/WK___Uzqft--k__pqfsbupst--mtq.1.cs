/*
 * Builds a runtime object for a two-operand expression: RelationConstructor2 matches exactly two
 * operands, and execbody then fills the instance environment with fields and
 * ProcedureClosure3/RuleClosure4 closures. ProcedureClosure3 is one class holding four procedures,
 * chosen by closure id, which read and write variables such as TSelf and TypeKeyword in the shared
 * environment. GetExpType computes the type lazily through CalcType and caches it in TypeKeyword.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using jlang = System.Collections;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
	#region CLOSURES -- Main > pH/Sftdvf-Usbotmbups/WK-Uzqft--k--pqfsbupst--mtq
	[Serializable]public class ProcedureClosure3 : ClosureAtom
	{
		/// <summary>
		/// Runs the branch labels that EvaluateQuery hands to ifinternalfunction: 647 returns the
		/// stored TypeKeyword, and 648 calls CalcType with no arguments and stores the result in
		/// TypeKeyword. Other labels return null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
Flowable ret = null;
switch(label)
{
case 647: ret = env.lookupVariable(KnownSymbols.TypeKeyword);break;
case 648: ret = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));break;
}
return ret;
		}
		/// <summary>
		/// Appends four parts in order: the tostring* text of LeftSide, the DivideOp token, the
		/// tostring* text of RightSide, and SpaceText.
		/// </summary>
		public Flowable ExpandClause(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.DivideOp.crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.SpaceText.crossCons(Compound.nil)))), null, globals);
		public Flowable LookupResult(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.TSelf);
		/// <summary>
		/// Accepts exactly one argument and binds it to Me. An empty or longer list yields the
		/// empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
Frame guard;
guard = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
{
guard = guard.addBinding(new Binding(KnownSymbols.Me,exp.car));
return (guard);
}
return (KStream.theEmptyStream);
		}
		public Flowable StoreArgumentResult(Environment env, Globals globals) => env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
		/// <summary>
		/// Calls null? on the current TypeKeyword and passes the outcome to the 648/647 branches in
		/// ifmethod.
		/// </summary>
		public Flowable EvaluateQuery(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(648, 647, this, env, globals));
		private int closureid=0;
		public ProcedureClosure3(int cid,Environment env, Globals globals):base(env)
		{
closureid=cid;
		}
		/// <summary>
		/// Dispatches on closureid: 0 is GetExpType, 1 is Myself, 2 is Clone and 3 is TostringName,
		/// as bound in RelationConstructor2. Ids 0, 2 and 3 take no arguments, and id 1 takes one.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
Flowable stlifreturn=null;
Flowable tletif=null;
switch(closureid)
{
case 3:
if(args == Compound.nil)
{
tletif=PairFrame.nil;
stlifreturn=ExpandClause(env.adjoin(tletif.getHead()), globals);
}
else tletif = KStream.theEmptyStream;
break;
case 2:
if(args == Compound.nil)
{
tletif=PairFrame.nil;
stlifreturn=LookupResult(env.adjoin(tletif.getHead()), globals);
}
else tletif = KStream.theEmptyStream;
break;
case 1:
tletif=BindSingleArgument(args, env, globals);
if(tletif != KStream.theEmptyStream)stlifreturn=StoreArgumentResult(env.adjoin(tletif.getHead()), globals);
break;
case 0:
if(args == Compound.nil)
{
tletif=PairFrame.nil;
stlifreturn=EvaluateQuery(env.adjoin(tletif.getHead()), globals);
}
else tletif = KStream.theEmptyStream;
break;
}
// On an argument mismatch, CallXOperator as exp gives the empty stream, any other symbol is
// returned as is, and anything else throws.
if(tletif == KStream.theEmptyStream)
if(exp == KnownSymbols.CallXOperator)stlifreturn=KStream.theEmptyStream;
else if(exp is SymbolAtom)stlifreturn=exp;
else throw new OutOfTheLanguageException(exp);
return stlifreturn;
		}
	}
	[Serializable]public class RelationConstructor2 : TypeConstructor
	{
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) => env.defineVariable(functor,new RelationConstructor2 (env, globals));
		/// <summary>
		/// Order matters: DefineCoreRules calls Myself, so DefineEmptyRelations must run first.
		/// forceAllSolutions makes each lazy definition take effect before the next step. CalcType
		/// is bound last, which works because GetExpType only looks it up when it is called.
		/// </summary>
		public override void execbody(Environment env, Globals globals)
		{
DefineSeedRule(env, globals).forceAllSolutions();
DefineEmptyRelations(env, globals).forceAllSolutions();
DefineCoreRules(env, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.CalcType, new RuleClosure4 (2, env, globals));
env.defineVariable(KnownSymbols.Trans, new RuleClosure4 (3, env, globals));
		}
		public Flowable DefineCoreRules(Environment env, Globals globals)
		{
// Calls Myself with Self, so TSelf holds Self instead of the nil set in DefineEmptyRelations.
env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.TostringName, new ProcedureClosure3 (3, env, globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.UpdateOper, new RuleClosure4 (0, env, globals)).forceAllSolutions();
return env.defineVariable(KnownSymbols.ToType, new RuleClosure4 (1, env, globals));
		}
		public Flowable DefineEmptyRelations(Environment env, Globals globals)
		{
env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
env.defineVariable(KnownSymbols.Myself, new ProcedureClosure3 (1, env, globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
return env.defineVariable(KnownSymbols.Clone, new ProcedureClosure3 (2, env, globals));
		}
		public Flowable DefineSeedRule(Environment env, Globals globals)
		{
env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
return env.defineVariable(KnownSymbols.GetExpType, new ProcedureClosure3 (0, env, globals));
		}
		/// <summary>
		/// Succeeds only for exactly two operands. For (a b), LeftSide binds to a and RightSide to
		/// b. For one or three operands, it returns the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
Frame pctmp;
pctmp = PairFrame.nil;
if(exp.Length()== 2)
{
pctmp = pctmp.addBinding(new Binding(KnownSymbols.LeftSide,exp.car));
exp = exp.cdr;
pctmp = pctmp.addBinding(new Binding(KnownSymbols.RightSide,exp.car));
exp = exp.cdr;
return (pctmp);
}
return (KStream.theEmptyStream);
		}
		/// <summary>
		/// Registers the new constructor under VjExpression in the given environment, which is the
		/// same symbol stored in type.
		/// </summary>
		public RelationConstructor2(Environment e, Globals g):base(KnownSymbols.DollarSlash)
		{
env = e;
globals = g;
type = KnownSymbols.VjExpression;
e.defineVariable(KnownSymbols.VjExpression, this);
		}
	}
	#endregion
}
