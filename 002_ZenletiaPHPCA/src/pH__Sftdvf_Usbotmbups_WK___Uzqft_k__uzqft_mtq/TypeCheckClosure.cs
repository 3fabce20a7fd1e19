/*
 * Provides two single-argument closure bodies, selected by the id given at construction. Id 1
 * accepts its argument only when AMHelper.isType reports it as a z116161, binds it as z116159 and
 * calls z116507 with no arguments. Id 0 binds any single argument as z116153 and calls z116603. A
 * rejected argument list falls through to the shared symbol or exception handling at the end of
 * apply.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.functionals;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.reflection;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
    [Serializable]
    public class TypeCheckClosure : ClosureAtom
    {
        private int closureid = 0;
        public TypeCheckClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// An id other than 0 or 1 leaves match null, so apply returns null instead of reaching the
        /// mismatch handling.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable r = null;
            Flowable match = null;
            switch (this.closureid)
            {
                case 1:
                    match = this.BindTypedArgument(args, this.env, globals);
                    if (match != KStream.theEmptyStream)
                    {
                        r = this.ApplyLookupResult(this.env.adjoin(match.getHead()), globals);
                    }
                    break;
                case 0:
                    match = this.BindSingleArgument(args, this.env, globals);
                    if (match != KStream.theEmptyStream)
                    {
                        r = this.ApplyFallbackLookup(this.env.adjoin(match.getHead()), globals);
                    }
                    break;
            }
            // Reached when the arity or type test fails: z116785 as exp gives an empty stream,
            // another symbol is returned unchanged, and anything else throws.
            if (match == KStream.theEmptyStream)
            {
                if (exp == Symbols2.z116785)
                {
                    r = KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    r = exp;
                }
                else
                {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return r;
        }
        /// <summary>
        /// For (a), returns a frame binding z116159 to a only if a passes the type test; a failing
        /// a, () and (a b) all give the empty stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame bindings = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                if (AMHelper.isType(Symbols2.z116161, exp.car, env, globals))
                {
                    bindings = bindings.addBinding(new Binding(Symbols2.z116159, exp.car));
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                return bindings;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Looks up z116507 in the environment extended with the binding and calls it with no
        /// arguments.
        /// </summary>
        public Flowable ApplyLookupResult(Environment env, Globals globals) => env.lookupVariable(Symbols2.z116507).apply(Compound.nil, null, globals);
        /// <summary>
        /// Same one-argument rule as BindTypedArgument but with no type test, binding z116153.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame bindings = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                bindings = bindings.addBinding(new Binding(Symbols2.z116153, exp.car));
                return bindings;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Looks up z116603 in the environment extended with the binding and calls it with no
        /// arguments.
        /// </summary>
        public Flowable ApplyFallbackLookup(Environment env, Globals globals) => env.lookupVariable(Symbols2.z116603).apply(Compound.nil, null, globals);
    }
}
