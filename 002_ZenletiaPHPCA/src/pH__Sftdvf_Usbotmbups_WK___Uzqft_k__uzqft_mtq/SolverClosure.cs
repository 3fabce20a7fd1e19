/*
 * Holds six zero-argument closure bodies that share one captured environment. Ids 2 and 4 only
 * create and run ids 3 and 5 over their adjoined environment. Ids 3 and 5 copy z116097 or m16098
 * into z116113, force that definition, apply m16094 to it, and flatmap through ifmethod labels
 * whose second branch writes a new value back into that same source variable. Id 1 drives m16096
 * the same way, but it forces every solution and then returns the variable itself. Id 0 drives
 * z116089 and returns the stream without forcing it.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.functionals;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.reflection;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
    [Serializable]
    public class SolverClosure : ClosureAtom
    {
        /// <summary>
        /// Branch bodies for the four ifinternalfunction pairs built below: 1486/1485 for
        /// SolveFive, 1484/1483 for SolveThree, 1482/1481 for SolveOne and 1480/1479 for SolveZero;
        /// an unknown label gives null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable consequent = null;
            switch (label)
            {
                case 1485:
                    consequent = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1486:
                    // Recomputes m16098 as m16122 applied to the result of calling z116105 with no
                    // arguments, and SolveFive copies that variable on its next run.
                    consequent = env.setVariable(Symbols2.m16098, env.lookupVariable(Symbols2.m16122).apply(env.lookupVariable(Symbols2.z116105).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
                    break;
                case 1483:
                    consequent = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1484:
                    consequent = env.setVariable(Symbols2.z116097, env.lookupVariable(Symbols2.m16114).apply(env.lookupVariable(Symbols2.z116105).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
                    break;
                case 1481:
                    consequent = Globals.TRUE;
                    break;
                case 1482:
                    // Builds a two-element argument list from z116101 and the result of calling
                    // m16108, applies z116107 to it, and stores the result in m16096, the variable
                    // SolveOne returns.
                    consequent = env.setVariable(Symbols2.m16096, env.lookupVariable(Symbols2.z116107).apply(env.lookupVariable(Symbols2.z116101).crossCons(env.lookupVariable(Symbols2.m16108).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals));
                    break;
                case 1479:
                    consequent = env.lookupVariable(Symbols2.z116089);
                    break;
                case 1480:
                    // Replaces z116089 with a new call of z116093; SolveZero applies m16094 to
                    // this variable.
                    consequent = env.setVariable(Symbols2.z116089, env.lookupVariable(Symbols2.z116093).apply(Compound.nil, null, globals));
                    break;
            }
            return consequent;
        }
        private int closureid = 0;
        public SolverClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// Every body needs an empty argument list. For example, args (x) under any id sets match
        /// to the empty stream, and then an exp of z116785 gives an empty stream, another symbol is
        /// returned, and a non-symbol exp throws.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable r = null;
            Flowable match = null;
            switch (this.closureid)
            {
                case 5:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.SolveFive(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
                case 3:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.SolveThree(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
                case 4:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.StartFive(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.StartThree(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.SolveOne(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.SolveZero(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
            }
            if (match == KStream.theEmptyStream)
            {
                if (exp == Symbols2.z116785)
                {
                    r = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    r = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return r;
        }
        /// <summary>
        /// Runs id 5 with nil arguments, so its zero-argument test always matches.
        /// </summary>
        public Flowable StartFive(Environment env, Globals globals) => new SolverClosure(5, env, globals).apply(Compound.nil, null, globals);
        public Flowable SolveFive(Environment env, Globals globals)
        {
            // Forcing the definition makes z116113 hold the copy of m16098 before the next line
            // reads it.
            env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16098)).forceAllSolutions();
            return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1486, 1485, this, env, globals));
        }
        public Flowable StartThree(Environment env, Globals globals) => new SolverClosure(3, env, globals).apply(Compound.nil, null, globals);
        public Flowable SolveThree(Environment env, Globals globals)
        {
            // Same step as SolveFive, but it copies z116097, the variable that label 1484
            // rewrites.
            env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.z116097)).forceAllSolutions();
            return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1484, 1483, this, env, globals));
        }
        public Flowable SolveOne(Environment env, Globals globals)
        {
            // forceAllSolutions runs every flatmapped branch, including any label 1482 update of
            // m16096, before the return below reads that variable.
            env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.m16096).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1482, 1481, this, env, globals)).forceAllSolutions();
            // Returns the variable's current value, not the stream built above.
            return env.lookupVariable(Symbols2.m16096);
        }
        /// <summary>
        /// Unlike SolveOne, the flatmapped stream is returned without forceAllSolutions.
        /// </summary>
        public Flowable SolveZero(Environment env, Globals globals) => env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116089).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1480, 1479, this, env, globals));
    }
}
