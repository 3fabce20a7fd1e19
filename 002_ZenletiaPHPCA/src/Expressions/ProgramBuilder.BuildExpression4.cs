/*
 * Builds one long cons list of signature entries and joins it in front of the list that
 * BuildExpression13 returns. Each entry combines a name record, a return type and a vector of
 * parameter types. The type values come from the environment: each is the result of calling the
 * builtin bound to a type symbol with no arguments. typeList turns a C# array into a cons list,
 * and signature passes the name, the return type and that list, wrapped as a vector, to the
 * list-star builtin. The fifty entries are chained from back to front, so the first entry in the
 * array heads the result.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : global::Zenletia.Kablok.Runtime.utils.FileBase
	{
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildExpression4(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Empty argument list passed to every zero-argument builtin call below, so the type
			// builtins and the vector and list-star calls share one nil value.
			Compound none = (Compound)Compound.nil;
			// Null is passed as the stream argument on every apply call in this method.
			Flowable noStream = null;

			// Each type helper looks the symbol up in env and applies it again every time it is
			// called, so each use in the table below makes its own lookup and call.
			System.Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(none, noStream, globals);
			System.Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(none, noStream, globals);
			System.Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply(none, noStream, globals);
			System.Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(none, noStream, globals);
			System.Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(none, noStream, globals);
			System.Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(none, noStream, globals);

			// Builds a proper list from the array by consing from the last item to the first, so
			// the items keep their array order. For example, [int, string] becomes
			// int.crossCons(string.crossCons(nil)). An empty array returns Compound.nil, which is
			// how the zero-parameter entries get an empty parameter list.
			System.Func<Flowable[], Compound> typeList = items =>
			{
				// Without this guard, items[items.Length - 1] would throw on an empty array.
				if (items.Length == 0)
					return (Compound)Compound.nil;
				Compound result = items[items.Length - 1].crossCons((Flowable)Compound.nil);
				for (int i = items.Length - 2; i >= 0; i--)
					result = items[i].crossCons(result);
				return result;
			};

			// The arguments to the list-star builtin are name, returnType and the vector made from
			// parameterTypes, consed into a three-item list ending in nil. The vector is built
			// first and becomes the last argument.
			System.Func<Sexp, Flowable, Compound, Flowable> signature = (name, returnType, parameterTypes) =>
				env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
					name.crossCons(returnType.crossCons(env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(parameterTypes, noStream, globals).crossCons((Flowable)Compound.nil))),
					noStream,
					globals);

			// The array initializer runs in source order, so the type helpers and the builtin
			// calls are made entry by entry from top to bottom. The shape of each row is (name
			// record, return type, parameter types).
			Flowable[] signatures =
			{
				signature((Sexp)SerializableRecord.z118115, voidType(), typeList(new[] { doubleType() })),
				signature((Sexp)SerializableRecord.m18116, voidType(), typeList(new[] { integerType(), integerType(), integerType(), integerType() })),
				signature((Sexp)SerializableRecord.z118117, voidType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.m18118, voidType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.z118119, integerType(), typeList(new[] { stringType(), stringType() })),
				signature((Sexp)SerializableRecord.m18120, integerType(), typeList(new[] { integerType(), integerType(), stringType() })),
				signature((Sexp)SerializableRecord.z118121, integerType(), typeList(new[] { integerType(), integerType(), stringType(), stringType(), stringType(), integerType() })),
				signature((Sexp)SerializableRecord.m18122, integerType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.z118123, integerType(), typeList(new[] { integerType(), integerType(), stringType() })),
				signature((Sexp)SerializableRecord.m18124, integerType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.z118125, integerType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.m18126, integerType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.z118127, integerType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.m18128, integerType(), typeList(new[] { integerType(), integerType() })),
				signature((Sexp)SerializableRecord.z118129, integerType(), typeList(new[] { integerType(), integerType(), stringType() })),
				signature((Sexp)SerializableRecord.m18130, integerType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.z118131, integerType(), typeList(new[] { integerType(), integerType(), integerType() })),
				signature((Sexp)SerializableRecord.m18132, integerType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.z118133, stringType(), typeList(new[] { integerType(), integerType(), integerType() })),
				signature((Sexp)SerializableRecord.m18134, stringType(), typeList(new[] { integerType(), integerType() })),
				signature((Sexp)SerializableRecord.z118135, integerType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.m18136, integerType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.z118137, integerType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.m18138, stringType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.z118139, integerType(), typeList(new Flowable[0])),
				signature((Sexp)SerializableRecord.m18140, arrayType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.z118141, arrayType(), typeList(new[] { integerType(), stringType() })),
				signature((Sexp)SerializableRecord.m18142, integerType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.z118143, booleanType(), typeList(new[] { stringType(), stringType() })),
				signature((Sexp)SerializableRecord.m18144, voidType(), typeList(new Flowable[0])),
				signature((Sexp)SerializableRecord.z118145, integerType(), typeList(new Flowable[0])),
				signature((Sexp)SerializableRecord.m18146, booleanType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.z118147, booleanType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.m18148, integerType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.z118149, integerType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.m18150, integerType(), typeList(new[] { stringType(), integerType() })),
				signature((Sexp)SerializableRecord.z118151, booleanType(), typeList(new[] { stringType(), stringType(), stringType() })),
				signature((Sexp)SerializableRecord.m18152, stringType(), typeList(new[] { stringType(), stringType(), stringType() })),
				signature((Sexp)SerializableRecord.z118153, stringType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.m18154, stringType(), typeList(new[] { integerType() })),
				signature((Sexp)SerializableRecord.z118155, arrayType(), typeList(new[] { stringType(), stringType() })),
				signature((Sexp)SerializableRecord.m18156, arrayType(), typeList(new Flowable[0])),
				signature((Sexp)SerializableRecord.z118157, arrayType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.m18158, booleanType(), typeList(new[] { stringType(), arrayType() })),
				signature((Sexp)SerializableRecord.z118159, arrayType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.m18160, integerType(), typeList(new[] { stringType(), integerType() })),
				signature((Sexp)SerializableRecord.z118161, stringType(), typeList(new[] { stringType(), stringType() })),
				signature((Sexp)SerializableRecord.m18162, stringType(), typeList(new[] { stringType() })),
				signature((Sexp)SerializableRecord.z118163, booleanType(), typeList(new[] { stringType(), stringType() })),
				signature((Sexp)SerializableRecord.m18164, stringType(), typeList(new[] { stringType(), stringType(), stringType() })),
			};

			// The last entry is consed directly onto BuildExpression13's result, so that list
			// becomes the shared tail. BuildExpression13 is therefore evaluated before any consing
			// happens here. This line needs a non-empty signatures array; the table holds fifty
			// entries.
			Compound chain = signatures[signatures.Length - 1].crossCons(BuildExpression13(env, globals));
			// Walking backward from the second-to-last index keeps the array order in the chain.
			// For example, with entries A, B and C and tail T, the chain goes from C·T to B·C·T to
			// A·B·C·T.
			for (int i = signatures.Length - 2; i >= 0; i--)
				chain = signatures[i].crossCons(chain);
			return chain;
		}
	}
}
