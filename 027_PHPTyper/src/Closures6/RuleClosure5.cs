/*
 * Implements four rule bodies for one closure type, and the closure id given at construction
 * chooses which one runs. apply runs that id's matcher over the argument list and, on success,
 * runs the body in the closure's environment extended with the matched frame. Matchers return a
 * stream of binding frames, or KStream.theEmptyStream when nothing matches, and the bodies read
 * their inputs back out of that frame through env.lookupVariable. Deferred steps are built as
 * GenericInternalFunction and GenericPromise objects that carry a label and a state array, and the
 * runtime calls back into call, which sends each label to the matching method here. When the
 * matcher fails, apply falls back on what its exp argument holds.
 */
using System;

namespace PHPTyper.Closures6
{
    [Serializable] 
    public class RuleClosure5 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Selects the rule that apply runs: 3 goes through ExpandSingleArgument, 2 through
        /// EvaluateSingleForm, 1 through MatchTypedElement and 0 through MatchTypedOnly; only these
        /// four ids have a case.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The env handed to the base constructor is the environment that every rule body extends
        /// with its match frame, both in apply and in the label 2 and 4 continuations of call.
        /// </summary>
        public RuleClosure5(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
            this.closureid = cid;
                    }
        /// <summary>
        /// exp acts as a mode switch. When it is the symbol KnownSymbols.z12789, rules 3 and 2 run
        /// their body for every match frame via flatmap, and a failed match yields the empty
        /// stream. For any other exp only the first frame (getHead) is used, and a failed match
        /// returns exp itself if it is a SymbolAtom or throws OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            // Holds the matcher output for the chosen rule; it is tested again after the switch to
            // decide whether the fallback applies.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable applrestult = null;
            switch (closureid) {
            // Rule 3: the single argument must pass the negative functor check and the guard in
            // ContinueWithMatch before ApplyExecutingRule runs.
            case 3: 
                {
                    applrestult = ExpandSingleArgument(args, env, globals);
                    if (applrestult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        // Outside z12789 mode only the head of the match stream is used. The
                        // flatmap branch runs the body once per frame through call label 4 and
                        // combines the results into one stream.
                        if (exp != KnownSymbols.z12789) {
                            result = ApplyExecutingRule(env.adjoin(applrestult.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        }
                        else
                        {
                            result = applrestult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[] { globals }));
                        }
                        
                    }
                }
                break;
            case 2: 
                {
                    // Rule 2: EvaluateSingleForm can yield several frames because it interleaves
                    // two functor alternatives, so the mode switch decides whether one frame or
                    // all of them reach DefineAndApplyList.
                    applrestult = EvaluateSingleForm(args, env, globals);
                    if (applrestult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != KnownSymbols.z12789) {
                            result = DefineAndApplyList(env.adjoin(applrestult.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        }
                        else
                        {
                            // Label 2 in call adjoins each frame onto the closure's env and runs
                            // DefineAndApplyList with the captured globals.
                            result = applrestult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals }));
                        }
                        
                    }
                }
                break;
            case 1: 
                {
                    // Rules 1 and 0 use the first frame whatever exp is; their matchers return
                    // either a single frame or the empty stream.
                    applrestult = MatchTypedElement(args, env, globals);
                    if (applrestult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = ApplyTypeRule(env.adjoin(applrestult.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                    }
                }
                break;
            case 0: 
                {
                    // Rule 0 uses the same type test as rule 1 but runs DefineTypeBinding, which
                    // defines m2758 in env and returns its value.
                    applrestult = MatchTypedOnly(args, env, globals);
                    if (applrestult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = DefineTypeBinding(env.adjoin(applrestult.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                    }
                }
                break;
            }
            // Reached for any rule whose matcher failed, including rules 3 and 2 in z12789 mode.
            // There a failure just means no solutions; otherwise a symbol exp is returned
            // unchanged and anything else is rejected.
            if (applrestult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if (exp == KnownSymbols.z12789) {
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                    result = exp;
                }
                else {
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
                
            }
            return result;
        }
        /// <summary>
        /// Accepts only an argument list of exactly one element, e.g. (a) but not () or (a b). The
        /// element goes through BindExpression starting from an empty PairFrame, and the resulting
        /// frame then goes through the guard in ContinueWithMatch.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return ContinueWithMatch(BindExpression(exp.car, frame, env, globals), env, globals);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        /// <summary>
        /// Guard step: evaluates ApplyToEmptyList in env extended with the match frame and keeps
        /// the match only when the guard yields something other than Globals.FALSE. An empty guard
        /// result rejects the match. A longer stream is flatmapped through call label 3, so the
        /// match frame is repeated once for each non-FALSE guard value and dropped for each FALSE
        /// one.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueWithMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            else
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable guardresult = null;
                guardresult = ApplyToEmptyList(env.adjoin(matchresult as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                if (guardresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    guardresult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if (guardresult.isSingletonStream()) {
                    // For a singleton stream, the stream object itself is compared with
                    // Globals.FALSE.
                    if (guardresult != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                        guardresult = matchresult;
                    }
                    else
                    {
                        guardresult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    
                }
                else
                {
                    guardresult = guardresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { matchresult }));
                }
                
                return guardresult;
            }
            
        }
        /// <summary>
        /// Looks up the callable bound to z12713 and applies it to a one-element argument list
        /// holding the value of z12761, which BindExpression set to the argument. crossCons onto
        /// nil is how argument lists are built throughout, e.g. x.crossCons(y.crossCons(nil)) for
        /// two arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        /// <summary>
        /// Negative match: if exp passes WfeHelper.wfeFunctorCheckExpression against z12627 and
        /// exactly one element follows it, the argument is rejected with the empty stream. Any
        /// other exp, including such a form with zero or several following elements, is accepted
        /// and bound to z12761.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (MatchTailAfterFunctor(exp, cframe, env, globals) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            {
                // The frame returned by addBinding is itself the success value, used by
                // ContinueWithMatch as a one-frame stream.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
                return cframe;
            }
            
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailAfterFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A null result means exp failed the check against z12627. Otherwise the cdr, meaning
            // the elements after the first, must be a one-element list.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627);
            if (exp != null) {
                return RequireSingleElement((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr, cframe, env, globals);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        /// <summary>
        /// Succeeds with cframe unchanged when exp has exactly one element, while nil and longer
        /// lists give the empty stream. No binding is added because the caller only tests for
        /// success.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        /// <summary>
        /// Body of rule 3: passes the symbol m2756 and the value of m2644 to MUtils.the_sexecuting,
        /// then applies what it returns to a one-element list holding the matched argument from
        /// z12761.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyExecutingRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        /// <summary>
        /// Same one-element rule as ExpandSingleArgument, but the element is matched against two
        /// functor alternatives rather than the negative check, with no guard afterwards.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return EvaluateWithAlternatives(exp.car, frame, env, globals);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        /// <summary>
        /// Each frame from InterleaveAlternatives holds only the m2614 segment binding. Call label
        /// 1 extends it with z12761 bound to the whole element, so rule 2's body sees both the
        /// operands and the original form.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateWithAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
            frame = InterleaveAlternatives(exp, cframe, env, globals);
            return frame.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp, env, globals }));
        }
        /// <summary>
        /// Target of call label 1; cframe here is the frame supplied by flatmap, not a fresh one.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAsCurrent(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        /// <summary>
        /// Tries z12617 first and interleaves its frames with a GenericPromise (label 0) that wraps
        /// the z12621 attempt, so that attempt runs through call when the stream reaches it. Either
        /// alternative, or neither, may match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // frame keeps the incoming cframe for the promise's state array, which call label 0
            // unpacks in the order exp, frame, env, globals.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame2 = null;
            frame2 = MatchFunctorRest(exp, cframe, env, globals);
            return frame2.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { exp, frame, env, globals }));
        }
        /// <summary>
        /// Target of call label 0; forwards to the z12621 check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorAlternative(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchFunctorHead(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // On passing the check, the elements after the first become the segment bound to
            // m2614; a failed check gives the empty stream.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621);
            if (exp != null) {
                return MatchSegmentTail((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr, cframe, env, globals);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds m2614 to a SegmentAtom running from exp up to nil, which is the whole remaining
        /// list; for a checked form (h a b) the segment covers a and b.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorRest(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same shape as MatchFunctorHead but for z12617, the alternative that the interleave
            // tries first.
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617);
            if (exp != null) {
                return MatchFunctorSegment((exp as Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound).cdr, cframe, env, globals);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindRestSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Same binding as BindSegment. Both alternatives put their operands under m2614, so rule
        /// 2's body reads them the same way whichever one matched.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Body of rule 2. It first defines m2772 as the result of MUtils.the_sexecuting for m2766
        /// and the matched form, applied to the value of m2644. It then passes m2772 and the form
        /// to the callable bound to m2760 and returns m2772's value. Each result is forced with
        /// forceAllSolutions before the next step, and the second step looks up m2772, so the
        /// definition has to come first.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndApplyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)) as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)).forceAllSolutions();
            // DefineTypeBinding calls m2760 with the same argument order: the newly defined
            // variable, then the matched element.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }
        /// <summary>
        /// Accepts a one-element argument list whose element satisfies AMHelper.isType for z12765
        /// and returns a frame with that element bound to z12761. A wrong count or a failed type
        /// test yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) {
                    frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
                }
                else
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                
                return frame;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        /// <summary>
        /// Body of rule 1: applies the callable bound to z12617 to the value of m2644 and the
        /// matched element. It hands that result with m2678 to MUtils.the_sexecuting and applies
        /// the outcome to an empty argument list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTypeRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// Same test and binding as MatchTypedElement; it feeds rule 0 instead of rule 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedOnly(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) {
                    frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
                }
                else
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                
                return frame;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
        }
        /// <summary>
        /// Body of rule 0. It defines m2758 as the result of calling z12759's value with no
        /// arguments, then runs three forced steps against m2758. These are the_sexecuting for
        /// z12681 with m2650's value, the m2760 callable with m2758 and the matched element, and
        /// the_sexecuting for z12693 on the element's converted form. Each step looks up m2758, so
        /// the definition has to come first.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)) as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)).forceAllSolutions();
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // The inner the_sexecuting call for m2690 on the element is applied with no arguments
            // first, and its result becomes the single argument of the outer z12693 call.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2758);
        }
        /// <summary>
        /// Callback entry for the GenericPromise and GenericInternalFunction objects created above.
        /// label picks the continuation, state is the array captured at creation, and arg is the
        /// stream element being mapped, which label 0 does not use. Labels outside 0 to 4 return
        /// null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 0: 
                {
                    // State order matches InterleaveAlternatives: exp, frame, env, globals.
                    result = MatchFunctorAlternative(state[0] as Zenletia.Kablok.Runtime.parser.sexpressions.Sexp, state[1] as Zenletia.Kablok.Runtime.evaluator.environments.Frame, state[2] as Zenletia.Kablok.Runtime.evaluator.environments.Environment, state[3] as Zenletia.Kablok.Runtime.evaluator.Globals);
                }
                break;
            case 1: 
                {
                    // State from EvaluateWithAlternatives is exp, env, globals; the frame to
                    // extend arrives as arg.
                    result = BindAsCurrent(state[0] as Zenletia.Kablok.Runtime.parser.sexpressions.Sexp, arg as Zenletia.Kablok.Runtime.evaluator.environments.Frame, state[1] as Zenletia.Kablok.Runtime.evaluator.environments.Environment, state[2] as Zenletia.Kablok.Runtime.evaluator.Globals);
                }
                break;
            case 2: 
                {
                    // Adjoins onto the closure's own env field, as apply does. addjoinresult is a
                    // static field of InternalFunction, so it holds whichever environment was
                    // stored last; here it is read right after being set.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                    result = DefineAndApplyList(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, state[0] as Zenletia.Kablok.Runtime.evaluator.Globals);
                }
                break;
            case 3: 
                {
                    // Applied to each guard value from ContinueWithMatch: a non-FALSE value yields
                    // the captured match frame, and FALSE yields no solution. The cast to object
                    // makes this a reference comparison.
                    if ((object)arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                        result = state[0] as Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
                    }
                    else
                    {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }
                break;
            case 4: 
                {
                    // Same steps as label 2, ending in the rule 3 body ApplyExecutingRule.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                    result = ApplyExecutingRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, state[0] as Zenletia.Kablok.Runtime.evaluator.Globals);
                }
                break;
            }
            return result;
        }
    }
}
