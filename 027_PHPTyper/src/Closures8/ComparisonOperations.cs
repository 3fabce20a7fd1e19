/*
 * Implements four closure bodies in one class, and the integer given to the constructor chooses
 * which body apply runs. Each MatchCase method checks the argument list and either builds a Frame
 * of bindings or returns KStream.theEmptyStream. The paired EvaluateCase method then runs in the
 * captured environment extended with that frame. Body 1 creates a new ComparisonOperations with id
 * 2 over its own extended environment and passes it to the function in m8064, so body 2 runs over
 * the environment that body 1 built.
 */
namespace PHPTyper.Closures8
{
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
    
    
    [System.Serializable()]
    public class ComparisonOperations : ClosureAtom
    {

        /// <summary>
        /// Succeeds only for a list of exactly one element that passes AMHelper.isType against
        /// z17993, and binds that element to z18109. An empty list, two or more elements, or a
        /// failed type check all return KStream.theEmptyStream, which apply treats as no match.
        /// </summary>
        public Flowable MatchCase3(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals))
                {
                    frame = frame.addBinding(new Binding(SymbolTable2.z18109, exp.car));
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Calls the function in z17919 with (z17997, z18109), hands that result with m8148 to
        /// MUtils.the_sexecuting, and applies the outcome to an empty list. crossCons nests right
        /// to left, so a.crossCons(b.crossCons(nil)) gives the list (a b).
        /// </summary>
        public Flowable EvaluateCase3(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(SymbolTable2.m8148, env.lookupVariable(SymbolTable2.z17919).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals);
        }

        /// <summary>
        /// Accepts any single argument, with no type check, and binds it to m7916.
        /// </summary>
        public Flowable MatchCase1(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m7916, exp.car));
                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// The new closure with id 2 captures this extended environment, not the original one. It
        /// is passed first, with the value of m7916 second.
        /// </summary>
        public Flowable EvaluateCase1(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.m8064).apply(new ComparisonOperations(2, env, globals).crossCons(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// This is the body run by the closure that EvaluateCase1 creates; it binds its one
        /// argument to m8066.
        /// </summary>
        public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m8066, exp.car));
                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        public Flowable EvaluateCase2(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.m8066)).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Binds a single argument of any kind to z18059.
        /// </summary>
        public Flowable MatchCase0(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                frame = frame.addBinding(new Binding(SymbolTable2.z18059, exp.car));
                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Stores the argument in z18005 and then returns z17997, not the stored value.
        /// forceAllSolutions drains the stream returned by setVariable before z17997 is read.
        /// </summary>
        public Flowable EvaluateCase0(Environment env, Globals globals)
        {
            var placeholder = env.setVariable(SymbolTable2.z18005, env.lookupVariable(SymbolTable2.z18059));
            placeholder.forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z17997);
        }
        /// <summary>
        /// Fixed at construction; apply switches on it, and only the ids 0 to 3 have a case.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// The environment goes to the ClosureAtom base, where apply reads it as env. The globals
        /// argument is not stored, because apply receives globals on each call.
        /// </summary>
        public ComparisonOperations(int cid, Environment env, Globals globals) : 
                base(env)
        {
            closureid = cid;
        }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable frame = null;
            switch (closureid)
            {
                case 2:
                    frame = MatchCase2(args, env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase2(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 3:
                    frame = MatchCase3(args, env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase3(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 1:
                    frame = MatchCase1(args, env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase1(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 0:
                    frame = MatchCase0(args, env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase0(env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
            }
            // Reached on a mismatch. If exp is m7956, the result is an empty stream; any other
            // SymbolAtom is returned unchanged; anything else throws OutOfTheLanguageException.
            // For example, id 1 called with two arguments returns exp when exp is a symbol. An id
            // outside 0 to 3 leaves frame null, so this block is skipped and null is returned.
            if ((frame == KStream.theEmptyStream))
            {
                if ((exp == SymbolTable2.m7956))
                {
                    result = KStream.theEmptyStream;
                }
                else
                {
                    if ((exp is SymbolAtom))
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
    }
}
