/*
 * Rewrites argument lists of pattern expressions by matching them against fixed shapes and
 * building new calls from the pieces the match binds. apply runs one of two match-and-expand
 * pairs, chosen by the closure id. Each matcher returns a Frame of bindings on success or
 * KStream.theEmptyStream on failure. Each expansion adjoins the first such frame to the
 * environment and looks the bound variables up again to build its result. The split searches walk
 * an argument list left to right and bind three parts: the arguments before a matched one, the
 * matched one, and the rest. Later split points are queued as numbered promises that call()
 * resumes, and ExpandTypeRules needs ExpandItems to define ItemsSymbol before ExpandAlternatives
 * reads it.
 */
#pragma warning disable 1591

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    
    
    /// <summary>
    /// A closure whose apply acts as one of two rewrite procedures, fixed by the id given at
    /// construction. call() is the numbered re-entry point through which the runtime's promises and
    /// internal functions resume the searches below.
    /// </summary>
    [System.Serializable()]
    public class PatternClosure : ClosureAtom {
        
        /// <summary>
        /// Succeeds only when args is a one-element list whose element equals NilSymbol, or is a
        /// typed expression whose inner expression equals NilSymbol. Success returns an empty frame
        /// with no bindings. A nil list, a longer list or any other element gives the empty stream;
        /// for example (NilSymbol) matches, while (NilSymbol x) fails at the cdr test.
        /// </summary>
        public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals) {
            Frame newframe = PairFrame.nil;
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if ((((object)(exp.cdr)) == ((object)(Compound.nil)))) {
                    // The test runs in two steps, so an element that is not NilSymbol itself still
                    // passes when it wraps NilSymbol as a typed expression.
                    if ((exp.car.equalp(TranslatorSymbols.NilSymbol) == false)) {
                        if (((exp.car.typedExpressionp() && exp.car.getExpression().equalp(TranslatorSymbols.NilSymbol)) == false)) {
                            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                        }
                    }
                    return newframe;
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Runs two expansions in a fixed order and joins their results through the cross-cons
        /// procedure. The first is the items expansion, stored as ItemsSymbol. The second is the
        /// alternatives expansion, which reads that stored value. The car procedure's result on the
        /// list procedure's no-argument value is passed after the alternatives result, so the
        /// cross-cons procedure gets exactly two arguments.
        /// </summary>
        public Flowable ExpandTypeRules(Environment env, Globals globals) {
            // The definition is forced so that ItemsSymbol holds its value before
            // ExpandAlternatives looks it up. If ExpandItems found no match, the stored value is
            // Globals.FALSE.
            env.defineVariable(TranslatorSymbols.ItemsSymbol, ExpandItems(env, globals)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.CrossConsProc).apply(ExpandAlternatives(env, globals).crossCons(env.lookupVariable(TranslatorSymbols.CarProcedure).apply(env.lookupVariable(TranslatorSymbols.ListProc).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
        }
        
        /// <summary>
        /// Tries nine shape searches on the head of ItemsSymbol's value, in order, and rewrites
        /// with the first that succeeds; BindAsExpression is the last resort. Each search scans the
        /// whole argument list, so an earlier search wins even when its element lies to the right
        /// of one a later search would accept. Only the head frame of a match is adjoined, so the
        /// later split points queued in that stream are never pulled here. Every rewrite calls
        /// FunctorSymbol2's procedure on segment ++ replacement :: residue.
        /// </summary>
        public Flowable ExpandAlternatives(Environment env, Globals globals) {
            Sexp exp = env.lookupVariable(TranslatorSymbols.ItemsSymbol).getHead();
            Flowable res = null;
            // Every search starts from this empty frame, so bindings from a failed search never
            // reach a later one.
            Frame newframe = PairFrame.nil;
            // Shape (AppendProc x): the element is replaced by the value of calling AppendProc on
            // x. For args (a (AppendProc x) b), the new argument list is a, AppendProc(x), b.
            if ((res = MatchSegmentHead(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.AppendProc).apply(env.lookupVariable(TranslatorSymbols.HeadVar).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // An argument that passes the ElementMatchSymbol type test is put back unchanged
            // between segment and residue, so the rebuilt list keeps the original order and
            // length.
            if ((res = MatchSegmentFunctor(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.ElementVar).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // Shape (RepeatProc args...): the element is replaced by the value of calling
            // RepeatProc on those args. RepeatVar holds the args as a segment, so crossAppend
            // splices them in as the argument list rather than as one nested list.
            if ((res = MatchValueSegment(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.RepeatProc).apply(env.lookupVariable(TranslatorSymbols.RepeatVar).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // An argument passing the OptionMatchSymbol test is bound as OptionVar and kept in
            // place.
            if ((res = MatchValueFunctor(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.OptionVar).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // Shape (AppendProc) with no arguments: the element is replaced by the value of
            // calling AppendProc on an empty list.
            if ((res = MatchOptionFunctor(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.AppendProc).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // An argument passing the RepeatMatchSymbol test is bound as ElementVar and kept in
            // place. Because the ElementMatchSymbol search runs earlier, an argument passing both
            // tests takes that path instead.
            if ((res = MatchSequencePlus(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.ElementVar).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // An argument passing the AltMatchSymbol test is bound as AlternateVar and kept in
            // place.
            if ((res = MatchSequenceFunctor(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.AlternateVar).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // An argument passing the SeqMatchSymbol test is bound as SequenceVar and kept in
            // place.
            if ((res = MatchAlternateFunctor(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.SequenceVar).crossCons(env.lookupVariable(TranslatorSymbols.ResidueVar).crossAppend(Compound.nil))), null, globals);
            }
            // Taken when no single argument had any of the shapes above but the head is still a
            // FunctorSymbol2 form. All of its arguments become the segment, and the value of
            // GotoNextMarker called with no arguments is appended. No residue is added.
            if ((res = MatchFunctorRule(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.FunctorSymbol2).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(env.lookupVariable(TranslatorSymbols.GotoNextMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            }
            // Last resort: the expression is bound to BindingVariable and returned as it stands.
            if ((res = BindAsExpression(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.BindingVariable);
            }
            return Globals.FALSE;
        }
        
        /// <summary>
        /// Makes no test of expr. It extends cframe with BindingVariable bound to the whole
        /// expression and returns the extended frame as the match result.
        /// </summary>
        public Flowable BindAsExpression(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.BindingVariable, expr));
            return cframe;
        }
        
        /// <summary>
        /// Accepts any expression that wfeFunctorCheckExpression reports as a FunctorSymbol2 form,
        /// which it signals with a non-null result. The arguments (the cdr) are then bound as one
        /// segment.
        /// </summary>
        public Flowable MatchFunctorRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchSegmentBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindSegmentToken(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// The SegmentAtom runs from exp to Compound.nil, so SegmentVar covers every argument. iseg
        /// is passed along only to keep the same signature as the other binders.
        /// </summary>
        public Flowable BindSegmentToken(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the SeqMatchSymbol search: checks for the FunctorSymbol2 form and hands
        /// its arguments to MatchSequenceMany.
        /// </summary>
        public Flowable MatchAlternateFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchAlternateBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchAlternateBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchSequenceMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Finds the first argument that MatchSequenceElement accepts and binds SegmentVar to the
        /// arguments skipped before it. segptr starts as the empty span from iseg to exp. After
        /// each failed position, exp moves one step and setEnd stretches the span; the comma
        /// expression assigns exp before calling setEnd. For (a b c) with a match at b: SegmentVar
        /// is (a), SequenceVar is b and ResidueVar is (c). Further split points come from a promise
        /// with call label 10.
        /// </summary>
        public Flowable MatchSequenceMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // accframe keeps the frame without a SegmentVar binding. A resumed search can then add
            // a fresh SegmentAtom instead of reusing segptr.
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            // The binding above holds segptr by reference, so stretching the span changes what
            // SegmentVar covers. Once a match returns, this call no longer touches segptr.
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                // On a match the frames found here come first, interleaved with a lazy restart one
                // position further on. Nothing past this position is searched unless the stream is
                // pulled further.
                if ((converge = MatchSequenceElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 10, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            // Reached with exp equal to Compound.nil. The element matcher returns the empty stream
            // for that value, so a scan that found nothing ends in failure.
            return MatchSequenceElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Succeeds when the first remaining argument passes the SeqMatchSymbol type test. That
        /// argument is bound as SequenceVar and the arguments after it as ResidueVar. A nil list or
        /// a failed test gives the empty stream.
        /// </summary>
        public Flowable MatchSequenceElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if (AMHelper.isType(TranslatorSymbols.SeqMatchSymbol, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Binding(TranslatorSymbols.SequenceVar, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindSequenceTail(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// ResidueVar spans from the argument after the matched one to the end of the list. After
        /// the last argument it is an empty segment.
        /// </summary>
        public Flowable BindSequenceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the AltMatchSymbol search: checks for the FunctorSymbol2 form and scans
        /// its arguments with MatchSequenceRepeat.
        /// </summary>
        public Flowable MatchSequenceFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchSequenceBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchSequenceBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchSequenceRepeat(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same left-to-right split search as MatchSequenceMany, testing each position
        /// with MatchAlternateElement and resuming later positions through call label 9.
        /// </summary>
        public Flowable MatchSequenceRepeat(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchAlternateElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 9, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchAlternateElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Accepts a first argument that passes the AltMatchSymbol type test, binding it as
        /// AlternateVar and what follows as ResidueVar. A nil list fails.
        /// </summary>
        public Flowable MatchAlternateElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if (AMHelper.isType(TranslatorSymbols.AltMatchSymbol, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Binding(TranslatorSymbols.AlternateVar, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindSequenceRest(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindSequenceRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the RepeatMatchSymbol search: checks for the FunctorSymbol2 form and
        /// scans its arguments with MatchOptionMany.
        /// </summary>
        public Flowable MatchSequencePlus(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchSequencePlusBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchSequencePlusBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchOptionMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same split search as MatchSequenceMany, testing each position with
        /// MatchOptionElement and resuming through call label 8.
        /// </summary>
        public Flowable MatchOptionMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchOptionElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 8, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchOptionElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Accepts a first argument that passes the RepeatMatchSymbol type test. It binds
        /// ElementVar, the same variable MatchSegmentElement uses, so the same rebuild code in
        /// ExpandAlternatives serves both searches.
        /// </summary>
        public Flowable MatchOptionElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if (AMHelper.isType(TranslatorSymbols.RepeatMatchSymbol, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Binding(TranslatorSymbols.ElementVar, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindOptionTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindOptionTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the search for a bare AppendProc form: checks for the FunctorSymbol2 form
        /// and scans its arguments with MatchRepeatMany.
        /// </summary>
        public Flowable MatchOptionFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchOptionBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchOptionBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchRepeatMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same split search as MatchSequenceMany, but the element test is a shape check
        /// rather than a type test. Later positions resume through call label 7.
        /// </summary>
        public Flowable MatchRepeatMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchRepeatElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 7, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchRepeatElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Tests the first remaining argument with MatchRepeatHead. Each frame that test yields
        /// continues through call label 6, which binds the arguments after it (state[0] = exp.cdr)
        /// as ResidueVar. The frame reaches call as its arg, and env and globals ride in the state
        /// array.
        /// </summary>
        public Flowable MatchRepeatElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                Flowable first = MatchRepeatHead(exp.car, cframe, env, globals);
                return first.flatmap(new GenericInternalFunction(this, 6, new object[] {
                                exp.cdr, 
                                env, 
                                globals}));
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Continuation for label 6: exp is the list after the matched argument and cframe is the
        /// frame from MatchRepeatHead.
        /// </summary>
        public Flowable MatchRepeatFunctor(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchRepeatBody(exp, exp, cframe, env, globals);
        }
        
        public Flowable MatchRepeatBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Accepts only an AppendProc form. MatchRepeatEnd then requires that form to have no
        /// arguments, so (AppendProc) passes and (AppendProc x) fails.
        /// </summary>
        public Flowable MatchRepeatHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.AppendProc)))) {
                return MatchRepeatEnd(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Adds no binding: an empty argument list returns cframe unchanged as the success value.
        /// </summary>
        public Flowable MatchRepeatEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) == ((object)(Compound.nil)))) {
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Entry point of the OptionMatchSymbol search: checks for the FunctorSymbol2 form and
        /// scans its arguments with MatchValueMany.
        /// </summary>
        public Flowable MatchValueFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchValueBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchValueBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchValueMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same split search as MatchSequenceMany, testing each position with
        /// MatchValueElement and resuming through call label 5.
        /// </summary>
        public Flowable MatchValueMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchValueElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 5, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchValueElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Accepts a first argument that passes the OptionMatchSymbol type test, binding it as
        /// OptionVar and what follows as ResidueVar.
        /// </summary>
        public Flowable MatchValueElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if (AMHelper.isType(TranslatorSymbols.OptionMatchSymbol, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Binding(TranslatorSymbols.OptionVar, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindValueTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindValueTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the search for a RepeatProc form: checks for the FunctorSymbol2 form and
        /// scans its arguments with MatchTypeMany.
        /// </summary>
        public Flowable MatchValueSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchValueSegmentBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchValueSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchTypeMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same split search as MatchSequenceMany, testing each position with
        /// MatchTypeElement and resuming through call label 4.
        /// </summary>
        public Flowable MatchTypeMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchTypeElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 4, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchTypeElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Tests the first remaining argument with MatchTypeHead. Each resulting frame continues
        /// through call label 3, which binds the arguments after it as ResidueVar.
        /// </summary>
        public Flowable MatchTypeElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                Flowable first = MatchTypeHead(exp.car, cframe, env, globals);
                return first.flatmap(new GenericInternalFunction(this, 3, new object[] {
                                exp.cdr, 
                                env, 
                                globals}));
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Continuation for label 3: exp is the list after the matched RepeatProc form and cframe
        /// already holds RepeatVar.
        /// </summary>
        public Flowable MatchTypeFunctor(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindTypeTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindTypeTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Accepts a RepeatProc form with any number of arguments and binds those arguments as one
        /// segment in RepeatVar. For example, (RepeatProc) gives an empty segment and (RepeatProc a
        /// b) gives (a b).
        /// </summary>
        public Flowable MatchTypeHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.RepeatProc)))) {
                return MatchTypeHeadBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchTypeHeadBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindTypeHeadTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindTypeHeadTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.RepeatVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the ElementMatchSymbol search: checks for the FunctorSymbol2 form and
        /// scans its arguments with MatchSegmentMany.
        /// </summary>
        public Flowable MatchSegmentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchSegmentBody2(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchSegmentBody2(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchSegmentMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same split search as MatchSequenceMany, testing each position with
        /// MatchSegmentElement and resuming through call label 2.
        /// </summary>
        public Flowable MatchSegmentMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchSegmentElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 2, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchSegmentElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Accepts a first argument that passes the ElementMatchSymbol type test, binding it as
        /// ElementVar and what follows as ResidueVar.
        /// </summary>
        public Flowable MatchSegmentElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if (AMHelper.isType(TranslatorSymbols.ElementMatchSymbol, exp.car, env, globals)) {
                    cframe = cframe.addBinding(new Binding(TranslatorSymbols.ElementVar, exp.car));
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                exp = exp.cdr;
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindSegmentTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Entry point of the search for a one-argument AppendProc form: checks for the
        /// FunctorSymbol2 form and scans its arguments with MatchAnyMany.
        /// </summary>
        public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FunctorSymbol2)))) {
                return MatchSegmentHeadBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchSegmentHeadBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return MatchAnyMany(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Uses the same split search as MatchSequenceMany, testing each position with
        /// MatchAnyElement and resuming through call label 1.
        /// </summary>
        public Flowable MatchAnyMany(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame accframe = cframe;
            Flowable converge = null;
            SegmentAtom segptr = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, segptr));
            for (; (((object)(exp)) != ((object)(Compound.nil))); exp = exp.cdr, segptr.setEnd(exp)) {
                if ((converge = MatchAnyElement(exp, cframe, env, globals)) != KStream.theEmptyStream) {
                    return converge.interleave(new GenericPromise(this, 1, new object[] {
                                    exp, 
                                    iseg, 
                                    accframe, 
                                    env, 
                                    globals}));
                }
            }
            return MatchAnyElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Tests the first remaining argument with MatchAnyHead. Each resulting frame continues
        /// through call label 0, which binds the arguments after it as ResidueVar.
        /// </summary>
        public Flowable MatchAnyElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                Flowable first = MatchAnyHead(exp.car, cframe, env, globals);
                return first.flatmap(new GenericInternalFunction(this, 0, new object[] {
                                exp.cdr, 
                                env, 
                                globals}));
            }
            else {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchAnyFunctor(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindAnyTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindAnyTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.ResidueVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Accepts only an AppendProc form. Its arguments must then pass MatchAnyHeadBody.
        /// </summary>
        public Flowable MatchAnyHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.AppendProc)))) {
                return MatchAnyHeadBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchAnyHeadBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            // Requires exactly one argument: (AppendProc x) binds HeadVar to x, while (AppendProc)
            // and (AppendProc x y) give the empty stream.
            if ((((((object)(exp)) != ((object)(Compound.nil))) 
                        && (((object)(exp.cdr)) == ((object)(Compound.nil)))) 
                        == false)) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.HeadVar, exp.car));
            return cframe;
        }
        
        /// <summary>
        /// Reads the head of ItemsListSymbol's value. If it is a ValueFunctorSymbol form,
        /// CaseBlockTransitionToken is called with the form's arguments spliced in, and the car
        /// procedure is applied to that result. Any other head gives Globals.FALSE, which
        /// ExpandTypeRules then stores as ItemsSymbol.
        /// </summary>
        public Flowable ExpandItems(Environment env, Globals globals) {
            Sexp exp = env.lookupVariable(TranslatorSymbols.ItemsListSymbol).getHead();
            Flowable res = null;
            Frame newframe = PairFrame.nil;
            if ((res = MatchItemsFunctor(exp, newframe, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(((Frame)(res.getHead())));
                return env.lookupVariable(TranslatorSymbols.CarProcedure).apply(env.lookupVariable(TranslatorSymbols.CaseBlockTransitionToken).apply(env.lookupVariable(TranslatorSymbols.SegmentVar).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
            }
            return Globals.FALSE;
        }
        
        /// <summary>
        /// Requires a ValueFunctorSymbol form and binds all of its arguments, as one segment, to
        /// SegmentVar.
        /// </summary>
        public Flowable MatchItemsFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.ValueFunctorSymbol)))) {
                return MatchItemsBody(((Compound)(exp)).cdr, cframe, env, globals);
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Flowable MatchItemsBody(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindItemsTail(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindItemsTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.SegmentVar, new SegmentAtom(exp, Compound.nil)));
        }
        
        /// <summary>
        /// Succeeds only for a one-element argument list whose element passes the TypePredicate
        /// type test. That element is bound as TypeBinding. Empty lists, longer lists and failed
        /// tests give the empty stream.
        /// </summary>
        public Flowable MatchTypeDeclaration(Compound exp, Environment env, Globals globals) {
            Frame newframe = PairFrame.nil;
            if ((((object)(exp)) != ((object)(Compound.nil)))) {
                if ((((object)(exp.cdr)) == ((object)(Compound.nil)))) {
                    if (AMHelper.isType(TranslatorSymbols.TypePredicate, exp.car, env, globals)) {
                        newframe = newframe.addBinding(new Binding(TranslatorSymbols.TypeBinding, exp.car));
                    }
                    else {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    return newframe;
                }
                else {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Calls AssertProc with ItemsListSymbol's value and the matched type, then sets
        /// ArgumentsList to the value of EmptyProc called with no arguments. The variable is
        /// returned by a fresh lookup. Both calls are forced in this order, so the assertion runs
        /// before ArgumentsList is reset, and the reset is in place before the lookup.
        /// </summary>
        public Flowable ExpandTypeDeclaration(Environment env, Globals globals) {
            env.lookupVariable(TranslatorSymbols.AssertProc).apply(env.lookupVariable(TranslatorSymbols.ItemsListSymbol).crossCons(env.lookupVariable(TranslatorSymbols.TypeBinding).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            env.setVariable(TranslatorSymbols.ArgumentsList, env.lookupVariable(TranslatorSymbols.EmptyProc).apply(Compound.nil, null, globals)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.ArgumentsList);
        }
        
        /// <summary>
        /// Re-entry point for deferred work, keyed by the label passed to GenericPromise or
        /// GenericInternalFunction. Labels 1, 2, 4, 5, 7, 8, 9 and 10 restart a split search.
        /// Labels 0, 3 and 6 bind the residue after a head match. A label outside 0 to 10 leaves
        /// result as null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch (label) {
                // Continuation labels (0, 3, 6): state is [rest, env, globals] and arg is the
                // frame the head matcher produced. The rest of the arguments is bound as
                // ResidueVar in that frame.
                case 0:
                    result = MatchAnyFunctor(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                // Restart labels: state is [exp, iseg, accframe, env, globals]. The scan resumes
                // at exp.cdr, one past the position that matched, with the same start of segment
                // and the frame saved before SegmentVar was bound. For (a b c) after a match at b,
                // the restart tries c with a fresh segment (a b).
                case 1:
                    result = MatchAnyMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 2:
                    result = MatchSegmentMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 3:
                    result = MatchTypeFunctor(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 4:
                    result = MatchTypeMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 5:
                    result = MatchValueMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 6:
                    result = MatchRepeatFunctor(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 7:
                    result = MatchRepeatMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 8:
                    result = MatchOptionMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 9:
                    result = MatchSequenceRepeat(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
                case 10:
                    result = MatchSequenceMany(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Selects apply's path: 1 runs MatchSingleSymbol then ExpandTypeRules, and 0 runs
        /// MatchTypeDeclaration then ExpandTypeDeclaration.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// env is handed to the base closure, and apply later reads it as env. globals is not kept;
        /// each apply receives its own.
        /// </summary>
        public PatternClosure(int cid, Environment env, Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Runs the matcher chosen by closureid on args. On success it runs the paired expansion in
        /// env extended with the match frame, so the expansion can look up the bound variables by
        /// name. On a failed match the result depends on exp: the EndSymbol object, compared by
        /// reference, gives the empty stream. Any other SymbolAtom is returned unchanged, and any
        /// other value throws OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable cres = null;
            switch (closureid) {
                case 1:
                    cres = MatchSingleSymbol(args, env, globals);
                    // Only the head frame of the match is used. The single-symbol matcher binds
                    // nothing, so the expansion runs in env with an empty frame added.
                    if ((cres != KStream.theEmptyStream)) {
                        result = ExpandTypeRules(env.adjoin(((Frame)(cres.getHead()))), globals);
                    }
                    break;
                case 0:
                    cres = MatchTypeDeclaration(args, env, globals);
                    // The head frame carries TypeBinding, which ExpandTypeDeclaration reads when
                    // it calls AssertProc.
                    if ((cres != KStream.theEmptyStream)) {
                        result = ExpandTypeDeclaration(env.adjoin(((Frame)(cres.getHead()))), globals);
                    }
                    break;
            }
            if ((cres == KStream.theEmptyStream)) {
                if ((exp == TranslatorSymbols.EndSymbol)) {
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                    if ((exp is SymbolAtom)) {
                        result = exp;
                    }
                    else {
                        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
    }
}
