/*
 * Holds four matching rules in one closure class. The id given to the constructor picks which rule
 * apply runs. Each rule matches its argument list into a frame of bindings, then evaluates a body
 * in the environment extended by that frame. Matching is a chain of small methods that each bind
 * one pattern variable or test one element, passing the growing frame on through flatmap or
 * interleave. Deferred steps carry a numeric label and a state array back into call, and ifmethod
 * serves the two branch labels of the one conditional, so every label a method creates must have a
 * matching case there.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    /// <summary>
    /// The closure's behaviour depends only on closureid. The same instance is passed as the
    /// DelayedCallInterface and Ifable target of its own deferred steps, so call and ifmethod run
    /// against the environment given to the base constructor.
    /// </summary>
    [System.Serializable]
    public class MatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Runs one branch of the conditional that ResolveMatchBindings builds with
        /// ifinternalfunction(2228, 2227, ...). The env passed in already holds Left, defined
        /// before the condition, plus the frame's Backslash and Str1 segments. Both branches call
        /// ConcatMarker with three pieces: Left, StringSymbol applied to a character list, and
        /// ParseString applied to the Str1 characters. A label other than these two returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            switch (label) {
            // Builds the middle piece from the characters of the Backslash segment alone, passed
            // to StringSymbol through crossAppend onto nil.
            case 2227:
                a = env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.Left).crossCons(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.Backslash).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.Str1).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            // Same as 2227, but one extra BackslashChar is consed in front of the Backslash
            // characters, so for a two-character Backslash segment StringSymbol receives three
            // characters.
            case 2228:
                a = env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.Left).crossCons(env.lookupVariable(RuleSymbols.StringSymbol).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.BackslashChar).crossCons(env.lookupVariable(RuleSymbols.Backslash).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.Str1).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            }
            return a;
        }
        /// <summary>
        /// Rule 3 matcher. The first argument is bound to XSymbol in a fresh frame and kept only if
        /// the NumberCheck guard accepts it; the rest of the argument list is then bound to Params.
        /// An empty argument list returns the empty stream at once, so a call with no arguments
        /// never matches this rule.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadThenRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The end of a list is detected by reference comparison with Compound.nil, the same
            // test used by every list walk in this class.
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // ContinueAfterMatch returns the frame, a stream of copies of it, or the empty
                // stream; the cdr is bound only for frames that survive the guard.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = ContinueAfterMatch(BindSingleElement(exp.car, a, env, globals), env, globals);
                MatchClosure d = this;
                int e = 17;
                object[] b = new object[3];
                b[0] = exp.cdr;
                b[1] = env;
                b[2] = globals;
                // Label 17 in call resumes at MatchSegmentFrom with the saved cdr, env and
                // globals, and the frame arrives as the flatmap argument.
                return c.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)d, e, b));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes exp twice to fit the (exp, iseg, ...) shape shared by the segment helpers; only
        /// the first is used to build the segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindWholeSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds Params to a SegmentAtom running from exp to the end of the list, e.g. the elements
        /// 2 and 3 when the arguments were 1, 2, 3. The assignment expression yields the extended
        /// frame, which is returned as a one-solution result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindWholeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Params, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Filters a match frame through the rule's guard, run in env adjoined with the frame so
        /// the guard can see XSymbol. An empty guard result drops the frame. A single value keeps
        /// the frame unless that value is Globals.FALSE. A stream of values is flatmapped through
        /// label 16, which yields the frame once for each non-FALSE value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueAfterMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Failure is signalled by the identity of KStream.theEmptyStream, so an already failed
            // match skips the guard entirely.
            if ((object)matchresult == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
                // The frame arrives typed as a Flowable and is cast back to Frame here; the
                // binding helpers return frames as one-solution results, which is what makes the
                // cast hold.
                a = ApplyRestPattern(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)matchresult), globals);
                // For a singleton, the result itself is compared with Globals.FALSE by reference,
                // so any value other than that exact object counts as acceptance and the original
                // frame is returned.
                if ((object)a == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (a.isSingletonStream()) if ((object)a != (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) a = matchresult; else a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = a;
                    MatchClosure d = this;
                    int e = 16;
                    object[] b = new object[1];
                    b[0] = matchresult;
                    // The saved matchresult travels in the state array because label 16 receives
                    // only the guard's value, not the frame it came from.
                    a = c.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)d, e, b));
                }
                return a;
            }
        }
        /// <summary>
        /// Calls the function bound to NumberCheck with a one-element argument list holding the
        /// XSymbol value. As in every apply call here, null is passed as the second argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRestPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.NumberCheck).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Adds the XSymbol binding for one element and returns the new frame without testing it;
        /// the guard is applied afterwards by ContinueAfterMatch.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        /// <summary>
        /// Rule 3's body: the result is the value bound to XSymbol, so a matching call yields its
        /// first argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetCurrentElement(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.XSymbol);
        /// <summary>
        /// Rule 2 matcher. It binds the first argument to Str, requires it to be a StringAtom whose
        /// characters are then bound to SSymbol, and binds the remaining arguments to Params. An
        /// empty argument list fails at once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // BindTermAndContinue already chains the string check, so c holds frames with both
                // Str and SSymbol bound, or is empty when the argument is not a string.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = BindTermAndContinue(exp.car, a, env, globals);
                MatchClosure d = this;
                int e = 14;
                object[] b = new object[3];
                b[0] = exp.cdr;
                b[1] = env;
                b[2] = globals;
                // Label 14 resumes at MatchTermSequence with the saved cdr, once for each frame in
                // c.
                return c.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)d, e, b));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds Params to the rest of the argument list; exp is passed twice to fit the segment
        /// helper's parameter shape.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindTermSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Same binding as BindWholeSegment: Params covers exp up to the end of the list, starting
        /// at exp itself.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTermSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Params, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Binds Str to the element, then flatmaps that one-frame result through label 13 so the
        /// string test runs with the new frame. The element is saved in state because label 13
        /// receives only the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTermAndContinue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Str, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = a;
            MatchClosure d = this;
            int e = 13;
            object[] b = new object[3];
            b[0] = exp;
            b[1] = env;
            b[2] = globals;
            return c.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)d, e, b));
        }
        /// <summary>
        /// Rule 2's term check delegates straight to the StringAtom test with the same frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTermAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchStringAtom(exp, cframe, env, globals);
        /// <summary>
        /// Only StringAtom values proceed. Anything else, such as a number or a list, gives the
        /// empty stream and the rule fails. The string is turned into a character list so that its
        /// whole content can be bound as a segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return MatchCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(object)exp).toCharList(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindCharSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds SSymbol to the whole character list, from exp to the end; nothing here rejects an
        /// empty character list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCharSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.SSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Rule 2's body: calls ParseString with the SSymbol characters as its argument list, built
        /// with crossAppend onto nil rather than passed as one segment value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AppendCharSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.SSymbol).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Rule 1 matcher: starts the prefix search at the first argument with an empty frame, the
        /// list serving both as the current position and as the start of the prefix segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWholeList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchListElements(exp, exp, a, env, globals);
        }
        /// <summary>
        /// Enumerates every split of exp into Str0, two BackslashChar elements, any further
        /// backslashes, and Str1. Str0 is a SegmentAtom that begins at iseg and whose end advances
        /// with setEnd as the loop walks. At the first position where MatchLeadingMarker succeeds,
        /// its solutions are interleaved with a promise (label 11) that restarts the search one
        /// element further on. For example, a, backslash, backslash, backslash, b yields Str0 a
        /// with two backslashes in Backslash, then Str0 a plus backslash with one backslash, Str1 b
        /// both times.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame without Str0 is kept for the promise, because the resumed search binds its
            // own Str0 segment.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            // The segment starts empty, with start and end both at exp, and is mutated in place by
            // setEnd. The method returns as soon as a position matches, so the segment held by the
            // returned frames stops at that position.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom c = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Str0, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)c));
            // The increment moves exp forward and then moves Str0's end to the new position, so
            // every failed position becomes part of the prefix.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, c.setEnd(exp)) if ((object)(b = MatchLeadingMarker(exp, cframe, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = b;
                MatchClosure g = this;
                int h = 11;
                object[] d = new object[5];
                d[0] = exp;
                d[1] = iseg;
                d[2] = a;
                d[3] = env;
                d[4] = globals;
                // interleave merges the current solutions with those of the promise, which defers
                // the search of the remaining positions until it is forced.
                return f.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)g, h, d));
            }
            // Reached only when no position matched; exp is nil here, so this call returns the
            // empty stream.
            return MatchLeadingMarker(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the pair at the current position. The element must equal BackslashChar, and the
        /// next element must exist and pass CheckHeadMarker. Any shortfall, including a single
        /// backslash at the end of the list, returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingMarker(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.BackslashChar)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = CheckHeadMarker(exp.car, cframe, env, globals);
                MatchClosure c = this;
                int d = 10;
                object[] a = new object[4];
                // The saved cdr is where MatchMarkedSequence continues. exp, now at the second
                // backslash, becomes the start of the Backslash segment, so that segment includes
                // it.
                a[0] = exp.cdr;
                a[1] = exp;
                a[2] = env;
                a[3] = globals;
                return b.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)c, d, a));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds Backslash to a segment from iseg and extends it greedily over every following
        /// BackslashChar element, then binds Str1 to everything left. For example, with iseg at a
        /// backslash and exp at backslash, b, the segment ends up holding two backslashes and Str1
        /// holds b.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMarkedSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            // b is the frame without the Backslash binding and is what CheckMarkerEquals receives.
            // The final Str1 binding is added to cframe, which carries Backslash.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame b = cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom c = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Backslash, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)c));
            // The header has no exp step. exp advances only after a successful check, and the
            // increment then extends the segment to that point. The first non-backslash element
            // ends the segment.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; c.setEnd(exp)) if ((object)(a = CheckMarkerEquals(exp.car, b, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                exp = exp.cdr;
                // A single-frame result is folded back into b and the loop continues. A
                // multi-frame result is handed to label 9, which re-enters this method for each
                // frame with the same iseg and the advanced exp.
                if (a.isSingletonStream()) b = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)a.getHead(); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = a;
                    MatchClosure g = this;
                    int h = 9;
                    object[] d = new object[4];
                    d[0] = exp;
                    d[1] = iseg;
                    d[2] = env;
                    d[3] = globals;
                    return f.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)g, h, d));
                }
            } else return MatchRemainingElements(exp, cframe, env, globals);
            // Reached when the list ends right after the backslashes, which gives Str1 an empty
            // segment.
            return MatchRemainingElements(exp, cframe, env, globals);
        }
        /// <summary>
        /// Per-element test for MatchMarkedSequence: the frame passes through unchanged when the
        /// element equals BackslashChar, otherwise the match fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckMarkerEquals(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.BackslashChar)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Same test as CheckMarkerEquals, used for the second element of the leading pair in
        /// MatchLeadingMarker.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckHeadMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.BackslashChar)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainingElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindElementSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds Str1 to the remainder of the list, from exp to the end.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindElementSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Str1, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Rule 1's body. It first defines Left in env as ParseString of the Str0 characters and
        /// forces all its solutions, because both branches in ifmethod look Left up. It then
        /// computes a condition and flatmaps its value into ifinternalfunction, which runs label
        /// 2228 or 2227 of ifmethod with this same env.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveMatchBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(RuleSymbols.Left, env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.Str0).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // The first condition calls EvenCheck on PlusSymbol of 1 and the SegmentLength of
            // Backslash; a two-character Backslash segment gives the argument 3. Backslash is
            // passed with crossCons as one value, since SegmentLength takes the segment itself.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = env.lookupVariable(RuleSymbols.EvenCheck).apply(env.lookupVariable(RuleSymbols.PlusSymbol).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.OneInteger).crossCons(env.lookupVariable(RuleSymbols.SegmentLength).apply(env.lookupVariable(RuleSymbols.Backslash).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            MatchClosure c = this;
            int d = 8;
            object[] a = new object[2];
            a[0] = env;
            a[1] = globals;
            // Label 8 turns the condition into an or. A non-FALSE value passes straight through;
            // FALSE falls back to the Str1 test.
            return b.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)c, d, a)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2228, 2227, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        }
        /// <summary>
        /// Second half of rule 1's or-condition. A symbolic value cannot be decided and raises
        /// UnknownErrorException. Any value other than Globals.FALSE is returned as is. FALSE runs
        /// TestPatternMatches and passes its TRUE or FALSE through label 7.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionIfFalse(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = TestPatternMatches(env, globals);
                MatchClosure c = this;
                int d = 7;
                object[] a = new object[2];
                a[0] = env;
                a[1] = globals;
                return b.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)c, d, a));
            } else return arg;
        }
        /// <summary>
        /// Tests whether the Str1 remainder starts with LowerTChar, LowerNChar or LowerRChar, and
        /// answers TRUE or FALSE. The match runs in a fresh empty frame and its bindings are
        /// dropped; only whether the result is the empty stream counts.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestPatternMatches(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // getHead takes the value bound to Str1. A value that is not a SegmentAtom makes
            // MatchSegmentValue fail, which gives FALSE.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp a = env.lookupVariable(RuleSymbols.Str1).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame c = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // An empty Str1, e.g. when the backslashes end the list, fails in MatchSegmentList and
            // yields FALSE.
            if ((object)(b = MatchSegmentValue(a, c, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else {
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        }
        /// <summary>
        /// Unwraps a SegmentAtom into its list of elements so that the list matcher can walk it;
        /// other values fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return MatchSegmentList(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(object)exp).segmentValue(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires at least one element, matches the head against the three tags, and binds the
        /// rest through label 6.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = MatchSegmentHead(exp.car, cframe, env, globals);
                MatchClosure c = this;
                int d = 6;
                object[] a = new object[3];
                a[0] = exp.cdr;
                a[1] = env;
                a[2] = globals;
                return b.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)c, d, a));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentEntries(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegmentFrame(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds Ot to the elements after the tag. TestPatternMatches discards this frame, so the
        /// binding only completes the pattern.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Ot, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Tries the three tags as alternatives: LowerTChar directly, then LowerNChar through a
        /// promise (label 5), which in turn defers LowerRChar behind another promise (label 4).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The original frame is saved so that the deferred alternatives start from the same
            // bindings as the first one.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            b = CheckSpecialTag(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = b;
            MatchClosure e = this;
            int f = 5;
            object[] c = new object[4];
            c[0] = exp;
            c[1] = a;
            c[2] = env;
            c[3] = globals;
            // The later alternatives stay unevaluated until the stream is forced past the first
            // alternative's result.
            return d.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)e, f, c));
        }
        /// <summary>
        /// Third tag alternative: succeeds only for LowerRChar, passing the frame through
        /// unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTagEquals(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.LowerRChar)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Second tag alternative: succeeds only for LowerNChar.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckAltTagEquals(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.LowerNChar)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// First tag alternative: succeeds only for LowerTChar.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSpecialTag(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.LowerTChar)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Final step of the or-condition. It rejects a symbolic value as ReduceConditionIfFalse
        /// does, and otherwise returns the value itself, FALSE included.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SimplifyCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; else return arg;
        }
        /// <summary>
        /// Rule 0 matcher: starts the prefix search at the first argument with an empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchAlternativeItems(exp, exp, a, env, globals);
        }
        /// <summary>
        /// Same search shape as MatchListElements. S0 is the prefix segment grown with setEnd. At
        /// the first position where MatchAlternativeHead succeeds, its solutions are interleaved
        /// with a promise (label 2) that resumes one element further on. For the list x, backslash,
        /// 0, 1, 7, y this gives S0 x, Digits 1 7 and S1 y, assuming the Digit type accepts 1 and
        /// 7.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame without S0 is kept for the promise, which binds its own S0 segment.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom c = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)c));
            // A failed position joins the prefix: exp moves on and S0's end follows it.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, c.setEnd(exp)) if ((object)(b = MatchAlternativeHead(exp, cframe, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = b;
                MatchClosure g = this;
                int h = 2;
                object[] d = new object[5];
                d[0] = exp;
                d[1] = iseg;
                d[2] = a;
                d[3] = env;
                d[4] = globals;
                return f.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)g, h, d));
            }
            // exp is nil here, so MatchAlternativeHead returns the empty stream.
            return MatchAlternativeHead(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches BackslashChar, then ZeroChar, then one element of the Digit type. Each missing
        /// or mismatched element returns the empty stream, so a list that ends right after the zero
        /// fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.BackslashChar)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)AtomTable.ZeroChar)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = CheckTypeMatches(exp.car, cframe, env, globals);
                MatchClosure c = this;
                int d = 1;
                object[] a = new object[4];
                // exp is at the first digit here and becomes the start of the Digits segment, so
                // Digits holds at least that digit; the cdr is where the scan continues.
                a[0] = exp.cdr;
                a[1] = exp;
                a[2] = env;
                a[3] = globals;
                return b.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)c, d, a));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds Digits to a segment from iseg, extends it greedily over the following Digit
        /// elements, then binds S1 to the rest. b stays the frame without Digits and is what
        /// CheckTypeMatch receives, while S1 is added to cframe, which carries Digits. A
        /// multi-frame check result goes to label 0, which re-enters this method with the advanced
        /// exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame b = cframe;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom c = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Digits, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)c));
            // The header only extends the segment. exp advances inside the body after each
            // accepted element, and the first rejected element ends the segment.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; c.setEnd(exp)) if ((object)(a = CheckTypeMatch(exp.car, b, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                exp = exp.cdr;
                if (a.isSingletonStream()) b = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)a.getHead(); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = a;
                    MatchClosure g = this;
                    int h = 0;
                    object[] d = new object[4];
                    d[0] = exp;
                    d[1] = iseg;
                    d[2] = env;
                    d[3] = globals;
                    return f.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)g, h, d));
                }
            } else return BindAlternativeSegment(exp, cframe, env, globals);
            // Reached when the digits run to the end of the list, which leaves S1 empty.
            return BindAlternativeSegment(exp, cframe, env, globals);
        }
        /// <summary>
        /// Per-element test for MatchAlternativeTail. AMHelper.isType decides whether the element
        /// is of the Digit type in env; on success the frame passes through unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(RuleSymbols.Digit, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Same test, used for the first digit in MatchAlternativeHead.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeMatches(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(RuleSymbols.Digit, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternativeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindTypeSegment(exp, exp, cframe, env, globals);
        /// <summary>
        /// Binds S1 to the remainder of the list, from exp to the end.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Rule 0's body: ConcatMarker of three pieces. The first is ParseString of the S0
        /// characters, the second is Arrow applied to DollarCharOct of StringSymbol of the Digits
        /// characters, and the third is ParseString of the S1 characters.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildMatchResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.ConcatMarker).apply(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S0).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.Arrow).apply(env.lookupVariable(RuleSymbols.DollarCharOct).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.Digits).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(env.lookupVariable(RuleSymbols.S1).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        /// <summary>
        /// Dispatcher for every deferred step this class creates; GenericInternalFunction and
        /// GenericPromise call back here with the label and state array given at creation. In
        /// flatmap steps, arg is the current stream element, usually a frame cast from Sexp. The
        /// promise cases 2, 4, 5 and 11 ignore arg. State slots are cast back in the order they
        /// were stored, so any change to a creator's array layout needs the matching case changed
        /// as well.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            switch (label) {
            // Labels 0 and 1 both resume MatchAlternativeTail: 0 comes from its own multi-frame
            // branch, 1 from MatchAlternativeHead after the first digit.
            case 0:
                a = MatchAlternativeTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 1:
                a = MatchAlternativeTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            // Promise from MatchAlternativeItems: resumes the prefix search after the saved
            // position, with the frame that lacks S0.
            case 2:
                a = MatchAlternativeItems(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                break;
            // Rule 0's body for each frame in all-solutions mode. Adjoining uses this closure's
            // env, not a state slot. The result passes through the static
            // InternalFunction.addjoinresult field, which each such case overwrites just before
            // reading it.
            case 3:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = BuildMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            // Last tag alternative, reached from the promise created in case 5.
            case 4:
                a = CheckTagEquals((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            // Second tag alternative, with the LowerRChar test deferred behind another promise.
            case 5:
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = CheckAltTagEquals((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                MatchClosure e = this;
                int f = 4;
                object[] c = new object[4];
                c[0] = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
                c[1] = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
                c[2] = (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
                c[3] = (Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
                a = d.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)e, f, c));
                break;
            // After a tag matched, binds the rest of the segment to Ot.
            case 6:
                a = MatchSegmentEntries((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            // Finishes the or-condition after the Str1 test.
            case 7:
                a = SimplifyCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                break;
            // Applies the or-step to each value of the EvenCheck result.
            case 8:
                a = ReduceConditionIfFalse(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                break;
            // Labels 9 and 10 both resume MatchMarkedSequence: 10 carries the position after the
            // leading backslash pair, 9 the position after a further backslash.
            case 9:
                a = MatchMarkedSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 10:
                a = MatchMarkedSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            // Promise from MatchListElements: resumes the prefix search one element past the saved
            // position.
            case 11:
                a = MatchListElements(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                break;
            // Rule 1's body for each frame in all-solutions mode, through the shared addjoinresult
            // field as in case 3.
            case 12:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = ResolveMatchBindings(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            // After Str is bound, checks that the saved element is a string.
            case 13:
                a = MatchTermAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            // After the string check, binds the remaining arguments to Params.
            case 14:
                a = MatchTermSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            // Rule 2's body for each frame in all-solutions mode.
            case 15:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = AppendCharSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            // Guard filter for ContinueAfterMatch: yields the saved frame for each non-FALSE guard
            // value and the empty stream for FALSE.
            case 16:
                if ((object)arg != (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) a = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            // After the guard, binds the remaining arguments to Params.
            case 17:
                a = MatchSegmentFrom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            // Rule 3's body for each frame in all-solutions mode.
            case 18:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                a = GetCurrentElement(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return a;
        }
        /// <summary>
        /// Selects the rule that apply runs; apply has cases for ids 0 to 3.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base closure, and call and apply later adjoin match frames
        /// to it.
        /// </summary>
        public MatchClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Runs the rule picked by closureid on args, with exp acting as a mode flag.
        /// RuleSymbols.CallXOperator asks for every solution by flatmapping the body over all match
        /// frames. Any other value evaluates the body on the first frame only. When matching fails,
        /// CallXOperator gets the empty stream, a SymbolAtom exp is returned unchanged, and any
        /// other exp raises OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
            object[] d;
            switch (closureid) {
            // Rule 3: the first argument must pass the NumberCheck guard, and the body returns it.
            case 3:
                b = MatchHeadThenRest(args, env, globals);
                // In first-solution mode only b.getHead() is adjoined, so the stream beyond the
                // first match is not forced here.
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)RuleSymbols.CallXOperator) a = GetCurrentElement(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable e = b;
                    MatchClosure f = this;
                    int g = 18;
                    d = new object[1];
                    d[0] = globals;
                    a = e.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)f, g, d));
                }
                break;
            // Rule 2: the first argument must be a string, and the body is ParseString of its
            // characters.
            case 2:
                b = MatchFirstTerm(args, env, globals);
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)RuleSymbols.CallXOperator) a = AppendCharSegment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable h = b;
                    MatchClosure i = this;
                    int j = 15;
                    d = new object[1];
                    d[0] = globals;
                    a = h.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)i, j, d));
                }
                break;
            // Rule 1: a backslash pair inside the argument list, with the result built by
            // ResolveMatchBindings and ifmethod.
            case 1:
                b = MatchWholeList(args, env, globals);
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)RuleSymbols.CallXOperator) a = ResolveMatchBindings(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable k = b;
                    MatchClosure l = this;
                    int m = 12;
                    d = new object[1];
                    d[0] = globals;
                    a = k.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)l, m, d));
                }
                break;
            // Rule 0: a backslash, a zero and digits inside the argument list, with the result
            // built by BuildMatchResult.
            case 0:
                b = MatchAlternatives(args, env, globals);
                if ((object)b != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)RuleSymbols.CallXOperator) a = BuildMatchResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)b.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable n = b;
                    MatchClosure o = this;
                    int p = 3;
                    d = new object[1];
                    d[0] = globals;
                    a = n.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)o, p, d));
                }
                break;
            }
            // The CallXOperator test comes before the SymbolAtom test, so CallXOperator gets the
            // empty stream whatever its type.
            if ((object)b == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp == (object)RuleSymbols.CallXOperator) a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) a = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            // On success this is the body's result or the flatmapped stream of body results.
            return a;
        }
    }
}
