/*
 * Implements a family of special-form closures whose behaviour is chosen by an integer id. Each id
 * pairs a binder and a body. The binder matches the argument list against a fixed shape. The body
 * then runs in the closure's environment, extended with the bound frame. In apply, a successful
 * bind yields a frame that is adjoined to env before the body runs, while a failed bind returns
 * the empty stream and falls back to a rule based on the calling expression. The body for id 4
 * branches through ifmethod, which resumes at numbered labels handed to ifinternalfunction, and
 * the body for id 2 builds a fresh id-3 closure over its own extended environment.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures5 {
    using PHPTyper.Closures5;

    [Serializable]
    public class SpecialFormClosure : ClosureAtom {
        /// <summary>
        /// Selects the form that apply runs; ids 0 to 4 have cases, and any other id matches none,
        /// so res stays null, the fallback block is skipped and apply returns null.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Stores only the id; env goes to the base ClosureAtom, and the bodies later use it as the
        /// environment they extend with each bound frame.
        /// </summary>
        public SpecialFormClosure(int cid, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env) { closureid = cid; }

        /// <summary>
        /// Each case runs the body only when its binder did not return KStream.theEmptyStream; for
        /// example, id 4 with three args binds the segment, size and pad, then runs
        /// EvaluateIfCondition in env extended by that frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable rv = null;
            Flowable res = null;

            switch (closureid) {
                case 3:
                    res = BindSingleOperand(args, env, globals);
                    if (res != KStream.theEmptyStream)
                        rv = ApplySingleOperand(env.adjoin((Frame)res.getHead()), globals);
                    break;
                case 4:
                    res = BindIfOperands(args, env, globals);
                    if (res != KStream.theEmptyStream)
                        rv = EvaluateIfCondition(env.adjoin((Frame)res.getHead()), globals);
                    break;
                case 2:
                    res = BindPairOperands(args, env, globals);
                    if (res != KStream.theEmptyStream)
                        rv = ApplyPairForm(env.adjoin((Frame)res.getHead()), globals);
                    break;
                case 1:
                    res = BindTypedOperand(args, env, globals);
                    if (res != KStream.theEmptyStream)
                        rv = ApplyTypedOperand(env.adjoin((Frame)res.getHead()), globals);
                    break;
                case 0:
                    res = BindValueOperand(args, env, globals);
                    if (res != KStream.theEmptyStream)
                        rv = ApplyValueOperand(env.adjoin((Frame)res.getHead()), globals);
                    break;
            }

            // A failed bind ends here: the CallXOperator expression yields the empty stream, any
            // other symbol is returned unchanged, and a non-symbol expression raises
            // OutOfTheLanguageException.
            if (res == KStream.theEmptyStream) {
                if (exp == TyperSymbols.CallXOperator)
                    rv = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    rv = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return rv;
        }

        /// <summary>
        /// Continuations of id 4's conditionals, keyed by the labels passed to ifinternalfunction;
        /// with a segment of length 2, size 4 and pad p, the first test goes on to label 129, where
        /// 2 &lt; 4 leads to label 128, which appends a one-element segment of p and passes the
        /// length-3 result, size and p to AdjustSegSize.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Flowable rv = null;
            switch (label) {
                // Second test, reached when the length is not above size: a shorter segment
                // continues at label 128, otherwise at label 127.
                case 129:
                    rv = env.lookupVariable(TyperSymbols.LessThan).apply(
                        env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.SegSymbol).crossCons(Compound.nil)
                       , null, globals).crossCons(env.lookupVariable(TyperSymbols.Size).crossCons(Compound.nil))
                       , null, globals).flatmap(new ifinternalfunction(128, 127, this, env, globals));
                    break;
                case 130:
                    // Length above size: keeps the first size elements, so a length-5 segment with
                    // size 3 yields its first three.
                    rv = env.lookupVariable(TyperSymbols.SegmentNthFirst).apply(env.lookupVariable(TyperSymbols.Size).crossCons(env.lookupVariable(TyperSymbols.SegSymbol).crossCons(Compound.nil)), null, globals);
                    break;
                case 127:
                    // Length equals size: TRUE is used as the condition, so label 126 returns the
                    // segment unchanged.
                    rv = (Globals.TRUE).flatmap(new ifinternalfunction(126, 125, this, env, globals));
                    break;
                case 128:
                    // Appends one padding element, then applies AdjustSegSize again with the same
                    // size and pad, so each pass through this label adds exactly one element.
                    rv = env.lookupVariable(TyperSymbols.AdjustSegSize).apply(env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.SegSymbol).crossCons(env.lookupVariable(TyperSymbols.SegmentSymbol).apply(env.lookupVariable(TyperSymbols.PadElem).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))
                       , null, globals).crossCons(env.lookupVariable(TyperSymbols.Size).crossCons(env.lookupVariable(TyperSymbols.PadElem).crossCons(Compound.nil)))
                       , null, globals);
                    break;
                case 125:
                    rv = Globals.FALSE;
                    break;
                case 126:
                    rv = env.lookupVariable(TyperSymbols.SegSymbol);
                    break;
            }
            return rv;
        }

        /// <summary>
        /// Requires exactly three arguments, bound in order to SegSymbol, Size and PadElem; the
        /// trailing cdr steps only advance the local list.
        /// </summary>
        public Flowable BindIfOperands(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp.Length() == 3) {
                frame = frame.addBinding(new Binding(TyperSymbols.SegSymbol, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(TyperSymbols.Size, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(TyperSymbols.PadElem, exp.car));
                exp = exp.cdr;
                return frame;
            } else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Starts the size check by comparing SegmentLength of the segment with Size using
        /// GreaterThan, continuing at label 130 or 129 in ifmethod.
        /// </summary>
        public Flowable EvaluateIfCondition(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(TyperSymbols.GreaterThan).apply(
                env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.SegSymbol).crossCons(Compound.nil)
                   , null, globals).crossCons(env.lookupVariable(TyperSymbols.Size).crossCons(Compound.nil))
                   , null, globals).flatmap(new ifinternalfunction(130, 129, this, env, globals));
        }

        /// <summary>
        /// Requires exactly two arguments, bound in order to FileName and Exp.
        /// </summary>
        public Flowable BindPairOperands(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp.Length() == 2) {
                frame = frame.addBinding(new Binding(TyperSymbols.FileName, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(TyperSymbols.Exp, exp.car));
                exp = exp.cdr;
                return frame;
            } else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Opens the named file through CallWithOutputFile with UTF-16 LE encoding, passing an id-3
        /// closure built over this extended env so that it still sees Exp when it is later applied
        /// to the port.
        /// </summary>
        public Flowable ApplyPairForm(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(TyperSymbols.CallWithOutputFile).apply(
                env.lookupVariable(TyperSymbols.FileName).crossCons(new SpecialFormClosure(3, env, globals).crossCons(AtomConstants.Utf16LeEncoding
                   .crossCons(Compound.nil))), null, globals);
        }

        /// <summary>
        /// Matches a list of exactly one element and binds it to Port; an empty list or a longer
        /// one fails the bind.
        /// </summary>
        public Flowable BindSingleOperand(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.Port, exp.car));
                return frame;
            } else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Writes Exp to Port; Exp is not bound by this form and comes from the environment
        /// captured when ApplyPairForm created the closure.
        /// </summary>
        public Flowable ApplySingleOperand(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(TyperSymbols.Write).apply(env.lookupVariable(TyperSymbols.Exp).crossCons(env.lookupVariable(TyperSymbols.Port).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Like BindValueOperand, but the single argument must also pass AMHelper.isType for
        /// Trlang; otherwise the bind fails and apply falls back on exp.
        /// </summary>
        public Flowable BindTypedOperand(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                if (AMHelper.isType(TyperSymbols.Trlang, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(TyperSymbols.ESymbol, exp.car));
                else
                    return KStream.theEmptyStream;
                return frame;
            } else
                return KStream.theEmptyStream;
        }

        public Flowable ApplyTypedOperand(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Applies Format to nil, the SerializedStringMarker control and the bound ESymbol
            // value, in that order.
            return env.lookupVariable(TyperSymbols.Format).apply(Compound.nil.crossCons(AtomConstants.SerializedStringMarker.crossCons(env.lookupVariable(TyperSymbols.ESymbol).crossCons(Compound.nil))), null, globals);
        }

        /// <summary>
        /// Accepts exactly one argument of any kind and binds it to ESymbol.
        /// </summary>
        public Flowable BindValueOperand(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ESymbol, exp.car));
                return frame;
            } else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same body as ApplyTypedOperand; ids 0 and 1 differ only in whether the operand's type is
        /// checked during binding.
        /// </summary>
        public Flowable ApplyValueOperand(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(TyperSymbols.Format).apply(Compound.nil.crossCons(AtomConstants.SerializedStringMarker.crossCons(env.lookupVariable(TyperSymbols.ESymbol).crossCons(Compound.nil))), null, globals);
        }
    }
}
