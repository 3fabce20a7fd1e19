/*
 * Runs a rule as a closure whose closureid picks one of four bodies in apply. Id 0 matches one
 * typed argument and runs Transform, id 1 takes no arguments and runs CreateDefault, id 2 takes
 * one argument and runs DefineFromCondition, and id 3 takes no arguments and runs
 * EvaluateCondition. The bodies pass values to each other through Environment variables, defining
 * or assigning them in a fixed order and forcing each lazy stream with forceAllSolutions so later
 * steps see the new values. Conditional steps are chained with ifinternalfunction, whose labels
 * are dispatched back into ifmethod. GenericInternalFunction and GenericPromise continuations come
 * back through call with their captured state arrays, while the Match and Bind methods return
 * either a Frame of bindings or KStream.theEmptyStream on failure.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq {
  [System.Serializable]
  public class RuleClosure : ClosureAtom {
    /// <summary>
    /// Compound.nil viewed as a Flowable, used as the terminator when argument lists are built with
    /// crossCons.
    /// </summary>
    private static Flowable Nil {
      get { return (Flowable)Compound.nil; }
    }

    /// <summary>
    /// The same Compound.nil object typed as Compound, for places that need a list, such as apply
    /// with no arguments or the tail of a new Compound.
    /// </summary>
    private static Compound NilList {
      get { return (Compound)Compound.nil; }
    }

    /// <summary>
    /// Holds the branch bodies for the ifinternalfunction nodes built in this class. Each
    /// ifinternalfunction names two labels, one for each outcome of the value it receives, and the
    /// chosen label runs here with the same env. A label not listed leaves result null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) {
      Flowable result = null;
      switch (label) {
        case 1195:
          result = env.lookupVariable(Symbols.z112511);
          break;
        case 1196:
          // Calls z112341 on z112515 and passes the result through ContinueOnCondition
          // (continuation 4). It then branches again between 1194 and 1193 on what that yields.
          result = env.lookupVariable(Symbols.z112341).apply(env.lookupVariable(Symbols.z112515).crossCons(Nil), (Flowable)null, globals)
            .flatmap(new GenericInternalFunction(this, 4, new object[] { env, globals }))
            .flatmap(new ifinternalfunction(1194, 1193, this, env, globals));
          break;
        case 1193:
          result = Compound.nil;
          break;
        case 1194:
          // Applies z112369 to a two-element list: m12370 of z112397 and m12370 of z112333.
          result = env.lookupVariable(Symbols.z112369).apply(
            env.lookupVariable(Symbols.m12370).apply(env.lookupVariable(Symbols.z112397).crossCons(Nil), (Flowable)null, globals)
              .crossCons(env.lookupVariable(Symbols.m12370).apply(env.lookupVariable(Symbols.z112333).crossCons(Nil), (Flowable)null, globals).crossAppend(Nil)),
            (Flowable)null, globals);
          break;
        case 1191:
          result = Globals.TRUE;
          break;
        case 1192:
          result = RewriteTarget(env, globals);
          break;
        case 1189:
          // Alternative to AppendCallArguments: m12488 becomes z112467 wrapped around the z112489
          // call built from z112393, the m12490 value reached through z112457's m12460, and
          // m12360, with no m12492 step.
          result = env.setVariable(Symbols.m12488, env.lookupVariable(Symbols.z112467).apply(
            env.lookupVariable(Symbols.z112489).apply(
              env.lookupVariable(Symbols.z112393).crossCons(
                MUtils.theexecuting(new Compound((Sexp)Symbols.m12460, new Compound((Sexp)Symbols.m12490, NilList)), env.lookupVariable(Symbols.z112457))
                  .crossCons(env.lookupVariable(Symbols.m12360).crossCons(Nil))),
              (Flowable)null, globals).crossAppend(Nil),
            (Flowable)null, globals));
          break;
        case 1190:
          result = AppendCallArguments(env, globals);
          break;
        case 1187:
          result = Globals.FALSE;
          break;
        case 1188:
          // Reads z112457 through the member path m12460 then z112493, and maps that value to one
          // of the two booleans via labels 1184 and 1183.
          result = MUtils.theexecuting(new Compound((Sexp)Symbols.m12460, new Compound((Sexp)Symbols.z112493, NilList)), env.lookupVariable(Symbols.z112457))
            .flatmap(new ifinternalfunction(1184, 1183, this, env, globals));
          break;
        case 1185:
          result = Globals.TRUE;
          break;
        case 1186:
          result = Globals.FALSE;
          break;
        case 1183:
          result = Globals.TRUE;
          break;
        case 1184:
          result = Globals.FALSE;
          break;
        case 1181:
          // Tests whether m12350 has the m12440 form. Labels 1176 and 1175 then either replace
          // m12350 through its z112433 member or just give TRUE.
          result = HasResultForm(env, globals).flatmap(new ifinternalfunction(1176, 1175, this, env, globals));
          break;
        case 1182:
          // Assigns m12350 a z112441 form built from m12432 and the result of calling m12442 with
          // no arguments.
          result = env.setVariable(Symbols.m12350, env.lookupVariable(Symbols.z112441).apply(
            env.lookupVariable(Symbols.m12432).crossCons(env.lookupVariable(Symbols.m12442).apply(NilList, (Flowable)null, globals).crossCons(Nil)),
            (Flowable)null, globals));
          break;
        case 1179:
          result = Globals.FALSE;
          break;
        case 1180:
          result = HasTypedHead(env, globals);
          break;
        case 1177:
          result = Globals.TRUE;
          break;
        case 1178:
          result = Globals.FALSE;
          break;
        case 1175:
          result = Globals.TRUE;
          break;
        case 1176:
          result = env.setVariable(Symbols.m12350, MUtils.the_sexecuting(Symbols.z112433, env.lookupVariable(Symbols.m12350)).apply(NilList, (Flowable)null, globals));
          break;
      }
      return result;
    }

    /// <summary>
    /// Pattern for closureid 2, which succeeds only on a one-element list. For example, (x) yields
    /// a frame binding z112373 to x, while () or (x y) yield theEmptyStream, which sends apply down
    /// its fallback path.
    /// </summary>
    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
      Frame frame = PairFrame.nil;
      if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) {
        frame = frame.addBinding(new Binding(Symbols.z112373, (Flowable)exp.car));
        return frame;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Body for closureid 2. It builds a fresh RuleClosure with id 3 over the current env, which
    /// already holds the z112373 binding, and runs it with no arguments, so z112507 receives
    /// whatever EvaluateCondition returns.
    /// </summary>
    public Flowable DefineFromCondition(Environment env, Globals globals) {
      ((Sexp)env.defineVariable(Symbols.z112507, new RuleClosure(3, env, globals).apply(NilList, (Flowable)null, globals))).forceAllSolutions();
      return env.lookupVariable(Symbols.z112507);
    }

    /// <summary>
    /// Body for closureid 3. z112511 is defined from m12512 applied to z112397 before z112341 is
    /// called on it, and the result branches through labels 1196 and 1195; label 1195 hands back
    /// z112511 itself.
    /// </summary>
    public Flowable EvaluateCondition(Environment env, Globals globals) {
      ((Sexp)env.defineVariable(Symbols.z112511, env.lookupVariable(Symbols.m12512).apply(env.lookupVariable(Symbols.z112397).crossCons(Nil), (Flowable)null, globals))).forceAllSolutions();
      return env.lookupVariable(Symbols.z112341).apply(env.lookupVariable(Symbols.z112511).crossCons(Nil), (Flowable)null, globals)
        .flatmap(new ifinternalfunction(1196, 1195, this, env, globals));
    }

    /// <summary>
    /// Continuation 4. A symbolic value cannot be branched on, so it raises UnknownErrorException.
    /// On FALSE it calls m12494 on z112515 and m12516 and passes that result to CheckCondition; any
    /// other value flows through unchanged.
    /// </summary>
    public Flowable ContinueOnCondition(Sexp arg, Environment env, Globals globals) {
      if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
      if (ReferenceEquals(arg, Globals.FALSE)) {
        return env.lookupVariable(Symbols.m12494).apply(env.lookupVariable(Symbols.z112515).crossCons(env.lookupVariable(Symbols.m12516).crossCons(Nil)), (Flowable)null, globals)
          .flatmap(new GenericInternalFunction(this, 3, new object[] { env, globals }));
      }
      return arg;
    }

    /// <summary>
    /// Continuation 3, with the same symbolic guard as ContinueOnCondition. Both non-throwing paths
    /// return the very object arg, since FALSE is compared by reference.
    /// </summary>
    public Flowable CheckCondition(Sexp arg, Environment env, Globals globals) {
      if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
      if (ReferenceEquals(arg, Globals.FALSE)) return Globals.FALSE;
      return arg;
    }

    /// <summary>
    /// Body for closureid 1. z112507 is defined as z112407, then its m12408 member is called with
    /// z112409 and forced, so that call finishes before z112507 is returned.
    /// </summary>
    public Flowable CreateDefault(Environment env, Globals globals) {
      ((Sexp)env.defineVariable(Symbols.z112507, env.lookupVariable(Symbols.z112407))).forceAllSolutions();
      MUtils.the_sexecuting(Symbols.m12408, env.lookupVariable(Symbols.z112507)).apply(env.lookupVariable(Symbols.z112409).crossCons(Nil), (Flowable)null, globals).forceAllSolutions();
      return env.lookupVariable(Symbols.z112507);
    }

    /// <summary>
    /// Pattern for closureid 0: exactly one argument, which must also satisfy AMHelper.isType for
    /// m12364 before it is bound to m12360. A one-element list whose item fails the type test also
    /// gives theEmptyStream.
    /// </summary>
    public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) {
      Frame frame = PairFrame.nil;
      if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) {
        if (!AMHelper.isType(Symbols.m12364, exp.car, env, globals)) return KStream.theEmptyStream;
        frame = frame.addBinding(new Binding(Symbols.m12360, (Flowable)exp.car));
        return frame;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Body for closureid 0, whose steps must stay in order. z112425 and m12432 are defined, m12350
    /// starts as m12432, the condition chain may rewrite m12350, and the final branch may run
    /// RewriteTarget. The value returned is whatever m12350 holds at the end.
    /// </summary>
    public Flowable Transform(Environment env, Globals globals) {
      ((Sexp)env.defineVariable(Symbols.z112425, UnwrapTarget(env, globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.m12432, env.lookupVariable(Symbols.z112359).apply(
        env.lookupVariable(Symbols.z112425).crossCons(env.lookupVariable(Symbols.m12360).crossCons(Nil)),
        (Flowable)null, globals))).forceAllSolutions();
      // setVariable assigns rather than defines, so m12350 is updated where it is already bound.
      // Each forceAllSolutions runs the lazy stream now, so the next statement sees the written
      // value.
      env.setVariable(Symbols.m12350, env.lookupVariable(Symbols.m12432)).forceAllSolutions();
      // Three chained branches on HasCallForm. Labels 1178 and 1177 give FALSE or TRUE; then 1180
      // and 1179 either test HasTypedHead or give FALSE; then 1182 and 1181 either wrap m12350 in
      // a z112441 form or run HasResultForm with its own branch.
      HasCallForm(env, globals)
        .flatmap(new ifinternalfunction(1178, 1177, this, env, globals))
        .flatmap(new ifinternalfunction(1180, 1179, this, env, globals))
        .flatmap(new ifinternalfunction(1182, 1181, this, env, globals))
        .forceAllSolutions();
      // Calls z112501 on z112495 of z112393 and the constant m12502. The outcome selects
      // RewriteTarget (1192) or plain TRUE (1191).
      env.lookupVariable(Symbols.z112501).apply(
        env.lookupVariable(Symbols.z112495).apply(env.lookupVariable(Symbols.z112393).crossCons(Nil), (Flowable)null, globals)
          .crossCons(((Sexp)Constants.m12502).crossCons(Nil)),
        (Flowable)null, globals)
        .flatmap(new ifinternalfunction(1192, 1191, this, env, globals))
        .forceAllSolutions();
      return env.lookupVariable(Symbols.m12350);
    }

    /// <summary>
    /// Builds z112453 in three forced steps: z112387's z112351 member, then m12454 over z112425 and
    /// z112387's z112455, then an m12408 call with m12456. It then derives z112457 from z112453
    /// with m12360 and assembles m12488. Each define or set is forced in place because the next
    /// line reads the variable just written.
    /// </summary>
    public Flowable RewriteTarget(Environment env, Globals globals) {
      ((Sexp)env.defineVariable(Symbols.z112453, MUtils.the_sexecuting(Symbols.z112351, env.lookupVariable(Symbols.z112387)).apply(NilList, (Flowable)null, globals))).forceAllSolutions();
      env.setVariable(Symbols.z112453, env.lookupVariable(Symbols.m12454).apply(
        env.lookupVariable(Symbols.z112425).crossCons(MUtils.the_sexecuting(Symbols.z112455, env.lookupVariable(Symbols.z112387)).crossCons(Nil)),
        (Flowable)null, globals)).forceAllSolutions();
      MUtils.the_sexecuting(Symbols.m12408, env.lookupVariable(Symbols.z112453)).apply(((Sexp)Symbols.m12456).crossCons(Nil), (Flowable)null, globals).forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.z112457, MUtils.the_sexecuting(Symbols.z112355, env.lookupVariable(Symbols.z112453)).apply(env.lookupVariable(Symbols.m12360).crossCons(Nil), (Flowable)null, globals))).forceAllSolutions();
      // MatchEntry runs only for its effect through z112457; its returned stream is forced and
      // discarded.
      MatchEntry(env, globals).forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.m12488, Nil)).forceAllSolutions();
      // m12488 starts as nil just above and may be replaced in this chain. m12494 of the two
      // z112495 values picks 1186 or 1185, then 1188 (a further test through z112493) or 1187,
      // then AppendCallArguments (1190) or the simpler assignment in 1189.
      env.lookupVariable(Symbols.m12494).apply(
        env.lookupVariable(Symbols.z112495).apply(env.lookupVariable(Symbols.z112393).crossCons(Nil), (Flowable)null, globals)
          .crossCons(env.lookupVariable(Symbols.z112495).apply(
            MUtils.theexecuting(new Compound((Sexp)Symbols.m12460, new Compound((Sexp)Symbols.m12490, NilList)), env.lookupVariable(Symbols.z112457)).crossCons(Nil),
            (Flowable)null, globals).crossCons(Nil)),
        (Flowable)null, globals)
        .flatmap(new ifinternalfunction(1186, 1185, this, env, globals))
        .flatmap(new ifinternalfunction(1188, 1187, this, env, globals))
        .flatmap(new ifinternalfunction(1190, 1189, this, env, globals))
        .forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.m12496, env.lookupVariable(Symbols.z112497).apply(
        env.lookupVariable(Symbols.m12488).crossCons(env.lookupVariable(Symbols.m12440).apply(env.lookupVariable(Symbols.m12498).crossCons(Nil), (Flowable)null, globals).crossCons(Nil)),
        (Flowable)null, globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(Symbols.z112499, MUtils.the_sexecuting(Symbols.m12500, env.lookupVariable(Symbols.z112457)).apply(env.lookupVariable(Symbols.m12496).crossCons(Nil), (Flowable)null, globals))).forceAllSolutions();
      // The result is z112457's z112487 member applied to the m12460 member of z112499.
      return MUtils.the_sexecuting(Symbols.z112487, env.lookupVariable(Symbols.z112457)).apply(
        MUtils.the_sexecuting(Symbols.m12460, env.lookupVariable(Symbols.z112499)).crossCons(Nil),
        (Flowable)null, globals);
    }

    /// <summary>
    /// Makes two forced assignments. First m12488 becomes the z112489 call over z112393, the m12490
    /// value reached through z112457's m12460, and m12360. That value is then passed with the same
    /// m12490 value into m12492, and the result is wrapped by z112467.
    /// </summary>
    public Flowable AppendCallArguments(Environment env, Globals globals) {
      env.setVariable(Symbols.m12488, env.lookupVariable(Symbols.z112489).apply(
        env.lookupVariable(Symbols.z112393).crossCons(
          MUtils.theexecuting(new Compound((Sexp)Symbols.m12460, new Compound((Sexp)Symbols.m12490, NilList)), env.lookupVariable(Symbols.z112457))
            .crossCons(env.lookupVariable(Symbols.m12360).crossCons(Nil))),
        (Flowable)null, globals)).forceAllSolutions();
      return env.setVariable(Symbols.m12488, env.lookupVariable(Symbols.z112467).apply(
        env.lookupVariable(Symbols.m12492).apply(
          env.lookupVariable(Symbols.m12488).crossCons(
            MUtils.theexecuting(new Compound((Sexp)Symbols.m12460, new Compound((Sexp)Symbols.m12490, NilList)), env.lookupVariable(Symbols.z112457)).crossCons(Nil)),
          (Flowable)null, globals).crossAppend(Nil),
        (Flowable)null, globals));
    }

    /// <summary>
    /// Matches the first solution of z112457's m12460 member against an m12486 form containing an
    /// element with functor z112467. Only the first match is used: its frame is adjoined so m12468
    /// names the found element, which is passed to z112457's z112487 member. Without a match the
    /// result is nil and nothing is called.
    /// </summary>
    public Flowable MatchEntry(Environment env, Globals globals) {
      Sexp head = MUtils.the_sexecuting(Symbols.m12460, env.lookupVariable(Symbols.z112457)).getHead();
      Flowable match = MatchEntryFunctor(head, PairFrame.nil, env, globals);
      if (!ReferenceEquals(match, KStream.theEmptyStream)) {
        env = env.adjoin((Frame)(object)match.getHead());
        return MUtils.the_sexecuting(Symbols.z112487, env.lookupVariable(Symbols.z112457)).apply(env.lookupVariable(Symbols.m12468).crossCons(Nil), (Flowable)null, globals);
      }
      return Compound.nil;
    }

    /// <summary>
    /// wfeFunctorCheckExpression gives null when exp fails the check against m12486; otherwise
    /// matching continues on the argument list after the functor.
    /// </summary>
    public Flowable MatchEntryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m12486);
      if (ReferenceEquals(exp, null)) return KStream.theEmptyStream;
      return MatchEntryArguments(((Compound)(object)exp).cdr, cframe, env, globals);
    }

    public Flowable MatchEntryArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      return MatchEntrySegment(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Searches for an element that matches after a prefix segment running from iseg to exp, bound
    /// as z112437. For example, with arguments (a b c) where only b has functor z112467, a fails;
    /// then, with prefix (a), b matches, binding z112437=(a), m12468=b, m12464 to b's arguments and
    /// m12474=(c). A promise (call label 2) resumes from (c) for further solutions.
    /// </summary>
    public Flowable MatchEntrySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      Frame initialFrame = cframe;
      SegmentAtom segment = new SegmentAtom(iseg, exp);
      // The same SegmentAtom object sits in cframe, so setEnd in the loop header changes what
      // z112437 is bound to for later attempts.
      cframe = cframe.addBinding(new Binding(Symbols.z112437, (Flowable)segment));
      for (; !ReferenceEquals(exp, Compound.nil); exp = exp.cdr, segment.setEnd(exp)) {
        Flowable match = MatchArgumentList(exp, cframe, env, globals);
        if (!ReferenceEquals(match, KStream.theEmptyStream))
          return match.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, initialFrame, env, globals }));
      }
      // Here exp is nil, so MatchArgumentList returns theEmptyStream, meaning no element matched.
      return MatchArgumentList(exp, cframe, env, globals);
    }

    /// <summary>
    /// Matches one element, then continuation 1 binds the remaining tail. An empty list cannot
    /// match.
    /// </summary>
    public Flowable MatchArgumentList(Compound exp, Frame cframe, Environment env, Globals globals) {
      if (ReferenceEquals(exp, Compound.nil)) return KStream.theEmptyStream;
      return MatchArgument(exp.car, cframe, env, globals)
        .flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
    }

    public Flowable BindRestArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindRestSegment(exp, exp, cframe, env, globals);
    }

    public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds m12474 to everything from exp to the end of the list.
      return cframe.addBinding(new Binding(Symbols.m12474, (Flowable)new SegmentAtom(exp, NilList)));
    }

    /// <summary>
    /// Continuation 0 runs on each frame that MatchArgumentFunctor produces and adds m12468, bound
    /// to the whole element.
    /// </summary>
    public Flowable MatchArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return MatchArgumentFunctor(exp, cframe, env, globals)
        .flatmap(new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
    }

    public Flowable BindArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return cframe.addBinding(new Binding(Symbols.m12468, (Flowable)exp));
    }

    /// <summary>
    /// Succeeds when exp passes the functor check with z112467. Its arguments, whatever their
    /// count, are bound to m12464.
    /// </summary>
    public Flowable MatchArgumentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.z112467);
      if (ReferenceEquals(exp, null)) return KStream.theEmptyStream;
      return MatchArgumentContents(((Compound)(object)exp).cdr, cframe, env, globals);
    }

    public Flowable MatchArgumentContents(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindArgumentContents(exp, exp, cframe, env, globals);
    }

    public Flowable BindArgumentContents(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      return cframe.addBinding(new Binding(Symbols.m12464, (Flowable)new SegmentAtom(exp, NilList)));
    }

    /// <summary>
    /// Only the first solution of m12432 is tested. The result is TRUE when it has the z112441 form
    /// with any number of arguments, else FALSE.
    /// </summary>
    public Flowable HasCallForm(Environment env, Globals globals) {
      Sexp head = env.lookupVariable(Symbols.m12432).getHead();
      if (!ReferenceEquals(MatchCallForm(head, PairFrame.nil, env, globals), KStream.theEmptyStream)) return Globals.TRUE;
      return Globals.FALSE;
    }

    public Flowable MatchCallForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
      exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.z112441);
      if (ReferenceEquals(exp, null)) return KStream.theEmptyStream;
      return MatchCallContents(((Compound)(object)exp).cdr, cframe, env, globals);
    }

    public Flowable MatchCallContents(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindCallContents(exp, exp, cframe, env, globals);
    }

    public Flowable BindCallContents(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      return cframe.addBinding(new Binding(Symbols.z112437, (Flowable)new SegmentAtom(exp, NilList)));
    }

    /// <summary>
    /// Gives TRUE when the head of m12432 satisfies AMHelper.isType for z112445. MatchHeadType
    /// binds nothing and returns the incoming frame on success.
    /// </summary>
    public Flowable HasTypedHead(Environment env, Globals globals) {
      Sexp head = env.lookupVariable(Symbols.m12432).getHead();
      if (!ReferenceEquals(MatchHeadType(head, PairFrame.nil, env, globals), KStream.theEmptyStream)) return Globals.TRUE;
      return Globals.FALSE;
    }

    public Flowable MatchHeadType(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!AMHelper.isType(Symbols.z112445, expr, env, globals)) return KStream.theEmptyStream;
      return cframe;
    }

    /// <summary>
    /// Same check as HasCallForm, but on m12350 and functor m12440.
    /// </summary>
    public Flowable HasResultForm(Environment env, Globals globals) {
      Sexp head = env.lookupVariable(Symbols.m12350).getHead();
      if (!ReferenceEquals(MatchResultForm(head, PairFrame.nil, env, globals), KStream.theEmptyStream)) return Globals.TRUE;
      return Globals.FALSE;
    }

    public Flowable MatchResultForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
      exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m12440);
      if (ReferenceEquals(exp, null)) return KStream.theEmptyStream;
      return MatchResultContents(((Compound)(object)exp).cdr, cframe, env, globals);
    }

    public Flowable MatchResultContents(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindResultContents(exp, exp, cframe, env, globals);
    }

    public Flowable BindResultContents(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      return cframe.addBinding(new Binding(Symbols.z112437, (Flowable)new SegmentAtom(exp, NilList)));
    }

    /// <summary>
    /// If the head of z112387 is an m12386 form with exactly one argument, that argument is bound
    /// to m12428 and z112431 is applied to it. Otherwise z112387 is returned as it is; an m12386
    /// form with two arguments, for example, falls through unchanged.
    /// </summary>
    public Flowable UnwrapTarget(Environment env, Globals globals) {
      Sexp head = env.lookupVariable(Symbols.z112387).getHead();
      Flowable match = MatchWrappedTarget(head, PairFrame.nil, env, globals);
      if (!ReferenceEquals(match, KStream.theEmptyStream)) {
        env = env.adjoin((Frame)(object)match.getHead());
        return env.lookupVariable(Symbols.z112431).apply(env.lookupVariable(Symbols.m12428).crossCons(Nil), (Flowable)null, globals);
      }
      // The fallback adjoins an empty frame that adds no bindings, so the lookup below sees the
      // same z112387.
      match = PairFrame.nil;
      env = env.adjoin((Frame)(object)match.getHead());
      return env.lookupVariable(Symbols.z112387);
    }

    public Flowable MatchWrappedTarget(Sexp exp, Frame cframe, Environment env, Globals globals) {
      exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m12386);
      if (ReferenceEquals(exp, null)) return KStream.theEmptyStream;
      return BindWrappedTarget(((Compound)(object)exp).cdr, cframe, env, globals);
    }

    public Flowable BindWrappedTarget(Compound exp, Frame cframe, Environment env, Globals globals) {
      if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil)) {
        cframe = cframe.addBinding(new Binding(Symbols.m12428, (Flowable)exp.car));
        return cframe;
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Dispatches the continuations built in this class. state is the array captured at creation,
    /// and arg is the incoming value, a Frame for labels 0 and 1. Label 2 ignores arg and resumes
    /// MatchEntrySegment one position past the matched element, with the frame from before that
    /// attempt.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
      Flowable result = null;
      switch (label) {
        case 0:
          result = BindArgument((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
          break;
        case 1:
          result = BindRestArguments((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
          break;
        case 2:
          result = MatchEntrySegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
          break;
        case 3:
          result = CheckCondition(arg, (Environment)state[0], (Globals)state[1]);
          break;
        case 4:
          result = ContinueOnCondition(arg, (Environment)state[0], (Globals)state[1]);
          break;
      }
      return result;
    }

    /// <summary>
    /// Set by the constructor and not changed afterward; it selects the body that apply runs.
    /// </summary>
    private int closureid = 0;

    /// <summary>
    /// env goes to the base ClosureAtom and is adjoined in apply; globals is not stored.
    /// </summary>
    public RuleClosure(int cid, Environment env, Globals globals) : base(env) {
      closureid = cid;
    }

    /// <summary>
    /// Matches args against the pattern for closureid, adjoins the first matching frame onto the
    /// captured env and runs the body. On failure, exp decides the result: the m12520 symbol yields
    /// theEmptyStream, any other SymbolAtom is returned as is, and anything else throws
    /// OutOfTheLanguageException. An id outside 0 to 3 leaves match null, so apply returns null.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      Flowable result = null;
      Flowable match = null;
      switch (closureid) {
        case 3:
          // Ids 3 and 1 accept only an empty argument list; any argument makes the match fail.
          if (ReferenceEquals(args, Compound.nil)) {
            match = PairFrame.nil;
            result = EvaluateCondition(env.adjoin((Frame)(object)match.getHead()), globals);
          } else match = KStream.theEmptyStream;
          break;
        case 2:
          match = MatchSingleArgument(args, env, globals);
          if (!ReferenceEquals(match, KStream.theEmptyStream)) result = DefineFromCondition(env.adjoin((Frame)(object)match.getHead()), globals);
          break;
        case 1:
          if (ReferenceEquals(args, Compound.nil)) {
            match = PairFrame.nil;
            result = CreateDefault(env.adjoin((Frame)(object)match.getHead()), globals);
          } else match = KStream.theEmptyStream;
          break;
        case 0:
          match = MatchTypedArgument(args, env, globals);
          if (!ReferenceEquals(match, KStream.theEmptyStream)) result = Transform(env.adjoin((Frame)(object)match.getHead()), globals);
          break;
      }
      if (ReferenceEquals(match, KStream.theEmptyStream)) {
        if (ReferenceEquals(exp, Symbols.m12520)) result = KStream.theEmptyStream;
        else if (exp is SymbolAtom) result = exp;
        else throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
  }
}
