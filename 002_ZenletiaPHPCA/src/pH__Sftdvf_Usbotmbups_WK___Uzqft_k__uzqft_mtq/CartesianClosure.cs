/*
 * Runs one of four closure bodies, chosen by an id fixed at construction, after matching the
 * argument list against that body's arity. Id 0 takes no arguments and starts an id 1 closure over
 * the same environment. Id 1 copies m16100 into z116113, applies m16094 to it, and flatmaps the
 * results through ifmethod, whose label 1488 recomputes m16100 from m16128 and z116105. Ids 2 and
 * 3 each take exactly one argument, and bodies share state only through variables in the captured
 * environment.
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
    public class CartesianClosure : ClosureAtom
    {
        /// <summary>
        /// Holds the branch bodies for the ifinternalfunction that ForceCrossProduct builds, so the
        /// label pair 1488 and 1487 there must match the cases here; any other label gives null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable consequent = null;
            switch (label)
            {
                case 1487:
                    consequent = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1488:
                    // Calls z116105 with no arguments, passes that result as the single argument
                    // to m16128, and stores the outcome back into m16100, which ForceCrossProduct
                    // reads.
                    consequent = env.setVariable(Symbols2.m16100, env.lookupVariable(Symbols2.m16128).apply(env.lookupVariable(Symbols2.z116105).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
                    break;
            }
            return consequent;
        }
        /// <summary>
        /// Selects the body in apply; an id outside 0 to 3 leaves match null, so apply returns null
        /// without reaching the mismatch handling.
        /// </summary>
        private int closureid = 0;
        public CartesianClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }
        /// <summary>
        /// A body runs only when its arity test passes, with its frame adjoined to the captured
        /// environment; otherwise match becomes the empty stream.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable r = null;
            Flowable match = null;
            switch (this.closureid)
            {
                case 1:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.ForceCrossProduct(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
                case 3:
                    match = this.BindUnaryArgument(args, this.env, globals);
                    if (match != KStream.theEmptyStream)
                    {
                        r = this.AssignFromLookup(this.env.adjoin(match.getHead()), globals);
                    }
                    break;
                case 2:
                    match = this.BindSecondArgument(args, this.env, globals);
                    if (match != KStream.theEmptyStream)
                    {
                        r = this.ReturnEmptyList(this.env.adjoin(match.getHead()), globals);
                    }
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        match = PairFrame.nil;

                        r = this.RunInnerClosure(this.env.adjoin(match.getHead()), globals);
                    }
                    else { match = KStream.theEmptyStream; }
                    break;
            }
            if (match == KStream.theEmptyStream)
            {
                // On a failed match, the z116785 symbol as exp yields an empty stream, any other
                // symbol is returned unchanged, and anything else, null included, throws
                // OutOfTheLanguageException.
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
        /// Accepts exactly one argument: (a) binds m16140 to a, while () and (a b) both give the
        /// empty stream that apply treats as no match.
        /// </summary>
        public Flowable BindUnaryArgument(Compound exp, Environment env, Globals globals)
        {
            Frame bindings = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                bindings = bindings.addBinding(new Binding(Symbols2.m16140, exp.car));
                return bindings;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Reads the m16140 binding added by BindUnaryArgument and stores it into z116103.
        /// </summary>
        public Flowable AssignFromLookup(Environment env, Globals globals) => env.setVariable(Symbols2.z116103, env.lookupVariable(Symbols2.m16140));
        public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals)
        {
            Frame bindings = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                bindings = bindings.addBinding(new Binding(Symbols2.z116135, exp.car));
                return bindings;
            }
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The result is the empty list whatever argument BindSecondArgument bound.
        /// </summary>
        public Flowable ReturnEmptyList(Environment env, Globals globals) => Compound.nil;
        /// <summary>
        /// Passing nil means the new id 1 closure always passes its zero-argument test.
        /// </summary>
        public Flowable RunInnerClosure(Environment env, Globals globals) => new CartesianClosure(1, env, globals).apply(Compound.nil, null, globals);
        public Flowable ForceCrossProduct(Environment env, Globals globals)
        {
            // The definition is forced before the next line looks up z116113, so the apply there
            // sees the value copied from m16100.
            env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16100)).forceAllSolutions();
            // Applies m16094 to a one-argument list holding z116113 and flatmaps each result
            // through ifmethod labels 1488 and 1487.
            return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1488, 1487, this, env, globals));
        }
    }
}
