/*
 * Runs two near-identical walks over the runtime's primitives table. Each walk turns the table
 * into a list, sorts it with a comparator closure, steps through the sorted segment one item at a
 * time, and formats a line from a counter Key, X and Y for each item. EvalTopLevel (closure 3)
 * writes each line to the current output port and then a newline. EvalDefineFunction (closure 0)
 * builds the lines into State and returns it. apply picks a pattern matcher by closureid, binds X,
 * Y, A or B in a frame, then runs a body; ifmethod and call are the numbered continuations that
 * if-functions, flatmaps and promises call back into, and Key, Pairs, DoubleState, X and State are
 * environment variables these steps share.
 */
using Zenletia.Kablok.Runtime.helper;
using Zenletia.Kablok.Runtime.environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.delayer;
using Zenletia.Kablok.Runtime.attribute;
using Zenletia.Kablok.Runtime.classType;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper
{
namespace Bootstrap {
/// <summary>
/// Each instance is one closure whose behaviour is chosen by closureid; apply handles ids 0 to 5. A
/// call whose exp is CallXOperatorSymbol asks for every matching frame, and any other exp asks for
/// just the first.
/// </summary>
[System.Serializable()]
public class EvalClosure : ClosureAtom {
    /// <summary>
    /// Branch bodies for RunLoop (565 to 568) and RunLoopAlt (561 to 564). The first if turns the
    /// predicate into TRUE or FALSE and the second branches on that. Traced either way round, an
    /// empty DoubleState reaches the Break call (567 or 563) and a non-empty one reaches AssignStep
    /// or AssignStepAlt (568 or 564).
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
     {
          Flowable result = null;
          switch (label)
          {
               case 563:
                    // Calls the procedure bound to BreakSymbol with no arguments; this is the only
                    // branch that does not consume an item.
                    result = (Flowable)env.lookupVariable(Symbols.BreakSymbol).apply(Compound.nil, null, globals);
                    break;
               case 564:
                    result = (Flowable) AssignStepAlt(env,globals);
                    break;
               case 561:
                    result = (Flowable) Globals.TRUE;
                    break;
               case 562:
                    result = (Flowable) Globals.FALSE;
                    break;
               case 565:
                    result = Globals.TRUE;
                    break;
               case 566:
                    result = Globals.FALSE;
                    break;
               case 567:
                    result = (Flowable)env.lookupVariable(Symbols.BreakSymbol).apply(Compound.nil, null, globals);
                    break;
               case 568:
                    result = (Flowable) AssignStep(env,globals);
                    break;
          }
          return result;
     }
    /// <summary>
    /// Body of closure 3, which takes no arguments. It resets Key to 0, then builds Pairs: the
    /// primitives table becomes a segment, then a list, sorted with a new closure 4 as the ordering
    /// procedure. Each define is forced so the binding exists before the next step reads it.
    /// </summary>
    public Flowable EvalTopLevel(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(Symbols.KeySymbol, (Flowable)Constants.ZeroAtom)).forceAllSolutions();

        ((Sexp)env.defineVariable(Symbols.PairsSymbol, env.lookupVariable(Symbols.SortSymbol).apply(env.lookupVariable(Symbols.ListSymbol).apply(env.lookupVariable(Symbols.HashtableToSegmentSymbol).apply(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons((Flowable)Compound.nil), null, globals).crossAppend((Flowable)Compound.nil), null, globals).crossCons((Flowable)new EvalClosure(4,env,globals).crossCons((Flowable)Compound.nil)), null, globals))).forceAllSolutions();

        // Forcing runs the whole walk, one printed line per entry, before the trailing newline
        // below is written.
        EvalBody(env, globals).forceAllSolutions();

        env.lookupVariable(Symbols.NewlineSymbol).apply(Compound.nil, null, globals).forceAllSolutions();

        // The result is this constant, not the printed text; the output has already gone to the
        // port.
        return Constants.EmptyString;
    }
/// <summary>
/// Opens a child scope holding X, set to the result of calling Fail, and DoubleState, a segment
/// built from Pairs. These are the bindings AssignStep later targets from deeper scopes, so they
/// must exist here, above the loop.
/// </summary>
public Flowable EvalBody(Environment env, Globals globals) {
    env = new Environment(env);

    ((Sexp) env.defineVariable(Symbols.XSymbol, env.lookupVariable(Symbols.FailSymbol).apply(Compound.nil, null, globals))).forceAllSolutions();

    ((Sexp) env.defineVariable(Symbols.DoubleStateSymbol, env.lookupVariable(Symbols.ListToSegmentSymbol).apply(env.lookupVariable(Symbols.PairsSymbol).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();

    // EvalScope adds one more environment level before running the guarded loop.
    return EvalScope(env, globals);
}
public Flowable EvalScope(Environment env, Globals globals) {
    env = new Environment(env);

    (EvalProtected(env, globals)).forceAllSolutions();

    // The loop's outcome is discarded; callers only see nil.
    return Compound.nil ;
}
/// <summary>
/// Lets a thrown value out of the loop as a normal result only when its type equals the quoted End
/// symbol; any other type is rethrown unchanged. Example: a throw of type 'End with contents c
/// makes EvalProtected return c.
/// </summary>
public Flowable HandleThrow(UserThrownKablokException c, Environment env, Globals globals) {
    if (this.MatchQuoted(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream)
        throw (c);
    return c.getContents();
}
/// <summary>
/// Empty or single-element streams pass through. Otherwise the head is interleaved with a promise
/// for call label 7, which takes the tail later, so each later tail step is also guarded by
/// HandleThrow.
/// </summary>
public Flowable InterleaveRest(Flowable result, Environment env, Globals globals) {
    if (result == KStream.theEmptyStream || result.isSingletonStream())
        return result;
    return result.getHead().interleave(new GenericPromise(this, 7, new object[] { result, env, globals }));
}
/// <summary>
/// Runs RunLoop under the End-throw handler. A handled throw's contents become the result;
/// otherwise the normal result goes through InterleaveRest.
/// </summary>
public Flowable EvalProtected(Environment env, Globals globals) {
    Flowable result = null, exception = null;
    try { result = (RunLoop(env, globals));
    } catch (UserThrownKablokException uke) { exception = HandleThrow(uke, env, globals); }

    if (exception == null) 
        exception = InterleaveRest(result, env, globals);

    return exception;
}
/// <summary>
/// Succeeds with the given frame only when exp equals the quoted End symbol. The empty stream
/// signals no match, and HandleThrow tests for exactly that value.
/// </summary>
public Flowable MatchQuoted(Sexp exp, Frame cframe, Environment env, Globals globals) {
    Flowable result = null;
    if (!exp.equalp(new QuotedAtom(Symbols.EndSymbol))) {
    return KStream.theEmptyStream;}   //If clause

    result = cframe;
    return result;
}
/// <summary>
/// Each pass applies the empty-segment predicate to DoubleState and branches through ifmethod
/// labels 566/565, then 568/567. The while has no exit condition, so the method is left only by an
/// exception.
/// </summary>
public Flowable RunLoop(Environment env, Globals globals) {
    while (true)
    env.lookupVariable(Symbols.EmptySegmentPredicateSymbol).apply(env.lookupVariable(Symbols.DoubleStateSymbol).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(566, 565, this, env, globals)).flatmap(new ifinternalfunction(568, 567, this, env, globals)).forceAllSolutions();

    return Globals.TRUE;
}
/// <summary>
/// One loop step: applies a new closure 5 to the first item of DoubleState and stores the result in
/// X, then drops that item with SegmentRest. Swapping the two sets would skip the first item. The
/// loop reaches its empty case only because SegmentRest shrinks DoubleState.
/// </summary>
public Flowable AssignStep(Environment env, Globals globals) {
    // This environment defines nothing, so both sets below target the bindings made in EvalBody.
    env = new Environment(env);

    env.setVariable(Symbols.XSymbol, new EvalClosure(5,env,globals).apply(env.lookupVariable(Symbols.SegmentFirstSymbol).apply(env.lookupVariable(Symbols.DoubleStateSymbol).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil), null, globals)).forceAllSolutions();

    env.setVariable(Symbols.DoubleStateSymbol, env.lookupVariable(Symbols.SegmentRestSymbol).apply(env.lookupVariable(Symbols.DoubleStateSymbol).crossCons((Flowable)Compound.nil), null, globals)).forceAllSolutions();

    return Compound.nil ;
}
/// <summary>
/// Matcher for closure 5: the argument list must hold exactly one element. Zero or two arguments
/// give the empty stream, which apply treats as no match.
/// </summary>
public Flowable ParseSingleForm(Compound exp, Environment env, Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp != Compound.nil &&
        exp.cdr == Compound.nil)
        return ParseListForm(exp.car, cframe, env, globals);
    return KStream.theEmptyStream;}
/// <summary>
/// The element must be a ListAtom; its expanded content is matched next.
/// </summary>
public Flowable ParseListForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is ListAtom)
    return BindFirstArg(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
    return KStream.theEmptyStream;}
/// <summary>
/// Binds the first content element to X. The rest, closed with withEndingAtomToKons, must be
/// non-empty and goes on to the Entry functor check.
/// </summary>
public Flowable BindFirstArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.XSymbol, (Flowable)exp.car));
        exp = exp.cdr;}
    else return KStream.theEmptyStream;

    if (exp != Compound.nil) 
        return ParseTail(exp.withEndingAtomToKons(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return ParseFunctor(exp, cframe, env, globals);
}
/// <summary>
/// wfeFunctorCheckExpression gives null when exp is not an Entry functor form; otherwise the cdr of
/// its result, the arguments, is matched.
/// </summary>
public Flowable ParseFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, Symbols.EntrySymbol)) != null)
    return BindSingleArg(((Compound)exp).cdr, cframe, env, globals);
    return KStream.theEmptyStream;}
/// <summary>
/// The argument list must have exactly two elements: the first is bound to Y and the second is
/// skipped. Example: arguments (p q) give a frame with X and Y=p; (p) or (p q r) give the empty
/// stream.
/// </summary>
public Flowable BindSingleArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(Symbols.YSymbol, (Flowable)exp.car));
        exp = exp.cdr;
        exp = exp.cdr;

        // The frame itself serves as the one-solution result.
        return cframe;
    }
    return KStream.theEmptyStream;}
/// <summary>
/// Body of closure 5: calls Format on the current output port with BindingFormat, the value
/// returned by setting Key to 1 plus Key, X, and Y converted by its ToString. Starting from Key 0,
/// the first item is formatted as Key becomes 1, the second as it becomes 2, and so on.
/// </summary>
public Flowable EvalCollect(Environment env, Globals globals) {
    return env.lookupVariable(Symbols.FormatSymbol).apply(env.lookupVariable(Symbols.CurrentOutputPortSymbol).apply(Compound.nil, null, globals).crossCons(((Sexp)Constants.BindingFormat).crossCons(env.setVariable(Symbols.KeySymbol, env.lookupVariable(Symbols.PlusSymbol).apply(((Sexp)Constants.OneAtom).crossCons(env.lookupVariable(Symbols.KeySymbol).crossCons((Flowable)Compound.nil)), null, globals)).crossCons(env.lookupVariable(Symbols.XSymbol).crossCons(MUtils.the_sexecuting(Symbols.ToStringSymbol, env.lookupVariable(Symbols.YSymbol)).apply(Compound.nil, null, globals).crossCons((Flowable)Compound.nil))))), null, globals);
}
/// <summary>
/// Comparator matcher for closure 4, taking two items. The first must be a ListAtom whose head
/// binds A and whose Entry tail binds B. Each frame it yields goes through call label 4 to match
/// the remaining arguments.
/// </summary>
public Flowable ParseFlatmapArgs(Compound exp, Environment env, Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp != Compound.nil)
        return ParseFirstForm(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 4, new object[] { exp.cdr, env, globals }));
    return KStream.theEmptyStream;}
/// <summary>
/// The remaining arguments must be exactly one item, matched the same way but binding X and Y, so
/// the comparator accepts only two arguments.
/// </summary>
public Flowable ParseLastArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil &&
        exp.cdr == Compound.nil)
        return ParseListLast(exp.car, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseListLast(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is ListAtom)
    return BindListFirst(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindListFirst(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.XSymbol, (Flowable)exp.car));
        exp = exp.cdr;}
    else return KStream.theEmptyStream;

    if (exp != Compound.nil) 
        return ParseRestForm(exp.withEndingAtomToKons(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseRestForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return ParseRestFunctor(exp, cframe, env, globals);
}
public Flowable ParseRestFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, Symbols.EntrySymbol)) != null)
    return BindRestArg(((Compound)exp).cdr, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindRestArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(Symbols.YSymbol, (Flowable)exp.car));
        exp = exp.cdr;
        exp = exp.cdr;

        return cframe;
    }
    return KStream.theEmptyStream;}
/// <summary>
/// Same shape as ParseListForm, but the head is bound to A instead of X.
/// </summary>
public Flowable ParseFirstForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is ListAtom)
    return BindFirstFormName(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindFirstFormName(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.ASymbol, (Flowable)exp.car));
        exp = exp.cdr;}
    else return KStream.theEmptyStream;

    if (exp != Compound.nil) 
        return ParseNamedTail(exp.withEndingAtomToKons(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseNamedTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return ParseNamedFunctor(exp, cframe, env, globals);
}
public Flowable ParseNamedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, Symbols.EntrySymbol)) != null)
    return BindNamedArg(((Compound)exp).cdr, cframe, env, globals);
    return KStream.theEmptyStream;}
/// <summary>
/// Same two-element rule as BindSingleArg, binding B.
/// </summary>
public Flowable BindNamedArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(Symbols.BSymbol, (Flowable)exp.car));
        exp = exp.cdr;
        exp = exp.cdr;

        return cframe;
    }
    return KStream.theEmptyStream;}
/// <summary>
/// Body of closure 4: applies the procedure bound to StringCiLessEqualSymbol to A and X, the heads
/// of the two compared items. B and Y are matched but not read here.
/// </summary>
public Flowable EvalPairCall(Environment env, Globals globals) {
    return env.lookupVariable(Symbols.StringCiLessEqualSymbol).apply(env.lookupVariable(Symbols.ASymbol).crossCons(env.lookupVariable(Symbols.XSymbol).crossCons((Flowable)Compound.nil)), null, globals);
}
/// <summary>
/// Body of closure 0, which takes no arguments: the same walk as EvalTopLevel, but lines go into
/// State instead of being printed. State starts as Format called with nil and NewlineFormat; that
/// argument list is built once and cached in Constants.PendingCompound for later calls.
/// </summary>
public Flowable EvalDefineFunction(Environment env, Globals globals) {
    Environment tenv = env;
    Compound pending = Constants.PendingCompound;
    if (pending == null) {
        pending = new Compound((Sexp)Compound.nil, new Compound((Sexp)Constants.NewlineFormat, Compound.nil));
        Constants.PendingCompound = pending;
    }
    ((Sexp) tenv.defineVariable(Symbols.StateSymbol, env.lookupVariable(Symbols.FormatSymbol).apply(pending, null, globals))).forceAllSolutions();

    ((Sexp) env.defineVariable(Symbols.KeySymbol, (Flowable)Constants.ZeroAtom)).forceAllSolutions();

    ((Sexp) env.defineVariable(Symbols.PairsSymbol, env.lookupVariable(Symbols.SortSymbol).apply(env.lookupVariable(Symbols.ListSymbol).apply(env.lookupVariable(Symbols.HashtableToSegmentSymbol).apply(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons((Flowable)Compound.nil), null, globals).crossAppend((Flowable)Compound.nil), null, globals).crossCons((Flowable)new EvalClosure(1,env,globals).crossCons((Flowable)Compound.nil)), null, globals))).forceAllSolutions();

   // Runs the collecting walk; its own result is discarded.
   EvalBlockSetup(env, globals).forceAllSolutions();

   // Returns State as left by the last AssignEnvironment, or the initial Format result when Pairs
   // is empty.
   return env.lookupVariable(Symbols.StateSymbol);
}
/// <summary>
/// Same scope layout as EvalBody, for the walk that builds State.
/// </summary>
public Flowable EvalBlockSetup(Environment env, Globals globals) {
    env = new Environment(env);

    ((Sexp) env.defineVariable(Symbols.XSymbol, env.lookupVariable(Symbols.FailSymbol).apply(Compound.nil, null, globals))).forceAllSolutions();

    ((Sexp) env.defineVariable(Symbols.DoubleStateSymbol, env.lookupVariable(Symbols.ListToSegmentSymbol).apply(env.lookupVariable(Symbols.PairsSymbol).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();

    return EvalBlockScope(env, globals);
}
public Flowable EvalBlockScope(Environment env, Globals globals) {
    env = new Environment(env);

    (EvalGuardedAlt(env, globals)).forceAllSolutions();

    return Compound.nil ;
}
/// <summary>
/// Same End-only handling as HandleThrow; the continuation in call label 3 also uses it.
/// </summary>
public Flowable HandleThrowAlt(UserThrownKablokException c, Environment env, Globals globals) {
    if (this.MatchQuotedAlt(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream)
        throw (c);
    return c.getContents();
}
/// <summary>
/// Same as InterleaveRest, but the promise uses call label 3.
/// </summary>
public Flowable InterleaveAlt(Flowable result, Environment env, Globals globals) {
    if (result == KStream.theEmptyStream || result.isSingletonStream())
        return result;
    return result.getHead().interleave(new GenericPromise(this, 3, new object[] { result, env, globals }));
}
public Flowable EvalGuardedAlt(Environment env, Globals globals) {
    Flowable result = null, exception = null;
    try { result = (RunLoopAlt(env, globals));
    } catch (UserThrownKablokException uke) { exception = HandleThrowAlt(uke, env, globals); }

    if (exception == null) 
        exception = InterleaveAlt(result, env, globals);

    return exception;
}
public Flowable MatchQuotedAlt(Sexp exp, Frame cframe, Environment env, Globals globals) {
    Flowable result = null;
    if (!exp.equalp(new QuotedAtom(Symbols.EndSymbol))) {
    return KStream.theEmptyStream;}   //If clause

    result = cframe;
    return result;
}
/// <summary>
/// Same loop as RunLoop, branching through labels 562/561, then 564/563.
/// </summary>
public Flowable RunLoopAlt(Environment env, Globals globals) {
    while (true)
    env.lookupVariable(Symbols.EmptySegmentPredicateSymbol).apply(env.lookupVariable(Symbols.DoubleStateSymbol).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(562, 561, this, env, globals)).flatmap(new ifinternalfunction(564, 563, this, env, globals)).forceAllSolutions();

    return Globals.TRUE;
}
/// <summary>
/// Same step as AssignStep, but the item goes to a new closure 2, whose body updates State.
/// </summary>
public Flowable AssignStepAlt(Environment env, Globals globals) {
    env = new Environment(env);

    env.setVariable(Symbols.XSymbol, new EvalClosure(2,env,globals).apply(env.lookupVariable(Symbols.SegmentFirstSymbol).apply(env.lookupVariable(Symbols.DoubleStateSymbol).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil), null, globals)).forceAllSolutions();

    env.setVariable(Symbols.DoubleStateSymbol, env.lookupVariable(Symbols.SegmentRestSymbol).apply(env.lookupVariable(Symbols.DoubleStateSymbol).crossCons((Flowable)Compound.nil), null, globals)).forceAllSolutions();

    return Compound.nil ;
}
/// <summary>
/// Matcher for closure 2, with the same shape as closure 5's: one ListAtom binding X, plus an Entry
/// form with two arguments binding Y.
/// </summary>
public Flowable ParseAltForm(Compound exp, Environment env, Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp != Compound.nil &&
        exp.cdr == Compound.nil)
        return ParseAltList(exp.car, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseAltList(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is ListAtom)
        return BindAltFirst(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindAltFirst(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.XSymbol, (Flowable)exp.car));
        exp = exp.cdr;}
    else return KStream.theEmptyStream;

    if (exp != Compound.nil) 
        return ParseAltTail(exp.withEndingAtomToKons(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseAltTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return ParseAltFunctor(exp, cframe, env, globals);
}
public Flowable ParseAltFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, Symbols.EntrySymbol)) != null)
    return BindAltArg(((Compound)exp).cdr, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindAltArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(Symbols.YSymbol, (Flowable)exp.car));
        exp = exp.cdr;
        exp = exp.cdr;

        return cframe;
    }
    return KStream.theEmptyStream;}
/// <summary>
/// Body of closure 2: replaces State with Format(nil, ReportFormat, State, the result of setting
/// Key to 1 plus Key, X, and Y's ToString). The old State is an argument, so each new State is
/// built from the previous one.
/// </summary>
public Flowable AssignEnvironment(Environment env, Globals globals) {
    return env.setVariable(Symbols.StateSymbol, env.lookupVariable(Symbols.FormatSymbol).apply(((Sexp)Compound.nil).crossCons(((Sexp)Constants.ReportFormat).crossCons(env.lookupVariable(Symbols.StateSymbol).crossCons(env.setVariable(Symbols.KeySymbol, env.lookupVariable(Symbols.PlusSymbol).apply(((Sexp)Constants.OneAtom).crossCons(env.lookupVariable(Symbols.KeySymbol).crossCons((Flowable)Compound.nil)), null, globals)).crossCons(env.lookupVariable(Symbols.XSymbol).crossCons(MUtils.the_sexecuting(Symbols.ToStringSymbol, env.lookupVariable(Symbols.YSymbol)).apply(Compound.nil, null, globals).crossCons((Flowable)Compound.nil)))))), null, globals));
}
/// <summary>
/// Matcher for closure 1, with the same shape as closure 4's: A and B come from the first item,
/// then call label 0 matches the second item for X and Y.
/// </summary>
public Flowable ParseLeadingForm(Compound exp, Environment env, Globals globals) {
    Frame cframe = PairFrame.nil;
    if (exp != Compound.nil)
        return ParseLeadingAtom(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
    return KStream.theEmptyStream;}
/// <summary>
/// Exactly one item may remain; more or fewer give the empty stream.
/// </summary>
public Flowable ParseOneForm(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil &&
        exp.cdr == Compound.nil)
        return ParseOneAtom(exp.car, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseOneAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is ListAtom)
        return BindOneFirst(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindOneFirst(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.XSymbol, (Flowable)exp.car));
        exp = exp.cdr;}
    else return KStream.theEmptyStream;

    if (exp != Compound.nil) 
        return ParseOneTail(exp.withEndingAtomToKons(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseOneTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return ParseOneFunctor(exp, cframe, env, globals);
}
public Flowable ParseOneFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, Symbols.EntrySymbol)) != null)
    return BindOneArg(((Compound)exp).cdr, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindOneArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(Symbols.YSymbol, (Flowable)exp.car));
        exp = exp.cdr;
        exp = exp.cdr;

        return cframe;
    }
    return KStream.theEmptyStream;}
/// <summary>
/// Same shape as ParseFirstForm, binding the head to A and the Entry argument to B.
/// </summary>
public Flowable ParseLeadingAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is ListAtom)
        return BindLeadingFirst(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindLeadingFirst(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp != Compound.nil) {
        cframe = cframe.addBinding(new Binding(Symbols.ASymbol, (Flowable)exp.car));
        exp = exp.cdr;}
    else return KStream.theEmptyStream;

    if (exp != Compound.nil) 
        return ParseLeadingTail(exp.withEndingAtomToKons(), cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable ParseLeadingTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
    return ParseLeadingFunctor(exp, cframe, env, globals);
}
public Flowable ParseLeadingFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, Symbols.EntrySymbol)) != null)
    return BindLeadingArg(((Compound)exp).cdr, cframe, env, globals);
    return KStream.theEmptyStream;}
public Flowable BindLeadingArg(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp.Length() == 2) {
        cframe = cframe.addBinding(new Binding(Symbols.BSymbol, (Flowable)exp.car));
        exp = exp.cdr;
        exp = exp.cdr;

        return cframe;
    }
    return KStream.theEmptyStream;}
/// <summary>
/// Body of closure 1: the same comparison as EvalPairCall, used as the ordering procedure for
/// EvalDefineFunction's sort.
/// </summary>
public Flowable EvalRecordSet(Environment env, Globals globals) {
    return env.lookupVariable(Symbols.StringCiLessEqualSymbol).apply(env.lookupVariable(Symbols.ASymbol).crossCons(env.lookupVariable(Symbols.XSymbol).crossCons((Flowable)Compound.nil)), null, globals);
}
    /// <summary>
    /// Continuation bodies by label. Labels 0 and 4 finish the two-item comparator matches. Labels
    /// 1, 2, 5 and 6 run a body in env adjoined with the matched frame, the head of arg. Labels 3
    /// and 7 produce the rest of an interleaved stream.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
     {
          Flowable result = null;
          switch(label)
          {
               case 0:
                    result = (Flowable)ParseOneForm((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
               case 1:
                    // InternalFunction.addjoinresult is a static field, assigned just before it is
                    // read here. The Globals come from state[0], as stored by apply.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = (Flowable)EvalRecordSet(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
               case 2:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = (Flowable)AssignEnvironment(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
               // Forces the tail of the stream saved in state[0]. An End throw raised while doing
               // so is handled as one from RunLoopAlt would be; otherwise the tail is interleaved
               // again, continuing the chain InterleaveAlt started.
               case 3: //lambda  -- Continue or add to the tail of a stream
                    Flowable restOfStream = null, maybeException = null;
                    try { restOfStream = ((Flowable)state[0]).tail(); }
                    catch ( UserThrownKablokException e ) { 
                         maybeException = HandleThrowAlt(e, (Environment)state[1], (Globals)state[2]);
                    }
                    if (maybeException == null) 
                         maybeException = InterleaveAlt(restOfStream , (Environment)state[1], (Globals)state[2]);
                    result = (Flowable)maybeException;
                    break;
               case 4:
                    result = (Flowable)ParseLastArg((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
               case 5:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = (Flowable)EvalPairCall(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
               case 6:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = (Flowable)EvalCollect(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
               // Same continuation as label 3, but for the chain started by InterleaveRest and
               // guarded by HandleThrow.
               case 7: //lambda  -- Continue or add to the tail of a stream
                    Flowable restOfStream2 = null, maybeException2 = null;
                    try { restOfStream2 = ((Flowable)state[0]).tail(); }
                    catch ( UserThrownKablokException e ) { 
                         maybeException2 = HandleThrow(e, (Environment)state[1], (Globals)state[2]);
                    }
                    if (maybeException2 == null) 
                         maybeException2 = InterleaveRest(restOfStream2 , (Environment)state[1], (Globals)state[2]);
                    result = (Flowable)maybeException2;
                    break;
          }
          return result;
     }

    /// <summary>
    /// Chooses which matcher and body apply runs; it is set once at construction.
    /// </summary>
    private int closureid;

    /// <summary>
    /// env is kept by ClosureAtom and is the scope each matched frame is adjoined to.
    /// </summary>
    public EvalClosure(int cid, Environment env, Globals globals) : base (env) {
        closureid =  cid;
    }

    /// <summary>
    /// Matches args with the matcher for closureid, then runs the body. Under CallXOperatorSymbol
    /// every matching frame is run through a flatmap with label 6, 5, 2 or 1; otherwise only the
    /// first frame, taken with getHead, is used.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) { 
          Flowable possibleResult = null, firstOption = null;
          switch (closureid)
          {
               case 5:
                    firstOption =ParseSingleForm(args,env,globals);
                    if (firstOption != KStream.theEmptyStream) {
                        if (exp != Symbols.CallXOperatorSymbol)
                            possibleResult = EvalCollect(env.adjoin((Frame)firstOption.getHead()), globals);
                        else
                            possibleResult = firstOption.flatmap(new GenericInternalFunction(this,6,new object[] { globals }));
                    }
                    break;
               case 4:
                    firstOption =ParseFlatmapArgs(args,env,globals);
                    if (firstOption != KStream.theEmptyStream) {
                        if (exp != Symbols.CallXOperatorSymbol)
                            possibleResult = EvalPairCall(env.adjoin((Frame)firstOption.getHead()), globals);
                        else
                            possibleResult = firstOption.flatmap(new GenericInternalFunction(this,5,new object[] { globals }));
                    }
                    break;
               case 2:
                    firstOption =ParseAltForm(args,env,globals);
                    if (firstOption != KStream.theEmptyStream) {
                        if (exp != Symbols.CallXOperatorSymbol)
                            possibleResult = AssignEnvironment(env.adjoin((Frame)firstOption.getHead()), globals);
                        else
                            possibleResult = firstOption.flatmap(new GenericInternalFunction(this,2,new object[] { globals }));
                    }
                    break;
               case 1:
                    firstOption =ParseLeadingForm(args,env,globals);
                    if (firstOption != KStream.theEmptyStream) {
                        if (exp != Symbols.CallXOperatorSymbol)
                            possibleResult = EvalRecordSet(env.adjoin((Frame)firstOption.getHead()), globals);
                        else
                            possibleResult = firstOption.flatmap(new GenericInternalFunction(this,1,new object[] { globals }));
                    }
                    break;
               // Closures 3 and 0 take no arguments, and any argument list counts as no match.
               // With nil args, the empty frame is adjoined before the body runs.
               case 3:
                    if (args == Compound.nil) {
                        firstOption = PairFrame.nil;
                        possibleResult = EvalTopLevel(env.adjoin((Frame)firstOption.getHead()), globals);
                    } else
                        firstOption = KStream.theEmptyStream;
                   break;
               case 0:
                    if (args == Compound.nil) {
                        firstOption = PairFrame.nil;
                        possibleResult = EvalDefineFunction(env.adjoin((Frame)firstOption.getHead()), globals);
                    } else
                        firstOption = KStream.theEmptyStream;
                   break;
          }

          // No match: under CallXOperatorSymbol the result is the empty stream, meaning no
          // solutions. A symbol exp is returned unchanged, and any other exp raises
          // OutOfTheLanguageException carrying it.
          if (firstOption == KStream.theEmptyStream)
              if (exp == Symbols.CallXOperatorSymbol)
                return KStream.theEmptyStream;
              else if (exp is SymbolAtom)
              {
                  return exp;
              }
              else
              {
                  throw new OutOfTheLanguageException(exp);
              }

            return possibleResult;
     }


} }
}
