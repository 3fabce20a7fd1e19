namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
    #region Cloned Functions and Closures

    /// <summary>
    /// Rule closure whose behaviour is chosen by the id given at construction. Ids 0 to 3 each pick
    /// one branch in apply; any other id matches no branch, so bindings stays null and apply
    /// returns null instead of taking the fallback path.
    /// </summary>
    [System.Serializable]
    public class RuleClosure3 :
        Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        private int closureid = 0;

        public RuleClosure3(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;

        /// <summary>
        ///     Applies the closure selected by its id to the given arguments.
        /// </summary>
        /// <param name="args">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="exp">
        ///     Expression returned when no closure branch matches
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = null;

            // Each case first tries to bind the arguments into a frame. Only a non-empty result
            // runs the rule body in the environment extended with that frame. An empty stream is
            // handled after the switch.
            switch (closureid) {
                case 3:
                    // Case 3 succeeds only for a single argument equal to the CSharp symbol,
                    // either bare or wrapped as a typed expression.
                    bindings = MatchUnary(args, env, globals);
                    if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = ExpandRuleBody(
                            env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)
                                bindings.getHead()), globals);
                    }
                    break;
                case 2:
                    // Case 2 accepts only an empty argument list. It binds nothing, so the body
                    // sees only the enclosing environment. Any argument makes the rule fail
                    // through the shared fallback.
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                        // The nil frame stands for a successful match with no bindings. The
                        // getHead call below is what adjoin consumes, as in the other branches.
                        bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = SucceedWithFalse(
                            env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)
                                bindings.getHead()), globals);
                    } else {
                        // Marking failure with the empty stream sends control to the fallback
                        // below. A null value here would skip the fallback and return null.
                        bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    // Case 1 needs exactly one argument of type Scope. That argument is bound to
                    // Sco before the body computes the operand types.
                    bindings = BindTypedArgument(args, env, globals);
                    if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = DefineRuleVariables(
                            env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)
                                bindings.getHead()), globals);
                    }
                    break;
                case 0:
                    // Case 0 needs exactly four arguments, bound in order to Sco, Oper, OpType and
                    // AddType.
                    bindings = BindFourArgs(args, env, globals);
                    if (bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = ChainInternalFunctions(
                            env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)
                                bindings.getHead()), globals);
                    }
                    break;
            }

            // The fallback runs only when a branch reported failure with the empty stream. A call
            // with the CallXOperator symbol as fallback yields the empty stream, so the caller
            // sees "no solution". Any other symbol is returned unchanged as the default result. A
            // non-symbol fallback is outside the rule language and throws.
            if (bindings == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // This is a reference comparison against the shared symbol instance, not
                // structural equality.
                if ((object)exp == (object)KnownSymbols.CallXOperator) {
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                    result = exp;
                } else {
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }

            return result;
        }

        /// <summary>
        ///     IF Method for this function.
        /// </summary>
        /// <param name="label">
        ///     Label of where to resume evaluating
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;

            // The labels pair up with the ifinternalfunction instances built in
            // ChainInternalFunctions. There, 644 and 643 are one pair and 646 and 645 the other.
            // An unknown label returns null.
            switch (label) {
                // Labels 643 and 645 both yield TRUE.
                case 645:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 646:
                    // Label 646 applies the Joint matcher over OpType to a one-element list
                    // holding AddType.
                    result = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint,
                            env.lookupVariable(KnownSymbols.OpType))
                        .apply(env.lookupVariable(KnownSymbols.AddType).crossCons(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser
                                    .sexpressions.compounds.Compound.nil), null,
                            globals);
                    break;
                case 643:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                // Label 644 yields FALSE.
                case 644:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
            }

            return result;
        }

        /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnary(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // This binder only checks a single fixed argument; it never adds a binding.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe =
                Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

            // Verify the argument list length
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
                exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // Succeeds when the argument equals CSharp directly. It also succeeds when the
                // argument is a typed expression whose inner expression equals CSharp. Anything
                // else fails.
                if (!exp.car.equalp(KnownSymbols.CSharp) && (!exp.car.typedExpressionp() ||
                                                      !exp.car.getExpression()
                                                          .equalp(KnownSymbols.CSharp))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }

                // On success the frame stays nil, because this pattern binds no variables.
                return cframe;
            } else {
                // Wrong number of arguments. Failure branch for this closure
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        } /// <summary>
        ///     CONTINUATION Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRuleBody(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
            env.lookupVariable(KnownSymbols.PercentStar).apply(
                env.lookupVariable(KnownSymbols.ForceType).apply(
                        env.lookupVariable(KnownSymbols.DollarDouble).apply(
                                (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)
                                Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null,
                                globals)
                            .crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok
                                    .Runtime.parser.sexpressions.compounds.Compound.nil)), null,
                        globals)
                    .crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(
                            env.lookupVariable(KnownSymbols.DollarDouble).apply(
                                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)
                                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,
                                    null, globals)
                                .crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(
                                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok
                                        .Runtime.parser.sexpressions.compounds.Compound.nil)), null,
                            globals)
                        .crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime
                                .parser.sexpressions.compounds.Compound.nil)), null, globals);/// <summary>
        ///     CONTINUATION Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SucceedWithFalse(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
            env.lookupVariable(KnownSymbols.TypeArithmeticExpQuestion).apply(
                env.lookupVariable(KnownSymbols.LeftSide).crossCons(
                    env.lookupVariable(KnownSymbols.RightSide).crossCons(
                        ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.evaluator
                            .Globals.FALSE).crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime
                                .parser.sexpressions.compounds.Compound.nil))), null, globals);/// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Binds the sole argument to Sco, but only when isType reports it as a Scope.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe =
                Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

            // Verify the argument list length
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
                exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // A type mismatch fails the whole rule, not just this binding.
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env,
                    globals)) {
                    cframe = cframe.addBinding(
                        new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco,
                            exp.car));
                } else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }

                // Bind each formal parameter with its argument
                return cframe;
            } else {
                // Wrong number of arguments. Failure branch for this closure
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        } /// <summary>
        ///     CONTINUATION Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuleVariables(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op1Type,
                env.lookupVariable(KnownSymbols.TotypeStar).apply(
                    env.lookupVariable(KnownSymbols.LeftSide).crossCons(
                        env.lookupVariable(KnownSymbols.Sco).crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok
                                .Runtime.parser.sexpressions.compounds.Compound.nil)), null,
                    globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp1Type,
                ResolveTarget(env, globals))).forceAllSolutions();

            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op2Type,
                env.lookupVariable(KnownSymbols.TotypeStar).apply(
                    env.lookupVariable(KnownSymbols.RightSide).crossCons(
                        env.lookupVariable(KnownSymbols.Sco).crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok
                                .Runtime.parser.sexpressions.compounds.Compound.nil)), null,
                    globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp2Type,
                ResolveHead(env, globals))).forceAllSolutions();

            // MyType is assigned with setVariable rather than defined, so the variable must
            // already exist in a reachable frame. It is read back as this body's result.
            env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonDouble).apply(
                (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime
                    .parser.sexpressions.compounds.Compound.nil, null,
                globals))
                .forceAllSolutions();

            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                .forceAllSolutions();

            // These run after MyType is set. They record the operand types on the left operand
            // with the scope, and then on the right operand the same way.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(
                    env.lookupVariable(KnownSymbols.Sco)
                        .crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(
                            env.lookupVariable(KnownSymbols.Op1Type).crossCons(
                                env.lookupVariable(KnownSymbols.ColonInteger).apply(
                                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)
                                        Zenletia.Kablok
                                            .Runtime.parser.sexpressions.compounds.Compound
                                            .nil, null, globals)
                                    .crossCons(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)
                                        Zenletia.Kablok.Runtime.parser.sexpressions.compounds
                                            .Compound
                                            .nil)))), null, globals)
                .forceAllSolutions();

            // Same update as above, for the right operand and Op2Type.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(
                    env.lookupVariable(KnownSymbols.Sco)
                        .crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(
                            env.lookupVariable(KnownSymbols.Op2Type).crossCons(
                                env.lookupVariable(KnownSymbols.ColonInteger).apply(
                                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)
                                        Zenletia.Kablok
                                            .Runtime.parser.sexpressions.compounds.Compound
                                            .nil, null, globals)
                                    .crossCons(
                                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)
                                        Zenletia.Kablok.Runtime.parser.sexpressions.compounds
                                            .Compound
                                            .nil)))), null, globals)
                .forceAllSolutions();
            // The result is MyType as last set above. The UpdateOper calls are run only for their
            // effects.
            return env.lookupVariable(KnownSymbols.MyType);
        } /// <summary>
        ///     CONTINUATION Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveHead(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Takes the first solution of Op2Type. So Op2Type must be defined before ResolveHead
            // runs; DefineRuleVariables makes sure of this by ordering.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp1 =
                env.lookupVariable(KnownSymbols.Op2Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retvalue = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame subframe1 =
                Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

            // A value of the form ColonArrow(x, y) resolves to y. Any other value, including a
            // ColonArrow with a different argument count, falls through to BindExpression, which
            // always matches. So the FALSE return below cannot be reached through these two
            // binders.
            if ((retvalue = MatchFunctorTail(exp1, subframe1, env, globals)) !=
                Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)retvalue.getHead());
                // Looks up Y in the environment extended with the match frame, so an outer Y is
                // shadowed.
                return env.lookupVariable(KnownSymbols.YVariable);
            } else if ((retvalue = BindExpression(exp1,
                           Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env,
                           globals)) !=
                       Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)retvalue.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }

            // Reached only if both binders return the empty stream.
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="expr">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Bind each formal parameter with its argument
            cframe = cframe.addBinding(
                new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
            // Always succeeds. This is the catch-all pattern that binds the whole value to Z.
            return cframe;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // wfeFunctorCheckExpression returns null when the value is not headed by ColonArrow.
            // It returns the compound otherwise, whose cdr holds the functor's arguments.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,
                 KnownSymbols.ColonArrow)) != null) {
                return BindPairOfArgs(
                    ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr,
                    cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairOfArgs(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Requires exactly two arguments. For example, with arguments (a b), X is bound to a
            // and Y to b. A list of one or three arguments fails.
            if (exp.Length() == 2) {
                // Bind each formal parameter with its argument
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    KnownSymbols.XVariable, exp.car));
                // Advances to the second element before binding Y.
                exp = exp.cdr;
                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable,
                        exp.car));
                return cframe;
            }

            // Wrong number of arguments. Failure branch for this closure
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } /// <summary>
        ///     CONTINUATION Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTarget(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Mirrors ResolveHead, but reads Op1Type, so it must run after Op1Type is defined.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp1 =
                env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable retvalue = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame subframe1 =
                Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

            // With ColonArrow(x, y) the result is y; any other value resolves to itself through
            // BindTail.
            if ((retvalue = MatchFunctorPair(exp1, subframe1, env, globals)) !=
                Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)retvalue.getHead());
                return env.lookupVariable(KnownSymbols.YVariable);
            } else if ((retvalue = BindTail(exp1,
                           Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env,
                           globals)) !=
                       Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin(
                    (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)retvalue.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }

            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="expr">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Bind each formal parameter with its argument
            cframe = cframe.addBinding(
                new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
            // This catch-all always matches, binding the whole value to Z.
            return cframe;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorPair(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Same functor test as MatchFunctorTail, delegating to BindPairTail for the
            // two-argument check.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,
                 KnownSymbols.ColonArrow)) != null) {
                return BindPairTail(
                    ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr,
                    cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairTail(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Exactly two arguments give X and Y. Any other count fails and lets ResolveTarget use
            // BindTail instead.
            if (exp.Length() == 2) {
                // Bind each formal parameter with its argument
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    KnownSymbols.XVariable, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable,
                        exp.car));
                return cframe;
            }

            // Wrong number of arguments. Failure branch for this closure
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="exp">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFourArgs(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe =
                Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

            // Verify the argument list length
            if (exp.Length() == 4) {
                // Binding order follows argument position: scope, operator, operator type, add
                // type.
                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco,
                        exp.car));
                exp = exp.cdr;

                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper,
                        exp.car));
                exp = exp.cdr;

                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType,
                        exp.car));
                exp = exp.cdr;

                cframe = cframe.addBinding(
                    new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType,
                        exp.car));

                // Bind each formal parameter with its argument
                return cframe;
            } else {
                // Wrong number of arguments. Failure branch for this closure
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        } /// <summary>
        ///     ELSE Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ChainInternalFunctions(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
            CheckHeadType(env,
                    globals)
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(644, 643, this, env,
                    globals))
                .flatmap(
                    new Zenletia.Kablok.Runtime.utils.ifinternalfunction(646, 645, this, env,
                        globals));/// <summary>
        ///     IF Method for this function.
        /// </summary>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckHeadType(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only the first solution of Oper is tested.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp =
                env.lookupVariable(KnownSymbols.Oper).getHead();

            // Oper counts as a match only when it is a TLiteral. The frame returned by RequireType
            // is thrown away, because only success matters here.
            if (RequireType(exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env,
                    globals) !=
                Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            }
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        } /// <summary>
        ///     Unification Method for this function that unifies each argument
        ///     to the formal parameters of the closure.
        /// </summary>
        /// <param name="expr">
        ///     List of arguments being given to the closure.
        /// </param>
        /// <param name="cframe">
        ///     Previously accumulated bindings for this unification
        /// </param>
        /// <param name="env">
        ///     Environment in which the closure is being computed.
        /// </param>
        /// <param name="globals">
        ///     System's global instance
        /// </param>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireType(
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // A non-TLiteral value yields the empty stream. Otherwise the incoming frame is
            // returned unchanged.
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral, expr, env,
                globals)) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }

            return cframe;
        }
    } // Closure class

    #endregion
}
