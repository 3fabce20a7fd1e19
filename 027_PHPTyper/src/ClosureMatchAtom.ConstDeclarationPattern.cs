/*
 * Matches a nested s-expression shape against a subject list and yields a stream of binding
 * frames, one for each way it fits; an empty stream means no match. The outer level looks for a
 * DimListMarker form. Its arguments split into a run of VbModifier-typed items (Modifiers) and a
 * tail that is searched for a ConstDeclMarker form. That form's arguments are a run of
 * RenamesToMarker forms (IsRenames) followed by a type, a name and a value. Segment variables are
 * SegmentAtom objects bound into the frame and then widened in place, and other split points are
 * deferred through GenericPromise and GenericInternalFunction continuations.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper 
{
    public partial class ClosureMatchAtom : ClosureAtom
	{
        /// <summary>
        /// Tries each place where the Prev segment can stop while the rest of the list still
        /// matches. The first split that yields results is returned interleaved with a promise
        /// holding the current position and the original frame, so later splits are explored
        /// lazily.
        /// </summary>
        public Flowable EvaluateSegmentInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
            Frame cframe0 = cframe;
			Flowable head = null;
			// The segment starts empty (start iseg, end exp). The frame holds this same object, so
			// setEnd in the loop widens Prev for every frame built from it.
			SegmentAtom lastbinding = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.Prev, lastbinding));
			for (; exp != Compound.nil; exp = exp.cdr, lastbinding.setEnd(exp))
				if ((head = FlatmapExpressionList(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 39, exp, iseg, cframe0, env, globals));
            // Reached with exp at nil, meaning Prev spans the whole list, so FlatmapExpressionList
            // yields the empty stream.
            return FlatmapExpressionList(exp, cframe, env, globals);
		}

        /// <summary>
        /// Matches the first element as a DimListMarker form and passes each resulting frame to a
        /// continuation over the remaining elements; an empty list fails.
        /// </summary>
        public Flowable FlatmapExpressionList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
                return ((Flowable)MatchHeadOfExpression(exp.car, cframe, env, globals)).flatmap(new GenericInternalFunction(this, 38, exp.cdr, env, globals));
            else
                return KStream.theEmptyStream;

		}
		
        public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) { return BindSegmentRest3(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds Rest to everything from exp to the end of the list and succeeds with that frame,
        /// checking nothing.
        /// </summary>
        public Flowable BindSegmentRest3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { cframe = cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, Compound.nil))); return cframe; }
        /// <summary>
        /// Accepts only a form headed by DimListMarker, then matches that form's argument list.
        /// </summary>
        public Flowable MatchHeadOfExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DimListMarker)) != null)
                return MatchTailExpressions(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
        
        public Flowable MatchTailExpressions(Compound exp, Frame cframe, Environment env, Globals globals) { return MatchTailWithSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds Modifiers to the leading run of arguments that pass CheckTypeOfElement. Each
        /// passing element is consumed and the segment widened, and the first failing element ends
        /// the run without retrying shorter runs. For arguments (m1 m2 x), where m1 and m2 are
        /// modifiers, the segment becomes (m1 m2) and matching resumes at (x). A multi-frame result
        /// is handed to a flatmap continuation instead.
        /// </summary>
        public Flowable MatchTailWithSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable head = null;
			Frame cframe0 = cframe;
			SegmentAtom lastbinding = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.Modifiers, lastbinding));
			// The loop has no increment of its own: exp advances inside the body only when an
			// element matches, and setEnd then records the new end.
			for (; exp != Compound.nil; lastbinding.setEnd(exp))
				if ((head = CheckTypeOfElement(exp.car, cframe0, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (head.isSingletonStream())
						cframe0 = (Frame) ((Forzable) head).getHead();
					else
						return head.flatmap(new GenericInternalFunction(this, 37, exp, iseg, env, globals));
				}
				else return MatchRemainingSegment(exp, cframe, env, globals);
			return MatchRemainingSegment(exp, cframe, env, globals);
		}

        /// <summary>
        /// Succeeds with the unchanged frame when the element is a VbModifier and fails otherwise.
        /// </summary>
        public Flowable CheckTypeOfElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
            if (AMHelper.isType(TyperSymbols.VbModifier, exp, env, globals) == false)
                return KStream.theEmptyStream;
            else
                return cframe;
		}
		
        public Flowable MatchRemainingSegment(Compound exp, Frame cframe, Environment env, Globals globals) { return MatchSegmentRemainder(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Runs the same split search as EvaluateSegmentInterleaved, but for PrevDim, with the
        /// ConstDeclMarker element as the thing that must match after the segment.
        /// </summary>
        public Flowable MatchSegmentRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame cframe0 = cframe;
			Flowable head = null;
			SegmentAtom lastbinding = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.PrevDim, lastbinding));
			for (; exp != Compound.nil; exp = exp.cdr, lastbinding.setEnd(exp))
				if ((head = MatchSequenceItems(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 36, exp, iseg, cframe0, env, globals));
            return MatchSequenceItems(exp, cframe, env, globals);
		}

        /// <summary>
        /// Matches the first element as a ConstDeclMarker form and flatmaps each frame into a
        /// continuation over the rest; an empty list fails.
        /// </summary>
        public Flowable MatchSequenceItems(Compound exp, Frame cframe, Environment env, Globals globals)
			 {
            if (exp != Compound.nil)
                return ((Flowable)MatchLeadingExpression(exp.car, cframe, env, globals)).flatmap(new GenericInternalFunction(this, 35, exp.cdr, env, globals));
            else
                return KStream.theEmptyStream;
			
		}
        
        public Flowable MatchSequenceTail2(Compound exp, Frame cframe, Environment env, Globals globals) { return BindSequenceTail(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds RestDim to the remainder of the list and succeeds.
        /// </summary>
        public Flowable BindSequenceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { cframe = cframe.addBinding(new Binding(TyperSymbols.RestDim, new SegmentAtom(exp, Compound.nil))); return cframe; }
        public Flowable MatchLeadingExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ConstDeclMarker)) != null)
                return MatchLeadingTail(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        

        public Flowable MatchLeadingTail(Compound exp, Frame cframe, Environment env, Globals globals) { return MatchLeadingSegment(exp, exp, cframe, env, globals); }
        /// <summary>
        /// Binds IsRenames to the leading run of RenamesToMarker forms, consuming them in the same
        /// greedy way as MatchTailWithSegment. The remainder must then match the three-element
        /// form.
        /// </summary>
        public Flowable MatchLeadingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Flowable head = null;
            Frame cframe0 = cframe;
            SegmentAtom lastbinding = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.IsRenames, lastbinding));
            for (; exp != Compound.nil; lastbinding.setEnd(exp))
                if ((head = MatchLeadingElement(exp.car, cframe0, env, globals)) != KStream.theEmptyStream)
              {
                    exp = exp.cdr;
                    if (head.isSingletonStream())
                        cframe0 = (Frame)((Forzable)head).getHead();
                    else
                        return head.flatmap(new GenericInternalFunction(this, 34, exp, iseg, env, globals));
                }
                else return MatchThreeElementForm(exp, cframe, env, globals);
            return MatchThreeElementForm(exp, cframe, env, globals);
        }

        public Flowable MatchLeadingElement(Sexp exp, Frame cframe, Environment env, Globals globals) { return MatchFunctorExpression(exp, cframe, env, globals); }

        /// <summary>
        /// Requires exactly three elements: a TType bound as OrigType, a TString equal to the first
        /// value of the frame's VAtom binding, and a TLang bound as Value. VAtom therefore has to
        /// be bound earlier in the frame, as MatchTwoElementPair does. Any failed check yields the
        /// empty stream.
        /// </summary>
        public Flowable MatchThreeElementForm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 3)
            {
                if (AMHelper.isType(TyperSymbols.TType, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(TyperSymbols.OrigType, exp.car));
                else
                    return KStream.theEmptyStream;
                // Each cdr step moves to the next of the three positions; the last one leaves exp
                // at nil.
                exp = exp.cdr;
                if (AMHelper.isType(TyperSymbols.TString, exp.car, env, globals)) {
				    if (cframe.getBinding(TyperSymbols.VAtom).firstValue().equalp(exp.car) == false)
					    return KStream.theEmptyStream;
			    }
                else
                    return KStream.theEmptyStream;
                exp = exp.cdr;
                if (AMHelper.isType(TyperSymbols.TLang, exp.car, env, globals))
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Value, exp.car));
                else
                    return KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;

        }

        public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null)
                return MatchFunctorArguments(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;

        }

        /// <summary>
        /// SAtom works as a segment variable shared across RenamesToMarker forms: the first
        /// occurrence binds it, and later ones must repeat the same elements.
        /// </summary>
        public Flowable MatchFunctorArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (cframe.getValue(TyperSymbols.SAtom) != null) return MatchSegmentBindingValues(exp, cframe, env, globals); else return MatchSegmentWithBinding(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// CheckEmptyTail succeeds only at nil, so of all the split points tried, only the one
        /// covering every argument survives. For arguments (a b), the splits ending at (a b) and at
        /// (b) fail, and SAtom ends up spanning (a b).
        /// </summary>
        public Flowable MatchSegmentWithBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame cframe0 = cframe;
			Flowable head = null;
			SegmentAtom lastbinding = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, lastbinding));
			for (; exp != Compound.nil; exp = exp.cdr, lastbinding.setEnd(exp))
				if ((head = CheckEmptyTail(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 33, exp, iseg, cframe0, env, globals));
            return CheckEmptyTail(exp, cframe, env, globals);
		}
        
        /// <summary>
        /// Walks the bound segment from start to end, comparing each element with equalp against
        /// the arguments. A shorter argument list or a mismatch fails, and leftover arguments fail
        /// in CheckEmptyCompound. With SAtom bound to (x y), the arguments (x y) match but (x y z)
        /// do not.
        /// </summary>
        public Flowable MatchSegmentBindingValues(Compound exp, Frame cframe, Environment env, Globals globals) {
			Compound iseg = null, fseg = null;
            Sexp value = cframe.getBinding(TyperSymbols.SAtom).firstValue();
			// A value under SAtom that is not a segment is thrown as an evaluation error.
			if (value is SegmentAtom)
			{
				SegmentAtom sbind = (SegmentAtom)value;
				fseg = sbind.getEnd();
				iseg = sbind.getStart();
			}
			else
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			for (; iseg != fseg ; iseg = iseg.cdr, exp = exp.cdr)
				if (exp != Compound.nil)
                {
                    if (exp.car.equalp(iseg.car) == false)
                        return KStream.theEmptyStream;
                }
				else return KStream.theEmptyStream;
            return CheckEmptyCompound(exp, cframe, env, globals);
		}
        /// <summary>
        /// Succeeds only when the arguments are used up.
        /// </summary>
        public Flowable CheckEmptyCompound(Compound exp, Frame cframe, Environment env, Globals globals) { if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream; }
        public Flowable CheckEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) { { if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream; } }

        /// <summary>
        /// Accepts only an EPair form with exactly two arguments, binding the first as VAtom and
        /// the second as TAtom; neither is type-checked.
        /// </summary>
        public Flowable MatchTwoElementForm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
                return MatchTwoElementPair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchTwoElementPair(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp.Length() == 2)
			{
                cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));
				exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
	}
}
