/*
 * Defines a TypeConstructor that matches a six-part declaration list and, when its body runs,
 * installs rules, predicates and state variables into its environment. match walks the list left
 * to right through a chain of matcher methods joined by flatmap continuations. Each step adds one
 * binding (Modifiers, ReturnType, NameSymbol, Params, Throws, Body) to a frame, and call routes
 * each continuation label to the next step. execbody runs three definition groups in a fixed
 * order, calls the rule stored under Myself, and then defines the remaining variables, some of
 * which read symbols that match binds. MatchFormPattern picks how many empty segments to nest into
 * the EmbeddedComments value by testing which keyword symbol the head of DollarMethodDecl equals.
 */
using System;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq
{

/// <summary>
/// One instance ends up bound under two names: the functor given to Define, and VjBodyDecl, which
/// the constructor binds. Both names refer to the same object, which keeps the env and globals it
/// was built with.
/// </summary>
[System.Serializable]
public class PatternCaseForm : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
{
    /// <summary>
    /// Creates the form and binds it under functor in env. The Flowable returned is
    /// defineVariable's own result and is not forced here; execbody forces its own definitions with
    /// forceAllSolutions.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        env.defineVariable(functor, new PatternCaseForm(env, globals));

    public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // The three groups run in this order. DefineSegmentRules must finish before the next
        // statement, because that statement looks up Myself and only DefineSegmentRules defines
        // it. Each group returns its last definition, so forcing here also completes that final
        // binding.
        DefineFormRules(env, globals).forceAllSolutions();
        DefineListRules(env, globals).forceAllSolutions();
        DefineSegmentRules(env, globals).forceAllSolutions();
        // Builds a one-element argument list holding the current value of Self (crossCons onto
        // nil) and applies the AssertionRule stored under Myself to it. The null second argument
        // is passed through unchanged, and the result is forced immediately.
        env.lookupVariable(SymbolRegistry.Myself).apply(env.lookupVariable(SymbolRegistry.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        // SyntaxRuleClosure indexes 0 and 1 are bound here; indexes 2 and 3 are bound further
        // down, under SetEnvironment and RestoreEnvironment.
        env.defineVariable(SymbolRegistry.AdjustSegSize, new SyntaxRuleClosure(0, env, globals));
        env.defineVariable(SymbolRegistry.ToType, new SyntaxRuleClosure(1, env, globals));
        // OldMethod, OldSection and OldMethodName start out as the empty list.
        env.defineVariable(SymbolRegistry.OldMethod, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
        env.defineVariable(SymbolRegistry.OldSection, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
        env.defineVariable(SymbolRegistry.OldMethodName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
        // Copies the value InsideFunction has at this point into OldInsideFunction. Later
        // rebinding of InsideFunction does not change this copy.
        env.defineVariable(SymbolRegistry.OldInsideFunction, env.lookupVariable(SymbolRegistry.InsideFunction));
        // CompleteMethodName starts from a fixed resource string rather than from anything match
        // bound.
        env.defineVariable(SymbolRegistry.CompleteMethodName, ResourceStrings.InitialMethodName);
        // TranslatedName is GeneralNameCorrection applied to a one-element list holding
        // NameSymbol's value. NameSymbol is the symbol match binds to the third element of its
        // input. Unlike most applications in this method, this one is stored without being forced.
        env.defineVariable(SymbolRegistry.TranslatedName, env.lookupVariable(SymbolRegistry.GeneralNameCorrection).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
        // Overrided starts as the runtime's FALSE value.
        env.defineVariable(SymbolRegistry.Overrided, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
        env.defineVariable(SymbolRegistry.SetEnvironment, new SyntaxRuleClosure(2, env, globals));
        env.defineVariable(SymbolRegistry.RestoreEnvironment, new SyntaxRuleClosure(3, env, globals));
        // the_sexecuting pairs SetContextClassification with ReturnType's current value to form a
        // callable. That callable is then applied to a one-element list holding TypeName and
        // forced. ReturnType is the symbol match binds to the second element of its input.
        Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolRegistry.SetContextClassification, env.lookupVariable(SymbolRegistry.ReturnType)).apply(env.lookupVariable(SymbolRegistry.TypeName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        // NumberedPredicate indexes 0 to 3 are bound in ascending order across these four lines.
        env.defineVariable(SymbolRegistry.GetOverridedModifier, new NumberedPredicate(0, env, globals));
        env.defineVariable(SymbolRegistry.IsReferenceMethod, new NumberedPredicate(1, env, globals));
        env.defineVariable(SymbolRegistry.IsReferenceMethod, new NumberedPredicate(2, env, globals));
        env.defineVariable(SymbolRegistry.StandardMethodTrans, new NumberedPredicate(3, env, globals));
        // SpecialFormClosure indexes 0 and 7 are the only two used in this method.
        env.defineVariable(SymbolRegistry.PreProcess, new SpecialFormClosure(0, env, globals));
        env.defineVariable(SymbolRegistry.IsVariableArgs, new SpecialFormClosure(7, env, globals));
        // IndexedAction indexes 0 to 3 are bound in ascending order across these four lines.
        env.defineVariable(SymbolRegistry.IsVariableArgs, new IndexedAction(0, env, globals));
        env.defineVariable(SymbolRegistry.FindOverridenMethodFromParent, new IndexedAction(1, env, globals));
        env.defineVariable(SymbolRegistry.FindOverridenMethodFromParent, new IndexedAction(2, env, globals));
        env.defineVariable(SymbolRegistry.CutOverride, new IndexedAction(3, env, globals));
        // RuleClosure indexes 0 and 1 are bound last, after every other definition in this method.
        env.defineVariable(SymbolRegistry.FindOverridenMethod, new RuleClosure(0, env, globals));
        env.defineVariable(SymbolRegistry.Trans, new RuleClosure(1, env, globals));
    }

    /// <summary>
    /// Binds TSelf and MyType to the empty list, and Myself and Clone to AssertionRule indexes 2
    /// and 3. The first three definitions are forced here. The Clone definition is returned
    /// unforced, so the caller must force it.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSegmentRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // TSelf must be defined before Myself within this group; keep the order if these lines are
        // changed.
        env.defineVariable(SymbolRegistry.TSelf, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
        env.defineVariable(SymbolRegistry.Myself, new AssertionRule(2, env, globals)).forceAllSolutions();
        env.defineVariable(SymbolRegistry.MyType, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
        return env.defineVariable(SymbolRegistry.Clone, new AssertionRule(3, env, globals));
    }

    /// <summary>
    /// Sets up header and footer comment storage. Each starts as its own Segment() value, with
    /// accessors ProducerRule 2 and 3 for the header and AssertionRule 0 and 1 for the footer. Only
    /// the final definition is returned unforced, for the caller to force.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineListRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // Segment is applied to an empty argument list, so HeaderComments starts as an empty
        // segment. FooterComments below gets a separate call, so the two are distinct values.
        env.defineVariable(SymbolRegistry.HeaderComments, env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
        env.defineVariable(SymbolRegistry.AddHeaderComments, new ProducerRule(2, env, globals)).forceAllSolutions();
        env.defineVariable(SymbolRegistry.GetHeaderComments, new ProducerRule(3, env, globals)).forceAllSolutions();
        env.defineVariable(SymbolRegistry.FooterComments, env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions();
        env.defineVariable(SymbolRegistry.AddFooterComments, new AssertionRule(0, env, globals)).forceAllSolutions();
        return env.defineVariable(SymbolRegistry.GetFooterComments, new AssertionRule(1, env, globals));
    }

    /// <summary>
    /// Computes EmbeddedComments and binds its setter and getter, ProducerRule indexes 0 and 1. It
    /// runs first in execbody, so MatchFormPattern sees env before the list and segment groups have
    /// defined anything.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineFormRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // MatchFormPattern's result is appended onto nil and passed as the argument list to
        // DollarEmbeddedComments. That application is stored as EmbeddedComments and forced.
        env.defineVariable(SymbolRegistry.EmbeddedComments, env.lookupVariable(SymbolRegistry.DollarEmbeddedComments).apply(MatchFormPattern(env, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
        env.defineVariable(SymbolRegistry.SetEmbeddedComments, new ProducerRule(0, env, globals)).forceAllSolutions();
        return env.defineVariable(SymbolRegistry.GetEmbeddedComments, new ProducerRule(1, env, globals));
    }

    /// <summary>
    /// Returns a Segment whose nesting depends on which keyword symbol the head of DollarMethodDecl
    /// equals. The first matcher that succeeds decides, tested in this order: While, Try, Catch,
    /// Finally, If, Do, For, Switch, Case, ClassDecl, MethodDecl. Nested empty segments per match:
    /// While 2, Try 1, Catch 3, Finally 2, If 3, Do 3, For 2, Switch 2, Case 0, ClassDecl 1,
    /// MethodDecl 1, and 0 when nothing matches.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFormPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // The value tested comes from DollarMethodDecl's head, not from a parameter. The branch
        // taken therefore depends only on that symbol's current value.
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp t1606 = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarMethodDecl).getHead();
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable s = null;
        Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        // Each matcher starts from PairFrame.nil. It returns that frame on success or
        // theEmptyStream on failure, and failure is detected by reference comparison with
        // theEmptyStream.
        if (!ReferenceEquals(s = MatchFormKeyword(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            // The successful stream's head is adjoined as a frame before the Segment lookups, so
            // those lookups resolve in the extended environment.
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // While yields Segment applied to a two-element list; each element is Segment applied
            // to no arguments.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordMinusOne(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // Try yields Segment wrapping a one-element list of one empty Segment().
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordZero(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // Catch yields Segment wrapping a three-element list of empty Segment() values.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordOne(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // Finally yields Segment wrapping two empty Segment() values.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordTwo(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // If yields Segment wrapping three empty Segment() values. For example, if the head is
            // DollarIf, the first four tests return theEmptyStream, the fifth succeeds, and this
            // list of three is built.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordThree(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // Do yields the same three-element shape as If.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordFour(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // For yields Segment wrapping two empty Segment() values.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordFive(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // Switch yields Segment wrapping two empty Segment() values.
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordSix(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // Case yields a bare Segment() with no nested list, the same shape as the no-match
            // result.
            return env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordSeven(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // ClassDecl yields Segment wrapping a single empty Segment().
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        else if (!ReferenceEquals(s = MatchKeywordEight(t1606, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
        {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            // MethodDecl yields Segment wrapping a single empty Segment().
            return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }
        else
        {
            // When no keyword matched, s is reset to the empty frame so the adjoin step still has
            // a frame to add. The result is a plain Segment().
            s = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead());
            return env.lookupVariable(SymbolRegistry.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
    }

    /// <summary>
    /// Keyword test for DollarMethodDecl. The other MatchKeyword methods and MatchFormKeyword
    /// follow the same pattern, each with its own symbol. env and globals are accepted for a
    /// uniform signature, and none of these tests reads them.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEight(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        // Passes when expr equals the symbol itself, or when expr is a typed expression whose
        // inner expression equals it. Any other value fails, including a typed expression wrapping
        // something else.
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarMethodDecl) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarMethodDecl))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // On success the incoming frame is returned unchanged as the result stream; no binding is
        // added.
        return cframe;
    }

    /// <summary>
    /// Same test as MatchKeywordEight, against DollarClassDecl.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSeven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarClassDecl) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarClassDecl))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarCase.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSix(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarCase) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarCase))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarSwitch.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFive(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarSwitch) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarSwitch))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarFor.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFour(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarFor) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarFor))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarDo.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordThree(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarDo) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarDo))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarIf.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTwo(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarIf) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarIf))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarFinally.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarFinally) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarFinally))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarCatch.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordZero(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarCatch) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarCatch))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarTry.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordMinusOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarTry) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarTry))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Same test, against DollarWhile. MatchFormPattern tries this one first.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFormKeyword(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (    !expr.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarWhile) &&
                ( !expr.typedExpressionp() || !expr.getExpression().equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolRegistry.DollarWhile))
        )
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
    }

    /// <summary>
    /// Matches a list of exactly six elements: a Modifiers form, a return type, a name, a ParamList
    /// form, a Throws form and a body. Example: for (m r n p t b), Modifiers is bound to a segment
    /// of m's operands, ReturnType to r, NameSymbol to n, Params to a segment of p's operands,
    /// Throws to a segment of t's operands, and Body to b. A list with five or seven elements gives
    /// no solutions.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        Zenletia.Kablok.Runtime.evaluator.environments.Frame t = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        // An empty list fails at once. Otherwise each frame from the Modifiers step is handed to
        // call with label 2, together with state holding the rest of the list, env and globals.
        if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return MatchOptionalOperand(exp.car, t, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { exp.cdr, env, globals }));
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// Second stage: binds the first two remaining elements as ReturnType and NameSymbol, then
    /// matches the third as a ParamList form. Running out of elements at any of these three points
    /// returns theEmptyStream. Each frame from the ParamList step continues through call with label
    /// 1.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
        {
            // ReturnType is bound to whatever the element is. It is taken as it stands, with no
            // shape check.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.ReturnType, exp.car));
            exp = exp.cdr;
        }
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.NameSymbol, exp.car));
            exp = exp.cdr;
        }
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // After ReturnType and NameSymbol, at least one more element must remain for the ParamList
        // form, or the match fails.
        if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return MatchSegmentOperand(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// Third stage: the next element must be a Throws form. Each resulting frame continues through
    /// call with label 0 and the elements after it.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequencePattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return MatchSingleOperand(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// Final stage: passes only when exactly one element remains, which is bound as Body. Example:
    /// if two elements remain, exp.cdr is not nil and the whole match yields no solutions.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (!ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
        {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.Body, exp.car));
            return cframe;
        }
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// wfeFunctorCheckExpression returns null when exp is not a Throws form, which fails this step.
    /// Otherwise the returned value is cast to Compound, and its cdr, the elements after the first,
    /// becomes the Throws content.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (!ReferenceEquals(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarThrows), null))
            return MatchSingleBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// The same list is passed as both arguments to BindSingleVariable.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        BindSingleVariable(exp, exp, cframe, env, globals);

    /// <summary>
    /// Wraps the whole operand list in a SegmentAtom with an empty tail and binds it to Throws. The
    /// value of the assignment expression, the extended frame, is the one-solution result.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.Throws, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

    /// <summary>
    /// A null result from wfeFunctorCheckExpression means the element is not a ParamList form, and
    /// the step fails. Otherwise the form's cdr goes on as the parameter list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (!ReferenceEquals(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarParamList), null))
            return MatchSegmentBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// The same list is passed as both arguments to BindSegmentVariable.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        BindSegmentVariable(exp, exp, cframe, env, globals);

    /// <summary>
    /// Binds Params to a SegmentAtom over the full operand list with an empty tail. An empty
    /// operand list still binds, to an empty segment.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.Params, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

    /// <summary>
    /// First stage of match: the first element must be a Modifiers form, or the match fails. Its
    /// cdr becomes the modifier list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
        if (!ReferenceEquals(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarModifiers), null))
            return MatchOptionalBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
        else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// The same list is passed as both arguments to BindOptionalVariable.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        BindOptionalVariable(exp, exp, cframe, env, globals);

    /// <summary>
    /// Binds Modifiers to a SegmentAtom over the operand list with an empty tail. The returned
    /// frame is the one that match feeds into label 2.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOptionalVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolRegistry.Modifiers, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

    /// <summary>
    /// Continuation dispatcher used by flatmap. state always holds the remaining list, env and
    /// globals, in that order, and arg is the frame produced by the previous step. Label 2 leads to
    /// MatchPairPattern, 1 to MatchSequencePattern, and 0 to MatchSingleElement.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
    {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
        switch(label)
        {
        case 0:
            tmp = MatchSingleElement((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        case 1:
            tmp = MatchSequencePattern((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        case 2:
            tmp = MatchPairPattern((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
            break;
        // An unknown label returns null rather than theEmptyStream.
        default: break;
        }
        return tmp;
    }

    /// <summary>
    /// The base constructor receives DollarMethodDecl. The instance keeps e and g for later
    /// execution, takes VjBodyDecl as its type, and binds itself under VjBodyDecl in e as soon as
    /// it is constructed.
    /// </summary>
    public PatternCaseForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(SymbolRegistry.DollarMethodDecl)
    {
        this.env = e;
        this.globals = g;
        this.type = SymbolRegistry.VjBodyDecl;
        // This definition is made on the environment passed in, not on the one stored under the
        // functor by Define, although both may be the same object.
        e.defineVariable(SymbolRegistry.VjBodyDecl, this);
    }
}

}
