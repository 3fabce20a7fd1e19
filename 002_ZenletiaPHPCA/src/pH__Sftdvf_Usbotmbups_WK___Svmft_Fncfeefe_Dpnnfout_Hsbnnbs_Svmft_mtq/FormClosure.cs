/*
 * Implements four list-matching forms and chooses one by closureid. apply matches the argument
 * list against the chosen pattern and collects bindings in a Frame. It then evaluates a template
 * in the closure's environment, extended by that frame. The Parse methods form one chain per
 * pattern; each consumes part of the list, passes the growing frame on, and returns
 * KStream.theEmptyStream on a mismatch. Segment patterns try every split lazily, pairing a first
 * match with a GenericPromise that call resumes at the next position. The Evaluate methods read
 * the bindings back and apply a looked-up function to a list built from them.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// Each instance serves one pattern, fixed by the cid given to the constructor. The environment
    /// passed to the base is the one that apply and call extend with match frames.
    /// </summary>
    [Serializable]
    public class FormClosure : ClosureAtom
    {
        /// <summary>
        /// Branch bodies for the ifinternalfunction built in EvaluateSegmentForm, which is given
        /// labels 2420 and 2419; any other label yields null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable Result = null;

            switch (label)
            {
                case 2419:
                    // Wraps the EvaluateJoinExpression result in a call to the m37964 function,
                    // conses it onto the z138041 value, and applies the m37998 function to that
                    // list.
                    Result = env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m37964).apply(this.EvaluateJoinExpression(env, globals).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.z138041).crossAppend(Compound.nil)), null, globals);
                    break;
                case 2420:
                    // Applies the m37998 function to an empty argument list.
                    Result = env.lookupVariable(Symbols.m37998).apply(Compound.nil, null, globals);
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Matches exactly five items. The first four are bound, unchecked, to m38074, z138075,
        /// m38076 and m37968, and the fifth must be a body accepted by ParseBodyAfterBindings.
        /// Example: for (a b c d (f x y)), a to d are bound, and x and y are bound too if (f x y)
        /// passes the functor check and both pass the type check.
        /// </summary>
        public Flowable ParseFourPartForm(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m38074, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.z138075, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m38076, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m37968, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            // Exactly one item must remain; a missing fifth item or an extra sixth one both fail
            // the match.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return this.ParseBodyAfterBindings(exp.car, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Only a form passing the m37964 functor check is accepted; a non-null result is treated
        /// as a compound whose cdr is the parameter list.
        /// </summary>
        public Flowable ParseBodyAfterBindings(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964);
            if (exp != null)
            {
                Compound _exp = (Compound)exp;
                return this.ParseTwoBindings(_exp.cdr, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs exactly two parameters, each accepted by AMHelper.isType for m37972, bound to
        /// z137965 and z137967. On success the Frame itself is returned as the single match.
        /// </summary>
        public Flowable ParseTwoBindings(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137965, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137967, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
                return cframe;
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Applies m38070 to (m37964 of z137965, m38074, z138075, m38076, m37964 of z137967,
        /// m37968). Every lookup needs the environment to be extended with the match frame first,
        /// as apply and call do.
        /// </summary>
        public Flowable EvaluateFourPartBody(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols.m38070).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m38074).crossCons(env.lookupVariable(Symbols.z138075).crossCons(env.lookupVariable(Symbols.m38076).crossCons(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37968).crossCons(Compound.nil)))))), null, globals);
        }

        /// <summary>
        /// Matches exactly three items: the first is bound to m37968 and the second to m37966, both
        /// unchecked, and the third is a body for ParseThreeBindingBody.
        /// </summary>
        public Flowable ParseThreeBindingHead(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m37968, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m37966, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return this.ParseThreeBindingBody(exp.car, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Applies the m37964 functor check and sends the parameter list to ParseThreeBindingFrame.
        /// </summary>
        public Flowable ParseThreeBindingBody(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964);
            if (exp != null)
            {
                Compound _exp = (Compound)exp;
                return this.ParseThreeBindingFrame(_exp.cdr, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs exactly three parameters, each passing isType for m37972, bound in order to
        /// z137965, z137967 and z137991; the first one that fails ends the match.
        /// </summary>
        public Flowable ParseThreeBindingFrame(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 3)
            {
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137965, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137967, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137991, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
                return cframe;
            }

            return KStream.theEmptyStream;
        }

        public Flowable EvaluateThreeBindingForm(Environment env, Globals globals)
        {
            // Applies z138061 to (m37964 of z137965, m37968, m37964 of z137967 joined with
            // z137991, m37966), so the second and third parameters go into one m37964 call.
            return env.lookupVariable(Symbols.z138061).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37968).crossCons(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend(env.lookupVariable(Symbols.z137991).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.m37966).crossCons(Compound.nil)))), null, globals);
        }

        /// <summary>
        /// Binds the first two items to m37966 and m38030, then searches the rest for a segment
        /// bound to z138041, followed by one final form. Fewer than two items fails.
        /// </summary>
        public Flowable ParseJoinHead(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m37966, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m38030, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            // The remainder is passed twice: as the scan position and as the fixed start of the
            // segment.
            return this.InterleaveSegmentBody(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Tries each split of exp into a leading segment and a tail, starting with an empty
        /// segment. zsg spans iseg up to the current position, and setEnd moves that end in place,
        /// so the binding added before the loop always shows the current split. sframe keeps the
        /// frame without this binding, so a resumed search binds a fresh segment.
        /// </summary>
        public Flowable InterleaveSegmentBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame sframe = cframe;
            Flowable rthis;
            SegmentAtom zsg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols.z138041, zsg));

            // The position advances before setEnd, so the segment grows by one item per step: for
            // (p q r) it is () at (p q r), (p) at (q r) and (p q) at (r).
            for (; exp != Compound.nil; exp = exp.cdr, zsg.setEnd(exp))
            {
                rthis = this.ParseSingleTail(exp, cframe, env, globals);
                if (rthis != KStream.theEmptyStream)
                {
                    // Returns the first match at once and defers the rest. Label 2 of call
                    // re-enters this method at exp.cdr with the same iseg and sframe when the
                    // stream is forced.
                    return rthis.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, sframe, env, globals }));
                }
            }

            // Only reached with exp at nil, where ParseSingleTail gives the empty stream.
            return this.ParseSingleTail(exp, cframe, env, globals);
        }

        /// <summary>
        /// Succeeds only when exactly one item remains. So among all splits only the one leaving
        /// the last item as tail can match; for (p q r) that is segment (p q) with tail r.
        /// </summary>
        public Flowable ParseSingleTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return this.ParseFunctorTail(exp.car, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Applies the m37964 functor check to the tail item and passes its parameter list on.
        /// </summary>
        public Flowable ParseFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964);
            if (exp != null)
            {
                Compound _exp = (Compound)exp;
                return this.ParseTwoParameterFrame(_exp.cdr, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs at least two parameters: the first two must pass isType for m37972 and are bound
        /// to z137965 and z137967. Whatever follows, even nothing, goes to AddSegmentBinding.
        /// </summary>
        public Flowable ParseTwoParameterFrame(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137965, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            if (exp != Compound.nil)
            {
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137967, exp.car));
                else
                    return KStream.theEmptyStream;

                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            return this.AddSegmentBinding(exp, exp, cframe, env, globals);
        }

        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Binds z137991 to a segment running from exp to nil, i.e. every remaining parameter,
            // and returns the frame as the match.
            return cframe = cframe.addBinding(new Binding(Symbols.z137991, new SegmentAtom(exp, Compound.nil)));
        }

        public Flowable EvaluateSegmentForm(Environment env, Globals globals)
        {
            // Applies m38028 to (m37964 of z137965, m37966, m37964 of z137967, m38030, r). Here r
            // is the result of applying m38008 to the z138041 segment, flatmapped through the
            // ifinternalfunction whose branches are in ifmethod.
            return env.lookupVariable(Symbols.m38028).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37966).crossCons(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m38030).crossCons(env.lookupVariable(Symbols.m38008).apply(env.lookupVariable(Symbols.z138041).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2420, 2419, this, env, globals)).crossAppend(Compound.nil))))), null, globals);
        }

        /// <summary>
        /// Looks at the first element of the z137991 value. If it is a segment holding exactly one
        /// item that is itself a segment, m38034 is bound to that inner segment's contents and
        /// m37998 is applied to them. Otherwise the element is bound to z138039 and that value is
        /// returned. Both bindings live only in a locally extended environment.
        /// </summary>
        public Flowable EvaluateJoinExpression(Environment env, Globals globals)
        {
            Sexp closure = env.lookupVariable(Symbols.z137991).getHead();
            Flowable result = null;
            Frame frame = PairFrame.nil;
            if ((result = this.ParseSegmentSexp(closure, frame, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38034).crossAppend(Compound.nil), null, globals);
            }
            else if ((result = this.BindResultFrame(closure, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(Symbols.z138039);
            }
            else
            {
                return Globals.FALSE;
            }
        }

        /// <summary>
        /// Binds expr to z138039 without any check.
        /// </summary>
        public Flowable BindResultFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.z138039, expr));
            return cframe;
        }

        public Flowable ParseSegmentSexp(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Only a SegmentAtom is unpacked; its item list goes to ParseSingleSegment.
            if (exp is SegmentAtom)
            {
                return this.ParseSingleSegment(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        public Flowable ParseSingleSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The outer segment must hold exactly one item.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return this.ParseSegmentAtom(exp.car, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        public Flowable ParseSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // That single item must itself be a SegmentAtom for its contents to be bound.
            if (exp is SegmentAtom)
            {
                return this.ParseSegmentValue(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        public Flowable ParseSegmentValue(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return this.AddSegmentValueBinding(exp, exp, cframe, env, globals);
        }

        public Flowable AddSegmentValueBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Binds m38034 to a segment covering the whole list, from exp to its end.
            return cframe = cframe.addBinding(new Binding(Symbols.m38034, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// Binds the first item to m37968 and searches the rest for a segment bound to m38006,
        /// followed by one final form; an empty argument list fails at once.
        /// </summary>
        public Flowable ParseHeadBinding(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.m37968, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }

            return this.ParseSegmentTail(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same split search as InterleaveSegmentBody, but it binds the segment to m38006 and
        /// resumes through label 0 of call. Example: for (p q (f x)) the tail fails at (p q (f x))
        /// and (q (f x)), then matches at ((f x)) with m38006 = (p q). The deferred resume starts
        /// at nil and yields nothing more.
        /// </summary>
        public Flowable ParseSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame sframe = cframe;
            Flowable rthis;
            SegmentAtom zsg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(Symbols.m38006, zsg));

            for (; exp != Compound.nil; exp = exp.cdr, zsg.setEnd(exp))
            {
                rthis = this.ParseSingleExpression(exp, cframe, env, globals);
                if (rthis != KStream.theEmptyStream)
                {
                    return rthis.interleave(new GenericPromise(this, 0, new object[] { exp, iseg, sframe, env, globals }));
                }
            }

            return this.ParseSingleExpression(exp, cframe, env, globals);
        }

        public Flowable ParseSingleExpression(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exactly one item must remain, and it must pass the m37964 functor check.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return this.ParseFunctorExpression(exp.car, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        public Flowable ParseFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964);
            if (exp != null)
            {
                Compound _exp = (Compound)exp;
                return this.ParseSingleParameter(_exp.cdr, cframe, env, globals);
            }

            return KStream.theEmptyStream;
        }

        public Flowable ParseSingleParameter(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Needs exactly one parameter that passes isType for m37972; it is bound to z137965,
            // and zero or several parameters fail.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(Symbols.m37972, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(Symbols.z137965, exp.car));
                else
                    return KStream.theEmptyStream;

                return cframe;
            }

            return KStream.theEmptyStream;
        }

        public Flowable EvaluateHeadForm(Environment env, Globals globals)
        {
            // Applies z138011 to (m37964 of z137965, m37968, m37976 of (m37998 called with no
            // arguments, the m38006 segment)).
            return env.lookupVariable(Symbols.z138011).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m37968).crossCons(env.lookupVariable(Symbols.m37976).apply(env.lookupVariable(Symbols.m37998).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.m38006).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil))), null, globals);
        }

        /// <summary>
        /// Picks the pattern apply handles: 0 is ParseHeadBinding, 1 ParseJoinHead, 2
        /// ParseThreeBindingHead and 3 ParseFourPartForm.
        /// </summary>
        private int closureid = 0;

        public FormClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Continuation entry for GenericPromise and GenericInternalFunction. Labels 0 and 2 resume
        /// a segment search from state (position, segment start, frame, environment, globals).
        /// Labels 1, 3, 4 and 5 take a match frame from arg, extend this closure's environment with
        /// it, and evaluate the template of pattern 0, 1, 2 or 3, with globals taken from state[0].
        /// Other labels return null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;

            switch (label)
            {
                case 0:
                    result = this.ParseSegmentTail(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 1:
                    // The extended environment passes through the static
                    // InternalFunction.addjoinresult field and is read back on the next line.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = this.EvaluateHeadForm(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 2:
                    result = this.InterleaveSegmentBody(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 3:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = this.EvaluateSegmentForm(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 4:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = this.EvaluateThreeBindingForm(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 5:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = this.EvaluateFourPartBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Matches args with the pattern picked by closureid. For any exp other than
        /// Symbols.m37726, the template is evaluated once, with the head of the match stream. For
        /// m37726, every match frame is flatmapped through call with label 5, 4, 3 or 1, so all
        /// matches are evaluated lazily.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable s = null;

            switch (this.closureid)
            {
                case 3:
                    s = this.ParseFourPartForm(args, env, globals);
                    if (s != KStream.theEmptyStream)
                        if (exp != Symbols.m37726)
                            result = this.EvaluateFourPartBody(env.adjoin((Frame)s.getHead()), globals);
                        else
                            result = s.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));
                    break;
                case 2:
                    s = this.ParseThreeBindingHead(args, env, globals);
                    if (s != KStream.theEmptyStream)
                        if (exp != Symbols.m37726)
                            result = this.EvaluateThreeBindingForm(env.adjoin((Frame)s.getHead()), globals);
                        else
                            result = s.flatmap(new GenericInternalFunction(this, 4, new object[] { globals }));
                    break;
                case 1:
                    s = this.ParseJoinHead(args, env, globals);
                    if (s != KStream.theEmptyStream)
                        if (exp != Symbols.m37726)
                            result = this.EvaluateSegmentForm(env.adjoin((Frame)s.getHead()), globals);
                        else
                            result = s.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
                    break;
                case 0:
                    s = this.ParseHeadBinding(args, env, globals);
                    if (s != KStream.theEmptyStream)
                        if (exp != Symbols.m37726)
                            result = this.EvaluateHeadForm(env.adjoin((Frame)s.getHead()), globals);
                        else
                            result = s.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
                    break;

            }

            // With no match, m37726 gets the empty stream, a SymbolAtom exp is returned unchanged,
            // and any other exp raises OutOfTheLanguageException. For a closureid outside 0 to 3,
            // s stays null, this block is skipped and null is returned.
            if (s == KStream.theEmptyStream)
                if (exp == Symbols.m37726)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);

            return result;
        }
    }
}
