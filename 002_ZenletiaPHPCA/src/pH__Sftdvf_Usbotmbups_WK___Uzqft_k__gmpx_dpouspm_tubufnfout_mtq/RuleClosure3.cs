/*
 * Implements a pattern-matching closure over s-expression lists, whose apply method picks one of
 * five bodies by the closure id fixed at construction. Each body first matches the argument list
 * against a small pattern that binds names such as X, Sco, Body, Rest or Blocks in a fresh frame.
 * It then evaluates with that frame adjoined to the inherited environment. A matcher fails by
 * returning the empty stream and succeeds by returning the frame; matches with several solutions
 * continue lazily through flatmap and interleave callbacks, which come back into the class through
 * call with a numeric label and a state array. Id 2 maps a new id-3 closure over a block list, id
 * 4 builds an IfMarker form from a condition and the statements around it, and ifmethod serves the
 * conditional chain in RunQuery.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
    using Kablok.Runtime.evaluator;
    using Kablok.Runtime.parser.sexpressions;
    using Kablok.Runtime.parser.sexpressions.atoms;
    using Kablok.Runtime.utils;
    using Kablok.Runtime.exceptions;
    using Kablok.Runtime.evaluator.environments;
    using Kablok.Runtime.matcher;
    using Kablok.Runtime.evaluator.streams;
    
    
    /// <summary>
    /// Closures of this type can be serialized together with the environment held by the base
    /// class, so every value they capture must be serializable too.
    /// </summary>
    [System.SerializableAttribute()]
    public class RuleClosure3 : Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Selects the body that apply runs: 0 through 4 each have a case, and any other value
        /// leaves both result and matchresult null, so apply returns null.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// Only env reaches the base class, and apply and the call labels that adjoin frames read
        /// it back; globals is not kept, because apply receives its own globals on every call.
        /// </summary>
        public RuleClosure3(int cid, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) : base(env) {
            closureid = cid;
        }
        
        /// <summary>
        /// Returns the value for one numeric label used by the two ifinternalfunction steps in
        /// RunQuery, which name labels 1318/1317 and 1320/1319 in pairs. Labels 1317 and 1319 give
        /// TRUE, 1318 gives FALSE, and 1320 computes a joined type; any other label returns null.
        /// </summary>
        public override Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.streams.Flowable res = null;
            switch (label) {
                case 1319:
                    res = Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1320:
                    // Looks up the cached type of Expression in scope Sco through ToTypeCache,
                    // gets the boolean type from BooleanType with no arguments, and applies the
                    // Joint method of the first to the second, so the result is whatever Joint
                    // yields for those two types.
                    res = Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.Joint, env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals)).apply(env.lookupVariable(TranslatorSymbols.BooleanType).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    break;
                case 1317:
                    res = Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1318:
                    res = Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
            }
            return res;
        }
        
        /// <summary>
        /// Pattern for closure id 4, which requires exactly one argument. An empty list or a list
        /// of two or more returns the empty stream, and apply then falls back to the
        /// symbol-or-throw path.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindSingleTerm(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.environments.Frame eframe0000 = PairFrame.nil;
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                // The frame starts from PairFrame.nil, so Tl is its only binding, and apply
                // adjoins it on top of the inherited environment.
                eframe0000 = eframe0000.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Tl, exp.car));
                return eframe0000;
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure id 4. It computes a boolean-forced condition, runs it through a fresh
        /// block on StatementsControl, pulls any statements before and after the matching element
        /// out of that block, and builds an IfMarker form that EvaluateStep then rewrites. Every
        /// intermediate value is forced straight away, because the later steps read the variables
        /// that the earlier ones define; before the flag is set, the current
        /// InsideFlowControlStatement is saved in OldInsideFlowControlStatement, and
        /// ConditionPoststats is defined from a call to Segment with no arguments so that RunClause
        /// and EvaluateStep have a default to work with.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable ExecuteStatements(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            ((Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.OldInsideFlowControlStatement, env.lookupVariable(TranslatorSymbols.InsideFlowControlStatement))).forceAllSolutions();
            ((Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ConditionPoststats, env.lookupVariable(TranslatorSymbols.Segment).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // The flag is set only after the old value was saved, so nested calls put back
            // whatever value the enclosing statement had when they restore it at the end.
            env.setVariable(TranslatorSymbols.InsideFlowControlStatement, Kablok.Runtime.evaluator.Globals.TRUE).forceAllSolutions();
            // InitNewBlock must come before ApplyChanges and CloseBlock, which follow in that
            // order. The ForceType call in between turns Expression into ResultantCondition using
            // the boolean token, and ApplyChanges feeds that condition to the open block, storing
            // the result as ResultantConditionBlock.
            Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.InitNewBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            ((Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ResultantCondition, env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.BooleanToken).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Expression).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            ((Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.ResultantConditionBlock, Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.ApplyChanges, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // Closes the block that InitNewBlock opened. RunClause then looks only at the stored
            // ResultantConditionBlock value and not at the live block.
            Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.CloseBlock, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // The result is thrown away. What counts are the side effects: for a TempBlockMarker
            // block it sends the statements before the condition to AddPreStats and sets
            // ConditionPoststats to the statements after it. For any other value neither happens
            // and ConditionPoststats keeps its default.
            RunClause(env, globals).forceAllSolutions();
            ((Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.Result, env.lookupVariable(TranslatorSymbols.IfMarker).apply(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(env.lookupVariable(TranslatorSymbols.TranslateIfBlocks).apply(env.lookupVariable(TranslatorSymbols.TrueFalseStatementOpt).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossAppend(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.GetEmbeddedComments).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // Replaces the IfMarker form defined just above, which puts ResultantCondition in
            // front of the TranslateIfBlocks output and the Arrow-wrapped embedded comments, with
            // the form EvaluateStep rewrites. That step has to run after RunClause, because it
            // reads ConditionPoststats.
            env.setVariable(TranslatorSymbols.Result, EvaluateStep(env, globals)).forceAllSolutions();
            // Restores the saved flag, so the value set for this statement stays in force only for
            // the steps above.
            env.setVariable(TranslatorSymbols.InsideFlowControlStatement, env.lookupVariable(TranslatorSymbols.OldInsideFlowControlStatement)).forceAllSolutions();
            // Returns the rewritten form, which is also left bound to Result in this environment.
            return env.lookupVariable(TranslatorSymbols.Result);
        }
        
        /// <summary>
        /// Puts the statements in ConditionPoststats in front of the body of an IfMarker form held
        /// in Result. The head form is tried first, because the call form would also accept a
        /// SeqMarker second argument and would wrap it inside a further sequence instead of
        /// splicing into it. Anything else comes back unchanged as X.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable EvaluateStep(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            // Only the first solution of Result is examined, and later solutions are ignored.
            Kablok.Runtime.parser.sexpressions.Sexp current = env.lookupVariable(TranslatorSymbols.Result).getHead();
            Kablok.Runtime.evaluator.streams.Flowable matchresult = null;
            Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            // The head form is IfMarker whose second argument is a SeqMarker form. For example,
            // (IfMarker c (SeqMarker a b) e) binds Condition=c, S0=[a b] and S1=[e], and gives
            // (IfMarker c (SeqMarker post... a b) e), where post stands for the elements of
            // ConditionPoststats.
            if ((matchresult = MatchHeadForm(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Only the first frame of the match is used. The frame binds Condition, S0 and S1,
                // which the rebuilt form reads.
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.IfMarker).apply(env.lookupVariable(TranslatorSymbols.Condition).crossCons(env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossAppend(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(TranslatorSymbols.S1).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            else if ((matchresult = MatchCallForm(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.IfMarker).apply(env.lookupVariable(TranslatorSymbols.Condition).crossCons(env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.ConditionPoststats).crossAppend(env.lookupVariable(TranslatorSymbols.X).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            else if ((matchresult = BindExpression(current, PairFrame.nil, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // The fallback has no test of its own, so any form that is not an IfMarker comes
                // back as X without change.
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.X);
            }
            // Reached only when even the unconditional fallback binding produces the empty stream.
            return Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Catch-all pattern for EvaluateStep: it binds the whole expression to X and succeeds
        /// whatever its shape.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindExpression(Kablok.Runtime.parser.sexpressions.Sexp expr, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        
        /// <summary>
        /// Checks with wfeFunctorCheckExpression that exp is a form headed by IfMarker. A null
        /// result means it is not, and the matcher reports failure as the empty stream.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchCallForm(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.IfMarker)) != null) {
                // The cast is valid here because a non-null result is the form itself. Its cdr is
                // the argument list, with the IfMarker head dropped.
                return MatchTwoArguments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Needs at least two arguments: the first becomes Condition and the second X, and any
        /// further arguments, possibly none, become the segment S0. With fewer than two it returns
        /// the empty stream at the point where the list runs out.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchTwoArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Condition, exp.car));
                exp = exp.cdr;
            }
            else {
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, exp.car));
                exp = exp.cdr;
            }
            else {
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // exp has already moved past the two consumed elements, so S0 covers only the
            // remaining tail, for example [e] for (c s e).
            return BindRemainder(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds S0 to a segment running from exp to the end of the list. The iseg parameter is not
        /// read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindRemainder(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S0, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Same IfMarker functor test as MatchCallForm, but followed by a stricter argument pattern
        /// that requires a nested SeqMarker form.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchHeadForm(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.IfMarker)) != null) {
                return MatchPairThenRest(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Binds Condition to the first argument, then requires the second to be a SeqMarker form.
        /// Because that nested match returns a stream, the rest of the list is bound for each of
        /// its frames through flatmap label 7, which calls MatchRest.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchPairThenRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Condition, exp.car));
                exp = exp.cdr;
            }
            else {
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Kablok.Runtime.evaluator.streams.Flowable tailresult = MatchTailForm(exp.car, cframe, env, globals);
                // The state array holds the arguments after the sequence form, together with env
                // and globals, in the order that call label 7 unpacks them.
                return tailresult.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[] { exp.cdr, env, globals }));
            }
            // A form with only a condition and no second argument fails here.
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Binds S1 to everything after the nested sequence and has no further test, so zero
        /// remaining arguments still succeed with an empty S1.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Like BindRemainder, but binds S1 instead of S0. The iseg parameter is not read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindSegment(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S1, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Accepts only a SeqMarker form and binds its whole argument list as S0.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchTailForm(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.SeqMarker)) != null) {
                return MatchTail(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Always succeeds for a SeqMarker form, including an empty one, which binds S0 to the
        /// empty segment.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchTail(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return BindTailSegment(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds S0 to the sequence's arguments from exp to the end. The iseg parameter is not
        /// read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindTailSegment(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.S0, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Looks for ResultantCondition among the elements of a TempBlockMarker block. On a match
        /// it hands the statements on either side to FinishClause; any other block value is bound
        /// to X and returned unchanged.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable RunClause(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            // Only the first solution of the stored block is examined.
            Kablok.Runtime.parser.sexpressions.Sexp current = env.lookupVariable(TranslatorSymbols.ResultantConditionBlock).getHead();
            Kablok.Runtime.evaluator.streams.Flowable matchresult = null;
            Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            if ((matchresult = MatchClauseForm(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Only the first frame is used. When the condition occurs more than once in the
                // block, that frame comes from the first occurrence, because MatchEachElement
                // yields occurrences from left to right before interleaving later ones.
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return FinishClause(env, globals);
            }
            else if ((matchresult = BindAtom(current, PairFrame.nil, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // The fallback binds any value to X, so a block that is not a TempBlockMarker form
                // causes no AddPreStats call.
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.X);
            }
            return Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Catch-all for RunClause: it binds the value to X with no test.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindAtom(Kablok.Runtime.parser.sexpressions.Sexp expr, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        
        /// <summary>
        /// AddPreStats receives the elements of the block before the condition, spliced into the
        /// argument list by crossAppend. ConditionPoststats then takes the elements after it, for
        /// EvaluateStep to put in front of the IfMarker body.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable FinishClause(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.PreStats).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // Assigns the existing ConditionPoststats variable defined in ExecuteStatements rather
            // than defining a new one, so the new value is still visible to EvaluateStep after
            // RunClause returns.
            return env.setVariable(TranslatorSymbols.ConditionPoststats, env.lookupVariable(TranslatorSymbols.PostStats));
        }
        
        /// <summary>
        /// Requires a form headed by TempBlockMarker and then searches its arguments for the
        /// condition.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchClauseForm(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.TempBlockMarker)) != null) {
                return MatchClauseArguments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Starts the search with the list used both as the current position and as the start of
        /// the PreStats segment.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchClauseArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return MatchEachElement(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Walks the list and, at each position, binds PreStats to the elements before that
        /// position and X to the element there. It then asks CheckMatchResult whether X equals
        /// ResultantCondition. For example, with elements (p q c r) and c equal to the condition, p
        /// and q fail, while c succeeds with PreStats=[p q] and PostStats=[r].
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchEachElement(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            // Kept so that the resumed search, label 6, starts from the frame the caller passed in
            // and not from one that already carries this attempt's PreStats binding.
            Kablok.Runtime.evaluator.environments.Frame startframe = cframe;
            Kablok.Runtime.evaluator.streams.Flowable matchresult = null;
            // Starts as the segment from iseg to exp. The same SegmentAtom object is bound in
            // cframe and then widened in place by setEnd as the loop moves forward, so the frame
            // never has to be rebuilt.
            Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom prestats = new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.PreStats, prestats));
            // The loop moves exp first and then sets the segment end to the new exp, so PreStats
            // always ends just before the element being tested.
            for (; exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, prestats.setEnd(exp)) {
                if ((matchresult = MatchElement(exp, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    // Returns the first successful match at once and interleaves it with a
                    // promise, label 6, that resumes the search one element further on from
                    // startframe. Later occurrences of the condition are therefore produced only
                    // when something demands them.
                    return matchresult.interleave(new Kablok.Runtime.utils.GenericPromise(this, 6, new object[] { exp, iseg, startframe, env, globals }));
                }
            }
            // At this point exp is nil, so MatchElement returns the empty stream, which means no
            // element matched.
            return MatchElement(exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds X to the current element, filters that frame through the equality test, and for
        /// each frame that survives binds PostStats to the elements after it through flatmap label
        /// 5.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchElement(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Kablok.Runtime.evaluator.streams.Flowable checkedresult = CheckMatchResult(BindCurrent(exp.car, cframe, env, globals), env, globals);
                return checkedresult.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] { exp.cdr, env, globals }));
            }
            // A nil position has no element to test, so it fails.
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Binds the rest of the list as PostStats and has no further test.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchElements(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return BindAllElements(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds PostStats to the segment from exp to the end. The iseg parameter is not read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindAllElements(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.PostStats, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Keeps the frame matchresult only if TestCondition, run with that frame adjoined, gives a
        /// value other than FALSE. An empty test result passes through as the empty stream.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable CheckMatchResult(Kablok.Runtime.evaluator.streams.Flowable matchresult, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (matchresult == Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            // matchresult here is the frame from BindCurrent itself, not a stream of frames, so it
            // is cast and adjoined directly without getHead.
            Kablok.Runtime.evaluator.streams.Flowable res = TestCondition(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult), globals);
            if (res != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // A single answer is decided at once: anything other than FALSE keeps the frame,
                // and FALSE drops it.
                if (res.isSingletonStream()) {
                    if (res != Kablok.Runtime.evaluator.Globals.FALSE) {
                        res = matchresult;
                    }
                    else {
                        res = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                }
                else {
                    // With several answers, label 4 keeps one copy of the frame for each answer
                    // that is not FALSE, so two non-FALSE answers give the same frame twice.
                    res = res.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[] { matchresult }));
                }
            }
            return res;
        }
        
        /// <summary>
        /// Compares the candidate element X with ResultantCondition using the IsEqual function
        /// looked up in the environment.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable TestCondition(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(TranslatorSymbols.IsEqual).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(env.lookupVariable(TranslatorSymbols.ResultantCondition).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        
        /// <summary>
        /// Binds the candidate element to X for TestCondition to read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindCurrent(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, exp));
            return cframe;
        }
        
        /// <summary>
        /// Pattern for closure id 2, which accepts any argument list, including an empty one, by
        /// binding all of it as the segment Blocks in a fresh frame.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchWholeSequence(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.environments.Frame eframe0000 = PairFrame.nil;
            return BindWhole(exp, exp, eframe0000, env, globals);
        }
        
        /// <summary>
        /// The iseg parameter is not read; Blocks spans from exp to the end of the list.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindWhole(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Blocks, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Applies MapSegment to a new id-3 closure and the Blocks segment, so each block goes
        /// through EvaluateGoal. The new closure captures this env, with the Blocks frame adjoined,
        /// as its own environment.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable RunWholeMatch(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return env.lookupVariable(TranslatorSymbols.MapSegment).apply(new RuleClosure3(3, env, globals).crossCons(env.lookupVariable(TranslatorSymbols.Blocks).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        
        /// <summary>
        /// Pattern for closure id 3, which requires exactly one argument and binds it to X. That
        /// argument is the single block MapSegment passes in.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.environments.Frame eframe0000 = PairFrame.nil;
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                eframe0000 = eframe0000.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, exp.car));
                return eframe0000;
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure id 3, which hands over straight to EvaluateGoal.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable Evaluate(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return EvaluateGoal(env, globals);
        }
        
        /// <summary>
        /// Rewrites the statement returned by PutBlockStatement for X into a SeqMarker or IfMarker
        /// form, trying five cases in order. A FieldsDeclMarker form is wrapped whole, a bare
        /// NullStatementMarker becomes an empty sequence, an existing SeqMarker or IfMarker form is
        /// rebuilt from its own arguments, and anything else is wrapped in a one-element sequence.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable EvaluateGoal(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            // Only the first solution of PutBlockStatement is examined.
            Kablok.Runtime.parser.sexpressions.Sexp current = env.lookupVariable(TranslatorSymbols.PutBlockStatement).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).getHead();
            Kablok.Runtime.evaluator.streams.Flowable matchresult = null;
            Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
            // MatchFirstGoal binds Decl to the whole FieldsDeclMarker form, so the result is
            // (SeqMarker (FieldsDeclMarker ...)) with the declaration left as it was.
            if ((matchresult = MatchFirstGoal(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.Decl).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            else if ((matchresult = MatchEmptyGoal(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.SeqMarker).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            else if ((matchresult = MatchSubGoal(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.Rest).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            else if ((matchresult = MatchGoalCall(current, cframe, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.IfMarker).apply(env.lookupVariable(TranslatorSymbols.Rest).crossAppend(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            else if ((matchresult = BindGoalExpression(current, PairFrame.nil, env, globals)) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead());
                return env.lookupVariable(TranslatorSymbols.SeqMarker).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
            }
            // Reached only when the unconditional fallback binding produces the empty stream.
            return Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// Catch-all for EvaluateGoal: it binds the statement to X with no test.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindGoalExpression(Kablok.Runtime.parser.sexpressions.Sexp expr, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, expr));
            return cframe;
        }
        
        /// <summary>
        /// Accepts any form headed by IfMarker and binds all of its arguments as Rest.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchGoalCall(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.IfMarker)) != null) {
                return MatchGoalCallArguments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Always succeeds once the functor has matched, even when there are no arguments.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchGoalCallArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return BindGoalArguments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Rest to the arguments from exp to the end. The iseg parameter is not read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindGoalArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Rest, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Accepts any form headed by SeqMarker and binds all of its arguments as Rest.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchSubGoal(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.SeqMarker)) != null) {
                return MatchSubGoalArguments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Kablok.Runtime.evaluator.streams.Flowable MatchSubGoalArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return BindSubGoalArguments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Same binding as BindGoalArguments, used for the SeqMarker case. The iseg parameter is
        /// not read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindSubGoalArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Rest, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Accepts a NullStatementMarker form only when it has no arguments, through
        /// CheckNoMoreGoals.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchEmptyGoal(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.NullStatementMarker)) != null) {
                return CheckNoMoreGoals(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Succeeds with the unchanged frame only when the argument list is empty. One argument or
        /// more gives the empty stream.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable CheckNoMoreGoals(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                return cframe;
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Matches a FieldsDeclMarker form and then, through flatmap label 2, binds Decl to the
        /// original form. Here exp still holds the whole form, because MatchFirstGoalForm reassigns
        /// only its own parameter.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchFirstGoal(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.streams.Flowable matchresult = MatchFirstGoalForm(exp, cframe, env, globals);
            return matchresult.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { exp, env, globals }));
        }
        
        /// <summary>
        /// Adds Decl to each frame that MatchFirstGoalForm produced, alongside the Rest binding
        /// already in it.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindFirstGoal(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Decl, exp));
            return cframe;
        }
        
        /// <summary>
        /// Requires a form headed by FieldsDeclMarker and binds its arguments as Rest. EvaluateGoal
        /// never reads that Rest, because it reads Decl.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchFirstGoalForm(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.FieldsDeclMarker)) != null) {
                return MatchFirstGoalArguments(((Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Kablok.Runtime.evaluator.streams.Flowable MatchFirstGoalArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return BindFirstGoalArguments(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Rest to the arguments from exp to the end. The iseg parameter is not read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindFirstGoalArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Rest, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Pattern for closure id 1, which requires exactly one argument and that AMHelper.isType
        /// accepts it as a Scope. That argument is then bound to Sco.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.environments.Frame eframe0000 = PairFrame.nil;
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                if (Kablok.Runtime.matcher.AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals)) {
                    eframe0000 = eframe0000.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Sco, exp.car));
                }
                else {
                    // A single argument that is not a Scope fails, just as a list of the wrong
                    // length does, and apply then falls back to the symbol-or-throw path.
                    return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                return eframe0000;
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure id 1. It first runs a forced conditional chain on whether Expression is
        /// a TLiteral, with the two ifinternalfunction steps dispatching back into ifmethod through
        /// the label pairs shown. It then forces PairToType on TrueFalseStatementOpt in scope Sco.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable RunQuery(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            // The chain's value is thrown away, so only the side effects of the steps it runs
            // matter. Label 1320 is the one that consults ToTypeCache and Joint.
            CheckNoFailure(env, globals).flatmap(new Kablok.Runtime.utils.ifinternalfunction(1318, 1317, this, env, globals)).flatmap(new Kablok.Runtime.utils.ifinternalfunction(1320, 1319, this, env, globals)).forceAllSolutions();
            env.lookupVariable(TranslatorSymbols.PairToType).apply(env.lookupVariable(TranslatorSymbols.TrueFalseStatementOpt).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // Whatever the chain and PairToType did, MyType is then set to the value of NullType
            // with no arguments, and that is what the method returns.
            env.setVariable(TranslatorSymbols.MyType, env.lookupVariable(TranslatorSymbols.NullType).apply((Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Kablok.Runtime.evaluator.streams.Flowable)null, globals)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.MyType);
        }
        
        /// <summary>
        /// Gives TRUE when the first solution of Expression is of type TLiteral and FALSE
        /// otherwise. This is the value the conditional chain in RunQuery starts from.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable CheckNoFailure(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.parser.sexpressions.Sexp current = env.lookupVariable(TranslatorSymbols.Expression).getHead();
            if (CheckType(current, PairFrame.nil, env, globals) != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                return Kablok.Runtime.evaluator.Globals.TRUE;
            }
            return Kablok.Runtime.evaluator.Globals.FALSE;
        }
        
        /// <summary>
        /// A type-only pattern: it returns the frame it was given, with no new bindings, when expr
        /// is a TLiteral, and the empty stream otherwise.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable CheckType(Kablok.Runtime.parser.sexpressions.Sexp expr, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (!Kablok.Runtime.matcher.AMHelper.isType(TranslatorSymbols.TLiteral, expr, env, globals)) {
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return cframe;
        }
        
        /// <summary>
        /// Pattern for closure id 0. The first argument must be a SegmentAtom holding at least one
        /// element, which binds Body and Rest; the remaining arguments must then be exactly one
        /// element, which flatmap label 0 binds as Sco. For example, (segment[a b c] s) gives
        /// Body=a, Rest=[b c] and Sco=s.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchArguments(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.environments.Frame eframe0000 = PairFrame.nil;
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Kablok.Runtime.evaluator.streams.Flowable checksegmentvar0000 = MatchSegment(exp.car, eframe0000, env, globals);
                return checksegmentvar0000.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
            }
            // An empty argument list fails before the first element is examined.
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Continuation for MatchArguments: it succeeds only when exactly one argument follows the
        /// segment, and then binds it to Sco.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindSingleSymbol(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Sco, exp.car));
                return cframe;
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Only a SegmentAtom is accepted. A plain list or symbol in the first position makes the
        /// whole closure-0 match fail.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchSegment(Kablok.Runtime.parser.sexpressions.Sexp exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) {
                // segmentValue gives the list the segment covers, and MatchSegmentHead splits it
                // into its first element and the rest.
                return MatchSegmentHead(((Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(object)exp).segmentValue(), cframe, env, globals);
            }
            return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// An empty segment fails. Otherwise the first element is bound as Body and the rest,
        /// possibly empty, as Rest.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable MatchSegmentHead(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            if (exp != Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Body, exp.car));
                exp = exp.cdr;
            }
            else {
                return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }
        
        /// <summary>
        /// Binds Rest to the elements after Body. The iseg parameter is not read.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest(Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Kablok.Runtime.evaluator.environments.Frame cframe, Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            return cframe.addBinding(new Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Rest, new Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Kablok.Runtime.parser.sexpressions.compounds.Compound)Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        
        /// <summary>
        /// Body of closure id 0. It first forces ToTypeCache on Body in scope Sco for its side
        /// effect and then returns PairToType on Rest in the same scope. The order matters only as
        /// far as PairToType relies on what the cache step stored.
        /// </summary>
        public Kablok.Runtime.evaluator.streams.Flowable FinishMatch(Kablok.Runtime.evaluator.environments.Environment env, Kablok.Runtime.evaluator.Globals globals) {
            env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Body).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.PairToType).apply(env.lookupVariable(TranslatorSymbols.Rest).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Kablok.Runtime.evaluator.streams.Flowable)null, globals);
        }
        
        /// <summary>
        /// Runs the continuation that a GenericInternalFunction or GenericPromise created in this
        /// class asks for by label. The state array holds the values captured when the callback was
        /// built, in the order each case unpacks them, and arg is the current solution, normally a
        /// frame.
        /// </summary>
        public override Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Kablok.Runtime.evaluator.streams.Flowable res = null;
            switch (label) {
                case 0:
                    // Label 0, from MatchArguments, checks the arguments after the segment against
                    // the frame that MatchSegment produced.
                    res = BindSingleSymbol((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Kablok.Runtime.evaluator.environments.Environment)state[1], (Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 1:
                    // Labels 1 and 3 put the adjoined environment in the shared static
                    // InternalFunction.addjoinresult before passing it on. The environment comes
                    // from this closure's own env plus the first frame of arg.
                    Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    res = FinishMatch(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                case 2:
                    // Label 2, from MatchFirstGoal, adds Decl to each frame of the
                    // FieldsDeclMarker match.
                    res = BindFirstGoal((Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Kablok.Runtime.evaluator.environments.Environment)state[1], (Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 3:
                    Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                    res = RunWholeMatch(Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Kablok.Runtime.evaluator.Globals)state[0]);
                    break;
                case 4:
                    // Label 4, from CheckMatchResult, returns the stored frame for each answer
                    // other than FALSE. A FALSE answer returns straight away with the empty
                    // stream.
                    if (arg != Kablok.Runtime.evaluator.Globals.FALSE) {
                        res = (Kablok.Runtime.evaluator.streams.Flowable)state[0];
                    }
                    else {
                        return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
                case 5:
                    // Label 5, from MatchElement, binds PostStats to the elements after the
                    // matched one.
                    res = MatchElements((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Kablok.Runtime.evaluator.environments.Environment)state[1], (Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
                case 6:
                    // Label 6, from MatchEachElement's promise, resumes the search one element
                    // after the last match. It uses the original segment start and start frame, so
                    // the new PreStats is built afresh and does not build on the old one.
                    res = MatchEachElement(((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Kablok.Runtime.evaluator.environments.Frame)state[2], (Kablok.Runtime.evaluator.environments.Environment)state[3], (Kablok.Runtime.evaluator.Globals)state[4]);
                    break;
                case 7:
                    // Label 7, from MatchPairThenRest, binds the arguments after the nested
                    // sequence as S1.
                    res = MatchRest((Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Kablok.Runtime.evaluator.environments.Environment)state[1], (Kablok.Runtime.evaluator.Globals)state[2]);
                    break;
            }
            // An unknown label leaves res null.
            return res;
        }
        
        /// <summary>
        /// Matches args with the pattern for closureid and runs the matching body on the inherited
        /// environment plus the matched frame. When exp is CallXOperator, cases 0 and 2 continue
        /// through flatmap for every match frame; in all other cases only the first frame, taken
        /// with getHead, is used. When the match fails, the outcome depends on exp as described
        /// below.
        /// </summary>
        public override Kablok.Runtime.evaluator.streams.Flowable apply(Kablok.Runtime.parser.sexpressions.compounds.Compound args, Kablok.Runtime.evaluator.streams.Flowable exp, Kablok.Runtime.evaluator.Globals globals) {
            Kablok.Runtime.evaluator.streams.Flowable result = null;
            Kablok.Runtime.evaluator.streams.Flowable matchresult = null;
            switch (closureid) {
                case 3:
                    matchresult = BindSingleElement(args, env, globals);
                    if (matchresult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = Evaluate(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead()), globals);
                    }
                    break;
                case 4:
                    matchresult = BindSingleTerm(args, env, globals);
                    if (matchresult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = ExecuteStatements(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead()), globals);
                    }
                    break;
                case 2:
                    matchresult = MatchWholeSequence(args, env, globals);
                    if (matchresult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        // Outside a CallXOperator call the blocks are mapped right away with the
                        // single Blocks frame.
                        if (exp != TranslatorSymbols.CallXOperator) {
                            result = RunWholeMatch(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead()), globals);
                        }
                        else {
                            // Under CallXOperator the mapping happens lazily through label 3, once
                            // for each frame in the match stream.
                            result = matchresult.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] { globals }));
                        }
                    }
                    break;
                case 1:
                    matchresult = MatchTypedArgument(args, env, globals);
                    if (matchresult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        result = RunQuery(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead()), globals);
                    }
                    break;
                case 0:
                    matchresult = MatchArguments(args, env, globals);
                    if (matchresult != Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        if (exp != TranslatorSymbols.CallXOperator) {
                            // Outside a CallXOperator call FinishMatch runs right away on the
                            // first frame, so only one Body/Rest/Sco split is used.
                            result = FinishMatch(env.adjoin((Kablok.Runtime.evaluator.environments.Frame)(object)matchresult.getHead()), globals);
                        }
                        else {
                            // Under CallXOperator, label 1 runs FinishMatch for each frame as the
                            // stream is consumed.
                            result = matchresult.flatmap(new Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { globals }));
                        }
                    }
                    break;
            }
            // The failure handling looks at matchresult and not at result, so a body that itself
            // yields the empty stream is returned as it is and is not treated as a failed match.
            if (matchresult == Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // Under CallXOperator, a failed match is reported to the caller as no solutions.
                if (exp == TranslatorSymbols.CallXOperator) {
                    result = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                    // Otherwise, when exp is a symbol, that symbol is returned as the result; any
                    // other exp raises OutOfTheLanguageException carrying exp.
                    if (exp is Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                        result = exp;
                    }
                    else {
                        throw new Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
    }
}
