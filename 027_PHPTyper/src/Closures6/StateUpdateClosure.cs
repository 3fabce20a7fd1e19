/*
 * Implements five closures that read and update m2650, m2652 and m2644, picked by the closureid
 * set in the constructor. Id 0 combines m2650 with a type-checked argument through z12695 and
 * stores the result back. Ids 1 and 2 read and write m2652. Id 3 passes z12711 a fresh id-4
 * closure over its own environment, together with its argument, so z12711 can call back into case
 * 4. apply matches the argument list, adjoins the frame to the captured environment and runs the
 * RunCase body, falling back on exp when nothing matches.
 */
namespace PHPTyper.Closures6
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    [Serializable]
    public class StateUpdateClosure : ClosureAtom
    {
        // Methods
        public Flowable MatchCase3(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            // MatchCase3, MatchCase4 and MatchCase2 each take exactly one element of any type;
            // they differ only in the variable bound: m2614, m2714 or m2706.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.m2614, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase3(Environment env, Globals globals)
        {
            // The id-4 closure is built over the env that holds m2614, so it captures this call's
            // bindings; z12711 receives the two-element list (that closure, m2614).
            return env.lookupVariable(KnownSymbols.z12711).apply((new StateUpdateClosure(4, env, globals)).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)), null, globals);
        }

        public Flowable MatchCase4(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.m2714, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase4(Environment env, Globals globals)
        {
            // Called with one value bound to m2714, runs the z12713 callable of that value on the
            // one-element list (m2644).
            return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
        }

        public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.m2706, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase2(Environment env, Globals globals)
        {
            // Stores the argument in m2652, then forces and drops the result before returning
            // m2644 rather than the stored value.
            env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();

            return env.lookupVariable(KnownSymbols.m2644);
        }

        public Flowable RunCase1(Environment env, Globals globals)
        {
            // Reads m2652 as RunCase2 last stored it.
            return env.lookupVariable(KnownSymbols.m2652);
        }

        public Flowable MatchCase0(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // Same isType check on z12689 and binding to z12685 as StateAccessorClosure's
                // MatchCase2.
                if (!(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)))
                {
                    empty = KStream.theEmptyStream;
                    result = empty;
                    return result;
                }

                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.z12685, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase0(Environment env, Globals globals)
        {
            // Replaces m2650 with z12695 applied to (old m2650, argument); e.g. if m2650 holds s
            // and the argument is x, z12695 gets (s x) and its result becomes the new m2650. The
            // setVariable result is what the closure returns.
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)), null, globals));
        }

        /// <summary>
        /// Id fixed at construction; RunCase3 creates id-4 instances itself.
        /// </summary>
        private int closureid;
        public StateUpdateClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable value = null;
            Flowable pair = null;
            Flowable result;

            // Ids outside 0–4 leave pair null, so no fallback runs and null is returned.
            switch (this.closureid)
            {
                case 4:
                    pair = this.MatchCase4(args, this.env, globals);
                    if (pair != KStream.theEmptyStream)
                    {
                        value = this.RunCase4(this.env.adjoin((Frame)pair.getHead()), globals);
                    }

                    break;
                case 3:
                    pair = this.MatchCase3(args, this.env, globals);
                    if (pair != KStream.theEmptyStream)
                    {
                        value = this.RunCase3(this.env.adjoin((Frame)pair.getHead()), globals);
                    }

                    break;
                case 2:
                    pair = this.MatchCase2(args, this.env, globals);
                    if (pair != KStream.theEmptyStream)
                    {
                        value = this.RunCase2(this.env.adjoin((Frame)pair.getHead()), globals);
                    }

                    break;
                case 1:
                    // Id 1 accepts only the empty list.
                    if (args == Compound.nil)
                    {
                        pair = PairFrame.nil;
                        value = this.RunCase1(this.env.adjoin((Frame)pair.getHead()), globals);
                    }
                    else
                    {
                        pair = KStream.theEmptyStream;
                    }

                    break;
                case 0:
                    pair = this.MatchCase0(args, this.env, globals);
                    if (pair != KStream.theEmptyStream)
                    {
                        value = this.RunCase0(this.env.adjoin((Frame)pair.getHead()), globals);
                    }

                    break;
            }

            // On a failed match, z12789 as exp gives the empty stream, a symbol exp is returned
            // unchanged, and anything else throws OutOfTheLanguageException.
            if (pair == KStream.theEmptyStream)
            {
                if (exp == KnownSymbols.z12789)
                {
                    result = KStream.theEmptyStream;
                    return result;
                }

                if (exp is SymbolAtom)
                {
                    result = exp;
                    return result;
                }

                throw new OutOfTheLanguageException(exp);
            }

            result = value;
            return result;
        }
    }
}
