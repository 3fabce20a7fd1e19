/*
 * Implements four pattern-matching rule bodies in one closure, and the id given at construction
 * picks which one runs. apply matches the argument list against that rule's pattern, which gives a
 * stream of binding frames, and then runs the rule's body in the closure environment extended with
 * a frame. Matching starts from the empty PairFrame.nil, checks a functor with WfeHelper and adds
 * Bindings, and several alternative patterns are joined lazily with interleave through
 * GenericPromise continuations. Continuations come back into the class through call and ifmethod
 * by integer label, carrying their arguments in an object array whose layout must match that
 * label's case. When exp is the marker m7956, ids 2 and 3 run the body over every matching frame
 * and a failed match yields the empty stream; otherwise the body sees only the first frame, and a
 * failed match returns a symbol exp or throws OutOfTheLanguageException.
 */
namespace PHPTyper.Closures8 {
    [System.Serializable]
    public class PageClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Branch targets for the ifinternalfunction built in EvaluateAndFlatten. Label 447 yields
        /// Globals.FALSE. Label 448 runs the value of z17991 through MUtils.the_sexecuting under
        /// z17943 and applies it to a one-element list holding the value of m8120, which
        /// BindTwoArguments bound. Any other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                case 447:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 448:
                    result = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.z17991)).apply(env.lookupVariable(SymbolTable2.m8120).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals);
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Pattern for id 3: the argument list must hold exactly one element, which is matched
        /// starting from the empty frame. An empty list, or two or more elements, gives the empty
        /// stream; for example (a b) fails at the cdr test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                    return EvaluateThenContinue(exp.car, cframe, env, globals);
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Runs the three alternative matches on exp, then flatmaps each resulting frame through
        /// call label 3, which adds a binding for the whole argument. The state array has three
        /// slots (exp, env, globals) because label 3 takes the frame from the stream element rather
        /// than from state.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateThenContinue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp13321 = null;
            tmp13321 = InterleaveResults(exp, cframe, env, globals);
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp13323 = tmp13321;
                PHPTyper.Closures8.PageClosure tmp13327 = this;
                int tmp13328 = 3;
                object[] tmp13326 = new object[3];
                tmp13326[0] = exp;
                tmp13326[1] = env;
                tmp13326[2] = globals;
                return tmp13323.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(tmp13327, tmp13328, tmp13326));
            }
        }
        
        /// <summary>
        /// Binds z18109 to the argument itself, so the body in ApplyLookupResult sees the original
        /// expression whichever alternative matched. The extended frame is returned directly as the
        /// Flowable result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindResult(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.z18109, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp))));
            return cframe;
        }
        
        /// <summary>
        /// Tries the z17919 functor pattern first and interleaves its frames with a promise for
        /// label 2, which tries z17923 and then m7926 in turn. The promise's four-slot state
        /// carries the frame as it was on entry, so each alternative starts from the same bindings
        /// and not from those of an earlier alternative.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveResults(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Copy captured for the promise; cframe is not reassigned in this method, so both hold
            // the entry frame.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame _cframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp13399 = null;
            tmp13399 = EvaluateFunctorSegment(exp, cframe, env, globals);
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp13401 = tmp13399;
                PHPTyper.Closures8.PageClosure tmp13405 = this;
                int tmp13406 = 2;
                object[] tmp13404 = new object[4];
                tmp13404[0] = exp;
                tmp13404[1] = _cframe;
                tmp13404[2] = env;
                tmp13404[3] = globals;
                return tmp13401.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(tmp13405, tmp13406, tmp13404));
            }
        }
        
        /// <summary>
        /// Target of call label 1, the last of the three alternatives.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return EvaluateIfFunctor(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Target of call label 2; that case interleaves this result with label 1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAlternate(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return EvaluateIfFunctorAlt(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Matches a term whose functor is m7926 and whose remaining list has exactly one element.
        /// A null from wfeFunctorCheckExpression means the functor check failed. No binding is
        /// added, so on success the frame comes back unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateIfFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, PHPTyper.Closures8.SymbolTable2.m7926);
            if (exp != null) {
                return ReturnFrameIfSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Succeeds only for a one-element list: (x) returns the frame as it is, while nil or (x y)
        /// returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                    return cframe;
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Matches functor z17923 and binds the remaining arguments as segment m7916, with no
        /// length restriction.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateIfFunctorAlt(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, PHPTyper.Closures8.SymbolTable2.z17923);
            if (exp != null) {
                return EvaluateSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds m7916 to a SegmentAtom running from exp to Compound.nil, so an empty rest binds an
        /// empty segment instead of failing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.m7916, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// First alternative: functor z17919, with the rest bound as segment m7916 in the same way
        /// as EvaluateIfFunctorAlt, so both alternatives produce frames of the same shape.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFunctorSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, PHPTyper.Closures8.SymbolTable2.z17919);
            if (exp != null) {
                return EvaluateSegmentBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Passes the same list as both the segment start and iseg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return BindSegmentAtom(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same binding as BindSegment: m7916 covers everything after the functor, up to
        /// Compound.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.m7916, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Body for id 3: runs the value of z18109 (the bound argument) through the_sexecuting
        /// under z17943 and applies the result to a one-element list holding the value of z17997.
        /// Both values are looked up in env, which is the closure environment adjoined with the
        /// match frame; null is passed as exp to the inner apply.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyLookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.z17943, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18109)).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals);
        }
        
        /// <summary>
        /// Pattern for id 2: exactly one argument, which must be a z18125 term with exactly two
        /// subterms.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                    return EvaluateFunctorArgs(exp.car, cframe, env, globals);
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, PHPTyper.Closures8.SymbolTable2.z18125);
            if (exp != null) {
                return BindTwoArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Requires exactly two elements: for (p q) it binds z18059 to p and then m8120 to q. Any
        /// other length returns the empty stream. The last cdr step leaves exp at nil and does not
        /// affect the frame that is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp.Length() == 2)) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.z18059, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.m8120, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Body for id 2: runs the value of z17989 under z17943 and applies it to a list holding
        /// the value of z18059. Each element of that result is then flatmapped through an
        /// ifinternalfunction whose labels 448 and 447 come back into ifmethod, so the output joins
        /// one stream per element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAndFlatten(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.z17943, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17989)).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18059).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(448, 447, this, env, globals));
        }
        
        /// <summary>
        /// Pattern for id 1: exactly one argument, accepted only if AMHelper.isType checks it
        /// against z17993. Success binds nothing and returns the empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                    // The empty then-branch lets success fall through to the frame return; only a
                    // failed type check exits early.
                    if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures8.SymbolTable2.z17993, exp.car, env, globals)) {
                    }
                    else {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    return cframe;
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Body for id 1 ignores its environment and yields Globals.FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Body for id 0: runs the values of z17989 and z17991 through the_sexecuting under z17957,
        /// each applied to an empty argument list. It then applies the value of z18093 to a
        /// two-element list holding those results, z17989's first and z17991's second.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyNestedCross(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18093).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.z17957, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17989)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals).crossCons(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.z17957, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17991)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals);
        }
        
        /// <summary>
        /// Continuation dispatch for GenericInternalFunction and GenericPromise, and each label
        /// expects its own state layout. Labels 0 and 4 take one slot (globals) and read the frame
        /// from the head of arg. Labels 1 and 2 take four slots (exp, frame, env, globals). Label 3
        /// takes three slots (exp, env, globals) and uses arg itself as the frame; any other label
        /// returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
                case 0:
                    // Adjoins the matched frame to the closure's own env field, not to an env from
                    // state. The result goes into the static InternalFunction.addjoinresult, which
                    // the next line reads straight back.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    result = EvaluateAndFlatten(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
                case 1:
                    result = EvaluateChecked(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])));
                    break;
                case 2:
                    // Second alternative. Its frames are interleaved with a promise for label 1,
                    // so the third alternative is deferred until the stream reaches it.
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmpStream = EvaluateAlternate(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3])));
                    PHPTyper.Closures8.PageClosure tmpClosure = this;
                    int tmpLabel = 1;
                    // The four slots are copied from the incoming state in the order that label 1
                    // reads them.
                    object[] tmpState = new object[4];
                    tmpState[0] = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0]));
                    tmpState[1] = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[1]));
                    tmpState[2] = ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[2]));
                    tmpState[3] = ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[3]));
                    result = tmpStream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(tmpClosure, tmpLabel, tmpState));
                    break;
                case 3:
                    // The stream element arg is the frame produced by the alternatives, and
                    // BindResult extends it.
                    result = BindResult(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                    break;
                case 4:
                    // Same steps as label 0, but these lead into id 3's body.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead())));
                    result = ApplyLookupResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                    break;
            }
            return result;
        }
        /// <summary>
        /// Selects which of the four rule patterns and bodies apply runs, 0 to 3; the constructor
        /// sets it once.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base ClosureAtom, and env later refers to it when frames are
        /// adjoined.
        /// </summary>
        public PageClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        : base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Matches args for the current closureid and then runs the body. For ids 2 and 3, an exp
        /// equal to m7956 flatmaps the body over every matching frame via call labels 0 and 4. Any
        /// other exp runs the body once, on the head frame only.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable arguments = null;
            object[] tmp14481;
            switch (closureid) {
                case 3:
                    arguments = EvaluateSingleArgument(args, env, globals);
                    if (arguments != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        // Non-marker exp: only the first matching frame reaches the body.
                        if (exp != PHPTyper.Closures8.SymbolTable2.m7956) {
                            return ApplyLookupResult(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arguments.getHead()))), globals);
                        }
                        else {
                            // Marker exp: every frame runs the body through call label 4, with
                            // globals as the only state slot.
                            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp14487 = arguments;
                            PHPTyper.Closures8.PageClosure tmp14489 = this;
                            int tmp14490 = 4;
                            tmp14481 = new object[1];
                            tmp14481[0] = globals;
                            return tmp14487.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(tmp14489, tmp14490, tmp14481));
                        }
                    }
                    break;
                case 2:
                    arguments = EvaluateList(args, env, globals);
                    if (arguments != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        // Same split as id 3: a non-marker exp uses the head frame, and the marker
                        // exp flatmaps through label 0.
                        if (exp != PHPTyper.Closures8.SymbolTable2.m7956) {
                            return EvaluateAndFlatten(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arguments.getHead()))), globals);
                        }
                        else {
                            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp14502 = arguments;
                            PHPTyper.Closures8.PageClosure tmp14504 = this;
                            int tmp14505 = 0;
                            tmp14481 = new object[1];
                            tmp14481[0] = globals;
                            return tmp14502.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(tmp14504, tmp14505, tmp14481));
                        }
                    }
                    break;
                case 1:
                    // Type-checked single argument. There is no marker split here: on success the
                    // head frame is used and the body yields FALSE.
                    arguments = CheckTypeArgument(args, env, globals);
                    if (arguments != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        return ReturnFalse(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arguments.getHead()))), globals);
                    }
                    break;
                case 0:
                    // Id 0 accepts only an empty argument list. The empty frame is adjoined, so
                    // the body runs in the closure environment with no new bindings.
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                        arguments = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        return ApplyNestedCross(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arguments.getHead()))), globals);
                    }
                    else {
                        // Any non-empty argument list fails the match and drops to the handling
                        // below.
                        arguments = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
            }
            // Reached after a failed match. The marker exp gives the empty stream, a symbol exp is
            // returned as it is (for example id 3 on (a b) with a symbol exp returns that symbol),
            // and any other exp raises OutOfTheLanguageException.
            if (arguments == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if (exp == PHPTyper.Closures8.SymbolTable2.m7956) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
                    return exp;
                }
                else {
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            // Reached only when no case ran, that is for a closureid outside 0 to 3; arguments is
            // then null and the null result is returned.
            return result;
        }
    }
}
