/*
 * Implements a closure that handles a call expression with the DollarCall functor and exactly one
 * argument. apply matches the incoming arguments against ExpressionSymbol, then MatchFunctorArgs
 * and BindSingleArgument check the functor and bind its single argument to FirstParamName. On
 * success, SolveAllSolutions runs a chain of conditional steps on CurrentMethod once for effect,
 * calls MapsAddPreStats, and returns the same chain again as its result. Each conditional step is
 * an ifinternalfunction built with two labels that match cases in ifmethod, and any failed match
 * yields Compound.nil.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.conditions;
using Zenletia.Kablok.Runtime.matcher.templates;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Closure whose whole behaviour is the match-then-solve sequence started by apply; it keeps no
    /// fields of its own beyond what the base class holds.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_func_num_args : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// The environment given here reaches the base class, and apply later uses it as the
        /// context for matching its arguments.
        /// </summary>
        public dummypackage_dummyclass_func_num_args(Zenletia.Kablok.Runtime.evaluator.environments.Environment env)
         : base(env)
        {
        }

        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable @apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment local__env = null;
            // Matches the raw argument list against the ExpressionSymbol pattern in the closure's
            // own environment, producing the environment that BindAndEvaluate reads
            // ExpressionSymbol back from.
            local__env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(Zenletia.PHPCA.Maps.Symbols.SymbolNames.ExpressionSymbol, args, env);
            return BindAndEvaluate(local__env, globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAndEvaluate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the head of the ExpressionSymbol value is examined, so that head must be the
            // call expression itself.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp local__exp = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.ExpressionSymbol).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable local__envs = null;
            // Matching starts from an empty frame, so the only binding added comes from
            // BindSingleArgument.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame local__frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The match result is compared by reference with theEmptyStream, which both
            // MatchFunctorArgs and BindSingleArgument return on failure.
            if ((local__envs = MatchFunctorArgs(local__exp, local__frame, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // The head of the match result is cast to a Frame and adjoined, giving
                // SolveAllSolutions an environment in which FirstParamName is visible.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)local__envs.getHead());
                return SolveAllSolutions(env, globals);
            }
            else
            {
                local__envs = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // A call that is not a one-argument DollarCall produces an empty compound rather
                // than running any of the solving steps.
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }

        /// <summary>
        /// Runs two chains that differ only in their labels. Labels 11 to 16 resolve in ifmethod to
        /// the same values as 5 to 10, so both chains compute the same conditions.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAllSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The first chain is forced completely and its result is discarded, so it serves only
            // its side effects. It must finish before MapsAddPreStats runs.
            env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.NullPredicate).apply(env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.CurrentMethod).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new ifinternalfunction(6, 5, this, env, globals)).flatmap(new ifinternalfunction(8, 7, this, env, globals)).flatmap(new ifinternalfunction(10, 9, this, env, globals)).forceAllSolutions();
            // MapsAddPreStats is called with an empty argument list and forced at once, between
            // the two chains.
            env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.MapsAddPreStats).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).forceAllSolutions();
            // The second chain is returned without forcing, so its steps run only when the caller
            // consumes the result.
            return env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.NullPredicate).apply(env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.CurrentMethod).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new ifinternalfunction(12, 11, this, env, globals)).flatmap(new ifinternalfunction(14, 13, this, env, globals)).flatmap(new ifinternalfunction(16, 15, this, env, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // wfeFunctorCheckExpression returns null unless exp has the DollarCall functor; when
            // it matches, the cdr passed on is the argument list after the functor.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.Maps.Symbols.SymbolNames.DollarCall)) != null)
                return BindSingleArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).@cdr, cframe, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Accepts exactly one argument. For (x), the cdr is nil, so x is bound. For (x y), the
            // cdr is (y), which is not nil, and for an empty list the first test fails; both give
            // the empty stream.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.@cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                // The one argument is stored under FirstParamName, and the extended frame itself
                // is returned as the success value.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.Symbols.SymbolNames.FirstParamName, exp.@car));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Maps each label to the value for its step. Pairs 5 and 6, 11 and 12 give TRUE and FALSE.
        /// Pairs 7 and 8, 13 and 14 give FALSE and a segment check. Pairs 9 and 10, 15 and 16 give
        /// NotMap and a length lookup. Any other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable __if_fun__ = null;
            switch (label)
            {
                case 15:
                    __if_fun__ = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.NotMap);
                    break;
                case 16:
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable percentDotFunc = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.PercentDot);
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable percentIdFunc = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.PercentId);
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound parameterList = null;
                    // The parameter-list compound is cached in a static on AtomCache, so the first
                    // call builds it and every later call, in either case 10 or case 16, reuses
                    // that same instance.
                    if (Zenletia.PHPCA.Maps.Symbols.AtomCache.CachedParameterList != null)
                        parameterList = Zenletia.PHPCA.Maps.Symbols.AtomCache.CachedParameterList;
                    else
                    {
                        // Builds a one-element list holding ParameterListName.
                        parameterList = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.PHPCA.Maps.Symbols.AtomCache.ParameterListName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                        Zenletia.PHPCA.Maps.Symbols.AtomCache.CachedParameterList = parameterList;
                    }
                    // PercentId is applied to the parameter list. Its result and LengthName then
                    // form the two-element argument list for PercentDot.
                    __if_fun__ = percentDotFunc.apply(percentIdFunc.apply(parameterList, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.Symbols.AtomCache.LengthName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 13:
                    __if_fun__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 14:
                    // Passes NameSymbol and CurrentMethod to the_sexecuting and gives that result
                    // to SegmentSymbol as its only argument. SegmentIncludes then receives that
                    // segment together with the VariableArgsFunc value.
                    __if_fun__ = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.SegmentIncludes).apply(env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.SegmentSymbol).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.Maps.Symbols.SymbolNames.NameSymbol, env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.CurrentMethod)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.VariableArgsFunc).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 11:
                    __if_fun__ = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 12:
                    __if_fun__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 9:
                    __if_fun__ = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.NotMap);
                    break;
                case 10:
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable dotFunc = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.PercentDot);
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable idFunc = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.PercentId);
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound parameters = null;
                    if (Zenletia.PHPCA.Maps.Symbols.AtomCache.CachedParameterList != null)
                        parameters = Zenletia.PHPCA.Maps.Symbols.AtomCache.CachedParameterList;
                    else
                    {
                        parameters = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.PHPCA.Maps.Symbols.AtomCache.ParameterListName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
                        Zenletia.PHPCA.Maps.Symbols.AtomCache.CachedParameterList = parameters;
                    }
                    // Same computation as case 16, using the shared cached parameter list.
                    __if_fun__ = dotFunc.apply(idFunc.apply(parameters, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.Symbols.AtomCache.LengthName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 7:
                    __if_fun__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                case 8:
                    // Same segment check as case 14, built again from the current environment on
                    // each call.
                    __if_fun__ = env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.SegmentIncludes).apply(env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.SegmentSymbol).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.Maps.Symbols.SymbolNames.NameSymbol, env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.CurrentMethod)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.Symbols.SymbolNames.VariableArgsFunc).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
                case 5:
                    __if_fun__ = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 6:
                    __if_fun__ = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
            }
            return __if_fun__;
        }
    }//SC-END: ClosureAtom
}//ENDNS: Zenletia.PHPCA.Maps
