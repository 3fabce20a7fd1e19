/*
 * Looks up functions, methods and keyed entries through procedures bound in the environment, and
 * either returns what it finds or throws a quoted NotFound. Calls enter through apply, where
 * closureid picks one of four argument patterns. Each pattern binds names such as Fname, Names,
 * Context or X into a frame, which is adjoined to the closure's environment before a rule body
 * runs. Bodies chain stream results with flatmap. Conditionals go through ifinternalfunction,
 * whose two labels come back into ifmethod; deferred steps go through GenericInternalFunction or
 * GenericPromise, whose call ids come back into call. Intermediate results pass between steps
 * through the Tmp and Res variables.
 */
namespace Zenletia.PHPCA.Closures7 {
    /// <summary>
    /// A closure whose closureid, fixed in the constructor, chooses which pattern and rule body
    /// apply runs. The same instance is also the Ifable and DelayedCallInterface target for every
    /// continuation it schedules, so all of its branches and deferred steps re-enter ifmethod or
    /// call on this object with the env and globals they captured.
    /// </summary>
    [System.Serializable]
    public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Runs the branch body for a label handed out by an ifinternalfunction built in this
        /// class. Each ifinternalfunction gets a pair of labels. Across every pairing here, the
        /// first label is the branch for a true test and the second the branch for a false one. For
        /// example, CollectSolutions pairs 1768 (GetFunction, for a null ProcessingClass) with 1767
        /// (GetMethodInClass). A label outside the listed cases leaves result null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            // Pair 1770/1769 tests null? on Tmp in CollectSolutions: a non-null Tmp only yields
            // TRUE, while a null one throws.
            case 1769:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1770:
                // Throws with the argument list ('NotFound Segment(Fname)). HandleUserThrow
                // handles a thrown type equal to this quoted NotFound, and the same throw shape
                // recurs in every not-found branch below.
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1767:
                // Pair 1768/1767 chooses the lookup for CollectSolutions: with ProcessingClass
                // bound to a non-null value, Fname is looked up as a method of that class.
                result = env.lookupVariable(PredefinedSymbols.GetMethodInClass).apply(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1768:
                // With a null ProcessingClass, Fname is looked up as a plain function instead.
                result = env.lookupVariable(PredefinedSymbols.GetFunction).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1765:
                // Non-empty Names in ExpandFirstSegment. The nested conditionals compute whether
                // the first element of Names equals ThisName and, if so, whether ProcessingClass
                // is non-null; 1759 supplies FALSE when the first test fails. The outer pair sends
                // TRUE to CheckPatternBody (1762) and FALSE to 1761, which leads to ExpandClauses.
                // Example: Names starts with ThisName and ProcessingClass is bound, so the path is
                // 1760, then 1757 TRUE, then 1762.
                result = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.SegmentFirst).apply(env.lookupVariable(PredefinedSymbols.Names).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.ThisName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1760, 1759, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1762, 1761, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1766:
                // Empty Names means args held a single element, so that element, bound as Fname,
                // is looked up as a function.
                result = RunMatchPattern(env, globals);
                break;
            case 1763:
                // Pair 1764/1763 tests null? on Tmp in RunMatchPattern; a found function yields
                // TRUE, and RunMatchPattern then returns Tmp itself.
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1764:
                // No function by that name: throw NotFound with the segment built from Fname.
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1761:
                // False side of the ThisName conjunction. TRUE is fed into a second conditional,
                // so under the label convention the true label 1754 (ExpandClauses) runs.
                result = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1754, 1753, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1762:
                // Names is led by ThisName and a class is bound, so Fname is looked up as a method
                // of ProcessingClass.
                result = CheckPatternBody(env, globals);
                break;
            case 1759:
                // The first element of Names is not ThisName, so the conjunction is FALSE without
                // ProcessingClass being tested.
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1760:
                // Second half of the conjunction: a null ProcessingClass gives FALSE (1758), any
                // other value TRUE (1757).
                result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1758, 1757, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1757:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1758:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1755:
                // Pair 1756/1755 tests Tmp in CheckPatternBody: a method found yields TRUE, a null
                // Tmp throws NotFound.
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1756:
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1753:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1754:
                // Names is neither empty nor led by ThisName with a class bound, so the guarded
                // variable lookup of ExpandClauses is tried.
                result = ExpandClauses(env, globals);
                break;
            case 1751:
                // Tmp is non-null after EvaluateGuarded, so SubstituteTemplate replaces it with
                // the operand of its head before the next lookup.
                result = SubstituteTemplate(env, globals);
                break;
            case 1752:
                // Tmp is still nil. If SegmentLength of Names equals OneInteger, AppendSequence
                // runs (1750); any other length throws NotFound (1749).
                result = env.lookupVariable(PredefinedSymbols.EqualSign).apply(env.lookupVariable(PredefinedSymbols.SegmentLength).apply(env.lookupVariable(PredefinedSymbols.Names).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.OneInteger).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1750, 1749, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1749:
                // This payload is ConsSegment applied to First and Names, not the Segment(Fname)
                // used by the other not-found branches.
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.First).crossCons(env.lookupVariable(PredefinedSymbols.Names).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1750:
                result = AppendSequence(env, globals);
                break;
            case 1747:
                // Pair 1748/1747 tests Tmp in AppendSequence; a found value is returned directly
                // by reading Tmp.
                result = env.lookupVariable(PredefinedSymbols.Tmp);
                break;
            case 1748:
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1745:
                // Tmp is not a string after SubstituteTemplate, so the name cannot be resolved and
                // NotFound is thrown.
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1746:
                // Pair 1746/1745 tests string? on Tmp. A string goes on to the class-based lookup
                // in ExpandTemplate.
                result = ExpandTemplate(env, globals);
                break;
            case 1743:
                // Pair 1744/1743 tests null? on Res in ExpandTemplate. A hit from GetMethodInClass
                // yields TRUE; a miss goes to ReduceTemplate's parent-class attempt.
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1744:
                result = ReduceTemplate(env, globals);
                break;
            case 1741:
                // Pair 1742/1741 tests Res after the parent-class lookup; only a second miss
                // throws NotFound.
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1742:
                result = env.lookupVariable(PredefinedSymbols.Throw).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound)).crossCons(env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                break;
            case 1739:
                // EvaluateBranch tests Context against ExpressionName, then MethodName, then
                // TypeName or ConstructorName, then ConstantName. The first equal one decides how
                // the key for InitialSymbols is built. This is the side where Context is not
                // ExpressionName, so MethodName is tested next.
                result = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Context).crossCons(env.lookupVariable(PredefinedSymbols.MethodName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1736, 1735, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1740:
                // Context equals ExpressionName. The key is DollarGPrefix appended to Fname and is
                // looked up with Gethash in InitialSymbols. 1738 answers FALSE when the lookup is
                // null, 1737 answers TRUE otherwise.
                result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.DollarGPrefix).crossCons(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1738, 1737, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1737:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1738:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1735:
                // Context is neither ExpressionName nor MethodName. TypeName is tested, and the
                // callId 1 continuation turns a FALSE into a second test against ConstructorName.
                // The conditional that follows therefore sees TypeName or ConstructorName.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable test = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Context).crossCons(env.lookupVariable(PredefinedSymbols.TypeName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                RuleClosure target = this;
                // callId 1 routes each test value back through call to ReduceTruthValue; state
                // holds env then globals, the order call unpacks them in.
                int callId = 1;
                object[] state = new object[2];
                state[0] = env;
                state[1] = globals;
                result = test.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1732, 1731, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1736:
                // MethodName context: the key is FPrefix appended to SecureDowncase applied to
                // Fname, and the answer is FALSE for a null Gethash result, TRUE otherwise.
                result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.FPrefix).crossCons(env.lookupVariable(PredefinedSymbols.SecureDowncase).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1734, 1733, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1733:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1734:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1731:
                // Context matched none of the earlier names, so ConstantName is tested last.
                result = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Context).crossCons(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1728, 1727, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1732:
                // TypeName or ConstructorName context: the key is CPrefix appended to Fname as it
                // is.
                result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.CPrefix).crossCons(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1730, 1729, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1729:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1730:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1727:
                // No context matched. TRUE feeds a conditional whose labels 1724 and 1723 both
                // give FALSE, so any other Context answers FALSE.
                result = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1724, 1723, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1728:
                // ConstantName context: the key is KPrefix appended to SecureUpcase applied to
                // Fname.
                result = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.KPrefix).crossCons(env.lookupVariable(PredefinedSymbols.SecureUpcase).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(PredefinedSymbols.InitialSymbols).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1726, 1725, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
                break;
            case 1725:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                break;
            case 1726:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1723:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            case 1724:
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            }
            return result;
        }
        /// <summary>
        /// Pattern for closure 3. It succeeds only when args is a one-element list, binding Fname
        /// to that element in a fresh frame; the frame itself is returned as the match. Zero or two
        /// or more arguments give theEmptyStream. Example: (foo) gives {Fname=foo}; () and (foo
        /// bar) give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleton(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Fname, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 3. It defines Tmp in the adjoined environment as the result of the
        /// 1768/1767 conditional: a function lookup when ProcessingClass is null, a method lookup
        /// in ProcessingClass otherwise. It then checks Tmp with 1770/1769, which throws NotFound
        /// for a null Tmp. Each step is forced with forceAllSolutions, so the definition and the
        /// check run before Tmp is read back and returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1768, 1767, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)))).forceAllSolutions();
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1770, 1769, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Tmp);
        }
        /// <summary>
        /// Pattern for closure 1: splits args into a segment bound as Names and a final element
        /// bound as Fname, starting from an empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return MatchSegments(exp, exp, frame, env, globals);
        }
        /// <summary>
        /// Walks exp one cell at a time while Names, a SegmentAtom starting at iseg, has its end
        /// moved to the current cell. MatchSingleton succeeds only where exactly one element
        /// remains, so a match binds Fname to the last element and Names to the cells before it.
        /// Example: for args (a b c) the test fails at (a b c) and (b c); at (c) it gives Fname=c,
        /// with Names ending at the cell (c).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // startFrame keeps the frame without Names, so the deferred retry binds its own fresh
            // segment instead of adding a second Names binding.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame startFrame = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = null;
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
            // The binding holds the segment object, and setEnd in the loop changes that object, so
            // the returned frame sees the end as it stands when the match returns.
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Names, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)segment));
            // The comma clause advances exp first and then moves the segment end to the new exp.
            for (; (object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((object)(match = MatchSingleton(exp, cframe, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable head = match;
                RuleClosure target = this;
                // callId 6 defers MatchSegments on exp.cdr. Past the last cell that retry sees nil
                // and yields nothing, so the interleaved stream holds just this frame.
                int callId = 6;
                object[] state = new object[5];
                state[0] = exp;
                state[1] = iseg;
                state[2] = startFrame;
                state[3] = env;
                state[4] = globals;
                return head.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
            }
            // Reached only when exp is nil, that is, for an empty args list or for the deferred
            // retry past the last cell; MatchSingleton then returns theEmptyStream.
            return MatchSingleton(exp, cframe, env, globals);
        }
        /// <summary>
        /// Extends the caller's frame rather than a fresh one: exactly one remaining element binds
        /// Fname, anything else gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleton(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Fname, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 1. Empty Names (a single argument) goes to RunMatchPattern through 1766;
        /// otherwise 1765 tests whether Names starts with ThisName while a ProcessingClass is
        /// bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PredefinedSymbols.EmptySegmentP).apply(env.lookupVariable(PredefinedSymbols.Names).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1766, 1765, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        /// <summary>
        /// Works in a child environment so that its Tmp stays local. Tmp is GetFunction of Fname,
        /// then 1764/1763 throws NotFound when that value is null; otherwise the found value is
        /// returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunMatchPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.GetFunction).apply(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1764, 1763, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Tmp);
        }
        /// <summary>
        /// Same shape as RunMatchPattern, but Fname is looked up as a method of ProcessingClass and
        /// the check goes through 1756/1755.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckPatternBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.GetMethodInClass).apply(env.lookupVariable(PredefinedSymbols.ProcessingClass).crossCons(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1756, 1755, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Tmp);
        }
        /// <summary>
        /// Defines Tmp as nil in a child environment first. This gives EvaluateGuarded's
        /// setVariable a Tmp to write, and a caught NotFound leaves Tmp nil. After that, null? on
        /// Tmp picks 1752 (still nil: try AppendSequence) or 1751 (found: SubstituteTemplate).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandClauses(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Tmp, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
            // EvaluateGuarded is forced fully so that any NotFound its stream raises is caught
            // before Tmp is tested.
            EvaluateGuarded(env, globals).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1752, 1751, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        }
        /// <summary>
        /// Calls GetMethodInClass with the elements of Names followed by Fname as its argument
        /// list, stores the result in the enclosing Tmp with setVariable, and branches on null?
        /// through 1748/1747. Example: Names=(k) and Fname=m give GetMethodInClass(k, m).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AppendSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.setVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.GetMethodInClass).apply(env.lookupVariable(PredefinedSymbols.Names).crossAppend(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1748, 1747, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        }
        /// <summary>
        /// Replaces Tmp with ResolveHead's result, which is the operand N of a DollarId head or
        /// nil. That value must pass string? before ExpandTemplate runs; otherwise 1745 throws
        /// NotFound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SubstituteTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.setVariable(PredefinedSymbols.Tmp, ResolveHead(env, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.StringP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1746, 1745, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        }
        /// <summary>
        /// Looks Fname up with GetMethodInClass on the string now in Tmp and stores the result in a
        /// local Res. A null Res triggers ReduceTemplate, which sets this same Res, so the returned
        /// Res holds whichever lookup found something.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Res, env.lookupVariable(PredefinedSymbols.GetMethodInClass).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Res).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1744, 1743, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Res);
        }
        /// <summary>
        /// Second attempt with GetMethodInParentClass. setVariable overwrites ExpandTemplate's Res,
        /// and 1742 throws NotFound if the result is still null.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            env.setVariable(PredefinedSymbols.Res, env.lookupVariable(PredefinedSymbols.GetMethodInParentClass).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons(env.lookupVariable(PredefinedSymbols.Fname).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Res).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1742, 1741, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        }
        /// <summary>
        /// Takes the head of Tmp's stream. When wfeFunctorCheckExpression accepts that head against
        /// DollarId and it has exactly one operand, that operand is bound as N and returned; any
        /// other head gives nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp head = env.lookupVariable(PredefinedSymbols.Tmp).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = null;
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)(match = MatchHeadFunctor(head, frame, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // The match is a frame, and adjoining it to env makes N visible to lookupVariable.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)match.getHead());
                return env.lookupVariable(PredefinedSymbols.N);
            } else {
                match = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        /// <summary>
        /// A non-null result from wfeFunctorCheckExpression is treated as a Compound whose cdr
        /// holds the operands, and those operands go to BindHeadRest.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.DollarId)) != null) return BindHeadRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds N to the single operand. Zero or several operands give theEmptyStream. Example:
        /// operands (x) give {N=x}.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.N, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Handles only a thrown type equal to the quoted NotFound; any other
        /// UserThrownKablokException is rethrown unchanged. A handled throw is answered by
        /// flatmapping KCatchInternalFunction over a new closure 2 built on env, and closure 2's
        /// body sets Tmp to nil.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HandleUserThrow(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)MatchQuotedAtom(ex.type, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) throw ex;
            return new RuleClosure(2, env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.KCatchInternalFunction(ex, globals));
        }
        /// <summary>
        /// Pattern for closure 2: exactly one argument, bound as X; otherwise theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.X, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return frame;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 2: sets Tmp to nil through the adjoined environment and returns
        /// setVariable's result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ClearEnvironment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.setVariable(PredefinedSymbols.Tmp, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
        /// <summary>
        /// Walks a result stream lazily so that each tail is computed inside a try. An empty or
        /// singleton stream is returned as it is. Otherwise the head is interleaved with a
        /// GenericPromise (callId 5) that later pulls the tail, with NotFound caught there as well.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceHeadStream(Zenletia.Kablok.Runtime.evaluator.streams.Flowable result, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)result == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream || result.isSingletonStream()) return result; else {
                Zenletia.Kablok.Runtime.parser.sexpressions.Sexp head = result.getHead();
                RuleClosure target = this;
                int callId = 5;
                object[] state = new object[3];
                state[0] = result;
                state[1] = env;
                state[2] = globals;
                return head.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
            }
        }
        /// <summary>
        /// Sets Tmp to StGetSymbolType of LookupVariable applied to the elements of Names, catching
        /// a NotFound thrown while the first result is made. result stays null unless the catch
        /// ran.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGuarded(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable value = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            try {
                value = env.setVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.StGetSymbolType).apply(env.lookupVariable(PredefinedSymbols.LookupVariable).apply(env.lookupVariable(PredefinedSymbols.Names).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
            } catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex) {
                result = HandleUserThrow(ex, env, globals);
            }
            // With no exception caught, the value stream is walked with ForceHeadStream so that
            // later elements keep the same NotFound guard.
            if ((object)result == null) result = ForceHeadStream(value, env, globals);
            return result;
        }
        /// <summary>
        /// Succeeds, returning cframe, only when exp is equalp to a QuotedAtom of NotFound.
        /// HandleUserThrow uses it on the exception type with an empty frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchQuotedAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            if (!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PredefinedSymbols.NotFound))) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else {
                result = cframe;
                return result;
            }
        }
        /// <summary>
        /// Pattern for closure 0. With at least one argument, EvaluateHead matches the first one
        /// against a string pattern, and callId 3 then requires exactly one further argument, bound
        /// as Context. Example: ("foo" ctx) gives S, Fname="foo" and Context=ctx. A non-string
        /// first argument, an empty list or a third argument yields no frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable head = EvaluateHead(exp.car, frame, env, globals);
                RuleClosure target = this;
                int callId = 3;
                object[] state = new object[3];
                state[0] = exp.cdr;
                state[1] = env;
                state[2] = globals;
                return head.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Receives, through call label 3, the frame produced for the first argument and adds
        /// Context only if the rest of the list holds exactly one element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFrameVariable(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Context, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return cframe;
            } else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds S through EvaluateStringAtom; callId 2 then adds to each resulting frame a binding
        /// of Fname to the whole atom exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;
            matches = EvaluateStringAtom(exp, cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = matches;
            RuleClosure target = this;
            int callId = 2;
            object[] state = new object[3];
            state[0] = exp;
            state[1] = env;
            state[2] = globals;
            return stream.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
        }
        /// <summary>
        /// Unconditional step: binds Fname to exp in the frame passed in by call label 2.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Fname, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
            return cframe;
        }
        /// <summary>
        /// Only a StringAtom matches; its characters become a list that BindSegmentAtom wraps.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) return EvaluateCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(object)exp).toCharList(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegmentAtom(exp, exp, cframe, env, globals);
        /// <summary>
        /// The segment ends at nil, so S spans the whole character list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.S, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Body of closure 0. It walks the Context tests in ifmethod labels 1740 down to 1723 and
        /// ends in TRUE or FALSE, according to whether Gethash found the built key in
        /// InitialSymbols.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Context).crossCons(env.lookupVariable(PredefinedSymbols.ExpressionName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1740, 1739, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals));
        /// <summary>
        /// Continuation for callId 1; it turns the TypeName test into TypeName or ConstructorName.
        /// A symbolic value throws UnknownErrorException. FALSE starts the ConstructorName test,
        /// whose value ReduceConstant checks through callId 0. Any other value passes through
        /// unchanged.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceTruthValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable test = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Context).crossCons(env.lookupVariable(PredefinedSymbols.ConstructorName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
                RuleClosure target = this;
                int callId = 0;
                object[] state = new object[2];
                state[0] = env;
                state[1] = globals;
                return test.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
            } else return arg;
        }
        /// <summary>
        /// Last step of that or: a symbolic value throws, and any constant value, FALSE included,
        /// is returned as it is.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstant(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
            if ((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; else return arg;
        }
        /// <summary>
        /// Resumes deferred work by callId. state holds the arguments in the order the scheduling
        /// site filled it. arg is the stream element: a test value for labels 0 and 1, and a frame
        /// for labels 2, 3, 4 and 7.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 0:
                result = ReduceConstant(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                break;
            case 1:
                result = ReduceTruthValue(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
                break;
            case 2:
                result = BindExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 3:
                result = BindFrameVariable((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
            case 4:
                // env here is the closure's own environment; the adjoined result goes through the
                // static InternalFunction.addjoinresult and is read back at once.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                result = EvaluateBranch(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            case 5:
                // Pulls the tail of the stream saved by ForceHeadStream under the same NotFound
                // guard, then continues walking it.
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable rest = null;
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable handled = null;
                try {
                    rest = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]).tail();
                } catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException ex) {
                    handled = HandleUserThrow(ex, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                }
                if ((object)handled == null) handled = ForceHeadStream(rest, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                result = handled;
                break;
            case 6:
                // Retries MatchSegments past the matched cell, from the frame that lacks Names.
                result = MatchSegments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
                break;
            case 7:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                result = ExpandFirstSegment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            return result;
        }
        /// <summary>
        /// Selects the pattern and body in apply: 0 for Context lookups, 1 for Names and Fname
        /// resolution, 2 for the NotFound handler, 3 for a single-name lookup.
        /// </summary>
        private int closureid = 0;
        public RuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
        /// <summary>
        /// Matches args against the pattern for closureid, adjoins the first resulting frame to env
        /// and runs the body. When exp is CallXOperator, cases 0 and 1 instead flatmap every frame
        /// through callId 4 or 7.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = null;
            object[] state;
            switch (closureid) {
            case 2:
                match = BindSingleOperand(args, env, globals);
                if ((object)match != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ClearEnvironment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)match.getHead()), globals);
                break;
            case 3:
                match = BindSingleton(args, env, globals);
                if ((object)match != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = CollectSolutions(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)match.getHead()), globals);
                break;
            case 1:
                match = MatchSequence(args, env, globals);
                if ((object)match != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)PredefinedSymbols.CallXOperator) result = ExpandFirstSegment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)match.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = match;
                    RuleClosure target = this;
                    int callId = 7;
                    state = new object[1];
                    state[0] = globals;
                    result = frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
                }
                break;
            case 0:
                match = ProcessSequence(args, env, globals);
                if ((object)match != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp != (object)PredefinedSymbols.CallXOperator) result = EvaluateBranch(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)match.getHead()), globals); else {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = match;
                    RuleClosure target = this;
                    int callId = 4;
                    state = new object[1];
                    state[0] = globals;
                    result = frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)target, callId, state));
                }
                break;
            }
            // Fallback for a failed pattern, including closures 2 and 3 given a wrong argument
            // count: CallXOperator gets theEmptyStream, a SymbolAtom exp is returned as itself,
            // and any other exp throws OutOfTheLanguageException.
            if ((object)match == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if ((object)exp == (object)PredefinedSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
