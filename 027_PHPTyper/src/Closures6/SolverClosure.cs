/*
 * Implements two closure types for a rule-matching runtime. Each instance picks its behaviour in
 * apply from the integer id given to its constructor. apply first matches the argument list
 * against a pattern and gets either a frame or KStream.theEmptyStream. On a match it adjoins the
 * frame's head to the captured environment and runs a body method. When exp is
 * KnownSymbols.z12789, it instead flatmaps the frame stream through a GenericInternalFunction that
 * calls back into call with a label. On no match, exp decides between an empty stream, exp itself,
 * or an exception.
 */
using Zenletia.Kablok.Runtime;
namespace PHPTyper.Closures6
{
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds.streams;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  /// <summary>
  /// Id 3 returns TRUE for a single argument that is a z13613 compound with no arguments. Id 2
  /// returns FALSE for any single argument. Ids 1 and 0 take no arguments and forward to procedures
  /// looked up in the environment.
  /// </summary>
  [global::System.Serializable] public class SolverClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    public Flowable EvaluateSingleArgument(Compound exp,Environment env,Globals globals)
    {
      // Matching starts from the empty frame, and a successful match returns it unchanged because
      // nothing in this class adds a binding.
      Frame cframe = PairFrame.nil;
      // Accepts only a list of exactly one element, meaning non-nil with a nil tail. For example
      // (x) passes, while () and (x y) give the empty stream.
      if(((object)exp!=(object)Compound.nil)&&
        ((object)CompoundHelper.getCdr(exp)==(object)Compound.nil))
        return  CheckFunctorArguments(CompoundHelper.getCar(exp),cframe,env,globals);
      return KStream.theEmptyStream;
    }
    public Flowable CheckFunctorArguments(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      // wfeFunctorCheckExpression gives null when the expression does not fit functor z13613.
      // Otherwise its result is cast to Compound and its cdr is taken as the argument list.
      if((exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z13613))!=null)
        return  ReturnFrameIfNoArgs(((Compound)exp).cdr,cframe,env,globals);
      return KStream.theEmptyStream;
    }
    public Flowable ReturnFrameIfNoArgs(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      // Only an empty argument list matches, so the pattern is the functor applied to nothing.
      if((object)exp==(object)Compound.nil)
        return cframe;
      return KStream.theEmptyStream;
    }
    public Flowable ReturnTrue(Environment env,Globals globals)
    {
      return Globals.TRUE;
    }
    public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if(((object)exp!=(object)Compound.nil)&&
        ((object)CompoundHelper.getCdr(exp)==(object)Compound.nil))
        return cframe;
      return KStream.theEmptyStream;
    }
    public Flowable ReturnFalse(Environment env,Globals globals)
    {
      return Globals.FALSE;
    }
    public Flowable ApplyFunctorNoArgs(Environment env,Globals globals)
    {
      // The procedure bound to z13613 gets no arguments and a null exp.
      return env.lookupVariable(KnownSymbols.z13613).apply(Compound.nil,null,globals);
    }
    public Flowable ApplyCachedArguments(Environment env,Globals globals)
    {
      Flowable another_flowable = env.lookupVariable(KnownSymbols.m2742);
      Compound another_compound;
      // The one-element argument list is built on first use and kept in the static
      // TypeLabels.z13617, so later calls from any instance reuse that same Compound.
      if(TypeLabels.z13617!=null)
        another_compound = TypeLabels.z13617;
      else {
        another_compound = new Compound(TypeLabels.m3616,Compound.nil);
        TypeLabels.z13617 = another_compound;
      }
      return another_flowable.apply(another_compound,null,globals);
    }

    public override Flowable call(int label,object[] state,Sexp arg)
    {
      Flowable result = null;
      switch(label)
      {
        case 0:
          // Reached through the flatmap in apply's case 3. Each frame is adjoined to the
          // environment, the result is also written to the static InternalFunction.addjoinresult,
          // and TRUE is yielded. state[0] is the globals stored in the GenericInternalFunction.
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          result = ReturnTrue(InternalFunction.addjoinresult,(Globals)state[0]);
        break;
      }
      return result;
    }
    private int closureid = 0;
    public SolverClosure(int cid, Environment env,Globals globals):base(env)
    { closureid = cid; }
    public override Flowable apply(Compound args,Flowable exp,Globals globals)
    {
      Flowable result = null;
      Flowable condition_result = null;
      switch(closureid)
      {
        case 3:
          condition_result = EvaluateSingleArgument(args,env,globals);
          // With exp equal to z12789, every frame of the stream is handled through call label 0.
          // Otherwise only the first frame's head is adjoined and a single TRUE is returned.
          if(((object)condition_result!=(object)KStream.theEmptyStream))
            if(((object)exp!=(object)KnownSymbols.z12789))
              result = ReturnTrue(env.adjoin(condition_result.getHead()),globals);
            else result  = condition_result.flatmap(new GenericInternalFunction(this,0,globals));
        break;
        case 2:
          condition_result = MatchSingleArgument(args,env,globals);
          if(((object)condition_result!=(object)KStream.theEmptyStream))
            result = ReturnFalse(env.adjoin(condition_result.getHead()),globals);
        break;
        case 1:
          // Ids 1 and 0 match only an empty argument list. PairFrame.nil serves as the matched
          // frame so the empty-stream check below is passed.
          if(((object)args==(object)Compound.nil))
          {
            condition_result = PairFrame.nil;
            result = ApplyFunctorNoArgs(env.adjoin(condition_result.getHead()),globals);
          }
          else
            condition_result = KStream.theEmptyStream;
        break;
        case 0:
          if(((object)args==(object)Compound.nil))
          {
            condition_result = PairFrame.nil;
            result = ApplyCachedArguments(env.adjoin(condition_result.getHead()),globals);
          }
          else
            condition_result = KStream.theEmptyStream;
        break;
        default:
        break;
      }
      // Failure handling: exp equal to z12789 yields an empty stream, any other symbol is returned
      // unchanged, and anything else raises OutOfTheLanguageException. An id outside 0–3 leaves
      // condition_result null, skips this block and returns null.
      if(((object)condition_result==(object)KStream.theEmptyStream))
      {
        if(((object)exp==(object)KnownSymbols.z12789))
          return KStream.theEmptyStream;
        if(exp is SymbolAtom)
          return exp;
        throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
  }
  /// <summary>
  /// Id 3 applies z13613 with no arguments, and id 2 applies m2624 to the value of m2644. Id 1 runs
  /// a single m2624 goal through m2766 and m2760. Id 0 returns the value of m2644 for a z12809
  /// query with no arguments.
  /// </summary>
  [global::System.Serializable] public class RuleQueryClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    public Flowable ApplyFunctor(Environment env,Globals globals)
    {
      return env.lookupVariable(KnownSymbols.z13613).apply(Compound.nil,null,globals);
    }
    public Flowable ApplyPredicateToArgs(Environment env,Globals globals)
    {
      // The argument list is the current value of m2644 combined with nil by crossCons, passed to
      // the procedure bound to m2624.
      return env.lookupVariable(KnownSymbols.m2624).
        apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
    }
    public Flowable MatchSingleGoal(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if(((object)exp!=(object)Compound.nil)&&
        ((object)CompoundHelper.getCdr(exp)==(object)Compound.nil))
        return  ProcessGoalResults(CompoundHelper.getCar(exp),cframe,env,globals);
      return KStream.theEmptyStream;
    }
    public Flowable ProcessGoalResults(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      Flowable collection=null;
      collection = CheckPredicateFunctor(exp,cframe,env,globals);
      // The frame stream is flatmapped through call label 1. Its state carries the original goal
      // exp, because CheckPredicateFunctor reassigns only its own parameter, together with env and
      // globals.
      return collection.flatmap(new GenericInternalFunction(this,1,exp,env,globals));
    }
    public Flowable AddBinding(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
        // Binds z12761 to the whole goal expression, so DefineAndCollectResults can read the goal
        // once the frame is adjoined.
        cframe = cframe.addBinding(new Binding(KnownSymbols.z12761,exp));
      return cframe;
    }
    public Flowable CheckPredicateFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      if((exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.m2624))!=null)
        return  ReturnFrameIfSingle(((Compound)exp).cdr,cframe,env,globals);
      return KStream.theEmptyStream;
    }
    public Flowable ReturnFrameIfSingle(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      if(((object)exp!=(object)Compound.nil)&&
        ((object)CompoundHelper.getCdr(exp)==(object)Compound.nil))
        return cframe;
      return KStream.theEmptyStream;
    }
    public Flowable DefineAndCollectResults(Environment env,Globals globals)
    {
      // Order matters: m2772 must be defined, with its solutions forced, before the next line
      // looks it up. forceAllSolutions makes both applications run fully here instead of leaving
      // unevaluated streams.
      env.defineVariable(KnownSymbols.m2772,MUtils.the_sexecuting(KnownSymbols.m2766,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals)).forceAllSolutions();
      // Applies m2760 to the freshly defined m2772 value followed by the z12761 goal.
      env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.m2772);
    }
    public Flowable MatchFunctorArgument(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if(((object)exp!=(object)Compound.nil)&&
        ((object)CompoundHelper.getCdr(exp)==(object)Compound.nil))
        return  CheckQueryFunctor(CompoundHelper.getCar(exp),cframe,env,globals);
      return KStream.theEmptyStream;
    }
    public Flowable CheckQueryFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      if((exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z12809))!=null)
        return  ReturnFrameIfEmpty(((Compound)exp).cdr,cframe,env,globals);
      return KStream.theEmptyStream;
    }
    public Flowable ReturnFrameIfEmpty(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      if((object)exp==(object)Compound.nil)
        return cframe;
      return KStream.theEmptyStream;
    }
    public Flowable ReturnArgumentList(Environment env,Globals globals)
    {
      return env.lookupVariable(KnownSymbols.m2644);
    }

    public override Flowable call(int label,object[] state,Sexp arg)
    {
      Flowable result = null;
      switch(label)
      {
        case 0:
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          result = ReturnArgumentList(InternalFunction.addjoinresult,(Globals)state[0]);
        break;
        case 1:
          // Each frame arrives as arg, with goal, environment and globals in state[0], state[1]
          // and state[2], in the order ProcessGoalResults stored them.
          result = AddBinding((Sexp)(state[0]),(Frame)arg,(Environment)(state[1]),(Globals)state[2]);
        break;
        case 2:
          // Used by the z12789 path of case 1: each frame holding the z12761 binding is adjoined
          // before the goal is run.
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          result = DefineAndCollectResults(InternalFunction.addjoinresult,(Globals)state[0]);
        break;
      }
      return result;
    }
    private int closureid = 0;
    public RuleQueryClosure(int cid, Environment env,Globals globals):base(env)
    { closureid = cid; }
    public override Flowable apply(Compound args,Flowable exp,Globals globals)
    {
      Flowable result = null;
      Flowable condition_result = null;
      switch(closureid)
      {
        case 3:
          if(((object)args==(object)Compound.nil))
          {
            condition_result = PairFrame.nil;
            result = ApplyFunctor(env.adjoin(condition_result.getHead()),globals);
          }
          else
            condition_result = KStream.theEmptyStream;
        break;
        case 2:
          if(((object)args==(object)Compound.nil))
          {
            condition_result = PairFrame.nil;
            result = ApplyPredicateToArgs(env.adjoin(condition_result.getHead()),globals);
          }
          else
            condition_result = KStream.theEmptyStream;
        break;
        case 1:
          // Case 1 matches (g) where g is an m2624 compound with one argument, and the resulting
          // frame carries z12761 bound to g.
          condition_result = MatchSingleGoal(args,env,globals);
          if(((object)condition_result!=(object)KStream.theEmptyStream))
            if(((object)exp!=(object)KnownSymbols.z12789))
              result = DefineAndCollectResults(env.adjoin(condition_result.getHead()),globals);
            else result  = condition_result.flatmap(new GenericInternalFunction(this,2,globals));
        break;
        case 0:
          // Case 0 matches (q) where q is a z12809 compound with no arguments, then returns m2644
          // per frame or once.
          condition_result = MatchFunctorArgument(args,env,globals);
          if(((object)condition_result!=(object)KStream.theEmptyStream))
            if(((object)exp!=(object)KnownSymbols.z12789))
              result = ReturnArgumentList(env.adjoin(condition_result.getHead()),globals);
            else result  = condition_result.flatmap(new GenericInternalFunction(this,0,globals));
        break;
        default:
        break;
      }
      // Same failure rule as SolverClosure: z12789 gives an empty stream, another symbol is
      // returned, and any other exp throws. An unknown id returns null.
      if(((object)condition_result==(object)KStream.theEmptyStream))
      {
        if(((object)exp==(object)KnownSymbols.z12789))
          return KStream.theEmptyStream;
        if(exp is SymbolAtom)
          return exp;
        throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
  }
}
