/*
 * Four closure clauses, picked by the constructor id, all read z17997. Clauses 1, 2 and 3 return
 * it directly, and clause 0 passes it to the function in m7926. Only clause 3 takes an argument,
 * which is checked against m8080 but never bound.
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
    public class StringOperations : ClosureAtom
    {
        /// <summary>
        /// Success returns the empty PairFrame.nil, which still counts as a match because apply
        /// compares only against KStream.theEmptyStream. No argument, more than one argument, or a
        /// failed m8080 check all fail.
        /// </summary>
        public Flowable MatchCase3(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                if (!AMHelper.isType(SymbolTable2.m8080, exp.car, env, globals))
                {
                    return KStream.theEmptyStream;
                }
            }
            else
            {
                return KStream.theEmptyStream;
            }
            return frame;
        }
        /// <summary>
        /// Clause 3 ignores the checked argument and returns z17997.
        /// </summary>
        public Flowable EvaluateCase3(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }
        public Flowable EvaluateCase2(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }
        public Flowable EvaluateCase1(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }
        /// <summary>
        /// Calls the function in m7926 with the one-element list holding z17997's value and returns
        /// its result.
        /// </summary>
        public Flowable EvaluateCase0(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.m7926).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), null, globals);
        }
        /// <summary>
        /// Selects the clause. Ids outside 0 to 3 leave frame null, so apply returns null without
        /// reaching the fallback.
        /// </summary>
        private int closureid = 0;
        
        public StringOperations(int cid, Environment env, Globals globals) : 
                base(env)
        {
            closureid = cid;
        }
        
        /// <summary>
        /// Clauses 2, 1 and 0 require Compound.nil and adjoin an empty frame; clause 3 goes through
        /// MatchCase3.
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
                    if ((args == Compound.nil))
                    {
                        frame = PairFrame.nil;
                        result = EvaluateCase0(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                    {
                        frame = KStream.theEmptyStream;
                    }
                    break;
            }
            // For example, clause 0 called with one argument and an exp that is a SymbolAtom other
            // than m7956 returns exp itself. With exp equal to m7956 it returns an empty stream,
            // and with a non-symbol exp it throws.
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
