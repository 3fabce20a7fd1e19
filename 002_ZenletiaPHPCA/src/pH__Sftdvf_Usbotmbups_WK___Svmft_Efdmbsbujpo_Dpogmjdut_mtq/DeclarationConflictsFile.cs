/*
 * Sets up one environment through DeclarationConflictsFile and defines ShutdownFlow, a closure
 * that matches and rewrites a call. initialize first runs z130609, then binds five Symbols4 names,
 * each to a child environment that one Build method returns. Each Build method adjoins an empty
 * frame to the environment it receives. The flags, strings and closures it defines all live in
 * that frame, and every closure captures it. ShutdownFlow.apply checks that it got exactly one
 * argument and matches it with DollarAtMatcher, which binds XSymbol. Its body then applies
 * CaretSymbol to the list (Sc X), either at once or per solution through call.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.data;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using l=Zenletia.Kablok.Runtime.libraries;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.utils.comparers;
using Zenletia.Kablok.Runtime.utils.conversions;
using u=Zenletia.Kablok.Runtime.utils;

using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq
{
  [Serializable] public class DeclarationConflictsFile : u.FileBase
  {
    /// <summary>
    /// Steps run in order: z130609, then BuildRules1 to BuildRules4, then BuildRelations, each
    /// result stored under its own Symbols4 name. The return value is 1 no matter what the
    /// definitions yield.
    /// </summary>
    public int initialize(Environment env, Globals globals)
    {
      new z130609(env, globals).forceAllSolutions();
      env.defineVariable(Symbols4.m30634, BuildRules1(env,globals)).forceAllSolutions();
      env.defineVariable(Symbols4.m30684, BuildRules2(env,globals)).forceAllSolutions();
      env.defineVariable(Symbols4.m30702, BuildRules3(env,globals)).forceAllSolutions();
      env.defineVariable(Symbols4.m30722, BuildRules4(env,globals)).forceAllSolutions();
      env.defineVariable(Symbols4.m30738, BuildRelations(env,globals)).forceAllSolutions();
      return 1;
    }
    
    /// <summary>
    /// Reassigning env to the adjoined environment makes every definition below land in one fresh
    /// frame. Each closure built here captures that same environment, and the whole environment is
    /// returned.
    /// </summary>
    public Flowable BuildRelations(Environment env, Globals globals)
    {
      env=env.adjoin(PairFrame.nil);
      Flowable aux_m12221=env.defineVariable(Symbols4.m30740, Globals.FALSE);
      env.defineVariable(Symbols4.z130741,Globals.FALSE);
      env.defineVariable(Symbols4.m30742,Compound.nil);
      env.defineVariable(Symbols4.z130743,Compound.nil);
      env.defineVariable(Symbols4.m30744, ResourceStrings.z130637);
      env.defineVariable(Symbols4.z130745, new RelationClosure(1, env, globals));
      env.defineVariable(Symbols4.z130639, new RelationClosure(2, env, globals));
      env.defineVariable(Symbols4.m30660,Symbols4.m30660);
      env.defineVariable(Symbols4.m30660,new RelationClosure(3,env,globals));
      env.defineVariable(Symbols4.m30660,new MatchClosure(0, env, globals));
      return env;
    }
    public Flowable BuildRules4(Environment env, Globals globals)
    {
      env=env.adjoin(PairFrame.nil);
      Flowable aux_m12225=env.defineVariable(Symbols4.m30724, Globals.FALSE);
      env.defineVariable(Symbols4.z130725, ResourceStrings.z130637);
      env.defineVariable(Symbols4.z130639, new RuleClosure2(3, env, globals));
      env.defineVariable(Symbols4.m30646,Symbols4.m30646);
      env.defineVariable(Symbols4.m30646,new RelationClosure(0,env,globals));
      return env;
    }
    public Flowable BuildRules3(Environment env, Globals globals)
    {
      env=env.adjoin(PairFrame.nil);
      Flowable aux_m12227=env.defineVariable(Symbols4.m30650, ResourceStrings.z130637);
      // This reads z130705 while BuildRules3 is running, so z130705 must already be reachable from
      // the incoming environment by the time initialize reaches this call.
      env.defineVariable(Symbols4.m30704,env.lookupVariable(Symbols4.z130705));
      env.defineVariable(Symbols4.z130639, new RuleClosure2(1, env, globals));
      env.defineVariable(Symbols4.m30646,Symbols4.m30646);
      env.defineVariable(Symbols4.m30646,new RuleClosure2(2,env,globals));
      return env;
    }
    public Flowable BuildRules2(Environment env, Globals globals)
    {
      env=env.adjoin(PairFrame.nil);
      Flowable aux_m12229=env.defineVariable(Symbols4.m30686, Globals.FALSE);
      env.defineVariable(Symbols4.z130687, ResourceStrings.z130637);
      env.defineVariable(Symbols4.z130639, new RuleClosure(3, env, globals));
      env.defineVariable(Symbols4.m30660,Symbols4.m30660);
      env.defineVariable(Symbols4.m30660,new RuleClosure2(0,env,globals));
      return env;
    }
    public Flowable BuildRules1(Environment env, Globals globals)
    {
      env=env.adjoin(PairFrame.nil);
      Flowable aux_m12231=env.defineVariable(Symbols4.m30636, ResourceStrings.z130637);
      env.defineVariable(Symbols4.m30638, ResourceStrings.z130637);
      env.defineVariable(Symbols4.z130639, new RuleClosure(0, env, globals));
      env.defineVariable(Symbols4.m30646,Symbols4.m30646);
      env.defineVariable(Symbols4.m30646,new RuleClosure(1,env,globals));
      env.defineVariable(Symbols4.z130657,Symbols4.z130657);
      env.defineVariable(Symbols4.z130657,new RuleClosure(2,env,globals));
      return env;
    }
  }
}

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
  [Serializable] public class ShutdownFlow : ClosureAtom
  {
    /// <summary>
    /// apply uses closureid to pick its case, and it handles only 0.
    /// </summary>
    public ShutdownFlow(int cid, Environment env, Globals globals) : base(env) {this.closureid=cid;}
    
    public Flowable MatchArguments(Compound exp, Environment env, Globals globals) 
    {
      // Matching goes on only when exp is a one-element list; for example, (a) proceeds, while ()
      // or (a b) yields the empty stream. The single element goes to MatchSchArgs, and its
      // solutions are flat-mapped through a SchMatcherInternalFunction built from RuleSymbols.Sc
      // and a second DollarAtMatcher.
      Frame aframe=PairFrame.nil;if(exp != Compound.nil && exp.cdr == Compound.nil) return new MatchSchArgs().apply(new SchMatcherFuncList(new DollarAtMatcher(env), null), exp.car, aframe, env, globals).flatmap(new SchMatcherInternalFunction(RuleSymbols.Sc, new SchMatcherFuncList(new ShutdownFlow.DollarAtMatcher(env), null), exp.car, env));
      else return KStream.theEmptyStream;
    }
    public Flowable EvaluateBody(Environment env, Globals globals) 
    {
      // Sc, XSymbol and CaretSymbol must all resolve in env. If Sc is bound to s and X to v, this
      // calls Caret's apply on the list (s v) with a null expression.
      return env.lookupVariable(RuleSymbols.CaretSymbol).apply(env.lookupVariable(RuleSymbols.Sc).crossCons(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Compound.nil)), null, globals);
    }
    
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable last_val=null;
      switch(label)
      {
        case(0):
          // The adjoined environment goes into the static InternalFunction.addjoinresult, which
          // every caller shares, and is also passed to EvaluateBody.
          InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
          last_val=EvaluateBody(InternalFunction.addjoinresult, (Globals)state[0]);
          break;
      }
      return last_val;
    }
    
    
    [Serializable] public class DollarAtMatcher : SchMatcherFunc
    {
      Environment env=null;
      public DollarAtMatcher(Environment e){env=e;}
      
      public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
      {
        // The form must be headed by RuleSymbols.DollarAt, and its operands are the cdr of the
        // checked expression.
        if((exp=WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarAt)) != null) return MatchOperand(((Compound)exp).cdr, cframe, env, globals);
        else return KStream.theEmptyStream;
      }
      public Flowable MatchOperand(Compound exp, Frame cframe, Environment env, Globals globals) 
      {
        if(exp != Compound.nil && exp.cdr == Compound.nil) 
        {
          // Exactly one operand binds XSymbol; for example, operands (v) give X = v, while () or
          // (v w) yield the empty stream. The extended frame itself is returned as the single
          // result.
          cframe=cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
          return cframe;
        }
        else return KStream.theEmptyStream;
      }
      
      public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals) {return MatchFunctor(exp,cframe,env,globals);}
    }
    
    
    private int closureid=0;
    
    public override Flowable apply(Compound args, Flowable exp, Globals globals) 
    {
      Flowable last_val=null;
      Flowable result=null;
      switch(closureid)
      {
        case(0):
          result=MatchArguments(args, env, globals);
          // In a direct call, only the first solution's frame is used. When exp is CallXOperator,
          // each solution is instead sent to call with label 0, and globals is passed in state[0].
          if(result != KStream.theEmptyStream)
            if(exp != RuleSymbols.CallXOperator) last_val=EvaluateBody(env.adjoin((Frame)result.getHead()), globals); 
            else last_val=result.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
          break;
      }
      // The failure case relies on MatchArguments returning the shared empty stream itself. A
      // CallXOperator call then yields that empty stream, a SymbolAtom expression comes back
      // unchanged, and anything else throws OutOfTheLanguageException. When closureid is not 0,
      // result stays null and null is returned.
      if(result==KStream.theEmptyStream) 
        if(exp==RuleSymbols.CallXOperator) last_val=KStream.theEmptyStream; 
        else if(exp is SymbolAtom) last_val=exp; 
        else throw new OutOfTheLanguageException(exp);
      return last_val;
    }
  }
}
