/*
 * Two closure classes whose instances carry a numeric id and a captured environment, with apply
 * dispatching on that id to one of several bodies. A body first matches its argument list, getting
 * a Frame of bindings or KStream.theEmptyStream on mismatch. On a match it adjoins that frame to
 * the captured environment and evaluates in it. Several bodies create a fresh instance of the same
 * class with another id and pass it to a runtime function such as MapSegment or IsAllInSegment, so
 * one class acts both as method and as per-element callback.
 */
namespace PHPTyper.Closures7 {
    using System;
    using Zenletia.Kablok.Runtime.datastructure;
    using Zenletia.Kablok.Runtime.drivers;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.evaluators;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.clashes;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    /// <summary>
    /// Closure over the environment given at construction; its behaviour is picked entirely by
    /// closureid, covering argument-set comparison, membership tests, cloning and flattening.
    /// </summary>
    [Serializable]
    public class ArithmeticPrimitive : ClosureAtom {
        /// <summary>
        /// Selects the body in apply and the pattern its arguments must match: ids 0 and 2 take no
        /// arguments, ids 1, 3, 4, 5 and 6 take exactly one.
        /// </summary>
        private int closureid;
        public ArithmeticPrimitive(int cid, Environment env, Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        /// <summary>
        /// Branch bodies handed to ifinternalfunction by SameArgs; env here is the environment
        /// SameArgs ran in, so Args and Self resolve as they did there.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable rlabel = null;
            switch (label) {
                // Branch that yields FALSE without further evaluation.
                case 327:
                    rlabel = Globals.FALSE;
                    break;
                // Reverse containment pass: closure 5 is built over env, so for each element of
                // the caller's Args it tests membership in Self's Args.
                case 328:
                    rlabel = env.lookupVariable(SymbolConstants.IsAllInSegment).apply(new ArithmeticPrimitive(5, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals);
                    break;
                default:
                    break;
            }
            return rlabel;
        }
        /// <summary>
        /// Matches args with the pattern for closureid, evaluates the chosen body in the captured
        /// environment extended by the match frame, and falls back on mismatch. An id outside the
        /// listed cases leaves value and rlabel null, so null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable rlabel = null;
            Flowable value = null;
            switch (this.closureid) {
                case 6:
                    // The single argument binds X; the frame's bindings shadow the captured
                    // environment only for this call.
                    value = MatchOwnArgElement(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.IsInArgs(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 5:
                    value = this.MatchSelfArgElement(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.IsInSelfArgs(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 3:
                    value = this.MatchCloneElement(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.CloneElement(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 1:
                    value = this.MatchFlattenElement(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.FlattenElement(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 4:
                    value = this.MatchSameArgs(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.SameArgs(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 2:
                    // Ids 0 and 2 accept only an empty argument list, so the body runs in an
                    // environment extended by an empty frame and sees Args from the captured
                    // environment.
                    if(args == Compound.nil) {
                        value = PairFrame.nil;
                        rlabel = this.CloneArgs(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    else {
                        value = KStream.theEmptyStream;
                    }
                    break;
                case 0:
                    if(args == Compound.nil) {
                        value = PairFrame.nil;
                        rlabel = this.FlattenArgs(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    else {
                        value = KStream.theEmptyStream;
                    }
                    break;
                default:
                    break;
            }
            // Mismatch fallback: under CallXOperator the failure becomes an empty stream; a symbol
            // expression is returned as it stands; any other expression is rejected with
            // OutOfTheLanguageException.
            if(value == KStream.theEmptyStream) {
                if(exp == SymbolConstants.CallXOperator) {
                    rlabel = KStream.theEmptyStream;
                }
                else if((exp is SymbolAtom)) {
                    rlabel = exp;
                }
                else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return rlabel;
        }
        /// <summary>
        /// Exactly one argument is required; it is bound to Args, shadowing any outer Args for
        /// SameArgs.
        /// </summary>
        public Flowable MatchSameArgs(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.Args, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Tests whether every element of Self's Args is in the given Args, then the result is
        /// flat-mapped through ifmethod branches 327 and 328. With Self's Args (a b) and argument
        /// (b a c), the first pass finds a and b; only the reverse pass notices c is missing from
        /// (a b), so the two passes together reject a superset.
        /// </summary>
        public Flowable SameArgs(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.IsAllInSegment).apply(new ArithmeticPrimitive(6, env, globals).crossCons(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(328, 327, this, env, globals));
        }
        /// <summary>
        /// Same one-argument pattern as the others, binding X for IsInArgs.
        /// </summary>
        public Flowable MatchOwnArgElement(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Applies the IsIn member obtained from X to a one-element list holding Args, the set
        /// bound by SameArgs in the captured environment.
        /// </summary>
        public Flowable IsInArgs(Environment env, Globals globals) {
            return MUtils.the_sexecuting(SymbolConstants.IsIn, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil), null, globals);
        }
        /// <summary>
        /// One-argument pattern binding X for IsInSelfArgs.
        /// </summary>
        public Flowable MatchSelfArgElement(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Like IsInArgs, but the target list is Args taken from Self rather than the caller's
        /// argument.
        /// </summary>
        public Flowable IsInSelfArgs(Environment env, Globals globals) {
            return MUtils.the_sexecuting(SymbolConstants.IsIn, env.lookupVariable(SymbolConstants.X)).apply(MUtils.the_sexecuting(SymbolConstants.Args, env.lookupVariable(SymbolConstants.Self)).crossCons(Compound.nil), null, globals);
        }
        /// <summary>
        /// Maps closure 3 over Args through MapSegment; closure 3 captures env, so each element is
        /// bound to X in its own call.
        /// </summary>
        public Flowable CloneArgs(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.MapSegment).apply(new ArithmeticPrimitive(3, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals);
        }
        public Flowable MatchCloneElement(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Applies the Clone member obtained from X to no arguments; MapSegment collects these
        /// per-element results.
        /// </summary>
        public Flowable CloneElement(Environment env, Globals globals) {
            return MUtils.the_sexecuting(SymbolConstants.Clone, env.lookupVariable(SymbolConstants.X)).apply(Compound.nil, null, globals);
        }
        /// <summary>
        /// Same shape as CloneArgs but maps closure 1, which flattens each element.
        /// </summary>
        public Flowable FlattenArgs(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.MapSegment).apply(new ArithmeticPrimitive(1, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals);
        }
        public Flowable MatchFlattenElement(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Applies the Flat member obtained from X to no arguments.
        /// </summary>
        public Flowable FlattenElement(Environment env, Globals globals) {
            return MUtils.the_sexecuting(SymbolConstants.Flat, env.lookupVariable(SymbolConstants.X)).apply(Compound.nil, null, globals);
        }
    }
}
namespace PHPTyper.Closures7 {
    using System;
    using Zenletia.Kablok.Runtime.datastructure;
    using Zenletia.Kablok.Runtime.drivers;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.evaluators;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.clashes;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    /// <summary>
    /// Closure dispatched by closureid covering argument access, a size stored from SegmentLength,
    /// a settable constructor and construction of a new value from converted elements.
    /// </summary>
    [Serializable]
    public class ListPrimitive : ClosureAtom {
        /// <summary>
        /// Ids 0, 1 and 3 take no arguments; ids 2 and 4 take exactly one.
        /// </summary>
        private int closureid;
        public ListPrimitive(int cid, Environment env, Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        /// <summary>
        /// Same match-then-evaluate protocol as ArithmeticPrimitive.apply, including the mismatch
        /// fallback and a null result for an unlisted id.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable rlabel = null;
            Flowable value = null;
            switch (this.closureid) {
                case 4:
                    value = this.MatchValueElement(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.ConvertElement(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 3:
                    // Construct runs only with an empty argument list, reading Args and
                    // MyConstructor from the captured environment.
                    if(args == Compound.nil) {
                        value = PairFrame.nil;
                        rlabel = this.Construct(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    else {
                        value = KStream.theEmptyStream;
                    }
                    break;
                case 2:
                    value = this.MatchConstructor(args, env, globals);
                    if(value != KStream.theEmptyStream) {
                        rlabel = this.SetConstructor(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    break;
                case 1:
                    if(args == Compound.nil) {
                        value = PairFrame.nil;
                        rlabel = this.SetSize(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    else {
                        value = KStream.theEmptyStream;
                    }
                    break;
                case 0:
                    if(args == Compound.nil) {
                        value = PairFrame.nil;
                        rlabel = this.GetArgs(this.env.adjoin((Frame)value.getHead()), globals);
                    }
                    else {
                        value = KStream.theEmptyStream;
                    }
                    break;
                default:
                    break;
            }
            // On mismatch: empty stream under CallXOperator, the expression itself when it is a
            // symbol, otherwise OutOfTheLanguageException.
            if(value == KStream.theEmptyStream) {
                if(exp == SymbolConstants.CallXOperator) {
                    rlabel = KStream.theEmptyStream;
                }
                else if((exp is SymbolAtom)) {
                    rlabel = exp;
                }
                else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return rlabel;
        }
        /// <summary>
        /// One-argument pattern binding X, used as the per-element callback of Construct.
        /// </summary>
        public Flowable MatchValueElement(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        public Flowable ConvertElement(Environment env, Globals globals) {
            return this.ConvertValue(env, globals);
        }
        /// <summary>
        /// Takes the head of X's Value result and tries two patterns in order. A TConstraint is
        /// wrapped through the Dynamic member obtained from it. MatchAny binds unconditionally, so
        /// any other value is returned unchanged.
        /// </summary>
        public Flowable ConvertValue(Environment env, Globals globals) {
            Sexp p = MUtils.the_sexecuting(SymbolConstants.Value, env.lookupVariable(SymbolConstants.X)).apply(Compound.nil, null, globals).getHead();
            Flowable value = null;
            Frame fr = PairFrame.nil;
            // The constraint test must come first; MatchAny would otherwise capture every value.
            if((KStream.theEmptyStream != (value = this.MatchConstrained(p, PairFrame.nil, env, globals)))) {
                env = env.adjoin((Frame)value.getHead());
                return MUtils.the_sexecuting(SymbolConstants.Dynamic, env.lookupVariable(SymbolConstants.R));
            }
            else if((KStream.theEmptyStream != (value = this.MatchAny(p, PairFrame.nil, env, globals)))) {
                env = env.adjoin((Frame)value.getHead());
                return env.lookupVariable(SymbolConstants.SymbolA);
            }
            else return Globals.FALSE;
        }
        /// <summary>
        /// Binds SymbolA to the value with no test, so this match never yields the empty stream.
        /// </summary>
        public Flowable MatchAny(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(SymbolConstants.SymbolA, ((Flowable)(expr))));
            return cframe;
        }
        /// <summary>
        /// Binds R only when AMHelper.isType reports the value as a TConstraint; otherwise signals
        /// a mismatch with the empty stream.
        /// </summary>
        public Flowable MatchConstrained(Sexp expr, Frame cframe, Environment env, Globals globals) {
            if(AMHelper.isType(SymbolConstants.TConstraint, expr, env, globals)) {
                cframe = cframe.addBinding(new Binding(SymbolConstants.R, ((Flowable)(expr))));
            }
            else {
                return KStream.theEmptyStream;
            }
            return cframe;
        }
        /// <summary>
        /// One-argument pattern binding Construc, read back by SetConstructor.
        /// </summary>
        public Flowable MatchConstructor(Compound exp, Environment env, Globals globals) {
            Frame fr = PairFrame.nil;
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                fr = fr.addBinding(new Binding(SymbolConstants.Construc, ((Flowable)(exp.car))));
                return fr;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Stores the argument into MyConstructor; Construct later reads it, so this must run
        /// before Construct.
        /// </summary>
        public Flowable SetConstructor(Environment env, Globals globals) {
            return env.setVariable(SymbolConstants.MyConstructor, env.lookupVariable(SymbolConstants.Construc));
        }
        /// <summary>
        /// Stores SegmentLength of Args into Size; for Args of three elements Size becomes whatever
        /// SegmentLength returns for that list.
        /// </summary>
        public Flowable SetSize(Environment env, Globals globals) {
            return env.setVariable(SymbolConstants.Size, env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil), null, globals));
        }
        public Flowable GetArgs(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.Args);
        }
        /// <summary>
        /// Calls MyConstructor with no arguments to get a builder. Args is mapped element-wise
        /// through closure 4 (ConvertValue) via MapSegment, crossAppend is applied with nil, and
        /// the builder is applied to that result.
        /// </summary>
        public Flowable Construct(Environment env, Globals globals) {
            return env.lookupVariable(SymbolConstants.MyConstructor).apply(Compound.nil, null, globals).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new ListPrimitive(4, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals);
        }
    }
}
