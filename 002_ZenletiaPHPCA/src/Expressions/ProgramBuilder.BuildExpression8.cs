/*
 * Builds one segment of a nested list structure: a run of signature entries, each pairing a
 * function name from SerializableRecord with a return type and a parameter vector. Every part of
 * an entry comes from applying builtins that are looked up in the evaluator environment.
 * BuildExpression8 assembles 49 entries in a fixed order and links them front to back onto the
 * structure returned by BuildExpression9, which becomes the tail. ConsAll is the shared helper
 * that turns an argument array into a nil-terminated chain of crossCons cells. The env and globals
 * passed in are forwarded unchanged to every builtin call and to BuildExpression9.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.evaluator.promises;
using Zenletia.Kablok.Runtime.evaluator.properties;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.utils.extensions;
namespace Zenletia.PHPCA.Expressions {
	public partial class ProgramBuilder : FileBase {
		/// <summary>
		/// Returns a chain whose first 49 elements are the entries below, in source order, with
		/// BuildExpression9's result spliced in as the tail rather than added as one more element.
		/// Every builtin here is applied with a null second argument and the same globals.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildExpression8(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Looks up ListStarSymbol in env on each call rather than once, so it applies whatever
			// env binds to that symbol at the moment an entry is built, passing an argument list
			// that has already been assembled.
			System.Func<Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound, Zenletia.Kablok.Runtime.evaluator.streams.Flowable> listStar = arguments => env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(arguments, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			// Also resolved on each call. It only ever receives a parameter list, which is
			// Compound.nil for a signature with no parameters.
			System.Func<Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound, Zenletia.Kablok.Runtime.evaluator.streams.Flowable> vector = arguments => env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(arguments, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			// Each type helper applies its builtin to the empty argument list Compound.nil and
			// yields a new Flowable per call. Nothing is cached, so a signature with four string
			// parameters performs four separate lookups and applications of StringSymbol.
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			System.Func<Zenletia.Kablok.Runtime.evaluator.streams.Flowable> longType = () => env.lookupVariable(BuiltinSymbols.LongSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
			// For name N, return type R and parameter list P, ConsAll gives (R V), where V is
			// vector applied to P, and crossCons puts N in front to form the argument list (N R V)
			// handed to list*. Example: FunctionName3 with booleanType and ConsAll(integerType())
			// calls list* on (FunctionName3 B V), with V being vector applied to the one-element
			// list (I).
			System.Func<Zenletia.Kablok.Runtime.parser.sexpressions.Sexp, Zenletia.Kablok.Runtime.evaluator.streams.Flowable, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound, Zenletia.Kablok.Runtime.evaluator.streams.Flowable> entry = (name, returnType, parameters) => listStar(name.crossCons(ConsAll(returnType, vector(parameters))));

			// Entries keep this order in the output chain. FunctionName1 appears twice, first
			// returning the array type and then the string type, both with no parameters; both are
			// kept because nothing removes duplicates. Array initializers evaluate left to right,
			// so all builtin applications happen here, before BuildExpression9 is called.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable[] entries = {
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName1, arrayType(), ConsAll()),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName1, stringType(), ConsAll()),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName2, integerType(), ConsAll(stringType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName3, booleanType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName4, integerType(), ConsAll(integerType(), stringType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName5, integerType(), ConsAll(integerType(), stringType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName6, stringType(), ConsAll(integerType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName7, integerType(), ConsAll(integerType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName8, integerType(), ConsAll(integerType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName9, stringType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName10, stringType(), ConsAll(integerType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName11, integerType(), ConsAll(stringType(), stringType(), stringType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName12, integerType(), ConsAll(stringType(), stringType(), stringType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName13, voidType(), ConsAll(objectType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName14, booleanType(), ConsAll(stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName15, stringType(), ConsAll(stringType(), integerType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName16, stringType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName17, stringType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName18, booleanType(), ConsAll(stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName19, booleanType(), ConsAll(stringType(), stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName20, booleanType(), ConsAll(stringType(), stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName21, booleanType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName22, booleanType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName23, arrayType(), ConsAll(booleanType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName24, arrayType(), ConsAll()),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName25, integerType(), ConsAll(stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName26, booleanType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName27, integerType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName28, integerType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName29, booleanType(), ConsAll(integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName30, booleanType(), ConsAll(integerType(), arrayType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName31, booleanType(), ConsAll(integerType(), arrayType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName32, booleanType(), ConsAll(integerType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName33, arrayType(), ConsAll(integerType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName34, arrayType(), ConsAll(integerType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName35, booleanType(), ConsAll(stringType(), arrayType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName36, objectType(), ConsAll(stringType(), stringType(), stringType(), stringType(), stringType(), booleanType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName37, booleanType(), ConsAll(objectType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName38, objectType(), ConsAll(objectType(), stringType(), longType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName39, voidType(), ConsAll(objectType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName40, stringType(), ConsAll(objectType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName41, integerType(), ConsAll(arrayType(), arrayType(), stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName42, integerType(), ConsAll(objectType(), stringType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName43, objectType(), ConsAll(stringType(), integerType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName44, stringType(), ConsAll(objectType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName45, integerType(), ConsAll(objectType(), stringType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName46, booleanType(), ConsAll(objectType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName47, arrayType(), ConsAll(objectType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName48, integerType(), ConsAll(objectType(), integerType(), integerType())),
				entry((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.FunctionName49, objectType(), ConsAll(objectType(), integerType(), objectType()))
			};

			// The last entry is joined directly to BuildExpression9's result, so that result
			// becomes the tail of the whole chain. Indexing Length - 1 requires the array to stay
			// non-empty; an empty array would throw IndexOutOfRangeException here.
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound result = entries[entries.Length - 1].crossCons(BuildExpression9(env, globals));
			// Walks backwards so each earlier entry is consed in front, leaving entries[0] at the
			// head. With entries A, B, C and tail T it builds C·T, then B·(C·T), then A·(B·(C·T)).
			for (int i = entries.Length - 2; i >= 0; i--)
				result = entries[i].crossCons(result);
			// The caller receives the head cell, which holds entries[0]; following the chain
			// reaches every entry in source order and then BuildExpression9's structure.
			return result;
		}

		/// <summary>
		/// Builds a nil-terminated list from its arguments in order. It uses the same back-to-front
		/// consing as the entry chain, but ends in Compound.nil instead of a further expression.
		/// </summary>
		private static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ConsAll(params Zenletia.Kablok.Runtime.evaluator.streams.Flowable[] items) {
			// With zero arguments the result is Compound.nil itself, which is how parameterless
			// signatures such as the two FunctionName1 entries get an empty parameter list.
			if (items.Length == 0)
				return (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
			// The last item is consed onto nil first. With a single item the loop below does not
			// run, and the result is that one-element list.
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound list = items[items.Length - 1].crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
			// Example ConsAll(a, b, c): the step above gives (c), then i = 1 gives (b c), then i =
			// 0 gives (a b c), preserving argument order.
			for (int i = items.Length - 2; i >= 0; i--)
				list = items[i].crossCons(list);
			// The head cell holds items[0], so the list reads in the same order the arguments were
			// passed.
			return list;
		}
	}
}
