/*
 * Implements a clause closure whose apply picks one of four clause bodies by the id given at
 * construction. It matches the call's arguments against that clause's pattern and runs the body in
 * the closure's env extended with the matched frame. Matching methods return a Frame, passed
 * around as a Flowable holding one solution, or KStream.theEmptyStream for no match; some build
 * streams of frames with interleave and flatmap. Deferred steps are GenericPromise and
 * GenericInternalFunction objects carrying a label and a state array, and the runtime calls back
 * into call, which dispatches the label. The exp argument of apply decides between first-match and
 * all-matches evaluation and what a failed match yields.
 */
namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class ClauseClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Succeeds only for an argument list of exactly one element, since the condition negates
        /// "empty or has a second element". The element goes through BindSingleMatch into a fresh
        /// empty frame, and that result through ContinueWithMatch's guard; e.g. args (x) reach the
        /// guard, while () or (x y) give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return ContinueWithMatch(BindSingleMatch(exp.car, f, env, globals), env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Runs a guard after a match and keeps the match frame as the result only where the guard
        /// yields something other than Globals.FALSE. The guard runs in env extended with the match
        /// frame, so it sees the bindings the match made.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueWithMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // A failed match skips the guard entirely.
            if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable onematchresult = null;
            onematchresult = ApplyToEmptyArgs(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult), globals);
            // Three outcomes: an empty guard gives no match; a single-valued guard keeps the frame
            // unless that value is FALSE; a guard with several solutions is flatmapped through
            // call label 3, which yields the frame once per non-FALSE value. E.g. guard solutions
            // (t, FALSE, t) yield the frame twice.
            if (onematchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                onematchresult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else if (onematchresult.isSingletonStream())
                if (onematchresult != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
                    onematchresult = matchresult;
                else
                    onematchresult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
                onematchresult = onematchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[]{matchresult}));
            return onematchresult;
        }

        /// <summary>
        /// Looks up the value of z12713 and applies it to a one-element list holding the value
        /// bound to z12761, passing null as the exp argument. It needs an env that already binds
        /// z12761, as the one ContinueWithMatch builds does.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToEmptyArgs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }

        /// <summary>
        /// Returns the empty stream when MatchFunctorTail accepts exp, and otherwise cframe after
        /// adding z12761 bound to exp; the bound value is the whole expression, not its tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (MatchFunctorTail(exp, cframe, env, globals) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
            return cframe;
        }

        /// <summary>
        /// Accepts exp when WfeHelper.wfeFunctorCheckExpression recognises it against z12627. A
        /// non-null result is cast to Compound, and its cdr, the argument list, must hold exactly
        /// one element, in which case cframe comes back unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null)
                return MatchSingleElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly-one-element test: (a) passes, while () and (a b) fail.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return cframe;
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of clause 3: MUtils.the_sexecuting builds a callable from m2756 and the value of
        /// m2644, which is applied to a one-element list holding the z12761 binding. It needs an
        /// env carrying that binding, which apply and call label 4 both provide.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteSelected(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }

        /// <summary>
        /// Clause 2's pattern: a single argument whose alternative matches come from
        /// MatchAndFlatten; zero or several arguments give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil || exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return MatchAndFlatten(exp.car, f, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Takes every frame from InterleaveBindings and, via flatmap with call label 1, adds
        /// z12761 bound to the whole expression to each. The state array carries exp, env and
        /// globals, while each frame arrives as the flatmap argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndFlatten(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable patterns = InterleaveBindings(exp, cframe, env, globals);
            return patterns.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{exp, env, globals}));
        }

        /// <summary>
        /// Called per frame by call label 1; binds z12761 to the full argument expression so the
        /// clause body can reach it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
            return cframe;
        }

        /// <summary>
        /// Combines two alternative matches: the z12617 form through MatchFunctorAlt right away,
        /// and the z12621 form through a GenericPromise with label 0, which call turns into
        /// MatchRootExpression only when interleave asks for it. Each alternative yields at most
        /// one frame, so the result holds zero, one or two frames.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveBindings(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Captured for the promise so the deferred branch starts from the incoming frame, not
            // from one the first branch produced.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame myframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable patterns = MatchFunctorAlt(exp, cframe, env, globals);
            return patterns.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[]{exp, myframe, env, globals}));
        }

        /// <summary>
        /// Target of call label 0, the deferred half of InterleaveBindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRootExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return MatchFunctorCall(exp, cframe, env, globals);
        }

        /// <summary>
        /// Same shape as MatchFunctorAlt but checks against z12621; a recognised form has its
        /// argument list wrapped by MatchSegmentTail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorCall(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null)
                return MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindSegmentAtom(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds m2614 to a SegmentAtom over the whole argument list with a nil second part, so a
        /// list of any length matches, including an empty one. E.g. a form with arguments (a b)
        /// binds m2614 to a segment over (a b).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Checks exp against z12617 and, when it is recognised, binds its argument list as a
        /// segment via MatchSegmentArgs; otherwise there is no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorAlt(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null)
                return MatchSegmentArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes the argument list both as the value to wrap and as iseg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindSegmentWithCompound(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same binding as BindSegmentAtom: m2614 becomes a SegmentAtom over the argument list with
        /// a nil second part.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentWithCompound(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Body of clause 2, run in an env holding the z12761 and m2614 bindings from the match. It
        /// first defines m2772 as the result of applying the the_sexecuting callable built from
        /// m2766 and z12761's value to m2644's value, forcing all its solutions. The definition
        /// must come first because the next step looks m2772 up.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndRunBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
            // Applies the value of m2760 to (m2772, z12761) only for its effect: the stream is
            // forced and dropped, and the method returns m2772's value.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }

        /// <summary>
        /// Clause 1's pattern: exactly one argument that AMHelper.isType accepts under z12765,
        /// bound as z12761 in a fresh frame. A wrong argument count or a failed type test gives the
        /// empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                    f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of clause 1: applies z12617's value to (m2644, z12761), wraps that result with
        /// m2678 through MUtils.the_sexecuting, and applies the wrapper to an empty argument list,
        /// returning whatever stream that yields.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTypedPredicate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }

        /// <summary>
        /// Clause 0's pattern, with the same count and type test as MatchTypeArgument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeArgumentAlt(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                    f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body of clause 0, a fixed sequence in which each step is forced before the next. It
        /// defines m2758 as z12759 applied to no arguments, applies the z12681 callable on m2758 to
        /// m2650, and applies m2760 to (m2758, z12761). It then applies the z12693 callable on
        /// m2758 to the result of the m2690 callable on z12761. Later steps read m2758, so the
        /// definition must stay first, and only m2758's value is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndApplyRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2758);
        }

        /// <summary>
        /// Callback entry for the GenericPromise and GenericInternalFunction objects built in this
        /// class. The label picks the method, and state holds what was captured when the object was
        /// made. arg is the stream element being processed, and label 0 ignores it.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                case 0:
                    result = MatchRootExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                case 1:
                    // The flatmapped element is the frame itself, so arg is cast through Flowable
                    // to Frame.
                    result = BindExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(object)arg), (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 2:
                    // Extends the closure's own env, the inherited member rather than a parameter,
                    // with the head frame of arg. It also stores that env in the static
                    // InternalFunction.addjoinresult, which labels 2 and 4 both overwrite.
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment allResultEnv = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(object)arg).getHead());
                    result = DefineAndRunBody(allResultEnv, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                case 3:
                    // Filter for ContinueWithMatch's multi-solution guard: state[0] is the match
                    // frame, kept for each guard value that is not FALSE.
                    if ((arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                        result = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
                    else
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 4:
                    // Same env extension as label 2, feeding clause 3's body.
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment allUpdatesResultEnv = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(object)arg).getHead());
                    result = ExecuteSelected(allUpdatesResultEnv, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Selects which of the four clauses apply runs. An id outside 0 to 3 matches no case,
        /// leaving testpatt and result null, so apply returns null.
        /// </summary>
        private int closureid = 0;
        public ClauseClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Matches args against the pattern of the clause picked by closureid and runs its body in
        /// env extended with the match. When exp is z12789, clauses 3 and 2 run the body for every
        /// match, and a failed match yields the empty stream. Otherwise only the first match is
        /// used, and on failure a SymbolAtom exp is returned as is while anything else raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable testpatt = null;
            switch (this.closureid)
            {
                case 3:
                    testpatt = MatchSingleArgument(args, env, globals);
                    // Only the head frame is used on this branch, so any later solutions are
                    // dropped; the z12789 branch flatmaps every frame through call label 4.
                    if ((testpatt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        if ((exp != KnownSymbols.z12789))
                            result = ExecuteSelected(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)testpatt.getHead()), globals);
                        else
                            result = testpatt.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[]{globals}));
                    break;
                case 2:
                    testpatt = MatchSingleForm(args, env, globals);
                    // MatchSingleForm can give up to two frames. E.g. with exp equal to z12789
                    // both are run through call label 2, otherwise only the first is.
                    if ((testpatt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        if ((exp != KnownSymbols.z12789))
                            result = DefineAndRunBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)testpatt.getHead()), globals);
                        else
                            result = testpatt.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{globals}));
                    break;
                case 1:
                    testpatt = MatchTypeArgument(args, env, globals);
                    // Clauses 1 and 0 always run on the head frame whatever exp is; their patterns
                    // yield at most one frame.
                    if ((testpatt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = ApplyTypedPredicate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)testpatt.getHead()), globals);
                    break;
                case 0:
                    testpatt = MatchTypeArgumentAlt(args, env, globals);
                    if ((testpatt != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                        result = DefineAndApplyRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)testpatt.getHead()), globals);
                    break;
            }
            // Failure handling shared by all clauses: testpatt is still the empty stream only when
            // the chosen pattern did not match.
            if ((testpatt == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                if ((exp == KnownSymbols.z12789))
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                    result = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
