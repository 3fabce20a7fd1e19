/*
 * Builds one long list of fifty entries and puts it in front of the list that BuildProgram2
 * returns. Each entry is made by looking up builtin procedures in the given Environment and
 * applying them. The procedure bound to ListStarSymbol receives a Sexp record, then one value from
 * a zero-argument builtin call, then a value made by applying the procedure bound to VectorSymbol
 * to a list of further zero-argument builtin results. The fifty records run in sequence from
 * SerializableRecord.Name17358 to Name17407. The entries are then chained with crossCons onto the
 * result of BuildProgram2(env, globals), so this method only works when BuildProgram2 can run with
 * the same env and globals.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : FileBase
	{
		/// <summary>
		/// Evaluates the fifty entries from top to bottom and only then calls BuildProgram2,
		/// because the return expression asks for that call last. Every builtin is found again
		/// through env.lookupVariable at each use, so what gets built depends on what env binds to
		/// each BuiltinSymbols key at call time. The Globals instance is passed unchanged to every
		/// apply call. The result has entry1 at its head and entry50 just before the first element
		/// of BuildProgram2's list. If that list is proper, the result's length is 50 plus its
		/// length.
		/// </summary>
		public Flowable BuildProgram12(Environment env, Globals globals)
		{
			// Zero-argument builtins receive this as their argument list. A call such as
			// BooleanSymbol's apply(noArgs, none, globals) therefore sees an empty Compound.
			Compound noArgs = (Compound)Compound.nil;
			// The same nil as noArgs, cast to Flowable instead, because it ends each crossCons
			// chain. Every argument list in the method ends here, so each list built below is
			// terminated by nil.
			Flowable end = (Flowable)Compound.nil;
			// Every apply call receives null as its Flowable second argument; none of the calls
			// supplies a value there.
			Flowable none = null;

			// Shows the shape that all fifty entries share. The ListStar procedure is applied to
			// three items: Name17358 cast to Sexp so it can head the chain, the result of the
			// Boolean builtin, and a Vector built from the Object, String, Integer and Integer
			// results. The four `crossCons` calls inside the Vector argument are closed by the
			// four parentheses after `end`. The outer three are closed by the `)))` before `none,
			// globals`.
			var entry1 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17358).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end)))), none, globals).crossCons(
				end))), none, globals);

			// Same shape as entry1, but the second item comes from the Integer builtin and the
			// Vector has three items: the Object, String and Integer results. Entry4 has the same
			// three-item Vector, and so does entry15, so these entries differ only in their record
			// and in the builtin called for the second item.
			var entry2 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17359).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// This Vector has five items, the most this method gives any entry: Object, String,
			// Integer, String, String. It closes with five parentheses after `end`. Adding or
			// removing an item means changing that parenthesis count to match, or the expression
			// no longer nests correctly.
			var entry3 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17360).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// Only the second item differs from entry2: the Object builtin is called here where
			// entry2 calls the Integer builtin. The three-item Vector of Object, String and
			// Integer results is the same as in entry2.
			var entry4 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17361).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// A five-item Vector again, like entry3. Its last item comes from the Integer builtin
			// where entry3 calls the String builtin, so the two entries differ in one Vector slot
			// and in their record.
			var entry5 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17362).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// A four-item Vector: Object, String, Integer, String. It matches entry3 with the last
			// String dropped, and the four parentheses after `end` reflect that length.
			var entry6 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17363).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)))), none, globals).crossCons(
				end))), none, globals);

			// A two-item Vector of the Object and String results after a Boolean second item.
			// Entries 11, 14, 34, 35 and 37 are built the same way, so only the record tells those
			// six entries apart.
			var entry7 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17364).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// The Vector builtin is applied to noArgs instead of a built list, so the third item
			// is whatever that builtin returns for an empty Compound. Entries 18, 20, 24 and 28 do
			// the same. Entries 20 and 24 also share this entry's Integer second item.
			var entry8 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17365).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(noArgs, none, globals).crossCons(
				end))), none, globals);

			// A one-item Vector holding only the Integer result, after a String second item.
			// Entries 21, 22 and 25 also pair a String second item with Integer results in the
			// Vector, and 21 and 22 match this entry exactly.
			var entry9 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17366).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// A one-item Vector holding the Object result, after a String second item. Entries 32
			// and 40 are built identically apart from their records.
			var entry10 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17367).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// Identical in shape to entry7: Boolean second item, then a Vector of the Object and
			// String results.
			var entry11 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17368).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// A three-item Vector of Object, String and String results after a Boolean second
			// item. Entry31 repeats this shape, and entry16 uses the same Vector behind an Array
			// second item.
			var entry12 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17369).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// Like entry12, except that the last Vector item comes from the Boolean builtin rather
			// than String. Entry39 has the same Vector behind an Array second item.
			var entry13 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17370).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// Same shape as entries 7 and 11: Boolean second item and a Vector of the Object and
			// String results.
			var entry14 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17371).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// A Boolean second item in front of the same three-item Vector that entries 2 and 4
			// use: Object, String, Integer.
			var entry15 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17372).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// The first entry in the method whose second item comes from the ArraySymbol builtin.
			// Its Vector of Object, String and String results matches entries 12 and 31.
			var entry16 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17373).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// The Object builtin is called three separate times to fill the Vector. Each position
			// gets its own apply call rather than one shared result.
			var entry17 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17374).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// The only entry whose second item comes from VoidSymbol's builtin. As in entry8, the
			// Vector builtin is applied to noArgs, so this entry carries no built list of items.
			var entry18 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17375).crossCons(
				env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(noArgs, none, globals).crossCons(
				end))), none, globals);

			// A one-item Vector holding the String result, after a Boolean second item. No other
			// entry in the method has exactly this shape.
			var entry19 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17376).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// Built the same way as entry8 and entry24: an Integer second item, then the Vector
			// builtin applied to noArgs.
			var entry20 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17377).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(noArgs, none, globals).crossCons(
				end))), none, globals);

			// Same shape as entry9 and entry22: a String second item and a Vector holding the
			// Integer result.
			var entry21 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17378).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// Same shape as entry21, with its own record, Name17379.
			var entry22 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17379).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// Both the second item and the single Vector item come from the Integer builtin,
			// through two separate lookups and two separate apply calls.
			var entry23 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17380).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// The third entry with an Integer second item and a Vector builtin applied to noArgs;
			// its record, Name17381, is the only thing setting it apart from entries 8 and 20.
			var entry24 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17381).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(noArgs, none, globals).crossCons(
				end))), none, globals);

			// A two-item Vector of two Integer results after a String second item. It is one item
			// longer than entries 9, 21 and 22.
			var entry25 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17382).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// The only entry that uses LongSymbol's builtin, called twice in the Vector after a
			// String result. The second item also comes from the String builtin.
			var entry26 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17383).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.LongSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.LongSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// An Array second item with a one-item Vector of the Integer result. It is the only
			// entry that pairs these two.
			var entry27 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17384).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// An Array second item with the Vector builtin applied to noArgs. It is the fifth and
			// last entry in the method to pass noArgs to the Vector procedure.
			var entry28 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17385).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(noArgs, none, globals).crossCons(
				end))), none, globals);

			// An Object second item with a Vector of String, Integer and Integer results. Entry30
			// is identical apart from its record.
			var entry29 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17386).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// Matches entry29 exactly; only Name17387 distinguishes the two.
			var entry30 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17387).crossCons(
				env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// Repeats entry12's shape: Boolean second item and a Vector of Object, String and
			// String results.
			var entry31 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17388).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// Same shape as entries 10 and 40: a String second item with a one-item Vector holding
			// the Object result.
			var entry32 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17389).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// A Boolean second item with a one-item Vector of the Object result. No other entry
			// pairs these two.
			var entry33 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17390).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// Again the common Boolean-plus-(Object, String) shape shared with entries 7, 11, 14,
			// 35 and 37.
			var entry34 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17391).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// Same Boolean-plus-(Object, String) shape as the previous entry; only the record
			// Name17392 differs.
			var entry35 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17392).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// The Vector holds the Object and String results, as in entry35, but the second item
			// comes from the String builtin rather than Boolean.
			var entry36 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17393).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// The last of the six Boolean-plus-(Object, String) entries.
			var entry37 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17394).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// An Array second item in front of the two-item Vector of Object and String results.
			var entry38 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17395).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// An Array second item with a Vector of Object, String and Boolean results. This is
			// the same Vector that entry13 builds.
			var entry39 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17396).crossCons(
				env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
					end))), none, globals).crossCons(
				end))), none, globals);

			// Same shape as entries 10 and 32: a String second item and a Vector holding the
			// single Object result.
			var entry40 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17397).crossCons(
				env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// A five-item Vector: Object, Object, String, Integer, Integer. Entry42 builds exactly
			// the same thing with the next record.
			var entry41 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17398).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// Identical in shape to entry41.
			var entry42 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17399).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// A two-item Vector in which the Boolean builtin supplies the second item, after an
			// Object result. It also has a Boolean second item in the outer list.
			var entry43 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17400).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
					end)), none, globals).crossCons(
				end))), none, globals);

			// A five-item Vector of Object, String, String, Integer and Integer results after a
			// Boolean second item. Entries 49 and 50 repeat it, and entry45 uses the same Vector
			// behind an Integer second item.
			var entry44 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17401).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// Shares entry44's five-item Vector but takes its second item from the Integer
			// builtin.
			var entry45 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17402).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// An Integer second item with a one-item Vector of the Object result.
			var entry46 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17403).crossCons(
				env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					end), none, globals).crossCons(
				end))), none, globals);

			// A five-item Vector in which Object appears in the first and third slots, followed by
			// two Integer results. Entry48 is built the same way.
			var entry47 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17404).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// Identical in shape to entry47 apart from the record Name17405.
			var entry48 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17405).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// Same shape as entries 44 and 50: Boolean second item and a Vector of Object, String,
			// String, Integer and Integer results.
			var entry49 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17406).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// The last entry, and the same shape as entry49. Its record, Name17407, ends the run
			// that began with Name17358 in entry1.
			var entry50 = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)SerializableRecord.Name17407).crossCons(
				env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, none, globals).crossCons(
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
					env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, none, globals).crossCons(
					end))))), none, globals).crossCons(
				end))), none, globals);

			// Chains the fifty entries with nested crossCons so that entry1 ends up first, and
			// hands the innermost call the list from BuildProgram2 as its tail. The five rows of
			// ten closing parentheses match the fifty crossCons calls, so inserting or removing an
			// entry means changing both the chain and the parenthesis count. Because BuildProgram2
			// is called as the innermost argument, it runs only after all fifty entries have been
			// evaluated.
			return entry1.crossCons(entry2.crossCons(entry3.crossCons(entry4.crossCons(entry5.crossCons(
				entry6.crossCons(entry7.crossCons(entry8.crossCons(entry9.crossCons(entry10.crossCons(
				entry11.crossCons(entry12.crossCons(entry13.crossCons(entry14.crossCons(entry15.crossCons(
				entry16.crossCons(entry17.crossCons(entry18.crossCons(entry19.crossCons(entry20.crossCons(
				entry21.crossCons(entry22.crossCons(entry23.crossCons(entry24.crossCons(entry25.crossCons(
				entry26.crossCons(entry27.crossCons(entry28.crossCons(entry29.crossCons(entry30.crossCons(
				entry31.crossCons(entry32.crossCons(entry33.crossCons(entry34.crossCons(entry35.crossCons(
				entry36.crossCons(entry37.crossCons(entry38.crossCons(entry39.crossCons(entry40.crossCons(
				entry41.crossCons(entry42.crossCons(entry43.crossCons(entry44.crossCons(entry45.crossCons(
				entry46.crossCons(entry47.crossCons(entry48.crossCons(entry49.crossCons(entry50.crossCons(
				BuildProgram2(env, globals)
				))))))))))
				))))))))))
				))))))))))
				))))))))))
				))))))))));
		}
	}
}
