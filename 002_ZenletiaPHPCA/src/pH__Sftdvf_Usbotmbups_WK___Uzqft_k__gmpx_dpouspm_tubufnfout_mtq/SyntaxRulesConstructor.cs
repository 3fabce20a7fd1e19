/*
 * Sets up a syntax-rule type constructor based on SwitchToken that, when its body runs, fills an
 * evaluation environment with rewrite-rule, auxiliary, query and rule closures. Register binds a
 * new instance under a given symbol, and the constructor also binds the instance under VjStatement
 * and records VjStatement as its type. execbody runs setup in a fixed order: rewrite rules (which
 * call ExpandForm), auxiliary rules, one call of the Myself closure, then the remaining closures.
 * ExpandForm tests one expression against eleven keyword matchers in turn and builds a nested
 * Segment result for the first match. match splits a compound into its first element and the rest,
 * binding them under Expression and SwitchStatements.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions;

    /// <summary>
    /// Type constructor keyed on SwitchToken; each instance keeps the environment and globals it
    /// was built with and makes itself the value of VjStatement in that environment.
    /// </summary>
    [Serializable()]
    public class SyntaxRulesConstructor : TypeConstructor
    {
        /// <summary>
        /// Binds functor in env to a fresh constructor and returns the definition's Flowable
        /// unforced, unlike the definitions in the Define methods, which are driven with
        /// forceAllSolutions.
        /// </summary>
        public static Flowable Register(SymbolAtom functor,
                                        Environment env,
                                        Globals globals)
        {
            // Building the instance already binds VjStatement to it, so after this call the same
            // object is reachable under both functor and VjStatement.
            return env.defineVariable(functor,
                                      new SyntaxRulesConstructor(env, globals));
        }
    
        /// <summary>
        /// Populates env in an order the lookups depend on: rewrite rules first, then auxiliary
        /// rules (which bind Myself), then the Myself call, then the query, rule, relational and
        /// apply closures.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            // forceAllSolutions drives every solution of the returned definition stream; this step
            // also runs ExpandForm, so Segment and EmbeddedCommentsToken must already be bound in
            // env when execbody starts.
            DefineRewriteRules(env, globals).forceAllSolutions();
            // Must run before the next line, because this is the call that binds Myself to
            // VariableClosure 2.
            DefineAuxiliaryRules(env, globals).forceAllSolutions();
            // Applies Myself to a one-element argument list, Self's current value consed onto nil,
            // with a null second argument, and forces every result; Self is looked up here, not
            // defined, so env must already bind it.
            env.lookupVariable(TranslatorSymbols.Myself).apply(env.lookupVariable(TranslatorSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // Each closure below is given an integer as its first argument together with the
            // environment and globals it is created with.
            env.defineVariable(TranslatorSymbols.ToType, new QueryFormClosure(0, env, globals));
            // GetCaseType is defined seven times in a row with different closures; which of them a
            // later lookup yields depends on how defineVariable treats a symbol that is already
            // bound.
            env.defineVariable(TranslatorSymbols.GetCaseType, new QueryFormClosure(2, env, globals));
            env.defineVariable(TranslatorSymbols.GetCaseType, new QueryFormClosure(3, env, globals));
            env.defineVariable(TranslatorSymbols.GetCaseType, new RuleClosure4(0, env, globals));
            env.defineVariable(TranslatorSymbols.GetCaseType, new RuleClosure4(1, env, globals));
            env.defineVariable(TranslatorSymbols.GetCaseType, new RuleClosure4(2, env, globals));
            env.defineVariable(TranslatorSymbols.GetCaseType, new RuleClosure4(3, env, globals));
            env.defineVariable(TranslatorSymbols.GetCaseType, new QueryClosure(0, env, globals));
            // GetCasesType, plural, is a separate symbol from GetCaseType above.
            env.defineVariable(TranslatorSymbols.GetCasesType, new QueryClosure(1, env, globals));
            // RemoveBreak is defined twice in a row, first with a query closure and then with a
            // relational closure.
            env.defineVariable(TranslatorSymbols.RemoveBreak, new QueryClosure(4, env, globals));
            env.defineVariable(TranslatorSymbols.RemoveBreak, new RelationalClosure(0, env, globals));
            // BuildIfElseif is defined four times in a row, ending with ApplyRule 0.
            env.defineVariable(TranslatorSymbols.BuildIfElseif, new RelationalClosure(1, env, globals));
            env.defineVariable(TranslatorSymbols.BuildIfElseif, new RelationalClosure(2, env, globals));
            env.defineVariable(TranslatorSymbols.BuildIfElseif, new RelationalClosure(4, env, globals));
            env.defineVariable(TranslatorSymbols.BuildIfElseif, new ApplyRule(0, env, globals));
            // Trans is the last symbol bound; ApplyRule 1 receives the same env object that all
            // the definitions above were made in.
            env.defineVariable(TranslatorSymbols.Trans, new ApplyRule(1, env, globals));
        }
        /// <summary>
        /// Binds TSelf and MyType to the empty compound and Myself to VariableClosure 2, forcing
        /// each one, and returns the definition of Clone unforced so the caller chooses when it
        /// runs; execbody forces it at once.
        /// </summary>
        public Flowable DefineAuxiliaryRules(Environment env,
                                             Globals globals)
        {
            env.defineVariable(TranslatorSymbols.TSelf, Compound.nil).forceAllSolutions();
            // Myself must be bound by the time this method returns, because execbody looks it up
            // and applies it right afterwards.
            env.defineVariable(TranslatorSymbols.Myself, new VariableClosure(2, env, globals)).forceAllSolutions();
            env.defineVariable(TranslatorSymbols.MyType, Compound.nil).forceAllSolutions();
            return env.defineVariable(TranslatorSymbols.Clone, new VariableClosure(3, env, globals));
        }
        /// <summary>
        /// Binds EmbeddedComments to a value computed from ExpandForm's result, then binds its
        /// setter and getter closures (VariableClosure 0 and 1); the getter's definition is
        /// returned unforced for the caller to drive.
        /// </summary>
        public Flowable DefineRewriteRules(Environment env,
                                           Globals globals)
        {
            // ExpandForm's Flowable becomes an argument list through crossAppend with nil and is
            // passed to whatever EmbeddedCommentsToken is bound to, with a null second argument;
            // the Flowable that apply returns is the value bound to EmbeddedComments.
            env.defineVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(ExpandForm(env, globals).crossAppend(Compound.nil), null, globals)).forceAllSolutions();
            env.defineVariable(TranslatorSymbols.SetEmbeddedComments, new VariableClosure(0, env, globals)).forceAllSolutions();
            return env.defineVariable(TranslatorSymbols.GetEmbeddedComments, new VariableClosure(1, env, globals));
        }
        /// <summary>
        /// Tries the keyword matchers in a fixed priority order: While, Try, Catch, Finally, If,
        /// Do, For, Switch, Case, class declaration, method declaration. The first that succeeds
        /// chooses how many Segment(nil) results are listed inside the outer Segment call: While,
        /// Finally, For and Switch give two, Catch, If and Do give three, Try, class and method
        /// declaration give one, and Case or no match return Segment(nil) directly.
        /// </summary>
        public Flowable ExpandForm(Environment env,
                                   Globals globals)
        {
            // The tested expression is the head of SwitchToken, not a parameter, so no caller
            // argument affects which branch is taken.
            var expr = TranslatorSymbols.SwitchToken.getHead();
            // Holds the stream from the latest matcher; any value other than
            // KStream.theEmptyStream counts as a match.
            Flowable bindings;
            Frame frame = PairFrame.nil;
            // Each matcher is handed PairFrame.nil and, on success, returns that same frame, so a
            // match adds no keyword-specific bindings to the environment.
            if ((bindings = MatchKeywordEleven(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // env is a parameter, so the adjoined environment replaces it only inside this
                // call and the caller's env reference is unchanged.
                env = env.adjoin(((Frame)bindings.getHead()));
                // Segment is looked up in the extended env; the two inner Segment(nil) results are
                // consed into a list, and that list is passed to the outer Segment call.
                return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                          .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                   .crossCons(Compound.nil)), null, globals);
            }
            else
            {
                // Try branch: the outer Segment receives a one-element list.
                if ((bindings = MatchKeywordTen(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                {
                    env = env.adjoin(((Frame)bindings.getHead()));
                    return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                              .crossCons(Compound.nil), null, globals);
                }
                else
                {
                    // Catch branch: three Segment(nil) results are consed into the outer argument
                    // list.
                    if ((bindings = MatchKeywordNine(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                    {
                        env = env.adjoin(((Frame)bindings.getHead()));
                        return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                  .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                           .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                                                                    .crossCons(Compound.nil))), null, globals);
                    }
                    else
                    {
                        // Finally branch: two Segment(nil) results, the same shape as the While
                        // branch.
                        if ((bindings = MatchKeywordEight(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                        {
                            env = env.adjoin(((Frame)bindings.getHead()));
                            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                      .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                               .crossCons(Compound.nil)), null, globals);
                        }
                        else
                        {
                            // If branch: three Segment(nil) results, the same shape as Catch.
                            if ((bindings = MatchKeywordSeven(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                            {
                                env = env.adjoin(((Frame)bindings.getHead()));
                                return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                          .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                   .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                                                                            .crossCons(Compound.nil))), null, globals);
                            }
                            else
                            {
                                // Do branch: also three Segment(nil) results.
                                if ((bindings = MatchKeywordSix(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                                {
                                    env = env.adjoin(((Frame)bindings.getHead()));
                                    return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                              .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                       .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                                                                                .crossCons(Compound.nil))), null, globals);
                                }
                                else
                                {
                                    // For branch: two Segment(nil) results.
                                    if ((bindings = MatchKeywordFive(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                                    {
                                        env = env.adjoin(((Frame)bindings.getHead()));
                                        return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                  .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                           .crossCons(Compound.nil)), null, globals);
                                    }
                                    else
                                    {
                                        // Switch branch: two Segment(nil) results; the Switch test
                                        // is reached only after every loop, exception and If
                                        // keyword has failed.
                                        if ((bindings = MatchKeywordFour(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                                        {
                                            env = env.adjoin(((Frame)bindings.getHead()));
                                            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                      .crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                                                               .crossCons(Compound.nil)), null, globals);
                                        }
                                        else
                                        {
                                            // Case branch: Segment is applied to nil directly,
                                            // with no inner list.
                                            if ((bindings = MatchKeywordThree(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                                            {
                                                env = env.adjoin(((Frame)bindings.getHead()));
                                                // Gives the same shape as the no-match fallback, so
                                                // a caller cannot tell a Case match from no match by
                                                // the result's form alone.
                                                return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals);
                                            }
                                            else
                                            {
                                                // Class declaration branch: a one-element list
                                                // inside the outer Segment call.
                                                if ((bindings = MatchKeywordTwo(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                                                {
                                                    env = env.adjoin(((Frame)bindings.getHead()));
                                                    return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                              .crossCons(Compound.nil), null, globals);
                                                }
                                                else
                                                {
                                                    // Method declaration branch, tried last among the
                                                    // keywords: a one-element list, like the class
                                                    // declaration branch.
                                                    if ((bindings = MatchKeywordOne(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
                                                    {
                                                        env = env.adjoin(((Frame)bindings.getHead()));
                                                        return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals)
                                                                                                                  .crossCons(Compound.nil), null, globals);
                                                    }
                                                    else
                                                    {
                                                        // No keyword matched; bindings is reset to
                                                        // PairFrame.nil so that the adjoin step below still
                                                        // has a frame to take the head of.
                                                        bindings = PairFrame.nil;
                                                        // The fallback also adjoins, using the head of
                                                        // PairFrame.nil cast to Frame, so Segment is again
                                                        // looked up in an adjoined environment.
                                                        env = env.adjoin(((Frame)bindings.getHead()));
                                                        return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Succeeds when expr equals MethodDeclToken, or when expr is a typed expression whose
        /// inner expression equals it; on success cframe itself is the result, otherwise the empty
        /// stream.
        /// </summary>
        public Flowable MatchKeywordOne(Sexp expr,
                                        Frame cframe,
                                        Environment env,
                                        Globals globals)
        {
            // The direct equalp test comes first; the typed-expression unwrap is tried only when
            // it fails, and || short-circuiting ensures getExpression is called only after
            // typedExpressionp returned true.
            if (!expr.equalp(TranslatorSymbols.MethodDeclToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken)) return KStream.theEmptyStream;
            }

            // cframe is returned unchanged as the Flowable; a match adds no bindings.
            return cframe;
        }
        /// <summary>
        /// Same two-step test as MatchKeywordOne, against ClassDeclToken.
        /// </summary>
        public Flowable MatchKeywordTwo(Sexp expr,
                                        Frame cframe,
                                        Environment env,
                                        Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.ClassDeclToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against CaseToken.
        /// </summary>
        public Flowable MatchKeywordThree(Sexp expr,
                                          Frame cframe,
                                          Environment env,
                                          Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.CaseToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.CaseToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against SwitchToken, which is also the constructor's base token and the source
        /// of ExpandForm's tested expression.
        /// </summary>
        public Flowable MatchKeywordFour(Sexp expr,
                                         Frame cframe,
                                         Environment env,
                                         Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.SwitchToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.SwitchToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against ForToken.
        /// </summary>
        public Flowable MatchKeywordFive(Sexp expr,
                                         Frame cframe,
                                         Environment env,
                                         Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.ForToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.ForToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against DoToken.
        /// </summary>
        public Flowable MatchKeywordSix(Sexp expr,
                                        Frame cframe,
                                        Environment env,
                                        Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.DoToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.DoToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against IfToken.
        /// </summary>
        public Flowable MatchKeywordSeven(Sexp expr,
                                          Frame cframe,
                                          Environment env,
                                          Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.IfToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.IfToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against FinallyToken.
        /// </summary>
        public Flowable MatchKeywordEight(Sexp expr,
                                          Frame cframe,
                                          Environment env,
                                          Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.FinallyToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.FinallyToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against CatchToken.
        /// </summary>
        public Flowable MatchKeywordNine(Sexp expr,
                                         Frame cframe,
                                         Environment env,
                                         Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.CatchToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.CatchToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against TryToken.
        /// </summary>
        public Flowable MatchKeywordTen(Sexp expr,
                                        Frame cframe,
                                        Environment env,
                                        Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.TryToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.TryToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Same test against WhileToken; ExpandForm tries this matcher first, so a While match
        /// takes priority over every other keyword.
        /// </summary>
        public Flowable MatchKeywordEleven(Sexp expr,
                                           Frame cframe,
                                           Environment env,
                                           Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.WhileToken))
            {
                if (!expr.typedExpressionp() ||
                    !expr.getExpression().equalp(TranslatorSymbols.WhileToken)) return KStream.theEmptyStream;
            }

            return cframe;
        }
        /// <summary>
        /// Matches a call form: an empty compound fails with the empty stream; otherwise Expression
        /// is bound to the first element and the rest goes to BindSegment. For (a b c), Expression
        /// is a and SwitchStatements wraps (b c); for (a), the segment wraps nil.
        /// </summary>
        public override Flowable match(Compound exp,
                                       Environment env,
                                       Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Only nil is rejected; a one-element compound is accepted with an empty rest.
            if (exp != Compound.nil)
            {
                // addBinding's result is assigned back to frame, so this binding is carried into
                // the frame handed to BindSegment.
                frame = frame.addBinding(new Binding(TranslatorSymbols.Expression,
                                                     exp.car));
                // From here exp is the tail, which is passed to BindSegment twice, as exp and as
                // iseg.
                exp = exp.cdr;
            }
            else return KStream.theEmptyStream;
            return BindSegment(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Binds SwitchStatements to a SegmentAtom built from exp and nil. The assignment to the
        /// parameter cframe has no effect outside this call; the assignment's value, the extended
        /// frame, is what is returned as the match result.
        /// </summary>
        public Flowable BindSegment(Compound exp,
                                    Compound iseg,
                                    Frame cframe,
                                    Environment env,
                                    Globals globals) => cframe = cframe.addBinding(new Binding(TranslatorSymbols.SwitchStatements,
                                                                                               new SegmentAtom(exp,
                                                                                                               Compound.nil)));
        /// <summary>
        /// Passes SwitchToken to the base constructor, keeps e and g for the closures that execbody
        /// creates, sets the type to VjStatement and binds VjStatement to this instance in e.
        /// </summary>
        public SyntaxRulesConstructor(Environment e,
                                      Globals g) : 
                base(TranslatorSymbols.SwitchToken)
        {
            env = e;
            globals = g;
            type = TranslatorSymbols.VjStatement;
            // The binding is made during construction, so every instance, including one created by
            // Register, is set as the value of VjStatement in the environment it was built with.
            e.defineVariable(TranslatorSymbols.VjStatement, this);
        }
    }
}
