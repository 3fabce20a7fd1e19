/*
 * Runs one of several rule clauses, chosen by closureid, when the closure is applied. apply
 * matches the argument list against that clause's pattern, which yields either a frame of bindings
 * or KStream.theEmptyStream. On a match it adjoins the frame to the closure's environment and runs
 * the clause body. Steps that must run once per stream element are wrapped with an integer label
 * and a state array, and the runtime routes them back into call or ifmethod, whose switch cases
 * must stay in step with those labels. When nothing matches, the exp argument decides the result.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace PHPTyper.Closures8
{
    [Serializable]
    public class TypeRuleClosure : ClosureAtom
    {
        /// <summary>
        /// Branch callback for the ifinternalfunction built in EvaluateBody. Both labels reassign
        /// m8638 to z18359 applied to the list (z18639, m8640 applied to (m8120, z18081 member of
        /// m8120 called with no arguments)). Any other label returns null.
        /// </summary>
        public override Flowable ifmethod (int label, 
                                Environment env
                              , Globals globals
)
        {
            Flowable step__value_1 = null;

            switch (label)
            {
            case 461:
                // Each crossCons onto Compound.nil builds a proper list, so every apply receives
                // its arguments as a list. Label 461 passes the z18081 result on directly.
                step__value_1 = env.setVariable(SymbolTable2.m8638, env.lookupVariable(SymbolTable2.z18359).apply(env.lookupVariable(SymbolTable2.z18639).crossCons(env.lookupVariable(SymbolTable2.m8640).apply(env.lookupVariable(SymbolTable2.m8120).crossCons(MUtils.the_sexecuting(SymbolTable2.z18081, env.lookupVariable(SymbolTable2.m8120)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals));
                break;
            case 462:
                // Same as label 461, except the z18081 result is first passed through m7926 before
                // it becomes the second element for m8640.
                step__value_1 = env.setVariable(SymbolTable2.m8638, env.lookupVariable(SymbolTable2.z18359).apply(env.lookupVariable(SymbolTable2.z18639).crossCons(env.lookupVariable(SymbolTable2.m8640).apply(env.lookupVariable(SymbolTable2.m8120).crossCons(env.lookupVariable(SymbolTable2.m7926).apply(MUtils.the_sexecuting(SymbolTable2.z18081, env.lookupVariable(SymbolTable2.m8120)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals));
                break;
            }
            return step__value_1;
        }


        /// <summary>
        /// Body of clause 3. It runs only after apply has checked that the argument list is empty,
        /// and it returns m8648 applied to no arguments, unchanged.
        /// </summary>
        public Flowable ApplyEmptyArgs(Environment env
                                            , Globals globals
                                            )
        {
            return env.lookupVariable(SymbolTable2.m8648).apply(Compound.nil, null, globals);
        }


        /// <summary>
        /// Matcher for clause 2. The argument list must have exactly two elements. The first must
        /// pass the m8030 type check and is bound to z18639, and the second must pass the z17993
        /// check and is bound to m8120. For example, with (a b) where both checks pass, the result
        /// is the frame {z18639=a, m8120=b}. A wrong length or a failed check returns the empty
        /// stream, which apply reads as no match.
        /// </summary>
        public Flowable MatchTypedPairArgs(Compound exp
                                , Environment env
                                , Globals globals
                            )
        {
            Frame step__value_4, step__value_5;

            switch (exp.Length())
            {
            case 2:
                if (AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals))
                    step__value_4 = PairFrame.nil.addBinding(new Binding(SymbolTable2.z18639, exp.car));
                else return KStream.theEmptyStream;
                // Step to the second argument; the length check above guarantees it exists.
                exp = exp.cdr;
                if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals))
                    step__value_5 = step__value_4.addBinding(new Binding(SymbolTable2.m8120, exp.car));
                else return KStream.theEmptyStream;
                exp = exp.cdr;
                return step__value_5;
            default:
                return KStream.theEmptyStream;
            }
        }


        /// <summary>
        /// Body of clause 2. It first defines m8638 from z18085 called with no arguments. Then, for
        /// each element of the m8084 member of m8120, it runs ifmethod with label 462 or 461, and
        /// each run reassigns m8638. Finally it hands the accumulated m8638 to the m8358 member of
        /// m8210. The result is whatever z17997 is bound to afterward.
        /// </summary>
        public Flowable EvaluateBody(Environment env
                                            , Globals globals
                                            )
        {
            Flowable step__value_3;

            ((env.defineVariable(SymbolTable2.m8638, env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil, null, globals))) as Sexp).forceAllSolutions();
            MUtils.the_sexecuting(SymbolTable2.m8084, env.lookupVariable(SymbolTable2.m8120)).
                                              flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(462,
                                                                                             461,
                                                                                             this,
                                                                                             env,
                                                                                             globals)).
                                                                           forceAllSolutions();
            MUtils.the_sexecuting(SymbolTable2.m8358, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.m8638).crossCons(Compound.nil), null, globals).forceAllSolutions();
            step__value_3 = env.lookupVariable(SymbolTable2.z17997);
            return step__value_3;
        }

        /// <summary>
        /// Matcher for clause 1. It accepts exactly one argument: (x) continues with x, while () or
        /// (x y) give the empty stream.
        /// </summary>
        public Flowable MatchSingleArg(Compound exp
                                 , Environment env
                                 , Globals globals
                             )
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return WrapSingleArgResult(exp.car, PairFrame.nil, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Turns the single argument into a stream of frames. InterleaveWithPromise yields one
        /// frame per functor form the argument matches, and each frame is then passed through label
        /// 3, which is call case 3. That case adds a z18109 binding holding the original argument.
        /// </summary>
        public Flowable WrapSingleArgResult(Sexp exp
                                , Frame cframe
                                , Environment env
                                , Globals globals
                                )
        {
            Flowable step__value_1, fsc__value_1;

            step__value_1 = InterleaveWithPromise(exp, cframe, env, globals);
            fsc__value_1 = step__value_1;
            int __f__0 = 3;
            object[] __FS__0 = new object[3];
            __FS__0[0] = exp;
            __FS__0[1] = env;
            __FS__0[2] = globals;
            // The state layout [exp, env, globals] matches the casts in call case 3, where arg
            // supplies the frame.
            return fsc__value_1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, __f__0, __FS__0));
        }




        /// <summary>
        /// Frame.addBinding returns the extended frame, and that frame is returned as a
        /// one-solution result.
        /// </summary>
        public Flowable AddExpressionBinding(Sexp exp
                                 , Frame cframe
                                 , Environment env
                                 , Globals globals
                                 )
        {
            cframe = cframe.addBinding(new Binding(SymbolTable2.z18109, exp));
            return cframe;
        }


        /// <summary>
        /// Target of call label 2. It unpacks the promise's state into CheckFunctorCdr's parameter
        /// order.
        /// </summary>
        public Flowable ForwardFunctorCheck(Sexp exp
                                 , Frame cframe
                                 , Environment env

                                 , Globals globals)
        {
            return CheckFunctorCdr(exp, cframe, env, globals);
        }




        /// <summary>
        /// Tries the z18367 functor form through CheckAltFunctor, then interleaves that result with
        /// a promise labelled 2. Through call case 2, the promise tries the z18341 form on the same
        /// expression and starting frame. Either form can therefore match, and the solutions of
        /// both are merged into one stream.
        /// </summary>
        public Flowable InterleaveWithPromise(Sexp exp
                                , Frame cframe
                                , Environment env
                                , Globals globals
                                )
        {
            Flowable step__value_1, fsc__value_1;
            Frame fstof__0 = cframe;

            step__value_1 = CheckAltFunctor(exp, cframe, env, globals);

            fsc__value_1 = step__value_1;
            int __f__0 = 2;
            // Four slots, because call case 2 reads state[0] to state[3] as expression, frame,
            // environment and globals.
            object[] __FS__0 = new object[4];
            __FS__0[0] = exp;
            __FS__0[1] = fstof__0;
            __FS__0[2] = env;

            __FS__0[3] = globals;
            return fsc__value_1.interleave(new GenericPromise(this, __f__0, __FS__0));
        }




        /// <summary>
        /// WfeHelper.wfeFunctorCheckExpression is tried with z18341. A non-null result is cast to
        /// Compound, and everything after its head is bound as a segment. A null result gives the
        /// empty stream, so this alternative adds no solution.
        /// </summary>
        public Flowable CheckFunctorCdr(Sexp exp
                                 , Frame cframe
                                 , Environment env
                                 , Globals globals
                                 )
        {
            Sexp step__value_3;

            if ((step__value_3 = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18341)) != null)
                return AddSegmentFromCdr(((Compound) step__value_3).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable AddSegmentFromCdr(Compound exp
                                , Frame cframe
                                , Environment env
                                , Globals globals
                                )
        {
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }


        /// <summary>
        /// Binds z18625 to a SegmentAtom running from exp to Compound.nil, which is the whole
        /// remaining list. For a checked result (h a b), the segment covers (a b).
        /// </summary>
        public Flowable AddSegmentBinding(Compound exp
                                , Compound iseg
                                , Frame cframe
                                , Environment env
                                , Globals globals
                                )
        {
            cframe = cframe.addBinding(new Binding(SymbolTable2.z18625, new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }



        /// <summary>
        /// Mirrors CheckFunctorCdr with z18367 and leads to a binding of z18621 instead of z18625.
        /// A caller can therefore tell which form matched by which name is bound.
        /// </summary>
        public Flowable CheckAltFunctor(Sexp exp
                                 , Frame cframe
                                 , Environment env
                                 , Globals globals
                                 )
        {
            Sexp step__value_3;

            if ((step__value_3 = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367)) != null)
                return AddAltSegmentFromCdr(((Compound) step__value_3).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable AddAltSegmentFromCdr(Compound exp
                                , Frame cframe
                                , Environment env
                                , Globals globals
                                )
        {
            return AddAltSegmentBinding(exp, exp, cframe, env, globals);
        }


        /// <summary>
        /// Same construction as AddSegmentBinding, but the segment over exp is stored under z18621.
        /// </summary>
        public Flowable AddAltSegmentBinding(Compound exp
                                , Compound iseg
                                , Frame cframe
                                , Environment env
                                , Globals globals
                                )
        {
            cframe = cframe.addBinding(new Binding(SymbolTable2.z18621, new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }



        /// <summary>
        /// Body of clause 1. It applies m8330 to (z17997, z18109), the latter being the argument
        /// bound by AddExpressionBinding. Each result then goes through label 1, which is
        /// ReduceIfFalse.
        /// </summary>
        public Flowable ApplyLoopBody(Environment env
                                            , Globals globals
                                            )
        {
            Flowable step__value_3, fsc__value_4;

            step__value_3 = env.lookupVariable(SymbolTable2.m8330).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals);
            fsc__value_4 = step__value_3;
            int __f__1 = 1;
            object[] __FS__1 = new object[2];
            __FS__1[0] = env;
            __FS__1[1] = globals;
            return fsc__value_4.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, __f__1, __FS__1));
        }


        /// <summary>
        /// Post-processes one result of ApplyLoopBody. A symbolic value cannot be decided, so it
        /// throws. Any value other than Globals.FALSE is returned as the answer. A FALSE value
        /// triggers a second attempt: the z17943 member of z18207 is applied to the z18207 member
        /// of z18109, and each result goes through label 0, which is ReduceIfConstant.
        /// </summary>
        public Flowable ReduceIfFalse(Sexp arg
                                , Environment env
                                , Globals globals
                                )
        {
            Flowable step__value_2;

            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg == Globals.FALSE)
            {
                // The second attempt reads z18109, the original argument, not the FALSE value
                // being examined.
                step__value_2 = MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.z18207)).apply(MUtils.the_sexecuting(SymbolTable2.z18207, env.lookupVariable(SymbolTable2.z18109)).crossCons(Compound.nil), null, globals);
                
                Flowable fsc__value_3 = step__value_2;
                int __f__2 = 0;
                object[] __FS__2 = new object[2];
                __FS__2[0] = env;
                __FS__2[1] = globals;
                return fsc__value_3.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, __f__2, __FS__2));
            }
            else
                return arg;
        }


        /// <summary>
        /// Final check of the second attempt. It throws on a symbolic value and otherwise passes
        /// the value through, FALSE included, so no third attempt follows.
        /// </summary>
        public Flowable ReduceIfConstant(Sexp arg
                                , Environment env
                                , Globals globals
                                )
        {
            if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg == Globals.FALSE)
                return Globals.FALSE;
            else
                return arg;
        }

        /// <summary>
        /// Matcher for clause 0. It requires exactly one argument but binds nothing, so a match
        /// yields only the empty frame PairFrame.nil.
        /// </summary>
        public Flowable BindEmptyFrame(Compound exp
                                , Environment env
                                , Globals globals
                                )
        {
            if ((exp != Compound.nil && exp.cdr == Compound.nil))
                return PairFrame.nil;
            else
                return KStream.theEmptyStream;
        }




        /// <summary>
        /// Body of clause 0, which answers Globals.FALSE whenever the one-argument pattern matched.
        /// </summary>
        public Flowable ReturnFalse(Environment env
                                        , Globals globals
                                        )
        {
            return Globals.FALSE;
        }

        /// <summary>
        /// Continuation dispatcher. label picks the step, state holds the values captured by the
        /// creator in fixed slot order, and arg is the current stream element. Labels 0 to 4 come
        /// from ReduceIfFalse, ApplyLoopBody, InterleaveWithPromise, WrapSingleArgResult and apply
        /// respectively. An unknown label returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable step__value_464 = null;
            switch (label)
            {
            case 0:
                step__value_464 = ReduceIfConstant(arg, ((Environment) state[0]), ((Globals) state[1]));break;
            case 1:
                step__value_464 = ReduceIfFalse(arg, ((Environment) state[0]), ((Globals) state[1]));break;
            case 2:
              step__value_464 = ForwardFunctorCheck((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
              break;
            case 3:
              // In this case the stream element is itself a frame produced by
              // InterleaveWithPromise, so arg is cast to Frame.
              step__value_464 = AddExpressionBinding((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
              break;
            case 4:
              // Label 4 runs the clause 1 body once per matched frame. The frame is the element's
              // head, adjoined to the closure environment and kept in the static
              // InternalFunction.addjoinresult before use.
              InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
              step__value_464 = ApplyLoopBody(InternalFunction.addjoinresult, (Globals)state[0]);
              break;
            }
            return step__value_464;
        }



        /// <summary>
        /// Set once by the constructor and read only by apply to choose the clause. The environment
        /// goes to the ClosureAtom base, and apply reads it from there as env.
        /// </summary>
        private int closureid = 0;
        public TypeRuleClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
            
        }


    
        /// <summary>
        /// Matches args for the current clause, then runs its body in env adjoined with the matched
        /// frame. exp is compared with m7956: for clause 1 it chooses between first-match and
        /// all-matches evaluation, and after a failed match it decides the fallback.
        /// </summary>
        public override Flowable apply (Compound args
                                        , Flowable exp
                                        , Globals globals)
        {
            Flowable step__value_537 = null;
            Flowable step__exp_537 = null;

            switch (closureid)
            {
            case 3:
                // Clause 3 takes no arguments, so its only possible binding is the empty frame.
                if (args == Compound.nil)
                {
                    step__exp_537 = PairFrame.nil;
                    step__value_537 = ApplyEmptyArgs(env.adjoin((Frame)(object)step__exp_537.getHead()), globals);
                }
                else
                    step__exp_537 = KStream.theEmptyStream;
                break;
            case 2:
                step__exp_537 = MatchTypedPairArgs(args, env, globals);
                if (step__exp_537 != KStream.theEmptyStream)
                    step__value_537 = EvaluateBody(env.adjoin((Frame)(object)step__exp_537.getHead()), globals);
                break;
            case 1:
                step__exp_537 = MatchSingleArg(args, env, globals);
                // When exp differs from m7956, only the head of the match stream is used. When it
                // equals m7956, label 4 runs the body for every frame that InterleaveWithPromise
                // produced.
                if (step__exp_537 != KStream.theEmptyStream)
                    if (exp != SymbolTable2.m7956)
                        step__value_537 = ApplyLoopBody(env.adjoin((Frame)(object)step__exp_537.getHead()), globals);
                    else
                    {
                        Flowable fsc__value_538 = step__exp_537;
                        int __f__3 = 4;
                        object[] __FS__3 = new object[1];
                        __FS__3[0] = globals;
                        step__value_537 = fsc__value_538.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, __f__3, __FS__3));
                    }
                break;
            case 0:
                step__exp_537 = BindEmptyFrame(args, env, globals);
                if (step__exp_537 != KStream.theEmptyStream)
                    step__value_537 = ReturnFalse(env.adjoin((Frame)(object)step__exp_537.getHead()), globals);
                break;
            }
            // No match: with exp equal to m7956 the result is the empty stream, a symbol exp is
            // returned itself, and anything else is rejected with OutOfTheLanguageException.
            if (step__exp_537 == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    step__value_537 = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    step__value_537 = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return step__value_537;
        }

    }
}
