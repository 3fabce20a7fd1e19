/*
 * Implements a set of closures that take the first character of a string and look up a type for
 * it, and that record or test values in a global segment. apply picks one of five bodies by the
 * closure id, binds the arguments into a frame, and runs the body in the environment extended with
 * that frame. The lookup body (id 0) matches the argument as a string, builds an EPair expression
 * from its first character, and scans the expression's segment for a matching pair. The scan
 * returns lazy streams of frames through flatmap and interleave callbacks, which call re-enters by
 * label. When binding fails, apply either returns the empty stream or the unmatched expression, or
 * throws.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures3
{
  /// <summary>
  /// One class serves several closures: closureid selects which argument pattern and body apply
  /// uses, so new bodies need a new id there.
  /// </summary>
  [System.Serializable()]
  public class PatternClosure : ClosureAtom
  {
    /// <summary>
    /// Body of closure id 4, which takes no arguments and returns the value bound to Local.
    /// </summary>
    public Flowable LookupHead(Environment env, Globals globals)
    {
      return env.lookupVariable(SymbolNames.Local);
    }

    /// <summary>
    /// Succeeds only for exactly one argument that AMHelper.isType accepts against Tid, binding it
    /// to SymbolV. Any other argument count or a failed check gives the empty stream.
    /// </summary>
    public Flowable BindSingleType(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        if (AMHelper.isType(SymbolNames.Tid, exp.car, env, globals))
          cframe = cframe.addBinding(new Binding(SymbolNames.SymbolV, (Flowable) exp.car));
        else
          return KStream.theEmptyStream;
        ;
        return cframe;
      }
      return KStream.theEmptyStream;
    }

    public Flowable ApplyNamedFunction(Environment env, Globals globals)
    {
      // Builds a closure with id 3 over the current environment, so it captures the SymbolV just
      // bound. It then applies IsSomeInSegment to that closure and the current GlobalVars.
      return env.lookupVariable(SymbolNames.IsSomeInSegment).apply(new PatternClosure(3, env, globals).crossCons(env.lookupVariable(SymbolNames.GlobalVars).crossCons((Flowable) Compound.nil)), null, globals);
    }

    public Flowable BindSingleArg(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        // Binds the single argument to SymbolX without any type check.
        cframe = cframe.addBinding(new Binding(SymbolNames.SymbolX, (Flowable) exp.car));
        return cframe;
      }
      return KStream.theEmptyStream;
    }

    public Flowable RunExecuting(Environment env, Globals globals)
    {
      // Compares the captured SymbolV with the argument in SymbolX through IsSame.
      return MUtils.the_sexecuting(SymbolNames.IsSame, env.lookupVariable(SymbolNames.SymbolV)).apply(env.lookupVariable(SymbolNames.SymbolX).crossCons((Flowable) Compound.nil), null, globals);
    }

    /// <summary>
    /// Same pattern as BindSingleType. It feeds closure id 1, which stores the value, while
    /// BindSingleType feeds id 2, which tests for it.
    /// </summary>
    public Flowable BindTypedSingle(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        if (AMHelper.isType(SymbolNames.Tid, exp.car, env, globals))
          cframe = cframe.addBinding(new Binding(SymbolNames.SymbolV, (Flowable) exp.car));
        else
          return KStream.theEmptyStream;
        ;
        return cframe;
      }
      return KStream.theEmptyStream;
    }

    public Flowable AssignVariable(Environment env, Globals globals)
    {
      // Replaces GlobalVars with the result of applying ConsSegment to the new value and the old
      // GlobalVars.
      return env.setVariable(SymbolNames.GlobalVars, env.lookupVariable(SymbolNames.ConsSegment).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.GlobalVars).crossCons((Flowable) Compound.nil)), null, globals));
    }

    public Flowable BindSingleTag(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        cframe = cframe.addBinding(new Binding(SymbolNames.Name, (Flowable) exp.car));
        return cframe;
      }
      return KStream.theEmptyStream;
    }

    public Flowable Process(Environment env, Globals globals)
    {
      return EvaluateClause(env, globals);
    }

    /// <summary>
    /// Body of closure id 0. Only the first frame of each match stream is used, so when several
    /// positions match, the earliest one wins.
    /// </summary>
    public Flowable EvaluateClause(Environment env, Globals globals)
    {
      Sexp exp = env.lookupVariable(SymbolNames.Name).getHead();
      Flowable cval = null;
      Frame cframe = PairFrame.nil;
      // A non-string or an empty string gives the empty stream here, and the clause then yields
      // Compound.nil instead of a type.
      if ((cval = MatchString(exp, cframe, env, globals)) != KStream.theEmptyStream)
      {
        env = env.adjoin((Frame) cval.getHead());
        return EvaluateTail(env, globals);
      }
      else
      {
        cval = PairFrame.nil;
        return Compound.nil;
      };
    }

    public Flowable EvaluateTail(Environment env, Globals globals)
    {
      // Applies String to the first character bound in SymbolA, pairs that result through EPair
      // with LetterTypeModifier executed on Self, and takes the head of the result.
      Sexp exp = env.lookupVariable(SymbolNames.EPair).apply(env.lookupVariable(SymbolNames.String).apply(env.lookupVariable(SymbolNames.SymbolA).crossCons((Flowable) Compound.nil), null, globals).crossCons(MUtils.the_sexecuting(SymbolNames.LetterTypeModifier, env.lookupVariable(SymbolNames.Self)).crossCons((Flowable) Compound.nil)), null, globals).getHead();
      Flowable cval = null;
      Frame cframe = PairFrame.nil;
      if ((cval = MatchFunctor(exp, cframe, env, globals)) != KStream.theEmptyStream)
      {
        env = env.adjoin((Frame) cval.getHead());
        // Type was bound by MatchPair for the first segment entry whose key equals SymbolA.
        return env.lookupVariable(SymbolNames.Type);
      }
      else
      {
        cval = PairFrame.nil;
        return Compound.nil;
      };
    }

    public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolNames.EPair)) != null)
        return MatchSegmentRest(((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
      ;
    }

    public Flowable MatchSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil)
      {
        // Rebinds SymbolA to the pair's first component, which later entries are compared against.
        cframe = cframe.addBinding(new Binding(SymbolNames.SymbolA, (Flowable) exp.car));
        exp = exp.cdr;;
      }
      else
        return KStream.theEmptyStream;
      // The pair must have exactly one more component, and it must be a SegmentAtom for the scan
      // to run.
      if (exp != Compound.nil && exp.cdr == Compound.nil)
        return MatchSegmentAtom(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
      ;
    }

    public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is SegmentAtom)
        return MatchSegmentList(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
      else
        return KStream.theEmptyStream;
      ;
    }

    public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchInterleaved(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Tries each position of the segment in turn. SymbolS0 holds a SegmentAtom running from the
    /// segment start iseg to the current position, so it names the entries already skipped.
    /// </summary>
    public Flowable MatchInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame f = cframe;
      Flowable cval = null;
      SegmentAtom cont = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS0, (Flowable) cont));
      while (exp != Compound.nil)
      {
        // On the first match the result is returned at once, and the later positions are left to a
        // promise.
        if ((cval = MatchFirstSegment(exp, cframe, env, globals)) != KStream.theEmptyStream)
        {
          Flowable head = cval;
          PatternClosure r = this;
          int label = 1;
          // This state layout must match what call reads for label 1, which resumes the scan at
          // exp.cdr with the original frame f.
          object[] state = new object[5]{exp, iseg, f, env, globals};
          return head.interleave(new GenericPromise(r, label, state));
        };
        exp = exp.cdr;
        // This moves the end of the SegmentAtom bound in SymbolS0. A resumed scan builds a fresh
        // SegmentAtom, so frames already returned keep their own prefix.
        cont.setEnd(exp);
      };
      // Reached with exp at nil, so this always yields the empty stream when no position matched.
      return MatchFirstSegment(exp, cframe, env, globals);
    }

    public Flowable MatchFirstSegment(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil)
      {
        Flowable head = MatchFunctorTail(exp.car, cframe, env, globals);
        PatternClosure cc = this;
        int cid = 0;
        object[] state = new object[3] {exp.cdr, env, globals};
        // Each frame from matching the current entry is passed to call with label 0. That binds
        // the entries after it, held here as exp.cdr, to SymbolS1.
        return head.flatmap(new GenericInternalFunction(cc, cid, state));
      }
      else
        return KStream.theEmptyStream;
    }

    public Flowable MatchList(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return BindWholeSegment(exp, exp, cframe, env, globals);
    }

    public Flowable BindWholeSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      SegmentAtom cont = new SegmentAtom(exp, Compound.nil);
      // Binds SymbolS1 to a SegmentAtom covering the whole of exp, from its start up to nil.
      cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS1, (Flowable) cont));
      return cframe;
    }

    public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolNames.EPair)) != null)
        return MatchPair(((Compound) exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
      ;
    }

    public Flowable MatchPair(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      // Example: for the entry (EPair k t), exp is (k t). The entry matches only if k equalp the
      // SymbolA bound earlier, and then Type is bound to t. Entries of any other length fail.
      if (exp.Length() == 2)
      {
        if (!cframe.getBinding(SymbolNames.SymbolA).firstValue().equalp(exp.car))
          return KStream.theEmptyStream;
        else
        {
          exp = exp.cdr;
          cframe = cframe.addBinding(new Binding(SymbolNames.Type, (Flowable) exp.car));
          exp = exp.cdr;;
        };
        return cframe;
      }
      else
        return KStream.theEmptyStream;
      ;
    }

    public Flowable MatchString(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is StringAtom)
        return MatchStringChars(((StringAtom) exp).toCharList(), cframe, env, globals);
      else
        return KStream.theEmptyStream;
      ;
    }

    public Flowable MatchStringChars(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil)
      {
        // Example: for "ab", SymbolA is bound to the first character and SymbolR to a segment
        // holding the rest.
        cframe = cframe.addBinding(new Binding(SymbolNames.SymbolA, (Flowable) exp.car));
        exp = exp.cdr;;
      }
      else
        return KStream.theEmptyStream;
      return BindRemainder(exp, exp, cframe, env, globals);
    }

    public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      SegmentAtom cont = new SegmentAtom(exp, Compound.nil);
      cframe = cframe.addBinding(new Binding(SymbolNames.SymbolR, (Flowable) cont));
      return cframe;
    }

    /// <summary>
    /// Runs the stream callbacks registered above: label 0 from MatchFirstSegment, where arg is the
    /// matched frame, and label 1 from the interleave promise in MatchInterleaved. The casts rely
    /// on the exact order of the state arrays built there.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable retval = null;
      switch(label)
      {
        case 0:
          retval = MatchList(((Compound) state[0]), (Frame) arg, ((Environment) state[1]), ((Globals) state[2]));
          break;
        case 1:
          retval = MatchInterleaved(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
          break;
      };
      return retval;
    }

    int closureid = 0;

    /// <summary>
    /// Only the id and the environment are kept. The body is chosen again on every apply.
    /// </summary>
    public PatternClosure(int cid, Environment env, Globals globals): base(env)
    {
      closureid = cid;;
    }

    /// <summary>
    /// A successful binding frame is adjoined to the captured environment before the body runs, so
    /// bodies see both the argument bindings and the outer variables.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable retval = null;
      Flowable bindings = null;
      switch(closureid)
      {
        case 3:
          bindings = BindSingleArg(args, env, globals);
          if (bindings != KStream.theEmptyStream)
            retval = RunExecuting(env.adjoin((Frame) bindings.getHead()), globals);
          break;
        case 4:
          if (args == Compound.nil)
          {
            bindings = PairFrame.nil;
            retval = LookupHead(env.adjoin((Frame) bindings.getHead()), globals);
          }
          else
            bindings = KStream.theEmptyStream;
          break;
        case 2:
          bindings = BindSingleType(args, env, globals);
          if (bindings != KStream.theEmptyStream)
            retval = ApplyNamedFunction(env.adjoin((Frame) bindings.getHead()), globals);
          break;
        case 1:
          bindings = BindTypedSingle(args, env, globals);
          if (bindings != KStream.theEmptyStream)
            retval = AssignVariable(env.adjoin((Frame) bindings.getHead()), globals);
          break;
        case 0:
          bindings = BindSingleTag(args, env, globals);
          if (bindings != KStream.theEmptyStream)
            retval = Process(env.adjoin((Frame) bindings.getHead()), globals);
          break;
      };
      // A failed binding falls back by caller: if exp is CallXOperator the result is the empty
      // stream, any other symbol is returned as it stands, and anything else raises
      // OutOfTheLanguageException.
      if (bindings == KStream.theEmptyStream)
        if (exp == SymbolNames.CallXOperator)
          retval = KStream.theEmptyStream;
        else
        {
          if (exp is SymbolAtom)
            retval = exp;
          else
            throw new OutOfTheLanguageException(exp);
          ;
        };
      ;
      return retval;
    }
  }
}
