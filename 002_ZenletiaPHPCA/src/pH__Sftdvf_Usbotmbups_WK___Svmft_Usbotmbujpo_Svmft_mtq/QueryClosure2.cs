/*
 * Matches argument lists against four fixed rule patterns and builds a result from the bindings of
 * the matched pattern. apply picks the pattern by the closure id given to the constructor and runs
 * its matcher to get a stream of binding frames. It then either evaluates the rule body once, in
 * the closure environment extended with the first frame, or, when exp is
 * RuleSymbols.CallXOperator, flatmaps every frame into the body through call. Matchers are chains
 * of methods that consume the list one element at a time and bind symbols such as S0, S1 and S2 to
 * SegmentAtom slices. Open-ended slices are tried shortest first, and later splits come from
 * promises that re-enter call with a numeric label.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    /// <summary>
    /// A ClosureAtom with label-driven entry points. The runtime comes back into call with the
    /// labels created here by GenericInternalFunction and GenericPromise, and into ifmethod with
    /// the labels given to ifinternalfunction. Each label number must therefore stay in step with
    /// the switch that reads it.
    /// </summary>
    [System.Serializable]
    public class QueryClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Holds the two branch bodies for the conditional built in BuildSegmentResult, whose
        /// ifinternalfunction carries labels 2216 and 2215. Both branches read Str, which
        /// BuildSegmentResult defines in env before that conditional is built. Any other label
        /// leaves retvel null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retvel = null;
            switch (label) {
                case 2215: {
                    // This branch yields the current value of Str unchanged.
                    retvel = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Str)));
                    break;
                }
                case 2216: {
                    // Builds the one-element list (Str) and applies SecureUpcase to it. It then
                    // applies DollarId to the two-element list of that result and Globals.FALSE.
                    // Each argument list is assembled by crossCons onto Compound.nil.
                    retvel = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.DollarId).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.SecureUpcase).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Str).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)));
                    break;
                }
            }
            return retvel;
        }

        /// <summary>
        /// Matcher for closure id 3. The list's first element, whatever it is, is bound to
        /// PrevIndexes, and the second must equal AtomTable.OpenBracketChar. The remainder after
        /// that goes to EvaluateClauses. An empty list, a one-element list, or a second element
        /// other than OpenBracketChar gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBindingForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Bindings accumulate on a frame that starts at PairFrame.nil. The result of every
            // addBinding is kept in cframe.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.PrevIndexes, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                        && exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.OpenBracketChar)))) {
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The remainder after the bracket serves both as the list to scan and as the segment
            // start.
            return EvaluateClauses(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Skips a run of SpaceChar elements, one per iteration, and hands the first non-space
        /// position to EvaluateSegment. MatchKeywordFrame yields the current frame on a space and
        /// theEmptyStream otherwise. iseg is only carried into the resume state for label 6.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateClauses(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resvel = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame temp2 = cframe;
            while ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                // A space element matches and is consumed. Any other element ends the skip.
                if ((resvel = MatchKeywordFrame(exp.car, temp2, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    exp = exp.cdr;
                    // With a single frame the loop just continues on it. With several, each one is
                    // resumed separately through call label 6, which re-enters EvaluateClauses at
                    // the position after the consumed space.
                    if (resvel.isSingletonStream()) {
                        temp2 = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(resvel.getHead()));
                        continue;
                    } else {
                        return resvel.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[] {
                                            exp,
                                            iseg,
                                            env,
                                            globals}));
                    }
                } else {
                    // The rest of the list, starting at the first element that is not a space,
                    // goes to the open-ended S0 search.
                    return EvaluateSegment(exp, cframe, env, globals);
                }
            }
            // An empty remainder, or one made only of spaces, reaches EvaluateSegment as nil.
            // There the close-bracket check in SkipMarker fails, so the pattern yields
            // theEmptyStream.
            return EvaluateSegment(exp, cframe, env, globals);
        }

        /// <summary>
        /// Succeeds only when exp equals AtomTable.SpaceChar by equalp, returning cframe itself as
        /// the result stream. Any other element gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.SpaceChar)))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Starts the segment search with both the segment start and the scan position at exp,
            // so S0 begins empty.
            return EvaluateInterleaved(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds S0 to a SegmentAtom from iseg to exp and tries EvaluateSequence at each split
        /// point. The segment grows one element per step, so the shortest S0 is tried first.
        /// Example with the list (a b CloseBracketChar c): S0 () fails because a is not the close
        /// bracket. S0 (a) fails on b. S0 (a b) succeeds, with S1 bound to (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateInterleaved(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // temp7 keeps the frame from before S0 is bound. The resume promise needs it so that
            // the next attempt binds its own new segment.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame temp7 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resvel = null;
            // The same SegmentAtom object is bound into cframe and then widened in place by
            // setEnd. The bound value therefore always reflects the current split.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(segment))));
            // The update step first moves exp on and then sets the segment end to the new exp.
            // This keeps the segment exactly the elements between iseg and exp.
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, segment.setEnd(exp)) {
                if ((resvel = EvaluateSequence(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    // On the first split that matches, its frames are returned interleaved with a
                    // promise labelled 5. That promise re-enters EvaluateInterleaved at exp.cdr
                    // with temp7. Because the method returns here, the segment inside the returned
                    // frame is not widened afterwards.
                    return resvel.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new object[] {
                                        exp,
                                        iseg,
                                        temp7,
                                        env,
                                        globals}));
                }
            }
            // At the last split S0 spans the whole remainder and the sequence check runs on nil,
            // which fails in SkipMarker.
            return EvaluateSequence(exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Starts the space skip that may sit between S0 and the close bracket.
            return EvaluateSequenceSteps(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Uses the same skip pattern as EvaluateClauses, but for spaces after S0. Each SpaceChar
        /// is consumed, multiple frames are resumed through call label 4, and the first non-space
        /// position goes to SkipMarker. So (a, space, CloseBracketChar, c) matches with S0 (a) and
        /// S1 (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequenceSteps(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resvel = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame temp3 = cframe;
            while ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                // The loop advances only while elements equal SpaceChar.
                if ((resvel = MatchMarkerFrame(exp.car, temp3, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if (resvel.isSingletonStream()) {
                        temp3 = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(resvel.getHead()));
                        continue;
                    } else {
                        // Each frame resumes EvaluateSequenceSteps at the position after the
                        // consumed space.
                        return resvel.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[] {
                                            exp,
                                            iseg,
                                            env,
                                            globals}));
                    }
                } else {
                    // The first element that is not a space must be the close bracket, which
                    // SkipMarker checks.
                    return SkipMarker(exp, cframe, env, globals);
                }
            }
            // Running out of elements before a close bracket makes SkipMarker fail on nil.
            return SkipMarker(exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMarkerFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only SpaceChar matches, by equalp. Everything else gives theEmptyStream.
            if (!exp.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.SpaceChar)))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The match adds no binding, so the incoming frame is returned as the one-frame
            // result.
            return cframe;
        }

        /// <summary>
        /// Requires AtomTable.CloseBracketChar at exp and consumes it. What follows is bound as S1.
        /// An empty list or any other element gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SkipMarker(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                        && exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.CloseBracketChar)))) {
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The position after the bracket is both the segment start and the list passed on.
            return BindRemainder(exp, exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds S1 to a SegmentAtom from exp to Compound.nil, which covers everything after
            // the close bracket and may be empty. The extended frame is returned as the match
            // result.
            return ((cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Body for closure id 3. env is already extended with a match frame, so PrevIndexes,
            // S0 and S1 resolve through it.
            return RunQueryCore(env, globals);
        }

        /// <summary>
        /// Builds a list of PrevIndexes followed by the elements of S1 and passes it to
        /// ParseBracketArrayAccess. The head of the returned stream becomes target. Only a
        /// SegmentAtom target with at least one element continues; anything else gives
        /// Globals.FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunQueryCore(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // crossAppend onto nil adds the elements of S1 rather than S1 as one item. For
            // PrevIndexes p and S1 (c d), the argument list is (p c d).
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp target = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(RuleSymbols.ParseBracketArrayAccess).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S1).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)).getHead());
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bound = null;
            // A second match, against target, starts from its own empty frame.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((bound = EvaluateSegmentAtom(target, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Only the first frame of the second match is adjoined. BuildSegmentResult then
                // sees NewIndexes and S2 alongside the S0 bound by the outer match.
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(bound.getHead())));
                return BuildSegmentResult(env, globals);
            } else {
                // A non-segment target, or an empty segment, gives Globals.FALSE rather than
                // theEmptyStream.
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        }

        /// <summary>
        /// Defines Str in env as StringSymbol applied to the elements of S0. That evaluation is
        /// forced in full first because the next step reads Str. The method then applies Segment to
        /// a list whose first item is ConsSegment of the conditional value and NewIndexes, followed
        /// by the elements of S2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSegmentResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(RuleSymbols.Str, env.lookupVariable(RuleSymbols.StringSymbol).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S0).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)))).forceAllSolutions();
            // The conditional value comes from applying IsConstantDefined, obtained through
            // MUtils.the_sexecuting with SymbolTableVar, to the list (Str). That result is then
            // flatmapped through an ifinternalfunction whose labels 2216 and 2215 are the two
            // cases of ifmethod, in this env.
            return env.lookupVariable(RuleSymbols.Segment).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.ConsSegment).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.IsConstantDefined, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Str).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2216, 2215, this, env, globals))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.NewIndexes).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S2).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only a SegmentAtom is matched, with its elements read through segmentValue. Any
            // other Sexp fails.
            if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)) {
                return BindHeadAndRest(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env, globals);
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Binds NewIndexes to the first element and S2 to the rest. An empty segment fails. For
        /// the segment (n x y), NewIndexes is n and S2 is (x y).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadAndRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.NewIndexes, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindTail(exp, exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds S2 to everything from exp to the end, possibly nothing, and returns the
            // finished frame.
            return ((cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S2, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))));
        }

        /// <summary>
        /// Matcher for closure id 2. It accepts any non-empty list, binding Indexes to the first
        /// element and S0 to the rest. For example, (i a b) gives Indexes i and S0 (a b). Only the
        /// empty list fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Indexes, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindSegment(exp, exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds S0 to the elements after the first, possibly none, and returns the frame.
            return ((cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))));
        }

        /// <summary>
        /// Body for closure id 2. It applies Segment to Indexes followed by the elements of S0, so
        /// a match of (i a b) leads to Segment applied to (i a b).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyAssertion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Assigns Indexes its own current value and forces that step to finish before Segment
            // reads Indexes.
            env.setVariable(RuleSymbols.Indexes, env.lookupVariable(RuleSymbols.Indexes)).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.Segment).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.Indexes).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S0).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
        }

        /// <summary>
        /// Matcher for closure id 1. It binds XSymbol to the first element and S0 to the rest. The
        /// list is rejected when it is empty or when its first element equals Globals.TRUE or
        /// Globals.FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestConditionalBranch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                // A successful RequireTrue or RequireFalse makes this whole pattern fail. So (TRUE
                // a) and (FALSE a) are rejected, while (x a) goes on with S0 (a).
                if (RequireTrue(exp.car, cframe, env, globals) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } else if (RequireFalse(exp.car, cframe, env, globals) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                // The first element has passed both checks and is consumed. The remainder becomes
                // S0.
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindRest(exp, exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds S0 to the remaining elements, possibly none, and returns the frame.
            return ((cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))));
        }

        /// <summary>
        /// Succeeds with cframe only when exp equals Globals.FALSE by equalp. Otherwise it returns
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireFalse(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }

        /// <summary>
        /// Succeeds with cframe only when exp equals Globals.TRUE by equalp. Otherwise it returns
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireTrue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!exp.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }

        /// <summary>
        /// Body for closure id 1. It applies ParseIdentifier to Globals.FALSE, then XSymbol, then
        /// the elements of S0. For a match of (x a b), the argument list is (FALSE x a b).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyNegation(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.ParseIdentifier).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.XSymbol).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S0).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
        }

        /// <summary>
        /// Matcher for closure id 0. It binds BuildingDot to the first element, then searches the
        /// rest for AtomTable.MinusChar followed directly by AtomTable.GreaterThanChar. S0 is bound
        /// to the elements before that pair and S1 to the elements after it. An empty list fails at
        /// once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.BuildingDot, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return EvaluateGoalSequence(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Uses the same shortest-first split search as EvaluateInterleaved, with MatchGoalMarkers
        /// as the test. For the remainder (x MinusChar GreaterThanChar y z): S0 () fails because x
        /// is not MinusChar, and S0 (x) matches with S1 (y z). The promise labelled 0 resumes at
        /// exp.cdr with temp8, so a later MinusChar GreaterThanChar pair can give another split.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // temp8 is the frame without S0, kept for the resume promise.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame temp8 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resvel = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(segment))));
            // exp moves on before setEnd, so the segment always ends where the marker test starts.
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, segment.setEnd(exp)) {
                if ((resvel = MatchGoalMarkers(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return resvel.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] {
                                        exp,
                                        iseg,
                                        temp8,
                                        env,
                                        globals}));
                }
            }
            // With S0 covering the whole remainder there is nothing left to match, so
            // MatchGoalMarkers returns theEmptyStream.
            return MatchGoalMarkers(exp, cframe, env, globals);
        }

        /// <summary>
        /// The two atoms must be adjacent and in this order. A MinusChar followed by any other
        /// element, or by the end of the list, fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGoalMarkers(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                        && exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.MinusChar)))) {
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                        && exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.GreaterThanChar)))) {
                exp = exp.cdr;
            } else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindGoalRemainder(exp, exp, cframe, env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds S1 to everything after GreaterThanChar, possibly nothing, and returns the
            // frame.
            return ((cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))));
        }

        /// <summary>
        /// Body for closure id 0. It applies DollarDot to a two-item list. The first item is
        /// ParseIdentifier over FALSE followed by the elements of S0; the second is ParseIdentifier
        /// over TRUE followed by the elements of S1. For (h x MinusChar GreaterThanChar y z), the
        /// items are built from (FALSE x) and (TRUE y z).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildConditionalQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(RuleSymbols.DollarDot).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.ParseIdentifier).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S0).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.ParseIdentifier).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(env.lookupVariable(RuleSymbols.S1).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
        }

        /// <summary>
        /// Dispatches the callbacks created in this class. Labels 0, 4, 5 and 6 resume a matcher
        /// from the state array saved when the callback was built. Labels 1, 2, 3 and 7 run a rule
        /// body for one element of the match stream that apply flatmaps. Each label reads its state
        /// array in a fixed order, such as exp, iseg, frame, env and globals for label 5, so any
        /// change to a constructor call must be mirrored here.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resvel = null;
            switch (label) {
                case 0: {
                    // Resumes at state[0].cdr, the split after the one that already matched, with
                    // the frame saved from before S0 was bound.
                    resvel = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(EvaluateGoalSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])))));
                    break;
                }
                case 1: {
                    // Labels 1, 2, 3 and 7 adjoin the head of arg to the closure's own env. The
                    // result goes through the static InternalFunction.addjoinresult field, and
                    // globals come from state[0].
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    resvel = BuildConditionalQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                }
                case 2: {
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    resvel = ApplyNegation(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                }
                case 3: {
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    resvel = ApplyAssertion(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                }
                case 4: {
                    // Labels 4 and 6 take arg itself as the frame to continue with, from the
                    // position saved after the consumed space.
                    resvel = EvaluateSequenceSteps(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])));
                    break;
                }
                case 5: {
                    // Like label 0, this resumes the S0 search one split further on, with the
                    // frame saved before S0 was bound.
                    resvel = EvaluateInterleaved(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])));
                    break;
                }
                case 6: {
                    resvel = EvaluateClauses(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])));
                    break;
                }
                case 7: {
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    resvel = RunQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                }
            }
            return resvel;
        }
        /// <summary>
        /// Chooses which of the four patterns apply uses, from 0 to 3. The constructor sets it
        /// once.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The environment goes to ClosureAtom and becomes the env that apply and call extend with
        /// match frames.
        /// </summary>
        public QueryClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            closureid = cid;
        }

        /// <summary>
        /// Runs the matcher chosen by closureid on args, and exp decides the mode. When exp is
        /// RuleSymbols.CallXOperator, every frame in the match stream is fed to the body through
        /// flatmap and call, and no match gives theEmptyStream. Otherwise only the first frame is
        /// used, and no match returns exp if it is a SymbolAtom or throws
        /// OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resvel = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ptr = null;
            // Each case pairs a matcher with its body. Id 3 pairs EvaluateBindingForm with
            // RunQuery, 2 pairs BindFirstItem with ApplyAssertion, 1 pairs TestConditionalBranch
            // with ApplyNegation, and 0 pairs MatchHeadItem with BuildConditionalQuery.
            switch (closureid) {
                case 3: {
                    ptr = EvaluateBindingForm(args, env, globals);
                    if (ptr != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != RuleSymbols.CallXOperator) {
                            resvel = RunQuery(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(ptr.getHead()))), globals);
                        } else {
                            // Label 7 sends each frame through call to RunQuery in the extended
                            // env.
                            resvel = ptr.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[] {
                                                globals}));
                        }
                    }
                    break;
                }
                case 2: {
                    ptr = BindFirstItem(args, env, globals);
                    if (ptr != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != RuleSymbols.CallXOperator) {
                            resvel = ApplyAssertion(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(ptr.getHead()))), globals);
                        } else {
                            // Label 3 sends each frame through call to ApplyAssertion.
                            resvel = ptr.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] {
                                                globals}));
                        }
                    }
                    break;
                }
                case 1: {
                    ptr = TestConditionalBranch(args, env, globals);
                    if (ptr != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != RuleSymbols.CallXOperator) {
                            resvel = ApplyNegation(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(ptr.getHead()))), globals);
                        } else {
                            // Label 2 sends each frame through call to ApplyNegation.
                            resvel = ptr.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] {
                                                globals}));
                        }
                    }
                    break;
                }
                case 0: {
                    ptr = MatchHeadItem(args, env, globals);
                    if (ptr != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != RuleSymbols.CallXOperator) {
                            resvel = BuildConditionalQuery(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(ptr.getHead()))), globals);
                        } else {
                            // Label 1 sends each frame through call to BuildConditionalQuery.
                            resvel = ptr.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] {
                                                globals}));
                        }
                    }
                    break;
                }
            }
            // This no-match handling is shared by all four cases.
            if ((ptr == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                if ((exp == RuleSymbols.CallXOperator)) {
                    resvel = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } else {
                    // In direct mode an unmatched symbol is returned as it is. Any other unmatched
                    // value throws.
                    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                        resvel = exp;
                    } else {
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return resvel;
        }
    }
}
