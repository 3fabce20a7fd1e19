/*
 * Implements four list rewrite rules in one closure, and closureid picks which one apply runs.
 * Three of the rules match the elements of a segment by trying every split point. Each split step
 * binds a SegmentAtom for the skipped prefix into a Frame and returns the matches at the first
 * split that succeeds, interleaved with a GenericPromise that resumes at the next split. Element
 * matches are chained with flatmap through GenericInternalFunction continuations, which come back
 * into call by integer label. A matching frame is adjoined to the environment, and a template
 * method rebuilds a list from the bound variables with crossAppend and crossCons. When exp is the
 * symbol z122599, every match is rebuilt; otherwise only the head frame is used.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq
{
    /// <summary>
    /// Each instance runs one of four rule bodies chosen by closureid. The match helpers below
    /// build Frames of bindings, and the call and ifmethod overrides resume that work from stored
    /// continuations.
    /// </summary>
    [System.Serializable()]
    public class MatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Dispatches the two labels that ApplyCollectedResults hands to ifinternalfunction; any
        /// other label yields null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Rewrites the current value of z122577 with RewriteWithTemplates and stores the
                // outcome back into z122577; the setVariable result is what the flatmapped stream
                // receives. The argument is evaluated before setVariable runs, so the rewrite
                // reads the old value.
                case 2187:
                    result = env.setVariable(Symbols.z122577, RewriteWithTemplates(env, globals));
                    break;
                // The other branch contributes the empty compound instead of rewriting anything.
                case 2188:
                    result = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Entry point for closureid 3. It accepts only an argument list of exactly one element and
        /// starts matching from an empty PairFrame. An empty list, or two or more arguments, gives
        /// theEmptyStream, which apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchOneArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                 Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // A fresh frame, so each application starts with no bindings from earlier calls.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return MatchArgumentSegment(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The single argument must be a SegmentAtom, and its segmentValue list is what the split
        /// search walks. Any other kind of expression fails with the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchArgumentSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((object)exp) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
                return MatchSegmentList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the list as both the current position and the segment start, so the first prefix
        /// tried is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals) { return MatchSegmentListFrom(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds m22840 to the prefix iseg..exp and, at each split moving right one element, tries
        /// MatchHeadTerm on what follows. Example on (a b a c): the first split has an empty
        /// prefix, MatchHeadTerm binds z122881 to a, and the nested search finds the second a. This
        /// gives m22840 = (), m22842 = (b) and z122843 = (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentListFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The frame from before this prefix binding. The resuming promise starts from it, so a
            // later split does not stack a second m22840 binding on top of this one.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            // The segment runs from iseg up to exp and starts empty. The loop calls setEnd after
            // each failed split, widening it by one element.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.m22840,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment))
            );
            // On the first split that matches, its matches are interleaved with a GenericPromise
            // labelled 8, which call turns into a new search starting one element further on with
            // a fresh SegmentAtom. Returning here also stops the loop from moving this segment's
            // end any further.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                if ((matched = MatchHeadTerm(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return matched.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        this, 8, new object[] { exp, iseg, oframe, env, globals }));
            // Reached only when every split before the end has failed. MatchHeadTerm on nil
            // returns the empty stream, so a prefix covering the whole list never matches.
            return MatchHeadTerm(exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds z122881 to the first element after the prefix, then searches the elements after it
        /// for an equal one. An exhausted list fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchHeadTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.z122881,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                exp = exp.cdr;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // Both position arguments are the remainder, so the middle segment m22842 starts
            // empty, right after the bound element.
            return MatchTermsFrom(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// The same split search as MatchSegmentListFrom, one level down. It binds m22842 to the
        /// elements between the bound element and a candidate second occurrence, and resumes later
        /// splits through label 7. In the (a b a c) example, the split at (b a c) fails because b
        /// is not equalp to a; the next split, at (a c), succeeds with m22842 = (b).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchTermsFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.m22842,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment))
            );
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                if ((matched = MatchLeadingKeyword(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return matched.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        this, 7, new object[] { exp, iseg, oframe, env, globals }));
            return MatchLeadingKeyword(exp, cframe, env, globals);
        }

        /// <summary>
        /// Succeeds only when the current element is equalp to the value bound to z122881, so this
        /// rule needs two equal elements in the list. The second occurrence is consumed, and what
        /// follows it goes to BindRestSegment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchLeadingKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (cframe.getBinding(Symbols.z122881).firstValue().equalp(exp.car)))
                exp = exp.cdr;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindRestSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds z122843 to everything after the second occurrence, as a segment ending at nil. The
        /// extended frame itself is returned as the single result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.z122843,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            );
        }

        /// <summary>
        /// Rebuilds the list as m22840 ++ (z122881 :: m22842 ++ z122843), which is the matched list
        /// without the second of the two equal elements. It applies m22578 with that list as its
        /// argument list, then applies m22834 to a one-element list holding the m22578 result. For
        /// (a b a c), m22578 receives (a b c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         ApplyMatchedTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Symbols.m22834).apply(
            env.lookupVariable(Symbols.m22578).apply(
            env.lookupVariable(Symbols.m22840).crossAppend(
            env.lookupVariable(Symbols.z122881).crossCons(
            env.lookupVariable(Symbols.m22842).crossAppend(
            env.lookupVariable(Symbols.z122843).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals
            );
        }

        /// <summary>
        /// Entry point for closureid 2. It uses the same single-argument guard as MatchOneArgument,
        /// but searches the segment for two z122533 terms whose argument lists are equal.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchOneCompoundArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return MatchSegmentArgumentOnly(exp.car, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// A non-segment argument fails; a segment's list goes on to the prefix search.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentArgumentOnly(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((object)exp) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
                return MatchSegmentValues(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Starts the search with an empty prefix m22840.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentValues(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals) { return MatchSegmentValuesFrom(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds m22840 to the prefix before the first candidate term and tries MatchFirstPattern
        /// at each split, resuming later splits through label 5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentValuesFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.m22840,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment))
            );
            // As in the other split searches, it returns at the first split with matches and
            // leaves the remaining splits to the promise.
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                if ((matched = MatchFirstPattern(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return matched.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        this, 5, new object[] { exp, iseg, oframe, env, globals }));
            return MatchFirstPattern(exp, cframe, env, globals);
        }

        /// <summary>
        /// The element at the split must be a z122533 term. Each frame it yields is passed by
        /// flatmap to label 4, which searches exp.cdr for the second term. Because that search
        /// receives the frame, the argument segment bound to z122841 here is available when the
        /// second term's arguments are compared.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchFirstPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return MatchFunctorHead(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                    this, 4, new object[] { exp.cdr, env, globals }));
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Starts the middle-segment search with an empty m22842, right after the first term.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchPatternSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals) { return MatchPatternSequenceFrom(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds m22842 to the elements between the two terms and tries MatchRestPatterns at each
        /// split, resuming through label 3.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchPatternSequenceFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.m22842,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment))
            );
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                if ((matched = MatchRestPatterns(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return matched.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        this, 3, new object[] { exp, iseg, oframe, env, globals }));
            return MatchRestPatterns(exp, cframe, env, globals);
        }

        /// <summary>
        /// The element at this split must be a z122533 term whose arguments equal the first term's.
        /// On success, label 2 binds the remaining elements to z122843. An exhausted list fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchRestPatterns(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return MatchFunctorPattern(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                    this, 2, new object[] { exp.cdr, env, globals }));
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds the whole remainder after the second term; there is no further search.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchTailPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals) { return BindTailSegment(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds z122843 to the rest of the list, as a segment ending at nil, and yields the frame
        /// as the only result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          BindTailSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.z122843,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            );
        }

        /// <summary>
        /// A non-null result from wfeFunctorCheckExpression with z122533 is treated as a Compound
        /// whose cdr is the argument list; null fails the match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchFunctorPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp, Symbols.z122533)) != null)
                return MatchFunctorArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the second term's arguments on for comparison with the first term's.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        { return MatchSegmentBinding(exp, cframe, env, globals); }

        /// <summary>
        /// Compares exp element by element with equalp against the segment bound to z122841, from
        /// its start to its end, then requires exp to be exhausted. With z122841 = (x y): (x y)
        /// succeeds, (x z) fails at the second element, (x) fails when exp runs out, and (x y z)
        /// fails in RequireEmptyTail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound end;
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound start;
            // z122841 must already be in cframe as a SegmentAtom; BindHeadSegment binds one on the
            // path from MatchFirstPattern. Any other value throws System.Exception instead of
            // failing the match quietly.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp segment = cframe.getBinding(Symbols.z122841).firstValue();
            if (segment is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
            {
                Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom sa = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)segment;
                end = sa.getEnd();
                start = sa.getStart();
            }
            else throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");

            // Advances start toward end by reference comparison, stepping exp along with it.
            // Running out of exp first means the second term has too few arguments.
            for (; start != end; start = start.cdr, exp = exp.cdr)
                if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                {
                    if (!exp.car.equalp(start.car))
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

            return RequireEmptyTail(exp, cframe, env, globals);
        }

        /// <summary>
        /// Returns the frame as a one-result success only when no arguments are left; extra
        /// arguments fail.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          RequireEmptyTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return cframe;
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The same functor test as MatchFunctorPattern, but for the first term: its arguments are
        /// bound here, not compared.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp, Symbols.z122533)) != null)
                return MatchFunctorHeadArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds the first term's whole argument list, starting where the list starts.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchFunctorHeadArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals) { return BindHeadSegment(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds z122841 to the first term's arguments as a segment ending at nil.
        /// MatchSegmentBinding later walks exactly that span.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         BindHeadSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.z122841,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            );
        }

        /// <summary>
        /// Rebuilds the list as m22840 ++ (z122533 applied to the elements of z122841) :: m22842 ++
        /// z122843. This keeps the first term, rebuilt from its bound arguments, and drops the
        /// second. m22578 is applied to that list, and m22834 to a one-element list of the m22578
        /// result. Example, with f standing for z122533: (f(x) g f(x) h) becomes (f(x) g h) before
        /// m22578.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         ApplyPatternRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Symbols.m22834).apply(
            env.lookupVariable(Symbols.m22578).apply(
            env.lookupVariable(Symbols.m22840).crossAppend(
            env.lookupVariable(Symbols.z122533).apply(
            env.lookupVariable(Symbols.z122841).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
            env.lookupVariable(Symbols.m22842).crossAppend(
            env.lookupVariable(Symbols.z122843).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals
            );
        }

        /// <summary>
        /// Entry point for closureid 1. It binds m22836 to the sole argument and returns the frame;
        /// any other argument count gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         BindSingleSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.m22836,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                return cframe;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Reads back the value bound by BindSingleSegment, so closureid 1 yields its single
        /// argument unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         ApplySingleBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Symbols.m22836);
        }

        /// <summary>
        /// Entry point for closureid 0. It binds z122831 to the sole argument; RewriteWithTemplates
        /// later reads this binding. Any other argument count gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.z122831,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                return cframe;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Applies z122581 with no arguments and flatmaps each result through an
        /// ifinternalfunction. That function holds labels 2188 and 2187, this closure, and the
        /// environment in which z122831 is bound, so ifmethod runs with that environment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         ApplyCollectedResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Symbols.z122581).apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).flatmap(
            new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2188, 2187, this, env, globals)
            );
        }

        /// <summary>
        /// Expects z122577 to hold a value whose head is a SegmentAtom. It matches the segment's
        /// list as a z122631 term, whose arguments are m22554... followed by z122639, m22640,
        /// z122745 and m22746, followed in turn by the elements z122653.... It then rebuilds the
        /// list with z122831 appended to the elements of z122639. It returns Globals.FALSE when the
        /// pattern does not match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         RewriteWithTemplates(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Only the head of the value of z122577 is inspected.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp segment_e = env.lookupVariable(Symbols.z122577).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable FAIL;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame pframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // FAIL holds the stream of matching frames. Only its head frame is adjoined to env, so
            // any later frames are ignored.
            if ((FAIL = MatchSegmentHead(segment_e, pframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)FAIL.getHead());
                // Example: the leading term has arguments (p q r s t), q is a list (1 2) and
                // z122831 holds v. The first element becomes z122631 applied to (p, m22578 applied
                // to (1 2 v), r, s, t), the elements after it follow unchanged, and m22578 is
                // applied to that whole list.
                return env.lookupVariable(Symbols.m22578).apply(
                          env.lookupVariable(Symbols.z122631).apply(
                          env.lookupVariable(Symbols.m22554).crossAppend(
                          env.lookupVariable(Symbols.m22578).apply(
                          env.lookupVariable(Symbols.z122639).crossAppend(
                          env.lookupVariable(Symbols.z122831).crossCons(
                         Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(
                          env.lookupVariable(Symbols.m22640).crossCons(
                          env.lookupVariable(Symbols.z122745).crossCons(
                          env.lookupVariable(Symbols.m22746).crossCons(
                          Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(
                          env.lookupVariable(Symbols.z122653).crossAppend(
                         Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals
                          );
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }

        /// <summary>
        /// The value must be a SegmentAtom, and its list is matched from its first element;
        /// anything else fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (((object)exp) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
                return MatchSegmentItems(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The first element must be a z122631 term. Each frame from matching its arguments goes
        /// through flatmap label 1, which binds the remaining elements to z122653. An empty list
        /// fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchSegmentItems(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return MatchFunctorCall(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                    this, 1, new object[] { exp.cdr, env, globals }));
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds everything after the leading term, starting at the given position.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          MatchFourElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals) { return BindFourElementSegment(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds z122653 to the elements after the leading term, as a segment ending at nil, and
        /// yields the frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         BindFourElementSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.z122653,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            );
        }

        /// <summary>
        /// A non-null result from wfeFunctorCheckExpression with z122631 is treated as a Compound
        /// whose cdr is the argument list; null fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchFunctorCall(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                exp, Symbols.z122631)) != null)
                return MatchFunctorCallArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Starts the argument split with an empty m22554.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchFunctorCallArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals) { return MatchFourFieldsFrom(exp, exp, cframe, env, globals); }

        /// <summary>
        /// Binds m22554 to a prefix of the arguments and tries BindFourFields on the rest at each
        /// split, resuming through label 0. BindFourFields needs exactly four elements left, so
        /// with arguments (p q r s t) only the split with m22554 = (p) passes.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         MatchFourFieldsFrom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                Symbols.m22554,
                ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment))
            );
            for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp))
                if ((matched = BindFourFields(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    return matched.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
                        this, 0, new object[] { exp, iseg, oframe, env, globals }));
            return BindFourFields(exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds the four remaining arguments, in order, to z122639, m22640, z122745 and m22746 and
        /// returns the frame. Any other remaining length fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
          BindFourFields(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                   Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
                   Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Length is checked before any binding is added, so a failed split leaves no partial
            // bindings behind.
            if (exp.Length() == 4)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.z122639,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.m22640,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.z122745,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
                    Symbols.m22746,
                    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))
                );
                exp = exp.cdr;
                return cframe;
            }
            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Dispatches the continuations for the GenericPromise and GenericInternalFunction objects
        /// created above. Promise labels 0, 3, 5, 7 and 8 resume a split search one element past
        /// the stored position, using the stored iseg and the frame from before the prefix binding.
        /// Flatmap labels 1, 2 and 4 receive a frame in arg and keep matching the stored remainder
        /// with it. Labels 6 and 9 adjoin the head of arg to this closure's env and apply a
        /// template.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Next split of MatchFourFieldsFrom: state[0] is the position just tried, so
                // matching resumes at its cdr.
                case 0:
                    result = MatchFourFieldsFrom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // After the leading z122631 term has matched, binds the elements after it.
                case 1:
                    result = MatchFourElements((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                // After the second z122533 term has matched, binds the tail.
                case 2:
                    result = MatchTailPattern((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                // Next split of MatchPatternSequenceFrom.
                case 3:
                    result = MatchPatternSequenceFrom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // After the first z122533 term has matched, searches the rest of the list for the
                // second one.
                case 4:
                    result = MatchPatternSequence((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg,
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                // Next split of MatchSegmentValuesFrom.
                case 5:
                    result = MatchSegmentValuesFrom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // Per-frame template for closureid 2 when every match is wanted. The adjoined
                // environment goes through the static InternalFunction.addjoinresult, and
                // ApplyPatternRule reads it on the next line.
                case 6:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    result = ApplyPatternRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                // Next split of MatchTermsFrom.
                case 7:
                    result = MatchTermsFrom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // Next split of MatchSegmentListFrom.
                case 8:
                    result = MatchSegmentListFrom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],
                        (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],
                        (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                // Per-frame template for closureid 3 when every match is wanted.
                case 9:
                    Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    result = ApplyMatchedTemplate(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Chooses the rule body that apply runs; the constructor sets it.
        /// </summary>
        private int closureid = 0;
        public MatchClosure(int cid,
                          Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
                          Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { closureid = cid; }

        /// <summary>
        /// Runs the rule chosen by closureid on args, with exp acting as a mode. When exp is
        /// z122599, the template is flatmapped over every matching frame; otherwise only the head
        /// frame of bindings is adjoined to env and rebuilt. closureid 0 and 1 have only the
        /// head-frame form.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
         apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
                   Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null, bindings = null;
            switch (closureid)
            {
                // closureid 3 removes the second of two equal elements.
                case 3:
                    if ((bindings = MatchOneArgument(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        if (exp != Symbols.z122599)
                            result = ApplyMatchedTemplate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)bindings.getHead()), globals);
                        else
                            result = bindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                this, 9, new object[] { globals }));
                    break;
                // closureid 2 removes the second of two z122533 terms with equal arguments.
                case 2:
                    if ((bindings = MatchOneCompoundArgument(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        if (exp != Symbols.z122599)
                            result = ApplyPatternRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)bindings.getHead()), globals);
                        else
                            result = bindings.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                this, 6, new object[] { globals }));
                    break;
                // closureid 1 returns its single argument.
                case 1:
                    if ((bindings = BindSingleSegment(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = ApplySingleBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)bindings.getHead()), globals);
                    break;
                // closureid 0 rewrites the value of z122577, using its argument.
                case 0:
                    if ((bindings = BindSingleArgument(args, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = ApplyCollectedResults(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)bindings.getHead()), globals);
                    break;
            }
            // On no match: when exp is z122599 the result is the empty stream, a symbol exp is
            // returned unchanged, and any other exp throws OutOfTheLanguageException.
            if (bindings == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (exp == Symbols.z122599) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
                else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);

            return result;
        }
    }
}
