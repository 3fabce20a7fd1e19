/*
 * Implements four closures in one ClosureAtom class, chosen by the closure id given at
 * construction. Cases 3 and 0 take no arguments and return the values of z18005 and z18003. Case 1
 * takes one argument that passes the m8042 type test and replaces z18003 with m8048 applied to the
 * old z18003 and that argument. Case 2 takes one argument that passes the z17993 test and builds
 * z18107 through a fixed chain of calls. apply matches args with a binder and then runs the body
 * in the captured environment extended with the binder's frame. The cases share state only through
 * these named variables, so case 2 reads whatever z18003 holds after earlier case-1 calls.
 */
namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class DefinitionRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Body of closure 3: returns whatever the environment holds for z18005, with no
        /// computation or change.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnDefinedVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18005);
        /// <summary>
        /// Argument matcher for closure 2. It accepts exactly one argument (exp not nil and its cdr
        /// nil), and only if that argument passes the z17993 type test, returning a one-binding
        /// frame from z18109 to the argument. Zero arguments, two or more, or a failed test return
        /// theEmptyStream, which apply treats as no match. Example: (v) gives {z18109 = v}, while
        /// (v w) gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedName(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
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
        /// Body of closure 2. The first statement defines z18107 as the result of calling z18031
        /// with no arguments, and every later step reads z18107, so the order cannot change. Each
        /// step ends in forceAllSolutions, so its stream runs completely before the next line and
        /// its value is dropped. The method returns the z18107 binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineVariableAndSolve(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PHPTyper.Closures8.SymbolTable2.z18107, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18031).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
            // Passes the current z18003 as the only argument to the_sexecuting(m8034, z18107).
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.m8034, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18107)).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18003).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            // Calls m8108 with the two-element list (z18107 z18109), built right to left by
            // crossCons onto nil.
            env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m8108).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18107).crossCons(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18109).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
            // Nested call: the_sexecuting(z18043, z18109) is applied to no arguments first. Its
            // result, wrapped as a one-element list, becomes the sole argument of
            // the_sexecuting(m8046, z18107).
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.m8046, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18107)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures8.SymbolTable2.z18043, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18109)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18107);
        }
        /// <summary>
        /// Argument matcher for closure 1, shaped like BindTypedName but with the m8042 test and a
        /// binding for m8038. Any count other than one, or a failed test, yields theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindValueOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(PHPTyper.Closures8.SymbolTable2.m8042, exp.car, env, globals))
                    f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.m8038, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body of closure 1. The right-hand side is evaluated before setVariable, so the old
        /// z18003 is read first. Example: if z18003 holds L and the argument was v, z18003 then
        /// holds m8048's result on (L v).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateBoundList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.setVariable(PHPTyper.Closures8.SymbolTable2.z18003, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m8048).apply(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18003).crossCons(env.lookupVariable(PHPTyper.Closures8.SymbolTable2.m8038).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnSubjectVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18003);
        private int closureid = 0;
        public DefinitionRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Dispatches on closureid. fe holds the binder result: a frame, PairFrame.nil for the
        /// no-argument cases, or theEmptyStream on a mismatch. f holds the body result. An id
        /// outside 0 to 3 matches no case and leaves both null, so null is returned.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fe = null;
            switch (closureid)
            {
                case 3:
                    // No-argument closures match only an empty args list, and the empty frame
                    // keeps them on the same adjoin path as the one-argument cases.
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = ReturnDefinedVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 2:
                    fe = BindTypedName(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = DefineVariableAndSolve(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 1:
                    fe = BindValueOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = UpdateBoundList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 0:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = ReturnSubjectVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }
            // Mismatch handling for every case. If exp equals m7956 the call yields
            // theEmptyStream, a SymbolAtom exp is returned as the result, and any other exp raises
            // OutOfTheLanguageException. Whether a bad call fails softly or throws therefore
            // depends on the exp the caller supplies.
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
