/*
 * Implements two rule-like closures. In each, apply dispatches on a closure id fixed at
 * construction, and each id is one clause that matches the argument list against a pattern and
 * then runs a body. A successful match yields the empty PairFrame, and a failed one yields
 * KStream.theEmptyStream. The body runs in the closure's environment adjoined with the matched
 * frame. When exp is KnownSymbols.z12789, the body is deferred: it flatmaps over the match stream
 * through a GenericInternalFunction that calls back into call with a numeric label and a saved
 * state array. Otherwise it runs at once on the first frame.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using System;
using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using evaluator = Zenletia.Kablok.Runtime.evaluator;
using environments = Zenletia.Kablok.Runtime.evaluator.environments;
using parser = Zenletia.Kablok.Runtime.parser;
using utils = Zenletia.Kablok.Runtime.utils;
#pragma warning disable 109
namespace PHPTyper.Closures6
{

/// <summary>
/// Clauses 3 and 2 take exactly one argument and answer TRUE or FALSE, while clauses 1 and 0 take
/// none and apply functions looked up in the environment.
/// </summary>
[Serializable]
public class PredicateClosure2 : ClosureAtom
{
    /// <summary>
    /// Succeeds only for a list of exactly one element. For example, (x) continues with x, while ()
    /// or (x y) give the empty stream. The frame starts as the empty PairFrame, so this clause
    /// binds no variables.
    /// </summary>
    public Flowable EvaluateSingleArgument(parser.sexpressions.compounds.Compound exp, evaluator.environments.Environment env, evaluator.Globals globals)
    {
        Frame vec = environments.PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return EvaluateFunctorArgs(exp.car, vec, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateFunctorArgs(parser.sexpressions.Sexp exp, Frame cframe, environments.Environment env, Globals globals)
    {
        // A null result means exp does not have z14229 as its functor. Otherwise the result is
        // cast to Compound and its cdr is passed on as the functor's arguments.
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z14229)) != null)
        {
            return ReturnIfArgsEnded(((Compound)exp).cdr, cframe, env, globals);
        }
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// The pattern allows nothing after the functor, so any remaining argument rejects the match.
    /// </summary>
    public Flowable ReturnIfArgsEnded(Compound exp, Frame cframe, environments.Environment env, Globals globals)
    {
        if (exp == Compound.nil)
        {
            return cframe;
        }
        return KStream.theEmptyStream;
    }

    public Flowable ReturnTrue(environments.Environment env, Globals globals)
    {
        return Globals.TRUE;
    }

    /// <summary>
    /// Checks only that there is exactly one element and never inspects it, so clause 2 answers
    /// FALSE for any single argument.
    /// </summary>
    public Flowable BindEmptyFrame(Compound exp, environments.Environment env, Globals globals)
    {
        Frame vec = environments.PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return vec;
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable ReturnFalse(environments.Environment env, Globals globals)
    {
        return Globals.FALSE;
    }

    /// <summary>
    /// Looks up z14229 in the adjoined environment on every call and applies it to an empty
    /// argument list with a null exp.
    /// </summary>
    public Flowable ApplyNullaryPredicate(environments.Environment env, Globals globals)
    {
        return ((Flowable)env.lookupVariable(KnownSymbols.z14229)).apply((Compound)Compound.nil, (Flowable)null, globals);
    }

    /// <summary>
    /// Applies m2742's value to a one-element list holding TypeLabels.m4232.
    /// </summary>
    public Flowable ApplyCachedCompound(environments.Environment env, Globals globals)
    {
        Flowable vr;
        Compound ta4228z0;
        vr = env.lookupVariable(KnownSymbols.m2742);
        // The list is built on first use and kept in the static TypeLabels.z14233, so later calls
        // from every instance reuse the same Compound.
        if (TypeLabels.z14233 != null)
        {
            ta4228z0 = TypeLabels.z14233;
        }
        else
        {
            ta4228z0 = new Compound((Sexp)TypeLabels.m4232, (Compound)Compound.nil);
            TypeLabels.z14233 = ta4228z0;
        }
        return ((Flowable)vr).apply(ta4228z0, (Flowable)null, globals);
    }

    /// <summary>
    /// Callback run by GenericInternalFunction during flatmap. Label 0 is the deferred body of
    /// clause 3, and state[0] holds the Globals saved when that function was created.
    /// </summary>
    override public Flowable call(int label, object[] state, Sexp arg)
    {
        Flowable ret = null;
        int l = label;
        if (l == 0)
        {
            if (true)
            {
                // The frame from the match stream is adjoined to the captured env. It passes
                // through the static InternalFunction.addjoinresult, so the write must stay
                // directly before the read.
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                ret = ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
            }
        }
        return ret;
    }

    /// <summary>
    /// Chooses which clause apply runs; only the constructor sets it.
    /// </summary>
    private int closureid = 0;

    public PredicateClosure2(int cid, evaluator.environments.Environment env, Globals globals):base( env )
    {
        closureid = cid;
    }

    /// <summary>
    /// exp doubles as the mode flag: z12789 asks for a stream over all matches, and any other value
    /// asks for one answer from the first matching frame.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
        Flowable ret = null;
        Flowable ores = null;
        switch (closureid)
        {
            case 3:
                ores = EvaluateSingleArgument(args, env, globals);
                if (ores != KStream.theEmptyStream)
                {
                    // Eager mode uses only the head of the match stream.
                    if (exp != KnownSymbols.z12789)
                    {
                        ret = ReturnTrue(env.adjoin((Frame)ores.getHead()), globals);
                    }
                    else
                    {
                        // Lazy mode hands each frame of the match stream to call with label 0, so
                        // the body runs once per match as the stream is consumed.
                        ret = ((Flowable)ores.flatmap((InternalFunction)new utils.GenericInternalFunction((utils.DelayedCallInterface)this, 0, new object[]{globals})));
                    };
                    break;

                }
                break;
            case 2:
                ores = BindEmptyFrame(args, env, globals);
                if (ores != KStream.theEmptyStream)
                {
                    ret = ReturnFalse(env.adjoin((Frame)ores.getHead()), globals);
                    break;

                }
                break;
            case 1:
                // A nullary clause matches only an empty args list; the empty PairFrame then
                // serves as its single match.
                if (args == Compound.nil)
                {
                    ores = environments.PairFrame.nil;
                    ret = ApplyNullaryPredicate(env.adjoin((Frame)ores.getHead()), globals);
                    break;

                }
                ores = KStream.theEmptyStream;
                break;
            case 0:
                if (args == Compound.nil)
                {
                    ores = environments.PairFrame.nil;
                    ret = ApplyCachedCompound(env.adjoin((Frame)ores.getHead()), globals);
                    break;

                }
                ores = KStream.theEmptyStream;
                break;
        }
        // Shared failure handling, reached only when the chosen clause set ores to the empty
        // stream. In lazy mode it returns the empty stream, a SymbolAtom exp is returned
        // unchanged, and anything else is thrown inside OutOfTheLanguageException.
        if (ores == KStream.theEmptyStream)
        {
            if (exp == KnownSymbols.z12789)
            {
                ret = KStream.theEmptyStream;
            }
            else
            {
                if (exp is SymbolAtom)
                {
                    ret = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                };
            };
        };
        return ret;
    }

}


/// <summary>
/// Clauses 3 and 2 take no arguments and apply environment functions. Clause 1 matches a single
/// m2624 form, binds it to z12761 and runs DefineAndAssertRule. Clause 0 matches a bare z12809 form
/// and returns m2644's value.
/// </summary>
[Serializable]
public class RuleClosure7 : ClosureAtom
{
    public Flowable ApplyNullaryFunctor(environments.Environment env, Globals globals)
    {
        Flowable vr;
        vr = env.lookupVariable(KnownSymbols.z14229);
        return ((Flowable)vr).apply((Compound)Compound.nil, (Flowable)null, globals);
    }

    /// <summary>
    /// Builds the argument list by crossCons of m2644's value onto the empty Compound, then applies
    /// m2624's value to it.
    /// </summary>
    public Flowable ApplyCrossConsProduct(environments.Environment env, Globals globals)
    {
        return ((Flowable)env.lookupVariable(KnownSymbols.m2624)).apply(((Flowable)env.lookupVariable(KnownSymbols.m2644)).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
    }

    /// <summary>
    /// Requires exactly one argument, which is passed to ExpandRuleHead with an empty frame.
    /// </summary>
    public Flowable ExtractSingleArgument(Compound exp, evaluator.environments.Environment env, Globals globals)
    {
        Frame vec = environments.PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return ExpandRuleHead(exp.car, vec, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    /// <summary>
    /// MatchHeadFunctor yields the match stream, and flatmap runs call label 1 on each frame. The
    /// saved exp is the whole argument, because MatchHeadFunctor reassigns only its own parameter.
    /// </summary>
    public Flowable ExpandRuleHead(Sexp exp, Frame cframe, environments.Environment env, Globals globals)
    {
        Flowable vr;
        vr = MatchHeadFunctor(exp, cframe, env, globals);
        return ((Flowable)vr).flatmap((InternalFunction)new utils.GenericInternalFunction((utils.DelayedCallInterface)this, 1, new object[]{exp, env, globals}));
    }

    /// <summary>
    /// Binds z12761 to the entire matched form, not to its inner argument. Later steps see the
    /// binding through the frame that addBinding returns.
    /// </summary>
    public Flowable AddArgumentBinding(Sexp exp, Frame cframe, environments.Environment env, Globals globals)
    {
        cframe = cframe.addBinding(new environments.Binding(KnownSymbols.z12761, (Flowable)exp));
        return cframe;
    }

    public Flowable MatchHeadFunctor(Sexp exp, Frame cframe, environments.Environment env, Globals globals)
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.m2624)) != null)
        {
            return ReturnFrameIfSingleArg(((Compound)exp).cdr, cframe, env, globals);
        }
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument after the m2624 functor.
    /// </summary>
    public Flowable ReturnFrameIfSingleArg(Compound exp, Frame cframe, environments.Environment env, Globals globals)
    {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return cframe;
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    /// <summary>
    /// First defines m2772 as the result of applying the_sexecuting(m2766, z12761's value) to
    /// m2644's value crossConsed onto nil. Then it applies m2760 to m2772 and z12761. Each step is
    /// forced with forceAllSolutions, so all its solutions are computed before the next step. The
    /// second step reads m2772, so it must follow the definition. The method returns m2772's value.
    /// </summary>
    public Flowable DefineAndAssertRule(environments.Environment env, Globals globals)
    {
        ((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)null, globals))).forceAllSolutions();
        env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).forceAllSolutions();
        return env.lookupVariable(KnownSymbols.m2772);
    }

    public Flowable ExtractRuleArgs(Compound exp, evaluator.environments.Environment env, Globals globals)
    {
        Frame vec = environments.PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return MatchBodyFunctor(exp.car, vec, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    /// <summary>
    /// Accepts only an argument whose functor is z12809 and that carries no further arguments.
    /// </summary>
    public Flowable MatchBodyFunctor(Sexp exp, Frame cframe, environments.Environment env, Globals globals)
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12809)) != null)
        {
            return ReturnFrameIfArgsEnded(((Compound)exp).cdr, cframe, env, globals);
        }
        return KStream.theEmptyStream;
    }

    public Flowable ReturnFrameIfArgsEnded(Compound exp, Frame cframe, environments.Environment env, Globals globals)
    {
        if (exp == Compound.nil)
        {
            return cframe;
        }
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Returns m2644's value from the adjoined environment unchanged.
    /// </summary>
    public Flowable LookupBodyVariable(environments.Environment env, Globals globals)
    {
        Flowable vr;
        vr = env.lookupVariable(KnownSymbols.m2644);
        return vr;
    }

    /// <summary>
    /// Label 0 continues clause 0 and label 2 continues clause 1, each adjoining the stream head to
    /// the closure's env. Label 1 is the inner step of ExpandRuleHead: it receives the frame itself
    /// as arg and uses the env stored in state.
    /// </summary>
    override public Flowable call(int label, object[] state, Sexp arg)
    {
        Flowable ret = null;
        int l = label;
        if (l == 0)
        {
            if (true)
            {
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                ret = LookupBodyVariable(InternalFunction.addjoinresult, (Globals)state[0]);
            }
        }
        else if (l == 1)
        {
            if (true)
            {
                // The state indices must match the {exp, env, globals} order packed by
                // ExpandRuleHead.
                ret = AddArgumentBinding((Sexp)state[0], (Frame)arg, (environments.Environment)state[1], (Globals)state[2]);
            }
        }
        else if (l == 2)
        {
            if (true)
            {
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                ret = DefineAndAssertRule(InternalFunction.addjoinresult, (Globals)state[0]);
            }
        }
        return ret;
    }

    private int closureid = 0;

    public RuleClosure7(int cid, evaluator.environments.Environment env, Globals globals):base( env )
    {
        closureid = cid;
    }

    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
        Flowable ret = null;
        Flowable ores = null;
        switch (closureid)
        {
            case 3:
                if (args == Compound.nil)
                {
                    ores = environments.PairFrame.nil;
                    ret = ApplyNullaryFunctor(env.adjoin((Frame)ores.getHead()), globals);
                    break;

                }
                ores = KStream.theEmptyStream;
                break;
            case 2:
                if (args == Compound.nil)
                {
                    ores = environments.PairFrame.nil;
                    ret = ApplyCrossConsProduct(env.adjoin((Frame)ores.getHead()), globals);
                    break;

                }
                ores = KStream.theEmptyStream;
                break;
            case 1:
                ores = ExtractSingleArgument(args, env, globals);
                if (ores != KStream.theEmptyStream)
                {
                    // Eager mode defines and asserts the rule once, using the first matching
                    // frame.
                    if (exp != KnownSymbols.z12789)
                    {
                        ret = DefineAndAssertRule(env.adjoin((Frame)ores.getHead()), globals);
                    }
                    else
                    {
                        // Lazy mode defers DefineAndAssertRule to call label 2 for each frame
                        // produced by ExpandRuleHead.
                        ret = ((Flowable)ores.flatmap((InternalFunction)new utils.GenericInternalFunction((utils.DelayedCallInterface)this, 2, new object[]{globals})));
                    };
                    break;

                }
                break;
            case 0:
                ores = ExtractRuleArgs(args, env, globals);
                if (ores != KStream.theEmptyStream)
                {
                    if (exp != KnownSymbols.z12789)
                    {
                        ret = LookupBodyVariable(env.adjoin((Frame)ores.getHead()), globals);
                    }
                    else
                    {
                        // Lazy mode defers to call label 0, which returns m2644's value for each
                        // matching frame.
                        ret = ((Flowable)ores.flatmap((InternalFunction)new utils.GenericInternalFunction((utils.DelayedCallInterface)this, 0, new object[]{globals})));
                    };
                    break;

                }
                break;
        }
        // Same failure handling as in PredicateClosure2.apply.
        if (ores == KStream.theEmptyStream)
        {
            if (exp == KnownSymbols.z12789)
            {
                ret = KStream.theEmptyStream;
            }
            else
            {
                if (exp is SymbolAtom)
                {
                    ret = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                };
            };
        };
        return ret;
    }

}

}
