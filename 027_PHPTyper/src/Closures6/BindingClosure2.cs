/*
 * Implements four closures in one class, and the id given at construction picks which body apply
 * runs. Each body first checks the argument list for a fixed shape: exactly one argument for ids 3
 * and 1, none for ids 2 and 0. It then runs over the captured environment adjoined with the
 * matched frame. Id 3 copies its argument into m2652 and returns m2644, and id 2 reads m2652 back.
 * Id 1 folds a type-checked argument into m2650 through the function in z12695, and id 0 reads
 * m2650. Argument lists that fail the shape go to a shared rule that yields the empty stream,
 * returns the symbol, or throws.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.values;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
    [Serializable]
    public class BindingClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Set only by the constructor; apply switches on it to choose one of the four bodies.
        /// </summary>
        private int closureid = 0;

        public BindingClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
            base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Matches a list of exactly one element. For args (x) it returns a fresh frame binding
        /// m2706 to x. For () or (x y) it returns the empty stream, which apply treats as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Identity checks against the shared Compound.nil: the list must be non-empty and its
            // tail must be nil.
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                theFrame = theFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.KnownSymbols.m2706, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car)));
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Runs only after BindHeadArgument has matched, so m2706 resolves through the adjoined
        /// frame to the argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreHeadAndReturn(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The stream returned by setVariable is forced here and then dropped, so the
            // assignment to m2652 is carried out before m2644 is read.
            env.setVariable(Closures6.KnownSymbols.m2652, env.lookupVariable(Closures6.KnownSymbols.m2706)).forceAllSolutions();
            return env.lookupVariable(Closures6.KnownSymbols.m2644);
        }

        /// <summary>
        /// Returns the current value of m2652, the variable that id 3 assigns.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnStoredHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.m2652);
        }

        /// <summary>
        /// Adds a test to the one-element check: AMHelper.isType with z12689 must accept the
        /// element before it is bound to z12685. A failed test yields the empty stream, just as a
        /// list of the wrong length does.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCheckedArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Closures6.KnownSymbols.z12689, exp.car, env, globals))
                    theFrame = theFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.KnownSymbols.z12685, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car)));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Applies the function in z12695 to the two-element list (current m2650, argument in
        /// z12685) and stores the result back into m2650. The setVariable stream is returned rather
        /// than forced here. For example, if z12695 held an adder and m2650 held 2, an argument of
        /// 3 would store 5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable UpdateAccumulator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.setVariable(Closures6.KnownSymbols.m2650, env.lookupVariable(Closures6.KnownSymbols.z12695).apply(env.lookupVariable(Closures6.KnownSymbols.m2650).crossCons(env.lookupVariable(Closures6.KnownSymbols.z12685).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnAccumulator(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.m2650);
        }

        /// <summary>
        /// env here is the environment inherited from ClosureAtom. On success, each case runs its
        /// body over env adjoined with the head of frames. exp is consulted only when the match
        /// fails.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
            switch (this.closureid)
            {
                case 3:
                    frames = this.BindHeadArgument(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.StoreHeadAndReturn(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
                // Zero-argument cases bind nothing: frames becomes the empty PairFrame rather than
                // the empty stream, so a call with () counts as a match.
                case 2:
                    if (((object) (args)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        frames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.ReturnStoredHead(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    }
                    else
                        frames = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 1:
                    frames = this.BindCheckedArgument(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.UpdateAccumulator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
                case 0:
                    if (((object) (args)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        frames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.ReturnAccumulator(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    }
                    else
                        frames = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
            }
            // Failure rule: if exp is the z12789 symbol itself, the result is the empty stream.
            // Any other SymbolAtom is returned unchanged, and any non-symbol exp raises
            // OutOfTheLanguageException.
            if (frames == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (((object) (exp)) == ((object) (Closures6.KnownSymbols.z12789)))
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    result = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
