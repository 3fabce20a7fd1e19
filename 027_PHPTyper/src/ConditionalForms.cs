/*
 * Matches s-expression forms against fixed functors and builds binding frames, returning lazy
 * streams of solutions: a returned Frame is one solution and KStream.theEmptyStream is none. Each
 * matcher checks a form's head with WfeHelper.wfeFunctorCheckExpression, then takes the argument
 * list apart and binds TyperSymbols atoms in the frame. The list walkers match the first element
 * against an empty frame and pass each frame they get, together with the remaining elements, to a
 * continuation through flatmap. InitializeEnvironment defines variables in a fixed order and then
 * calls ProcessGoalList, which reads them back to rebuild the Result form.
 */
namespace PHPTyper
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
    
    public partial class ConditionalForms : ClosureAtom
    {
        /// <summary>
        /// Walks a list of forms. The head is matched by ParseLetForm, and every frame that match
        /// yields goes to a continuation that holds the tail, env and globals. An empty list fails
        /// with the empty stream rather than succeeding trivially.
        /// </summary>
        public Flowable EvaluateSequenceFlow(Compound exp, Environment env, Globals globals)
        {
            Frame emptyFrame = PairFrame.nil;
            if ((exp != Compound.nil))
            {
                // Each element is matched against a fresh empty frame, so bindings from one
                // element do not carry into the match of the next.
                return this.ParseLetForm(exp.car, emptyFrame, env, globals).flatmap(new GenericInternalFunction(this, 26, new object[] {exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Accepts only a one-element list. It runs MatchSchArgs over that element with an
        /// EnvironmentMatcher on env, then feeds each result to a matcher function keyed on
        /// TyperSymbols.Srch. A list of zero or two or more elements yields no solutions.
        /// </summary>
        public Flowable MatchSingleArgument2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                return new MatchSchArgs().apply(new SchMatcherFuncList(new EnvironmentMatcher(env), null), exp.car, cframe, env, globals).flatmap(new SchMatcherInternalFunction(TyperSymbols.Srch, new SchMatcherFuncList(new EnvironmentMatcher(env), null), exp.car, env));
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Succeeds only when the head is TyperSymbols.EPair. wfeFunctorCheckExpression returns
        /// null on a mismatch; otherwise its result is cast to Compound so its cdr, the argument
        /// list, can be bound.
        /// </summary>
        public Flowable ParseLetForm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.EPair)))) != null))
            {
                return this.BindLetPairs(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Needs exactly two arguments. For the arguments (a b) it returns the incoming frame
        /// extended with VAtom bound to a and TAtom bound to b, as a single solution. Any other
        /// count, including none, yields the empty stream.
        /// </summary>
        public Flowable BindLetPairs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));
                // Steps past the first argument so that exp.car is the second one.
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Defines NewType, IsType, Msgs, Result and RestDims in this order, forcing each returned
        /// stream so the definition takes place before the next line runs. ProcessGoalList reads
        /// Msgs, NewType, RestDims and Result, so it must run only after all of them are defined.
        /// NewType is computed by applying GetAstType to a one-element list holding TAtom's value.
        /// </summary>
        public Flowable InitializeEnvironment(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(((SymbolicAtom)(TyperSymbols.NewType)), env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(((SymbolicAtom)(TyperSymbols.IsType)), Globals.TRUE)).forceAllSolutions();
            ((Sexp)env.defineVariable(((SymbolicAtom)(TyperSymbols.Msgs)), env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(1100, 1099, this, env, globals)).flatmap(new ifinternalfunction(1102, 1101, this, env, globals)).flatmap(new ifinternalfunction(1104, 1103, this, env, globals)))).forceAllSolutions();
            ((Sexp)env.defineVariable(((SymbolicAtom)(TyperSymbols.Result)), env.lookupVariable(TyperSymbols.PowerOp).apply(env.lookupVariable(TyperSymbols.Srch).crossCons(env.lookupVariable(TyperSymbols.SeqMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(((SymbolicAtom)(TyperSymbols.RestDims)), env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.PrevDim).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1108, 1107, this, env, globals)).flatmap(new ifinternalfunction(1110, 1109, this, env, globals)).flatmap(new ifinternalfunction(1112, 1111, this, env, globals)))).forceAllSolutions();
            // By now every variable the rebuild reads has been defined above.
            return this.ProcessGoalList(env, globals);
        }
        
        /// <summary>
        /// Tries to match the head of Result as a SeqMarker form, which binds SAtom to that form's
        /// argument segment. On success it returns SeqMarker applied to Msgs, then one
        /// DimListMarker form, then RestDims, then the spliced SAtom elements. The DimListMarker
        /// form wraps Modifiers followed by a ConstDeclMarker form over IsRenames plus NewType,
        /// VAtom and Value.
        /// </summary>
        public Flowable ProcessGoalList(Environment env, Globals globals)
        {
            Sexp resultHead = env.lookupVariable(TyperSymbols.Result).getHead();
            Flowable match = null;
            Frame emptyFrame = PairFrame.nil;
            // Failure is detected by reference comparison with the empty-stream singleton, so
            // every matcher must return exactly KStream.theEmptyStream when nothing matches.
            if (((match = this.ParseRuleHead(resultHead, emptyFrame, env, globals)) != KStream.theEmptyStream))
            {
                // Only the first solution frame is used; its SAtom binding becomes visible to the
                // lookups below.
                env = env.adjoin(((Frame)(match.getHead())));
                return env.lookupVariable(TyperSymbols.SeqMarker).apply(env.lookupVariable(TyperSymbols.Msgs).crossAppend(env.lookupVariable(TyperSymbols.DimListMarker).apply(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.ConstDeclMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.NewType).crossCons(env.lookupVariable(TyperSymbols.VAtom).crossCons(env.lookupVariable(TyperSymbols.Value).crossCons(Compound.nil)))), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestDims).crossAppend(env.lookupVariable(TyperSymbols.SAtom).crossAppend(Compound.nil)))), null, globals);
            }
            else
            {
                // With no match, an empty frame is adjoined and Result is returned unchanged.
                match = PairFrame.nil;
                env = env.adjoin(((Frame)(match.getHead())));
                return env.lookupVariable(TyperSymbols.Result);
            }

        }
        
        /// <summary>
        /// Matches a TyperSymbols.SeqMarker head, then hands its argument list to ParseRuleBody.
        /// Any other head yields no solutions.
        /// </summary>
        public Flowable ParseRuleHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.SeqMarker)))) != null))
            {
                return this.ParseRuleBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable ParseRuleBody(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The whole argument list is passed as both the segment start and the list being
            // matched.
            return this.BindSegment2(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Always succeeds. It binds SAtom to a SegmentAtom spanning from exp to the end of the
        /// list, so a SeqMarker form with no arguments still matches, with an empty segment.
        /// </summary>
        public Flowable BindSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(TyperSymbols.SAtom, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Reports TRUE when NewType's head matches either alternative in InterleaveAlternatives,
        /// and FALSE otherwise. Only emptiness of the stream is tested, not the frames it holds.
        /// </summary>
        public Flowable CheckSatisfiable(Environment env, Globals globals)
        {
            Sexp newType = env.lookupVariable(TyperSymbols.NewType).getHead();
            Flowable match = null;
            Frame emptyFrame = PairFrame.nil;
            if (((match = this.InterleaveAlternatives(newType, emptyFrame, env, globals)) != KStream.theEmptyStream))
            {
                return Globals.TRUE;
            }
            else
            {
                return Globals.FALSE;
            }

        }
        
        /// <summary>
        /// Merges the solutions from ParseEmptyArgs with those of a deferred promise. The promise
        /// receives the original frame, so the second alternative starts from the same bindings as
        /// the first.
        /// </summary>
        public Flowable InterleaveAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            Flowable firstMatches = null;
            firstMatches = this.ParseEmptyArgs(exp, cframe, env, globals);
            return firstMatches.interleave(new GenericPromise(this, 25, new object[] {exp, startFrame, env, globals}));
        }
        
        public Flowable ParseOptionalBody(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return this.ParseEmptyList(exp, cframe, env, globals);
        }
        
        public Flowable ParseEmptyList(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Matches a TyperSymbols.ObjectMarker form that has no arguments. Any argument at all
            // makes ParseEmptyBody fail.
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.ObjectMarker)))) != null))
            {
                return this.ParseEmptyBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable ParseEmptyBody(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // An empty argument list leaves the frame unchanged and counts as one solution.
            if ((exp == Compound.nil))
            {
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable ParseEmptyArgs(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Matches a TyperSymbols.VariantMarker form with no arguments, using the same
            // empty-list test as ParseEmptyList.
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.VariantMarker)))) != null))
            {
                return this.ParseNoArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable ParseNoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp == Compound.nil))
            {
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// A symbolic argument throws, because it cannot be treated as a constant. Globals.FALSE,
        /// tested by reference, triggers a chain that starts from IsType and passes through two
        /// conditional steps and a final continuation. Any other constant is returned as it is.
        /// </summary>
        public Flowable ReduceConditionToConstant(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
            {
                throw new UnknownErrorException("Condition not reducible to constant");
            }

            if ((arg == Globals.FALSE))
            {
                return env.lookupVariable(TyperSymbols.IsType).flatmap(new ifinternalfunction(1088, 1087, this, env, globals)).flatmap(new ifinternalfunction(1090, 1089, this, env, globals)).flatmap(new GenericInternalFunction(this, 23, new object[] {env, globals}));
            }
            else
            {
                return arg;
            }

        }
        
        /// <summary>
        /// Behaves like ReduceConditionToConstant except on FALSE: both branches return the
        /// argument itself, so a non-symbolic value passes through unchanged.
        /// </summary>
        public Flowable ReduceConditionValue(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
            {
                throw new UnknownErrorException("Condition not reducible to constant");
            }

            if ((arg == Globals.FALSE))
            {
                return Globals.FALSE;
            }
            else
            {
                return arg;
            }

        }
        
        /// <summary>
        /// Same list walk as EvaluateSequenceFlow, but each head is matched with BindPairArguments
        /// and a different continuation receives the tail.
        /// </summary>
        public Flowable EvaluateConjuncts(Compound exp, Environment env, Globals globals)
        {
            Frame emptyFrame = PairFrame.nil;
            if ((exp != Compound.nil))
            {
                return this.BindPairArguments(exp.car, emptyFrame, env, globals).flatmap(new GenericInternalFunction(this, 21, new object[] {exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Binds DAtom to the single element of a one-element list. Empty or longer lists yield no
        /// solutions.
        /// </summary>
        public Flowable BindSingleArgument2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Same head check as ParseLetForm on TyperSymbols.EPair, delegating to BindPairFrame.
        /// </summary>
        public Flowable BindPairArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.EPair)))) != null))
            {
                return this.BindPairFrame(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable BindPairFrame(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Exactly two arguments. For (a b) it binds VAtom to a and TAtom to b; any other count
            // fails.
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Replaces NewVarDecls, through setVariable rather than a new definition, with
        /// AppendSegment applied to two arguments. The first is a Segment holding one EPair form
        /// built from VAtom and TAtom; the second is the old NewVarDecls, which is read before the
        /// assignment. It then returns DAtom's value.
        /// </summary>
        public Flowable DefineComposedRule(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.NewVarDecls, env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.VAtom).crossCons(env.lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.NewVarDecls).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.DAtom);
        }
        
        /// <summary>
        /// List walk whose head is matched by MatchPairForm, with each resulting frame passed to a
        /// continuation that holds the tail.
        /// </summary>
        public Flowable EvaluateDisjuncts(Compound exp, Environment env, Globals globals)
        {
            Frame emptyFrame = PairFrame.nil;
            if ((exp != Compound.nil))
            {
                return this.MatchPairForm(exp.car, emptyFrame, env, globals).flatmap(new GenericInternalFunction(this, 19, new object[] {exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        /// <summary>
        /// Accepts a one-element list and evaluates that element as a segment value; any other
        /// length yields no solutions.
        /// </summary>
        public Flowable EvaluateSingleDisjunct(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
            {
                return this.EvaluateSegmentValue(exp.car, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable EvaluateSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Only a SegmentAtom is unpacked, into the list its segmentValue returns; any other
            // s-expression fails with the empty stream.
            if ((exp is SegmentAtom))
            {
                return this.EvaluateSegmentCompound(((SegmentAtom)(exp)).segmentValue(), cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }

        }
        
        public Flowable EvaluateSegmentCompound(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The segment's list is passed to EvaluateInterleaved in both list positions.
            return this.EvaluateInterleaved(exp, exp, cframe, env, globals);
        }
    }
}
