/*
 * Rewrites lists as a family of closures picked by id; ids 3 and 4 are both defined under
 * AddDollar by id 2's body. Id 4 searches its argument list for an element whose functor is
 * IdMarker with exactly one argument. It binds the prefix to S0, that argument to XVariable and
 * the remainder to S1. It then rebuilds the list with the element extended by a StringAppend
 * result and AddDollar applied to the remainder. Id 3 matches any list and returns it whole.
 * Further matches are produced lazily through GenericPromise and GenericInternalFunction, which
 * call back into call with a label and a saved state array.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
    [Serializable]
    public class PatternClosure : ClosureAtom
    {
        /// <summary>
        /// Requires exactly one argument but binds nothing, returning the empty frame so the body
        /// still gets an adjoined scope. Zero or several arguments yield the empty stream.
        /// </summary>
        public Flowable TryBindSingle(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) return result; return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of id 2. It defines AddDollar twice, first as closure 3 and then as closure 4, and
        /// forces each definition so it takes effect before use. It then applies StRemoveVar to
        /// IdName's value. Next it runs AddPreStats on StatementsControl with a PrintWarning of
        /// ConstantDefinitionLog. The single argument itself is never read.
        /// </summary>
        public Flowable BuildMatchResults(Environment env, Globals globals)
        {
            ((Sexp) env.defineVariable(SymbolConstants.AddDollar, (Flowable) new PatternClosure(3, env, globals))).forceAllSolutions();
            ((Sexp) env.defineVariable(SymbolConstants.AddDollar, (Flowable) new PatternClosure(4, env, globals))).forceAllSolutions();
            env.lookupVariable(SymbolConstants.StRemoveVar).apply(env.lookupVariable(SymbolConstants.IdName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl)).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply(env.lookupVariable(SymbolConstants.ConstantDefinitionLog).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // The one-element argument list for PercentId is built on first use and cached in
            // Markers.m11724, so later calls reuse that same Compound.
            Compound percentArgs = Markers.m11724;
            if (percentArgs == null)
            {
                percentArgs = new Compound((Sexp) Markers.m11484, Compound.nil);
                Markers.m11724 = percentArgs;
            }
            // Builds PercentCall(PercentId(cached list), PercentParam(Arrow(AddDollar(Name,
            // IdSymbol)))). Name and IdSymbol are looked up as values, so AddDollar runs on them
            // now.
            return env.lookupVariable(SymbolConstants.PercentCall).apply(env.lookupVariable(SymbolConstants.PercentId).apply(percentArgs, null, globals).crossCons(env.lookupVariable(SymbolConstants.PercentParam).apply(env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.AddDollar).apply(env.lookupVariable(SymbolConstants.Name).crossCons(env.lookupVariable(SymbolConstants.IdSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
        }
        
        public Flowable StartSegmentMatch(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            return MatchSegmentFrames(exp, exp, frame, env, globals);
        }
        
        /// <summary>
        /// Scans exp from left to right for a position where MatchRemainingItems succeeds. For
        /// example, (a (IdMarker b) c) fails at a, then matches at (IdMarker b). That gives S0 =
        /// (a), XVariable = b and S1 = (c). The first success is returned at once, interleaved with
        /// a promise that resumes the scan one position later.
        /// </summary>
        public Flowable MatchSegmentFrames(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Kept without the S0 binding so a resumed scan can bind a new segment instead of
            // stacking a second one.
            Frame currentframe = cframe;
            Flowable vres = null;
            SegmentAtom segment = new SegmentAtom (iseg, exp);
            // S0 holds this one SegmentAtom object; setEnd in the loop mutates it, so the frame's
            // binding grows as the scan advances.
            cframe = cframe.addBinding(new Binding(SymbolConstants.S0, segment));
            // The comma expression advances exp before calling setEnd, so after each step S0 ends
            // at the new position and covers every element already skipped.
            for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
            {
                if ((vres = MatchRemainingItems(exp, cframe, env, globals)) != KStream.theEmptyStream)
                {
                    // The promise carries the matched position and is resumed through call label
                    // 2, which continues from exp.cdr.
                    return vres.interleave(
                        new GenericPromise(this, 2, new object[] { exp,
                                                                     iseg,
                                                                     currentframe,
                                                                     env,
                                                                     globals }));
                }
            }
            // The loop only exits with exp nil, so this returns the empty stream once no position
            // matched.
            return MatchRemainingItems(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Matches the head element with MatchFunctorHead. Each resulting frame is then passed with
        /// exp.cdr to call label 1, which binds the tail as S1.
        /// </summary>
        public Flowable MatchRemainingItems(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                return MatchFunctorHead(exp.car, cframe, env, globals).flatmap(
                    new GenericInternalFunction(this, 1, new object[] { exp.cdr,
                                                                                  env,
                                                                                  globals }));
            }
            return KStream.theEmptyStream;
        }
        
        public Flowable StartSegmentBinding(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindRestSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Always succeeds: binds S1 to the span from exp to the end of the list, which is empty
        /// when exp is nil.
        /// </summary>
        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(SymbolConstants.S1,
                                                                         new SegmentAtom (exp, Compound.nil)));
        }
        
        /// <summary>
        /// WfeHelper.wfeFunctorCheckExpression returns null unless exp has IdMarker as its functor.
        /// On a hit, the functor's argument list goes to BindSingleItem.
        /// </summary>
        public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.IdMarker)) != null)
            {
                return BindSingleItem(((Compound)exp).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Binds XVariable only when the functor has exactly one argument, so (IdMarker) or
        /// (IdMarker b c) fails this position.
        /// </summary>
        public Flowable BindSingleItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(SymbolConstants.XVariable, exp.car));
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Computes AppendSegment(S0, AppendSegment(Segment(IdMarker(X, StringAppend(marker, X))),
        /// AddDollar applied to S1's elements)). The prefix is kept, and the rest is handled by
        /// AddDollar recursively.
        /// </summary>
        public Flowable BuildSolutionStream(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.AppendSegment).apply(env.lookupVariable(SymbolConstants.S0).crossCons(env.lookupVariable(SymbolConstants.AppendSegment).apply(env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.XVariable).crossCons(env.lookupVariable(SymbolConstants.StringAppend).apply(((Sexp) Markers.z111793).crossCons(env.lookupVariable(SymbolConstants.XVariable).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolConstants.AddDollar).apply(env.lookupVariable(SymbolConstants.S1).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
        }
        
        public Flowable StartPairMatch(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            return BindWholeSegment(exp, exp, frame, env, globals);
        }
        
        /// <summary>
        /// Always succeeds, binding S to the whole argument list, including an empty one.
        /// </summary>
        public Flowable BindWholeSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(SymbolConstants.S,
                                                                         new SegmentAtom (exp, Compound.nil)));
        }
        
        public Flowable LookupSegmentBinding(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.S);
        }
        
        /// <summary>
        /// Body of id 1: calls Segment with an empty argument list.
        /// </summary>
        public Flowable EmptyFrameStream(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Body of id 0: calls BooleanType with an empty argument list.
        /// </summary>
        public Flowable EmptyOutputStream(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolConstants.BooleanType).apply(Compound.nil, null, globals);
        }
        
        /// <summary>
        /// Entry point for the GenericInternalFunction and GenericPromise objects this class
        /// creates; label and state are the values given when they were built. Labels 0 and 3
        /// receive a frame stream in arg and use its head frame.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                // The adjoined environment is written to the static InternalFunction.addjoinresult
                // before being passed on.
                case 0:
                    InternalFunction.addjoinresult =
                        env.adjoin((Frame) arg.getHead());
                    return LookupSegmentBinding(InternalFunction.addjoinresult,
                                   (Globals) state[0]);

                case 1:
                    return StartSegmentBinding((Compound) state[0],
                                   (Frame) arg,
                                   (Environment) state[1],
                                   (Globals) state[2]);

                // Resumes the segment scan just past the position saved in state[0], using the
                // frame saved without S0.
                case 2:
                    return MatchSegmentFrames(((Compound) state[0]).cdr,
                                   (Compound) state[1],
                                   (Frame) state[2],
                                   (Environment) state[3],
                                   (Globals) state[4]);

                case 3:
                    InternalFunction.addjoinresult =
                        env.adjoin((Frame) arg.getHead());
                    return BuildSolutionStream(InternalFunction.addjoinresult,
                                   (Globals) state[0]);

                default:
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Selects which routine apply runs; fixed at construction.
        /// </summary>
        private int closureid = 0;
        
        public PatternClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable f = null;
            switch (closureid)
            {
                case 4:
                    f = StartSegmentMatch(args, env, globals);
                    if (f != KStream.theEmptyStream)
                    {
                        // A CallXOperator caller gets one rebuilt result per matching frame
                        // through label 3. Any other caller gets only the first match's rebuild.
                        if (exp != SymbolConstants.CallXOperator)
                        {
                            result = BuildSolutionStream(env.adjoin((Frame) f.getHead()), globals);
                        }
                        else
                        {
                            result =
                                f.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
                        }
                    }
                    break;

                case 3:
                    f = StartPairMatch(args, env, globals);
                    if (f != KStream.theEmptyStream)
                    {
                        if (exp != SymbolConstants.CallXOperator)
                        {
                            result = LookupSegmentBinding(env.adjoin((Frame) f.getHead()), globals);
                        }
                        else
                        {
                            result =
                                f.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
                        }
                    }
                    break;

                case 2:
                    // Id 2 takes one argument; on success its body runs in an env extended by an
                    // empty frame.
                    if ((f = TryBindSingle(args, env, globals)) != KStream.theEmptyStream)
                    {
                        result = BuildMatchResults(env.adjoin((Frame) f.getHead()), globals);
                    }
                    break;

                case 1:
                    if (args == Compound.nil)
                    {
                        Frame frame = PairFrame.nil;
                        result = EmptyFrameStream(env.adjoin((Frame) frame.getHead()), globals);
                    }
                    else
                    {
                        f = KStream.theEmptyStream;
                    }
                    break;

                case 0:
                    if (args == Compound.nil)
                    {
                        Frame frame = PairFrame.nil;
                        result = EmptyOutputStream(env.adjoin((Frame) frame.getHead()), globals);
                    }
                    else
                    {
                        f = KStream.theEmptyStream;
                    }
                    break;

                default:
                    break;
            }
            // A failed match, including arguments given to ids 0 or 1, returns the empty stream to
            // a CallXOperator caller and a symbol exp unchanged. Any other exp raises
            // OutOfTheLanguageException.
            if (f == KStream.theEmptyStream)
            {
                if (exp == SymbolConstants.CallXOperator) return KStream.theEmptyStream;
                else if (exp is SymbolAtom) return exp;
                else throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
