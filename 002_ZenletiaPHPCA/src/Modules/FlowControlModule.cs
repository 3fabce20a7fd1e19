using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class FlowControlModuleNames
    {
        public static SymbolAtom SegmentBindingClosure0 = SymbolTable.getSymbol("FlowControlModule.SegmentBindingClosure#0"); // placeholder
        public static SymbolAtom SegmentBindingClosure2 = SymbolTable.getSymbol("FlowControlModule.SegmentBindingClosure#2"); // placeholder
        public static SymbolAtom SegmentBindingClosure3 = SymbolTable.getSymbol("FlowControlModule.SegmentBindingClosure#3"); // placeholder
        public static SymbolAtom AssignmentClosure20 = SymbolTable.getSymbol("FlowControlModule.AssignmentClosure2#0"); // placeholder
        public static SymbolAtom AssignmentClosure21 = SymbolTable.getSymbol("FlowControlModule.AssignmentClosure2#1"); // placeholder
        public static SymbolAtom AssignmentClosure22 = SymbolTable.getSymbol("FlowControlModule.AssignmentClosure2#2"); // placeholder
        public static SymbolAtom AssignmentClosure23 = SymbolTable.getSymbol("FlowControlModule.AssignmentClosure2#3"); // placeholder
        public static SymbolAtom RuleClosure60 = SymbolTable.getSymbol("FlowControlModule.RuleClosure6#0"); // placeholder
        public static SymbolAtom RuleClosure61 = SymbolTable.getSymbol("FlowControlModule.RuleClosure6#1"); // placeholder
        public static SymbolAtom RuleClosure62 = SymbolTable.getSymbol("FlowControlModule.RuleClosure6#2"); // placeholder
        public static SymbolAtom SyntaxClosure0 = SymbolTable.getSymbol("FlowControlModule.SyntaxClosure#0"); // placeholder
        public static SymbolAtom SyntaxClosure1 = SymbolTable.getSymbol("FlowControlModule.SyntaxClosure#1"); // placeholder
        public static SymbolAtom RuleClosure32 = SymbolTable.getSymbol("FlowControlModule.RuleClosure3#2"); // placeholder
        public static SymbolAtom PatternClosure22 = SymbolTable.getSymbol("FlowControlModule.PatternClosure2#2"); // placeholder
        public static SymbolAtom PatternClosure23 = SymbolTable.getSymbol("FlowControlModule.PatternClosure2#3"); // placeholder
    }

    /// <summary>
    /// Initializer of the flow-control module: defines the closure labels that nothing else creates, in label
    /// order class by class, installs its type constructors (each under the functor its constructor passes to base).
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class FlowControlModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)SyntaxRulesConstructor.Register(TranslatorSymbols.SwitchToken, env, globals)).forceAllSolutions();
            ((Sexp)PatternMatchForm.Install(TranslatorSymbols.CaseToken, env, globals)).forceAllSolutions();
            ((Sexp)StatementTypeConstructor.Create(TranslatorSymbols.WhileToken, env, globals)).forceAllSolutions();
            ((Sexp)DefineForm.Install(TranslatorSymbols.CaseToken, env, globals)).forceAllSolutions();
            ((Sexp)RelationDefinition.Install(TranslatorSymbols.DeclareToken, env, globals)).forceAllSolutions();
            ((Sexp)ForeachConstructor.Register(TranslatorSymbols.ForeachToken, env, globals)).forceAllSolutions();
            ((Sexp)SequenceMatcher.DefineIn(TranslatorSymbols.ForToken, env, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.SegmentBindingClosure0, (Flowable)new SegmentBindingClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.SegmentBindingClosure2, (Flowable)new SegmentBindingClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.SegmentBindingClosure3, (Flowable)new SegmentBindingClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.AssignmentClosure20, (Flowable)new AssignmentClosure2(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.AssignmentClosure21, (Flowable)new AssignmentClosure2(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.AssignmentClosure22, (Flowable)new AssignmentClosure2(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.AssignmentClosure23, (Flowable)new AssignmentClosure2(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.RuleClosure60, (Flowable)new RuleClosure6(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.RuleClosure61, (Flowable)new RuleClosure6(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.RuleClosure62, (Flowable)new RuleClosure6(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.SyntaxClosure0, (Flowable)new SyntaxClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.SyntaxClosure1, (Flowable)new SyntaxClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.SegmentsUnion, (Flowable)new SyntaxClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.SegmentsUnion, (Flowable)new SyntaxClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.PairToType, (Flowable)new RuleClosure3(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.PairToType, (Flowable)new RuleClosure3(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.RuleClosure32, (Flowable)new RuleClosure3(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.TranslateIfBlocks, (Flowable)new RuleClosure3(4, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.FixForInitsExps, (Flowable)new PatternClosure2(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(TranslatorSymbols.FixForInitsExps, (Flowable)new PatternClosure2(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.PatternClosure22, (Flowable)new PatternClosure2(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FlowControlModuleNames.PatternClosure23, (Flowable)new PatternClosure2(3, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
