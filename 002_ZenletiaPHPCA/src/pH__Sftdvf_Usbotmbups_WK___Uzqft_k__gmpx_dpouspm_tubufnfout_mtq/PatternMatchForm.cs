/*
 * Defines a special form whose match method checks a list against a fixed shape and binds S1, S2,
 * S3 and Expression in a frame. The shape is a leading segment, then a default form with nothing
 * after its functor, then one element, then a segment, then a final element. Matching is a chain
 * of small steps over lazy streams: each step returns a frame on success or the empty stream on
 * failure. Retries and continuations are queued as GenericPromise or GenericInternalFunction
 * objects whose integer labels route back through call. When the form's body runs, execbody
 * defines a group of helper variables in the environment. It picks a nesting of Segment calls by
 * testing the head of CaseToken against keyword tokens in a fixed order.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils.inout;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using iByteCode = Zenletia.Kablok.Runtime.evaluator.ByteCode;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{

    /// <summary>
    /// The base is built from CaseToken. The constructor registers each instance under
    /// VjSwitchLabel, and Install also defines it under the symbol it is given.
    /// </summary>
    [System.Serializable]
    public class PatternMatchForm : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// Creates the form over env and globals and defines it under functor. Because the
        /// constructor already defined it under VjSwitchLabel, the same instance is reachable by
        /// both names afterwards. The returned stream is whatever defineVariable gives, and is left
        /// for the caller.
        /// </summary>
        public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Install(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return
                env.defineVariable(functor, new PatternMatchForm(env, globals));
        }
        /// <summary>
        /// Order matters here: DefineMatchRules runs first and DefineSupportRules second. Myself is
        /// looked up only after DefineSupportRules has defined it. Each of the first three streams
        /// is forced, so its definitions take effect before the next step reads the environment.
        /// </summary>
        public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            DefineMatchRules(env, globals).forceAllSolutions();
            DefineSupportRules(env, globals).forceAllSolutions();
            // Applies Myself to a one-element argument list built from the current value of Self.
            // Self is only looked up here, never defined.
            env.lookupVariable(TranslatorSymbols.Myself).apply(env.lookupVariable(TranslatorSymbols.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            // ToType is defined twice in a row, with labels 0 and 2; which one a later lookup sees
            // is decided by defineVariable. The streams returned by these three definitions are
            // discarded.
            env.defineVariable(TranslatorSymbols.ToType, new RuleClosure5(0, env, globals));
            env.defineVariable(TranslatorSymbols.ToType, new RuleClosure5(2, env, globals));
            env.defineVariable(TranslatorSymbols.Trans, new RuleClosure5(3, env, globals));
        }
        /// <summary>
        /// Binds TSelf and MyType to the empty list, and Myself and Clone to ValueClosure instances
        /// with labels 2 and 3; labels 0 and 1 are used in DefineMatchRules. The first three
        /// definitions are forced here, and the last one's stream is returned for execbody to
        /// force.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSupportRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.TSelf, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.Myself, new ValueClosure(2, env, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.MyType, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
            return
                env.defineVariable(TranslatorSymbols.Clone, new ValueClosure(3, env, globals));
        }
        /// <summary>
        /// Defines EmbeddedComments as the value of EmbeddedCommentsToken applied to the Segment
        /// structure that DispatchPattern chooses, appended to the empty list. It then binds
        /// SetEmbeddedComments and GetEmbeddedComments to ValueClosure labels 0 and 1.
        /// DispatchPattern runs eagerly, so Segment and the keyword tokens must be resolvable when
        /// this method is called.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineMatchRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(DispatchPattern(env, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.SetEmbeddedComments, new ValueClosure(0, env, globals))).forceAllSolutions();
            return
                env.defineVariable(TranslatorSymbols.GetEmbeddedComments, new ValueClosure(1, env, globals));
        }
        /// <summary>
        /// Tries eleven keyword matchers in fixed order and stops at the first that yields a
        /// solution, so a head that equals more than one token takes the earliest case. The case
        /// sets how many Segment(nil) results form the argument list of the outer Segment call:
        /// While 2, Try 1, Catch 3, Finally 2, If 3, Do 3, For 2, Switch 2, ClassDecl 1, MethodDecl
        /// 1. Case and the fallback call Segment once on the empty list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Every keyword test below compares against this same head value.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp vexpr = TranslatorSymbols.CaseToken.getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable solution;
            // Each matcher starts from PairFrame.nil and returns that frame unchanged on success,
            // so the keyword test itself contributes no bindings. Success is detected by a
            // reference comparison against the shared empty stream.
            if (KStream.theEmptyStream != (object)(solution = MatchKeywordOne(vexpr, PairFrame.nil, env, globals)))
            {
                // The head of the solution stream is adjoined as a frame, and env is reassigned so
                // the Segment lookups below resolve through the extended environment.
                env = env.adjoin((Frame)(object)solution.getHead());
                // Example for While: this evaluates Segment(nil) twice, conses the two results
                // into a list, and applies Segment to that list.
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordTwo(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordThree(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordFour(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordFive(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordSix(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordSeven(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordEight(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(env.lookupVariable((TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordNine(vexpr, PairFrame.nil, env, globals)))
            {
                // The Case branch takes no nested Segment results, which gives the same shape as
                // the fallback below.
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply((Compound.nil), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordTen(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
            }
            else
                if (KStream.theEmptyStream != (object)(solution = MatchKeywordEleven(vexpr, PairFrame.nil, env, globals)))
            {
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable((TranslatorSymbols.Segment)).apply((Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
            }
            else
            {
                // No keyword matched, so PairFrame.nil stands in as the solution and env is still
                // adjoined, keeping the Segment lookup on the same path as the matched cases.
                solution = PairFrame.nil;
                env = env.adjoin((Frame)(object)solution.getHead());
                return
                    env.lookupVariable(TranslatorSymbols.Segment).apply((Compound.nil), null, globals);
            }
        }
        /// <summary>
        /// Returns cframe unchanged when expr equals MethodDeclToken, either directly or as the
        /// inner expression of a typed expression; otherwise it returns the empty stream.
        /// DispatchPattern tries this matcher last.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEleven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The typed-expression check runs only when the direct comparison fails. The ||
            // short-circuits, so getExpression is called only on a typed expression.
            if (!expr.equalp(TranslatorSymbols.MethodDeclToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with ClassDeclToken; tried tenth.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTen(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.ClassDeclToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with CaseToken, compared against the head of CaseToken; tried ninth.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordNine(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.CaseToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.CaseToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with SwitchToken; tried eighth.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEight(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.SwitchToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.SwitchToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with ForToken; tried seventh.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSeven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.ForToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.ForToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with DoToken; tried sixth.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSix(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.DoToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.DoToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with IfToken; tried fifth.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFive(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.IfToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.IfToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with FinallyToken; tried fourth.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFour(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.FinallyToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.FinallyToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with CatchToken; tried third.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordThree(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.CatchToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.CatchToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with TryToken; tried second.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTwo(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.TryToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.TryToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Same test with WhileToken; tried first, so it wins over every other token.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (!expr.equalp(TranslatorSymbols.WhileToken))
                if ((!expr.typedExpressionp()) || (!expr.getExpression().equalp(TranslatorSymbols.WhileToken)))
                    return
                        KStream.theEmptyStream;
            return
                cframe;
        }
        /// <summary>
        /// Starts with an empty frame and scans exp from its first element, with exp also as the
        /// start of the S1 segment. Example: for (x y D z w q), where D passes the default-form
        /// check, the one solution binds S1 to the segment x y, S2 to z, S3 to the segment w, and
        /// Expression to q.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame vframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return
                MatchSequenceSegments(exp, exp, vframe, env, globals);
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // backframe keeps the frame without this call's S1 binding, so the queued retry binds
            // a fresh S1 segment instead of stacking on this one.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame backframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable option1;
            // The segment starts at iseg and its end is moved forward by the loop. Because this
            // same object is bound to S1, the binding always covers the elements skipped so far;
            // at the start, its start and end coincide.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S1, segment));
            // The update advances exp before setEnd receives it, so after skipping x in (x y D)
            // the end becomes (y D). The first position where the rest matches is returned,
            // interleaved with a label-2 promise that resumes one element further on. Later
            // default forms in the list therefore yield further solutions lazily.
            for (; (Compound.nil != (object)exp); exp = exp.cdr, segment.setEnd(exp))
                if (KStream.theEmptyStream != (option1 = MatchEachPattern(exp, cframe, env, globals)))
                    return
                        option1.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, backframe, env, globals }));
            // Here exp is the empty list, and MatchEachPattern returns the empty stream for it, so
            // an input with no matching position gives no solutions.
            return
                MatchEachPattern(exp, cframe, env, globals);
        }
        /// <summary>
        /// Checks the current element as a default form. Through label 1 in call, each resulting
        /// frame is passed with the rest of the list to MatchVariablePrefix. An empty list fails at
        /// once.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEachPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (Compound.nil != (object)exp)
                return
                    MatchFunctorPattern(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
            return
                KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires at least one element after the default form and binds it to S2. The remainder
        /// is then scanned for the optional segment, with that remainder also as the segment start.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariablePrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (Compound.nil != (object)exp)
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S2, exp.car));
                exp = exp.cdr;
            }
            else
                return
                    KStream.theEmptyStream;
            return
                MatchOptionalSegments(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Same scan as MatchSequenceSegments, but it binds S3, tests MatchSingleElement at each
        /// position, and retries through label 0. Only the position where exactly one element
        /// remains can succeed, so S3 takes every element but the last. Example: for (w q), S3 is w
        /// and Expression is q, and the retry at the empty tail yields nothing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame backframe = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable option1;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S3, segment));
            // As in MatchSequenceSegments, exp advances before setEnd, so the S3 segment grows by
            // one element per failed position.
            for (; (Compound.nil != (object)exp); exp = exp.cdr, segment.setEnd(exp))
                if (KStream.theEmptyStream != (option1 = MatchSingleElement(exp, cframe, env, globals)))
                    return
                        option1.interleave(new GenericPromise(this, 0, new object[] { exp, iseg, backframe, env, globals }));
            return
                MatchSingleElement(exp, cframe, env, globals);
        }
        /// <summary>
        /// Succeeds only on a one-element list, binding Expression to that element. An empty list,
        /// or one with two or more elements, gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The reference comparison on exp must come first so that cdr is never read from the
            // empty list.
            if (((Compound.nil != (object)exp)) && ((Compound.nil == exp.cdr)))
            {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Expression, exp.car));
                return
                    cframe;
            }
            else
                return
                    KStream.theEmptyStream;
        }
        /// <summary>
        /// Checks the element with WfeHelper against DefaultToken. On a non-null result, treated as
        /// a list, the tail after the functor must be empty, so the form is accepted only with
        /// nothing after its functor. The frame passes through unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (null != (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.DefaultToken)))
                return
                    MatchEndOfInput(((Compound)exp).cdr, cframe, env, globals);
            else
                return
                    KStream.theEmptyStream;
        }
        /// <summary>
        /// Succeeds with cframe only on the empty list; any remaining element fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfInput(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if (Compound.nil == (object)exp)
                return
                    cframe;
            else
                return
                    KStream.theEmptyStream;
        }
        /// <summary>
        /// Runs the continuations created above: the label picks the step, and state holds the
        /// arguments captured when the promise or function was built. Any label other than 0, 1 or
        /// 2 returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Retry for MatchOptionalSegments: resumes one element past the position that
                // matched, from the saved frame without S3. arg is not used.
                case 0:
                    result = MatchOptionalSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                // Continuation of MatchEachPattern: arg is a frame from the default-form check,
                // and state holds the list after that form together with env and globals.
                case 1:
                    result = MatchVariablePrefix((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                // Retry for MatchSequenceSegments: resumes one element past the matched position,
                // from the saved frame without S1.
                case 2:
                    result = MatchSequenceSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
            }
            return
                result;
        }
        /// <summary>
        /// Builds the type constructor around CaseToken and stores e and g in the inherited env and
        /// globals fields.
        /// </summary>
        public PatternMatchForm(Environment e, Globals g) : base(TranslatorSymbols.CaseToken)
        {
            env = (e);
            globals = (g);
            // Sets the form's type to VjSwitchLabel and then defines this instance under that same
            // symbol in e; the stream returned by that definition is not kept.
            type = TranslatorSymbols.VjSwitchLabel;
            e.defineVariable(TranslatorSymbols.VjSwitchLabel, this);
        }
    }
}
