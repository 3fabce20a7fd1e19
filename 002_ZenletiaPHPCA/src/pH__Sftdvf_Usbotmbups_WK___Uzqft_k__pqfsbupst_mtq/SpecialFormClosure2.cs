/*
 * Implements a closure with several clauses, where the id given to the constructor picks one
 * clause. apply matches the argument list against that clause's pattern, adjoins the matched
 * bindings to the environment and returns the clause body's Flowable. Bodies branch on runtime
 * results through continuations: ifinternalfunction objects carry pairs of labels that ifmethod
 * handles, and GenericInternalFunction objects carry a label and an [env, globals] array back into
 * call. Clause bodies share state only through variables defined in and looked up from env, so the
 * order of their steps matters. When a pattern fails, apply returns the empty stream, returns a
 * symbol or throws, depending on the exp it was given.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    [System.Serializable]
    public class SpecialFormClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Runs one branch of a conditional continuation. The label pairs given to
        /// ifinternalfunction in BuildBranchStream, EvaluateTypeCheck and case 767 are the cases
        /// below, and an unknown label yields null. Every case reads its inputs (LeftSide,
        /// RightSide, LeftType, OpType, AddType) from env, so the calling clause must have bound or
        /// defined them first.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult = null;
            switch (label)
            {
                // Chosen through the (768, 767) pair in BuildBranchStream. It compares LeftType
                // with DollarInteger applied to no arguments and chains a further (766, 765)
                // choice on that result, so a second type test is nested under one outcome of the
                // string test.
                case 767:
                    {
                        returnResult = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.LeftType).crossCons(env.lookupVariable(KnownSymbols.DollarInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(766, 765, this, env, globals));
                        break;
                    }
                case 768:
                    {
                        // The other outcome of the same string test, which queues a warning before
                        // building its result.
                        returnResult = AssertEqualityRule(env, globals);
                    }
                    break;
                case 765:
                    {
                        // Builds Arrow applied to DollarAssign(LeftSide, DollarBitXor(LeftSide,
                        // RightSide)). Here the operands go in as bound, not wrapped by Arrow as
                        // in case 766 and AssertEqualityRule.
                        returnResult = env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.DollarAssign).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.DollarBitXor).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                        break;
                    }
                case 766:
                    {
                        // Builds PercentBitXorAssign(Arrow(LeftSide), ForceType(DollarInteger(),
                        // RightSide)). Only the right operand passes through ForceType, with the
                        // DollarInteger() result as its first argument.
                        returnResult = env.lookupVariable(KnownSymbols.PercentBitXorAssign).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                        break;
                    }
                case 763:
                    {
                        // One outcome of the (764, 763) pair in EvaluateTypeCheck ends with the
                        // TRUE constant and does no further work.
                        returnResult = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                        break;
                    }
                case 764:
                    {
                        // The other outcome applies the Joint operation taken from OpType to a
                        // one-element list holding AddType. This is the only place in the class
                        // that reads the clause-0 bindings OpType and AddType.
                        returnResult = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                        break;
                    }
                // Cases 761 and 762 form the first pair chained in EvaluateTypeCheck. They map the
                // TestTypeMembership outcome onto the TRUE and FALSE constants, which the (764,
                // 763) pair then branches on.
                case 761:
                    {
                        returnResult = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                        break;
                    }
                case 762:
                    {
                        returnResult = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                        break;
                    }
            }
            return returnResult;
        }
        /// <summary>
        /// Pattern for clause 3. It succeeds only for a list of exactly one element: (x) gives a
        /// frame binding Tl to x. nil or a longer list such as (x y) gives the empty stream, which
        /// apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // nil is tested first, so exp.cdr is read only on a non-empty list.
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.cdr)) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Tl, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of clause 3. It defines LeftType and RightType as GetType of LeftSide and
        /// RightSide, then tests LeftType against DollarString(). If that yields FALSE, label 1
        /// (ReduceCondition) tests RightType the same way, so the outcome is true when either side
        /// matches. The (768, 767) pair then picks between AssertEqualityRule and the integer
        /// check. Both definitions must precede the test, because ReduceCondition and ifmethod look
        /// them up.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildBranchStream(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.LeftType, env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.RightType, env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
            
            // The state array holds env then globals. call casts state[0] and state[1] back in
            // that order, so the order must not change.
            return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.LeftType).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { env, globals })).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(768, 767, this, env, globals));
        }
        /// <summary>
        /// Continuation for label 1, given the LeftType string test result. A symbolic value cannot
        /// be decided and raises UnknownErrorException. FALSE starts the RightType test,
        /// flat-mapped through label 0, and any other value passes on unchanged. For example, a
        /// left type other than DollarString() gives FALSE here, so the final outcome is whatever
        /// the RightType test yields.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (arg.symbolicP())
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            // Only a value equal to Globals.FALSE under == starts the second test; every other
            // non-symbolic value counts as decided.
            if((arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
            {
                return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.RightType).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { env, globals }));
            }
            else
                return arg;
        }
        
        /// <summary>
        /// Continuation for label 0, applied to the RightType test result. A symbolic value throws
        /// as in ReduceCondition; otherwise the value is returned, FALSE included, and becomes the
        /// final outcome of the string test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionConstant(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (arg.symbolicP())
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if((arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            else
                return arg;
        }
        /// <summary>
        /// Reached through case 768. It first applies AddPreStats, taken from StatementsControl, to
        /// a PrintWarning call built from LogmMemberNotSup, the BitwiseOnStringMessage token and
        /// the CaretOp token. It then returns PercentAssign(Arrow(LeftSide),
        /// PercentBitXor(Arrow(LeftSide), Arrow(RightSide))), with both operands wrapped by Arrow.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AssertEqualityRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The value of this call is discarded, and forceAllSolutions runs it fully before the
            // returned expression is built.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(env.lookupVariable(KnownSymbols.PrintWarning).apply(env.lookupVariable(KnownSymbols.LogmMemberNotSup).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(OperatorTokens.BitwiseOnStringMessage)).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(OperatorTokens.CaretOp)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.PercentAssign).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.PercentBitXor).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        
        /// <summary>
        /// Body of clause 2, which apply enters only for an empty argument list. It returns
        /// DollarInteger applied to no arguments, the same call that cases 766 and 767 make.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.DollarInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// Pattern for clause 1. Like BindSingleOperand it needs exactly one argument, and that
        /// argument must also satisfy AMHelper.isType with Scope in the current env; it is then
        /// bound to Sco. A single non-Scope element, or a list of any other length, gives the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.cdr)) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope,(exp.car), env, globals))
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of clause 1. Its steps run in order because each reads what earlier ones defined.
        /// Op1Type and Op2Type are TotypeStar of LeftSide and RightSide under Sco. TmpOp1Type and
        /// TmpOp2Type come from SelectAlternateBranch and SelectBranchFrame, which read the heads
        /// of Op1Type and Op2Type, so each must follow its own type's definition. The result is
        /// whatever MyType holds after the Joint and UpdateOper calls.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRuleBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, SelectAlternateBranch(env, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, SelectBranchFrame(env, globals))).forceAllSolutions();
            // ColonInteger() is called anew for MyType and again inside each UpdateOper call
            // below, rather than reusing MyType.
            env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
            // Deref is taken from MyType and applied to no arguments; its result is the single
            // argument to the Joint operation taken from Op1Type.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.Op1Type)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Deref, env.lookupVariable(KnownSymbols.MyType)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            // Each UpdateOper call gets four arguments: Sco, the operand, the type computed for it
            // above and a ColonInteger() result. The left side is updated before the right.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.MyType);
        }
        /// <summary>
        /// Derives TmpOp2Type from the head of Op2Type. If that value is a ColonArrow form with
        /// exactly two operands, such as (ColonArrow a b), the result is the second operand b.
        /// Otherwise BindFalseBranch binds ZVariable to the whole value, which is returned as is,
        /// so int stays int. The adjoined environment is held only in the local env parameter.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SelectBranchFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Op2Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            /* conditional extend */
            if ((cframe=MatchFunctorExpression(expr, cframe1, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead())));
                // YVariable was bound to the second operand by BindPairOperands.
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            /* conditional extend */
            else if ((cframe=BindFalseBranch(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead())));
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else      
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Fallback pattern with no condition: it binds ZVariable to expr in the given frame and
        /// returns the frame. SelectBranchFrame calls it with PairFrame.nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFalseBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(expr))));
            return cframe;
        }
        
        /// <summary>
        /// Matches when WfeHelper.wfeFunctorCheckExpression returns non-null for exp with the
        /// ColonArrow functor. The returned value is treated as a Compound, and its cdr, the
        /// operand list, goes to BindPairOperands. A null return yields the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            /* Matcher */
            if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.ColonArrow)) != null)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable cfargs = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr;
                return BindPairOperands(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(cfargs)), cframe, env, globals);
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Accepts exactly two operands: for (a b) it binds XVariable to a and YVariable to b. A
        /// list of length 1 or 3 gives the empty stream, so (ColonArrow a) or (ColonArrow a b c)
        /// falls through to the ZVariable fallback in the caller.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    
        /* function SelectAlternateBranch */
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SelectAlternateBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Reads the head of Op1Type, so BuildRuleBindings must define Op1Type first. It
            // follows the same rule as SelectBranchFrame, so (ColonArrow a b) gives b and any
            // other value is returned unchanged. It uses its own helper copies, so changing one
            // pair of helpers leaves the other selection as it was.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            /* conditional extend */
            if ((cframe=MatchAlternateFunctor(expr, cframe1, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead())));
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            /* conditional extend */
            else if ((cframe=BindAlternateFalse(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead())));
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else      
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            
        }
    
        /* function BindAlternateFalse */
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternateFalse(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Binds ZVariable to the whole expression; this is the result whenever the ColonArrow
            // pattern does not match.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(expr))));
            return cframe;
        }
    
        /* function MatchAlternateFunctor */
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternateFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            
            /* Matcher */
            if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.ColonArrow)) != null)
            {
                // The matched form's cdr holds the operands that go on to the two-operand length
                // check.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable cfargs = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr;
                return BindAlternateOperands(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(cfargs)), cframe, env, globals);
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /* function BindAlternateOperands */
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternateOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Exactly two operands are required, as in BindPairOperands; XVariable gets the first
            // and YVariable the second.
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp.cdr));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Pattern for clause 0. A list of exactly four elements (s o t a) binds Sco to s, Oper to
        /// o, OpType to t and AddType to a, in that order; any other length gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFourPartForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp.Length() == 4))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound )(exp.cdr));
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound )(exp.cdr));
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound )(exp.cdr));
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp.car))));
                exp = ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound )(exp.cdr));
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of clause 0. TestTypeMembership gives TRUE or FALSE depending on whether Oper's
        /// head is a TLiteral. The (762, 761) pair maps that onto the FALSE or TRUE constant, and
        /// the (764, 763) pair then either returns TRUE or applies OpType's Joint to AddType.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypeCheck(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return TestTypeMembership(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(762, 761, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(764, 763, this, env, globals));
        }
        
        
        /// <summary>
        /// Turns the MatchTypeMember result into a constant: a frame gives TRUE and the empty
        /// stream gives FALSE. No bindings are kept, since MatchTypeMember only checks.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestTypeMembership(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Oper).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe1 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            /* conditional extend */
            if((cframe=MatchTypeMember(expr, cframe1, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            else
            {
                cframe = cframe1;
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        }
        
        /// <summary>
        /// Returns the frame it was given, unchanged, when expr satisfies AMHelper.isType with
        /// TLiteral; otherwise it returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeMember(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral,expr, env, globals))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Entry for the GenericInternalFunction continuations created in this class. Label 1 runs
        /// ReduceCondition and label 0 runs ReduceConditionConstant, each given the stream element
        /// arg plus the env and globals stored at state[0] and state[1]. Any other label returns
        /// null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult = null;
            switch (label)
            {
                case 0:
                    {
                        returnResult = ReduceConditionConstant(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                    }
                break;
                case 1:
                    {
                        returnResult = ReduceCondition(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                    }
                break;
            }
            return returnResult;
        }
    
        /// <summary>
        /// Chooses which clause apply runs; the constructor sets it once.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// env goes to the base ClosureAtom. apply later reads env as an inherited member and
        /// adjoins each match frame to it.
        /// </summary>
        public SpecialFormClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Matches args against the clause chosen by closureid. On success the match frame is
        /// adjoined to env, and the clause body's Flowable is returned. exp is consulted only when
        /// the match fails.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult = null, cframe = null;
                switch (closureid)
                {
                    case 3:
                        /* Matcher */
                        if ((cframe=BindSingleOperand(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        {
                            // BuildBranchStream reads LeftSide and RightSide, which this clause's
                            // pattern does not bind (it binds only Tl), so they must be visible
                            // through env.
                            returnResult = BuildBranchStream(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        break;
                    case 2:
                        /* Matcher */
                        if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                        {
                            cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                            returnResult = ReturnEmptyList(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        else
                            cframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        break;
                    case 1:
                        /* Matcher */
                        if ((cframe=MatchTypedOperand(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        {
                            // The body runs with Sco bound, while LeftSide and RightSide are again
                            // looked up through env.
                            returnResult = BuildRuleBindings(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        break;
                    case 0:
                        /* Matcher */
                        if ((cframe=MatchFourPartForm(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        {
                            returnResult = EvaluateTypeCheck(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(cframe.getHead()))), globals);
                        }
                        break;
                }
            // On a failed match, CallXOperator gives the empty stream, any other SymbolAtom is
            // returned as the result, and anything else raises OutOfTheLanguageException. An id
            // outside 0 to 3 leaves cframe null, skips this block and returns null.
            if (cframe == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // The CallXOperator test comes before the SymbolAtom test, so that value yields
                // the empty stream rather than itself.
                if (exp == KnownSymbols.CallXOperator ) 
                {
                    returnResult =  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                {
                    returnResult = exp;
                }
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return returnResult;
        }


    }
}
