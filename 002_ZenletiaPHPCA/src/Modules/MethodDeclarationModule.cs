using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq
{
    /// <summary>
    /// Initializer of the method-declaration module: defines the closure labels that nothing else creates, in label
    /// order class by class, installs its type constructors (each under the functor its constructor passes to base).
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class MethodDeclarationModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)PatternCaseForm.Define(SymbolRegistry.DollarMethodDecl, env, globals)).forceAllSolutions();
            return 1;
        }
    }
}
