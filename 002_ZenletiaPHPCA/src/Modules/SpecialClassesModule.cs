using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tqfdjbm_dmbttft_mtq
{
    /// <summary>
    /// Names this module defines that no caller in the project spells out, so their text could not
    /// be derived: placeholders (one per closure label), to be replaced when the real names are known.
    /// </summary>
    public class SpecialClassesModuleNames
    {
        public static SymbolAtom AssignmentClosure0 = SymbolTable.getSymbol("SpecialClassesModule.AssignmentClosure#0"); // placeholder
    }

    /// <summary>
    /// Initializer of the special-classes module: defines the closure labels that nothing else creates, in label
    /// order class by class.
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class SpecialClassesModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(SpecialClassesModuleNames.AssignmentClosure0, (Flowable)new AssignmentClosure(0, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
