/*
 * Runs pattern-matching rewrite rules over s-expression lists of statement segments, with the
 * closure's closureid picking one of four rules. Each rule's matcher walks the argument list,
 * checks that given elements are segments and binds named segments into a Frame. A matching frame
 * is adjoined to the closure's environment, and a builder then assembles a new call to
 * ClassifyStatements or Epair from those bindings. Matching yields a stream of frames. When one
 * step yields several frames, the rest of the match goes through flatmap with a
 * GenericInternalFunction, which calls back into call with a numeric label and a saved state
 * array. Rules 2 and 3 build a ClassifyStatements call over three segments, and rule 2 moves one
 * statement out of the third segment. Rules 0 and 1 accept an empty third segment and build an
 * Epair of two segments.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


    /// <summary>
    /// Runs one of four match-and-rewrite rules chosen by closureid and is also the callback target
    /// for its own stream continuations, so the label numbers in call must stay in step with the
    /// labels passed to each GenericInternalFunction below.
    /// </summary>
    [System.Serializable()]
    public class RuleClosure3 : ClosureAtom {
        
        /// <summary>
        /// Resumes a match after flatmap delivers one frame: the label picks the continuation, and
        /// state holds what was saved when the GenericInternalFunction was created, in the same
        /// order. For matcher labels, arg is the frame itself. For builder labels 2, 9, 12 and 13,
        /// the frame is taken from arg.getHead(), adjoined to this closure's env and passed to the
        /// builder with state[0] as globals. Example: label 11 gets state {rest of the argument
        /// list, env, globals} from MatchSequence and goes on to match the second segment.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable ret__ = null;
            switch (label) {
                case 0:
                    ret__ = this.CheckTemplateSegmentEnd(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 1:
                    ret__ = this.MatchTemplateTail(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 2:
                    // InternalFunction.addjoinresult is a shared static slot; it is written and
                    // read back at once, so the builder receives the environment adjoined on this
                    // line.
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    ret__ = this.BuildTemplateOutput(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 3:
                    ret__ = this.MatchNamedFunctorSequence(((Compound)(state[0])), ((Compound)(state[1])), ((Frame)(arg)), ((Environment)(state[2])), ((Globals)(state[3])));
                    break;
                case 4:
                    ret__ = this.MatchArgumentSequence(((Compound)(state[0])), ((Compound)(state[1])), ((Frame)(arg)), ((Environment)(state[2])), ((Globals)(state[3])));
                    break;
                // Labels 5 and 6 both resume MatchRepeatedSegment: 6 is the first entry after the
                // segment's leading item matched, and 5 resumes the loop after an item yielded
                // several frames.
                case 5:
                    ret__ = this.MatchRepeatedSegment(((Compound)(state[0])), ((Compound)(state[1])), ((Frame)(arg)), ((Environment)(state[2])), ((Globals)(state[3])));
                    break;
                case 6:
                    ret__ = this.MatchRepeatedSegment(((Compound)(state[0])), ((Compound)(state[1])), ((Frame)(arg)), ((Environment)(state[2])), ((Globals)(state[3])));
                    break;
                case 7:
                    ret__ = this.CheckEmptySegmentEnd(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 8:
                    ret__ = this.MatchRestOfList(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 9:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    ret__ = this.BuildSplicedTemplate(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 10:
                    ret__ = this.MatchSingleExpression(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 11:
                    ret__ = this.MatchSequenceRest(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));
                    break;
                case 12:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    ret__ = this.ApplyPatternBody(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
                case 13:
                    InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
                    ret__ = this.ExpandSegmentTemplate(InternalFunction.addjoinresult, ((Globals)(state[0])));
                    break;
            }
            return ret__;
        }
        /// <summary>
        /// Selects which rule apply runs, 0 to 3; set once by the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// env goes to the base ClosureAtom and is the environment every builder extends with match
        /// bindings; globals is not stored.
        /// </summary>
        public RuleClosure3(int cid, Environment env, Globals globals) : 
                base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Runs the rule for closureid against args. On a match, if exp is not
        /// RuleSymbols.CallXOperator, only the first frame is used and the builder's result is
        /// returned directly. If exp is CallXOperator, every frame is mapped through the builder
        /// via flatmap with the builder's label, giving a stream of results. With no match,
        /// CallXOperator gets the empty stream, a SymbolAtom exp is returned unchanged, and any
        /// other exp raises OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable ret__ = null;
            Flowable spec__5693 = null;
            object[] dummy__;
            switch (this.closureid) {
                // Rule 3: a single segment of statements becomes ClassifyStatements((), (),
                // statements).
                case 3:
                    spec__5693 = MatchSingleElement(args, env, globals);
                    // The empty stream is the failure marker throughout; any other value, a frame
                    // or a stream of frames, counts as a match.
                    if ((spec__5693 != KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            ret__ = this.ExpandSegmentTemplate(env.adjoin(((Frame)(spec__5693.getHead()))), globals);
                        }
                        else {
                            dummy__ = new object[] {
                                    globals};
                            ret__ = spec__5693.flatmap(new GenericInternalFunction(this, 13, dummy__));
                        }
                    }
                    break;
                // Rule 2: three segments with a non-empty third one; the first statement of the
                // third segment is moved into the first or second segment.
                case 2:
                    spec__5693 = this.MatchSequence(args, env, globals);
                    if ((spec__5693 != KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            ret__ = this.ApplyPatternBody(env.adjoin(((Frame)(spec__5693.getHead()))), globals);
                        }
                        else {
                            dummy__ = new object[] {
                                    globals};
                            ret__ = spec__5693.flatmap(new GenericInternalFunction(this, 12, dummy__));
                        }
                    }
                    break;
                // Rule 1: declarations, a non-empty segment whose every item is an
                // UpgradeTodoMarker functor form, and an empty segment; the first two are joined
                // into one half of an Epair.
                case 1:
                    spec__5693 = this.MatchListHead(args, env, globals);
                    if ((spec__5693 != KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            ret__ = this.BuildSplicedTemplate(env.adjoin(((Frame)(spec__5693.getHead()))), globals);
                        }
                        else {
                            dummy__ = new object[] {
                                    globals};
                            ret__ = spec__5693.flatmap(new GenericInternalFunction(this, 9, dummy__));
                        }
                    }
                    break;
                // Rule 0: declarations, non-declarations and an empty segment become an Epair of
                // the first two.
                case 0:
                    spec__5693 = this.MatchTemplateHead(args, env, globals);
                    if ((spec__5693 != KStream.theEmptyStream)) {
                        if ((exp != RuleSymbols.CallXOperator)) {
                            ret__ = this.BuildTemplateOutput(env.adjoin(((Frame)(spec__5693.getHead()))), globals);
                        }
                        else {
                            dummy__ = new object[] {
                                    globals};
                            ret__ = spec__5693.flatmap(new GenericInternalFunction(this, 2, dummy__));
                        }
                    }
                    break;
            }
            // This fallback applies only when the chosen matcher gave the empty stream.
            if ((spec__5693 == KStream.theEmptyStream)) {
                if ((exp == RuleSymbols.CallXOperator)) {
                    ret__ = KStream.theEmptyStream;
                }
                else {
                    if ((exp is SymbolAtom)) {
                        ret__ = exp;
                    }
                    else {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return ret__;
        }
        
        /// <summary>
        /// Succeeds only for a one-element list whose element is a SegmentAtom, starting from an
        /// empty frame. Example: ([a b c]) binds Statements to the segment a b c, while () or a
        /// two-element list gives the empty stream.
        /// </summary>
        public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                return this.MatchSegmentElement(exp.car, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Non-segment elements fail the match.
        /// </summary>
        public Flowable MatchSegmentElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchSegmentList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Statements to a SegmentAtom over the list with Compound.nil as its end, so it
        /// spans the whole list; the returned frame is itself the one-frame result.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Statements, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds ClassifyStatements(Segment(), Segment(), Segment(Statements...)) using the
        /// Segment function found in env. crossCons conses each built segment onto the list, so the
        /// arguments come out in the order written: empty, empty, then the bound statements.
        /// </summary>
        public Flowable ExpandSegmentTemplate(Environment env, Globals globals) {
            return env.lookupVariable(RuleSymbols.ClassifyStatements).apply(env.lookupVariable(RuleSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.Statements).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Rule 2 matcher, step 1: the first argument must be a segment and is bound to
        /// Declarations; each resulting frame continues at label 11 with the remaining arguments.
        /// </summary>
        public Flowable MatchSequence(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil)) {
                Flowable spec__5725 = this.MatchTailSegment(exp.car, cframe, env, globals);
                return spec__5725.flatmap(new GenericInternalFunction(this, 11, new object[] {
                                    exp.cdr,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Step 2: the second argument must be a segment and is bound to NonDeclarations; matching
        /// continues at label 10 with what is left.
        /// </summary>
        public Flowable MatchSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp != Compound.nil)) {
                Flowable spec__5726 = this.MatchLeadingSegment(exp.car, cframe, env, globals);
                return spec__5726.flatmap(new GenericInternalFunction(this, 10, new object[] {
                                    exp.cdr,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Step 3: exactly one argument may remain, and it must be a segment.
        /// </summary>
        public Flowable MatchSingleExpression(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                return this.MatchSegmentExpression(exp.car, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchSegmentExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchLeadingElement(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// The third segment must be non-empty: its first item is bound to FirstStat and the rest
        /// to RestStat. Example: segment [s1 s2 s3] gives FirstStat = s1 and RestStat = [s2 s3]. An
        /// empty segment fails rule 2.
        /// </summary>
        public Flowable MatchLeadingElement(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp != Compound.nil)) {
                cframe = cframe.addBinding(new Binding(RuleSymbols.FirstStat, exp.car));
                exp = exp.cdr;
            }
            else {
                return KStream.theEmptyStream;
            }
            return this.BindRemainingSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds RestStat to the list from exp to its end; exp already points past the first item.
        /// </summary>
        public Flowable BindRemainingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.RestStat, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        public Flowable MatchLeadingSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchLeadingSegmentList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchLeadingSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindTailSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds NonDeclarations to the second argument's whole segment.
        /// </summary>
        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.NonDeclarations, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        public Flowable MatchTailSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchTailSegmentList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTailSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindHeadSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Declarations to the first argument's whole segment.
        /// </summary>
        public Flowable BindHeadSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Declarations, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        public Flowable ApplyPatternBody(Environment env, Globals globals) {
            return this.ResolveRuleTemplate(env, globals);
        }
        
        /// <summary>
        /// Decides where FirstStat goes. If it is a functor form headed by FieldsDeclMarker, its
        /// arguments are bound to S2, and a FieldsDeclMarker form rebuilt from S2 is appended to
        /// Declarations. Otherwise FirstStat is bound to XSymbol and appended to NonDeclarations.
        /// Either way the third segment becomes RestStat, one item shorter. Example: Declarations
        /// [d], NonDeclarations [n], FirstStat f and RestStat [r] give ClassifyStatements([d f],
        /// [n], [r]) when f is a FieldsDeclMarker form, else ClassifyStatements([d], [n f], [r]).
        /// </summary>
        public Flowable ResolveRuleTemplate(Environment env, Globals globals) {
            Sexp exp = env.lookupVariable(RuleSymbols.FirstStat).getHead();
            Flowable spec__5729 = null;
            Frame cframe = PairFrame.nil;
            // The new frame is adjoined on top of env, so S2 is looked up alongside the rule-2
            // bindings.
            if (((spec__5729 = this.MatchFunctorExpression(exp, cframe, env, globals)) != KStream.theEmptyStream)) {
                env = env.adjoin(((Frame)(spec__5729.getHead())));
                return env.lookupVariable(RuleSymbols.ClassifyStatements).apply(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.Declarations).crossAppend(env.lookupVariable(RuleSymbols.FieldsDeclMarker).apply(env.lookupVariable(RuleSymbols.S2).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.NonDeclarations).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.RestStat).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals);
            }
            else if (((spec__5729 = this.BindSingleExpression(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)) {
                env = env.adjoin(((Frame)(spec__5729.getHead())));
                return env.lookupVariable(RuleSymbols.ClassifyStatements).apply(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.Declarations).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.NonDeclarations).crossAppend(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.RestStat).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals);
            }
            else {
                // Reached only if neither matcher yields a frame.
                return Globals.FALSE;
            }
        }
        
        /// <summary>
        /// Binds XSymbol to any expression, so this branch takes every FirstStat that the
        /// FieldsDeclMarker check rejected.
        /// </summary>
        public Flowable BindSingleExpression(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, expr));
            return cframe;
        }
        
        /// <summary>
        /// wfeFunctorCheckExpression returns null unless exp passes the check for the given head; a
        /// non-null result is treated as a compound whose cdr is the argument list.
        /// </summary>
        public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.FieldsDeclMarker);
            if ((exp != null)) {
                return this.MatchFunctorArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchFunctorArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindFunctorArguments(exp, exp, cframe, env, globals);
        }
        
        public Flowable BindFunctorArguments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // S2 spans all the form's arguments, so the rebuilt FieldsDeclMarker form keeps them
            // in order.
            cframe = cframe.addBinding(new Binding(RuleSymbols.S2, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Rule 1 matcher, step 1: the first argument must be a segment and is bound to
        /// Declarations; matching continues at label 8.
        /// </summary>
        public Flowable MatchListHead(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil)) {
                Flowable spec__5736 = this.MatchHeadSegment(exp.car, cframe, env, globals);
                return spec__5736.flatmap(new GenericInternalFunction(this, 8, new object[] {
                                    exp.cdr,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Step 2: the second argument must be a segment whose items all pass the UpgradeTodoMarker
        /// check; each frame continues at label 7 with the remaining arguments.
        /// </summary>
        public Flowable MatchRestOfList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp != Compound.nil)) {
                Flowable spec__5737 = this.MatchRestSegment(exp.car, cframe, env, globals);
                return spec__5737.flatmap(new GenericInternalFunction(this, 7, new object[] {
                                    exp.cdr,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Final step for rule 1: exactly one argument must remain, and it must be an empty
        /// SegmentAtom; a non-segment or a non-empty segment fails.
        /// </summary>
        public Flowable CheckEmptySegmentEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                if ((!(exp.car is SegmentAtom) || !((SegmentAtom)(exp.car)).isEmpty())) {
                    return KStream.theEmptyStream;
                }
                else {
                    return cframe;
                }
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchRestSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchRestSegmentList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// The segment must be non-empty. Its first item is checked here, then label 6 passes
        /// exp.cdr as the items still to check and exp as the segment start, so the binding made
        /// later begins at the first item.
        /// </summary>
        public Flowable MatchRestSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp != Compound.nil)) {
                Flowable spec__5730 = this.MatchRepeatedItemSegment(exp.car, cframe, env, globals);
                return spec__5730.flatmap(new GenericInternalFunction(this, 6, new object[] {
                                    exp.cdr,
                                    exp,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Binds NonDeclarations to a SegmentAtom from iseg to exp, then checks each remaining
        /// item. The SegmentAtom is bound before the loop and widened in place by setEnd after each
        /// accepted item, so the bound segment grows with the scan. Item frames go into cframe2,
        /// but the frame returned is cframe. If an item fails, exp still holds it and CheckListEnd
        /// fails. Example: [t1 t2 t3], all marker forms, binds t1 through the end; [t1 x] fails at
        /// x.
        /// </summary>
        public Flowable MatchRepeatedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable spec__5731 = null;
            Frame cframe2 = cframe;
            SegmentAtom newSegment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(RuleSymbols.NonDeclarations, newSegment));
            object[] _continuation_0__;
            while ((exp != Compound.nil)) {
                if ((spec__5731 = this.MatchRepeatedItem(exp.car, cframe2, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if ((spec__5731.isSingletonStream())) {
                        cframe2 = ((Frame)(spec__5731.getHead()));
                    }
                    else {
                        // A multi-frame item result hands the rest of the loop to label 5, which
                        // restarts this method with the already advanced exp.
                        _continuation_0__ = new object[] {
                                exp,
                                iseg,
                                env,
                                globals};
                        return spec__5731.flatmap(new GenericInternalFunction(this, 5, _continuation_0__));
                    }
                }
                else {
                    return this.CheckListEnd(exp, cframe, env, globals);
                }
                newSegment.setEnd(exp);
            }
            return this.CheckListEnd(exp, cframe, env, globals);
        }
        
        public Flowable MatchRepeatedItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return this.MatchFunctorArgumentList(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Checks the segment's first item; later items go through MatchRepeatedItem, which applies
        /// the same UpgradeTodoMarker check.
        /// </summary>
        public Flowable MatchRepeatedItemSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return this.MatchNamedFunctor(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Succeeds with cframe only when every item was consumed.
        /// </summary>
        public Flowable CheckListEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp == Compound.nil)) {
                return cframe;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// An item qualifies only if it passes the functor check for UpgradeTodoMarker; its
        /// arguments are then walked by MatchArgumentSequence.
        /// </summary>
        public Flowable MatchFunctorArgumentList(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.UpgradeTodoMarker);
            if ((exp != null)) {
                return this.MatchFunctorArgumentsFrom(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchFunctorArgumentsFrom(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.MatchArgumentSequence(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Walks the form's arguments. KeepFrame accepts each one without adding bindings, so the
        /// list is consumed item by item, and the incoming frame is returned once exp reaches nil.
        /// An empty argument list returns the frame at once. Label 4 resumes the walk if an
        /// argument yields several frames.
        /// </summary>
        public Flowable MatchArgumentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable spec__5732 = null;
            Frame cframe2 = cframe;
            while ((exp != Compound.nil)) {
                if ((spec__5732 = this.KeepFrame(exp.car, cframe2, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if ((spec__5732.isSingletonStream())) {
                        cframe2 = ((Frame)(spec__5732.getHead()));
                    }
                    else {
                        return spec__5732.flatmap(new GenericInternalFunction(this, 4, new object[] {
                                            exp,
                                            iseg,
                                            env,
                                            globals}));
                    }
                }
                else {
                    return this.CheckArgumentsEnd(exp, cframe, env, globals);
                }
            }
            return this.CheckArgumentsEnd(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Accepts any argument and returns the frame unchanged.
        /// </summary>
        public Flowable KeepFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return cframe;
        }
        
        public Flowable CheckArgumentsEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp == Compound.nil)) {
                return cframe;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Applies the same UpgradeTodoMarker check as MatchFunctorArgumentList to the segment's
        /// first item; its arguments go to MatchNamedFunctorSequence.
        /// </summary>
        public Flowable MatchNamedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.UpgradeTodoMarker);
            if ((exp != null)) {
                return this.MatchNamedFunctorArguments(((Compound)(exp)).cdr, cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchNamedFunctorArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.MatchNamedFunctorSequence(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same walk as MatchArgumentSequence, with KeepFrameItem and continuation label 3.
        /// </summary>
        public Flowable MatchNamedFunctorSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            Flowable spec__5733 = null;
            Frame cframe2 = cframe;
            while ((exp != Compound.nil)) {
                if ((spec__5733 = this.KeepFrameItem(exp.car, cframe2, env, globals)) != KStream.theEmptyStream) {
                    exp = exp.cdr;
                    if ((spec__5733.isSingletonStream())) {
                        cframe2 = ((Frame)(spec__5733.getHead()));
                    }
                    else {
                        return spec__5733.flatmap(new GenericInternalFunction(this, 3, new object[] {
                                            exp,
                                            iseg,
                                            env,
                                            globals}));
                    }
                }
                else {
                    return this.CheckNamedFunctorEnd(exp, cframe, env, globals);
                }
            }
            return this.CheckNamedFunctorEnd(exp, cframe, env, globals);
        }
        
        public Flowable KeepFrameItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return cframe;
        }
        
        public Flowable CheckNamedFunctorEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp == Compound.nil)) {
                return cframe;
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// The first argument of rule 1 must be a segment.
        /// </summary>
        public Flowable MatchHeadSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchHeadSegmentList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchHeadSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindLeadingSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Declarations to the whole first segment.
        /// </summary>
        public Flowable BindLeadingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Declarations, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds Epair(Segment(Declarations... NonDeclarations...), Segment()). crossAppend chains
        /// the two bound segments into one argument list ending in nil, so the marker items follow
        /// the declarations and the pair's second half is empty. Example: [d1] and [t1 t2] give
        /// Epair([d1 t1 t2], []).
        /// </summary>
        public Flowable BuildSplicedTemplate(Environment env, Globals globals) {
            return env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.Declarations).crossAppend(env.lookupVariable(RuleSymbols.NonDeclarations).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        }
        
        /// <summary>
        /// Rule 0 matcher, step 1: the first argument must be a segment and is bound to
        /// Declarations; matching continues at label 1.
        /// </summary>
        public Flowable MatchTemplateHead(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil)) {
                Flowable spec__5734 = this.MatchTemplateLeadSegment(exp.car, cframe, env, globals);
                return spec__5734.flatmap(new GenericInternalFunction(this, 1, new object[] {
                                    exp.cdr,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Step 2: the second argument must be a segment and is bound to NonDeclarations with no
        /// check on its items; matching continues at label 0.
        /// </summary>
        public Flowable MatchTemplateTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            if ((exp != Compound.nil)) {
                Flowable spec__5735 = this.MatchTemplateSegment(exp.car, cframe, env, globals);
                return spec__5735.flatmap(new GenericInternalFunction(this, 0, new object[] {
                                    exp.cdr,
                                    env,
                                    globals}));
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        /// <summary>
        /// Final step for rule 0: the same check as CheckEmptySegmentEnd, exactly one remaining
        /// argument that is an empty segment.
        /// </summary>
        public Flowable CheckTemplateSegmentEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                if ((!(exp.car is SegmentAtom) || !((SegmentAtom)(exp.car)).isEmpty())) {
                    return KStream.theEmptyStream;
                }
                else {
                    return cframe;
                }
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTemplateSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchTemplateSegmentList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTemplateSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindTemplateSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// NonDeclarations spans the whole second segment, unlike rule 1, where every item must be
        /// an UpgradeTodoMarker form.
        /// </summary>
        public Flowable BindTemplateSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.NonDeclarations, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
        
        /// <summary>
        /// Builds Epair(Segment(Declarations...), Segment(NonDeclarations...)), keeping the two
        /// segments apart. Example: [d1 d2] and [n1] give Epair([d1 d2], [n1]).
        /// </summary>
        public Flowable BuildTemplateOutput(Environment env, Globals globals) {
            return env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.Declarations).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.NonDeclarations).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
        }
        
        public Flowable MatchTemplateLeadSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if ((exp is SegmentAtom)) {
                return this.MatchTemplateLeadList(((Compound)(((SegmentAtom)(exp)).segmentValue())), cframe, env, globals);
            }
            else {
                return KStream.theEmptyStream;
            }
        }
        
        public Flowable MatchTemplateLeadList(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindTemplateLead(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Declarations to the whole first segment.
        /// </summary>
        public Flowable BindTemplateLead(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(RuleSymbols.Declarations, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }
    }
}
