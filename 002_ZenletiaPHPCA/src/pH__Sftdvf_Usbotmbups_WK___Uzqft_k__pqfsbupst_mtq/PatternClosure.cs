/*
 * Implements four pattern-matched clauses of a closure in the Kablok runtime, and the closure id
 * given at construction selects which one runs. apply matches the argument list against that
 * clause's pattern, which yields a frame of bindings or theEmptyStream on failure. On a match it
 * adjoins the frame to the inherited env and runs the clause body. The bodies read and define
 * variables named by KnownSymbols in that environment and call runtime functions looked up there,
 * such as ForceType, TotypeStar, UpdateOper and PercentPlus. ResolveAlternative and ResolveFrame
 * pick apart a stored type, and ifmethod answers the numbered branch labels used by the flatmap
 * chain in clause 0.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    
    /// <summary>
    /// Instances differ only in closureid, so one class serves all four clauses; the id is the only
    /// field this class declares, and all other matching state lives in frames built on each call.
    /// </summary>
    [System.Serializable()]
    public class PatternClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Fixed at construction; apply switches on it to choose the clause.
        /// </summary>
        private int closureid = 0;

        public PatternClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }
        
        /// <summary>
        /// Answers the branch labels given to the ifinternalfunction stages built in
        /// FlatMapFunctorChain: 605 and 607 give TRUE, 606 gives FALSE, and 608 runs the clause-0
        /// call; any other label leaves result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                case 607:
                    {
                        result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                        break;
                    }
                    
                case 608:
                    {
                        // Applies whatever MUtils.the_sexecuting returns for Joint and the OpType
                        // value to the one-element list holding AddType, so for a clause-0
                        // argument list (s o t a) this calls it with (a).
                        result = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                        break;
                    }
                    
                case 605:
                    {
                        result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                        break;
                    }
                    
                case 606:
                    {
                        result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                        break;
                    }
                    
            }
            return result;
        }
        
        /// <summary>
        /// Pattern for clause 3: accepts exactly one argument equal to the CSharp symbol. On
        /// success it returns PairFrame.nil, an empty frame, because the pattern binds nothing. A
        /// nil list, a list of two or more, or any other argument gives theEmptyStream, which apply
        /// treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
            {
                // When typedExpressionp is true the argument is unwrapped with getExpression
                // before the comparison, so a typed CSharp argument matches as well as a bare one.
                if (!(exp.car.equalp(KnownSymbols.CSharp) || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(KnownSymbols.CSharp))))
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                    
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of clause 3: defines Left and Right in env, then returns PercentPlus applied to the
        /// list (Left Right). Both sides are built the same way: DollarString is called with no
        /// arguments, and its result is paired with LeftSide or RightSide into a two-element list
        /// for ForceType. Each definition is forced with forceAllSolutions before the next
        /// statement, and both must exist before the final lookups.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAndCombine(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.Left, env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.Right, env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
            
            // The nested crossCons calls build the two-element argument list (Left Right) from the
            // values just defined.
            return env.lookupVariable(KnownSymbols.PercentPlus).apply(env.lookupVariable(KnownSymbols.Left).crossCons(env.lookupVariable(KnownSymbols.Right).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        
        /// <summary>
        /// Body of clause 2: the result of calling DollarString with no arguments; apply reaches it
        /// only when args is nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateNullary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.DollarString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Pattern for clause 1: exactly one argument that AMHelper.isType reports as a Scope, and
        /// that argument is bound to Sco in a new frame. An empty list, a longer list or a
        /// non-Scope argument gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
                {
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
                }
                else
                {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of clause 1, run in an env where Sco is bound. It computes Op1Type and Op2Type by
        /// applying TotypeStar to (LeftSide Sco) and (RightSide Sco), and after each one resolves
        /// it into TmpOp1Type or TmpOp2Type. Order matters: ResolveAlternative reads Op1Type and
        /// ResolveFrame reads Op2Type from env, so each must run after the definition it reads. It
        /// then sets MyType, calls UpdateOper once per side and returns MyType.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteDeclaration(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.TmpOp1Type, ResolveAlternative(env, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.TmpOp2Type, ResolveFrame(env, globals))).forceAllSolutions();
            // MyType is assigned with setVariable rather than defined like the names above, and
            // its value is a fresh ColonString call.
            env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            
            // Arguments are (Sco LeftSide Op1Type c), where c comes from a new ColonString call
            // rather than from the MyType value just set.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
            // Same update for the right side, with RightSide and Op2Type.
            env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonString).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
            
            // The result is whatever MyType holds after both UpdateOper calls.
            return env.lookupVariable(KnownSymbols.MyType);
        }
        
        /// <summary>
        /// Resolves the head of Op2Type. If MatchFunctorBody accepts it as a ColonArrow form with
        /// exactly two arguments, the result is the second argument, bound to YVariable. Otherwise
        /// AddFallbackBinding binds ZVariable to the whole head, and that head is returned. For
        /// example, a head whose argument part is (A B) yields B, while a plain T yields T. FALSE
        /// is returned only if the fallback also gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Op2Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            
            if ((result = MatchFunctorBody(expr, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // Reassigning the env parameter keeps the X and Y bindings in a local extended
                // environment; this assignment does not change the caller's env reference.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead());
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            else if ((result = AddFallbackBinding(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        }
        
        /// <summary>
        /// Fallback for ResolveFrame: binds ZVariable to expr in the given frame without any test.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddFallbackBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
            return cframe;
        }
        
        /// <summary>
        /// WfeHelper.wfeFunctorCheckExpression returns null when exp is not a ColonArrow form. On a
        /// match the returned expression is cast to Compound, and everything after its first
        /// element goes to CollectTwoBindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
            {                
                return CollectTwoBindings(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Binds XVariable and YVariable to the first and second elements of a list of exactly two;
        /// for (A B) the frame holds X=A and Y=B. Any other length gives theEmptyStream, and the
        /// length test comes first so both car reads stay inside the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectTwoBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Same resolution as ResolveFrame, applied to the head of Op1Type through
        /// MatchFunctorExpression and BindFailureMarker: a two-argument ColonArrow form gives its
        /// second argument, and anything else gives the head itself.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveAlternative(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            
            if ((result = MatchFunctorExpression(expr, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead());
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            else if ((result = BindFailureMarker(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) result.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        }

        /// <summary>
        /// Binds ZVariable to expr without any test; ResolveAlternative calls it only after the
        /// ColonArrow match has given theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFailureMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
            return cframe;
        }

        /// <summary>
        /// Same check as MatchFunctorBody, passing the arguments after the first element to
        /// CollectPairBindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
            {
                return CollectPairBindings(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            }
            else { return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
        }

        /// <summary>
        /// Same two-element binding as CollectTwoBindings: X gets the first element and Y the
        /// second, and other lengths give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectPairBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp.Length() == 2))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Pattern for clause 0: a list of exactly four elements, bound in order to Sco, Oper,
        /// OpType and AddType. For (s o t a) the frame holds Sco=s, Oper=o, OpType=t and AddType=a,
        /// while three or five elements give theEmptyStream. The length test comes first, so each
        /// car read is inside the list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectQuadBindings(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp.Length() == 4))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapFunctorChain(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Body of clause 0: takes the TRUE or FALSE from CheckNonEmptyChain and flatmaps it
            // through two ifinternalfunction stages, first with labels 606 and 605, then with 608
            // and 607. Each stage carries this closure and the adjoined env, and every label is
            // one ifmethod handles; only 608 does more than return a boolean.
            return CheckNonEmptyChain(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(606, 605, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(608, 607, this, env, globals));
        }

        /// <summary>
        /// Reduces the TestTypeMatch result on the head of Oper to TRUE when that head is a
        /// TLiteral and FALSE otherwise, and discards the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckNonEmptyChain(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(KnownSymbols.Oper).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            if ((result = TestTypeMatch(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            }
            else
            {
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        }

        /// <summary>
        /// Returns cframe unchanged when AMHelper.isType says expr is a TLiteral and theEmptyStream
        /// otherwise; it adds no bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestTypeMatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
            {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            else { return cframe; }
        }

        /// <summary>
        /// Each case runs its pattern on args, and the body runs only when the pattern gives a
        /// frame rather than theEmptyStream. In that case the frame is adjoined to the inherited
        /// env. exp decides the result when the pattern misses.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = null;
            switch (closureid)
            {
                case 3:
                    {
                        match = MatchUnaryKeyword(args, env, globals);
                        if (match != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        {
                            result = BindAndCombine(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) match.getHead()), globals);
                        }
                        break;
                    }

                case 2:
                    {
                        // Clause 2 has no matcher method: a nil args list succeeds with the empty
                        // frame PairFrame.nil, and anything else is a miss.
                        if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                        {
                            match = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                            result = EvaluateNullary(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) match.getHead()), globals);
                        }
                        else
                        {
                            match = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        }
                        break;
                    }

                case 1:
                    {
                        match = MatchTypedArgument(args, env, globals);
                        if (match != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        {
                            result = ExecuteDeclaration(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) match.getHead()), globals);
                        }
                        break;
                    }

                case 0:
                    {
                        match = CollectQuadBindings(args, env, globals);
                        if (match != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        {
                            result = FlatMapFunctorChain(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) match.getHead()), globals);
                        }
                        break;
                    }
            }
            // On a miss, an exp equal to CallXOperator gives theEmptyStream and any other
            // SymbolAtom is returned unchanged. For example, a four-element list in clause 0 that
            // doesn't fit, with exp the symbol s, returns s. Any other exp, null included, throws
            // OutOfTheLanguageException.
            if (match == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                if (exp == KnownSymbols.CallXOperator)
                {
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                {
                    result = exp;
                }
                else
                {
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            // For a closureid outside 0 to 3, match stays null, so the miss handling is skipped
            // and null is returned.
            return result;
        }
    }
}
