/*
 * Matches lists against patterns by splitting each list into a prefix segment and a remainder, and
 * returns a stream of binding frames in which the empty stream means no match. Apply compares a
 * list, element by element, with a segment already bound under Symbols.z137965, and yields the
 * frame when the two agree to the end. Each split search binds a growing prefix and tries the
 * remainder at every split point. On its first success it interleaves that result with a promise
 * carrying the split state. The functor chains check a head symbol with WfeHelper and bind the
 * functor's argument list as a segment, some of them under z137965, the symbol Apply reads.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq
{
    public partial class MatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Entry point for the closure: it delegates entirely to MatchSegmentPrefix2, so the result
        /// is the frame on an exact match and the empty stream otherwise.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return MatchSegmentPrefix2(exp,cframe,env,globals);

        }

        /// <summary>
        /// Requires cframe to already hold a SegmentAtom under Symbols.z137965, and only its first
        /// value is examined. Any other value raises error #3055 instead of yielding the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentPrefix2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound segEnd = null,segStart = null;

            {   Sexp element = cframe.getBinding(Symbols.z137965).firstValue();

                if (element is SegmentAtom)
                {   
                    SegmentAtom segment = (SegmentAtom) element;
                    
                    // A segment is a slice of a list: start is its first cell and end is the cell
                    // just past its last element, since the loop below stops on reaching end
                    // without comparing it. Equal start and end therefore mean an empty segment,
                    // which matches only an empty exp.
                    segEnd = segment.getEnd();
                    segStart = segment.getStart();
                }
                else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
            }

            //Comprueba si los segmentos coinciden exactamente
            while (segStart != segEnd)
            {   if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                {   if (!exp.car.equalp(segStart.car) ) return KStream.theEmptyStream;}
                else return KStream.theEmptyStream;

                // Both lists advance one cell per step. The walk relies on segEnd being reachable
                // from segStart through cdr, and on each cdr being a Compound so the casts
                // succeed.
                segStart = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) segStart.cdr;
                exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp.cdr;
            }

            // Once every segment element is consumed, exp must be exhausted too. With the bound
            // elements (x y), the input (x y) reaches nil and succeeds, (x y z) leaves (z) and
            // fails, and (x) runs out inside the loop at the second step.
            return MatchEnd(exp,cframe,env,globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The frame itself is the result, since Frame is usable as a Flowable, so a success
            // adds nothing beyond the bindings the frame already carried.
            if (exp == Compound.nil) return cframe; //retorna el frame generado
            
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Only a SegmentAtom can be searched: its segmentValue list goes to the prefix search, and
        /// any other expression fails with the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if( (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)  ) return MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp).segmentValue(),cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The list is passed as both the current position and the segment start, so the search
            // begins with an empty prefix.
            return MatchSegmentRepeats(exp,exp,cframe,env,globals);

        }

        /// <summary>
        /// Searches the split points in order, binding Symbols.m38282 to the prefix from iseg up to
        /// the current position, and requires the remainder to be exactly one element that
        /// MatchSingleItem accepts. For (a b c) the prefix grows from () to (a) to (a b). Only at
        /// (c) is the remainder a single item, so the prefix bound on success is (a b).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRepeats(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            // oldframe is the frame without the prefix binding, and it, not the extended cframe,
            // is what the promise receives.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldframe = cframe;
            Flowable result = null;

            // The segment runs from iseg to the current position exp, so it is empty when both are
            // the same list, as MatchSegmentTail passes them.
            SegmentAtom asegment = new SegmentAtom(iseg,exp);

            //creamos un nuevo frame con el binding para el segmento de entrada
            cframe =cframe.addBinding(new Binding(Symbols.m38282, asegment));

            // The frame is extended once, before the loop. On the first split whose remainder
            // matches, the method returns at once, interleaving that result with a promise tagged
            // 18 that holds the current position, the start and oldframe. This method computes no
            // further splits itself.
            while (exp != Compound.nil)
            {
                //esto solo se evalua cada vez.
                if( (result = MatchSingleItem(exp,cframe,env,globals)) != KStream.theEmptyStream )
                return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,18,exp,iseg,oldframe,env,globals));

                // setEnd runs before exp advances, so the segment end always equals the new
                // position. After failing at (a b c), the prefix becomes (a) and exp becomes (b
                // c).
                asegment.setEnd((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr);
                exp = (Compound)exp.cdr;
            }

            // Reached only when no split succeeded. exp is nil here, and MatchSingleItem needs a
            // non-nil one-element list, so this yields the empty stream.
            return MatchSingleItem(exp,cframe,env,globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Accepts only a list of exactly one element, then tests that element as a functor;
            // nil and lists of two or more fail.
            if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchFunctorHead(exp.car,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // wfeFunctorCheckExpression returns null when the check against Symbols.m38298 fails.
            // Otherwise its result is cast to Compound, and its cdr, the arguments after the head,
            // is matched.
            if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m38298)) != null)  return MatchFunctorArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The argument list is passed as both position and start, the same convention the
            // split searches use.
            return BindSegmentVariable(exp,exp,cframe,env,globals);
        }

        /// <summary>
        /// Cannot fail: it returns the extended frame with Symbols.z137965 bound to a segment
        /// covering the whole argument list, from exp to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            return
            
            cframe = cframe.addBinding(new Binding( Symbols.z137965, new SegmentAtom(exp,Compound.nil)));
        }

        /// <summary>
        /// Checks the head against Symbols.z138263 and matches the functor's arguments as a
        /// sequence; a failed check returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainderFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
             if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z138263)) != null) return MatchPatternSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // An empty argument list fails. Otherwise the first argument goes through
            // MatchSegmentBinding, and flatmap passes each frame it yields, together with the
            // remaining arguments, to internal function 17, concatenating the streams that
            // produces.
            if (exp != Compound.nil)
                return MatchSegmentBinding(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,17,exp.cdr,env,globals));
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same one-element rule as MatchSingleItem, but the single element is checked against
        /// Symbols.m38272 instead of m38298.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchFunctorSingle(exp.car,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorSingle(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // A failed m38272 head check yields the empty stream; on success only the arguments
            // after the head move on.
            if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m38272)) != null) return MatchFunctorTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindSegmentOnly(exp,exp,cframe,env,globals);
        }

        /// <summary>
        /// Like BindSegmentVariable, it cannot fail: it binds Symbols.z137965 to the entire
        /// argument list and returns the extended frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentOnly(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            return
            
            cframe = cframe.addBinding(new Binding( Symbols.z137965, new SegmentAtom(exp,Compound.nil)));
        }

        /// <summary>
        /// Only a SegmentAtom is searched, through its segmentValue list; any other expression
        /// gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if( (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)  ) return MatchSegmentItems(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp).segmentValue(),cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Position and start are the same list, so the first prefix tried is empty.
            return MatchSegmentAlternatives(exp,exp,cframe,env,globals);

        }

        /// <summary>
        /// The same split search as MatchSegmentRepeats, again binding Symbols.m38282 to the
        /// growing prefix. Here the one-element remainder must pass MatchLastItem, and the promise
        /// is tagged 16.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldframe = cframe;
            Flowable result = null;

            // Begins as an empty segment when iseg and exp are the same list.
            SegmentAtom asegment = new SegmentAtom(iseg,exp);

            //creamos un nuevo frame con el binding para el segmento de entrada
            cframe =cframe.addBinding(new Binding(Symbols.m38282, asegment));

            // Returns on the first split whose single remaining item passes MatchLastItem, leaving
            // any later alternatives to the promise built from oldframe.
            while (exp != Compound.nil)
            {
                //esto solo se evalua cada vez.
                if( (result = MatchLastItem(exp,cframe,env,globals)) != KStream.theEmptyStream )
                return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,16,exp,iseg,oldframe,env,globals));

                // The prefix grows by one element per failed split, and the end moves before exp
                // does, so the two stay equal.
                asegment.setEnd((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr);
                exp = (Compound)exp.cdr;
            }

            // exp is nil once the loop ends, which MatchLastItem rejects, so this returns the
            // empty stream.
            return MatchLastItem(exp,cframe,env,globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLastItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // One element only, checked as a Symbols.m38272 functor, the same head
            // MatchFunctorSingle uses, but success continues into BindSegmentWithTail.
            if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchLastFunctor(exp.car,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLastFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m38272)) != null)  return MatchFunctorContinuation(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorContinuation(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindSegmentWithTail(exp,exp,cframe,env,globals);
        }

        /// <summary>
        /// Binds Symbols.z138269 rather than z137965 to the whole argument list, so this chain's
        /// result is stored under a different symbol from the one Apply reads. It never fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentWithTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            return
            
            cframe = cframe.addBinding(new Binding( Symbols.z138269, new SegmentAtom(exp,Compound.nil)));
        }

        /// <summary>
        /// Starts from the empty PairFrame.nil, so every binding in a result comes from this
        /// search. exp serves as both start and position, giving an empty first prefix.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFromStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

            return MatchAllFrom(exp,exp,aframe,env,globals);

        }

        /// <summary>
        /// Binds Symbols.m38264 to the prefix. Unlike the single-item searches, it tries
        /// MatchAlternativeItems at every position, which accepts any non-empty remainder whose
        /// first element is a z138339 functor. For (p q), the position (p q) with prefix () is
        /// tried first, then (q) with prefix (p).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAllFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldframe = cframe;
            Flowable result = null;
            // The prefix segment starts at iseg and ends at the current position, empty on the
            // first pass.
            SegmentAtom asegment = new SegmentAtom(iseg,exp);

            //creamos un nuevo frame con el binding para el segmento de entrada
            cframe =cframe.addBinding(new Binding(Symbols.m38264, asegment));

            // On the first success it returns that stream interleaved with a promise tagged 14,
            // built from the current position, the start and the frame before the m38264 binding.
            while (exp != Compound.nil)
            {
                //esto solo se evalua cada vez.
                if( (result = MatchAlternativeItems(exp,cframe,env,globals)) != KStream.theEmptyStream )
                return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,14,exp,iseg,oldframe,env,globals));

                // A failed split moves both the segment end and exp one cell on, so the end keeps
                // matching the position.
                asegment.setEnd((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr);
                exp = (Compound)exp.cdr;
            }

            // With exp at nil, MatchAlternativeItems takes its empty-list branch, so this returns
            // the empty stream.
            return MatchAlternativeItems(exp,cframe,env,globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the first element of the remainder is checked as a functor. For each frame that
            // check produces, flatmap hands the rest of the list to internal function 13. An empty
            // remainder fails.
            if (exp != Compound.nil)
                return MatchAlternativeFunctor(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,13,exp.cdr,env,globals));
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return BindAlternativeSegment(exp,exp,cframe,env,globals);
        }

        /// <summary>
        /// Cannot fail: it binds Symbols.m38346 to a segment over the whole list and returns that
        /// frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternativeSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            return
            
            cframe = cframe.addBinding(new Binding( Symbols.m38346, new SegmentAtom(exp,Compound.nil)));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
             // Checks the head against Symbols.z138339 and sends the arguments into the group
             // split search; a failed check yields the empty stream.
             if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z138339)) != null) return MatchAlternativeArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
            else return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return MatchGroupRepeats(exp,exp,cframe,env,globals);
        }

        /// <summary>
        /// A third form of the split search: it binds Symbols.z137707 to the prefix, tries
        /// MatchGroupItem at each position and tags the promise 12. Unlike the other searches, its
        /// final call after the loop can still succeed, because MatchOptionalChoice handles an
        /// empty list instead of rejecting it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupRepeats(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {   // generador de estados posibles
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldframe = cframe;
            Flowable result = null;

            // The prefix segment starts empty when iseg and exp are the same list.
            SegmentAtom asegment = new SegmentAtom(iseg,exp);

            //creamos un nuevo frame con el binding para el segmento de entrada
            cframe =cframe.addBinding(new Binding(Symbols.z137707, asegment));

            // Any split can succeed, including the first one with an empty prefix, since
            // MatchGroupItem puts no length rule on the remainder.
            while (exp != Compound.nil)
            {
                //esto solo se evalua cada vez.
                if( (result = MatchGroupItem(exp,cframe,env,globals)) != KStream.theEmptyStream )
                return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,12,exp,iseg,oldframe,env,globals));

                // The end advances before exp, keeping the bound prefix in step with the position.
                asegment.setEnd((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp.cdr);
                exp = (Compound)exp.cdr;
            }

            // exp is nil here, so MatchOptionalChoice takes its empty-list branch, and the split
            // whose prefix is the whole list is still tried.
            return MatchGroupItem(exp,cframe,env,globals);
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGroupItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Delegates with no check of its own, so an empty remainder reaches
            // MatchOptionalChoice.
            return MatchOptionalChoice(exp,cframe,env,globals);

        }

        /// <summary>
        /// Builds a pair whose car is Globals.TRUE or Globals.FALSE and hands it to
        /// BindPairedArguments. FALSE goes with the unchanged list and the original frame; TRUE
        /// goes with the rest of the list and the frame that BindArgument produced.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalChoice(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // An empty list can only take the FALSE path, paired with nil and the original frame.
            if (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil == exp) return BindPairedArguments(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp),cframe,env,globals);
            else
            {   Flowable result = BindArgument(exp.car,cframe,env,globals); // obtenemos todos los binding frames posibles a partir del primer elemento de la lista
                // When BindArgument succeeds, the TRUE path comes first, and the FALSE path on the
                // whole list is interleaved after it, so both choices for the first item are
                // produced. The result is cast to Frame and the FALSE branch to Forzable, so they
                // must be a single Frame and a Forzable here, or the casts throw
                // InvalidCastException.
                if (result != KStream.theEmptyStream)
                    return BindPairedArguments(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, exp.cdr), (Zenletia.Kablok.Runtime.evaluator.environments.Frame)result , env,globals).interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)BindPairedArguments(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp),cframe,env,globals));
                else return BindPairedArguments(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE, exp), cframe,env,globals);
            }
        }
    }
}
