/*
 * Finds, in an argument list, an element headed by a given operator and rebuilds the list around
 * it, using one of four variants chosen by the closure id. For each variant, an Evaluate method
 * tries every position in the list and records four things in a frame: the prefix before the
 * element, its head, its remaining items and the tail after it. Matches at later positions are
 * produced lazily, by interleaving with a promise. Deferred steps return through call, whose
 * integer label picks the tail binder, the resumed scan or the final build. apply runs the chosen
 * variant and a Build method looks up the rewriting functions in the environment, extended by a
 * frame, to reassemble the list.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    /// <summary>
    /// Each instance runs one of four pipelines picked by closureid. Id 3 uses the clause operator
    /// and the result function, 2 the list operator and the query function, 1 the list operator and
    /// the group function, and 0 the list operator and the root function.
    /// </summary>
    [Serializable]
    public class QueryClosure2 : ClosureAtom
    {
        /// <summary>
        /// Starts the scan with the empty frame; exp is passed twice so the prefix segment begins
        /// at the head of the list.
        /// </summary>
        public Flowable EvaluateClauses(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return InterleaveClauses(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Tries each suffix of exp in turn. The first position that yields a non-empty stream is
        /// returned interleaved with a promise for label 10. That promise resumes the scan one
        /// element later from theframe, the frame without this scan's SegmentKey binding, so
        /// matches at every position reach the result without being forced at once.
        /// </summary>
        public Flowable InterleaveClauses(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame theframe = cframe;
            Flowable result = null;
            // One SegmentAtom serves every iteration: it spans from iseg up to the current
            // position and is bound under SegmentKey before the loop, so later setEnd calls change
            // what the binding covers. Example: with three arguments where only the second
            // matches, the first try sees an empty prefix and the match sees a prefix holding the
            // first argument.
            SegmentAtom resultsegmentized = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, resultsegmentized));
            // The comma expressions run left to right, so setEnd receives the already advanced
            // exp.
            for (; exp != Compound.nil; exp = exp.cdr, resultsegmentized.setEnd(exp))
                if ((result = FlatMapClauses(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result.interleave(new GenericPromise(this, 10, new object[]{exp, iseg, theframe, env, globals}));
            // Reached only with exp nil, where FlatMapClauses gives the empty stream.
            return FlatMapClauses(exp, cframe, env, globals);
        }
        /// <summary>
        /// Matches the first element of exp as a clause; for each frame that yields, label 9 binds
        /// the elements after it as the tail segment.
        /// </summary>
        public Flowable FlatMapClauses(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // The element is checked against cframe, which already holds SegmentKey, so each
                // frame coming out carries the prefix along with the head and rest bindings.
                Flowable filter = EvaluateClause(exp.car, cframe, env, globals);
                return filter.flatmap(new GenericInternalFunction(this, 9, new object[]{exp.cdr, env, globals}));
            } else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Reached through label 9 with the frame of a successful match; exp holds the elements
        /// after the matched one.
        /// </summary>
        public Flowable EvaluateWithFrame(Compound exp, Frame cframe, Environment env, Globals globals) => BindSegmentClause(exp, exp, cframe, env, globals);
        /// <summary>
        /// Extends the frame with TailSegmentKey spanning exp to the end of the list, and returns
        /// the frame itself as the Flowable.
        /// </summary>
        public Flowable BindSegmentClause(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// An element that WfeHelper.wfeCheckExpression turns into null gives the empty stream; any
        /// other is cast to a compound and its head checked.
        /// </summary>
        public Flowable EvaluateClause(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchClauseHead((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts the element only when its first item equals the clause operator, either directly
        /// or as the expression inside a typed expression. An empty element or any other head gives
        /// the empty stream.
        /// </summary>
        public Flowable MatchClauseHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.ClauseOperator))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.ClauseOperator))
                        return KStream.theEmptyStream;
                // The head is bound as written, so a typed head keeps its wrapper in HeadKey.
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindClauseBody(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds the items after the head as RestSegmentKey and returns the extended frame as the
        /// Flowable.
        /// </summary>
        public Flowable BindClauseBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Rebuilds the argument list around the match. The head is applied to the rest items, that
        /// result is wrapped in a one-element list and passed to the concat function, and the
        /// outcome is placed after the prefix segment and before the tail segment. The result
        /// function then receives the whole list. env must already hold all four bindings, as it
        /// does after adjoining a frame from EvaluateClauses.
        /// </summary>
        public Flowable BuildResultStream(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.ResultFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Same scan as EvaluateClauses, except that elements must be headed by the list operator;
        /// it runs through labels 6, 7 and 8.
        /// </summary>
        public Flowable EvaluateTail(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return InterleaveTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Label 7 resumes here with the suffix after the last match and the frame saved before
        /// SegmentKey was bound.
        /// </summary>
        public Flowable InterleaveTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame theframe = cframe;
            Flowable result = null;
            SegmentAtom resultsegmentized = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, resultsegmentized));
            for (; exp != Compound.nil; exp = exp.cdr, resultsegmentized.setEnd(exp))
                if ((result = EvaluateTailItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result.interleave(new GenericPromise(this, 7, new object[]{exp, iseg, theframe, env, globals}));
            return EvaluateTailItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// Once EvaluateStepItem yields a frame, label 6 binds the tail after the element.
        /// </summary>
        public Flowable EvaluateTailItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                Flowable filter = EvaluateStepItem(exp.car, cframe, env, globals);
                return filter.flatmap(new GenericInternalFunction(this, 6, new object[]{exp.cdr, env, globals}));
            } else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same tail binding as EvaluateWithFrame, reached through label 6.
        /// </summary>
        public Flowable EvaluateStep(Compound exp, Frame cframe, Environment env, Globals globals) => BindStepSegment(exp, exp, cframe, env, globals);
        public Flowable BindStepSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        public Flowable EvaluateStepItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchStepHead((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same test as MatchClauseHead, but against the list operator.
        /// </summary>
        public Flowable MatchStepHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.ListOperator))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.ListOperator))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindStepBody(exp, exp, cframe, env, globals);
        }
        public Flowable BindStepBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Same reassembly as BuildResultStream; the list goes to the query function instead.
        /// </summary>
        public Flowable BuildQueryStream(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.QueryFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Group variant for closure id 1, with list-operator elements and labels 3, 4 and 5.
        /// </summary>
        public Flowable EvaluateGroup(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return InterleaveGroup(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Same scan as InterleaveTail, resuming through label 4.
        /// </summary>
        public Flowable InterleaveGroup(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame theframe = cframe;
            Flowable result = null;
            SegmentAtom resultsegmentized = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, resultsegmentized));
            for (; exp != Compound.nil; exp = exp.cdr, resultsegmentized.setEnd(exp))
                if ((result = EvaluateGroupItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result.interleave(new GenericPromise(this, 4, new object[]{exp, iseg, theframe, env, globals}));
            return EvaluateGroupItem(exp, cframe, env, globals);
        }
        public Flowable EvaluateGroupItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                Flowable filter = EvaluateGroupExpression(exp.car, cframe, env, globals);
                return filter.flatmap(new GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals}));
            } else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Tail binding for the group variant, reached through label 3.
        /// </summary>
        public Flowable EvaluateGroupStep(Compound exp, Frame cframe, Environment env, Globals globals) => BindGroupSegment(exp, exp, cframe, env, globals);
        public Flowable BindGroupSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        public Flowable EvaluateGroupExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchGroupHead((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same check as MatchStepHead; the group and root variants differ from the step variant
        /// only in which function their Build method calls.
        /// </summary>
        public Flowable MatchGroupHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.ListOperator))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.ListOperator))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindGroupBody(exp, exp, cframe, env, globals);
        }
        public Flowable BindGroupBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Same reassembly, handed to the group function.
        /// </summary>
        public Flowable BuildGroupStream(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.GroupFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Root variant for closure id 0, with labels 0, 1 and 2.
        /// </summary>
        public Flowable EvaluateRoot(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            return InterleaveRoot(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Resumes through label 1 after each match.
        /// </summary>
        public Flowable InterleaveRoot(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame theframe = cframe;
            Flowable result = null;
            SegmentAtom resultsegmentized = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, resultsegmentized));
            for (; exp != Compound.nil; exp = exp.cdr, resultsegmentized.setEnd(exp))
                if ((result = EvaluateRootItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return result.interleave(new GenericPromise(this, 1, new object[]{exp, iseg, theframe, env, globals}));
            return EvaluateRootItem(exp, cframe, env, globals);
        }
        public Flowable EvaluateRootItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                Flowable filter = EvaluateRootExpression(exp.car, cframe, env, globals);
                return filter.flatmap(new GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals}));
            } else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Tail binding for the root variant, reached through label 0.
        /// </summary>
        public Flowable EvaluateRootClause(Compound exp, Frame cframe, Environment env, Globals globals) => BindRootSegment(exp, exp, cframe, env, globals);
        public Flowable BindRootSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        public Flowable EvaluateRootExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeCheckExpression(exp)) != null)
                return MatchRootHead((Compound)exp, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchRootHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.ListOperator))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.ListOperator))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            } else
                return KStream.theEmptyStream;
            return BindRootBody(exp, exp, cframe, env, globals);
        }
        public Flowable BindRootBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Same reassembly, handed to the root function.
        /// </summary>
        public Flowable BuildRootStream(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.RootFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        /// <summary>
        /// Dispatches deferred work. Labels 0, 3, 6 and 9 receive a matched frame in arg and bind
        /// the tail. Labels 1, 4, 7 and 10 resume a scan after state[0] with the saved frame.
        /// Labels 2, 5, 8 and 11 take the head of arg as a frame, adjoin it to the closure's
        /// environment and build. The layout of state depends on the label, matching the array
        /// packed where the label was issued.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case (0):
                    result = EvaluateRootClause((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case (1):
                    result = InterleaveRoot(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case (2):
                    // The adjoined environment is stored in the static
                    // InternalFunction.addjoinresult, a field shared by every instance, before the
                    // build reads it.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = BuildRootStream(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case (3):
                    result = EvaluateGroupStep((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case (4):
                    result = InterleaveGroup(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case (5):
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = BuildGroupStream(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case (6):
                    result = EvaluateStep((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case (7):
                    result = InterleaveTail(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case (8):
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = BuildQueryStream(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case (9):
                    result = EvaluateWithFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case (10):
                    result = InterleaveClauses(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case (11):
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    result = BuildResultStream(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            // A label outside 0 to 11 leaves result null.
            return result;
        }

        /// <summary>
        /// Selects the pipeline in apply; only the constructor sets it.
        /// </summary>
        int closureid = 0;
        /// <summary>
        /// env goes to the base closure and is read later by apply and call; globals is not kept.
        /// </summary>
        public QueryClosure2(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// Runs the pipeline for closureid over args. After a match, exp decides the shape of the
        /// result. Unless exp is TerminatorKey, only the first frame is used and a single build is
        /// returned. With TerminatorKey, every frame is built through a flatmap.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;

            Flowable actualargs = null;
            switch (closureid)
            {
                case (3):
                    actualargs = EvaluateClauses(args, env, globals);
                    // getHead gives the stream's first frame; adjoining it to env makes the four
                    // bindings visible to the build. If two elements match, only a TerminatorKey
                    // exp gets both built.
                    if (actualargs != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = BuildResultStream(env.adjoin((Frame)actualargs.getHead()), globals);
                        else
                            result = actualargs.flatmap(new GenericInternalFunction(this, 11, new object[]{globals}));
                    break;

                case (2):
                    actualargs = EvaluateTail(args, env, globals);
                    if (actualargs != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = BuildQueryStream(env.adjoin((Frame)actualargs.getHead()), globals);
                        else
                            result = actualargs.flatmap(new GenericInternalFunction(this, 8, new object[]{globals}));
                    break;

                case (1):
                    actualargs = EvaluateGroup(args, env, globals);
                    if (actualargs != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = BuildGroupStream(env.adjoin((Frame)actualargs.getHead()), globals);
                        else
                            result = actualargs.flatmap(new GenericInternalFunction(this, 5, new object[]{globals}));
                    break;

                case (0):
                    actualargs = EvaluateRoot(args, env, globals);
                    if (actualargs != KStream.theEmptyStream)
                        if (exp != PatternSymbols.TerminatorKey)
                            result = BuildRootStream(env.adjoin((Frame)actualargs.getHead()), globals);
                        else
                            result = actualargs.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
                    break;

            }
            // With no match, TerminatorKey gives the empty stream, a symbol exp is returned
            // unchanged, and anything else raises OutOfTheLanguageException. An id outside 0 to 3
            // leaves actualargs null, so this branch is skipped and null is returned.
            if ((actualargs == KStream.theEmptyStream))
                if ((exp == PatternSymbols.TerminatorKey))
                    result = KStream.theEmptyStream;
                else if ((exp is SymbolAtom))
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
