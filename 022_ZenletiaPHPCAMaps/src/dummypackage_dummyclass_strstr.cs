/*
 * Implements a callable closure that accepts one call form, checks that its functor is z125 with
 * exactly three elements after it, and binds those elements to m20, z121 and m22 in a new frame on
 * top of the environment. apply pattern-matches through MUtils.mmpat, EvaluateMatch picks out the
 * matched form and calls MatchArguments, and MatchArguments hands the count check and the binding
 * to BindArguments. On a match, RunProcedure forces PrepareSearch, then a no-argument call of m36,
 * and returns the stream from ProcessResults; on no match the result is Compound.nil.
 * PrepareSearch and ProcessResults each force a m646 call over z121 through ifinternalfunction,
 * with label pairs that match the cases in ifmethod, before building a nested call to z1647.
 */
namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Serializable lets .NET formatters serialize this closure, and any field later added to this
    /// class is serialized with it unless it is marked NonSerialized.
    /// </summary>
    [System.Serializable]
    public class dummypackage_dummyclass_strstr : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// The captured environment goes to the ClosureAtom base, and apply passes it to mmpat;
        /// every other method gets the environment it works on as a parameter.
        /// </summary>
        public dummypackage_dummyclass_strstr(Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : base(env)
        {
        }
        /// <summary>
        /// Pattern-matches args against m8 in the captured env, then lets EvaluateMatch choose
        /// between running the body and returning Compound.nil.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment new_env = null;
            // The explicit cast expects mmpat to return an Environment, and EvaluateMatch then
            // expects a value under m8 in it; any other object here makes the cast throw
            // InvalidCastException at runtime.
            new_env = (Zenletia.Kablok.Runtime.evaluator.environments.Environment)Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m8, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)args, env);
            return EvaluateMatch(new_env, globals);
        }
        /// <summary>
        /// Takes the matched form out of env, builds a fresh frame from it, and adjoins that frame
        /// and runs the body only when the match succeeds.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // getHead takes the first element of what is stored under m8, and that element is the
            // whole call form, functor included, which MatchArguments checks next.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m8).getHead();
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable new_frame = null;
            // Binding starts from the empty PairFrame.nil, so the new frame holds only the three
            // bindings that BindArguments makes.
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Failure is signalled by reference equality with KStream.theEmptyStream, not by null;
            // MatchArguments and BindArguments both return that instance on a mismatch.
            if ((new_frame = MatchArguments(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // The result of adjoin replaces env, which makes m20, z121 and m22 visible to
                // RunProcedure and to every lookup made under it.
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)new_frame.getHead());
                return RunProcedure(env, globals);
            }
            else
            {
                new_frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                // A wrong functor or an argument count other than three ends here with
                // Compound.nil, and RunProcedure is not called.
                return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
        }
        /// <summary>
        /// Runs the three steps of the body in a fixed order against the extended env; each is
        /// forced with forceAllSolutions before the next begins, so their effects happen in that
        /// order even if the streams are lazy.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The stream from PrepareSearch is forced but its value is not kept; the result of the
            // whole call comes from ProcessResults.
            PrepareSearch(env, globals).forceAllSolutions();
            // m36 gets an empty argument list (Compound.nil) and a null exp, and its stream is
            // forced as well before ProcessResults runs.
            env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m36).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return ProcessResults(env, globals);
        }
        /// <summary>
        /// Same two-step shape as PrepareSearch, with ifinternalfunction labels 14 and 13 in place
        /// of 12 and 11; its returned stream becomes the result of the closure call.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessResults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // m646 gets a one-element list holding the value of z121, and each of its solutions is
            // flat-mapped through ifinternalfunction(14, 13, ...), whose labels are cases of
            // ifmethod.
            env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m646).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(14, 13, this, env, globals)).forceAllSolutions();
            // Built from the inside out with crossCons onto Compound.nil, z1647 receives three
            // items: m648 applied to z141 over m42(m48(z121), IndexOfName) and z147(m48(m22)),
            // followed by NegativeOneAtom; then z141 over m42(m48(z121), SubstringName) and z147
            // of that same IndexOfName expression; then FunctionNameTable.EmptyString. The
            // IndexOfName expression is therefore built and evaluated twice, through separate
            // calls.
            return env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z1647).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m648).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z141).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m42).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.IndexOfName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z147).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.NegativeOneAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z141).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m42).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.SubstringName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z147).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z141).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m42).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.IndexOfName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z147).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.EmptyString).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
        }
        /// <summary>
        /// Runs first in RunProcedure; apart from the label pair it has the same shape as
        /// ProcessResults, and the two return expressions are separate copies, so a change to one
        /// is not carried to the other.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable PrepareSearch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The flat-map over the solutions of m646 uses labels 12 and 11, which ifmethod
            // handles with the same expressions as 14 and 13.
            env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m646).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(12, 11, this, env, globals)).forceAllSolutions();
            // Same nested z1647 call as in ProcessResults; RunProcedure forces this result and
            // drops it.
            return env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z1647).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m648).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z141).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m42).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.IndexOfName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z147).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.NegativeOneAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z141).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m42).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.SubstringName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z147).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z141).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m42).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.IndexOfName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z147).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m48).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m22).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.FunctionNameTable.EmptyString).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
        }
        /// <summary>
        /// Checks the functor of the call form and, only if it is z125, hands the remaining
        /// elements to BindArguments.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArguments(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // wfeFunctorCheckExpression returns null on a mismatch and otherwise an expression
            // whose cdr holds the arguments; the assignment replaces exp, so the cast below works
            // on that returned value.
            if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z125)) != null)
                return BindArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals);
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds positional arguments by count: exactly three are required, with no defaults and no
        /// rest parameter.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Example: (z125 a b c) reaches here as (a b c), Length is 3, and the frame gets
            // m20=a, z121=b, m22=c; (z125 a b) gives Length 2 and the empty stream.
            if (exp.Length() == 3)
            {
                // The frame that is kept is the one addBinding returns, assigned back to cframe,
                // so each binding stacks on the ones before it.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m20, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z121, exp.car));
                exp = exp.cdr;
                // m22 takes the third element; PrepareSearch and ProcessResults read it together
                // with z121.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m22, exp.car));
                exp = exp.cdr;
                // The frame itself is returned as the Flowable result, and EvaluateMatch reads it
                // back through getHead.
                return cframe;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Dispatches on label; the numbers are the label pairs passed to ifinternalfunction in
        /// PrepareSearch (12, 11) and ProcessResults (14, 13).
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable new_frame = null;
            // A label other than 11 to 14 matches no case, leaves new_frame at null and returns
            // null.
            switch (label)
            {
                // Labels 13 and 11 yield Globals.TRUE without evaluating anything.
                case 13:
                    new_frame = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 14:
                    // Calls m36 with two items: the result of z1113 applied to a one-element list
                    // holding the value of z1645, and Compound.nil as the second item.
                    new_frame = env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m36).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z1113).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z1645).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
                    break;
                case 11:
                    new_frame = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
                    break;
                case 12:
                    // Same expression as case 14, so PrepareSearch and ProcessResults make the
                    // same m36 call here; keep the two copies in step.
                    new_frame = env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.m36).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z1113).apply(env.lookupVariable(Zenletia.PHPCA.Maps.StringFunctionTables.Symbols.z1645).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
                    break;
            }
            return new_frame;
        }
    }
}
