/*
 * Implements four closure bodies, chosen by closureid, that read and define variables of the
 * captured environment under KnownSymbols keys. Case 0 matches a single argument with the functor
 * z12809 and no arguments. Case 1 matches a single argument with the functor m2624 and exactly one
 * argument, and binds z12761 to it through a flatmap continuation. Each matched frame is adjoined
 * to the environment before the body runs; when exp is KnownSymbols.z12789, the body runs per
 * frame through call with label 0 or 2. Cases 2 and 3 accept only an empty argument list and
 * forward to functions looked up by name. A failed match returns the empty stream, exp when it is
 * a symbol, or throws OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
[Serializable]
public class QueryClosure3 : ClosureAtom
{
    public QueryClosure3(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

    public Flowable InvokeNamedFunctionNoArgs (Environment env, Globals globals) { return env.lookupVariable (Closures6.KnownSymbols.z14691).apply (Compound.nil, null, globals); }

    /// <summary>
    /// Builds the argument list by applying crossCons to the value of m2644 over the empty list,
    /// and passes it to the function bound to m2624.
    /// </summary>
    public Flowable InvokeCrossProduct (Environment env, Globals globals) { return env.lookupVariable (Closures6.KnownSymbols.m2624).apply (env.lookupVariable (Closures6.KnownSymbols.m2644).crossCons (Compound.nil), null, globals); }

    public Flowable ExtractSingleArgument (Compound exp, Environment env, Globals globals) 
    {
        Frame cframe = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return EvaluateQueryArgument(exp.car, cframe, env, globals);
        else return KStream.theEmptyStream;
    }

    public Flowable EvaluateQueryArgument (Sexp exp, Frame cframe, Environment env, Globals globals) 
    {
        // MatchFunctor reassigns only its own copy of exp, so udata1002 still holds the original
        // element, and BindValue binds z12761 to that whole expression, functor included.
        Flowable matched = MatchFunctor (exp, cframe, env, globals);
        Object[] udata1002 = new Object [] {exp, env, globals};
        // For (m2624 a) the match yields the empty frame, and the label 1 continuation turns it
        // into a frame in which z12761 is bound to the original element (m2624 a).
        return matched.flatmap (new GenericInternalFunction (this, 1, udata1002));
    }

    public Flowable MatchFunctor (Sexp exp, Frame cframe, Environment env, Globals globals) 
    {
        // Only an application of m2624 with exactly one argument gets through CheckSingleItem, and
        // the argument itself is not inspected.
        if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, Closures6.KnownSymbols.m2624)) != null) return CheckSingleItem(((Compound) exp).cdr, cframe, env, globals);
        else return KStream.theEmptyStream;
    }

    public Flowable CheckSingleItem (Compound exp, Frame cframe, Environment env, Globals globals) 
    {
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe;
        else return KStream.theEmptyStream;
    }

    /// <summary>
    /// Relies on z12761 being bound in env, which the frame built by BindValue supplies in case 1.
    /// First it defines m2772 as the result of applying the function from MUtils.the_sexecuting to
    /// the value of m2644, forcing every solution. Then it applies m2760 to m2772 and z12761 and
    /// forces that too. The definition has to come first, because the second call and the return
    /// both look m2772 up.
    /// </summary>
    public Flowable DefineAndSolve (Environment env, Globals globals) 
    {
        ((Sexp) env.defineVariable (Closures6.KnownSymbols.m2772, MUtils.the_sexecuting (Closures6.KnownSymbols.m2766, env.lookupVariable (Closures6.KnownSymbols.z12761)).apply (env.lookupVariable (Closures6.KnownSymbols.m2644).crossCons (Compound.nil), null, globals))).forceAllSolutions();
        env.lookupVariable (Closures6.KnownSymbols.m2760).apply (env.lookupVariable (Closures6.KnownSymbols.m2772).crossCons (env.lookupVariable (Closures6.KnownSymbols.z12761).crossCons (Compound.nil)), null, globals).forceAllSolutions();
        return env.lookupVariable (Closures6.KnownSymbols.m2772);
    }

    public Flowable ExtractQueryArgument (Compound exp, Environment env, Globals globals) 
    {
        Frame cframe = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return MatchQueryFunctor(exp.car, cframe, env, globals);
        else return KStream.theEmptyStream;
    }

    public Flowable MatchQueryFunctor (Sexp exp, Frame cframe, Environment env, Globals globals) 
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, Closures6.KnownSymbols.z12809)) != null) return CheckEmptyArguments(((Compound) exp).cdr, cframe, env, globals);
        else return KStream.theEmptyStream;
    }

    public Flowable CheckEmptyArguments (Compound exp, Frame cframe, Environment env, Globals globals) 
    {
        // Together with MatchQueryFunctor, this means only a bare application of z12809 with no
        // arguments matches.
        if (exp == Compound.nil) return cframe;
        else return KStream.theEmptyStream;
    }

    public Flowable ReturnItemsVariable (Environment env, Globals globals) { return env.lookupVariable (Closures6.KnownSymbols.m2644); }

    public override Flowable call (int label, Object[] state, Sexp arg)
    {
        // Continuations for the flatmaps in apply and EvaluateQueryArgument. Labels 0 and 2 adjoin
        // each frame to the captured environment, keep it in InternalFunction.addjoinresult and
        // run the matching body. Label 1 unpacks the exp, env and globals packed by
        // EvaluateQueryArgument.
        switch (label) {
            case 0: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); return ReturnItemsVariable (InternalFunction.addjoinresult, (Globals) state[0]);
            case 1: return BindValue ((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
            case 2: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); return DefineAndSolve (InternalFunction.addjoinresult, (Globals) state[0]);
            default: return null;
        }
    }

    private int closureid = 0;

    public override Flowable apply (Compound args, Flowable exp, Globals globals) 
    {
        Flowable result = null;
        Flowable tresult = null;
        Object[] udata1001;

        switch (closureid) {
            case 3:
                if (args == Compound.nil) {
                    result = InvokeNamedFunctionNoArgs (env.adjoin ((Frame) (tresult = PairFrame.nil).getHead()), globals);
                }
                else tresult = KStream.theEmptyStream;
                break;
            case 2:
                if (args == Compound.nil) {
                    result = InvokeCrossProduct (env.adjoin ((Frame) (tresult = PairFrame.nil).getHead()), globals);
                }
                else tresult = KStream.theEmptyStream;
                break;
            case 1:
                if ((tresult = ExtractSingleArgument (args, env, globals)) != KStream.theEmptyStream) {
                    // Any exp other than z12789 runs DefineAndSolve once, for the first frame
                    // only.
                    if (exp != Closures6.KnownSymbols.z12789) { 
                        result = DefineAndSolve (env.adjoin ((Frame) tresult.getHead()), globals);
                    }
                    else {

                        udata1001 = new Object [] {globals};
                        result = tresult.flatmap (new GenericInternalFunction (this, 2, udata1001));
                    }
                }
                break;
            case 0:
                if ((tresult = ExtractQueryArgument (args, env, globals)) != KStream.theEmptyStream) {
                    if (exp != Closures6.KnownSymbols.z12789) { 
                        result = ReturnItemsVariable (env.adjoin ((Frame) tresult.getHead()), globals);
                    }
                    else {

                        udata1001 = new Object [] {globals};
                        result = tresult.flatmap (new GenericInternalFunction (this, 0, udata1001));
                    }
                }
                break;
        }
        if (tresult == KStream.theEmptyStream) {
            if (exp == Closures6.KnownSymbols.z12789) result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException (exp);
        }
        return result;
    }

    /// <summary>
    /// Extends the match frame rather than the environment; the frame returned by addBinding is the
    /// one handed back.
    /// </summary>
    public Flowable BindValue (Sexp exp, Frame cframe, Environment env, Globals globals) 
    {
        cframe = cframe.addBinding(new Binding (Closures6.KnownSymbols.z12761, (Flowable) exp));
        return cframe;
    }

}
}
