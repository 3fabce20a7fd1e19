/*
 * Rewrites an argument list by pattern. apply picks one of four rules by closureid; each rule
 * walks the args Compound and yields binding frames, and a Build method then constructs a new form
 * by looking symbols up in env adjoined with a frame. A matcher fails by returning
 * KStream.theEmptyStream and succeeds by returning a Frame as a Flowable, with segment variables
 * bound to SegmentAtom ranges of the input list. The scanning loops return the first position that
 * matches, interleaved with a GenericPromise that resumes the scan later, so further matches are
 * only computed when the stream is consumed. Steps deferred through flatmap,
 * GenericInternalFunction and GenericPromise come back into call under numeric labels, and
 * ifmethod serves the two branches used by BuildRepeatExpansion; those numbers must stay in step
 * with the constructors that pass them.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq
{
  /// <summary>
  /// One closure holds all four rules. The cid given to the constructor fixes which rule apply
  /// runs, and every helper threads through the same env and globals.
  /// </summary>
  [System.SerializableAttribute()]
  public class RuleMatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    /// <summary>
    /// Serves the two branches of the ifinternalfunction that BuildRepeatExpansion maps over the
    /// Symbols.z138163 value. Any label other than 2425 or 2426 returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable tempF = null;
      switch (label)
      {
        // Needs no match bindings: applies Symbols.m37998 to the empty list.
        case 2425:
          tempF = (env.lookupVariable(Symbols.m37998)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals)
          ;
          break;
        // Applies Symbols.z138161 to the Symbols.m38162 segment, puts that one form into a list,
        // and applies Symbols.m37998 to the list. Symbols.m38162 is bound only on the path where
        // MatchNestedFirst received TRUE, so this branch relies on that binding being present.
        case 2426:
          tempF = (env.lookupVariable(Symbols.m37998)).apply((env.lookupVariable(Symbols.z138161)).apply(((env.lookupVariable(Symbols.m38162)).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                      , (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals)
          ;
          break;
      }
      return tempF;
    }
    /// <summary>
    /// Entry for closureid 3. It starts from the empty PairFrame.nil and passes exp both as the
    /// list to scan and as the segment start, so the prefix segment begins with no elements.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTopSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame tempFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchSequenceLoop(exp, exp, tempFrame, env, globals);
    }
    /// <summary>
    /// Finds the first position whose element satisfies MatchSequenceHead, with Symbols.z138237
    /// bound to the elements before it. Example: for [P, Q, (m38238 K (m37964 V)), S], P and Q fail
    /// and the third element succeeds with prefix [P, Q]; the promise later resumes at S, which
    /// fails, and then at nil.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // ecframe keeps the frame as it was passed in, before the segment binding below is added.
      // The resumed scan in call label 11 can then add its own fresh SegmentAtom instead of
      // stacking a second binding for the same symbol.
      Zenletia.Kablok.Runtime.evaluator.environments.Frame ecframe = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultAccumulator = null;
      // One SegmentAtom serves every position tried in this call. Because the method returns as
      // soon as a position matches, the end stays fixed at that position for the frames handed
      // back.
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmenter = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138237, segmenter));
      // The comma list assigns exp = exp.cdr before setEnd(exp), so the segment end always equals
      // the next position to be tried.
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segmenter.setEnd(exp))
      {
        // Any non-empty stream counts as a match here. The empty stream means this position does
        // not fit, and the scan moves one element right.
        if ((resultAccumulator = MatchSequenceHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          // The matches found at this position come first. The promise (call label 11) restarts
          // the scan at exp.cdr with the same iseg and ecframe, so later split points run only on
          // demand.
          return resultAccumulator.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 11, exp, iseg, ecframe, env, globals));
        }
      }
      // Reached only after the whole list is scanned without a match. MatchSequenceHead on nil is
      // the empty stream, so the result is empty.
      return MatchSequenceHead(exp, cframe, env, globals);
    }
    /// <summary>
    /// The element at exp.car must match the Symbols.m38238 form. For each frame that match yields,
    /// call label 10 binds the elements after it as the suffix segment.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchFunctorHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 10, exp.cdr, env, globals));
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Passes exp twice, so the suffix segment starts at exp.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return BindRemainderFrame(exp, exp, cframe, env, globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Binds Symbols.m38240 to a SegmentAtom running from exp to the end of the list (end nil)
      // and returns the extended frame as the single result. A nil exp gives an empty suffix that
      // still matches.
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38240, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
      ;
    }
    /// <summary>
    /// wfeFunctorCheckExpression yields null unless exp is a form headed by Symbols.m38238. A
    /// non-null result is cast to Compound, and its cdr is treated as the argument list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38238)))
      {
        return MatchFunctorTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Requires exactly two arguments. The first is bound to Symbols.z138239 with no check, and the
    /// second must satisfy MatchFunctorArgument; an empty list, one argument, or three or more all
    /// fail with the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138239, exp.car))
        ;
        exp = exp.cdr
        ;
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      // After the first argument is consumed, exp must hold exactly one more element.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchFunctorArgument(exp.car, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// The second argument must itself be a Symbols.m37964 form; its arguments go on to
    /// MatchSingleNamedArgument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964)))
      {
        return MatchSingleNamedArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Accepts exactly one argument, and only if AMHelper.isType accepts it for Symbols.m37972.
    /// That argument is bound to Symbols.z137965, and the frame itself is returned as the single
    /// match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleNamedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m37972, exp.car, env, globals)) cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, exp.car))
        ;
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // Returning the Frame directly makes it a one-element result stream for the caller's
        // flatmap.
        return cframe;
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Rebuilds the sequence match from env. It applies Symbols.z138203 to the prefix segment, then
    /// the result of applying Symbols.m38238 to a one-element list of Symbols.z138239, then the
    /// Symbols.z137965 value and the suffix segment appended after it. With the example above, the
    /// arguments become P, Q, the (m38238 K) result, then V and S appended.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildFirstAlternativeExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (env.lookupVariable(Symbols.z138203)).apply((env.lookupVariable(Symbols.z138237)).crossAppend((env.lookupVariable(Symbols.m38238)).apply((env.lookupVariable(Symbols.z138239)).crossCons(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (env.lookupVariable(Symbols.z137965)).crossAppend((env.lookupVariable(Symbols.m38240)).crossAppend(
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
    }
    /// <summary>
    /// Entry for closureid 2, starting from the empty frame with an empty prefix segment.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeTop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame tempFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchAlternativeLoop(exp, exp, tempFrame, env, globals);
    }
    /// <summary>
    /// The same split-point scan as MatchSequenceLoop. The prefix is bound to Symbols.m38158, and
    /// call label 8 resumes at exp.cdr with ecframe.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame ecframe = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultAccumulator = null;
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmenter = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38158, segmenter));
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segmenter.setEnd(exp))
      {
        if ((resultAccumulator = MatchAlternativeHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          return resultAccumulator.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 8, exp, iseg, ecframe, env, globals));
        }
      }
      // Always the empty stream at this point, since MatchAlternativeHead rejects nil.
      return MatchAlternativeHead(exp, cframe, env, globals);
    }
    /// <summary>
    /// The element must be a Symbols.z138203 form. Each frame from that match continues through
    /// call label 7 into MatchOptionalTop on the elements after it, so the bindings made so far
    /// carry forward.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchAlternativeFunctorHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, exp.cdr, env, globals));
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Keeps the caller's frame instead of starting a new one. The middle segment begins right
    /// after the matched z138203 form.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalTop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return MatchOptionalLoop(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds Symbols.m38164 to the elements from iseg up to the position tried. MatchOptionalHead
    /// accepts only the list's final element, so the scan walks to the end and at most one position
    /// succeeds; label 6 resumes it. An empty remainder skips the loop and fails.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame ecframe = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultAccumulator = null;
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmenter = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38164, segmenter));
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segmenter.setEnd(exp))
      {
        if ((resultAccumulator = MatchOptionalHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          return resultAccumulator.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, exp, iseg, ecframe, env, globals));
        }
      }
      return MatchOptionalHead(exp, cframe, env, globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // exp.cdr == nil restricts a match to the final element; earlier positions and nil fail.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchOptionalFunctorHead(exp.car, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// The final element must be a Symbols.m37964 form; its arguments go to MatchOptionalArgument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964)))
      {
        return MatchOptionalArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Applies the same single-argument Symbols.m37972 type check and Symbols.z137965 binding as
    /// MatchSingleNamedArgument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m37972, exp.car, env, globals)) cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, exp.car))
        ;
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// The element must be headed by Symbols.z138203, and its whole argument list is captured next.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138203)))
      {
        return MatchAlternativeFunctorTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Passes exp twice, so the captured segment starts at the first argument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return BindAlternativeRemainder(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds Symbols.m38204 to every argument of the z138203 form, from exp to the end of the list.
    /// A form with no arguments gives an empty segment and still matches.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternativeRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38204, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
      ;
    }
    /// <summary>
    /// Applies Symbols.z138201 to: the prefix segment, a Symbols.m37964 form built from
    /// Symbols.z137965, a Symbols.z138203 form rebuilt from its captured arguments, and then the
    /// middle segment. Example: [P, (z138203 A B), M, (m37964 V)] gives z138201 applied to P,
    /// (m37964 V), (z138203 A B), M, so the final element moves ahead of the z138203 form.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSecondAlternativeExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (env.lookupVariable(Symbols.z138201)).apply((env.lookupVariable(Symbols.m38158)).crossAppend((env.lookupVariable(Symbols.m37964)).apply((env.lookupVariable(Symbols.z137965)).crossAppend(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (env.lookupVariable(Symbols.z138203)).apply((env.lookupVariable(Symbols.m38204)).crossAppend(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (env.lookupVariable(Symbols.m38164)).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
    }
    /// <summary>
    /// Entry for closureid 1, starting from the empty frame with an empty prefix segment.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatTop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame tempFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return MatchRepeatLoop(exp, exp, tempFrame, env, globals);
    }
    /// <summary>
    /// A prefix scan like the other loops. It binds Symbols.m38158, resumes through call label 4,
    /// and sends each matching head on to the nested matcher.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame ecframe = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultAccumulator = null;
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmenter = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38158, segmenter));
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segmenter.setEnd(exp))
      {
        if ((resultAccumulator = MatchRepeatHead(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          return resultAccumulator.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, exp, iseg, ecframe, env, globals));
        }
      }
      return MatchRepeatHead(exp, cframe, env, globals);
    }
    /// <summary>
    /// Matches exp.car against the Symbols.z138159 form, then, for each frame, call label 3 runs
    /// MatchNestedTop on exp.cdr with that frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchRepeatFunctorHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, exp.cdr, env, globals));
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Continues with the frame from the z138159 match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedTop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return MatchNestedLoop(exp, cframe, env, globals);
    }
    /// <summary>
    /// Decides whether the next element is an optional Symbols.z138161 form. If it is, two readings
    /// are produced: consumed, with the flag TRUE via call label 2, and not consumed, with the flag
    /// FALSE. The flag rides as the car of a new Compound so that MatchNestedFirst binds it as
    /// Symbols.z138163.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // An empty remainder can take only the FALSE reading, and that reading then fails because
      // MatchNestedRest needs a final element.
      if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp)
      {
        return MatchNestedFirst(new Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
      }
      else
      {
        // Tests the current element alone. A non-empty stream means it is a Symbols.z138161 form
        // whose arguments are captured as Symbols.m38162.
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable testAccumulator = MatchNestedHead(exp.car, cframe, env, globals);
        if (testAccumulator != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          // Both readings can succeed. For [(z138161 X), (m37964 V)], TRUE gives an empty middle
          // segment, while FALSE gives a middle segment of [(z138161 X)], with V bound to
          // Symbols.z137965 in both. Interleave merges the two streams.
          return testAccumulator.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, exp, env, globals)).interleave(MatchNestedFirst(new Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals));
        }
        else return MatchNestedFirst(new Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe, env, globals);
      }
    }
    /// <summary>
    /// Delegates to MatchNestedItemFunctor.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return MatchNestedItemFunctor(exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds the flag from car to Symbols.z138163 and matches the rest. The Compounds built in
    /// MatchNestedLoop and call label 2 are never nil, so those callers never reach the else
    /// branch.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedFirst(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138163, exp.car))
        ;
        exp = exp.cdr
        ;
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      // The middle segment starts at the remainder that follows the flag.
      return MatchNestedRest(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds Symbols.m38164 to the elements before the final one, and requires that final element
    /// to satisfy MatchNestedLast; call label 1 resumes the scan.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame ecframe = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultAccumulator = null;
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmenter = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38164, segmenter));
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segmenter.setEnd(exp))
      {
        if ((resultAccumulator = MatchNestedLast(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          return resultAccumulator.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, exp, iseg, ecframe, env, globals));
        }
      }
      return MatchNestedLast(exp, cframe, env, globals);
    }
    /// <summary>
    /// Only the final element of the list can match here.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedLast(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchNestedLastFunctor(exp.car, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// The final element must be a Symbols.m37964 form; its arguments go to
    /// MatchNestedLastArgument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedLastFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964)))
      {
        return MatchNestedLastArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// The same single-argument type check and Symbols.z137965 binding as the other argument
    /// matchers.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedLastArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m37972, exp.car, env, globals)) cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, exp.car))
        ;
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Requires a Symbols.z138161 form and hands its arguments on to be captured.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedItemFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138161)))
      {
        return MatchNestedItemTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNestedItemTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return BindNestedItemRemainder(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds Symbols.m38162 to all arguments of the z138161 form, from exp to the end of the list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNestedItemRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38162, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
      ;
    }
    /// <summary>
    /// Requires a Symbols.z138159 form and hands its arguments on to be captured.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138159)))
      {
        return MatchRepeatFunctorTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return BindRepeatRemainder(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds Symbols.m38160 to all arguments of the z138159 form, from exp to the end of the list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRepeatRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38160, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
      ;
    }
    /// <summary>
    /// Applies Symbols.m38156 to: the prefix segment, the Symbols.z138159 form rebuilt from its
    /// arguments, the value from mapping the Symbols.z138163 flag through ifmethod labels 2426 and
    /// 2425, a Symbols.m37964 form built from Symbols.z137965, and then the middle segment.
    /// Example: [P, (z138159 A), (z138161 X), M, (m37964 V)] read as TRUE gives P, (z138159 A), the
    /// label 2426 result, (m37964 V), M.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRepeatExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (env.lookupVariable(Symbols.m38156)).apply((env.lookupVariable(Symbols.m38158)).crossAppend((env.lookupVariable(Symbols.z138159)).apply((env.lookupVariable(Symbols.m38160)).crossAppend(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (env.lookupVariable(Symbols.z138163)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2426, 2425, this, env, globals)).crossAppend((env.lookupVariable(Symbols.m37964)).apply((env.lookupVariable(Symbols.z137965)).crossAppend(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (env.lookupVariable(Symbols.m38164)).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
    }
    /// <summary>
    /// Closureid 0 takes exactly two arguments. The first is bound to Symbols.m38144 with no check;
    /// the second must be a one-argument Symbols.m37964 form whose argument passes the
    /// Symbols.m37972 check. There is no scan, so at most one frame results.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairTop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame tempFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        // Starts from the empty PairFrame.nil; an empty args list fails at once.
        tempFrame = tempFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38144, exp.car));
        exp = exp.cdr;
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      // After the first argument is taken, exactly one element must remain.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        return MatchPairFunctor(exp.car, tempFrame, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// The second argument must be a Symbols.m37964 form.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964)))
      {
        return MatchPairArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Accepts exactly one argument that passes AMHelper.isType for Symbols.m37972, and binds it to
    /// Symbols.m37904 instead of Symbols.z137965.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m37972, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        else
        {
          cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m37904, exp.car));
          return cframe;
        }
      }
      else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Applies Symbols.m38140 to a Symbols.m37964 form rebuilt from Symbols.m37904, followed by the
    /// first argument. So [A, (m37964 B)] becomes m38140 applied to ((m37964 B), A), and the two
    /// arguments swap places.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPairExpansion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (env.lookupVariable(Symbols.m38140)).apply((env.lookupVariable(Symbols.m37964)).apply((env.lookupVariable(Symbols.m37904)).crossAppend(
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(
                        (env.lookupVariable(Symbols.m38144)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
    }
    /// <summary>
    /// Dispatches deferred steps. GenericPromise labels 1, 4, 6, 8 and 11 carry state [exp, iseg,
    /// ecframe, env, globals] and resume their scan one element past exp. GenericInternalFunction
    /// labels 2, 3, 7 and 10 get a matched frame in arg with state [list, env, globals]. Labels 0,
    /// 5, 9 and 12 come from apply with state [globals] and build an expansion. Any other label
    /// returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable tempF = null;
      switch (label)
      {
        // Takes the frame from arg.getHead(), adjoins it to the closure's own env, and stores the
        // result in InternalFunction.addjoinresult before building. Labels 5, 9 and 12 follow the
        // same steps.
        case 0:
          InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()));
          tempF = BuildPairExpansion(InternalFunction.addjoinresult, (Globals)state[0]);
          ;
          break;
        // Resumes the middle-segment scan of MatchNestedRest after the position that matched.
        case 1:
          tempF = MatchNestedRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]
                      , (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
          ;
          break;
        // The element at state[0].car was consumed as the z138161 form, so the flag is TRUE and
        // the rest starts after that element.
        case 2:
          tempF = MatchNestedFirst(
                      new Compound(Globals.TRUE, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2])
          ;
          break;
        // state[0] is already the list after the z138159 form, since MatchRepeatHead passed
        // exp.cdr.
        case 3:
          tempF = MatchNestedTop((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]
                          , (Globals)state[2]);
          ;
          break;
        // Resumes the closureid 1 prefix scan at the next split point.
        case 4:
          tempF = MatchRepeatLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]
                      , (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
          ;
          break;
        case 5:
          InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()));
          tempF = BuildRepeatExpansion(InternalFunction.addjoinresult, (Globals)state[0]);
          ;
          break;
        // Resumes the final-element scan of MatchOptionalLoop.
        case 6:
          tempF = MatchOptionalLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]
                      , (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
          ;
          break;
        // state[0] is the list after the z138203 form; arg is the frame holding its captured
        // arguments.
        case 7:
          tempF = MatchOptionalTop((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]
                          , (Globals)state[2]);
          ;
          break;
        // Resumes the closureid 2 prefix scan at the next split point.
        case 8:
          tempF = MatchAlternativeLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]
                      , (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
          ;
          break;
        case 9:
          InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()));
          tempF = BuildSecondAlternativeExpansion(InternalFunction.addjoinresult, (Globals)state[0]);
          ;
          break;
        // state[0] was exp.cdr, so the suffix segment begins just after the matched element.
        case 10:
          tempF = BindRemainderSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]
                      , (Globals)state[2]);
          ;
          break;
        // Resumes the closureid 3 prefix scan at the next split point.
        case 11:
          tempF = MatchSequenceLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]
                      , (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Globals)state[4]);
          ;
          break;
        case 12:
          InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()));
          tempF = BuildFirstAlternativeExpansion(InternalFunction.addjoinresult, (Globals)state[0]);
          ;
          break;
      }
      return tempF;
    }
    /// <summary>
    /// Selects the rule: 3 runs MatchTopSequence, 2 MatchAlternativeTop, 1 MatchRepeatTop, and 0
    /// MatchPairTop.
    /// </summary>
    private int closureid = 0;
    /// <summary>
    /// Passes env to the base constructor. Every rule later adjoins a match frame to that env to
    /// look up the symbols used in its expansion.
    /// </summary>
    public RuleMatchClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
    {
      closureid = cid;
    }
    /// <summary>
    /// Matches args with the selected rule. If exp is anything other than Symbols.m37726, only the
    /// first frame, pair.getHead(), is used and the expansion is built eagerly. If exp is
    /// Symbols.m37726, every frame is mapped lazily through the matching call label.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null; Flowable pair = null;
      switch (closureid)
      {
        case 3:
          pair = MatchTopSequence(args, env, globals);
          // The else pairs with the inner if, so it runs only for a non-empty match when exp
          // equals Symbols.m37726.
          if ((pair) != KStream.theEmptyStream) if ((exp) != Symbols.m37726) result = BuildFirstAlternativeExpansion(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)pair.getHead()), globals);
            else return (pair).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 12, new object[] {globals}));
          break;
        case 2:
          pair = MatchAlternativeTop(args, env, globals);
          if ((pair) != KStream.theEmptyStream) if ((exp) != Symbols.m37726) result = BuildSecondAlternativeExpansion(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)pair.getHead()), globals);
            else return (pair).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[] {globals}));
          break;
        case 1:
          pair = MatchRepeatTop(args, env, globals);
          if ((pair) != KStream.theEmptyStream) if ((exp) != Symbols.m37726) result = BuildRepeatExpansion(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)pair.getHead()), globals);
            else return (pair).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] {globals}));
          break;
        case 0:
          pair = MatchPairTop(args, env, globals);
          if ((pair) != KStream.theEmptyStream) if ((exp) != Symbols.m37726) result = BuildPairExpansion(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)pair.getHead()), globals);
            else return (pair).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {globals}));
          break;
      }
      // A failed match ends here: Symbols.m37726 gets the empty stream, a SymbolAtom exp is
      // returned unchanged, and any other exp raises OutOfTheLanguageException.
      if ((pair) == KStream.theEmptyStream)
        if (exp == Symbols.m37726) result = KStream.theEmptyStream;
        else if (exp is SymbolAtom) result = exp;
        else throw new OutOfTheLanguageException(exp);
      // Holds the eagerly built expansion, the empty stream, or exp itself.
      return result;
    }
  }
}
