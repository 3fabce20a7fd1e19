using System;


namespace PHPTyper.Closures8
{
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.objectsystem;
    using Zenletia.Kablok.Runtime.matcher.patchers;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.exceptions;

    /// <summary>
    /// A dynamically generated ClosureAtom.
    /// </summary>
    [Serializable]
    public class TypedDeclarationAtom : ClosureAtom
    {
        /// <summary>
        /// Do the matching for the closure with id 3.
        /// </summary>
        /// <param name="exp">The S-expression to pattern-match against.</param>
        /// <param name="env">The environment in which the pattern-match occurs.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The binding frame corresponding to the pattern-match.</returns>
        public Flowable MatchTypedDeclaration(Compound exp, Environment env, Globals globals)
        {
            // Matching starts from an empty frame, so a successful match yields a frame holding
            // exactly one binding.
            Frame frame = PairFrame.nil;
            // Only a one-element argument list can match; an empty list or two or more arguments
            // fall through to the empty stream.
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // The single argument must also pass the isType test against m8042; otherwise the
                // match fails even though the arity is right.
                if (AMHelper.isType(SymbolTable2.m8042, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(SymbolTable2.m8038, (Flowable)exp.car));
                else return KStream.theEmptyStream;
                // The frame is returned directly, and apply reads it back through getHead before
                // adjoining it to the environment.
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Do the execution for the closure with id 3.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable BindTypedDeclaration(Environment env, Globals globals)
        {
            // This copies the matched argument, bound as m8038 in the adjoined frame, into z18003,
            // and returns whatever setVariable returns.
            return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8038));
        }

        /// <summary>
        /// Do the execution for the closure with id 2.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable ReadDeclaredValue(Environment env, Globals globals)
        {
            // This runs only when apply sees an empty argument list, and it returns the current
            // value of z17997 without changing it.
            return env.lookupVariable(SymbolTable2.z17997);
        }

        /// <summary>
        /// Do the execution for the closure with id 1.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable ReadDeclaredResult(Environment env, Globals globals)
        {
            // This has the same body as closure 2, so both ids read z17997; changing one does not
            // change the other.
            return env.lookupVariable(SymbolTable2.z17997);
        }

        /// <summary>
        /// Do the matching for the closure with id 0.
        /// </summary>
        /// <param name="exp">The S-expression to pattern-match against.</param>
        /// <param name="env">The environment in which the pattern-match occurs.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The binding frame corresponding to the pattern-match.</returns>
        public Flowable MatchDeclaredName(Compound exp, Environment env, Globals globals)
        {
            // This is the same one-argument shape as closure 3, but it is tested with m8030 and
            // bound as m8028.
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // When the type test fails, the match fails before any binding is made, so apply
                // never runs the body.
                if (AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(SymbolTable2.m8028, (Flowable)exp.car));
                else return KStream.theEmptyStream;
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Do the execution for the closure with id 0.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable EvaluateDeclaredInit(Environment env, Globals globals)
        {
            // The value of z18025 is called with no arguments, so it must be applicable at the
            // time closure 0 fires.
            return env.lookupVariable(SymbolTable2.z18025).apply(Compound.nil, null, globals);
        }

		/// <summary>
		/// This selects which matcher and body apply runs; ids 0 to 3 are the only ones handled.
		/// </summary>
		private int closureid = 0;
        public TypedDeclarationAtom(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Do the pattern-match described by this closure.
        /// </summary>
        /// <returns>

        /// Either a Compound representing a binding frame if the pattern-match succeeds
        /// or KStream.theEmptyStream when the pattern fails.
        /// </returns>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            // When no case matches, result stays null and mres stays null, so apply returns null
            // rather than falling through to the failure handling below.
            Flowable result = null;
            Flowable mres = null;
            switch(this.closureid)
            {
                case 3:
                // Closure 3 checks both arity and type; the body runs only on success.
                mres = MatchTypedDeclaration(args, env, globals);
                if (mres != KStream.theEmptyStream)
                    result = BindTypedDeclaration(env.adjoin((Frame)mres.getHead()), globals);
                break;

                case 2:
                // Closures 2 and 1 take no arguments; any argument makes them fail.
                if (args == Compound.nil)
                {
                    mres = PairFrame.nil;
                    result = ReadDeclaredValue(env.adjoin((Frame)mres.getHead()), globals);
                }
                else mres = KStream.theEmptyStream;
                break;

                case 1:
                if (args == Compound.nil)
                {
                    mres = PairFrame.nil;
                    result = ReadDeclaredResult(env.adjoin((Frame)mres.getHead()), globals);
                }
                else mres = KStream.theEmptyStream;
                break;

                case 0:
                mres = MatchDeclaredName(args, env, globals);
                if (mres != KStream.theEmptyStream)
                    result = EvaluateDeclaredInit(env.adjoin((Frame)mres.getHead()), globals);
                break;

            }
            // On failure the outcome depends on exp: if exp is m7956 an empty stream is returned,
            // any other symbol is returned as it is, and anything else throws.
            if (mres == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    result = KStream.theEmptyStream; //By default return an empty stream.
                else if (exp is SymbolAtom) result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
