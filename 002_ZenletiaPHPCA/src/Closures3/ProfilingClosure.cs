namespace Zenletia.PHPCA.Closures3 {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.kni;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

    /// <summary>
    /// Runs the profiled program and writes the profiling results.
    /// </summary>
    [Serializable]
    public class ProfilingClosure : ClosureAtom {
        /// <summary>
        /// Creates an internal closure for Scheme.
        /// </summary>
        /// <param name="cid">Closure identifier.</param>
        /// <param name="env">Stack of environments.</param>
        /// <param name="globals">Global runtime information.</param>
        public ProfilingClosure(int cid, Environment env, Globals globals)
            : base(env) {
            this.closureid = cid;
        }

        private int closureid = 0;

        /// <summary>
        /// Defines the result of the run and writes the profiling results.
        /// </summary>
        /// <param name="env">Stack of environments.</param>
        /// <param name="globals">Global runtime information.</param>
        /// <returns>Flowable expression.</returns>
        public Flowable Execute(Environment env, Globals globals) {
            // Calls the main program with no arguments, then passes its result as the single
            // argument to the run procedure. Forcing all solutions makes the run finish before the
            // results are formatted and written.
            env.defineVariable(SymbolTable3.Result, env.lookupVariable(SymbolTable3.RunProgram).apply(env.lookupVariable(SymbolTable3.MainProgram).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // Formats the stored result with the results format string and writes it to the
            // results file. The integer the writer returns is wrapped and forced only for its side
            // effect and is never returned.
            new IntegerAtom(Utils.WriteProfilingResults(ImportUtils.unWrapAsString(env.lookupVariable(SymbolTable3.ResultsFile)), ImportUtils.unWrapAsString(env.lookupVariable(SymbolTable3.Format).apply(Compound.nil.crossCons(ResourceStrings.ResultsFormat.crossCons(env.lookupVariable(SymbolTable3.Result).crossCons(Compound.nil))), null, globals)))).forceAllSolutions();
            // Returns the run result looked up again from the environment, not the count of
            // written results.
            return env.lookupVariable(SymbolTable3.Result);
        }

        /// <summary>
        /// Creates explicit constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected ProfilingClosure(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
        }
        
        /// <summary>
        /// Applies arguments as Scheme closures.
        /// </summary>
        /// <param name="args">Method arguments.</param>
        /// <param name="globals">Global runtime information.</param>
        /// <param name="exp">Last expression (automatically created).</param>
        /// <returns>Flowable expression.</returns>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            //Temp variables needed for the pattern matching method applying.
            Flowable temp = null;
            Flowable tframe = null;
            //Find which closure actually works.
            switch(closureid) {
            // Only closure id 0 is handled here. Any other id leaves tframe null, so apply returns
            // null without checking exp.
            case 0:
                // This closure takes no arguments. Any non-empty argument list counts as a failed
                // match.
                if (args == Compound.nil) {
                    tframe = PairFrame.nil;
                    temp = Execute(env.adjoin(tframe.getHead()), globals);
                }
                else tframe = KStream.theEmptyStream;
                break;
            }
            //Check if we need to return the last item in a list.
            if (tframe == KStream.theEmptyStream) {
                // On a failed match, a Fail expression yields the empty stream and any other
                // symbol is passed back unchanged. Anything else is outside the language and
                // throws.
                if (exp == SymbolTable3.Fail) temp = KStream.theEmptyStream;
                else if (exp is SymbolAtom) temp = exp;
                else throw new OutOfTheLanguageException(exp);
            }
            // Null when the closure id matched no case.
            return temp;
        }
    }
}
