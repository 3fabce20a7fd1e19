/*
 * Implements four pattern-matching closures, picked by closureid, that each match an argument list
 * against a fixed shape, bind pattern variables in a frame and then run a body under those
 * bindings. Matching methods start from PairFrame.nil, extend it with addBinding, and return
 * either the frame itself as a one-result stream or KStream.theEmptyStream on failure. apply
 * inspects that result: on a plain call it extends the inherited env with the first frame and runs
 * an Emit method, while under CallXOperator it flatmaps a body over every frame. Deferred steps
 * are packed into GenericInternalFunction or GenericPromise objects holding a label and a state
 * array, and they come back through call, which maps each label to its step and unpacks the state
 * in the order it was stored. A failed match gives an empty stream under CallXOperator, returns
 * exp itself when it is a SymbolAtom, and otherwise throws OutOfTheLanguageException.
 */
namespace Zenletia.PHPCA.Closures7 {
    [System.Serializable]
    public class PatternClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Pattern for closure id 3: the whole argument list becomes one segment, matched from an
        /// empty frame so Name is the only binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartSegmentMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return BindWholeSegment(exp, exp, emptyFrame, env, globals);
        }
        /// <summary>
        /// Binds Name to a SegmentAtom running from exp to Compound.nil, so it covers the entire
        /// list; this never fails, and even an empty list yields a frame. For args (a b), Name is
        /// the segment over (a b).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindWholeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Name, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Body for id 3: reads Name from the env built from the matched frame, appends it onto nil
        /// with crossAppend to form the argument list, and applies the GetVarInitValue procedure
        /// obtained through the_sexecuting with the StarSt variable.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmitAppendedSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.GetVarInitValue, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Name).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Pattern for closure id 2: splits the list into a leading segment and a final element,
        /// with the list itself as both the current position and the segment start.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchSegmentSequence(exp, exp, emptyFrame, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Saved so that the deferred retry restarts from the caller's frame, not from the
            // frame that already carries this call's Name binding.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame initialFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // One SegmentAtom is shared by the Name binding and the loop; setEnd changes it in
            // place, so the bound segment ends wherever exp stands when BindLastElement first
            // succeeds.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Name, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment));
            // Each step moves exp one cell and sets the segment end to it. Only the last cell
            // passes BindLastElement, so for (a b c) the checks fail at (a b c) and (b c) and
            // succeed at (c), with the segment starting at (a b c), ending at (c), and Value bound
            // to c.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((result = BindLastElement(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = result;
                PatternClosure owner = this;
                // Label 3 resumes the search in call case 3; the five state slots must stay in the
                // order that case casts them.
                int label = 3;
                object[] state = new object[5];
                state[0] = exp;
                state[1] = iseg;
                state[2] = initialFrame;
                state[3] = env;
                state[4] = globals;
                // interleave joins the frame just found with the lazily forced continuation
                // instead of computing further splits at once.
                return stream.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(owner, label, state));
            }
            // Reached only when the loop runs off the end, including for an empty list; exp is nil
            // here, so this returns theEmptyStream.
            return BindLastElement(exp, cframe, env, globals);
        }
        /// <summary>
        /// Succeeds only on a one-element list, binding Value to its sole element; empty or longer
        /// lists give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLastElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Value, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 2: forms the argument list from Name's segment followed, via crossAppend, by
        /// a one-element list made by consing Value onto nil, and applies the SetVarInitValue
        /// procedure fetched with StarSt.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmitConsedSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.SetVarInitValue, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Name).crossAppend(env.lookupVariable(PredefinedSymbols.Value).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Pattern for closure id 1: the first argument must be a string atom and the rest exactly
        /// one more element. An empty list fails at once; otherwise every frame from the head match
        /// is passed through label 1, which checks the tail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadThenRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = MatchItem(exp.car, emptyFrame, env, globals);
                PatternClosure owner = this;
                int label = 1;
                object[] state = new object[3];
                // The tail goes in state[0] and is later checked by BindSingleElement in call case
                // 1.
                state[0] = exp.cdr;
                state[1] = env;
                state[2] = globals;
                return stream.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(owner, label, state));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Same shape test as BindLastElement but binds Type; on the tail, ("x" T) gives Type = T,
        /// while ("x") or ("x" T U) give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Type, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Matches a single item: MatchStringAtom binds its characters, then label 0 adds a Name
        /// binding for the item itself to each resulting frame, so a frame ends up holding both S
        /// and Name.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            result = MatchStringAtom(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = result;
            PatternClosure owner = this;
            int label = 0;
            object[] state = new object[3];
            state[0] = exp;
            state[1] = env;
            state[2] = globals;
            return stream.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(owner, label, state));
        }
        /// <summary>
        /// Adds Name bound to the whole item onto the frame from the character match; this step
        /// never fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSexpAsSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Name, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        /// <summary>
        /// Non-string atoms and compounds give theEmptyStream, which is how closure id 1 rejects a
        /// first argument that is not a string.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return MatchCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the character list as both the current position and the segment start.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindCharSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds S to a segment covering every character from exp to the end; it never fails, even
        /// when the character list is nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCharSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.S, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Body for id 1: builds the two-element list of Name and Type with crossCons and applies
        /// the AddNewVar procedure fetched with StarSt.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmitConsPair(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.AddNewVar, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Name).crossCons(env.lookupVariable(PredefinedSymbols.Type).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Pattern for closure id 0: accepts exactly two elements, binding Name to the first and
        /// Type to the second; any other length gives theEmptyStream. For (x T), Name = x and Type
        /// = T.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairOfElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Name, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Type, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                exp = exp.cdr;
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 0 does not read its bindings and always yields Compound.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmitEmptyResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        /// <summary>
        /// Continuation entry for GenericInternalFunction and GenericPromise: label picks the step,
        /// state holds values captured when the object was built, and arg is the stream element, a
        /// frame for the matching labels. Labels 0, 1 and 3 continue matching; labels 2, 4 and 5
        /// run a body for each frame under CallXOperator.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 0:
                // arg is a frame produced by MatchStringAtom, and state[0] is the original item
                // being matched.
                result = BindSexpAsSegment((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 1:
                result = BindSingleElement((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 2:
                // Extends the inherited env with the frame at arg's head, stores it in the static
                // InternalFunction.addjoinresult and reads it back at once; labels 4 and 5 write
                // the same field.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = EmitConsPair(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 3:
                // Restarts the segment search one cell past the last success, from the saved
                // initial frame, so the new call creates a fresh segment and a fresh Name binding.
                result = MatchSegmentSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                break;
            case 4:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = EmitConsedSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 5:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                result = EmitAppendedSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return result;
        }
        /// <summary>
        /// Chooses which pattern and body apply runs; it is set only by the constructor.
        /// </summary>
        private int closureid = 0;
        public PatternClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// exp says how the result is used: CallXOperator asks for every solution as a stream,
        /// while any other value uses only the first matching frame and serves as the fallback
        /// result when matching fails.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
            object[] state;
            switch (closureid) {
            case 3:
                frames = StartSegmentMatch(args, env, globals);
                // A plain call runs EmitAppendedSegment once, under the env extended by the head
                // frame; under CallXOperator, label 5 runs it for every frame, carrying only
                // globals in state.
                if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PredefinedSymbols.CallXOperator) result = EmitAppendedSegment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = frames;
                    PatternClosure owner = this;
                    int label = 5;
                    state = new object[1];
                    state[0] = globals;
                    result = stream.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(owner, label, state));
                }
                break;
            case 2:
                frames = StartSegmentSequence(args, env, globals);
                // As for id 3, but the per-frame body under CallXOperator is label 4, which runs
                // EmitConsedSegment.
                if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PredefinedSymbols.CallXOperator) result = EmitConsedSegment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = frames;
                    PatternClosure owner = this;
                    int label = 4;
                    state = new object[1];
                    state[0] = globals;
                    result = stream.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(owner, label, state));
                }
                break;
            case 1:
                frames = MatchHeadThenRest(args, env, globals);
                // As for id 3, but the per-frame body under CallXOperator is label 2, which runs
                // EmitConsPair.
                if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp != PredefinedSymbols.CallXOperator) result = EmitConsPair(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = frames;
                    PatternClosure owner = this;
                    int label = 2;
                    state = new object[1];
                    state[0] = globals;
                    result = stream.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(owner, label, state));
                }
                break;
            case 0:
                // Id 0 has no CallXOperator branch, so a successful match always returns nil from
                // EmitEmptyResult.
                frames = BindPairOfElements(args, env, globals);
                if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EmitEmptyResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()), globals);
                break;
            }
            // Failure handling: under CallXOperator no match becomes an empty stream; a SymbolAtom
            // exp is returned unchanged; anything else throws OutOfTheLanguageException carrying
            // exp. For example, closure id 0 given (a b c) with a SymbolAtom exp returns that
            // symbol.
            if (frames == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp == PredefinedSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
