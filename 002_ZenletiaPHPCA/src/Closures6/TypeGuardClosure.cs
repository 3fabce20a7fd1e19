/*
 * A one-argument closure that accepts only a value of type Scope and binds it as Sco. It then
 * returns the result of calling EmptyTag with no arguments in the extended environment. Any other
 * argument list falls back on exp, as in the other closures.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;

namespace Zenletia.PHPCA.Closures6
{
    [Serializable]
    public class TypeGuardClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Succeeds only for exactly one argument that AMHelper.isType reports as a Scope. Zero
        /// arguments, two or more, or a wrong type all give the empty stream. On success the frame
        /// itself is the result, with Sco bound to the argument.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(WellKnownSymbols.Scope, exp.car, env, globals))
                    frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Sco, exp.car));
                else
                    return KStream.theEmptyStream;
                return frame;
            }
            else
                return KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunLookup(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
        }

        /// <summary>
        /// Only id 0 has a body; with any other id, apply returns null.
        /// </summary>
        private int closureid = 0;

        public TypeGuardClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// When the match fails, exp decides the result: CallXOperator yields the empty stream,
        /// another symbol is returned as is, and any other value throws OutOfTheLanguageException.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable ftr = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable fth = null;
            switch (closureid)
            {
                case 0:
                    fth = MatchTypedArgument(args, env, globals);
                    if (fth != KStream.theEmptyStream)
                        ftr = RunLookup(env.adjoin((Frame)fth.getHead()),globals);
                    break;
            }
            if (fth == KStream.theEmptyStream)
                if (exp == WellKnownSymbols.CallXOperator)
                    ftr = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ftr = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return ftr;
        }
    }
}
