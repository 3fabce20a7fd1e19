using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class GrammarRulesModuleNames
    {
        public static SymbolAtom CrossProductClosure0 = SymbolTable.getSymbol("GrammarRulesModule.CrossProductClosure#0"); // placeholder
        public static SymbolAtom CrossProductClosure2 = SymbolTable.getSymbol("GrammarRulesModule.CrossProductClosure#2"); // placeholder
        public static SymbolAtom CrossProductClosure4 = SymbolTable.getSymbol("GrammarRulesModule.CrossProductClosure#4"); // placeholder
        public static SymbolAtom FormClosure0 = SymbolTable.getSymbol("GrammarRulesModule.FormClosure#0"); // placeholder
        public static SymbolAtom FormClosure1 = SymbolTable.getSymbol("GrammarRulesModule.FormClosure#1"); // placeholder
        public static SymbolAtom FormClosure2 = SymbolTable.getSymbol("GrammarRulesModule.FormClosure#2"); // placeholder
        public static SymbolAtom FormClosure3 = SymbolTable.getSymbol("GrammarRulesModule.FormClosure#3"); // placeholder
        public static SymbolAtom MultiArgumentCallRules0 = SymbolTable.getSymbol("GrammarRulesModule.MultiArgumentCallRules#0"); // placeholder
        public static SymbolAtom MultiArgumentCallRules1 = SymbolTable.getSymbol("GrammarRulesModule.MultiArgumentCallRules#1"); // placeholder
        public static SymbolAtom MultiArgumentCallRules2 = SymbolTable.getSymbol("GrammarRulesModule.MultiArgumentCallRules#2"); // placeholder
        public static SymbolAtom MultiArgumentCallRules3 = SymbolTable.getSymbol("GrammarRulesModule.MultiArgumentCallRules#3"); // placeholder
        public static SymbolAtom PatternClosure0 = SymbolTable.getSymbol("GrammarRulesModule.PatternClosure#0"); // placeholder
        public static SymbolAtom PatternClosure1 = SymbolTable.getSymbol("GrammarRulesModule.PatternClosure#1"); // placeholder
        public static SymbolAtom PatternClosure2 = SymbolTable.getSymbol("GrammarRulesModule.PatternClosure#2"); // placeholder
        public static SymbolAtom PatternClosure3 = SymbolTable.getSymbol("GrammarRulesModule.PatternClosure#3"); // placeholder
        public static SymbolAtom QueryClosure0 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure#0"); // placeholder
        public static SymbolAtom QueryClosure1 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure#1"); // placeholder
        public static SymbolAtom QueryClosure2 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure#2"); // placeholder
        public static SymbolAtom QueryClosure3 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure#3"); // placeholder
        public static SymbolAtom PatternMatchClosure0 = SymbolTable.getSymbol("GrammarRulesModule.PatternMatchClosure#0"); // placeholder
        public static SymbolAtom PatternMatchClosure2 = SymbolTable.getSymbol("GrammarRulesModule.PatternMatchClosure#2"); // placeholder
        public static SymbolAtom PatternMatchClosure3 = SymbolTable.getSymbol("GrammarRulesModule.PatternMatchClosure#3"); // placeholder
        public static SymbolAtom RuleClosure30 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure3#0"); // placeholder
        public static SymbolAtom RuleClosure31 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure3#1"); // placeholder
        public static SymbolAtom RuleClosure32 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure3#2"); // placeholder
        public static SymbolAtom RuleClosure33 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure3#3"); // placeholder
        public static SymbolAtom SyntaxRuleClosure0 = SymbolTable.getSymbol("GrammarRulesModule.SyntaxRuleClosure#0"); // placeholder
        public static SymbolAtom SyntaxRuleClosure1 = SymbolTable.getSymbol("GrammarRulesModule.SyntaxRuleClosure#1"); // placeholder
        public static SymbolAtom SyntaxRuleClosure2 = SymbolTable.getSymbol("GrammarRulesModule.SyntaxRuleClosure#2"); // placeholder
        public static SymbolAtom SyntaxRuleClosure3 = SymbolTable.getSymbol("GrammarRulesModule.SyntaxRuleClosure#3"); // placeholder
        public static SymbolAtom RuleClosure20 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure2#0"); // placeholder
        public static SymbolAtom RuleClosure21 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure2#1"); // placeholder
        public static SymbolAtom RuleClosure22 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure2#2"); // placeholder
        public static SymbolAtom RuleClosure23 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure2#3"); // placeholder
        public static SymbolAtom RuleClosure0 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure#0"); // placeholder
        public static SymbolAtom RuleClosure1 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure#1"); // placeholder
        public static SymbolAtom RuleClosure2 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure#2"); // placeholder
        public static SymbolAtom RuleClosure3 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure#3"); // placeholder
        public static SymbolAtom QueryClosure20 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure2#0"); // placeholder
        public static SymbolAtom QueryClosure21 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure2#1"); // placeholder
        public static SymbolAtom QueryClosure22 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure2#2"); // placeholder
        public static SymbolAtom QueryClosure23 = SymbolTable.getSymbol("GrammarRulesModule.QueryClosure2#3"); // placeholder
        public static SymbolAtom RuleClosure40 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure4#0"); // placeholder
        public static SymbolAtom RuleClosure41 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure4#1"); // placeholder
        public static SymbolAtom RuleClosure42 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure4#2"); // placeholder
        public static SymbolAtom RuleClosure43 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure4#3"); // placeholder
        public static SymbolAtom PatternClosure20 = SymbolTable.getSymbol("GrammarRulesModule.PatternClosure2#0"); // placeholder
        public static SymbolAtom PatternClosure21 = SymbolTable.getSymbol("GrammarRulesModule.PatternClosure2#1"); // placeholder
        public static SymbolAtom RuleClosure50 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure5#0"); // placeholder
        public static SymbolAtom RuleClosure51 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure5#1"); // placeholder
        public static SymbolAtom RuleClosure52 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure5#2"); // placeholder
        public static SymbolAtom RuleClosure53 = SymbolTable.getSymbol("GrammarRulesModule.RuleClosure5#3"); // placeholder
    }

    /// <summary>
    /// Initializer of the grammar-rules module: defines the closure labels that nothing else creates, in label
    /// order class by class.
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class GrammarRulesModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.CrossProductClosure0, (Flowable)new CrossProductClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.CrossProductClosure2, (Flowable)new CrossProductClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.CrossProductClosure4, (Flowable)new CrossProductClosure(4, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.FormClosure0, (Flowable)new FormClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.FormClosure1, (Flowable)new FormClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.FormClosure2, (Flowable)new FormClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.FormClosure3, (Flowable)new FormClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.MultiArgumentCallRules0, (Flowable)new MultiArgumentCallRules(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.MultiArgumentCallRules1, (Flowable)new MultiArgumentCallRules(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.MultiArgumentCallRules2, (Flowable)new MultiArgumentCallRules(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.MultiArgumentCallRules3, (Flowable)new MultiArgumentCallRules(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternClosure0, (Flowable)new PatternClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternClosure1, (Flowable)new PatternClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternClosure2, (Flowable)new PatternClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternClosure3, (Flowable)new PatternClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure0, (Flowable)new QueryClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure1, (Flowable)new QueryClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure2, (Flowable)new QueryClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure3, (Flowable)new QueryClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.RemoveParen, (Flowable)new MatchClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.RemoveParen, (Flowable)new MatchClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.RemoveParen, (Flowable)new MatchClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.RemoveParen, (Flowable)new MatchClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternMatchClosure0, (Flowable)new PatternMatchClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.ReturnNEmptyStrings, (Flowable)new PatternMatchClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternMatchClosure2, (Flowable)new PatternMatchClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternMatchClosure3, (Flowable)new PatternMatchClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure30, (Flowable)new RuleClosure3(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure31, (Flowable)new RuleClosure3(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure32, (Flowable)new RuleClosure3(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure33, (Flowable)new RuleClosure3(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.SyntaxRuleClosure0, (Flowable)new SyntaxRuleClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.SyntaxRuleClosure1, (Flowable)new SyntaxRuleClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.SyntaxRuleClosure2, (Flowable)new SyntaxRuleClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.SyntaxRuleClosure3, (Flowable)new SyntaxRuleClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure20, (Flowable)new RuleClosure2(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure21, (Flowable)new RuleClosure2(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure22, (Flowable)new RuleClosure2(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure23, (Flowable)new RuleClosure2(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure0, (Flowable)new RuleClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure1, (Flowable)new RuleClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure2, (Flowable)new RuleClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure3, (Flowable)new RuleClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure20, (Flowable)new QueryClosure2(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure21, (Flowable)new QueryClosure2(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure22, (Flowable)new QueryClosure2(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.QueryClosure23, (Flowable)new QueryClosure2(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure40, (Flowable)new RuleClosure4(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure41, (Flowable)new RuleClosure4(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure42, (Flowable)new RuleClosure4(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure43, (Flowable)new RuleClosure4(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternClosure20, (Flowable)new PatternClosure2(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.PatternClosure21, (Flowable)new PatternClosure2(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.CommentsDeclProcess, (Flowable)new PatternClosure2(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(CommonSymbols.CommentsDeclProcess, (Flowable)new PatternClosure2(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure50, (Flowable)new RuleClosure5(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure51, (Flowable)new RuleClosure5(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure52, (Flowable)new RuleClosure5(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(GrammarRulesModuleNames.RuleClosure53, (Flowable)new RuleClosure5(3, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
