using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft2_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class Translation2ModuleNames
    {
        public static SymbolAtom QueryClosure0 = SymbolTable.getSymbol("Translation2Module.QueryClosure#0"); // placeholder
        public static SymbolAtom QueryClosure1 = SymbolTable.getSymbol("Translation2Module.QueryClosure#1"); // placeholder
    }

    /// <summary>
    /// Initializer of the second translation-rules module: defines the closure labels that nothing else creates, in label
    /// order class by class.
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class Translation2Module : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(Translation2ModuleNames.QueryClosure0, (Flowable)new QueryClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(Translation2ModuleNames.QueryClosure1, (Flowable)new QueryClosure(1, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
