/*
 * A closure whose apply picks one of four rule bodies by the closureid fixed at construction. Each
 * body first matches the argument list into a binding frame, then runs in the closure's
 * environment extended with that frame. The matching helpers return either KStream.theEmptyStream
 * for no match or a Frame holding bindings for symbols such as z12761 and m2614. When exp equals
 * KnownSymbols.z12789, every matched frame is processed through flatmap, and those callbacks come
 * back through call under numeric labels. Otherwise only the head of the match stream is used. A
 * failed match yields the empty stream, exp itself when it is a symbol, or an
 * OutOfTheLanguageException.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.lexer;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
    [Serializable]
    public class RuleClosure : ClosureAtom
    {
        /// <summary>
        /// Accepts only a one-element argument list, starting from the empty frame PairFrame.nil.
        /// For example, a two-element list fails the cdr test and returns the empty stream without
        /// running anything.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame ef = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return ContinueAfterMatch(BindIfUnmatched(exp.car, ef, env, globals), env, globals);
            } 
            else 
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable ContinueAfterMatch(Flowable matchresult, Environment env, Globals globals)
        {
            Flowable sr0; 

            // Short-circuiting here keeps the empty stream from ever being cast to Frame and
            // adjoined.
            if (matchresult == KStream.theEmptyStream) 
            {
                return KStream.theEmptyStream;
            }
            else
            {
                sr0 = null;
                // The body runs with the match frame adjoined, and its outcome only decides
                // whether matchresult is kept, so it acts as a guard on the match.
                sr0 = RunWithEmptyArguments(env.adjoin((Frame)matchresult), globals);
                if (sr0 == KStream.theEmptyStream)
                {
                     sr0 = KStream.theEmptyStream;
                }
                else if (sr0.isSingletonStream())
                {
                    // A single result keeps the match unless it is Globals.FALSE, in which case
                    // the match is dropped.
                    if (sr0 != Globals.FALSE) 
                    {
                        sr0 = matchresult;
                    }
                    else 
                    {
                        sr0 = KStream.theEmptyStream;
                    }
                }
                else 
                {
                    // For a multi-valued result, each value goes to call label 3 with matchresult
                    // in state, which applies the same FALSE test per value.
                    sr0 = sr0.flatmap(new GenericInternalFunction(this, 3, matchresult)); // Internal Closure call
                }           
                return sr0;
            }
        }
        public Flowable RunWithEmptyArguments(Environment env, Globals globals)
        {
            // Applies the value bound to z12713 to a one-element list holding the value bound to
            // z12761.
            return env.lookupVariable((SymbolAtom)KnownSymbols.z12713).apply(env.lookupVariable((SymbolAtom)KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }
        public Flowable BindIfUnmatched(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // The test is inverted: the expression is bound to z12761 only when CheckFunctor
            // fails, so an expression that does pass the functor check makes the rule not match.
            if (CheckFunctor(exp, cframe, env, globals) != KStream.theEmptyStream) 
            {
                return KStream.theEmptyStream;
            }
            else
            {
                cframe = cframe.addBinding(new Binding((SymbolAtom)KnownSymbols.z12761, exp));
                return cframe;
            }
        }
        public Flowable CheckFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp qv;
            // A null result means exp did not pass the check for z12627. Otherwise the result is
            // cast to Compound and its cdr is treated as the operand list.
            qv = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627);
            if (qv != null) 
            {
                return RequireSingleElement(((Compound)qv).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable RequireSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Passes the incoming frame through unchanged only for exactly one operand. An empty
            // list or two or more operands give the empty stream.
            if (exp != Compound.nil && exp.cdr == Compound.nil) 
            {
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable ApplyExecutingRule(Environment env, Globals globals)
        {
            // Wraps the value of m2644 with the_sexecuting under m2756 and applies it to a
            // one-element list of z12761's value.
            return MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable((SymbolAtom)KnownSymbols.m2644)).apply(env.lookupVariable((SymbolAtom)KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }
        public Flowable MatchSingleNoFrame(Compound exp, Environment env, Globals globals)
        {
            Frame ef = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) 
            {
                // Unlike MatchSingleArgument there is no guard step, so every frame
                // MatchWithContinuation produces is returned.
                return MatchWithContinuation(exp.car, ef, env, globals);
            } 
            else 
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable MatchWithContinuation(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable sr0 = null;
            sr0 = InterleaveMatches(exp, cframe, env, globals);
            
            // Each frame from InterleaveMatches is sent to call label 1, which binds the whole
            // expression exp to z12761 in that frame.
            return sr0.flatmap(new GenericInternalFunction(this, 1, exp, env, globals)); // Internal Closure call

        }
        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding((SymbolAtom)KnownSymbols.z12761, exp));
            return cframe;
        }
        public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame cframe2 = cframe;
            Flowable sr0 = null;
            sr0 = MatchPrefixedFunctor(exp, cframe, env, globals);
            
            // The z12617 matches are interleaved with a deferred attempt via call label 0, which
            // tries z12621 through MatchFunctorAlias. The promise carries cframe2, the frame as it
            // was on entry, so both alternatives start from the same bindings.
            return sr0.interleave(new GenericPromise(this, 0, exp, cframe2, env, globals)); // Internal Closure call

        }
        public Flowable MatchFunctorAlias(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchFunctorBody(exp, cframe, env, globals);
        }
        public Flowable MatchFunctorBody(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp qv;
            qv = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621);
            if (qv != null) 
            {
                return MatchSegmentBody(((Compound)qv).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable MatchSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Binds m2614 to a SegmentAtom covering all operands with a nil tail.
            cframe = cframe.addBinding(new Binding((SymbolAtom)KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        public Flowable MatchPrefixedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp qv;
            qv = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617);
            if (qv != null) 
            {
                return MatchPrefixedBody(((Compound)qv).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable MatchPrefixedBody(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindPrefixedSegment(exp, exp, cframe, env, globals);
        }
        public Flowable BindPrefixedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Same binding as BindSegment, reached through the z12617 check instead of z12621.
            cframe = cframe.addBinding(new Binding((SymbolAtom)KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        /// <summary>
        /// Defines m2772 as the_sexecuting under m2766 on z12761's value, applied to m2644's value,
        /// and forces all its solutions. It then applies m2760 to m2772 and z12761 for its effects
        /// and returns m2772's value. m2772 must be defined before the second step looks it up.
        /// </summary>
        public Flowable DefineAndRunSequence(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable((SymbolAtom)KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable((SymbolAtom)KnownSymbols.z12761)).apply(env.lookupVariable((SymbolAtom)KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            env.lookupVariable((SymbolAtom)KnownSymbols.m2760).apply(env.lookupVariable((SymbolAtom)KnownSymbols.m2772).crossCons(env.lookupVariable((SymbolAtom)KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable((SymbolAtom)KnownSymbols.m2772);
        }
        public Flowable BindTypeCheckedElement(Compound exp, Environment env, Globals globals)
        {
            Frame ef = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) 
            {
                // Binds the operand to z12761 only when it is of type z12765. Any other type or
                // arity gives the empty stream.
                if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                    ef = ef.addBinding(new Binding((SymbolAtom)KnownSymbols.z12761, exp.car));
                else 
                {
                    return KStream.theEmptyStream;
                }
                return ef;
            } 
            else 
            {
                return KStream.theEmptyStream;
            }
        }
        public Flowable RunFunctorPattern(Environment env, Globals globals)
        {
            // Applies z12617's value to the list of m2644's and z12761's values, wraps that result
            // with the_sexecuting under m2678, and applies it with no arguments.
            return MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable((SymbolAtom)KnownSymbols.z12617).apply(env.lookupVariable((SymbolAtom)KnownSymbols.m2644).crossCons(env.lookupVariable((SymbolAtom)KnownSymbols.z12761).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals);
        }
        /// <summary>
        /// Uses the same test as BindTypeCheckedElement. Closure 0 uses this method and closure 1
        /// uses the other.
        /// </summary>
        public Flowable BindTypeCheckedOperand(Compound exp, Environment env, Globals globals)
        {
            Frame ef = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) 
            {
                if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                    ef = ef.addBinding(new Binding((SymbolAtom)KnownSymbols.z12761, exp.car));
                else 
                {
                    return KStream.theEmptyStream;
                }
                return ef;
            } 
            else 
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Defines m2758 from z12759 called with no arguments, then runs three forced steps on it
        /// in order: executing z12681 on m2650's value, applying m2760 to m2758 and z12761, and
        /// executing z12693 on the result of m2690 on z12761. Forcing each step makes its effects
        /// complete before the next lookup, and the final value of m2758 is returned.
        /// </summary>
        public Flowable RunDefinitionSequence(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable((SymbolAtom)KnownSymbols.m2758, env.lookupVariable((SymbolAtom)KnownSymbols.z12759).apply(Compound.nil, null, globals))).forceAllSolutions();
            MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable((SymbolAtom)KnownSymbols.m2758)).apply(env.lookupVariable((SymbolAtom)KnownSymbols.m2650).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable((SymbolAtom)KnownSymbols.m2760).apply(env.lookupVariable((SymbolAtom)KnownSymbols.m2758).crossCons(env.lookupVariable((SymbolAtom)KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable((SymbolAtom)KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable((SymbolAtom)KnownSymbols.z12761)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable((SymbolAtom)KnownSymbols.m2758);
        }
        public override Flowable call(Int32 label, Object[] state, Sexp arg)
        {
            Flowable result = null;
            // Labels match the callbacks this class creates, and each label has its own state
            // layout. For example, label 1 expects state [exp, env, globals] with arg as the
            // frame, while label 3 expects [matchresult].
            switch (label)
            {
            case 0:
                result = MatchFunctorAlias((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                break;
            case 1:
                result = BindExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                break;
            case 2:
                // Labels 2 and 4 adjoin the head of arg as a frame to the closure's own env,
                // mirroring the first-frame branches of apply. The extended environment passes
                // through the static InternalFunction.addjoinresult.
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                result = DefineAndRunSequence(InternalFunction.addjoinresult, (Globals)state[0]);
                break;
            case 3:
                // On FALSE this returns immediately, bypassing the break and the shared return.
                if (arg != Globals.FALSE)
                    result = (Flowable)state[0];
                else
                    return KStream.theEmptyStream;
                break;
            case 4:
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                result = ApplyExecutingRule(InternalFunction.addjoinresult, (Globals)state[0]);
                break;
            }
            return result;
        }
        /// <summary>
        /// Selects which of the four bodies apply runs, and is set once by the constructor.
        /// </summary>
        private Int32 closureid = 0;
        /// <summary>
        /// Only env is kept, through the base constructor, and globals is not stored here.
        /// </summary>
        public RuleClosure(Int32 cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable sr0 = null;
            switch (closureid)
            {
            case 3:
                sr0 = MatchSingleArgument(args, env, globals);
                if (sr0 != KStream.theEmptyStream)
                 {
                    // When exp is not z12789, only the first matched frame runs
                    // ApplyExecutingRule. Otherwise each frame is routed through call label 4.
                    if (exp != KnownSymbols.z12789)
                        result = ApplyExecutingRule(env.adjoin((Frame)sr0.getHead()), globals);
                    else
                        result = sr0.flatmap(new GenericInternalFunction(this, 4, globals)); // Internal Closure call
                }
                break;
            case 2:
                sr0 = MatchSingleNoFrame(args, env, globals);
                if (sr0 != KStream.theEmptyStream)
                 {
                    // Same split as closure 3: the first frame runs directly, or every frame goes
                    // through call label 2.
                    if (exp != KnownSymbols.z12789)
                        result = DefineAndRunSequence(env.adjoin((Frame)sr0.getHead()), globals);
                    else
                        result = sr0.flatmap(new GenericInternalFunction(this, 2, globals)); // Internal Closure call
                }
                break;
            case 1:
                sr0 = BindTypeCheckedElement(args, env, globals);
                // Closures 1 and 0 build a single frame, so they use its head directly with no
                // stream branch.
                if (sr0 != KStream.theEmptyStream) 
                    result = RunFunctorPattern(env.adjoin((Frame)sr0.getHead()), globals);
                break;
            case 0:
                sr0 = BindTypeCheckedOperand(args, env, globals);
                if (sr0 != KStream.theEmptyStream) 
                    result = RunDefinitionSequence(env.adjoin((Frame)sr0.getHead()), globals);
                break;
            }
            // Handles a failed match for any closure. For example, closure 3 called with two
            // arguments leaves sr0 empty: with exp equal to z12789 the result is the empty stream,
            // a symbol exp is returned as is, and anything else throws. A closureid outside 0 to 3
            // leaves sr0 and result null, so null is returned.
            if (sr0 == KStream.theEmptyStream) 
            {
                if (exp == KnownSymbols.z12789) 
                    result = KStream.theEmptyStream;
                else 
                    if (exp is SymbolAtom) 
                        result = exp;
                    else 
                        throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
