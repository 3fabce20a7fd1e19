/*
 * Registers a pattern-matching type constructor in an evaluator environment and matches compound
 * expressions of one fixed shape, producing a lazy stream of binding frames. match requires the
 * first element to be a form headed by IdMarker with exactly one argument, and ProcessTerm tests
 * that argument against eight marker literals through a chain of interleaved, deferred
 * alternatives, binding Name to it on success. Each resulting frame then goes to
 * BindSingleArgument, which requires the rest of the expression to hold exactly one element and
 * binds IncludedFile to it. Continuations are passed as GenericInternalFunction or GenericPromise
 * objects that carry a numeric label and a state array, and call maps each label back to the
 * method it stands for. execbody and CreateStartStream define further variables in the environment
 * and force those definitions.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
    [global::System.Serializable]
    public class SolutionCollector : global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// The constructor has already defined VjStatementExpression in env before this second
        /// definition runs, so after Install the same instance sits under both symbols. The
        /// returned stream is handed back unforced.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable Install(global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.defineVariable(functor, new SolutionCollector(env, globals));
        }
        /// <summary>
        /// The stream from CreateStartStream is forced first, so TypeKeyword and GetExpType are
        /// defined before ToType, PreProcess, CalcType and Trans. The integer passed to each
        /// z111887 or z111927 instance is used as given: GetExpType gets 0 and these get 1, 2 and
        /// 3.
        /// </summary>
        public override void execbody(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            CreateStartStream(env, globals).forceAllSolutions();
            env.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.ToType, new z111887(1, env, globals));
            env.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.PreProcess, new z111887(2, env, globals));
            env.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.CalcType, new z111887(3, env, globals));
            // Trans is bound to a z111927 instance, not a z111887, and its label is 0.
            env.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.Trans, new z111927(0, env, globals));
        }
        /// <summary>
        /// Defines two environment variables and returns the stream of the second definition
        /// without forcing it. The caller must force it, as execbody does, or that definition may
        /// not take effect.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CreateStartStream(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // TypeKeyword is bound to the empty compound, and the definition is forced here and
            // not returned, so it takes effect before GetExpType is defined.
            env.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.TypeKeyword, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.GetExpType, new z111887(0, env, globals));
        }
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Matching begins with an empty frame. Bindings are added only along the successful
            // path, so a failed match leaves nothing behind.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // An empty expression cannot match and produces no solutions.
            if (!object.ReferenceEquals(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                // Only the head of the expression is matched here. Each frame that
                // ProcessArguments yields is passed through label 8 in call to BindSingleArgument,
                // with the tail (exp.cdr) captured in the state array. For example, ((IdMarker x)
                // f) yields one frame with Name=x and IncludedFile=f when x matches one of the
                // eight literals.
                return ProcessArguments(exp.car, cframe, env, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] { exp.cdr, env, globals }));
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Succeeds only when exp is a list of exactly one element. For example, (f) binds
        /// IncludedFile to f, while () and (f g) both yield the empty stream, so any extra argument
        /// after the first makes the whole match fail.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!object.ReferenceEquals(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                // addBinding's result is reassigned and returned. A lone frame serves as a
                // one-solution stream, because Frame is usable where a Flowable is expected.
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.IncludedFile, exp.car));
                return cframe;
            }
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The match goes ahead only when the functor check returns a Compound, that is, when
            // exp is headed by IdMarker. Its cdr is the argument list, which ProcessSingleArgument
            // then checks for arity. Any other shape, including an atom, yields no solutions.
            if (global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.IdMarker) is global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound checkedExp) return ProcessSingleArgument(checkedExp.cdr, cframe, env, globals);
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessSingleArgument(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Requires exactly one argument. For example, (x) passes x on to ProcessTerm, while an
            // empty list or (x y) fails.
            if ((!object.ReferenceEquals(exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) return ProcessTerm(exp.car, cframe, env, globals);
            else
            {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// First finds every literal alternative that exp matches, then extends each resulting
        /// frame through label 7 (BindExpression), which records exp under Name. exp is captured in
        /// the state array because flatmap supplies only the frame.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessTerm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable s = null;
            s = ProcessAlternatives(exp, cframe, env, globals);
            return s.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[] { exp, env, globals }));
        }
        /// <summary>
        /// Called once for each solution frame that ProcessAlternatives produces. The frame arrives
        /// through call's arg parameter.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Binds the matched term itself, not a derived value, so Name holds whichever marker
            // literal exp equalled.
            cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.Name, exp));
            return cframe;
        }
        /// <summary>
        /// Tries the eight literal matchers as one disjunction. MatchLiteralEight runs right away.
        /// The rest are chained through call labels 6 down to 0 (Seven, Six and so on to One), each
        /// wrapped in a GenericPromise so that a later alternative is built only when the
        /// interleaved stream reaches it.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessAlternatives(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The incoming frame is kept in its own variable and captured by the promise, so every
            // deferred alternative starts from the same frame as the first.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame originalCframe = cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable s = null;
            s = MatchLiteralEight(exp, cframe, env, globals);
            return s.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, new object[] { exp, originalCframe, env, globals }));
        }
        /// <summary>
        /// Last link in the alternative chain, reached through label 0. It has no further promise,
        /// so the chain ends here: the expression either equals m11898 under equalp and yields the
        /// unchanged frame, or yields nothing.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralOne(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.m11898))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Reached through label 1, which interleaves this test with the deferred MatchLiteralOne.
        /// It succeeds only when exp is equalp to z111897, and a match adds no bindings.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralTwo(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.z111897))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Reached through label 2. It compares against m11896 and, on a match, passes the frame
        /// through unchanged.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralThree(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.m11896))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Reached through label 3. It compares against z111895.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralFour(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.z111895))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Reached through label 4. It compares against m11894.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralFive(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.m11894))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Reached through label 5. It compares against z111893.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralSix(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.z111893))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Reached through label 6, which is the promise that ProcessAlternatives creates. It
        /// compares against m11892.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralSeven(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.m11892))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// First alternative, called directly by ProcessAlternatives and not through a label. It
        /// compares against z111891.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralEight(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((!exp.equalp(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.Markers.z111891))) return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                return cframe;
            }
        }
        /// <summary>
        /// Dispatches a continuation label to its method. Labels 0 to 6 belong to the literal chain
        /// and expect a state array of four elements (exp, frame, env, globals). Labels 7 and 8 are
        /// flatmap steps: they take a state array of three elements and receive the current frame
        /// as arg, cast through object.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // End of the chain, with no interleave after it.
                case 0:
                    result = MatchLiteralOne((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    break;
                // Labels 1 to 6 share one pattern: label n runs its own literal test and
                // interleaves it with a promise for label n-1, passing the same four state values
                // along unchanged.
                case 1:
                    result = MatchLiteralTwo((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                case 2:
                    result = MatchLiteralThree((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                case 3:
                    result = MatchLiteralFour((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                case 4:
                    result = MatchLiteralFive((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                case 5:
                    result = MatchLiteralSix((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                case 6:
                    result = MatchLiteralSeven((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new object[] { (global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                    break;
                // The frame produced by the alternatives arrives as arg, and state[0] is the term
                // that was matched.
                case 7:
                    result = BindExpression((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                // state[0] holds the tail of the original expression, captured in match, and arg
                // is a frame that already holds the Name binding.
                case 8:
                    result = BindSingleArgument((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
            }
            return result;
        }
        /// <summary>
        /// The base class receives CallMarker. env, globals and type are fields that this class
        /// sets but does not declare.
        /// </summary>
        public SolutionCollector(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment e, global::Zenletia.Kablok.Runtime.evaluator.Globals g) : base(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.CallMarker)
        {
            env = e;
            globals = g;
            // The type tag and the environment name below are the same symbol,
            // VjStatementExpression.
            type = global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.VjStatementExpression;
            // Constructing an instance changes the environment it is given: e gains a
            // VjStatementExpression binding to the new object. This happens on every construction,
            // not only through Install, so a second instance replaces or adds to the first's entry
            // in whatever way defineVariable handles a repeated name.
            e.defineVariable(global::Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq.SymbolConstants.VjStatementExpression, this);
        }
    }
}
