/*
 * Matches an expression against four alternative shapes and produces a lazy stream of binding
 * frames, one frame per successful match. smatch starts from an empty frame. MatchExpression tries
 * the head form first and chains the other shapes through GenericPromise objects that call back
 * into call by label. The order is label 3 (ellipsis form), then label 2 (true form), then label 1
 * (false form). Element checks use AMHelper.isType with the same symbol this matcher registers
 * itself under, so nested elements are checked against this matcher's own type. A match returns
 * the extended frame itself as its result; a failure returns KStream.theEmptyStream.
 */
using System;
using Zenletia.Kablok.Runtime.checker.tree;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.permit;
using Zenletia.Kablok.Runtime.permit.compilers;
using Zenletia.Kablok.Runtime.permit.exceptions;
using Zenletia.Kablok.Runtime.permit.http;
using Zenletia.Kablok.Runtime.permit.http.bindings;
using Zenletia.Kablok.Runtime.permit.http.cookie;
using Zenletia.Kablok.Runtime.permit.http.io;
using Zenletia.Kablok.Runtime.permit.http.markup;
using Zenletia.Kablok.Runtime.permit.http.thunks;
using Zenletia.Kablok.Runtime.scanner;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.utils.collections;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    /// <summary>
    /// The promise state arrays keep only the arguments needed to resume a match, so a pending
    /// alternative can be stored and replayed later.
    /// </summary>
    [Serializable]
    public class RepeatMatcher : Property {
        /// <summary>
        /// Each label resumes one deferred step. Labels 3 and 2 run their shape and interleave the
        /// next lower label, so every alternative is reached lazily. Label 0 restarts the segment
        /// scan one element past the position that last matched, using the frame saved before that
        /// scan's binding.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result_L_ = null;
            switch (label) {
                case 0:
                    result_L_ = MatchSegmentLoop(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]); 
                    break;
                case 1:
                    result_L_ = MatchDelayedBody((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]); 
                    break;
                case 2:
                    result_L_ = MatchPrefixThenRepeat((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]).interleave(new GenericPromise(this, 1, new object[] { (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]}));
                    break;
                case 3:
                    result_L_ = MatchRepeatTail((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]).interleave(new GenericPromise(this, 2, new object[] { (Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]}));
                    break;
            }
            return result_L_;
        }
        
        public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
            Flowable result_L_ = null;
            // Matching always starts from the empty frame, so bindings from an earlier match never
            // leak into this one.
            Frame emptyFrame = (Frame) PairFrame.nil;
            result_L_ = MatchExpression(exp, emptyFrame, env, globals);
            return result_L_;
        }
        
        /// <summary>
        /// The type symbol is set and the matcher is defined in the environment under that same
        /// symbol, which lets isType checks on that symbol find this matcher.
        /// </summary>
        public RepeatMatcher(Environment e, Globals g) {
            this.env = e;
            this.globals = g;
            this.type = Symbols.z113035;
            this.env.defineVariable(Symbols.z113035, this);
        }
        
        /// <summary>
        /// The head form's result comes first in the stream; the other shapes run only when the
        /// promise is forced.
        /// </summary>
        public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Frame savedFrame = cframe;
            Flowable headResult = null;
            headResult = MatchHeadForm(exp, cframe, env, globals);
            return headResult.interleave(new GenericPromise(this, 3, new object[] { exp, savedFrame, env, globals}));
        }
        public Flowable MatchDelayedBody(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchIfFalseForm(exp, cframe, env, globals);
        }
        public Flowable MatchPrefixThenRepeat(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchTrueForm(exp, cframe, env, globals);
        }
        public Flowable MatchRepeatTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchEllipsisForm(exp, cframe, env, globals);
        }
        public Flowable MatchIfFalseForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Compound form = null;
            if ((form = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112875)) != null) {
                return MatchFalseClause(form.cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The form must have exactly three arguments. The first must equal FALSE and the third
        /// must pass the type check, while the second is not examined. On success the frame comes
        /// back unchanged.
        /// </summary>
        public Flowable MatchFalseClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (! (exp.Length() == 3)) {
                return KStream.theEmptyStream;
            }
            if (! exp.car.equalp((Sexp) Globals.FALSE)) {
                return KStream.theEmptyStream;
            }
            exp = exp.cdr;
            exp = exp.cdr;
            if (! AMHelper.isType(Symbols.z113035, exp.car, env, globals)) {
                return KStream.theEmptyStream;
            }
            exp = exp.cdr;
            return cframe;
        }
        public Flowable MatchTrueForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Compound form = null;
            if ((form = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112875)) != null) {
                return MatchTrueClause(form.cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The form needs TRUE followed by at least one element of the registered type. Whatever
        /// follows that element is bound as a segment, and no length limit applies.
        /// </summary>
        public Flowable MatchTrueClause(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp((Sexp) Globals.TRUE)) {
                exp = exp.cdr;
            } else {
                return KStream.theEmptyStream;
            }
            if (exp != Compound.nil) {
                if (! AMHelper.isType(Symbols.z113035, exp.car, env, globals)) {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
            } else {
                return KStream.theEmptyStream;
            }
            return BindSegmentAfterTrue(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// The segment runs from the element after the typed one to the end of the list, so for
        /// (TRUE x a b) m12798 is bound to (a b).
        /// </summary>
        public Flowable BindSegmentAfterTrue(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols.m12798, new SegmentAtom(exp, Compound.nil)));
        }
        public Flowable MatchEllipsisForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Compound form = null;
            if ((form = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12870)) != null) {
                return MatchEllipsisBody(form.cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        public Flowable MatchEllipsisBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchSegmentLoop(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Each element of the registered type yields one match. m12798 is bound to the elements
        /// before it and z112819 to the elements after it.
        /// </summary>
        public Flowable MatchSegmentLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame savedFrame = cframe;
            Flowable itemResult = null;
            // iseg stays fixed as the segment start while exp moves forward. setEnd then trims the
            // segment to the elements already skipped.
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols.m12798, segment));
            while (exp != Compound.nil) {
                // For example, with (a X b) where only X passes the type check, position a fails
                // and the end moves to (X b). Position X matches with m12798 = (a) and z112819 =
                // (b).
                if ((itemResult = MatchSegmentItem(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    // Returning here hands back the first match at once. Promise label 0 resumes
                    // at exp.cdr with a fresh segment and the saved frame, which finds later
                    // matches without the earlier m12798 binding.
                    return itemResult.interleave(new GenericPromise(this, 0, new object[] { exp, iseg, savedFrame, env, globals}));
                }
                exp = exp.cdr;
                segment.setEnd(exp);
            }
            // exp is nil here, so this call returns the empty stream: no element matched.
            return MatchSegmentItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// An empty list fails, and so does a head that does not pass the type check; otherwise the
        /// tail is bound.
        /// </summary>
        public Flowable MatchSegmentItem(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (! AMHelper.isType(Symbols.z113035, exp.car, env, globals)) {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
            } else {
                return KStream.theEmptyStream;
            }
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }
        public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(Symbols.z112819, new SegmentAtom(exp, Compound.nil)));
        }
        public Flowable MatchHeadForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Compound form = null;
            if ((form = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m13000)) != null) {
                return MatchEndOfList(form.cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The head form matches only when the functor has no arguments at all.
        /// </summary>
        public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp == Compound.nil) {
                return cframe;
            }
            return KStream.theEmptyStream;
        }
    }
}
