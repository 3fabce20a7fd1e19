/*
 * Matches s-expressions against fixed shapes and reports the outcome as a Flowable: a matcher
 * succeeds by returning the frame it was given, possibly extended with addBinding, and fails by
 * returning the shared KStream.theEmptyStream, so callers test for failure by reference. Entry
 * points such as IsProvable, ProveFirstGoal and ProveFromList read a value from the environment,
 * match it starting from the empty PairFrame, and turn the outcome into Globals.TRUE or
 * Globals.FALSE. MatchPairs starts a chain of two segment scans, then a typed pair and an optional
 * default item. When a match step yields several frames, the remaining work moves into a numbered
 * GenericInternalFunction or GenericPromise together with the state it needs.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.utils.internalfunctions_45257;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;


namespace PHPTyper
{
    public partial class ConditionalForms : ClosureAtom
    {
    /// <summary>
    /// Succeeds only for a list of exactly one element, binding TypeSymbol to that element; nil or
    /// a longer list gives the empty stream.
    /// </summary>
    public Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if((exp != Compound.nil) && (exp.cdr == Compound.nil)) { cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, ((Compound)(exp)).car)); return(cframe); } return(KStream.theEmptyStream);
    }

    /// <summary>
    /// Succeeds only when no arguments remain, returning the frame unchanged.
    /// </summary>
    public Flowable MatchEnd(Compound exp, Frame cframe, Environment env, Globals globals) { if(exp == Compound.nil)
    { return(cframe); } return(KStream.theEmptyStream); } 

    public Flowable ResolveSolutions(Environment env, Globals globals)
    {
        // The variable is overwritten before the lookups below, so both continuations see the new
        // SolvedArgType; forceAllSolutions evaluates the applied result's stream completely before
        // the store.
        env.setVariable(TyperSymbols.SolvedArgType, env.lookupVariable(TyperSymbols.ArrayMarker).apply(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(Compound.nil), null, globals)).forceAllSolutions();
        return(env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(1064, 1063, this, env, globals)).flatmap(new ifinternalfunction(1066, 1065, this, env, globals)));
    }

    public Flowable IsProvable(Environment env, Globals globals)
    {
        // Only the head of TAtom's stream is tested, and the match starts from an empty frame, so
        // earlier bindings play no part.
        Sexp mm1 = ((Sexp)(env.lookupVariable(TyperSymbols.TAtom)).getHead());
        Flowable mm2 = null;
        Frame cframe = PairFrame.nil;
        if(((mm2 = MatchGoal(mm1, cframe, env, globals)) != KStream.theEmptyStream)) { return(Globals.TRUE); } else
        {
            cframe = PairFrame.nil;
            return(Globals.FALSE);
        }
    }


    /// <summary>
    /// Matches a form headed by VoidArgMarker with no arguments: (VoidArgMarker) succeeds, while
    /// (VoidArgMarker x) fails in MatchEnd.
    /// </summary>
    public Flowable MatchGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidArgMarker)) != null))
        { return(MatchEnd(((Compound)(object)exp).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    } 

    public Flowable ReduceIfFalse(Sexp arg, Environment env, Globals globals)
    {
        // Symbolic values are rejected before any comparison, so only concrete values reach the
        // tests below.
        if(((Boolean) (arg.symbolicP()))) { throw (new UnknownErrorException("Condition not reducible to constant")); }
        // The test is by reference, so only the Globals.FALSE object itself takes this branch; any
        // other value is returned as it is.
        if((object)arg == (object)Globals.FALSE)
        {{ Flowable mm2 = (((Flowable)(env.lookupVariable(TyperSymbols.IsEqual))).apply((((Compound)(env.lookupVariable(TyperSymbols.VariantMarker))).apply(Compound.nil, null, globals)).crossCons(((Compound)(env.lookupVariable(TyperSymbols.SolvedArgType))).crossCons(Compound.nil)), null, globals));
    ConditionalForms tmp0 = this;
int tmp1 = 7;
object[] tmp2 = new object[]{
        env,
        globals
        };
// Each solution of the equality test is passed to continuation 7 together with env and globals.
return(mm2.flatmap(new GenericInternalFunction(tmp0, tmp1, tmp2)));
        } } return(arg);
    }

    public Flowable ReduceConstant2(Sexp arg, Environment env, Globals globals)
    {
        if(((Boolean) (arg.symbolicP()))) { throw (new UnknownErrorException("Condition not reducible to constant")); }
        // Past the symbolic check, the result is always the value that was passed in.
        if((object)arg == (object)Globals.FALSE) { return(Globals.FALSE); } return(arg);
    }


    public Flowable ProveFirstGoal(Environment env, Globals globals)
    {
        Sexp mm1 = ((Sexp)(env.lookupVariable(TyperSymbols.TAtom)).getHead());
        Flowable mm2 = null;
        Frame cframe = PairFrame.nil;
        // TRUE whenever ProveGoal returns anything other than the shared empty-stream instance;
        // the resulting frames are discarded.
        if(((mm2 = ProveGoal(mm1, cframe, env, globals)) != KStream.theEmptyStream)) { return(Globals.TRUE); } else
        {
            cframe = PairFrame.nil;
            return(Globals.FALSE);
        }
    }


    /// <summary>
    /// mm1 keeps the incoming frame, so the alternative branch starts from the same bindings as the
    /// first match.
    /// </summary>
    public Flowable ProveGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
    {{ Frame mm1 = cframe; Flowable mm2 = null; mm2 = (MatchQueryFunctor(exp, cframe, env, globals)); ConditionalForms tmp0 = this;
int tmp1 = 6;
object[] tmp2 = new object[]{
    exp, mm1,
        env,
        globals
        };
// Alternates solutions from the VariantMarker match with those from a promise built from exp and
// the saved frame.
return(mm2.interleave(new GenericPromise(tmp0, tmp1, tmp2)));
    } } public Flowable MatchQuery(Sexp exp, Frame cframe, Environment env, Globals globals) { return(MatchRuleBody(exp, cframe, env, globals)); } 


    public Flowable MatchPattern(Sexp exp, Frame cframe, Environment env, Globals globals) { return(MatchPatternFunctor(exp, cframe, env, globals)); }


    /// <summary>
    /// Accepts only an ObjectMarker form with no arguments; MatchQuery reaches it by delegation.
    /// </summary>
    public Flowable MatchRuleBody(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null))
        { return(MatchEndOfList(((Compound)(object)exp).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    } 

    public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if(exp == Compound.nil)
        { return(cframe); } return(KStream.theEmptyStream);
    }

    public Flowable MatchPatternFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidArgMarker)) != null))
        { return(MatchPatternEnd(((Compound)(object)exp).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    } 

    public Flowable MatchPatternEnd(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if(exp == Compound.nil)
        { return(cframe); } return(KStream.theEmptyStream);
    } 


    /// <summary>
    /// Accepts only a VariantMarker form with no arguments; MatchQueryEnd on the same line does the
    /// emptiness check.
    /// </summary>
    public Flowable MatchQueryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null))
        { return(MatchQueryEnd(((Compound)(object)exp).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    } public Flowable MatchQueryEnd(Compound exp, Frame cframe, Environment env, Globals globals) { if(exp == Compound.nil) { return(cframe); } return(KStream.theEmptyStream); } 

    public Flowable ProveFromList(Environment env, Globals globals)
    {
        // Applies SegmentFirst to a one-element argument list holding SolvedArgs and matches the
        // head of the result.
        Sexp mm1 = (((Flowable)(env.lookupVariable(TyperSymbols.SegmentFirst))).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons(Compound.nil), null, globals)).getHead();
        Flowable mm2 = null;
        Frame cframe = PairFrame.nil;
        // MatchHeadGoal binds VAtom on success, but that frame is not returned; only the success
        // is reported.
        if(((mm2 = MatchHeadGoal(mm1, cframe, env, globals)) != KStream.theEmptyStream)) { return(Globals.TRUE); } else
        {
            cframe = PairFrame.nil;
            return(Globals.FALSE);
        }
    }
    public Flowable MatchHeadGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        // A form (BangKeyword x) succeeds and binds VAtom to x; a missing or extra argument fails
        // in BindHead.
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BangKeyword)) != null)) { return(BindHead(((Compound)(exp)).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    }


    public Flowable BindHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if((exp != Compound.nil) && (exp.cdr == Compound.nil)) { cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, ((Compound)(exp)).car)); return(cframe); } return(KStream.theEmptyStream);
    }


    public Flowable MatchPairs(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        // After the ArgMarker head, the arguments are scanned as segments by MatchRest.
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArgMarker)) != null))
        { return(MatchRest(((Compound)(exp)).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    }


    public Flowable MatchRest(Compound exp, Frame cframe, Environment env, Globals globals)
    { return(ProcessSegment(exp, exp, cframe, env, globals)); }
    
    public Flowable ProcessSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        Flowable mm1;
        Frame cbak;
        cbak = cframe;
        // The segment starts and ends at the first unconsumed element; it is bound to IsOptional
        // in cframe, which is the frame later given to ProcessSegmentEnd.
        SegmentAtom mm2 = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(TyperSymbols.IsOptional, mm2));
        while (exp != Compound.nil)
        { if(((mm1 = ProcessFirstItem(exp.car, cbak, env, globals)) != KStream.theEmptyStream))
                    { exp = exp.cdr; if(mm1.isSingletonStream())
                    { cbak = (Frame)(object)((Frame)(mm1.getHead())); } else
                    { Flowable mm3 = mm1; ConditionalForms tmp0 = this;
int tmp1 = 4;
object[] tmp2 = new object[]{
        exp,
        iseg, env,
        globals
        };
// With several solutions, the rest of the scan moves to continuation 4, carrying the remaining
// list and the segment start.
return(mm3.flatmap(new GenericInternalFunction(tmp0, tmp1, tmp2)));
                    } } else { return(ProcessSegmentEnd(exp, cframe, env, globals)); } mm2.setEnd(exp); } return(ProcessSegmentEnd(exp, cframe, env, globals));
    }


    public Flowable ProcessFirstItem(Sexp exp, Frame cframe, Environment env, Globals globals)
    { return(MatchSingleForm(exp, cframe, env, globals)); } 


    /// <summary>
    /// Scans a second segment the same way, bound to IsByVal, with items checked by MatchSequence;
    /// the unconsumed remainder goes to BindTypedPair.
    /// </summary>
    public Flowable ProcessSegmentEnd(Compound exp, Frame cframe, Environment env, Globals globals)
    { return(ProcessSegmentTail(exp, exp, cframe, env, globals)); } public Flowable ProcessSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { Flowable mm1; Frame cbak; cbak = cframe; SegmentAtom mm2 = new SegmentAtom(iseg, exp); cframe = cframe.addBinding(new Binding(TyperSymbols.IsByVal, mm2)); while (exp != Compound.nil) { if(((mm1 = ProcessItem(exp.car, cbak, env, globals)) != KStream.theEmptyStream)) { exp = exp.cdr; if(mm1.isSingletonStream()) { cbak = (Frame)(object)((Frame)(mm1.getHead())); } else { Flowable mm3 = mm1; ConditionalForms tmp0 = this;
int tmp1 = 3;
object[] tmp2 = new object[]{
        exp,
        iseg, env,
        globals
        };
return(mm3.flatmap(new GenericInternalFunction(tmp0, tmp1, tmp2)));
    } } else { return(BindTypedPair(exp, cframe, env, globals)); } mm2.setEnd(exp); } return(BindTypedPair(exp, cframe, env, globals)); } 

    public Flowable ProcessItem(Sexp exp, Frame cframe, Environment env, Globals globals)
    { return(MatchSequence(exp, cframe, env, globals)); } 

    public Flowable BindTypedPair(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if(exp != Compound.nil)
        {
            // Needs at least two elements: the first must be of type TType and is bound to TAtom,
            // and the second must be TString and is bound to AAtom.
            if(AMHelper.isType(TyperSymbols.TType, ((Compound)(exp)).car, env, globals)) { cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, ((Compound)(exp)).car)); } else
            { return(KStream.theEmptyStream); } exp = exp.cdr; } else
        { return(KStream.theEmptyStream); } if(exp != Compound.nil)
        {
            if(AMHelper.isType(TyperSymbols.TString, ((Compound)(exp)).car, env, globals)) { cframe = cframe.addBinding(new Binding(TyperSymbols.AAtom, ((Compound)(exp)).car)); } else
            { return(KStream.theEmptyStream); } exp = exp.cdr; } else
        { return(KStream.theEmptyStream); } return(SplitAlternatives(exp, cframe, env, globals));
    }

    public Flowable SplitAlternatives(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        // An empty remainder binds IsDefaultValue to FALSE through the one-element list (FALSE).
        if(Compound.nil == exp)
        { return(BindSingleItem(new Compound(Globals.FALSE, exp), cframe, env, globals)); } else
        { Flowable mm1 = (BindTypedItem(exp.car, cframe, env, globals)); if(((mm1 != KStream.theEmptyStream))) { return(BindSingleItem(new Compound(Globals.TRUE, exp.cdr), ((Frame)(mm1)), env, globals).interleave((Forzable)(object)BindSingleItem(new Compound(Globals.FALSE, exp), cframe, env, globals))); } return(BindSingleItem(new Compound(Globals.FALSE, exp), cframe, env, globals)); }
    }


    public Flowable BindTypedItem(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        // Only a value that AMHelper accepts as TLang is bound, to DefaultValue.
        if(AMHelper.isType(TyperSymbols.TLang, exp, env, globals))
        { cframe = cframe.addBinding(new Binding(TyperSymbols.DefaultValue, exp)); } else
        { return(KStream.theEmptyStream); } return(cframe);
    }


    public Flowable BindSingleItem(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        // Binds IsDefaultValue to the single element; any other list length fails.
        if((exp != Compound.nil) && (exp.cdr == Compound.nil)) { cframe = cframe.addBinding(new Binding(TyperSymbols.IsDefaultValue, ((Compound)(exp)).car)); return(cframe); } return(KStream.theEmptyStream);
    }


    public Flowable MatchSequence(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        // Requires a ByValMarker head; its arguments are then checked by MatchEmptyList.
        if(((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ByValMarker)) != null))
        { return(MatchEmptyList(((Compound)(exp)).cdr, cframe, env, globals)); } return(KStream.theEmptyStream);
    }

    }
}
