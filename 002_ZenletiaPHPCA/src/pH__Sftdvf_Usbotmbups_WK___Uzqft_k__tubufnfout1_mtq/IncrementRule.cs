/*
 * Matches an expression against three alternatives and streams every binding frame that succeeds,
 * and registers the rule in the environment it is built with. smatch starts from an empty frame.
 * The first alternative is computed at once and interleaved with deferred promises for the second
 * and then the third. Each alternative accepts an expression with one given functor symbol and
 * binds its whole argument list as a segment. It then keeps that frame only if a second test fails
 * on the same expression: that test needs a first string argument starting with six fixed
 * characters. The integer labels given to GenericInternalFunction and GenericPromise come back
 * through call, which routes each one to the continuation it names.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.commandline;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.speculation;
using Zenletia.Kablok.Runtime.evaluator.problem;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.serialization;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.continuations;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.preloaders;
using Zenletia.Kablok.Runtime.auxiliary;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
  /// <summary>
  /// A pattern rule whose three alternatives share one structure and differ only in the functor
  /// symbol they test and the symbols they bind.
  /// </summary>
  [Serializable]
  public class IncrementRule : Property {
  
  
  
  /// <summary>
  /// Yields the first alternative's frames interleaved with a lazy stream of the other two, so the
  /// later alternatives are only computed when a consumer pulls past the earlier results.
  /// </summary>
  public  Flowable MatchAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Frame currentFrame = cframe;
      Flowable first = null;
      first = MatchFirstAlternative(exp,cframe,env,globals);    
      Flowable result = first;
      // Label 7 resumes in call with a four-entry state of expression, frame, environment and
      // globals. A promise receives no frame argument, so the starting frame has to travel in the
      // state.
      result = result.interleave(new GenericPromise(this,7,new Object[] {exp,currentFrame,env,globals}));
      return result;
    }
    
  /// <summary>
  /// Reached through label 6 once the promise for the third alternative is forced.
  /// </summary>
  public Flowable ContinueWithThird(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return MatchThirdAlternative(exp,cframe,env,globals);
  }
  /// <summary>
  /// Reached through label 7; call interleaves its result with the third alternative.
  /// </summary>
  public Flowable ContinueWithSecond(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return MatchSecondAlternative(exp,cframe,env,globals);
  }
    
  /// <summary>
  /// Binds the argument list under the third functor, then filters each resulting frame through the
  /// negated marker test.
  /// </summary>
  public  Flowable MatchThirdAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Flowable matched = null;
      matched = MatchThirdFunctor(exp,cframe,env,globals);    
      Flowable result = matched;
      // Label 5 sends each frame, with the original whole expression, to RejectThirdMarked; the
      // marked test must see the full expression, not just its arguments.
      result = result.flatmap(new GenericInternalFunction(this,5,new Object[] {exp,env,globals}));
      return result;
    }
    
  /// <summary>
  /// Negation: any result from the marked test, compared with KStream.theEmptyStream, discards the
  /// frame. For example, a call whose first argument is a non-string atom makes the marked test
  /// return the empty stream, so the frame passes through unchanged. Bindings made inside the
  /// marked test are never kept, only whether it returned the empty stream.
  /// </summary>
  public Flowable RejectThirdMarked(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (MatchThirdMarked(exp,cframe,env,globals) != KStream.theEmptyStream) { return KStream.theEmptyStream; } else { return cframe; } 
    
  }
  /// <summary>
  /// Applies the same functor check as MatchThirdFunctor; any other functor gives the empty stream,
  /// which lets the frame survive.
  /// </summary>
  public Flowable MatchThirdMarked(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112685)) != null) return MatchThirdMarkedArguments(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public  Flowable MatchThirdMarkedArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      // The marked form needs at least one argument; a call with no arguments cannot carry a
      // marker and fails here.
      if (exp != Compound.nil /* check arity */) {
        Flowable marker = null;
        marker = MatchThirdMarker(exp.car,cframe,env,globals);    
        Flowable result = marker;
        // After the first argument matches the marker, label 4 binds the remaining arguments,
        // which is the cdr of the list, as a segment in the resulting frame.
        result = result.flatmap(new GenericInternalFunction(this,4,new Object[] {((Sexp)exp.cdr),env,globals}));
        return result;
        }
        else {
          return  KStream.theEmptyStream;
        }
      }
      
  public Flowable BindThirdMarkedRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    // The list is passed twice to fit the segment-binding signature.
    return BindThirdMarkedRestSegment(exp,exp,cframe,env,globals);
  }
    
  public  Flowable BindThirdMarkedRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // The segment runs from this point of the list to its end, so it holds every argument after
      // the first; with a single argument it is empty.
      cframe = cframe.addBinding(new Binding(Symbols.z113599,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  public Flowable MatchThirdMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // Only a StringAtom can carry the marker; it is matched as a list of characters, one per cons
    // cell.
    if (exp is StringAtom) return MatchThirdMarkerChars(((StringAtom)exp).toCharList(),cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public  Flowable MatchThirdMarkerChars(Compound exp, Frame cframe, Environment env, Globals globals) {
      // Six checks, each consuming one character if it equals the expected SexpLiterals entry in
      // the order shown. A string shorter than six characters, or one differing at any position,
      // returns the empty stream at the first failing check.
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.Dollar))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.Dollar))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterJ))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterS))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterP))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.AtSign))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      // What remains after the six characters is bound as the suffix. A string of exactly those
      // six characters leaves nil, so the bound segment is empty.
      return BindThirdMarkerSuffix(exp,exp,cframe,env,globals);
    }
    
  public  Flowable BindThirdMarkerSuffix(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds the remaining characters, from this point to the end, under the suffix symbol.
      cframe = cframe.addBinding(new Binding(Symbols.z113595,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  /// <summary>
  /// Succeeds for any expression with the third functor, whatever its argument count, including
  /// zero arguments.
  /// </summary>
  public  Flowable MatchThirdFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112685)) != null) return BindThirdArguments(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
  }
  public Flowable BindThirdArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindThirdSegment(exp,exp,cframe,env,globals);
  }
    
  public  Flowable BindThirdSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds the entire argument list, so a later step of the rule can read every argument from
      // this frame.
      cframe = cframe.addBinding(new Binding(Symbols.m13590,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  /// <summary>
  /// Same structure as the third alternative, using the second functor symbol and labels 3 and 2.
  /// </summary>
  public Flowable MatchSecondAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
    Flowable matched = null;
    matched = MatchSecondFunctor(exp,cframe,env,globals);    
    Flowable result = matched;
    // Label 3 runs RejectSecondMarked on each frame, with the whole original expression.
    result = result.flatmap(new GenericInternalFunction(this,3,new Object[] {exp,env,globals}));
    return result;
  }
    
  public  Flowable RejectSecondMarked(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // Drops the frame when the second marked test returns anything other than
    // KStream.theEmptyStream, and keeps it otherwise.
    if (MatchSecondMarked(exp,cframe,env,globals) != KStream.theEmptyStream) { return KStream.theEmptyStream; } else { return cframe; } 
    
  }
  public  Flowable MatchSecondMarked(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12724)) != null) return MatchSecondMarkedArguments(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public  Flowable MatchSecondMarkedArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      // At least one argument is required before the marker can be tested.
      if (exp != Compound.nil /* check arity */) {
        Flowable marker = null;
        marker = MatchSecondMarker(exp.car,cframe,env,globals);    
        Flowable result = marker;
        // Label 2 binds the arguments after the marker string once the marker matches.
        result = result.flatmap(new GenericInternalFunction(this,2,new Object[] {((Sexp)exp.cdr),env,globals}));
        return result;
        }
        else {
          return  KStream.theEmptyStream;
        }
      }
      
  public Flowable BindSecondMarkedRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindSecondMarkedRestSegment(exp,exp,cframe,env,globals);
  }
    
  public  Flowable BindSecondMarkedRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Holds every argument after the first; it is empty when the marker is the only argument.
      cframe = cframe.addBinding(new Binding(Symbols.m13580,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  public Flowable MatchSecondMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // Anything other than a StringAtom fails, so a symbol with the same spelling does not count as
    // a marker.
    if (exp is StringAtom) return MatchSecondMarkerChars(((StringAtom)exp).toCharList(),cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public  Flowable MatchSecondMarkerChars(Compound exp, Frame cframe, Environment env, Globals globals) {
      // Same six-character prefix check as the other alternatives; a mismatch at any position
      // returns the empty stream.
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.Dollar))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.Dollar))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterJ))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterS))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterP))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.AtSign))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      return BindSecondMarkerSuffix(exp,exp,cframe,env,globals);
    }
    
  public  Flowable BindSecondMarkerSuffix(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds the characters left after the prefix, which may be none.
      cframe = cframe.addBinding(new Binding(Symbols.m13576,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // Accepts any expression headed by the second functor, without limiting its argument count.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12724)) != null) return BindSecondArguments(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public Flowable BindSecondArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindSecondSegment(exp,exp,cframe,env,globals);
  }
    
  public  Flowable BindSecondSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // The full argument list becomes one segment binding for this alternative.
      cframe = cframe.addBinding(new Binding(Symbols.z113571,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  /// <summary>
  /// First alternative: the first functor symbol, with labels 1 and 0.
  /// </summary>
  public  Flowable MatchFirstAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Flowable matched = null;
      matched = MatchFirstFunctor(exp,cframe,env,globals);    
      Flowable result = matched;
      // Label 1 keeps a frame only if RejectFirstMarked finds no marker form on the same
      // expression.
      result = result.flatmap(new GenericInternalFunction(this,1,new Object[] {exp,env,globals}));
      return result;
    }
    
  public Flowable RejectFirstMarked(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // An expression that is not headed by the first functor, or has no string marker first, makes
    // the marked test return the empty stream, so the frame is kept.
    if (MatchFirstMarked(exp,cframe,env,globals) != KStream.theEmptyStream) { return KStream.theEmptyStream; } else { return cframe; } 
    
  }
  public Flowable MatchFirstMarked(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12630)) != null) return MatchFirstMarkedArguments(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public  Flowable MatchFirstMarkedArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      // A call with no arguments fails here.
      if (exp != Compound.nil /* check arity */) {
        Flowable marker = null;
        marker = MatchFirstMarker(exp.car,cframe,env,globals);    
        Flowable result = marker;
        // The state carries the argument list after the first, which label 0 binds as a segment.
        result = result.flatmap(new GenericInternalFunction(this,0,new Object[] {((Sexp)exp.cdr),env,globals}));
        return result;
        }
        else {
          return  KStream.theEmptyStream;
        }
      }
      
  public Flowable BindFirstMarkedRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindFirstMarkedRestSegment(exp,exp,cframe,env,globals);
  }
    
  public  Flowable BindFirstMarkedRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds the arguments after the marker; with only the marker present this is an empty
      // segment.
      cframe = cframe.addBinding(new Binding(Symbols.z113561,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  public Flowable MatchFirstMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // The argument is split into characters only when it is a StringAtom.
    if (exp is StringAtom) return MatchFirstMarkerChars(((StringAtom)exp).toCharList(),cframe,env,globals); else return KStream.theEmptyStream;
  }
    
  public  Flowable MatchFirstMarkerChars(Compound exp, Frame cframe, Environment env, Globals globals) {
      // Walks the first six characters against the fixed SexpLiterals sequence, failing fast on a
      // mismatch or when the list runs out.
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.Dollar))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.Dollar))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterJ))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterS))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.LetterP))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if ((exp != Compound.nil && exp.car.equalp(SexpLiterals.AtSign))) {
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      return BindFirstMarkerSuffix(exp,exp,cframe,env,globals);
    }
    
  public  Flowable BindFirstMarkerSuffix(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // The suffix after the six characters is bound here; it exists only inside the discarded
      // marked test.
      cframe = cframe.addBinding(new Binding(Symbols.z113557,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  public  Flowable MatchFirstFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // Accepts any expression with the first functor and passes on its argument list.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12630)) != null) return BindFirstArguments(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;
  }
  public  Flowable BindFirstArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindFirstSegment(exp,exp,cframe,env,globals);
  }
    
  public  Flowable BindFirstSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // The bound segment covers all arguments, from the first to the end of the list.
      cframe = cframe.addBinding(new Binding(Symbols.m13552,new SegmentAtom(exp,Compound.nil)));
      return cframe;
    }
    
  /// <summary>
  /// Labels 0 to 5 are flatmap continuations: the incoming frame arrives in arg and the state holds
  /// expression or argument list, environment and globals. Labels 6 and 7 are promises that ignore
  /// arg and take the frame from state index 1.
  /// </summary>
  public override Flowable call(int label,object[] state, Sexp arg) {
     Flowable outcome = null;
     switch(label) {
        case 0: outcome = BindFirstMarkedRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
        case 1: outcome = RejectFirstMarked((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
        case 2: outcome = BindSecondMarkedRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
        case 3: outcome = RejectSecondMarked((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
        case 4: outcome = BindThirdMarkedRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
        case 5: outcome = RejectThirdMarked((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
        case 6: outcome = ContinueWithThird((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
        // Forcing label 7 computes the second alternative and defers the third behind label 6 with
        // the same state, so the three alternatives are chained lazily in order.
        case 7: Flowable second = null;
        second = ContinueWithSecond((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);    
        Flowable result = second;
        result = result.interleave(new GenericPromise(this,6,new Object[] {((Sexp)state[0]),((Frame)state[1]),((Environment)state[2]),((Globals) state[3])}));
        outcome = result;
        break;
      }
     return outcome;
   }
  /// <summary>
  /// Stores the environment and globals, sets the rule's type symbol, and defines that symbol in
  /// the environment to refer to this instance.
  /// </summary>
  public IncrementRule(Environment e,Globals g) {
    env = e; globals = g;
    type = Symbols.m13768;
    // After this call a lookup of the type symbol in the environment finds this rule object.
    env.defineVariable(Symbols.m13768,this);
  }
  
  
  /// <summary>
  /// The env and globals parameters hide the stored fields; matching uses the values passed in.
  /// </summary>
  public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
     Flowable result = null;
     // Every match starts from the empty frame, so all bindings in a result frame come from this
     // rule's own alternatives.
     Frame cframe = PairFrame.nil;

    result = MatchAlternatives(exp,cframe,env,globals);    
    return result;
}
  }
  
}
