/*
 * Installs a pattern-matching type constructor in a Kablok environment and matches a list by
 * finding its last element. Constructing an instance binds it under VjSwitchLabel. execbody then
 * sets up rule variables in a fixed order: append rules, core rules, a call to Myself, and two
 * MatchClosure entries, forcing each define's stream before the next step. ApplyRuleCases picks
 * the shape of a nested Segment call from the keyword that the head of CaseToken names, trying
 * eleven keyword predicates in order. match enters MatchSequence, which walks the list and yields
 * a frame binding Values to a SegmentAtom and Expression to the last element; call resumes that
 * walk lazily through a GenericPromise.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

/// <summary>
/// Type constructor keyed on CaseToken whose match accepts any non-empty list, splitting it into a
/// leading segment and a final element.
/// </summary>
[Serializable()]
public class SegmentPatternMatcher: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
    
    
    /// <summary>
    /// Binds a fresh instance under functor in env and returns the define's stream unforced, so the
    /// caller decides when it runs; the constructor also binds the same instance under
    /// VjSwitchLabel.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Register(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        return env.defineVariable(functor, new SegmentPatternMatcher(env, globals));
    }
    
    /// <summary>
    /// Order matters: the Myself application below looks up a variable that DefineCoreRules
    /// creates, so both define steps must run first.
    /// </summary>
    public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // Append rules go first; building EmbeddedComments evaluates ApplyRuleCases, which needs
        // Segment to be resolvable in env at this point.
        DefineAppendRules(env, globals).forceAllSolutions();
        DefineCoreRules(env, globals).forceAllSolutions();
        // Applies the value of Myself (RuleStep label 2) to a one-element list holding the value
        // of Self, and forces every solution so its effects happen now rather than on demand.
        env.lookupVariable(TranslatorSymbols.Myself).apply(env.lookupVariable(TranslatorSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
        // ToType and Trans share the MatchClosure type but get labels 0 and 2; the label selects
        // which case the closure runs.
        env.defineVariable(TranslatorSymbols.ToType, new MatchClosure(0, env, globals));
        env.defineVariable(TranslatorSymbols.Trans, new MatchClosure(2, env, globals));
    }
    
    /// <summary>
    /// Defines TSelf and MyType as the empty list and binds Myself and Clone to RuleStep labels 2
    /// and 3. The last define is returned unforced so execbody can force it.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineCoreRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        env.defineVariable(TranslatorSymbols.TSelf, Compound.nil).forceAllSolutions();
        env.defineVariable(TranslatorSymbols.Myself, new RuleStep(2, env, globals)).forceAllSolutions();
        env.defineVariable(TranslatorSymbols.MyType, Compound.nil).forceAllSolutions();
        return env.defineVariable(TranslatorSymbols.Clone, new RuleStep(3, env, globals));
    }
    
    /// <summary>
    /// Builds EmbeddedComments, then binds SetEmbeddedComments and GetEmbeddedComments to RuleStep
    /// labels 0 and 1, continuing the label numbering used in DefineCoreRules.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAppendRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // The stream from ApplyRuleCases is turned into a list with crossAppend onto nil and
        // passed to whatever EmbeddedCommentsToken is bound to. The outer define is forced so
        // EmbeddedComments exists before the next two defines.
        env.defineVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(ApplyRuleCases(env, globals).crossAppend(Compound.nil), null, globals)).forceAllSolutions();
        env.defineVariable(TranslatorSymbols.SetEmbeddedComments, new RuleStep(0, env, globals)).forceAllSolutions();
        return env.defineVariable(TranslatorSymbols.GetEmbeddedComments, new RuleStep(1, env, globals));
    }
    
    /// <summary>
    /// Chooses a nested Segment call by keyword. The head of CaseToken is tested against eleven
    /// keyword predicates in a fixed order, and the first match wins. Each branch applies Segment
    /// to a list of N inner Segment() results. For example, a While head gives Segment(Segment(),
    /// Segment()) with N = 2, Catch gives N = 3, and Try gives N = 1.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRuleCases(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // Only the head of CaseToken is inspected; the rest of that list does not affect which
        // branch is taken.
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp hd = TranslatorSymbols.CaseToken.getHead();
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable foundvalue = null;
        // Failure is detected by reference comparison with the shared KStream.theEmptyStream. On
        // success a predicate returns the frame it was given (here PairFrame.nil) as the stream,
        // and its head is cast back to Frame and adjoined.
        if ((object)(foundvalue = MatchKeywordOne(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // While branch: the inner list has two Segment() results, built by crossCons onto nil
            // from the innermost element outward.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else if ((object)(foundvalue = MatchKeywordTwo(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Try branch: the inner list has a single Segment() result.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        } else if ((object)(foundvalue = MatchKeywordThree(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Catch branch: the inner list has three Segment() results.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
        } else if ((object)(foundvalue = MatchKeywordFour(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Finally branch: the inner list has two Segment() results, the same shape as While.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else if ((object)(foundvalue = MatchKeywordFive(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // If branch: three Segment() results, the same shape as Catch.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
        } else if ((object)(foundvalue = MatchKeywordSix(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Do branch: three Segment() results.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
        } else if ((object)(foundvalue = MatchKeywordSeven(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // For branch: two Segment() results.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else if ((object)(foundvalue = MatchKeywordEight(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Switch branch: two Segment() results.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else if ((object)(foundvalue = MatchKeywordNine(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Case branch: Segment is applied directly to the empty list with no nested calls,
            // which is the same call the fallback below makes.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals);
        } else if ((object)(foundvalue = MatchKeywordTen(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Class declaration branch: one Segment() result, the same shape as Try.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        } else if ((object)(foundvalue = MatchKeywordEleven(hd, PairFrame.nil, env, globals)) != (object)KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
            // Method declaration branch: one Segment() result.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        }
        // No keyword matched. The empty frame's head is adjoined so env is extended the same way
        // as in the matched branches before Segment is applied to the empty list.
        foundvalue = PairFrame.nil;
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) foundvalue.getHead());
        return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals);
    }
    
    /// <summary>
    /// Each MatchKeyword predicate accepts expr if it equals its token, either bare or as the inner
    /// expression of a typed expression. It returns cframe unchanged on success and theEmptyStream
    /// otherwise, and adds no bindings. This one tests MethodDeclToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEleven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.MethodDeclToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts ClassDeclToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTen(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.ClassDeclToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts CaseToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordNine(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.CaseToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.CaseToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts SwitchToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEight(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.SwitchToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.SwitchToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts ForToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSeven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.ForToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.ForToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts DoToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSix(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.DoToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.DoToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts IfToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFive(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.IfToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.IfToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts FinallyToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFour(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.FinallyToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.FinallyToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts CatchToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordThree(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.CatchToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.CatchToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts TryToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTwo(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.TryToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.TryToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Accepts WhileToken, bare or typed; otherwise returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        if (!(expr.equalp(TranslatorSymbols.WhileToken)
                    
                    || (expr.typedExpressionp()
                        && expr.getExpression().equalp(TranslatorSymbols.WhileToken)))) {
            return KStream.theEmptyStream;
        }
        return cframe;
    }
    
    /// <summary>
    /// Starts the search with exp as both the remaining list and the segment start, from an empty
    /// frame.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame _cframe = PairFrame.nil;
        return MatchSequence(exp, exp, _cframe, env, globals);
    }
    
    /// <summary>
    /// Walks exp cell by cell until a single cell remains, then yields a frame with Values bound to
    /// a segment from iseg and Expression bound to that last element. For (a b c), exp moves to (b
    /// c), then (c). The match binds Expression to c, and the segment end is set to the (c) cell.
    /// The deferred retry then restarts at nil and finds nothing, so each list gives at most one
    /// frame. An empty list gives the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // Kept so the resumed search in call starts from the frame before this call's Values
        // binding, and does not stack a second Values binding on it.
        Zenletia.Kablok.Runtime.evaluator.environments.Frame original_cframe = cframe;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable foundvalue = null;
        // The segment begins at iseg, and its end starts at the current exp and is moved as the
        // loop advances.
        Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg = new SegmentAtom(iseg, exp);
        cframe = cframe.addBinding(new Binding(TranslatorSymbols.Values, seg));
        while(exp != Compound.nil) {
            // Only the last cell of the list can succeed here; every earlier cell fails the
            // single-element test.
            if ((object)(foundvalue = MatchSingleElement(exp, cframe, env, globals)) != (object)KStream.theEmptyStream) {
                // Returns the match lazily interleaved with a promise. The promise holds the
                // current cell, iseg and the original frame, and when forced it re-enters
                // MatchSequence through call label 0 with the cell after this one.
                return foundvalue.interleave(new GenericPromise(this, 0, new object[] { exp, iseg, original_cframe, env, globals }));
            }
            // Advance one cell and move the segment end along with it.
            exp = exp.cdr;
            seg.setEnd(exp);
        }
        // Reached only when exp is nil, so this returns the empty stream; for empty input it is
        // the whole result.
        return MatchSingleElement(exp, cframe, env, globals);
    }
    
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
        // True only for a one-cell list, such as (c), whose car is then bound as Expression.
        if (exp != Compound.nil
                && exp.cdr == Compound.nil) {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.Expression, exp.car));
            return cframe;
        }
        return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Resumes deferred work for GenericPromise. Label 0 unpacks the state array in the order
    /// MatchSequence built it: cell, segment start, frame, environment, globals. It continues from
    /// the cdr of the saved cell. Any other label returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable foundvalue = null;
        switch(label) {
            case 0:
                foundvalue = MatchSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                break;
        }
        return foundvalue;
    }
    
    /// <summary>
    /// Passes CaseToken to the base constructor and keeps e and g as the instance's env and
    /// globals.
    /// </summary>
    public SegmentPatternMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : 
            base(TranslatorSymbols.CaseToken) {
        this.env = e;
        this.globals = g;
        // The type tag and the variable defined on the next line use the same symbol, so the
        // instance is reachable in e under VjSwitchLabel as soon as it is constructed.
        this.type = TranslatorSymbols.VjSwitchLabel;
        e.defineVariable(TranslatorSymbols.VjSwitchLabel, this);
    }
}
