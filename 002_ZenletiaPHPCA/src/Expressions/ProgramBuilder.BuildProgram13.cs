/*
 * Builds a Flowable chain of fifty descriptor values and ends it with the form returned by
 * BuildForm. Each descriptor comes from applying the value bound to ListStarSymbol to three
 * arguments: a SerializableRecord symbol, one type value, and a vector of further type values.
 * Each type value is made by calling a type builtin with no arguments. Every builtin is looked up
 * in the given environment at call time, and every apply gets the same nil argument list, a null
 * stream and the shared globals. The descriptors are consed in front of the BuildForm result in
 * index order, so signature1 comes first.
 */
namespace Zenletia.PHPCA.Expressions
{
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

	public partial class ProgramBuilder : FileBase 
	{
		/// <summary>
		/// Every value fetched through env.lookupVariable is applied at once without any check. The
		/// environment must therefore bind ListStar, String, Vector, Integer, Array, Boolean, Long,
		/// Object and Void before this runs. The method reads no fields of its own. It rebuilds all
		/// fifty descriptors on each call, so two calls give two separate chains.
		/// </summary>
		public Flowable BuildProgram13(Environment env, Globals globals)
		{
			// The empty compound used as the argument list for every no-argument apply. Each type
			// builtin receives it, and so does Vector wherever its vector has no elements.
			Compound nil = ( Compound ) Compound.nil;
			// Also taken from Compound.nil, but typed as Flowable. It closes every crossCons
			// chain, so each argument list and each vector content list is a proper list. Dropping
			// it from a chain leaves the last crossCons without a tail to attach to.
			Flowable endOfList = ( Flowable ) Compound.nil;
			// No apply in this method reads from or writes to a stream. Null is passed in the
			// stream position of every call.
			Flowable noStream = null;

			// In C#, the receiver is evaluated before its arguments. So ListStar is looked up
			// first, then the symbol is cast, then String is applied, then Integer, then Vector.
			// ListStar is applied last. The argument list traced here is (Symbol18880, String(),
			// Vector(Integer())): three elements ending in endOfList.
			var signature1 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18880).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// The vector gets five elements: four String values, then one Integer value. Five
			// crossCons calls need five closing parentheses before Vector's noStream. That count
			// must change whenever an element is added or removed.
			var signature2 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118881).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList))))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Same as signature2 with one more String, giving six vector elements and six closing
			// parentheses. Only this entry and signature35 have six.
			var signature3 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18882).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)))))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// One Integer before the vector and one Integer inside it. Signatures 10, 11 and 40
			// have the same types and differ only in their head symbol.
			var signature4 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118883).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Integer before the vector; Integer then String inside it. Signatures 8, 9, 16 and 17
			// repeat this shape under other head symbols.
			var signature5 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18884).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// The only entry whose first type is Array and whose vector is not empty. Its vector
			// holds Integer then String.
			var signature6 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118885).crossCons(
					env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// The vector holds three values in this order: Integer, String, String.
			var signature7 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18886).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature8 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118887).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature9 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18888).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature10 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118889).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Identical in types to signature10. Only the head symbol tells the two apart in the
			// resulting chain.
			var signature11 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18890).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Four String values inside the vector and Integer before it. Each of the four needs
			// its own lookup and apply, so the String builtin runs five times for this entry.
			var signature12 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118891).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Integer before the vector; Integer then Boolean inside it. Signature18 repeats this
			// shape.
			var signature13 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18892).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// The only entry that uses LongSymbol. It sits second in the vector, after Integer.
			var signature14 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118893).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.LongSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Both vector elements are Integer values built by separate applies. They are two
			// results of calling the builtin twice, not one value reused.
			var signature15 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18894).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature16 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118895).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature17 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18896).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature18 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118897).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Object both before and inside the vector.
			var signature19 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18898).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Here Vector is applied straight to nil instead of to a crossCons chain, so the
			// vector is built from zero arguments. The same empty-vector pattern appears at
			// signatures 24, 25, 32, 38, 44, 46, 47, 48 and 49.
			var signature20 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118899).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature21 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18900).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Object before the vector; two String values inside it.
			var signature22 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118901).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Void is used only before the vector, never inside it. Signature28 repeats this
			// shape: Void with a single String.
			var signature23 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18902).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Void with an empty vector. Signatures 48 and 49 are the same apart from their head
			// symbols.
			var signature24 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118903).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Array with an empty vector. Signature32 is identical in types.
			var signature25 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18904).crossCons(
					env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Integer before the vector; String, Integer, Integer inside it.
			var signature26 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118905).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature27 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18906).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature28 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118907).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// String before the vector; two String values inside it.
			var signature29 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18908).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Boolean before the vector; String, Object, Object inside it, in that order.
			var signature30 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118909).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
							endOfList))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Void before a four-element vector: Integer, String, String, Boolean.
			var signature31 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18910).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature32 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118911).crossCons(
					env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature33 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18912).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature34 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118913).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Six String values in the vector, with four String applies chained after the first
			// two. Nesting depth here sets the six closing parentheses on the endOfList line.
			var signature35 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18914).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)))))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Same types as signatures 21, 33, 34, 37 and 39: String before a one-String vector.
			// Only the head symbols differ.
			var signature36 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118915).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature37 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18916).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature38 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118917).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature39 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18918).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature40 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118919).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Boolean before the vector; two Object values inside it.
			var signature41 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18920).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Boolean with one String. Signatures 43 and 45 share this shape.
			var signature42 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118921).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature43 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18922).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature44 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118923).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature45 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18924).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							endOfList),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Boolean with an empty vector. Signature47 is the same apart from its symbol.
			var signature46 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118925).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature47 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18926).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature48 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118927).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			var signature49 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol18928).crossCons(
					env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(nil, noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// The last entry: Integer before a four-element vector of Integer, String, Integer,
			// Integer.
			var signature50 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				(( Sexp ) SerializableRecord.Symbol118929).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
						env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, noStream, globals).crossCons(
							endOfList)))),
							noStream, globals).crossCons(endOfList))),
				noStream, globals);

			// Array index i holds signature(i+1), and this order becomes the order of the returned
			// chain. A descriptor built above but left out of this initializer is computed and
			// then dropped. Reordering entries here reorders the output.
			var signatures = new[]
			{
				signature1, signature2, signature3, signature4, signature5,
				signature6, signature7, signature8, signature9, signature10,
				signature11, signature12, signature13, signature14, signature15,
				signature16, signature17, signature18, signature19, signature20,
				signature21, signature22, signature23, signature24, signature25,
				signature26, signature27, signature28, signature29, signature30,
				signature31, signature32, signature33, signature34, signature35,
				signature36, signature37, signature38, signature39, signature40,
				signature41, signature42, signature43, signature44, signature45,
				signature46, signature47, signature48, signature49, signature50
			};

			// BuildForm runs only after all fifty descriptors are built, so any effects of its
			// lookups and applies follow theirs. Its result becomes the tail of the whole chain,
			// not an element in it.
			Flowable result = BuildForm(env, globals);
			// Walking from the last index down keeps the original order, because each crossCons
			// puts its element in front. With three entries a, b, c and tail f: i=2 gives (c . f),
			// i=1 gives (b c . f), and i=0 gives (a b c . f).
			for (int i = signatures.Length - 1; i >= 0; i--)
			{
				// Each pass wraps the current chain in one new cell headed by signatures[i]. After
				// fifty passes, fifty cells stand before the BuildForm result.
				result = signatures[i].crossCons(result);
			}
			// The first element of the returned chain is signature1. Following fifty tails from
			// the start reaches exactly the value BuildForm returned.
			return result;
		}
	}
}
