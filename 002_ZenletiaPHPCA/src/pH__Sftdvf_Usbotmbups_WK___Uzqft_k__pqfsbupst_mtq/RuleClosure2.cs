/*
 * Implements four closures of an embedded Lisp-style runtime, selected by closureid, that each
 * match their argument list against a fixed pattern and then evaluate a body in the captured
 * environment extended with the matched bindings. Id 0 builds a string from an operator token and
 * the text of Expression, id 1 runs a two-stage conditional, id 2 computes and records a type for
 * a scope argument, and id 3 applies a composition to Expression. The conditional branches live in
 * ifmethod under numeric labels and are reached through ifinternalfunction. When a pattern fails,
 * apply falls back on its exp argument instead of a body result.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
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

    [System.Serializable]
    public class RuleClosure2 : ClosureAtom
    {
        /// <summary>
        /// Selects the case run by apply; an id outside 0–3 leaves both cframe and result null, so
        /// apply returns null.
        /// </summary>
        private int closureid = 0;

        public RuleClosure2(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Bodies of the conditional branches built in ProcessResults: labels 637 and 639 give
        /// TRUE, 638 gives FALSE, and 640 computes a value; an unknown label yields null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 639:
                    result = Globals.TRUE;
                    break;

                case 640:
                    // Resolves the Joint operation for the bound OpType, then applies the result
                    // to a one-element list holding AddType.
                    result = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(
                        env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil),
                        null,
                        globals);
                    break;

                case 637:
                    result = Globals.TRUE;
                    break;

                case 638:
                    result = Globals.FALSE;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Succeeds with an empty frame only for a single argument that is the CSharp symbol or a
        /// typed expression wrapping it; a missing, extra or other argument gives the empty stream.
        /// </summary>
        public Flowable MatchUnaryPattern(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (exp.car.equalp(KnownSymbols.CSharp) == false)
                {
                    // Checked only when the argument is not the plain CSharp symbol, so both forms
                    // are accepted.
                    if (exp.car.typedExpressionp() == false || exp.car.getExpression().equalp(KnownSymbols.CSharp)==false)
                    {
                        return KStream.theEmptyStream;
                    }
                }
                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Calls DollarDouble with no arguments, passes its result and Expression to ForceType, and
        /// hands that single value to PercentMinus.
        /// </summary>
        public Flowable ComposeSequence(Environment env, Globals globals)
        {
            return
                env.lookupVariable(KnownSymbols.PercentMinus)
                    .apply(
                        env.lookupVariable(KnownSymbols.ForceType)
                            .apply(
                                env.lookupVariable(KnownSymbols.DollarDouble)
                                    .apply(Compound.nil, null, globals)
                                    .crossCons(
                                        env.lookupVariable(KnownSymbols.Expression)
                                            .crossCons(Compound.nil)),
                                null,
                                globals)
                            .crossCons(Compound.nil),
                        null,
                        globals
                        );
        }
        /// <summary>
        /// Binds the single argument to Sco only when AMHelper.isType accepts it as a Scope; any
        /// other argument count or type gives the empty stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
                {
                    frame = frame.addBinding(new Binding(KnownSymbols.Sco, exp.car));
                }
                else
                {
                    return KStream.theEmptyStream;
                }

                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// The forceAllSolutions calls drive each step to completion so the later steps see the
        /// variables it defines.
        /// </summary>
        public Flowable DefineAndRun(Environment env, Globals globals)
        {
            env.defineVariable(KnownSymbols.Op1Type,
                env.lookupVariable(KnownSymbols.TotypeStar)
                    .apply(
                        env.lookupVariable(KnownSymbols.Expression)
                            .crossCons(
                                env.lookupVariable(KnownSymbols.Sco)
                                    .crossCons(Compound.nil)),
                        null,
                        globals)).forceAllSolutions();
            // Must follow the Op1Type definition, since ResolveHead reads the head of Op1Type.
            env.defineVariable(KnownSymbols.TmpOp1Type, ResolveHead(env, globals)).forceAllSolutions();
            env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.TmpOp1Type)).forceAllSolutions();
            Compound.nil.forceAllSolutions();
            // Receives Sco, the raw converted type and the resolved type, in that order; the
            // method then returns the MyType just set.
            env.lookupVariable(KnownSymbols.UpdateOper)
                .apply(
                    env.lookupVariable(KnownSymbols.Sco)
                        .crossCons(env.lookupVariable(KnownSymbols.Op1Type)
                                .crossCons(env.lookupVariable(KnownSymbols.TmpOp1Type)
                                    .crossCons(Compound.nil))),
                    null,
                    globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.MyType);

        }
        /// <summary>
        /// Returns the second argument when the head is a two-argument ColonArrow form, else the
        /// head itself. For (ColonArrow a b), X is a and Y is b, so b is returned; for a plain atom
        /// t, t comes back through Z.
        /// </summary>
        public Flowable ResolveHead(Environment env, Globals globals)
        {
            Sexp exp = env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Flowable result;
            Frame frame = PairFrame.nil;
            if ((result = MatchFunctorBody(exp, frame, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(KnownSymbols.YVariable);
            }
            if ((result = AddHeadBinding(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(KnownSymbols.ZVariable);
            }
            return Globals.FALSE;

        }
        /// <summary>
        /// Has no condition: it binds Z to the expression, serving as the catch-all second clause
        /// of ResolveHead.
        /// </summary>
        public Flowable AddHeadBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
            return cframe;
        }
        /// <summary>
        /// When the functor check returns non-null, its cdr is treated as the argument list for
        /// BindPairArguments.
        /// </summary>
        public Flowable MatchFunctorBody(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
            {
                return BindPairArguments(((Compound)exp).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Accepts exactly two elements, binding the first to X and the second to Y; any other
        /// length gives the empty stream.
        /// </summary>
        public Flowable BindPairArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts exactly three arguments, bound in order to Sco, OpType and AddType.
        /// </summary>
        public Flowable BindTripleArguments(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp.Length() == 3)
            {
                frame = frame.addBinding(new Binding(KnownSymbols.Sco, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(KnownSymbols.OpType, exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(KnownSymbols.AddType, exp.car));
                exp = exp.cdr;
                return frame;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// CheckAnyMatch gives TRUE or FALSE; each flatmap passes that through an
        /// ifinternalfunction picking between two ifmethod labels, first 638/637, then 640/639.
        /// </summary>
        public Flowable ProcessResults(Environment env, Globals globals)
        {
            return CheckAnyMatch(env, globals).flatmap(new ifinternalfunction(638, 637, this, env, globals)).flatmap(new ifinternalfunction(640, 639, this, env, globals));
        }
        /// <summary>
        /// Yields TRUE when the head of Expression is of type TLiteral and FALSE otherwise.
        /// </summary>
        public Flowable CheckAnyMatch(Environment env, Globals globals)
        {
            Sexp param = env.lookupVariable(KnownSymbols.Expression).getHead();
            Flowable result;
            Frame frame = PairFrame.nil;
            if ((result = RejectIfType(param, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                return Globals.TRUE;
            }
            result = PairFrame.nil;
            return Globals.FALSE;
        }
        /// <summary>
        /// Succeeds with the given frame only when the expression has type TLiteral; otherwise it
        /// gives the empty stream.
        /// </summary>
        public Flowable RejectIfType(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals) == false)
            {
                return KStream.theEmptyStream;
            }
            return cframe;
        }
        /// <summary>
        /// Joins three pieces with StringAppend: the SubtractOp token, the string form of
        /// Expression, then the SpaceText token.
        /// </summary>
        public Flowable ExecuteWithArguments(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.StringAppend).apply(
                ((Sexp)OperatorTokens.SubtractOp).crossCons(
                    env.lookupVariable(KnownSymbols.TostringStar)
                        .apply(
                            env.lookupVariable(KnownSymbols.Expression)
                                .crossCons(Compound.nil),
                            null,
                            globals)
                        .crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Compound.nil))),
                null,
                globals);
        }

        /// <summary>
        /// Each case produces a frame or the empty stream; a frame's bindings are adjoined to the
        /// captured environment before the body runs.
        /// </summary>
        public override Flowable apply(
            Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable cframe = null;

            switch (this.closureid)
            {
                case 3:

                    cframe = MatchUnaryPattern(args, env, globals);
                    if (cframe != KStream.theEmptyStream)
                    {
                        result = ComposeSequence(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    break;
                case 2:

                    cframe = BindTypedArgument(args, env, globals);
                    if (cframe != KStream.theEmptyStream)
                    {
                        result = DefineAndRun(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    break;

                case 1:

                    if ((cframe = BindTripleArguments(args, env, globals)) != KStream.theEmptyStream)
                    {
                        result = ProcessResults(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    break;

                case 0:

                    if (args == Compound.nil)
                    {
                        cframe = PairFrame.nil;
                        result = ExecuteWithArguments(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    else
                    {
                        cframe = KStream.theEmptyStream;
                    }
                    break;
            }

            // On a failed match, a CallXOperator exp yields the empty stream, a symbol exp is
            // returned as the result, and anything else raises OutOfTheLanguageException.
            if (cframe == KStream.theEmptyStream)
            {
                if (exp == KnownSymbols.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }

            return result;
        }
    }
}
