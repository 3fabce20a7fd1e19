/*
 * Evaluates one of four rule bodies, chosen by closureid. Each body first checks the shape of its
 * argument list and binds the parts in a frame that is adjoined to the captured environment. Id 3
 * tests whether the type of LeftSide, or failing that of RightSide, equals the DollarString value,
 * then builds a PercentBitAnd form from the two operands. Id 1 computes types for both operands in
 * scope Sco and records them through UpdateOper. Id 0 tests whether Oper is a TLiteral and then
 * may apply Joint; id 2 returns DollarInteger applied to no arguments. Conditional steps are
 * streams chained with flatmap: GenericInternalFunction comes back through call with labels 0 and
 * 1, and ifinternalfunction through ifmethod with labels 717 to 722, so the labels in those
 * switches must match the ones passed in the bodies.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.exceptions;
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

    /// <summary>
    /// closureid fixes which body an instance runs. apply switches on it, while call and ifmethod
    /// are re-entry points for the stream continuations that the bodies create.
    /// </summary>
    [System.Serializable]
    public  class IfFormRewriter : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Runs the branch that an ifinternalfunction object chose: each such object carries two
        /// labels along with env and globals, and the chosen label arrives here. Labels 717, 718
        /// and 719 yield a constant, 720 applies Joint, and 721 and 722 build the bit-and forms for
        /// the test in ReduceIfCondition. Any other label leaves result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // 717 and 718 are the pair passed by the first ifinternalfunction in
                // ApplyGuardedRules, so that step produces only TRUE or FALSE for the second test.
                case 717:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 718:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // 719 is the branch of the second test in ApplyGuardedRules that yields TRUE
                // without calling Joint.
                case 719:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                // The other branch of that second test. MUtils.the_sexecuting gets a function from
                // Joint and OpType's value, and that function is applied to a one-element list
                // holding AddType's value; both values come from the frame built by
                // BindFourOperands.
                case 720:
                    result =  (Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint,env.lookupVariable( KnownSymbols.OpType))).apply(
                                        env.lookupVariable( KnownSymbols.AddType).crossCons(( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals);
                    break;
                // Paired with 722 by the ifinternalfunction in ReduceIfCondition. ForceType
                // receives a fresh DollarInteger value and LeftSide, then again with RightSide,
                // and the two results go to PercentBitAnd as a two-element list.
                case 721:
                    result =  env.lookupVariable( KnownSymbols.PercentBitAnd).apply(
                                        env.lookupVariable( KnownSymbols.ForceType).apply(
                                            env.lookupVariable( KnownSymbols.DollarInteger).apply(
                                                (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals).crossCons(
                                                env.lookupVariable( KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals).crossCons(
                                        env.lookupVariable( KnownSymbols.ForceType).apply(
                                            env.lookupVariable( KnownSymbols.DollarInteger).apply(
                                                (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals).crossCons(
                                                env.lookupVariable( KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals);
                    break;
                // The other branch of the ReduceIfCondition test; EvaluateCaseForms logs a warning
                // before it builds its form.
                case 722:
                    result =  (EvaluateCaseForms(env,  globals));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Matches an argument list of exactly one element. For (x) it returns a frame with Tl
        /// bound to x. For () or (x y) it returns theEmptyStream, which apply treats as no match.
        /// The frame goes back as a Flowable, and apply recovers it with getHead before adjoining
        /// it.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            // The nil check comes first, so exp.cdr is never read on the empty list.
            if( ( ( (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ( (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) ) )
            {
                cframe = cframe.addBinding(new Binding(KnownSymbols.Tl, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return cframe;
            }
            else
        		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for closureid 3. It first tests whether the type of LeftSide equals the value of
        /// DollarString applied to no arguments. Label 1 of call (ReduceFalseBranch) then tries
        /// RightSide when that test is FALSE, and the ifinternalfunction with 722 and 721 picks the
        /// final form from the combined result. Example: left FALSE and right non-FALSE sends the
        /// right test's value to the branch choice.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceIfCondition(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable condition = env.lookupVariable( KnownSymbols.EqualQuestion).apply(
                                        env.lookupVariable( KnownSymbols.GetType).apply(
                                            env.lookupVariable( KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals).crossCons(
                                        env.lookupVariable( KnownSymbols.DollarString).apply(
                                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals);
            // call casts state[0] to Environment and state[1] to Globals, so the order must stay
            // env then globals. The continuation keeps the array and reads it only when the stream
            // reaches it.
            object[] state = new object[2];
            state[0] = env;
            state[1] = globals;
            return condition.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 1, state
                      )).flatmap(new ifinternalfunction(722, 721, (Ifable)this, env,  globals
                      ));
        }

        /// <summary>
        /// Continuation for the left-side test. A symbolic result means the test did not reduce to
        /// a constant and raises UnknownErrorException. FALSE runs the same equality test on
        /// RightSide and passes it through label 0 (ReduceConstantCondition). Any other value is
        /// returned as is, so RightSide is not examined once the left test holds.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceFalseBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
        
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");        
            if( ( (object)arg == (object) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) )
            {
                // Same test as in ReduceIfCondition, with RightSide in place of LeftSide.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable condition = env.lookupVariable( KnownSymbols.EqualQuestion).apply(
                                        env.lookupVariable( KnownSymbols.GetType).apply(
                                            env.lookupVariable( KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals).crossCons(
                                        env.lookupVariable( KnownSymbols.DollarString).apply(
                                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals);
                // Same layout as in ReduceIfCondition: env at 0 and globals at 1, matching the
                // casts in call.
                object[] state = new object[2];
                state[0] = env;
                state[1] = globals;
                return condition.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 0, state));
            }
            else
                return arg;
        }

        /// <summary>
        /// Applies the same symbolic check to the right test's value. Both FALSE and any other
        /// constant come back unchanged, so this step only rejects symbolic results.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstantCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
        
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");        
            if( ( (object)arg == (object) Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) )
                return (Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
            return
                arg;
        }

        /// <summary>
        /// Gets a function from AddPreStats and StatementsControl's value, and applies it to a
        /// one-element list. That list holds the PrintWarning result for LogmMemberNotSup,
        /// BitwiseOnStringMessage and AmpersandOp. The call is forced so the warning is added
        /// before the form is returned. The method then returns PercentBitAnd applied to Arrow of
        /// LeftSide and Arrow of RightSide.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCaseForms(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            // The result of this call is dropped; only the effect of forcing it is needed.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(
                                        env.lookupVariable( KnownSymbols.PrintWarning).apply(
                                            env.lookupVariable( KnownSymbols.LogmMemberNotSup).crossCons(
                                            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.BitwiseOnStringMessage).crossCons(
                                            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.AmpersandOp).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals).forceAllSolutions();
            return env.lookupVariable( KnownSymbols.PercentBitAnd).apply(
                                        env.lookupVariable( KnownSymbols.Arrow).apply(
                                            env.lookupVariable( KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals).crossCons(
                                        env.lookupVariable( KnownSymbols.Arrow).apply(
                                            env.lookupVariable( KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals);
        }

        /// <summary>
        /// Body for closureid 2. It calls the function bound to DollarInteger with an empty
        /// argument list and returns its result; apply reaches it only when args is nil.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            return env.lookupVariable(
                                            KnownSymbols.DollarInteger).apply(
                                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals);
        }

        /// <summary>
        /// Matches exactly one argument whose value passes AMHelper.isType for Scope, and binds it
        /// to Sco. A single argument of another type, and lists of zero, two or more, all yield
        /// theEmptyStream.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            if( ( ( (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ( (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) ) )
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env,
                                    globals))
                    cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                else
        			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }
        	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for closureid 1. Order matters: DefineRuleForms reads Op1Type, so Op1Type must be
        /// defined before TmpOp1Type, and likewise Op2Type before SelectFormRule. forceAllSolutions
        /// is called on each step before the next line looks the name up. Both types come from
        /// TotypeStar applied to the operand and Sco.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRewriteBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(
                                            KnownSymbols.TotypeStar).apply(
                                        env.lookupVariable( KnownSymbols.LeftSide).crossCons(
                                        env.lookupVariable( KnownSymbols.Sco).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, DefineRuleForms(env, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(
                                            KnownSymbols.TotypeStar).apply(
                                        env.lookupVariable( KnownSymbols.RightSide).crossCons(
                                        env.lookupVariable( KnownSymbols.Sco).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, SelectFormRule(env, globals))).forceAllSolutions();
            // MyType is set to a fresh ColonInteger value, and that value is what the method
            // returns after the two UpdateOper calls.
            env.setVariable(KnownSymbols.MyType, env.lookupVariable( KnownSymbols.ColonInteger).apply(
                                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals)).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // UpdateOper receives Sco, the operand, its computed type and a separate fresh
            // ColonInteger value. It is called first for LeftSide and then, in the next statement,
            // for RightSide.
            env.lookupVariable( KnownSymbols.UpdateOper).apply(
                                        env.lookupVariable( KnownSymbols.Sco).crossCons(
                                        env.lookupVariable( KnownSymbols.LeftSide).crossCons(
                                        env.lookupVariable( KnownSymbols.Op1Type).crossCons(
                                        env.lookupVariable( KnownSymbols.ColonInteger).apply(
                                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))),null, globals).forceAllSolutions();
            env.lookupVariable( KnownSymbols.UpdateOper).apply(
                                        env.lookupVariable( KnownSymbols.Sco).crossCons(
                                        env.lookupVariable( KnownSymbols.RightSide).crossCons(
                                        env.lookupVariable( KnownSymbols.Op2Type).crossCons(
                                        env.lookupVariable( KnownSymbols.ColonInteger).apply(
                                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))),null, globals).forceAllSolutions();
            // MyType is looked up again here rather than kept from the setVariable call, so the
            // caller gets whatever MyType holds after the updates.
            return env.lookupVariable(
        			KnownSymbols.MyType);
        }
        
        /// <summary>
        /// Takes the head of Op2Type's stream. If it is a ColonArrow form with exactly two
        /// arguments, the second argument (bound as YVariable) is returned. Otherwise the whole
        /// expression is bound to ZVariable and returned. Example: head (ColonArrow a b) gives b; a
        /// plain c, or a ColonArrow form with three arguments, gives the expression itself.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable SelectFormRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp tmpExpr = env.lookupVariable(
                    KnownSymbols.Op2Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable newEnv = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;            
            if( ( (object)( newEnv = MatchFunctor(tmpExpr, cframe, env, globals) ) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) )
            {
                // Reassigning the parameter env does not change the caller's variable; the
                // adjoined match frame only serves the lookup on the next line.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)newEnv.getHead());
                return env.lookupVariable(
                    KnownSymbols.YVariable);
            }            
            // Tried only after MatchFunctor returns theEmptyStream.
            if( ( (object)( newEnv = BuildRightFrame(tmpExpr, PairFrame.nil, env, globals) ) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) )
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)newEnv.getHead());
                return env.lookupVariable(
                    KnownSymbols.ZVariable);
            }
            // Returned only if both matches above give theEmptyStream.
            return ( Zenletia.Kablok.Runtime.evaluator.Globals.FALSE );
        }

        /// <summary>
        /// Fallback match that accepts any expression and binds all of it to ZVariable.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildRightFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  expr,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) expr ));
            return cframe;
        }

        /// <summary>
        /// wfeFunctorCheckExpression gives null when exp is not accepted with ColonArrow as
        /// functor. Otherwise the cdr of the returned compound, the argument list, goes to
        /// BindPairOperands.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            if( (object)( exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.ColonArrow) ) != null )
                return BindPairOperands(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env,
                                    globals);
        	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds a two-element list (x y) as XVariable = x and YVariable = y; any other length
        /// gives theEmptyStream. SelectFormRule reads only YVariable from the frame.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.XVariable,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.YVariable, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return cframe;
            }
            else
        		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Same selection as SelectFormRule, applied to the head of Op1Type through
        /// MatchFormFunctor and BindSecondFrame; DefineRewriteBindings stores the result as
        /// TmpOp1Type.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuleForms(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp tmpExpr = env.lookupVariable(
                    KnownSymbols.Op1Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable newEnv = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            if( ( (object)( newEnv = MatchFormFunctor(tmpExpr, cframe, env, globals) ) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) )
            {
                // The adjoined frame is seen only by the lookup on the next line, as in
                // SelectFormRule.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)newEnv.getHead());
                return env.lookupVariable(
                    KnownSymbols.YVariable);
            }
            if( ( (object)( newEnv = BindSecondFrame(tmpExpr, PairFrame.nil,
                                        env, globals) ) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) )
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)newEnv.getHead());
                return env.lookupVariable(
                    KnownSymbols.ZVariable);
            }
            return ( Zenletia.Kablok.Runtime.evaluator.Globals.FALSE );
        }
   
        /// <summary>
        /// Fallback for DefineRuleForms: binds the whole expression to ZVariable, whatever its
        /// shape.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  expr,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) expr ));
            return cframe;
        }
   
        /// <summary>
        /// Same check as MatchFunctor, but the argument list goes to BindPairArgs.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFormFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            if( (object)( exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.ColonArrow) ) != null )
                return BindPairArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env,
                                    globals);
        	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Same two-element binding as BindPairOperands: XVariable takes the first element,
        /// YVariable the second, and any other length gives theEmptyStream.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.XVariable,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.YVariable, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return cframe;
            }
            else
        		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Matches exactly four arguments, bound in order to Sco, Oper, OpType and AddType. For (s
        /// o t a), Oper is o and AddType is a, which the label 720 branch of ifmethod later reads.
        /// Any other count gives theEmptyStream.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFourOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            if (exp.Length() == 4)
            {
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.Sco,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.Oper, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.OpType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;
                cframe =
                    cframe.addBinding(new Binding(KnownSymbols.AddType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return cframe;
            }
            else
        		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for closureid 0. The TRUE or FALSE from CheckTypeMarker passes through an
        /// ifinternalfunction with labels 718 and 717, which turns it into one of those constants.
        /// That value goes to a second one with 720 and 719, which chooses between TRUE and
        /// applying Joint.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyGuardedRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            return (CheckTypeMarker(env,  globals)).flatmap(new ifinternalfunction(718, 717, (Ifable)this, env,  globals
                      )).flatmap(new ifinternalfunction(720, 719, (Ifable)this, env,  globals
                      ));
        }

        /// <summary>
        /// Tests only the head of Oper's stream. It yields TRUE when that head passes the TLiteral
        /// check in CheckTypeIsNotMarker, and FALSE otherwise.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeMarker(Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp tmpExpr = env.lookupVariable(
                    KnownSymbols.Oper).getHead();
            if( ( (object)CheckTypeIsNotMarker(tmpExpr, PairFrame.nil, env, globals) != (object) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream ) )
            {
                return (Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
            }
            return ( Zenletia.Kablok.Runtime.evaluator.Globals.FALSE );
        }


        /// <summary>
        /// Returns cframe unchanged when expr has type TLiteral, and theEmptyStream when it does
        /// not, so a non-empty result means the check passed.
        /// </summary>
        public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeIsNotMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  expr,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment  env, Zenletia.Kablok.Runtime.evaluator.Globals  globals)
        {
            if( !Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral, expr, env,
                                           globals) )
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        	return (
               cframe);
        }

        /// <summary>
        /// Re-entry point for GenericInternalFunction continuations. Label 0 runs
        /// ReduceConstantCondition and label 1 runs ReduceFalseBranch, matching the labels given in
        /// ReduceFalseBranch and ReduceIfCondition. arg is the stream element the continuation
        /// received, and state is the array built there. Any other label returns null.
        /// </summary>
        public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch ( label )
            {
                case 0:
                    result =   (ReduceConstantCondition(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[0], (Zenletia.Kablok.Runtime.evaluator.Globals) state[1]));
                    break;
                case 1:
                    result =   (ReduceFalseBranch(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[0], (Zenletia.Kablok.Runtime.evaluator.Globals) state[1]));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Selects the body that apply runs (0 to 3); it is set only by the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The environment goes to the base class, and apply uses it as env.
        /// </summary>
        public IfFormRewriter(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            this.closureid = cid;
        }


        /// <summary>
        /// Each case first matches args against its body's expected shape. A match yields a frame
        /// that is adjoined to the captured env before the body runs, so the bindings are visible
        /// only to that call.
        /// </summary>
        public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null, tmp_result = null;
            
            switch(this.closureid)
            {
                // Case 3: exactly one argument, then the string-type test of ReduceIfCondition.
                case 3:
                    tmp_result =   (BindSingleOperand(args, env ,  globals));
                    if ((object)tmp_result != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
                        result =   (ReduceIfCondition(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object) tmp_result.getHead()),  globals));
                    break;
                case 2:
                    // Case 2 accepts only the empty list. The empty PairFrame is adjoined, so
                    // ApplyEmptyList runs in a new, empty scope.
                    if( ( (object)args == (object) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )
                    {
                        tmp_result =   (PairFrame.nil);
                        result =   (ApplyEmptyList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object) tmp_result.getHead()),  globals));
                    }
                    else
        		        tmp_result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 1:
                    // Case 1: one argument of type Scope, then the type definitions and UpdateOper
                    // calls.
                    tmp_result =   (BindTypedOperand(args, env ,  globals));
                    if ((object)tmp_result != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
                        result =   (DefineRewriteBindings(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object) tmp_result.getHead()),  globals));
                    break;
                case 0:
                    // Case 0: four arguments, then the TLiteral test and possible Joint call.
                    tmp_result =   (BindFourOperands(args, env ,  globals));
                    if ((object)tmp_result != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
                        result =   (ApplyGuardedRules(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object) tmp_result.getHead()),  globals));
                    break;
            }

            // Fallback when the arguments did not match. If exp is the CallXOperator symbol, the
            // empty stream is returned; if it is any other SymbolAtom, exp itself is returned;
            // otherwise OutOfTheLanguageException is raised. A closureid outside 0 to 3 leaves
            // tmp_result null, which skips this check and returns null.
            if ( (object)tmp_result == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream )
                if ( ((object)exp == (object)KnownSymbols.CallXOperator ) )
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if ( exp is SymbolAtom )
                    result = exp;
                else
                    throw new  Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
