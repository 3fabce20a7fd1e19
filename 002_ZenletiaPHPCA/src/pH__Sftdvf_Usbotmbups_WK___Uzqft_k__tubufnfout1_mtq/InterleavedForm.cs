/*
 * Matches an s-expression against four alternative shapes and returns every successful binding
 * frame as one lazy stream. The four shapes are a plain form headed by z112963, a segment form
 * headed by z112905, and a true form and a false form, both headed by m12910. smatch starts from
 * an empty frame. EvaluateInterleaved computes the plain alternative right away and hands the rest
 * to a GenericPromise chain: call with tag 3 runs the segment alternative, tag 2 the true
 * alternative and tag 1 the false alternative. Each later alternative is therefore evaluated only
 * when the interleaved stream asks for more results. Tag 0 resumes the split search in
 * EvaluateSegmentClauses.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    
    /// <summary>
    /// Acts as a Property that the constructor registers in its environment under m12966, so the
    /// type checks below that use m12966 refer to this same form.
    /// </summary>
    [System.Serializable()]
    public class InterleavedForm : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
        
        /// <summary>
        /// Runs the plain-form match first and interleaves it with a promise tagged 3. When that
        /// promise is forced, call runs the segment branch, which chains on to the true and false
        /// branches. All alternatives start from the same frame and do not see each other's
        /// bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateInterleaved(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Kept so that the deferred alternatives receive the frame as it was on entry.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame originalFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable results = null;
            results = this.MatchPlainForm(exp, cframe, env, globals);
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = results;
                InterleavedForm callee = this;
                // Tag 3 selects the segment branch in call. The array layout (exp, frame, env,
                // globals) must match the casts in that case.
                int tag = 3;
                object[] promiseState = new object[4];
                promiseState[0] = exp;
                promiseState[1] = originalFrame;
                promiseState[2] = env;
                promiseState[3] = globals;
                return stream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(callee, tag, promiseState));
            }
        }
        
        /// <summary>
        /// Deferred entry point for the false alternative, reached through call with tag 1, the
        /// last link in the promise chain.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.MatchFalseForm(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Deferred entry point for the true alternative, reached through call with tag 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.MatchTrueForm(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Deferred entry point for the segment alternative, reached through call with tag 3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.MatchSegmentForm(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Accepts only expressions that WfeHelper approves for functor m12910. It then matches the
        /// cdr of the returned compound as false-form arguments, and yields the empty stream
        /// otherwise.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null) {
                return this.MatchFalseClause(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Walks the argument list by hand: the first element must equal Globals.FALSE, the second
        /// may be anything, and the third must pass the m12966 type check. Whatever follows is
        /// bound as a segment. For example, with arguments (FALSE x y z w), x is skipped, y is
        /// type-checked and (z w) is bound. A list too short at any step yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)) {
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            // The second argument is skipped without any check; only its presence is required.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            // Each isType call against m12966 checks that element with the form this class
            // registers, so nested forms are matched recursively through the same type.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12966, exp.car, env, globals))) {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            // The same list is passed as both the segment start and iseg; only the first argument
            // is used to build the binding.
            return this.BindFalseSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds m12914 to the segment that runs from exp to the end of the list. The single
        /// extended frame is returned as the result, which represents one match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFalseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12914, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Shares the m12910 functor check with MatchFalseForm, so one expression can be tried
        /// against both the true and false shapes. The first argument decides which of them can
        /// succeed.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null) {
                return this.MatchTrueClause(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Like MatchFalseClause, but the first argument must equal Globals.TRUE and no element is
        /// skipped. The second argument is type-checked against m12966 and the rest is bound. For
        /// example, (TRUE y z w) checks y and binds (z w).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)) {
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12966, exp.car, env, globals))) {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return this.BindTrueSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds m12798 to the remainder of the list after the type-checked element, again
        /// returning one extended frame as the sole match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTrueSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Accepts expressions WfeHelper approves for functor z112905 and searches the arguments
        /// for every place where an element passes the m12966 type check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112905)) != null) {
                return this.MatchSegmentClause(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Starts the split search with the segment start and the current position both at the
        /// first argument, so the first candidate prefix is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.EvaluateSegmentClauses(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Enumerates splits of the argument list into a prefix, bound to m12798, followed by one
        /// element of type m12966. The tail after that element is bound to z112819. For (a b c), it
        /// tries an empty prefix with a checked, then (a) with b checked, then (a b) with c
        /// checked. The first split that yields results is returned, interleaved with a tag 0
        /// promise that resumes the search one position later. Later splits are therefore only
        /// tried when more results are demanded.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentClauses(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The resumed search starts from the entry frame, so bindings from an earlier split do
            // not pile up under a later one.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame originalFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable results = null;
            // The segment starts empty at iseg..exp. It is bound once and then widened in place by
            // setEnd as the loop advances, so the frame's m12798 binding always covers the
            // elements before the element being tried.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, segment));
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                if ((results = this.MatchClauseBody(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    {
                        Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = results;
                        InterleavedForm callee = this;
                        // Tag 0 makes call re-enter this method with the cdr of the current
                        // position, keeping the same iseg. The fresh segment it builds then covers
                        // one more element.
                        int tag = 0;
                        object[] promiseState = new object[5];
                        promiseState[0] = exp;
                        promiseState[1] = iseg;
                        promiseState[2] = originalFrame;
                        promiseState[3] = env;
                        promiseState[4] = globals;
                        return stream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(callee, tag, promiseState));
                    }
                }
            // Reached only once exp is nil. MatchClauseBody then returns the empty stream, so a
            // list with no qualifying element produces no matches.
            return this.MatchClauseBody(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Requires a non-empty list whose first element passes the m12966 type check. It then
        /// binds everything after that element, and an empty list or a failed check yields the
        /// empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClauseBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (!(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12966, exp.car, env, globals))) {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return this.BindClauseSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds z112819 to the tail after the element that matched, producing the single frame for
        /// this split.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindClauseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Accepts expressions WfeHelper approves for functor z112963. The plain form puts no
        /// constraint on its arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPlainForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112963)) != null) {
                return this.MatchPlainClause(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Any argument list matches, including an empty one, since it is bound in full with no
        /// checks.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPlainClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return this.BindPlainSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds m12648 to the whole argument list as a segment ending at nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPlainSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12648, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Resumes deferred work for GenericPromise. The label selects the step and state holds the
        /// arguments captured when the promise was made, so each case's casts must mirror the array
        /// that created it.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                // Moves one element forward before resuming the split search, so the split that
                // just produced results is not repeated.
                case 0 : 
                    result = this.EvaluateSegmentClauses(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                    break;
                // Last link of the alternative chain: the false branch alone, with no further
                // promise.
                case 1 : 
                    result = this.MatchFalseBranch(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
                    break;
                // Runs the true branch now and defers the false branch behind a tag 1 promise,
                // passing the same captured state along.
                case 2 : 
                    {
                        Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = this.MatchTrueBranch(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
                        InterleavedForm callee = this;
                        int tag = 1;
                        object[] promiseState = new object[4];
                        promiseState[0] = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]);
                        promiseState[1] = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]);
                        promiseState[2] = ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]);
                        promiseState[3] = ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        result = stream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(callee, tag, promiseState));
                    }
                    break;
                // Runs the segment branch now and defers the true branch behind a tag 2 promise,
                // so the order of alternatives is plain, segment, true, false.
                case 3 : 
                    {
                        Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = this.MatchSegmentBranch(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
                        InterleavedForm callee = this;
                        int tag = 2;
                        object[] promiseState = new object[4];
                        promiseState[0] = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]);
                        promiseState[1] = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]);
                        promiseState[2] = ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]);
                        promiseState[3] = ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        result = stream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(callee, tag, promiseState));
                    }
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Stores the environment and globals in the base Property, gives it the type m12966, and
        /// defines m12966 in that environment as this instance. This registration is what lets the
        /// m12966 type checks above reach this form.
        /// </summary>
        public InterleavedForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
            base.env = e;
            base.globals = g;
            base.type = Symbols.m12966;
            base.env.defineVariable(Symbols.m12966, this);
        }
        
        /// <summary>
        /// Entry point for matching: it starts from the empty PairFrame.nil, so the only bindings
        /// in each result are the ones this form adds.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.EvaluateInterleaved(exp, frame, env, globals);
            return result;
        }
    }
}
