/*
 * Builds a chain of fifty entries. Each entry comes from applying the environment's ListStar
 * builtin to a three-element list: a BuiltinName field from SerializableRecord, one leading type
 * value, and a Vector of zero to six more type values. Each type value is made by looking up a
 * builtin symbol such as String, Integer or Double in env and applying it to an empty argument
 * list, with a null flow and the shared globals. Once all fifty entries exist, BuildExpression6 is
 * called with the same env and globals. Its result becomes the tail that the entries are linked
 * onto with crossCons, with declaration1 in front.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase
	{
		/// <summary>
		/// Nothing here is cached: each call repeats every lookup and apply, in source order,
		/// before BuildExpression6 is reached. env must bind every symbol used below, because each
		/// apply is made directly on the value that lookupVariable returns.
		/// </summary>
		public Flowable BuildExpression15(Environment env, Globals globals)
		{
			// This is the argument list for every type builtin that takes nothing. It is also what
			// Vector receives when an entry's vector has no elements, as in entries 13 to 18, 21
			// and 46.
			Compound emptyArgs = (Compound) Compound.nil;
			// The same Compound.nil, typed as Flowable, ends each list built by hand. So
			// x.crossCons(nil) is a one-element list, and a.crossCons(b.crossCons(nil)) is a
			// two-element list in the order a, b.
			Flowable nil = (Flowable) Compound.nil;
			// This null is passed as the flow argument of every apply call in the method; no call
			// here supplies a real flow.
			Flowable noFlow = null;

			// Every entry follows this pattern. The BuiltinName field, cast to Sexp, heads a
			// three-element list. Next comes one type value, then the Vector result, and the list
			// ends in nil. ListStar receives that list as its arguments. Here the leading slot
			// holds Void, which appears only in entries 1, 10 and 12 and never inside a vector.
			// The vector holds String, Boolean and Integer in that order, because each crossCons
			// receiver comes before its argument.
			var declaration1 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName1).crossCons(
				env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the largest vector in the method: six elements, String, String, Integer,
			// String, String, Boolean. Each element needs its own nested crossCons call ending in
			// nil. Adding or removing an element therefore changes the nesting depth and the run
			// of closing parentheses, and any slip moves every later element.
			var declaration2 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName2).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)))))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the only entry that uses Object. It appears twice in the vector, with
			// Boolean in the leading slot.
			var declaration3 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName3).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// String leads, and the vector is String, Integer, String. Entries 5 and 6 are built
			// the same way, so only the BuiltinName field read tells these three apart.
			var declaration4 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName4).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This has the same shape as entry 4. Because each entry is spelled out separately,
			// editing one of entries 4 to 6 leaves the other two unchanged.
			var declaration5 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName5).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third copy of the String; String, Integer, String shape. Its only
			// difference is the BuiltinName field it reads.
			var declaration6 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName6).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Array holds the leading slot, with a vector of two Integer values. The second
			// Integer is the inner crossCons, so the vector has exactly two elements.
			var declaration7 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName7).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is a one-element vector: the Integer value is joined straight onto nil, so
			// Vector receives a list of length one.
			var declaration8 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName8).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Array appears twice here: in the leading slot, and as the second vector element
			// after String.
			var declaration9 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName9).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Void leads, with one Integer in the vector; entry 12 repeats this shape exactly.
			var declaration10 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName10).crossCons(
				env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// String leads, with a vector of one String. Entry 23 is built the same way.
			var declaration11 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName11).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This repeats entry 10's shape, Void with a single Integer. Only the BuiltinName
			// field differs.
			var declaration12 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName12).crossCons(
				env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Vector is applied to emptyArgs instead of a crossCons list, so this vector has no
			// elements. The whole three-element list for ListStar still ends with crossCons(nil)
			// after the Vector result.
			var declaration13 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName13).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This has the same empty-vector form with String leading. Entries 13 through 18 are
			// identical apart from the BuiltinName field.
			var declaration14 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName14).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third of the six consecutive String entries with an empty vector.
			var declaration15 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName15).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the fourth of the String entries with an empty vector, built exactly like
			// entry 13.
			var declaration16 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName16).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the fifth String entry with no vector elements.
			var declaration17 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName17).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the last of the six consecutive empty-vector String entries. Vectors with
			// elements resume at entry 19.
			var declaration18 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName18).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Array leads, and the vector is String, String, Integer, which takes three levels of
			// crossCons before nil.
			var declaration19 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName19).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Array leads, with a vector holding a single String.
			var declaration20 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName20).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Double leads, and Vector gets emptyArgs. Entries 21 and 46 are the only empty-vector
			// entries whose leading slot is not String.
			var declaration21 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName21).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Integer leads, and the vector has two String elements. Entries 25 and 26 share this
			// shape.
			var declaration22 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName22).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// String leads, with one String in the vector, matching entry 11.
			var declaration23 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName23).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Integer leads, with a single String in the vector. Entry 27 repeats this shape.
			var declaration24 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName24).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This has the same Integer; String, String shape as entry 22.
			var declaration25 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName25).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third Integer entry with a two-String vector, alongside entries 22 and
			// 25.
			var declaration26 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName26).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Integer leads with one String again, the same as entry 24.
			var declaration27 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName27).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Boolean leads, and the vector is five String values. The five nested crossCons calls
			// end in nil, so Vector receives a list of length five.
			var declaration28 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName28).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))))),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// A run begins here that lasts through entry 46: every leading slot holds Double. Most
			// of those entries have a vector of exactly one Double; entries 32, 39 and 46 are the
			// exceptions.
			var declaration29 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName29).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This has the same Double; Double shape as entry 29.
			var declaration30 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName30).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third consecutive Double; Double entry.
			var declaration31 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName31).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This entry breaks the run with two vector elements, Double then Integer. Order
			// matters: the Integer is the inner crossCons, so it ends up second in the vector.
			var declaration32 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName32).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// The run returns to Double; Double, which entries 33 through 38 all use.
			var declaration33 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName33).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the second of the six consecutive Double; Double entries.
			var declaration34 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName34).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third Double; Double entry of entries 33 to 38.
			var declaration35 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName35).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the fourth of that run, built the same way as entry 33.
			var declaration36 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName36).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the fifth consecutive Double; Double entry.
			var declaration37 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName37).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the last of the six consecutive Double; Double entries, 33 to 38.
			var declaration38 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName38).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// The vector holds two Double values here; entry 50 has the same shape.
			var declaration39 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName39).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Another run of Double; Double entries starts here and covers entries 40 through 45.
			var declaration40 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName40).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the second entry of the run from 40 to 45.
			var declaration41 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName41).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third Double; Double entry of that run.
			var declaration42 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName42).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the fourth, with the same shape as entry 40.
			var declaration43 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName43).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the fifth consecutive Double; Double entry.
			var declaration44 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName44).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the last of the run from 40 to 45. The run of Double leading slots ends with
			// entry 46.
			var declaration45 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName45).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Double leads, and the vector is empty via emptyArgs, like entry 21.
			var declaration46 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName46).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// Boolean leads, with one Double in the vector. Entries 48 and 49 are built the same
			// way.
			var declaration47 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName47).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the second Boolean; Double entry.
			var declaration48 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName48).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the third and last Boolean; Double entry.
			var declaration49 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName49).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// This is the final entry: Double leads, with two Double elements. It is also the
			// innermost crossCons receiver of the return chain, so it sits directly before
			// BuildExpression6's result.
			var declaration50 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.BuiltinName50).crossCons(
				env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(emptyArgs, noFlow, globals).crossCons(nil)),
					noFlow, globals).crossCons(nil))),
				noFlow, globals);

			// C# evaluates a call's argument before the call runs, so BuildExpression6 executes
			// first, after all fifty entries are built. The crossCons calls then run from
			// declaration50 outward to declaration1, which leads the final chain, following the
			// same receiver-first order as the lists above. If BuildExpression6 throws, the
			// entries built above are dropped. Inserting an entry means adding a crossCons level
			// and one more closing parenthesis.
			return declaration1.crossCons(
				declaration2.crossCons(
				declaration3.crossCons(
				declaration4.crossCons(
				declaration5.crossCons(
				declaration6.crossCons(
				declaration7.crossCons(
				declaration8.crossCons(
				declaration9.crossCons(
				declaration10.crossCons(
				declaration11.crossCons(
				declaration12.crossCons(
				declaration13.crossCons(
				declaration14.crossCons(
				declaration15.crossCons(
				declaration16.crossCons(
				declaration17.crossCons(
				declaration18.crossCons(
				declaration19.crossCons(
				declaration20.crossCons(
				declaration21.crossCons(
				declaration22.crossCons(
				declaration23.crossCons(
				declaration24.crossCons(
				declaration25.crossCons(
				declaration26.crossCons(
				declaration27.crossCons(
				declaration28.crossCons(
				declaration29.crossCons(
				declaration30.crossCons(
				declaration31.crossCons(
				declaration32.crossCons(
				declaration33.crossCons(
				declaration34.crossCons(
				declaration35.crossCons(
				declaration36.crossCons(
				declaration37.crossCons(
				declaration38.crossCons(
				declaration39.crossCons(
				declaration40.crossCons(
				declaration41.crossCons(
				declaration42.crossCons(
				declaration43.crossCons(
				declaration44.crossCons(
				declaration45.crossCons(
				declaration46.crossCons(
				declaration47.crossCons(
				declaration48.crossCons(
				declaration49.crossCons(
				declaration50.crossCons(
				BuildExpression6(env, globals)))))))))))))))))))))))))))))))))))))))))))))))))));
		}
	}
}
