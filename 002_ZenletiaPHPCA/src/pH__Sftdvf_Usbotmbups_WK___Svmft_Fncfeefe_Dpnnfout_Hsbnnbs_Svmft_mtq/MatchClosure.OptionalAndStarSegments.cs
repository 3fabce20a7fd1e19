/*
 * Matches list-shaped patterns against expressions by searching over ways to split a list and
 * passing binding frames through lazy result streams. A segment search binds m38282 to a
 * SegmentAtom that runs from the list head to a growing end. It returns at the first split where
 * exactly one element remains and a functor check on that element succeeds, and it interleaves a
 * promise so later splits can add results. Successful functor checks store their remaining list
 * under z138319 or z137965 as a segment ending at nil. MatchSegmentPrefix and MatchCapturedTail
 * read those bindings back, so those bindings must already be in the frame; an empty stream means
 * no match throughout.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq{
    public partial class MatchClosure : ClosureAtom {
    /// <summary>
    /// Only forwards to the prefix check; the frame must already hold a segment under z138319.
    /// </summary>
    public Flowable MatchSegmentEntry(Compound exp, Frame cframe, Environment env, Globals globals) {
        return this.MatchSegmentPrefix(exp, cframe, env, globals);}

    public Flowable MatchSegmentPrefix(Compound exp, Frame cframe, Environment env, Globals globals) {
        Compound none = null;
        Compound start = null;
        // A segment whose start equals its end stands for zero elements, so the loop below is
        // skipped and only the end-of-list check applies.
        Sexp obj1 = cframe.getBinding(Symbols.z138319).firstValue();
        if (obj1 is SegmentAtom) {
            SegmentAtom sa = (SegmentAtom) obj1;
            none = sa.getEnd();
            start = sa.getStart();
        }
        else {
            // Any other value under z138319 aborts the match with an exception rather than an
            // empty stream.
            throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
        }
        // Walks the stored segment and the expression in step. Example: stored (x y) ending at nil
        // against exp (x y z) passes both comparisons and leaves exp at (z); against (x), exp runs
        // out first and the match fails.
        while (start != none) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(start.car))
                    return KStream.theEmptyStream;
            }
            else
                return KStream.theEmptyStream;
            start = start.cdr;
            exp = exp.cdr;
        }
        // The expression must end exactly where the stored segment does; a leftover such as (z)
        // above means no match.
        return FinishSegmentMatch(exp, cframe, env, globals);
    }
    /// <summary>
    /// Returning the frame itself is the success result, with its bindings unchanged.
    /// </summary>
    public Flowable FinishSegmentMatch(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp == Compound.nil) {
            return cframe;
        }
        else
            return KStream.theEmptyStream;
    }

    /// <summary>
    /// Only a SegmentAtom subject is searched; its segment value is both the list to scan and the
    /// fixed start of every candidate prefix.
    /// </summary>
    public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if (exp is SegmentAtom) {
            return MatchSegmentTail2(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
        }
        else
            return KStream.theEmptyStream;
    }
    public Flowable MatchSegmentTail2(Compound exp, Frame cframe, Environment env, Globals globals) {
        return MatchSegmentRepeat(exp, exp, cframe, env, globals);

    }

    /// <summary>
    /// Tries prefixes of iseg in order of increasing length and requires the rest to be exactly one
    /// element. Example: for (a b c) the prefix grows from empty to (a) to (a b), where exp is (c)
    /// and the element check runs on c.
    /// </summary>
    public Flowable MatchSegmentRepeat(Compound exp, Compound iseg, Frame cframe1, Environment env, Globals globals) {
         // The promise below receives this frame from before the m38282 binding, not cframe1.
         Frame lastframe=cframe1;
        // Start and end both begin at the list head, so the first candidate prefix is empty.
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe1 = cframe1.addBinding(new Binding(Symbols.m38282, segment));
        while (exp != Compound.nil) {
            Flowable tmpfg=MatchSingleElement(exp, cframe1, env, globals);
            if (tmpfg != KStream.theEmptyStream) {
                // The promise, tagged 4, captures the current split position and the original
                // frame so more results can be merged with those already found.
                return tmpfg.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[] { exp, iseg, lastframe, env, globals }));
            }
            exp = exp.cdr;
            // Widens the segment object that was passed into the binding by one element, instead
            // of building a new binding for each prefix.
            segment.setEnd(exp);
        }
        // By here exp is nil, so the single-element check cannot succeed and this yields the empty
        // stream.
        return MatchSingleElement(exp, cframe1, env, globals);

    }

    /// <summary>
    /// Accepts only a list of exactly one element; nil or a longer list fails.
    /// </summary>
    public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return MatchFunctorElement(exp.car, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    public Flowable MatchFunctorElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // A null result from the check against m38290 means no match; otherwise the list after its
        // first element is bound.
        exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38290);
        if (exp != null) return MatchElementsRest(((Compound) exp).cdr, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }

    public Flowable MatchElementsRest(Compound exp, Frame cframe, Environment env, Globals globals) {
        return BindSegmentValue(exp, exp, cframe, env, globals);
    }
    public Flowable BindSegmentValue(Compound exp1, Compound iseg, Frame cframe, Environment env, Globals globals) {
        // Stores the whole list under z138319 as a segment ending at nil, which is the shape
        // MatchSegmentPrefix reads back.
        return cframe.addBinding(new Binding(Symbols.z138319, new SegmentAtom(exp1, Compound.nil)));
    }
    public Flowable MatchFunctorSequence(Sexp exp, Frame cframe, Environment env, Globals globals) {
        exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138263);
        if (exp != null) return MatchSequenceRest(((Compound) exp).cdr, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    /// <summary>
    /// Matches the first element as a segment, then applies continuation 3 to each frame that
    /// produces, together with the rest of the list. An empty list fails outright.
    /// </summary>
    public Flowable MatchSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals) {
        Flowable tmfw;
        if (exp != Compound.nil) {
            tmfw = MatchHeadSegment(exp.car, cframe, env, globals);
            return tmfw.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
        }
        else
            return KStream.theEmptyStream;

    }

    /// <summary>
    /// Uses the same one-element rule as the other single checks and feeds the lone element to the
    /// tail functor check against m38298.
    /// </summary>
    public Flowable MatchSingleSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return MatchFunctorTail(exp.car, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    public Flowable MatchFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
        exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38298);
        if (exp != null) return MatchTailRest(((Compound) exp).cdr, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }

    public Flowable MatchTailRest(Compound exp, Frame cframe, Environment env, Globals globals) {
        return MatchCapturedTail(exp, cframe, env, globals);
    }
    /// <summary>
    /// Runs the same comparison as MatchSegmentPrefix, but against the segment that
    /// BindOptionalValue or BindBranchValue stored under z137965.
    /// </summary>
    public Flowable MatchCapturedTail(Compound exp, Frame cframe, Environment env, Globals globals) {
        Compound none = null;
        Compound start = null;
        Sexp obj1 = cframe.getBinding(Symbols.z137965).firstValue();
        if (obj1 is SegmentAtom) {
            SegmentAtom sa = (SegmentAtom) obj1;
            none = sa.getEnd();
            start = sa.getStart();
        }
        else {
            // A non-segment value under z137965 aborts with the same exception as the prefix
            // check.
            throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
        }
        while (start != none) {
            if (exp != Compound.nil) {
                if (!exp.car.equalp(start.car))
                    return KStream.theEmptyStream;
            }
            else
                return KStream.theEmptyStream;
            start = start.cdr;
            exp = exp.cdr;
        }
        return FinishTailMatch(exp, cframe, env, globals);
    }
    public Flowable FinishTailMatch(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp == Compound.nil) {
            return cframe;
        }
        else
            return KStream.theEmptyStream;
    }

    public Flowable MatchHeadSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if (exp is SegmentAtom) {
            return MatchSegmentSequence(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
        }
        else
            return KStream.theEmptyStream;
    }
    public Flowable MatchSegmentSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
        return MatchSegmentOptional(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Runs the same prefix search as MatchSegmentRepeat, but the lone trailing element goes to the
    /// optional functor check and the promise is tagged 2.
    /// </summary>
    public Flowable MatchSegmentOptional(Compound exp, Compound iseg, Frame cframe1, Environment env, Globals globals) {
         Frame lastframe=cframe1;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe1 = cframe1.addBinding(new Binding(Symbols.m38282, segment));
        while (exp != Compound.nil) {
            Flowable tmpfg=MatchSingleOptional(exp, cframe1, env, globals);
            if (tmpfg != KStream.theEmptyStream) {
                return tmpfg.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[] { exp, iseg, lastframe, env, globals }));
            }
            exp = exp.cdr;
            segment.setEnd(exp);
        }
        // Reached only when no split matched; exp is nil here, so this returns the empty stream.
        return MatchSingleOptional(exp, cframe1, env, globals);

    }

    public Flowable MatchSingleOptional(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return MatchFunctorOptional(exp.car, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    public Flowable MatchFunctorOptional(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // Uses the same m38298 head check as MatchFunctorTail, but here the rest is bound instead
        // of compared.
        exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38298);
        if (exp != null) return MatchOptionalRest(((Compound) exp).cdr, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }

    public Flowable MatchOptionalRest(Compound exp, Frame cframe, Environment env, Globals globals) {
        return BindOptionalValue(exp, exp, cframe, env, globals);
    }
    public Flowable BindOptionalValue(Compound exp1, Compound iseg, Frame cframe, Environment env, Globals globals) {
        // Records the list after the head under z137965, which MatchCapturedTail later compares
        // against.
        return cframe.addBinding(new Binding(Symbols.z137965, new SegmentAtom(exp1, Compound.nil)));
    }
    /// <summary>
    /// Uses the same z138263 head check as MatchFunctorSequence, but the rest goes through the star
    /// segment search and continuation 1.
    /// </summary>
    public Flowable MatchFunctorAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
        exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138263);
        if (exp != null) return MatchAlternativeRest(((Compound) exp).cdr, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    public Flowable MatchAlternativeRest(Compound exp, Frame cframe, Environment env, Globals globals) {
        Flowable tmfw;
        if (exp != Compound.nil) {
            tmfw = MatchHeadExpression(exp.car, cframe, env, globals);
            // Each frame from the head match is handed, with the remaining elements, to
            // continuation 1.
            return tmfw.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
        }
        else
            return KStream.theEmptyStream;
    }

    public Flowable MatchSingleAlternative(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return MatchFunctorBranch(exp.car, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    public Flowable MatchFunctorBranch(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // Checks against m38272; on success the rest is bound under z137965 exactly as on the
        // optional path, so MatchCapturedTail can read either one.
        exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38272);
        if (exp != null) return MatchBranchRest(((Compound) exp).cdr, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
    public Flowable MatchBranchRest(Compound exp, Frame cframe, Environment env, Globals globals) {
        return BindBranchValue(exp, exp, cframe, env, globals);
    }
    public Flowable BindBranchValue(Compound exp1, Compound iseg, Frame cframe, Environment env, Globals globals) {
        return cframe.addBinding(new Binding(Symbols.z137965, new SegmentAtom(exp1, Compound.nil)));
    }

    public Flowable MatchHeadExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if (exp is SegmentAtom) {
            return MatchHeadSegmentValue(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
        }
        else
            return KStream.theEmptyStream;
    }
    public Flowable MatchHeadSegmentValue(Compound exp, Frame cframe, Environment env, Globals globals) {
        return MatchSegmentStar(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Runs the same prefix search again; here the trailing element goes to z138271 and the promise
    /// is tagged 0.
    /// </summary>
    public Flowable MatchSegmentStar(Compound exp, Compound iseg, Frame cframe1, Environment env, Globals globals) {
         Frame lastframe=cframe1;
        SegmentAtom segment = new SegmentAtom(iseg, exp);
        cframe1 = cframe1.addBinding(new Binding(Symbols.m38282, segment));
        while (exp != Compound.nil) {
            Flowable tmpfg=MatchSingleStar(exp, cframe1, env, globals);
            if (tmpfg != KStream.theEmptyStream) {
                return tmpfg.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { exp, iseg, lastframe, env, globals }));
            }
            exp = exp.cdr;
            segment.setEnd(exp);
        }
        return MatchSingleStar(exp, cframe1, env, globals);

    }

    /// <summary>
    /// Passes the lone remaining element to z138271; any other shape yields no match.
    /// </summary>
    public Flowable MatchSingleStar(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return z138271(exp.car, cframe, env, globals);
        else
            return KStream.theEmptyStream;

    }
}
}
