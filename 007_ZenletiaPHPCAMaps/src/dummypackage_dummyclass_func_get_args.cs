/*
 * Acts as a closure that accepts an expression only when it is a DollarCall form with exactly one
 * argument, binds that argument, and then runs a fixed chain of conditional goals. apply binds the
 * incoming arguments under ExpressionSymbol, ExecuteClause reads the expression back and uses
 * MatchHead and BindSingleArgument to build a binding frame, and RunGoalSequence evaluates the
 * goals in the extended environment. The goals are ifinternalfunction steps that call back into
 * ifmethod with numeric labels, so the label numbers in RunGoalSequence and the switch cases must
 * stay in step.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.reader;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.PHPCA.Maps.Symbols;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Maps{
	[Serializable]
	public class dummypackage_dummyclass_func_get_args:ClosureAtom{
		public dummypackage_dummyclass_func_get_args(Environment env):base(env)
		{
		}
	
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Environment newEnv = null;
	                // The incoming argument list is matched against ExpressionSymbol in the
	                // captured environment, giving the environment that ExecuteClause reads the
	                // expression from.
	                newEnv = MUtils.mmpat(SymbolNames.ExpressionSymbol, args,env);
			return ExecuteClause(newEnv,globals);
		}
		
		public Flowable ExecuteClause(Environment env,Globals globals)
        {
		   // Only the head of the bound value is examined, so any later elements are ignored.
		   Sexp sx= env.lookupVariable(SymbolNames.ExpressionSymbol).getHead();
                   Flowable sols = null;
                   Frame frame = PairFrame.nil;
                   // Matching starts from the empty PairFrame.nil; a failed match yields the empty
                   // stream, and the method then returns Compound.nil instead of running any
                   // goals.
                   if((sols=MatchHead(sx,frame,env,globals)) != KStream.theEmptyStream)
                   {

                        // The first solution frame is adjoined so FirstParamName is visible to
                        // every goal below.
                        env=env.adjoin((Frame)sols.getHead());
                        return RunGoalSequence(env,globals);
                   }
                   else { return Compound.nil;}
        }
        
		public Flowable RunGoalSequence(Environment env,Globals globals)
        {
		   // This first chain tests the current method with NullPredicate and threads the result
		   // through the label pairs 18/17, 20/19 and 22/21; forceAllSolutions runs it for its
		   // effects and its result is discarded.
		   env.lookupVariable(SymbolNames.NullPredicate).apply(env.lookupVariable(SymbolNames.CurrentMethod).crossCons(Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(18,17,this,env,globals)).flatmap(new ifinternalfunction(20,19,this,env,globals)).flatmap(new ifinternalfunction(22,21,this,env,globals)).forceAllSolutions();
// Runs after the first chain has been forced, so that chain's effects precede the MapsAddPreStats
// call.
env.lookupVariable(SymbolNames.MapsAddPreStats).apply(Compound.nil,(Flowable)null,globals).forceAllSolutions();
// Same shape as the first chain but with label pairs 24/23, 26/25 and 28/27; this lazy stream is
// what the caller receives.
return env.lookupVariable(SymbolNames.NullPredicate).apply(env.lookupVariable(SymbolNames.CurrentMethod).crossCons(Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(24,23,this,env,globals)).flatmap(new ifinternalfunction(26,25,this,env,globals)).flatmap(new ifinternalfunction(28,27,this,env,globals));
        }
		public Flowable MatchHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
                // wfeFunctorCheckExpression returns null when exp is not a DollarCall form, and
                // that leads to the empty stream.
                if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolNames.DollarCall)) != null)
                return BindSingleArgument(((Compound)exp).cdr,cframe,env,globals);
                else return KStream.theEmptyStream;

        }
        public Flowable BindSingleArgument(Compound exp,Frame cframe,Environment env,Globals globals)
        {
                // Accepts a list of exactly one element; for example, a single argument x binds
                // FirstParamName to x, while an empty list or two arguments give the empty stream.
                if( exp != Compound.nil && exp.cdr == Compound.nil ){
                cframe=cframe.addBinding(new Binding(SymbolNames.FirstParamName,exp.car));
                // The frame itself is returned as the single solution, which ExecuteClause later
                // casts back to Frame.
                return cframe; }
                else
                return KStream.theEmptyStream;

        }
		
		public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
				Flowable ret=null;
                // Labels are supplied by the ifinternalfunction objects built in RunGoalSequence;
                // any label not listed leaves ret null.
                switch(label)
                {
                                case 27:
                                ret=env.lookupVariable(SymbolNames.NotMap);
                                break;
                                case 28:
                                {Flowable f3=env.lookupVariable(SymbolNames.PercentId);
                                Compound c3 = AtomCache.CachedParameterList;
                                // The parameter list compound is created once and then reused
                                // through AtomCache by cases 22 and 28.
                                if(c3 == null)
        {c3 = new Compound(AtomCache.ParameterListName,Compound.nil);AtomCache.CachedParameterList=c3;}
                                ret=f3.apply(c3,(Flowable)null,globals);}
                                break;
                                case 25:
                                ret=Globals.FALSE;
                                break;
                                case 26:
                                // Asks SegmentIncludes whether the segment derived from the
                                // current method's name includes VariableArgsFunc; the same
                                // expression is used by case 20.
                                ret=env.lookupVariable(SymbolNames.SegmentIncludes).apply(env.lookupVariable(SymbolNames.SegmentSymbol).apply(MUtils.the_sexecuting(SymbolNames.NameSymbol,env.lookupVariable(SymbolNames.CurrentMethod)).crossCons(Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(SymbolNames.VariableArgsFunc).crossCons(Compound.nil)),(Flowable)null,globals);
                                break;
                                case 23:
                                ret=Globals.TRUE;
                                break;
                                case 24:
                                ret=Globals.FALSE;
                                break;
                                case 21:
                                ret=env.lookupVariable(SymbolNames.NotMap);
                                break;
                                case 22:
                                {Flowable f3=env.lookupVariable(SymbolNames.PercentId);
                                Compound c3 = AtomCache.CachedParameterList;
                                if(c3 == null)
        {c3 = new Compound(AtomCache.ParameterListName,Compound.nil);AtomCache.CachedParameterList=c3;}
                                ret=f3.apply(c3,(Flowable)null,globals);}
                                break;
                                case 19:
                                ret=Globals.FALSE;
                                break;
                                case 20:
                                ret=env.lookupVariable(SymbolNames.SegmentIncludes).apply(env.lookupVariable(SymbolNames.SegmentSymbol).apply(MUtils.the_sexecuting(SymbolNames.NameSymbol,env.lookupVariable(SymbolNames.CurrentMethod)).crossCons(Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(SymbolNames.VariableArgsFunc).crossCons(Compound.nil)),(Flowable)null,globals);
                                break;
                                case 17:
                                ret=Globals.TRUE;
                                break;
                                case 18:
                                ret=Globals.FALSE;
                                break;
                }
                return ret;
        }
	}
}
