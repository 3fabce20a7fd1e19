/*
 * Matches an expression against the pattern registered under Symbols.z112857 and produces a lazy
 * stream of binding frames. smatch starts from an empty PairFrame, and MatchInterleaved
 * interleaves four alternatives: a bare m12854 form with no arguments, an m12870 form with an
 * element of type z112857 somewhere in its arguments, a z112875 form that begins with TRUE, and a
 * three-argument z112875 form that begins with FALSE. Later alternatives and further segment
 * positions are deferred through GenericPromise objects, whose integer labels are dispatched back
 * into call.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;

    /// <summary>
    /// Each match method returns either the empty stream on failure or the frame itself as a
    /// Flowable carrying that single result.
    /// </summary>
    [System.Serializable]
    public class TypedExpressionPattern : Property {
        /// <summary>
        /// Keeps the caller's frame so that the deferred label 3 alternative starts from the same
        /// bindings as the empty-form attempt.
        /// </summary>
        public Flowable MatchInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Frame keepframe = cframe;
            Flowable lr = MatchEmptyForm(exp, cframe, env, globals);
            return lr.interleave(new GenericPromise((DelayedCallInterface)this, 3, new object[] { exp, keepframe, env, globals }));
        }
        public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchFunctorArgs(exp, cframe, env, globals);
        }
        public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchFunctorTail(exp, cframe, env, globals);
        }
        public Flowable MatchSpecialForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchSpecialTail(exp, cframe, env, globals);
        }
        public Flowable MatchFunctorArgs(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Any expression that fails the z112875 functor check yields no results; otherwise cdr
            // passes on only the argument list.
            if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z112875))!=null) return MatchThreeElementForm(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable MatchThreeElementForm(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Needs exactly three arguments with FALSE first. The second argument is skipped
            // without a check and only the third must have type z112857. On success the frame is
            // returned unchanged, so this form adds no bindings.
            if (exp.Length() == 3) if (!exp.car.equalp(Globals.FALSE)) return KStream.theEmptyStream;
                else {
                    exp = exp.cdr;
                    exp = exp.cdr;
                    if (!AMHelper.isType(Symbols.z112857, exp.car, env, globals)) return KStream.theEmptyStream;
                    exp = exp.cdr;
                    return cframe;
                }
            else return KStream.theEmptyStream;
        }
        public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z112875))!=null) return MatchTrueGuard(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable MatchTrueGuard(Compound exp, Frame cframe, Environment env, Globals globals) {
            // An empty argument list or any first element other than TRUE fails.
            if (exp != Compound.nil && exp.car.equalp(Globals.TRUE)) exp = exp.cdr;
            else return KStream.theEmptyStream;;
            if (exp != Compound.nil) {
                if (!AMHelper.isType(Symbols.z112857, exp.car, env, globals)) return KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else return KStream.theEmptyStream;;
            // Whatever follows the two checked arguments, possibly nil, is bound to m12798. For
            // example (TRUE x p q) binds it to a segment over (p q).
            return BindSegment(exp, exp, cframe, env, globals);
        }
        public Flowable BindSegment(Compound exp, Compound iseg,
                                 Frame cframe, Environment env, Globals globals) {
            // The segment starts at exp and runs to the end of the list.
            return cframe = cframe.addBinding(new Binding(Symbols.m12798, 
                new SegmentAtom(exp, Compound.nil)));
        }
        public Flowable MatchSpecialTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12870))!=null) return MatchSegmentSequence(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable MatchSegmentSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
            // The search begins with an empty prefix, because the start and the current position
            // are the same cell.
            return MatchSegmentLoop(exp, exp, cframe, env, globals);
        }
        public Flowable MatchSegmentLoop(Compound exp, Compound iseg,
                                  Frame cframe, Environment env, Globals globals) {
            // The resumed search must bind from the original frame, not on top of the m12798
            // binding added below.
            Frame keepframe = cframe;
            Flowable lr=null;
            // The segment from iseg up to the current position is bound before any test. The frame
            // shares this one SegmentAtom, and setEnd advances its end after each failed position.
            SegmentAtom seg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols.m12798, seg));
            // With arguments (a b c) where only b has type z112857, the test fails at a and the
            // end moves to b. At b it succeeds, giving m12798 over (a) and z112819 over (c).
            for
            (; exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp))
             if ((lr=MatchSingleElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                // Returns at the first success and defers the rest. Label 0 restarts at exp.cdr
                // with a new SegmentAtom, so the segment in the returned frame is not moved
                // afterwards.
                var cm = lr.interleave(new GenericPromise((DelayedCallInterface)this, 0, new object[] { exp, iseg, keepframe, env, globals }));
                return cm;
             }
            // Reached only when exp is nil, where the empty stream results, so running off the
            // list adds no further frames.
            return MatchSingleElement(exp, cframe, env, globals);
        }
        public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!AMHelper.isType(Symbols.z112857, exp.car, env, globals)) return KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else return KStream.theEmptyStream;;
            // Elements after the matched one go to z112819, which is an empty segment when the
            // match was the last element.
            return BindRemainder(exp, exp, cframe, env, globals);
        }
        public Flowable BindRemainder(Compound exp, Compound iseg,
                                 Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols.z112819, 
                new SegmentAtom(exp, Compound.nil)));
        }
        public Flowable MatchEmptyForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12854))!=null) return MatchEndOfList(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Matches only when the form has no arguments, and adds no bindings.
            if (exp == Compound.nil) return cframe;
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Resumes the promises created in this class, where state holds the arguments in their
        /// capture order. Label 3 leads to 2 and 2 leads to 1, each interleaving its results with
        /// the next alternative, and label 0 continues the segment loop. Any other label returns
        /// null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable lr = null;
            switch (label) {
            case 0:
        	lr = MatchSegmentLoop(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
        	break;
            case 1:
        	lr = MatchFunctorForm((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
        	break;
            case 2:
        	lr = MatchFunctorExpression((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise((DelayedCallInterface)this, 1, new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }));
        	break;
            case 3:
        	lr = MatchSpecialForm((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise((DelayedCallInterface)this, 2, new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }));
        	break;
            }
            return lr;
        }
        /// <summary>
        /// Binds this instance to z112857 in the given environment, which is the same symbol the
        /// isType checks test against.
        /// </summary>
        public TypedExpressionPattern(Environment e, Globals g) {
            env = e;
            globals = g;
            type = Symbols.z112857;
            env.defineVariable(Symbols.z112857, this);
        }
        public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
            Flowable lr = null;
            Frame frame = PairFrame.nil;
            lr = MatchInterleaved(exp, frame, env, globals);
            return lr;
        }
    }
}
