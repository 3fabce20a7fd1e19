/*
 * Implements four small closures over shared variables, chosen by the closureid set in the
 * constructor. Ids 0 and 3 take no arguments and return m2644 and m2650. Id 2 takes one value that
 * passes isType with z12689 and assigns it to m2650, and id 1 takes one value that passes isType
 * with z12677, then calls m2672 with no arguments. apply checks the argument list, adjoins the
 * resulting frame to the captured environment and runs the RunCase body, and a failed match falls
 * back on the exp argument.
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
    public class StateAccessorClosure : ClosureAtom
    {
        // Methods
        public Flowable RunCase3(Environment env, Globals globals)
        {
            // Reads m2650, the variable RunCase2 assigns.
            return env.lookupVariable(KnownSymbols.m2650);
        }

        public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            // Exactly one element: nil fails the first test, and a list such as (a b) fails the
            // second because its cdr is (b).
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (!(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)))
                {
                    empty = KStream.theEmptyStream;
                    result = empty;
                    return result;
                }

                // The binding to z12685 is the only entry in the frame RunCase2 sees.
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.z12685, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase2(Environment env, Globals globals)
        {
            // m2650 is not bound in the adjoined frame, so it is found in the captured
            // environment; whatever setVariable returns becomes the closure's result.
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
        }

        public Flowable MatchCase1(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (!(AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals)))
                {
                    empty = KStream.theEmptyStream;
                    result = empty;
                    return result;
                }

                // z12675 is bound here, but RunCase1 never reads it; the match serves only to
                // check the argument count and type.
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.z12675, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase1(Environment env, Globals globals)
        {
            // Ignores the matched argument and calls m2672 with an empty argument list.
            return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);
        }

        public Flowable RunCase0(Environment env, Globals globals)
        {
            // Returns m2644, the same variable ScopeClosure's case 1 assigns and its case 0 reads.
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Case id fixed at construction; the constructor passes env to the base and does not keep
        /// globals.
        /// </summary>
        private int closureid;
        public StateAccessorClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable value = null;
            Flowable pair = null;
            Flowable result;

            // An id other than 0–3 leaves pair null, which skips the fallback and returns null.
            switch (this.closureid)
            {
                case 3:
                    // Ids 3 and 0 accept only the empty list and adjoin the frame from
                    // PairFrame.nil.
                    if (args == Compound.nil)
                    {
                        pair = PairFrame.nil;
                        value = this.RunCase3(this.env.adjoin((Frame)pair.getHead()), globals);
                    }
                    else
                    {
                        pair = KStream.theEmptyStream;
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
                    pair = this.MatchCase1(args, this.env, globals);
                    if (pair != KStream.theEmptyStream)
                    {
                        value = this.RunCase1(this.env.adjoin((Frame)pair.getHead()), globals);
                    }

                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        pair = PairFrame.nil;
                        value = this.RunCase0(this.env.adjoin((Frame)pair.getHead()), globals);
                    }
                    else
                    {
                        pair = KStream.theEmptyStream;
                    }

                    break;
            }

            // For unmatched arguments, z12789 as exp yields the empty stream, a symbol exp is
            // returned unchanged, and anything else throws OutOfTheLanguageException.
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
