using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA
{
    /// <summary>
    /// The control classes GlobalVars instantiates with no arguments (>>statistics, >>profiler):
    /// applying one to () gives a fresh object of the class. No message is sent to these objects,
    /// and the modules that defined their methods left no code for them, so they hold none.
    /// </summary>
    [Serializable]
    public class ModuleControlClass : TypeConstructor
    {
        public ModuleControlClass(SymbolAtom functor, Environment e, Globals g) : base(functor)
        {
            env = e;
            globals = g;
            type = functor;
        }

        public override void execbody(Environment env, Globals globals)
        {
        }

        /// <summary>
        /// Only the empty argument list matches.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            if (exp == Compound.nil) return PairFrame.nil;
            return KStream.theEmptyStream;
        }
    }
}
