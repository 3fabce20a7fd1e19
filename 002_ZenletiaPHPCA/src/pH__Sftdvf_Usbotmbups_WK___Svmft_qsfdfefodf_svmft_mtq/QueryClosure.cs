/*
 * Scans a list for elements whose first item matches PatternSymbols.z123481, either directly or as
 * a typed expression. For each match it builds a frame that splits the list into four bindings:
 * the elements before the match (SegmentKey), that item (HeadKey), the rest of the element
 * (RestSegmentKey) and the elements after it (TailSegmentKey). closureid picks one of four
 * pipelines with the same structure: Evaluate*, then Interleave*, then Conjoin*, then the
 * per-element head check, then the body and tail bindings. call() resumes the lazy steps by
 * numeric label. apply() then rebuilds a result from the first frame, or from every frame when its
 * second argument is TerminatorKey; the pipelines differ only in the outer function used for that
 * rebuild. The rebuild reads the inherited env and writes the static
 * InternalFunction.addjoinresult.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;

[System.Serializable]
public class QueryClosure : ClosureAtom 
{
    /// <summary>
    /// Picks the pipeline in apply: 3 runs the goal scan, 2 the alternatives, 1 the negation and 0
    /// the disjunction. Any other value makes apply return null.
    /// </summary>
    private int closureid = 0;

    /// <summary>
    /// env goes to ClosureAtom. globals is not stored here; every method takes it as a parameter
    /// instead.
    /// </summary>
    public QueryClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
        Zenletia.Kablok.Runtime.evaluator.Globals globals)
        : base(env)
    {
        this.closureid = cid;
    }

    public Flowable EvaluateTopLevel(Compound exp, Environment env, Globals globals)
    {
        // Each top-level scan starts from an empty frame, so all bindings come from this scan
        // alone.
        Frame frame = PairFrame.nil;
        return InterleaveGoals(exp, exp, frame, env, globals);
    }

    /// <summary>
    /// Walks the suffixes of the list from exp. At the first position where ConjoinGoals yields a
    /// non-empty stream, it returns that stream interleaved with a promise (label 10). The promise
    /// restarts the walk one element further on, so matches at later positions arrive lazily, mixed
    /// in with frames from earlier ones. If no position matches, the result is the empty stream.
    /// </summary>
    public Flowable InterleaveGoals(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        // Saved so that a resumed walk starts from the caller's frame, not from a frame that
        // already holds this call's SegmentKey binding.
        Frame initialFrame = cframe;
        Flowable found = null;
        // Spans from the list start iseg up to the current position exp. On the first call the two
        // are equal, so it is empty; on a resumed call it already covers the skipped elements.
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        // The same segment object bound here is mutated by setEnd as the loop advances. The loop
        // returns at the first match, so the frames handed out see the end at the matched element.
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
        // The increment moves exp first and then the segment end, so the prefix always stops just
        // before the element under test. Example: for (a b c) where only b matches, the first pass
        // fails on a; exp becomes (b c) and the prefix becomes (a). The second pass then succeeds
        // with SegmentKey = (a), and the promise later resumes from (c).
        for (; (object)exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
        {
            // exp itself is saved, not exp.cdr; label 10 takes the cdr only when the promise is
            // forced.
            if ((found = ConjoinGoals(exp, cframe, env, globals)) != KStream.theEmptyStream)
                return found.interleave(new GenericPromise(this, 10,
                    new object[] { exp, iseg, initialFrame, env, globals }));
        }
        // Reached only once exp is nil, so this always gives the empty stream.
        return ConjoinGoals(exp, cframe, env, globals);
    }

    /// <summary>
    /// Tests only the first element, exp.car. For each frame it yields, label 9 adds TailSegmentKey
    /// covering the elements after it (exp.cdr).
    /// </summary>
    public Flowable ConjoinGoals(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        return EvaluateGoal(exp.car, cframe, env, globals)
            .flatmap(new GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals }));
    }

    /// <summary>
    /// Reached through label 9 with a frame from a matched element. iseg is passed on but not used
    /// by AddSegmentBinding.
    /// </summary>
    public Flowable EvaluateSegmentGoal(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        return AddSegmentBinding(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Binds TailSegmentKey to the segment from exp to the end of the list. The extended frame is
    /// returned directly as the result stream.
    /// </summary>
    public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    /// <summary>
    /// An element that WfeHelper.wfeCheckExpression rejects (returns null) gives no frames. Any
    /// non-null result is cast to Compound.
    /// </summary>
    public Flowable EvaluateGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
            return EvaluateClauseHead((Compound)exp, cframe, env, globals);
        return KStream.theEmptyStream;
    }

    public Flowable EvaluateClauseHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        // An empty element cannot have a head item, so it yields no frame.
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        // Accepts a first item equal to z123481, or a typed expression whose inner expression
        // equals it. Any other head gives the empty stream.
        if (!exp.car.equalp(PatternSymbols.z123481)
            && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)))
            return KStream.theEmptyStream;
        // HeadKey holds the item as written, including any type wrapper.
        cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
        exp = exp.cdr;
        // The body segment starts just after the head item. iseg is passed, but
        // AddClauseBodyBinding does not use it.
        return AddClauseBodyBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddClauseBodyBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    /// <summary>
    /// Reads the four bindings from env, which the caller builds by adjoining one match frame.
    /// First it applies the HeadKey value to RestSegmentKey crossAppend nil and crossCons-es that
    /// onto nil. It applies ConcatFunction to this and crossCons-es the outcome onto TailSegmentKey
    /// crossAppend nil. It crossAppends that after SegmentKey and applies the function bound to
    /// z123477 to the whole. Every apply passes null as its second argument.
    /// </summary>
    public Flowable ApplyAppendedResult(Environment env, Globals globals)
    {
        return env.lookupVariable(PatternSymbols.z123477).apply(
            env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
                env.lookupVariable(PatternSymbols.ConcatFunction).apply(
                    env.lookupVariable(PatternSymbols.HeadKey).apply(
                        env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);
    }

    /// <summary>
    /// Same pipeline as EvaluateTopLevel, used for closureid 2, with label 7 to resume, 6 to bind
    /// the tail and 8 to build a result.
    /// </summary>
    public Flowable EvaluateAlternatives(Compound exp, Environment env, Globals globals)
    {
        Frame frame = PairFrame.nil;
        return InterleaveAlternatives(exp, exp, frame, env, globals);
    }

    /// <summary>
    /// Same suffix walk and segment handling as InterleaveGoals, resumed through label 7.
    /// </summary>
    public Flowable InterleaveAlternatives(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        Frame initialFrame = cframe;
        Flowable found = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
        for (; (object)exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
        {
            if ((found = ConjoinAlternatives(exp, cframe, env, globals)) != KStream.theEmptyStream)
                return found.interleave(new GenericPromise(this, 7,
                    new object[] { exp, iseg, initialFrame, env, globals }));
        }
        return ConjoinAlternatives(exp, cframe, env, globals);
    }

    /// <summary>
    /// Label 6 adds TailSegmentKey to each frame produced by the first element.
    /// </summary>
    public Flowable ConjoinAlternatives(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        return EvaluateAlternative(exp.car, cframe, env, globals)
            .flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
    }

    public Flowable EvaluateAlternativeList(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        return AddAlternativeBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddAlternativeBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    public Flowable EvaluateAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
            return EvaluateAlternativeClause((Compound)exp, cframe, env, globals);
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Same head test and HeadKey/RestSegmentKey bindings as EvaluateClauseHead.
    /// </summary>
    public Flowable EvaluateAlternativeClause(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        if (!exp.car.equalp(PatternSymbols.z123481)
            && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)))
            return KStream.theEmptyStream;
        cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
        exp = exp.cdr;
        return AddAlternativeBodyBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddAlternativeBodyBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    /// <summary>
    /// Same rebuild as ApplyAppendedResult, except that the outer function is the one bound to
    /// SeparatorKey.
    /// </summary>
    public Flowable ApplyAlternativeResult(Environment env, Globals globals)
    {
        return env.lookupVariable(PatternSymbols.SeparatorKey).apply(
            env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
                env.lookupVariable(PatternSymbols.ConcatFunction).apply(
                    env.lookupVariable(PatternSymbols.HeadKey).apply(
                        env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);
    }

    /// <summary>
    /// Pipeline for closureid 1, with label 4 to resume, 3 to bind the tail and 5 to build a
    /// result.
    /// </summary>
    public Flowable EvaluateNegation(Compound exp, Environment env, Globals globals)
    {
        Frame frame = PairFrame.nil;
        return InterleaveNegations(exp, exp, frame, env, globals);
    }

    /// <summary>
    /// Same suffix walk as InterleaveGoals, resumed through label 4.
    /// </summary>
    public Flowable InterleaveNegations(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        Frame initialFrame = cframe;
        Flowable found = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
        for (; (object)exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
        {
            if ((found = ConjoinNegations(exp, cframe, env, globals)) != KStream.theEmptyStream)
                return found.interleave(new GenericPromise(this, 4,
                    new object[] { exp, iseg, initialFrame, env, globals }));
        }
        return ConjoinNegations(exp, cframe, env, globals);
    }

    public Flowable ConjoinNegations(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        return EvaluateNegatedGoal(exp.car, cframe, env, globals)
            .flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
    }

    public Flowable EvaluateNegationList(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        return AddNegationBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddNegationBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    public Flowable EvaluateNegatedGoal(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
            return EvaluateNegationHead((Compound)exp, cframe, env, globals);
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Same head test and bindings as EvaluateClauseHead.
    /// </summary>
    public Flowable EvaluateNegationHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        if (!exp.car.equalp(PatternSymbols.z123481)
            && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)))
            return KStream.theEmptyStream;
        cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
        exp = exp.cdr;
        return AddNegationBodyBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddNegationBodyBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    /// <summary>
    /// Same rebuild as ApplyAppendedResult, with the outer function bound to z123479.
    /// </summary>
    public Flowable ApplyNegationResult(Environment env, Globals globals)
    {
        return env.lookupVariable(PatternSymbols.z123479).apply(
            env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
                env.lookupVariable(PatternSymbols.ConcatFunction).apply(
                    env.lookupVariable(PatternSymbols.HeadKey).apply(
                        env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);
    }

    /// <summary>
    /// Pipeline for closureid 0, with label 1 to resume, 0 to bind the tail and 2 to build a
    /// result.
    /// </summary>
    public Flowable EvaluateDisjunction(Compound exp, Environment env, Globals globals)
    {
        Frame frame = PairFrame.nil;
        return InterleaveDisjuncts(exp, exp, frame, env, globals);
    }

    /// <summary>
    /// Same suffix walk as InterleaveGoals, resumed through label 1.
    /// </summary>
    public Flowable InterleaveDisjuncts(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        Frame initialFrame = cframe;
        Flowable found = null;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, (Flowable)segment));
        for (; (object)exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
        {
            if ((found = ConjoinDisjuncts(exp, cframe, env, globals)) != KStream.theEmptyStream)
                return found.interleave(new GenericPromise(this, 1,
                    new object[] { exp, iseg, initialFrame, env, globals }));
        }
        return ConjoinDisjuncts(exp, cframe, env, globals);
    }

    public Flowable ConjoinDisjuncts(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        return EvaluateDisjunct(exp.car, cframe, env, globals)
            .flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
    }

    public Flowable EvaluateDisjunctList(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        return AddDisjunctBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddDisjunctBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    public Flowable EvaluateDisjunct(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
        if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
            return EvaluateDisjunctHead((Compound)exp, cframe, env, globals);
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Same head test and bindings as EvaluateClauseHead.
    /// </summary>
    public Flowable EvaluateDisjunctHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
        if ((object)exp == Compound.nil)
            return KStream.theEmptyStream;
        if (!exp.car.equalp(PatternSymbols.z123481)
            && (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123481)))
            return KStream.theEmptyStream;
        cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, (Flowable)exp.car));
        exp = exp.cdr;
        return AddDisjunctBodyBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddDisjunctBodyBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
        return cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
            (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
    }

    /// <summary>
    /// Same rebuild as ApplyAppendedResult, with the outer function bound to m23480.
    /// </summary>
    public Flowable ApplyDisjunctionResult(Environment env, Globals globals)
    {
        return env.lookupVariable(PatternSymbols.m23480).apply(
            env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
                env.lookupVariable(PatternSymbols.ConcatFunction).apply(
                    env.lookupVariable(PatternSymbols.HeadKey).apply(
                        env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),
                        (Flowable)null, globals).crossCons((Flowable)Compound.nil),
                    (Flowable)null, globals).crossCons(
                        env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),
            (Flowable)null, globals);
    }

    /// <summary>
    /// args is the list to scan; exp acts as both mode flag and fallback. With TerminatorKey,
    /// results are built for every frame. With anything else, only the first frame is used, and if
    /// nothing matches, a SymbolAtom exp is returned unchanged.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Flowable result = null;


        Flowable exp2 = null;
        switch (this.closureid)
        {
            case 3:
                exp2 = EvaluateTopLevel(args, env, globals);
                // In the non-terminator case only the stream's head frame is forced and adjoined
                // to the inherited env. In the terminator case label 11 is mapped lazily over
                // every frame.
                if (exp2 != KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = ApplyAppendedResult(env.adjoin((Frame)(object)exp2.getHead()), globals);
                    else
                        result = exp2.flatmap(new GenericInternalFunction(this, 11, new object[] { globals }));
                break;
            case 2:
                exp2 = EvaluateAlternatives(args, env, globals);
                if (exp2 != KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = ApplyAlternativeResult(env.adjoin((Frame)(object)exp2.getHead()), globals);
                    else
                        result = exp2.flatmap(new GenericInternalFunction(this, 8, new object[] { globals }));
                break;
            case 1:
                exp2 = EvaluateNegation(args, env, globals);
                if (exp2 != KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = ApplyNegationResult(env.adjoin((Frame)(object)exp2.getHead()), globals);
                    else
                        result = exp2.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));
                break;
            case 0:
                exp2 = EvaluateDisjunction(args, env, globals);
                if (exp2 != KStream.theEmptyStream)
                    if (exp != PatternSymbols.TerminatorKey)
                        result = ApplyDisjunctionResult(env.adjoin((Frame)(object)exp2.getHead()), globals);
                    else
                        result = exp2.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
                break;
        }

        // Applies when nothing matched: TerminatorKey gives the empty stream, a symbol is returned
        // as-is, and any other value raises OutOfTheLanguageException. For a closureid outside
        // 0–3, exp2 stays null, so this block is skipped and null is returned.
        if (exp2 == KStream.theEmptyStream)
            if (exp == PatternSymbols.TerminatorKey)
                result = KStream.theEmptyStream;
            else if (exp is SymbolAtom)
                result = exp;
            else throw new OutOfTheLanguageException(exp);

        return result;
    }

    /// <summary>
    /// Runs the continuations created above, and each state array has the layout built at its
    /// creation site. Labels 0, 3, 6 and 9 get a frame as arg and add the tail binding. Labels 1,
    /// 4, 7 and 10 resume a suffix walk from the cdr of the saved position, starting from the saved
    /// initial frame. Labels 2, 5, 8 and 11 turn one frame into a rebuilt result.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
    {
        Flowable result = null;
        switch(label){
        case 0:
            result = EvaluateDisjunctList((Compound)state[0], (Frame)(object)
                (arg), (Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        // arg is ignored here; the promise captured everything needed to resume when it was
        // created.
        case 1:
            result = InterleaveDisjuncts(((Compound)state[0]).cdr, (Compound)state[1], (Frame)
                state[2], (Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
            break;
        case 2:
            // The adjoined environment passes through the static InternalFunction.addjoinresult,
            // which is written just before it is read. Here the frame is arg's head, whereas
            // labels 0, 3, 6 and 9 cast arg itself to a frame.
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)
                (arg.getHead()));
            result = ApplyDisjunctionResult(InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
            break;
        case 3:
            result = EvaluateNegationList((Compound)state[0], (Frame)(object)
                (arg), (Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        case 4:
            result = InterleaveNegations(((Compound)state[0]).cdr, (Compound)state[1], (Frame)
                state[2], (Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
            break;
        case 5:
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)
                (arg.getHead()));
            result = ApplyNegationResult(InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
            break;
        case 6:
            result = EvaluateAlternativeList((Compound)state[0], (Frame)(object)
                (arg), (Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        case 7:
            result = InterleaveAlternatives(((Compound)state[0]).cdr, (Compound)state[1], (Frame)
                state[2], (Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
            break;
        case 8:
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)
                (arg.getHead()));
            result = ApplyAlternativeResult(InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
            break;
        case 9:
            result = EvaluateSegmentGoal((Compound)state[0], (Frame)(object)
                (arg), (Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        case 10:
            result = InterleaveGoals(((Compound)state[0]).cdr, (Compound)state[1], (Frame)
                state[2], (Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
            break;
        case 11:
            InternalFunction.addjoinresult = env.adjoin((Frame)(object)
                (arg.getHead()));
            result = ApplyAppendedResult(InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
            break;
        }

		// A label outside 0–11 leaves result null.
		return result;
    }

}
}
