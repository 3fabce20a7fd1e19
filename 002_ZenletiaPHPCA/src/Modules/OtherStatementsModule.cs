using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class OtherStatementsModuleNames
    {
        public static SymbolAtom DebugCodeClosure0 = SymbolTable.getSymbol("OtherStatementsModule.DebugCodeClosure#0"); // placeholder
        public static SymbolAtom DebugCodeClosure1 = SymbolTable.getSymbol("OtherStatementsModule.DebugCodeClosure#1"); // placeholder
        public static SymbolAtom DebugCodeClosure2 = SymbolTable.getSymbol("OtherStatementsModule.DebugCodeClosure#2"); // placeholder
        public static SymbolAtom DebugCodeClosure3 = SymbolTable.getSymbol("OtherStatementsModule.DebugCodeClosure#3"); // placeholder
    }

    /// <summary>
    /// Initializer of the other-statements module: defines the closure labels that nothing else creates, in label
    /// order class by class, installs its type constructors (each under the functor its constructor passes to base).
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class OtherStatementsModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)QueryForm.Register(KeywordSymbols.z19419, env, globals)).forceAllSolutions();
            ((Sexp)SyntaxDefinition.Install(KeywordSymbols.DefinitionSymbol, env, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(KeywordSymbols.m9412, (Flowable)new SegmentPatternConstructor(env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(OtherStatementsModuleNames.DebugCodeClosure0, (Flowable)new DebugCodeClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(OtherStatementsModuleNames.DebugCodeClosure1, (Flowable)new DebugCodeClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(OtherStatementsModuleNames.DebugCodeClosure2, (Flowable)new DebugCodeClosure(2, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(OtherStatementsModuleNames.DebugCodeClosure3, (Flowable)new DebugCodeClosure(3, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
