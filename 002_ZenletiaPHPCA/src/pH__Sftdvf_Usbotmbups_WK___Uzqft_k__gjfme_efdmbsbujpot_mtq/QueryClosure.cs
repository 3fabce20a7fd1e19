/*
 * Implements a closure atom whose apply, chosen by closureid, binds the argument list into a frame
 * and then runs a query: id 0 takes two arguments and goes to RunQuery, and id 1 takes one and
 * goes to SolveFirst. Each Match, Bind and Require helper tests one shape of an s-expression and
 * returns either a Frame of new bindings or KStream.theEmptyStream. Callers compare the result by
 * reference against that empty stream, then adjoin the frame's head to the environment before
 * evaluating the chosen branch. Deferred steps are numbered: ifmethod serves labels given to
 * ifinternalfunction, and call serves labels given to GenericInternalFunction and GenericPromise.
 * Later steps read variables that earlier steps defined or bound in env, so the order of
 * defineVariable and adjoin calls matters.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.types;
using Zenletia.Kablok.Runtime.utils.menvironment;
using Zenletia.Kablok.Runtime.evaluator.streams;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{
	[System.Serializable()]
	public class QueryClosure : ClosureAtom
	{
	    /// <summary>
	    /// Continuation bodies keyed by label; each ifinternalfunction in this class is built with
	    /// a pair of these labels (200/199, 202/201, 204/203, 206/205, 198/197), so the two cases
	    /// of a pair belong to one flatmap site. A label not listed here leaves ret null.
	    /// </summary>
	    public override Flowable ifmethod(int label, Environment env, Globals globals)
	    {
	        Flowable ret = null;
	        switch(label) {
	            case 205:
	                // Builds a two-element argument list, the value of z14695 followed by the
	                // result of calling z14737 with no arguments, and applies m4716 to it; case
	                // 206 is the same call with z14695 alone.
	                ret =env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(env.lookupVariable(SymbolTable4.z14737).apply((Compound)(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
	                break;
	            case 206:
	                ret =env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(Compound.nil),null,globals);
	                break;
	            case 203:
	                // Reads m4714, which RunDisjunction defines before it creates the 204/203
	                // continuation, so that define must stay ahead of the flatmap.
	                ret =env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(env.lookupVariable(SymbolTable4.m4714).crossCons(Compound.nil)),null,globals);
	                break;
	            case 204:
	                ret =env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(Compound.nil),null,globals);
	                break;
	            case 201:
	                // Passes m4684 and the result of z14683 applied to m4356 to m4534; the sibling
	                // case 202 passes m4684 alone.
	                ret =env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4684).crossCons(env.lookupVariable(SymbolTable4.z14683).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
	                break;
	            case 202:
	                ret =env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4684).crossCons(Compound.nil),null,globals);
	                break;
	            case 199:
	                // Nests a further continuation: m4526 is flatmapped through labels 198/197,
	                // that stream and m4356 go to m4638, and the result becomes the third argument
	                // after m4356 and z14697.
	                ret =env.lookupVariable(SymbolTable4.m4696).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(env.lookupVariable(SymbolTable4.z14697).crossCons(env.lookupVariable(SymbolTable4.m4638).apply(env.lookupVariable(SymbolTable4.m4526).flatmap(new ifinternalfunction(198,197,this,env,globals)).crossCons(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil))),null,globals);
	                break;
	            case 200:
	                ret =env.lookupVariable(SymbolTable4.m4696).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(env.lookupVariable(SymbolTable4.z14697).crossCons(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil))),null,globals);
	                break;
	            case 197:
	                // Returns a resource string constant itself as the result, with no call.
	                ret =ResourceStrings.m4698;
	                break;
	            case 198:
	                ret =env.lookupVariable(SymbolTable4.m4638).apply(MUtils.the_sexecuting(SymbolTable4.z14699,env.lookupVariable(SymbolTable4.m4606)).crossCons(((Sexp)ResourceStrings.m4700).crossCons(Compound.nil)),null,globals);
	                break;
	        }
	        return ret;
	    }

	    /// <summary>
	    /// Accepts only an argument list of exactly two elements, binding the first to z14547 and
	    /// the second to z14389 in a fresh frame; any other length, empty included, yields
	    /// theEmptyStream, which apply treats as a failed match.
	    /// </summary>
	    public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        if (exp.Length() == 2)
	        {
	            cframe = cframe.addBinding(new Binding(SymbolTable4.z14547, exp.car));
	            exp = exp.cdr;
	            cframe = cframe.addBinding(new Binding(SymbolTable4.z14389, exp.car));
	            exp = exp.cdr;
	            return cframe;
	        }
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Defines z14695 as z14527 flatmapped through labels 200/199, forcing every solution
	    /// before SolveGoal runs, because SolveGoal and several continuations read z14695 back from
	    /// env.
	    /// </summary>
	    public Flowable RunQuery(Environment env, Globals globals)
	    {
	        ((Sexp)env.defineVariable(SymbolTable4.z14695, env.lookupVariable(SymbolTable4.z14527).flatmap(new ifinternalfunction(200,199,this,env,globals)))).forceAllSolutions();
	        ((Sexp)env.defineVariable(SymbolTable4.m4528, SolveGoal(env, globals))).forceAllSolutions();
	        // Returns the value looked up under m4528, which the line above defined and fully
	        // forced, rather than the stream SolveGoal produced.
	        return env.lookupVariable(SymbolTable4.m4528);
	    }

	    /// <summary>
	    /// Tests the head of m4654 against three shapes in order, and the first that matches wins:
	    /// a one-element segment whose form has functor m4706, a one-element segment whose form has
	    /// functor z14721, then a one-element segment whose form is m4734 with no arguments. The
	    /// first two are told apart only by their functor. When none matches, the fallback passes a
	    /// new QueryClosure with id 1, together with m4654, to z14365.
	    /// </summary>
	    public Flowable SolveGoal(Environment env, Globals globals)
	    {
	        Sexp ISEXP1 = env.lookupVariable(SymbolTable4.m4654).getHead();
	        Flowable TMP1 = null;
	        Frame CFRAME1 = PairFrame.nil;
	        // Any result other than the shared empty stream is a successful match, and its head is
	        // the frame of bindings.
	        if ((object) (TMP1 = MatchDisjunctionAtom(ISEXP1, CFRAME1, env, globals)) != (object) KStream.theEmptyStream)
	        {
	            // Adjoining the match frame lets RunDisjunction read z14513 and m4684 from env.
	            env = env.adjoin((Frame) TMP1.getHead());
	            return RunDisjunction(env, globals);
	        }
	        else if ((object) (TMP1 = MatchSegmentFrame(ISEXP1, CFRAME1, env, globals)) != (object) KStream.theEmptyStream)
	        {
	            env = env.adjoin((Frame) TMP1.getHead());
	            return SolveAssertion(env, globals);
	        }
	        else if ((object) (TMP1 = MatchSegmentAtom(ISEXP1, CFRAME1, env, globals)) != (object) KStream.theEmptyStream)
	        {
	            env = env.adjoin((Frame) TMP1.getHead());
	            // CheckNegation yields Globals.TRUE or Globals.FALSE, and that value is flatmapped
	            // through the 206/205 continuation.
	            return CheckNegation(env, globals).flatmap(new ifinternalfunction(206,205,this,env,globals));
	        }
	        else
	        {
	            // No pattern matched, so no bindings are added beyond PairFrame.nil.
	            TMP1 = PairFrame.nil;
	            env = env.adjoin((Frame) TMP1.getHead());
	            // crossAppend with nil splices the list returned by z14365 in after z14695,
	            // instead of nesting it as one element.
	            return env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(env.lookupVariable(SymbolTable4.z14365).apply(new QueryClosure(1, env, globals).crossCons(env.lookupVariable(SymbolTable4.m4654).crossCons(Compound.nil)),null,globals).crossAppend(Compound.nil)),null,globals);
	        }
	    }

	    /// <summary>
	    /// Matches exactly one argument and binds it to z14367; for example (a) binds a, while ()
	    /// or (a b) yields theEmptyStream.
	    /// </summary>
	    public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
	        {
	            cframe = cframe.addBinding(new Binding(SymbolTable4.z14367, exp.car));
	            return cframe;
	        }
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable SolveFirst(Environment env, Globals globals)
	    {
	        return SolveTerm(env, globals);
	    }

	    /// <summary>
	    /// Matches the head of z14745 applied to z14367: first the interleaved query shapes, then a
	    /// form with functor z14763 and no arguments, and otherwise m4766 is applied to z14389 and
	    /// z14367.
	    /// </summary>
	    public Flowable SolveTerm(Environment env, Globals globals)
	    {
	        {
	            Sexp ISEXP2 = env.lookupVariable(SymbolTable4.z14745).apply(env.lookupVariable(SymbolTable4.z14367).crossCons(Compound.nil),null,globals).getHead();
	            Flowable TMP2 = null;
	            Frame CFRAME2 = PairFrame.nil;
	            // InterleaveSolutions merges the direct m4750 match with a promise that tries the
	            // wrapped m4756 form, so either shape can supply the frame.
	            if ((object) (TMP2 = InterleaveSolutions(ISEXP2, CFRAME2, env, globals)) != (object) KStream.theEmptyStream)
	            {
	                env = env.adjoin((Frame) TMP2.getHead());
	                return env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.z14367).crossCons(Compound.nil),null,globals);
	            }
	            else if ((object) (TMP2 = MatchEmptyArgs(ISEXP2, CFRAME2, env, globals)) != (object) KStream.theEmptyStream)
	            {
	                env = env.adjoin((Frame) TMP2.getHead());
	                // On an argument-free z14763 form, z14471 of z14367 goes through m4534, and
	                // the result is passed to m4764 along with z14765 called with no arguments.
	                return env.lookupVariable(SymbolTable4.m4764).apply(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.z14471).apply(env.lookupVariable(SymbolTable4.z14367).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolTable4.z14765).apply((Compound)(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
	            }
	            else
	            {
	                TMP2 = PairFrame.nil;
	                env = env.adjoin((Frame) TMP2.getHead());
	                return env.lookupVariable(SymbolTable4.m4766).apply(env.lookupVariable(SymbolTable4.z14389).crossCons(env.lookupVariable(SymbolTable4.z14367).crossCons(Compound.nil)),null,globals);
	            }
	        }
	    }

	    /// <summary>
	    /// wfeFunctorCheckExpression returns null unless exp has functor z14763; its argument list
	    /// must then be empty.
	    /// </summary>
	    public Flowable MatchEmptyArgs(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.z14763)) != null)
	            return RequireEmptyTail(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Succeeds by returning the incoming frame unchanged, adding no bindings, only when no
	    /// arguments remain.
	    /// </summary>
	    public Flowable RequireEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((object)exp == (object)Compound.nil)
	            return cframe;
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Entry point for call label 2, which runs when the promise built in InterleaveSolutions
	    /// is forced.
	    /// </summary>
	    public Flowable MatchGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        return MatchGoalExpression(exp, cframe, env, globals);
	    }

	    public Flowable InterleaveSolutions(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        // The incoming frame is captured in the promise state so the deferred MatchGoal starts
	        // from the same bindings as the direct match.
	        Frame FRAME_UNION_FOR_LOCALS = cframe;
	        Flowable V_IFVAR = null;
	        V_IFVAR = MatchQueryHead(exp, cframe, env, globals);
	        // The promise state layout {exp, frame, env, globals} must match what call reads for
	        // label 2.
	        return V_IFVAR.interleave(new GenericPromise(this, 2, new Object[] {exp, FRAME_UNION_FOR_LOCALS, env, globals}));
	    }

	    /// <summary>
	    /// Requires functor m4756 wrapping exactly one argument, which must itself have functor
	    /// m4750; for example an m4756 form holding an m4750 form with arguments x and y binds
	    /// z14747 to the segment x y.
	    /// </summary>
	    public Flowable MatchGoalExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4756)) != null)
	            return MatchSingleGoal(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchSingleGoal(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
	            return MatchGoalHead(exp.car, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchGoalHead(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4750)) != null)
	            return MatchConjunctionTail(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Binds z14747 to a SegmentAtom over the whole remaining argument list, so the variable
	    /// captures every argument after the functor; args (x y) give a segment of x and y, and no
	    /// args give an empty segment.
	    /// </summary>
	    public Flowable BuildSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	    {
	        cframe = cframe.addBinding(new Binding(SymbolTable4.z14747, new SegmentAtom(exp, (Compound) Compound.nil)));
	        return cframe;
	    }

	    public Flowable MatchConjunctionTail(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        return BuildSegmentFrame(exp, exp, cframe, env, globals);
	    }

	    /// <summary>
	    /// Direct form of the query shape: the functor m4750 with any number of arguments, captured
	    /// as a segment under z14747.
	    /// </summary>
	    public Flowable MatchQueryHead(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4750)) != null)
	            return MatchQueryTail(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchQueryTail(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        return BuildSegmentFrameAlt(exp, exp, cframe, env, globals);
	    }

	    /// <summary>
	    /// Makes the same binding as BuildSegmentFrame, serving the direct MatchQueryHead path
	    /// rather than the wrapped one.
	    /// </summary>
	    public Flowable BuildSegmentFrameAlt(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	    {
	        cframe = cframe.addBinding(new Binding(SymbolTable4.z14747, new SegmentAtom(exp, (Compound) Compound.nil)));
	        return cframe;
	    }

	    /// <summary>
	    /// Only tests whether the head of z14389 has functor m4480 with exactly two arguments; the
	    /// bindings made by the match are dropped, and only a boolean is returned.
	    /// </summary>
	    public Flowable CheckNegation(Environment env, Globals globals)
	    {
	        Sexp ISEXP3 = env.lookupVariable(SymbolTable4.z14389).getHead();
	        Flowable TMP3 = null;
	        Frame CFRAME3 = PairFrame.nil;
	        if ((object) (TMP3 = MatchNegatedGoal(ISEXP3, CFRAME3, env, globals)) != (object) KStream.theEmptyStream)
	            return Globals.TRUE;
	        else
	        {
	            TMP3 = PairFrame.nil;
	            return Globals.FALSE;
	        }
	    }

	    public Flowable MatchNegatedGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4480)) != null)
	            return BindNegatedPair(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Binds the first of exactly two arguments to m4476 and the second to m4484; any other
	    /// count fails.
	    /// </summary>
	    public Flowable BindNegatedPair(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if (exp.Length() == 2)
	        {
	            cframe = cframe.addBinding(new Binding(SymbolTable4.m4476, exp.car));
	            exp = exp.cdr;
	            cframe = cframe.addBinding(new Binding(SymbolTable4.m4484, exp.car));
	            exp = exp.cdr;
	            return cframe;
	        }
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Accepts only a SegmentAtom holding one element, which must be an m4734 form with no
	    /// arguments.
	    /// </summary>
	    public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if (exp is SegmentAtom )
	            return MatchSegmentSingle(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchSegmentSingle(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
	            return MatchSegmentHead(exp.car, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4734)) != null)
	            return RequireEndOfSegment(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable RequireEndOfSegment(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((object)exp == (object)Compound.nil)
	            return cframe;
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Tests the same shape as CheckNegation, an m4480 form with two arguments at the head of
	    /// z14389. On a match it passes m4476 and m4484 to the result; otherwise it passes z14389
	    /// whole.
	    /// </summary>
	    public Flowable SolveAssertion(Environment env, Globals globals)
	    {
	        {
	            Sexp ISEXP4 = env.lookupVariable(SymbolTable4.z14389).getHead();
	            Flowable TMP4 = null;
	            Frame CFRAME4 = PairFrame.nil;
	            if ((object) (TMP4 = MatchAssertionGoal(ISEXP4, CFRAME4, env, globals)) != (object) KStream.theEmptyStream)
	            {
	                env = env.adjoin((Frame) TMP4.getHead());
	                // Builds m4534 applied to m4684, z14483 of m4484 and m4536, and m4476, then
	                // applies m4716 to z14695 and that result; it depends on the frame adjoined
	                // above for m4476 and m4484.
	                return env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4684).crossCons(env.lookupVariable(SymbolTable4.z14483).apply(env.lookupVariable(SymbolTable4.m4484).crossCons(env.lookupVariable(SymbolTable4.m4536).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolTable4.m4476).crossCons(Compound.nil))),null,globals).crossCons(Compound.nil)),null,globals);
	            }
	            else
	            {
	                TMP4 = PairFrame.nil;
	                env = env.adjoin((Frame) TMP4.getHead());
	                // Fallback keeps the same outer call but passes m4536 and the unmatched z14389
	                // in place of the split pair.
	                return env.lookupVariable(SymbolTable4.m4716).apply(env.lookupVariable(SymbolTable4.z14695).crossCons(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4684).crossCons(env.lookupVariable(SymbolTable4.m4536).crossCons(env.lookupVariable(SymbolTable4.z14389).crossCons(Compound.nil))),null,globals).crossCons(Compound.nil)),null,globals);
	            }
	        }
	    }

	    public Flowable MatchAssertionGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4480)) != null)
	            return BindAssertionPair(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Same binding layout as BindNegatedPair: m4476 takes the first argument and m4484 the
	    /// second.
	    /// </summary>
	    public Flowable BindAssertionPair(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if (exp.Length() == 2)
	        {
	            cframe = cframe.addBinding(new Binding(SymbolTable4.m4476, exp.car));
	            exp = exp.cdr;
	            cframe = cframe.addBinding(new Binding(SymbolTable4.m4484, exp.car));
	            exp = exp.cdr;
	            return cframe;
	        }
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Accepts a SegmentAtom holding exactly one element and solves that element as a z14721
	    /// form.
	    /// </summary>
	    public Flowable MatchSegmentFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if (exp is SegmentAtom )
	            return SolveSegmentList(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable SolveSegmentList(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
	            return SolveSegmentGoal(exp.car, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// For each frame from MatchFunctorGoal, call label 1 adds m4684 bound to the whole matched
	    /// form, next to m4718.
	    /// </summary>
	    public Flowable SolveSegmentGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        Flowable V_IFVAR = null;
	        V_IFVAR = MatchFunctorGoal(exp, cframe, env, globals);
	        return V_IFVAR.flatmap(new GenericInternalFunction(this, 1, new Object[] {exp, env, globals}));
	    }

	    public Flowable MatchFunctorGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.z14721)) != null)
	            return MatchFunctorTail(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// Binds m4718 to a segment of every argument after the z14721 functor.
	    /// </summary>
	    public Flowable BuildFunctorSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	    {
	        cframe = cframe.addBinding(new Binding(SymbolTable4.m4718, new SegmentAtom(exp, (Compound) Compound.nil)));
	        return cframe;
	    }

	    public Flowable MatchFunctorTail(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        return BuildFunctorSegment(exp, exp, cframe, env, globals);
	    }

	    /// <summary>
	    /// Defines m4714 as z14715 flatmapped through labels 202/201 and forces all solutions
	    /// first, because the 204/203 continuation reads m4714.
	    /// </summary>
	    public Flowable RunDisjunction(Environment env, Globals globals)
	    {
	        ((Sexp) env.defineVariable ( SymbolTable4.m4714, env.lookupVariable(SymbolTable4.z14715).flatmap(new ifinternalfunction(202,201,this,env,globals)) )).forceAllSolutions ( );
	
	        // Applies z14351 to m4714 and an empty list, then flatmaps the result through labels
	        // 204/203.
	        return env.lookupVariable(SymbolTable4.z14351).apply(env.lookupVariable(SymbolTable4.m4714).crossCons(((Sexp) Compound.nil).crossCons(Compound.nil)) ,null,globals).flatmap(new ifinternalfunction(204,203,this,env,globals));
	    }

	    /// <summary>
	    /// Accepts a SegmentAtom holding exactly one element and checks it as an m4706 form.
	    /// </summary>
	    public Flowable MatchDisjunctionAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if (exp is SegmentAtom )
	            return MatchDisjunctionSingle(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchDisjunctionSingle(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
	            return SolveDisjunctionHead(exp.car, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    /// <summary>
	    /// For each frame from MatchDisjunctionGoal, call label 0 adds m4684 bound to the whole
	    /// form, next to z14513.
	    /// </summary>
	    public Flowable SolveDisjunctionHead(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        Flowable V_IFVAR = null;
	        V_IFVAR = MatchDisjunctionGoal(exp, cframe, env, globals);
	        return V_IFVAR.flatmap(new GenericInternalFunction(this, 0, new Object[] {exp, env, globals}));
	    }

	    /// <summary>
	    /// Binds m4684 to the full matched form, not its arguments, so later steps see the original
	    /// expression.
	    /// </summary>
	    public Flowable BindDisjunctionAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        cframe = cframe.addBinding(new Binding(SymbolTable4.m4684, exp));
	        return cframe;
	    }

	    public Flowable MatchDisjunctionGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4706)) != null)
	            return MatchDisjunctionTail(((Compound) exp).cdr, cframe, env, globals);
	        else
	            return KStream.theEmptyStream;
	    }

	    public Flowable MatchDisjunctionTail(Compound exp, Frame cframe, Environment env, Globals globals)
	    {
	        return BuildDisjunctionSegment(exp, exp, cframe, env, globals);
	    }

	    /// <summary>
	    /// Binds z14513 to a segment of every argument after the m4706 functor.
	    /// </summary>
	    public Flowable BuildDisjunctionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
	    {
	        cframe = cframe.addBinding(new Binding(SymbolTable4.z14513, new SegmentAtom(exp, (Compound) Compound.nil)));
	        return cframe;
	    }
	
	    /// <summary>
	    /// Dispatches deferred work. Labels 0 and 1 carry {exp, env, globals} and take the frame
	    /// from arg, while label 2 carries {exp, frame, env, globals} and ignores arg, so the state
	    /// arrays built above must keep these layouts.
	    /// </summary>
	    public override Flowable call(int label, Object[] state, Sexp arg)
	    {
	        Flowable ret = null;
	        switch(label) {
	            case 0:
	                ret = BindDisjunctionAtom((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
	                break;
	            case 1:
	                ret = BindFrameAtom((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
	                break;
	            case 2:
	                ret = MatchGoal((Sexp) state[0],(Frame) state[1],(Environment) state[2],(Globals) state[3]);
	                break;
	        }
	        return ret;
	    }

	    public Flowable BindFrameAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
	    {
	        cframe = cframe.addBinding(new Binding(SymbolTable4.m4684, exp));
	        return cframe;
	    }

	    /// <summary>
	    /// Selects the behaviour of apply: 0 takes two arguments and runs RunQuery, and 1 takes one
	    /// argument and runs SolveFirst.
	    /// </summary>
	    int closureid = 0;
	
	    /// <summary>
	    /// Only env is passed on to the base closure; cid is kept and globals is not stored.
	    /// </summary>
	    public QueryClosure(int cid, Environment env, Globals globals) : base(env)
	    {
	        closureid = cid;
	    }

	    /// <summary>
	    /// Binds args by the shape required by closureid and, on success, runs the matching solver
	    /// in env extended with the new frame.
	    /// </summary>
	    public override Flowable apply(Compound args, Flowable exp, Globals globals)
	    {
	        Flowable ret = null;
	        Flowable aux = null;
	        switch (closureid)
	        {
	            case 1:
	                aux = BindSingleArgument(args, env, globals);
	                if (aux != KStream.theEmptyStream)
	                {
	                    ret = SolveFirst(env.adjoin((Frame) aux.getHead()), globals);
	                }
	                break;
	            case 0:
	                aux = BindTwoArguments(args, env, globals);
	                if (aux != KStream.theEmptyStream)
	                    ret = RunQuery(env.adjoin((Frame) aux.getHead()), globals);
	                break;
	        }
	        // Reference equality with the shared empty stream marks an argument mismatch. In that
	        // case exp decides: the m4364 symbol gives an empty stream, any other SymbolAtom is
	        // returned as is, and anything else throws OutOfTheLanguageException.
	        if (aux == KStream.theEmptyStream)
	            if (exp == SymbolTable4.m4364)
	            {
	                ret = KStream.theEmptyStream;
	            }
	            else if (exp is SymbolAtom)
	            {
	                ret = exp;
	            }
	            else
	            {
	                throw new OutOfTheLanguageException(exp);
	            }
	        return ret;
	    }
	}
}
