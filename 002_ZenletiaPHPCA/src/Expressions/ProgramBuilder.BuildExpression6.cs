/*
 * Builds a table of fifty call signatures for the Kablok evaluator and joins it to the front of
 * what ExpandQuasiquote returns. Seven lambdas look up built-in type symbols in the environment
 * and apply them with no arguments. A vectorOf helper turns an array of those type values into a
 * Vector value, and a signature helper packs a name, a return type and that vector into one list.
 * All entries are built first, in source order, before ExpandQuasiquote runs, and then they are
 * prepended so that entry 01 heads the result.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase
	{
		/// <summary>
		/// Returns the signature entries followed by the ExpandQuasiquote result as the tail. Every
		/// lookup uses env and every apply passes globals, so both must already hold the built-in
		/// symbols.
		/// </summary>
		public Flowable BuildExpression6(Environment env, Globals globals)
		{
			// These are lambdas rather than values, so each call repeats the lookup and the apply
			// with an empty argument list and a null third argument. Nothing is cached between
			// entries.
			Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);

			// Wraps a possibly empty array of type values into one Vector value, keeping the
			// array's order.
			Func<Flowable[], Flowable> vectorOf = types =>
			{
				// Starts from the empty list. For an empty array the loop never runs and Vector is
				// applied to nil alone.
				Compound list = (Compound)Compound.nil;
				// Walks backwards so that each prepend leaves the earlier type nearer the head.
				// For a double and a second double, i = 1 yields (d1), then i = 0 yields (d0 d1).
				for (int i = types.Length - 1; i >= 0; i--)
				{
					list = types[i].crossCons(list);
				}
				// The built list becomes the argument list of the Vector built-in, one argument
				// per type.
				return env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(list, (Flowable)null, globals);
			};

			// Packs an entry as name, return type and argument vector. The three are consed onto
			// nil, so ListStar receives exactly three arguments in that order.
			Func<Sexp, Flowable, Flowable, Flowable> signature = (name, returnType, argumentTypes) =>
				env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(name.crossCons(returnType.crossCons(argumentTypes.crossCons((Flowable)Compound.nil))), (Flowable)null, globals);

			// The initializer runs left to right, so the type lookups and the Vector and ListStar
			// applies happen in entry order, 01 through 50. Entries with new Flowable[0] take no
			// arguments and get a Vector of nil.
			Flowable[] entries =
			{
				signature((Sexp)SerializableRecord.FunctionName01, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName02, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName03, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName04, doubleType(), vectorOf(new[] { doubleType(), doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName05, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName06, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName07, doubleType(), vectorOf(new[] { doubleType(), doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName08, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName09, doubleType(), vectorOf(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName10, integerType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName11, integerType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName12, integerType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName13, stringType(), vectorOf(new[] { integerType() })),
				signature((Sexp)SerializableRecord.FunctionName14, stringType(), vectorOf(new[] { integerType() })),
				signature((Sexp)SerializableRecord.FunctionName15, stringType(), vectorOf(new[] { integerType() })),
				signature((Sexp)SerializableRecord.FunctionName16, stringType(), vectorOf(new[] { stringType(), integerType(), integerType() })),
				signature((Sexp)SerializableRecord.FunctionName17, stringType(), vectorOf(new[] { doubleType(), integerType(), stringType(), stringType() })),
				signature((Sexp)SerializableRecord.FunctionName18, doubleType(), vectorOf(new[] { doubleType(), doubleType() })),
				signature((Sexp)SerializableRecord.FunctionName19, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName20, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName21, stringType(), vectorOf(new[] { stringType(), integerType() })),
				signature((Sexp)SerializableRecord.FunctionName22, stringType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName23, arrayType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName24, arrayType(), vectorOf(new[] { integerType() })),
				signature((Sexp)SerializableRecord.FunctionName25, stringType(), vectorOf(new[] { stringType(), objectType(), objectType(), objectType() })),
				signature((Sexp)SerializableRecord.FunctionName26, arrayType(), vectorOf(new[] { stringType(), stringType() })),
				signature((Sexp)SerializableRecord.FunctionName27, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName28, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName29, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName30, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName31, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName32, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName33, voidType(), vectorOf(new[] { integerType() })),
				signature((Sexp)SerializableRecord.FunctionName34, voidType(), vectorOf(new[] { integerType() })),
				signature((Sexp)SerializableRecord.FunctionName35, integerType(), vectorOf(new[] { integerType(), integerType() })),
				signature((Sexp)SerializableRecord.FunctionName36, integerType(), vectorOf(new[] { integerType(), integerType() })),
				signature((Sexp)SerializableRecord.FunctionName37, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName38, integerType(), vectorOf(new Flowable[0])),
				signature((Sexp)SerializableRecord.FunctionName39, booleanType(), vectorOf(new[] { stringType(), stringType(), arrayType() })),
				signature((Sexp)SerializableRecord.FunctionName40, booleanType(), vectorOf(new[] { stringType(), stringType(), arrayType() })),
				signature((Sexp)SerializableRecord.FunctionName41, stringType(), vectorOf(new[] { stringType(), stringType(), stringType() })),
				signature((Sexp)SerializableRecord.FunctionName42, stringType(), vectorOf(new[] { stringType(), stringType(), stringType() })),
				signature((Sexp)SerializableRecord.FunctionName43, arrayType(), vectorOf(new[] { stringType(), stringType(), integerType() })),
				signature((Sexp)SerializableRecord.FunctionName44, arrayType(), vectorOf(new[] { stringType(), stringType(), integerType() })),
				signature((Sexp)SerializableRecord.FunctionName45, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName46, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName47, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName48, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName49, stringType(), vectorOf(new[] { stringType() })),
				signature((Sexp)SerializableRecord.FunctionName50, integerType(), vectorOf(new[] { stringType(), stringType(), objectType(), objectType() }))
			};

			// This is evaluated only after all fifty entries exist. Its value ends up as the tail
			// that follows the last entry.
			Flowable result = ExpandQuasiquote(env, globals);
			// Counting down from index 49 to 0 means entries[49] is prepended first and entries[0]
			// last. The finished list reads 01, 02, … 50, then the ExpandQuasiquote value.
			for (int i = entries.Length - 1; i >= 0; i--)
			{
				result = entries[i].crossCons(result);
			}
			// The whole table is returned as one chain, so callers see the entries ahead of
			// whatever ExpandQuasiquote produced.
			return result;
		}
	}
}
