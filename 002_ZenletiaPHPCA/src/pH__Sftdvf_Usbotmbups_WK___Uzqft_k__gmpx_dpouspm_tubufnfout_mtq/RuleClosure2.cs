/*
 * Rewrites a `for` statement node for C# output and works out its type, as one of two rule
 * closures chosen by the id passed at construction. With id 1, RunRuleBody translates the init
 * expressions, the condition and the update expressions, each inside its own statement block. For
 * each part it finds the translated value in the resulting temporary block, hands the statements
 * before it to AddPreStats and appends the ones after it to ConditionPoststats. It then rebuilds
 * the loop with those post-statements ahead of the body. With id 0, CompileRules adds boolean
 * typing for a non-literal condition and types the other parts in a bound scope. All shared state
 * lives in the environment, and the labels in ifmethod and call are branch and continuation bodies
 * that the conditional and lazy-stream helpers call back into.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.debugger;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.boolexprs;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.libraries;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
    /// <summary>
    /// closureid picks which rule apply runs, and env, the environment given to the base
    /// constructor, is what apply extends with the frame a successful pattern match produces.
    /// </summary>
    [Serializable]
    public class RuleClosure2 : ClosureAtom
    {
        /// <summary>
        /// Runs the branch body for a label. Each ifinternalfunction built in this class carries
        /// two labels, and the value it receives decides which of them runs here. The pairs are
        /// 1303/1304 and 1305/1306 in CompileRules, 1307/1308 in ProcessFourthPattern, 1309/1310 in
        /// RunRuleBody, 1311/1312 in ProcessPatternStep, and 1313/1314 and 1315/1316 in
        /// ResolveHeadMatch. An unlisted label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable rtn = null;
            switch (label)
            {
                // Rebuilds the five-field loop with its body replaced by a SeqMarker node whose
                // arguments are the ConditionPoststats elements spliced ahead of OneStatement. For
                // example, post-statements p1 p2 and body s give (SeqMarker p1 p2 s) as the fourth
                // field. The other four fields are the values bound by BindFiveFields.
                case 1315: rtn = env.lookupVariable(TranslatorSymbols.ForKeyword).apply(env.lookupVariable(TranslatorSymbols.InitExps).crossCons(env.lookupVariable(TranslatorSymbols.Cond).crossCons(env.lookupVariable(TranslatorSymbols.UpdateExps).crossCons(env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossAppend(env.lookupVariable(TranslatorSymbols.OneStatement).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedComments).crossCons(Compound.nil))))), null, globals); break;
                // Rebuilds the same five fields in their original order, so the loop comes out
                // unchanged.
                case 1316: rtn = env.lookupVariable(TranslatorSymbols.ForKeyword).apply(env.lookupVariable(TranslatorSymbols.InitExps).crossCons(env.lookupVariable(TranslatorSymbols.Cond).crossCons(env.lookupVariable(TranslatorSymbols.UpdateExps).crossCons(env.lookupVariable(TranslatorSymbols.OneStatement).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedComments).crossCons(Compound.nil))))), null, globals); break;
                // Gives the combined emptiness test a false outcome without checking
                // ConditionPoststats at all.
                case 1313: rtn = Globals.FALSE; break;
                // Tests whether the condition post-statement segment is empty. The result picks
                // between labels 1316 and 1315 through the second flatmap in ResolveHeadMatch.
                case 1314: rtn = env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossCons(Compound.nil), null, globals); break;
                // Leaves the statements found around the update expressions in place; neither
                // StatementsControl nor ConditionPoststats is touched.
                case 1311: rtn = Globals.TRUE; break;
                // Moves the statements found around the first translated update expression, as
                // AppendSegmentStep describes.
                case 1312: rtn = AppendSegmentStep(env, globals); break;
                // Wraps the condition in ForceType with a fresh boolean token as the target type.
                case 1309: rtn = env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.BooleanToken).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Condition).crossCons(Compound.nil)), null, globals); break;
                // Passes the condition through Arrow with no type forcing. RunRuleBody chooses
                // between this and 1309 by whether Condition equals NullStatementToken.
                case 1310: rtn = env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.Condition).crossCons(Compound.nil), null, globals); break;
                // Leaves the init-part statements in place and returns TRUE.
                case 1307: rtn = Globals.TRUE; break;
                // Moves the statements found around the first translated init expression, as
                // AppendFourthSegment describes.
                case 1308: rtn = AppendFourthSegment(env, globals); break;
                // Adds no type constraint for the condition.
                case 1305: rtn = Globals.TRUE; break;
                // Fetches the type of Condition in scope Sco through ToTypeCache, then invokes its
                // Joint method with the boolean type, tying the condition's type to boolean.
                case 1306: rtn = MUtils.the_sexecuting(TranslatorSymbols.Joint, env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Condition).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)), null, globals)).apply(env.lookupVariable(TranslatorSymbols.BooleanType).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals); break;
                // 1303 and 1304 turn CheckTypeSequence's result into TRUE or FALSE, and that value
                // then picks between 1306 and 1305.
                case 1303: rtn = Globals.TRUE; break;
                case 1304: rtn = Globals.FALSE; break;
            }
            return rtn;
        }
        /// <summary>
        /// Matches only an argument list of exactly one element that equals CSharp, either directly
        /// or as the expression inside a typed expression. It binds nothing, so a success is the
        /// empty frame. An empty list, a longer list or any other value gives the empty stream.
        /// </summary>
        public Flowable MatchUnaryPattern(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                if (exp.cdr == Compound.nil)
                {
                    // The two empty statements are the success paths; only the final else rejects
                    // the argument.
                    if (exp.car.equalp(TranslatorSymbols.CSharp)) ; else if (exp.car.typedExpressionp() && exp.car.getExpression().equalp(TranslatorSymbols.CSharp)) ; else return KStream.theEmptyStream;
                    return cframe;
                }
                else return KStream.theEmptyStream;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Translates the three loop headers in a fixed order: init, then condition, then update.
        /// Each part gets an InitNewBlock/ApplyChanges/CloseBlock bracket on StatementsControl,
        /// followed by a matcher that moves statements around the result. Every step ends in
        /// forceAllSolutions, so its side effects on the environment and StatementsControl happen
        /// at once and in this sequence.
        /// </summary>
        public Flowable RunRuleBody(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TranslatorSymbols.OldInsideFlowControlStatement, env.lookupVariable(TranslatorSymbols.InsideFlowControlStatement))).forceAllSolutions();
            env.setVariable(TranslatorSymbols.InsideFlowControlStatement, Globals.TRUE).forceAllSolutions();
            env.setVariable(TranslatorSymbols.FlowControlStatsStack, env.lookupVariable(TranslatorSymbols.ConsSegment).apply(((Sexp)RuleLiterals.FlowControlMarker).crossCons(env.lookupVariable(TranslatorSymbols.FlowControlStatsStack).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ConditionPoststats, env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ResultantInitExps, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ResultantInitExpsBlock, Compound.nil)).forceAllSolutions();
            // ConditionPoststats was defined as an empty segment just above and before any part is
            // processed, because all three append steps add to it, starting with the init part.
            MUtils.the_sexecuting(TranslatorSymbols.InitNewBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
            // The init expressions go through Arrow and then FixForInitsExps. The result is what
            // ApplyChanges wraps into block form on the next line.
            env.setVariable(TranslatorSymbols.ResultantInitExps, env.lookupVariable(TranslatorSymbols.FixForInitsExps).apply(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.ForInitExps).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // The head of this block form is what ProcessFourthPattern matches against
            // TempBlockMarker.
            env.setVariable(TranslatorSymbols.ResultantInitExpsBlock, MUtils.the_sexecuting(TranslatorSymbols.ApplyChanges, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.ResultantInitExps).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // The block is closed before ProcessFourthPattern runs, so AddPreStats there acts on
            // StatementsControl after this part's block is gone.
            MUtils.the_sexecuting(TranslatorSymbols.CloseBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
            // Moves statements around the translated init expressions out of the block only when
            // the count test in ProcessFourthPattern holds.
            ProcessFourthPattern(env, globals).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ResultantCondition, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ResultantConditionBlock, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ConditionPrestats, env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
            // The condition gets its own block, opened after the init block has closed.
            MUtils.the_sexecuting(TranslatorSymbols.InitNewBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
            // Compares the source condition with a fresh null-statement token. The outcome picks
            // between 1310 (plain Arrow) and 1309 (boolean-forced) for the translated condition.
            env.setVariable(TranslatorSymbols.ResultantCondition, env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.Condition).crossCons(env.lookupVariable(TranslatorSymbols.NullStatementToken).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1310, 1309, this, env, globals))).forceAllSolutions();
            // The block form built here is read by ProcessSecondPattern once the block has closed.
            env.setVariable(TranslatorSymbols.ResultantConditionBlock, MUtils.the_sexecuting(TranslatorSymbols.ApplyChanges, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(TranslatorSymbols.CloseBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
            // Unlike the init and update steps, this one moves the condition's surrounding
            // statements whenever the block pattern matches, with no length test.
            ProcessSecondPattern(env, globals).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ResultantUpdateExps, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.ResultantUpdateExpsBlock, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.UpdateExpsPrestats, env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
            // The update expressions get a third block. They go through Arrow only, without the
            // fix-up step used for init expressions.
            MUtils.the_sexecuting(TranslatorSymbols.InitNewBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
            // Stores the translated update expressions, which ApplyChanges wraps into block form
            // on the next line.
            env.setVariable(TranslatorSymbols.ResultantUpdateExps, env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.ForUpdateExps).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.setVariable(TranslatorSymbols.ResultantUpdateExpsBlock, MUtils.the_sexecuting(TranslatorSymbols.ApplyChanges, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.ResultantUpdateExps).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(TranslatorSymbols.CloseBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(Compound.nil, null, globals).forceAllSolutions();
            // Moves statements around the first translated update expression only when the count
            // test in ProcessPatternStep holds.
            ProcessPatternStep(env, globals).forceAllSolutions();
            // The flag is restored before Result is built, so CorrectStatement, PutBlockStatement
            // and the other calls on the next line run with the outer value.
            env.setVariable(TranslatorSymbols.InsideFlowControlStatement, env.lookupVariable(TranslatorSymbols.OldInsideFlowControlStatement)).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.Result, env.lookupVariable(TranslatorSymbols.ForKeyword).apply(env.lookupVariable(TranslatorSymbols.ExpList).apply(env.lookupVariable(TranslatorSymbols.ResultantInitExps).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(env.lookupVariable(TranslatorSymbols.ExpList).apply(env.lookupVariable(TranslatorSymbols.ResultantUpdateExps).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.CorrectStatement).apply(env.lookupVariable(TranslatorSymbols.PutBlockStatement).apply(env.lookupVariable(TranslatorSymbols.Block).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.GetEmbeddedComments).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))))), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.Result2, ResolveHeadMatch(env, globals))).forceAllSolutions();
            env.setVariable(TranslatorSymbols.FlowControlStatsStack, env.lookupVariable(TranslatorSymbols.SegmentRest).apply(env.lookupVariable(TranslatorSymbols.FlowControlStatsStack).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // Returns the post-processed loop rather than Result.
            return env.lookupVariable(TranslatorSymbols.Result2);
        }
        /// <summary>
        /// Tries three patterns on the first solution of Result, and the first that matches decides
        /// the output. The SeqMarker-body form is tried before the five-field form because the
        /// five-field form also accepts a SeqMarker body and would nest a second sequence inside
        /// it.
        /// </summary>
        public Flowable ResolveHeadMatch(Environment env, Globals globals)
        {
            // Only the first solution of Result is examined.
            Sexp expr = env.lookupVariable(TranslatorSymbols.Result).getHead();
            Flowable matchresult = null;
            Frame cframe = PairFrame.nil;
            // Matches ForKeyword with three header fields, a SeqMarker body and exactly one
            // trailing element. The rebuilt body splices ConditionPoststats ahead of the existing
            // sequence elements in S1. For example, post-statement p and body (SeqMarker a b) give
            // (SeqMarker p a b).
            if ((matchresult = MatchWrappedFormat(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // Adjoining the match frame makes InitExps, Cond, UpdateExps, S1 and
                // EmbeddedComments visible to the lookups that follow.
                env = env.adjoin((Frame)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.ForKeyword).apply(env.lookupVariable(TranslatorSymbols.InitExps).crossCons(env.lookupVariable(TranslatorSymbols.Cond).crossCons(env.lookupVariable(TranslatorSymbols.UpdateExps).crossCons(env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossAppend(env.lookupVariable(TranslatorSymbols.S1).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedComments).crossCons(Compound.nil))))), null, globals);
            }
            else if ((matchresult = MatchFiveFormat(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // Makes the five bound fields visible to the 1313 through 1316 branches, which run
                // later with this env.
                env = env.adjoin((Frame)matchresult.getHead());
                // First tests whether UpdateExpsPrestats is empty. The 1314/1313 pair then either
                // tests ConditionPoststats or yields FALSE, and that value picks between 1316 and
                // 1315.
                return env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(env.lookupVariable(TranslatorSymbols.UpdateExpsPrestats).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1314, 1313, this, env, globals)).flatmap(new ifinternalfunction(1316, 1315, this, env, globals));
            }
            else if ((matchresult = BindTailFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                // Any other head, including one that is not a loop, is returned unchanged through
                // X.
                env = env.adjoin((Frame)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.X);
            }
            else return Globals.FALSE;
        }
        /// <summary>
        /// Binds X to the whole expression and never fails, which makes it the catch-all pattern in
        /// ResolveHeadMatch.
        /// </summary>
        public Flowable BindTailFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        /// <summary>
        /// wfeFunctorCheckExpression gives null when the functor is not ForKeyword. Otherwise the
        /// fields are taken from the cdr of the value it returns.
        /// </summary>
        public Flowable MatchFiveFormat(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.ForKeyword)) != null)
                return BindFiveFields(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts exactly five arguments and binds them in order; any other length fails. For
        /// example, (for i c u s m) binds InitExps=i, Cond=c, UpdateExps=u, OneStatement=s and
        /// EmbeddedComments=m.
        /// </summary>
        public Flowable BindFiveFields(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 5)
            {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.InitExps, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.Cond, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.UpdateExps, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.OneStatement, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbeddedComments, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Same ForKeyword functor check as MatchFiveFormat, but the fields go to
        /// BindLeadingFields, which requires a SeqMarker body.
        /// </summary>
        public Flowable MatchWrappedFormat(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.ForKeyword)) != null)
                return BindLeadingFields(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds the first three fields one at a time and fails as soon as the list runs out. The
        /// fourth element must be a SeqMarker node, and continuation label 9 then requires exactly
        /// one element after it.
        /// </summary>
        public Flowable BindLeadingFields(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.InitExps, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.Cond, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.UpdateExps, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            // Each frame produced by MatchOperandHead flows through call label 9 into
            // BindSingleTerm, together with the list left after the body.
            if (exp != Compound.nil)
                return MatchOperandHead(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new Object[] { exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Succeeds only when exactly one element remains, binding it to EmbeddedComments. A list
        /// that is empty or longer fails.
        /// </summary>
        public Flowable BindSingleTerm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbeddedComments, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires the SeqMarker functor, then binds all of that node's arguments as S1.
        /// </summary>
        public Flowable MatchOperandHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.SeqMarker)) != null)
                return MatchOperandTail(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchOperandTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindOperandSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// S1 becomes a segment running from exp to the end of the list, so it covers every
        /// argument of the SeqMarker node.
        /// </summary>
        public Flowable BindOperandSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.S1, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Looks for the first translated update expression inside the update block form, then
        /// decides from a length comparison whether to move the statements around it.
        /// </summary>
        public Flowable ProcessPatternStep(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TranslatorSymbols.ResultantUpdateExpsBlock).getHead();
            Flowable matchresult = null;
            Frame cframe = PairFrame.nil;
            // Matches (TempBlockMarker pre... X post...), where X must equal the first element of
            // ResultantUpdateExps. PreStats and PostStats are bound to the runs on either side of
            // X.
            if ((matchresult = MatchSegmentFormat(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)matchresult.getHead());
                // Tests whether length(PreStats) + length(PostStats) + SegmentOffset exceeds the
                // length of ForUpdateExps. For example, with two pre-statements and one
                // post-statement the left side is 3 + SegmentOffset. The result picks between 1312
                // (move the statements) and 1311 (leave them).
                return env.lookupVariable(TranslatorSymbols.GreaterThan).apply(env.lookupVariable(TranslatorSymbols.Plus).apply(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.PreStats).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.PostStats).crossCons(Compound.nil), null, globals).crossCons(((Sexp)RuleLiterals.SegmentOffset).crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.ForUpdateExps).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1312, 1311, this, env, globals));
            }
            else if ((matchresult = BindSingleFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)matchresult.getHead());
                // When the head has no TempBlockMarker form, it is returned unchanged and nothing
                // is moved.
                return env.lookupVariable(TranslatorSymbols.X);
            }
            else return Globals.FALSE;
        }
        /// <summary>
        /// Catch-all binding of X to the whole expression, so the second branch of
        /// ProcessPatternStep always matches.
        /// </summary>
        public Flowable BindSingleFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        /// <summary>
        /// Passes the PreStats elements as separate arguments to the AddPreStats method of
        /// StatementsControl. It then extends ConditionPoststats with PostStats, so update-part
        /// post-statements also end up ahead of the loop body.
        /// </summary>
        public Flowable AppendSegmentStep(Environment env, Globals globals)
        {
            MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.PreStats).crossAppend(Compound.nil), null, globals).forceAllSolutions();
            return env.setVariable(TranslatorSymbols.ConditionPoststats, env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossCons(env.lookupVariable(TranslatorSymbols.PostStats).crossCons(Compound.nil)), null, globals));
        }
        /// <summary>
        /// Requires the TempBlockMarker functor before the segment search over its arguments
        /// begins.
        /// </summary>
        public Flowable MatchSegmentFormat(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.TempBlockMarker)) != null)
                return MatchSegmentRest(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Segment matcher that tries every split point from left to right. PreStats starts empty,
        /// spanning iseg up to exp, and each pass moves its end one element further. At each
        /// position MatchNextElement tests the element there as X. On the first success, the
        /// remaining splits are deferred through promise label 8, which restarts from exp.cdr with
        /// the frame saved before PreStats was bound. For example, in (a b x c) with x as the
        /// match, PreStats=(a b) and PostStats=(c).
        /// </summary>
        public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame saveframe01 = cframe;
            Flowable matchresults = null;
            SegmentAtom newsegment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.PreStats, newsegment));
            for (; exp != Compound.nil; ((SegmentAtom)(newsegment)).setEnd(exp = exp.cdr))
                if ((matchresults = MatchNextElement(exp, cframe, env, globals)) != KStream.theEmptyStream) return matchresults.interleave(new GenericPromise(this, 8, new Object[] { exp, iseg, saveframe01, env, globals }));
            // Here exp is nil, so this gives the empty stream: no split position is left.
            return MatchNextElement(exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds X to the element at exp and runs the equality guard. Continuation label 7 then
        /// binds PostStats to the elements after it.
        /// </summary>
        public Flowable MatchNextElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return MatchResultStep(BindCurrentElement(exp.car, cframe, env, globals), env, globals).flatmap(new GenericInternalFunction(this, 7, new Object[] { exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchRestOperands(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindRestOperands(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// PostStats becomes a segment from exp to the end of the list.
        /// </summary>
        public Flowable BindRestOperands(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.PostStats, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Filters one candidate frame through CheckRemainingPattern. An empty result rejects the
        /// candidate. A single solution keeps it unless that solution is FALSE. Several solutions
        /// are each checked through call label 6, which keeps the frame for every solution that is
        /// not FALSE.
        /// </summary>
        public Flowable MatchResultStep(Flowable matchresult, Environment env, Globals globals)
        {
            if (matchresult == KStream.theEmptyStream)
                return KStream.theEmptyStream;
            else
            {
                Flowable rest = null;
                // The check runs in env extended with the candidate frame, so it can see the X
                // just bound.
                rest = CheckRemainingPattern(env.adjoin((Frame)matchresult), globals);
                if (rest == KStream.theEmptyStream)
                    rest = KStream.theEmptyStream;
                else
                    if (rest.isSingletonStream())
                        if (rest != Globals.FALSE)
                            rest = matchresult;
                        else
                            rest = KStream.theEmptyStream;
                    else
                        rest = rest.flatmap(new GenericInternalFunction(this, 6, new Object[] { matchresult }));
                return rest;
            }
        }
        /// <summary>
        /// Compares X with the first element of ResultantUpdateExps.
        /// </summary>
        public Flowable CheckRemainingPattern(Environment env, Globals globals)
        {
            return env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(env.lookupVariable(TranslatorSymbols.SegmentFirst).apply(env.lookupVariable(TranslatorSymbols.ResultantUpdateExps).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
        }
        /// <summary>
        /// Binds the candidate element as X before the guard runs.
        /// </summary>
        public Flowable BindCurrentElement(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, exp));
            return cframe;
        }
        /// <summary>
        /// Same shape as ProcessPatternStep but for the condition block. X is compared with the
        /// whole ResultantCondition rather than its first element, and a match always moves the
        /// statements.
        /// </summary>
        public Flowable ProcessSecondPattern(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TranslatorSymbols.ResultantConditionBlock).getHead();
            Flowable matchresult = null;
            Frame cframe = PairFrame.nil;
            if ((matchresult = MatchSecondFormat(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)matchresult.getHead());
                // Runs the move directly instead of through a length test.
                return AppendSecondSegment(env, globals);
            }
            else if ((matchresult = BindSecondFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)matchresult.getHead());
                // When the head has no TempBlockMarker form, it is returned unchanged.
                return env.lookupVariable(TranslatorSymbols.X);
            }
            else return Globals.FALSE;
        }
        /// <summary>
        /// Catch-all binding, so the second branch of ProcessSecondPattern always matches.
        /// </summary>
        public Flowable BindSecondFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        /// <summary>
        /// Passes PreStats to AddPreStats and appends PostStats to ConditionPoststats, in the same
        /// way as AppendSegmentStep.
        /// </summary>
        public Flowable AppendSecondSegment(Environment env, Globals globals)
        {
            MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.PreStats).crossAppend(Compound.nil), null, globals).forceAllSolutions();
            return env.setVariable(TranslatorSymbols.ConditionPoststats, env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossCons(env.lookupVariable(TranslatorSymbols.PostStats).crossCons(Compound.nil)), null, globals));
        }
        /// <summary>
        /// Requires the TempBlockMarker functor on the condition block form.
        /// </summary>
        public Flowable MatchSecondFormat(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.TempBlockMarker)) != null)
                return MatchSecondRest(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchSecondRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSecondRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Same split-point search as BindSegmentRest, using MatchThirdElement for the element test
        /// and promise label 5 for the deferred splits.
        /// </summary>
        public Flowable BindSecondRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame saveframe01 = cframe;
            Flowable matchresults = null;
            SegmentAtom newsegment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.PreStats, newsegment));
            for (; exp != Compound.nil; ((SegmentAtom)(newsegment)).setEnd(exp = exp.cdr))
                if ((matchresults = MatchThirdElement(exp, cframe, env, globals)) != KStream.theEmptyStream) return matchresults.interleave(new GenericPromise(this, 5, new Object[] { exp, iseg, saveframe01, env, globals }));
            return MatchThirdElement(exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds X, guards it with ApplyThirdStep, then continuation label 4 binds PostStats.
        /// </summary>
        public Flowable MatchThirdElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return MatchThirdResult(BindThirdElement(exp.car, cframe, env, globals), env, globals).flatmap(new GenericInternalFunction(this, 4, new Object[] { exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchThirdRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindThirdRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// PostStats becomes a segment from exp to the end of the list.
        /// </summary>
        public Flowable BindThirdRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.PostStats, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Same filtering rules as MatchResultStep, with call label 3 handling multiple solutions.
        /// </summary>
        public Flowable MatchThirdResult(Flowable matchresult, Environment env, Globals globals)
        {
            if (matchresult == KStream.theEmptyStream)
                return KStream.theEmptyStream;
            else
            {
                Flowable rest = null;
                rest = ApplyThirdStep(env.adjoin((Frame)matchresult), globals);
                if (rest == KStream.theEmptyStream)
                    rest = KStream.theEmptyStream;
                else if (rest.isSingletonStream())
                    if (rest != Globals.FALSE)
                        rest = matchresult;
                    else
                        rest = KStream.theEmptyStream;
                else
                    rest = rest.flatmap(new GenericInternalFunction(this, 3, new Object[] { matchresult }));
                return rest;
            }
        }
        /// <summary>
        /// Compares X with the whole translated condition.
        /// </summary>
        public Flowable ApplyThirdStep(Environment env, Globals globals)
        {
            return env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(Compound.nil)), null, globals);
        }
        /// <summary>
        /// Binds the candidate element as X for ApplyThirdStep.
        /// </summary>
        public Flowable BindThirdElement(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, exp));
            return cframe;
        }
        /// <summary>
        /// Init-part counterpart of ProcessPatternStep. The target is the first element of
        /// ResultantInitExps, and the length is compared with ForInitExps.
        /// </summary>
        public Flowable ProcessFourthPattern(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TranslatorSymbols.ResultantInitExpsBlock).getHead();
            Flowable matchresult = null;
            Frame cframe = PairFrame.nil;
            if ((matchresult = MatchFourthFormat(expr, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)matchresult.getHead());
                // Tests whether length(PreStats) + length(PostStats) + SegmentOffset exceeds the
                // length of ForInitExps. The result picks between 1308 (move the statements) and
                // 1307 (leave them).
                return env.lookupVariable(TranslatorSymbols.GreaterThan).apply(env.lookupVariable(TranslatorSymbols.Plus).apply(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.PreStats).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.PostStats).crossCons(Compound.nil), null, globals).crossCons(((Sexp)RuleLiterals.SegmentOffset).crossCons(Compound.nil))), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.ForInitExps).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1308, 1307, this, env, globals));
            }
            else if ((matchresult = BindFourthFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)matchresult.getHead());
                // When the head has no TempBlockMarker form, it is returned unchanged.
                return env.lookupVariable(TranslatorSymbols.X);
            }
            else return Globals.FALSE;
        }
        /// <summary>
        /// Catch-all binding, so the second branch of ProcessFourthPattern always matches.
        /// </summary>
        public Flowable BindFourthFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        /// <summary>
        /// Passes PreStats to AddPreStats and appends PostStats to ConditionPoststats. This is the
        /// first append after ConditionPoststats starts empty in RunRuleBody.
        /// </summary>
        public Flowable AppendFourthSegment(Environment env, Globals globals)
        {
            MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.PreStats).crossAppend(Compound.nil), null, globals).forceAllSolutions();
            return env.setVariable(TranslatorSymbols.ConditionPoststats, env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossCons(env.lookupVariable(TranslatorSymbols.PostStats).crossCons(Compound.nil)), null, globals));
        }
        /// <summary>
        /// Requires the TempBlockMarker functor on the init block form.
        /// </summary>
        public Flowable MatchFourthFormat(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.TempBlockMarker)) != null)
                return MatchFourthRest(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchFourthRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindFourthRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Same split-point search as BindSegmentRest, using MatchFifthElement for the element test
        /// and promise label 2 for the deferred splits.
        /// </summary>
        public Flowable BindFourthRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            Frame saveframe01 = cframe;
            Flowable matchresults = null;
            SegmentAtom newsegment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.PreStats, newsegment));
            for (; exp != Compound.nil; ((SegmentAtom)(newsegment)).setEnd(exp = exp.cdr))
                if ((matchresults = MatchFifthElement(exp, cframe, env, globals)) != KStream.theEmptyStream) return matchresults.interleave(new GenericPromise(this, 2, new Object[] { exp, iseg, saveframe01, env, globals }));
            return MatchFifthElement(exp, cframe, env, globals);
        }
        /// <summary>
        /// Binds X, guards it with ApplyFifthStep, then continuation label 1 binds PostStats.
        /// </summary>
        public Flowable MatchFifthElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return MatchFifthResult(BindFifthElement(exp.car, cframe, env, globals), env, globals).flatmap(new GenericInternalFunction(this, 1, new Object[] { exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }
        public Flowable MatchFifthRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindFifthRest(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// PostStats becomes a segment from exp to the end of the list.
        /// </summary>
        public Flowable BindFifthRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.PostStats, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Same filtering rules as MatchResultStep, with call label 0 handling multiple solutions.
        /// </summary>
        public Flowable MatchFifthResult(Flowable matchresult, Environment env, Globals globals)
        {
            if (matchresult == KStream.theEmptyStream)
                return KStream.theEmptyStream;
            else
            {
                Flowable rest = null;
                rest = ApplyFifthStep(env.adjoin((Frame)matchresult), globals);
                if (rest == KStream.theEmptyStream)
                    rest = KStream.theEmptyStream;
                else if (rest.isSingletonStream())
                    if (rest != Globals.FALSE)
                        rest = matchresult;
                    else
                        rest = KStream.theEmptyStream;
                else
                    rest = rest.flatmap(new GenericInternalFunction(this, 0, new Object[] { matchresult }));
                return rest;
            }
        }
        /// <summary>
        /// Compares X with the first element of the translated init expressions.
        /// </summary>
        public Flowable ApplyFifthStep(Environment env, Globals globals)
        {
            return env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(env.lookupVariable(TranslatorSymbols.SegmentFirst).apply(env.lookupVariable(TranslatorSymbols.ResultantInitExps).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
        }
        /// <summary>
        /// Binds the candidate element as X for ApplyFifthStep.
        /// </summary>
        public Flowable BindFifthElement(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, exp));
            return cframe;
        }
        /// <summary>
        /// Accepts exactly one argument, which AMHelper must report as a Scope type, and binds it
        /// as Sco. An empty list, a longer list or a non-scope argument gives the empty stream.
        /// </summary>
        public Flowable BindTypedPattern(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(TranslatorSymbols.Sco, exp.car));
                else return KStream.theEmptyStream;
                return cframe;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Constrains the condition to boolean when it is not a literal, then types the init
        /// expressions, the update expressions and the block in scope Sco. The statement itself
        /// gets the null type.
        /// </summary>
        public Flowable CompileRules(Environment env, Globals globals)
        {
            // Both conditionals are forced here. Their results are dropped and only the side
            // effects of the Joint call matter.
            CheckTypeSequence(env, globals).flatmap(new ifinternalfunction(1304, 1303, this, env, globals)).flatmap(new ifinternalfunction(1306, 1305, this, env, globals)).forceAllSolutions();
            // ElementToType runs once per part, each time with the same scope Sco.
            env.lookupVariable(TranslatorSymbols.ElementToType).apply(env.lookupVariable(TranslatorSymbols.ForInitExps).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            env.lookupVariable(TranslatorSymbols.ElementToType).apply(env.lookupVariable(TranslatorSymbols.ForUpdateExps).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            env.lookupVariable(TranslatorSymbols.ElementToType).apply(env.lookupVariable(TranslatorSymbols.Block).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            // The statement's own type is a fresh NullType value, whatever the types of its parts.
            env.setVariable(TranslatorSymbols.MyType, env.lookupVariable(TranslatorSymbols.NullType).apply(Compound.nil, null, globals)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.MyType);
        }
        /// <summary>
        /// Looks only at the first solution of Condition and returns TRUE when it is a TLiteral and
        /// FALSE otherwise.
        /// </summary>
        public Flowable CheckTypeSequence(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(TranslatorSymbols.Condition).getHead();
            Flowable matchresult = null;
            if ((matchresult = CheckTypeMatch(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
            else
            {
                return Globals.FALSE;
            }
        }
        /// <summary>
        /// A type check used as a pattern: success returns the unchanged frame, failure returns the
        /// empty stream.
        /// </summary>
        public Flowable CheckTypeMatch(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!AMHelper.isType(TranslatorSymbols.TLiteral, expr, env, globals))
                return KStream.theEmptyStream;
            else return cframe;
        }
        /// <summary>
        /// Continuation dispatch for the stream helpers, with the state arrays built in the
        /// matchers. Labels 0, 3 and 6 keep the saved frame when arg is not FALSE. Labels 1, 4 and
        /// 7 bind PostStats from the frame in arg. Labels 2, 5 and 8 retry a segment split one
        /// element further along. Label 9 finishes the SeqMarker-body match.
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable rtn = null;
            switch (label)
            {
                // Returns the empty stream directly, bypassing rtn, so a FALSE guard drops the
                // candidate.
                case 0: if (arg != Globals.FALSE) rtn = (Flowable) state[0]; else return KStream.theEmptyStream; break;
                case 1: rtn = MatchFifthRest((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]); break;
                // state[0] is the split position that already matched, so its cdr is where the
                // next attempt starts. state[2] is the frame saved before PreStats was bound.
                case 2: rtn = BindFourthRest((Compound) ((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]); break;
                case 3: if (arg != Globals.FALSE) rtn = (Flowable) state[0]; else return KStream.theEmptyStream; break;
                case 4: rtn = MatchThirdRest((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]); break;
                case 5: rtn = BindSecondRest((Compound) ((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]); break;
                case 6: if (arg != Globals.FALSE) rtn = (Flowable) state[0]; else return KStream.theEmptyStream; break;
                case 7: rtn = MatchRestOperands((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]); break;
                case 8: rtn = BindSegmentRest((Compound) ((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]); break;
                case 9: rtn = BindSingleTerm((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]); break;
            }

            return rtn;
        }
        /// <summary>
        /// Set once by the constructor; 1 selects the translation rule and 0 the typing rule.
        /// </summary>
        private int closureid = 0;
        public RuleClosure2(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
        /// <summary>
        /// Matches the arguments against the selected rule's pattern and, on success, runs its body
        /// in env extended with the match frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable rtn = null;
            Flowable saveframe01 = null;
            switch (closureid)
            {
                case 1:
                    // A successful match binds nothing, so RunRuleBody sees env plus an empty
                    // frame.
                    saveframe01 = MatchUnaryPattern(args, env, globals);
                    if (saveframe01 != KStream.theEmptyStream) rtn = RunRuleBody(env.adjoin((Frame)saveframe01.getHead()), globals);
                    break;
                case 0:
                    // A successful match adds Sco for CompileRules.
                    saveframe01 = BindTypedPattern(args, env, globals);
                    if (saveframe01 != KStream.theEmptyStream) rtn = CompileRules(env.adjoin((Frame)saveframe01.getHead()), globals);
                    break;
            }

            // Runs only after a failed match. With CallXOperator as exp the result is the empty
            // stream. A symbol exp is returned as it is, and anything else throws
            // OutOfTheLanguageException. A closureid other than 0 or 1 leaves saveframe01 null, so
            // this is skipped and null is returned.
            if (saveframe01 == KStream.theEmptyStream)
                if (exp == TranslatorSymbols.CallXOperator)
                    rtn = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    rtn = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return rtn;
        }
    }
}
