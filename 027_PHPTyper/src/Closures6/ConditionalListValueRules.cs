/*
 * Three closure classes, ConditionalRule, ListRule and ValueRule, each pick a clause by the
 * closureid given at construction and run it through the same two-step pattern in apply. A matcher
 * method checks the argument list, mostly for exactly one element and sometimes for none. It
 * returns either a frame of bindings or KStream.theEmptyStream. On a match, apply adjoins that
 * frame to the captured env and calls a body method that reads, sets or applies variables named by
 * KnownSymbols. On a mismatch, exp decides the outcome, and several bodies write m2644, m2650 or
 * m2652 with setVariable while other clauses read those symbols back.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
    /// <summary>
    /// ConditionalRule clauses: 3 binds a single z12755-typed argument and runs ComposeFunctions,
    /// and 2 binds any single argument and runs ApplyBoundValue. Clauses 1 and 0 both require a
    /// single m2730-typed argument, but 1 returns Globals.FALSE while 0 returns m2644.
    /// </summary>
    [System.Serializable]
    public class ConditionalRule : ClosureAtom
    {
        /// <summary>
        /// Selects the clause apply runs. A value other than 0 to 3 matches no case and leaves tmp
        /// null, so apply skips both the body and the fallback and returns null.
        /// </summary>
        private int closureid = 0;
        public ConditionalRule(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

        /// <summary>
        /// Supplies the value for each label that ComposeFunctions passes to ifinternalfunction:
        /// 262 and 261 form the first pair, and 264 and 263 the second. Any other label returns
        /// null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;

            switch (label)
            {
                case 263:
                    // Returns the argument that BindSingleArgument bound to m2614, unchanged.
                    result = (Flowable)env.lookupVariable(KnownSymbols.m2614);
                    break;
                case 264:
                    // Applies m2746 to a four-element list built by chained crossCons calls ending
                    // in Compound.nil: z12747 applied to (m2614), TypeLabels.m2748, z12749 applied
                    // to (m2650), then TypeLabels.m2750.
                    result = (Flowable)env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable)Compound.nil),
                                null,
                                globals).crossCons(((Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons((Flowable)Compound.nil),
                                    null,
                                    globals).crossCons(((Sexp)TypeLabels.m2750).crossCons((Flowable)Compound.nil)))), null, globals);
                    break;
                case 261:
                    // Label 261 yields the constant Globals.FALSE without any lookup.
                    result = (Flowable)Globals.FALSE;
                    break;
                case 262:
                    // Applies z12751 to the two-element list (m2650 z12651).
                    result = (Flowable)env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons((Flowable)Compound.nil)), null, globals);
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Each case calls its matcher first and runs the body only on a non-empty result. It
        /// adjoins the head of that result to env, so the body sees the new bindings on top of the
        /// captured environment.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable tmp = null;

            switch (closureid) {
                case 3:
                    tmp = (Flowable)this.BindSingleArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.ComposeFunctions((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
                case 2:
                    tmp = (Flowable)this.BindValueArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.ApplyBoundValue((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
                case 1:
                    tmp = (Flowable)this.CheckSingleTypeArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.ReturnFalse((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
                case 0:
                    tmp = (Flowable)this.CheckDefaultArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.LookupResult((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;

            }

            // Reached only when the matcher rejected args. For example, closure 3 called with two
            // arguments gets the empty stream from BindSingleArgument. Then exp z12789 yields the
            // empty stream, another SymbolAtom is returned as is, and a non-symbol exp throws.
            if (tmp == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    result = (Flowable)KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = (Flowable)exp;
                else
                    throw new OutOfTheLanguageException(exp);

            return result;
        }

        /// <summary>
        /// Accepts exactly one argument: the list must be non-nil with a nil cdr, so () and (a b)
        /// both give the empty stream. The element must also pass AMHelper.isType against z12755
        /// before it is bound to m2614.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))
                    frame = (Frame)frame.addBinding(new Binding(KnownSymbols.m2614, (Flowable)exp.car));
                else
                    return KStream.theEmptyStream;

                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ComposeFunctions(Environment env, Globals globals)
        {
            // Looks up z12741 and flatmaps it twice: first through labels 262/261, then over that
            // result through 264/263. Each label is resolved by ifmethod on this instance.
            return ((Flowable)env.lookupVariable(KnownSymbols.z12741)).flatmap(new ifinternalfunction(262, 261, (Ifable)this, env, globals)).flatmap(new ifinternalfunction(264, 263, (Ifable)this, env, globals));
        }

        /// <summary>
        /// Same single-element shape check as BindSingleArgument, but with no type test; the
        /// element is bound to z12645.
        /// </summary>
        public Flowable BindValueArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
            {
                frame = (Frame)frame.addBinding(new Binding(KnownSymbols.z12645, (Flowable)exp.car));
                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Stores the bound z12645 value under m2644 before applying z12641; m2644 is the symbol
        /// LookupResult reads.
        /// </summary>
        public Flowable ApplyBoundValue(Environment env, Globals globals) {
            // forceall environment
            env.setVariable(KnownSymbols.m2644, (Flowable) env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();

            // The result is z12641 applied to the one-element list (z12645), not the stored m2644
            // value.
            return (Flowable)env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons((Flowable)Compound.nil), null, globals);
        }

        /// <summary>
        /// Checks one argument against m2730 and binds nothing, returning the empty frame on
        /// success. CheckDefaultArgument runs the identical test, so closures 1 and 0 accept the
        /// same arguments and differ only in their body.
        /// </summary>
        public Flowable CheckSingleTypeArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
                if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
                    return KStream.theEmptyStream;
                else
                    return frame;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Ignores env, so closure 1 answers Globals.FALSE whenever its argument passes the check.
        /// </summary>
        public Flowable ReturnFalse(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }

        public Flowable CheckDefaultArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
                if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
                    return KStream.theEmptyStream;
                else
                    return frame;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Returns m2644, the symbol ApplyBoundValue sets in this class.
        /// </summary>
        public Flowable LookupResult(Environment env, Globals globals)
        {
            return (Flowable)env.lookupVariable(KnownSymbols.m2644);
        }
    }

    /// <summary>
    /// ListRule clauses: 0 binds one argument to m2614 and hands z12711 a fresh ListRule with
    /// closureid 1. Clause 1 binds one argument to m2714 and runs it through MUtils.the_sexecuting.
    /// Clauses 2 and 3 take no arguments and return m2644.
    /// </summary>
    [System.Serializable]
    public class ListRule : ClosureAtom
    {
        private int closureid = 0;
        public ListRule(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

        /// <summary>
        /// LookupOutput and LookupAlternateOutput read the same symbol, so closures 3 and 2 return
        /// the same m2644 value.
        /// </summary>
        public Flowable LookupOutput(Environment env, Globals globals)
        {
            return (Flowable)env.lookupVariable(KnownSymbols.m2644);
        }

        public Flowable LookupAlternateOutput(Environment env, Globals globals)
        {
            return (Flowable)env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Binds the single argument to m2614 with no type test; () or a longer list yields the
        /// empty stream.
        /// </summary>
        public Flowable BindHeadArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
            {
                frame = (Frame)frame.addBinding(new Binding(KnownSymbols.m2614, (Flowable)exp.car));
                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ApplyWrappedList(Environment env, Globals globals)
        {
            // Builds the list (new ListRule(1), m2614) and applies z12711 to it. The new closure
            // captures this adjoined env, the one holding the m2614 binding.
            return (Flowable)env.lookupVariable(KnownSymbols.z12711).apply(new ListRule(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable)Compound.nil)), null, globals);
        }

        /// <summary>
        /// Binds the single argument to m2714; this is the clause used by the ListRule that
        /// ApplyWrappedList creates.
        /// </summary>
        public Flowable BindListArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
            {
                frame = (Frame)frame.addBinding(new Binding(KnownSymbols.m2714, (Flowable)exp.car));
                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ApplyExecutingList(Environment env, Globals globals)
        {
            // Wraps the m2714 value with MUtils.the_sexecuting under z12713 and applies the result
            // to the one-element list (m2644).
            return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(
                env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), null, globals);
        }

        /// <summary>
        /// Clauses 2 and 3 take no arguments. An empty args list adjoins the empty PairFrame, and
        /// any argument at all sets tmp to the empty stream so the fallback runs.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable tmp = null;

            switch (closureid) {
                case 1:
                    tmp = (Flowable)this.BindListArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.ApplyExecutingList((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
                case 3:
                    if (args == (Compound)Compound.nil)
                    {
                        tmp = (Flowable)PairFrame.nil;
                        result = (Flowable)this.LookupOutput((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    }
                    else
                        tmp = KStream.theEmptyStream;
                    break;
                case 2:
                    if (args == (Compound)Compound.nil)
                    {
                        tmp = (Flowable)PairFrame.nil;
                        result = (Flowable)this.LookupAlternateOutput((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    }
                    else
                        tmp = KStream.theEmptyStream;
                    break;
                case 0:
                    tmp = (Flowable)this.BindHeadArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.ApplyWrappedList((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
            }

            // Same fallback as ConditionalRule: calling closure 2 with (a) returns exp when exp is
            // a symbol other than z12789, and throws when it is not a symbol.
            if (tmp == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    result = (Flowable)KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = (Flowable)exp;
                else
                    throw new OutOfTheLanguageException(exp);

            return result;
        }
    }

    /// <summary>
    /// ValueRule clauses: 3 stores its single argument under m2652 and returns m2644, and 2 returns
    /// m2652. Clause 1 folds a z12689-typed argument into m2650 through z12695, and 0 returns
    /// m2650.
    /// </summary>
    [System.Serializable]
    public class ValueRule : ClosureAtom
    {
        private int closureid = 0;
        public ValueRule(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

        /// <summary>
        /// Binds the single argument to m2706 with no type test, for StoreSourceValue to copy.
        /// </summary>
        public Flowable BindSourceArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
            {
                frame = (Frame)frame.addBinding(new Binding(KnownSymbols.m2706, (Flowable)exp.car));
                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable StoreSourceValue(Environment env, Globals globals)
        {
            // forceall environments
            env.setVariable(KnownSymbols.m2652, (Flowable) env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
            // The stored argument goes to m2652 for clause 2 to return, while the caller of clause
            // 3 receives the m2644 value instead.
            return (Flowable)env.lookupVariable(KnownSymbols.m2644);
        }

        public Flowable LookupStoredSource(Environment env, Globals globals)
        {
            return (Flowable)env.lookupVariable(KnownSymbols.m2652);
        }

        /// <summary>
        /// Requires exactly one argument that passes AMHelper.isType against z12689, binding it to
        /// z12685. An untyped or extra argument yields the empty stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = (Frame)(PairFrame.nil);
            if (exp != (Compound)Compound.nil && exp.cdr == (Compound)Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
                    frame = (Frame)frame.addBinding(new Binding(KnownSymbols.z12685, (Flowable)exp.car));
                else
                    return KStream.theEmptyStream;

                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable UpdateAccumulator(Environment env, Globals globals)
        {
            // Reads the current m2650 first, so the new value depends on the old one: z12695
            // receives (m2650, z12685), and its result is stored back into m2650. The method
            // returns whatever setVariable returns.
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons((Flowable) Compound.nil)), 
                    null, globals));
        }

        public Flowable LookupAccumulator(Environment env, Globals globals)
        {
            // Returns m2650, the value UpdateAccumulator replaces.
            return (Flowable)env.lookupVariable(KnownSymbols.m2650);
        }

        /// <summary>
        /// Clauses 2 and 0 accept only an empty args list. Clauses 3 and 1 need exactly one
        /// argument, and clause 1 also needs it to be z12689-typed.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable tmp = null;

            switch (closureid) {
                case 3:
                    tmp = (Flowable)this.BindSourceArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.StoreSourceValue((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
                case 2:
                    if (args == (Compound)Compound.nil)
                    {
                        tmp = (Flowable)PairFrame.nil;
                        result = (Flowable)this.LookupStoredSource((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    }
                    else
                        tmp = KStream.theEmptyStream;
                    break;
                case 1:
                    tmp = (Flowable)this.BindTypedArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        result = (Flowable)this.UpdateAccumulator((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    break;
                case 0:
                    if (args == (Compound)Compound.nil)
                    {
                        tmp = (Flowable)PairFrame.nil;
                        result = (Flowable)this.LookupAccumulator((Environment)env.adjoin((Frame)tmp.getHead()), globals);
                    }
                    else
                        tmp = KStream.theEmptyStream;
                    break;
            }

            // Fallback after a rejected args list, with the same three outcomes as the other two
            // classes.
            if (tmp == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    result = (Flowable)KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = (Flowable)exp;
                else
                    throw new OutOfTheLanguageException(exp);

            return result;
        }
    }
}
