/*
 * Four clauses are selected by the constructor id. Clause 3 stores a type-checked argument in
 * z18003, and clauses 2 and 1 both return z17997 when called with no arguments. Clause 0 checks
 * one argument against m8030 and then calls z18025 with no arguments. apply extends the captured
 * environment with any bindings and sends mismatches to the exp fallback at its end.
 */
namespace PHPTyper.Closures8
{
    using System;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.exceptions;
    
    
    [System.Serializable()]
    public class PairOperations : ClosureAtom
    {
        /// <summary>
        /// Accepts one argument that passes the m8042 check, and binds it to m8038. Any other
        /// argument shape fails.
        /// </summary>
        public Flowable MatchCase3(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                if (AMHelper.isType(SymbolTable2.m8042, exp.car, env, globals))
                {
                    frame = frame.addBinding(new Binding(SymbolTable2.m8038, exp.car));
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
        /// Overwrites z18003 with the argument and returns whatever setVariable yields.
        /// </summary>
        public Flowable EvaluateCase3(Environment env, Globals globals)
        {
            return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8038));
        }
        /// <summary>
        /// Clauses 2 and 1 have identical bodies, and apply reaches them only with an empty
        /// argument list.
        /// </summary>
        public Flowable EvaluateCase2(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }
        public Flowable EvaluateCase1(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }
        /// <summary>
        /// Clause 0 accepts one argument that passes the m8030 check, and binds it to m8028.
        /// </summary>
        public Flowable MatchCase0(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                if (AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals))
                {
                    frame = frame.addBinding(new Binding(SymbolTable2.m8028, exp.car));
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
        /// Calls the function in z18025 with an empty list; the argument only had to get through
        /// MatchCase0.
        /// </summary>
        public Flowable EvaluateCase0(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z18025).apply(Compound.nil, null, globals);
        }
        /// <summary>
        /// Selects the clause. Only ids 0 to 3 are handled; any other id makes apply return null.
        /// </summary>
        private int closureid = 0;
        
        public PairOperations(int cid, Environment env, Globals globals) : 
                base(env)
        {
            closureid = cid;
        }
        
        /// <summary>
        /// Clauses 2 and 1 check only that args is Compound.nil and then adjoin an empty frame.
        /// Clauses 3 and 0 go through their MatchCase methods.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable frame = null;
            switch (closureid)
            {
                case 3:
                    frame = MatchCase3(args, this.env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase3(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 2:
                    if ((args == Compound.nil))
                    {
                        frame = PairFrame.nil;
                        result = EvaluateCase2(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                    {
                        frame = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    if ((args == Compound.nil))
                    {
                        frame = PairFrame.nil;
                        result = EvaluateCase1(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                    {
                        frame = KStream.theEmptyStream;
                    }
                    break;
                case 0:
                    frame = MatchCase0(args, this.env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase0(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
            }
            // For example, clause 2 called with one argument sets frame to the empty stream. That
            // yields an empty stream when exp is m7956, exp itself when exp is another symbol, and
            // an OutOfTheLanguageException otherwise.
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
