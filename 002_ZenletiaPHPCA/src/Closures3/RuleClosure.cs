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
    /// Closures that start the profiling timers and outputs, and that end or abort a run with the current time.
    /// </summary>
    [Serializable]
    public class RuleClosure : ClosureAtom {
        /// <summary>
        /// Creates an internal closure for Scheme.
        /// </summary>
        /// <param name="cid">Closure identifier.</param>
        /// <param name="env">Stack of environments.</param>
        /// <param name="globals">Global runtime information.</param>
        public RuleClosure(int cid, Environment env, Globals globals)
            : base(env) {
            this.closureid = cid;
        }

        private int closureid = 0;

        /// <summary>
        /// Exits with the current time.
        /// </summary>
        /// <param name="globals">Global runtime information.</param>
        /// <param name="env">Stack of environments.</param>
        /// <returns>Flowable expression.</returns>
        public Flowable ApplyFirstGoal(Environment env, Globals globals) {
            // Gets the current time from the Now procedure and passes it as the only argument to
            // Exit.
            return env.lookupVariable(SymbolTable3.Exit).apply(env.lookupVariable(SymbolTable3.Now).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Reports an error with the current time.
        /// </summary>
        /// <param name="globals">Global runtime information.</param>
        /// <param name="env">Stack of environments.</param>
        /// <returns>Flowable expression.</returns>
        public Flowable ApplySecondGoal(Environment env, Globals globals) {
            // Works like the exit goal but passes the current time to Error, so an aborted run is
            // stamped the same way as a normal one.
            return env.lookupVariable(SymbolTable3.Error).apply(env.lookupVariable(SymbolTable3.Now).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Binds the message when exactly one argument is given.
        /// </summary>
        /// <param name="exp">Evaluation arguments.</param>
        /// <param name="env">Stack of environments.</param>
        /// <param name="globals">Global runtime information.</param>
        /// <returns>Flowable expression.</returns>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
            Frame t = PairFrame.nil;
            // Matches only a list of exactly one element. Both nil and lists of two or more
            // elements fall through to the empty stream, which apply treats as a failed match.
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                // The single argument is bound as Message so that ConsWithArgumentList can look it
                // up in the adjoined environment.
                t = t.addBinding(new Binding(SymbolTable3.Message, exp.car));
                return t;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Reports an error with the message and the current time.
        /// </summary>
        /// <param name="globals">Global runtime information.</param>
        /// <param name="env">Stack of environments.</param>
        /// <returns>Flowable expression.</returns>
        public Flowable ConsWithArgumentList(Environment env, Globals globals) {
            // Builds the argument list (message, current time) in that order. Swapping the conses
            // would change the order the error procedure receives.
            return env.lookupVariable(SymbolTable3.ErrorWithMessage).apply(env.lookupVariable(SymbolTable3.Message).crossCons(env.lookupVariable(SymbolTable3.Now).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Starts both timers and opens the summary and analysis outputs.
        /// </summary>
        /// <param name="globals">Global runtime information.</param>
        /// <param name="env">Stack of environments.</param>
        /// <returns>Flowable expression.</returns>
        public Flowable InitializeVariables(Environment env, Globals globals) {
            // TimeInit and TimeRuntime are set from two separate clock calls, so they can differ
            // slightly. Each call is forced so the variable is assigned before the next step runs.
            env.setVariable(SymbolTable3.TimeInit, env.lookupVariable(SymbolTable3.RuntimeClock).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.setVariable(SymbolTable3.TimeRuntime, env.lookupVariable(SymbolTable3.RuntimeClock).apply(Compound.nil, null, globals)).forceAllSolutions();
            // Both outputs are opened with no arguments. The summary file is opened before the
            // analysis file.
            env.setVariable(SymbolTable3.SummaryFile, env.lookupVariable(SymbolTable3.OpenOutputFile).apply(Compound.nil, null, globals)).forceAllSolutions();
            // Only the last assignment is returned unforced, so its evaluation is left to the
            // caller.
            return env.setVariable(SymbolTable3.AnalysisFile, env.lookupVariable(SymbolTable3.OpenOutputFile).apply(Compound.nil, null, globals));
        }

        /// <summary>
        /// Creates explicit constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected RuleClosure(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Ids 0, 2 and 3 take no arguments; id 1 takes exactly one. An id outside 0 to 3
            // leaves tframe null, and apply returns null.
            case 3:
                if (args == Compound.nil) {
                    tframe = PairFrame.nil;
                    temp = ApplyFirstGoal(env.adjoin(tframe.getHead()), globals);
                }
                else tframe = KStream.theEmptyStream;
                break;
            case 2:
                if (args == Compound.nil) {
                    tframe = PairFrame.nil;
                    temp = ApplySecondGoal(env.adjoin(tframe.getHead()), globals);
                }
                else tframe = KStream.theEmptyStream;
                break;
            case 1:
                tframe = BindSingleArgument(args, env, globals);
                // The message closure runs only when the single-argument binding succeeded. Its
                // frame head is adjoined so that Message is visible to it.
                if (tframe != KStream.theEmptyStream) temp = ConsWithArgumentList(env.adjoin(tframe.getHead()), globals);
                break;
            case 0:
                if (args == Compound.nil) {
                    tframe = PairFrame.nil;
                    temp = InitializeVariables(env.adjoin(tframe.getHead()), globals);
                }
                else tframe = KStream.theEmptyStream;
                break;
            }
            //Check if we need to return the last item in a list.
            if (tframe == KStream.theEmptyStream) {
                // On a failed match, a Fail expression yields the empty stream and any other
                // symbol is returned unchanged. Anything else throws.
                if (exp == SymbolTable3.Fail) temp = KStream.theEmptyStream;
                else if (exp is SymbolAtom) temp = exp;
                else throw new OutOfTheLanguageException(exp);
            }
            return temp;
        }
    }
}
