/*
 * Defines a type constructor for two-element expressions: match splits a pair into LeftSide and
 * RightSide, and execbody fills the type's environment with its variables and closures. execbody
 * runs the initial, choice and search groups in that order, forcing each so its definitions take
 * effect at once, then adds CalcType and Trans. The order matters because the search group calls
 * Myself, which the choice group defines and which writes into TSelf, also defined there.
 */
using System;
using Zenletia.Kablok.Runtime.builtins.objects;
using Zenletia.Kablok.Runtime.builtins.objects.arrays;
using Zenletia.Kablok.Runtime.builtins.objects.iko.parallel;
using Zenletia.Kablok.Runtime.builtins.objects.iko.threads;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    [Serializable]
    public class PuzzleType : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// The constructor also binds VjExpression to this same instance in env.
        /// </summary>
        public static Flowable DefinePuzzleType(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new PuzzleType(env, globals));
        }
        public override void execbody(Environment env, Globals globals)
        {
            DefineInitialRules(env, globals).forceAllSolutions();
            DefineChoiceRules(env, globals).forceAllSolutions();
            DefineSearchRules(env, globals).forceAllSolutions();
            // CalcType is defined after GetExpType, yet closure 0 still reaches it, since it looks
            // CalcType up only when its branch runs.
            env.defineVariable(KnownSymbols.CalcType, new RuleClosure(2, env, globals));
            env.defineVariable(KnownSymbols.Trans, new RuleClosure(3, env, globals));
        }
        public Flowable DefineSearchRules(Environment env, Globals globals)
        {
            // Calls Myself, closure 1, with Self's value, so TSelf holds that value before the
            // remaining closures are defined.
            env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.TostringName, new PuzzleClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.UpdateOper, new RuleClosure(0, env, globals))).forceAllSolutions();
            // This last definition is returned and forced by execbody.
            return env.defineVariable(KnownSymbols.ToType, new RuleClosure(1, env, globals));
        }
        public Flowable DefineChoiceRules(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(KnownSymbols.TSelf, Compound.nil)).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.Myself, new PuzzleClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(KnownSymbols.MyType, Compound.nil)).forceAllSolutions();
            // Clone is closure 2, which returns whatever TSelf holds at call time.
            return env.defineVariable(KnownSymbols.Clone, new PuzzleClosure(2, env, globals));
        }
        public Flowable DefineInitialRules(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil)).forceAllSolutions();
            // GetExpType is closure 0, which reads TypeKeyword, bound to nil just above.
            return env.defineVariable(KnownSymbols.GetExpType, new PuzzleClosure(0, env, globals));
        }
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame bindings = PairFrame.nil;
            // Only a two-element expression matches: for (a b) LeftSide is a and RightSide is b,
            // which closure 3 formats; (a) or (a b c) give the empty stream.
            if (exp.Length() == 2)
            {
                bindings = bindings.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
                exp = exp.cdr;
                bindings = bindings.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
                exp = exp.cdr;
                return bindings;
            }
            else return KStream.theEmptyStream;
        }
        public PuzzleType(Environment e, Globals g) : base(KnownSymbols.DollarMinus)
        {
            env = e;
            globals = g;
            type = KnownSymbols.VjExpression;
            e.defineVariable(KnownSymbols.VjExpression, this);
        }
    }
}
