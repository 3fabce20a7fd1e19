/*
 * Matches an s-expression against a fixed nested pattern, then builds a new expression from the
 * bindings the match produced. Matching runs as a chain of stages. Some stages check that an
 * element is a form headed by an expected functor. Others walk a list and try each split point.
 * Every stage returns a stream of frames, or KStream.theEmptyStream when nothing fits. Split-point
 * stages bind a segment symbol and interleave any non-empty result with a GenericPromise holding
 * their arguments, while element stages pass the remaining list onward through flatmap with a
 * GenericInternalFunction. EvaluateAmbProgram and EvaluateAmbOperands read the bound symbols back
 * from an Environment and assemble the output with apply, crossAppend and crossCons.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

public partial class MatchClosure : ClosureAtom
{
    /// <summary>
    /// Tries each position of exp as the split between a leading segment and a final Args form.
    /// iseg marks the list's start and stays fixed while exp advances.
    /// </summary>
    public Flowable EvaluateInterleaved(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        // Holds the frame from before the segment binding, so the promise below captures it
        // without ArgsSegment.
        Frame tmpcframe = cframe;
        Flowable result = null;
        // One SegmentAtom instance goes into the frame and is then moved by setEnd in the loop.
        // The binding therefore follows each move of the end without the frame being rebuilt.
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(
            new Binding(
                Symbols.ArgsSegment,
                segment));

        // Each pass moves exp one cell and the segment end with it, so the segment always ends at
        // the position being tried.
        while (exp != Compound.nil)
        {
            // EvaluateSingle only succeeds when exactly one element is left. Example with (a b c):
            // the positions (a b c) and (b c) give the empty stream, the end then moves to (c),
            // and only there is c checked as an Args form.
            if ((result = EvaluateSingle(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // The first non-empty result is returned at once. The promise keeps the current
                // position, the list start and the unbound frame, together with env and globals.
                return result.interleave(
                    new GenericPromise(
                        this,
                        41,
                        new object[] { exp, iseg, tmpcframe, env, globals }));
            }

            exp = exp.cdr;
            segment.setEnd(exp);
        }

        // Reached only when no position matched. With exp now nil, EvaluateSingle yields the empty
        // stream, so the whole walk does too.
        return EvaluateSingle(exp, cframe, env, globals);
    }

    /// <summary>
    /// Succeeds only for a one-element list; an empty or longer list yields the empty stream.
    /// </summary>
    public Flowable EvaluateSingle(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return EvaluateFunctorArgs2(exp.car, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateFunctorArgs2(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        // A non-null result from the helper is cast to Compound, and its cdr (the form's operands)
        // is passed on. A null result means the element is not an Args form.
        if ((exp = WfeHelper.wfeFunctorCheckExpression(
                    exp,
                    Symbols.ArgsFunctor)) != null)
        {
            return EvaluateArgs(((Compound)exp).cdr, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateArgs(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return BindArguments(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Binds ArgsRest to all of exp through nil and returns the extended frame; iseg does not
    /// affect the result.
    /// </summary>
    public Flowable BindArguments(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return cframe.addBinding(
            new Binding(
                Symbols.ArgsRest,
                new SegmentAtom(exp, Compound.nil)));
    }

    /// <summary>
    /// Entry point. Matching starts from the empty PairFrame, and the whole list serves both as the
    /// segment start and as the first position.
    /// </summary>
    public Flowable EvaluateSequence(
        Compound exp,
        Environment env,
        Globals globals)
    {
        Frame emptyFrame = PairFrame.nil;
        return EvaluateSequenceInterleaved(exp, exp, emptyFrame, env, globals);
    }

    /// <summary>
    /// Runs the same split-point walk as EvaluateInterleaved but binds SequenceSegment instead.
    /// Each position is tried with EvaluateFirstThen, which has no one-element-left condition, so a
    /// match can begin at any position whose element is a Head form.
    /// </summary>
    public Flowable EvaluateSequenceInterleaved(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        Frame tmpcframe = cframe;
        Flowable result = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(
            new Binding(
                Symbols.SequenceSegment,
                segment));

        while (exp != Compound.nil)
        {
            if ((result = EvaluateFirstThen(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // As in the other walks, only the first matching position is evaluated here; the
                // promise receives that position and the frame before SequenceSegment was bound.
                return result.interleave(
                    new GenericPromise(
                        this,
                        39,
                        new object[] { exp, iseg, tmpcframe, env, globals }));
            }

            exp = exp.cdr;
            segment.setEnd(exp);
        }

        return EvaluateFirstThen(exp, cframe, env, globals);
    }

    /// <summary>
    /// Matches the first element as a Head form. Each resulting frame then goes through a function
    /// that receives the rest of the list, env and globals.
    /// </summary>
    public Flowable EvaluateFirstThen(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if (exp != Compound.nil)
        {
            Flowable headResult = EvaluateFunctorHead3(exp.car, cframe, env, globals);
            return headResult.flatmap(
                new GenericInternalFunction(
                    this,
                    38,
                    new object[] { exp.cdr, env, globals }));
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable BindRestSequence(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return BindSegmentTail(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Binds SequenceRest to everything from exp to the end of the list.
    /// </summary>
    public Flowable BindSegmentTail(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return cframe.addBinding(
            new Binding(
                Symbols.SequenceRest,
                new SegmentAtom(exp, Compound.nil)));
    }

    /// <summary>
    /// Accepts only a Head form; its operands go to the PairSegment walk.
    /// </summary>
    public Flowable EvaluateFunctorHead3(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(
                    exp,
                    Symbols.HeadFunctor)) != null)
        {
            return EvaluateHeadCdr(((Compound)exp).cdr, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateHeadCdr(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return EvaluateInterleavedPair(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Walks the Head form's operands with PairSegment bound to the prefix before each position.
    /// EvaluateBindingPair decides whether the remainder at that position fits.
    /// </summary>
    public Flowable EvaluateInterleavedPair(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        Frame tmpcframe = cframe;
        Flowable result = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(
            new Binding(
                Symbols.PairSegment,
                segment));

        while (exp != Compound.nil)
        {
            if ((result = EvaluateBindingPair(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                return result.interleave(
                    new GenericPromise(
                        this,
                        37,
                        new object[] { exp, iseg, tmpcframe, env, globals }));
            }

            exp = exp.cdr;
            segment.setEnd(exp);
        }

        return EvaluateBindingPair(exp, cframe, env, globals);
    }

    public Flowable EvaluateBindingPair(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        // Example: remainder (x (Tail ...)) binds PairFirst to x, which is cast to Flowable, and
        // leaves exp at ((Tail ...)). An empty remainder fails immediately.
        if (exp != Compound.nil)
        {
            cframe = cframe.addBinding(new Binding(Symbols.PairFirst, (Flowable)exp.car));
            exp = exp.cdr;
        }
        else
        {
            return KStream.theEmptyStream;
        }

        // After PairFirst, exactly one element must remain and it must be a Tail form. Zero
        // elements or more than one give the empty stream.
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            return EvaluateFunctorTail(exp.car, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateFunctorTail(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(
                    exp,
                    Symbols.TailFunctor)) != null)
        {
            return FlatmapTail(((Compound)exp).cdr, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    /// <summary>
    /// The Tail form's first operand must be a First form. The remaining operands travel with the
    /// flatmap function.
    /// </summary>
    public Flowable FlatmapTail(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if (exp != Compound.nil)
        {
            Flowable firstResult = EvaluateFunctorFirst(exp.car, cframe, env, globals);
            return firstResult.flatmap(
                new GenericInternalFunction(
                    this,
                    36,
                    new object[] { exp.cdr, env, globals }));
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable BindPairTail(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return BindPairSegment(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Binds PairRest to the list from exp through nil.
    /// </summary>
    public Flowable BindPairSegment(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return cframe.addBinding(
            new Binding(
                Symbols.PairRest,
                new SegmentAtom(exp, Compound.nil)));
    }

    public Flowable EvaluateFunctorFirst(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(
                    exp,
                    Symbols.FirstFunctor)) != null)
        {
            return EvaluateFirstCdr(((Compound)exp).cdr, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateFirstCdr(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return EvaluateFirstInterleaved(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Walks the First form's operands with FirstSegment bound. FlatmapSecond requires the element
    /// at the chosen position to be an Args form.
    /// </summary>
    public Flowable EvaluateFirstInterleaved(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        Frame tmpcframe = cframe;
        Flowable result = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(
            new Binding(
                Symbols.FirstSegment,
                segment));

        while (exp != Compound.nil)
        {
            if ((result = FlatmapSecond(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                return result.interleave(
                    new GenericPromise(
                        this,
                        35,
                        new object[] { exp, iseg, tmpcframe, env, globals }));
            }

            exp = exp.cdr;
            segment.setEnd(exp);
        }

        return FlatmapSecond(exp, cframe, env, globals);
    }

    public Flowable FlatmapSecond(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if (exp != Compound.nil)
        {
            Flowable secondResult = EvaluateSecondFunctor(exp.car, cframe, env, globals);
            return secondResult.flatmap(
                new GenericInternalFunction(
                    this,
                    34,
                    new object[] { exp.cdr, env, globals }));
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable BindSecondTail(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return BindSecondSegment(exp, exp, cframe, env, globals);
    }

    public Flowable BindSecondSegment(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return cframe.addBinding(
            new Binding(
                Symbols.SecondRest,
                new SegmentAtom(exp, Compound.nil)));
    }

    /// <summary>
    /// Checks for ArgsFunctor, the same functor that EvaluateFunctorArgs2 checks.
    /// </summary>
    public Flowable EvaluateSecondFunctor(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(
                    exp,
                    Symbols.ArgsFunctor)) != null)
        {
            return EvaluateSecondCdr(((Compound)exp).cdr, cframe, env, globals);
        }
        else
        {
            return KStream.theEmptyStream;
        }
    }

    public Flowable EvaluateSecondCdr(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return EvaluateSecondInterleaved(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Performs no walk: it binds InnerRest to all of the inner Args form's operands and returns
    /// the frame.
    /// </summary>
    public Flowable EvaluateSecondInterleaved(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals)
    {
        return cframe.addBinding(
            new Binding(
                Symbols.InnerRest,
                new SegmentAtom(exp, Compound.nil)));
    }

    /// <summary>
    /// Builds the output from the inside out. FirstFunctor's value is applied to FirstSegment
    /// crossAppended with SecondRest. TailFunctor is applied to that result consed onto PairRest.
    /// HeadFunctor is applied to PairSegment, PairFirst and the Tail result. AmbFunctor is applied
    /// to the EvaluateAmbOperands list, the Head result and SequenceRest. Each of these symbols
    /// must resolve in env.
    /// </summary>
    public Flowable EvaluateAmbProgram(Environment env, Globals globals)
    {
        Flowable firstPart = env.lookupVariable(Symbols.FirstFunctor).apply(
            env.lookupVariable(Symbols.FirstSegment).crossAppend(
                env.lookupVariable(Symbols.SecondRest).crossAppend(Compound.nil)),
            null,
            globals);

        Flowable tailPart = env.lookupVariable(Symbols.TailFunctor).apply(
            firstPart.crossCons(
                env.lookupVariable(Symbols.PairRest).crossAppend(Compound.nil)),
            null,
            globals);

        Flowable headPart = env.lookupVariable(Symbols.HeadFunctor).apply(
            env.lookupVariable(Symbols.PairSegment).crossAppend(
                env.lookupVariable(Symbols.PairFirst).crossCons(
                    tailPart.crossCons(Compound.nil))),
            null,
            globals);

        return env.lookupVariable(Symbols.AmbFunctor).apply(
            EvaluateAmbOperands(env, globals).crossAppend(
                headPart.crossCons(
                    env.lookupVariable(Symbols.SequenceRest).crossAppend(Compound.nil))),
            null,
            globals);
    }

    public Flowable EvaluateAmbOperands(Environment env, Globals globals)
    {
        // Takes the first element held by SequenceSegment and matches it alone, starting from an
        // empty frame.
        Sexp head = env.lookupVariable(Symbols.SequenceSegment).getHead();
        Flowable matches = null;
        Frame emptyFrame = PairFrame.nil;

        // A non-empty stream means the element matched. Only its first frame is adjoined to env,
        // so the lookups below see those bindings.
        if ((matches = EvaluateExpression(head, emptyFrame, env, globals)) != KStream.theEmptyStream)
        {
            env = env.adjoin((Frame)(object)matches.getHead());
            Flowable listFunctor = env.lookupVariable(Symbols.ListFunctor);
            Flowable argsSegment = env.lookupVariable(Symbols.ArgsSegment);
            Flowable quoteFunctor = env.lookupVariable(Symbols.QuoteFunctor);

            Compound argsList;
            // The one-element list is built on first use and stored in
            // ResourceStrings.ArgsListCache, so later calls reuse the same Compound instance.
            if (ResourceStrings.ArgsListCache != null)
            {
                argsList = ResourceStrings.ArgsListCache;
            }
            else
            {
                argsList = new Compound(ResourceStrings.ArgsListItem, Compound.nil);
                ResourceStrings.ArgsListCache = argsList;
            }

            // The Args call's operands are ArgsRest followed by InnerRest.
            Flowable argsCall = env.lookupVariable(Symbols.ArgsFunctor).apply(
                env.lookupVariable(Symbols.ArgsRest).crossAppend(
                    env.lookupVariable(Symbols.InnerRest).crossAppend(Compound.nil)),
                null,
                globals);

            // Result: ListFunctor applied to ArgsSegment, then the quoted cached list, then the
            // Args call.
            return listFunctor.apply(
                argsSegment.crossAppend(
                    quoteFunctor.apply(argsList, null, globals).crossCons(
                        argsCall.crossCons(Compound.nil))),
                null,
                globals);
        }
        else
        {
            // No match. The Args call here takes only InnerRest, and the list is built from
            // SequenceSegment instead of ArgsSegment, with no quoted list.
            matches = PairFrame.nil;
            env = env.adjoin((Frame)(object)matches.getHead());

            Flowable argsCall = env.lookupVariable(Symbols.ArgsFunctor).apply(
                env.lookupVariable(Symbols.InnerRest).crossAppend(Compound.nil),
                null,
                globals);

            // Result: ListFunctor applied to SequenceSegment crossAppended with the single Args
            // call.
            return env.lookupVariable(Symbols.ListFunctor).apply(
                env.lookupVariable(Symbols.SequenceSegment).crossAppend(
                    argsCall.crossCons(Compound.nil)),
                null,
                globals);
        }
    }
}
