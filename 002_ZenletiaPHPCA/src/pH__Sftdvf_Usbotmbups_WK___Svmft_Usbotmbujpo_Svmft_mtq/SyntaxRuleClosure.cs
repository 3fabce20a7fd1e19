/*
 * Implements four pattern-rule closures over the runtime's s-expressions, chosen by the id given
 * to the constructor. apply runs the chosen matcher on the argument list. Each matcher returns a
 * stream of frames that bind S0–S3 and SymbolL, trying successively longer segments of a string's
 * character list and deferring the untried lengths in promises. On a match, a frame is adjoined to
 * the closure's environment and the rule body runs: id 3 applies the function bound to PlusMarker,
 * and ids 0–2 return TRUE. call is the continuation dispatcher: its labels, stored in
 * GenericPromise and GenericInternalFunction objects, re-enter the matcher where a search was
 * suspended.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    /// <summary>
    /// Instances hold the captured environment through the ClosureAtom base and use it both in
    /// apply and when call resumes a deferred match.
    /// </summary>
    [System.Serializable()]
    public class SyntaxRuleClosure : ClosureAtom {
        /// <summary>
        /// Matcher for rule id 3. It starts from the empty frame and never fails, because the
        /// pattern is a single segment variable spanning all arguments.
        /// </summary>
        public Flowable MatchWholeExpression(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            return BindSegmentTail(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Binds S0 to the segment from exp to the end of the list and returns that frame, which
        /// also serves as the one-element result stream.
        /// </summary>
        public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        => cframe = cframe.addBinding(new Binding(RuleSymbols.S0, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Body of rule id 3. It looks up the function bound to PlusMarker and applies it to the S0
        /// segment, turned into a list by crossAppend with nil, passing null as the call
        /// expression.
        /// </summary>
        public Flowable ExpandTemplate(Environment env, Globals globals)
        => env.lookupVariable(RuleSymbols.PlusMarker).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(Compound.nil), null, globals);
        /// <summary>
        /// Matcher for rule id 2. The argument list must hold exactly one element, so empty lists
        /// and lists of two or more give the empty stream.
        /// </summary>
        public Flowable MatchSingleTerm(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchStringTerm(exp.car, frame, env, globals); else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Only a string atom can match; its characters become a list of character atoms that the
        /// rest of the chain walks one by one.
        /// </summary>
        public Flowable MatchStringTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (exp is StringAtom) return MatchCharSequence(((StringAtom)exp).toCharList(), cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable MatchCharSequence(Compound exp, Frame cframe, Environment env, Globals globals)
        => MatchRepeatedSequence(exp, exp, cframe, env, globals);
        /// <summary>
        /// S1 is a non-anchored prefix, tried shortest first. Tracing "a${x}b": the empty S1 fails
        /// at 'a', then S1 = "a" lets the dollar and open-brace checks pass.
        /// </summary>
        public Flowable MatchRepeatedSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // Keeps the frame from before S1 is bound, so a resumed search binds a fresh S1
            // instead of stacking a second binding on top.
            Frame copy = cframe;
            Flowable head = null;
            // The segment runs from iseg up to, but not including, exp. The loop moves its end in
            // place with setEnd, so the frame bound below sees the growing length.
            SegmentAtom newSeg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S1, newSeg));
            // Each pass lengthens S1 by one element; the first length that leads to a match stops
            // the loop.
            for (; exp != Compound.nil; exp = exp.cdr, newSeg.setEnd(exp)) {
                // The first successful length is returned at once. The longer lengths go into a
                // promise under label 10, which call resumes from exp.cdr, and interleave merges
                // both result streams fairly.
                if ((head = MatchLeadingLiterals(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, copy, env, globals }));
            }
            // Reached only when no shorter S1 matched; it tries S1 over the whole list, where the
            // literal checks fail on the empty remainder.
            return MatchLeadingLiterals(exp, cframe, env, globals);
        }
        /// <summary>
        /// Requires the literal dollar character followed by the open-brace character; any
        /// mismatch, or running out of characters, fails the whole branch.
        /// </summary>
        public Flowable MatchLeadingLiterals(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp(AtomTable.DollarChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            if (exp != Compound.nil && exp.car.equalp(AtomTable.OpenBraceChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            return MatchSequenceItems(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Skips a run of spaces. Spaces bind nothing, and at the first non-space the rest of the
        /// pattern is tried from that position.
        /// </summary>
        public Flowable MatchSequenceItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable head = null;
            Frame tempcframe = cframe;
            while (exp != Compound.nil) {
                if ((head = MatchLiteralMarker(exp.car, tempcframe, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    // A single-frame result lets the loop go on in place. A stream of several
                    // frames is continued frame by frame through label 9 via flatmap.
                    if (head.isSingletonStream())
                        tempcframe = (Frame)head.getHead();
                    else return head.flatmap(new GenericInternalFunction(this, 9, new object[] { exp, iseg, env, globals }));
                }
                else return MatchTailGroup(exp, cframe, env, globals);
            }
            // Reached when the list ran out while skipping spaces, so the next step sees the empty
            // list.
            return MatchTailGroup(exp, cframe, env, globals);
        }
        /// <summary>
        /// Accepts one space-character atom and returns the current frame unchanged as a
        /// one-element stream; anything else fails.
        /// </summary>
        public Flowable MatchLiteralMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp(AtomTable.SpaceChar)) return KStream.theEmptyStream; else return cframe;
        }
        public Flowable MatchTailGroup(Compound exp, Frame cframe, Environment env, Globals globals)
        => MatchRepeatedTail(exp, exp, cframe, env, globals);
        /// <summary>
        /// Same shortest-first segment search as for S1, here binding S2 to the text inside the
        /// braces. Untried lengths resume through label 8.
        /// </summary>
        public Flowable MatchRepeatedTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame copy = cframe;
            Flowable head = null;
            SegmentAtom newSeg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S2, newSeg));
            for (; exp != Compound.nil; exp = exp.cdr, newSeg.setEnd(exp)) {
                if ((head = MatchSingleItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 8, new object[] { exp, iseg, copy, env, globals }));
            }
            return MatchSingleItem(exp, cframe, env, globals);
        }
        public Flowable MatchSingleItem(Compound exp, Frame cframe, Environment env, Globals globals)
        => MatchItemSequence(exp, exp, cframe, env, globals);
        /// <summary>
        /// Skips the spaces between S2 and the closing brace; a stream of several frames continues
        /// through label 7.
        /// </summary>
        public Flowable MatchItemSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable head = null;
            Frame tempcframe = cframe;
            while (exp != Compound.nil) {
                if ((head = MatchAnyItem(exp.car, tempcframe, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if (head.isSingletonStream())
                        tempcframe = (Frame)head.getHead();
                    else return head.flatmap(new GenericInternalFunction(this, 7, new object[] { exp, iseg, env, globals }));
                }
                else return MatchKeywordPrefix(exp, cframe, env, globals);
            }
            return MatchKeywordPrefix(exp, cframe, env, globals);
        }
        public Flowable MatchAnyItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp(AtomTable.SpaceChar)) return KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Requires the close-brace character. In the "a${x}b" trace, S2 = "" fails here on 'x',
        /// and S2 = "x" succeeds.
        /// </summary>
        public Flowable MatchKeywordPrefix(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp(AtomTable.CloseBraceChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            return BindRemainder(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds S3 to everything after the closing brace ("b" in the trace), which ends the
        /// pattern with a successful frame.
        /// </summary>
        public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        => cframe = cframe.addBinding(new Binding(RuleSymbols.S3, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Body of rule id 2; a match alone decides the result, so no binding is read.
        /// </summary>
        public Flowable EmitTrue(Environment env, Globals globals)
        => Globals.TRUE;
        #region MatchOneItem
        /// <summary>
        /// Matcher for rule id 1. Its pattern is S1, open brace, spaces, dollar, S2, spaces, close
        /// brace, S3, with the same one-string-argument requirement as rule id 2.
        /// </summary>
        public Flowable MatchOneItem(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchItemString(exp.car, frame, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable MatchItemString(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (exp is StringAtom) return MatchCharListTerm(((StringAtom)exp).toCharList(), cframe, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable MatchCharListTerm(Compound exp, Frame cframe, Environment env, Globals globals)
        => MatchRepeatedTerms(exp, exp, cframe, env, globals);
        /// <summary>
        /// Shortest-first S1 search before the open brace; untried lengths resume through label 5.
        /// </summary>
        public Flowable MatchRepeatedTerms(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame copy = cframe;
            Flowable head = null;
            SegmentAtom newSeg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S1, newSeg));
            for (; exp != Compound.nil; exp = exp.cdr, newSeg.setEnd(exp)) {
                if ((head = MatchPrefixedTerms(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 5, new object[] { exp, iseg, copy, env, globals }));
            }
            return MatchPrefixedTerms(exp, cframe, env, globals);
        }
        /// <summary>
        /// Unlike rule id 2, the brace comes first here and the dollar is checked only after the
        /// following spaces.
        /// </summary>
        public Flowable MatchPrefixedTerms(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp(AtomTable.OpenBraceChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            return MatchTermSequence(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Skips spaces after the open brace; a stream of several frames continues through label 4.
        /// </summary>
        public Flowable MatchTermSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable head = null;
            Frame tempcframe = cframe;
            while (exp != Compound.nil) {
                if ((head = MatchTermItem(exp.car, tempcframe, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if (head.isSingletonStream())
                        tempcframe = (Frame)head.getHead();
                    else return head.flatmap(new GenericInternalFunction(this, 4, new object[] { exp, iseg, env, globals }));
                }
                else return MatchTermKeyword(exp, cframe, env, globals);
            }
            return MatchTermKeyword(exp, cframe, env, globals);
        }
        public Flowable MatchTermItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp(AtomTable.SpaceChar)) return KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Requires the dollar character right after the skipped spaces; otherwise this S1 length
        /// fails.
        /// </summary>
        public Flowable MatchTermKeyword(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp(AtomTable.DollarChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            return MatchTermTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Shortest-first S2 search after the dollar; untried lengths resume through label 3.
        /// </summary>
        public Flowable MatchTermTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame copy = cframe;
            Flowable head = null;
            SegmentAtom newSeg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S2, newSeg));
            for (; exp != Compound.nil; exp = exp.cdr, newSeg.setEnd(exp)) {
                if ((head = MatchTermSingle(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 3, new object[] { exp, iseg, copy, env, globals }));
            }
            return MatchTermSingle(exp, cframe, env, globals);
        }
        public Flowable MatchTermSingle(Compound exp, Frame cframe, Environment env, Globals globals)
        => MatchTermGroup(exp, exp, cframe, env, globals);
        /// <summary>
        /// Skips spaces between S2 and the closing brace; a stream of several frames continues
        /// through label 2.
        /// </summary>
        public Flowable MatchTermGroup(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable head = null;
            Frame tempcframe = cframe;
            while (exp != Compound.nil) {
                if ((head = MatchTermLiteral(exp.car, tempcframe, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if (head.isSingletonStream())
                        tempcframe = (Frame)head.getHead();
                    else return head.flatmap(new GenericInternalFunction(this, 2, new object[] { exp, iseg, env, globals }));
                }
                else return MatchTermPrefix(exp, cframe, env, globals);
            }
            return MatchTermPrefix(exp, cframe, env, globals);
        }
        public Flowable MatchTermLiteral(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (!exp.equalp(AtomTable.SpaceChar)) return KStream.theEmptyStream; else return cframe;
        }
        /// <summary>
        /// Requires the close-brace character, after which S3 takes the rest of the characters.
        /// </summary>
        public Flowable MatchTermPrefix(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp(AtomTable.CloseBraceChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            return BindTermRemainder(exp, exp, cframe, env, globals);
        }
        public Flowable BindTermRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        => cframe = cframe.addBinding(new Binding(RuleSymbols.S3, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Body of rule id 1, returning TRUE whenever the pattern matched.
        /// </summary>
        public Flowable EmitTrueAfterTerm(Environment env, Globals globals)
        => Globals.TRUE;
        #endregion
        #region MatchLoneTerm
        /// <summary>
        /// Matcher for rule id 0. It takes one string argument whose characters must start with the
        /// dollar character.
        /// </summary>
        public Flowable MatchLoneTerm(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchLoneItem(exp.car, frame, env, globals); else return KStream.theEmptyStream;
        }
        public Flowable MatchLoneItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (exp is StringAtom) return MatchLoneStringPattern(((StringAtom)exp).toCharList(), cframe, env, globals); else return KStream.theEmptyStream;
        }
        /// <summary>
        /// The dollar is anchored at the first character here; there is no leading segment before
        /// it.
        /// </summary>
        public Flowable MatchLoneStringPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil && exp.car.equalp(AtomTable.DollarChar)) exp = exp.cdr; else return KStream.theEmptyStream;
            return MatchTemplateTerms(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// S1 holds the characters between the dollar and the single character checked next,
        /// shortest first; untried lengths resume through label 0.
        /// </summary>
        public Flowable MatchTemplateTerms(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Frame copy = cframe;
            Flowable head = null;
            SegmentAtom newSeg = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.S1, newSeg));
            for (; exp != Compound.nil; exp = exp.cdr, newSeg.setEnd(exp)) {
                if ((head = MatchTemplateItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
                    return head.interleave(new GenericPromise(this, 0, new object[] { exp, iseg, copy, env, globals }));
            }
            return MatchTemplateItem(exp, cframe, env, globals);
        }
        /// <summary>
        /// Fails on an empty remainder. Otherwise the next character must pass the NoCharacter type
        /// test run in this environment.
        /// </summary>
        public Flowable MatchTemplateItem(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (exp != Compound.nil) {
                if (!AMHelper.isType(RuleSymbols.NoCharacter, exp.car, env, globals)) return KStream.theEmptyStream;
                // Binds SymbolL to that one character atom, cast to Flowable for the binding, and
                // moves past it.
                cframe = cframe.addBinding(new Binding(RuleSymbols.SymbolL, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else return KStream.theEmptyStream;
            return BindTemplateTail(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds S2 to all remaining characters, so for rule id 0 any tail is accepted once SymbolL
        /// matched.
        /// </summary>
        public Flowable BindTemplateTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        => cframe = cframe.addBinding(new Binding(RuleSymbols.S2, new SegmentAtom(exp, Compound.nil)));
        /// <summary>
        /// Body of rule id 0, returning TRUE when the string matched.
        /// </summary>
        public Flowable EmitTrueForSegment(Environment env, Globals globals)
        => Globals.TRUE;
        #endregion
        /// <summary>
        /// Continuation dispatcher. Labels 0, 3, 5, 8 and 10 resume a segment search one element
        /// further using the saved frame. Labels 2, 4, 7 and 9 continue a space run with the frame
        /// passed in arg. Labels 1, 6, 11 and 12 run a rule body on each matched frame.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            switch (label) {
                case 0:
                    return MatchTemplateTerms( ((Compound)state[0]).cdr , (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 1:
                    // The closure's own env is adjoined with the frame from arg; the static
                    // addjoinresult field holds it before it is passed on to the body.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return EmitTrueForSegment( InternalFunction.addjoinresult, (Globals)state[0]);
                case 2:
                    return MatchTermGroup( (Compound)state[0], (Compound)state[1], (Frame)arg , (Environment)state[2], (Globals)state[3]);
                case 3:
                    return MatchTermTail( ((Compound)state[0]).cdr , (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 4:
                    return MatchTermSequence( (Compound)state[0], (Compound)state[1], (Frame)arg , (Environment)state[2], (Globals)state[3]);
                case 5:
                    return MatchRepeatedTerms( ((Compound)state[0]).cdr , (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 6:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return EmitTrueAfterTerm( InternalFunction.addjoinresult, (Globals)state[0]);
                case 7:
                    return MatchItemSequence( (Compound)state[0], (Compound)state[1], (Frame)arg , (Environment)state[2], (Globals)state[3]);
                case 8:
                    return MatchRepeatedTail( ((Compound)state[0]).cdr , (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 9:
                    return MatchSequenceItems( (Compound)state[0], (Compound)state[1], (Frame)arg , (Environment)state[2], (Globals)state[3]);
                case 10:
                    return MatchRepeatedSequence( ((Compound)state[0]).cdr , (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                case 11:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return EmitTrue( InternalFunction.addjoinresult, (Globals)state[0]);
                case 12:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    return ExpandTemplate( InternalFunction.addjoinresult, (Globals)state[0]);
                // Any label not produced by this class yields null.
                default:
                    return null;
            }
        }
        /// <summary>
        /// Selects which of the four rules apply runs; it is set only by the constructor.
        /// </summary>
        private int closureid = 0;
        public SyntaxRuleClosure(int cid, Environment env, Globals globals) : base(env)
        => closureid = cid;
        /// <summary>
        /// exp is the calling expression. Passing CallXOperator asks for the whole stream of
        /// results; any other value takes only the first frame's result.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable head = null;
            Flowable temp = null;
            switch (closureid) {
                // Rule id 3. With CallXOperator every S0 frame is expanded through label 12;
                // otherwise only the first frame is expanded.
                case 3: {
                    temp = MatchWholeExpression(args, env, globals);
                    // The else belongs to the inner if, so the flatmap branch runs only when a
                    // match was found and exp is CallXOperator.
                    if (temp != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) head = ExpandTemplate(env.adjoin((Frame)temp.getHead()), globals);
                        else return temp.flatmap(new GenericInternalFunction(this, 12, new object[]{ globals }));
                    break;
                }
                // Rule id 2: with CallXOperator every matching frame yields TRUE through label 11;
                // otherwise the first frame gives TRUE.
                case 2: {
                    temp = MatchSingleTerm(args, env, globals);
                    if (temp != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) head = EmitTrue(env.adjoin((Frame)temp.getHead()), globals);
                        else return temp.flatmap(new GenericInternalFunction(this, 11, new object[]{ globals }));
                    break;
                }
                // Rule id 1: with CallXOperator every matching frame goes through label 6;
                // otherwise the first frame gives TRUE.
                case 1: {
                    temp = MatchOneItem(args, env, globals);
                    if (temp != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) head = EmitTrueAfterTerm(env.adjoin((Frame)temp.getHead()), globals);
                        else return temp.flatmap(new GenericInternalFunction(this, 6, new object[]{ globals }));
                    break;
                }
                // Rule id 0: with CallXOperator every matching frame goes through label 1;
                // otherwise the first frame gives TRUE.
                case 0: {
                    temp = MatchLoneTerm(args, env, globals);
                    if (temp != KStream.theEmptyStream) if (exp != RuleSymbols.CallXOperator) head = EmitTrueForSegment(env.adjoin((Frame)temp.getHead()), globals);
                        else return temp.flatmap(new GenericInternalFunction(this, 1, new object[]{ globals }));
                    break;
                }
            }
            // No match: with CallXOperator the empty stream is returned, a symbol exp is returned
            // unchanged, and anything else throws OutOfTheLanguageException. For an id outside
            // 0–3, temp stays null and null is returned.
            if (temp == KStream.theEmptyStream) if (exp == RuleSymbols.CallXOperator) head = KStream.theEmptyStream; else if (exp is SymbolAtom) head = exp; else throw new OutOfTheLanguageException(exp);
            return head;
        }
    }
}
