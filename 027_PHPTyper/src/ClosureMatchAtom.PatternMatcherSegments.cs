/*
 * Matches list segments for a pattern matcher whose results are streams of frames: the empty
 * stream means no match, and a frame is returned directly as a one-result stream. One chain takes
 * a leading run of elements that pass the VbType check as an IsType segment, requires the next
 * element to equal the value bound to VAtom, and binds the rest of the list as an ArraySize
 * segment. A second chain checks a functor form with WfeHelper, then either binds SAtom to a new
 * segment or compares the list against the segment SAtom already holds. When a step yields several
 * frames or a deferred alternative, matching resumes through call, which maps a numeric label and
 * a captured state array back to a method.
 */
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.helper;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper
{
    public partial class ClosureMatchAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        public partial class PatternMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc
        {
            /// <summary>
            /// Consumes elements greedily while each passes MatchTypedElement, then hands the first
            /// failing element to MatchHeadThenRest. Example: for (a b x c d) where a and b pass
            /// and x does not, the IsType segment starts at a and its end moves to (x c d); x must
            /// equal VAtom's value, and ArraySize gets (c d). There is no backtracking, so an
            /// element that passes the type test is never tried as the VAtom element.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence2 (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable next = null;
                // The element checks run against saved rather than against the frame carrying the
                // IsType binding; saved is replaced only when a check returns exactly one frame.
                Zenletia.Kablok.Runtime.evaluator.environments.Frame saved = cframe;
                // The segment starts at iseg, which stays at the first element across resumptions,
                // while its end is set to exp after each element is consumed.
                Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segAtom = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (iseg, exp);
                // If a check returns more than one frame, each frame restarts this method through
                // label 1 with the advanced exp and the original iseg, so every branch builds its
                // own segment over the same start.
                cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (TyperSymbols.IsType, segAtom)); for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; segAtom.setEnd(exp)) { if ((next = this.MatchTypedElement (exp.car, saved, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) { exp = exp.cdr; if (next.isSingletonStream ()) saved = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) next.getHead ();
                else return next.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 1, new object[] { exp, iseg, env, globals }));
                }
                else return this.MatchHeadThenRest (exp, cframe, env, globals);
                }
                // Reached only after every element passed the type check; exp is then nil, so
                // MatchHeadThenRest returns the empty stream.
                return this.MatchHeadThenRest (exp, cframe, env, globals);
            }
            
            /// <summary>
            /// Tests a single element against VbType using the environment and globals; on success
            /// the unchanged frame is the only result.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedElement (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType (TyperSymbols.VbType, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else return cframe;
            }
            
            /// <summary>
            /// Requires a non-empty list whose head is equalp to the first value bound to VAtom in
            /// cframe, then binds everything after that head. An empty list or a different head
            /// gives the empty stream.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadThenRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && cframe.getBinding (TyperSymbols.VAtom).firstValue ().equalp (exp.car)) exp = exp.cdr; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; return this.BindRemainderSegment (exp, exp, cframe, env, globals);
            }
            
            /// <summary>
            /// Always succeeds: ArraySize is bound to a segment from exp to the list end, and the
            /// frame with that binding is the result. An empty exp gives a segment from nil to nil.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (TyperSymbols.ArraySize, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
            
            /// <summary>
            /// Accepts an expression only when the WfeHelper check for NewVarMarker returns a
            /// compound whose cdr is empty, so nothing may follow the head.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorCall (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.NewVarMarker)) != null) return this.MatchEndOfList (((Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// Succeeds with the unchanged frame only on the empty list.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfList (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// When the WfeHelper check for RenamesToMarker returns a compound, the items after its
            /// head are matched as a segment.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWfeExpression (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.RenamesToMarker)) != null) return this.MatchSegmentOrBind (((Compound)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// A non-null SAtom value means an earlier step already bound the segment, so the list
            /// must repeat it; otherwise a fresh segment is bound over the whole list.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentOrBind (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (cframe.getValue (TyperSymbols.SAtom) != null) return this.MatchBoundSegment (exp, cframe, env, globals); return this.MatchSegmentInterleaved (exp, exp, cframe, env, globals);
            }
            
            /// <summary>
            /// Grows a segment from iseg one element at a time and binds it to SAtom in cframe.
            /// After each element it tests whether the remainder matches; a match would be returned
            /// interleaved with a promise (label 0) that retries from saved with one more element.
            /// The remainder test succeeds only on the empty list, so this runs to the end and
            /// returns the frame with the segment spanning the entire list.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentInterleaved (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // saved keeps the frame before the SAtom binding so each retry adds its own
                // binding; the segment's end is moved with setEnd after the binding holds it.
                Zenletia.Kablok.Runtime.evaluator.environments.Frame saved = cframe; Zenletia.Kablok.Runtime.evaluator.streams.Flowable next = null; Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segAtom = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom (iseg, exp); cframe = cframe.addBinding (new Zenletia.Kablok.Runtime.evaluator.environments.Binding (TyperSymbols.SAtom, segAtom)); for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segAtom.setEnd (exp)) { if ((next = this.MatchEmptyRemainder (exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return next.interleave (new Zenletia.Kablok.Runtime.utils.GenericPromise (this, 0, new object[] { exp, iseg, saved, env, globals })); } return this.MatchEmptyRemainder (exp, cframe, env, globals);
            }
            
            /// <summary>
            /// Compares the list element by element with the bound segment, walking from its start
            /// cell until the end cell, then requires the list to be finished. Example: a bound
            /// segment (p q) matches (p q) but not (p) or (p q r). A SAtom value that is not a
            /// SegmentAtom throws.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBoundSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                // Running out of list before the segment's end, or any element that is not equalp,
                // yields the empty stream.
                Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound we = null; Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound newwe = null; Zenletia.Kablok.Runtime.parser.sexpressions.Sexp se = cframe.getBinding (TyperSymbols.SAtom).firstValue (); if (se is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) { Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)se; we = sa.getEnd (); newwe = sa.getStart (); } else throw new System.Exception ("Matcher evaluation error #3055: Invalid binding of segment"); for (; newwe != we; newwe = newwe.cdr, exp = exp.cdr) if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { if (!exp.car.equalp (newwe.car)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; return this.MatchEmptyTail (exp, cframe, env, globals);
            }
            
            /// <summary>
            /// Succeeds with the unchanged frame only when the bound segment used up the whole
            /// list.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// Used as the remainder test in MatchSegmentInterleaved; it succeeds with the
            /// unchanged frame only on the empty list.
            /// </summary>
            public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyRemainder (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            {
                if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// Resumes a deferred step by label. Labels 0, 4 and 10 take the frame from state and
            /// advance the list in state[0] by one element; labels 1, 2, 3, 5, 6, 8, 9 and 11 take
            /// the frame from arg, the result produced by the stream that was mapped; label 7 takes
            /// everything from state.
            /// </summary>
            public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
                switch (label) {
                    // Resumption of MatchSegmentInterleaved: state holds the list cell just tried,
                    // the segment start and the frame before the SAtom binding, and this call
                    // moves on to the next element.
                    case 0: returnValue = this.MatchSegmentInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                        break;
                    // Continuation from MatchSegmentSequence2's flatmap: state holds the advanced
                    // list and the segment start, and arg is one of the frames that element check
                    // produced.
                    case 1: returnValue = this.MatchSegmentSequence2((Compound)state[0], (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        break;
                    case 2: returnValue = this.MatchRepeatedElements((Compound)state[0], (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        break;
                    case 3: returnValue = this.MatchSequenceElements((Compound)state[0], (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        break;
                    case 4: returnValue = this.MatchSegmentFresh(((Compound)state[0]).cdr, (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                        break;
                    // Builds a new list whose head is Globals.TRUE followed by the tail of
                    // state[0] before matching it.
                    case 5: returnValue = this.BindRemainingList(new Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, ((Compound)state[0]).cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                        break;
                    case 6: returnValue = this.MatchSegmentSequence((Compound)state[0], (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        break;
                    case 7: returnValue = this.MatchTopLevel((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        break;
                    case 8: returnValue = this.BindExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                        break;
                    case 9: returnValue = this.BindSegment((Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                        break;
                    case 10: returnValue = this.MatchElementsFrom(((Compound)state[0]).cdr, (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                        break;
                    case 11: returnValue = this.MatchListFrom((Compound)state[0], (Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                        break;
                }
                // A label other than 0 to 11 leaves the result null.
                return returnValue;
            }
            
            /// <summary>
            /// Entry point for the matcher; all matching begins in MatchExpression with the given
            /// expression, frame, environment and globals.
            /// </summary>
            public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => this.MatchExpression (exp, cframe, env, globals);
        }
    }
}
