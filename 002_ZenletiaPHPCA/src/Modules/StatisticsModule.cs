using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Statistics
{
    public class StatisticsSymbols
    {
        public static SymbolAtom StatisticsClass = SymbolTable.getSymbol(">>statistics");
    }

    /// <summary>
    /// Initializer of the statistics module. No code of the module is left; what other modules need
    /// from it is the >>statistics class that GlobalVars applies to () for *statistics-control*.
    /// </summary>
    [System.Serializable()]
    public class StatisticsModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(StatisticsSymbols.StatisticsClass, (Flowable)new ModuleControlClass(StatisticsSymbols.StatisticsClass, env, globals))).forceAllSolutions();
            return 1;
        }
    }
}
