/*
 * Matches an expression against one of four argument shapes and returns a lazy stream of binding
 * frames, one frame per successful match. The smatch entry point starts from an empty frame and
 * calls StartMatch, which tries the forms in a fixed order: the sequence form, then the segment
 * form, then the true form, then the false form. Each later form is deferred in a GenericPromise
 * and joined to the earlier results with interleave, and call dispatches those promises by label.
 * The segment form also uses a promise to resume its scan at the next split point, so every split
 * is enumerated lazily. Every form either adds bindings to the frame it was given or yields
 * KStream.theEmptyStream on a mismatch.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.evaluator.generics;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.unification;
    using System;


    /// <summary>
    /// A Property that, once constructed, is defined in the environment under Symbols.m12892, the
    /// same symbol its own type checks use. Its form methods share the parameters (exp, cframe,
    /// env, globals), and the promise labels in call refer back to these methods.
    /// </summary>
    [Serializable]
    public class SegmentMatcher : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
    {
        /// <summary>
        /// Builds the stream of alternatives for one expression: sequence matches come first,
        /// followed lazily by label 3 (segment), which chains label 2 (true), which chains label 1
        /// (false).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The frame is captured before any matching, so every deferred alternative starts from
            // the same bindings rather than from bindings added by an earlier form.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame originalFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;
            matches = this.MatchSequenceForm(exp, cframe, env, globals);
            // The promise captures exp, originalFrame, env and globals in the order that call case
            // 3 reads them back from state[0] to state[3].
            return matches.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object[] { exp, originalFrame, env, globals }));
        }
        /// <summary>
        /// The entry wrappers give call cases 1 to 3 a single target each; the interleaving that
        /// chains one form to the next is added in call, not here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.MatchFalseForm(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.MatchTrueForm(exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentEntry(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.MatchSegmentForm(exp, cframe, env, globals);
        }
        /// <summary>
        /// The false and true forms share the functor Symbols.m12910 and differ only in whether
        /// their first argument is Globals.FALSE or Globals.TRUE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // A non-null result from the functor check is treated as a Compound whose cdr is the
            // argument list; on null this form contributes nothing.
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null))
            {
                return this.MatchFalseBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Expects at least three arguments: FALSE, then any single element that is skipped without
        /// a check, then an element of type Symbols.m12892. Whatever remains after those three is
        /// bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Each step either advances past one argument or returns the empty stream, so a list
            // that is too short can never reach the binding step.
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
            {
                exp = exp.cdr;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                exp = exp.cdr;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The type test uses the symbol the constructor registers this instance under.
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if ((!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12892, exp.car, env, globals)))
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // The remaining tail, which may be nil, is passed as both exp and iseg.
            return this.BindFalseSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds Symbols.m12914 to a segment that runs from exp to the end of the list. For
        /// example, with arguments (FALSE x y p q), where y has the required type, the bound
        /// segment covers (p q).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFalseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // addBinding returns the extended frame, and that frame is itself the returned stream
            // value, so a single match produces a single frame.
            return (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12914, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m12910)) != null))
            {
                return this.MatchTrueBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Expects at least two arguments: TRUE, then an element of type Symbols.m12892. The tail
        /// after them is bound through BindTrueSegment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)))
            {
                exp = exp.cdr;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if ((!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12892, exp.car, env, globals)))
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return this.BindTrueSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds the tail to Symbols.m12798. MatchSegments uses the same symbol for its prefix
        /// segment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTrueSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
        }

        /// <summary>
        /// The segment form uses the functor Symbols.z112905 and passes all of its arguments to the
        /// split-point scan.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112905)) != null))
            {
                return this.MatchSegmentBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The argument list is passed twice: iseg marks where the prefix segment starts, and exp
        /// is the scan position that moves forward.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return this.MatchSegments(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Splits the arguments into a prefix bound to Symbols.m12798, one element of type
        /// Symbols.m12892, and a suffix bound to Symbols.z112819, returning the first split that
        /// works plus a promise to look for later ones. For example, with (a b c) where only b has
        /// the type: at position (a b c) the prefix is empty and a fails; at (b c) the prefix is
        /// (a) and b matches, so the suffix (c) is bound; the resumed scan starts at (c) with
        /// prefix (a b), c fails, and the scan ends empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // originalFrame is kept without the prefix binding, so a resumed scan adds its own
            // fresh prefix binding instead of stacking a second one.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame originalFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = null;
            // The segment starts out empty, with its start and end both at exp. The binding below
            // is made with this same object, and the loop then moves its end forward.
            segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, segment));
            // The comma step advances exp and then calls setEnd(exp), which grows the prefix by
            // one element before the next position is tried.
            for (; (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, segment.setEnd(exp))
            {
                // MatchSegmentItem reads the element at exp and binds everything after it, so the
                // prefix, the item and the suffix together cover the whole argument list.
                if ((matches = this.MatchSegmentItem(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    // On the first hit the scan stops; label 0 makes call resume at exp.cdr with
                    // the same iseg, so each later result comes from a later split point.
                    return matches.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { exp, iseg, originalFrame, env, globals }));
                }
            }
            // The loop ends only when exp is nil, and MatchSegmentItem yields the empty stream for
            // nil.
            return this.MatchSegmentItem(exp, cframe, env, globals);
        }

        /// <summary>
        /// Requires a non-empty list whose head has the type Symbols.m12892, then binds the rest of
        /// the list after that head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                if ((!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12892, exp.car, env, globals)))
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return this.BindSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds Symbols.z112819 to the suffix segment. The suffix is empty when the typed element
        /// is the last argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
        }

        /// <summary>
        /// The sequence form uses the functor Symbols.z112889 and succeeds only when it has no
        /// arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z112889)) != null))
            {
                return this.MatchEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Any argument makes this fail, so a sequence form with one or more arguments contributes
        /// only the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            {
                // The frame is returned unchanged as the single result; no binding is added.
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Resumes a deferred alternative. Each label's state array holds exactly the values its
        /// creating promise stored, in that order, and the casts depend on that order.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Continues the segment scan one position after the element where the previous
                // split matched.
                case 0:
                {
                    // state[2] is the frame from before the prefix binding, captured as
                    // originalFrame in MatchSegments.
                    result = this.MatchSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                }
                break;
                // Label 1 ends the chain: it runs only the false form and schedules nothing after
                // it.
                case 1:
                {
                    result = this.MatchFalseEntry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                }
                break;
                // Label 2 runs the true form and defers the false form behind it as label 1,
                // reusing the same four state values.
                case 2:
                {
                    result = this.MatchTrueEntry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[] { (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                }
                break;
                // Label 3 runs the segment form and defers label 2 behind it, which completes the
                // order sequence, segment, true, false.
                case 3:
                {
                    result = this.MatchSegmentEntry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[] { (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// The constructor needs an environment to register in, and defining this instance under
        /// Symbols.m12892 is what lets the type checks above find this type in that environment.
        /// </summary>
        public SegmentMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
        {
            this.env = e;
            this.globals = g;
            this.type = Symbols.m12892;
            this.env.defineVariable(Symbols.m12892, this);
        }

        /// <summary>
        /// Matching always starts from the empty PairFrame, so the only bindings in each result
        /// frame are the ones the matched form added.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame baseFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            matches = this.StartMatch(exp, baseFrame, env, globals);
            return matches;
        }
    }
}
