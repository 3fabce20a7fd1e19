using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class AdvanceControlModuleNames
    {
        public static SymbolAtom AdvanceControlClass = SymbolTable.getSymbol(">>advance-control");
        public static SymbolAtom ClauseClosure0 = SymbolTable.getSymbol("AdvanceControlModule.ClauseClosure#0"); // placeholder
        public static SymbolAtom ClauseClosure1 = SymbolTable.getSymbol("AdvanceControlModule.ClauseClosure#1"); // placeholder
        public static SymbolAtom ClauseClosure2 = SymbolTable.getSymbol("AdvanceControlModule.ClauseClosure#2"); // placeholder
        public static SymbolAtom ClauseClosure3 = SymbolTable.getSymbol("AdvanceControlModule.ClauseClosure#3"); // placeholder
        public static SymbolAtom BindingClosure0 = SymbolTable.getSymbol("AdvanceControlModule.BindingClosure#0"); // placeholder
        public static SymbolAtom BindingClosure1 = SymbolTable.getSymbol("AdvanceControlModule.BindingClosure#1"); // placeholder
    }

    /// <summary>
    /// Initializer of the advance-control module: defines the closure labels that nothing else creates, in label
    /// order class by class, and the >>advance-control class that GlobalVars applies (Modules/AdvanceControlClass.cs).
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class AdvanceControlModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.AdvanceControlClass, (Flowable)new AdvanceControlClass(AdvanceControlModuleNames.AdvanceControlClass, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.ClauseClosure0, (Flowable)new ClauseClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.ClauseClosure1, (Flowable)new ClauseClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.ClauseClosure2, (Flowable)new ClauseClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.ClauseClosure3, (Flowable)new ClauseClosure(3, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.BindingClosure0, (Flowable)new BindingClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceControlModuleNames.BindingClosure1, (Flowable)new BindingClosure(1, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
