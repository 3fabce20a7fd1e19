/*
 * Builds a keyword table and a numbered set of rule closures in an environment, driven by one
 * object that binds itself there. Install creates the instance and binds it under the given
 * functor; the constructor has already bound it under TypeSymbol. When execbody runs,
 * RegisterRules stores a keyword table built from DispatchForm's MakeEntry result and binds
 * closures 0 and 1, and execbody then binds closures 2 and 3 and a RuleClosure2. DispatchForm
 * picks its result by testing the head of DefinitionSymbol against a fixed chain of keyword
 * matchers. match accepts only two-element compounds.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq
{
    /// <summary>
    /// Instances keep the environment and globals they were constructed with and act as a
    /// TypeConstructor keyed by DefinitionSymbol.
    /// </summary>
    [Serializable]
    public class SyntaxDefinition : TypeConstructor
    {
        /// <summary>
        /// Constructing the instance binds it under TypeSymbol in env, and this line then binds it
        /// under functor, so after the call both symbols refer to the same object. The Flowable
        /// from defineVariable is returned without being forced, so forcing it is left to the
        /// caller.
        /// </summary>
        public static Flowable Install(SymbolAtom functor, Environment env, Globals globals)
            { return env.defineVariable(functor, new SyntaxDefinition(env, globals)); }

        /// <summary>
        /// Registration runs in a fixed order: first RegisterRules (keyword table, then closures 0
        /// and 1), then closures 2 and 3, then a RuleClosure2 built with 0. Each closure receives
        /// the env and globals passed to this method, not the ones the constructor stored.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            // RegisterRules forces its first two definitions itself but returns the third
            // unforced, so forceAllSolutions is called on that result here before the later
            // closures are bound.
            RegisterRules(env, globals)
                .forceAllSolutions();
            // The integer given to RuleClosure numbers the closure: 2 and 3 here follow 0 and 1,
            // which are bound inside RegisterRules.
            env.defineVariable(KeywordSymbols.ClosureSymbol2, new RuleClosure(2, env, globals));
            env.defineVariable(KeywordSymbols.ClosureSymbol3, new RuleClosure(3, env, globals));
            env.defineVariable(KeywordSymbols.ClosureSymbol3, new RuleClosure2(0, env, globals));
            return;
        }

        /// <summary>
        /// Precondition: BuildTableSymbol and MakeEntrySymbol must already be bound in env. The
        /// function bound to BuildTableSymbol is applied to the DispatchForm result with
        /// Compound.nil cross-appended, a null second argument and globals. The value it returns is
        /// stored under KeywordTableSymbol before any closure is defined.
        /// </summary>
        public Flowable RegisterRules(Environment env, Globals globals)
        {
            ((env.defineVariable(KeywordSymbols.KeywordTableSymbol, env.lookupVariable(KeywordSymbols.BuildTableSymbol)
                    .apply(
                        DispatchForm(env, globals)
                            .crossAppend(Compound.nil),
                        null,
                        globals))))
                .forceAllSolutions();
            ((env.defineVariable(KeywordSymbols.ClosureSymbol0, new RuleClosure(0, env, globals))))
                .forceAllSolutions();
            // Unlike the two definitions above, this result is returned without forceAllSolutions;
            // execbody forces it.
            return env.defineVariable(KeywordSymbols.ClosureSymbol1, new RuleClosure(1, env, globals));
        }

        /// <summary>
        /// Only the first matcher that returns a non-empty stream counts, and the order of the
        /// tests is 10, 11, 9, 8, 7, 6, 5, 4, 3, 2, 1. If the head passed more than one test,
        /// moving a branch would change the result. Every matcher gets PairFrame.nil as its frame
        /// and hands that same frame back on success, so the frame adjoined to env is derived from
        /// PairFrame.nil on every path, including the fallback.
        /// </summary>
        public Flowable DispatchForm(Environment env, Globals globals)
        {
            // Every matcher below compares against expr, which is the head of DefinitionSymbol.
            // The cast lets getHead be called on the symbol.
            Sexp expr = (((Sexp)KeywordSymbols.DefinitionSymbol).getHead());
            Flowable vec;
            Frame cframe = (PairFrame.nil);
            // Example: if the head is Keyword10, or a typed expression wrapping Keyword10, this
            // branch returns MakeEntry applied to a two-element list in which each element is
            // MakeEntry applied to Compound.nil.
            if ((vec = (MatchKeyword10(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                // vec holds the frame returned by the matcher. Its head is adjoined here so that
                // the MakeEntry lookups below run in the extended environment.
                env = env.adjoin((Frame)vec.getHead());
                // Two inner MakeEntry results are chained with crossCons onto Compound.nil, and
                // the outer MakeEntry receives that list.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(Compound.nil)),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword11(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // For Keyword11 the list holds one element: a single inner MakeEntry result
                // crossConsed onto Compound.nil.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(Compound.nil),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword9(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // MatchKeyword9 tests against DefinitionSymbol itself. When it matches, three
                // nested crossCons calls give the outer MakeEntry a three-element list.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(
                                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                            .apply(
                                                Compound.nil,
                                                null,
                                                globals)
                                            .crossCons(Compound.nil))),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword8(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword8 builds the same two-element shape as the Keyword10 branch.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(Compound.nil)),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword7(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword7 builds a three-element list, the same shape as the DefinitionSymbol
                // branch.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(
                                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                            .apply(
                                                Compound.nil,
                                                null,
                                                globals)
                                            .crossCons(Compound.nil))),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword6(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword6 also yields three inner entries.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(
                                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                            .apply(
                                                Compound.nil,
                                                null,
                                                globals)
                                            .crossCons(Compound.nil))),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword5(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword5 yields two inner entries.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(Compound.nil)),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword4(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword4 yields two inner entries, the same as Keyword5 and Keyword8.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(
                                env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                                    .apply(
                                        Compound.nil,
                                        null,
                                        globals)
                                    .crossCons(Compound.nil)),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword3(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword3 is the only matched branch that passes Compound.nil straight to
                // MakeEntry with no inner entries; the fallback below does the same.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        Compound.nil,
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword2(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword2 yields a one-element list.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(Compound.nil),
                        null,
                        globals);
            }
            else if ((vec = (MatchKeyword1(expr, PairFrame.nil, env, globals))) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)vec.getHead());
                // Keyword1 yields a one-element list, the same as Keyword2 and Keyword11.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                            .apply(
                                Compound.nil,
                                null,
                                globals)
                            .crossCons(Compound.nil),
                        null,
                        globals);
            }
            else
            {
                // No matcher succeeded. vec is set to PairFrame.nil so that the adjoin below uses
                // the same empty starting frame the matchers would have returned.
                vec = PairFrame.nil;
                env = env.adjoin((Frame)vec.getHead());
                // Gives the same result as the Keyword3 branch: MakeEntry applied to Compound.nil.
                return env.lookupVariable(KeywordSymbols.MakeEntrySymbol)
                    .apply(
                        Compound.nil,
                        null,
                        globals);
            }
        }

        /// <summary>
        /// A match succeeds when expr is Keyword1 itself, or a typed expression whose inner
        /// expression is Keyword1. On success the incoming frame comes back unchanged with no
        /// bindings added; on failure the result is KStream.theEmptyStream, which DispatchForm
        /// checks by reference.
        /// </summary>
        public Flowable MatchKeyword1(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            // The typed-expression test runs only when the direct equalp comparison has failed.
            if (!expr.equalp(KeywordSymbols.Keyword1))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword1)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same two-step test as MatchKeyword1, but against Keyword2.
        /// </summary>
        public Flowable MatchKeyword2(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword2))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword2)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword3. Success leads DispatchForm to the branch with no inner
        /// entries.
        /// </summary>
        public Flowable MatchKeyword3(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword3))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword3)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword4.
        /// </summary>
        public Flowable MatchKeyword4(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword4))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword4)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword5.
        /// </summary>
        public Flowable MatchKeyword5(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword5))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword5)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword6.
        /// </summary>
        public Flowable MatchKeyword6(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword6))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword6)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword7.
        /// </summary>
        public Flowable MatchKeyword7(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword7))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword7)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword8.
        /// </summary>
        public Flowable MatchKeyword8(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword8))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword8)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Unlike its neighbours, this matcher compares expr with DefinitionSymbol rather than with
        /// a numbered keyword.
        /// </summary>
        public Flowable MatchKeyword9(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.DefinitionSymbol))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.DefinitionSymbol)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// It is declared before MatchKeyword10, but DispatchForm calls 10 first. Declaration order
        /// plays no part in which test wins.
        /// </summary>
        public Flowable MatchKeyword11(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword11))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword11)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Same test against Keyword10. This is the first matcher DispatchForm tries.
        /// </summary>
        public Flowable MatchKeyword10(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            if (!expr.equalp(KeywordSymbols.Keyword10))
                if (!(expr.typedExpressionp() && expr.getExpression().equalp(KeywordSymbols.Keyword10)))
                    return KStream.theEmptyStream;
            return cframe;
        }

        /// <summary>
        /// Only compounds of exactly two elements are accepted; the result is a frame binding the
        /// first element to FirstArgSymbol and the second to SecondArgSymbol. Example: a list (x y)
        /// yields a frame with FirstArgSymbol bound to x and SecondArgSymbol bound to y. A list of
        /// one or three elements yields the empty stream, meaning no match.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            // The frame starts from the empty PairFrame.nil and grows by one binding per
            // addBinding call.
            Frame bindings = PairFrame.nil;
            if (exp.Length() == 2)
            {
                bindings = bindings.addBinding(new Binding(KeywordSymbols.FirstArgSymbol, (exp.car)));
                // Moving exp to its cdr makes exp.car the second element for the next binding.
                exp = exp.cdr;
                bindings = bindings.addBinding(new Binding(KeywordSymbols.SecondArgSymbol, (exp.car)));
                exp = exp.cdr;
                // The returned frame carries exactly the two bindings added above.
                return bindings;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Passes DefinitionSymbol to the base constructor and stores the given env and globals.
        /// The last step binds this instance under TypeSymbol in e, so constructing an instance
        /// changes the environment.
        /// </summary>
        public SyntaxDefinition(Environment e, Globals g) : base(KeywordSymbols.DefinitionSymbol) {
            env = e;
            globals = g;
            // type is set to the same symbol under which the next line binds this instance.
            type = KeywordSymbols.TypeSymbol;
            e.defineVariable(KeywordSymbols.TypeSymbol, this);
        }
    }
}
