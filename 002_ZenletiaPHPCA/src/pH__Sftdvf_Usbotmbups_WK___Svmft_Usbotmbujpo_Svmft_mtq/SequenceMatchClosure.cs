/*
 * Implements four rewrite rules, chosen by closureid, that recognise an indexing suffix in a list
 * of characters and rebuild it as a call on the index value before it. Each rule binds the list's
 * first element as PrevIndexes and requires a '[' or '{' next. It then walks the rest through a
 * chain of match methods, each of which returns a Frame of bindings, or KStream.theEmptyStream to
 * fail. Parts of the input are captured as SegmentAtom ranges, and where the end of a key is
 * ambiguous every possible end is offered lazily through interleave and a GenericPromise. apply
 * runs the chosen matcher; an expand method then feeds PrevIndexes and the trailing segment to
 * ParseArrayAccess and builds the result through Segment and ConsSegment, while continuations
 * re-enter the class through call by integer label.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
    /// <summary>
    /// Closure atom whose captured environment (env, passed to the base constructor) is where
    /// expansions look up helper functions such as ParseArrayAccess, Segment and ConsSegment, and
    /// which call labels 3, 7, 11 and 16 extend with result frames.
    /// </summary>
    [System.Serializable]
    public class SequenceMatchClosure : ClosureAtom
    {
        /// <summary>
        /// Selects the rule apply runs: 3 digits in '[ ]', 2 a quoted key in '{ }', 1 a quoted key
        /// in '[ ]', 0 an unquoted key in '{ }'. Any other value leaves matched null, so apply
        /// returns null without matching.
        /// </summary>
        private int closureid;

        /// <summary>
        /// The globals argument is not stored; only cid and the environment handed to ClosureAtom
        /// are kept.
        /// </summary>
        public SequenceMatchClosure(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Supplies the two values behind labels 2220 and 2219, which EvaluateLetBody passes to
        /// ifinternalfunction; any other label yields null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 2219:
                    // Label 2219 returns the key string stored under Str by EvaluateLetBody,
                    // unchanged.
                    result = env.lookupVariable(RuleSymbols.Str);
                    break;
                case 2220:
                    // Label 2220 calls the DollarId function with two arguments: SecureUpcase
                    // applied to the value of SSymbol, then Globals.FALSE.
                    result = env.lookupVariable(RuleSymbols.DollarId).apply(
                        env.lookupVariable(RuleSymbols.SecureUpcase).apply(
                            env.lookupVariable(RuleSymbols.SSymbol).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
                        .crossCons(((Sexp)Globals.FALSE).crossCons((Flowable)Compound.nil)),
                        (Flowable)null, globals);
                    break;
            }
            return result;
        }

        // Rule 3: index in square brackets made of digits.

        public Flowable MatchHeadBinding(Compound exp, Environment env, Globals globals)
        {
            // Bindings start from the empty PairFrame and each step passes its frame on, so one
            // successful path ends with PrevIndexes, Digits and S0 all bound.
            Frame frame = PairFrame.nil;
            // An empty argument list cannot supply the leading index value, so the rule fails at
            // once.
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            // The first element, whatever it is, becomes the index expression before the brackets;
            // no type check is made on it.
            frame = frame.addBinding(new Binding(RuleSymbols.PrevIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            // The second element must be the '[' character; otherwise this rule does not apply.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.OpenBracketChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            // The same list is passed as both cursor and segment start, the convention used by
            // every multi-argument matcher here.
            return MatchItems(exp, exp, frame, env, globals);
        }

        /// <summary>
        /// Skips any run of space characters after the opening bracket. Example: for (P '[' ' ' ' '
        /// '4' '2' ' ' ']' x) the loop consumes both spaces and hands ('4' '2' ' ' ']' x) to
        /// MatchFirstItem.
        /// </summary>
        public Flowable MatchItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                // MatchLiteral returns the frame unchanged for a space and the empty stream for
                // anything else.
                Flowable matched = MatchLiteral(exp.car, frame, env, globals);
                // The first non-space ends the skip; cframe is passed on, which equals the running
                // frame because the space test adds no bindings.
                if (matched == KStream.theEmptyStream)
                    return MatchFirstItem(exp, cframe, env, globals);
                exp = exp.cdr;
                // If a step yielded several frames, matching would go on separately for each
                // through call label 15, from the already advanced cursor.
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 15, new object[] { exp, iseg, env, globals }));
                // A single result is itself a Frame, so it becomes the new running frame.
                frame = (Frame)(object)matched.getHead();
            }
            // Reaching the end of the list falls through to MatchFirstItem, which fails on nil.
            return MatchFirstItem(exp, cframe, env, globals);
        }

        /// <summary>
        /// Space test used between tokens; on success it returns the incoming frame, so no binding
        /// is made.
        /// </summary>
        public Flowable MatchLiteral(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Requires at least one digit: the head must pass AMHelper.isType with RuleSymbols.Digit
        /// before the run is collected.
        /// </summary>
        public Flowable MatchFirstItem(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            Flowable matched = MatchTypeFirst(exp.car, cframe, env, globals);
            // Call label 14 resumes in MatchSegmentItems with the cursor after this digit and the
            // segment start at the digit itself, so Digits always includes the first digit.
            return matched.flatmap(new GenericInternalFunction(this, 14, new object[] { exp.cdr, exp, env, globals }));
        }

        /// <summary>
        /// Collects the rest of the digit run as one SegmentAtom bound to Digits, then moves on to
        /// the closing part.
        /// </summary>
        public Flowable MatchSegmentItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            // The segment runs from iseg (the first digit) to exp; it is mutable, and setEnd below
            // stretches it in place, so the Digits binding already added sees its final extent.
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            // Digits goes into cframe, while frame, used only for the digit tests, stays without
            // it; MatchRemainder receives the frame that holds Digits.
            cframe = cframe.addBinding(new Binding(RuleSymbols.Digits, (Flowable)segment));
            while (exp != Compound.nil)
            {
                Flowable matched = MatchTypeItem(exp.car, frame, env, globals);
                // The first non-digit stops the run. Example: with the cursor at ('2' ' ' ']' x),
                // '2' is consumed, setEnd moves past it, and ' ' stops the loop with Digits
                // spanning '4' '2'.
                if (matched == KStream.theEmptyStream)
                    return MatchRemainder(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 13, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
                // Moving the end after each accepted digit keeps the segment exactly as long as
                // the consumed run.
                segment.setEnd(exp);
            }
            // A list that ends in digits reaches MatchRemainder with nil, which fails in
            // MatchQuotedTail because no ']' follows.
            return MatchRemainder(exp, cframe, env, globals);
        }

        /// <summary>
        /// Digit test for each digit after the first; membership is decided by AMHelper.isType in
        /// the current environment.
        /// </summary>
        public Flowable MatchTypeItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!AMHelper.isType(RuleSymbols.Digit, exp, env, globals))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same digit test as MatchTypeItem, applied only to the first digit.
        /// </summary>
        public Flowable MatchTypeFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!AMHelper.isType(RuleSymbols.Digit, exp, env, globals))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Starts the trailing-space skip with cursor and segment start both at the current
        /// position.
        /// </summary>
        public Flowable MatchRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchTail(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Skips spaces between the last digit and the closing bracket, then continues at
        /// MatchQuotedTail.
        /// </summary>
        public Flowable MatchTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchKeyword(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchQuotedTail(exp, cframe, env, globals);
                exp = exp.cdr;
                // Several results would be resumed through call label 12.
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 12, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchQuotedTail(exp, cframe, env, globals);
        }

        /// <summary>
        /// Space test for the gap before ']'.
        /// </summary>
        public Flowable MatchKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchQuotedTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The closing ']' must come next; only then is the remainder captured.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.CloseBracketChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            // Everything after ']' becomes S0, which the expansion passes to ParseArrayAccess
            // after the index.
            return BindRestSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // S0 is an open-ended SegmentAtom from exp to the end of the list; an empty remainder
            // gives an empty segment, not a failure. In the running example S0 is (x).
            return cframe.addBinding(new Binding(RuleSymbols.S0, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Entry point for the rule 3 expansion, used directly by apply and by call label 16.
        /// </summary>
        public Flowable ExpandWithEnv(Environment env, Globals globals)
        {
            return ExpandTemplate(env, globals);
        }

        public Flowable ExpandTemplate(Environment env, Globals globals)
        {
            // Calls ParseArrayAccess with PrevIndexes followed by the elements of S0 spliced in
            // (crossAppend onto nil), and keeps only its first solution.
            Sexp indexes = env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(
                env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(
                    env.lookupVariable(RuleSymbols.S0).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals).getHead();
            // The result must be a SegmentAtom with at least one element; anything else makes the
            // whole rule produce Globals.FALSE.
            Flowable matched = MatchSegmentValue(indexes, PairFrame.nil, env, globals);
            if (matched == KStream.theEmptyStream)
                return Globals.FALSE;
            // The new frame adds NewIndexes and S1, looked up below alongside Digits from the
            // match.
            env = env.adjoin((Frame)(object)matched.getHead());
            // The Digits characters go to StringSymbol as separate arguments, that value to
            // StringToNumber, and ConsSegment gets the number and NewIndexes; Segment is applied
            // to that result followed by S1's elements. Example: Digits '4' '2', NewIndexes N, S1
            // (y) gives Segment applied to (ConsSegment-result y).
            return env.lookupVariable(RuleSymbols.Segment).apply(
                env.lookupVariable(RuleSymbols.ConsSegment).apply(
                    env.lookupVariable(RuleSymbols.StringToNumber).apply(
                        env.lookupVariable(RuleSymbols.StringSymbol).apply(
                            env.lookupVariable(RuleSymbols.Digits).crossAppend((Flowable)Compound.nil), (Flowable)null, globals)
                        .crossCons((Flowable)Compound.nil), (Flowable)null, globals)
                    .crossCons(env.lookupVariable(RuleSymbols.NewIndexes).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
                .crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        /// <summary>
        /// Unwraps the SegmentAtom returned by ParseArrayAccess into its element list; any other
        /// value fails with the empty stream.
        /// </summary>
        public Flowable MatchSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is SegmentAtom)
                return BindFirstSegment(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Splits the parsed list so that the first element becomes NewIndexes and the rest S1; an
        /// empty list fails.
        /// </summary>
        public Flowable BindFirstSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            return BindTailSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // S1 runs from just after NewIndexes to the end of the parsed list.
            return cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        // Rule 2: quoted key in braces.

        public Flowable MatchPrefixItems(Compound exp, Environment env, Globals globals)
        {
            // Same head check as rule 3, but the opener must be '{'.
            Frame frame = PairFrame.nil;
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            // The first argument again becomes PrevIndexes.
            frame = frame.addBinding(new Binding(RuleSymbols.PrevIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            // Fails unless '{' follows the index value.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.OpenBraceChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchPrefixTail(exp, exp, frame, env, globals);
        }

        /// <summary>
        /// Skips spaces after '{' before the opening apostrophe; several results would resume
        /// through call label 10.
        /// </summary>
        public Flowable MatchPrefixTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchPrefixLiteral(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchArrowClause(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 10, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchArrowClause(exp, cframe, env, globals);
        }

        /// <summary>
        /// Space test for the gap after '{'.
        /// </summary>
        public Flowable MatchPrefixLiteral(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchArrowClause(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The quoted key must start with an apostrophe; the key text begins just after it.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.ApostropheChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchArrowSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Tries every possible end for the key text bound to S0, shortest first, and yields all
        /// ends that complete the rule.
        /// </summary>
        public Flowable MatchArrowSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // The frame without S0 is kept so that a later retry binds a fresh segment rather than
            // reusing this one.
            Frame startFrame = cframe;
            // The segment starts at iseg, just after the opening apostrophe, and ends at exp; it
            // is empty on the first pass because exp equals iseg.
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S0, (Flowable)segment));
            // The loop step advances the cursor and then moves the segment end to it, so at each
            // test S0 covers exactly the elements before the cursor.
            for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
            {
                // A candidate end is accepted only if MatchArrowItems finds an apostrophe at the
                // cursor followed by optional spaces and '}'.
                Flowable matched = MatchArrowItems(exp, cframe, env, globals);
                if (matched != KStream.theEmptyStream)
                    return matched.interleave(new GenericPromise(this, 9, new object[] { exp, iseg, startFrame, env, globals }));
            }
            // At the end of the list the cursor is nil and MatchArrowItems fails, so an
            // unterminated key yields the empty stream.
            return MatchArrowItems(exp, cframe, env, globals);
        }

        public Flowable MatchArrowItems(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Closing apostrophe check for a candidate key end; optional spaces may follow it.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.ApostropheChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchArrowTail(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Skips spaces between the closing apostrophe and '}'; call label 8 resumes multi-result
        /// steps.
        /// </summary>
        public Flowable MatchArrowTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchArrowLiteral(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchElseClause(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 8, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchElseClause(exp, cframe, env, globals);
        }

        /// <summary>
        /// Space test for the gap before '}'.
        /// </summary>
        public Flowable MatchArrowLiteral(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchElseClause(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // '}' must follow; the rest of the list after it becomes S1.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.CloseBraceChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return BindElseSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindElseSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // S1 runs from just after '}' to the end of the input.
            return cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Entry point for the rule 2 expansion, used by apply and call label 11.
        /// </summary>
        public Flowable ExpandArrowTemplate(Environment env, Globals globals)
        {
            return ExpandArrowBody(env, globals);
        }

        public Flowable ExpandArrowBody(Environment env, Globals globals)
        {
            // Here the trailing segment is S1, since S0 holds the key text in this rule.
            Sexp indexes = env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(
                env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(
                    env.lookupVariable(RuleSymbols.S1).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals).getHead();
            // A non-segment or empty parse result makes the rule return Globals.FALSE.
            Flowable matched = MatchArrowSegmentValue(indexes, PairFrame.nil, env, globals);
            if (matched == KStream.theEmptyStream)
                return Globals.FALSE;
            // Adjoining adds NewIndexes and S2, while S0 and S1 from the match stay visible.
            env = env.adjoin((Frame)(object)matched.getHead());
            // The key text S0 goes to StringSymbol as separate arguments; ConsSegment gets that
            // value and NewIndexes, and Segment receives the result followed by S2's elements.
            // Unlike rule 3 there is no StringToNumber step.
            return env.lookupVariable(RuleSymbols.Segment).apply(
                env.lookupVariable(RuleSymbols.ConsSegment).apply(
                    env.lookupVariable(RuleSymbols.StringSymbol).apply(
                        env.lookupVariable(RuleSymbols.S0).crossAppend((Flowable)Compound.nil), (Flowable)null, globals)
                    .crossCons(env.lookupVariable(RuleSymbols.NewIndexes).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
                .crossCons(env.lookupVariable(RuleSymbols.S2).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        public Flowable MatchArrowSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Unwraps the parse result for rule 2; anything that is not a SegmentAtom fails.
            if (exp is SegmentAtom)
                return BindArrowSegment(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindArrowSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The first parsed element becomes NewIndexes and the rest S2; an empty list fails.
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            return BindArrowRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindArrowRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // S2 runs from after NewIndexes to the end of the parsed list.
            return cframe.addBinding(new Binding(RuleSymbols.S2, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        // Rule 1: quoted key in square brackets.

        public Flowable MatchCondClause(Compound exp, Environment env, Globals globals)
        {
            // Mirrors rule 2 with square brackets: '[' opens, apostrophes surround the key, ']'
            // closes.
            Frame frame = PairFrame.nil;
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            frame = frame.addBinding(new Binding(RuleSymbols.PrevIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            // Fails unless '[' follows the index value.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.OpenBracketChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchCondItems(exp, exp, frame, env, globals);
        }

        /// <summary>
        /// Skips spaces after '['; call label 6 resumes multi-result steps.
        /// </summary>
        public Flowable MatchCondItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchCondLiteral(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchCondArrow(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 6, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchCondArrow(exp, cframe, env, globals);
        }

        /// <summary>
        /// Space test for the gap after '['.
        /// </summary>
        public Flowable MatchCondLiteral(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchCondArrow(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The key must open with an apostrophe.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.ApostropheChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchCondSegments(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same shortest-first search for the key end as MatchArrowSegment, with call label 5
        /// restarting one element further on from the saved frame.
        /// </summary>
        public Flowable MatchCondSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S0, (Flowable)segment));
            // Advancing the cursor before setEnd keeps S0 equal to the elements passed over.
            for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
            {
                // A candidate end needs an apostrophe, optional spaces and ']'.
                Flowable matched = MatchCondArrowTail(exp, cframe, env, globals);
                if (matched != KStream.theEmptyStream)
                    return matched.interleave(new GenericPromise(this, 5, new object[] { exp, iseg, startFrame, env, globals }));
            }
            // With the cursor at nil this fails, so a missing closing quote gives no match.
            return MatchCondArrowTail(exp, cframe, env, globals);
        }

        public Flowable MatchCondArrowTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.ApostropheChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchCondTailItems(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Skips spaces between the closing apostrophe and ']'; call label 4 resumes.
        /// </summary>
        public Flowable MatchCondTailItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchCondKeyword(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchCondElse(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 4, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchCondElse(exp, cframe, env, globals);
        }

        /// <summary>
        /// Space test for the gap before ']'.
        /// </summary>
        public Flowable MatchCondKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchCondElse(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // ']' must follow; what remains becomes S1.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.CloseBracketChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return BindCondElse(exp, exp, cframe, env, globals);
        }

        public Flowable BindCondElse(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // S1 runs from just after ']' to the end of the input.
            return cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Entry point for the rule 1 expansion, used by apply and call label 7.
        /// </summary>
        public Flowable ExpandCondEnv(Environment env, Globals globals)
        {
            return ExpandCondBody(env, globals);
        }

        public Flowable ExpandCondBody(Environment env, Globals globals)
        {
            // ParseArrayAccess receives PrevIndexes followed by the elements of S1; only its first
            // solution is used.
            Sexp indexes = env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(
                env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(
                    env.lookupVariable(RuleSymbols.S1).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals).getHead();
            // Failure to get a non-empty SegmentAtom returns Globals.FALSE.
            Flowable matched = MatchCondSegmentValue(indexes, PairFrame.nil, env, globals);
            if (matched == KStream.theEmptyStream)
                return Globals.FALSE;
            env = env.adjoin((Frame)(object)matched.getHead());
            // The output has the same shape as in rule 2: Segment over the ConsSegment of the key
            // symbol and NewIndexes, followed by the elements of S2.
            return env.lookupVariable(RuleSymbols.Segment).apply(
                env.lookupVariable(RuleSymbols.ConsSegment).apply(
                    env.lookupVariable(RuleSymbols.StringSymbol).apply(
                        env.lookupVariable(RuleSymbols.S0).crossAppend((Flowable)Compound.nil), (Flowable)null, globals)
                    .crossCons(env.lookupVariable(RuleSymbols.NewIndexes).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
                .crossCons(env.lookupVariable(RuleSymbols.S2).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        public Flowable MatchCondSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is SegmentAtom)
                return BindCondSegment(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindCondSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // An empty parse result fails; otherwise its head is NewIndexes and the rest S2.
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            return BindCondRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindCondRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(RuleSymbols.S2, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        // Rule 0: unquoted key in braces, checked against defined constants.

        public Flowable MatchLetClause(Compound exp, Environment env, Globals globals)
        {
            // Same head check as rule 2, '{' after the index, but the key is not quoted.
            Frame frame = PairFrame.nil;
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            frame = frame.addBinding(new Binding(RuleSymbols.PrevIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            // Fails unless '{' follows the index value.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.OpenBraceChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return MatchLetItems(exp, exp, frame, env, globals);
        }

        /// <summary>
        /// Leading spaces after '{' are skipped, so S0 never starts with a space; call label 2
        /// resumes multi-result steps.
        /// </summary>
        public Flowable MatchLetItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchLetLiteral(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchLetTail(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 2, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchLetTail(exp, cframe, env, globals);
        }

        public Flowable MatchLetLiteral(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// The key segment starts where the space skip stopped.
        /// </summary>
        public Flowable MatchLetTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchLetSegments(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same shortest-first end search as the quoted rules, but any position can end the key as
        /// long as only spaces and '}' follow; call label 1 restarts one element further on.
        /// </summary>
        public Flowable MatchLetSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame startFrame = cframe;
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            // S0 is empty at first, so "{ }" matches with an empty key. Example: for (a b ' ' })
            // the key (a b) is found first and (a b ' ') is offered later.
            cframe = cframe.addBinding(new Binding(RuleSymbols.S0, (Flowable)segment));
            // The loop step moves the cursor and then the segment end, keeping S0 in step with the
            // elements passed over.
            for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp))
            {
                Flowable matched = MatchLetArrow(exp, cframe, env, globals);
                if (matched != KStream.theEmptyStream)
                    return matched.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, startFrame, env, globals }));
            }
            // With the cursor at nil the closing check in MatchLetElse fails, so a missing '}'
            // gives no match.
            return MatchLetArrow(exp, cframe, env, globals);
        }

        /// <summary>
        /// No opening quote is required here, unlike rules 1 and 2.
        /// </summary>
        public Flowable MatchLetArrow(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchLetBodyItems(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Skips spaces between the key and '}'; call label 0 resumes.
        /// </summary>
        public Flowable MatchLetBodyItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame frame = cframe;
            while (exp != Compound.nil)
            {
                Flowable matched = MatchLetKeyword(exp.car, frame, env, globals);
                if (matched == KStream.theEmptyStream)
                    return MatchLetElse(exp, cframe, env, globals);
                exp = exp.cdr;
                if (!matched.isSingletonStream())
                    return matched.flatmap(new GenericInternalFunction(this, 0, new object[] { exp, iseg, env, globals }));
                frame = (Frame)(object)matched.getHead();
            }
            return MatchLetElse(exp, cframe, env, globals);
        }

        public Flowable MatchLetKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp((Sexp)AtomTable.SpaceChar))
                return KStream.theEmptyStream;
            return cframe;
        }

        public Flowable MatchLetElse(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // '}' must follow; the remainder becomes S1.
            if (exp == Compound.nil || !exp.car.equalp((Sexp)AtomTable.CloseBraceChar))
                return KStream.theEmptyStream;
            exp = exp.cdr;
            return BindLetElse(exp, exp, cframe, env, globals);
        }

        public Flowable BindLetElse(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // S1 runs from just after '}' to the end of the input.
            return cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Entry point for the rule 0 expansion, used by apply and call label 3.
        /// </summary>
        public Flowable ExpandLetEnv(Environment env, Globals globals)
        {
            return ExpandLetBody(env, globals);
        }

        public Flowable ExpandLetBody(Environment env, Globals globals)
        {
            // ParseArrayAccess receives PrevIndexes followed by the elements of S1; only the first
            // solution is kept.
            Sexp indexes = env.lookupVariable(RuleSymbols.ParseArrayAccess).apply(
                env.lookupVariable(RuleSymbols.PrevIndexes).crossCons(
                    env.lookupVariable(RuleSymbols.S1).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals).getHead();
            // A non-segment or empty parse result returns Globals.FALSE before any variable is
            // defined.
            Flowable matched = MatchLetSegmentValue(indexes, PairFrame.nil, env, globals);
            if (matched == KStream.theEmptyStream)
                return Globals.FALSE;
            // The adjoined frame supplies NewIndexes and S2 to EvaluateLetBody.
            env = env.adjoin((Frame)(object)matched.getHead());
            return EvaluateLetBody(env, globals);
        }

        /// <summary>
        /// Str is defined first, from StringSymbol over S0's elements, with all solutions forced,
        /// because the IsConstantDefined call below reads it from this env and the same env is
        /// handed to ifinternalfunction.
        /// </summary>
        public Flowable EvaluateLetBody(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(RuleSymbols.Str,
                env.lookupVariable(RuleSymbols.StringSymbol).apply(
                    env.lookupVariable(RuleSymbols.S0).crossAppend((Flowable)Compound.nil), (Flowable)null, globals)))
                .forceAllSolutions();
            // The key is checked with IsConstantDefined, run through MUtils.the_sexecuting against
            // SymbolTableVar; its result is flatmapped through ifinternalfunction, which is given
            // ifmethod's labels 2220 and 2219, and ConsSegment then gets that value and NewIndexes
            // before Segment appends S2.
            return env.lookupVariable(RuleSymbols.Segment).apply(
                env.lookupVariable(RuleSymbols.ConsSegment).apply(
                    MUtils.the_sexecuting(RuleSymbols.IsConstantDefined, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(
                        env.lookupVariable(RuleSymbols.Str).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
                    .flatmap(new ifinternalfunction(2220, 2219, this, env, globals))
                    .crossCons(env.lookupVariable(RuleSymbols.NewIndexes).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
                .crossCons(env.lookupVariable(RuleSymbols.S2).crossAppend((Flowable)Compound.nil)),
                (Flowable)null, globals);
        }

        public Flowable MatchLetSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // Unwraps the parse result for rule 0; anything that is not a SegmentAtom fails.
            if (exp is SegmentAtom)
                return BindLetSegment(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindLetSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // The first parsed element becomes NewIndexes and the rest S2; an empty list fails.
            if (exp == Compound.nil)
                return KStream.theEmptyStream;
            cframe = cframe.addBinding(new Binding(RuleSymbols.NewIndexes, (Flowable)exp.car));
            exp = exp.cdr;
            return BindLetRest(exp, exp, cframe, env, globals);
        }

        public Flowable BindLetRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(RuleSymbols.S2, (Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
        }

        /// <summary>
        /// Continuation dispatcher: each label matches a GenericInternalFunction or GenericPromise
        /// created above, and state holds the values captured there, in the same order.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    // Labels 0, 2, 4, 6, 8, 10, 12, 13, 14 and 15 resume a loop with arg as the
                    // next frame; their state is {cursor, segment start, env, globals}.
                    result = MatchLetBodyItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 1:
                    // Labels 1, 5 and 9 come from promises: they restart the key-end search one
                    // element past the last tried end, using the saved frame without S0
                    // (state[2]), so a fresh SegmentAtom is made.
                    result = MatchLetSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 2:
                    result = MatchLetItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 3:
                    // Labels 3, 7, 11 and 16 expand one match result: the closure's own env is
                    // adjoined with the result frame, stored in InternalFunction.addjoinresult,
                    // and passed to the expand method.
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandLetEnv(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 4:
                    result = MatchCondTailItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 5:
                    result = MatchCondSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 6:
                    result = MatchCondItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 7:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandCondEnv(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 8:
                    result = MatchArrowTail((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 9:
                    result = MatchArrowSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 10:
                    result = MatchPrefixTail((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 11:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandArrowTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 12:
                    result = MatchTail((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 13:
                    result = MatchSegmentItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 14:
                    // Label 14 is the first-digit continuation from MatchFirstItem; it resumes the
                    // same method as label 13.
                    result = MatchSegmentItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 15:
                    result = MatchItems((Compound)state[0], (Compound)state[1], (Frame)(object)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 16:
                    InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    result = ExpandWithEnv(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Runs the rule chosen by closureid on args, then either expands the result or passes it
        /// on, depending on exp.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable matched = null;
            switch (closureid)
            {
                case 3:
                    matched = MatchHeadBinding(args, env, globals);
                    if (matched != KStream.theEmptyStream)
                    {
                        // Outside a CallXOperator context only the first match frame is expanded;
                        // under CallXOperator every frame of the match stream is expanded through
                        // a call label, which gives a stream of results.
                        if (exp != RuleSymbols.CallXOperator)
                            result = ExpandWithEnv(env.adjoin((Frame)(object)matched.getHead()), globals);
                        else
                            result = matched.flatmap(new GenericInternalFunction(this, 16, new object[] { globals }));
                    }
                    break;
                case 2:
                    matched = MatchPrefixItems(args, env, globals);
                    if (matched != KStream.theEmptyStream)
                    {
                        if (exp != RuleSymbols.CallXOperator)
                            result = ExpandArrowTemplate(env.adjoin((Frame)(object)matched.getHead()), globals);
                        else
                            result = matched.flatmap(new GenericInternalFunction(this, 11, new object[] { globals }));
                    }
                    break;
                case 1:
                    matched = MatchCondClause(args, env, globals);
                    if (matched != KStream.theEmptyStream)
                    {
                        if (exp != RuleSymbols.CallXOperator)
                            result = ExpandCondEnv(env.adjoin((Frame)(object)matched.getHead()), globals);
                        else
                            result = matched.flatmap(new GenericInternalFunction(this, 7, new object[] { globals }));
                    }
                    break;
                case 0:
                    matched = MatchLetClause(args, env, globals);
                    if (matched != KStream.theEmptyStream)
                    {
                        if (exp != RuleSymbols.CallXOperator)
                            result = ExpandLetEnv(env.adjoin((Frame)(object)matched.getHead()), globals);
                        else
                            result = matched.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
                    }
                    break;
            }
            // On no match: under CallXOperator the empty stream means no result, a SymbolAtom exp
            // is returned as it is, and any other exp raises OutOfTheLanguageException.
            if (matched == KStream.theEmptyStream)
            {
                if (exp == RuleSymbols.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
