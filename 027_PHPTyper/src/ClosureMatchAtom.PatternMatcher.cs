/*
 * Matches s-expressions against a fixed pattern and produces a stream of binding frames, where the
 * empty stream means no match, a bare Frame is exactly one match, and larger results are combined
 * with flatmap and interleave. Matching starts from a DimMarker or DimArrayMarker functor form,
 * and its argument list is consumed by segment loops. Each loop matches elements one at a time,
 * records the run it consumed in a mutable SegmentAtom bound in the frame, and hands the rest of
 * the list to the next stage. Optional elements are encoded as a Compound whose car is TRUE or
 * FALSE and whose cdr is the list still to match, and both alternatives are interleaved. When one
 * element yields several frames, the remaining list goes to a GenericInternalFunction continuation
 * tagged with a number instead of continuing inline.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper
{
    public partial class ClosureMatchAtom : ClosureAtom
    {
        public partial class PatternMatcher : SchMatcherFunc
        {
            /// <summary>
            /// Runs the DimArrayMarker match together with its deferred alternative. It then passes
            /// every resulting frame to the continuation tagged 8, which is built from the original
            /// expression, environment and globals, so the final stream holds whatever that
            /// continuation yields for each frame.
            /// </summary>
            public Flowable MatchWithFlatMap(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                Flowable result = MatchInterleaved((exp), cframe, env, globals);
                return result.flatmap(new GenericInternalFunction(this, 8, exp, env, globals));
            }

            /// <summary>
            /// Cannot fail: it binds Decl to the whole expression and returns the extended frame,
            /// which serves as a one-frame stream.
            /// </summary>
            public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                cframe = cframe.addBinding(
                  new Binding(TyperSymbols.Decl, exp));
                return cframe;
            }

            public Flowable MatchInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                // The caller's frame is kept for the deferred alternative, which is wrapped in a
                // GenericPromise tagged 7 rather than computed here.
                Frame cframe1 = cframe;
                Flowable result = MatchAfterFunctor((exp), cframe, env, globals);
                return result.interleave(new GenericPromise(this, 7, exp, cframe1, env, globals));
            }

            public Flowable MatchTopLevel(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchCdrCompound(exp, cframe, env, globals);

            public Flowable MatchCdrCompound(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                // A non-null result is treated as a Compound whose cdr holds the arguments. Null
                // means the functor is not DimMarker, and the match yields no frames.
                if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,
                  TyperSymbols.DimMarker)) != null)
                    return MatchCompoundSegment(((Compound)exp).cdr, cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }


            public Flowable MatchCompoundSegment(Compound exp, Frame cframe, Environment env, Globals globals) => MatchSegmentSequence(exp, exp, cframe, env, globals);

            /// <summary>
            /// Consumes the longest run of leading elements that MatchHeadPattern accepts, then
            /// matches what is left with MatchTailPattern. For (p q r), where p and q each give one
            /// frame and r fails, the segment ends up spanning p and q, and the tail receives (r).
            /// </summary>
            public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
            {
                Flowable cs = null;
                Frame cframe1 = cframe;
                SegmentAtom segment = new SegmentAtom(iseg, exp);
                // The segment is bound before the loop. Because setEnd later mutates this same
                // object, the frame passed to the tail sees the segment's final extent.
                cframe = cframe.addBinding(
                  new Binding(TyperSymbols.IsRenames, segment));

                while (exp != Compound.nil)
                {
                    // Elements are matched against cframe1, which picks up the frame from each
                    // earlier single match. Those bindings are not copied into cframe, so the tail
                    // gets only the original frame plus the segment.
                    if ((cs = MatchHeadPattern(exp.car, cframe1, env, globals)) != KStream.theEmptyStream)
                    {
                        exp = exp.cdr;
                        // With a single frame the loop can continue inline. With several frames,
                        // each needs its own continuation, so the rest of the list goes to the
                        // continuation tagged 6.
                        if (cs.isSingletonStream())
                        {
                            cframe1 = (Frame)cs.getHead();
                            segment.setEnd(exp);
                        }
                        else
                            return cs.flatmap(new GenericInternalFunction(this, 6, exp, iseg, env, globals));
                    }
                    else
                        return MatchTailPattern(exp, cframe, env, globals);
                }
                // Reached when every element matched, so the tail is given the empty list.
                return MatchTailPattern(exp, cframe, env, globals);
            }


            public Flowable MatchHeadPattern(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchBoundSegment(exp, cframe, env, globals);

            public Flowable MatchTailPattern(Compound exp, Frame cframe, Environment env, Globals globals) => MatchListElements(exp, cframe, env, globals);

            /// <summary>
            /// Handles an optional leading WithEventsMarker form. When it matches, its frames
            /// continue through the continuation tagged 5 and are interleaved with the branch that
            /// treats it as absent. An empty list, or a first element that fails, leaves only the
            /// absent branch, marked by the FALSE flag in front of the whole list.
            /// </summary>
            public Flowable MatchListElements(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (Compound.nil == exp)
                    return BindRemainingList(
                      new Compound(Globals.FALSE, exp),
                      cframe, env, globals);
                else
                {
                    Flowable final = MatchFirstElement(exp.car, cframe, env, globals);
                    if (final != KStream.theEmptyStream)
                        return final.flatmap(new GenericInternalFunction(this, 5, exp, env, globals)).interleave(
                          BindRemainingList(new Compound(Globals.FALSE, exp),
                          cframe, env, globals));
                    else
                        return BindRemainingList(
                          new Compound(Globals.FALSE, exp),
                          cframe, env, globals);
                }
            }

            public Flowable MatchFirstElement(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchEndOfList(exp, cframe, env, globals);

            /// <summary>
            /// Expects the flag pair built by its callers: the car is bound to IsWithEvents, and
            /// matching continues on the remaining list in the cdr.
            /// </summary>
            public Flowable BindRemainingList(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (exp != Compound.nil)
                {
                    cframe = cframe.addBinding(
                      new Binding(TyperSymbols.IsWithEvents, (exp.car)));
                    exp = exp.cdr;
                }
                else
                    return KStream.theEmptyStream;
                return MatchPairSequence((exp), cframe, env, globals);
            }

            /// <summary>
            /// Handles an optional TType element in the same way. If it is present, the TRUE branch
            /// continues after it with the extended frame, and this branch is interleaved with a
            /// FALSE branch that keeps the whole list and the original frame.
            /// </summary>
            public Flowable MatchPairSequence(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (Compound.nil == exp)
                    return MatchPairEquality(
                      new Compound(Globals.FALSE, exp),
                      cframe, env, globals);
                else
                {
                    // MatchTypedElement2 returns either the empty stream or a Frame, which is why
                    // the cast on success holds.
                    Flowable check = MatchTypedElement2(exp.car, cframe, env, globals);
                    if (check != KStream.theEmptyStream)
                        return MatchPairEquality(
                          new Compound(Globals.TRUE, exp.cdr),
                          (Frame)check,
                          env, globals).interleave(
                          MatchPairEquality(
                          new Compound(Globals.FALSE, exp),
                          cframe, env, globals));
                    else
                        return MatchPairEquality(
                          new Compound(Globals.FALSE, exp),
                          cframe, env, globals);
                }
            }


            /// <summary>
            /// Succeeds only when the element is of type TType, and then binds it to OrigType.
            /// </summary>
            public Flowable MatchTypedElement2(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                if (AMHelper.isType(TyperSymbols.TType, exp, env, globals))
                    cframe = cframe.addBinding(
                      new Binding(TyperSymbols.OrigType, (exp)));
                else
                    return KStream.theEmptyStream;
                return cframe;
            }

            /// <summary>
            /// The flag pair must have exactly two cells, meaning one element after the flag. For
            /// example (FALSE "x") has length 2 and passes, (TRUE) fails, and (FALSE "x" "y")
            /// fails.
            /// </summary>
            public Flowable MatchPairEquality(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (exp.Length() == 2)
                {
                    // The presence flag chosen in MatchPairSequence ends up bound to IsType.
                    cframe = cframe.addBinding(
                      new Binding(TyperSymbols.IsType, (exp.car)));
                    exp = exp.cdr;
                    if (AMHelper.isType(TyperSymbols.TString, exp.car, env, globals))
                    {
                        // The remaining element must be a TString equal, by equalp, to the first
                        // value already bound to VAtom. Otherwise the match yields nothing.
                        if (!cframe.getBinding(
                          TyperSymbols.VAtom).firstValue().equalp(
                          (exp.car)))
                            return KStream.theEmptyStream;
                    }
                    else
                        return KStream.theEmptyStream;
                    exp = exp.cdr;
                    return cframe;
                }
                else
                    return KStream.theEmptyStream;
            }


            public Flowable MatchEndOfList(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                // Accepts only a WithEventsMarker form that has no arguments.
                if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,
                  TyperSymbols.WithEventsMarker)) != null)
                    return ExpectEndOfList(((Compound)exp).cdr, cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }

            public Flowable ExpectEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (exp == Compound.nil)
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }


            /// <summary>
            /// Only RenamesToMarker forms can serve as head elements. Their arguments either repeat
            /// an earlier SAtom segment or define a new one.
            /// </summary>
            public Flowable MatchBoundSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,
                  TyperSymbols.RenamesToMarker)) != null)
                    return MatchSegmentIfBound(((Compound)exp).cdr, cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }
            public Flowable MatchSegmentIfBound(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                // When SAtom is already bound, the arguments must reproduce that segment exactly.
                // Otherwise a new segment is started here.
                if (cframe.getValue(TyperSymbols.SAtom) != null)
                    return MatchBoundSegmentItems(exp, cframe, env, globals);
                else
                    return MatchSegmentFresh(exp, exp, cframe, env, globals);
            }


            /// <summary>
            /// Binds SAtom to a segment that starts at the argument list. At each position,
            /// ExpectEmptyList is tried against the frame with that binding, and the segment end is
            /// moved forward one cell per step.
            /// </summary>
            public Flowable MatchSegmentFresh(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
            {
                Flowable cs = null;
                Frame cframe1 = cframe;
                SegmentAtom segment = new SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(
                  new Binding(TyperSymbols.SAtom, segment));
                while (exp != Compound.nil)
                {
                    if ((cs = ExpectEmptyList(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    {
                        // A success is returned together with a deferred promise tagged 4, which
                        // carries the current position, the segment start and the frame without
                        // the SAtom binding.
                        return cs.interleave(new GenericPromise(this, 4, exp, iseg, cframe1, env, globals));
                    }
                    exp = exp.cdr;
                    segment.setEnd(exp);
                }
                return ExpectEmptyList(exp, cframe, env, globals);
            }

            /// <summary>
            /// Compares the arguments item by item with the bound segment and then requires the
            /// arguments to end. If SAtom spans (a b), the arguments (a b) match, while (a c) or (a
            /// b c) fail.
            /// </summary>
            public Flowable MatchBoundSegmentItems(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                Compound e1 = null;
                Compound e2 = null;
                Sexp sexp = cframe.getBinding(TyperSymbols.SAtom).firstValue();
                if (sexp is SegmentAtom)
                {
                    SegmentAtom segAtom = (SegmentAtom)sexp;
                    e1 = segAtom.getEnd();
                    e2 = segAtom.getStart();
                }
                else
                {
                    // SAtom must hold a SegmentAtom, and any other binding is treated as an
                    // evaluation error rather than a failed match.
                    throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
                }
                // Cells are compared by reference: the end is the cell that follows the segment's
                // last element, so the loop stops once the start cursor reaches it.
                while (e2 != e1)
                {
                    if (exp != Compound.nil)
                    {
                        if (!(exp.car).equalp((e2.car)))
                            return KStream.theEmptyStream;
                    }
                    else
                        return KStream.theEmptyStream;
                    e2 = e2.cdr;
                    exp = exp.cdr;
                }
                return ExpectNilExpression(exp, cframe, env, globals);
            }


            /// <summary>
            /// Succeeds with the unchanged frame only when the arguments are exhausted.
            /// </summary>
            public Flowable ExpectNilExpression(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (exp == Compound.nil)
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }



            public Flowable ExpectEmptyList(Compound exp, Frame cframe, Environment env, Globals globals)
            {
                if (exp == Compound.nil)
                    return cframe;
                else
                    return KStream.theEmptyStream;
            }


            /// <summary>
            /// A non-null result means a DimArrayMarker form, and its argument list is matched from
            /// the first element.
            /// </summary>
            public Flowable MatchAfterFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
            {
                if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,
                  TyperSymbols.DimArrayMarker)) != null)
                    return MatchCompoundBody(((Compound)exp).cdr, cframe, env, globals);
                else
                    return KStream.theEmptyStream;
            }

            public Flowable MatchCompoundBody(Compound exp, Frame cframe, Environment env, Globals globals) => MatchSequenceElements(exp, exp, cframe, env, globals);

            /// <summary>
            /// Uses the same longest-run scheme as MatchSegmentSequence and also binds IsRenames.
            /// Elements are matched with MatchWfeExpression, several frames go to the continuation
            /// tagged 3, and the rest goes to MatchTrailingSegment.
            /// </summary>
            public Flowable MatchSequenceElements(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
            {
                Flowable cs = null;
                Frame cframe1 = cframe;
                SegmentAtom segment = new SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(
                  new Binding(TyperSymbols.IsRenames, segment));

                while (exp != Compound.nil)
                {
                    if ((cs = MatchSingleElement(exp.car, cframe1, env, globals)) != KStream.theEmptyStream)
                    {
                        exp = exp.cdr;
                        if (cs.isSingletonStream())
                        {
                            cframe1 = (Frame)cs.getHead();
                            segment.setEnd(exp);
                        }
                        else
                            return cs.flatmap(new GenericInternalFunction(this, 3, exp, iseg, env, globals));
                    }
                    else
                        return MatchTrailingSegment(exp, cframe, env, globals);
                }
                return MatchTrailingSegment(exp, cframe, env, globals);
            }

            public Flowable MatchSingleElement(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchWfeExpression(exp, cframe, env, globals);

            public Flowable MatchTrailingSegment(Compound exp, Frame cframe, Environment env, Globals globals) => MatchRepeatedElements(exp, exp, cframe, env, globals);

            /// <summary>
            /// Takes a second run from where the first run stopped, binds it to IsNew, and accepts
            /// elements through MatchFunctorCall. Several frames go to the continuation tagged 2,
            /// and the elements left after the run go to MatchSegmentSequence2.
            /// </summary>
            public Flowable MatchRepeatedElements(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
            {
                Flowable cs = null;
                Frame cframe1 = cframe;
                SegmentAtom segment = new SegmentAtom(iseg, exp);
                // As in the other loops, this binding is added to the frame given to the final
                // stage, and the mutable segment object records the end of the run.
                cframe = cframe.addBinding(
                  new Binding(TyperSymbols.IsNew, segment));

                while (exp != Compound.nil)
                {
                    if ((cs = MatchLeadingElement(exp.car, cframe1, env, globals)) != KStream.theEmptyStream)
                    {
                        exp = exp.cdr;
                        if (cs.isSingletonStream())
                        {
                            cframe1 = (Frame)cs.getHead();
                            segment.setEnd(exp);
                        }
                        else
                            return cs.flatmap(new GenericInternalFunction(this, 2, exp, iseg, env, globals));
                    }
                    else
                        return MatchFinalElements(exp, cframe, env, globals);
                }
                return MatchFinalElements(exp, cframe, env, globals);
            }

            public Flowable MatchLeadingElement(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchFunctorCall(exp, cframe, env, globals);

            public Flowable MatchFinalElements(Compound exp, Frame cframe, Environment env, Globals globals) => MatchSegmentSequence2(exp, exp, cframe, env, globals);
        }
    }
}
