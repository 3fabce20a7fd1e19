/*
 * Provides four closures, chosen by an id from 0 to 3, that work on name-related values held in
 * environment variables. The first builds and caches a name prefix from the current class and
 * function. The second lists an entry's variables that are not global references. The third
 * extends an entry's local-variable list with one new name. apply checks the argument list against
 * the shape the id expects, binds the matched values in a new frame over the captured environment,
 * and runs the matching body. Bodies build lazy streams whose conditional steps call back into
 * ifmethod by numeric label, and whose generic steps call back into call with label 0 or 1. Bodies
 * that change Prefix, LocalVars or the entry info list force their streams, so those side effects
 * happen before they return.
 */
namespace Zenletia.PHPCA.Closures7 {
    [System.Serializable]
    public class ConditionalClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Resolves the branch labels handed to ifinternalfunction. Each pair of labels forms one
        /// conditional, and the first label is taken when the preceding test is true: NullP of
        /// Prefix leads to 1828 when true and 1827 otherwise. A label not listed here returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            switch (label) {
                // Prefix is already set, so this yields TRUE and leaves it unchanged.
                case 1827:
                     {
                        returnValue = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    }
                    break;
                // Prefix is null, so it is built from ProcessingClass and ProcessingFunction and
                // stored. Later RunAndFetch calls then reuse the stored value.
                case 1828:
                     {
                        returnValue = env.setVariable(PredefinedSymbols.Prefix, env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1826, 1825, this, env, globals)));
                    }
                    break;
                // A class is present, so this branches again on whether ProcessingFunction is
                // null, going to 1822 if it is and 1821 if not.
                case 1825:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1822, 1821, this, env, globals));
                    }
                    break;
                // There is no class, so this branches on ProcessingFunction, going to 1824 if it
                // is null and 1823 if not.
                case 1826:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1824, 1823, this, env, globals));
                    }
                    break;
                // A function but no class: StringAppend joins DollarFPrefix, the function and
                // DotString.
                case 1823:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarFPrefix.crossCons(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(WellKnownAtoms.DotString.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
                    }
                    break;
                // Neither a class nor a function: the bare DollarGPrefix atom is used, without
                // passing through StringAppend.
                case 1824:
                     {
                        returnValue = WellKnownAtoms.DollarGPrefix;
                    }
                    break;
                // Both class and function: StringAppend joins DollarCPrefix, the class, DotString,
                // the function and DotString. For class A and function f, the result is
                // DollarCPrefix followed by A, DotString, f and DotString.
                case 1821:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarCPrefix.crossCons(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(WellKnownAtoms.DotString.crossCons(env.lookupVariable(PredefinedSymbols.ProcessingFunction).crossCons(WellKnownAtoms.DotString.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals);
                    }
                    break;
                // A class but no function: StringAppend joins DollarCPrefix, the class and
                // DotString.
                case 1822:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarCPrefix.crossCons(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(WellKnownAtoms.DotString.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
                    }
                    break;
                // X is not a global reference, so it is kept as is.
                case 1819:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.X);
                    }
                    break;
                // X is a global reference, so it becomes an empty Segment, which SegmentFlatten in
                // ReduceArgs then drops.
                case 1820:
                     {
                        returnValue = env.lookupVariable(PredefinedSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                    }
                    break;
                // The gethash lookup in ReduceConstant found the key, so the answer becomes TRUE.
                case 1817:
                     {
                        returnValue = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    }
                    break;
                // The gethash lookup returned null, so the answer stays FALSE.
                case 1818:
                     {
                        returnValue = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    }
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Fills Prefix only when it is null, then returns the current Prefix rather than the
        /// stream from the conditional. forceAllSolutions makes the lazy branch run, so the
        /// setVariable in label 1828 takes effect before the lookup reads it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunAndFetch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Prefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1828, 1827, this, env, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Prefix);
        }

        /// <summary>
        /// Matches only a list of exactly one element, that is, non-nil with a nil cdr, and binds
        /// that element to Info in a fresh frame. Any other input, the empty list included, yields
        /// theEmptyStream, which apply treats as a failed match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((((object)(exp)) != ((object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && (((object)(exp.cdr)) == ((object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, exp.car));
                return frame;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }

        }

        /// <summary>
        /// Maps a new id-2 closure, which captures this environment, over the variables
        /// StGetVariables returns for Info. Each element becomes either itself or an empty Segment.
        /// SegmentFlatten then splices the results, so only variables that are not global
        /// references remain.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceArgs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.SegmentFlatten).apply(env.lookupVariable(PredefinedSymbols.MapSegment).apply(new ConditionalClosure(2, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.StGetVariables).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }

        /// <summary>
        /// Uses the same one-element check as MatchSingleArg, but binds the element to X for
        /// EvaluateTest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleTest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((((object)(exp)) != ((object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && (((object)(exp.cdr)) == ((object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.X, exp.car));
                return frame;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }

        }

        /// <summary>
        /// Chains three steps. IsGlobalRefP is applied to X. Its answer goes through call label 1
        /// (ReduceConstant), which can turn FALSE into TRUE using InitialSymbols. Labels 1820 and
        /// 1819 then drop or keep X.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTest(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PredefinedSymbols.IsGlobalRefP).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] {env, globals})).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1820, 1819, this, env, globals));
        }

        /// <summary>
        /// Receives the answer from IsGlobalRefP. A symbolic value cannot be decided and throws.
        /// Any value other than FALSE passes through unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstant(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) {
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            }

            if (((object)(arg)) == ((object)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))) {
                // On FALSE, looks up DollarGPrefix joined to X in InitialSymbols, and a hit turns
                // the answer into TRUE. The outcome then goes through call label 0,
                // ReduceConstantOnly.
                return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(WellKnownAtoms.DollarGPrefix.crossCons(env.lookupVariable(PredefinedSymbols.X).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1818, 1817, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {env, globals}));
            } else {
                return arg;
            }

        }

        /// <summary>
        /// Checks the result of the gethash branch: it throws on symbolic input and otherwise
        /// returns the same value, FALSE included.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstantOnly(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) {
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            }

            if (((object)(arg)) == ((object)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))) {
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            } else {
                return arg;
            }

        }

        /// <summary>
        /// Requires exactly two elements and binds them in order to Info and VarName. Any other
        /// length gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp.Length()) == (2))) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.VarName, exp.car));
                exp = exp.cdr;
                return frame;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }

        }

        /// <summary>
        /// Appends VarName to the variables of Info and writes the list back in two places: the
        /// LocalVars variable and, through SetCdrBang, the entry info list itself.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitializeBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Each step is forced with forceAllSolutions, so its definition or mutation is in
            // place before the next step reads it.
            env.defineVariable(PredefinedSymbols.LocalVars, env.lookupVariable(PredefinedSymbols.StGetVariables).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
            // Lvars is the cdddr of the entry info, so setting its cdr below replaces everything
            // after the fourth element of that list.
            env.defineVariable(PredefinedSymbols.Lvars, env.lookupVariable(PredefinedSymbols.Cdddr).apply(env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
            // Joins the old list and a one-element Segment with AppendSegment. For example,
            // variables (a b) and VarName c give (a b c).
            env.setVariable(PredefinedSymbols.LocalVars, env.lookupVariable(PredefinedSymbols.AppendSegment).apply(env.lookupVariable(PredefinedSymbols.LocalVars).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.VarName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).forceAllSolutions();
            // Changes the entry info from StGetEntryInfo in place, so that list now ends with the
            // extended LocalVars.
            env.lookupVariable(PredefinedSymbols.SetCdrBang).apply(env.lookupVariable(PredefinedSymbols.Lvars).crossCons(env.lookupVariable(PredefinedSymbols.LocalVars).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // Assigns LocalVars to itself, which leaves the binding unchanged and returns the
            // result of setVariable.
            return env.setVariable(PredefinedSymbols.LocalVars, env.lookupVariable(PredefinedSymbols.LocalVars));
        }

        /// <summary>
        /// Serves as the callback for GenericInternalFunction. state holds the environment and then
        /// the globals, in the order EvaluateTest and ReduceConstant pack them. Label 0 runs
        /// ReduceConstantOnly, label 1 runs ReduceConstant, and any other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            switch (label) {
                case 0:
                     {
                        returnValue = this.ReduceConstantOnly(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[1])));
                    }
                    break;
                case 1:
                     {
                        returnValue = this.ReduceConstant(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[1])));
                    }
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Selects which of the four bodies apply runs, and is set only by the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// globals is not stored; only env goes to the base class, and the bodies later read it
        /// through this.env.
        /// </summary>
        public ConditionalClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            this.closureid = cid;
        }

        /// <summary>
        /// Matches args against the shape this closure's id expects. On success, it runs that body
        /// in this.env extended by the matched frame, taking the frame from getHead.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable args_frame_head = null;
            switch (this.closureid) {
                case 2:
                     {
                        args_frame_head = this.MatchSingleTest(args, this.env, globals);
                        if (((object)(args_frame_head)) != ((object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
                            result = EvaluateTest(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(args_frame_head.getHead()))), globals);
                        }

                    }
                    break;
                case 3:
                     {
                        // Id 3 takes no arguments, so only the empty list matches, and it uses an
                        // empty frame.
                        if (((object)(args)) == ((object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                            args_frame_head = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                            result = RunAndFetch(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(args_frame_head.getHead()))), globals);
                        } else {
                            args_frame_head = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        }

                    }
                    break;
                case 1:
                     {
                        args_frame_head = this.MatchSingleArg(args, this.env, globals);
                        if (((object)(args_frame_head)) != ((object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
                            result = ReduceArgs(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(args_frame_head.getHead()))), globals);
                        }

                    }
                    break;
                case 0:
                     {
                        args_frame_head = this.MatchTwoArgs(args, this.env, globals);
                        if (((object)(args_frame_head)) != ((object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
                            result = InitializeBindings(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(args_frame_head.getHead()))), globals);
                        }

                    }
                    break;
            }
            // Handles a failed match. If exp is CallXOperator the result is an empty stream, a
            // symbol exp is returned as is, and any other exp throws OutOfTheLanguageException. An
            // id outside 0 to 3 leaves args_frame_head null, so this block is skipped and null is
            // returned.
            if (((object)(args_frame_head)) == ((object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
                if (((object)(exp)) == ((object)(PredefinedSymbols.CallXOperator))) {
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } else {
                    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                        result = exp;
                    } else {
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }

                }

            }

            return result;
        }
    }

}
