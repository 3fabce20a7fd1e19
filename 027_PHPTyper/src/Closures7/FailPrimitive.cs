using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Object = System.Object;
namespace PHPTyper.Closures7 {
/// <summary>
/// Each instance holds one rule, fixed by closureid. The env field that apply and call use is the
/// environment to which every Build step adjoins a match frame.
/// </summary>
[System.Serializable]
public class FailPrimitive : ClosureAtom {

  /// <summary>
  /// Branch bodies for the ifinternalfunction objects created in EvalEqualSizes and EvalFirstLess.
  /// Labels 343 and 341 yield FALSE. Label 344 tests Size of Prod1 Less Size of Prod2, and 342
  /// tests the reverse. Both read Prod1 and Prod2 from env, which already has the match frame
  /// adjoined.
  /// </summary>
  public override Flowable ifmethod(int label, Environment env, Globals globals) {
    Flowable result = null;
    switch(label) {
      case 343:
        result = Globals.FALSE;
        break;
      case 344:
        result = env.lookupVariable(SymbolConstants.Less).apply(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Prod1)).crossCons(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Prod2)).crossCons((Flowable) Compound.nil)), null, globals);
        break;
      case 341:
        result = Globals.FALSE;
        break;
      case 342:
        result = env.lookupVariable(SymbolConstants.Less).apply(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Prod2)).crossCons(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Prod1)).crossCons((Flowable) Compound.nil)), null, globals);
        break;
      default:
        break;
    };
    return result;
  }

  /// <summary>
  /// Starts Plus matching from an empty frame. exp is passed twice because the prefix segment S
  /// begins at the head of the list.
  /// </summary>
  public Flowable MatchPlusArgs(Compound exp, Environment env, Globals globals) {
    Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return this.MatchPlusPrefix(exp, exp, cframe,
      env, globals
    );
  }

  public Flowable MatchPlusPrefix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // newframe keeps the frame without S, so a retry promise can bind a fresh S instead of reusing
    // the SegmentAtom that this loop mutates.
    Frame newframe = cframe;
    Flowable next = null;
    // S starts empty, with its begin and end both at exp.
    SegmentAtom newbinding = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(SymbolConstants.S, newbinding));
    // Each pass lengthens S by one: the increment advances exp and then moves the segment's end to
    // it, so S spans from iseg up to but not including exp.
    for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      exp = exp.cdr, newbinding.setEnd(exp)
    )
      if ((next = this.MatchPlusElement(
        exp, cframe,
        env, globals)) !=
          KStream.theEmptyStream) {
        // The first position whose element matches returns at once. Its matches are interleaved
        // with a promise (label 21) that resumes from exp.cdr with a new segment, so longer
        // prefixes are tried lazily. Example: for (a (P b) (P c)), with P the PlusKeyword functor,
        // the first answer has S=(a), and the promise later yields S=(a (P b)).
        return next.interleave(new GenericPromise
        (this, 21, new object[] { exp, iseg, newframe, env, globals }));
      }
    // Reached only when exp is nil, so this returns the empty stream.
    return this.MatchPlusElement(
      exp, cframe,
      env, globals);
  }

  /// <summary>
  /// Matches the current element as a Plus term. For each frame that yields, label 20 binds the
  /// remaining elements as suffix T. At nil there is no element, so there is no match.
  /// </summary>
  public Flowable MatchPlusElement(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil != exp) {
      return this.MatchPlusTerm(exp.car,
        cframe,
        env, globals
      ).flatmap(new GenericInternalFunction
      (this, 20, new object[] { exp.cdr, env, globals }));
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchPlusSuffix(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindPlusSuffix(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindPlusSuffix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // T covers every element after the matched one, up to nil.
    return cframe.addBinding(new Binding(SymbolConstants.T, new SegmentAtom(exp,
      Compound.nil)));
  }

  public Flowable MatchPlusTerm(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // A non-null result from wfeFunctorCheckExpression against PlusKeyword is what admits the
    // element; its cdr is taken as the operand list.
    if (null != (
                  exp = WfeHelper.wfeFunctorCheckExpression(exp,
      ((Sexp) SymbolConstants.PlusKeyword)))) {
      return this.MatchPlusOperands(((Compound) exp).cdr, cframe,
        env, globals
      );
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchPlusOperands(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindPlusOperands(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindPlusOperands(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // SymbolB holds all the operands of the Plus term, from the first one to nil, possibly none.
    return cframe.addBinding(new Binding(SymbolConstants.SymbolB, new SegmentAtom(exp,
      Compound.nil)));
  }

  /// <summary>
  /// Example: args (a (P b c) d) give S=(a), SymbolB=(b c) and T=(d), so SimplyFlat is applied to
  /// the argument list (a b c d).
  /// </summary>
  public Flowable BuildPlusResult(Environment env, Globals globals) {
    return env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(env.lookupVariable(SymbolConstants.SymbolB).crossAppend(env.lookupVariable(SymbolConstants.T).crossAppend((Flowable) Compound.nil))),
      null, globals
    );
  }

  /// <summary>
  /// Same scheme as the Plus rule. The prefix search retries through label 18, and label 17 binds
  /// the suffix.
  /// </summary>
  public Flowable MatchArrowArgs(Compound exp, Environment env, Globals globals) {
    Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return this.MatchArrowPrefix(exp, exp, cframe,
      env, globals
    );
  }

  /// <summary>
  /// S is the prefix before the Arrow element. The search works as in MatchPlusPrefix.
  /// </summary>
  public Flowable MatchArrowPrefix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    Frame newframe = cframe;
    Flowable next = null;
    SegmentAtom newbinding = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(SymbolConstants.S, newbinding));
    for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      exp = exp.cdr, newbinding.setEnd(exp)
    )
      if ((next = this.MatchArrowElement(
        exp, cframe,
        env, globals)) !=
          KStream.theEmptyStream) {
        return next.interleave(new GenericPromise
        (this, 18, new object[] { exp, iseg, newframe, env, globals }));
      }
    return this.MatchArrowElement(
      exp, cframe,
      env, globals);
  }

  public Flowable MatchArrowElement(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil != exp) {
      return this.MatchArrowTerm(exp.car,
        cframe,
        env, globals
      ).flatmap(new GenericInternalFunction
      (this, 17, new object[] { exp.cdr, env, globals }));
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchArrowSuffix(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindArrowSuffix(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindArrowSuffix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    return cframe.addBinding(new Binding(SymbolConstants.T, new SegmentAtom(exp,
      Compound.nil)));
  }

  public Flowable MatchArrowTerm(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // The element must pass wfeFunctorCheckExpression against Arrow before its operands are
    // examined.
    if (null != (
                  exp = WfeHelper.wfeFunctorCheckExpression(exp,
      ((Sexp) SymbolConstants.Arrow)))) {
      return this.MatchArrowOperands(((Compound) exp).cdr, cframe,
        env, globals
      );
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchArrowOperands(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // Only a term with exactly two operands matches: X gets the first operand and R the second.
    // Any other count gives no frame.
    if (exp.Length() == 2) {
      cframe = cframe.addBinding(new Binding(SymbolConstants.X, exp.car));
      exp = exp.cdr;
      cframe = cframe.addBinding(new Binding(SymbolConstants.R, exp.car));
      exp = exp.cdr;
      // The frame itself is returned as the single match result.
      return cframe;
    } else
      return KStream.theEmptyStream;
  }

  /// <summary>
  /// Example: (a (A x r) d), with A the Arrow functor, gives S=(a), X=x, R=r and T=(d). SimplyFlat
  /// gets (a r d): R is consed in place of the Arrow element, and X is dropped.
  /// </summary>
  public Flowable BuildArrowResult(Environment env, Globals globals) {
    return env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(env.lookupVariable(SymbolConstants.R).crossCons(env.lookupVariable(SymbolConstants.T).crossAppend((Flowable) Compound.nil))),
      null, globals
    );
  }

  /// <summary>
  /// Product matching binds S, then P1 and Prod1, then T, then P2 and Prod2, then W, in that order
  /// along the list.
  /// </summary>
  public Flowable MatchProductArgs(Compound exp, Environment env, Globals globals) {
    Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return this.MatchProductPrefix(exp, exp, cframe,
      env, globals
    );
  }

  /// <summary>
  /// S is the prefix before the first product. Retries go through label 15.
  /// </summary>
  public Flowable MatchProductPrefix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    Frame newframe = cframe;
    Flowable next = null;
    SegmentAtom newbinding = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(SymbolConstants.S, newbinding));
    for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      exp = exp.cdr, newbinding.setEnd(exp)
    )
      if ((next = this.MatchFirstProduct(
        exp, cframe,
        env, globals)) !=
          KStream.theEmptyStream) {
        return next.interleave(new GenericPromise
        (this, 15, new object[] { exp, iseg, newframe, env, globals }));
      }
    return this.MatchFirstProduct(
      exp, cframe,
      env, globals);
  }

  public Flowable MatchFirstProduct(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil != exp) {
      // After the first product binds, label 14 searches the rest of the list for the second
      // product.
      return this.MatchAndBindFirstProduct(exp.car,
        cframe,
        env, globals
      ).flatmap(new GenericInternalFunction
      (this, 14, new object[] { exp.cdr, env, globals }));
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchProductMiddle(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.MatchProductMiddleSegment(exp,
      exp, cframe,
      env, globals
    );
  }

  /// <summary>
  /// T is the gap between the two products. It grows like S, and label 13 restarts with a fresh T
  /// built from the frame that precedes it.
  /// </summary>
  public Flowable MatchProductMiddleSegment(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    Frame newframe = cframe;
    Flowable next = null;
    SegmentAtom newbinding = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(SymbolConstants.T, newbinding));
    for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      exp = exp.cdr, newbinding.setEnd(exp)
    )
      if ((next = this.MatchSecondProduct(
        exp, cframe,
        env, globals)) !=
          KStream.theEmptyStream) {
        return next.interleave(new GenericPromise
        (this, 13, new object[] { exp, iseg, newframe, env, globals }));
      }
    return this.MatchSecondProduct(
      exp, cframe,
      env, globals);
  }

  public Flowable MatchSecondProduct(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil != exp) {
      // Order matters here. Label 11 filters frames by the size condition before label 12 binds W
      // to the elements after the second product, so W is built only for accepted pairs.
      return this.MatchSecondProductTerm(exp.car,
        cframe,
        env, globals
      ).flatmap(new GenericInternalFunction
      (this, 11, new object[] { env, globals })).
      flatmap(new GenericInternalFunction
      (this, 12, new object[] { exp.cdr, env, globals }));
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchProductSuffix(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindProductSuffix(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindProductSuffix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // W covers everything after the second product, up to nil.
    return cframe.addBinding(new Binding(SymbolConstants.W, new SegmentAtom(exp,
      Compound.nil)));
  }

  /// <summary>
  /// Compares Size of Prod1 and Size of Prod2 with Equal, then passes each result to EvalEqualSizes
  /// via label 9.
  /// </summary>
  public Flowable CheckProductSizes(Environment env, Globals globals) {
    return env.lookupVariable(SymbolConstants.Equal).apply(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Prod1)).crossCons(MUtils.the_sexecuting(SymbolConstants.Size, env.lookupVariable(SymbolConstants.Prod2)).crossCons((Flowable) Compound.nil)),
      null, globals).
    flatmap(new GenericInternalFunction
    (this, 9, new object[] { env, globals }));
  }

  public Flowable MatchSecondProductTerm(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.MatchAndBindSecondProduct(exp,
      cframe, env,
      globals
    );
  }

  /// <summary>
  /// Equal sizes accept the pair directly. On FALSE, ExpLastArray of Prod1 chooses between branch
  /// 344 (Prod1's size Less Prod2's) and branch 343 (FALSE), and label 8 then hands the outcome to
  /// EvalFirstLess.
  /// </summary>
  public Flowable EvalEqualSizes(Sexp arg, Environment env, Globals globals) {
    // A symbolic value cannot decide whether the pair matches, so matching stops with
    // UnknownErrorException.
    if (arg.symbolicP())
      throw new UnknownErrorException("Condition not reducible to constant");
    if (arg == Globals.FALSE) {
      return MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Prod1)).flatmap(new ifinternalfunction(344, 343, this, env, globals)).
      flatmap(new GenericInternalFunction
      (this, 8, new object[] { env, globals }));
    } else
      return arg;
  }

  public Flowable EvalFirstLess(Sexp arg, Environment env,
    Globals globals
  ) {
    // Same symbolic guard as in EvalEqualSizes.
    if (arg.symbolicP())
      throw new UnknownErrorException("Condition not reducible to constant");
    // Second fallback: ExpLastArray of Prod2 chooses between branch 342 (Prod2's size Less
    // Prod1's) and branch 341 (FALSE). Label 7 then sends the result to EvalSecondLess.
    if (arg == Globals.FALSE) {
      return MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Prod2)).flatmap(new ifinternalfunction(342, 341, this, env, globals)).
      flatmap(new GenericInternalFunction
      (this, 7, new object[] { env, globals }));
    } else
      return arg;
  }

  /// <summary>
  /// Last link of the size chain. After the symbolic check the value passes through unchanged, and
  /// label 11 or 10 drops the frame if it is FALSE.
  /// </summary>
  public Flowable EvalSecondLess(Sexp arg, Environment env,
    Globals globals
  ) {
    if (arg.symbolicP())
      throw new UnknownErrorException("Condition not reducible to constant");
    if (arg == Globals.FALSE) {
      return Globals.FALSE;
    } else
      return arg;
  }

  public Flowable MatchAndBindSecondProduct(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // P2 is bound first from the factors. Label 6 then adds Prod2 as the whole term, so both are
    // in the frame for the size check.
    Flowable next = null;
    next = this.MatchSecondFactors(exp,
      cframe, env,
      globals
    );
    return next.flatmap(new GenericInternalFunction
      (this, 6, new object[] { exp, env, globals }));
  }

  public Flowable BindSecondProduct(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    cframe = cframe.addBinding(new Binding(SymbolConstants.Prod2, exp));
    return cframe;
  }

  public Flowable MatchSecondFactors(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // The second product must pass wfeFunctorCheckExpression against MultiplyKeyword. Otherwise
    // there is no match.
    if (null != (
                  exp = WfeHelper.wfeFunctorCheckExpression(exp,
      ((Sexp) SymbolConstants.MultiplyKeyword)))) {
      return this.MatchSecondFactorList(((Compound) exp).cdr, cframe,
        env, globals
      );
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchSecondFactorList(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindSecondFactors(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindSecondFactors(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // P2 holds every factor of the second product.
    return cframe.addBinding(new Binding(SymbolConstants.P2, new SegmentAtom(exp,
      Compound.nil)));
  }

  public Flowable MatchAndBindFirstProduct(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // Binds P1 from the factors, then label 5 adds Prod1 as the whole term.
    Flowable next = null;
    next = this.MatchFirstFactors(exp,
      cframe, env,
      globals
    );
    return next.flatmap(new GenericInternalFunction
      (this, 5, new object[] { exp, env, globals }));
  }

  public Flowable BindFirstProduct(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    cframe = cframe.addBinding(new Binding(SymbolConstants.Prod1, exp));
    return cframe;
  }

  public Flowable MatchFirstFactors(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // The first product must pass wfeFunctorCheckExpression against MultiplyKeyword.
    if (null != (
                  exp = WfeHelper.wfeFunctorCheckExpression(exp,
      ((Sexp) SymbolConstants.MultiplyKeyword)))) {
      return this.MatchFirstFactorList(((Compound) exp).cdr, cframe,
        env, globals
      );
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchFirstFactorList(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindFirstFactors(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindFirstFactors(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // P1 holds every factor of the first product.
    return cframe.addBinding(new Binding(SymbolConstants.P1, new SegmentAtom(exp,
      Compound.nil)));
  }

  /// <summary>
  /// Example: for (a M1 b M2 c), with M1 and M2 accepted, S=(a), T=(b) and W=(c). SimplyFlat gets
  /// a, then Prod1's Cross with Prod2 followed by Flat with no arguments, then b and c. The
  /// combined term takes M1's place, and M2 is removed.
  /// </summary>
  public Flowable BuildProductResult(Environment env, Globals globals) {
    return env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S).crossAppend(MUtils.the_sexecuting(SymbolConstants.Flat, MUtils.the_sexecuting(SymbolConstants.Cross, env.lookupVariable(SymbolConstants.Prod1)).apply(env.lookupVariable(SymbolConstants.Prod2).crossCons((Flowable) Compound.nil), null, globals)).apply((Compound) Compound.nil, null, globals).
      crossCons(env.lookupVariable(SymbolConstants.T).
      crossAppend(env.lookupVariable(SymbolConstants.W).
      crossAppend((Flowable) Compound.nil)))
      ),
      null, globals
    );
  }

  /// <summary>
  /// Same-rule matching binds R, X, S, Y and T, in that order along the list.
  /// </summary>
  public Flowable MatchSameArgs(Compound exp, Environment env, Globals globals) {
    Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    return this.MatchSamePrefix(exp, exp, cframe,
      env, globals
    );
  }

  /// <summary>
  /// R is the prefix before X. Retries go through label 3.
  /// </summary>
  public Flowable MatchSamePrefix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    Frame newframe = cframe;
    Flowable next = null;
    SegmentAtom newbinding = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(SymbolConstants.R, newbinding));
    for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      exp = exp.cdr, newbinding.setEnd(exp)
    )
      if ((next = this.MatchSameFirst(
        exp, cframe,
        env, globals)) !=
          KStream.theEmptyStream) {
        return next.interleave(new GenericPromise
        (this, 3, new object[] { exp, iseg, newframe, env, globals }));
      }
    return this.MatchSameFirst(
      exp, cframe,
      env, globals);
  }

  public Flowable MatchSameFirst(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    // X takes the current element with no shape check. The middle search then starts right after
    // it.
    if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil != exp) {
      cframe = cframe.addBinding(new Binding(SymbolConstants.X, exp.car));
      exp = exp.cdr;
    } else
      return KStream.theEmptyStream;
    return this.MatchSameMiddle(exp, exp, cframe,
      env, globals
    );
  }

  public Flowable MatchSameMiddle(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    // S is the gap between X and Y. It grows like the prefix segments, with retries through label
    // 2.
    Frame newframe = cframe;
    Flowable next = null;
    SegmentAtom newbinding = new SegmentAtom(iseg, exp);
    cframe = cframe.addBinding(new Binding(SymbolConstants.S, newbinding));
    for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      exp = exp.cdr, newbinding.setEnd(exp)
    )
      if ((next = this.MatchSameSecond(
        exp, cframe,
        env, globals)) !=
          KStream.theEmptyStream) {
        return next.interleave(new GenericPromise
        (this, 2, new object[] { exp, iseg, newframe, env, globals }));
      }
    return this.MatchSameSecond(
      exp, cframe,
      env, globals);
  }

  public Flowable MatchSameSecond(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil != exp) {
      // Y is bound first, and the IsSame filter runs before label 1 binds T, so suffixes are built
      // only for accepted pairs.
      return this.FilterSame(
        this.BindSameSecond(exp.car,
          cframe, env,
          globals
        ), env, globals).
      flatmap(new GenericInternalFunction
      (this, 1, new object[] { exp.cdr, env, globals }));
    } else
      return KStream.theEmptyStream;
  }

  public Flowable MatchSameSuffix(Compound exp, Frame cframe,
    Environment env, Globals globals
  ) {
    return this.BindSameSuffix(exp,
      exp, cframe,
      env, globals
    );
  }

  public Flowable BindSameSuffix(Compound exp, Compound iseg,
    Frame cframe,
    Environment env, Globals globals
  ) {
    return cframe.addBinding(new Binding(SymbolConstants.T, new SegmentAtom(exp,
      Compound.nil)));
  }

  /// <summary>
  /// Keeps the frame only when IsSame of X and Y in that frame is not FALSE.
  /// </summary>
  public Flowable FilterSame(Flowable matchresult,
    Environment env, Globals globals
  ) {
    if (matchresult == KStream.theEmptyStream)
      return KStream.theEmptyStream;
    else {
      Flowable result = null;
      // CheckSame reads X and Y, so the frame must be adjoined to env first.
      result = this.CheckSame(env.adjoin((Frame) ((Object)
            matchresult)), globals
      );
      if (result == KStream.theEmptyStream)
        result = KStream.theEmptyStream;
      else if (result.isSingletonStream()) {
        if (result != Globals.FALSE)
          result = matchresult;
        else
          result = KStream.theEmptyStream;
      } else
        result = result.flatmap(new GenericInternalFunction
        (this, 0, new object[] { matchresult }));
      return result;
    }
  }

  public Flowable CheckSame(Environment env, Globals globals) {
    // Sends IsSame to X with Y as the only argument.
    return MUtils.the_sexecuting(SymbolConstants.IsSame, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Y).crossCons((Flowable) Compound.nil), null, globals);
  }

  public Flowable BindSameSecond(Sexp exp, Frame cframe,
    Environment env, Globals globals
  ) {
    cframe = cframe.addBinding(new Binding(SymbolConstants.Y, exp));
    return cframe;
  }

  /// <summary>
  /// Example: (a x b y c), with IsSame accepting x and y, gives R=(a), S=(b) and T=(c). SimplyFlat
  /// gets a, the result of Add on x with y, then b and c. The merged value takes x's place, and y
  /// is removed.
  /// </summary>
  public Flowable BuildSameResult(Environment env, Globals globals) {
    return env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.R).crossAppend(MUtils.the_sexecuting(SymbolConstants.Add, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Y).crossCons((Flowable) Compound.nil), null,
        globals).
      crossCons(env.lookupVariable(SymbolConstants.S).
      crossAppend(env.lookupVariable(SymbolConstants.T).
      crossAppend((Flowable) Compound.nil)))
      ),
      null, globals
    );
  }

  /// <summary>
  /// Resumes a queued step. Each label is the number given to a GenericInternalFunction or
  /// GenericPromise in this class, state holds that object's array in the same order, and arg is
  /// the value the stream produced. Promise labels 2, 3, 13, 15, 18 and 21 move state[0] one
  /// element on, so a longer segment is tried.
  /// </summary>
  public override Flowable call(int label, object[] state, Sexp arg) {
    Flowable result = null;
    switch(label) {
      case 0:
        // Label 0 comes from FilterSame when IsSame gave several values. It keeps the frame in
        // state[0] for each non-FALSE value.
        if (arg != Globals.FALSE)
          result = (Flowable) state[0];
        else
          return KStream.theEmptyStream;
        break;
      case 1:
        result = this.MatchSameSuffix((Compound) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 2:
        result = this.MatchSameMiddle(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 3:
        result = this.MatchSamePrefix(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 4:
        // The Build labels take the frame from arg's head, adjoin it to the closure env, and
        // overwrite the shared static field before building from it.
        InternalFunction.addjoinresult = env.adjoin((Frame) ((Object) arg.getHead()));
        result = this.BuildSameResult(InternalFunction.addjoinresult, (Globals) state[0]);
        break;
      case 5:
        result = this.BindFirstProduct((Sexp) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 6:
        result = this.BindSecondProduct((Sexp) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 7:
        result = this.EvalSecondLess(arg, (Environment) state[0], (Globals) state[1]);
        break;
      case 8:
        result = this.EvalFirstLess(arg, (Environment) state[0], (Globals) state[1]);
        break;
      case 9:
        result = this.EvalEqualSizes(arg, (Environment) state[0], (Globals) state[1]);
        break;
      case 10:
        // Label 10 plays the same role for the product size test, keeping the frame in state[0].
        if (arg != Globals.FALSE)
          result = (Flowable) state[0];
        else
          return KStream.theEmptyStream;
        break;
      case 11:
        Flowable check = null;
        // Label 11 checks product sizes in the environment extended by the candidate frame in arg.
        check = this.CheckProductSizes(((Environment) state[0]).adjoin((Frame) ((Object) arg)), (Globals) state[1]);
        if (check == KStream.theEmptyStream)
          result = KStream.theEmptyStream;
        else if (check.isSingletonStream()) {
          // Accepted frames pass on unchanged to label 12, which binds W.
          if (check != Globals.FALSE)
            return arg;
          result = KStream.theEmptyStream;
        } else
          return check.flatmap(new GenericInternalFunction
          (this, 10, new object[] { arg }));
        break;
      case 12:
        result = this.MatchProductSuffix((Compound) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 13:
        result = this.MatchProductMiddleSegment(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 14:
        result = this.MatchProductMiddle((Compound) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 15:
        result = this.MatchProductPrefix(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 16:
        InternalFunction.addjoinresult = env.adjoin((Frame) ((Object) arg.getHead()));
        result = this.BuildProductResult(InternalFunction.addjoinresult, (Globals) state[0]);
        break;
      case 17:
        result = this.MatchArrowSuffix((Compound) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 18:
        result = this.MatchArrowPrefix(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 19:
        InternalFunction.addjoinresult = env.adjoin((Frame) ((Object) arg.getHead()));
        result = this.BuildArrowResult(InternalFunction.addjoinresult, (Globals) state[0]);
        break;
      case 20:
        result = this.MatchPlusSuffix((Compound) state[0], (Frame) ((Object) arg), (Environment) state[1], (Globals) state[2]);
        break;
      case 21:
        result = this.MatchPlusPrefix(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
        break;
      case 22:
        InternalFunction.addjoinresult = env.adjoin((Frame) ((Object) arg.getHead()));
        result = this.BuildPlusResult(InternalFunction.addjoinresult, (Globals) state[0]);
        break;
    };
    return result;
  }
  /// <summary>
  /// Selects the rule that apply runs: 0 Same, 1 Product, 2 Arrow, 3 Plus.
  /// </summary>
  private int closureid = 0;
  public FailPrimitive(int cid, Environment env, Globals globals
  ) :
    base(env) {
    closureid = cid;
  }

  /// <summary>
  /// Matches args with the selected rule. The exp argument sets the mode: the exact CallXOperator
  /// object rewrites every match and returns them as a stream, while any other exp builds only from
  /// the first frame.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable result = null, checked_args = null;
    switch(closureid) {
      case 3:
        checked_args = this.MatchPlusArgs(args,
          env, globals
        );
        if (checked_args != KStream.theEmptyStream) {
          // Reference comparison, so only the CallXOperator object itself selects the stream mode.
          if ((object) exp != (object) SymbolConstants.CallXOperator) {
            result = this.BuildPlusResult(env.adjoin((Frame) ((Object)
                  checked_args.getHead())),
              globals
            );
          } else {
            result = checked_args.flatmap(new GenericInternalFunction
            (this, 22,
              new object[] { globals }
            ));
          }
        }
        break;
      case 2:
        checked_args = this.MatchArrowArgs(args,
          env, globals
        );
        if (checked_args != KStream.theEmptyStream) {
          if ((object) exp != (object) SymbolConstants.CallXOperator) {
            result = this.BuildArrowResult(env.adjoin((Frame) ((Object)
                  checked_args.getHead())),
              globals
            );
          } else {
            result = checked_args.flatmap(new GenericInternalFunction
            (this, 19,
              new object[] { globals }
            ));
          }
        }
        break;
      case 1:
        checked_args = this.MatchProductArgs(args,
          env, globals
        );
        if (checked_args != KStream.theEmptyStream) {
          if ((object) exp != (object) SymbolConstants.CallXOperator) {
            result = this.BuildProductResult(env.adjoin((Frame) ((Object)
                  checked_args.getHead())),
              globals
            );
          } else {
            result = checked_args.flatmap(new GenericInternalFunction
            (this, 16,
              new object[] { globals }
            ));
          }
        }
        break;
      case 0:
        checked_args = this.MatchSameArgs(args,
          env, globals
        );
        if (checked_args != KStream.theEmptyStream) {
          if ((object) exp != (object) SymbolConstants.CallXOperator) {
            result = this.BuildSameResult(env.adjoin((Frame) ((Object)
                  checked_args.getHead())),
              globals
            );
          } else {
            result = checked_args.flatmap(new GenericInternalFunction
            (this, 4,
              new object[] { globals }
            ));
          }
        }
        break;
    };
    // When there is no match, CallXOperator gives an empty stream, a SymbolAtom exp is returned
    // unchanged, and any other exp raises OutOfTheLanguageException.
    if (checked_args == KStream.theEmptyStream) {
      if ((object) exp == (object) SymbolConstants.CallXOperator) {
        result = KStream.theEmptyStream;
      } else if (exp is SymbolAtom) {
        result = exp;
      } else
        throw new OutOfTheLanguageException(exp);
    }
    return result;
  }
}
}
