/*
 * Matches argument lists against patterns and runs one of five closure bodies, chosen by the
 * closure id given to the constructor. In each body a Bind*, Match* or Expand* matcher first turns
 * the arguments into a Frame. On a match, that frame is adjoined to the closure's environment, and
 * the body reads and defines TyperSymbols variables there. Two-way tests are chained with
 * ifinternalfunction, which calls back into ifmethod with one of two numeric labels. Multi-step
 * matches are chained with GenericInternalFunction, which calls back into call with a small state
 * array. The id-2 body builds fresh id-3 closures of this class to map over a sum's arguments.
 */
using System;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	namespace PHPTyper
	{
	  /// <summary>
	  /// The closureid field, fixed at construction, decides which body apply runs. The env handed
	  /// to the base constructor is the environment that every body adjoins its matched frame to.
	  /// </summary>
	  [Serializable]
	public class ConditionalClosure2 : ClosureAtom
	{
	  /// <summary>
	  /// Branch table for ifinternalfunction: each label returns the value for one side of a
	  /// two-way test built elsewhere in this class. Labels come in the pairs named together at
	  /// each ifinternalfunction call, e.g. 821/822 from EvaluateAlternatives and 811/812 from
	  /// EvaluateConditionPair. An unknown label yields null.
	  /// </summary>
	  public override Flowable ifmethod(int label, Environment env, Globals globals)
	  {
	     Flowable result = null;
	     switch (label)
	     { 			
	         case 823: result = env.lookupVariable(TyperSymbols.XAtom); 
	                break;
	         case 824: result = SolveGoals(env,globals); 
	                break;
	         case 821: result = Globals.FALSE; 
	                break;
	         // Turns X's context into a constant boolean through the 819/820 pair, so the later
	         // 823/824 test in EvaluateAlternatives branches on a boolean and not on the context
	         // value itself.
	         case 822: result = MUtils.the_sexecuting(TyperSymbols.GetContext, env.lookupVariable(TyperSymbols.XAtom))
	        .apply(Compound.nil, null, globals).flatmap(new ifinternalfunction(820, 819, this, env, globals)); 
	                break;
	         case 819: result = Globals.TRUE; 
	                break;
	         case 820: result = Globals.FALSE; 
	                break;
	         case 817: result = env.lookupVariable(TyperSymbols.Segment)
	                  .apply(env.lookupVariable(TyperSymbols.NewRes).crossCons(Compound.nil), null, globals); 
	                break;
	         // Depending on IsEmptySegment for Rest, yields NewRes itself (814) or passes Rest and
	         // NewRes on to RemoveArraysTypes (813).
	         case 818: result = env.lookupVariable(TyperSymbols.IsEmptySegment)
	                  .apply(env.lookupVariable(TyperSymbols.Rest).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(814, 813, this,env,globals)); 
	                break;
	         case 815: result = Globals.TRUE; 
	                break;
	         case 816: result = Globals.FALSE; 
	                break;
	         case 813: result = env.lookupVariable(TyperSymbols.RemoveArraysTypes).apply(env.lookupVariable(TyperSymbols.Rest).crossCons(env.lookupVariable(TyperSymbols.NewRes)
	                  .crossCons(Compound.nil)), null, globals); 
	                break;
	         case 814: result = env.lookupVariable(TyperSymbols.NewRes); 
	                break;
	         // 811 prepends T1 to S via ConsSegment, while 812 gives the empty value instead, so
	         // the CheckPremise test decides whether the first element is kept.
	         case 811: result = env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.T1).crossCons(env.lookupVariable(TyperSymbols.SAtom)
	                   .crossCons(Compound.nil)), null, globals); 
	                break;
	         case 812: result = env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null, globals); 
	                break;
	     }
	     return result;
	   }
	  /// <summary>
	  /// Matches an argument list of exactly one element and binds it to X in a fresh frame. Both
	  /// () and (a b) give the empty stream, which apply treats as no match; used by the id-4 body.
	  /// </summary>
	  public Flowable BindSoleArgument(Compound exp,Environment env,Globals globals)
		  {
		Frame cframe = PairFrame.nil;
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Body for id 4: returns the bound X unchanged, so the closure acts as identity on a single
	  /// argument.
	  /// </summary>
	  public Flowable ResolveArgument(Environment env,Globals globals)
		  {
		return env.lookupVariable(TyperSymbols.XAtom);
	    }
	  /// <summary>
	  /// Same one-element match as BindSoleArgument, but binding S; used by the id-2 body.
	  /// </summary>
	  public Flowable BindSingleValue(Compound exp,Environment env,Globals globals)
		  {
		Frame cframe = PairFrame.nil;
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Body for id 2: takes the Args of S, maps a new id-3 closure sharing this env over them
	  /// with MapSegment, and applies PlusKeyword to the mapped list. E.g. for S with args (a b),
	  /// Plus receives the id-3 results for a and for b.
	  /// </summary>
	  public Flowable ExpandTerms(Environment env,Globals globals)
		  {
		return env.lookupVariable(TyperSymbols.PlusKeyword)
		  .apply(env.lookupVariable(TyperSymbols.MapSegment).apply(new ConditionalClosure2(3,env,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.Args, env.lookupVariable(TyperSymbols.SAtom)).crossCons(Compound.nil)), null,globals).crossAppend
		  (Compound.nil), null,globals);
	    }
	  /// <summary>
	  /// One-element match binding X, used by the id-3 body.
	  /// </summary>
	  public Flowable BindSoleOperand(Compound exp,Environment env,Globals globals)
		  {
		Frame cframe = PairFrame.nil;
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Body for id 3: the first test combines IsLastTypeArrow with X's context (labels 821/822).
	  /// Its boolean then picks between SolveGoals, which returns a modified clone of X, and X
	  /// itself (labels 823/824).
	  /// </summary>
	  public Flowable EvaluateAlternatives(Environment env,Globals globals)
		  {
		return env.lookupVariable(TyperSymbols.IsLastTypeArrow)
		  .flatmap(new ifinternalfunction(822,821, this, env,globals)).flatmap(new ifinternalfunction(824,823, this, env,globals));
	    }
	  /// <summary>
	  /// Defines Y as a clone of X, copies X's context onto Y and sets Y's strength to
	  /// StrengthValue, then returns Y. Each step is forced before the next, so they run in this
	  /// order.
	  /// </summary>
	  public Flowable SolveGoals(Environment env,Globals globals)
		  {
		((Sexp)env.defineVariable(TyperSymbols.YAtom, MUtils.the_sexecuting(TyperSymbols.Clone, env.lookupVariable(TyperSymbols.XAtom)).apply(Compound.nil, null, globals))).forceAllSolutions();
		MUtils.the_sexecuting(TyperSymbols.SetContext, env.lookupVariable(TyperSymbols.YAtom)).
	        apply(MUtils.the_sexecuting(TyperSymbols.GetContext, env.lookupVariable(TyperSymbols.XAtom))
	        .apply(Compound.nil, null, globals).crossCons(Compound.nil), null,globals).forceAllSolutions();
		Flowable r = MUtils.the_sexecuting(TyperSymbols.SetStrength, env.lookupVariable(TyperSymbols.YAtom));
	      Compound x;
	      // The one-element argument list holding StrengthValue is built on first use and kept in
	      // CachedConstants.StrengthArgs, so later calls reuse the same Compound.
	      if (CachedConstants.StrengthArgs == null)
	      {x=new Compound(CachedConstants.StrengthValue, Compound.nil);CachedConstants.StrengthArgs = x;}
	      else {x = CachedConstants.StrengthArgs;}
	        r.apply(x, null,globals).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.YAtom);
	    }
	  /// <summary>
	  /// One-element match binding Types; used by the id-1 body.
	  /// </summary>
	  public Flowable BindGoalHead(Compound exp,Environment env,Globals globals)
		  {
		Frame cframe = PairFrame.nil;
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.Types, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Body for id 1: stores the DeepDeref of Types as DeepType, forced so that SelectBranch can
	  /// read its head at once.
	  /// </summary>
	  public Flowable PrepareGoals(Environment env,Globals globals)
		  {
		((Sexp)env.defineVariable(TyperSymbols.DeepType, env.lookupVariable(TyperSymbols.DeepDeref).apply(env.lookupVariable(TyperSymbols.Types).crossCons(Compound.nil), null,globals))).forceAllSolutions();
		return SelectBranch(env,globals);
	    }
	  /// <summary>
	  /// Tries the head of DeepType against patterns in order, and the first match decides the
	  /// result. A PlusKeyword form is rebuilt by BuildBranchResult. Any form other than a
	  /// one-argument ArrayKeyword is returned as it stands, via T. A one-argument ArrayKeyword
	  /// form goes to ResolveMultiTypeArray with its argument. E.g. an array form with two
	  /// arguments fails the one-argument check, so the second branch returns it unchanged.
	  /// </summary>
	  public Flowable SelectBranch(Environment env,Globals globals)
		  {
		Sexp ruleseq = env.lookupVariable(TyperSymbols.DeepType).getHead();
		Flowable results = null; Frame cframe = PairFrame.nil;
		if((results = ExpandWithDelayed(ruleseq, cframe,env,globals)) != KStream.theEmptyStream)
		  {
		env = env.adjoin((Frame)results.getHead());
		return BuildBranchResult(env,globals);
	      }
		else if((results = BindIfUnresolved(ruleseq, PairFrame.nil,env,globals)) != KStream.theEmptyStream)
		  {
		env = env.adjoin((Frame)results.getHead());
		return env.lookupVariable(TyperSymbols.TAtom);
	      }
		else
		  {
		// Only one-argument ArrayKeyword forms reach this test, because the previous branch takes
		// every other shape.
		if((results = MatchFunctorArgs(ruleseq, cframe,env,globals)) != KStream.theEmptyStream)
		        {
		  env = env.adjoin((Frame)results.getHead());
		  return env.lookupVariable(TyperSymbols.ResolveMultiTypeArray).apply(env.lookupVariable(TyperSymbols.ArrType).crossCons(Compound.nil), null,globals);
		}
		   else
		        {
		results = PairFrame.nil;
		  env = env.adjoin((Frame)results.getHead());
		  return env.lookupVariable(TyperSymbols.Types);
		}}
	    }
	  /// <summary>
	  /// Matches an ArrayKeyword functor form and passes its argument list on to BindFunctorArg.
	  /// </summary>
	  public Flowable MatchFunctorArgs(Sexp exp,Frame cframe,Environment env,Globals globals)
		  {
		        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ArrayKeyword)) != null) return BindFunctorArg(((Compound)exp).cdr, cframe,env,globals);
		 return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Binds ArrType to the single argument; zero or several arguments fail the match.
	  /// </summary>
	  public Flowable BindFunctorArg(Compound exp,Frame cframe,Environment env,Globals globals)
		  {
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.ArrType, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Inverted match: binds T to the whole expression exactly when TryMatchFunctor fails, i.e.
	  /// for anything but a one-argument ArrayKeyword form.
	  /// </summary>
	  public Flowable BindIfUnresolved(Sexp expr, Frame cframe, Environment env, Globals globals)
		    {
    if(TryMatchFunctor(expr, cframe,env,globals)!=KStream.theEmptyStream) return KStream.theEmptyStream;

		 cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, expr));
		return cframe;
	    } 
     /// <summary>
     /// Same one-argument ArrayKeyword check as MatchFunctorArgs; BindIfUnresolved only tests
     /// whether it matched and drops its frame.
     /// </summary>
     public Flowable TryMatchFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
		  {
		        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ArrayKeyword)) != null) return BindSingleTerm(((Compound)exp).cdr, cframe,env,globals);
		 return KStream.theEmptyStream;
	    }
	  public Flowable BindSingleTerm(Compound exp,Frame cframe,Environment env,Globals globals)
		  {
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// For the PlusKeyword form bound to AddTypes, S is RemoveArraysTypes applied to its
	  /// GivenArgs and an empty Segment. R is ResolveMultiType of S, and the result is BuildSum
	  /// applied to R. Each definition is forced before the next one reads it.
	  /// </summary>
	  public Flowable BuildBranchResult(Environment env,Globals globals)
		  {
		((Sexp)env.defineVariable(TyperSymbols.SAtom, env.lookupVariable(TyperSymbols.RemoveArraysTypes)
		  .apply(MUtils.the_sexecuting(TyperSymbols.GivenArgs, env.lookupVariable(TyperSymbols.AddTypes)).crossCons(env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null,globals).crossCons(Compound.nil)), null,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(TyperSymbols.RAtom, env.lookupVariable(TyperSymbols.ResolveMultiType).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons(Compound.nil), null,globals))).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.BuildSum)
		  .apply(env.lookupVariable(TyperSymbols.RAtom).crossAppend(Compound.nil), null,globals);
	    }
	  /// <summary>
	  /// Matches a PlusKeyword form, then through call label 2 also binds AddTypes to the whole
	  /// form. The resulting frame therefore carries both Ts (the form's arguments as a segment)
	  /// and AddTypes.
	  /// </summary>
	  public Flowable ExpandWithDelayed(Sexp exp, Frame cframe, Environment env, Globals globals)
		  {
		Flowable result = null;

		result = MatchQuotedFunctor(exp, cframe, env, globals);
		   return 
		     result.flatmap(new GenericInternalFunction(
		       this, 2, new object[] { exp, env, globals }
		         ));
	    } 
	  public Flowable BindExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.AddTypes, exp));
		return cframe;
	    } 
	  public Flowable MatchQuotedFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
		  {
		        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.PlusKeyword)) != null) return ExtractBody(((Compound)exp).cdr, cframe,env,globals);
		 return KStream.theEmptyStream;
	    }
	  public Flowable ExtractBody(Compound exp,Frame cframe,Environment env,Globals globals)
		  {
		return BindSegmentBody(exp, exp, cframe,env,globals);
	    }
	  /// <summary>
	  /// Wraps the whole argument list, of any length including none, as one segment bound to Ts.
	  /// </summary>
	  public Flowable BindSegmentBody(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.Ts, new SegmentAtom(exp, Compound.nil)));
		return cframe;
	    } 
	  /// <summary>
	  /// Matcher for the id-0 body: the first argument must be a SegmentAtom with at least one
	  /// element, and call label 0 then requires exactly one more argument. E.g. (segment(a b c),
	  /// s) binds T1=a, Rest=segment(b c), S=s. An empty segment or a third argument gives no
	  /// match.
	  /// </summary>
	  public Flowable ExpandArguments(Compound exp,Environment env,Globals globals)
		  {
		Frame cframe = PairFrame.nil;
		if(exp != Compound.nil)
		  {
		return 
		    MatchSegmentHead(exp.car, cframe,env,globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
	      }
		  return KStream.theEmptyStream;
	    }
	  public Flowable BindSingleSlot(Compound exp,Frame cframe,Environment env,Globals globals)
		  {
		if((exp != Compound.nil && exp.cdr == Compound.nil))
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, exp.car));
		return cframe;
	      }
		  return KStream.theEmptyStream;
	    }
	  public Flowable MatchSegmentHead(Sexp exp,Frame cframe,Environment env,Globals globals)
		  {
		if((exp is SegmentAtom))
		    return BindSegmentHead(((SegmentAtom)exp).segmentValue(), cframe,env,globals);
		  return KStream.theEmptyStream;
	    }
	  /// <summary>
	  /// Splits a segment's value into head T1 and tail, failing on an empty segment.
	  /// </summary>
	  public Flowable BindSegmentHead(Compound exp,Frame cframe,Environment env,Globals globals)
		  {
		if(exp != Compound.nil)
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.T1, exp.car));
		    exp = exp.cdr;}
		        else return KStream.theEmptyStream;
		 return BindSegmentTail(exp, exp, cframe,env,globals);
	    }
	  /// <summary>
	  /// Rest is the tail as a new segment, possibly empty, which EvaluateConditionPair later tests
	  /// with IsEmptySegment.
	  /// </summary>
	  public Flowable BindSegmentTail(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, Compound.nil)));
		return cframe;
	    } 
      /// <summary>
      /// Body for id 0: FirstElem is T1 dereferenced, and NewRes is either T1 consed onto S or the
      /// empty value, as chosen by CheckPremise. IsEqual of the empty value and NewRes is then
      /// mapped to a constant boolean (815/816), which picks between labels 817 and 818 in
      /// ifmethod.
      /// </summary>
      public Flowable EvaluateConditionPair(Environment env,Globals globals)
		  {
		((Sexp)env.defineVariable(TyperSymbols.FirstElem, env.lookupVariable(TyperSymbols.DeepDeref).apply(env.lookupVariable(TyperSymbols.T1).crossCons(Compound.nil), null,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(TyperSymbols.NewRes, CheckPremise(env,globals)
		  .flatmap(new ifinternalfunction(812,811, this, env,globals)))).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.IsEqual)
		  .apply(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, null,globals).crossCons(env.lookupVariable(TyperSymbols.NewRes).crossCons(Compound.nil)), null,globals)
		  .flatmap(new ifinternalfunction(816,815, this, env,globals))
		  .flatmap(new ifinternalfunction(818,817, this, env,globals));
	    }
	  /// <summary>
	  /// Returns TRUE when FirstElem's head is an ArrayKeyword form with any number of arguments,
	  /// and FALSE otherwise.
	  /// </summary>
	  public Flowable CheckPremise(Environment env,Globals globals)
		  {
		Sexp ruleseq = env.lookupVariable(TyperSymbols.FirstElem).getHead();
		Flowable results = null; Frame cframe = PairFrame.nil;
		if((results = MatchPremise(ruleseq, cframe,env,globals)) != KStream.theEmptyStream)
		  return Globals.TRUE;
		else
		  {
		results = PairFrame.nil;
		  return Globals.FALSE;
		}
	    }
	  public Flowable MatchPremise(Sexp exp,Frame cframe,Environment env,Globals globals)
		  {
		        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ArrayKeyword)) != null) return ExtractPremiseArgs(((Compound)exp).cdr, cframe,env,globals);
		 return KStream.theEmptyStream;
	    }
	  public Flowable ExtractPremiseArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		  {
		return BindPremiseSegment(exp, exp, cframe,env,globals);
	    }
	  /// <summary>
	  /// Binds all arguments as one segment, so once the functor matches, the arity can't make the
	  /// match fail.
	  /// </summary>
	  public Flowable BindPremiseSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		  {
		cframe = cframe.addBinding(new Binding(TyperSymbols.ArrType, new SegmentAtom(exp, Compound.nil)));
		return cframe;
	    } 
	  /// <summary>
	  /// Continuations for GenericInternalFunction. Label 0 finishes the ExpandArguments match,
	  /// label 2 finishes ExpandWithDelayed, and label 1 runs the id-0 body when apply was reached
	  /// through CallXOperator. state holds the values packed where each continuation is created,
	  /// indexed in that order.
	  /// </summary>
	  public override Flowable call(int label,object[] state,Sexp arg)
	  {
	     Flowable result = null;
	     switch (label)
	     { 			
	         case 0: 
	                result = BindSingleSlot((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); 
	                break;
	         case 1: 
	                         // The adjoined environment passes through the static
	                         // InternalFunction.addjoinresult field before EvaluateConditionPair
	                         // reads it.
	                         InternalFunction.addjoinresult = env.adjoin(
	                          (Frame)arg.getHead());
	                result = EvaluateConditionPair(InternalFunction.addjoinresult,(Globals)state[0]); 
	                break;
	         case 2: 
	                result = BindExpression((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); 
	                break;
	     }
	     return result;
	   }

	  /// <summary>
	  /// Selects the body that apply runs, from 0 to 4 as listed in apply.
	  /// </summary>
	  int closureid = 0;


	public ConditionalClosure2(int cid, Environment env, Globals globals) : base(env) {
	    closureid = cid; 
	}   

	        /// <summary>
	        /// Runs the matcher for closureid against args and, on a match, runs the body in env
	        /// adjoined with the first matched frame.
	        /// </summary>
	        public override Flowable apply(Compound args,Flowable exp,Globals globals){
	          Flowable result = null;Flowable results=null;
	            switch (closureid)
	            {
	                case 3: 
	        results = BindSoleOperand(args,env,globals);
	        if (results != KStream.theEmptyStream)
	          result = EvaluateAlternatives(env.adjoin((Frame)results.getHead()),globals);break;
	                case 4: 
	        results = BindSoleArgument(args,env,globals);
	        if (results != KStream.theEmptyStream)
	          result = ResolveArgument(env.adjoin((Frame)results.getHead()),globals);break;
	                case 2: 
	        results = BindSingleValue(args,env,globals);
	        if (results != KStream.theEmptyStream)
	          result = ExpandTerms(env.adjoin((Frame)results.getHead()),globals);break;
	                case 1: 
	        results = BindGoalHead(args,env,globals);
	        if (results != KStream.theEmptyStream)
	          result = PrepareGoals(env.adjoin((Frame)results.getHead()),globals);break;
	                case 0: 
	        results = ExpandArguments(args,env,globals);
	        // When exp is CallXOperator, the matches are kept as a stream and the body runs
	        // through call label 1 for each of them; otherwise only the first frame is used.
	        if (results != KStream.theEmptyStream)
	          if (exp != TyperSymbols.CallXOperator)
	          result = EvaluateConditionPair(env.adjoin((Frame)results.getHead()),globals); 
	           else result = results.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
	        break;
	            }

		// On no match, a call through CallXOperator yields an empty stream, a SymbolAtom exp is
		// returned as the result, and any other exp raises OutOfTheLanguageException.
		if (results == KStream.theEmptyStream)
	    	  if (exp == TyperSymbols.CallXOperator) result = KStream.theEmptyStream;
                else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
		    return result;
		}
    }
}
