/*
 * Five rewrite rules share one closure class, and closureid chooses which one an instance runs;
 * the largest, rule 3, turns a name, its classification and its complete name into a new symbol.
 * apply matches the argument list against the rule's pattern into a Frame, adjoins that frame to
 * the closure's environment and runs the rule body. A failed match yields the empty stream, the
 * unevaluated symbol or an exception, depending on exp. Bodies read and write shared variables in
 * that environment through lookupVariable, setVariable and defineVariable, and each statement is
 * forced before the next, so later steps see earlier assignments. Conditionals are built by
 * flatmapping a test result into ifinternalfunction objects whose labels come back into ifmethod,
 * while GenericInternalFunction and GenericPromise objects bring saved state back into call by
 * number.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
    /// <summary>
    /// Each instance runs exactly one rule, fixed by the cid given to the constructor. The env
    /// passed to the base closure is what apply and call adjoin match frames onto.
    /// </summary>
    [System.Serializable]
    public class SyntaxRuleClosure3 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Branch targets for every ifinternalfunction built in this class. Each such object
        /// carries two labels, and the chosen one lands here with the env captured when the object
        /// was made. Many pairs, for example 2309 and 2310, have one label that does real work and
        /// one that returns a constant TRUE or FALSE, so the stream still yields a value that a
        /// following ifinternalfunction can test. No case falls through, and a label not listed
        /// leaves result_def_621 null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result_def_621 = null;
            //Start switch
            switch (label) {
            case 2313:
                // Other branch of the Name-versus-NewName test in ExpandLambdaForm; it leaves
                // NewName as the renaming table produced it.
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2314:
                // Branch of that same test that runs the three classification checks of
                // CheckConditionForm, which may overwrite NewName.
                result_def_621 = CheckConditionForm(env, globals);
                break;
            case 2311:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2312:
                // Third step of CheckConditionForm: NewName becomes RenameGlobalFunction applied
                // to Name alone. This updates the NewName that ExpandLambdaForm defined before
                // calling CheckConditionForm.
                result_def_621 = env.setVariable(RuleSymbols.NewName, env.lookupVariable(RuleSymbols.RenameGlobalFunction).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
                break;
            case 2309:
                // Constant for the branch of the MethodName test that does not scan CompleteName;
                // the 2311/2312 choice then runs on this FALSE.
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2310:
                // Scans the head of CompleteName for the DotChar atom and turns the TRUE/FALSE
                // answer into label 2307 or 2308, whose constant then picks between 2311 and 2312.
                result_def_621 = TestStringFormMatch(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2308, 2307, this, env, globals));
                break;
            case 2307:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2308:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2305:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2306:
                // Second step of CheckConditionForm: NewName becomes RenameClassField applied to
                // Name and CompleteName, consed into a two-element argument list.
                result_def_621 = env.setVariable(RuleSymbols.NewName, env.lookupVariable(RuleSymbols.RenameClassField).apply(env.lookupVariable(RuleSymbols.Name).crossCons(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
                break;
            case 2303:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2304:
                // Same DotChar scan as TestListFormMatch, but its TRUE/FALSE goes straight to the
                // 2305/2306 choice without the extra constant pair that the first step uses.
                result_def_621 = TestSegmentFormMatch(env, globals);
                break;
            case 2301:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2302:
                // First step of CheckConditionForm: NewName becomes RenameGlobalVar applied to
                // Name.
                result_def_621 = env.setVariable(RuleSymbols.NewName, env.lookupVariable(RuleSymbols.RenameGlobalVar).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
                break;
            case 2299:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2300:
                // DotChar scan of CompleteName for the first step. Its answer passes through
                // labels 2297/2298 before the 2301/2302 choice.
                result_def_621 = TestListFormMatch(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2298, 2297, this, env, globals));
                break;
            case 2297:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2298:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2295:
                // Branch for a non-nil, non-marker table value that keeps that value as the new
                // name. RenamedName exists only in the frame adjoined in ExpandMacroTemplate,
                // which is why that adjoin happens before this ifinternalfunction is built.
                result_def_621 = env.lookupVariable(RuleSymbols.RenamedName);
                break;
            case 2296:
                // Other branch for such a table value. It appends RenamedSuffix to RenamedName via
                // StringAppend, then hands three arguments to ResolveNewConflicts in this order:
                // that string, the left side of CompleteName and ContextClassification.
                result_def_621 = env.lookupVariable(RuleSymbols.ResolveNewConflicts).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.RenamedName).crossCons(AtomTable.RenamedSuffix.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.GetLeftSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
                break;
            case 2293:
                // Branch for a nil table value that keeps Name unchanged.
                result_def_621 = env.lookupVariable(RuleSymbols.Name);
                break;
            case 2294:
                // Branch for a nil table value that builds the same three-argument
                // ResolveNewConflicts call as label 2296, starting from Name instead of
                // RenamedName.
                result_def_621 = env.lookupVariable(RuleSymbols.ResolveNewConflicts).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Name).crossCons(AtomTable.RenamedSuffix.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.GetLeftSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
                break;
            case 2291:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2292:
                // Replaces CompleteName with its StringDowncase form. It is reached from the
                // or-chain in ExpandLambdaForm that compares ContextClassification with
                // MethodName, TypeName and ConstructorName.
                result_def_621 = env.setVariable(RuleSymbols.CompleteName, env.lookupVariable(RuleSymbols.StringDowncase).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
                break;
            case 2289:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2290:
                // Runs when ContextClassification equals AmbiguousName. It asks
                // SymbolTableGetVarHandle for the handle of CompleteName and compares that handle
                // with ZeroInteger. The comparison is mapped to a constant through labels
                // 2285/2286, and that constant picks 2287 or 2288. The ambiguous name is thus
                // reclassified as TypeName or ExpressionName according to whether the handle
                // equals ZeroInteger.
                result_def_621 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.SymbolTableGetVarHandle).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(AtomTable.ZeroInteger.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2286, 2285, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2288, 2287, this, env, globals));
                break;
            case 2287:
                // Reclassifies the ambiguous name as a type. Later steps of ExpandLambdaForm read
                // ContextClassification, so this choice affects the or-chain, CheckClassName, the
                // renaming-table key and the CheckConditionForm tests.
                result_def_621 = env.setVariable(RuleSymbols.ContextClassification, env.lookupVariable(RuleSymbols.TypeName));
                break;
            case 2288:
                // Reclassifies the ambiguous name as an expression, with the same effect on those
                // later steps.
                result_def_621 = env.setVariable(RuleSymbols.ContextClassification, env.lookupVariable(RuleSymbols.ExpressionName));
                break;
            case 2285:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2286:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2283:
                // Branch of ExpandAndForm that returns CompleteName as given.
                result_def_621 = env.lookupVariable(RuleSymbols.CompleteName);
                break;
            case 2284:
                // Branch of ExpandAndForm that rebuilds CompleteName around a resolved class name
                // via ExpandOrForm.
                result_def_621 = ExpandOrForm(env, globals);
                break;
            case 2281:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 2282:
                // Reached when Context equals MethodName. It tests whether ClassName, the left
                // side of CompleteName, equals EmptyString, and turns that into a constant via
                // labels 2279/2280; the constant then selects 2283 or 2284.
                result_def_621 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ClassName).crossCons(AtomTable.EmptyString.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2280, 2279, this, env, globals));
                break;
            case 2279:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 2280:
                result_def_621 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            }
            //End switch
            return result_def_621;
        } //end of method ifmethod
        
        /// <summary>
        /// Pattern for rule 3. It needs at least three arguments, bound in order to Name,
        /// ContextClassification and CompleteName, and anything after the third goes into NoWarning
        /// as a segment, possibly empty. With fewer than three arguments, theEmptyStream tells
        /// apply the rule does not match. Example: args (n c q) give Name=n,
        /// ContextClassification=c, CompleteName=q and an empty NoWarning; args (n c) fail at the
        /// third check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreeArgumentForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_622 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Each check tests for the end of the list before reading car, so a short list fails
            // instead of reading past its end.
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe_622 = cframe_622.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Name, exp.car));
                // Advancing exp after each binding makes the next check look at the following
                // argument.
                exp = exp.cdr;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe_622 = cframe_622.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.ContextClassification, exp.car));
                exp = exp.cdr;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe_622 = cframe_622.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.CompleteName, exp.car));
                exp = exp.cdr;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // exp now points at whatever follows the third argument, or at nil.
            return BindSegmentRest(exp, exp, cframe_622, env, globals);
        } //end of method MatchThreeArgumentForm
        
        /// <summary>
        /// Binds NoWarning to the segment from exp to the list end. The value of the assignment
        /// expression is the extended frame, which serves as the one-frame match result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.NoWarning, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        
        /// <summary>
        /// Body of rule 3, run in the closure env extended with the frame from
        /// MatchThreeArgumentForm. It settles ContextClassification and normalises CompleteName,
        /// derives NewName from the renaming table, may override NewName through
        /// CheckConditionForm, converts it into Result and returns Result. Each statement ends in
        /// forceAllSolutions, so it is evaluated before the next one reads the variables it sets.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandLambdaForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Label 2290 consults the symbol table only when ContextClassification equals
            // AmbiguousName; otherwise label 2289 yields TRUE and nothing changes.
            env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.AmbiguousName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2290, 2289, this, env, globals)).forceAllSolutions();
            // This is an or-chain. Call label 4 reduces the MethodName test, and a FALSE there
            // brings in the TypeName test (label 3) and then the ConstructorName test (label 2).
            // The first non-FALSE result flows to the 2291/2292 choice, which may downcase
            // CompleteName. A symbolic test result throws UnknownErrorException at any stage.
            env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2292, 2291, this, env, globals)).forceAllSolutions();
            // CheckClassName receives CompleteName, after any downcasing, together with the
            // settled classification. Its result replaces CompleteName before the table lookup
            // below.
            env.setVariable(RuleSymbols.CompleteName, env.lookupVariable(RuleSymbols.CheckClassName).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(RuleSymbols.NewName, ExpandMacroTemplate(env, globals))).forceAllSolutions();
            // Compares Name with NewName via StringEqualCheck. One outcome runs CheckConditionForm
            // (label 2314) and the other keeps NewName (label 2313).
            env.lookupVariable(RuleSymbols.StringEqualCheck).apply(env.lookupVariable(RuleSymbols.Name).crossCons(env.lookupVariable(RuleSymbols.NewName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2314, 2313, this, env, globals)).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(RuleSymbols.Result, env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.MapSegment).apply(new SyntaxRuleClosure3(4, env, globals).crossCons(env.lookupVariable(RuleSymbols.CheckForDollarChar).apply(env.lookupVariable(RuleSymbols.StringToNumbers).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
            // Passes RenamedNamePrefix and Result to the Wd procedure once Result is defined; its
            // value is only forced, not kept.
            env.lookupVariable(RuleSymbols.Wd).apply(AtomTable.RenamedNamePrefix.crossCons(env.lookupVariable(RuleSymbols.Result).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // The value returned is the Result binding, read back after the Wd call.
            return env.lookupVariable(RuleSymbols.Result);
        }
        
        /// <summary>
        /// Pattern for rule 4: exactly one argument, bound to XSymbol. Zero arguments, or two or
        /// more, give theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_623 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Testing cdr against nil is what limits the match to a single argument.
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe_623 = cframe_623.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, exp.car));
                return cframe_623;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchSingleOperand
        
        /// <summary>
        /// Body of rule 4: IntegerToChar applied to the bound XSymbol. ExpandLambdaForm hands a
        /// rule-4 closure to MapSegment.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySingleOperandRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.IntegerToChar).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        
        /// <summary>
        /// Recomputes NewName by classification in three steps run in order. Steps one and two both
        /// require ContextClassification to equal ExpressionName, and both scan CompleteName for
        /// the DotChar atom. Step one routes its scan result through the extra 2297/2298 constant
        /// pair before the choice that may apply RenameGlobalVar. Step two sends its result
        /// straight to the choice that may apply RenameClassField. Step three requires MethodName
        /// and may apply RenameGlobalFunction; its stream is returned unforced, and label 2314
        /// passes it on.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckConditionForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // forceAllSolutions makes any assignment to NewName in this step happen before step
            // two tests the same classification.
            env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.ExpressionName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2300, 2299, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2302, 2301, this, env, globals)).forceAllSolutions();
            env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.ExpressionName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2304, 2303, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2306, 2305, this, env, globals)).forceAllSolutions();
            // Only this step's value reaches the caller; the first two count only through their
            // effect on NewName.
            return env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2310, 2309, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2312, 2311, this, env, globals));
        }
        
        /// <summary>
        /// Gives TRUE when the head of CompleteName is a StringAtom whose characters include the
        /// DotChar atom at any position, and FALSE otherwise; a non-string head gives FALSE. The
        /// answer depends only on whether the match stream is empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestStringFormMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // getHead takes the first value of the CompleteName stream.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp lhs_624 = env.lookupVariable(RuleSymbols.CompleteName).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult_625 = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_626 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // One match is enough, so TRUE is returned as soon as the scan yields its first frame.
            if (!object.ReferenceEquals(matchresult_625 = MatchStringAtom(lhs_624, cframe_626, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            else {
                matchresult_625 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        } //end of method TestStringFormMatch
        
        /// <summary>
        /// Only a StringAtom is scanned, as its toCharList; any other Sexp fails with
        /// theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchStringAtom
        
        /// <summary>
        /// Starts the scan with the segment start and the current cell both at the list head, so S1
        /// begins empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchCharSegments(exp, exp, cframe, env, globals);
        
        /// <summary>
        /// Finds each position whose element is the DotChar atom. S1 is bound to the characters
        /// before it, and S2 (through MatchCharPrefix and BindCharSegment) to the characters after
        /// it. The first hit is returned at once, interleaved with a GenericPromise for call label
        /// 8. That promise restarts the search one cell further, with the same iseg and the frame
        /// from before S1 was added. Example with [p, D, q, D, r], D being the DotChar atom: the
        /// first result has S1=[p], S2=[q, D, r], and the resumed search gives S1=[p, D, q],
        /// S2=[r].
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe_627 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable them_628 = null;
            // tmpseg_629 runs from iseg up to the current cell and is moved forward in place by
            // setEnd. Because this one object is advanced in place, later hits are found by a
            // fresh call that builds its own segment rather than by continuing this loop.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpseg_629 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, tmpseg_629));
            // The increment moves exp first and then sets the segment end to it, so at each test
            // S1 covers every cell before exp.
            for (; !object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, tmpseg_629.setEnd(exp)) {
                // A non-empty result means the cell at exp matched, and S1 at that moment is the
                // prefix before it.
                if (!object.ReferenceEquals(them_628 = MatchCharPrefix(exp, cframe, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    return them_628.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 8, exp, iseg, oldcframe_627, env, globals));
            }
            // Reached only with exp at nil, where MatchCharPrefix returns theEmptyStream. An empty
            // character list, or one without the atom, ends here with no match.
            return MatchCharPrefix(exp, cframe, env, globals);
        } //end of method MatchCharSegments
        
        /// <summary>
        /// Succeeds only when the current cell holds the DotChar atom, compared with equalp, and
        /// then binds the remainder after it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(AtomTable.DotChar))
                exp = exp.cdr;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            // exp now starts just after the matched atom.
            return BindCharSegment(exp, exp, cframe, env, globals);
        } //end of method MatchCharPrefix
        
        /// <summary>
        /// S2 is the segment from exp to the list end, added to the frame that already holds S1.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCharSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        
        /// <summary>
        /// Same dot test as TestStringFormMatch through its own helper chain, used by step two of
        /// CheckConditionForm. It gives TRUE when the head of CompleteName is a string containing
        /// the DotChar atom.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestSegmentFormMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp lhs_630 = env.lookupVariable(RuleSymbols.CompleteName).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult_631 = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_632 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Only emptiness of the match stream decides the answer.
            if (!object.ReferenceEquals(matchresult_631 = MatchSegmentAtom(lhs_630, cframe_632, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            else {
                matchresult_631 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        } //end of method TestSegmentFormMatch
        
        /// <summary>
        /// Non-string heads fail immediately with theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchSegmentCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchSegmentAtom
        
        /// <summary>
        /// Starts the scan with S1 empty at the list head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchSegmentSequences(exp, exp, cframe, env, globals);
        
        /// <summary>
        /// Same resumable scan as MatchCharSegments; further hits are produced through call label
        /// 7.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequences(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe_633 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable them_634 = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpseg_635 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, tmpseg_635));
            for (; !object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, tmpseg_635.setEnd(exp)) {
                if (!object.ReferenceEquals(them_634 = MatchSegmentPrefix(exp, cframe, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    return them_634.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, exp, iseg, oldcframe_633, env, globals));
            }
            return MatchSegmentPrefix(exp, cframe, env, globals);
        } //end of method MatchSegmentSequences
        
        /// <summary>
        /// Matches only a cell holding the DotChar atom.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(AtomTable.DotChar))
                exp = exp.cdr;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindSegmentPrefix(exp, exp, cframe, env, globals);
        } //end of method MatchSegmentPrefix
        
        /// <summary>
        /// Binds S2 to everything after the matched atom.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        
        /// <summary>
        /// Third copy of the dot test, used by step one of CheckConditionForm; its result is routed
        /// through labels 2297/2298.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestListFormMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp lhs_636 = env.lookupVariable(RuleSymbols.CompleteName).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult_637 = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_638 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!object.ReferenceEquals(matchresult_637 = MatchListAtom(lhs_636, cframe_638, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
            else {
                matchresult_637 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            }
        } //end of method TestListFormMatch
        
        /// <summary>
        /// Non-string heads fail with theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
                return MatchListCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchListAtom
        
        /// <summary>
        /// Starts the scan with S1 empty at the list head.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchListSequences(exp, exp, cframe, env, globals);
        
        /// <summary>
        /// Same resumable scan as MatchCharSegments; further hits are produced through call label
        /// 6.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListSequences(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe_639 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable them_640 = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpseg_641 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, tmpseg_641));
            for (; !object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, tmpseg_641.setEnd(exp)) {
                if (!object.ReferenceEquals(them_640 = MatchListPrefix(exp, cframe, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    return them_640.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, exp, iseg, oldcframe_639, env, globals));
            }
            return MatchListPrefix(exp, cframe, env, globals);
        } //end of method MatchListSequences
        
        /// <summary>
        /// Matches only a cell holding the DotChar atom.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(AtomTable.DotChar))
                exp = exp.cdr;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindListPrefix(exp, exp, cframe, env, globals);
        } //end of method MatchListPrefix
        
        /// <summary>
        /// Binds S2 to everything after the matched atom.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindListPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        
        /// <summary>
        /// Derives the new name from RenamingTable, keyed by an Epair of CompleteName and
        /// ContextClassification, and tries three patterns against the value found, in order. A nil
        /// value leads to Name, or, depending on IsKeywordInConflict, Name plus RenamedSuffix
        /// passed through ResolveNewConflicts. A value equal to ForEachRenameMarker sends Name
        /// straight to ResolveNewConflicts. Any other value is bound as RenamedName and goes
        /// through the same keyword check as the nil case. The caller stores the result as NewName.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandMacroTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // getHead keeps only the first value of the GetHash stream; the patterns below match
            // that single Sexp.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp lhs_642 = env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult_643 = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_644 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // CheckEmptyRemainder succeeds, with an empty frame, only when the value is nil.
            if (!object.ReferenceEquals(matchresult_643 = CheckEmptyRemainder(lhs_642, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                // The local env is rebound to include the match frame before the
                // ifinternalfunction is built, because that object captures env for labels 2293
                // and 2294.
                env = env.adjoin(matchresult_643.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                // IsKeywordInConflict chooses between keeping Name (label 2293) and the suffixed,
                // conflict-resolved form (label 2294).
                return env.lookupVariable(RuleSymbols.IsKeywordInConflict).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2294, 2293, this, env, globals));
            }
            else if (!object.ReferenceEquals(matchresult_643 = ExpandMatchResult(BindTemplateExpression(lhs_642, cframe_644, env, globals), env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                env = env.adjoin(matchresult_643.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                // Name is passed without the suffix here; the left side of CompleteName and
                // ContextClassification are the other two arguments.
                return env.lookupVariable(RuleSymbols.ResolveNewConflicts).apply(env.lookupVariable(RuleSymbols.Name).crossCons(env.lookupVariable(RuleSymbols.GetLeftSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
            }
            else if (!object.ReferenceEquals(matchresult_643 = BindMatchedExpression(lhs_642, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                env = env.adjoin(matchresult_643.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                // Label 2295 returns RenamedName itself, and label 2296 suffixes and resolves it;
                // env is extended first so both labels can read RenamedName.
                return env.lookupVariable(RuleSymbols.IsKeywordInConflict).apply(env.lookupVariable(RuleSymbols.RenamedName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2296, 2295, this, env, globals));
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        } //end of method ExpandMacroTemplate
        
        /// <summary>
        /// Binds expr as RenamedName in the given frame and returns that frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindMatchedExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.RenamedName, expr));
            return cframe;
        } //end of method BindMatchedExpression
        
        /// <summary>
        /// Guard for the second pattern of ExpandMacroTemplate. It evaluates EvaluateMatchedForm in
        /// env plus the candidate frame and keeps that frame only for a non-FALSE result. An empty
        /// input or an empty test result gives theEmptyStream, and a single value is checked
        /// directly. A longer stream is filtered through call label 5, which yields the frame once
        /// for each non-FALSE value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (object.ReferenceEquals(matchresult, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp_645 = null;
                // The candidate frame is adjoined so that ForeachRename is visible to the test.
                tmp_645 = EvaluateMatchedForm(env.adjoin(matchresult as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                if (object.ReferenceEquals(tmp_645, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    tmp_645 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (tmp_645.isSingletonStream()) {
                    // A singleton is tested against FALSE by reference.
                    if (!object.ReferenceEquals(tmp_645, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                        tmp_645 = matchresult;
                    else
                        tmp_645 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else
                    tmp_645 = tmp_645.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, matchresult));
                return tmp_645;
            }
        } //end of method ExpandMatchResult
        
        /// <summary>
        /// The guard test: EqualCheck between the ForEachRenameMarker atom and the bound
        /// ForeachRename value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMatchedForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.EqualCheck).apply(AtomTable.ForEachRenameMarker.crossCons(env.lookupVariable(RuleSymbols.ForeachRename).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        
        /// <summary>
        /// Binds exp as ForeachRename; the guard in ExpandMatchResult decides whether this frame
        /// survives.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTemplateExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.ForeachRename, exp));
            return cframe;
        } //end of method BindTemplateExpression
        
        /// <summary>
        /// Matches only nil and returns the frame unchanged; any other value fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEmptyRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (!object.ReferenceEquals(expr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
                return cframe;
        } //end of method CheckEmptyRemainder
        
        /// <summary>
        /// Step of the or-chain in ExpandLambdaForm (call label 4) that receives the MethodName
        /// test result. A symbolic result cannot be reduced and raises UnknownErrorException. A
        /// FALSE result moves on to the TypeName test, whose results go to call label 3. Any other
        /// value is returned unchanged and ends the chain.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceIfCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP())
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                return env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, env, globals));
            else
                return arg;
        } //end of method ReduceIfCondition
        
        /// <summary>
        /// Next step of the chain (call label 3), receiving the TypeName test result. A FALSE
        /// result moves on to the ConstructorName test, whose results go to call label 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceUnlessCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP())
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                return env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.ContextClassification).crossCons(env.lookupVariable(RuleSymbols.ConstructorName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, env, globals));
            else
                return arg;
        } //end of method ReduceUnlessCondition
        
        /// <summary>
        /// Last step of the chain (call label 2). After the same symbolic check, it returns the
        /// ConstructorName test result, FALSE included.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionConstant(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP())
                throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if (object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
            else
                return arg;
        } //end of method ReduceConditionConstant
        
        /// <summary>
        /// Pattern for rule 2: exactly two arguments, bound in order to CompleteName and Context.
        /// Any other length gives theEmptyStream. Example: (q m) gives CompleteName=q and
        /// Context=m.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoOperandForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_646 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // The length check comes first, so both car reads below are within the list.
            if (exp.Length() == 2) {
                cframe_646 = cframe_646.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.CompleteName, exp.car));
                exp = exp.cdr;
                cframe_646 = cframe_646.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Context, exp.car));
                exp = exp.cdr;
                return cframe_646;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchTwoOperandForm
        
        /// <summary>
        /// Body of rule 2. ClassName is defined as the left side of CompleteName. When Context
        /// equals MethodName, the EmptyString test on ClassName, routed through labels 2279 to
        /// 2282, decides between label 2284, which rebuilds the name via ExpandOrForm, and label
        /// 2283, which returns CompleteName as given.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAndForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(RuleSymbols.ClassName, env.lookupVariable(RuleSymbols.GetLeftSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
            // Labels 2281 and 2282 produce only a constant; the second ifinternalfunction turns
            // that constant into the 2283/2284 choice.
            return env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2282, 2281, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2284, 2283, this, env, globals));
        }
        
        /// <summary>
        /// Replaces ClassName with the result of SymbolTableGetClassName, then joins it, DotString
        /// and the right side of CompleteName with StringAppend. Example: if GetLeftSide gave L,
        /// the table maps L to K and GetRightSide gives R, the result is K followed by DotString
        /// and R.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandOrForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // setVariable updates the ClassName defined in ExpandAndForm, and forcing makes the
            // update visible to the StringAppend below.
            env.setVariable(RuleSymbols.ClassName, env.lookupVariable(RuleSymbols.SymbolTableGetClassName).apply(env.lookupVariable(RuleSymbols.ClassName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.ClassName).crossCons(AtomTable.DotString.crossCons(env.lookupVariable(RuleSymbols.GetRightSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        
        /// <summary>
        /// Pattern for rule 1: exactly one argument, which must be a SegmentAtom whose elements are
        /// searched for ThirtySixInteger. Unlike the other patterns, this one can yield several
        /// frames, one for each occurrence.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleSegmentForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_647 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Zero or several arguments fail before the segment check.
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
                return MatchSegmentOperand(exp.car, cframe_647, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchSingleSegmentForm
        
        /// <summary>
        /// segmentValue gives the segment's elements as a list; a non-segment argument fails.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
                return MatchOperandSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchSegmentOperand
        
        /// <summary>
        /// Starts the scan with S1 empty at the head of that list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOperandSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindOperandSegment(exp, exp, cframe, env, globals);
        
        /// <summary>
        /// Same resumable scan as MatchCharSegments, but for the ThirtySixInteger atom, with
        /// further hits produced through call label 0. Example with [a, T, b], T being
        /// ThirtySixInteger: S1=[a] and S2=[b].
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOperandSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe_648 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable them_649 = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom tmpseg_650 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, tmpseg_650));
            for (; !object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); exp = exp.cdr, tmpseg_650.setEnd(exp)) {
                // The first hit is returned interleaved with the promise for the rest, so later
                // occurrences are reached only when the stream is read further.
                if (!object.ReferenceEquals(them_649 = MatchKeywordPrefix(exp, cframe, env, globals), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    return them_649.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, exp, iseg, oldcframe_648, env, globals));
            }
            return MatchKeywordPrefix(exp, cframe, env, globals);
        } //end of method BindOperandSegment
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordPrefix(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Only an element equalp to ThirtySixInteger starts a match; that element ends up in
            // neither S1 nor S2.
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(AtomTable.ThirtySixInteger))
                exp = exp.cdr;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            return BindKeywordSegment(exp, exp, cframe, env, globals);
        } //end of method MatchKeywordPrefix
        
        /// <summary>
        /// S2 takes everything after the matched element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindKeywordSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        
        /// <summary>
        /// Body of rule 1. It appends S1 and S2 with crossAppend, which leaves out the matched
        /// element, wraps the result with Segment and passes it to CheckForDollarChar. Example: [a,
        /// T, b] becomes Segment of [a, b], which is handed to CheckForDollarChar.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequenceForms(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.CheckForDollarChar).apply(env.lookupVariable(RuleSymbols.Segment).apply(env.lookupVariable(RuleSymbols.S1).crossAppend(env.lookupVariable(RuleSymbols.S2).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        
        /// <summary>
        /// Pattern for rule 0: exactly one argument, bound to S1 whatever its type.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_651 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                cframe_651 = cframe_651.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1, exp.car));
                return cframe_651;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        } //end of method MatchRestForm
        
        /// <summary>
        /// Body of rule 0: returns the bound argument unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnBoundSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(RuleSymbols.S1);
        
        /// <summary>
        /// Continuation entry for the GenericInternalFunction and GenericPromise objects built
        /// here. label selects the step, state holds the values saved at creation in the same
        /// order, and arg is the stream element being processed. Labels 0 and 6 to 8 resume a scan
        /// one cell after the last hit, 2 to 4 are the or-chain steps, 5 filters for
        /// ExpandMatchResult, and 1 and 9 run a rule body for one match frame.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp_621 = null;
            switch (label) {
            case 0:
                // state is (hit cell, segment start, frame before S1, env, globals), and cdr moves
                // past the hit so the next scan starts one cell later.
                tmp_621 = BindOperandSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                break;
            case 1:
                // Labels 1 and 9 were created with only globals as state, so they adjoin the frame
                // in arg to this closure's env. The static addjoinresult holds that environment
                // until the body call below uses it.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                tmp_621 = ExpandSequenceForms(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
                break;
            case 2:
                // state is (env, globals), and arg is the test result being reduced.
                tmp_621 = ReduceConditionConstant(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                break;
            case 3:
                tmp_621 = ReduceUnlessCondition(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                break;
            case 4:
                tmp_621 = ReduceIfCondition(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
                break;
            case 5:
                // state[0] is the candidate frame. It is emitted for each non-FALSE test value and
                // dropped for FALSE.
                if (!object.ReferenceEquals(arg, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                    tmp_621 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]);
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            case 6:
                // Same resumption as label 0, for the list scan.
                tmp_621 = MatchListSequences(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                break;
            case 7:
                tmp_621 = MatchSegmentSequences(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                break;
            case 8:
                tmp_621 = MatchCharSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
                break;
            case 9:
                // Per-frame body for rule 3 when apply is called with CallXOperator.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
                tmp_621 = ExpandLambdaForm(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
                break;
            }
            // A label not listed returns null.
            return tmp_621;
        } //end of method call
        
        /// <summary>
        /// Rule number, 0 to 4, which apply reads to choose pattern and body; it is set in the
        /// constructor.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// globals is not stored; apply and call receive it per call.
        /// </summary>
        public SyntaxRuleClosure3(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        
        /// <summary>
        /// Runs this closure's rule on args. A successful match is adjoined to env, and the body is
        /// evaluated on the first frame only. The exception is rules 3 and 1 when exp is
        /// CallXOperator: there the body runs for every frame through call labels 9 and 1. On
        /// failure, CallXOperator gives theEmptyStream, a SymbolAtom exp is returned itself, and
        /// anything else throws OutOfTheLanguageException. A closureid outside 0 to 4 leaves
        /// matchresult null, so apply returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result_620 = null; ///< The result of this method
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult_621 = null; //< Result of matching
            ///Start switch
            switch (closureid) {
                case 4: 
                    //Start checking matchings
                    matchresult_621 = MatchSingleOperand(args, env, globals);
                    if (!object.ReferenceEquals(matchresult_621, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // getHead takes the single frame that MatchSingleOperand produces.
                        result_620 = ApplySingleOperandRule(env.adjoin(matchresult_621.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        
                    }
                    
                    break; 

                case 3: 
                    //Start checking matchings
                    matchresult_621 = MatchThreeArgumentForm(args, env, globals);
                    if (!object.ReferenceEquals(matchresult_621, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // exp is compared by reference with the CallXOperator symbol, to choose
                        // between one-frame and all-frame evaluation.
                        if (!object.ReferenceEquals(exp, RuleSymbols.CallXOperator))
                            result_620 = ExpandLambdaForm(env.adjoin(matchresult_621.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        else
                            result_620 = matchresult_621.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 9, globals));
                        
                    }
                    
                    break; 

                case 2: 
                    //Start checking matchings
                    matchresult_621 = MatchTwoOperandForm(args, env, globals);
                    if (!object.ReferenceEquals(matchresult_621, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // MatchTwoOperandForm yields at most one frame, so that frame is used
                        // directly.
                        result_620 = ExpandAndForm(env.adjoin(matchresult_621.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        
                    }
                    
                    break; 

                case 1: 
                    //Start checking matchings
                    matchresult_621 = MatchSingleSegmentForm(args, env, globals);
                    if (!object.ReferenceEquals(matchresult_621, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // Without CallXOperator only the first ThirtySixInteger occurrence is
                        // rewritten here.
                        if (!object.ReferenceEquals(exp, RuleSymbols.CallXOperator))
                            result_620 = ExpandSequenceForms(env.adjoin(matchresult_621.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        else
                            result_620 = matchresult_621.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, globals));
                        
                    }
                    
                    break; 

                case 0: 
                    //Start checking matchings
                    matchresult_621 = MatchRestForm(args, env, globals);
                    if (!object.ReferenceEquals(matchresult_621, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        // The lone argument is read back from S1 in the adjoined environment.
                        result_620 = ReturnBoundSegment(env.adjoin(matchresult_621.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
                        
                    }
                    
                    break; 
            }
            // Reached after a failed match for any of the rules.
            if (object.ReferenceEquals(matchresult_621, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                if (object.ReferenceEquals(exp, RuleSymbols.CallXOperator))
                    result_620 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    result_620 = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result_620;
        } //end of method apply
    }
}
