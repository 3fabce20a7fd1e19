using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures4
{
    /// <summary>
    /// Initializer of the pre-process rules module: defines the closure labels that nothing else creates, in label
    /// order class by class.
    /// Labels whose own rule body calls its name recursively are defined under that name; the others
    /// under the placeholders above.
    /// </summary>
    [System.Serializable()]
    public class PreProcessRulesModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(Symbols5.m38956, (Flowable)new LogicClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols5.m38956, (Flowable)new LogicClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(Symbols5.m38956, (Flowable)new LogicClosure(2, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
