/*
 * Tests s-expressions against a fixed list shape and records what each part matched as bindings in
 * a Frame. Every step takes an expression, the current frame, the environment and globals, and
 * returns a Flowable: a frame on success, KStream.theEmptyStream on failure, or a stream of frames
 * when several matches are possible. Steps chain by passing the list that remains to the next
 * step: leading VbAttribute elements, then DefaultPropMarker forms, then a Modifiers segment
 * followed by a type, a name that must equal the bound SymbName, and an ArgListMarker form.
 * Segment variables are SegmentAtom objects bound before a scan, and the scan moves their end as
 * it advances; extra frames or other split points are resumed through GenericInternalFunction or
 * GenericPromise objects built with the remaining state.
 */
namespace PHPTyper {
    using System;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;

    public partial class ContinuationClosure : ClosureAtom {
        /// <summary>
        /// Fails with the empty stream unless exp is a form headed by RenamesToMarker, because
        /// MatchWfeSexp checks that head first.
        /// </summary>
        public Flowable MatchSexpression(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return MatchWfeSexp(exp, cframe, env, globals);
        }
        /// <summary>
        /// Passing exp as both the list and the segment start makes the Attributes segment begin
        /// empty, with start and end both at exp.
        /// </summary>
        public Flowable MatchCompound2(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return MatchCompoundSegments(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Attributes to the leading run of VbAttribute-typed elements and hands the rest to
        /// MatchCompoundRest2. The first element of another type stops the scan, and shorter runs
        /// are never retried. Example: for (a1 a2 x ...) with a1 and a2 typed VbAttribute, the
        /// segment covers a1 a2 and matching goes on at x.
        /// </summary>
        public Flowable MatchCompoundSegments(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            Flowable temp1 = (Flowable)null;
            Frame frame1 = cframe;
            SegmentAtom seg1 = new SegmentAtom(iseg, exp);
            // The segment is bound before the loop, and the loop then moves its end with setEnd,
            // so the bound segment grows with each accepted element.
            cframe = cframe.addBinding(new Binding(TyperSymbols.Attributes, (Flowable)seg1));
            while((exp != Compound.nil)) {
                temp1 = RequireTypedSexp(exp.car, frame1, env, globals);
                if((temp1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    exp = exp.cdr;
                    // The loop can carry only one frame, so when an element yields several, the
                    // rest of the list and iseg go to a continuation that is mapped over every
                    // frame.
                    if(!(temp1.isSingletonStream())) return temp1.flatmap(new GenericInternalFunction(this, 16, exp, iseg, env, globals));
                    frame1 = (Frame)temp1.getHead();
                }
                else { return MatchCompoundRest2(exp, cframe, env, globals); }
            ;
                seg1.setEnd(exp);
            }
            // When every element was an attribute, the later steps run on nil: IsDefault and
            // Modifiers get empty segments, and MatchKeywordPair then fails on the empty list.
            return MatchCompoundRest2(exp, cframe, env, globals);
        }
        public Flowable RequireTypedSexp(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // A pure test: the frame passes through unchanged when exp is typed VbAttribute.
            if(!(AMHelper.isType(TyperSymbols.VbAttribute, exp, env, globals))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }
        public Flowable MatchCompoundRest2(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return MatchRestSegments(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// This is the same greedy scan as MatchCompoundSegments, but it binds IsDefault to the
        /// leading run of elements accepted by MatchFunctorSexp.
        /// </summary>
        public Flowable MatchRestSegments(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            Flowable temp1 = (Flowable)null;
            Frame frame1 = cframe;
            SegmentAtom seg1 = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.IsDefault, (Flowable)seg1));
            while((exp != Compound.nil)) {
                temp1 = MatchFunctorSexp(exp.car, frame1, env, globals);
                if((temp1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    exp = exp.cdr;
                    if(!(temp1.isSingletonStream())) return temp1.flatmap(new GenericInternalFunction(this, 15, exp, iseg, env, globals));
                    frame1 = (Frame)temp1.getHead();
                }
                else { return MatchFunctorRest(exp, cframe, env, globals); }
            ;
                seg1.setEnd(exp);
            }
            return MatchFunctorRest(exp, cframe, env, globals);
        }
        public Flowable MatchFunctorSexp(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return MatchFunctorCheck(exp, cframe, env, globals);
        }
        public Flowable MatchFunctorRest(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return MatchFunctorSegments(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds Modifiers as a shortest-first segment. At each position the keyword triple is
        /// tried on the remainder. On the first success, longer segments are left to a
        /// GenericPromise that is interleaved with the result. Example: for (m1 T "n" form), the
        /// try at m1 fails unless m1 is typed TType, so exp advances and the try at T succeeds with
        /// Modifiers covering m1.
        /// </summary>
        public Flowable MatchFunctorSegments(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            Frame frame1 = cframe;
            Flowable temp1 = (Flowable)null;
            SegmentAtom seg1 = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.Modifiers, (Flowable)seg1));
            while((exp != Compound.nil)) {
                // The attempt gets cframe, which holds the Modifiers binding. The promise gets
                // frame1, which does not, so a later attempt can bind a longer segment afresh.
                temp1 = MatchKeywordPair(exp, cframe, env, globals);
                if((temp1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) return temp1.interleave(new GenericPromise(this, 14, exp, iseg, frame1, env, globals));
                else exp = exp.cdr;
                ;
                seg1.setEnd(exp);
            }
            return MatchKeywordPair(exp, cframe, env, globals);
        }
        /// <summary>
        /// Needs at least three elements: a TType value, a TString, and an ArgListMarker form. A
        /// shorter list yields the empty stream.
        /// </summary>
        public Flowable MatchKeywordPair(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((exp != Compound.nil)) {
                if(AMHelper.isType(TyperSymbols.TType, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, (Flowable)exp.car));
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                ;
                exp = exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            ;
            if((exp != Compound.nil)) {
                if(AMHelper.isType(TyperSymbols.TString, exp.car, env, globals)) {
                    // SymbName must already be bound by an earlier step, and the string must be
                    // equalp to its first value. Otherwise the match fails even when the types are
                    // right.
                    if(!(cframe.getBinding(TyperSymbols.SymbName).firstValue().equalp(exp.car))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                ;
                exp = exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            ;
            // The continuation receives the elements after the third, so it can deal with whatever
            // follows the triple.
            if((exp != Compound.nil)) return MatchWfeFunctor(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 13, exp.cdr, env, globals));
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchAlternatives(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return MatchAlternativeList(exp, cframe, env, globals);
        }
        /// <summary>
        /// Sets IsBody to FALSE for an empty list. For a one-element list whose element is typed
        /// TrLang, it binds Body to that element and sets IsBody to TRUE. Other lists yield the
        /// empty stream.
        /// </summary>
        public Flowable MatchAlternativeList(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((Compound.nil == exp)) return MatchSingleElement(new Compound(Globals.FALSE, exp), cframe, env, globals);
            else {
                Flowable temp2 = MatchSingleAtom(exp.car, cframe, env, globals);
                // The flag is put in front of the leftover list because MatchSingleElement accepts
                // only a one-element list. The TRUE branch therefore succeeds only when exp.cdr is
                // nil.
                if((temp2 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) return MatchSingleElement(new Compound(Globals.TRUE, exp.cdr), (Frame)temp2, env, globals).interleave((Forzable)MatchSingleElement(new Compound(Globals.FALSE, exp), cframe, env, globals));
                else return MatchSingleElement(new Compound(Globals.FALSE, exp), cframe, env, globals);
            }
        }
        public Flowable MatchSingleAtom(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if(AMHelper.isType(TyperSymbols.TrLang, exp, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.Body, (Flowable)exp));
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return cframe;
        }
        /// <summary>
        /// Accepts exactly one element and binds IsBody to it.
        /// </summary>
        public Flowable MatchSingleElement(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if(((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                cframe = cframe.addBinding(new Binding(TyperSymbols.IsBody, (Flowable)exp.car));
                return cframe;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchWfeFunctor(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // wfeFunctorCheckExpression gives null unless exp is a form headed by the marker. On
            // success, the cdr of its result is the argument tail.
            if((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArgListMarker)))) return MatchWfeTail(((Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchWfeTail(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return BindWfeSegment(exp, exp, cframe, env, globals);
        }
        public Flowable BindWfeSegment(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Args covers the whole argument tail, from exp to nil. The value returned is the new
            // frame produced by the assignment.
            return cframe = cframe.addBinding(new Binding(TyperSymbols.Args, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }
        public Flowable MatchFunctorCheck(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Accepts only a DefaultPropMarker form with nothing after the head, so (marker)
            // matches and (marker x) does not.
            if((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DefaultPropMarker)))) return MatchNilTail(((Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchNilTail(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((exp == Compound.nil)) return cframe;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchWfeSexp(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)))) return MatchCachedTail(((Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchCachedTail(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // If SAtom is already bound in this frame, the tail must repeat that segment exactly;
            // otherwise a new segment is bound.
            if((null != cframe.getValue(TyperSymbols.SAtom))) return MatchBoundSegment(exp, cframe, env, globals);
            return MatchSegmentInterleave(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds SAtom to a segment that grows by one element per step. The frame is returned only
        /// where the rest of the list is empty. Any success inside the loop is interleaved with a
        /// promise that resumes from the same position.
        /// </summary>
        public Flowable MatchSegmentInterleave(Compound exp, Compound iseg, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            Frame frame1 = cframe;
            Flowable temp1 = (Flowable)null;
            SegmentAtom seg1 = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, (Flowable)seg1));
            while((exp != Compound.nil)) {
                temp1 = MatchEmptyCompound(exp, cframe, env, globals);
                if((temp1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) return temp1.interleave(new GenericPromise(this, 12, exp, iseg, frame1, env, globals));
                else exp = exp.cdr;
                ;
                seg1.setEnd(exp);
            }
            return MatchEmptyCompound(exp, cframe, env, globals);
        }
        /// <summary>
        /// Walks the bound segment from its start to its end, comparing each element with exp using
        /// equalp. After the walk, nothing may be left over. Example: a bound segment (a b) matches
        /// (a b), but not (a c), (a) or (a b c).
        /// </summary>
        public Flowable MatchBoundSegment(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            Compound end1 = (Compound)null;
            Compound start1 = (Compound)null;
            Sexp sexp1 = cframe.getBinding(TyperSymbols.SAtom).firstValue();
            if((sexp1 is SegmentAtom)) {
                SegmentAtom mseg = (SegmentAtom)sexp1;
                end1 = mseg.getEnd();
                start1 = mseg.getStart();
            }
            else { throw new Exception("Matcher evaluation error #3055: Invalid binding of segment"); }
            ;
            while((start1 != end1)) {
                if((exp != Compound.nil)) {
                    if(!(exp.car.equalp(start1.car))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                ;
                start1 = start1.cdr;
                exp = exp.cdr;
            }
            return MatchNilCompound(exp, cframe, env, globals);
        }
        public Flowable MatchNilCompound(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((exp == Compound.nil)) return cframe;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Flowable MatchEmptyCompound(Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((exp == Compound.nil)) return cframe;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Filters the frames built from exp, and interleaves them with a promise that can supply
        /// further results from exp and the original frame.
        /// </summary>
        public Flowable MatchPromiseSexp(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            Frame frame1 = cframe;
            Flowable temp1 = (Flowable)null;
            temp1 = FilterByPredicate(BindExpressionValue(exp, cframe, env, globals), env, globals);
            return temp1.interleave(new GenericPromise(this, 11, exp, frame1, env, globals));
        }
        /// <summary>
        /// Binds OrigFunc to exp and keeps the frame only if the check run by AdjoinAndCheck
        /// accepts it.
        /// </summary>
        public Flowable MatchAdjoinedResult(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return AdjoinAndCheck(BindSexpVariable(exp, cframe, env, globals), env, globals);
        }
        public Flowable MatchTransformed(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            return FilterMatches(BindExpression(exp, cframe, env, globals), env, globals);
        }
        /// <summary>
        /// Adjoins the candidate frame to env so the lookups in LookupAndApplyIf can see its
        /// bindings. An empty candidate short-circuits to the empty stream.
        /// </summary>
        public Flowable AdjoinAndCheck(Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            if((matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            Flowable globalframes1;
            globalframes1 = LookupAndApplyIf(env.adjoin((Frame)matchresult), globals);
            if((globalframes1 == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) globalframes1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else {
                // A single result keeps the original frame unless that result is Globals.FALSE.
                // Several results are each mapped, together with matchresult, through a
                // continuation.
                if(globalframes1.isSingletonStream())if((globalframes1 != Globals.FALSE)) globalframes1 = matchresult;
                    else globalframes1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else globalframes1 = globalframes1.flatmap(new GenericInternalFunction(this, 9, matchresult));
            }
            ;
            return globalframes1;
        }
        public Flowable LookupAndApplyIf(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            // Looks up IsEqual and applies it to an argument list built from the values of
            // OrigFunc and PropGetMarker. The outcome then goes through an ifinternalfunction.
            return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.OrigFunc).crossCons(env.lookupVariable(TyperSymbols.PropGetMarker).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(944, 943, this, env, globals));
        }
        /// <summary>
        /// OrigFunc must be bound here, because LookupAndApplyIf reads it from the adjoined frame.
        /// </summary>
        public Flowable BindSexpVariable(Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.OrigFunc, (Flowable)exp));
            return cframe;
        }
    }
}
