/*
 * Builds a pattern-matching type constructor and fills an environment with the entries it needs.
 * Install and the constructor bind one instance under two symbols. execbody then runs in a fixed
 * order: DefineRules computes EmbeddedComments from a Segment nesting chosen by ExpandForm,
 * DefineSymbols binds placeholder lists and label streams, Myself is applied to Self's value, and
 * the ToType and Trans closures are bound last. Matching runs match, then MatchFunctor and
 * RequireEmptyTail, then resumes through call label 0 into BindArgument. Each matcher reports
 * failure with KStream.theEmptyStream and success with a frame.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
    /// <summary>
    /// Matches a form whose functor passes the DefaultToken check and that carries exactly one
    /// argument, which it binds to Expression.
    /// </summary>
    [System.Serializable]
    public class DefineForm : TypeConstructor
    {
        /// <summary>
        /// Builds an instance, whose constructor binds it under VjSwitchLabel, and also binds it
        /// under functor. The Flowable from defineVariable is returned without forceAllSolutions,
        /// unlike the definitions in execbody, so forcing it is left to the caller.
        /// </summary>
        public static Flowable Install(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new DefineForm(env, globals));
        }
        /// <summary>
        /// Order matters here: DefineSymbols must run before Myself is looked up, because
        /// DefineSymbols is where Myself is bound to label stream 2. ToType and Trans are bound
        /// only after every other entry exists.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            // DefineRules forces its first two definitions itself and returns the third, so
            // forcing here completes the GetEmbeddedComments binding.
            this.DefineRules(env, globals).forceAllSolutions();
            // Forcing the returned Flowable completes the Clone binding; TSelf, Myself and MyType
            // were already forced inside DefineSymbols.
            this.DefineSymbols(env, globals).forceAllSolutions();
            // Calls Myself, just bound to label stream 2, with an argument list made by consing
            // Self's value onto nil. Its solutions are forced and the result is dropped.
            env.lookupVariable(TranslatorSymbols.Myself).apply(
                env.lookupVariable(TranslatorSymbols.Self).crossCons(
                    Compound.nil
                ),
                null,
                globals
            ).forceAllSolutions();
            // Pattern closures 0 and 1 share this env and globals, so they see every entry defined
            // above.
            env.defineVariable(TranslatorSymbols.ToType, new PatternClosure(0, env, globals));
            env.defineVariable(TranslatorSymbols.Trans, new PatternClosure(1, env, globals));
        }
        /// <summary>
        /// Binds TSelf and MyType to the empty list, and Myself and Clone to label streams 2 and 3
        /// over this env and globals. The first three definitions are forced here; the Clone
        /// definition is returned for the caller to force.
        /// </summary>
        public Flowable DefineSymbols(Environment env, Globals globals)
        {
            env.defineVariable(
                TranslatorSymbols.TSelf,
                Compound.nil
            ).forceAllSolutions();
            env.defineVariable(
                TranslatorSymbols.Myself,
                new LabelStream(2, env, globals)
            ).forceAllSolutions();
            env.defineVariable(
                TranslatorSymbols.MyType,
                Compound.nil
            ).forceAllSolutions();
            return env.defineVariable(
                TranslatorSymbols.Clone,
                new LabelStream(3, env, globals)
            );
        }
        /// <summary>
        /// Binds EmbeddedComments to the result of applying the EmbeddedCommentsToken value to the
        /// ExpandForm output. It then binds SetEmbeddedComments and GetEmbeddedComments to label
        /// streams 0 and 1. Only the last definition is left for the caller to force.
        /// </summary>
        public Flowable DefineRules(Environment env, Globals globals)
        {
            // ExpandForm's Flowable goes through crossAppend with nil to form the argument list
            // for the EmbeddedCommentsToken function. The call's solutions are forced, so the
            // whole expansion runs here.
            env.defineVariable(
                TranslatorSymbols.EmbeddedComments,
                env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(
                    this.ExpandForm(env, globals).crossAppend(
                        Compound.nil
                    ),
                    null,
                    globals
                )
            ).forceAllSolutions();
            // Label stream 0 is the setter; both label streams are built over the same env and
            // globals as the rest of the definitions.
            env.defineVariable(
                TranslatorSymbols.SetEmbeddedComments,
                new LabelStream(0, env, globals)
            ).forceAllSolutions();
            return env.defineVariable(
                TranslatorSymbols.GetEmbeddedComments,
                new LabelStream(1, env, globals)
            );
        }
        /// <summary>
        /// Picks a Segment nesting shape by testing one keyword head against eleven tokens in a
        /// fixed order, While first and MethodDecl last; the first matcher not returning
        /// theEmptyStream wins. Inner Segment() calls per match: two for While, Finally, For and
        /// Switch; three for Catch, If and Do; one for Try, ClassDecl and MethodDecl. Case and the
        /// no-match case apply Segment straight to nil.
        /// </summary>
        public Flowable ExpandForm(Environment env, Globals globals)
        {
            // The value tested is the head of CaseToken, not an argument, so the branch taken
            // depends only on that symbol.
            Sexp head = TranslatorSymbols.CaseToken.getHead();
            Flowable result;
            Frame frame = PairFrame.nil;
            // Every matcher starts from the empty PairFrame, and none adds bindings, so a success
            // returns an empty frame.
            if ((result = MatchKeyword11(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // The frame's head is cast through Compound to Frame and adjoined, and Segment is
                // then looked up in this extended env.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            Compound.nil
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword10(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Try branch: Segment is applied to a list holding a single inner Segment()
                // result.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        Compound.nil
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword9(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Catch branch: three inner Segment() results are consed onto nil in turn, then
                // passed to the outer Segment.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            env.lookupVariable(TranslatorSymbols.Segment).apply(
                                Compound.nil,
                                null,
                                globals
                            ).crossCons(
                                Compound.nil
                            )
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword8(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Finally branch: same two-element shape as the While branch.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            Compound.nil
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword7(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Example: if the head is IfToken, MatchKeyword11 through MatchKeyword8 return
                // theEmptyStream, MatchKeyword7 returns the empty frame, and the result is Segment
                // applied to a list of three Segment() results.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            env.lookupVariable(TranslatorSymbols.Segment).apply(
                                Compound.nil,
                                null,
                                globals
                            ).crossCons(
                                Compound.nil
                            )
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword6(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Do branch: three inner Segment() results, the same shape as Catch and If.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            env.lookupVariable(TranslatorSymbols.Segment).apply(
                                Compound.nil,
                                null,
                                globals
                            ).crossCons(
                                Compound.nil
                            )
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword5(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // For branch: two inner Segment() results.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            Compound.nil
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword4(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Switch branch: two inner Segment() results, like For.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        env.lookupVariable(TranslatorSymbols.Segment).apply(
                            Compound.nil,
                            null,
                            globals
                        ).crossCons(
                            Compound.nil
                        )
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword3(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Case branch: Segment gets nil directly with no inner calls, the same result as
                // the no-match branch.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    Compound.nil,
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword2(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // ClassDecl branch: one inner Segment() result, like Try.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        Compound.nil
                    ),
                    null,
                    globals
                );
            }
            else
                if ((result = MatchKeyword1(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // MethodDecl is tested last, so it is chosen only when all ten earlier tokens fail
                // to match.
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    env.lookupVariable(TranslatorSymbols.Segment).apply(
                        Compound.nil,
                        null,
                        globals
                    ).crossCons(
                        Compound.nil
                    ),
                    null,
                    globals
                );
            }
            else
            {
                // No keyword matched: result is set to the empty frame so the adjoin step has the
                // same form as in the matched branches, then Segment is applied to nil.
                result = PairFrame.nil;
                env = env.adjoin((Frame)(Compound)result.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(
                    Compound.nil,
                    null,
                    globals
                );
            }
        }
        /// <summary>
        /// Succeeds when expr equals MethodDeclToken, either itself or as the inner expression of a
        /// typed expression, and returns cframe with no new bindings; otherwise it returns
        /// theEmptyStream. Each MatchKeyword below applies this same two-way test to its own token.
        /// </summary>
        public Flowable MatchKeyword1(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.MethodDeclToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against ClassDeclToken.
        /// </summary>
        public Flowable MatchKeyword2(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.ClassDeclToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against CaseToken; ExpandForm passes CaseToken's head here.
        /// </summary>
        public Flowable MatchKeyword3(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.CaseToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.CaseToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against SwitchToken.
        /// </summary>
        public Flowable MatchKeyword4(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.SwitchToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.SwitchToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against ForToken.
        /// </summary>
        public Flowable MatchKeyword5(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.ForToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.ForToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against DoToken.
        /// </summary>
        public Flowable MatchKeyword6(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.DoToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.DoToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against IfToken.
        /// </summary>
        public Flowable MatchKeyword7(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.IfToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.IfToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against FinallyToken.
        /// </summary>
        public Flowable MatchKeyword8(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.FinallyToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.FinallyToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against CatchToken.
        /// </summary>
        public Flowable MatchKeyword9(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.CatchToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.CatchToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against TryToken.
        /// </summary>
        public Flowable MatchKeyword10(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.TryToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.TryToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Same test against WhileToken; ExpandForm tries this matcher first.
        /// </summary>
        public Flowable MatchKeyword11(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!(expr.equalp(TranslatorSymbols.WhileToken)) && (!(expr.typedExpressionp()) || !(expr.getExpression().equalp(TranslatorSymbols.WhileToken)))) return KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// An empty exp fails at once. Otherwise the functor in car goes to MatchFunctor. Each
        /// frame it yields is passed to call with label 0, along with the argument tail, env and
        /// globals saved in state, and BindArgument finishes the match there.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (!(exp == Compound.nil))
            {
                DefineForm receiver = this;
                // Slot order is cdr, env, globals, and call's case 0 reads these indexes, so both
                // places must change together.
                object[] state = new object[3];
                state[0] = exp.cdr;
                state[1] = env;
                state[2] = globals;
                return this.MatchFunctor(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(receiver, 0, state));
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts exactly one argument: exp must be non-empty with an empty cdr. Example: tail (x)
        /// binds Expression to x; tail () or (x y) yields theEmptyStream.
        /// </summary>
        public Flowable BindArgument(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
            {
                // The car is cast to Flowable for the binding, and the frame from addBinding is
                // returned as the match result.
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.Expression, (Flowable)(exp.car)));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes only when WfeHelper.wfeFunctorCheckExpression returns non-null for DefaultToken.
        /// That result replaces exp and is treated as a Compound whose cdr must then be empty.
        /// </summary>
        public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.DefaultToken)))
            {
                return this.RequireEmptyTail(((Compound)exp).cdr, cframe, env, globals);
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Adds no bindings: the empty list yields cframe unchanged, and anything else yields
        /// theEmptyStream.
        /// </summary>
        public Flowable RequireEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Continuation for the GenericInternalFunction built in match. For label 0, arg is the
        /// frame MatchFunctor produced and state is unpacked as cdr, env, globals. Any other label
        /// leaves ret as null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable ret = null;
            switch (label)
            {
                case 0:
                    ret = this.BindArgument((Compound)(state[0]), (Frame)arg, (Environment)(state[1]), (Globals)(state[2]));
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Passes CaseToken to TypeConstructor, stores env and globals, and sets type to
        /// VjSwitchLabel. It then binds this instance under VjSwitchLabel in the given environment,
        /// so every construction, Install included, makes that binding.
        /// </summary>
        public DefineForm(Environment environment, Globals globalValues) : base(TranslatorSymbols.CaseToken)
        {
            env = environment;
            globals = globalValues;
            type = TranslatorSymbols.VjSwitchLabel;
            // This definition is not forced here, unlike those in execbody.
            environment.defineVariable(TranslatorSymbols.VjSwitchLabel, this);
        }
    }
}
