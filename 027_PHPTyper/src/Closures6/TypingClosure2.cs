/*
 * Implements four pattern-matching closures, selected by a closure id. Each one tests a
 * one-element argument list against a functor pattern and then runs a body in the closure's
 * environment, extended with the match bindings. Each matcher yields a stream of frames, where the
 * empty stream means no match. apply either runs its body on the first frame or, when exp is
 * KnownSymbols.z12789, flatmaps the body over every frame through GenericInternalFunction
 * callbacks. Those callbacks and one GenericPromise re-enter the class through call, which
 * switches on an integer label to reach the right continuation.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams.procedures;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.sprocedures;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streamprocedures;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures6 {
  /// <summary>
  /// One class serves all four closure ids: closureid chooses the matcher and body that apply uses,
  /// and the inherited env is the base environment that each match frame is adjoined to.
  /// </summary>
  [System.Serializable]  public class TypingClosure2 : ClosureAtom {
    /// <summary>
    /// Matcher for closure id 3. It starts from the empty frame PairFrame.nil and accepts only an
    /// argument list of exactly one element: (x) passes, while () and (x y) give the empty stream.
    /// </summary>
    public Flowable MatchOneArgument(Compound exp, Environment env, Globals globals) {
      //recursive inline
      Frame aframe = (PairFrame.nil);
      if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))    return ProcessMatchResults(exp.car, aframe, env, globals);
      else return KStream.theEmptyStream;
    }

    /// <summary>
    /// Runs the functor check first, then flatmaps label 6 over its frames so that each surviving
    /// frame also gets the argument bound. exp here is still the original element, because
    /// CheckFunctorHead reassigns only its own parameter.
    /// </summary>
    public Flowable ProcessMatchResults(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Flowable result = null;
      result = CheckFunctorHead(exp, cframe, env, globals);
      return result.flatmap(new GenericInternalFunction(this, 6, exp, env, globals));
    }

    /// <summary>
    /// Binds z12761 to the entire matched expression, not just its operand; the returned frame
    /// itself serves as the one-solution Flowable result.
    /// </summary>
    public Flowable BindArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //generic join and continuation in the closure
      cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
      return (cframe);
    }

    /// <summary>
    /// A non-null result from WfeHelper.wfeFunctorCheckExpression for functor m2624 means the head
    /// matched. The cdr of that compound, the elements after the head, must then hold exactly one
    /// item.
    /// </summary>
    public Flowable CheckFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //recursive inline
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null) return RequireSingleElement(((Compound)exp).cdr, cframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable RequireSingleElement(Compound exp, Frame cframe, Environment env, Globals globals) {
      // Exactly one element left passes the frame through unchanged; zero or several elements fail
      // the match.
      if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))    return cframe;
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Body for closure id 3, run where z12761 holds the matched argument. It applies the
    /// sexecuting procedure built from m2766 and that argument to a one-element list holding the
    /// m2644 value, and defines m2772 as the result. It then applies the m2760 value to the list
    /// (m2772-value z12761-value) and returns m2772's value.
    /// </summary>
    public Flowable ReduceSegmentResults(Environment env, Globals globals) {
      env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)(Compound.nil)), (Flowable)null, globals)).forceAllSolutions();
      // The result of applying m2760 is forced with forceAllSolutions and then dropped, so only
      // its evaluation matters; m2772 is looked up again afterwards for the return.
      env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)(Compound.nil))), (Flowable)null, globals).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.m2772);
    }

    /// <summary>
    /// Matcher for closure id 2: a single argument that is a z12809 form with nothing after the
    /// head. It adds no bindings, so the frame stays empty.
    /// </summary>
    public Flowable MatchUnaryForm(Compound exp, Environment env, Globals globals) {
      //recursive inline
      Frame aframe = (PairFrame.nil);
      if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))    return CheckUnaryFunctor(exp.car, aframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable CheckUnaryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //recursive inline
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null) return RequireEmptyTail(((Compound)exp).cdr, cframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable RequireEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) {
      // Only an empty remainder matches, so a form carrying any operand fails.
      if ((exp == (Compound.nil)))    return cframe;
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Body for closure id 2: returns the value of m2644 and reads no match variable.
    /// </summary>
    public Flowable LookupOperandList(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.m2644);
    }

    /// <summary>
    /// Matcher for closure id 1. A one-element argument that is not a z12627 form with exactly one
    /// operand gets z12761 bound to it. The predicate held in z12713 then decides whether the frame
    /// survives.
    /// </summary>
    public Flowable MatchGuardedForm(Compound exp, Environment env, Globals globals) {
      //recursive inline
      Frame aframe = (PairFrame.nil);
      if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))    return FilterMatchResult(BindUnlessMatched(exp.car, aframe, env, globals), env, globals);
      else return KStream.theEmptyStream;
    }

    /// <summary>
    /// Keeps matchresult only when applying z12713 to the bound argument gives a value other than
    /// Globals.FALSE. A single result decides directly; several results are flatmapped through
    /// label 3. For example, results (a FALSE b) yield the frame twice.
    /// </summary>
    public Flowable FilterMatchResult(Flowable matchresult, Environment env, Globals globals) {
      //generic join and continuation in the closure
      if ((matchresult == (KStream.theEmptyStream)))   return KStream.theEmptyStream;
      else {
        Flowable result = null;
        // The predicate is evaluated in the closure environment extended with the candidate frame,
        // which is how it sees z12761.
        result = ApplyToBoundArgument(env.adjoin((Frame)matchresult), globals);
        if ((result == (KStream.theEmptyStream)))   result = KStream.theEmptyStream;      else if ((result.isSingletonStream())) {
          if ((result != (Globals.FALSE)))          result = matchresult;          else result = KStream.theEmptyStream;        } else {          result = result.flatmap(new GenericInternalFunction(this, 3, matchresult));        }
        return (result);
      }
    }

    public Flowable ApplyToBoundArgument(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)(Compound.nil)), (Flowable)null, globals);
    }

    /// <summary>
    /// Negation step: if the argument matches the z12627 pattern, the whole match fails. Otherwise
    /// the argument is bound as a whole, without taking it apart.
    /// </summary>
    public Flowable BindUnlessMatched(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //generic lambda and continuation in the closure
      if ((CheckNegatedFunctor(exp, cframe, env, globals) != KStream.theEmptyStream))    return KStream.theEmptyStream;
      cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
      return (cframe);
    }

    public Flowable CheckNegatedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //recursive inline
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null) return RequireSingleOperand(((Compound)exp).cdr, cframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable RequireSingleOperand(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))    return cframe;
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Body for closure id 1: builds an sexecuting procedure from m2756 and the m2644 value,
    /// applies it to a one-element list holding the bound argument, and returns that stream
    /// unforced.
    /// </summary>
    public Flowable ApplyExecutingRule(Environment env, Globals globals) {
      return MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)(Compound.nil)), (Flowable)null, globals);
    }

    /// <summary>
    /// Matcher for closure id 0. The single argument may match either a z12617 form or a z12621
    /// form, and every frame from either alternative then gets z12761 bound to the whole argument.
    /// </summary>
    public Flowable MatchSingleOperand(Compound exp, Environment env, Globals globals) {
      //recursive inline
      Frame aframe = (PairFrame.nil);
      if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))    return ExpandMatchResults(exp.car, aframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable ExpandMatchResults(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Flowable result = null;
      result = InterleaveMatches(exp, cframe, env, globals);
      return result.flatmap(new GenericInternalFunction(this, 1, exp, env, globals));
    }

    public Flowable BindOperand(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //generic join and continuation in the closure
      cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
      return (cframe);
    }

    public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals) {

      // interleave alternates frames from the z12617 match with those from the z12621 match. The
      // second match is wrapped in a GenericPromise (label 0), so it is delayed until the
      // interleaving needs it.
      return MatchSegmentForm(exp, cframe, env, globals).interleave(new GenericPromise(this, 0, exp, cframe, env, globals));
    }

    public Flowable MatchRuleEntry(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //recursive inline
      return CheckRuleFunctor(exp, cframe, env, globals);
    }

    public Flowable CheckRuleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //recursive inline
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null) return MatchRuleTail(((Compound)exp).cdr, cframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable MatchRuleTail(Compound exp, Frame cframe, Environment env, Globals globals) {
      //call seg2seg
      return BindRestSegment(exp, exp, cframe, env, globals);
    }

    public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // m2614 holds a SegmentAtom running from exp up to Compound.nil, that is, every element
      // after the head. For (h a b), m2614 holds the segment a b.
      cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, (Compound.nil))));
      return (cframe);
    }

    public Flowable MatchSegmentForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
      //recursive inline
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null) return MatchSegmentTail(((Compound)exp).cdr, cframe, env, globals);
      else return KStream.theEmptyStream;
    }

    public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals) {
      //call seg2seg
      return BindSegmentList(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Same segment binding as BindRestSegment, but for the z12617 form. A form that is just the
    /// head gives an empty segment.
    /// </summary>
    public Flowable BindSegmentList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, (Compound.nil))));
      return (cframe);
    }

    /// <summary>
    /// Body for closure id 0, doing the same steps as ReduceSegmentResults, here with z12761 bound
    /// to a z12617 or z12621 form.
    /// </summary>
    public Flowable ReduceBoundResults(Environment env, Globals globals) {
      env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)(Compound.nil)), (Flowable)null, globals)).forceAllSolutions();
      env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)(Compound.nil))), (Flowable)null, globals).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.m2772);
    }
    /// <summary>
    /// Continuation dispatcher. state holds the values captured when the GenericInternalFunction or
    /// GenericPromise was built, in order; arg is the stream element being processed, which is a
    /// frame, or a predicate result for label 3.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
      Flowable result = null;
      switch(label) {
        case 0:
        result = MatchRuleEntry((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
        break;
        case 1:
        result = BindOperand((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
        break;
        case 2:
        // Labels 2, 4, 5 and 7 adjoin the first frame of arg to the closure environment and record
        // it in the static InternalFunction.addjoinresult. They then run the body for closure ids
        // 0, 1, 2 and 3 respectively.
        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
        result = ReduceBoundResults(InternalFunction.addjoinresult, (Globals)state[0]);
        break;
        case 3:
        // Per-result filter for FilterMatchResult: state[0] is the candidate frame, kept for any
        // value other than Globals.FALSE.
        if ((arg != (Globals.FALSE))) result = (Flowable)state[0];        else return KStream.theEmptyStream;
        break;
        case 4:
        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
        result = ApplyExecutingRule(InternalFunction.addjoinresult, (Globals)state[0]);
        break;
        case 5:
        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
        result = LookupOperandList(InternalFunction.addjoinresult, (Globals)state[0]);
        break;
        case 6:
        result = BindArgument((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
        break;
        case 7:
        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
        result = ReduceSegmentResults(InternalFunction.addjoinresult, (Globals)state[0]);
        break;
        
      }
      return result;
    }

    /// <summary>
    /// Selects which matcher and body pair apply runs; the cases handled are 0 to 3.
    /// </summary>
    int closureid = 0;
    public TypingClosure2(int cid, Environment env, Globals globals):base(env) {
      closureid = cid;
    }

    /// <summary>
    /// args is the argument list, and exp picks both the mode and the fallback. When exp is not
    /// z12789, a match runs the body once, on the first frame. With z12789, the body runs lazily
    /// once per frame, so two frames from case 0's interleave give two results.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) 
    {
      Flowable result = null;
      Flowable scrresult = null;
      switch(closureid) {
        case 3:
        scrresult = MatchOneArgument(args, env, globals);
        if (!(scrresult == (KStream.theEmptyStream))) {
          // This mode uses only the head of scrresult, so later alternative frames are never
          // looked at.
          if (!(exp == (KnownSymbols.z12789))) result = ReduceSegmentResults(env.adjoin((Frame)scrresult.getHead()), globals); else result = scrresult.flatmap(new GenericInternalFunction(this, 7, globals));
        }
        break;
        case 2:
        scrresult = MatchUnaryForm(args, env, globals);
        if (!(scrresult == (KStream.theEmptyStream))) {
          if (!(exp == (KnownSymbols.z12789))) result = LookupOperandList(env.adjoin((Frame)scrresult.getHead()), globals); else result = scrresult.flatmap(new GenericInternalFunction(this, 5, globals));
        }
        break;
        case 1:
        scrresult = MatchGuardedForm(args, env, globals);
        if (!(scrresult == (KStream.theEmptyStream))) {
          if (!(exp == (KnownSymbols.z12789))) result = ApplyExecutingRule(env.adjoin((Frame)scrresult.getHead()), globals); else result = scrresult.flatmap(new GenericInternalFunction(this, 4, globals));
        }
        break;
        case 0:
        scrresult = MatchSingleOperand(args, env, globals);
        if (!(scrresult == (KStream.theEmptyStream))) {
          if (!(exp == (KnownSymbols.z12789))) result = ReduceBoundResults(env.adjoin((Frame)scrresult.getHead()), globals); else result = scrresult.flatmap(new GenericInternalFunction(this, 2, globals));
        }
        break;
        
      }
      {
      
        // On no match, z12789 gives an empty stream, a symbol exp is returned unchanged as the
        // value, and any other exp raises OutOfTheLanguageException.
        if ((scrresult == (KStream.theEmptyStream))) {
          if ((exp == (KnownSymbols.z12789)))      result = KStream.theEmptyStream;    else if ((exp is SymbolAtom))      result = exp;    else          throw new OutOfTheLanguageException(exp);
        }
      }
      return result;
    }


  }
}
