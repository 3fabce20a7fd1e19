/*
 * Holds four closures, chosen by closure id, that build and run matcher calls, each taking exactly
 * one argument. Case 1 binds its argument to m7916 and calls m8064 with a fresh case-2 PatternRule
 * over that environment plus the m7916 value. When that case-2 closure is later called with one
 * argument, it binds it to m8066 and runs the_sexecuting(z17943, m8066) on z17997. Case 3 requires
 * a z17993-typed argument, and case 0 stores its argument in z18005 and returns z17997. Any other
 * argument list goes to the fallback at the end of apply.
 */
namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class PatternRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Same check as DefinitionRule.BindTypedName: one argument that passes the z17993 test is
        /// bound to z18109. Otherwise the result is theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures8.SymbolTable2.z17993, exp.car, env, globals))
                    f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.z18109, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 3, evaluated inside out. z17919 is called with (z17997 z18109), its
        /// result goes with m8148 to MUtils.the_sexecuting, and the object that returns is applied
        /// to an empty argument list. That last result is what the closure yields.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyMatchedPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.m8148, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17919).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997).crossCons(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18109).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        /// <summary>
        /// Matcher for closure 1: exactly one argument of any kind, bound to m7916.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPatternOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.m7916, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 1. The new PatternRule(2, env, globals) captures this call's
        /// environment, which already holds the m7916 binding, so the closure passed as m8064's
        /// first argument carries that value. Example: args (p) leads to m8064 being called with
        /// (closure-2, p).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyPatternOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m8064).apply(new PHPTyper.Closures8.PatternRule(2, env, globals).crossCons(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m7916).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        /// <summary>
        /// Matcher for closure 2: exactly one argument of any kind, bound to m8066.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondPatternOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.m8066, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 2: pairs z17943 with the bound m8066 value through MUtils.the_sexecuting
        /// and applies the result to the one-element list (z17997).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySecondPatternOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.z17943, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m8066)).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        /// <summary>
        /// Matcher for closure 0: exactly one argument of any kind, bound to z18059.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindThirdPatternOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.z18059, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 0. The assignment of z18059's value to z18005 is forced with
        /// forceAllSolutions before z17997 is looked up and returned. z18005 is the same variable
        /// name that DefinitionRule's closure 3 reads.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceSolutionsAndReturnInput(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.setVariable(PHPTyper.Closures8.SymbolTable2.z18005, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18059)).forceAllSolutions();
            return env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997);
        }
        private int closureid = 0;
        /// <summary>
        /// The captured env goes to the ClosureAtom base, and that is the env apply extends for
        /// each body.
        /// </summary>
        public PatternRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fe = null;
            // The cases appear out of numeric order, but only closureid selects one. An id outside
            // 0 to 3 leaves f null, so null is returned.
            switch (closureid)
            {
                case 2:
                    fe = BindSecondPatternOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = ApplySecondPatternOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 3:
                    fe = BindTypedOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = ApplyMatchedPattern(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 1:
                    fe = BindPatternOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = ApplyPatternOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 0:
                    fe = BindThirdPatternOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = ForceSolutionsAndReturnInput(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
            }
            // Fallback when the binder rejected args: theEmptyStream if exp is m7956, exp itself
            // if it is a SymbolAtom, and otherwise OutOfTheLanguageException.
            if (fe == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (exp == PHPTyper.Closures8.SymbolTable2.m7956)
                    f = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                    if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    f = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return f;
        }
    }
}
