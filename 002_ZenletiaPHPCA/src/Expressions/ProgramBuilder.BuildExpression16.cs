/*
 * Builds a chain of function declarations, each a name, a return type and a vector of parameter
 * types, and joins it onto the front of the program that BuildProgram8 returns. Every type value,
 * vector and declaration list is made by looking up a builtin in env and applying it, so the
 * result depends on the bindings env holds when the method runs. The declarations are evaluated
 * eagerly in written order and then consed onto the tail from last to first, which keeps that
 * order in the final chain. The same env and globals go unchanged to every builtin call and to
 * BuildProgram8.
 */
using System;

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : FileBase
	{
		/// <summary>
		/// Returns the joined chain: each declaration in array order, followed by whatever
		/// BuildProgram8 yields for the same env and globals.
		/// </summary>
		public Flowable BuildExpression16(Environment env, Globals globals)
		{
			// The empty compound serves two purposes: it is the argument list for the
			// zero-argument type builtins, and it is the item list for a parameter vector with no
			// entries.
			Compound none = (Compound)Compound.nil;
			// The same nil, cast to Flowable, ends every crossCons chain built below, so each
			// parameter list and declaration list is properly terminated.
			Flowable end = (Flowable)Compound.nil;

			// Each type helper looks up its builtin symbol and applies it to an empty argument
			// list with a null second argument. The lookup and the call repeat on every invocation
			// rather than being cached, so one declaration line can make several builtin calls.
			Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(none, (Flowable)null, globals);
			Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(none, (Flowable)null, globals);
			Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(none, (Flowable)null, globals);
			Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply(none, (Flowable)null, globals);
			Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(none, (Flowable)null, globals);
			Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(none, (Flowable)null, globals);
			Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(none, (Flowable)null, globals);
			// Applies the vector builtin to an already built list of type values. Passing none
			// yields a vector with no parameters, as used for the entries that take no arguments.
			Func<Compound, Flowable> vector = items => env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(items, (Flowable)null, globals);
			// Conses name, return type and parameters onto end to form a three-item list, then
			// applies the list-star builtin to it. For example, declare(n, voidType(),
			// vector(integerType().crossCons(end))) hands list-star the list (n void [integer]).
			Func<Sexp, Flowable, Flowable, Flowable> declare = (name, returnType, parameters) =>
				env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(name.crossCons(returnType.crossCons(parameters.crossCons(end))), (Flowable)null, globals);

			// The initializer runs each declare call in written order, so every builtin lookup for
			// the declarations happens before BuildProgram8 is called. Some names occur more than
			// once with the same or different signatures; all entries are kept, because nothing
			// here filters or merges them.
			Flowable[] declarations = new Flowable[]
			{
				declare((Sexp)ResourceStrings.m19492, voidType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119493, voidType(), vector(none)),
				declare((Sexp)ResourceStrings.m19494, voidType(), vector(integerType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119495, voidType(), vector(integerType().crossCons(integerType().crossCons(integerType().crossCons(end))))),
				declare((Sexp)ResourceStrings.m19496, voidType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119497, voidType(), vector(none)),
				declare((Sexp)ResourceStrings.m19498, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end)))))),
				declare((Sexp)ResourceStrings.z119499, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end)))))),
				declare((Sexp)ResourceStrings.m19500, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end)))))))),
				declare((Sexp)ResourceStrings.z119501, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end)))))),
				declare((Sexp)ResourceStrings.m19502, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end)))))),
				declare((Sexp)ResourceStrings.z119503, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end))))))))),
				declare((Sexp)ResourceStrings.m19504, voidType(), vector(none)),
				declare((Sexp)ResourceStrings.z119505, voidType(), vector(none)),
				declare((Sexp)ResourceStrings.m19506, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end))))),
				declare((Sexp)ResourceStrings.z119507, voidType(), vector(doubleType().crossCons(doubleType().crossCons(doubleType().crossCons(end))))),
				declare((Sexp)ResourceStrings.m19508, voidType(), vector(doubleType().crossCons(stringType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119509, voidType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19510, integerType(), vector(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(end))))))),
				declare((Sexp)ResourceStrings.z119511, integerType(), vector(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(end))))))),
				declare((Sexp)ResourceStrings.m19512, booleanType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119513, booleanType(), vector(stringType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.m19514, integerType(), vector(stringType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119515, booleanType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19516, stringType(), vector(none)),
				declare((Sexp)ResourceStrings.z119517, integerType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19518, integerType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119519, arrayType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19520, objectType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119521, arrayType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19522, booleanType(), vector(integerType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119523, objectType(), vector(integerType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.m19524, booleanType(), vector(integerType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119525, stringType(), vector(integerType().crossCons(integerType().crossCons(objectType().crossCons(end))))),
				declare((Sexp)ResourceStrings.m19526, integerType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119527, voidType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19528, voidType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19510, integerType(), vector(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(end))))))),
				declare((Sexp)ResourceStrings.z119511, integerType(), vector(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(stringType().crossCons(end))))))),
				declare((Sexp)ResourceStrings.m19512, booleanType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119513, booleanType(), vector(stringType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.m19514, integerType(), vector(stringType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119529, integerType(), vector(stringType().crossCons(integerType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119515, booleanType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19516, stringType(), vector(none)),
				declare((Sexp)ResourceStrings.z119517, integerType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19518, integerType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.z119519, arrayType(), vector(integerType().crossCons(end))),
				declare((Sexp)ResourceStrings.m19520, objectType(), vector(integerType().crossCons(objectType().crossCons(end)))),
				declare((Sexp)ResourceStrings.z119521, arrayType(), vector(integerType().crossCons(end)))
			};

			// The built program becomes the tail that all of the declarations are placed in front
			// of.
			Flowable result = BuildProgram8(env, globals);
			// Walking from the last index down to zero means each crossCons prepends, so the array
			// order survives. With d0, d1, d2 and tail t the steps give d2·t, then d1·d2·t, then
			// d0·d1·d2·t.
			for (int i = declarations.Length - 1; i >= 0; i--)
			{
				// crossCons puts the declaration in front of the chain built so far; with an empty
				// array the loop body never runs and result stays the BuildProgram8 output.
				result = declarations[i].crossCons(result);
			}
			// The first element of the returned chain is the first array entry, and the
			// BuildProgram8 program follows the last one.
			return result;
		}
	}
}
