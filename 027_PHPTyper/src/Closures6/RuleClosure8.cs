/*
 * Implements four pattern-matching rules as one closure type, chosen by the id given at
 * construction, each matching a single argument against term shapes and then evaluating a body in
 * the closure's environment extended with the bindings. Matching builds frames as lazy Flowable
 * streams: functor checks go through WfeHelper, alternatives are interleaved, and follow-up steps
 * are deferred as GenericInternalFunction or GenericPromise objects that call back into call with
 * a numeric label and captured state. apply picks the rule, tries the match, and either runs the
 * body on the first frame or flat-maps the body over every frame. call and apply both read the
 * inherited env, and the labels used when building continuations must match the cases in call.
 */
using System;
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
namespace PHPTyper.Closures6 {
    /// <summary>
    /// Serializable closure whose behaviour is fixed by closureid; continuations it creates capture
    /// it as the target, so call must handle every label passed to GenericInternalFunction or
    /// GenericPromise here.
    /// </summary>
    [Serializable]
    public class RuleClosure8 : ClosureAtom
    {
        /// <summary>
        /// Rule 3 match: the argument list must hold exactly one element, otherwise the empty
        /// stream is the failure result.
        /// </summary>
        public Flowable ApplySingleClause(Compound exp, Environment env, Globals globals) 
        {
            Frame cframe = PairFrame.nil;
            // Example: args (x) goes on to match x; args () or (x y) yields
            // KStream.theEmptyStream.
            if( (exp!=Compound.nil )  &&  (exp.cdr==Compound.nil)) return ChainClauseMatch(exp.car, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable ChainClauseMatch(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            Flowable flst = null;
            flst = CheckClauseFunctor(exp, cframe, env,  globals);
            // Each frame produced by the functor check is extended by label 6, which binds z12761
            // to the whole matched term.
            return flst.flatmap(new GenericInternalFunction(this,6,exp,env,globals));
        }
        public Flowable BindClauseResult(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761 , exp ));
            return cframe;
        }
        /// <summary>
        /// Succeeds only when exp is an m2624 term; the checked compound's cdr is its argument
        /// list.
        /// </summary>
        public Flowable CheckClauseFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            if( (exp=WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null) return CheckClauseArgument(((Compound)exp).cdr, cframe,  env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable CheckClauseArgument(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
            // Accepts exactly one argument and returns the unchanged frame, which is itself a
            // one-solution Flowable.
            if( (exp!=Compound.nil )  &&  (exp.cdr==Compound.nil)) return cframe;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of rule 3, run in an environment where z12761 is bound to the matched term; m2644
        /// is not bound by the match and is resolved through the enclosing environment.
        /// </summary>
        public Flowable RunAndStoreClause(Environment env, Globals globals) 
        {
            // Executes z12761 under m2766 with the value of m2644 as sole argument and defines
            // m2772 from the result; forceAllSolutions is called on what defineVariable returns.
            env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // Calls m2760 with the stored m2772 value and the matched term, forcing all solutions
            // before the stored value is returned.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }
        /// <summary>
        /// Rule 2 match: one argument, which must be a z12809 term with no arguments; nothing is
        /// bound, so the frame stays empty.
        /// </summary>
        public Flowable EnterRuleArguments(Compound exp, Environment env, Globals globals) 
        {
            Frame cframe = PairFrame.nil;
            if( (exp!=Compound.nil )  &&  (exp.cdr==Compound.nil)) return CheckSecondFunctor(exp.car, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable CheckSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            if( (exp=WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null) return CheckEmptyArguments(((Compound)exp).cdr, cframe,  env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Only the empty argument list passes, so a z12809 term with any argument fails the rule.
        /// </summary>
        public Flowable CheckEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
            if( exp==Compound.nil ) return cframe;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Rule 2 body ignores the match and returns the current m2644 value.
        /// </summary>
        public Flowable LookupOperand(Environment env, Globals globals) 
        {
            return env.lookupVariable(KnownSymbols.m2644);
        }
        /// <summary>
        /// Rule 1 match: the single argument must not look like a one-argument z12627 term, and
        /// must then pass the guard in ValidateMatch.
        /// </summary>
        public Flowable MatchOperands(Compound exp, Environment env, Globals globals) 
        {
            Frame cframe = PairFrame.nil;
            if( (exp!=Compound.nil )  &&  (exp.cdr==Compound.nil)) return ValidateMatch(BindPatternIfUnmatched(exp.car, cframe, env, globals), env, globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// An empty match result short-circuits before the guard runs; otherwise matchresult is a
        /// single frame binding z12761.
        /// </summary>
        public Flowable ValidateMatch(Flowable matchresult, Environment env, Globals globals) 
        {
			if(matchresult==KStream.theEmptyStream) return KStream.theEmptyStream;
            Flowable rrel = null;
			rrel = ApplyMatchCheck(env.adjoin( (Frame)matchresult ), globals);
            // A singleton result is compared directly with Globals.FALSE: any non-FALSE value
            // keeps the match frame, FALSE drops it.
            if(rrel==KStream.theEmptyStream) rrel=KStream.theEmptyStream; else if(rrel.isSingletonStream()) if( rrel!=Globals.FALSE ) rrel = matchresult ; else rrel=KStream.theEmptyStream; else 
            {
                // For several guard results, label 3 returns the match frame once per non-FALSE
                // result, so the frame can appear more than once.
                rrel = rrel.flatmap(new GenericInternalFunction(this,3,matchresult));
            }
			return rrel;
        }
        /// <summary>
        /// Guard predicate: the function bound to z12713 applied to the matched term.
        /// </summary>
        public Flowable ApplyMatchCheck(Environment env, Globals globals) 
        {
            return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }
        public Flowable BindPatternIfUnmatched(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            // Negative test: if the z12627 check produces anything other than the empty stream,
            // the argument is rejected; only on that failure is z12761 bound.
            if(CheckPatternFunctor(exp, cframe, env, globals)!=KStream.theEmptyStream ) return KStream.theEmptyStream;
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761 , exp ));
            return cframe;
        }
        /// <summary>
        /// Succeeds for a z12627 term with exactly one argument; used only as the rejection test
        /// above.
        /// </summary>
        public Flowable CheckPatternFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            if( (exp=WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null) return CheckPatternArguments(((Compound)exp).cdr, cframe,  env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable CheckPatternArguments(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
            if( (exp!=Compound.nil )  &&  (exp.cdr==Compound.nil)) return cframe;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Rule 1 body: executes the m2644 value under m2756 with the matched term as argument and
        /// returns that stream.
        /// </summary>
        public Flowable ExecuteGoal(Environment env, Globals globals) 
        {
            return MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }
        /// <summary>
        /// Rule 0 match: one argument, tried against two alternative functor shapes whose frames
        /// are then extended with z12761.
        /// </summary>
        public Flowable ParseHeadClause(Compound exp, Environment env, Globals globals) 
        {
            Frame cframe = PairFrame.nil;
            if( (exp!=Compound.nil )  &&  (exp.cdr==Compound.nil)) return InterleaveRest(exp.car, cframe, env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable InterleaveRest(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            Flowable flst = null;
            flst = InterleaveAlternatives(exp, cframe, env,  globals);
            // Label 1 adds the z12761 binding for the whole term to every frame from either
            // alternative.
            return flst.flatmap(new GenericInternalFunction(this,1,exp,env,globals));
        }
        public Flowable BindSegment(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761 , exp ));
            return cframe;
        }
        /// <summary>
        /// cframer keeps the starting frame so the deferred alternative begins from the same
        /// bindings as the first.
        /// </summary>
        public Flowable InterleaveAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            Frame cframer = cframe;
            Flowable flst = null;
            flst = CheckListFunctor(exp, cframe, env,  globals);
            // The z12617 frames come first and the z12621 alternative is only built when the
            // interleave forces the promise through label 0.
            return flst.interleave(new GenericPromise(this,0,exp,cframer,env,globals));
        }
        public Flowable ForwardSegmentMatch(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            return CheckSegmentFunctor(exp, cframe, env, globals);
        }
        public Flowable CheckSegmentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            // Matches a z12621 term with any number of arguments, including none.
            if( (exp=WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null) return CollectSegment(((Compound)exp).cdr, cframe,  env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable CollectSegment(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
            return BindSegmentAtom(exp, exp, cframe, env, globals);
        }
        public Flowable BindSegmentAtom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
        {
			// Binds m2614 to a SegmentAtom over the full argument list, so all arguments are
			// captured as one segment.
			cframe = cframe.addBinding(new Binding(KnownSymbols.m2614 , new SegmentAtom(exp, Compound.nil) ));
            return cframe;
        }
        public Flowable CheckListFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
            // Matches a z12617 term with any number of arguments, binding them the same way as the
            // z12621 case.
            if( (exp=WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null) return CollectList(((Compound)exp).cdr, cframe,  env, globals);
            return KStream.theEmptyStream;
        }
        public Flowable CollectList(Compound exp, Frame cframe, Environment env, Globals globals) 
        {
            return BindListAtom(exp, exp, cframe, env, globals);
        }
        public Flowable BindListAtom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
        {
			cframe = cframe.addBinding(new Binding(KnownSymbols.m2614 , new SegmentAtom(exp, Compound.nil) ));
            return cframe;
        }
        /// <summary>
        /// Rule 0 body; it performs the same steps as RunAndStoreClause, on the z12761 term bound
        /// by the rule 0 match.
        /// </summary>
        public Flowable RunGoalSequence(Environment env, Globals globals) 
        {
            env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }
        /// <summary>
        /// Continuation dispatcher: state holds the values captured when the continuation was
        /// created, and arg is the frame or value it receives.
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable flst = null;
            switch (label)
            {
            case 0:
                flst = ForwardSegmentMatch((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
                break;
            case 1:
                flst = BindSegment((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                break;
            case 2:
                // Body labels 2, 4, 5 and 7 take the head of arg as the frame, extend the
                // closure's env with it, and run the matching rule body.
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                flst = RunGoalSequence((Environment) InternalFunction.addjoinresult,(Globals)state[0]);
                break;
            case 3:
                // Label 3 passes through the captured match frame unless the guard value is
                // Globals.FALSE.
                if( arg!=Globals.FALSE ) flst = (Flowable)state[0] ; else return KStream.theEmptyStream;
                break;
            case 4:
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                flst = ExecuteGoal((Environment) InternalFunction.addjoinresult,(Globals)state[0]);
                break;
            case 5:
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                flst = LookupOperand((Environment) InternalFunction.addjoinresult,(Globals)state[0]);
                break;
            case 6:
                flst = BindClauseResult((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                break;
            case 7:
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                flst = RunAndStoreClause((Environment) InternalFunction.addjoinresult,(Globals)state[0]);
                break;
            }
            return flst;
        }
        /// <summary>
        /// Selects which of the four rules apply runs; set once in the constructor.
        /// </summary>
        readonly int closureid;
        public RuleClosure8 (int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Unless exp equals z12789, only the head frame of the match is used, giving one result;
        /// with z12789 the body is flat-mapped over all frames.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
      Flowable flexp = null;
      Flowable rrel  = null;
      switch(closureid) {
      case 3:
          rrel  = ApplySingleClause(args, env, globals);
          // Example: when two frames match and exp is not z12789, only the first frame's bindings
          // are used and the second is never evaluated.
          if(rrel!=KStream.theEmptyStream) if( exp != KnownSymbols.z12789 )  flexp = RunAndStoreClause(env.adjoin((Frame)rrel.getHead()),globals); else 
          {
              flexp = rrel.flatmap(new GenericInternalFunction(this,7,globals));
          }
      break;
      case 2:
          rrel  = EnterRuleArguments(args, env, globals);
          if(rrel!=KStream.theEmptyStream) if( exp != KnownSymbols.z12789 )  flexp = LookupOperand(env.adjoin((Frame)rrel.getHead()),globals); else 
          {
              flexp = rrel.flatmap(new GenericInternalFunction(this,5,globals));
          }
      break;
      case 1:
          rrel  = MatchOperands(args, env, globals);
          if(rrel!=KStream.theEmptyStream) if( exp != KnownSymbols.z12789 )  flexp = ExecuteGoal(env.adjoin((Frame)rrel.getHead()),globals); else 
          {
              flexp = rrel.flatmap(new GenericInternalFunction(this,4,globals));
          }
      break;
      case 0:
          rrel  = ParseHeadClause(args, env, globals);
          if(rrel!=KStream.theEmptyStream) if( exp != KnownSymbols.z12789 )  flexp = RunGoalSequence(env.adjoin((Frame)rrel.getHead()),globals); else 
          {
              flexp = rrel.flatmap(new GenericInternalFunction(this,2,globals));
          }
      break;
      }
          // On a failed match, z12789 gives the empty stream, a symbol exp is returned unchanged,
          // and any other exp throws OutOfTheLanguageException.
          if(rrel==KStream.theEmptyStream) if( exp == KnownSymbols.z12789 )  flexp = KStream.theEmptyStream ; else if(exp is SymbolAtom) flexp = exp;
          else throw new OutOfTheLanguageException(exp);
      return flexp;
        }
    }
}
