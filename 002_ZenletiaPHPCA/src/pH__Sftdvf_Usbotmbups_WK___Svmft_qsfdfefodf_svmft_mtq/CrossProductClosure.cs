/*
 * Searches an argument list for an element that is a list headed by PatternSymbols.z123479, splits
 * the argument list around that element, and applies a function to a list rebuilt from the pieces.
 * apply chooses one of four matching pipelines by closureid. Each pipeline runs MatchArguments,
 * MatchLeadingSegment, MatchElementAt, MatchElement, MatchElementParts and BindRestSegment, then
 * MatchTail and BindTailSegment, and these steps add Segment, Head, Rest and Tail bindings to a
 * Frame. The stream produces alternative matches lazily: interleave promises and flatmap functions
 * carry a numeric label and a state array back into call, which sends each label to the right
 * step. The bindings are then adjoined to the closure's environment, and EvaluateBody builds the
 * argument and calls the variant's function.
 */
#pragma warning disable 109
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
    /// <summary>
    /// The four variants share the same matching logic and the same frame layout; they differ only
    /// in the function EvaluateBody applies. Variant v owns three labels in call: 3v binds the
    /// tail, 3v+1 resumes the leading-segment search, and 3v+2 evaluates the body.
    /// </summary>
    [System.Serializable]
    public class CrossProductClosure : ClosureAtom
    {

        /// <summary>
        /// Starts from an empty frame, with the leading segment beginning at the first argument.
        /// The returned stream holds one frame for each position where an element matched.
        /// </summary>
        public Flowable MatchArguments3(Compound exp, Environment env, Globals globals)
        {
            Frame identity_leftover = PairFrame.nil;
            return MatchLeadingSegment3(exp, exp, identity_leftover, env, globals);
        }
        
        /// <summary>
        /// Walks the list and tries each element as the match. For args (a b c) where only b
        /// matches, the segment starts empty, widens to [a] when a fails, and b then yields frames
        /// with Segment [a] and Tail (c). The promise then searches from (c) with the same start,
        /// so any later match would get the segment [a b].
        /// </summary>
        public Flowable MatchLeadingSegment3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Keeps the frame from before SegmentKey is added, so a resumed search (label 10)
            // binds a fresh segment rather than stacking a second SegmentKey.
            Frame ileft = cframe;
            Flowable eres = null;
            // The segment runs from iseg up to exp. On the first call both are the same list, so
            // it starts out empty.
            SegmentAtom itsleft = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, itsleft));
            while(exp != Compound.nil)
            {
                // Returns at the first position that yields a non-empty stream, so itsleft is not
                // moved after a frame holding it has been handed out. Further matches come only
                // when the interleaved promise is forced.
                if ((eres = MatchElementAt3(exp, cframe, env, globals)) != KStream.theEmptyStream)
                {
                    // The state order (current position, segment start, frame without SegmentKey,
                    // env, globals) is the order in which call case 10 reads it back.
                    return (Flowable)eres.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10, new object[]{exp, iseg, ileft, env, globals}));
                }
                exp = exp.cdr;
                // setEnd changes the SegmentAtom already bound in cframe, widening the leading
                // segment to cover the element just rejected.
                itsleft.setEnd(exp);
            }
            // Reached only when exp is nil, so this yields the empty stream; a list with no
            // matching element gives no frames.
            return MatchElementAt3(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Matches the element at the head of exp. Each frame that results then passes through
        /// label 9, which binds everything after that element as the tail.
        /// </summary>
        public Flowable MatchElementAt3(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // exp.cdr travels in the state array and becomes the tail segment in MatchTail3.
                return (Flowable)MatchElement3(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, new object[]{exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Passes exp as both the list and iseg; BindTailSegment3 ignores iseg.
        /// </summary>
        public Flowable MatchTail3(Compound exp, Frame cframe, Environment env, Globals globals) => BindTailSegment3(exp, exp, cframe, env, globals);
        
        /// <summary>
        /// Binds TailSegmentKey to everything from exp to the end of the list and returns the
        /// extended frame itself as the result. When the matched element is last, the tail is
        /// empty.
        /// </summary>
        public Flowable BindTailSegment3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        /// <summary>
        /// The element must pass wfeCheckExpression. A non-null result is treated as a Compound and
        /// split into head and arguments; a null result means no match.
        /// </summary>
        public Flowable MatchElement3(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            {
                return MatchElementParts3((Compound)exp, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Accepts a non-empty list whose first item equals PatternSymbols.z123479, either directly
        /// or as the expression inside a typed expression. Any other first item gives the empty
        /// stream.
        /// </summary>
        public Flowable MatchElementParts3(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.z123479))
                {
                    // This test runs only when the plain comparison fails; if both tests fail, the
                    // element is rejected.
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
                    {
                        return KStream.theEmptyStream;
                    }
                }
                // HeadKey holds the original car, so a typed head keeps its typed form in the
                // frame.
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
            {
                // An empty list cannot match, because it has no head to compare.
                return KStream.theEmptyStream;
            }
            return BindRestSegment3(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestSegmentKey to the items after the head up to the end. For an element (h x y),
        /// Rest covers (x y).
        /// </summary>
        public Flowable BindRestSegment3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        /// <summary>
        /// Applies the Head value to the Rest items and wraps the result in a one-item list, which
        /// goes through ConcatFunction. That result is consed in front of the Tail items, and the
        /// leading Segment is cross-appended before it. The function bound to PatternSymbols.m23468
        /// is then applied to the whole.
        /// </summary>
        public Flowable EvaluateBody3(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.m23468).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        
        /// <summary>
        /// Variant 2 repeats variant 3's search step for step. Only its call labels (6, 7, 8) and
        /// its body function differ.
        /// </summary>
        public Flowable MatchArguments2(Compound exp, Environment env, Globals globals)
        {
            Frame identity_leftover = PairFrame.nil;
            return MatchLeadingSegment2(exp, exp, identity_leftover, env, globals);
        }
        
        public Flowable MatchLeadingSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame ileft = cframe;
            Flowable eres = null;
            SegmentAtom itsleft = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, itsleft));
            while(exp != Compound.nil)
            {
                if ((eres = MatchElementAt2(exp, cframe, env, globals)) != KStream.theEmptyStream)
                {
                    // Label 7 resumes this search one element later, using the original segment
                    // start and the frame without SegmentKey.
                    return (Flowable)eres.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new object[]{exp, iseg, ileft, env, globals}));
                }
                exp = exp.cdr;
                itsleft.setEnd(exp);
            }
            return MatchElementAt2(exp, cframe, env, globals);
        }
        
        public Flowable MatchElementAt2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // Label 6 binds, for each frame, the part of the list after the matched element as
                // the tail.
                return (Flowable)MatchElement2(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[]{exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTail2(Compound exp, Frame cframe, Environment env, Globals globals) => BindTailSegment2(exp, exp, cframe, env, globals);
        
        public Flowable BindTailSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        public Flowable MatchElement2(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            {
                return MatchElementParts2((Compound)exp, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchElementParts2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.z123479))
                {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
                    {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            return BindRestSegment2(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindRestSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        /// <summary>
        /// Same rebuilding as EvaluateBody3, but the result is passed to the function bound to
        /// PatternSymbols.m23474.
        /// </summary>
        public Flowable EvaluateBody2(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.m23474).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        
        /// <summary>
        /// Variant 1 uses labels 3, 4 and 5 for tail binding, resumption and body evaluation.
        /// </summary>
        public Flowable MatchArguments1(Compound exp, Environment env, Globals globals)
        {
            Frame identity_leftover = PairFrame.nil;
            return MatchLeadingSegment1(exp, exp, identity_leftover, env, globals);
        }
        
        public Flowable MatchLeadingSegment1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame ileft = cframe;
            Flowable eres = null;
            SegmentAtom itsleft = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, itsleft));
            while(exp != Compound.nil)
            {
                if ((eres = MatchElementAt1(exp, cframe, env, globals)) != KStream.theEmptyStream)
                {
                    // Label 4 resumes the search after the element that just matched.
                    return (Flowable)eres.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[]{exp, iseg, ileft, env, globals}));
                }
                exp = exp.cdr;
                itsleft.setEnd(exp);
            }
            return MatchElementAt1(exp, cframe, env, globals);
        }
        
        public Flowable MatchElementAt1(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // Label 3 binds the tail after this element for each frame.
                return (Flowable)MatchElement1(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTail1(Compound exp, Frame cframe, Environment env, Globals globals) => BindTailSegment1(exp, exp, cframe, env, globals);
        
        public Flowable BindTailSegment1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        public Flowable MatchElement1(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            {
                return MatchElementParts1((Compound)exp, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchElementParts1(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.z123479))
                {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
                    {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            return BindRestSegment1(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindRestSegment1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        /// <summary>
        /// Same rebuilding as EvaluateBody3, applied through the function bound to
        /// PatternSymbols.z123473.
        /// </summary>
        public Flowable EvaluateBody1(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.z123473).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);
        
        /// <summary>
        /// Variant 0 uses labels 0, 1 and 2 for tail binding, resumption and body evaluation.
        /// </summary>
        public Flowable MatchArguments0(Compound exp, Environment env, Globals globals)
        {
            Frame identity_leftover = PairFrame.nil;
            return MatchLeadingSegment0(exp, exp, identity_leftover, env, globals);
        }
        
        public Flowable MatchLeadingSegment0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame ileft = cframe;
            Flowable eres = null;
            SegmentAtom itsleft = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey, itsleft));
            while(exp != Compound.nil)
            {
                if ((eres = MatchElementAt0(exp, cframe, env, globals)) != KStream.theEmptyStream)
                {
                    // Label 1 resumes the search after the element that just matched.
                    return (Flowable)eres.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[]{exp, iseg, ileft, env, globals}));
                }
                exp = exp.cdr;
                itsleft.setEnd(exp);
            }
            return MatchElementAt0(exp, cframe, env, globals);
        }
        
        public Flowable MatchElementAt0(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                // Label 0 binds the tail after this element for each frame.
                return (Flowable)MatchElement0(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{exp.cdr, env, globals}));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTail0(Compound exp, Frame cframe, Environment env, Globals globals) => BindTailSegment0(exp, exp, cframe, env, globals);
        
        public Flowable BindTailSegment0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        public Flowable MatchElement0(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            {
                return MatchElementParts0((Compound)exp, cframe, env, globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchElementParts0(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if (!exp.car.equalp(PatternSymbols.z123479))
                {
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.z123479))
                    {
                        return KStream.theEmptyStream;
                    }
                }
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            return BindRestSegment0(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindRestSegment0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey, new SegmentAtom(exp, Compound.nil)));
        
        /// <summary>
        /// Same rebuilding as EvaluateBody3, applied through the function bound to
        /// PatternSymbols.z123475.
        /// </summary>
        public Flowable EvaluateBody0(Environment env, Globals globals) => env.lookupVariable(PatternSymbols.z123475).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))), null, globals);

        /// <summary>
        /// Continuation entry point for the promises and flatmap functions built in this class. The
        /// label picks the step, state holds the values captured when the continuation was made,
        /// and arg is the item flowing through the stream. For example, variant 2 maps to labels 6,
        /// 7 and 8.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable res = null;
            switch (label)
            {
                case 0:
                    // arg is a frame produced by MatchElement0. state holds the list after the
                    // element, env and globals, in the order MatchElementAt0 stored them.
                    res = MatchTail0((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 1:
                    // state[0] is the position where the last match was found. The search
                    // therefore restarts at its cdr, with the original segment start and the frame
                    // that lacks SegmentKey.
                    res = MatchLeadingSegment0(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 2:
                    // The head of arg is the frame of bindings. It is adjoined to the closure's
                    // own env and stored in the static InternalFunction.addjoinresult before the
                    // body runs with that environment.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    res = EvaluateBody0(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 3:
                    res = MatchTail1((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 4:
                    res = MatchLeadingSegment1(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 5:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    res = EvaluateBody1(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 6:
                    res = MatchTail2((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 7:
                    res = MatchLeadingSegment2(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 8:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    res = EvaluateBody2(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 9:
                    res = MatchTail3((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 10:
                    res = MatchLeadingSegment3(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 11:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    res = EvaluateBody3(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            // A label outside 0 to 11 leaves res null.
            return res;
        }
        
        /// <summary>
        /// Selects the variant apply runs; only the constructor sets it.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The environment goes to the base class as env, and every match frame is later adjoined
        /// to it.
        /// </summary>
        public CrossProductClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
        
        /// <summary>
        /// Matches args with the variant chosen by closureid. On success it evaluates the body in
        /// env extended with the match bindings. When nothing matches, the result depends on exp:
        /// TerminatorKey gives the empty stream, a symbol is returned as is, and anything else
        /// throws.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable eargs = null;
            switch (closureid)
            {
                case 3:
                    eargs = MatchArguments3(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                    {
                        // When exp is not TerminatorKey, only the first frame of the stream is
                        // used, and the body runs at once in an environment extended with that
                        // frame.
                        if (exp != PatternSymbols.TerminatorKey)
                        {
                            res = EvaluateBody3(env.adjoin((Frame)eargs.getHead()), globals);
                        }
                        else
                        {
                            // With TerminatorKey, every frame goes through label 11, giving one
                            // body result per split point.
                            res = (Flowable)eargs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 11, new object[]{globals}));
                        }
                    }
                    break;
                case 2:
                    eargs = MatchArguments2(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                    {
                        if (exp != PatternSymbols.TerminatorKey)
                        {
                            res = EvaluateBody2(env.adjoin((Frame)eargs.getHead()), globals);
                        }
                        else
                        {
                            res = (Flowable)eargs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[]{globals}));
                        }
                    }
                    break;
                case 1:
                    eargs = MatchArguments1(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                    {
                        if (exp != PatternSymbols.TerminatorKey)
                        {
                            res = EvaluateBody1(env.adjoin((Frame)eargs.getHead()), globals);
                        }
                        else
                        {
                            res = (Flowable)eargs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[]{globals}));
                        }
                    }
                    break;
                case 0:
                    eargs = MatchArguments0(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                    {
                        if (exp != PatternSymbols.TerminatorKey)
                        {
                            res = EvaluateBody0(env.adjoin((Frame)eargs.getHead()), globals);
                        }
                        else
                        {
                            res = (Flowable)eargs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{globals}));
                        }
                    }
                    break;
            }
            // eargs stays null when closureid is not between 0 and 3, so this block is skipped and
            // null is returned.
            if (eargs == KStream.theEmptyStream)
            {
                if (exp == PatternSymbols.TerminatorKey)
                {
                    res = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    // When nothing matched, a symbol passed as exp is returned unchanged as the
                    // result.
                    res = exp;
                }
                else
                {
                    // Any other exp, once no element matched, ends evaluation with an
                    // OutOfTheLanguageException carrying exp.
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return res;
        }
    }
}
