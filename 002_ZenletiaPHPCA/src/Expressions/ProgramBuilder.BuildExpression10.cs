/*
 * Builds a chain of fifty function signature declarations followed by the expression from
 * BuildExpression2, all against one environment and one globals object. Type values come from
 * calling builtin functions looked up in env. Each signature is assembled from a name, a return
 * type and a vector of parameter types through the builtin vector and list-building functions. The
 * declarations are then prepended one by one onto the later expression, keeping their array order.
 * Every lookup runs while the declarations array is being initialized, so env must already bind
 * the builtin type, vector and list symbols before this method is called.
 */
using System;
using Zenletia.Kablok.Runtime.values;
using Zenletia.Kablok.Runtime.values.containers.arrays;
using Zenletia.Kablok.Runtime.values.references;
using Zenletia.Kablok.Runtime.values.containers;
using Zenletia.Kablok.Runtime.values.converters;
using Zenletia.Kablok.Runtime.values.ranges;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.callables;
using Zenletia.Kablok.Runtime.callables.functions;
using Zenletia.Kablok.Runtime.callables.closures;
using Zenletia.Kablok.Runtime.callables.closures.metadata;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.Special;
using Zenletia.Kablok.Runtime.export;
using Zenletia.Kablok.Runtime.values.references.serializers;
using Zenletia.Kablok.Runtime.values.references.lists;
using Zenletia.Kablok.Runtime.values.references.comparators;

namespace Zenletia.PHPCA.Expressions
{
							public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase
							{
								/// <summary>
								/// Returns a Flowable whose leading items are the declarations in
								/// array order and whose tail is the BuildExpression2 result. env
								/// and globals are passed unchanged to every builtin call and to
								/// BuildExpression2.
								/// </summary>
								public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildExpression10 (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
								{
									// Each type factory looks up its builtin symbol and applies it
									// with an empty argument list and a null second argument.
									// Because these are lambdas, every call repeats the lookup and
									// the apply, so each parameter slot receives its own freshly
									// produced type value instead of one shared instance.
									Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals);
									Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals);
									Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(Compound.nil, null, globals);
									Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals);
									Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals);
									Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals);
									Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals);

									// Builds a nil-terminated list in array order by walking from
									// the last item backwards, each crossCons putting its item in
									// front. For items [a, b, c], c goes onto nil, then b onto
									// (c), then a onto (b c), giving (a b c).
									Func<Flowable[], Compound> listOf = items =>
									{
										// Seeding with nil means an empty array yields the empty
										// list, which is what a signature with no parameters would
										// pass to the vector builtin.
										Compound list = (Compound)Compound.nil;
										for (int i = items.Length - 1; i >= 0; i--)
											list = items[i].crossCons(list);
										return list;
									};

									// A signature is made in two builtin calls. First the
									// VectorSymbol function is applied to the parameter types,
									// listed in order. Then the ListStarSymbol function is applied
									// to three arguments: the name, the return type and that
									// vector.
									Func<Sexp, Flowable, Flowable[], Flowable> declare = (name, returnType, parameterTypes) =>
									{
										Flowable parameters = env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(listOf(parameterTypes), null, globals);
										// The argument list is built innermost first: the
										// parameter vector onto nil, the return type in front of
										// it, and the name in front of both. The name therefore
										// ends up first, followed by the return type and then the
										// vector.
										return env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(name.crossCons(returnType.crossCons(parameters.crossCons((Flowable)Compound.nil))), null, globals);
									};

									// The array holds fifty signatures, FunctionName17460 through
									// FunctionName17509 in ascending order, and this order is kept
									// in the result. Parameter counts run from one, as in
									// FunctionName17478, up to ten, as in FunctionName17492 and
									// FunctionName17505. Return types are integer, array, boolean
									// or void, with void used by FunctionName17475, 17508 and
									// 17509. All type arguments are computed here, eagerly, in
									// element order.
									Flowable[] declarations = new Flowable[]
									{
										declare((Sexp)SerializableRecord.FunctionName17460, integerType(), new[] { integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17461, integerType(), new[] { integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17462, integerType(), new[] { integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17463, integerType(), new[] { integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17464, integerType(), new[] { integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17465, integerType(), new[] { integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17466, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17467, arrayType(), new[] { integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17468, integerType(), new[] { integerType(), doubleType(), doubleType() }),
										declare((Sexp)SerializableRecord.FunctionName17469, integerType(), new[] { integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17470, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17471, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17472, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17473, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17474, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17475, voidType(), new[] { objectType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17476, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17477, integerType(), new[] { integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17478, integerType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17479, integerType(), new[] { integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17480, integerType(), new[] { integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17481, integerType(), new[] { integerType(), arrayType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17482, integerType(), new[] { integerType(), arrayType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17483, integerType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17484, integerType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17485, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), stringType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17486, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), stringType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17487, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), stringType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17488, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), stringType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17489, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17490, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17491, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17492, integerType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17493, integerType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17494, integerType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17495, arrayType(), new[] { integerType(), integerType(), stringType(), stringType(), arrayType() }),
										declare((Sexp)SerializableRecord.FunctionName17496, arrayType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), stringType(), stringType(), arrayType() }),
										declare((Sexp)SerializableRecord.FunctionName17497, arrayType(), new[] { integerType(), integerType(), stringType(), stringType() }),
										declare((Sexp)SerializableRecord.FunctionName17498, arrayType(), new[] { integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), stringType(), stringType() }),
										declare((Sexp)SerializableRecord.FunctionName17499, integerType(), new[] { stringType() }),
										declare((Sexp)SerializableRecord.FunctionName17500, integerType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17501, booleanType(), new[] { integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17502, booleanType(), new[] { integerType(), stringType() }),
										declare((Sexp)SerializableRecord.FunctionName17503, booleanType(), new[] { integerType(), doubleType() }),
										declare((Sexp)SerializableRecord.FunctionName17504, booleanType(), new[] { integerType(), doubleType() }),
										declare((Sexp)SerializableRecord.FunctionName17505, arrayType(), new[] { integerType(), stringType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), doubleType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17506, arrayType(), new[] { stringType(), integerType(), integerType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17507, integerType(), new[] { integerType(), stringType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17508, voidType(), new[] { stringType(), stringType(), integerType(), integerType(), integerType() }),
										declare((Sexp)SerializableRecord.FunctionName17509, voidType(), new[] { stringType(), stringType(), integerType(), integerType(), integerType() })
									};

									// The expression from BuildExpression2 becomes the tail that
									// every declaration is placed in front of, so it follows all
									// fifty signatures. It is built with the same env and globals
									// after all the type lookups above have finished.
									Flowable result = BuildExpression2(env, globals);
									// Going from the last index down to the first keeps array
									// order in the result. With declarations [d0, d1] and a tail
									// r, d1 goes onto r, then d0 goes onto (d1 r), giving (d0 d1
									// r). A forward loop would reverse the signatures.
									for (int i = declarations.Length - 1; i >= 0; i--)
										result = declarations[i].crossCons(result);
									// The returned chain begins with FunctionName17460 and ends
									// with the BuildExpression2 expression.
									return result;
								}
						}
}
