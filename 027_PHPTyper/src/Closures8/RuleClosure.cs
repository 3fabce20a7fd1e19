/*
 * Three closure types, each of whose apply picks one of several bodies by the integer id given at
 * construction. It matches the call's argument list into a new frame and runs that body in the
 * captured environment extended with the frame. Bodies pass state through interpreter variables
 * looked up by symbol, such as z17997, z18003 and z18005, not through C# fields. When the argument
 * list does not fit the chosen body, apply falls back on its exp argument instead of running
 * anything. RuleClosure also acts as an Ifable whose ifmethod supplies the branches that
 * ChainInternalFunctions chains with flatmap.
 */
namespace PHPTyper.Closures8
{
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    /// <summary>
    /// Four bodies selected by closureid: 3 type-checks one argument and runs ExecuteDefinition, 2
    /// type-checks one argument and runs ChainInternalFunctions, 1 stores one argument, and 0 takes
    /// no arguments and returns the stored value.
    /// </summary>
    [Serializable]
    public class RuleClosure : ClosureAtom
    {
        /// <summary>
        /// Branch bodies reached through ifinternalfunction: the label pairs 444/443 and 446/445
        /// passed in ChainInternalFunctions are the cases here, and any other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            switch (label)
            {
                case 445:
                    // Returns the value BindSubject bound to m7916.
                    return env.lookupVariable(SymbolTable2.m7916);
                case 446:
                    // Calls z18093 with four arguments in this order: m8094 applied to m7916, an
                    // opening parenthesis literal, m8096 applied to z18003, and a closing
                    // parenthesis literal; the order holds because each crossCons prepends to the
                    // list built on its right.
                    return env.lookupVariable(SymbolTable2.z18093).apply(env.lookupVariable(SymbolTable2.m8094).apply(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Literals.OpenParen).crossCons(env.lookupVariable(SymbolTable2.m8096).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Literals.CloseParen).crossCons(Compound.nil)))), null, globals);
                case 443:
                    return Globals.FALSE;
                case 444:
                    // Calls m8098 with the two-element list (z18003, m8004).
                    return env.lookupVariable(SymbolTable2.m8098).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(env.lookupVariable(SymbolTable2.m8004).crossCons(Compound.nil)), null, globals);
            }
            return null;
        }

        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            // Matches only a one-element list: () fails the first test and (a b) fails the second
            // because its cdr is not nil. A failed match returns the empty stream, which apply
            // tests by reference.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // The element must also satisfy isType for z17993; it is then bound to z18109,
                // which ExecuteDefinition reads.
                if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals).Equals(true))
                    res = res.addBinding(new Binding(SymbolTable2.z18109, (Flowable)exp.car)); else
                    return KStream.theEmptyStream;
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Runs four steps whose order matters: z18107 is defined first from a no-argument call to
        /// z18031, and each later step looks it up. forceAllSolutions makes each step's stream run
        /// to completion, so its effects happen before the next step starts. Returns the z18107
        /// value, not any step's result.
        /// </summary>
        public Flowable ExecuteDefinition(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolTable2.z18107, env.lookupVariable(SymbolTable2.z18031).apply(Compound.nil, null, globals))).forceAllSolutions();
            // Applies the callable that MUtils.the_sexecuting yields for m8034 and the z18107
            // value to the single argument z18003.
            MUtils.the_sexecuting(SymbolTable2.m8034, env.lookupVariable(SymbolTable2.z18107)).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.lookupVariable(SymbolTable2.m8108).apply(env.lookupVariable(SymbolTable2.z18107).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            // The inner call, made with no arguments, produces the one argument passed on to the
            // m8046 callable of z18107.
            MUtils.the_sexecuting(SymbolTable2.m8046, env.lookupVariable(SymbolTable2.z18107)).apply(MUtils.the_sexecuting(SymbolTable2.z18043, env.lookupVariable(SymbolTable2.z18109)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18107);
        }

        public Flowable BindSubject(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            // Same one-element match as BindSingleArgument, with the isType check on m8102 and the
            // binding on m7916, the name that ifmethod labels 445 and 446 read.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(SymbolTable2.m8102, exp.car, env, globals).Equals(true))
                    res = res.addBinding(new Binding(SymbolTable2.m7916, (Flowable)exp.car)); else
                    return KStream.theEmptyStream;
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ChainInternalFunctions(Environment env, Globals globals)
        {
            // Starts from the value of m8090 and flatmaps it through the 444/443 branch pair, then
            // flatmaps that result through the 446/445 pair. Each ifinternalfunction gets this
            // closure as Ifable and the extended environment, so the branches see the m7916
            // binding.
            return env.lookupVariable(SymbolTable2.m8090).flatmap(new ifinternalfunction(444, 443, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(446, 445, (Ifable)this, env, globals));
        }

        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // No type check here: any single element is bound to m7998.
                res = res.addBinding(new Binding(SymbolTable2.m7998, (Flowable)exp.car));
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable StoreArgument(Environment env, Globals globals)
        {
            // Writes the argument into z17997 before calling m7994, so a later id-0 call reads it
            // through GetStoredResult unless z17997 is reassigned meanwhile. The setVariable
            // stream is forced so the write is done at this point.
            env.setVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.m7998)).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.m7994).apply(env.lookupVariable(SymbolTable2.m7998).crossCons(Compound.nil), null, globals);
        }

        public Flowable GetStoredResult(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }
        /// <summary>
        /// Chooses which body apply runs; it is set once in the constructor.
        /// </summary>
        private Int32 closureid = 0;

        public RuleClosure(Int32 cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Example with closureid 1 and args (x): BindFirstArgument returns a frame binding m7998
        /// to x, the captured env is extended with the frame's head, and StoreArgument runs. With
        /// args (x y) the match returns the empty stream and the fallback below decides the result.
        /// A closureid with no case leaves r null, skips the fallback and returns null.
        /// </summary>
        override public Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable r = null;
            switch (closureid)
            {
                case 3:
                    r = BindSingleArgument(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = ExecuteDefinition(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 2:
                    r = BindSubject(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = ChainInternalFunctions(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 1:
                    r = BindFirstArgument(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = StoreArgument(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 0:
                    // Id 0 accepts only the empty argument list and uses the empty PairFrame as
                    // its frame.
                    if (args == Compound.nil)
                    {
                        r = PairFrame.nil;
                        res = GetStoredResult(env.adjoin((Frame)r.getHead()), globals);
                    }
                    else
                        r = KStream.theEmptyStream;
                    break;
            }
            // Fallback for a failed match: the m7956 symbol gives the empty stream, any other
            // symbol is returned unchanged, and a non-symbol exp, null included, throws
            // OutOfTheLanguageException.
            if (r == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    res = KStream.theEmptyStream; else if (exp is SymbolAtom)
                    res = exp; else
                    throw new OutOfTheLanguageException(exp);
            return res;
        }
    }

    /// <summary>
    /// Four bodies by closureid: 0 hands m8064 a new id-1 closure, 1 applies the z17943 callable of
    /// its argument to z17997, 2 returns z17997, and 3 returns FALSE for an argument of type m8080.
    /// </summary>
    [Serializable]
    public class TypeCheckClosure : ClosureAtom
    {
        public Flowable CheckNotType(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            // The match succeeds only when the single element does satisfy isType for m8080. It
            // binds nothing, so ReturnFalse runs on an empty frame.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                if (!AMHelper.isType(SymbolTable2.m8080, exp.car, env, globals).Equals(true))
                    return KStream.theEmptyStream; else
                    return res; else
                return KStream.theEmptyStream;
        }

        public Flowable ReturnFalse(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }

        public Flowable GetResult(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }

        public Flowable BindInput(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                res = res.addBinding(new Binding(SymbolTable2.m7916, (Flowable)exp.car));
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ApplyRecursive(Environment env, Globals globals)
        {
            // Passes m8064 a two-element list: a new TypeCheckClosure with id 1 that captures this
            // environment, including the m7916 binding, followed by the m7916 value.
            return env.lookupVariable(SymbolTable2.m8064).apply(new TypeCheckClosure(1, env, globals).crossCons(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil)), null, globals);
        }

        public Flowable BindOperand(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                res = res.addBinding(new Binding(SymbolTable2.m8066, (Flowable)exp.car));
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ExecuteOperand(Environment env, Globals globals)
        {
            // Applies the callable that MUtils.the_sexecuting yields for z17943 and the bound
            // operand m8066 to the single argument z17997.
            return MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.m8066)).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), null, globals);
        }
        private Int32 closureid = 0;

        public TypeCheckClosure(Int32 cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        override public Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable r = null;
            switch (closureid)
            {
                case 1:
                    r = BindOperand(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = ExecuteOperand(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 3:
                    r = CheckNotType(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = ReturnFalse(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        r = PairFrame.nil;
                        res = GetResult(env.adjoin((Frame)r.getHead()), globals);
                    }
                    else
                        r = KStream.theEmptyStream;
                    break;
                case 0:
                    r = BindInput(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = ApplyRecursive(env.adjoin((Frame)r.getHead()), globals);
                    break;
            }
            // Same fallback rules as RuleClosure.apply: the m7956 symbol gives the empty stream,
            // another symbol is returned, and anything else throws.
            if (r == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    res = KStream.theEmptyStream; else if (exp is SymbolAtom)
                    res = exp; else
                    throw new OutOfTheLanguageException(exp);
            return res;
        }
    }

    /// <summary>
    /// Four bodies by closureid: 3 copies its argument into z18005 and returns z17997, 2 returns
    /// z18005, 1 folds a typed argument into z18003 through m8048, and 0 returns z18003.
    /// </summary>
    [Serializable]
    public class AssignClosure : ClosureAtom
    {
        public Flowable BindTarget(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                res = res.addBinding(new Binding(SymbolTable2.z18059, (Flowable)exp.car));
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable AssignTarget(Environment env, Globals globals)
        {
            // The write to z18005 is forced before returning, so a following id-2 call sees the
            // new value. The return value is z17997, not the assigned argument.
            env.setVariable(SymbolTable2.z18005, env.lookupVariable(SymbolTable2.z18059)).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z17997);
        }

        public Flowable GetAssigned(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z18005);
        }

        public Flowable BindValue(Compound exp, Environment env, Globals globals)
        {
            Frame res = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // Only an element satisfying isType for m8042 is accepted; it is bound to m8038.
                if (AMHelper.isType(SymbolTable2.m8042, exp.car, env, globals).Equals(true))
                    res = res.addBinding(new Binding(SymbolTable2.m8038, (Flowable)exp.car)); else
                    return KStream.theEmptyStream;
                return res;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable UpdateAccumulator(Environment env, Globals globals)
        {
            // Replaces z18003 with m8048 applied to (current z18003, m8038). Unlike the other
            // setVariable calls in these closures, the resulting stream is returned without
            // forceAllSolutions.
            return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8048).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(env.lookupVariable(SymbolTable2.m8038).crossCons(Compound.nil)), null, globals));
        }

        public Flowable GetAccumulator(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z18003);
        }
        private Int32 closureid = 0;

        public AssignClosure(Int32 cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Ids 2 and 0 take no arguments, while ids 3 and 1 take exactly one; any other shape goes
        /// to the fallback.
        /// </summary>
        override public Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable r = null;
            switch (closureid)
            {
                case 3:
                    r = BindTarget(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = AssignTarget(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        r = PairFrame.nil;
                        res = GetAssigned(env.adjoin((Frame)r.getHead()), globals);
                    }
                    else
                        r = KStream.theEmptyStream;
                    break;
                case 1:
                    r = BindValue(args, env, globals);
                    if (r != KStream.theEmptyStream)
                        res = UpdateAccumulator(env.adjoin((Frame)r.getHead()), globals);
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        r = PairFrame.nil;
                        res = GetAccumulator(env.adjoin((Frame)r.getHead()), globals);
                    }
                    else
                        r = KStream.theEmptyStream;
                    break;
            }
            if (r == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    res = KStream.theEmptyStream; else if (exp is SymbolAtom)
                    res = exp; else
                    throw new OutOfTheLanguageException(exp);
            return res;
        }
    }
}
