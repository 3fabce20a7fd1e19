/*
 * Matches an expression against four alternative shapes and returns a lazy stream of binding
 * frames, one for each way it fits. smatch starts from an empty frame, and MatchRule tries the
 * single-argument shape at once. The segment, true and false shapes are chained through
 * GenericPromise continuations that call dispatches, so each later alternative is computed only
 * when the stream is pulled that far. A failed shape yields KStream.theEmptyStream, and a success
 * returns the extended Frame itself as its result. Element checks use the symbol this rule
 * registers itself under, so nested expressions are matched recursively.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.tools;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.predicates;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    /// <summary>
    /// Rule object whose environment, globals and type symbol are set by the constructor, and whose
    /// alternatives are resumed through the labels handled in call.
    /// </summary>
    [Serializable]
    public class NewObjectRule : Property {
        /// <summary>
        /// The results come in this order: the single-argument shape, then label 3 (segment), which
        /// chains label 2 (true), which chains label 1 (false), all merged with interleave.
        /// </summary>
        public Flowable MatchRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Frame frame1 = cframe;
            Flowable res = null;
            // The promise keeps frame1, the caller's frame, so every later alternative starts from
            // the same bindings as this one.
            res = (Flowable)(MatchSingleArgument(exp, cframe, env, globals));
            return
            res.interleave(new GenericPromise(this, 3, new object[4]{exp, frame1, env, globals})
);
        }
        public Flowable MatchFalseAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return
            MatchFalsePattern(exp, cframe, env, globals);
        }
        public Flowable MatchTrueAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return
            MatchTruePattern(exp, cframe, env, globals);
        }
        public Flowable MatchSegmentAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return
            MatchSegmentPattern(exp, cframe, env, globals);
        }
        public Flowable MatchFalsePattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Only a compound headed by Symbols.m12910 gets here, and its argument list is the cdr
            // after that head.
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null) return
            MatchFalseArguments(((Compound)(Sexp)exp).cdr, cframe, env, globals);
            else return
            KStream.theEmptyStream;
        }
        public Flowable MatchFalseArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // The first argument must be equalp to Globals.FALSE; a missing or different first
            // argument ends this shape with no result.
            if(exp != Compound.nil && exp.car.equalp(Globals.FALSE)) exp = exp.cdr;
            else return
            KStream.theEmptyStream;
            // The second argument is skipped without any test and only has to be present.
            if(exp != Compound.nil) exp = exp.cdr;
            else return
            KStream.theEmptyStream;
            if(exp != Compound.nil) {
                // The third argument must pass AMHelper.isType against Symbols.m13068, the symbol
                // this rule is defined under in the constructor.
                if(!AMHelper.isType(Symbols.m13068, exp.car, env, globals)) return
                KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else return
            KStream.theEmptyStream;
            // Whatever follows the third argument, including nothing, becomes the rest segment.
            return
            BindFalseRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Symbols.m12914 to a segment running from exp to the end of the list, so an empty
        /// tail binds an empty segment.
        /// </summary>
        public Flowable BindFalseRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return
            cframe = cframe.addBinding(new Binding(Symbols.m12914,
                new SegmentAtom(exp, Compound.nil)
            ));
        }
        public Flowable MatchTruePattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null) return
            MatchTrueArguments(((Compound)(Sexp)exp).cdr, cframe, env, globals);
            else return
            KStream.theEmptyStream;
        }
        public Flowable MatchTrueArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            // The true shape has no ignored slot: after Globals.TRUE the very next argument must
            // pass the type check, and the rest binds to Symbols.m12798.
            if(exp != Compound.nil && exp.car.equalp(Globals.TRUE)) exp = exp.cdr;
            else return
            KStream.theEmptyStream;
            if(exp != Compound.nil) {
                if(!AMHelper.isType(Symbols.m13068, exp.car, env, globals)) return
                KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else return
            KStream.theEmptyStream;
            return
            BindTrueRest(exp, exp, cframe, env, globals);
        }
        public Flowable BindTrueRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return
            cframe = cframe.addBinding(new Binding(Symbols.m12798,
                new SegmentAtom(exp, Compound.nil)
            ));
        }
        public Flowable MatchSegmentPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // The segment shape uses its own head symbol, Symbols.z112905, and accepts any number
            // of arguments.
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112905)) != null) return
            MatchSegmentArguments(((Compound)(Sexp)exp).cdr, cframe, env, globals);
            else return
            KStream.theEmptyStream;
        }
        public Flowable MatchSegmentArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            return
            MatchSegmentSplit(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Splits the arguments into a prefix bound to Symbols.m12798, one element that passes the
        /// type check, and a tail. For (a b c) where only b passes, a fails, the prefix grows to
        /// (a), b passes, and the tail binds to (c).
        /// </summary>
        public Flowable MatchSegmentSplit(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame frame1 = cframe;
            Flowable res = null;
            // The prefix segment starts at iseg and ends at exp, so at first it is empty.
            SegmentAtom sa = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols.m12798,
            sa
            ));
            // Each failed position moves exp on one element and stretches the prefix end with it.
            for(; exp != Compound.nil; exp = exp.cdr, sa.setEnd(exp))
            {
            // On the first success the search stops, and a promise with label 0 holds the matched
            // position so it can go on from the next element later.
            if((res = (Flowable)(MatchTypedTail(exp, cframe, env, globals))) != KStream.theEmptyStream) return
            res.interleave(new GenericPromise(this, 0, new object[5]{exp, iseg, frame1, env, globals})
);
            }

            // After the loop exp is nil, so this call always yields the empty stream.
            return
            MatchTypedTail(exp, cframe, env, globals);
        }
        /// <summary>
        /// Needs at least one element, type-checks only the first, and binds everything after it as
        /// the tail under Symbols.z112819.
        /// </summary>
        public Flowable MatchTypedTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            if(exp != Compound.nil) {
                if(!AMHelper.isType(Symbols.m13068, exp.car, env, globals)) return
                KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else return
            KStream.theEmptyStream;
            return
            BindTail(exp, exp, cframe, env, globals);
        }
        public Flowable BindTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return
            cframe = cframe.addBinding(new Binding(Symbols.z112819,
                new SegmentAtom(exp, Compound.nil)
            ));
        }
        public Flowable MatchSingleArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z113065)) != null) return
            MatchSingleArgumentBody(((Compound)(Sexp)exp).cdr, cframe, env, globals);
            else return
            KStream.theEmptyStream;
        }
        public Flowable MatchSingleArgumentBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Matches only a list of exactly one argument and binds that argument to
            // Symbols.z112997; an empty or longer list fails.
            if(exp != Compound.nil && exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(Symbols.z112997, exp.car)
                );
                return
                cframe;
            }
            else return
            KStream.theEmptyStream;
        }
        /// <summary>
        /// Resumes a deferred step by label, reading its arguments back from state in the same
        /// order the matching GenericPromise stored them.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable res = null;
            switch(label) {
                // state[0] is the position that last matched, so its cdr moves the split one
                // element on; at the last element this is nil and gives no more results.
                case 0: res = (Flowable)(MatchSegmentSplit(((Compound)(Sexp)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4])); break;
                case 1: res = (Flowable)(MatchFalseAlternative((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3])); break;
                case 2: {
                    Flowable cvar = MatchTrueAlternative((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                    // Label 2 yields the true-shape results and defers the false shape behind
                    // them.
                    res = (Flowable)(cvar.interleave(new GenericPromise(this, 1, new object[4]{(Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]})));
                    break;
                }
                case 3: {
                    Flowable cvar = MatchSegmentAlternative((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                    // Label 3 yields the segment-shape results and defers label 2 behind them.
                    res = (Flowable)(cvar.interleave(new GenericPromise(this, 2, new object[4]{(Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]})));
                    break;
                }
            }
            return res;}
        public NewObjectRule(Environment e, Globals g) {
            env = e;
            globals = g;
            type = Symbols.m13068;
            // Registering the rule under its own type symbol makes AMHelper.isType checks on
            // Symbols.m13068 refer back to this rule.
            env.defineVariable(Symbols.m13068, this);
        }
        public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
            Flowable res = null;
            // Matching begins from PairFrame.nil, so the frame holds no bindings before the first
            // shape is tried.
            Frame frame = PairFrame.nil;
            res = (Flowable)(MatchRule(exp, frame, env, globals));
            return
            res;
        }
    }
}
