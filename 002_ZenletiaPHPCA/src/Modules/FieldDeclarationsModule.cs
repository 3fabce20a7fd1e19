using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class FieldDeclarationsModuleNames
    {
        public static SymbolAtom FieldDeclarationsClosure0 = SymbolTable.getSymbol("FieldDeclarationsModule.FieldDeclarationsClosure#0"); // placeholder
        public static SymbolAtom FieldDeclarationsClosure1 = SymbolTable.getSymbol("FieldDeclarationsModule.FieldDeclarationsClosure#1"); // placeholder
        public static SymbolAtom FieldDeclarationsClosure2 = SymbolTable.getSymbol("FieldDeclarationsModule.FieldDeclarationsClosure#2"); // placeholder
        public static SymbolAtom DeclarationsClosure0 = SymbolTable.getSymbol("FieldDeclarationsModule.DeclarationsClosure#0"); // placeholder
    }

    /// <summary>
    /// Initializer of the field-declarations module: defines the closure labels that nothing else creates, in label
    /// order class by class, installs its type constructors (each under the functor its constructor passes to base).
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class FieldDeclarationsModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)DefArgsDeclType.Define(SymbolTable4.z14359, env, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(FieldDeclarationsModuleNames.FieldDeclarationsClosure0, (Flowable)new FieldDeclarationsClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FieldDeclarationsModuleNames.FieldDeclarationsClosure1, (Flowable)new FieldDeclarationsClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FieldDeclarationsModuleNames.FieldDeclarationsClosure2, (Flowable)new FieldDeclarationsClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FieldDeclarationsModuleNames.DeclarationsClosure0, (Flowable)new DeclarationsClosure(0, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
