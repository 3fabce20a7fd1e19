/*
 * Implements four closures in one class, selected by the id passed to the constructor. Id 0 takes
 * one argument and binds it to m2614. It then calls z12711 with a new id-1 closure built over that
 * extended environment, together with the argument. Id 1 binds its one argument to m2714 and
 * passes it with z12713 to MUtils.the_sexecuting. Whatever that returns is applied to m2644's
 * value. Ids 2 and 3 take no arguments and both return m2644. Argument lists of the wrong length
 * fall back to the empty stream, the symbol itself, or an exception.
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
    public class RepeatClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Fixed at construction; apply switches on it and never changes it.
        /// </summary>
        private int closureid = 0;

        public RepeatClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
            base(env)
        {
            this.closureid = cid;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnBoundValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.m2644);
        }

        /// <summary>
        /// Same body as ReturnBoundValue: id 3 calls that one and id 2 calls this one, so both ids
        /// return m2644's value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnBoundResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.m2644);
        }

        /// <summary>
        /// Binds the single element of a one-element list to m2614 in a fresh frame. Any other
        /// length returns the empty stream, which apply reads as no match.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                theFrame = theFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.KnownSymbols.m2614, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car)));
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The new id-1 closure captures env, which already includes the frame binding m2614, so
        /// that binding is visible whenever the new closure runs. z12711 receives the list (new
        /// closure, argument), and its result becomes this call's result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRecursiveClosure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.z12711).apply(new Closures6.RepeatClosure(1, env, globals).crossCons(env.lookupVariable(Closures6.KnownSymbols.m2614).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
        }

        /// <summary>
        /// Same shape check as BindFirstArgument, but the single element is bound to m2714.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                theFrame = theFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.KnownSymbols.m2714, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car)));
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// the_sexecuting receives z12713 and the value bound to m2714. Its return value is applied
        /// to a one-element list holding m2644's value.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteBoundProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Closures6.KnownSymbols.z12713, env.lookupVariable(Closures6.KnownSymbols.m2714)).apply(env.lookupVariable(Closures6.KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }

        /// <summary>
        /// Cases are keyed by closureid, not by argument count. Ids 0 and 1 require exactly one
        /// argument; ids 2 and 3 require none. For example, an id-0 closure applied to (x) calls
        /// z12711 with (new id-1 closure, x), while applied to () it falls to the failure rule
        /// below.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
            switch (this.closureid)
            {
                case 1:
                    frames = this.BindSecondArgument(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.ExecuteBoundProcedure(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
                // Zero-argument case: frames becomes the empty PairFrame instead of the empty
                // stream, so the call counts as matched.
                case 3:
                    if (((object) (args)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        frames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.ReturnBoundValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    }
                    else
                        frames = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 2:
                    if (((object) (args)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                    {
                        frames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = this.ReturnBoundResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    }
                    else
                        frames = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    break;
                case 0:
                    frames = this.BindFirstArgument(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.ApplyRecursiveClosure(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
            }
            // The same failure rule as BindingClosure2.apply. The z12789 symbol maps to the empty
            // stream, any other symbol is returned as is, and anything else throws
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
