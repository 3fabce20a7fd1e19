/*
 * Implements four built-in procedures of a Lisp-like evaluator as one closure type that picks its
 * behaviour from an integer id. Each id pairs a Bind method with an Execute method. The Bind
 * method checks the argument list's shape and puts its items into a new frame, or returns the
 * empty stream when the shape does not match. apply adds that frame on top of the closure's
 * environment and runs the matching Execute method, which looks up variables by TyperSymbols keys
 * and calls the procedures bound to them.
 */
namespace PHPTyper.Closures
{
    [System.Serializable]
    public class SpecialFormClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {

        /// <summary>
        /// Accepts exactly one argument and binds it to ClassnameText. For example, (X) gives a
        /// frame holding ClassnameText = X, while () and (X Y) both give the empty stream, which
        /// apply reads as a shape mismatch.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOneArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame fr = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {

                fr = fr.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ClassnameText, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));

                return fr;
            }

            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Calls AmpersandType on a one-item list holding the ClassnameText value, then passes that
        /// result, wrapped in a one-item list, to IsAUserControl. Each argument list is built by
        /// crossCons onto Compound.nil, so (v) is v.crossCons(nil).
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ExecuteUnaryCall(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(TyperSymbols.IsAUserControl).apply(env.lookupVariable(TyperSymbols.AmpersandType).apply(env.lookupVariable(TyperSymbols.ClassnameText).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Requires a list of length exactly 2 and binds the first item to Name and the second to
        /// Args. The two cdr steps walk the list, and the value left in exp after them is not used.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindTwoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame fr = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp.Length() == 2)
            {

                fr = fr.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Name, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;


                fr = fr.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Args, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
                exp = exp.cdr;


                return fr;
            }

            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Works in two stages, in order. First it evaluates the ModuleNameValue variable against
        /// the Typerenv variable and stores the result in CurrentModuleNameValue. Then it evaluates
        /// Args against the current environment and calls EventDeclaration with (Name, evaluated
        /// Args). Because of this order, the module-name variable is already updated when the
        /// second stage runs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        RunDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // forceAllSolutions is called on the value setVariable returns, not on the Eval result
            // itself.
            env.setVariable(TyperSymbols.CurrentModuleNameValue, env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.ModuleNameValue).crossCons(env.lookupVariable(TyperSymbols.Typerenv).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();

            // env.optimize() is cast to Sexp so it can go in the argument list as Eval's second
            // argument, after the Args expression.
            return env.lookupVariable(TyperSymbols.EventDeclaration).apply(env.lookupVariable(TyperSymbols.Name).crossCons(env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.Args).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.optimize()).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
        }
        /// <summary>
        /// Same one-argument check as BindOneArgument, but the single item is bound to
        /// CompleteNameText.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindSingleSymbol(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame fr = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {

                fr = fr.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.CompleteNameText, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));

                return fr;
            }

            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Calls IsAPropertyWithSet with a one-item list holding the bound CompleteNameText.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ExecuteSingleSymbol(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(TyperSymbols.IsAPropertyWithSet).apply(env.lookupVariable(TyperSymbols.CompleteNameText).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }
        /// <summary>
        /// Binds exactly the same frame as BindSingleSymbol; the two ids differ only in the Execute
        /// method that runs afterwards.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        BindSingleTarget(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame fr = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {

                fr = fr.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.CompleteNameText, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));

                return fr;
            }

            else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Mirrors ExecuteSingleSymbol but calls IsAPropertyWithGet instead of IsAPropertyWithSet.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
        ExecuteSingleTarget(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(TyperSymbols.IsAPropertyWithGet).apply(env.lookupVariable(TyperSymbols.CompleteNameText).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }

        /// <summary>
        /// Selects which Bind/Execute pair apply dispatches to: 0 target, 1 symbol, 2 definition, 3
        /// unary call.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Only cid is stored here; env goes to the base constructor, and apply later extends that
        /// env with each call's frame.
        /// </summary>
        public SpecialFormClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env) { closureid = cid; }

        /// <summary>
        /// args is the call's argument list, and exp is the expression being applied, which the
        /// fallback below uses when the arguments do not match.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable tempResult = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frameGen = null;
            switch(closureid)
            {
                case 3:
                frameGen = BindOneArgument(args, env, globals);
                // The head of the bind result is cast to a Frame and adjoined to env, so the
                // Execute body sees the new bindings on top of the closure's scope.
                if (frameGen != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) tempResult = ExecuteUnaryCall(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) frameGen.getHead()), globals);
                break;
                case 2:
                frameGen = BindTwoArguments(args, env, globals);
                // The definition body runs only for a two-item argument list; any other length
                // falls through to the pass-through handling below.
                if (frameGen != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) tempResult = RunDefinition(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) frameGen.getHead()), globals);
                break;
                case 1:
                frameGen = BindSingleSymbol(args, env, globals);
                if (frameGen != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) tempResult = ExecuteSingleSymbol(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) frameGen.getHead()), globals);
                break;
                case 0:
                frameGen = BindSingleTarget(args, env, globals);
                if (frameGen != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) tempResult = ExecuteSingleTarget(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) frameGen.getHead()), globals);
                break;
            }

            // if no function found

            if (frameGen == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) // symbols are not function names; pass them through
            {
                // On an argument mismatch, exp decides the result: Callxoperator gives the empty
                // stream, any other symbol atom is returned unchanged, and any non-symbol raises
                // OutOfTheLanguageException carrying exp.
                if (exp == TyperSymbols.Callxoperator) tempResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) tempResult = exp;
                else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }

            // After a successful bind this is whatever the Execute method returned; after a
            // mismatch it is the empty stream or exp itself.
            return tempResult;
        }
    }
}
