/*
 * Implements four closure bodies, selected by closureid, each of which matches its argument list
 * against a fixed pattern before producing a value. A pattern yields PairFrame.nil as the match
 * frame, or KStream.theEmptyStream when it fails. On a match, the frame is adjoined to the
 * captured environment and the body runs there. When exp is the symbol KnownSymbols.z12789, the
 * body is mapped over the frames by a GenericInternalFunction that calls back into call with label
 * 0. A failed match returns the empty stream, exp itself when it is a symbol, or an
 * OutOfTheLanguageException.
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
public class JoinClosure : ClosureAtom
{
    public JoinClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

    /// <summary>
    /// Matches an argument list of exactly one element: for (x) the element goes on to
    /// ProcessArgument, while () or (x y) give the empty stream.
    /// </summary>
    public Flowable ProcessSingleArgument (Compound exp, Environment env, Globals globals) 
    {
        Frame cframe = PairFrame.nil;
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return ProcessArgument(exp.car, cframe, env, globals);
        else return KStream.theEmptyStream;
    }

    public Flowable ProcessArgument (Sexp exp, Frame cframe, Environment env, Globals globals) 
    {
        // wfeFunctorCheckExpression returns null unless exp has the functor KnownSymbols.z14691,
        // and FinishArguments then requires nothing after the functor, so only a bare application
        // of that functor matches.
        if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, Closures6.KnownSymbols.z14691)) != null) return FinishArguments(((Compound) exp).cdr, cframe, env, globals);
        else return KStream.theEmptyStream;
    }

    public Flowable FinishArguments (Compound exp, Frame cframe, Environment env, Globals globals) 
    {
        if (exp == Compound.nil) return cframe;
        else return KStream.theEmptyStream;
    }

    public Flowable ReturnTrue (Environment env, Globals globals) { return Globals.TRUE; }

    public Flowable ReturnFrameIfEmpty (Compound exp, Environment env, Globals globals) 
    {
        Frame cframe = PairFrame.nil;
        // Accepts any single element without inspecting it, so (x) yields the empty frame whatever
        // x is.
        if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe;
        else return KStream.theEmptyStream;
    }

    public Flowable ReturnFalse (Environment env, Globals globals) { return Globals.FALSE; }

    public Flowable InvokeNamedFunctionNoArgs (Environment env, Globals globals) { return env.lookupVariable (Closures6.KnownSymbols.z14691).apply (Compound.nil, null, globals); }

    /// <summary>
    /// The one-element list holding TypeLabels.m4694 is built on first use and stored in
    /// TypeLabels.z14695, so later calls reuse that same Compound.
    /// </summary>
    public Flowable InvokeWithCachedArguments (Environment env, Globals globals) { return env.lookupVariable (Closures6.KnownSymbols.m2742).apply (TypeLabels.z14695 != null ? (Compound) TypeLabels.z14695 : (Compound) (TypeLabels.z14695 = new Compound ((Sexp) TypeLabels.m4694, Compound.nil)), null, globals); }

    public override Flowable call (int label, Object[] state, Sexp arg)
    {
        switch (label) {
            // Continuation for the flatmap in case 3: each frame is adjoined to the closure's
            // captured environment, the result is kept in InternalFunction.addjoinresult, and
            // Globals.TRUE is returned; state[0] is the Globals packed by apply.
            case 0: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead()); return ReturnTrue (InternalFunction.addjoinresult, (Globals) state[0]);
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
                if ((tresult = ProcessSingleArgument (args, env, globals)) != KStream.theEmptyStream) {
                    // Any exp other than z12789 uses only the first frame, while z12789 runs the
                    // body for every frame through the flatmap continuation.
                    if (exp != Closures6.KnownSymbols.z12789) { 
                        result = ReturnTrue (env.adjoin ((Frame) tresult.getHead()), globals);
                    }
                    else {

                        udata1001 = new Object [] {globals};
                        result = tresult.flatmap (new GenericInternalFunction (this, 0, udata1001));
                    }
                }
                break;
            case 2:
                if ((tresult = ReturnFrameIfEmpty (args, env, globals)) != KStream.theEmptyStream) {
                    result = ReturnFalse (env.adjoin ((Frame) tresult.getHead()), globals);
                }
                break;
            case 1:
                if (args == Compound.nil) {
                    // Assigning PairFrame.nil to tresult marks the match as successful, so the
                    // fallback after the switch is skipped.
                    result = InvokeNamedFunctionNoArgs (env.adjoin ((Frame) (tresult = PairFrame.nil).getHead()), globals);
                }
                else tresult = KStream.theEmptyStream;
                break;
            case 0:
                if (args == Compound.nil) {
                    result = InvokeWithCachedArguments (env.adjoin ((Frame) (tresult = PairFrame.nil).getHead()), globals);
                }
                else tresult = KStream.theEmptyStream;
                break;
        }
        if (tresult == KStream.theEmptyStream) {
            if (exp == Closures6.KnownSymbols.z12789) result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException (exp);
        }
        return result;
    }

}
}
