/*
 * Defines five closure atoms that share one evaluation path. apply lets MUtils.mmpat build a local
 * environment from symbol m8, the call's args and the captured env. Evaluate takes the head of
 * m8's value from that environment and passes it to MatchEval. MatchEval requires the z127
 * functor, and the binder then requires an exact argument count and binds the arguments by
 * position into a fresh frame. A successful frame is adjoined to the environment and m52 is looked
 * up there; any mismatch returns Compound.nil instead.
 */
namespace Zenletia.PHPCA.Maps {
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.streams.frameprocessors;
    using Zenletia.Kablok.Runtime.evaluator.streams.frameprocessors.composers;
    using Zenletia.Kablok.Runtime.evaluator.streams.frameprocessors.instantiators;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.checker;
    using MapSymbols = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx;
    /// <summary>
    /// Closure atom whose call form takes exactly two arguments after the z127 functor, bound in
    /// order to m20 and z149.
    /// </summary>
    [System.Serializable()]
    public class @dummypackage_dummyclass_ocicancel : ClosureAtom {
        
        
        /// <summary>
        /// The environment goes to ClosureAtom, and apply later reads it back through the inherited
        /// env field when it calls MUtils.mmpat.
        /// </summary>
        public @dummypackage_dummyclass_ocicancel(Environment env) : 
                base(env) {
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Environment lenv = null;
            // The cast assumes mmpat yields an Environment for these arguments; the result is
            // local to this call, and the captured env is not replaced.
            lenv = ((Environment)(MUtils.mmpat(MapSymbols.m8, args, env)));
            return Evaluate(lenv, globals);
        }
        
        public Flowable Evaluate(Environment env, Globals globals) {
            // The expression to match is the head of whatever m8 is bound to in the local
            // environment, not args itself.
            Sexp head = env.lookupVariable(MapSymbols.m8).getHead();
            Flowable wfrt = null;
            Frame cframe = PairFrame.nil;
            // KStream.theEmptyStream is the failure signal from MatchEval. Any other value carries
            // the binding frame, whose head is adjoined so the new bindings are visible to the
            // lookup that follows.
            if ((wfrt = MatchEval(head, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(wfrt.getHead())));
                // The result is whatever m52 resolves to in the extended environment, not one of
                // the argument bindings made here.
                return env.lookupVariable(MapSymbols.m52);
            }
            {
                wfrt = PairFrame.nil;
                // A malformed call yields Compound.nil rather than an exception, so callers see an
                // empty result.
                return Compound.nil;
            }
        }
        
        public Flowable MatchEval(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // wfeFunctorCheckExpression returns null when exp lacks the z127 functor; otherwise
            // the cdr of the returned compound is the argument list.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(MapSymbols.z127)))) != null) {
                return BindArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // The length is taken after the functor is dropped. A call with two arguments passes,
            // while one or three arguments fall through to the empty stream.
            if (exp.Length() == 2) {
                // addBinding returns the extended frame, so each result is reassigned to cframe.
                // Bindings follow argument position.
                cframe = cframe.addBinding(new Binding(MapSymbols.m20, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z149, ((Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            {
                return KStream.theEmptyStream;
            }
        }
    }
    /// <summary>
    /// Same path as the previous class, but the call must carry exactly three arguments, bound to
    /// m20, z121 and m22.
    /// </summary>
    [System.Serializable()]
    public class @dummypackage_dummyclass_ocicollappend : ClosureAtom {
        
        
        public @dummypackage_dummyclass_ocicollappend(Environment env) : 
                base(env) {
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Environment lenv = null;
            lenv = ((Environment)(MUtils.mmpat(MapSymbols.m8, args, env)));
            return Evaluate(lenv, globals);
        }
        
        public Flowable Evaluate(Environment env, Globals globals) {
            Sexp head = env.lookupVariable(MapSymbols.m8).getHead();
            Flowable wfrt = null;
            Frame cframe = PairFrame.nil;
            // Only a non-empty match reaches the adjoin; casting the head to Frame depends on the
            // binder returning a frame.
            if ((wfrt = MatchEval(head, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(wfrt.getHead())));
                return env.lookupVariable(MapSymbols.m52);
            }
            {
                wfrt = PairFrame.nil;
                return Compound.nil;
            }
        }
        
        public Flowable MatchEval(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // The functor check is the same z127 test used by every class here, so these atoms
            // differ only in arity and bound symbols.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(MapSymbols.z127)))) != null) {
                return BindArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // For arguments (a b c), this builds a frame with m20 bound to a, z121 to b and m22 to
            // c. Two or four arguments return the empty stream.
            if (exp.Length() == 3) {
                cframe = cframe.addBinding(new Binding(MapSymbols.m20, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z121, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.m22, ((Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            {
                return KStream.theEmptyStream;
            }
        }
    }
    /// <summary>
    /// Accepts two call shapes under the same functor: three arguments, or four arguments with the
    /// fourth bound to z123.
    /// </summary>
    [System.Serializable()]
    public class @dummypackage_dummyclass_ocicollassign : ClosureAtom {
        
        
        public @dummypackage_dummyclass_ocicollassign(Environment env) : 
                base(env) {
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Environment lenv = null;
            lenv = ((Environment)(MUtils.mmpat(MapSymbols.m8, args, env)));
            return Evaluate(lenv, globals);
        }
        
        public Flowable Evaluate(Environment env, Globals globals) {
            Sexp head = env.lookupVariable(MapSymbols.m8).getHead();
            Flowable wfrt = null;
            Frame cframe = PairFrame.nil;
            // The three-argument form is tried first. The two counts cannot both hold, so at most
            // one branch matches and the order does not change the result.
            if ((wfrt = MatchEvalThreeArgs(head, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(wfrt.getHead())));
                return env.lookupVariable(MapSymbols.m52);
            }
            else if ((wfrt = MatchEvalFourArgs(head, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(wfrt.getHead())));
                return env.lookupVariable(MapSymbols.m52);
            }
            {
                // Neither arity matched, so the result is nil, the same as a wrong functor.
                wfrt = PairFrame.nil;
                return Compound.nil;
            }
        }
        
        public Flowable MatchEvalFourArgs(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(MapSymbols.z127)))) != null) {
                return BindFourArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindFourArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // The first three bindings use the same symbols as the three-argument form, so m20,
            // z121 and m22 have the same positions in both shapes.
            if (exp.Length() == 4) {
                cframe = cframe.addBinding(new Binding(MapSymbols.m20, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z121, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.m22, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z123, ((Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchEvalThreeArgs(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(MapSymbols.z127)))) != null) {
                return BindThreeArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindThreeArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // For arguments (a b c), m20, z121 and m22 get a, b and c; four arguments fail here
            // and are left for the four-argument binder.
            if (exp.Length() == 3) {
                cframe = cframe.addBinding(new Binding(MapSymbols.m20, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z121, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.m22, ((Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            {
                return KStream.theEmptyStream;
            }
        }
    }
    /// <summary>
    /// Requires exactly four arguments, bound like the four-argument branch of the previous class
    /// but without a three-argument alternative.
    /// </summary>
    [System.Serializable()]
    public class @dummypackage_dummyclass_ocicollassignelem : ClosureAtom {
        
        
        public @dummypackage_dummyclass_ocicollassignelem(Environment env) : 
                base(env) {
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Environment lenv = null;
            lenv = ((Environment)(MUtils.mmpat(MapSymbols.m8, args, env)));
            return Evaluate(lenv, globals);
        }
        
        public Flowable Evaluate(Environment env, Globals globals) {
            Sexp head = env.lookupVariable(MapSymbols.m8).getHead();
            Flowable wfrt = null;
            Frame cframe = PairFrame.nil;
            // A three-argument call that the previous class would accept fails here and returns
            // Compound.nil.
            if ((wfrt = MatchEval(head, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(wfrt.getHead())));
                return env.lookupVariable(MapSymbols.m52);
            }
            {
                wfrt = PairFrame.nil;
                return Compound.nil;
            }
        }
        
        public Flowable MatchEval(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(MapSymbols.z127)))) != null) {
                return BindArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // With arguments (a b c d), bindings run m20, z121, m22, z123 in that order; a fifth
            // argument makes the count check fail.
            if (exp.Length() == 4) {
                cframe = cframe.addBinding(new Binding(MapSymbols.m20, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z121, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.m22, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z123, ((Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            {
                return KStream.theEmptyStream;
            }
        }
    }
    /// <summary>
    /// Binds the same three symbols in the same order as the three-argument forms above, differing
    /// only in which class is applied.
    /// </summary>
    [System.Serializable()]
    public class @dummypackage_dummyclass_ocicollgetelem : ClosureAtom {
        
        
        public @dummypackage_dummyclass_ocicollgetelem(Environment env) : 
                base(env) {
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Environment lenv = null;
            lenv = ((Environment)(MUtils.mmpat(MapSymbols.m8, args, env)));
            return Evaluate(lenv, globals);
        }
        
        public Flowable Evaluate(Environment env, Globals globals) {
            Sexp head = env.lookupVariable(MapSymbols.m8).getHead();
            Flowable wfrt = null;
            Frame cframe = PairFrame.nil;
            // As in the other classes, the extended environment exists only for the m52 lookup and
            // is then discarded.
            if ((wfrt = MatchEval(head, cframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(wfrt.getHead())));
                return env.lookupVariable(MapSymbols.m52);
            }
            {
                wfrt = PairFrame.nil;
                return Compound.nil;
            }
        }
        
        public Flowable MatchEval(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(MapSymbols.z127)))) != null) {
                return BindArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Exactly three arguments; any other count, including zero, gives the empty stream and
            // hence a nil result from Evaluate.
            if (exp.Length() == 3) {
                cframe = cframe.addBinding(new Binding(MapSymbols.m20, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.z121, ((Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MapSymbols.m22, ((Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
            {
                return KStream.theEmptyStream;
            }
        }
    }
}
