/*
 * Matches an s-expression against four list shapes and yields a stream of frames, each holding the
 * segment bindings for one way the expression fits. smatch starts from an empty PairFrame and
 * calls MatchPattern. MatchPattern tries the bare form first and chains the expression, true and
 * false forms behind it through GenericPromise objects that call back into call by label, so later
 * alternatives are computed only when the stream is forced. Each form checks the head through
 * WfeHelper, walks the arguments with nil checks, and tests nested elements with isType against
 * z113175, the symbol the constructor stores as this object's own type, so the shapes can nest. A
 * failed check returns KStream.theEmptyStream, and a success returns the extended Frame itself as
 * the Flowable.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
/// <summary>
/// The constructor sets the inherited env, globals and type members, while the match methods take
/// env and globals as parameters and use those instead.
/// </summary>
[System.Serializable()]
public class ListPattern : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
{
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // prev holds the incoming frame so that the deferred alternatives start from the same
      // bindings as the bare form.
      Frame prev = cframe;
      Flowable cstream = null;
      cstream = MatchBareForm(exp, cframe, env, globals);
      // Label 3 runs the expression form, whose promise with label 2 runs the true form, whose
      // promise with label 1 runs the false form, so the chain of alternatives is bare,
      // expression, true, false.
      return cstream.interleave((Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object[]{ exp, prev, env, globals})));
    }
  }

  /// <summary>
  /// Entry used by call label 1, the last alternative in the chain.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNegatedEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    return MatchFalseForm(exp, cframe, env, globals);
  }

  /// <summary>
  /// Entry used by call label 2.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    return MatchTrueForm(exp, cframe, env, globals);
  }

  /// <summary>
  /// Entry used by call label 3, the first deferred alternative.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    return MatchExpressionForm(exp, cframe, env, globals);
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // A null result means exp failed the head check against m12910. Otherwise the result is cast
      // to Compound and only its cdr, the elements after the head, is matched. The true form
      // checks the same symbol, so the two forms are told apart only by their first argument.
      if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null)
      {return MatchFalseBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);}

      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // The first argument must be equalp to Globals.FALSE, and an empty argument list fails here.
      if (exp != Compound.nil && exp.car.equalp(Globals.FALSE))
      {exp = exp.cdr;}
      else
      {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
;
      // The second argument is skipped without any test, but it must be present.
      if (exp != Compound.nil)
      {exp = exp.cdr;}
      else
      {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
;
      // The third argument must pass isType for z113175, which makes this a nested check with the
      // same type symbol this object defines.
      if (exp != Compound.nil)
      {
        if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113175, exp.car, env, globals))
        {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

        exp = exp.cdr; }
      else
      {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

      // exp now points past the third argument. For example, arguments (FALSE x P r s), where P
      // passes isType, bind m12914 to the segment (r s), and (FALSE x P) binds it to an empty
      // segment.
      return BindFalseSegment(exp, exp, cframe, env, globals);
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFalseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // Binds m12914 to a SegmentAtom running from exp to Compound.nil, the whole remaining tail.
      // The frame returned by addBinding replaces cframe and is returned directly as the result.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12914, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable value0 = cframe;
      return value0;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null)
      {return MatchTrueBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);}

      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // Unlike the false form, no argument is skipped here: TRUE must be followed directly by the
      // nested typed element.
      if (exp != Compound.nil && exp.car.equalp(Globals.TRUE))
      {exp = exp.cdr;}
      else
      {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
;
      if (exp != Compound.nil)
      {
        if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113175, exp.car, env, globals))
        {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

        exp = exp.cdr; }
      else
      {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

      // For example, arguments (TRUE P r), where P passes isType, bind m12798 to the segment (r),
      // and (TRUE P) binds it to an empty segment.
      return BindTrueSegment(exp, exp, cframe, env, globals);
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTrueSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // The tail after the nested element is bound to m12798, the same symbol the expression form
      // uses for its prefix segment.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable value1 = cframe;
      return value1;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // The expression form is recognised by the head z112905.
      if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112905)) != null)
      {return MatchExpressionBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);}

      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    // exp is passed twice: iseg stays fixed as the start of the prefix segment while exp moves
    // through the list.
    return MatchSequenceBody(exp, exp, cframe, env, globals);
  }

  /// <summary>
  /// Searches for each split of the list into a prefix, one element that passes isType, and a
  /// suffix. The prefix is bound to m12798 and the suffix to z112819. For example, with (a P c Q
  /// e), where only P and Q pass, the first result has prefix (a), P and suffix (c Q e). Forcing
  /// the promise resumes from (c Q e) with the same iseg and gives prefix (a P c), Q and suffix
  /// (e).
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // prev is the frame before m12798 is bound. The promise carries prev, so the resumed search
      // binds m12798 again on a frame that does not already hold the earlier binding.
      Frame prev = cframe;
      Flowable cstream = null;
      // Its start is iseg and its end is exp. On the first call they are equal, so the prefix is
      // empty.
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, sa));
      // After each failed position, setEnd moves the end of the same sa object that is already
      // bound in cframe, so the prefix binding grows without a new addBinding.
      for(;exp != Compound.nil; exp = exp.cdr, sa.setEnd(exp))
      
      {
        // The first success returns at once. Promise label 0 later resumes from exp.cdr, so
        // further splits are produced only when the stream is forced.
        if ((cstream = MatchClauseHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {return cstream.interleave((Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[]{ exp, iseg, prev, env, globals})));}
;
      }

      // exp is nil here, so MatchClauseHead returns the empty stream and the search ends with no
      // further results.
      return MatchClauseHead(exp, cframe, env, globals);
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClauseHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // An empty remainder cannot supply the required element, so it yields no match.
      if (exp != Compound.nil)
      {
        // The element at the split point must pass isType for z113175.
        if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113175, exp.car, env, globals))
        {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

        exp = exp.cdr; }
      else
      {return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

      // exp now points just after the matched element, and everything from there on becomes the
      // suffix.
      return BindClauseSegment(exp, exp, cframe, env, globals);
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindClauseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // The suffix is bound to z112819 as a SegmentAtom from exp to Compound.nil.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable value2 = cframe;
      return value2;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBareForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // The bare form is recognised by the head m13172.
      if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m13172)) != null)
      {return MatchBareBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);}

      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBareBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    // No element checks apply, so any argument list after the head, including an empty one,
    // matches.
    return BindBareSegment(exp, exp, cframe, env, globals);
  }

  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBareSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      // All the arguments are bound to z113135 as a single segment, and the frame is returned as
      // the only result of this form.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z113135, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable value3 = cframe;
      return value3;
    }
  }

  /// <summary>
  /// Resumes a deferred step for GenericPromise: label selects the step and state holds the
  /// arguments captured when the promise was built.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
  {

    switch (label)
    {
      // state[0] is the position that just matched. Its cdr is where the next split search starts,
      // while iseg and the frame saved before the prefix binding carry over unchanged.
      case 0: return MatchSequenceBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4]));

      // Label 1 is the false form, the end of the alternative chain, so it adds no further
      // promise.
      case 1: return MatchNegatedEntry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]));

      // Label 2 runs the true form and chains the false form behind it, reusing the same four
      // captured values.
      case 2: return (MatchTrueEntry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])).interleave((Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[]{ ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))})))); 

      // Label 3 runs the expression form and chains label 2 behind it.
      case 3: return (MatchExpressionEntry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0]),(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1]),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2]),(Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])).interleave((Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[]{ ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))})))); 
    }
    // Any label other than 0 to 3 returns null.
    return null;
  }

  public ListPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
  {
    env = e;
    globals = g;
    // The constructor stores z113175 as the type and defines it in env as this object, which is
    // the same symbol every nested isType check names.
    type = Symbols.z113175;
    env.defineVariable(Symbols.z113175, this);
  }

  /// <summary>
  /// Matching always starts from PairFrame.nil, so each result frame holds only the bindings made
  /// by these forms.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable value4 = null;
      Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe0 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      value4 = MatchPattern(exp, pframe0, env, globals);
      return value4;
    }
  }
}

}
