/*
 * Builds and returns one chained runtime value by looking up built-in procedures in the given
 * environment and applying them. There are fifty entries, each tied to one SerializableRecord
 * field in a fixed order. For each entry, the Integer built-in is applied to an empty argument
 * list. An argument chain is then formed from the record, that result and Compound.nil, and the
 * List built-in is applied to it. The fifty List results are linked one onto the next with
 * crossCons, and Evaluate2's result becomes the innermost tail. The same env and globals are
 * passed unchanged to every lookup, application and the Evaluate2 call.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Expressions {
	public partial class ProgramBuilder : FileBase {
		/// <summary>
		/// Expects env to bind both ListSymbol and IntegerSymbol, since every entry looks each of
		/// them up again: one hundred lookups in all, plus the Evaluate2 call. Each record is cast
		/// to Sexp before crossCons is called on it. If a cast fails, it throws at that entry,
		/// after all earlier entries have already been applied and before any later entry or
		/// Evaluate2 runs. The second argument to every apply call is null throughout.
		/// </summary>
		public Flowable Evaluate(Environment env, Globals globals) {
			// C# evaluates a receiver before its arguments, so the entries run top to bottom.
			// Within a row, the List lookup comes first, then the record cast, then the Integer
			// lookup and application, then the List application. That row finishes before the next
			// row starts, and Evaluate2 runs last of all. The crossCons calls that join rows
			// complete innermost first: the last row is joined to Evaluate2's value before the
			// first row is joined to the rest. As a traced example, with two rows r1 and r2 and
			// tail T, the result is List(r1, Integer()) crossCons (List(r2, Integer()) crossCons
			// T). Adding or removing a row needs its trailing crossCons parenthesis added or
			// removed at the end to match.
			return env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119831).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19832).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119833).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19834).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119835).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19836).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119837).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19838).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119839).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19840).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119841).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19842).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119843).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19844).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119845).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19846).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119847).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19848).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119849).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19850).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119851).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19852).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119853).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19854).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119855).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19856).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119857).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19858).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119859).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19860).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119861).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19862).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119863).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19864).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119865).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19866).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119867).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19868).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119869).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19870).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119871).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19872).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119873).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19874).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119875).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19876).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119877).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19878).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.z119879).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)SerializableRecord.m19880).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
				Evaluate2(env, globals)))))))))))))))))))))))))))))))))))))))))))))))))));
		}
	}
}
