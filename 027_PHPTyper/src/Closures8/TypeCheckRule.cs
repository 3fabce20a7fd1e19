/*
 * Provides four closures, chosen by closure id, each built around the value of z17997. Case 3
 * returns it only for one argument that passes the m8080 type test, and cases 2 and 1 return it
 * for an empty argument list. Case 0 passes it as the sole argument to m7926 and returns that
 * call's result. On a mismatch, apply decides by exp whether to yield theEmptyStream, return a
 * symbol, or throw.
 */
namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class TypeCheckRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Matcher for closure 3, the same test as PairBindingRule.CheckTypedOperand. One argument
        /// that passes the m8080 test yields the empty frame, so the argument is checked but not
        /// bound, and anything else yields theEmptyStream. Example: (v) with v of that type returns
        /// z17997's value, while () falls through to the fallback.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateTypeOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures8.SymbolTable2.m8080, exp.car, env, globals))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                    return f;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Closures 3, 2 and 1 all return the z17997 value; they differ only in which argument
        /// lists apply accepts.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupValidatedOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupSubjectOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupTargetOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997);
        /// <summary>
        /// Body of closure 0: calls m7926 with the one-element list (z17997) and returns that
        /// call's result as is.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m7926).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        /// <summary>
        /// Closure id set by the constructor and read by apply's switch.
        /// </summary>
        private int closureid = 0;
        public TypeCheckRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// env is the environment handed to the ClosureAtom base by the constructor, and each body
        /// runs in env.adjoin of the matched frame.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fe = null;
            switch (closureid)
            {
                case 3:
                    fe = ValidateTypeOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = LookupValidatedOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 2:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = LookupSubjectOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 1:
                    // The empty frame keeps the no-argument cases on the same adjoin path as case
                    // 3.
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = LookupTargetOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 0:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = ApplyToEmptyList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }
            // Fallback on mismatch: exp equal to m7956 gives theEmptyStream, a SymbolAtom exp is
            // returned, and anything else throws OutOfTheLanguageException with exp. An unknown
            // closureid skips this block and returns null.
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
