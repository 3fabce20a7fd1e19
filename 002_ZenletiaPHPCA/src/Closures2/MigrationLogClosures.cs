/*
 * Defines two closure classes for rule code that logs migration steps. Each closure's constructor
 * stores a closureid, and apply switches on it to choose one of four behaviours. Each behaviour
 * first matches the argument list against a pattern, building a Frame of variable bindings. On
 * success, it runs a body in the closure's environment adjoined with that frame. The bodies look
 * up and call rule variables such as GetProject, LogAddSupport and TempBlock. When the caller
 * passes RuleSymbols.CallXOperator as exp, matching frames are flatmapped through call(label,
 * ...), which rebuilds the environment per frame. Both apply methods end with the same fallback
 * for a failed match.
 */
namespace Zenletia.PHPCA.Closures2
{
    using System;
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.formatter;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    /// <summary>
    /// Closure whose closureid picks one of four behaviours: store the project's migration log,
    /// look up a support class name, or log an entry built from a pair argument with or without a
    /// flag argument.
    /// </summary>
    [System.SerializableAttribute()]
    public class LetClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Body for closureid 3. It calls GetProject with no arguments and passes that result as
        /// the single argument to CrsProjectInfoGetMigrationLog. The returned value is stored in
        /// RsMigrationLog through env.setVariable, and whatever setVariable yields is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AssignEmptyResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.setVariable(RuleSymbols.RsMigrationLog, env.lookupVariable(RuleSymbols.CrsProjectInfoGetMigrationLog).apply(env.lookupVariable(RuleSymbols.GetProject).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
        }
        /// <summary>
        /// Body for closureid 2. It passes the current value of RsWin32Api, the same symbol that
        /// SegmentClosure closureid 2 assigns, as the only argument to
        /// CrsSupportGetSupportClassname and returns that call's result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(RuleSymbols.CrsSupportGetSupportClassname).apply(env.lookupVariable(RuleSymbols.RsWin32Api).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Pattern step for the single argument of closureid 1. WfeHelper.wfeFunctorCheckExpression
        /// is tested against RuleSymbols.EPair, and a non-null result is the accepted compound. Its
        /// cdr then goes to AddPairBindings. A null result makes the match fail with the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The assignment replaces exp with the checked expression, so the cast in the branch
            // below is applied to the helper's result rather than the raw argument.
            if ((null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(RuleSymbols.EPair))))))
            {
                return AddPairBindings(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Binds Num to the first and Message to the second element of the pair's tail. A tail of
        /// any other length yields KStream.theEmptyStream, which apply treats as a failed match.
        /// Example: a tail (7 "done") gives Num=7, Message="done".
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddPairBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Num, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                // Advancing exp moves to the second element; the final advance leaves exp at the
                // list end and has no effect on the returned frame.
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Message, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Body for closureid 1 (directly, or through call label 2). It first runs a log statement
        /// for its side effect, then returns the result of calling TempBlock with no arguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceSolutionsAndReturn(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Calls LogAddSupport with the three arguments RsWin32Api, Num and
            // LispConstants.ZeroValue. Its result becomes the single argument of the callable that
            // MUtils.the_sexecuting builds from AddLogInstruction and StatementsControl.
            // forceAllSolutions makes that lazy stream run now, because its value is discarded.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.AddLogInstruction, env.lookupVariable(RuleSymbols.StatementsControl)).apply(env.lookupVariable(RuleSymbols.LogAddSupport).apply(env.lookupVariable(RuleSymbols.RsWin32Api).crossCons(env.lookupVariable(RuleSymbols.Num).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(LispConstants.ZeroValue)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.TempBlock).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Same pair binding as AddPairBindings, used by the two-argument path of closureid 0 via
        /// CheckFunctorThenBind: a two-element tail binds Num and Message; any other length yields
        /// the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddPairBindingsFromTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Num, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Message, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                exp = exp.cdr;
                return cframe;
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Second stage of the closureid 0 match, reached through call label 0. The frame already
        /// holding Num and Message arrives as cframe. exp is the remaining argument list, which
        /// must hold exactly one element; that element is bound to InOrOutFlag. An empty rest or
        /// more than one element yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSingleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((((exp != (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (exp.cdr == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.InOrOutFlag, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                return cframe;
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Counterpart of BindFunctorArguments for the first argument of closureid 0. It applies
        /// the same EPair functor check and hands the accepted compound's tail to
        /// AddPairBindingsFromTail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorThenBind(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((null != (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(RuleSymbols.EPair))))))
            {
                return AddPairBindingsFromTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Argument matcher for closureid 1. Only an argument list with exactly one element is
        /// accepted, and that element must pass the pair check. Example: ((EPair 7 "done")) binds
        /// Num=7 and Message="done"; an empty list or two arguments fail with the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
            // The test requires a non-nil list whose cdr is nil, which means exactly one element.
            if ((((exp != (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (exp.cdr == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))
            {
                return BindFunctorArguments(exp.car, cframe, env, globals);
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Argument matcher for closureid 0, expecting a pair argument followed by a flag argument.
        /// The first element is matched into Num and Message, then each resulting frame is extended
        /// with the rest of the list. Example: ((EPair 7 "done") out) binds Num=7, Message="done"
        /// and InOrOutFlag=out. An empty argument list fails at once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
            if ((exp != (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable headBindings = CheckFunctorThenBind(exp.car, cframe, env, globals);
                // Label 0 routes each head frame into call, which runs AddSingleBinding with the
                // stored remaining arguments, environment and globals.
                return headBindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new System.Object[] {
                            exp.cdr,
                            env,
                            globals}));
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Body for closureid 0. It matches ForceSolutionsAndReturn except that the third argument
        /// passed to LogAddSupport is InOrOutFlag instead of ZeroValue.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyWithThreeArgs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.AddLogInstruction, env.lookupVariable(RuleSymbols.StatementsControl)).apply(env.lookupVariable(RuleSymbols.LogAddSupport).apply(env.lookupVariable(RuleSymbols.RsWin32Api).crossCons(env.lookupVariable(RuleSymbols.Num).crossCons(env.lookupVariable(RuleSymbols.InOrOutFlag).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.TempBlock).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Continuation entry point for GenericInternalFunction. label selects the step, state
        /// carries the values captured when the function was created, and arg is the frame produced
        /// upstream in the flatmap.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            switch (label)
            {
                case 0:
                {
                    // Label 0 comes from FlatMapArguments: state holds the remaining arguments,
                    // environment and globals, and arg is the frame to extend.
                    r = AddSingleBinding(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[2])));
                }
                break;

                case 1:
                {
                    // Labels 1 and 2 come from the CallXOperator branches of apply. The frame is
                    // adjoined to the closure's environment and written to the static
                    // InternalFunction.addjoinresult before that same value is passed to the body.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)).getHead());
                    r = ApplyWithThreeArgs(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                }
                break;

                case 2:
                {
                    // Same as label 1 but continuing with the closureid 1 body.
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)).getHead());
                    r = ForceSolutionsAndReturn(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                }
                break;

            }
            return r;
        }
        /// <summary>
        /// Selects the behaviour in apply; only values 0 to 3 have cases, and any other value
        /// leaves bindings null, so apply returns null.
        /// </summary>
        private int closureid = 0;
        public LetClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) :
                base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// Matches args according to closureid and runs the chosen body on success. With exp equal
        /// to CallXOperator, the paired-argument cases return a flatmapped stream over every
        /// matching frame. Otherwise only the head frame is adjoined and the body runs directly.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            switch (this.closureid)
            {
                // closureid 3 takes no arguments. The empty PairFrame.nil frame still goes through
                // env.adjoin, so the body runs in a fresh scope.
                case 3:
                {
                    if ((args == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = AssignEmptyResult(env.adjoin(bindings.getHead()), globals);
                    }
else
{
    bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
                }
                break;

                // closureid 2 also takes no arguments and uses the same empty-frame pattern.
                case 2:
                {
                    if ((args == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ApplyToResult(env.adjoin(bindings.getHead()), globals);
                    }
else
{
    bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
                }
                break;

                case 1:
                {
                    bindings = BindSingleArgument(args, env, globals);
                    if ((bindings != (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
                    {
                        // Direct evaluation uses only the first frame from bindings.getHead().
                        if ((exp != (RuleSymbols.CallXOperator)))
                        {
                            r = ForceSolutionsAndReturn(env.adjoin(bindings.getHead()), globals);
                        }
else
{
    // For CallXOperator the result is returned at once, skipping the fallback below. Each frame is
    // continued through call label 2 with the captured globals.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable pendingBindings = bindings;
    return pendingBindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new System.Object[] {
                globals}));
}
                    }

                }
                break;

                case 0:
                {
                    // Unlike closureid 1, this matcher consumes two arguments and continues
                    // through call label 1.
                    bindings = FlatMapArguments(args, env, globals);
                    if ((bindings != (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
                    {
                        if ((exp != (RuleSymbols.CallXOperator)))
                        {
                            r = ApplyWithThreeArgs(env.adjoin(bindings.getHead()), globals);
                        }
else
{
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable pendingBindings = bindings;
    return pendingBindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new System.Object[] {
                globals}));
}
                    }

                }
                break;

            }
            // Fallback for a failed match. CallXOperator receives an empty stream of solutions, a
            // symbol exp is returned unchanged as the result, and any other exp raises
            // OutOfTheLanguageException.
            if ((bindings == (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
            {
                if ((exp == (RuleSymbols.CallXOperator)))
                {
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
else
{
    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
    {
        r = exp;
    }
else
{
    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
}
            }

            // For a successful match r holds the body's result; for a closureid outside 0 to 3 it
            // is still null.
            return r;
        }
    }
    /// <summary>
    /// Closure whose closureid picks one of four behaviours: log and evaluate its whole argument
    /// list, store the project's Win32 API manager, branch on whether an identifier is a symbol, or
    /// look up a support class name.
    /// </summary>
    [System.SerializableAttribute()]
    public class SegmentClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Branch bodies for the conditional built in FlatMapIfResult. Label 9 calls the value of
        /// Id with no arguments. Label 10 calls Format with nil,
        /// LispConstants.MissingResourceMessage and the string form of Id from SymbolToString.
        /// Other labels return null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            switch (label)
            {
                case 9:
                {
                    return env.lookupVariable(RuleSymbols.Id).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                }

                case 10:
                {
                    return env.lookupVariable(RuleSymbols.Format).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(LispConstants.MissingResourceMessage)).crossCons(env.lookupVariable(RuleSymbols.SymbolToString).apply(env.lookupVariable(RuleSymbols.Id).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals);
                }

            }
            return r;
        }
        /// <summary>
        /// Argument matcher for closureid 3. It never fails: any argument list, including an empty
        /// one, is captured whole. The list is bound to Rest, starting from the empty PairFrame.nil
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
            return AddSegmentBinding(exp, exp, cframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The argument list is wrapped in a SegmentAtom whose second part is nil, so Rest
            // holds the whole list as one segment value.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Rest, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))));
            return cframe;
        }
        /// <summary>
        /// Body for closureid 3 (directly, or through call label 0). It first writes a fixed debug
        /// message, then writes the result of evaluating Rest. Both writes are forced because their
        /// streams are discarded, and TempBlock's result is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCachedSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable writeDebug = env.lookupVariable(RuleSymbols.WriteDebug);
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound debugArgs;
            // The one-element argument list holding Win32ApiArgumentError is built on the first
            // call. It is stored in the static LispConstants.CachedCompound1, so later calls from
            // any SegmentClosure reuse the same compound.
            if ((LispConstants.CachedCompound1 != null))
            {
                debugArgs = LispConstants.CachedCompound1;
            }
else
{
    debugArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(LispConstants.Win32ApiArgumentError)), ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    LispConstants.CachedCompound1 = debugArgs;
}
            writeDebug.apply(debugArgs, null, globals).forceAllSolutions();
            // Eval receives two arguments, the Rest segment and nil. Its result is wrapped as the
            // single argument to a second WriteDebug call.
            env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.Eval).apply(env.lookupVariable(RuleSymbols.Rest).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.TempBlock).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Body for closureid 2. It calls GetProject, passes the result to
        /// CrsProjectInfoGetWin32ApiMng and stores the returned value in RsWin32Api, which
        /// LetClosure reads in its logging and lookup bodies.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreLookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.setVariable(RuleSymbols.RsWin32Api, env.lookupVariable(RuleSymbols.CrsProjectInfoGetWin32ApiMng).apply(env.lookupVariable(RuleSymbols.GetProject).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals));
        }
        /// <summary>
        /// Argument matcher for closureid 1. Exactly one argument is accepted and bound to Id; an
        /// empty list or more than one element yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
            if ((((exp != (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && (exp.cdr == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Id, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
                return cframe;
            }
else
{
    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
        }
        /// <summary>
        /// Body for closureid 1. It applies SymbolP to Id and flatmaps the test's result through an
        /// ifinternalfunction. That function dispatches back to ifmethod with label 10 or 9,
        /// depending on the outcome.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapIfResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(RuleSymbols.SymbolP).apply(env.lookupVariable(RuleSymbols.Id).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(10, 9, this, env, globals));
        }
        /// <summary>
        /// Body for closureid 0. It passes RsSupport as the only argument to
        /// CrsSupportGetSupportClassname and returns the result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEmptySegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(RuleSymbols.CrsSupportGetSupportClassname).apply(env.lookupVariable(RuleSymbols.RsSupport).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Continuation entry point used only by the CallXOperator path of closureid 3. Label 0
        /// adjoins the incoming frame, records it in InternalFunction.addjoinresult and runs
        /// ApplyCachedSegment; any other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            switch (label)
            {
                case 0:
                {
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)).getHead());
                    r = ApplyCachedSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])));
                }
                break;

            }
            return r;
        }
        /// <summary>
        /// Selects the behaviour in apply; only values 0 to 3 have cases, and any other value
        /// leaves bindings null, so apply returns null.
        /// </summary>
        private int closureid = 0;
        public SegmentClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) :
                base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// Same dispatch and failure fallback as LetClosure.apply. Here only closureid 3 has a
        /// separate CallXOperator path, and closureid 1 always runs its body directly on the head
        /// frame.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
            switch (this.closureid)
            {
                case 3:
                {
                    // BindSegmentFrame always returns a frame, so for closureid 3 the fallback
                    // below is never reached.
                    bindings = BindSegmentFrame(args, env, globals);
                    if ((bindings != (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
                    {
                        if ((exp != (RuleSymbols.CallXOperator)))
                        {
                            r = ApplyCachedSegment(env.adjoin(bindings.getHead()), globals);
                        }
else
{
    // For CallXOperator the flatmapped stream is returned at once. Each frame goes through call
    // label 0, skipping the fallback.
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable pendingBindings = bindings;
    return pendingBindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new System.Object[] {
                globals}));
}
                    }

                }
                break;

                case 2:
                {
                    if ((args == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = StoreLookupResult(env.adjoin(bindings.getHead()), globals);
                    }
else
{
    bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
                }
                break;

                case 1:
                {
                    bindings = BindSingleSegment(args, env, globals);
                    // No CallXOperator check is made here, so even that operator gets the
                    // conditional's stream from the first frame rather than a per-frame flatmap.
                    if ((bindings != (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
                    {
                        r = FlatMapIfResult(env.adjoin(bindings.getHead()), globals);
                    }

                }
                break;

                // closureid 0 takes no arguments; any argument makes bindings the empty stream and
                // triggers the fallback.
                case 0:
                {
                    if ((args == (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        r = ApplyEmptySegment(env.adjoin(bindings.getHead()), globals);
                    }
else
{
    bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
                }
                break;

            }
            // A failed match returns an empty stream to CallXOperator, returns a symbol exp
            // unchanged, and throws OutOfTheLanguageException for any other exp.
            if ((bindings == (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
            {
                if ((exp == (RuleSymbols.CallXOperator)))
                {
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
else
{
    if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
    {
        r = exp;
    }
else
{
    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
}
            }

            return r;
        }
    }
}
