/*
 * Builds a type constructor that, when its body runs, fills an environment with type and self
 * symbols, numbered accumulator and query closures, and operator bindings. It forces each
 * definition's lazy result as it goes. Register binds an instance under a given functor. The
 * constructor also binds the same instance under VjExpression in that environment. Its match
 * accepts only one-element argument lists.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.kablokrt;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.numeric;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    [Serializable]
    public class PrimitiveRule03 : TypeConstructor
    {
        public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
        {
            // The defineVariable result is returned unforced, unlike the definitions inside
            // execbody.
            return env.defineVariable(functor, new PrimitiveRule03(env, globals));
        }
        public override void execbody(Environment env, Globals globals)
        {
            ((Sexp)DefineTypeSymbols(env, globals)).forceAllSolutions();
            ((Sexp)DefineSelfSymbols(env, globals)).forceAllSolutions();
            // DefineSelfSymbols must run before DefineOperators, because DefineOperators looks up
            // and applies the Myself closure that DefineSelfSymbols defines.
            env.defineVariable(KnownSymbols.CalcType, new AccumulatorClosure(3, env, globals));
            ((Sexp)DefineOperators(env, globals)).forceAllSolutions();
            env.defineVariable(KnownSymbols.Trans, new QueryClosure(3, env, globals));
        }
        public Flowable DefineOperators(Environment env, Globals globals)
        {
            // Applies Myself to the one-element list holding the current value of Self, and forces
            // every solution before the operator closures are defined.
            env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(((Flowable)Compound.nil)), null, globals).forceAllSolutions();
            ((Sexp)(((Sexp)env.defineVariable(KnownSymbols.TostringName, new QueryClosure(0, env, globals))))).forceAllSolutions();
            ((Sexp)(((Sexp)env.defineVariable(KnownSymbols.UpdateOper, new QueryClosure(1, env, globals))))).forceAllSolutions();
            // The last definition is returned rather than forced here, so execbody forces it
            // through the Sexp cast.
            return env.defineVariable(KnownSymbols.ToType, new QueryClosure(2, env, globals));
        }
        public Flowable DefineSelfSymbols(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(KnownSymbols.TSelf, ((Flowable)Compound.nil))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.Myself, new AccumulatorClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.MyType, ((Flowable)Compound.nil))).forceAllSolutions();
            return env.defineVariable(KnownSymbols.Clone, new AccumulatorClosure(2, env, globals));
        }
        public Flowable DefineTypeSymbols(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(KnownSymbols.TypeKeyword, ((Flowable)Compound.nil))).forceAllSolutions();
            // Returned unforced, like the other Define methods; execbody forces it.
            return env.defineVariable(KnownSymbols.GetExpType, new AccumulatorClosure(0, env, globals));
        }
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            {
                Frame frame = PairFrame.nil;
                // Only a non-empty list whose tail is nil matches. For (x) the frame binds
                // Expression to x, while () or (x y) return the empty stream, meaning no match.
                if (!(exp == Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                {
                    {
                        frame = frame.addBinding(new Binding(KnownSymbols.Expression, ((Flowable)exp.car)));
                    }
                }
                else
                {
                    return KStream.theEmptyStream;
                }
                return frame;
            }
        }
        public PrimitiveRule03(Environment e, Globals g) : base(KnownSymbols.DollarPlus)
        {
            env = e;
            globals = g;
            type = KnownSymbols.VjExpression;
            // Constructing the object changes e itself, separately from whatever binding Register
            // adds under the functor.
            e.defineVariable(KnownSymbols.VjExpression, this);
        }
    }
}
