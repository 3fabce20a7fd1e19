/*
 * Prepares an environment for type checking by running a fixed series of setup streams to
 * completion. initialize calls ApplySymbolLookup first, then BuildResultStream, then registers a
 * type constructor and a rule under two known symbols. Each helper returns its last stream
 * unforced, and the caller forces it.
 */
namespace PHPTyper.PairTypes {
    using System;
    using System.Resources;
    using System.Numerics;
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.StringUtils;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.streams.Delay;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atomic;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    
    
    [Serializable()]
    public class ProgramLoader : FileBase {
        
        /// <summary>
        /// The four steps run in this order, and each stream is fully forced before the next one
        /// starts. The method always returns 1.
        /// </summary>
        public int initialize(Environment env, Globals globals) {
            ApplySymbolLookup(env, globals).forceAllSolutions();
            BuildResultStream(env, globals).forceAllSolutions();
            TypeDefinition.DefineTypeConstructor(KnownSymbols.TypeMarkerSymbol, env, globals).forceAllSolutions();
            RuleRunner.Define(KnownSymbols.IsTypeSymbol, env, globals).forceAllSolutions();
            return 1;
        }
        
        /// <summary>
        /// TypeLiteralRule and DispatchTypeMatcher are forced here. ConsTypeMatcher is only built
        /// here and is forced by initialize.
        /// </summary>
        public Flowable BuildResultStream(Environment env, Globals globals) {
            Compound.nil.forceAllSolutions();
            new TypeLiteralRule(env, globals).forceAllSolutions();
            new DispatchTypeMatcher(env, globals).forceAllSolutions();
            return new ConsTypeMatcher(env, globals);
        }
        
        /// <summary>
        /// Needs env to already bind SegmentSymbol, because the final line looks it up by name.
        /// </summary>
        public Flowable ApplySymbolLookup(Environment env, Globals globals) {
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            // Applies the value bound to SegmentSymbol to the empty list, with null as the second
            // argument. The resulting stream is returned without being forced.
            return env.lookupVariable(KnownSymbols.SegmentSymbol).apply(Compound.nil, null, globals);
        }
    }
}
