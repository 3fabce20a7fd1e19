/*
 * Builds a runtime type whose body fills an environment with closures and values, plus three
 * closure classes that the body installs or uses. Each closure's apply picks a branch by its
 * closure id, matches the argument list into a frame, and returns the empty stream when the match
 * fails. On success it adjoins the frame to the captured environment and runs a small body that
 * reads or sets environment variables. When a match fails, apply returns the empty stream if exp
 * is z12789, returns exp itself if it is any other symbol, and otherwise throws
 * OutOfTheLanguageException. execbody's definitions must run in their written order, because later
 * steps look up or apply values defined by earlier ones.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures6 {
  /// <summary>
  /// Closure whose four ids each select one matcher and body pair in apply; every body works on
  /// variables of the captured environment.
  /// </summary>
  [System.Serializable]
  public class VariableAccessor : ClosureAtom {
    /// <summary>
    /// Selects the branch in apply: 0 and 2 take one argument, 1 and 3 take none.
    /// </summary>
    private int closureid = 0;

    /// <summary>
    /// The globals argument is not stored; apply receives globals again on each call.
    /// </summary>
    public VariableAccessor(int cid,Environment env,Globals globals):base(env)
      {closureid=cid;}

    public override
    Flowable apply(Compound args, Flowable exp,
        Globals globals){
      Flowable result = null;
      Flowable tmp_check = null;
      Environment tmp_env = null;
      int tmp_cid = closureid;
      // An id outside 0 to 3 leaves tmp_check null, so neither the body nor the failure handling
      // runs and apply returns null.
      switch(tmp_cid){
      case 0:
        {
          tmp_check = MatchSingleArgument(args,env,globals);
          // The matcher signals failure only by returning the empty stream itself, so this is a
          // reference comparison.
          if(tmp_check!=KStream.theEmptyStream){
            tmp_env = env.adjoin(tmp_check.getHead());
            result = InvokeWithNoArgs(tmp_env,globals);
          }
          break;
        }
      case 1:
        {
          // For argument list (), the empty frame counts as a successful match with no bindings;
          // any non-empty list fails.
          if(args==Compound.nil){
            tmp_check = PairFrame.nil;
            result = GetAccumulator(env.adjoin(tmp_check.getHead()),globals);
          }
          else
            tmp_check = KStream.theEmptyStream;
          break;
        }
      case 2:
        {
          tmp_check = MatchTypedArgument(args,env,globals);
          if(tmp_check!=KStream.theEmptyStream){
            tmp_env = env.adjoin(tmp_check.getHead());
            result = StoreArgument(tmp_env,globals);
          }
          break;
        }
      case 3:
        {
          if(args==Compound.nil){
            tmp_check = PairFrame.nil;
            result = GetOwnValue(env.adjoin(tmp_check.getHead()),globals);
          }
          else
            tmp_check = KStream.theEmptyStream;
          break;
        }
      }
      // A failed match falls back on exp: z12789 yields the empty stream, another symbol is
      // returned unchanged, and any other value throws.
      if(tmp_check==KStream.theEmptyStream){
        if(exp==KnownSymbols.z12789)
          result = KStream.theEmptyStream;
        else if(exp is SymbolAtom)
          result = exp;
        else
          throw new OutOfTheLanguageException(exp);
      }
      return result;
    }

    /// <summary>
    /// Looks up m2672 in the adjoined environment and applies it to an empty argument list; the
    /// binding of z12675 made by MatchSingleArgument is not read here.
    /// </summary>
    public Flowable InvokeWithNoArgs(
        Environment env,
        Globals globals){
      return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);
    }

    /// <summary>
    /// Succeeds only for a one-element list whose element passes AMHelper.isType against z12677.
    /// For (x) that element passes the check, the result binds z12675 to x; for () or (x y) the
    /// result is the empty stream.
    /// </summary>
    public Flowable MatchSingleArgument(
        Compound exp,
        Environment env,
        Globals globals){
      Frame subst1 = PairFrame.nil;
      if(exp!=Compound.nil&&exp.cdr==Compound.nil){
        if(AMHelper.isType(KnownSymbols.z12677,exp.car,env,globals))
          subst1 = subst1.addBinding(new Binding(KnownSymbols.z12675,(Flowable)exp.car));
        else
          return KStream.theEmptyStream;
        return subst1;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Returns the current value of m2644 without changing it.
    /// </summary>
    public Flowable GetAccumulator(
        Environment env,
        Globals globals){
      return env.lookupVariable(KnownSymbols.m2644);
    }

    /// <summary>
    /// Sets m2650 to the argument that MatchTypedArgument bound under z12685 and returns whatever
    /// setVariable returns.
    /// </summary>
    public Flowable StoreArgument(
        Environment env,
        Globals globals){
      return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12685));
    }

    /// <summary>
    /// Same one-element shape check as MatchSingleArgument, but the type test uses z12689 and the
    /// binding goes under z12685.
    /// </summary>
    public Flowable MatchTypedArgument(
        Compound exp,
        Environment env,
        Globals globals){
      Frame subst1 = PairFrame.nil;
      if(exp!=Compound.nil&&exp.cdr==Compound.nil){
        if(AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals))
          subst1 = subst1.addBinding(new Binding(KnownSymbols.z12685,(Flowable)exp.car));
        else
          return KStream.theEmptyStream;
        return subst1;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Reads m2650, the variable that StoreArgument sets.
    /// </summary>
    public Flowable GetOwnValue(
        Environment env,
        Globals globals){
      return env.lookupVariable(KnownSymbols.m2650);
    }
  }

  /// <summary>
  /// Closure with four ids: 0 and 2 store their single argument, and 1 and 3 read a variable back.
  /// </summary>
  [System.Serializable]
  public class CounterAccessor : ClosureAtom {
    private int closureid = 0;

    public CounterAccessor(int cid,Environment env,Globals globals):base(env)
      {closureid=cid;}

    public override
    Flowable apply(Compound args, Flowable exp,
        Globals globals){
      Flowable result = null;
      Flowable tmp_check = null;
      Environment tmp_env = null;
      int tmp_cid = closureid;
      switch(tmp_cid){
      case 0:
        {
          // MatchValueArgument accepts any single argument without a type test, so only the list
          // length can make this branch fail.
          tmp_check = MatchValueArgument(args,env,globals);
          if(tmp_check!=KStream.theEmptyStream){
            tmp_env = env.adjoin(tmp_check.getHead());
            result = StoreValue(tmp_env,globals);
          }
          break;
        }
      case 1:
        {
          if(args==Compound.nil){
            tmp_check = PairFrame.nil;
            result = ReadStored(env.adjoin(tmp_check.getHead()),globals);
          }
          else
            tmp_check = KStream.theEmptyStream;
          break;
        }
      case 2:
        {
          tmp_check = MatchCountArgument(args,env,globals);
          if(tmp_check!=KStream.theEmptyStream){
            tmp_env = env.adjoin(tmp_check.getHead());
            result = StoreCounter(tmp_env,globals);
          }
          break;
        }
      case 3:
        {
          if(args==Compound.nil){
            tmp_check = PairFrame.nil;
            result = ReadCounter(env.adjoin(tmp_check.getHead()),globals);
          }
          else
            tmp_check = KStream.theEmptyStream;
          break;
        }
      }
      if(tmp_check==KStream.theEmptyStream){
        if(exp==KnownSymbols.z12789)
          result = KStream.theEmptyStream;
        else if(exp is SymbolAtom)
          result = exp;
        else
          throw new OutOfTheLanguageException(exp);
      }
      return result;
    }

    /// <summary>
    /// Sets m2644 to the argument bound under z12645; ReadCounter and VariableAccessor's
    /// GetAccumulator read m2644 back.
    /// </summary>
    public Flowable StoreValue(
        Environment env,
        Globals globals){
      return env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645));
    }

    /// <summary>
    /// A one-element list (x) yields a frame binding z12645 to x; an empty or longer list yields
    /// the empty stream.
    /// </summary>
    public Flowable MatchValueArgument(
        Compound exp,
        Environment env,
        Globals globals){
      Frame subst1 = PairFrame.nil;
      if(exp!=Compound.nil&&exp.cdr==Compound.nil){
        subst1 = subst1.addBinding(new Binding(KnownSymbols.z12645,(Flowable)exp.car));
        return subst1;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Reads m2648, the variable that StoreCounter sets.
    /// </summary>
    public Flowable ReadStored(
        Environment env,
        Globals globals){
      return env.lookupVariable(KnownSymbols.m2648);
    }

    /// <summary>
    /// Sets m2648 to the argument that MatchCountArgument bound under m2664.
    /// </summary>
    public Flowable StoreCounter(
        Environment env,
        Globals globals){
      return env.setVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.m2664));
    }

    /// <summary>
    /// Untyped one-argument match that binds the element under m2664.
    /// </summary>
    public Flowable MatchCountArgument(
        Compound exp,
        Environment env,
        Globals globals){
      Frame subst1 = PairFrame.nil;
      if(exp!=Compound.nil&&exp.cdr==Compound.nil){
        subst1 = subst1.addBinding(new Binding(KnownSymbols.m2664,(Flowable)exp.car));
        return subst1;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Reads m2644, the variable that StoreValue sets.
    /// </summary>
    public Flowable ReadCounter(
        Environment env,
        Globals globals){
      return env.lookupVariable(KnownSymbols.m2644);
    }
  }

  /// <summary>
  /// Type constructor that registers itself when constructed and defines its members when execbody
  /// runs.
  /// </summary>
  [System.Serializable]
  public class PrimitiveType2 : TypeConstructor {
    /// <summary>
    /// Creates the type in env and also defines it under functor, so it can be reached by both
    /// functor and z12765.
    /// </summary>
    public static Flowable DefineType(SymbolAtom functor,
        Environment env,Globals globals){
      return env.defineVariable(functor,
          new PrimitiveType2(env,globals));
    }

    /// <summary>
    /// The base constructor receives z15317; the type symbol is set to z12765 and this instance is
    /// defined under that name in e.
    /// </summary>
    public PrimitiveType2(Environment e,Globals g):
        base(KnownSymbols.z15317){
      env = e; globals = g;
      type = KnownSymbols.z12765;
      e.defineVariable(KnownSymbols.z12765,this);
    }

    /// <summary>
    /// Installs closures and values in env in a fixed order; the closures capture env, so the
    /// variable lookups in their bodies run against this environment when they are called.
    /// </summary>
    public override
    void execbody(Environment env,Globals globals){
      env.defineVariable(KnownSymbols.z12641,new CounterAccessor(0,env,globals));
      // These lookups run here, so z12649, z12651 and z12653 must already resolve from env when
      // execbody starts.
      env.defineVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.z12649));
      env.defineVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12651));
      env.defineVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.z12653));
      env.defineVariable(KnownSymbols.z12657,new CounterAccessor(1,env,globals));
      env.defineVariable(KnownSymbols.m2660,new CounterAccessor(2,env,globals));
      env.defineVariable(KnownSymbols.z12667,new CounterAccessor(3,env,globals));
      env.defineVariable(KnownSymbols.m2670,new VariableAccessor(0,env,globals));
      env.defineVariable(KnownSymbols.m2678,new VariableAccessor(1,env,globals));
      env.defineVariable(KnownSymbols.z12681,new VariableAccessor(2,env,globals));
      env.defineVariable(KnownSymbols.m2690,new VariableAccessor(3,env,globals));
      env.defineVariable(KnownSymbols.z12693,new AssignmentClosure5(0,env,globals));
      env.defineVariable(KnownSymbols.z12699,new AssignmentClosure5(1,env,globals));
      env.defineVariable(KnownSymbols.m2702,new AssignmentClosure5(2,env,globals));
      env.defineVariable(KnownSymbols.z12709,new AssignmentClosure5(3,env,globals));
      env.defineVariable(KnownSymbols.z12719,new ExpressionClosure(0,env,globals));
      env.defineVariable(KnownSymbols.m2722,new ExpressionClosure(1,env,globals));
      env.defineVariable(KnownSymbols.m2722,new ExpressionClosure(2,env,globals));
      env.defineVariable(KnownSymbols.z12731,new ExpressionClosure(3,env,globals));
      env.defineVariable(KnownSymbols.z12735,(Flowable)Globals.FALSE);
      // Applies m2736 with no arguments and a null exp and stores the result in m2644; m2736 must
      // already be resolvable, and m2644 has to exist before the query at the end of this body
      // runs.
      env.defineVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));
      env.defineVariable(KnownSymbols.z12737,new QueryClosure4(0,env,globals));
      env.defineVariable(KnownSymbols.z12741,(Flowable)Globals.TRUE);
      env.defineVariable(KnownSymbols.m2742,new QueryClosure4(1,env,globals));
      env.defineVariable(KnownSymbols.m2756,new QueryClosure4(2,env,globals));
      env.defineVariable(KnownSymbols.m2766,new QueryClosure4(3,env,globals));
      env.defineVariable(KnownSymbols.m2766,new RuleClosure8(0,env,globals));
      env.defineVariable(KnownSymbols.m2766,new RuleClosure8(1,env,globals));
      env.defineVariable(KnownSymbols.m2766,new RuleClosure8(2,env,globals));
      env.defineVariable(KnownSymbols.m2766,new RuleClosure8(3,env,globals));
      env.defineVariable(KnownSymbols.z12819,new PrimitiveProcedure(0,env,globals));
      env.defineVariable(KnownSymbols.m2654,new PrimitiveProcedure(1,env,globals));
      // Applies the QueryClosure4 defined under z12737 to a one-element list holding m2644 and
      // forces all of its solutions. This step must come after the definitions of m2644 and
      // z12737.
      env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals).forceAllSolutions();
      env.defineVariable(KnownSymbols.z12839,new PrimitiveProcedure(2,env,globals));
      env.defineVariable(KnownSymbols.z12843,new PrimitiveProcedure(3,env,globals));
      env.defineVariable(KnownSymbols.z12759,new FunctorTestClosure(0,env,globals));
      env.defineVariable(KnownSymbols.z12713,new FunctorTestClosure(1,env,globals));
      env.defineVariable(KnownSymbols.z12713,new FunctorTestClosure(2,env,globals));
      env.defineVariable(KnownSymbols.z12713,new FunctorTestClosure(3,env,globals));
    }

    /// <summary>
    /// Accepts only an empty argument list, matching it with an empty frame; any argument makes the
    /// match fail with the empty stream.
    /// </summary>
    public override
    Flowable match(Compound exp,Environment env,
        Globals globals){
      Frame subst1 = PairFrame.nil;
      if(exp==Compound.nil){
        return subst1;
      }
      return KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// Closure with the single id 0: it runs a value that passes the m2864 type test.
  /// </summary>
  [System.Serializable]
  public class ExecuteAtom : ClosureAtom {
    private int closureid = 0;

    public ExecuteAtom(int cid,Environment env,Globals globals):base(env)
      {closureid=cid;}

    public override
    Flowable apply(Compound args, Flowable exp,
        Globals globals){
      Flowable result = null;
      Flowable tmp_check = null;
      Environment tmp_env = null;
      int tmp_cid = closureid;
      switch(tmp_cid){
      case 0:
        {
          tmp_check = MatchExecutable(args,env,globals);
          if(tmp_check!=KStream.theEmptyStream){
            tmp_env = env.adjoin(tmp_check.getHead());
            result = RunExecutable(tmp_env,globals);
          }
          break;
        }
      }
      // With only case 0 handled, any other id leaves tmp_check null and apply returns null.
      if(tmp_check==KStream.theEmptyStream){
        if(exp==KnownSymbols.z12789)
          result = KStream.theEmptyStream;
        else if(exp is SymbolAtom)
          result = exp;
        else
          throw new OutOfTheLanguageException(exp);
      }
      return result;
    }

    /// <summary>
    /// For a one-element list (x), binds z12761 to x only when AMHelper.isType accepts x for m2864;
    /// any other shape, or a failed test, gives the empty stream.
    /// </summary>
    public Flowable MatchExecutable(
        Compound exp,
        Environment env,
        Globals globals){
      Frame subst1 = PairFrame.nil;
      if(exp!=Compound.nil&&exp.cdr==Compound.nil){
        if(AMHelper.isType(KnownSymbols.m2864,exp.car,env,globals))
          subst1 = subst1.addBinding(new Binding(KnownSymbols.z12761,(Flowable)exp.car));
        else
          return KStream.theEmptyStream;
        return subst1;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Passes z12713 and the matched value to MUtils.the_sexecuting, then applies the result to a
    /// one-element list holding the current value of m2644.
    /// </summary>
    public Flowable RunExecutable(
        Environment env,
        Globals globals){
      return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
    }
  }
}
