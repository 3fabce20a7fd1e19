/*
 * Implements four pattern-matching rule bodies in one closure class, chosen by the closure id
 * given at construction. apply matches its argument list against the selected rule's pattern to
 * get binding frames. It adjoins the first frame to the captured environment, or every frame
 * through flatmap when exp is the z12789 symbol, and runs that rule's body, which looks up and
 * calls procedures bound in that environment. Lazy steps are built as GenericPromise or
 * GenericInternalFunction objects that carry a label and a state array; the runtime later calls
 * back into call, which dispatches on the label. When nothing matches, apply returns an empty
 * stream or the symbol passed as exp, or throws.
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

namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class TypeRuleClosure4 : ClosureAtom
    {
        /// <summary>
        /// Each GenericPromise or GenericInternalFunction built here stores one of these labels
        /// with a state array, and call reads that array back in a fixed layout per label.
        /// </summary>
        private const int ForwardLabel = 0;
        private const int BindLabel = 1;
        private const int DefineResultLabel = 2;
        private const int FilterLabel = 3;
        private const int ExecuteLabel = 4;

        /// <summary>
        /// Selects the rule apply runs: 0 and 1 take a typed single argument, 2 takes a z12617 or
        /// z12621 functor form, and 3 takes anything but a one-argument z12627 form, guarded by
        /// z12713.
        /// </summary>
        private int closureId = 0;

        public TypeRuleClosure4(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureId = cid;
        }

        /// <summary>
        /// Rule 3's match accepts only a one-element argument list: (x) goes on, while () or (x y)
        /// give the empty stream. The frame built from x then passes through the guard in
        /// ContinueMatch.
        /// </summary>
        public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return ContinueMatch(MatchAndBindFirst(exp.car, frame, env, globals), env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// An empty match stays empty; otherwise the candidate frame survives only if the z12713
        /// guard gives a non-FALSE result.
        /// </summary>
        public Flowable ContinueMatch(Flowable matchresult, Environment env, Globals globals)
        {
            if (ReferenceEquals(matchresult, KStream.theEmptyStream))
                return KStream.theEmptyStream;

            // The guard is looked up and called in the environment extended by the candidate
            // frame, so its argument z12761 resolves to the matched element.
            Flowable result = ApplyToEmptyArgs(env.adjoin((Frame)matchresult), globals);
            if (ReferenceEquals(result, KStream.theEmptyStream))
            {
                result = KStream.theEmptyStream;
            }
            else if (result.isSingletonStream())
            {
                // A single result is the value itself: FALSE rejects the frame, and any other
                // value keeps it.
                result = ReferenceEquals(result, Globals.FALSE) ? KStream.theEmptyStream : matchresult;
            }
            else
            {
                // When there are several results, each is tested on its own in call's filter
                // branch, which yields the frame once per non-FALSE result, so one frame can come
                // out more than once.
                result = result.flatmap(new GenericInternalFunction((DelayedCallInterface)this, FilterLabel, new object[] { matchresult }));
            }
            return result;
        }

        /// <summary>
        /// Builds the one-element argument list (z12761) and applies the procedure bound to z12713
        /// to it.
        /// </summary>
        public Flowable ApplyToEmptyArgs(Environment env, Globals globals)
        {
            Compound args = env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)Compound.nil);
            return env.lookupVariable(KnownSymbols.z12713).apply(args, (Flowable)null, globals);
        }

        public Flowable MatchAndBindFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // A negated pattern: an argument of the checked functor shape is rejected, and any
            // other argument is bound to z12761.
            if (!ReferenceEquals(CheckFunctorExpression(exp, cframe, env, globals), KStream.theEmptyStream))
                return KStream.theEmptyStream;

            cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable)exp));
            return cframe;
        }

        /// <summary>
        /// Yields cframe only when the helper recognizes exp as a z12627 form whose tail holds
        /// exactly one element. Such a form is rejected by MatchAndBindFirst, while a z12627 form
        /// with two tail elements fails here and so gets bound.
        /// </summary>
        public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12627);
            if ((object)exp != null)
                return ExpectSingleArgument(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// A one-element list such as (a) returns cframe unchanged; () or (a b) give the empty
        /// stream.
        /// </summary>
        public Flowable ExpectSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return cframe;
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 3's body executes method m2756 on the value of m2644, with the matched z12761 value
        /// as the only argument, and returns what that produces.
        /// </summary>
        public Flowable ExecuteWithEnvironment(Environment env, Globals globals)
        {
            Compound args = env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)Compound.nil);
            return MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644))
                .apply(args, (Flowable)null, globals);
        }

        /// <summary>
        /// Rule 2's match also needs a one-element argument list, but its element goes through
        /// MatchAndFlatten, which can yield several frames.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return MatchAndFlatten(exp.car, frame, env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Each frame from the two functor alternatives is then extended with z12761 bound to the
        /// whole element, in the BindLabel branch of call.
        /// </summary>
        public Flowable MatchAndFlatten(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable matches = InterleaveMatch(exp, cframe, env, globals);
            return matches.flatmap(new GenericInternalFunction((DelayedCallInterface)this, BindLabel, new object[] { exp, env, globals }));
        }

        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable)exp));
            return cframe;
        }

        /// <summary>
        /// Interleaves the z12617 alternative with the z12621 alternative. The second alternative
        /// is not computed here: it is wrapped in a GenericPromise with ForwardLabel and reached
        /// through call.
        /// </summary>
        public Flowable InterleaveMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable heads = MatchFunctorHead(exp, cframe, env, globals);
            return heads.interleave(new GenericPromise((DelayedCallInterface)this, ForwardLabel, new object[] { exp, cframe, env, globals }));
        }

        public Flowable MatchFunctorForward(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchFunctorBody(exp, cframe, env, globals);
        }

        /// <summary>
        /// Works like MatchFunctorHead but for the z12621 functor. If the helper recognizes the
        /// form, the tail after the head is bound to m2614.
        /// </summary>
        public Flowable MatchFunctorBody(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12621);
            if ((object)exp != null)
                return MatchRestArguments(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchRestArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegmentFrame(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds m2614 to a segment that covers the whole tail and ends at nil; for a tail (a b),
        /// m2614 holds the segment a b.
        /// </summary>
        public Flowable BindSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(KnownSymbols.m2614, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// If the helper recognizes exp as a z12617 form, returns cframe extended with m2614 bound
        /// to the tail; otherwise returns the empty stream.
        /// </summary>
        public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12617);
            if ((object)exp != null)
                return MatchHeadRest(((Compound)exp).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchHeadRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(KnownSymbols.m2614, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Rule 2's body. m2772 must be defined before m2760 is applied, because that call reads
        /// m2772 back from the same environment; the value returned is m2772 as looked up
        /// afterwards.
        /// </summary>
        public Flowable DefineAndApplyResult(Environment env, Globals globals)
        {
            Flowable executed = MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761))
                .apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            ((Sexp)env.defineVariable(KnownSymbols.m2772, executed)).forceAllSolutions();

            // Applies m2760 to (m2772 z12761) and forces all solutions; its own result is
            // discarded.
            env.lookupVariable(KnownSymbols.m2760)
                .apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
                .forceAllSolutions();

            return env.lookupVariable(KnownSymbols.m2772);
        }

        /// <summary>
        /// Rule 1's match takes a one-element list whose element AMHelper.isType accepts for
        /// z12765, and binds that element to z12761. MatchTypedSingleB has the same code and serves
        /// rule 0.
        /// </summary>
        public Flowable MatchTypedSingleA(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (ReferenceEquals(exp, Compound.nil) || !ReferenceEquals(exp.cdr, Compound.nil))
                return KStream.theEmptyStream;
            if (!AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                return KStream.theEmptyStream;

            frame = frame.addBinding(new Binding(KnownSymbols.z12761, (Flowable)exp.car));
            return frame;
        }

        /// <summary>
        /// Rule 1's body applies z12617 to (m2644 z12761), then executes method m2678 on that
        /// result with no arguments and returns what it yields.
        /// </summary>
        public Flowable RunDefinedProcedure(Environment env, Globals globals)
        {
            Flowable procedure = env.lookupVariable(KnownSymbols.z12617)
                .apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
            return MUtils.the_sexecuting(KnownSymbols.m2678, procedure)
                .apply((Compound)Compound.nil, (Flowable)null, globals);
        }

        public Flowable MatchTypedSingleB(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (ReferenceEquals(exp, Compound.nil) || !ReferenceEquals(exp.cdr, Compound.nil))
                return KStream.theEmptyStream;
            if (!AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                return KStream.theEmptyStream;

            frame = frame.addBinding(new Binding(KnownSymbols.z12761, (Flowable)exp.car));
            return frame;
        }

        /// <summary>
        /// Rule 0's body calls z12759 with no arguments and defines the result as m2758. It then
        /// runs three steps on m2758 in order, each forced in full, and returns it. Each later step
        /// looks m2758 up, so the definition has to come first.
        /// </summary>
        public Flowable DefineAndRunRules(Environment env, Globals globals)
        {
            Flowable created = env.lookupVariable(KnownSymbols.z12759).apply((Compound)Compound.nil, (Flowable)null, globals);
            ((Sexp)env.defineVariable(KnownSymbols.m2758, created)).forceAllSolutions();

            // Executes z12681 on m2758 with m2650 as the only argument.
            MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758))
                .apply(env.lookupVariable(KnownSymbols.m2650).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
                .forceAllSolutions();

            // Applies m2760 to (m2758 z12761), as DefineAndApplyResult does with m2772.
            env.lookupVariable(KnownSymbols.m2760)
                .apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
                .forceAllSolutions();

            // The inner call executes m2690 on z12761 with no arguments, and its result becomes
            // the single argument when z12693 is executed on m2758.
            MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758))
                .apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761))
                           .apply((Compound)Compound.nil, (Flowable)null, globals)
                           .crossCons((Flowable)Compound.nil),
                       (Flowable)null, globals)
                .forceAllSolutions();

            return env.lookupVariable(KnownSymbols.m2758);
        }

        /// <summary>
        /// Continuation entry point for the objects built in this class. State layouts:
        /// ForwardLabel holds (exp, cframe, env, globals); BindLabel holds (exp, env, globals) with
        /// arg as the frame; DefineResultLabel and ExecuteLabel hold (globals) with arg a stream
        /// whose head is the frame; FilterLabel holds (frame) with arg one guard result.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case ForwardLabel:
                    result = MatchFunctorForward((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                    break;
                case BindLabel:
                    result = BindExpression((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case DefineResultLabel:
                    // The frame is adjoined to the closure's captured env, not to a caller's. The
                    // extended environment is also stored in the static
                    // InternalFunction.addjoinresult before the body runs.
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = DefineAndApplyResult(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case FilterLabel:
                    // A FALSE guard result yields no frame; any other result yields the frame held
                    // in state.
                    if (ReferenceEquals(arg, Globals.FALSE))
                        return KStream.theEmptyStream;
                    result = (Flowable)state[0];
                    break;
                case ExecuteLabel:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExecuteWithEnvironment(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Runs the rule selected by closureId. For rules 2 and 3, when exp is the z12789 symbol
        /// every matching frame is processed lazily through flatmap; otherwise only the head of the
        /// match stream is used, and later matches are ignored. Rules 0 and 1 always use the head.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable match = null;
            switch (closureId)
            {
                case 3:
                    match = MatchSingleElement(args, env, globals);
                    if (!ReferenceEquals(match, KStream.theEmptyStream))
                    {
                        if (!ReferenceEquals(exp, KnownSymbols.z12789))
                            result = ExecuteWithEnvironment(env.adjoin((Frame)(object)match.getHead()), globals);
                        else
                            result = match.flatmap(new GenericInternalFunction((DelayedCallInterface)this, ExecuteLabel, new object[] { globals }));
                    }
                    break;
                case 2:
                    match = MatchSingleArgument(args, env, globals);
                    if (!ReferenceEquals(match, KStream.theEmptyStream))
                    {
                        if (!ReferenceEquals(exp, KnownSymbols.z12789))
                            result = DefineAndApplyResult(env.adjoin((Frame)(object)match.getHead()), globals);
                        else
                            result = match.flatmap(new GenericInternalFunction((DelayedCallInterface)this, DefineResultLabel, new object[] { globals }));
                    }
                    break;
                case 1:
                    match = MatchTypedSingleA(args, env, globals);
                    if (!ReferenceEquals(match, KStream.theEmptyStream))
                        result = RunDefinedProcedure(env.adjoin((Frame)(object)match.getHead()), globals);
                    break;
                case 0:
                    match = MatchTypedSingleB(args, env, globals);
                    if (!ReferenceEquals(match, KStream.theEmptyStream))
                        result = DefineAndRunRules(env.adjoin((Frame)(object)match.getHead()), globals);
                    break;
            }

            // With no match, z12789 gets the empty stream, a symbol exp is returned unchanged, and
            // any other exp raises OutOfTheLanguageException. For example, rule 1 called with (x
            // y) and a symbol s as exp returns s.
            if (ReferenceEquals(match, KStream.theEmptyStream))
            {
                if (ReferenceEquals(exp, KnownSymbols.z12789))
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
