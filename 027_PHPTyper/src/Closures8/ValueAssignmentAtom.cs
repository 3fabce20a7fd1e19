using System;


namespace PHPTyper.Closures8
{
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.primitives;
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
    public class ValueAssignmentAtom : ClosureAtom
    {
        /// <summary>
        /// Do the matching for the closure with id 3.
        /// </summary>
        /// <param name="exp">The S-expression to pattern-match against.</param>
        /// <param name="env">The environment in which the pattern-match occurs.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The binding frame corresponding to the pattern-match.</returns>
        public Flowable MatchAssignmentTarget(Compound exp, Environment env, Globals globals)
        {
            // Unlike the typed matcher, this one accepts any single argument without a type test.
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // The argument is bound as z18017 so that the body can read it back from the
                // adjoined environment.
                frame = frame.addBinding(new Binding(SymbolTable2.z18017, (Flowable)exp.car));
                return (Flowable)frame;
            }
            // An empty argument list, or two or more arguments, fails here.
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Do the execution for the closure with id 3.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable BindAssignmentValue(Environment env, Globals globals)
        {
            // This stores the matched argument in z18001, which the constructor first set to the
            // value of m8002.
            return env.setVariable(SymbolTable2.z18001, env.lookupVariable(SymbolTable2.z18017));
        }

        /// <summary>
        /// Do the execution for the closure with id 2.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable ReadAssignedValue(Environment env, Globals globals)
        {
            // This returns the current value of z18001, as set by the constructor or by the last
            // closure 3 call.
            return env.lookupVariable(SymbolTable2.z18001);
        }

        /// <summary>
        /// Do the execution for the closure with id 1.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable ReturnFalse(Environment env, Globals globals)
        {
            // This always returns FALSE when called with no arguments, and fails when given any
            // argument.
            return Globals.FALSE;
        }

        /// <summary>
        /// Do the matching for the closure with id 0.
        /// </summary>
        /// <param name="exp">The S-expression to pattern-match against.</param>
        /// <param name="env">The environment in which the pattern-match occurs.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The binding frame corresponding to the pattern-match.</returns>
        public Flowable MatchAssignmentName(Compound exp, Environment env, Globals globals)
        {
            // Any single argument matches and is bound as m7998.
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolTable2.m7998, (Flowable)exp.car));
                return (Flowable)frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Do the execution for the closure with id 0.
        /// </summary>
        /// <param name="env">The environment in which the code is executed.</param>
        /// <param name="globals">Evaluator global state.</param>
        /// <returns>The resulting value.</returns>
        public Flowable BindAssignmentName(Environment env, Globals globals)
        {
            // This overwrites z17997, the value that TypedDeclarationAtom closures 1 and 2 read.
            return env.setVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.m7998));
        }

		/// <summary>
		/// The constructor fixes this id, so each instance runs exactly one of the four cases in
		/// apply.
		/// </summary>
		private int closureid = 0;
        public ValueAssignmentAtom(int cid, Environment env, Globals globals)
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
            // result stays null if closureid is not 0 to 3, because mres is then never set to the
            // empty stream.
            Flowable result = null;
            Flowable mres = null;
            switch(this.closureid)
            {
                case 3:
                mres = MatchAssignmentTarget(args, env, globals);
                if (mres != KStream.theEmptyStream)
                    result = BindAssignmentValue(env.adjoin((Frame)mres.getHead()), globals);
                break;

                case 2:
                if (args == Compound.nil)
                {
                    mres = PairFrame.nil;
                    result = ReadAssignedValue(env.adjoin((Frame)mres.getHead()), globals);
                }
                else mres = KStream.theEmptyStream;
                break;

                case 1:
                if (args == Compound.nil)
                {
                    mres = PairFrame.nil;
                    result = ReturnFalse(env.adjoin((Frame)mres.getHead()), globals);
                }
                else mres = KStream.theEmptyStream;
                break;

                case 0:
                mres = MatchAssignmentName(args, env, globals);
                if (mres != KStream.theEmptyStream)
                    result = BindAssignmentName(env.adjoin((Frame)mres.getHead()), globals);
                break;

            }
            // The failure handling is identical to TypedDeclarationAtom: m7956 gives an empty
            // stream, any other symbol is returned, and anything else throws.
            if (mres == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    result = KStream.theEmptyStream; //By default return an empty stream.
                else if (exp is SymbolAtom) result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
