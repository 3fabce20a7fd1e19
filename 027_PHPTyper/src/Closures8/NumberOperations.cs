/*
 * Keeps a value in z18003 through four clauses selected by the constructor id. Clause 0 reads
 * z18003, and clause 1 replaces it with a result computed from the old value and an argument.
 * Clause 2 builds a new object in z18107 from z18003 and its argument, and clause 3 reads z18005.
 * apply matches the arguments and extends the captured environment with the bindings. When nothing
 * matches, it falls back on exp.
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
    public class NumberOperations : ClosureAtom
    {
        /// <summary>
        /// Clause 3 is reached only with an empty argument list.
        /// </summary>
        public Flowable EvaluateCase3(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z18005);
        }
        /// <summary>
        /// Accepts exactly one argument that passes the z18003-independent z17993 type check, and
        /// binds it to z18109.
        /// </summary>
        public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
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
        /// Creates a value by calling z18031 with no arguments and defines it as z18107. It then
        /// sets that value up in three steps: sending m8034 with the current z18003; passing it and
        /// the argument to m8108; and sending m8046 with the result of sending z18043 to the
        /// argument. z18107 must be defined first because every later step looks it up. Each
        /// forceAllSolutions drains its step before the next one starts.
        /// </summary>
        public Flowable EvaluateCase2(Environment env, Globals globals)
        {
            ((Sexp) env.defineVariable(SymbolTable2.z18107, env.lookupVariable(SymbolTable2.z18031).apply(Compound.nil, null, globals))).forceAllSolutions();
            MUtils.the_sexecuting(SymbolTable2.m8034, env.lookupVariable(SymbolTable2.z18107)).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(SymbolTable2.m8108).apply(env.lookupVariable(SymbolTable2.z18107).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            MUtils.the_sexecuting(SymbolTable2.m8046, env.lookupVariable(SymbolTable2.z18107)).apply(MUtils.the_sexecuting(SymbolTable2.z18043, env.lookupVariable(SymbolTable2.z18109)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18107);
        }
        /// <summary>
        /// Requires a single argument that passes the m8042 check, and binds it to m8038.
        /// </summary>
        public Flowable MatchCase1(Compound exp, Environment env, Globals globals)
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
        /// Reads the current z18003 and combines it with the argument through the function in
        /// m8048. It writes the result back and returns what setVariable returns. The read happens
        /// before the write because the old value is one of the inputs.
        /// </summary>
        public Flowable EvaluateCase1(Environment env, Globals globals)
        {
            return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8048).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(env.lookupVariable(SymbolTable2.m8038).crossCons(Compound.nil)), null, globals));
        }
        /// <summary>
        /// Clause 0 returns z18003 unchanged and is reached only with no arguments.
        /// </summary>
        public Flowable EvaluateCase0(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z18003);
        }
        /// <summary>
        /// Ids 3 and 0 take no arguments, and ids 2 and 1 take exactly one. Any other id matches
        /// nothing, and apply returns null.
        /// </summary>
        private int closureid = 0;
        
        public NumberOperations(int cid, Environment env, Globals globals) : 
                base(env)
        {
            closureid = cid;
        }
        
        /// <summary>
        /// Clauses 3 and 0 have no MatchCase: they accept only Compound.nil and adjoin the empty
        /// PairFrame.nil. Any argument sets frame to KStream.theEmptyStream.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable frame = null;
            switch (closureid)
            {
                case 3:
                    if ((args == Compound.nil))
                    {
                        frame = PairFrame.nil;
                        result = EvaluateCase3(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    else
                    {
                        frame = KStream.theEmptyStream;
                    }
                    break;
                case 2:
                    frame = MatchCase2(args, this.env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase2(this.env.adjoin((Frame)frame.getHead()), globals);
                    }
                    break;
                case 1:
                    frame = MatchCase1(args, this.env, globals);
                    if ((frame != KStream.theEmptyStream))
                    {
                        result = EvaluateCase1(this.env.adjoin((Frame)frame.getHead()), globals);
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
            // On a mismatch, an exp of m7956 gives an empty stream, other symbols are returned as
            // given, and any other value throws OutOfTheLanguageException.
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
