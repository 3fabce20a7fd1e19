/*
 * Runs one of five closure bodies, picked by an integer id, in the captured environment extended
 * with any argument binding. Case 3 binds its single argument to Tl and builds a case-4
 * QueryClosure2 over that extended environment, so the nested closure sees Tl. It then gives
 * (closure Params) to the function in MapSegment and hands the appended result to
 * PercentMapVariableParams. Case 4 binds its argument to P and calls Arrow with (P). The remaining
 * cases take no arguments: one calls Unresolved with none, one calls Segment with a cached
 * one-element list, and one returns the empty string.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures6
{
    [Serializable]
    public class QueryClosure2 : ClosureAtom
    {
        /// <summary>
        /// Fixed at construction and read only by apply; an id outside 0 to 4 makes apply return
        /// null, because applyResult stays null and the fallback below never runs.
        /// </summary>
        private int closureid = 0;
        public QueryClosure2(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Matches only a one-element list and binds Tl to its element; () and longer lists give
        /// the empty stream, which apply treats as a failed match.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame resultFrame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                resultFrame = resultFrame.addBinding(new Binding(WellKnownSymbols.Tl, (Flowable) exp.car));
                return resultFrame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Read inside out: Params is wrapped as (Params), and a new case-4 closure is consed in
        /// front to give (closure Params). MapSegment is applied to that list, its result is
        /// crossAppended with the empty list, and PercentMapVariableParams receives that as its
        /// argument list. The case-4 closure captures env, which already holds the Tl binding.
        /// </summary>
        public Flowable CollectSolutions(Environment env, Globals globals)
        {
            return env.lookupVariable(WellKnownSymbols.PercentMapVariableParams).apply(env.lookupVariable(WellKnownSymbols.MapSegment).apply(new QueryClosure2(4, env, globals).crossCons(env.lookupVariable(WellKnownSymbols.Params).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals);
        }

        /// <summary>
        /// Same one-element rule as BindSingleArgument, binding P instead.
        /// </summary>
        public Flowable BindTargetArgument(Compound exp, Environment env, Globals globals)
        {
            Frame resultFrame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                resultFrame = resultFrame.addBinding(new Binding(WellKnownSymbols.P, (Flowable) exp.car));
                return resultFrame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// P is found in the frame apply just adjoined, and Arrow is called with the one-element
        /// list (P).
        /// </summary>
        public Flowable ApplyFinalCheck(Environment env, Globals globals)
        {
            return env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.P).crossCons(Compound.nil), null, globals);
        }

        public Flowable ApplyEmptyGoal(Environment env, Globals globals)
        {
            return env.lookupVariable(WellKnownSymbols.Unresolved).apply(Compound.nil, null, globals);
        }

        /// <summary>
        /// The list (EmptyString) is built on first use and kept in the static
        /// SexpLiterals.CachedCompound9, so every later call, from any instance, passes that same
        /// list object to Segment.
        /// </summary>
        public Flowable ApplyCachedGoal(Environment env, Globals globals)
        {
            Flowable function = env.lookupVariable(WellKnownSymbols.Segment);
            Compound parameters;
            if (SexpLiterals.CachedCompound9 != null)
            {
                parameters = SexpLiterals.CachedCompound9;
            }
            else
            {
                parameters = new Compound((Sexp) SexpLiterals.EmptyString, Compound.nil);
                SexpLiterals.CachedCompound9 = parameters;
            }
            return function.apply(parameters, null, globals);
        }

        public Flowable ReturnCachedConstant(Environment env, Globals globals)
        {
            return SexpLiterals.EmptyString;
        }

        /// <summary>
        /// Cases 3 and 4 need exactly one argument, checked by their Bind methods; cases 0 to 2
        /// need none and use PairFrame.nil as the frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable applyResult = null;
            switch (closureid)
            {
                case 4:
                    applyResult = this.BindTargetArgument(args, env, globals);
                    if (applyResult != KStream.theEmptyStream)
                    {
                        result = this.ApplyFinalCheck(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    break;
                case 3:
                    applyResult = this.BindSingleArgument(args, env, globals);
                    if (applyResult != KStream.theEmptyStream)
                    {
                        result = this.CollectSolutions(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.ApplyEmptyGoal(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.ApplyCachedGoal(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        applyResult = PairFrame.nil;
                        result = this.ReturnCachedConstant(env.adjoin((Frame) applyResult.getHead()), globals);
                    }
                    else
                    {
                        applyResult = KStream.theEmptyStream;
                    }
                    break;
            }
            // On a mismatch exp decides the outcome. For example, calling a case-4 closure with ()
            // and exp equal to CallXOperator returns the empty stream; with any other symbol as
            // exp, that symbol comes back; with null or a non-symbol, OutOfTheLanguageException is
            // thrown.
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
