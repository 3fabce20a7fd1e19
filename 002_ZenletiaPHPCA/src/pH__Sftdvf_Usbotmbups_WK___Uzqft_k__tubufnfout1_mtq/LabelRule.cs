/*
 * Matches an s-expression against four alternative patterns and returns a lazy stream of binding
 * frames, one for each way the expression fits. smatch starts from an empty PairFrame and calls
 * MatchAll, which yields form 1's results and interleaves them with a GenericPromise. Through the
 * call labels, that promise lazily chains form 2 (label 3), form 3 (label 2) and form 4 (label 1).
 * Each MatchFormN checks the functor with WfeHelper, walks the argument cells one at a time, and
 * returns KStream.theEmptyStream at the first failed check. Several forms test an argument with
 * isType against Symbols.m12932, the same symbol the constructor sets as this rule's type.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.matcher;
    
    [System.Serializable()]
    public class LabelRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property {
        /// <summary>
        /// Form 1's results come first. Forms 2, 3 and 4 are reached only when the interleaved
        /// stream forces the label 3 promise, so later forms do no work until their results are
        /// demanded.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAll(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame is saved under a separate name so that the promise captures exactly the
            // frame this call received.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cf_217 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
            _result = MatchForm1(exp, cframe, env, globals);
            // The state array order (exp, frame, env, globals) must match the casts in the label 3
            // case of call.
            return _result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object [] {
                        exp, 
                        cf_217, 
                        env, 
                        globals}));
        }
        
        /// <summary>
        /// The TryFormN wrappers give call a single entry point per form with the plain Sexp
        /// signature that the promise state holds.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryForm4(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchForm4(exp, cframe, env, globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryForm3(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchForm3(exp, cframe, env, globals);
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryForm2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchForm2(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Shares its functor with form 3; the two differ only in their argument checks.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm4(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A non-null result is the matched expression, whose cdr is the argument list passed
            // on below.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112875)) != null) {
                return MatchForm4Args(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Succeeds only for exactly three arguments: the first equal to Globals.FALSE, any second
        /// value, and a third that is of type Symbols.m12932. No bindings are added.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm4Args(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp.Length() == 3)) {
                // The first argument is compared with equalp, so any value other than FALSE
                // rejects the match at once.
                if ((!exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                    // The first step skips FALSE and the second skips the middle argument, which
                    // is never inspected. This leaves exp on the third argument.
                    exp = exp.cdr;
                    exp = exp.cdr;
                    if ((!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12932, exp.car, env, globals))) {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    else {
                        exp = exp.cdr;
                        // On success the unchanged input frame is returned as the result, so a
                        // form 4 match contributes the caller's bindings and nothing more.
                        return cframe;
                    }
                }
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Same functor as form 4, but this form accepts any number of arguments of two or more.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm3(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112875)) != null) {
                return MatchForm3Args(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Requires the first argument to equal Globals.TRUE and the second to be of type
        /// Symbols.m12932. Whatever follows, possibly nothing, is bound as a segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm3Args(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The nil test must come first, because reading car of an empty list would fail; an
            // empty argument list fails the match.
            if ((!(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE))) {
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // Fails when TRUE is the only argument, since the type check needs a second element.
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if ((!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12932, exp.car, env, globals))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // exp now points just past the second argument. For (TRUE x a b), the tail (a b) is
            // bound.
            return BindForm3Tail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Symbols.m12798 to the segment running from exp to the end of the list. The iseg
        /// argument is not used here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindForm3Tail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Has its own functor, Symbols.m12870. The arguments must contain at least one element of
        /// type Symbols.m12932, and every such position is reported as a separate match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12870)) != null) {
                return MatchForm2Args(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Starts the split search with an empty prefix: the segment begins and ends at the first
        /// argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm2Args(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return MatchForm2Segment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Searches left to right for an argument of type Symbols.m12932. Everything before it is
        /// bound to Symbols.m12798 as the segment [iseg, exp), and everything after it to
        /// Symbols.z112819. For (a b c) where b has the type: a fails, exp moves to (b c) and the
        /// segment grows to (a). Then b succeeds, binding Symbols.z112819 to (c), and the promise
        /// resumes the search from (c) with iseg still (a b c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm2Segment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The frame before the segment binding is kept so that a resumed search adds its own
            // Symbols.m12798 binding to the caller's frame.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cf_218 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
            // The segment starts empty, with its start and end both at exp. setEnd below extends
            // this object as exp advances.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, seg));
            while ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                // The first hit returns right away, and later split points are left to the
                // promise. Without the interleave, only the leftmost qualifying argument would be
                // found.
                if ((_result = MatchForm2Rest(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    return _result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object [] {
                                exp, 
                                iseg, 
                                cf_218, 
                                env, 
                                globals}));
                }
                // The argument that just failed becomes part of the prefix: exp advances one cell
                // and the segment end follows it.
                exp = exp.cdr;
                seg.setEnd(exp);
            }
            // This is reached only when exp is nil, and MatchForm2Rest then returns the empty
            // stream.
            return MatchForm2Rest(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Checks that the argument at exp is of type Symbols.m12932, then binds whatever follows
        /// it. An empty remainder means there is nothing to test and is a failure.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm2Rest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                if ((!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12932, exp.car, env, globals))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // For a remainder of (b c), where b has the type, the tail (c) is passed on for
            // binding.
            return BindForm2Tail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Symbols.z112819 to the segment from exp to the end of the list. This is an empty
        /// segment when the typed argument was the last one.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindForm2Tail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// The simplest form: any expression with functor Symbols.z112929 matches, whatever its
        /// arguments are.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm1(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112929)) != null) {
                return MatchForm1Args(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// There are no checks, so even an empty argument list gives a match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchForm1Args(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindForm1Segment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Symbols.m12648 to the whole argument list as a single segment. The frame is
        /// returned as the result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindForm1Segment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12648, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Resumes deferred work for each GenericPromise created in this class. The state array
        /// layout depends on the label: label 0 holds (exp, iseg, frame, env, globals), and labels
        /// 1 to 3 hold (exp, frame, env, globals).
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
            switch (label) {
                // Continues the form 2 split search from the cell after the one that last matched,
                // with the same segment start and the saved frame.
                case 0:
                    // The cdr is taken here, so the stored exp is the position that already
                    // matched and is not retried.
                    _result = MatchForm2Segment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])));
                    break;
                case 1:
                    _result = TryForm4(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])));
                    break;
                // Runs form 3 and defers form 4 behind it, which keeps the chain lazy.
                case 2:
                    _result = TryForm3(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object [] {
                                    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), 
                                    ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), 
                                    ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), 
                                    ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
                // Runs form 2 and defers forms 3 and 4 behind it. This is the entry point of the
                // chain that MatchAll starts.
                case 3:
                    _result = TryForm2(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object [] {
                                    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), 
                                    ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), 
                                    ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), 
                                    ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]))}));
                    break;
            }
            // An unknown label falls through the switch and returns null.
            return _result;
        }
        
        /// <summary>
        /// Stores the environment and globals on the base Property. The rule then defines itself in
        /// that environment under the same symbol it uses as its type.
        /// </summary>
        public LabelRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
            this.env = e;
            this.globals = g;
            this.type = Symbols.m12932;
            // This defines Symbols.m12932 in env as this rule, so the isType checks above name the
            // same symbol.
            this.env.defineVariable(Symbols.m12932, this);
        }

        /// <summary>
        /// The entry point: matching starts with no bindings, and the caller gets the lazy stream
        /// of every frame the four forms produce.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
            // PairFrame.nil serves as the empty starting frame, so every result frame holds only
            // bindings added by this rule's forms.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame start = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            _result = MatchAll(exp, start, env, globals);
            return _result;
        }
    }
}
