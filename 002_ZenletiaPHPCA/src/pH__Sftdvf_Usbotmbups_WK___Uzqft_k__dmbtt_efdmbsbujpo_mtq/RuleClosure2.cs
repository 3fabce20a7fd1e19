/*
 * Runs one query-solving pass over the captured environment and, in a second mode, turns matched
 * list entries into result records. With id 0, apply binds its single argument. EvaluateBody then
 * sets goal, fact, rule and assertion variables in a fixed order, forcing each step before the
 * next, runs the solver and hands off to FinishEvaluation, which folds clause matches and answers
 * into Results. EvaluateBody creates an id-1 instance over the same environment and passes it to
 * Extend. That instance splits a list of at least three items into Head, Second and Rest and feeds
 * them to BuildResult. ifmethod holds the branch bodies reached through ifinternalfunction labels,
 * and call is the per-frame continuation used when the stop marker asks for every solution.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.utils;

    /// <summary>
    /// A serializable closure atom whose behaviour is chosen by closureid. The environment it
    /// captures is passed to the base ClosureAtom and read through env in every method.
    /// </summary>
    [System.Serializable()]
	public class RuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {

        /// <summary>
        /// Branch bodies selected by label. Each ifinternalfunction built here carries two labels
        /// that lead back into this switch, forming a chain. The Clauses walk in FinishEvaluation
        /// starts at the 102/101 pair, 101 leads to the 100/99 pair, 99 to 98/97, and 97 to 96/95.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Environment env, Globals globals)
        {
            // A label outside the switch leaves iargs null, and null is returned.
            Flowable iargs = null;
            switch (label)
            {
                // Same selection step as label 99, but over CollectMatches instead of
                // PendingGoals; its outcome continues at label 100 or 99.
                case 101:
                    iargs = (env.lookupVariable(Symbols.SelectCallable).apply(env.lookupVariable(Symbols.CollectMatches).crossCons(((Sexp)ResourceStrings.Pattern).crossCons(Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(100, 99, this, env, globals)));
                    break;
                case 102:
                    // Conjoins onto Results the solutions of projecting Goal unified with
                    // FirstArg. The Flowable returned by setVariable becomes this branch's result.
                    iargs = (env.setVariable(Symbols.Results, env.lookupVariable(Symbols.Conjoin).apply(env.lookupVariable(Symbols.Results).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.Project).apply(env.lookupVariable(Symbols.Unify).crossCons(((Sexp)ResourceStrings.FirstArg).crossCons(env.lookupVariable(Symbols.Goal).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals)));
                    break;
                case 99:
                    // Selects over PendingGoals with Pattern; its outcome continues at label 98 or
                    // 97.
                    iargs = (env.lookupVariable(Symbols.SelectCallable).apply(env.lookupVariable(Symbols.PendingGoals).crossCons(((Sexp)ResourceStrings.Pattern).crossCons(Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(98, 97, this, env, globals)));
                    break;
				case 100:
					// Like label 102, but unifies Goal with ThirdArg.
					iargs = (env.setVariable(Symbols.Results, env.lookupVariable(Symbols.Conjoin).apply(env.lookupVariable(Symbols.Results).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.Project).apply(env.lookupVariable(Symbols.Unify).crossCons(((Sexp)ResourceStrings.ThirdArg).crossCons(env.lookupVariable(Symbols.Goal).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals)));
					break;
				case 97:
					// Flatmapping over the constant Globals.TRUE rather than a computed value
					// leaves label 96 or 95 as the final step of the chain.
					iargs = (((Sexp)Globals.TRUE).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(96, 95, this, env, globals)));
					break;
				case 98:
					// Like label 102, but unifies Goal with SecondArg; the three unifying branches
					// use the first, third and second argument in chain order.
					iargs = (env.setVariable(Symbols.Results, env.lookupVariable(Symbols.Conjoin).apply(env.lookupVariable(Symbols.Results).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.Project).apply(env.lookupVariable(Symbols.Unify).crossCons(((Sexp)ResourceStrings.SecondArg).crossCons(env.lookupVariable(Symbols.Goal).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals)));
					break;
				case 95:
					// End of the chain: yields FALSE.
					iargs = Globals.FALSE;
					break;
				case 96:
					// Yields nil.
					iargs = Compound.nil;
					break;
            }  
            return iargs;
        }  
        
        /// <summary>
        /// cid selects the mode: 0 for the top-level pass, 1 for the Head/Second/Rest instance that
        /// EvaluateBody creates. The captured environment goes to the base class, and globals is
        /// not stored.
        /// </summary>
        public RuleClosure2 (int cid, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Mode selector read by apply. It starts at 0 until the constructor assigns cid.
        /// </summary>
        private int closureid = 0; 
        /// <summary>
        /// Binds args for the current mode, then computes a result in the extended environment.
        /// When binding fails, exp decides the outcome: StopMarker gives the empty stream, a symbol
        /// atom is returned unchanged, and anything else throws OutOfTheLanguageException. Example:
        /// mode 0 with args (g) binds Wildcard to g, while args () or (g h) fail binding.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Flowable result = null;
            Flowable bound = null;
            
            switch (closureid)
            {
                case 1:
                    // Mode 1 needs one argument, and it must be a list of at least three elements.
                    bound = BindSingleExpression(args, env, globals);
                    if (bound != KStream.theEmptyStream)
                    {
                        // Without the stop marker, only the first bound frame is used. With it,
                        // every frame in bound goes through call(0), so each produces its own
                        // result.
                        if (exp != Symbols.StopMarker)
                            result = BuildResult(env.adjoin((Frame)bound.getHead()), globals);
                        else
                            result = bound.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
                    }
                    break;
                case 0: 
                    // Mode 0 accepts exactly one argument.
                    bound = BindSingleArgument(args, env, globals);
                    if (bound != KStream.theEmptyStream)
                        result = EvaluateBody(env.adjoin((Frame)bound.getHead()), globals);
                    break;
            }
            // Checked after the switch, so both modes share the same failure handling.
            if (bound == KStream.theEmptyStream)
            {
                if (exp == Symbols.StopMarker)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }


        /// <summary>
        /// Continuation for the flatmap in apply's mode 1; state[0] carries the Globals captured
        /// there. The adjoined environment is written to the shared static
        /// InternalFunction.addjoinresult before use, so that field holds the last frame processed
        /// here.
        /// </summary>
        public override Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Flowable internalresult = null;
            switch (label)
            {
                case 0:
                    InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                  
                    internalresult = BuildResult(InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
            }  
            return internalresult;
        }


        /// <summary>
        /// Succeeds only for a one-element argument list, returning a frame with Wildcard bound to
        /// that element. Zero or several arguments give the empty stream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
                if (exp.cdr == Compound.nil)
                {
                    cframe = cframe.addBinding(new Binding(Symbols.Wildcard, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                    return cframe;
                }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Setup and solve sequence. Every call is followed by forceAllSolutions, so each
        /// assignment takes effect before the next line reads it.
        /// </summary>
        public Flowable EvaluateBody(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // PendingGoals is recompiled against Pattern. Then Facts becomes an empty solution
            // list, IsRunning is raised and Assertions is defined empty, all before Reset and the
            // first solve of Goal.
            env.setVariable(Symbols.PendingGoals, env.lookupVariable(Symbols.GoalCompiler).apply(env.lookupVariable(Symbols.PendingGoals).crossCons(((Sexp)ResourceStrings.Pattern).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            env.setVariable(Symbols.Facts, env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.setVariable(Symbols.IsRunning, Globals.TRUE).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.Assertions, Compound.nil)).forceAllSolutions();
            env.lookupVariable(Symbols.Reset).apply(Compound.nil, null, globals).forceAllSolutions();
            MUtils.the_sexecuting(Symbols.SolveSymbol, env.lookupVariable(Symbols.SolverBase)).apply(env.lookupVariable(Symbols.Goal).crossCons(Compound.nil), null, globals).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.Queries, env.lookupVariable(Symbols.InitialQuery))).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.Rules, ProcessHead(env, globals))).forceAllSolutions();
            // Rules was just defined from ProcessHead, which read the Queries defined on the line
            // before. ApplyRuleOrFact reads that Rules value, and its return replaces it.
            env.setVariable(Symbols.Rules, ApplyRuleOrFact(env, globals)).forceAllSolutions();
            env.setVariable(Symbols.Assertions, env.lookupVariable(Symbols.Compose).apply(env.lookupVariable(Symbols.Start).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.Derivations, MUtils.the_sexecuting(Symbols.Expander, env.lookupVariable(Symbols.SolverBase)).apply(env.lookupVariable(Symbols.Wrap).apply(env.lookupVariable(Symbols.Goal).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            // Extends Derivations with a mode-1 instance of this class that shares env; when
            // applied, that instance splits its argument into Head, Second and Rest and builds
            // results with BuildResult.
            env.setVariable(Symbols.Derivations, env.lookupVariable(Symbols.Extend).apply(new RuleClosure2(1, env, globals).crossCons(env.lookupVariable(Symbols.Derivations).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols.Answers, env.lookupVariable(Symbols.Collect).apply(env.lookupVariable(Symbols.ToFlat).apply(Compound.nil, null, globals).crossAppend(env.lookupVariable(Symbols.Deduplicate).apply(env.lookupVariable(Symbols.Unique).apply(env.lookupVariable(Symbols.Goal).crossCons(env.lookupVariable(Symbols.Marker).crossCons(env.lookupVariable(Symbols.Goal).crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.Variables).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.Assertions).crossAppend(env.lookupVariable(Symbols.Derivations).crossAppend(env.lookupVariable(Symbols.Facts).crossAppend(env.lookupVariable(Symbols.Rules).crossAppend(env.lookupVariable(Symbols.Compose).apply(env.lookupVariable(Symbols.Identity).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))))))), null, globals).crossCons(env.lookupVariable(Symbols.Wrapper).apply(Compound.nil, null, globals).crossAppend(Compound.nil))), null, globals))).forceAllSolutions();
            // Answers, defined just above, combines Assertions, Derivations, Facts and Rules, so
            // the store is cleared only after they have been gathered.
            env.lookupVariable(Symbols.ClearStore).apply(Compound.nil, null, globals).forceAllSolutions();
            // A second solve runs after the store is cleared, with an argument list that holds a
            // single nil.
            Flowable solver = MUtils.the_sexecuting(Symbols.SolveSymbol, env.lookupVariable(Symbols.SolverBase));
            Compound emptyArgs;
            // The one-element argument list is built on first use and cached in
            // ResourceStrings.SharedEmpty, so later passes reuse the same Compound instance.
            if (ResourceStrings.SharedEmpty != null)
                emptyArgs = ResourceStrings.SharedEmpty;
            else
            {
                emptyArgs = new Compound((Sexp)Compound.nil, Compound.nil);
                ResourceStrings.SharedEmpty = emptyArgs;
            }
            solver.apply(emptyArgs, null, globals).forceAllSolutions();
            // IsRunning stays TRUE until FinishEvaluation lowers it.
            return FinishEvaluation(env, globals);
        }

        /// <summary>
        /// Closes the pass. It lowers IsRunning, walks Clauses through the ifmethod chain starting
        /// at labels 102/101, simplifies PendingGoals with Pattern, then conjoins Answers onto
        /// Results. The return value is a solution list built from no arguments, not Results
        /// itself.
        /// </summary>
        public Flowable FinishEvaluation(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.setVariable(Symbols.IsRunning, Globals.FALSE).forceAllSolutions();
            env.lookupVariable(Symbols.Clauses).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(102, 101, this, env, globals)).forceAllSolutions();
            env.setVariable(Symbols.PendingGoals, env.lookupVariable(Symbols.Simplify).apply(env.lookupVariable(Symbols.PendingGoals).crossCons(((Sexp)ResourceStrings.Pattern).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            env.setVariable(Symbols.Results, env.lookupVariable(Symbols.Conjoin).apply(env.lookupVariable(Symbols.Results).crossCons(env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.Answers).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            return env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals);
        }

        /// <summary>
        /// Mode-1 entry. A single argument is passed on for list splitting, starting from an empty
        /// frame; zero or several arguments give the empty stream.
        /// </summary>
        public Flowable BindSingleExpression(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
                if (exp.cdr == Compound.nil)
                    return BindListExpression(((Sexp)exp.car), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Only a ListAtom is split, using its expanded content; any other expression fails.
        /// </summary>
        public Flowable BindListExpression(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp is ListAtom)
                return BindTwoElements((((ListAtom)exp).getExpandedListContent()), cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Head and Second from the first two elements and Rest from the remainder, and fails
        /// unless a third element exists. Example: (a b c d) gives Head=a, Second=b, Rest=(c d),
        /// while (a b) fails at the third check.
        /// </summary>
        public Flowable BindTwoElements(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.Head, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
  				exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(Symbols.Second, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
  				exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
                return BindRestElements(exp.withEndingAtomToKons ()
                                                         , cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Always succeeds, returning the frame with Rest added.
        /// </summary>
        public Flowable BindRestElements(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.Rest, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }

        /// <summary>
        /// Builds one result record. Finalize receives Variables(), Compose of Second, and Bindings
        /// applied to Unique(Head, Tail, Lookup(Goal, Template, Head)), followed by the Rest
        /// elements spliced in by crossAppend. Head, Second and Rest come from the frame bound in
        /// apply or call; Tail and the other names resolve in the captured environment.
        /// </summary>
        public Flowable BuildResult(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
			return env.lookupVariable(Symbols.Finalize).apply(env.lookupVariable(Symbols.Variables).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.Compose).apply(env.lookupVariable(Symbols.Second).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.Bindings).apply(env.lookupVariable(Symbols.Unique).apply(env.lookupVariable(Symbols.Head).crossCons(env.lookupVariable(Symbols.Tail).crossCons(env.lookupVariable(Symbols.Lookup).apply(env.lookupVariable(Symbols.Goal).crossCons(((Sexp)ResourceStrings.Template).crossCons(env.lookupVariable(Symbols.Head).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.Rest).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals);
        }

        /// <summary>
        /// Reads the head of Rules. An expression headed by Functor binds Segments to its arguments
        /// and returns them as a solution list; anything else is bound to Result and returned as
        /// is.
        /// </summary>
        public Flowable ApplyRuleOrFact(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Sexp rules = env.lookupVariable(Symbols.Rules).getHead();
            Flowable match = null;
            Frame cframe = PairFrame.nil;
            if ((match = MatchFunctor(rules, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)match.getHead());
                return env.lookupVariable(Symbols.ListToSolutions).apply(env.lookupVariable(Symbols.Segments).crossAppend(Compound.nil), null, globals);
            }
            else if ((match = BindFallback(rules, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)match.getHead());
                return env.lookupVariable(Symbols.Result);
            }
            else
                return Globals.FALSE;
        }

        /// <summary>
        /// Always produces a frame, binding Result to the whole expression.
        /// </summary>
        public Flowable BindFallback(Sexp expr, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.Result, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)expr));
            return cframe;
        }

        /// <summary>
        /// A null from wfeFunctorCheckExpression means exp is not headed by Symbols.Functor. On
        /// success, the arguments after the functor go on to MatchBody.
        /// </summary>
        public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.Functor)) != null)
                return MatchBody(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchBody(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Wraps the argument list in a SegmentAtom bound to Segments, so ApplyRuleOrFact can
        /// splice the arguments as a sequence.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.Segments, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Reads the head of Queries. If it is headed by FunctorName, its arguments, bound as
        /// Segment, are combined and passed to Functor. Otherwise Compose is applied to the whole
        /// Queries value, not just its head.
        /// </summary>
        public Flowable ProcessHead(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Sexp queries = env.lookupVariable(Symbols.Queries).getHead();
            Flowable match = null;
            Frame cframe = PairFrame.nil;
            if ((match = MatchSecondFunctor(queries, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)match.getHead());
                return env.lookupVariable(Symbols.Functor).apply(env.lookupVariable(Symbols.Combine).apply(env.lookupVariable(Symbols.Segment).crossAppend(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals);
            }
            else
            {
                // No pattern variables are bound on this path, so lookups below resolve in the
                // captured environment.
                match = PairFrame.nil;
                env = env.adjoin((Frame)match.getHead());
                return env.lookupVariable(Symbols.Compose).apply(env.lookupVariable(Symbols.Queries).crossCons(Compound.nil), null, globals);
            }
        }

        /// <summary>
        /// Same check as MatchFunctor, but against Symbols.FunctorName, and it leads to a Segment
        /// binding.
        /// </summary>
        public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.FunctorName)) != null)
                return MatchTail(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindTailSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds Segment to a SegmentAtom over the arguments after the functor, for ProcessHead to
        /// splice into Combine.
        /// </summary>
        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Binding(Symbols.Segment, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
    }
}
