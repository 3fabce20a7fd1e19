using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.PreStats
{
    public class PreStatsSymbols
    {
        public static SymbolAtom MapsAddPreStats = SymbolTable.getSymbol("maps-add-pre-stats");
        public static SymbolAtom AddPreStats = SymbolTable.getSymbol("add-pre-stats");
        public static SymbolAtom StatementsControl = SymbolTable.getSymbol("*statements-control*");
    }

    /// <summary>
    /// Initializer of the pre-stats module. Its code is lost; the one name only it can define is
    /// maps-add-pre-stats, which the map parts (004-025) apply to the statements to put before the
    /// current one (warnings, add-support results), or to none: the maps' way to send add-pre-stats
    /// to *statements-control* (GlobalVars, just before this module).
    /// </summary>
    [System.Serializable()]
    public class PreStatsModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(PreStatsSymbols.MapsAddPreStats, new MapsAddPreStats(env))).forceAllSolutions();
            return 1;
        }
    }

    /// <summary>
    /// maps-add-pre-stats: its arguments, as they are, to add-pre-stats of *statements-control*.
    /// </summary>
    [System.Serializable()]
    public class MapsAddPreStats : ClosureAtom
    {
        public MapsAddPreStats(Environment env) : base(env) { }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            return MUtils.the_sexecuting(PreStatsSymbols.AddPreStats, env.lookupVariable(PreStatsSymbols.StatementsControl)).apply(args, null, globals);
        }
    }
}
