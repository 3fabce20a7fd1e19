/*
 * Builds a primitive type constructor whose body fills its environment with variables and with
 * numbered closures that read, bind and write those variables. Each closure class picks one of
 * four behaviours from the id passed to its constructor. apply first matches the argument list
 * into a frame, then runs the chosen body in the closure's environment extended by that frame. A
 * failed match yields theEmptyStream, which apply turns into an empty result, the symbol passed as
 * exp, or an OutOfTheLanguageException. The closures look variables up at call time, so each
 * variable only needs to be defined before a closure that uses it is applied.
 */
namespace PHPTyper.Closures6{
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.support;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;

/// <summary>
/// Four closures over one environment: id 3 returns m2650, id 2 stores a checked argument into
/// m2650, id 1 returns m2644, and id 0 checks its argument and then calls the closure held in m2672
/// with no arguments.
/// </summary>
[System.Serializable]
public class VariableAccessClosure : ClosureAtom {

  public  Flowable LookupFirstVariable(Environment env, Globals globals) {return env.lookupVariable(KnownSymbols.m2650);}
  /// <summary>
  /// Matches a list of exactly one element that passes the z12689 type test and returns a frame
  /// binding z12685 to it. For (x) where x passes, the frame holds z12685 = x; (), (x y) or a
  /// failing x give theEmptyStream. The do/while(false) lets break leave once the frame is built.
  /// </summary>
  public  Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    do {
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        if(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)) 
          frame = frame.addBinding(new Binding(KnownSymbols.z12685, exp.car));
        else return KStream.theEmptyStream;
        break;
      }
      return KStream.theEmptyStream;
    } while(false);
    return frame;
  }
  /// <summary>
  /// Sets m2650 to the value that BindSingleArgument's frame bound to z12685, and returns the
  /// setVariable result as the call's answer.
  /// </summary>
  public  Flowable StoreArgumentValue(Environment env, Globals globals) {return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));}
  public  Flowable LookupSecondVariable(Environment env, Globals globals) {return env.lookupVariable(KnownSymbols.m2644);}
  public  Flowable BindSecondArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    do {
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        if(AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals)) 
          frame = frame.addBinding(new Binding(KnownSymbols.z12675, exp.car));
        else return KStream.theEmptyStream;
        break;
      }
      return KStream.theEmptyStream;
    } while(false);
    return frame;
  }
  /// <summary>
  /// The bound z12675 only gates the match; the body ignores it and applies whatever m2672 holds at
  /// call time to an empty list with a null exp.
  /// </summary>
  public  Flowable InvokeLookedUpClosure(Environment env, Globals globals) {return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);}
  /// <summary>
  /// Chosen once by the constructor. An id outside 0 to 3 matches no case, so test and ans stay
  /// null and apply returns null without entering the failure handling.
  /// </summary>
  private  int closureid = 0;
  public VariableAccessClosure(int cid, Environment env, Globals globals) :base(env) {closureid = cid;}
  /// <summary>
  /// test holds either the match frame or theEmptyStream, and ans is computed only when the match
  /// succeeds.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {Flowable test = null, ans = null;
    switch (closureid) {
      case 3 :
        // The zero-argument ids accept only the empty list and then use an empty frame, so any
        // argument counts as a failed match.
        if((args == Compound.nil)) {
          test = PairFrame.nil;
          ans = LookupFirstVariable(env.adjoin(((Frame) (test.getHead()))), globals);
        }
        else test = KStream.theEmptyStream;
        break;
      case 2 :
        test = BindSingleArgument(args, env, globals);
        if((test != KStream.theEmptyStream)) ans = StoreArgumentValue(env.adjoin(((Frame) (test.getHead()))), globals);
        break;
      case 1 :
        if((args == Compound.nil)) {
          test = PairFrame.nil;
          ans = LookupSecondVariable(env.adjoin(((Frame) (test.getHead()))), globals);
        }
        else test = KStream.theEmptyStream;
        break;
      case 0 :
        test = BindSecondArgument(args, env, globals);
        if((test != KStream.theEmptyStream)) ans = InvokeLookedUpClosure(env.adjoin(((Frame) (test.getHead()))), globals);
        break;
    };
    // On a failed match, exp decides the result: z12789 gives an empty stream, any other
    // SymbolAtom is returned unchanged, and anything else, null included, raises
    // OutOfTheLanguageException.
    if((test == KStream.theEmptyStream)) {
      if((exp == KnownSymbols.z12789)) ans = KStream.theEmptyStream;
      else if((exp is SymbolAtom)) ans = exp;
      else throw new OutOfTheLanguageException(exp);;
    };
    return ans;
  }
}
/// <summary>
/// Uses the same dispatch as VariableAccessClosure over other variables: id 3 reads m2644, id 2
/// stores its argument into m2648, id 1 reads m2648, and id 0 stores its argument into m2644.
/// </summary>
[System.Serializable]
public class PairAccessClosure : ClosureAtom {

  public  Flowable LookupValueCell(Environment env, Globals globals) {return env.lookupVariable(KnownSymbols.m2644);}
  /// <summary>
  /// No type test is made here, unlike the VariableAccessClosure binders. Any single-element list
  /// binds m2664 to its element, and other lengths give theEmptyStream.
  /// </summary>
  public  Flowable BindValueArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    do {
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        frame = frame.addBinding(new Binding(KnownSymbols.m2664, exp.car));
        break;
      }
      return KStream.theEmptyStream;
    } while(false);
    return frame;
  }
  public  Flowable StoreValueFromBinding(Environment env, Globals globals) {return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));}
  public  Flowable LoadValueCell(Environment env, Globals globals) {return env.lookupVariable(KnownSymbols.m2648);}
  public  Flowable BindTargetArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    do {
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        frame = frame.addBinding(new Binding(KnownSymbols.z12645, exp.car));
        break;
      }
      return KStream.theEmptyStream;
    } while(false);
    return frame;
  }
  /// <summary>
  /// Overwrites m2644, which execbody first defines from applying m2736, with the value bound to
  /// z12645.
  /// </summary>
  public  Flowable StoreTargetFromBinding(Environment env, Globals globals) {return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));}
  private  int closureid = 0;
  public PairAccessClosure(int cid, Environment env, Globals globals) :base(env) {closureid = cid;}
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {Flowable test = null, ans = null;
    switch (closureid) {
      case 3 :
        if((args == Compound.nil)) {
          test = PairFrame.nil;
          ans = LookupValueCell(env.adjoin(((Frame) (test.getHead()))), globals);
        }
        else test = KStream.theEmptyStream;
        break;
      case 2 :
        test = BindValueArgument(args, env, globals);
        if((test != KStream.theEmptyStream)) ans = StoreValueFromBinding(env.adjoin(((Frame) (test.getHead()))), globals);
        break;
      case 1 :
        if((args == Compound.nil)) {
          test = PairFrame.nil;
          ans = LoadValueCell(env.adjoin(((Frame) (test.getHead()))), globals);
        }
        else test = KStream.theEmptyStream;
        break;
      case 0 :
        test = BindTargetArgument(args, env, globals);
        if((test != KStream.theEmptyStream)) ans = StoreTargetFromBinding(env.adjoin(((Frame) (test.getHead()))), globals);
        break;
    };
    if((test == KStream.theEmptyStream)) {
      if((exp == KnownSymbols.z12789)) ans = KStream.theEmptyStream;
      else if((exp is SymbolAtom)) ans = exp;
      else throw new OutOfTheLanguageException(exp);;
    };
    return ans;
  }
}
/// <summary>
/// A TypeConstructor that matches only an empty argument list and whose execbody installs the
/// variables and closures used by the classes above.
/// </summary>
[System.Serializable]
public class PrimitiveTypeConstructor2 : TypeConstructor {
      /// <summary>
      /// Binds functor to a new instance. The constructor also binds z12765 to the same instance in
      /// env, so the instance is reachable under both names.
      /// </summary>
      public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals) {return env.defineVariable(functor, new PrimitiveTypeConstructor2(env, globals));}
      public override void execbody(Environment env, Globals globals) {
      env.defineVariable(KnownSymbols.z12641, new PairAccessClosure(0, env, globals));
      // These take the values that z12649, z12651 and z12653 have at this point. m2648 and m2650
      // are later read or set by the closures defined here.
      env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
      env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
      env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
      env.defineVariable(KnownSymbols.z12657, new PairAccessClosure(1, env, globals));
      env.defineVariable(KnownSymbols.m2660, new PairAccessClosure(2, env, globals));
      env.defineVariable(KnownSymbols.z12667, new PairAccessClosure(3, env, globals));
      env.defineVariable(KnownSymbols.m2670, new VariableAccessClosure(0, env, globals));
      env.defineVariable(KnownSymbols.m2678, new VariableAccessClosure(1, env, globals));
      env.defineVariable(KnownSymbols.z12681, new VariableAccessClosure(2, env, globals));
      env.defineVariable(KnownSymbols.m2690, new VariableAccessClosure(3, env, globals));
      env.defineVariable(KnownSymbols.z12693, new AssignmentClosure3(0, env, globals));
      env.defineVariable(KnownSymbols.z12699, new AssignmentClosure3(1, env, globals));
      env.defineVariable(KnownSymbols.m2702, new AssignmentClosure3(2, env, globals));
      env.defineVariable(KnownSymbols.z12709, new AssignmentClosure3(3, env, globals));
      env.defineVariable(KnownSymbols.z12719, new TypeGuardClosure3(0, env, globals));
      env.defineVariable(KnownSymbols.m2722, new TypeGuardClosure3(1, env, globals));
      env.defineVariable(KnownSymbols.m2722, new TypeGuardClosure3(2, env, globals));
      env.defineVariable(KnownSymbols.z12731, new TypeGuardClosure3(3, env, globals));
      env.defineVariable(KnownSymbols.z12735, Globals.FALSE);
      // m2644 gets the result of calling the closure in m2736 with no arguments, and it must exist
      // before the z12737 call below reads it.
      env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));
      env.defineVariable(KnownSymbols.z12737, new ConditionalClosure2(0, env, globals));
      env.defineVariable(KnownSymbols.z12741, Globals.TRUE);
      env.defineVariable(KnownSymbols.m2742, new ConditionalClosure2(1, env, globals));
      env.defineVariable(KnownSymbols.m2756, new ConditionalClosure2(2, env, globals));
      env.defineVariable(KnownSymbols.m2766, new ConditionalClosure2(3, env, globals));
      env.defineVariable(KnownSymbols.m2766, new PatternClosure2(0, env, globals));
      env.defineVariable(KnownSymbols.m2766, new PatternClosure2(1, env, globals));
      env.defineVariable(KnownSymbols.m2766, new PatternClosure2(2, env, globals));
      env.defineVariable(KnownSymbols.m2766, new PatternClosure2(3, env, globals));
      env.defineVariable(KnownSymbols.z12819, new RuleMatchClosure(0, env, globals));
      // Forces every solution so the definitions made in DefineAndForceSolutions and
      // RunSolutionPipeline take effect before z12737 is applied.
      DefineAndForceSolutions(env, globals).forceAllSolutions();
      // Applies z12737, ConditionalClosure2 id 0, to a list built from m2644's value by crossCons.
      // All solutions are forced and the result is dropped.
      env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals).forceAllSolutions();
      env.defineVariable(KnownSymbols.z12839, new DispatchClosure2(0, env, globals));
      env.defineVariable(KnownSymbols.z12843, new DispatchClosure2(1, env, globals));
      env.defineVariable(KnownSymbols.z12759, new DispatchClosure2(2, env, globals));
      env.defineVariable(KnownSymbols.z12713, new DispatchClosure2(3, env, globals));
      env.defineVariable(KnownSymbols.z12713, new ConstraintClosure(0, env, globals));
      env.defineVariable(KnownSymbols.z12713, new ConstraintClosure(1, env, globals));
    }
  /// <summary>
  /// Defines m2654 as RuleMatchClosure id 1 and forces that definition before running the pipeline,
  /// whose result it returns.
  /// </summary>
  public  Flowable DefineAndForceSolutions(Environment env, Globals globals) {
    ((Sexp) (env.defineVariable(KnownSymbols.m2654, new RuleMatchClosure(1, env, globals)))).forceAllSolutions();
    return RunSolutionPipeline(env, globals);
  }
  public  Flowable RunSolutionPipeline(Environment env, Globals globals) {
    Flowable result;
    // The child scope keeps the z12823 definitions below out of the caller's env.
    env = new Environment(env);
    ((Sexp) (env.defineVariable(KnownSymbols.z12823, env.lookupVariable(KnownSymbols.m2766)))).forceAllSolutions();
    ((Sexp) (env.defineVariable(KnownSymbols.z12823, new RuleMatchClosure(2, env, globals)))).forceAllSolutions();
    ((Sexp) (env.defineVariable(KnownSymbols.z12823, new RuleMatchClosure(3, env, globals)))).forceAllSolutions();
    // z12823 is defined three times in order: first the current m2766 value, then RuleMatchClosure
    // ids 2 and 3, and each definition is forced. After that, m2766 is set from the lookup of
    // z12823 and that result is returned.
    return (result = env.setVariable(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12823)));
  }
    /// <summary>
    /// Accepts only an empty argument list and answers it with an empty frame; any argument gives
    /// theEmptyStream.
    /// </summary>
    public override Flowable match(Compound exp, Environment env, Globals globals) {
      Frame frame = PairFrame.nil;
      if((exp == Compound.nil)) return frame;
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// Passes m2672 to the base constructor and records z12765 as the type. Before returning, it
    /// binds z12765 in the given environment to the new instance.
    /// </summary>
    public  PrimitiveTypeConstructor2(Environment e, Globals g):base(KnownSymbols.m2672){env = e; globals = g; type = KnownSymbols.z12765; e.defineVariable(KnownSymbols.z12765, this);}
}

}
