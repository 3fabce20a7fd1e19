/*
 * Evaluates four query operations chosen by a numeric closure id: returning its single argument,
 * taking the part of a string before its last dot, returning a fixed default text, and loading a
 * named map into the variable X and filtering it through a predicate. Each case in apply first
 * binds its argument into a fresh frame. It then evaluates in the closure environment extended by
 * that frame; a failed binding yields the empty stream, and apply falls back on the calling
 * expression. The dot split is a backtracking matcher over the string's character list.
 * MatchSegments, MatchKeyword and MatchSegmentSequence pass frames along and hand pending
 * alternatives to call through numbered continuations.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.startup;

namespace Zenletia.PHPCA.Evaluation
{
    /// <summary>
    /// The id fixed at construction selects the operation for every apply. The labels handled in
    /// call and ifmethod match the numbers passed to the continuations this class builds.
    /// </summary>
    [Serializable]
    public class QueryClosure : ClosureAtom
    {
        /// <summary>
        /// Only ids 0 to 3 are handled in apply.
        /// </summary>
        private int closureid = 0;
        public QueryClosure(int cid,
                Environment env, Globals globals)
            : base(env)
        { closureid = cid; }

        /// <summary>
        /// exp is the calling expression: it decides between one result and a stream of results in
        /// case 2, and it is the fallback when binding fails.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp,
                Globals globals)
        {
            Flowable answer = null;
            Flowable sargs = null;
            switch (closureid)
            {
                // Binds the one argument under the single-name symbol and reads it back, so the
                // result is the argument itself.
                case 3:
                    sargs = BindOneArgument(args, env, globals);
                    if (sargs != KStream.theEmptyStream)
                        answer = LookupArgument(env.adjoin(
                                sargs.getHead()), globals);

                    break;
                case 2:
                    sargs = MatchSingleAtom(args, env, globals);
                    if (sargs != KStream.theEmptyStream)
                    {
                        // Outside a CallX call only the first match frame is used. Under CallX,
                        // the flatmap over label 2 yields one combined result per match frame.
                        if (exp != TranslatorSymbols.CallXOperatorSymbol)
                            answer = CombineResults(env.adjoin(
                                    sargs.getHead()), globals);
                        else
                        {
                            GenericInternalFunction continuation = new GenericInternalFunction(
                                    this, 2, new Object[] { globals });
                            answer = sargs.flatmap(continuation);
                        }
                    }

                    break;
                case 1:
                    sargs = BindOneSymbol(args, env, globals);
                    if (sargs != KStream.theEmptyStream)
                        answer = EmptyEnvironment(env.adjoin(
                                sargs.getHead()), globals);

                    break;
                case 0:
                    sargs = BindMapName(args, env, globals);
                    if (sargs != KStream.theEmptyStream)
                        answer = LoadMapAndJoin(env.adjoin(
                                sargs.getHead()), globals);

                    break;
            }
            // Binding failed: a CallX call yields no results, a symbol evaluates to itself, and
            // any other expression is rejected with an exception.
            if (sargs == KStream.theEmptyStream)
                if (exp == TranslatorSymbols.CallXOperatorSymbol)
                    answer = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    answer = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return answer;
        }

        /// <summary>
        /// Continuation entry point. Label 0 gets each alternative frame in arg, label 1 resumes
        /// the dot scan one element past the current dot, and label 2 takes the frame at the head
        /// of arg.
        /// </summary>
        public override Flowable call(int label, Object[] state,
                Sexp arg)
        {
            Flowable answer = null;
            switch (label)
            {
                case 0:
                    answer = MatchSegmentSequence((Compound)state[0], (Compound)state[1],
                            (Frame)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 1:
                    answer = MatchSegments(((Compound)state[0]).cdr,
                            (Compound)state[1], (Frame)state[2],
                            (Environment)state[3], (Globals)state[4]);
                    break;
                case 2:
                    // The adjoined environment is written to the static
                    // InternalFunction.addjoinresult before use, so that field holds the last
                    // environment built here.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    answer = CombineResults(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return answer;
        }

        /// <summary>
        /// Labels 65 and 66 are the two outcomes handed to the ifinternalfunction in
        /// LoadMapAndJoin: the value of X, or the empty list.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable sval = null;
            switch (label)
            {
                case 65:
                    sval = env.lookupVariable(TranslatorSymbols.XSymbol);
                    break;
                case 66:
                    sval = Compound.nil;
                    break;
            }
            return sval;
        }


        /// <summary>
        /// Succeeds only on exactly one argument. No argument, or two or more, gives the empty
        /// stream, which apply treats as a failed binding.
        /// </summary>
        public Flowable BindOneArgument(Compound exp, Environment env, Globals globals)
        {
            Frame newFarargs = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                newFarargs = newFarargs.addBinding(new Binding(
                                TranslatorSymbols.SingleNameSymbol, (Flowable)exp.car));
                return newFarargs;
            }
            return KStream.theEmptyStream;
        }

        public Flowable LookupArgument(Environment env, Globals globals)
        {
            return (env.lookupVariable(TranslatorSymbols.SingleNameSymbol));
        }

        /// <summary>
        /// The single argument must be a string atom, whose characters are then matched as a list.
        /// Anything else gives the empty stream.
        /// </summary>
        public Flowable MatchSingleAtom(Compound exp, Environment env, Globals globals)
        {
            Frame newFarargs = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchStringAtom(exp.car, newFarargs, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env,
                Globals globals)
        {
            if (exp is StringAtom)
                return MatchCharList(((StringAtom)exp).toCharList(), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchCharList(Compound exp, Frame cframe,
                Environment env, Globals globals)
        {
            return MatchSegments(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Walks the list trying each dot as the split point, e.g. "a.b.c": the dot at index 1
        /// leaves "b.c" and is rejected, while the dot at index 3 leaves "c" and succeeds with left
        /// "a.b" and right "c". "a." gives left "a" and an empty right side; "abc" gives the empty
        /// stream.
        /// </summary>
        public Flowable MatchSegments(Compound exp, Compound iseg, Frame cframe,
                Environment env, Globals globals)
        {
            Frame oldFrame = cframe;
            Flowable answer = null;
            // The left segment runs from iseg to exp and is extended in place by setEnd. Because
            // the binding holds this same object, it always ends just before the position being
            // tried.
            SegmentAtom sega = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(
                            TranslatorSymbols.LeftSideSymbol, (Flowable)sega));
            while (exp != Compound.nil)
            {
                if ((answer =
                            MatchKeyword(exp, cframe, env, globals)) !=
                        KStream.theEmptyStream)
                {
                    // After a successful split, the promise under label 1 lazily resumes the scan
                    // just past this dot. It uses oldFrame, which lacks this call's left binding.
                    GenericPromise continuation = new GenericPromise(this, 1,
                            new Object[] { exp, iseg, oldFrame, env, globals });
                    return answer.interleave(continuation);
                }
                exp = exp.cdr;
                sega.setEnd(exp);
            }
            // exp is nil here, so this returns the empty stream.
            return MatchKeyword(exp, cframe, env, globals);
        }

        public Flowable MatchKeyword(Compound exp, Frame cframe, Environment env,
                Globals globals)
        {
            // Matches only when the current element is a dot. The dot is skipped, so the right
            // side starts after it.
            if ((exp != Compound.nil) && (((Sexp)exp.car).equalp(LiteralAtoms.DotChar)))
                exp = exp.cdr;
            else
                return KStream.theEmptyStream;

            return MatchSegmentSequence(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Accepts the rest only if it contains no further dot, and binds it as the right segment,
        /// which setEnd extends as characters are consumed.
        /// </summary>
        public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe,
                Environment env, Globals globals)
        {
            Flowable removeAnswer = null;
            Frame oldFrame = cframe;
            SegmentAtom sega = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(
                            TranslatorSymbols.RightSideSymbol, (Flowable)sega));
            while (exp != Compound.nil)
            {
                if ((removeAnswer =
                            MatchPattern(exp.car, oldFrame, env, globals)) !=
                        KStream.theEmptyStream)
                {
                    exp = exp.cdr;
                    // A single frame lets the loop continue in place. Several alternatives are
                    // each resumed through the label 0 continuation.
                    if (removeAnswer.isSingletonStream())
                    {
                        oldFrame = (Frame)removeAnswer.getHead();
                    }
                    else
                    {
                        GenericInternalFunction continuation = new GenericInternalFunction(
                               this, 0, new Object[] { exp, iseg, env, globals });
                        return removeAnswer.flatmap(continuation);
                    }
                }
                else
                    return MatchEnd(exp, cframe, env, globals);
                sega.setEnd(exp);
            }
            return MatchEnd(exp, cframe, env, globals);
        }

        /// <summary>
        /// Inverse of MatchKeywordAtom: a dot gives the empty stream, and any other element passes
        /// the frame through unchanged.
        /// </summary>
        public Flowable MatchPattern(Sexp exp, Frame cframe, Environment env,
                Globals globals)
        {
            if ((MatchKeywordAtom(exp, cframe, env, globals) !=
                        KStream.theEmptyStream))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Succeeds only when the whole rest has been consumed.
        /// </summary>
        public Flowable MatchEnd(Compound exp, Frame cframe, Environment env,
                Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            return KStream.theEmptyStream;
        }

        public Flowable MatchKeywordAtom(Sexp exp, Frame cframe, Environment env,
                Globals globals)
        {
            if (!exp.equalp(LiteralAtoms.DotChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Applies whatever is bound to the string symbol to the left segment appended onto the
        /// empty list. With the split above, that is the characters before the last dot.
        /// </summary>
        public Flowable CombineResults(Environment env, Globals globals)
        {
            return env.lookupVariable(TranslatorSymbols.StringSymbol).apply(
                    env.lookupVariable(TranslatorSymbols.LeftSideSymbol).crossAppend(Compound.nil), null,
                    globals);
        }

        public Flowable BindOneSymbol(Compound exp, Environment env, Globals globals)
        {
            Frame newFarargs = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                newFarargs = newFarargs.addBinding(new Binding(
                                TranslatorSymbols.SingleNameSymbol, (Flowable)exp.car));
                return newFarargs;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Ignores its environment and always returns the same default text.
        /// </summary>
        public Flowable EmptyEnvironment(Environment env, Globals globals)
        {
            return LiteralAtoms.DefaultText;
        }

        /// <summary>
        /// Same one-argument rule as BindOneArgument, but binds under the complete-name symbol for
        /// LoadMapAndJoin.
        /// </summary>
        public Flowable BindMapName(Compound exp, Environment env, Globals globals)
        {
            Frame newFarargs = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                newFarargs = newFarargs.addBinding(new Binding(
                                TranslatorSymbols.CompleteNameSymbol, (Flowable)exp.car));
                return newFarargs;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Reads the bound name as a string, fetches that map from MapManager, wraps it and defines
        /// it as X in the environment. The defined value is forced to all its solutions before use.
        /// </summary>
        public Flowable LoadMapAndJoin(Environment env, Globals globals)
        {

            ((Sexp)env.defineVariable(TranslatorSymbols.XSymbol,
                ImportUtils.wrapSexp(MapManager.GetMap(
                        ImportUtils.unWrapAsString(env.lookupVariable(
                                TranslatorSymbols.CompleteNameSymbol)))))).forceAllSolutions();
            // Applies the string predicate to X consed onto the empty list. Each result goes to an
            // ifinternalfunction carrying labels 66 and 65, which ifmethod resolves to the empty
            // list or to X.
            return env.lookupVariable(TranslatorSymbols.StringPredicateSymbol).apply(
                    env.lookupVariable(TranslatorSymbols.XSymbol).crossCons(Compound.nil), null, globals).flatmap(
                new ifinternalfunction(66, 65, this, env, globals)
            );

        }
    }
}
