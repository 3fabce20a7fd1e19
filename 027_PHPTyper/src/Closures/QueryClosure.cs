using System;

using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper
{
    namespace Closures
    {
        /// <summary>
        /// Every continuation created in this class passes `this` together with a label, so `call`
        /// must have a case for each label used by the methods below.
        /// </summary>
        [Serializable]
        public class QueryClosure : global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
        {
            /// <summary>
            /// Argument pattern for closure id 3, shaped as (scope, string, info). The scope is
            /// bound to `Scope`, and the string is matched by `EvaluateElement`. Label 13 then
            /// requires exactly one argument left, which is bound to `Info`. An empty list or a
            /// single argument yields the empty stream.
            /// </summary>
            public Flowable EvaluateArgumentList(Compound exp, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // Starts from `PairFrame.nil`, so the frame holds only this call's bindings;
                // `apply` later adjoins it onto the closure's environment.
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if ((Compound.nil) != (exp))
                {
                    // The first argument is bound as it stands, with no evaluation or type check.
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Scope, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    exp = exp.cdr;
                }
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil) != (exp))
                {
                    Flowable __r;
                    // The string match may produce several frames, one per way the class name can
                    // be split off.
                    __r = EvaluateElement(exp.car, cframe, env, globals);

                    // Each frame from the string match is checked against the remaining arguments
                    // by label 13, which runs `BindLastArgument`.
                    return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 13, new object[] { exp.cdr, env , globals }));
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Succeeds only when exactly one element is left. A remainder of (x) binds `Info` to
            /// x; an empty remainder or (x y) gives the empty stream. The returned frame doubles as
            /// a one-solution stream.
            /// </summary>
            public Flowable BindLastArgument(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)Compound.nil) != ((object)exp) && ((object)Compound.nil) == exp.cdr)
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Info, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    return cframe;
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// After the character match, label 12 binds `Origsymb` in every resulting frame to the
            /// element itself, meaning the `StringAtom` rather than its character list.
            /// </summary>
            public Flowable EvaluateElement(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                __r = EvaluateStringAtom(exp, cframe, env, globals);

                return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 12, new object[] { exp, env , globals }));
            }
            /// <summary>
            /// Makes no check, so every frame that reaches here passes through with one more
            /// binding.
            /// </summary>
            public Flowable BindValue(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Origsymb, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)(exp))));
                return cframe;
            }
            /// <summary>
            /// Non-string elements fail at this point. `toCharList` turns the string into a
            /// `Compound` list, so the matchers below can walk it one character at a time.
            /// </summary>
            public Flowable EvaluateStringAtom(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)exp) is StringAtom)
                    return MatchHeadedSegment(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(Sexp)((exp))).toCharList(), cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Consumes a leading `ClassChar` and then a `DotChar`, and fails if either is missing.
            /// The remainder is passed as both the cursor and the segment start, so the class name
            /// segment begins right after the header.
            /// </summary>
            public Flowable MatchHeadedSegment(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.ClassChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.DotChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                return MatchSegmentSequence(exp, exp, cframe, env, globals);
            }
            /// <summary>
            /// Searches for where `ClassnameText` ends by trying each `DotChar` position as the
            /// separator before the method name. For the characters p, DotChar, q, DotChar, r: the
            /// split at the first `DotChar` fails because the rest q DotChar r contains a
            /// `DotChar`. The split at the second succeeds with `ClassnameText` = p DotChar q and
            /// `Methodname` = r.
            /// </summary>
            public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // Keeps the frame without `ClassnameText`, so the retry under label 11 binds a
                // fresh segment instead of stacking a second binding.
                Frame tomerge__ = cframe;
                Flowable __r = null;
                // The segment starts empty, with start and end both at `exp`. The binding holds
                // this same object, so later `setEnd` calls change what `ClassnameText` covers.
                SegmentAtom unmatched__ = new SegmentAtom(iseg, exp);
                // Each pass tests the current character as the separator. On failure the increment
                // moves one character on and widens the segment to end there.
                cframe = cframe.addBinding(new Binding(TyperSymbols.ClassnameText, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((unmatched__)))))); for (; (Compound.nil) != (exp); exp = exp.cdr, unmatched__.setEnd(exp))
                    if ((KStream.theEmptyStream) != (__r = MatchSegmentMarker(exp, cframe, env, globals)))
                    {

                        // Lazily interleaves this split's solutions with a promise of later
                        // splits. Label 11 resumes one character past the separator just used,
                        // with the same `iseg`, so longer class names still start at the same
                        // place.
                        return __r.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 11, new object[] { exp, iseg, tomerge__ , env , globals }));
                    }
                // Reached only once `exp` is nil, and `MatchSegmentMarker` fails on nil. A string
                // with no separator after the header therefore gives the empty stream.
                return MatchSegmentMarker(exp, cframe, env, globals);
            }
            /// <summary>
            /// Consumes one `DotChar` separator and hands the rest to `MatchSegmentElements` as the
            /// method name; anything else, or an empty list, fails.
            /// </summary>
            public Flowable MatchSegmentMarker(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.DotChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                return MatchSegmentElements(exp, exp, cframe, env, globals);
            }
            /// <summary>
            /// Accepts the rest of the list only if none of its characters is `DotChar`, and binds
            /// `Methodname` to the whole rest. With three such characters the loop runs three
            /// times, and `FinishMatch(nil)` returns the frame. If the second character is
            /// `DotChar`, `FinishMatch` gets a non-empty list and fails. An empty rest succeeds
            /// with an empty `Methodname`.
            /// </summary>
            public Flowable MatchSegmentElements(Compound exp, Compound iseg, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                Frame tomerge__ = cframe;
                SegmentAtom unmatched__ = new SegmentAtom(iseg, exp);
                // `Methodname` is bound before the loop runs, and the loop's `setEnd` widens that
                // same `SegmentAtom`, so on success it spans from `iseg` to the end. The increment
                // does not advance `exp` because the body already has.
                cframe = cframe.addBinding(new Binding(TyperSymbols.Methodname, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((unmatched__)))))); for (; (Compound.nil) != (exp); unmatched__.setEnd(exp))
                    if ((KStream.theEmptyStream) != (__r = TryMatchElement(exp.car, tomerge__, env, globals)))
                    {
                        exp = exp.cdr;
                        // A single frame simply becomes the frame for the next character. A
                        // multi-solution result instead continues every solution under label 10
                        // from the next character, reusing `iseg`, so `Methodname` still starts at
                        // the original position.
                        if (__r.isSingletonStream())
                            tomerge__ = (Frame)(Sexp)__r.getHead();
                        else
                            return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 10, new object[] { exp, iseg, env , globals }));
                    }
                    else
                        return FinishMatch(exp, cframe, env, globals);
                return FinishMatch(exp, cframe, env, globals);
            }
            /// <summary>
            /// Inverts `CheckElementMarker`: it returns the frame unchanged exactly when the
            /// character is not `DotChar`.
            /// </summary>
            public Flowable TryMatchElement(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((KStream.theEmptyStream) != (CheckElementMarker(exp, cframe, env, globals)))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Succeeds only when the whole list has been consumed; any character left over makes
            /// the match fail.
            /// </summary>
            public Flowable FinishMatch(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil) == (exp))
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Returns the frame when the character is `equalp` to `DotChar`, and the empty stream
            /// otherwise.
            /// </summary>
            public Flowable CheckElementMarker(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!exp.equalp(ConstantAtoms.DotChar))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Runs with `env` already holding the matched bindings. `Tmpscope` has to be defined
            /// first because both calls below look it up. `forceAllSolutions` drives each lazy
            /// result to completion before the next step runs.
            /// </summary>
            public Flowable ExecuteQuery(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                ((Sexp)env.defineVariable(TyperSymbols.Tmpscope, BuildQueryEnvironment(env, globals))).forceAllSolutions();
                // Calls `ImportOneSymbol` with three arguments built by `crossCons`: the temporary
                // scope, `StringAppend` of `FieldPrefix` and the `StringWord` of `Methodname`, and
                // `Info`. Its result is forced and then dropped.
                env.lookupVariable(TyperSymbols.ImportOneSymbol).apply(env.lookupVariable(TyperSymbols.Tmpscope).crossCons(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)ConstantAtoms.FieldPrefix).crossCons(env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.Methodname).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.Info).crossCons(Compound.nil))), null, globals).forceAllSolutions();
                // Calls `AddModuleFrameBinding` with the `StringWord` of `ClassnameText`,
                // `Tmpscope`, `Scope` and nil. Unlike the earlier steps, this result is returned
                // unforced to the caller.
                return env.lookupVariable(TyperSymbols.AddModuleFrameBinding).apply(env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.ClassnameText).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.Tmpscope).crossCons(env.lookupVariable(TyperSymbols.Scope).crossCons(((Sexp)Compound.nil).crossCons(Compound.nil)))), null, globals);
            }
            /// <summary>
            /// Works in a child environment, so `Sco` is defined there and not in the caller's
            /// environment. `Sco` is set to `LeftArrowDoubleStar` applied to the results of
            /// `LeftArrowStar` and `Nullenv`. `Setowner` then runs through `MUtils.the_sexecuting`
            /// with `Sco` and a one-element list holding `ClassMethodTempName`. The value of `Sco`
            /// is returned.
            /// </summary>
            public Flowable BuildQueryEnvironment(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                env = new Environment(env);
                ((Sexp)env.defineVariable(TyperSymbols.Sco, env.lookupVariable(TyperSymbols.LeftArrowDoubleStar).apply(env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Nullenv).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
                Flowable doexec__ = global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Setowner, env.lookupVariable(TyperSymbols.Sco));
                // The one-element list is built on first use and kept in
                // `ConstantAtoms.SharedCompoundE`. Later calls here and in
                // `BuildSimpleQueryEnvironment` reuse that same list.
                doexec__.apply((((object)ConstantAtoms.SharedCompoundE == null) ? (ConstantAtoms.SharedCompoundE = new Compound(ConstantAtoms.ClassMethodTempName, Compound.nil)) : ConstantAtoms.SharedCompoundE), null, globals).forceAllSolutions();
                return env.lookupVariable(TyperSymbols.Sco);
            }
            /// <summary>
            /// Argument pattern for closure id 2, with the same (scope, string, info) shape as
            /// closure id 3. Here the string after the header is taken whole as the class name and
            /// must contain no `DotChar`. Labels 7 and 8 bind `Origsymb` and `Info`.
            /// </summary>
            public Flowable BindPairArguments(Compound exp, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if ((Compound.nil) != (exp))
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Scope, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    exp = exp.cdr;
                }
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil) != (exp))
                {
                    Flowable __r;
                    __r = EvaluateOperand(exp.car, cframe, env, globals);

                    return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 8, new object[] { exp.cdr, env , globals }));
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Applies the same exactly-one-left rule as `BindLastArgument`: the last argument
            /// becomes `Info`, and any other count fails.
            /// </summary>
            public Flowable BindFinalArgument(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)Compound.nil) != ((object)exp) && ((object)Compound.nil) == exp.cdr)
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Info, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    return cframe;
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Label 7 binds `Origsymb` to the element itself in each frame produced by the string
            /// match.
            /// </summary>
            public Flowable EvaluateOperand(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                __r = EvaluateStringPattern(exp, cframe, env, globals);

                return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 7, new object[] { exp, env , globals }));
            }
            /// <summary>
            /// Has no condition, so it never fails.
            /// </summary>
            public Flowable BindDatum(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Origsymb, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)(exp))));
                return cframe;
            }
            /// <summary>
            /// Non-string operands fail; a string is matched as a character list.
            /// </summary>
            public Flowable EvaluateStringPattern(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)exp) is StringAtom)
                    return MatchStringPrefix(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(Sexp)((exp))).toCharList(), cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Uses the same `ClassChar` and `DotChar` header as `MatchHeadedSegment` but does no
            /// separator search. With three non-`DotChar` characters after the header,
            /// `ClassnameText` covers all three. With nothing after the header, it is empty and the
            /// match still succeeds.
            /// </summary>
            public Flowable MatchStringPrefix(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.ClassChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.DotChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                return MatchStringSegments(exp, exp, cframe, env, globals);
            }
            /// <summary>
            /// Uses the same loop as `MatchSegmentElements` but binds `ClassnameText`.
            /// Multi-solution results resume under label 6 with the original `iseg`.
            /// </summary>
            public Flowable MatchStringSegments(Compound exp, Compound iseg, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                Frame tomerge__ = cframe;
                SegmentAtom unmatched__ = new SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(new Binding(TyperSymbols.ClassnameText, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((unmatched__)))))); for (; (Compound.nil) != (exp); unmatched__.setEnd(exp))
                    if ((KStream.theEmptyStream) != (__r = TryMatchStringElement(exp.car, tomerge__, env, globals)))
                    {
                        exp = exp.cdr;
                        if (__r.isSingletonStream())
                            tomerge__ = (Frame)(Sexp)__r.getHead();
                        else
                            return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 6, new object[] { exp, iseg, env , globals }));
                    }
                    else
                        return FinishStringMatch(exp, cframe, env, globals);
                return FinishStringMatch(exp, cframe, env, globals);
            }
            /// <summary>
            /// Succeeds, returning the frame unchanged, for any character except `DotChar`.
            /// </summary>
            public Flowable TryMatchStringElement(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((KStream.theEmptyStream) != (CheckStringMarker(exp, cframe, env, globals)))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Fails unless the list is fully consumed.
            /// </summary>
            public Flowable FinishStringMatch(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil) == (exp))
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Matches only `DotChar`.
            /// </summary>
            public Flowable CheckStringMarker(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!exp.equalp(ConstantAtoms.DotChar))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Follows the same order as `ExecuteQuery`, defining `Tmpscope` before it is read, but
            /// has no import step. It goes straight to `AddModuleFrameBinding` with the class name
            /// text, `Tmpscope`, `Scope` and nil.
            /// </summary>
            public Flowable ExecuteSimpleQuery(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                ((Sexp)env.defineVariable(TyperSymbols.Tmpscope, BuildSimpleQueryEnvironment(env, globals))).forceAllSolutions();
                return env.lookupVariable(TyperSymbols.AddModuleFrameBinding).apply(env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.ClassnameText).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.Tmpscope).crossCons(env.lookupVariable(TyperSymbols.Scope).crossCons(((Sexp)Compound.nil).crossCons(Compound.nil)))), null, globals);
            }
            /// <summary>
            /// Performs the same steps as `BuildQueryEnvironment` and shares the cached
            /// `SharedCompoundE` list with it.
            /// </summary>
            public Flowable BuildSimpleQueryEnvironment(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                env = new Environment(env);
                ((Sexp)env.defineVariable(TyperSymbols.Sco, env.lookupVariable(TyperSymbols.LeftArrowDoubleStar).apply(env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Nullenv).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
                Flowable doexec__ = global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Setowner, env.lookupVariable(TyperSymbols.Sco));
                doexec__.apply((((object)ConstantAtoms.SharedCompoundE == null) ? (ConstantAtoms.SharedCompoundE = new Compound(ConstantAtoms.ClassMethodTempName, Compound.nil)) : ConstantAtoms.SharedCompoundE), null, globals).forceAllSolutions();
                return env.lookupVariable(TyperSymbols.Sco);
            }
            /// <summary>
            /// Argument pattern for closure id 1, with the same (scope, string, info) shape. The
            /// string must start with `DollarChar`, `ClassChar` and `DotChar`, followed by a class
            /// name, a `DotChar` and a property name. Labels 3 and 4 bind `Origsymb` and `Info`.
            /// </summary>
            public Flowable ProcessFirstThree(Compound exp, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if ((Compound.nil) != (exp))
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Scope, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    exp = exp.cdr;
                }
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil) != (exp))
                {
                    Flowable __r;
                    __r = EvaluateOperandValue(exp.car, cframe, env, globals);

                    return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 4, new object[] { exp.cdr, env , globals }));
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Applies the same rule as `BindLastArgument`: exactly one argument left, which is
            /// bound to `Info`.
            /// </summary>
            public Flowable BindLastSimple(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)Compound.nil) != ((object)exp) && ((object)Compound.nil) == exp.cdr)
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Info, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    return cframe;
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Label 3 binds `Origsymb` to the original string element in each matched frame.
            /// </summary>
            public Flowable EvaluateOperandValue(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                __r = EvaluateListAtom(exp, cframe, env, globals);

                return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 3, new object[] { exp, env , globals }));
            }
            /// <summary>
            /// Has no condition; it adds `Origsymb` and returns the frame.
            /// </summary>
            public Flowable BindCurrentDatum(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Origsymb, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)(exp))));
                return cframe;
            }
            /// <summary>
            /// Non-string operands fail; a string is matched by `MatchPatternHeader` as a character
            /// list.
            /// </summary>
            public Flowable EvaluateListAtom(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)exp) is StringAtom)
                    return MatchPatternHeader(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(Sexp)((exp))).toCharList(), cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Requires DollarChar, ClassChar and DotChar in that order. The characters up to the
            /// next DotChar go to EvaluateSegmentAtom as a SegmentAtom. The characters from that
            /// dot continue in MatchQueryHeader through label 2.
            /// </summary>
            public Flowable MatchPatternHeader(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.DollarChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.ClassChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.DotChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                // At least one character must follow the three header characters, or the match
                // fails.
                if ((Compound.nil != exp))
                {
                    Flowable __r;
                    Compound rest = exp;
                    // Stops at the first `DotChar`, so the class name is the shortest candidate
                    // and no other split is tried. With four characters where the third is
                    // `DotChar`, the segment covers the first two, and `rest` starts at the
                    // `DotChar`. With no `DotChar` at all, `rest` is nil and `MatchQueryHeader`
                    // later fails.
                    while ((Compound.nil != rest) && !rest.car.equalp(ConstantAtoms.DotChar))
                        rest = rest.cdr;
                    __r = EvaluateSegmentAtom(new SegmentAtom(exp, rest), cframe, env, globals);

                    // `rest` is saved in the state array so that label 2 resumes at the separator
                    // for each frame that the class name match produced.
                    return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 2, new object[] { rest, env , globals }));
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Consumes the separator `DotChar` left at the front of `rest`, then matches the
            /// property name.
            /// </summary>
            public Flowable MatchQueryHeader(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil != exp) && (exp.car.equalp(ConstantAtoms.DotChar)))
                    exp = exp.cdr;
                else
                    return KStream.theEmptyStream;
                return MatchQuerySegments(exp, exp, cframe, env, globals);
            }
            /// <summary>
            /// Binds `Propname` to everything after the separator and requires it to contain no
            /// `DotChar`. Multi-solution results resume under label 1.
            /// </summary>
            public Flowable MatchQuerySegments(Compound exp, Compound iseg, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                Frame tomerge__ = cframe;
                SegmentAtom unmatched__ = new SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(new Binding(TyperSymbols.Propname, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((unmatched__)))))); for (; (Compound.nil) != (exp); unmatched__.setEnd(exp))
                    if ((KStream.theEmptyStream) != (__r = TryMatchSegmentElement(exp.car, tomerge__, env, globals)))
                    {
                        exp = exp.cdr;
                        if (__r.isSingletonStream())
                            tomerge__ = (Frame)(Sexp)__r.getHead();
                        else
                            return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 1, new object[] { exp, iseg, env , globals }));
                    }
                    else
                        return FinishSegmentMatch(exp, cframe, env, globals);
                return FinishSegmentMatch(exp, cframe, env, globals);
            }
            /// <summary>
            /// Succeeds, returning the frame unchanged, for any character except `DotChar`.
            /// </summary>
            public Flowable TryMatchSegmentElement(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((KStream.theEmptyStream) != (CheckSegmentElement(exp, cframe, env, globals)))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Fails unless the list is fully consumed.
            /// </summary>
            public Flowable FinishSegmentMatch(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil) == (exp))
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Matches only `DotChar`.
            /// </summary>
            public Flowable CheckSegmentElement(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!exp.equalp(ConstantAtoms.DotChar))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Non-segment values fail. `segmentValue` gives the segment's characters as a
            /// `Compound` list for the matcher below.
            /// </summary>
            public Flowable EvaluateSegmentAtom(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (((object)exp) is SegmentAtom)
                    return EvaluateSegmentValue(((global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(Sexp)((exp))).segmentValue(), cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Passes the list as both cursor and segment start, so `ClassnameText` spans the whole
            /// list.
            /// </summary>
            public Flowable EvaluateSegmentValue(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return MatchSegmentSequenceCore(exp, exp, cframe, env, globals);
            }
            /// <summary>
            /// Binds `ClassnameText` and checks that no character is `DotChar`. Characters coming
            /// from `MatchPatternHeader` were cut off before the first `DotChar`. Multi-solution
            /// results resume under label 0.
            /// </summary>
            public Flowable MatchSegmentSequenceCore(Compound exp, Compound iseg, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable __r = null;
                Frame tomerge__ = cframe;
                SegmentAtom unmatched__ = new SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(new Binding(TyperSymbols.ClassnameText, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((unmatched__)))))); for (; (Compound.nil) != (exp); unmatched__.setEnd(exp))
                    if ((KStream.theEmptyStream) != (__r = TryMatchSegmentItem(exp.car, tomerge__, env, globals)))
                    {
                        exp = exp.cdr;
                        if (__r.isSingletonStream())
                            tomerge__ = (Frame)(Sexp)__r.getHead();
                        else
                            return __r.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 0, new object[] { exp, iseg, env , globals }));
                    }
                    else
                        return FinishSequenceMatch(exp, cframe, env, globals);
                return FinishSequenceMatch(exp, cframe, env, globals);
            }
            /// <summary>
            /// Succeeds, returning the frame unchanged, for any character except `DotChar`.
            /// </summary>
            public Flowable TryMatchSegmentItem(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((KStream.theEmptyStream) != (CheckSequenceMarker(exp, cframe, env, globals)))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Fails unless the list is fully consumed.
            /// </summary>
            public Flowable FinishSequenceMatch(Compound exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((Compound.nil) == (exp))
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Matches only `DotChar`.
            /// </summary>
            public Flowable CheckSequenceMarker(Sexp exp, Frame cframe, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!exp.equalp(ConstantAtoms.DotChar))
                    return KStream.theEmptyStream;
                else
                    return cframe;
            }
            /// <summary>
            /// Mirrors `ExecuteQuery`, but the import name is `GlobalPrefix` joined with the
            /// `StringWord` of `Propname`, and the temporary scope comes from
            /// `BuildSegmentEnvironment`. The import is forced before `AddModuleFrameBinding` runs,
            /// and only the latter's result is returned.
            /// </summary>
            public Flowable ExecuteSegmentQuery(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                ((Sexp)env.defineVariable(TyperSymbols.Tmpscope, BuildSegmentEnvironment(env, globals))).forceAllSolutions();
                env.lookupVariable(TyperSymbols.ImportOneSymbol).apply(env.lookupVariable(TyperSymbols.Tmpscope).crossCons(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)ConstantAtoms.GlobalPrefix).crossCons(env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.Propname).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.Info).crossCons(Compound.nil))), null, globals).forceAllSolutions();
                return env.lookupVariable(TyperSymbols.AddModuleFrameBinding).apply(env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.ClassnameText).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.Tmpscope).crossCons(env.lookupVariable(TyperSymbols.Scope).crossCons(((Sexp)Compound.nil).crossCons(Compound.nil)))), null, globals);
            }
            /// <summary>
            /// Matches `BuildQueryEnvironment` except that `Setowner` gets a list holding
            /// `ClassPropTempName`, which is cached in `ConstantAtoms.SharedCompoundA` on first
            /// use.
            /// </summary>
            public Flowable BuildSegmentEnvironment(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                env = new Environment(env);
                ((Sexp)env.defineVariable(TyperSymbols.Sco, env.lookupVariable(TyperSymbols.LeftArrowDoubleStar).apply(env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Nullenv).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
                Flowable doexec__ = global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Setowner, env.lookupVariable(TyperSymbols.Sco));
                doexec__.apply((((object)ConstantAtoms.SharedCompoundA == null) ? (ConstantAtoms.SharedCompoundA = new Compound(ConstantAtoms.ClassPropTempName, Compound.nil)) : ConstantAtoms.SharedCompoundA), null, globals).forceAllSolutions();
                return env.lookupVariable(TyperSymbols.Sco);
            }
            /// <summary>
            /// Argument pattern for closure id 0. It requires exactly three arguments and binds
            /// them in order to `Scope`, `A` and `B` with no further checks; any other count yields
            /// the empty stream.
            /// </summary>
            public Flowable ParseTripleArguments(Compound exp, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                if ((((int)(exp.Length()) == 3)))
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Scope, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    exp = exp.cdr;
                    cframe = cframe.addBinding(new Binding(TyperSymbols.A, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    exp = exp.cdr;
                    cframe = cframe.addBinding(new Binding(TyperSymbols.B, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Sexp)((exp).car))));
                    exp = exp.cdr;
                    return cframe;
                }
                else
                    return KStream.theEmptyStream;
            }
            /// <summary>
            /// Ignores the environment it is given and returns `ConstantAtoms.ZeroInt`.
            /// </summary>
            public Flowable EmptyQueryResult(Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                return ConstantAtoms.ZeroInt;
            }
            /// <summary>
            /// Resumes a suspended step. `label` chooses the method, and `state` holds that step's
            /// saved values in the order of the `object[]` built where the label was created. `arg`
            /// is the frame produced by the earlier step.
            /// </summary>
            public override Flowable call(int label, object[] state, Sexp arg)
            {
                Flowable retval = null;
                switch (label)
                {
                    // Labels 0, 1, 6 and 10 resume one of the segment loops, with `arg` as the
                    // frame and `state[1]` as the unchanged segment start.
                    case 0:
                        return MatchSegmentSequenceCore((Compound)state[0], (Compound)state[1], (Frame)(Sexp)(arg), (Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    case 1:
                        return MatchQuerySegments((Compound)state[0], (Compound)state[1], (Frame)(Sexp)(arg), (Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    // Label 2 continues `MatchPatternHeader` at the saved separator position.
                    case 2:
                        return MatchQueryHeader((Compound)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    // Labels 3, 7 and 12 bind `Origsymb`, and labels 4, 8 and 13 check for the
                    // final `Info` argument.
                    case 3:
                        return BindCurrentDatum((Sexp)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    case 4:
                        return BindLastSimple((Compound)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    // Labels 5, 9 and 14 run one query for each solution when `apply` was called
                    // with `Callxoperator`. The frame is adjoined onto the closure's environment
                    // and stored in the static `InternalFunction.addjoinresult` slot before the
                    // query reads it.
                    case 5:
                        InternalFunction.addjoinresult = env.adjoin((Frame)(Sexp)(arg.getHead()));
                        return ExecuteSegmentQuery(InternalFunction.addjoinresult, (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    case 6:
                        return MatchStringSegments((Compound)state[0], (Compound)state[1], (Frame)(Sexp)(arg), (Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    case 7:
                        return BindDatum((Sexp)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    case 8:
                        return BindFinalArgument((Compound)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    case 9:
                        InternalFunction.addjoinresult = env.adjoin((Frame)(Sexp)(arg.getHead()));
                        return ExecuteSimpleQuery(InternalFunction.addjoinresult, (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    case 10:
                        return MatchSegmentElements((Compound)state[0], (Compound)state[1], (Frame)(Sexp)(arg), (Environment)state[2], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                    // Label 11 belongs to a promise, so `arg` is not used here. The frame comes
                    // from `state[2]`, the frame saved before `ClassnameText` was bound, and the
                    // `cdr` of `state[0]` moves past the separator that has already been tried.
                    case 11:
                        return MatchSegmentSequence((((Compound)(state[0])).cdr), (Compound)state[1], (Frame)state[2], (Environment)state[3], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    case 12:
                        return BindValue((Sexp)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    case 13:
                        return BindLastArgument((Compound)state[0], (Frame)(Sexp)(arg), (Environment)state[1], (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    case 14:
                        InternalFunction.addjoinresult = env.adjoin((Frame)(Sexp)(arg.getHead()));
                        return ExecuteQuery(InternalFunction.addjoinresult, (global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                }
                // A label with no case returns null.
                return retval;
            }
            /// <summary>
            /// Fixed by the constructor and read only in `apply` to choose the argument pattern.
            /// </summary>
            int closureid = 0;
            /// <summary>
            /// The environment is handed to the base class, and `apply` adjoins matched frames onto
            /// it. The `globals` argument is not stored.
            /// </summary>
            public QueryClosure(int cid, Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
            {
                closureid = cid;
            }
            /// <summary>
            /// Matches `args` against the pattern for `closureid`. When `exp` is not
            /// `Callxoperator`, only the first solution's frame is used, so later splits, such as
            /// other `ClassnameText` choices, are dropped. When it is `Callxoperator`, every
            /// solution runs the query through a labelled continuation.
            /// </summary>
            public override Flowable apply(Compound args, Flowable exp, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Flowable retval = null;
                Flowable texit = null;
                switch (closureid)
                {
                    case 3:
                        // Closure id 3 leads to `ExecuteQuery`, or to label 14 for each solution.
                        texit = EvaluateArgumentList(args, env, globals);
                        if ((KStream.theEmptyStream) != (texit))
                            if ((TyperSymbols.Callxoperator) != (exp))
                                retval = ExecuteQuery(env.adjoin((Frame)(Sexp)(texit.getHead())), globals);
                            else
                                retval = texit.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 14, new object[] { globals }));
                        break;
                    case 2:
                        // Closure id 2 leads to `ExecuteSimpleQuery`, or to label 9 for each
                        // solution.
                        texit = BindPairArguments(args, env, globals);
                        if ((KStream.theEmptyStream) != (texit))
                            if ((TyperSymbols.Callxoperator) != (exp))
                                retval = ExecuteSimpleQuery(env.adjoin((Frame)(Sexp)(texit.getHead())), globals);
                            else
                                retval = texit.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 9, new object[] { globals }));
                        break;
                    case 1:
                        // Closure id 1 leads to `ExecuteSegmentQuery`, or to label 5 for each
                        // solution.
                        texit = ProcessFirstThree(args, env, globals);
                        if ((KStream.theEmptyStream) != (texit))
                            if ((TyperSymbols.Callxoperator) != (exp))
                                retval = ExecuteSegmentQuery(env.adjoin((Frame)(Sexp)(texit.getHead())), globals);
                            else
                                retval = texit.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 5, new object[] { globals }));
                        break;
                    case 0:
                        // Closure id 0 has no `Callxoperator` branch; any match yields `ZeroInt`.
                        texit = ParseTripleArguments(args, env, globals);
                        if ((KStream.theEmptyStream) != (texit))
                            retval = EmptyQueryResult(env.adjoin((Frame)(Sexp)(texit.getHead())), globals);
                        break;
                }
                // Handles arguments that match no pattern. Under `Callxoperator` the result is the
                // empty stream. Otherwise a `SymbolAtom` in `exp` is returned as it stands, and
                // any other value raises `OutOfTheLanguageException`.
                if ((KStream.theEmptyStream) == (texit))
                    if ((TyperSymbols.Callxoperator) == (exp))
                        retval = KStream.theEmptyStream; else if ((exp) is SymbolAtom)
                        retval = (exp);
                    else
                        throw new OutOfTheLanguageException(exp);
                return retval;
            }
        }
    }
}
