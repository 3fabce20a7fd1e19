/*
 * Builds one long list from entries assembled out of bindings in the evaluation environment, and
 * leaves the rest of the list to z118471. Each entry comes from applying the ListStarSymbol
 * binding to three arguments: a SerializableRecord value cast to Sexp, one descriptor, and a
 * vector that the VectorSymbol binding builds from zero or more descriptors. Most descriptors come
 * from applying a builtin binding such as IntegerSymbol to an empty argument list. The resource
 * and DummyObjectClass bindings are used exactly as looked up. Entries are built in order, z118471
 * is called last, and the entries are then linked in front of its result.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;

#pragma warning disable 109

namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : FileBase
	{
		/// <summary>
		/// Returns entry01 through entry50 followed by whatever z118471 yields for the same env and
		/// globals. env supplies every binding by symbol, and globals is forwarded unchanged to
		/// each apply call, so both must be the ones the caller evaluates under. Each binding is
		/// looked up again at every use rather than once at the top, so a call sees whatever env
		/// holds at that moment. Nothing is kept between calls, so every call builds the whole list
		/// afresh.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
		m18420(Zenletia.Kablok.Runtime.evaluator.environments.Environment env
			, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Compound.nil cast to Compound is the empty argument list for every zero-argument
			// apply call below; for example, IntegerSymbol applied to it yields the descriptor
			// placed in the second position of entry01.
			Compound noArguments = (Compound)Compound.nil;
			// The same nil value, typed as Flowable, ends each crossCons chain. A chain
			// x.crossCons(y.crossCons(emptyList)) is a two-item list of x then y, and every
			// vector's contents and every three-argument list handed to ListStarSymbol end this
			// way.
			Flowable emptyList = (Flowable)Compound.nil;
			// Passed as the stream argument of every apply call. No call here supplies a stream,
			// so each binding is invoked with null in that position.
			Flowable noStream = null;

			// Traced: ListStarSymbol receives z118421, the IntegerSymbol descriptor, and a vector
			// of two descriptors, ObjectSymbol then IntegerSymbol. The ListStarSymbol lookup
			// happens first, but its apply runs last, because the nested apply calls in its
			// argument list must finish before the outer call can run. entry02 and entry03 repeat
			// this exact shape.
			var entry01 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118421).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Same shape as entry01: IntegerSymbol second, and a vector of ObjectSymbol then
			// IntegerSymbol. Only the leading SerializableRecord value differs, so the two entries
			// are told apart by that value alone.
			var entry02 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18422).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Third entry with IntegerSymbol second and a two-item vector. Entries share nothing
			// but the nil values and the environment, so editing this vector changes only this
			// entry.
			var entry03 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118423).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The vector holds a single ObjectSymbol descriptor: one crossCons onto emptyList
			// gives VectorSymbol a one-item argument list. The second element is still the
			// IntegerSymbol descriptor.
			var entry04 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18424).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Same one-item ObjectSymbol vector as entry04, with z118425 leading and IntegerSymbol
			// second.
			var entry05 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118425).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Differs from its neighbours in the second position, which holds the ObjectSymbol
			// descriptor instead of IntegerSymbol. The vector is again the single ObjectSymbol
			// descriptor.
			var entry06 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18426).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// From here through entry11, every entry puts the IntegerSymbol descriptor second and
			// a one-item ObjectSymbol vector third, and they vary only in their leading value.
			var entry07 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118427).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry08 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18428).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry09 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118429).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry10 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18430).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry11 closes the run of IntegerSymbol entries with single-item vectors; entry12
			// below is the first with three vector items.
			var entry11 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118431).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Three vector items, ObjectSymbol, IntegerSymbol, IntegerSymbol, from three nested
			// crossCons calls ending in emptyList. The three closing parentheses after emptyList
			// close those calls, so adding an item means adding one crossCons and one parenthesis
			// at that spot.
			var entry12 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18432).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The vector holds two ObjectSymbol descriptors, each from its own apply call, with
			// IntegerSymbol second.
			var entry13 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118433).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry14 to entry16 return to the IntegerSymbol second element and the one-item
			// ObjectSymbol vector first used by entry04.
			var entry14 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18434).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry15 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118435).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry16 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18436).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Unlike every other entry, VectorSymbol is applied directly to noArguments, so this
			// vector has zero items. The second element comes from the VoidSymbol binding, so the
			// chain is the leading value, the VoidSymbol descriptor, then the empty vector, ended
			// by emptyList.
			var entry17 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118437).crossCons(
				env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(noArguments, noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Starts a run whose vector items come from StringSymbol. Here BooleanSymbol is second
			// and the vector holds one StringSymbol descriptor; entry19 has the same shape.
			var entry18 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18438).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry19 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118439).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// StringSymbol fills both the second position and the single vector item.
			var entry20 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18440).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Two StringSymbol items in the vector with StringSymbol second. entry22 and entry23
			// extend this to three items.
			var entry21 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118441).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Three StringSymbol vector items, each from its own apply call, so three closing
			// parentheses follow emptyList. entry23 below has the same shape.
			var entry22 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18442).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry23 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118443).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Back to two StringSymbol vector items with StringSymbol second.
			var entry24 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18444).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The vector mixes bindings: StringSymbol, StringSymbol, IntegerSymbol, with
			// ObjectSymbol second. Items keep the order written, so swapping two of them produces
			// a different entry.
			var entry25 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118445).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The only entry that uses the ArraySymbol binding, which sits in the second position.
			// Its vector is the same StringSymbol, StringSymbol, IntegerSymbol sequence as
			// entry25.
			var entry26 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18446).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// BooleanSymbol second with three StringSymbol vector items; entry28 below has two.
			var entry27 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118447).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry28 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18448).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry29 and entry30 pair StringSymbol second with two and then three StringSymbol
			// vector items.
			var entry29 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118449).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry30 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18450).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// BooleanSymbol second and a single StringSymbol item, the same shape as entry18.
			var entry31 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118451).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The first vector item is the TypeOciparseResource binding itself. It goes straight
			// into crossCons without being applied, so the value stored in env enters the vector
			// as it is. The other three items, StringSymbol, ObjectSymbol and IntegerSymbol, are
			// applied descriptors, making four items in all.
			var entry32 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18452).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Both positions hold bindings that are not applied. TypeOcibindbynameResource is
			// second, and the vector starts with TypeOciparseResource, followed by StringSymbol,
			// ObjectSymbol, IntegerSymbol and IntegerSymbol. That is five items, closed by five
			// parentheses after emptyList.
			var entry33 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118453).crossCons(
				env.lookupVariable(BuiltinSymbols.TypeOcibindbynameResource).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry34 to entry38 all have a one-item ObjectSymbol vector. Their second elements
			// run BooleanSymbol, IntegerSymbol, BooleanSymbol, BooleanSymbol, StringSymbol.
			var entry34 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18454).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry35 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118455).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry36 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18456).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry37 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118457).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry38 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18458).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// A four-item vector, ObjectSymbol, StringSymbol, IntegerSymbol, IntegerSymbol, with
			// BooleanSymbol second. Every item here is an applied descriptor.
			var entry39 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118459).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The vector order is IntegerSymbol, IntegerSymbol, StringSymbol, with BooleanSymbol
			// second.
			var entry40 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18460).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList))),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// BooleanSymbol second and a single ObjectSymbol vector item.
			var entry41 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118461).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The TypeOcilogonResource binding leads the vector as looked up, followed by an
			// applied IntegerSymbol descriptor. StringSymbol is second.
			var entry42 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18462).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOcilogonResource).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry43 and entry44 each have a vector holding only the TypeOcilogonResource
			// binding, used without apply, with BooleanSymbol second.
			var entry43 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118463).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOcilogonResource).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry44 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18464).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOcilogonResource).crossCons(
					emptyList),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// From here to entry50, each vector starts with the TypeOciparseResource binding, used
			// as looked up. entry45 pairs it with an IntegerSymbol item and puts StringSymbol
			// second.
			var entry45 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118465).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// The second vector item is the DummyObjectClass binding, also used without apply, so
			// neither item in this vector passes through an apply call.
			var entry46 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18466).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.DummyObjectClass).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry47 and entry48 share IntegerSymbol second and a vector of TypeOciparseResource
			// then IntegerSymbol.
			var entry47 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118467).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry48 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18468).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// entry49 and entry50 repeat that vector with ObjectSymbol second.
			var entry49 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.z118469).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			var entry50 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)SerializableRecord.m18470).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArguments, noStream, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.TypeOciparseResource).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArguments, noStream, globals).crossCons(
					emptyList)),
					noStream, globals).crossCons(
				emptyList))),
				noStream, globals);

			// Called only after all fifty entries are built, so any effects of the apply calls
			// above happen before those inside z118471. Its result is passed, as returned, as the
			// argument of entry50.crossCons.
			var remainingEntries = z118471(env, globals);

			// The nesting resolves from the inside out: entry50 is linked onto remainingEntries
			// first, then entry49 onto that, and so on. entry01 therefore ends up at the head, and
			// the list order matches the numbering. The five groups of ten closing parentheses
			// match the fifty crossCons calls, so inserting an entry needs both a new crossCons
			// line and one more parenthesis.
			return entry01.crossCons(
				entry02.crossCons(
				entry03.crossCons(
				entry04.crossCons(
				entry05.crossCons(
				entry06.crossCons(
				entry07.crossCons(
				entry08.crossCons(
				entry09.crossCons(
				entry10.crossCons(
				entry11.crossCons(
				entry12.crossCons(
				entry13.crossCons(
				entry14.crossCons(
				entry15.crossCons(
				entry16.crossCons(
				entry17.crossCons(
				entry18.crossCons(
				entry19.crossCons(
				entry20.crossCons(
				entry21.crossCons(
				entry22.crossCons(
				entry23.crossCons(
				entry24.crossCons(
				entry25.crossCons(
				entry26.crossCons(
				entry27.crossCons(
				entry28.crossCons(
				entry29.crossCons(
				entry30.crossCons(
				entry31.crossCons(
				entry32.crossCons(
				entry33.crossCons(
				entry34.crossCons(
				entry35.crossCons(
				entry36.crossCons(
				entry37.crossCons(
				entry38.crossCons(
				entry39.crossCons(
				entry40.crossCons(
				entry41.crossCons(
				entry42.crossCons(
				entry43.crossCons(
				entry44.crossCons(
				entry45.crossCons(
				entry46.crossCons(
				entry47.crossCons(
				entry48.crossCons(
				entry49.crossCons(
				entry50.crossCons(
				remainingEntries))))))))))
				))))))))))
				))))))))))
				))))))))))
				))))))))));
		}
	}
}
