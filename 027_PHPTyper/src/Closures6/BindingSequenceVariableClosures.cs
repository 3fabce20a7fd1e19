/*
 * Defines three closure classes for a Kablok runtime evaluator. Each closure picks one
 * pattern-and-body pair by the numeric id it was built with. Its apply call matches the argument
 * list, which yields a Frame of bindings or KStream.theEmptyStream. On a match, the frame is
 * adjoined to the environment captured at construction and the body runs there. The bodies share
 * state only through environment variables such as m2644, m2650 and m2652, which some bodies write
 * with setVariable and others read. SequenceClosure id 0 builds a SequenceClosure with id 1 and
 * hands it to z12711, which can later call it back.
 */
using System;
using System.Resources;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.library;
using Zenletia.Kablok.Runtime.library.io;
using Zenletia.Kablok.Runtime.library.list;
using Zenletia.Kablok.Runtime.library.types;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.primitives;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.visitors.sexpressions.compounds;
using Zenletia.Kablok.Runtime.visitors.sexpressions.compounds.seval.evaluators;

namespace PHPTyper.Closures6
{
    /// <summary>
    /// Closure with four behaviours (ids 0 to 3), each a matcher paired with a body; id 3 also
    /// routes through ifmethod by way of ChainInternalFunctions.
    /// </summary>
    [Serializable]
    public class BindingClosure4 : ClosureAtom
    {
        /// <summary>
        /// Selects the switch branch in apply; set once by the constructor and never changed
        /// afterwards.
        /// </summary>
        private int closureid = 0;


        /// <summary>
        /// Only env is kept, passed to the base class and read back as the env field in apply; cid
        /// is stored and globals is not used here.
        /// </summary>
        public BindingClosure4(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;

        }

        /// <summary>
        /// Worked case: with closureid 2 and args (x), BindSingleArgument returns a frame binding
        /// z12645 to x. The head of that frame is adjoined onto env, and ApplyBoundArgument runs in
        /// the extended environment. With args () or (x y), the matcher returns the empty stream
        /// and the fallback below decides the result.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;

            Flowable bindingResult = null;
            // An id outside 0 to 3 leaves both result and bindingResult null, so no fallback runs
            // and apply returns null.
            switch (closureid)
            {
                case 3:
                    bindingResult = MatchSingleArgument(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = ChainInternalFunctions(env.adjoin((Frame)bindingResult.getHead()), globals);
                    }
                    break;


                case 2:
                    bindingResult = BindSingleArgument(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = ApplyBoundArgument(env.adjoin((Frame)bindingResult.getHead()), globals);
                    }
                    break;

                case 1:
                    bindingResult = RequireTypedAtom(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = ReturnFalse(env.adjoin((Frame)bindingResult.getHead()), globals);
                    }
                    break;


                case 0:
                    bindingResult = RequireTypedHead(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = LookupBoundResult(env.adjoin((Frame)bindingResult.getHead()), globals);
                    }
                    break;

                    
            }
            // Fallback for a failed match; exp tells the caller's expectation rather than being
            // evaluated.
            if (object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
            {

                // Compared by reference, so only the interned z12789 symbol object turns a failed
                // match into the empty stream.
                if (object.ReferenceEquals(exp, KnownSymbols.z12789))
                {
                    result = KStream.theEmptyStream;
                }
                else
                {
                    // Any other symbol is handed back unchanged as the result.
                    if (exp is SymbolAtom)
                    {
                        result = exp;
                    }
                    else
                    {
                        // A non-symbol exp with no matching pattern is reported as outside the
                        // language.
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Branch bodies selected by label; ChainInternalFunctions passes the pairs 246/245 and
        /// 248/247 to ifinternalfunction, which decides which label of a pair runs. An unlisted
        /// label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;

            switch (label)
            {

                // Returns the value bound to m2614, which MatchSingleArgument bound from the
                // single argument.
                case 247:
                    result = env.lookupVariable(KnownSymbols.m2614);

                    break;



                case 248:
                    // Evaluated innermost first: z12747 is applied to the one-element list (m2614)
                    // and z12749 to (m2650). Then m2746 is applied to the four-element list (first
                    // result, m2748, second result, m2750), built right to left by crossCons
                    // ending in Compound.nil.
                    result = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil), null, globals).crossCons(((Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).crossCons(((Sexp)TypeLabels.m2750).crossCons(Compound.nil)))), null, globals);


                    break;



                case 245:
                    // Label 245 yields the constant FALSE without reading the environment.
                    result =


                         Globals.FALSE;





                                break;




                case 246:
                    // Calls z12751 with the two arguments m2650 and z12651, in that order.
                    result =
                        env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)), null, globals);



                    break;
            }

            return result;


        }

        /// <summary>
        /// Matches exactly one argument that passes the z12755 type check and binds it to m2614;
        /// any other shape or type gives the empty stream.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            // Accepts only a one-element list: nil is rejected outright, and a non-nil cdr means
            // two or more arguments.
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                if (AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))
                {
                    result = result.addBinding(new Binding(KnownSymbols.m2614, exp.car));
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                return result;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Takes the stream bound to z12741 and flatmaps each element through the 246/245 branch
        /// pair. The resulting stream is then flatmapped through the 248/247 pair, so every element
        /// from the first stage feeds the second.
        /// </summary>
        public Flowable ChainInternalFunctions(Environment env, Globals globals)
        => env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(246, 245, this, env, globals)).flatmap(new ifinternalfunction(248, 247, this, env, globals));

        /// <summary>
        /// Same one-argument shape test as MatchSingleArgument but with no type check; the argument
        /// is bound to z12645.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                result = result.addBinding(new Binding(KnownSymbols.z12645, exp.car));
                return result;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// The assignment to m2644 is forced with forceAllSolutions before z12641 is called, and
        /// its own result is discarded. Readers of m2644 such as LookupBoundResult therefore find
        /// the argument there once the call returns.
        /// </summary>
        public Flowable ApplyBoundArgument(Environment env, Globals globals)
        {
            env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Succeeds only for a single argument of type m2730. It binds nothing, so the success
        /// value is the empty frame PairFrame.nil, which still differs from the empty stream.
        /// </summary>
        public Flowable RequireTypedAtom(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
                {
                    return KStream.theEmptyStream;
                }
                else
                {
                    return result;
                }
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Body for id 1; env and globals are ignored and the result is always FALSE.
        /// </summary>
        public Flowable ReturnFalse(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }

        /// <summary>
        /// Same test as RequireTypedAtom: one argument of type m2730, no bindings on success.
        /// </summary>
        public Flowable RequireTypedHead(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
                {
                    return KStream.theEmptyStream;
                }
                else
                {
                    return result;
                }
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Body for id 0: returns whatever m2644 holds, as last set by ApplyBoundArgument or
        /// StoreSubject's callers.
        /// </summary>
        public Flowable LookupBoundResult(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644);
        }
    }



    /// <summary>
    /// Closure with ids 0 to 3; id 0 starts a step through z12711, and id 1 is the callback that
    /// step receives.
    /// </summary>
    [Serializable]
    public class SequenceClosure : ClosureAtom
    {
        private int closureid = 0;


        public SequenceClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Ids 0 and 1 need exactly one argument; ids 2 and 3 need none. Failed matches fall
        /// through to the same symbol-based fallback as BindingClosure4.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
            {
            Flowable result = null;

            Flowable bindingResult = null;
            switch (closureid)
                {
                case 1:
                    bindingResult = BindSecondArgument(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = ExecuteSequenceTail(env.adjoin((Frame)bindingResult.getHead()), globals);
                        
                    }
                    break;
                case 3:
                    // Zero-argument ids match inline: only nil args succeed, with an empty frame
                    // as the binding result.
                    if (object.ReferenceEquals(args, Compound.nil))
                    {
                        bindingResult = PairFrame.nil;
                        result = ReadSequenceResult(env.adjoin((Frame)bindingResult.getHead()), globals);
                        
                    }
                    else
                    {
                        bindingResult = KStream.theEmptyStream;
                    }
                    break;
             case 2:
                    if (object.ReferenceEquals(args, Compound.nil))
                    {
                        bindingResult = PairFrame.nil;
                        result = ReadSequenceTail(env.adjoin((Frame)bindingResult.getHead()), globals);

                }
                    else
                    {
                        bindingResult = KStream.theEmptyStream;
                    }
                    break;

                case 0:
                    bindingResult = BindFirstArgument(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = InvokeSequenceStep(env.adjoin((Frame)bindingResult.getHead()), globals);
                        
                    }
                    break;

            }

            if (object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                {
                
                // Only the z12789 symbol object, compared by reference, makes a failed match
                // return the empty stream.
                if (object.ReferenceEquals(exp, KnownSymbols.z12789))
                {
                    result = KStream.theEmptyStream;
                }
                else
                {
                    if (exp is SymbolAtom)
                    {
                        result = exp;
                    }
                    else
                    {
                        // Any non-symbol exp on a failed match aborts evaluation.
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
           return result;
            }



        /// <summary>
        /// Body for id 3; reads m2644 with no arguments involved.
        /// </summary>
        public Flowable ReadSequenceResult(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Body for id 2; also reads m2644, so ids 2 and 3 return the same value in the same
        /// environment.
        /// </summary>
        public Flowable ReadSequenceTail(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Binds a single argument to m2614 with no type check; any other argument count gives the
        /// empty stream.
        /// </summary>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                result = result.addBinding(new Binding(KnownSymbols.m2614, exp.car));
                return result;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// The new SequenceClosure (id 1) captures the current env, in which m2614 is bound, and is
        /// passed to z12711 together with m2614's value. When z12711 calls it with one argument,
        /// BindSecondArgument binds that argument and ExecuteSequenceTail runs in this same env.
        /// </summary>
        public Flowable InvokeSequenceStep(Environment env, Globals globals)
        => env.lookupVariable(KnownSymbols.z12711).apply(new SequenceClosure(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)), null, globals);

        /// <summary>
        /// Binds the callback's single argument to m2714; any other argument count gives the empty
        /// stream.
        /// </summary>
        public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                result = result.addBinding(new Binding(KnownSymbols.m2714, exp.car));
                return result;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Passes z12713 and the value of m2714 to MUtils.the_sexecuting, then applies the returned
        /// Flowable to the one-element list (m2644).
        /// </summary>
        public Flowable ExecuteSequenceTail(Environment env, Globals globals)
        => MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);




    }



    /// <summary>
    /// Closure with ids 0 to 3 whose bodies read and write m2650 and m2652 in the captured
    /// environment.
    /// </summary>
    [Serializable]
    public class VariableClosure2 : ClosureAtom
    {
        private int closureid = 0;


        public VariableClosure2(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;

        }

        /// <summary>
        /// Ids 1 and 3 take exactly one argument; ids 0 and 2 take none. An id outside 0 to 3
        /// returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;

            Flowable bindingResult = null;

            switch (closureid)
            {
                case 3:
                    bindingResult = BindSubjectArgument(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = StoreSubject(env.adjoin((Frame)bindingResult.getHead()), globals);

                    }
                    break;
                case 2:
                    // No-argument match: only nil succeeds, producing an empty frame.
                    if (object.ReferenceEquals(args, Compound.nil))
                    {
                        bindingResult = PairFrame.nil;
                        result = ReadSubject(env.adjoin((Frame)bindingResult.getHead()), globals);

                    }
                    else
                    {
                        bindingResult = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    bindingResult = BindTypedArgument(args, env, globals);
                    if (!object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
                    {
                        result = ApplyTypedArgument(env.adjoin((Frame)bindingResult.getHead()), globals);

                    }
                    break;
               
                case 0:
                    if (object.ReferenceEquals(args, Compound.nil))
                    {
                        bindingResult = PairFrame.nil;
                        result = ReadAccumulator(env.adjoin((Frame)bindingResult.getHead()), globals);

                    }
                    else
                    {
                        bindingResult = KStream.theEmptyStream;
                    }
                    break;

            }

            if (object.ReferenceEquals(bindingResult, KStream.theEmptyStream))
            {

                // Same fallback rule: reference match on z12789 gives the empty stream, any other
                // symbol is returned, anything else throws.
                if (object.ReferenceEquals(exp, KnownSymbols.z12789))
                {
                    result = KStream.theEmptyStream;
                }
                else
                {
                    if (exp is SymbolAtom)
                    {
                        result = exp;
                    }
                    else
                    {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Binds one argument to m2706 without a type check; zero or several arguments give the
        /// empty stream.
        /// </summary>
        public Flowable BindSubjectArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                result = result.addBinding(new Binding(KnownSymbols.m2706, exp.car));
                return result;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Copies m2706 into m2652 and forces that assignment. It then returns m2644, not the
        /// stored value, so ReadSubject is the way to get the stored value back.
        /// </summary>
        public Flowable StoreSubject(Environment env, Globals globals)
        {
            env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Body for id 2: returns m2652 as last written by StoreSubject.
        /// </summary>
        public Flowable ReadSubject(Environment env, Globals globals)
        => env.lookupVariable(KnownSymbols.m2652);

        /// <summary>
        /// One argument of type z12689 is bound to z12685; a wrong type or count gives the empty
        /// stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
                {
                    result = result.addBinding(new Binding(KnownSymbols.z12685, exp.car));
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                return result;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Replaces m2650 with z12695 applied to (old m2650, z12685). For example, if z12695 adds
        /// and m2650 holds 3 while z12685 holds 4, m2650 becomes 7. The Flowable from setVariable
        /// is returned directly, without forceAllSolutions.
        /// </summary>
        public Flowable ApplyTypedArgument(Environment env, Globals globals)
        => env.setVariable(KnownSymbols.m2650,
        env.lookupVariable(KnownSymbols.z12695).apply(
        env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)), null, globals));

        /// <summary>
        /// Body for id 0: reads m2650, the value ApplyTypedArgument replaces on each id-1 call.
        /// </summary>
        public Flowable ReadAccumulator(Environment env, Globals globals)
        => env.lookupVariable(KnownSymbols.m2650);





    }






} // End of namespace PHPTyper.Closures6
