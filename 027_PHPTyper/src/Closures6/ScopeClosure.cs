/*
 * Implements a family of closures in one class, where the closureid fixed at construction picks
 * which of four argument patterns and bodies apply runs. For each id, apply checks the argument
 * list and gets either a one-binding Frame or KStream.theEmptyStream. The check is done by a
 * MatchCase method, and for ids 2 and 3 it includes an AMHelper.isType test on the single element.
 * apply adjoins that frame to the captured env and runs the matching RunCase body. Id 2 branches
 * through ifinternalfunction objects that call back into ifmethod with numeric labels, and a
 * failed match falls back on the exp argument.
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
    public class ScopeClosure : ClosureAtom
    {
        // Methods
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            // Starts as null, so a label outside 321–324 makes ifmethod return null.
            Flowable value = null;
            Flowable result;

            // Labels come in the pairs RunCase2 hands to ifinternalfunction: 322 with 321, and 324
            // with 323.
            switch (label)
            {
                case 323:
                    // Label 323 yields the value bound to m2614, which MatchCase2 put in the frame
                    // adjoined to the env that RunCase2 passes along.
                    value = env.lookupVariable(KnownSymbols.m2614);
                    break;

                case 324:
                    // The crossCons chain builds a four-element list ending in Compound.nil:
                    // z12747 applied to (m2614), TypeLabels.m2748, z12749 applied to (m2650), then
                    // TypeLabels.m2750; m2746 is applied to that whole list.
                    value = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil), null, globals).crossCons(TypeLabels.m2748.crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).crossCons(TypeLabels.m2750.crossCons(Compound.nil)))), null, globals);
                    break;

                case 321:
                    // Label 321 yields Globals.FALSE without reading env.
                    value = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;

                case 322:
                    // Applies z12751 to the two-element list (m2650 z12651).
                    value = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)), null, globals);
                    break;
            }

            result = value;
            return result;
        }

        public Flowable MatchCase3(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;

            // Accepts only a list of exactly one element: nil fails the first test, and a list
            // such as (a b) fails the second because its cdr is (b), not nil.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // The single element must also pass isType with z12765; otherwise the empty stream
                // tells apply there is no match.
                if (!(AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)))
                {
                    empty = KStream.theEmptyStream;
                    result = empty;
                    return result;
                }

                // Binds the element to z12761 in a fresh frame, which apply adjoins to the
                // captured env before RunCase3 runs.
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.z12761, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase3(Environment env, Globals globals)
        {
            // Each step forces its result with forceAllSolutions and drops it, so the steps run in
            // order and later ones see m2758 as defined here; m2758 holds what z12759 returns when
            // called with no arguments.
            env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil, null, globals)).forceAllSolutions();
            // Calls the callable that MUtils.the_sexecuting gives for z12681 and the m2758 value,
            // passing the one-element list (m2650).
            MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Passes m2758 and the matched argument z12761 together to m2760.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            // The inner call runs the m2690 callable of z12761 with no arguments; its result,
            // wrapped as a one-element list, goes to the z12693 callable of m2758.
            MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // The body's result is the m2758 value itself, returned after all the steps above.
            return env.lookupVariable(KnownSymbols.m2758);
        }

        public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;
            // Same one-element rule as MatchCase3, but the type check uses z12755 and the element
            // is bound to m2614.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (!(AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals)))
                {
                    empty = KStream.theEmptyStream;
                    result = empty;
                    return result;
                }

                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.m2614, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;
            return result;
        }

        public Flowable RunCase2(Environment env, Globals globals)
        {
            // Streams z12741 through two flatmap stages; each ifinternalfunction carries two
            // ifmethod labels plus this env, so ifmethod sees m2614 as MatchCase2 bound it.
            return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(322, 321, this, env, globals)).flatmap(new ifinternalfunction(324, 323, this, env, globals));
        }

        public Flowable MatchCase1(Compound exp, Environment env, Globals globals)
        {
            Flowable empty;
            Flowable result;
            // One element of any type; unlike cases 2 and 3 there is no isType check.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                Frame frame = PairFrame.nil.addBinding(new Binding(KnownSymbols.z12645, exp.car));
                result = frame;
                return result;
            }

            empty = KStream.theEmptyStream;
            result = empty;

            return result;
        }

        public Flowable RunCase1(Environment env, Globals globals)
        {
            // The new frame binds only z12645, so m2644 is looked for outside it in the captured
            // environment; the result is forced and dropped before z12641 is called.
            env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();

            // Returns z12641 applied to the one-element list (z12645).
            return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil), null, globals);
        }

        public Flowable RunCase0(Environment env, Globals globals)
        {
            // Reads back m2644, the variable RunCase1 assigns; nothing is added to the frame for
            // this case.
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Fixed by the constructor and used only by apply to pick the case; the constructor passes
        /// env to the base and does not keep globals.
        /// </summary>
        private int closureid;
        public ScopeClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable value = null;
            Flowable pair = null;
            Flowable result;

            // An id with no case leaves pair null, so the fallback below is skipped and apply
            // returns null.
            switch (this.closureid)
            {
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
                    pair = this.MatchCase1(args, this.env, globals);
                    if (pair != KStream.theEmptyStream)
                    {
                        value = this.RunCase1(this.env.adjoin((Frame)pair.getHead()), globals);
                    }

                    break;
                case 0:
                    // Id 0 has no MatchCase method: only the empty list matches, and PairFrame.nil
                    // supplies the frame to adjoin.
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

            // On a failed match the caller's exp decides the result: z12789 gives the empty
            // stream, any other symbol is returned unchanged, and anything else, null included,
            // throws OutOfTheLanguageException.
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
