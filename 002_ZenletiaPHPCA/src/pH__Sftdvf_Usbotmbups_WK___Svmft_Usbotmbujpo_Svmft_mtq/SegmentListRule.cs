/*
 * Matches an expression against three alternative forms and returns a lazy stream of frames, each
 * binding Rest to a segment of the expression's arguments. smatch starts from an empty frame and
 * tries the NewMarker form first. The DotMarker and CallMarker forms are deferred through
 * GenericPromise objects whose integer labels route back into call. For the DotMarker and
 * CallMarker forms, the first argument must itself satisfy the DotnetNewExpression type that the
 * constructor registers this rule under.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
  [Serializable()]
  public class SegmentListRule : Property
  {
    /// <summary>
    /// The NewMarker result is interleaved with a promise labelled 1 that yields the other two
    /// forms when forced. Results from all three forms are therefore merged rather than appended.
    /// iframe holds the incoming frame so the deferred branches start from the same bindings.
    /// </summary>
    public Flowable InterleaveExpansion(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Frame iframe = cframe;
      Flowable ans = null;
      ans = ExpandTertiary(exp, cframe, env, globals);
      Flowable param_1 = ans;
      SegmentListRule temp_0 = this;
      int temp_1 = 1;
      // The element order here must match the casts in call: expression, frame, environment,
      // globals.
      Object[] temp_2 = { exp, iframe, env, globals };
      return param_1.interleave(new GenericPromise(temp_0, temp_1, temp_2));
    }
    public Flowable ProcessExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {      return ExpandBody(exp, cframe, env, globals);    }
    public Flowable ProcessAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {      return ExpandSecondary(exp, cframe, env, globals);    }
    public Flowable ExpandBody(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      // The functor check gives back the compound only when its head is CallMarker, otherwise
      // null, and the result is then an empty stream with no bindings.
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.CallMarker)) != null)
        return ExpandTail(((Compound)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    public Flowable ExpandTail(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      // An empty argument list yields no match. Otherwise the first argument must pass
      // AMHelper.isType for DotnetNewExpression in env, and only the arguments after it form the
      // segment.
      if (exp != Compound.nil)
      {
        if (!AMHelper.isType(RuleSymbols.DotnetNewExpression, exp.car, env, globals))
          return KStream.theEmptyStream;
        exp = exp.cdr;
      }
      else
        return KStream.theEmptyStream;
      return BindRestSegment(exp, exp, cframe, env, globals);
    }
    public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      // Rest spans from exp through the end of the list. For example, with (CallMarker x a b)
      // where x passes the type check, Rest covers (a b). The extended frame is returned directly
      // as the single result.
      cframe = cframe.addBinding(new Binding(RuleSymbols.Rest, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    public Flowable ExpandSecondary(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DotMarker)) != null)
        return ExpandSecondaryBody(((Compound)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    public Flowable ExpandSecondaryBody(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil)
      {
        if (!AMHelper.isType(RuleSymbols.DotnetNewExpression, exp.car, env, globals))
          return KStream.theEmptyStream;
        exp = exp.cdr;
      }
      else
        return KStream.theEmptyStream;
      return BindSecondarySegment(exp, exp, cframe, env, globals);
    }
    public Flowable BindSecondarySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(RuleSymbols.Rest, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    public Flowable ExpandTertiary(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.NewMarker)) != null)
        return ExpandTertiaryBody(((Compound)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Unlike the other two forms, the NewMarker form checks none of its arguments, so Rest covers
    /// the whole argument list, even when that list is empty.
    /// </summary>
    public Flowable ExpandTertiaryBody(Compound exp, Frame cframe, Environment env, Globals globals) {      return BindTertiarySegment(exp, exp, cframe, env, globals);    }
    public Flowable BindTertiarySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(RuleSymbols.Rest, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable ans = null;
      switch (label)
      {
        // Label 0 is the last alternative tried: the CallMarker form.
        case 0:
          ans = ProcessExpression((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
          break;

        // Label 1 tries the DotMarker form and interleaves a label 0 promise behind it, so one
        // deferred chain covers both remaining forms.
        case 1:
          Flowable param_5 = ProcessAlternative((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
          SegmentListRule temp_5 = this;
          int temp_6 = 0;
          Object[] temp_7 = { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] };
          ans = param_5.interleave(new GenericPromise(temp_5, temp_6, temp_7));
          break;

      }
      return ans;
    }
    public SegmentListRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
    {
      env = e;
      globals = g;
      type = RuleSymbols.DotnetNewExpression;
      // Registering this instance under DotnetNewExpression in the given environment is what the
      // type checks on first arguments name.
      env.defineVariable(RuleSymbols.DotnetNewExpression, this);
    }
    public override Flowable smatch(Sexp exp, Environment env, Globals globals)
    {
      Flowable ans = null;
      // Matching always begins from an empty frame, so every binding in the results comes from
      // this rule.
      Frame iframe = PairFrame.nil;
      ans = InterleaveExpansion(exp, iframe, env, globals);
      return ans;
    }
  }
}
