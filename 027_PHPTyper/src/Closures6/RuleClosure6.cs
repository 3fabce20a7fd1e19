/*
 * Implements four pattern-directed rules in one closure, and the constructor's id picks which one
 * apply runs. Each rule first checks the argument list through a chain of small matcher methods.
 * Each matcher returns either a Frame of bindings or KStream.theEmptyStream. On a match, the rule
 * body runs in the closure's environment joined with that frame. When apply's exp argument is
 * KnownSymbols.z12789, every matched frame goes to the body through flatmap and a
 * GenericInternalFunction, whose label selects the step in call; otherwise the body runs once, on
 * the first frame.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures6
{
    /// <summary>
    /// Instances are serializable; the closureid field and the environment given to the base
    /// constructor are the state that apply and call read.
    /// </summary>
    [Serializable()]
    public class RuleClosure6 : ClosureAtom
    {
        /// <summary>
        /// Matcher for closure id 3. The argument list must hold exactly one element, so (a)
        /// proceeds while () and (a b) give the empty stream; matching starts from the empty
        /// PairFrame.nil.
        /// </summary>
        public Flowable MatchUnaryArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            {
                // The nil test comes first, so exp.cdr is only read when the list is not empty,
                // because && short-circuits.
                if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))
                    return (MatchExpressionThenContinue(exp.car, cframe, env, globals));
                else return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Checks the functor form first, then passes each resulting frame through label 6 of call,
        /// which binds z12761 to the whole expression.
        /// </summary>
        public Flowable MatchExpressionThenContinue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable rc = null;
            rc = MatchFunctorHead(exp, cframe, env, globals);
            {
                Flowable val = rc;
                // The captured state is (exp, env, globals), read back as state[0], state[1] and
                // state[2] in call. This exp is the method's own parameter, so reassigning exp
                // inside MatchFunctorHead does not change it.
                return val.flatmap(new GenericInternalFunction(this, 6, exp, env, globals));
            }
        }
        /// <summary>
        /// addBinding returns the extended frame; it is assigned back and returned as the single
        /// solution.
        /// </summary>
        public Flowable BindExpressionToFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // wfeFunctorCheckExpression gives null when exp fails the m2624 functor check. On
                // a non-null result, the value is cast to Compound and its cdr, the elements after
                // the functor, is checked next.
                if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != (null)))
                    return MatchSingleElementTail(((Compound)exp).cdr, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchSingleElementTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // Exactly one element must follow the functor: (m2624 x) matches, while (m2624 x
                // y) gives the empty stream.
                if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))
                    return cframe;
                else return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body of closure 3. It defines m2772 by applying the procedure that MUtils.the_sexecuting
        /// builds from m2766 and z12761's value to a one-element list of m2644's value.
        /// forceAllSolutions runs the definition to completion, so the lookup of m2772 on the next
        /// lines sees it.
        /// </summary>
        public Flowable DefineAndApplySelf(Environment env, Globals globals)
        {
            {
                (env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
                // Applies m2760's value to the list (m2772's value, z12761's value), forcing all
                // of its solutions; the result of this call is not used.
                env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
                // The rule's result is the freshly defined m2772 value, not the output of the
                // m2760 call.
                return env.lookupVariable(KnownSymbols.m2772);
            }
        }
        /// <summary>
        /// Matcher for closure id 2. It takes exactly one argument, which must be the bare form
        /// headed by z12809 with nothing after the functor.
        /// </summary>
        public Flowable MatchSingleOperand(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            {
                if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))
                    return (MatchOperandFunctor(exp.car, cframe, env, globals));
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchOperandFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            {
                if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != (null)))
                    return MatchEmptyListEnd(((Compound)exp).cdr, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchEmptyListEnd(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // Only an empty tail matches: (z12809) succeeds and (z12809 x) gives the empty
                // stream. The frame stays PairFrame.nil, so this rule binds nothing.
                if ((exp == (Compound.nil)))
                    return cframe;
                else return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body of closure 2. Since the match adds no bindings, the result is just m2644's value
        /// from the joined environment.
        /// </summary>
        public Flowable ReturnLookedUpRule(Environment env, Globals globals)
        {
            return (env.lookupVariable(KnownSymbols.m2644));
        }
        /// <summary>
        /// Matcher for closure id 1. The single argument is first matched structurally by
        /// MatchAndBindFirst, then filtered by the predicate in RunMatchProcedure.
        /// </summary>
        public Flowable MatchWrappedPattern(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            {
                if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))
                    return (ApplyMatchResult(MatchAndBindFirst(exp.car, cframe, env, globals), env, globals));
                else return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Runs the predicate on a structural match, with three outcomes. An empty result rejects
        /// the match. A single result accepts the frame unless it is Globals.FALSE. A result with
        /// more than one solution is flatmapped through label 3, which maps each non-FALSE value to
        /// the frame and each FALSE to the empty stream.
        /// </summary>
        public Flowable ApplyMatchResult(Flowable matchresult, Environment env, Globals globals)
        {
            {
                // A failed structural match skips the predicate; otherwise matchresult is cast to
                // Frame below.
                if ((matchresult == (KStream.theEmptyStream)))
                    return KStream.theEmptyStream;
                else
                {
                    Flowable rc = null;
                    // The predicate runs in env joined with the match frame, so z12761 resolves to
                    // the bound expression.
                    rc = RunMatchProcedure(env.adjoin((Frame)matchresult), globals);
                    {
                        // Example: a single Globals.FALSE rejects, while any other single value
                        // returns matchresult itself. The caller therefore gets the frame back,
                        // not the predicate's value.
                        if ((rc == (KStream.theEmptyStream)))
                            rc = KStream.theEmptyStream;
                        else
                          if ((rc.isSingletonStream()))
                            if ((rc != (Globals.FALSE)))
                                rc = matchresult;
                            else rc = KStream.theEmptyStream;
                        else
                        {
                            Flowable val = rc;
                            rc = val.flatmap(new GenericInternalFunction(this, 3, matchresult));
                        }
                        return rc;
                    }
                }
            }
        }
        public Flowable RunMatchProcedure(Environment env, Globals globals)
        {
            // Applies z12713's value to a one-element list holding z12761's value; this is the
            // guard predicate used by ApplyMatchResult.
            return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }
        public Flowable MatchAndBindFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // The test is inverted: when the z12627 form matches, this returns the empty
                // stream, and when it fails, z12761 is bound to the whole expression. So (z12627
                // a) is rejected, while an expression that fails that form is accepted.
                if ((MatchGuardFunctor(exp, cframe, env, globals) != ((Flowable)KStream.theEmptyStream)))
                    return KStream.theEmptyStream;
                else
                {
                    cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
                    return cframe;
                }
            }
        }
        public Flowable MatchGuardFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            {
                if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != (null)))
                    return MatchNilTail(((Compound)exp).cdr, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchNilTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // Exactly one element must follow z12627 for the form to match; any other shape
                // counts as no match, which lets MatchAndBindFirst accept it.
                if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))
                    return cframe;
                else return KStream.theEmptyStream;
            }
        }
        public Flowable RunSexecutingProcedure(Environment env, Globals globals)
        {
            // Body of closure 1. It builds a procedure with MUtils.the_sexecuting from m2756 and
            // m2644's value, then applies it to a one-element list of z12761's value. The stream
            // is returned without forcing.
            return (MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals));
        }
        /// <summary>
        /// Matcher for closure id 0. The single argument is tried against two functor forms, and
        /// their frames are merged into one stream by interleave.
        /// </summary>
        public Flowable MatchPairHead(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            {
                if ((exp != (Compound.nil)) && (exp.cdr == (Compound.nil)))
                    return (MatchPairElement(exp.car, cframe, env, globals));
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchPairElement(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable rc = null;
            rc = InterleaveMatches(exp, cframe, env, globals);
            {
                Flowable val = rc;
                // Each interleaved frame then goes through label 1, which binds z12761 to the
                // whole expression in addition to the m2614 binding.
                return val.flatmap(new GenericInternalFunction(this, 1, exp, env, globals));
            }
        }
        public Flowable BindSegmentExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
            return cframe;
        }
        public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            Flowable rc = null;
            rc = MatchSegmentHead(exp, cframe, env, globals);
            {
                Flowable val = rc;
                // The z12621 alternative is packed as a GenericPromise for label 0, with state
                // (exp, frame, env, globals). Its frames are interleaved with those of the z12617
                // alternative tried just above.
                return val.interleave(new GenericPromise(this, 0, exp, frame, env, globals));
            }
        }
        public Flowable MatchSegmentPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return this.MatchSegmentFunctor(exp, cframe, env, globals);
        }
        public Flowable MatchSegmentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // Accepts a compound headed by z12621 and passes along its tail of following
                // elements.
                if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != (null)))
                    return MatchSegmentTail(((Compound)exp).cdr, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegmentAtom(exp, exp, cframe, env, globals);
        }
        public Flowable BindSegmentAtom(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Binds m2614 to a SegmentAtom built from the tail and Compound.nil. For example,
            // (z12621 a b) passes the tail (a b).
            return cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
        }
        public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            {
                // Works like MatchSegmentFunctor but for z12617. Both forms bind m2614 the same
                // way, so the body sees the same names whichever form matched.
                if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != (null)))
                    return MatchSegmentRest(((Compound)exp).cdr, cframe, env, globals);
                else return KStream.theEmptyStream;
            }
        }
        public Flowable MatchSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }
        public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Body of closure 0. It follows the same define-then-apply steps as DefineAndApplySelf,
        /// using the z12761 binding made in MatchPairElement.
        /// </summary>
        public Flowable DefineAndApplyResult(Environment env, Globals globals)
        {
            {
                (env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
                // As in DefineAndApplySelf, the m2760 call is forced for completion, and only the
                // m2772 value is returned.
                env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
                return env.lookupVariable(KnownSymbols.m2772);
            }
        }
        /// <summary>
        /// Callback dispatcher for GenericInternalFunction and GenericPromise. The label picks the
        /// step, state holds the objects captured at construction in the same order, and arg
        /// carries the current solution.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable rc = null;
            switch (label)
            {
                // Label 0 runs the z12621 alternative captured by InterleaveMatches.
                case 0:
                    {
                        rc = MatchSegmentPattern(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3]));
                        break;
                    }
                case 1:
                    {
                        // Labels 1 and 6 receive a matched Frame as arg and bind z12761 to the
                        // captured expression.
                        rc = BindSegmentExpression(((Sexp)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
                        break;
                    }
                case 2:
                    {
                        // Labels 2, 4, 5 and 7 run a rule body for each solution. The head of arg
                        // is taken as the frame and joined to the closure's env. The result is
                        // written to the static InternalFunction.addjoinresult before the body
                        // reads it. For these labels, state holds only globals.
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        rc = DefineAndApplyResult(InternalFunction.addjoinresult, ((Globals)state[0]));
                        break;
                    }
                case 3:
                    {
                        // Label 3 filters predicate values: a non-FALSE value yields the match
                        // frame kept in state[0], and FALSE yields the empty stream at once.
                        if ((arg != (Globals.FALSE)))
                            rc = ((Flowable)state[0]);
                        else return KStream.theEmptyStream;
                        break;
                    }
                case 4:
                    {
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        rc = RunSexecutingProcedure(InternalFunction.addjoinresult, ((Globals)state[0]));
                        break;
                    }
                case 5:
                    {
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        rc = ReturnLookedUpRule(InternalFunction.addjoinresult, ((Globals)state[0]));
                        break;
                    }
                case 6:
                    {
                        rc = BindExpressionToFrame(((Sexp)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
                        break;
                    }
                case 7:
                    {
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        rc = DefineAndApplySelf(InternalFunction.addjoinresult, ((Globals)state[0]));
                        break;
                    }
            }
            return rc;
        }
        /// <summary>
        /// Selects which of the four rules apply runs; it is set once, by the constructor.
        /// </summary>
        int closureid = 0;
        public RuleClosure6(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        /// <summary>
        /// exp is compared with KnownSymbols.z12789 to choose between running the body on every
        /// solution and running it on the first only.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable rc = null;
            Flowable val = null;
            {
                switch (closureid)
                {
                    case 3:
                        {
                            val = MatchUnaryArguments(args, env, globals);
                            // On a match outside the z12789 case, the body runs once, on the frame
                            // from val.getHead(); any further frames are ignored.
                            if ((val != KStream.theEmptyStream))
                                if ((exp != KnownSymbols.z12789))
                                    rc = DefineAndApplySelf(env.adjoin((Frame)val.getHead()), globals);
                                else
                                {
                                    Flowable val0 = val;
                                    // In the z12789 case the method returns here, skipping the
                                    // fallback below, and each frame reaches DefineAndApplySelf
                                    // through label 7.
                                    return val0.flatmap(new GenericInternalFunction(this, 7, globals));
                                }
                            break;
                        }
                    case 2:
                        {
                            val = MatchSingleOperand(args, env, globals);
                            if ((val != KStream.theEmptyStream))
                                if ((exp != KnownSymbols.z12789))
                                    rc = ReturnLookedUpRule(env.adjoin((Frame)val.getHead()), globals);
                                else
                                {
                                    Flowable val0 = val;
                                    // Label 5 runs ReturnLookedUpRule for every frame of closure
                                    // 2.
                                    return val0.flatmap(new GenericInternalFunction(this, 5, globals));
                                }
                            break;
                        }
                    case 1:
                        {
                            val = MatchWrappedPattern(args, env, globals);
                            if ((val != KStream.theEmptyStream))
                                if ((exp != KnownSymbols.z12789))
                                    rc = RunSexecutingProcedure(env.adjoin((Frame)val.getHead()), globals);
                                else
                                {
                                    Flowable val0 = val;
                                    // Label 4 runs RunSexecutingProcedure for every accepted frame
                                    // of closure 1.
                                    return val0.flatmap(new GenericInternalFunction(this, 4, globals));
                                }
                            break;
                        }
                    case 0:
                        {
                            val = MatchPairHead(args, env, globals);
                            if ((val != KStream.theEmptyStream))
                                if ((exp != KnownSymbols.z12789))
                                    rc = DefineAndApplyResult(env.adjoin((Frame)val.getHead()), globals);
                                else
                                {
                                    Flowable val0 = val;
                                    // Label 2 runs DefineAndApplyResult for every interleaved
                                    // frame of closure 0.
                                    return val0.flatmap(new GenericInternalFunction(this, 2, globals));
                                }
                            break;
                        }
                }
            }
            // When nothing matched, a z12789 exp gives the empty stream, a SymbolAtom exp is
            // returned unchanged, and any other exp raises OutOfTheLanguageException.
            if ((val == KStream.theEmptyStream))
                if ((exp == KnownSymbols.z12789))
                    rc = KStream.theEmptyStream;
                else if ((exp is SymbolAtom))
                    rc = exp;
                else throw new OutOfTheLanguageException(exp);
            // On a match, rc is the body's result.
            return rc;
        }
    }
}
