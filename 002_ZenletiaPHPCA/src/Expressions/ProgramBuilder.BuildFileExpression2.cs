/*
 * Builds a program value by putting a fixed table of 50 entries in front of the result of
 * BuildSexpProgram. Every entry is made the same way: it applies the function bound to
 * ListStarSymbol in env to a three-element list holding a SerializableRecord member, the value
 * returned by one type-symbol function (Boolean, Integer, String, Object, Array or Void) called
 * with no arguments, and a vector of zero to eight such type values. All lookups go through env
 * and all calls share globals, so both must already hold these symbols. The entries are built
 * first, then prepended in array order to the program.
 */
namespace Zenletia.PHPCA.Expressions {
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    
    
    public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase {
        
        /// <summary>
        /// Gets its result in two stages: it evaluates the whole entry table, then conses each
        /// entry onto the value from BuildSexpProgram. Nothing is cached between calls. Every call
        /// repeats about 250 symbol lookups and applies and builds new entry values. Nothing here
        /// catches errors. If a lookup or an apply throws, the method stops before it reaches any
        /// later entry or the BuildSexpProgram call.
        /// </summary>
        public Flowable BuildFileExpression2(Environment env, Globals globals) {
            // C# evaluates array initializer elements left to right, so the entries are built in
            // the order written, m17766 first and z117815 last. Each element has the same nesting.
            // The innermost crossCons chain, ending in Compound.nil, lists the type values for the
            // vector. That vector, the single type value before it and the record form the
            // three-element list passed to the list-star function. For example, the m17776 element
            // passes (m17776, Object(), Vector(String(), Integer())). The z117769 element passes
            // (z117769, Integer(), Vector()). In that case Vector is applied to Compound.nil,
            // giving an empty vector. Every apply passes null as its second argument and globals
            // as its third.
            var entries = new[] {
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17766.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117767.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17768.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117769.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17770.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117771.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17772.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117773.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17774.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117775.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        Compound.nil, null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17776.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117777.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17778.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117779.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)))))))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17780.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)))))))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117781.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)))))))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17782.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117783.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17784.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117785.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17786.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117787.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17788.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117789.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17790.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117791.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17792.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117793.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17794.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117795.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17796.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117797.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17798.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117799.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17800.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117801.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17802.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117803.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17804.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117805.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17806.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117807.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)))))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17808.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117809.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17810.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117811.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil))))), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17812.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117813.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil)), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.m17814.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals),
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.z117815.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        Compound.nil), null, globals).crossCons(Compound.nil))), null, globals)
            };
            // This value becomes the tail of the returned list. It is computed only after all 50
            // entries exist, so any work BuildSexpProgram does in env or globals happens after the
            // table lookups. Moving this call above the initializer would change that order.
            Flowable result = BuildSexpProgram(env, globals);
            // Walks the array backward because each crossCons puts its receiver in front of the
            // value built so far. Prepending the last entry first and the first entry last leaves
            // the list in array order: entries[0], entries[1], …, entries[49], then the elements
            // of the BuildSexpProgram value. With a forward loop, the entries would come out
            // reversed ahead of the program.
            for (int i = entries.Length - 1; i >= 0; i--) {
                // Each pass adds exactly one entry to the front. For example, with three entries
                // A, B and C and program P, the passes build C·P, then B·C·P, then A·B·C·P. Here
                // the loop always runs 50 times, because the table has a fixed size.
                result = entries[i].crossCons(result);
            }
            // The returned Flowable starts with the 50 entries in their written order, followed by
            // whatever BuildSexpProgram returned. Callers that index into this list by position
            // depend on the entry count and order staying as written.
            return result;
        }
    }
}
