using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.PreStats
{
    /// <summary>
    /// Initializer of the pre-stats module. Neither its code nor a name only it could define is
    /// left (add-pre-stats and add-post-stats are messages of *statements-control*, whose class the
    /// statement-control module defines), so it defines nothing.
    /// </summary>
    [System.Serializable()]
    public class PreStatsModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            return 1;
        }
    }
}
