/*
 * Matches an argument list against one of four rule clauses, chosen by closureid, and evaluates a
 * result expression in an environment built from the bindings of the match. Each clause is solved
 * as a stream of frames. Each argument solver returns either a frame or the empty stream;
 * alternatives are joined with interleave and a deferred GenericPromise, and later arguments are
 * chained with flatmap over a GenericInternalFunction. Every deferred or chained step carries an
 * integer label and an object[] of captured values, and the call override maps each label back to
 * the method, and the argument order, that created it. apply starts a clause, then runs the body
 * on the first solution, maps the body over all solutions when exp is CallXOperator, or falls back
 * when there is no solution.
 */
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.bindings;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.factory;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

/// <summary>
/// A ClosureAtom whose apply runs one clause selected by closureid, and whose call resumes the
/// deferred steps that clause created. Every deferred step passes this same instance as its closure
/// reference, so call can reach the clause methods.
/// </summary>
[Serializable]
public class QueryClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
    /// <summary>
    /// Clause selector read only by apply: 3 picks CheckEqualityGoal, 2 picks SolveArgumentList, 1
    /// picks SolveFirstBody and 0 picks SolveFourthBody.
    /// </summary>
    int closureid=0;
	
	
	/// <summary>
	/// The environment goes to the base ClosureAtom. apply, and the adjoin cases of call, later use
	/// it through the inherited env member, extending it with a solution frame through env.adjoin.
	/// </summary>
	public QueryClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
	{
		closureid = cid;
	}
    /// <summary>
    /// Clause for closureid 3. It requires exactly three arguments, with the first two equalp to
    /// each other, and returns a fresh frame that binds SameType to the first argument and
    /// Expression to the third. For (a a x) the result binds SameType=a and Expression=x. For (a b
    /// x) or a two-element list it returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEqualityGoal(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // Starts from the empty PairFrame, so the clause sees none of the caller's bindings. Each
        // addBinding result is assigned back to cframe, so later steps see the extended frame.
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        if (exp.Length() == 3)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.SameType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            exp = exp.cdr;
            // The comparison reads the value just bound under SameType rather than the raw first
            // argument, and compares the second argument with it.
            if (!cframe.getBinding(RuleSymbols.SameType).firstValue().equalp(exp.car) )
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Expression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            exp = exp.cdr;
            // The frame itself is the Flowable result. Callers compare it with theEmptyStream and
            // take it back out with getHead().
            return cframe;
        }
        else
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Body for closureid 3. The result is only the third argument, looked up under Expression in
    /// the environment that apply built from the matched frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetOutputValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (env.lookupVariable(RuleSymbols.Expression));
    }
    /// <summary>
    /// Clause for closureid 2. It solves the first argument with SolveFirstAlternative on an empty
    /// frame. Then, for each frame that step yields, label 15 continues with the remaining
    /// arguments through SolveArgumentListInFrame. An empty argument list gives the empty stream at
    /// once.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveArgumentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            
            // The first argument starts from an empty frame, so the clause's bindings come only
            // from its own arguments.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = SolveFirstAlternative(exp.car, cframe, env, globals);
            QueryClosure closref = this;
            int closlabel = 15;
            // Captured values are in the order that case 15 of call reads them: the rest of the
            // list, then the environment, then globals. The frame arrives as the flatmap argument
            // instead.
            object[] clostate = { exp.cdr ,env,globals };
            // flatmap runs label 15 once per frame produced by the first argument and combines the
            // continuations' streams into one result.
            return @this1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closref, closlabel, clostate));
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Second step of the closureid 2 clause. It matches the second argument with
    /// SolveGoalWithInterleave in the incoming frame, then label 14 hands the remaining list to
    /// BindSingleArgument for each frame. With fewer than two arguments the list is nil here and no
    /// solution is produced.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveArgumentListInFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = SolveGoalWithInterleave(exp.car, cframe, env, globals);
            QueryClosure closref = this;
            int closlabel = 14;
            object[] clostate = { exp.cdr ,env,globals };
            return @this1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closref, closlabel, clostate));
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;;
    }
    /// <summary>
    /// Final step of the closureid 2 clause. It succeeds only when exactly one element remains, and
    /// binds that element to Expression. The whole clause therefore accepts three arguments; with a
    /// fourth argument cdr is not nil and the result is the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Expression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            return cframe;
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Matches the second argument of the closureid 2 clause by two alternatives. The first,
    /// checked now, is a BooleanMarker functor with no arguments. The second, deferred as label 13,
    /// is an IdMarker functor whose one argument is BoolRenamedName. interleave joins them, so a
    /// term matching either alternative gives a solution.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveGoalWithInterleave(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // The incoming frame is captured for the deferred alternative, so it starts from the same
        // bindings as the first alternative.
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        results1 = ResolveSecondFunctor(exp,cframe,env,globals);
        
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = results1;
        QueryClosure closref = this;
        int closlabel = 13;
        object[] clostate = { exp ,cframe0,env,globals};
        return (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
    }

    /// <summary>
    /// Target of label 13. It only forwards to ResolveFunctorGoal, which keeps each label to a
    /// single entry in call.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchGoalSolve(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveFunctorGoal(exp,cframe,env,globals));
    }
    /// <summary>
    /// A non-null result from wfeFunctorCheckExpression is taken as a Compound headed by the
    /// IdMarker functor, and its cdr is the argument list that MatchEmptyTail checks. A null result
    /// means the functor is different, and the result is the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveFunctorGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null)
            return MatchEmptyTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Accepts an argument list of exactly one element that is equalp to BoolRenamedName, and
    /// returns the frame unchanged. A nil list, a two-element list or a different atom gives the
    /// empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.car.equalp(AtomTable.BoolRenamedName) )
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// First alternative of SolveGoalWithInterleave: a BooleanMarker functor whose argument list
    /// must be empty, as MatchEndOfList checks.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSecondFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.BooleanMarker)) != null)
            return MatchEndOfList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Succeeds only for an empty argument list, and passes the frame through with no new bindings.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Matches the first argument of the closureid 2 clause. The first alternative, checked now, is
    /// a StringMarker functor with no arguments. The second, deferred as label 12, is an IdMarker
    /// functor whose single argument is StringRenamedName. Neither alternative adds bindings, so
    /// each solution is the incoming frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  SolveFirstAlternative(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        results1 = ResolveFunctorWithTail(exp,cframe,env,globals);
        
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = results1;
        QueryClosure closref = this;
        int closlabel = 12;
        object[] clostate = { exp ,cframe0,env,globals};
        return (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
    }

    /// <summary>
    /// Target of label 12; forwards to ResolveFirstFunctor.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFirstGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveFirstFunctor(exp,cframe,env,globals));
    }
    /// <summary>
    /// Second alternative for the first argument of the closureid 2 clause; MatchFinalKeyword
    /// checks its argument list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveFirstFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null)
            return MatchFinalKeyword(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Same rule as MatchEmptyTail but with StringRenamedName: exactly one element, equalp to that
    /// atom, and the frame is returned unchanged.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFinalKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.car.equalp(AtomTable.StringRenamedName) )
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// First alternative of SolveFirstAlternative: a StringMarker functor whose argument list must
    /// be empty.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveFunctorWithTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.StringMarker)) != null)
            return MatchEndOfTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Accepts only an empty argument list; the frame passes through unchanged.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Body for closureid 2. It calls the function bound to QuestionMarker with the three-element
    /// list (value of Expression, OneString, EmptyString). crossCons puts each item in front of the
    /// list built so far, ending with Compound.nil. The inner apply receives null as its exp
    /// argument, and the stream it returns is the result.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CallFirstOperator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (env.lookupVariable(RuleSymbols.QuestionMarker).apply(env.lookupVariable(RuleSymbols.Expression).crossCons(((Sexp)AtomTable.OneString).crossCons(((Sexp)AtomTable.EmptyString).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
      , null, globals));
    }
    /// <summary>
    /// Clause for closureid 1. The first argument must match SolveThirdBody, starting from an empty
    /// frame. Label 10 then passes each resulting frame, with the remaining list, to
    /// SolveSecondBody. Empty input gives the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveFirstBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = SolveThirdBody(exp.car, cframe, env, globals);
            QueryClosure closref = this;
            int closlabel = 10;
            // Order read by case 10 of call: the remaining list, then the environment, then
            // globals.
            object[] clostate = { exp.cdr ,env,globals };
            return @this1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closref, closlabel, clostate));
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Second step of the closureid 1 clause. It matches the second argument with SolveWithPromise,
    /// then label 9 sends the rest of the list to BindLastArgument, which requires exactly one
    /// element.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveSecondBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = SolveWithPromise(exp.car, cframe, env, globals);
            QueryClosure closref = this;
            int closlabel = 9;
            object[] clostate = { exp.cdr ,env,globals };
            return @this1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closref, closlabel, clostate));
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;;
    }
    /// <summary>
    /// Last step of the closureid 1 clause. Exactly one element must remain, and it is bound to
    /// Expression, so the clause takes three arguments in total.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLastArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Expression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            return cframe;
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Matches the second argument of the closureid 1 clause by three alternatives, none of which
    /// adds bindings. IntegerMarker is tried now. Label 8 then tries DoubleMarker, which is itself
    /// interleaved with FloatMarker through label 7. Each marker must appear as a functor with an
    /// empty argument list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveWithPromise(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        results1 = ResolveTerminalFunctor(exp,cframe,env,globals);
        
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = results1;
        QueryClosure closref = this;
        int closlabel = 8;
        object[] clostate = { exp ,cframe0,env,globals};
        return (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
    }

    /// <summary>
    /// Target of label 7: the FloatMarker alternative.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchAlternativeGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveAlternativeFunctor(exp,cframe,env,globals));
    }
    /// <summary>
    /// Reached from case 8 of call: the DoubleMarker alternative.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchSecondGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveAlternativeKeyword(exp,cframe,env,globals));
    }
    /// <summary>
    /// A FloatMarker functor with no arguments; MatchAlternativeEnd checks the tail.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveAlternativeFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.FloatMarker)) != null)
            return MatchAlternativeEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// A DoubleMarker functor with no arguments; MatchAlternativeTail checks the tail.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveAlternativeKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DoubleMarker)) != null)
            return MatchAlternativeTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// An IntegerMarker functor with no arguments, tried before the deferred alternatives.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTerminalFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IntegerMarker)) != null)
            return MatchTerminalTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTerminalTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Matches the first argument of the closureid 1 clause. The alternatives are a StringMarker
    /// functor with no arguments, or, deferred as label 6, an IdMarker functor whose single
    /// argument is StringRenamedName. It is the same test as SolveFirstAlternative under a
    /// different label.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  SolveThirdBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        results1 = ResolveThirdTail(exp,cframe,env,globals);
        
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = results1;
        QueryClosure closref = this;
        int closlabel = 6;
        object[] clostate = { exp ,cframe0,env,globals};
        return (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
    }

    /// <summary>
    /// Target of label 6.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchThirdGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveThirdFunctor(exp,cframe,env,globals));
    }
    /// <summary>
    /// IdMarker alternative; MatchThirdKeyword checks that its argument is StringRenamedName.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveThirdFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null)
            return MatchThirdKeyword(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.car.equalp(AtomTable.StringRenamedName) )
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// StringMarker alternative with an empty argument list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveThirdTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.StringMarker)) != null)
            return MatchThirdTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Body for closureid 1. It applies the DotMarker function to (value of Expression,
    /// ToStringName) and applies the ParamMarker function to an empty list. It then calls the
    /// CallMarker function with those two results as its argument list. Both inner applies run
    /// before the outer one, because their results are its arguments.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CallSecondOperator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (env.lookupVariable(RuleSymbols.CallMarker).apply(env.lookupVariable(RuleSymbols.DotMarker).apply(env.lookupVariable(RuleSymbols.Expression).crossCons(((Sexp)AtomTable.ToStringName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.ParamMarker).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
    }
    /// <summary>
    /// Clause for closureid 0. It matches the first argument with SolveSegmentPromise, starting
    /// from an empty frame. Label 4 then passes each frame, with the remaining list, to
    /// SolveFifthBody.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveFourthBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = SolveSegmentPromise(exp.car, cframe, env, globals);
            QueryClosure closref = this;
            int closlabel = 4;
            object[] clostate = { exp.cdr ,env,globals };
            return @this1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closref, closlabel, clostate));
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Second step of the closureid 0 clause. The second argument goes through SolveSixthGoal,
    /// which can add bindings: S1, or TypeSymbol and Dims. Label 3 then sends the rest of the list
    /// to BindFifthArgument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveFifthBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = SolveSixthGoal(exp.car, cframe, env, globals);
            QueryClosure closref = this;
            int closlabel = 3;
            object[] clostate = { exp.cdr ,env,globals };
            return @this1.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closref, closlabel, clostate));
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;;
    }
    /// <summary>
    /// Final step of the closureid 0 clause. Exactly one element must remain, and it is bound to
    /// Expression next to whatever the second argument bound.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFifthArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Expression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            return cframe;
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Matches the second argument of the closureid 0 clause. The first alternative is an IdMarker
    /// functor whose single argument is a string ending in the eleven-character pattern of
    /// MatchElevenGoal; this alternative binds S1. The second, deferred as label 2, is an
    /// ArrayMarker functor whose two arguments are bound to TypeSymbol and Dims.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveSixthGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        results1 = ResolveSeventhFunctor(exp,cframe,env,globals);
        
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = results1;
        QueryClosure closref = this;
        int closlabel = 2;
        object[] clostate = { exp ,cframe0,env,globals};
        return (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
    }

    /// <summary>
    /// Target of label 2: the ArrayMarker alternative.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchSixthGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveSixthFunctor(exp,cframe,env,globals));
    }
    /// <summary>
    /// An ArrayMarker functor whose argument list goes to BindTwoArguments.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSixthFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.ArrayMarker)) != null)
            return BindTwoArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Requires exactly two arguments and binds them in order to TypeSymbol and Dims. For (t 2) the
    /// result binds TypeSymbol=t and Dims=2. Any other length gives the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp.Length() == 2)
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.TypeSymbol, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Dims, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
            exp = exp.cdr;
            return cframe;
        }
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// IdMarker alternative; its argument list is handed to SolveSingleArgument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSeventhFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null)
            return SolveSingleArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Requires a single-element argument list and passes that element on; any other list gives the
    /// empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return SolveStringArgument(exp.car,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Only a StringAtom can match. toCharList turns it into a Compound of character atoms, so the
    /// characters can be scanned one at a time. Any other atom or compound gives the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveStringArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
            return SolveCharSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Starts the scan with both the segment start and the current position at the first character.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveCharSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return SolveSegment(exp,exp,cframe,env,globals);
    }
    /// <summary>
    /// Searches the character list for a position from which the rest of the list matches
    /// MatchElevenGoal. S1 is bound to a SegmentAtom covering the characters from iseg up to that
    /// position. For a 14-character string, positions 0 to 2 fail the length test and position 3
    /// leaves 11 characters; if those match, S1 spans the first three characters. On a match the
    /// solution is interleaved with label 1, which resumes the search one position later from the
    /// original frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        // The segment starts empty, with its end at the scan position. setEnd in the loop header
        // moves the end to follow exp, after exp has advanced.
        Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom @this1 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
        // The frame holds this same SegmentAtom object, so each later setEnd call changes what S1
        // covers. The loop therefore returns at the first match, which leaves the segment fixed
        // for that solution.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)@this1));
        for (;exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
               exp = exp.cdr,
               @this1.setEnd(exp))
              if ((results1 = MatchElevenGoal (exp,cframe,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
            
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this = results1;
            QueryClosure closref = this;
            int closlabel = 1;
            // Captures the matching position, the segment start and the frame without S1, which
            // case 1 of call reads in that order. The resumed search binds S1 to a new
            // SegmentAtom.
            object[] clostate = { exp ,iseg,cframe0,env,globals};
            return (@this.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
            
        }
        // exp is nil here, because no position matched inside the loop. Its length is not 11, so
        // this returns the empty stream; the same holds when a resumed search reaches the end.
        return MatchElevenGoal (exp,cframe,env,globals);
    }

    /// <summary>
    /// Succeeds only for a list of exactly eleven character atoms, each equalp, in order, to the
    /// AtomTable character named in its test. The first mismatch returns the empty stream. A match
    /// returns the frame unchanged and adds no bindings. Because the length must be eleven, at most
    /// one scan position in a given string can pass.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchElevenGoal(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // The length test also guarantees that all eleven car reads below stay inside the list.
        if (exp.Length() == 11)
        {
            // Each check reads the current head and then advances exp by one cdr, so the order of
            // the AtomTable names fixes the pattern.
            if (!exp.car.equalp(AtomTable.DotChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.UpperOChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerRChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerDChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerEChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerRChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerEChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerDChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.UpperMChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerAChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            if (!exp.car.equalp(AtomTable.LowerPChar))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            exp = exp.cdr;
            return (cframe);
        }
        else
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Matches the first argument of the closureid 0 clause. The alternatives are a StringMarker
    /// functor with no arguments, or, deferred as label 0, an IdMarker functor whose single
    /// argument is StringRenamedName. Neither adds bindings.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveSegmentPromise(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe0 = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results1 = null;
        results1 = ResolveSegmentKeyword(exp,cframe,env,globals);
        
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = results1;
        QueryClosure closref = this;
        int closlabel = 0;
        object[] clostate = { exp ,cframe0,env,globals};
        return (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
    }

    /// <summary>
    /// Target of label 0.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchSegmentGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        return (ResolveSegmentFunctor(exp,cframe,env,globals));
    }
    /// <summary>
    /// IdMarker alternative; MatchSegmentTail checks its one argument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null)
            return MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
      && exp.car.equalp(AtomTable.StringRenamedName) )
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// StringMarker alternative with an empty argument list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSegmentKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.StringMarker)) != null)
            return MatchSegmentEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            return (cframe);
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Body for closureid 0. It first applies AddSupport to SuppOrderedMap and then to
    /// SuppTypeSupport, draining each result with forceAllSolutions before the return value is
    /// built. It then returns the CallMarker function applied to two arguments. The first is a
    /// DotMarker chain that starts from the IdMarker function applied to GetSupportClassName's
    /// result, then adds TypeSupportName, then ToStringName. The second is the ParamMarker function
    /// applied to the value of Expression.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunAllGoals(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // The returned streams are not kept; forceAllSolutions only runs each of them through to
        // the end.
        env.lookupVariable(RuleSymbols.AddSupport).apply(env.lookupVariable(RuleSymbols.SuppOrderedMap).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        env.lookupVariable(RuleSymbols.AddSupport).apply(env.lookupVariable(RuleSymbols.SuppTypeSupport).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        return (env.lookupVariable(RuleSymbols.CallMarker).apply(env.lookupVariable(RuleSymbols.DotMarker).apply(env.lookupVariable(RuleSymbols.DotMarker).apply(env.lookupVariable(RuleSymbols.IdMarker).apply(env.lookupVariable(RuleSymbols.GetSupportClassName).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Sexp)AtomTable.TypeSupportName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Sexp)AtomTable.ToStringName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.ParamMarker).apply(env.lookupVariable(RuleSymbols.Expression).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
    }
    /// <summary>
    /// Resumes a deferred step: label selects the method, state holds the values captured where the
    /// step was created, and arg is the solution being mapped. The promise labels 0, 1, 2, 6, 7, 8,
    /// 12 and 13 ignore arg and read the expression, frame, environment and globals from state. The
    /// flatmap labels 3, 4, 9, 10, 14 and 15 take the frame from arg, and the rest list,
    /// environment and globals from state. Labels 5, 11 and 16 build an environment from arg and
    /// run a clause body.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)

    {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results = null;
        switch (label)
        {
            case 0:
                results = DispatchSegmentGoal ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 1:
                // Resumes the segment search one position past the match, keeping the segment
                // start and the frame without S1.
                results = SolveSegment (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                break;
            case 2:
                results = DispatchSixthGoal ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 3:
                results = BindFifthArgument ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 4:
                results = SolveFifthBody ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 5:
                // Labels 5, 11 and 16 run once per solution when apply maps a body over all
                // solutions: the frame taken from arg with getHead() is adjoined to the closure's
                // env. The result passes through the static InternalFunction.addjoinresult and is
                // read on the next line.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                results = RunAllGoals (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 6:
                results = DispatchThirdGoal ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 7:
                results = DispatchAlternativeGoal ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 8:
                
                // Label 8 is itself a two-way choice. DoubleMarker is tried now, and FloatMarker
                // is deferred as label 7 with the same captured state, which gives
                // SolveWithPromise its third alternative.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this1 = DispatchSecondGoal ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                QueryClosure closref = this;
                int closlabel = 7;
                object[] clostate = { (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3] };
                results = (@this1.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(closref, closlabel, clostate)));
                break;
            case 9:
                results = BindLastArgument ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 10:
                results = SolveSecondBody ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 11:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                results = CallSecondOperator (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 12:
                results = DispatchFirstGoal ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 13:
                results = DispatchGoalSolve ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
            case 14:
                results = BindSingleArgument ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 15:
                results = SolveArgumentListInFrame ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 16:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                results = CallFirstOperator (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
        }
        return results;
    }

	
    /// <summary>
    /// Entry point: args is the argument list, and exp selects how results are produced. The chosen
    /// clause yields tmp, which is either a frame or the empty stream. When exp is not
    /// CallXOperator, the body runs once, in env adjoined with the first frame only. When exp is
    /// CallXOperator, the stream is flatmapped with label 5, 11 or 16, so the body runs for every
    /// frame. The closureid 3 clause always uses the first frame.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable results = null;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
        switch (closureid)
        {
            
                case 3:
                tmp=CheckEqualityGoal(args,env,globals);
				if(tmp!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					results=GetOutputValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead()),globals);
                break;
                case 2:
                tmp=SolveArgumentList(args,env,globals);
				if(tmp!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if(exp!=RuleSymbols.CallXOperator)
					results=CallFirstOperator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead()),globals);
					else
					{
					  // All-solutions branch: label 16 makes call adjoin each frame and run
					  // CallFirstOperator, with globals as the only captured value.
					  Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this=tmp;
												 QueryClosure clos=this;
												 int lab=16;
												 object[] stat=new object[1];
												 stat[0]=globals;
						 results = @this.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(clos, lab, stat));
					}
            break;
                case 1:
                tmp=SolveFirstBody(args,env,globals);
				if(tmp!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if(exp!=RuleSymbols.CallXOperator)
					results=CallSecondOperator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead()),globals);
					else
					{
					  Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this=tmp;
												 QueryClosure clos=this;
												 int lab=11;
												 object[] stat=new object[1];
												 stat[0]=globals;
						 results = @this.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(clos, lab, stat));
					}
            break;
                case 0:
                tmp=SolveFourthBody(args,env,globals);
				if(tmp!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if(exp!=RuleSymbols.CallXOperator)
					results=RunAllGoals(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead()),globals);
					else
					{
					  Zenletia.Kablok.Runtime.evaluator.streams.Flowable @this=tmp;
												 QueryClosure clos=this;
												 int lab=5;
												 object[] stat=new object[1];
												 stat[0]=globals;
						 results = @this.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(clos, lab, stat));
					}
            break;
        }
		// Fallback when the clause found no solution. Under CallXOperator the result is the empty
		// stream; a symbol exp is returned as it is; any other exp raises
		// OutOfTheLanguageException. When the clause did match, this block is skipped whatever exp
		// is.
		if(tmp==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        if(exp==RuleSymbols.CallXOperator)
        results=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        else 
        if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
        results=exp;
        else
        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		return results;
    }

}
}
