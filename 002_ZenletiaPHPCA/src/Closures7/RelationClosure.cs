/*
 * Implements four callable closures for an interpreted runtime, chosen by the id given at
 * construction. apply checks that the argument list holds exactly one value, binds it to a fixed
 * symbol in a fresh frame, adjoins that frame to the closure's environment and runs the matching
 * body. Two bodies record a current class or function name, either as is or through SecureDowncase
 * depending on NullP, and reset Prefix; the function body also empties GlobalReferences, which
 * another body fills with zero-valued entries keyed by VarName. The fourth looks up a prefixed
 * constant name and either throws NotFound or yields TRUE depending on NullP of the result.
 * Conditional steps go through ifinternalfunction, which calls back into ifmethod with a numeric
 * label.
 */
namespace Zenletia.PHPCA.Closures7
{
    [System.Serializable]
    public class RelationClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Branch bodies for the conditionals built in this class. Each ifinternalfunction gets a
        /// pair of labels (1682/1681, 1680/1679 or 1678/1677), and the NullP result decides which
        /// of the two runs here. Any other label leaves result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Label 1681 is the side of the constant check that just yields TRUE; its partner
                // 1682 throws.
                case 1681:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 1682:
                    // Builds the argument list (quote NotFound, Segment(ConstantName)) and applies
                    // Throw to it, so the raised error carries the looked-up name after Segment
                    // has processed it.
                    result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    break;
                case 1679:
                    // Lowercased form of the class name; label 1680 is its unmodified counterpart.
                    result = env.lookupVariable(PredefinedSymbols.SecureDowncase).apply(env.lookupVariable(PredefinedSymbols.ClassName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    break;
                case 1680:
                    result = env.lookupVariable(PredefinedSymbols.ClassName);
                    break;
                case 1677:
                    // Same pair for the function name: 1677 passes FunctionName through
                    // SecureDowncase, and 1678 returns it unchanged.
                    result = env.lookupVariable(PredefinedSymbols.SecureDowncase).apply(env.lookupVariable(PredefinedSymbols.FunctionName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                    break;
                case 1678:
                    result = env.lookupVariable(PredefinedSymbols.FunctionName);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Parameter binder for closure id 3, succeeding only for a one-element list. For (X),
        /// exp.car is X and exp.cdr is nil, so ConstantName is bound to X. For nil or (X Y) it
        /// returns theEmptyStream, which apply treats as a failed match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Starts from the empty frame, so the returned frame holds only the one binding.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Both checks are reference comparisons against the shared nil sentinel, which is how
            // list ends are detected here.
            if ( ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )
            {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.ConstantName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return newframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 3. Tmp is defined in the adjoined frame as the result of Get on the
        /// string built by StringAppend(KPrefix, ConstantName). The value of the define itself is
        /// dropped after forceAllSolutions.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndEvaluate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.Get).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(WellKnownAtoms.KPrefix)).crossCons(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            // Tests Tmp with NullP and routes the result through labels 1682/1681. One branch
            // throws NotFound and the other yields TRUE, which is discarded, so this line matters
            // only for the throw.
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1682, 1681, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals))).forceAllSolutions();
            // Tmp is read back after the check, so the caller receives the looked-up value itself.
            return env.lookupVariable(PredefinedSymbols.Tmp);
        }
        /// <summary>
        /// Binder for closure id 2. It uses the same one-element rule as BindSingleArgument but
        /// binds VarName.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternateArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ( ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )
            {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.VarName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return newframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunAssertion(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Calls Puthash with the list (VarName GlobalReferences 0), which puts zero under the
            // variable name in the table held by GlobalReferences.
            env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.VarName).crossCons(env.lookupVariable(PredefinedSymbols.GlobalReferences).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(WellKnownAtoms.ZeroInteger)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        /// <summary>
        /// Binder for closure id 1; binds ClassName under the same one-element rule.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPrimaryArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ( ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )
            {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.ClassName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return newframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPrimaryMatches(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // ProcessingClass gets ClassName either unchanged (label 1680) or through
            // SecureDowncase (label 1679), picked by NullP(ClassName).
            env.setVariable(PredefinedSymbols.ProcessingClass, env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ClassName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1680, 1679, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)))).forceAllSolutions();
            // Prefix is reset to nil each time this class body runs.
            env.setVariable(PredefinedSymbols.Prefix, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        /// <summary>
        /// Binder for closure id 0; binds FunctionName under the same one-element rule.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTargetArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame newframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ( ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) )
            {
                newframe = newframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.FunctionName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return newframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 0. It mirrors ExpandPrimaryMatches for the function name and also
        /// empties the table in GlobalReferences, the same variable closure 2 writes into.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTargetMatches(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // ProcessingFunction gets FunctionName either unchanged (label 1678) or through
            // SecureDowncase (label 1677), picked by NullP(FunctionName).
            env.setVariable(PredefinedSymbols.ProcessingFunction, env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.FunctionName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1678, 1677, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)))).forceAllSolutions();
            env.lookupVariable(PredefinedSymbols.Clrhash).apply(env.lookupVariable(PredefinedSymbols.GlobalReferences).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
            // Prefix is cleared last, after the table reset.
            env.setVariable(PredefinedSymbols.Prefix, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }

        /// <summary>
        /// Selects which body apply runs: 0 function name, 1 class name, 2 VarName entry, 3
        /// constant lookup. Only the constructor sets it.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The environment is handed to ClosureAtom, and apply later extends that stored
        /// environment rather than anything from the caller.
        /// </summary>
        public RelationClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Dispatches on closureid. Each case binds the argument list and, on success, runs the
        /// body in env extended by the new frame through adjoin. env is not a parameter here, so it
        /// comes from the base class.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null, pvresult = null;
            // An id outside 0–3 matches no case, so pvresult stays null, the fallback below is
            // skipped and apply returns null.
            switch (closureid)
            {
                case 3:
                    pvresult = BindSingleArgument(args, env, globals);
                    // getHead recovers the Frame from the Flowable the binder returned. The cast
                    // is reached only after the comparison has ruled out theEmptyStream.
                    if ((object)pvresult != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = DefineAndEvaluate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(pvresult.getHead())), globals);
                    break;
                case 2:
                    pvresult = BindAlternateArgument(args, env, globals);
                    if ((object)pvresult != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = RunAssertion(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(pvresult.getHead())), globals);
                    break;
                case 1:
                    pvresult = BindPrimaryArgument(args, env, globals);
                    if ((object)pvresult != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = ExpandPrimaryMatches(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(pvresult.getHead())), globals);
                    break;
                case 0:
                    pvresult = BindTargetArgument(args, env, globals);
                    if ((object)pvresult != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = ExpandTargetMatches(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)(pvresult.getHead())), globals);
                    break;
            }
            // Fallback when the argument list had the wrong shape. If exp is the CallXOperator
            // symbol, the result is theEmptyStream; any other symbol is returned as is; anything
            // else raises OutOfTheLanguageException carrying exp.
            if ((object)pvresult == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if ((object)exp == (object)PredefinedSymbols.CallXOperator)
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    result = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            // On success, result is whatever the body returned: Tmp for id 3, and the empty list
            // for ids 0–2.
            return result;
        }
    }
}
