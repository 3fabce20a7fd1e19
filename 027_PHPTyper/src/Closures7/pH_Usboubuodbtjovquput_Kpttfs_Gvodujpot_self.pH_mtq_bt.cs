/*
 * Implements one closure class whose behaviour is picked by an integer id fixed at construction.
 * apply switches on that id and runs a matcher. The matcher checks the shape of the argument list
 * and returns either a binding frame or the shared empty stream. On a match, apply evaluates a
 * body in the closure's environment extended by that frame. Ids 0, 2 and 4 build their result by
 * passing a new closure of id 1, 3 or 5, plus the variable Args, to a segment function, so the
 * inner closure inherits the outer environment, including the R binding that ids 0 and 4 add.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures7 {
[System.Serializable]
public class SpecialFormClosure : ClosureAtom
{
	/// <summary>
	/// Picks which matcher and body apply runs; only the ids 0 through 5 have a case.
	/// </summary>
	private int closureid = 0;
	/// <summary>
	/// globals is not stored; apply gets its own globals argument on each call.
	/// </summary>
	public SpecialFormClosure(int cid, Environment env, Globals globals) : base(env) {
		closureid = cid;
	}
  /// <summary>
  /// exp matters only when matching fails. It decides between returning the empty stream, echoing a
  /// symbol, or throwing.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable resultado = null;
    Flowable tmp = null;
    switch(closureid) {
      case 5:
        tmp = MatchNameBinding(args, env, globals);
        if (tmp != KStream.theEmptyStream)
          do {
            resultado = ExecuteNamed(env.adjoin((Frame)tmp.getHead()), globals);
          } while (false); 
        break;
        
      case 3:
        tmp = MatchSingleBinding(args, env, globals);
        if (tmp != KStream.theEmptyStream)
          do {
            resultado = ExecuteSingle(env.adjoin((Frame)tmp.getHead()), globals);
          } while (false); 
        break;
        
      case 1:
        tmp = MatchValueBinding(args, env, globals);
        if (tmp != KStream.theEmptyStream)
          do {
            resultado = ExecuteValue(env.adjoin((Frame)tmp.getHead()), globals);
          } while (false); 
        break;
        
      case 4:
        tmp = MatchTypedBinding(args, env, globals);
        if (tmp != KStream.theEmptyStream)
          do {
            resultado = BuildTypedCall(env.adjoin((Frame)tmp.getHead()), globals);
          } while (false); 
        break;
        
      case 2:
        // Id 2 takes no arguments: only Compound.nil matches, and the body then runs with no new
        // variables bound.
        if (args == Compound.nil)
          do {
            tmp = PairFrame.nil;
            resultado = EvaluateNullary(env.adjoin((Frame)tmp.getHead()), globals);
          } while (false); 
        else tmp = KStream.theEmptyStream; 
        break;
        
      case 0:
        tmp = MatchTypeCheck(args, env, globals);
        if (tmp != KStream.theEmptyStream)
          do {
            resultado = ReduceTypedCall(env.adjoin((Frame)tmp.getHead()), globals);
          } while (false); 
        break;
        
    }
    
    // A failed match returns the empty stream for CallXOperator, returns exp itself if it is a
    // symbol, and otherwise throws. The nested closures built below are applied with a null exp,
    // which is not a SymbolAtom, so a failed match inside them reaches the throw.
    if (tmp == KStream.theEmptyStream)
    	if (exp == SymbolConstants.CallXOperator)
      	resultado = (Flowable)KStream.theEmptyStream;
    	else
      	if (exp is SymbolAtom) resultado = exp;
      	else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp); 
    // An id outside 0–5 leaves tmp null, so the fallback is skipped and null is returned.
    return resultado;
  }
  
  public Flowable MatchTypedBinding(Compound exp, Environment env, Globals globals) {
    Frame compoundframe = PairFrame.nil;
    // Exactly one argument is required: (a) passes on to the type test, while () or (a b) gives
    // the empty stream.
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      // The single argument must satisfy the ArefCaret type test. If it does, it is bound to R,
      // which closure 5 later reads from its captured environment.
      if (AMHelper.isType(SymbolConstants.ArefCaret, exp.car, env, globals))
        compoundframe = compoundframe.addBinding(new Binding(SymbolConstants.R, (Flowable) exp.car));
      else return KStream.theEmptyStream;
      return compoundframe;
    }
    else 
      return KStream.theEmptyStream;
  }
  
  public Flowable BuildTypedCall(Environment env, Globals globals) {
    // Hands closure 5, created over this R-bound environment, and the value of Args to
    // IsSomeInSegment.
    return env.lookupVariable(SymbolConstants.IsSomeInSegment).apply(new SpecialFormClosure(5, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable) Compound.nil)), null, globals);
  }
  
  public Flowable MatchNameBinding(Compound exp, Environment env, Globals globals) {
    Frame compoundframe = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      compoundframe = compoundframe.addBinding(new Binding(SymbolConstants.X, (Flowable) exp.car));
      return compoundframe;
    }
    else 
      return KStream.theEmptyStream;

  }
  
  
  public Flowable ExecuteNamed(Environment env, Globals globals) {
    // Runs RefCheck on the value bound to X, passing the R inherited from the id-4 environment as
    // its sole argument.
    return MUtils.the_sexecuting(SymbolConstants.RefCheck, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil), null, globals);
  }
  
  public Flowable EvaluateNullary(Environment env, Globals globals) {
    // Calls MyConstructor with no arguments to get a function. It then applies that function to
    // the list that MapSegment produces by running closure 3 over Args.
    return env.lookupVariable(SymbolConstants.MyConstructor).apply(Compound.nil, null, globals).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new SpecialFormClosure(3, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable) Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals);
  }
  

  
  public Flowable MatchSingleBinding(Compound exp, Environment env, Globals globals) {
    Frame compoundframe = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      compoundframe = compoundframe.addBinding(new Binding(SymbolConstants.X, (Flowable) exp.car));
      return compoundframe;
    }
    else 
      return KStream.theEmptyStream;
  }
  
  public Flowable ExecuteSingle(Environment env, Globals globals) {
    // Runs Deref on X with no arguments. No R is needed, because id 2's environment binds none.
    return MUtils.the_sexecuting(SymbolConstants.Deref, env.lookupVariable(SymbolConstants.X)).apply(Compound.nil, null, globals);
  }
  
  public Flowable ReduceTypedCall(Environment env, Globals globals) {
    // Works like EvaluateNullary but maps closure 1, which is built over the environment where R
    // is bound.
    return env.lookupVariable(SymbolConstants.MyConstructor).apply(Compound.nil, null, globals).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new SpecialFormClosure(1, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable) Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals);
  }
  public Flowable MatchTypeCheck(Compound exp, Environment env, Globals globals) {
    Frame compoundframe = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      // Same one-argument ArefCaret test as MatchTypedBinding, binding R for closure 1.
      if (AMHelper.isType(SymbolConstants.ArefCaret, exp.car, env, globals))
        compoundframe = compoundframe.addBinding(new Binding(SymbolConstants.R, (Flowable) exp.car));
      else return KStream.theEmptyStream;
      return compoundframe;
    }
    else 
      return KStream.theEmptyStream;
  }
  
  public Flowable MatchValueBinding(Compound exp, Environment env, Globals globals) {
    Frame compoundframe = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      compoundframe = compoundframe.addBinding(new Binding(SymbolConstants.X, (Flowable) exp.car));
      return compoundframe;
    }
    else 
      return KStream.theEmptyStream;

  }
  
  public Flowable ExecuteValue(Environment env, Globals globals) {
    // Runs Deref on X, passing the R inherited from the id-0 environment. Id 3 instead passes no
    // arguments.
    return MUtils.the_sexecuting(SymbolConstants.Deref, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.R).crossCons((Flowable) Compound.nil), null, globals);
  }
}
}
