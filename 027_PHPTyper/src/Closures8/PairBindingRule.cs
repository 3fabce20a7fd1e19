/*
 * Bundles four small closures selected by closure id. Case 3 takes one argument of any kind and
 * stores it into m8308. Cases 2 and 1 take no arguments and return the values of z18299 and
 * z17997. Case 0 takes one argument and yields Globals.FALSE only when that argument passes the
 * m8080 type test. apply matches args with a binder, runs the chosen body in the captured
 * environment extended with the binder's frame, and falls back on exp when nothing matches.
 */
namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class PairBindingRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Matcher for closure 3: accepts exactly one argument, with no type test, and binds it to
        /// z18311. Any other count gives theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures8.SymbolTable2.z18311, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                return f;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Copies the value BindFirstOperand bound to z18311 into m8308. The method's result is
        /// whatever setVariable returns.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreFirstOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.setVariable(PHPTyper.Closures8.SymbolTable2.m8308, env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18311));
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupSecondOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z18299);
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupThirdOperand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(PHPTyper.Closures8.SymbolTable2.z17997);
        /// <summary>
        /// Matcher for closure 0. One argument that passes the m8080 test yields the empty frame
        /// PairFrame.nil, so the argument is checked but never bound. A failed test or a wrong
        /// count yields theEmptyStream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypedOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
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
        /// Body of closure 0: ignores the environment and yields Globals.FALSE. apply reaches it
        /// only after CheckTypedOperand has matched.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        /// <summary>
        /// Closure id chosen by the constructor; apply's switch reads it to pick a body.
        /// </summary>
        private int closureid = 0;
        public PairBindingRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fe = null;
            switch (closureid)
            {
                // Example: args (v) binds z18311 to v and then sets m8308 to v. Args () or (v w)
                // skip the body and go to the fallback below.
                case 3:
                    fe = BindFirstOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = StoreFirstOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
                case 2:
                    // Closures 2 and 1 differ only in the variable they read, and both reject any
                    // argument list that is not empty.
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = LookupSecondOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 1:
                    if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                    {
                        fe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        f = LookupThirdOperand(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    }
                    else
                        fe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 0:
                    fe = CheckTypedOperand(args, env, globals);
                    if (fe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        f = ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fe.getHead()), globals);
                    break;
            }
            // No match: exp equal to m7956 gives theEmptyStream, a SymbolAtom exp is returned as
            // the result, and anything else throws OutOfTheLanguageException carrying exp. An id
            // outside 0 to 3 leaves f null.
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
