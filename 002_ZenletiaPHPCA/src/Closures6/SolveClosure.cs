/*
 * Runs one of four closure bodies, picked by id, plus ifmethod, which answers the two labels
 * handed to an ifinternalfunction. Case 3 binds one argument to Params and assigns it to
 * ParametersList; case 2 binds one argument to Value and returns the empty list. Case 0 builds a
 * case-1 SolveClosure over its environment and applies it with no arguments. Case 1 defines Temp
 * from IsFromUser, forces its solutions, calls IsNull on (Temp) and flatmaps the result through an
 * ifinternalfunction. That ifinternalfunction is given this instance and labels 440 and 439.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures6
{
    [Serializable]
    public class SolveClosure : ClosureAtom
    {
        /// <summary>
        /// Fixed at construction and read only by apply; an id outside 0 to 3 makes apply return
        /// null, since the fallback below never runs.
        /// </summary>
        private int closureid = 0;
        public SolveClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Label 439 returns Temp. Label 440 calls GetHandle with no arguments, passes the
        /// one-element list holding that result to StIsFromUser, and assigns the outcome to
        /// IsFromUser. Any other label returns null. Lookups use the env argument, not the captured
        /// one.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 439:
                    result = env.lookupVariable(WellKnownSymbols.Temp);
                    break;
                case 440:
                    result = env.setVariable(WellKnownSymbols.IsFromUser, env.lookupVariable(WellKnownSymbols.StIsFromUser).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Matches only a one-element list and binds Params to its element; () or longer lists give
        /// the empty stream, which apply treats as a failed match.
        /// </summary>
        public Flowable BindQueryArgument(Compound exp, Environment env, Globals globals)
        {
            Frame resultFrame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                resultFrame = resultFrame.addBinding(new Binding(WellKnownSymbols.Params, (Flowable) exp.car));
                return resultFrame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        public Flowable StoreQueryArgument(Environment env, Globals globals)
        {
            return env.setVariable(WellKnownSymbols.ParametersList, env.lookupVariable(WellKnownSymbols.Params));
        }

        /// <summary>
        /// Same one-element rule as BindQueryArgument, binding Value instead.
        /// </summary>
        public Flowable BindResultArgument(Compound exp, Environment env, Globals globals)
        {
            Frame resultFrame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                resultFrame = resultFrame.addBinding(new Binding(WellKnownSymbols.Value, (Flowable) exp.car));
                return resultFrame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Value is never read, so case 2 only checks that exactly one argument was given.
        /// </summary>
        public Flowable ReturnNilList(Environment env, Globals globals)
        {
            return Compound.nil;
        }

        /// <summary>
        /// The new case-1 closure is applied with (), which always fits its zero-argument rule, so
        /// control goes straight to DefineSolutionsAndSearch.
        /// </summary>
        public Flowable RunNestedSearch(Environment env, Globals globals)
        {
            return new SolveClosure(1, env, globals).apply(Compound.nil, null, globals);
        }

        /// <summary>
        /// Temp is defined from the current IsFromUser in the environment apply adjoined for this
        /// call, and forceAllSolutions runs on the value defineVariable returns before IsNull reads
        /// Temp. The ifinternalfunction receives that same environment along with this instance.
        /// </summary>
        public Flowable DefineSolutionsAndSearch(Environment env, Globals globals)
        {
            ((Sexp) env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsFromUser))).forceAllSolutions();
            return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(440, 439, (Ifable) this, env, globals));
        }

        /// <summary>
        /// Cases 2 and 3 need exactly one argument, checked by their Bind methods; cases 0 and 1
        /// need none and use PairFrame.nil as the frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable applyResult = null;
            switch (closureid)
            {
                case 1:
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.DefineSolutionsAndSearch(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
                case 3:
                    applyResult = this.BindQueryArgument(args, env, globals);
                    if (applyResult != KStream.theEmptyStream)
                    {
                        result = this.StoreQueryArgument(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    break;
                case 2:
                    applyResult = this.BindResultArgument(args, env, globals);
                    if (applyResult != KStream.theEmptyStream)
                    {
                        result = this.ReturnNilList(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.RunNestedSearch(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
            }
            // On a mismatch, such as a case-1 call with arguments, exp decides the outcome:
            // CallXOperator gives the empty stream, another symbol is returned unchanged, and
            // anything else, null included, throws OutOfTheLanguageException.
            if (applyResult == KStream.theEmptyStream)
            {
                    if (exp == WellKnownSymbols.CallXOperator)
                    {
                        result = KStream.theEmptyStream;
                    }
                    else
                    {
                        if(exp is SymbolAtom)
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
