using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class PrimitiveLibraryNames
    {
        public static SymbolAtom FormClosure0 = SymbolTable.getSymbol("PrimitiveLibrary.FormClosure#0"); // placeholder
        public static SymbolAtom FormClosure1 = SymbolTable.getSymbol("PrimitiveLibrary.FormClosure#1"); // placeholder
        public static SymbolAtom FormClosure2 = SymbolTable.getSymbol("PrimitiveLibrary.FormClosure#2"); // placeholder
        public static SymbolAtom FormClosure3 = SymbolTable.getSymbol("PrimitiveLibrary.FormClosure#3"); // placeholder
        public static SymbolAtom RuleMatchClosure0 = SymbolTable.getSymbol("PrimitiveLibrary.RuleMatchClosure#0"); // placeholder
        public static SymbolAtom RuleMatchClosure1 = SymbolTable.getSymbol("PrimitiveLibrary.RuleMatchClosure#1"); // placeholder
        public static SymbolAtom RuleMatchClosure2 = SymbolTable.getSymbol("PrimitiveLibrary.RuleMatchClosure#2"); // placeholder
        public static SymbolAtom RuleMatchClosure3 = SymbolTable.getSymbol("PrimitiveLibrary.RuleMatchClosure#3"); // placeholder
        public static SymbolAtom RuleClosure0 = SymbolTable.getSymbol("PrimitiveLibrary.RuleClosure#0"); // placeholder
        public static SymbolAtom RuleClosure1 = SymbolTable.getSymbol("PrimitiveLibrary.RuleClosure#1"); // placeholder
        public static SymbolAtom RuleClosure2 = SymbolTable.getSymbol("PrimitiveLibrary.RuleClosure#2"); // placeholder
        public static SymbolAtom RuleClosure3 = SymbolTable.getSymbol("PrimitiveLibrary.RuleClosure#3"); // placeholder
        public static SymbolAtom PatternMacroClosure0 = SymbolTable.getSymbol("PrimitiveLibrary.PatternMacroClosure#0"); // placeholder
        public static SymbolAtom PatternMacroClosure1 = SymbolTable.getSymbol("PrimitiveLibrary.PatternMacroClosure#1"); // placeholder
        public static SymbolAtom PatternMacroClosure2 = SymbolTable.getSymbol("PrimitiveLibrary.PatternMacroClosure#2"); // placeholder
        public static SymbolAtom PatternMacroClosure3 = SymbolTable.getSymbol("PrimitiveLibrary.PatternMacroClosure#3"); // placeholder
    }

    /// <summary>
    /// Initializer of the embedded-comments grammar module: defines the closure labels that nothing else creates, in label
    /// order class by class.
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class PrimitiveLibrary : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.FormClosure0, (Flowable)new FormClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.FormClosure1, (Flowable)new FormClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.FormClosure2, (Flowable)new FormClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.FormClosure3, (Flowable)new FormClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleMatchClosure0, (Flowable)new RuleMatchClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleMatchClosure1, (Flowable)new RuleMatchClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleMatchClosure2, (Flowable)new RuleMatchClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleMatchClosure3, (Flowable)new RuleMatchClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleClosure0, (Flowable)new RuleClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleClosure1, (Flowable)new RuleClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleClosure2, (Flowable)new RuleClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.RuleClosure3, (Flowable)new RuleClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.PatternMacroClosure0, (Flowable)new PatternMacroClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.PatternMacroClosure1, (Flowable)new PatternMacroClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.PatternMacroClosure2, (Flowable)new PatternMacroClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(PrimitiveLibraryNames.PatternMacroClosure3, (Flowable)new PatternMacroClosure(3, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
