/*
 * Registers a type constructor in the interpreter environment and matches calls against it. match
 * takes a list whose first element must be an m3616 form: that form's arguments are captured as a
 * segment under z13613, and the next four elements are bound to Goal, Start, m3620 and
 * InitialQuery, with the rest as a segment under m3618. The two stages are joined through flatmap,
 * which hands each head frame to call with label 0. execbody fills the environment with rule
 * variables in three groups (base, lookup, append) and then rewrites InitialQuery through m3708.
 * The environment must already bind ListToSolutions, m3674 and InitialQuery, because these are
 * looked up here rather than defined.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.interpreter;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.unification;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.types;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq {
  [Serializable]
  public class TypeRuleConstructor : TypeConstructor {
    /// <summary>
    /// Binds functor in env to a fresh instance; the constructor also binds m3838 to that same
    /// instance, so both names resolve to it. The Flowable from defineVariable is returned without
    /// being forced.
    /// </summary>
    public static Flowable BindRule(SymbolAtom functor, Environment env, Globals globals) {
      return env.defineVariable(functor, new TypeRuleConstructor(env, globals));
    }
    /// <summary>
    /// Each Init method forces all but its last definition and returns the last one, so
    /// forceAllSolutions on its result completes that group before the next group starts.
    /// </summary>
    public override void execbody(Environment env, Globals globals) {
      this.InitBaseRules(env, globals).forceAllSolutions();
      this.InitLookupRules(env, globals).forceAllSolutions();
      this.InitAppendRules(env, globals).forceAllSolutions();
      // m3708 is defined twice, with RuleClosure labels 0 and then 1; the lookup on the following
      // line comes after both definitions.
      env.defineVariable(Symbols.m3708, new RuleClosure(0, env, globals));
      env.defineVariable(Symbols.m3708, new RuleClosure(1, env, globals));
      // Replaces InitialQuery with the result of applying m3708 to an argument list built by
      // crossCons of the current InitialQuery onto nil; setVariable needs InitialQuery to be bound
      // already.
      env.setVariable(Symbols.InitialQuery, env.lookupVariable(Symbols.m3708).apply(env.lookupVariable(Symbols.InitialQuery).crossCons(Compound.nil), null, globals)).forceAllSolutions();
      env.defineVariable(Symbols.z13725, new RuleClosure(2, env, globals));
      env.defineVariable(Symbols.z13765, new RuleClosure(3, env, globals));
      env.defineVariable(Symbols.m3776, new RuleClosure2(0, env, globals));
    }
    /// <summary>
    /// z13673 gets m3674 applied to the ResolveFrame result appended onto nil, so the branch that
    /// ResolveFrame picks decides this value. z13699 and Identity get AppendClosure labels 2 and 3,
    /// and the Identity definition is returned for the caller to force.
    /// </summary>
    public Flowable InitAppendRules(Environment env, Globals globals) {
      env.defineVariable(Symbols.z13673, env.lookupVariable(Symbols.m3674).apply(this.ResolveFrame(env, globals).crossAppend(Compound.nil), null, globals)).forceAllSolutions();
      env.defineVariable(Symbols.z13699, new AppendClosure(2, env, globals)).forceAllSolutions();
      return env.defineVariable(Symbols.Identity, new AppendClosure(3, env, globals));
    }
    /// <summary>
    /// Takes the head of z13677 and tries the matchers in a fixed order, and the first one that
    /// does not return the empty stream decides the result. Each branch returns ListToSolutions
    /// applied to a list of k elements, each being ListToSolutions(nil). In matcher order k is 2,
    /// 1, 3, 2, 3, 3, 2, 2, 0, 1, 1, and k is 0 when nothing matches. For example, a match on m3680
    /// yields ListToSolutions applied to the one-element list holding ListToSolutions(nil).
    /// </summary>
    public Flowable ResolveFrame(Environment env, Globals globals) {
      Sexp expr = Symbols.z13677.getHead();
      Flowable t;
      Frame cframe = PairFrame.nil;
      if ((t = this.MatchKeywordFortyNine(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        // The matcher's frame is adjoined before ListToSolutions is looked up, so every lookup in
        // the branch goes through the extended environment.
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
      } else if ((t = this.MatchKeywordFiftyOne(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
      } else if ((t = this.MatchKeywordFiftyThree(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
      } else if ((t = this.MatchKeywordFiftyFive(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
      } else if ((t = this.MatchKeywordFiftySeven(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
      } else if ((t = this.MatchKeywordFiftyNine(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
      } else if ((t = this.MatchKeywordSixtyOne(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
      } else if ((t = this.MatchKeywordSixtyThree(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
      } else if ((t = this.MatchKeywordSixtyFive(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        // The m3694 case yields ListToSolutions of the empty list, which is the same result as the
        // fallback branch.
        return env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals);
      } else if ((t = this.MatchSeqMarker(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
      } else if ((t = this.MatchNilMarker(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
      } else {
        // Fallback when no matcher succeeds: it returns the zero-element case,
        // ListToSolutions(nil).
        t = PairFrame.nil;
        env = env.adjoin((Frame)t.getHead());
        return env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals);
      }
    }
    /// <summary>
    /// Accepts expr when it equals z13697 or when it is a typed expression whose inner expression
    /// equals z13697, and then returns cframe unchanged. Any other expr gives the empty stream,
    /// which ResolveFrame reads as no match.
    /// </summary>
    public Flowable MatchNilMarker(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.z13697)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.z13697)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test as MatchNilMarker, against z13677, the symbol whose head
    /// ResolveFrame examines.
    /// </summary>
    public Flowable MatchSeqMarker(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.z13677)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.z13677)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3694.
    /// </summary>
    public Flowable MatchKeywordSixtyFive(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3694)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3694)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3692.
    /// </summary>
    public Flowable MatchKeywordSixtyThree(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3692)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3692)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3690.
    /// </summary>
    public Flowable MatchKeywordSixtyOne(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3690)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3690)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3688.
    /// </summary>
    public Flowable MatchKeywordFiftyNine(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3688)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3688)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3686.
    /// </summary>
    public Flowable MatchKeywordFiftySeven(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3686)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3686)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3684.
    /// </summary>
    public Flowable MatchKeywordFiftyFive(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3684)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3684)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3682.
    /// </summary>
    public Flowable MatchKeywordFiftyThree(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3682)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3682)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3680.
    /// </summary>
    public Flowable MatchKeywordFiftyOne(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3680)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3680)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// Uses the same two-form test, against m3678; ResolveFrame tries this matcher first.
    /// </summary>
    public Flowable MatchKeywordFortyNine(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(Symbols.m3678)) if (!expr.typedExpressionp() || !expr.getExpression().equalp(Symbols.m3678)) return KStream.theEmptyStream;
      return cframe;
    }
    /// <summary>
    /// z13653 and m3664 each get ListToSolutions applied to the empty list. m3654 and ToFlat get
    /// SolverClosure labels 2 and 3, continuing after labels 0 and 1 used by InitBaseRules. z13665
    /// and Wrapper get AppendClosure labels 0 and 1.
    /// </summary>
    public Flowable InitLookupRules(Environment env, Globals globals) {
      env.defineVariable(Symbols.z13653, env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals)).forceAllSolutions();
      env.defineVariable(Symbols.m3654, new SolverClosure(2, env, globals)).forceAllSolutions();
      env.defineVariable(Symbols.ToFlat, new SolverClosure(3, env, globals)).forceAllSolutions();
      env.defineVariable(Symbols.m3664, env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals)).forceAllSolutions();
      env.defineVariable(Symbols.z13665, new AppendClosure(0, env, globals)).forceAllSolutions();
      return env.defineVariable(Symbols.Wrapper, new AppendClosure(1, env, globals));
    }
    /// <summary>
    /// m3624 starts as ListToSolutions(nil) and five other names start as Compound.nil. Reset and
    /// ClearStore get SolverClosure labels 0 and 1, and the ClearStore definition is left for the
    /// caller to force.
    /// </summary>
    public Flowable InitBaseRules(Environment env, Globals globals) {
      env.defineVariable(Symbols.m3624, env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals)).forceAllSolutions();
      env.defineVariable(Symbols.z13625, Compound.nil).forceAllSolutions();
      env.defineVariable(Symbols.m3626, Compound.nil).forceAllSolutions();
      env.defineVariable(Symbols.z13627, Compound.nil).forceAllSolutions();
      env.defineVariable(Symbols.m3628, Compound.nil).forceAllSolutions();
      env.defineVariable(Symbols.z13629, Compound.nil).forceAllSolutions();
      env.defineVariable(Symbols.Reset, new SolverClosure(0, env, globals)).forceAllSolutions();
      return env.defineVariable(Symbols.ClearStore, new SolverClosure(1, env, globals));
    }
    /// <summary>
    /// An empty exp never matches. Otherwise the head is matched first, and each resulting frame is
    /// passed through flatmap to a GenericInternalFunction with label 0, which reaches call and
    /// continues with BindFourSlots on exp.cdr. The state array holds the remaining list, env and
    /// globals in the order that call casts them.
    /// </summary>
    public override Flowable match(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if (exp != Compound.nil) {
        return this.MatchFunctorHead(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new Object[] { exp.cdr, env, globals }));
      } else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Binds Goal, Start, m3620 and InitialQuery to the first four elements in that order, and
    /// returns the empty stream if there are fewer than four. For (a b c d e f) the bindings are
    /// Goal=a, Start=b, m3620=c and InitialQuery=d, and BindSegmentSlot puts the segment (e f)
    /// under m3618. With exactly four elements that segment is empty.
    /// </summary>
    public Flowable BindFourSlots(Compound exp, Frame cframe, Environment env, Globals globals) {
      if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.Goal, exp.car));
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.Start, exp.car));
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.m3620, exp.car));
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.InitialQuery, exp.car));
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      return BindSegmentSlot(exp, exp, cframe, env, globals);
    }
    public Flowable BindSegmentSlot(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // The segment runs from exp up to Compound.nil and so captures every remaining element; the
      // extended frame is the match result.
      return cframe = cframe.addBinding(new Binding(Symbols.m3618, new SegmentAtom(exp, Compound.nil)));
    }
    /// <summary>
    /// Succeeds only when WfeHelper accepts exp as a form with functor m3616; the form's arguments,
    /// its cdr, are then captured as a whole.
    /// </summary>
    public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m3616)) != null) return MatchRestArguments(((Compound)exp).cdr, cframe, env, globals);
      else return KStream.theEmptyStream;
    }
    public Flowable MatchRestArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      return this.BindRestSegment(exp, exp, cframe, env, globals);
    }
    public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds z13613 to a segment holding all of the form's arguments, so a form with no arguments
      // gives an empty segment rather than a failure.
      return cframe = cframe.addBinding(new Binding(Symbols.z13613, new SegmentAtom(exp, Compound.nil)));
    }
    /// <summary>
    /// Continuation entry used by flatmap. Label 0 expects state as {remaining list, Environment,
    /// Globals} and arg as a frame from MatchFunctorHead. Any other label returns null.
    /// </summary>
    public override Flowable call(int label, Object[] state, Sexp arg) {
      Flowable result = null;
      switch (label) {
        case 0: result = this.BindFourSlots((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
      }
      return result;
    }
    /// <summary>
    /// Passes z13677 to the base, stores e and g, sets type to m3838 and binds m3838 in e to this
    /// instance, so every construction also registers the instance under that name.
    /// </summary>
    public TypeRuleConstructor(Environment e, Globals g) : base(Symbols.z13677) {
      this.env = e;
      this.globals = g;
      this.type = Symbols.m3838;
      e.defineVariable(Symbols.m3838, this);
    }
  }
}
