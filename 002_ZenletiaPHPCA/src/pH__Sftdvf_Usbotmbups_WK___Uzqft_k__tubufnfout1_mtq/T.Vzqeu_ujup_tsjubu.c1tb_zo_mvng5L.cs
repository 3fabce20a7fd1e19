/*
 * Defines a pattern type that registers itself under its own type symbol and tests whether an
 * expression has one of four shapes, returning a lazy stream of binding frames, one for each way
 * the expression matches. smatch starts from an empty frame. The first shape is tried at once, and
 * each later shape is wrapped in a GenericPromise whose label tells call which alternative to run,
 * so the alternatives form a chain 3 → 2 → 1 joined by interleave. Every failed check returns
 * KStream.theEmptyStream, while a successful check returns the extended frame itself as the
 * result. Three of the shapes test subexpressions against the same type symbol, so matching can
 * recurse into them.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    /// <summary>
    /// The constructor makes each instance reachable by defining the type symbol z113003 in the
    /// given environment. That is the same symbol passed to every isType check below, so those
    /// checks can lead back to this matcher.
    /// </summary>
    [System.Serializable]
    public class InterleavedSpecialForm : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
        /// <summary>
        /// Tries the single-argument m13000 shape eagerly and defers the other three. The label 3
        /// promise carries the original expression, frame, environment and globals. When forced,
        /// call runs the m12870 search, which defers label 2, which in turn defers label 1. A shape
        /// that fails only adds the empty stream, so the result holds the matches of whichever
        /// shapes succeed.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateInterleaved(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The deferred alternatives must start from the frame as it was before any binding.
            // BindSingleValue reassigns only its own parameter, so this local keeps the incoming
            // frame.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstResult = null;
            firstResult = MatchBindingFunctor(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = firstResult;
            InterleavedSpecialForm target = this;
            int label = 3;
            // The layout [exp, frame, env, globals] is the one that case 3 of call reads back by
            // index, so changing the order here means changing it there too.
            object[] state = new object[4];
            state[0] = exp;
            state[1] = startFrame;
            state[2] = env;
            state[3] = globals;
            return stream.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface) target, label, state));
        }

        /// <summary>
        /// Entry for label 1, the last alternative in the chain; nothing further is deferred after
        /// it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchCheckedBody(exp, cframe, env, globals);

        /// <summary>
        /// Entry for label 2, the z112875 shape whose first argument is TRUE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSplitBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => ProcessSecondForm(exp, cframe, env, globals);

        /// <summary>
        /// Entry for label 3, the m12870 split search.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBodyForms(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchAlternateBody(exp, cframe, env, globals);

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCheckedBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A null from the helper rejects the expression. A non-null value is cast to Compound
            // and only its cdr is passed on, so the functor itself is not matched again.
            if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Symbols.z112875)) != null) return MatchThreeElementTest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Accepts exactly three arguments: the first must equal Globals.FALSE, the second is
        /// skipped without a check, and the third must pass isType with z113003. For example,
        /// (z112875 FALSE q t) succeeds whatever q is, as long as t passes, and yields the incoming
        /// frame with no new bindings. Two or four arguments give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreeElementTest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp.Length() == 3) if (!exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else {
                // The two cdr steps move past the FALSE and the unchecked second argument, which
                // leaves the third argument in exp.car.
                exp = exp.cdr;
                exp = exp.cdr;
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113003, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else {
                    exp = exp.cdr;
                    // Nothing is bound on this path, so a success only confirms the shape and
                    // passes the frame on unchanged.
                    return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) cframe;
                }
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessSecondForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Uses the same functor z112875 as MatchCheckedBody. The two alternatives differ only
            // in what the arguments must look like: TRUE plus a rest segment here, and FALSE with
            // exactly three arguments there.
            if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Symbols.z112875)) != null) return MatchTruthyHead(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs at least two arguments: the first must equal Globals.TRUE and the second must pass
        /// isType with z113003. Any further arguments, including none, become the segment bound to
        /// m12798. For (z112875 TRUE t a b) the frame gains m12798 bound to (a b); for (z112875
        /// TRUE t) the segment is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTruthyHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The nil test comes first, so car is read only on a non-empty list.
            if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113003, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // exp now points just past the checked element, so what gets bound is the tail from
            // here to nil.
            return BindSegmentFrame(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds m12798 to a SegmentAtom running from exp to Compound.nil, which is the remaining
        /// tail. The new frame is returned as the single result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternateBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The m12870 functor selects the split search; a null from the helper gives no match.
            if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Symbols.m12870)) != null) return MatchAlternateList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Starts the search with the cursor and the segment start on the same list, so the first
        /// candidate has an empty prefix.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternateList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => InterleaveSequence(exp, exp, cframe, env, globals);

        /// <summary>
        /// Enumerates each position in the argument list where an element passes isType with
        /// z113003, and each such split is a separate result: m12798 holds the elements before the
        /// position and z112819 those after it. The loop stops at the first position that succeeds
        /// and interleaves its frames with a label 0 promise, which later resumes the search one
        /// element further from startFrame. Example with (a b c) where only b passes: a fails and
        /// the prefix grows to (a); b passes, giving m12798 = (a) and z112819 = (c). The resumed
        /// call tries c, reaches nil and ends empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The resumed search adds its own segment binding to this original frame instead of
            // stacking a second one on top of this call's binding.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = null;
            // On the first call iseg and exp are the same list, so the prefix starts empty. On a
            // resumed call the prefix already covers the elements skipped so far.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // The same segment object is bound here and then advanced by setEnd in the loop. This
            // way each MatchSequenceHead call runs with the prefix ending at the current cursor,
            // without a new binding per step.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) segment));
            // The increment moves the cursor first and then updates the segment end, which keeps
            // the prefix exactly the elements before the cursor. Returning on the first success
            // leaves that segment's end fixed for the frames it produced, because the resumed
            // search builds a new segment.
            for (; (object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object) (match = MatchSequenceHead(exp, cframe, env, globals)) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = match;
                InterleavedSpecialForm target = this;
                int label = 0;
                object[] state = new object[5];
                // state[0] is the cursor at the successful position. Case 0 of call resumes from
                // its cdr, so the same position is not tried twice.
                state[0] = exp;
                state[1] = iseg;
                state[2] = startFrame;
                state[3] = env;
                state[4] = globals;
                return stream.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface) target, label, state));
            }

            // This is reached only after the cursor hits nil, where MatchSequenceHead returns the
            // empty stream, so a list with no qualifying element yields no matches.
            return MatchSequenceHead(exp, cframe, env, globals);
        }

        /// <summary>
        /// Checks that the element at the cursor passes isType with z113003 and then binds the
        /// elements after it; an empty list fails at once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113003, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                exp = exp.cdr;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // exp now starts after the matched element, so the suffix is bound even when it is
            // empty.
            return BindSegmentHead(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds z112819 to a SegmentAtom from exp to Compound.nil, the suffix after the matched
        /// element, on a frame that already carries the m12798 prefix. The resulting frame is the
        /// only result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only the m13000 functor is accepted here; its arguments go to BindSingleValue.
            if ((object) (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Symbols.m13000)) != null) return BindSingleValue(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (object) exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Accepts exactly one argument and binds z112997 to it with no type check. Zero arguments
        /// (exp is nil) or two or more (cdr is not nil) give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) exp != (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The argument is cast to Flowable and stored directly, so the binding holds the
                // argument expression itself.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112997, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The label stored in each GenericPromise built in this class selects a branch here, and
        /// the state array is read back by position. Labels 3 and 2 each run their own shape and
        /// then defer the next one, so forcing label 3 can lead on to 2 and then 1. Label 0
        /// continues a split search. Any label outside 0 to 3 returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            object[] promiseState;
            switch (label) {
                case 0:
                    // Resumes InterleaveSequence one element past the last matching position, with
                    // the original segment start and the frame from before that call's binding.
                    result = InterleaveSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3], (Zenletia.Kablok.Runtime.evaluator.Globals) state[4]);
                    break;
                case 1:
                    // This is the last link in the chain: the three-argument FALSE shape, with
                    // nothing deferred after it.
                    result = EvaluateForm((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);
                    break;
                case 2:
                    // Runs the TRUE shape and defers the FALSE shape under label 1, passing the
                    // same four-item state on.
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable splitStream = EvaluateSplitBody((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);
                    InterleavedSpecialForm splitTarget = this;
                    int splitLabel = 1;
                    promiseState = new object[4];
                    promiseState[0] = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0];
                    promiseState[1] = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1];
                    promiseState[2] = (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2];
                    promiseState[3] = (Zenletia.Kablok.Runtime.evaluator.Globals) state[3];
                    result = splitStream.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface) splitTarget, splitLabel, promiseState));
                    break;
                case 3:
                    // Runs the m12870 split search and defers the z112875 shapes under label 2;
                    // this is where the chain started by EvaluateInterleaved continues.
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable bodyStream = EvaluateBodyForms((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);
                    InterleavedSpecialForm bodyTarget = this;
                    int bodyLabel = 2;
                    promiseState = new object[4];
                    promiseState[0] = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0];
                    promiseState[1] = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1];
                    promiseState[2] = (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2];
                    promiseState[3] = (Zenletia.Kablok.Runtime.evaluator.Globals) state[3];
                    result = bodyStream.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface) bodyTarget, bodyLabel, promiseState));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Stores the environment and globals on the base TypeConstructor, sets the type to
        /// z113003, and defines that symbol in the environment as this instance. Construction
        /// therefore registers the matcher as a side effect.
        /// </summary>
        public InterleavedSpecialForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor) this).env = e;
            ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor) this).globals = g;
            ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor) this).type = Symbols.z113003;
            ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor) this).env.defineVariable(Symbols.z113003, this);
        }

        /// <summary>
        /// Starts from PairFrame.nil, so the result frames carry only the bindings that the shapes
        /// in this class add.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = EvaluateInterleaved(exp, emptyFrame, env, globals);
            return result;
        }
    }
}
