/*
 * Builds the declaration section of a program as a chain of list cells whose tail is whatever
 * BuildProgram7 returns. Each declaration is made by Declare, which applies the environment's
 * list-star builtin to a name, a return type and a vector of parameter types. Each type value is
 * produced by looking up a builtin type symbol and applying it to an empty argument list. All
 * declarations are built, in array order, before BuildProgram7 is called. They are then prepended
 * so that the first array entry ends up at the head of the result.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Expressions {
	public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase {

		/// <summary>
		/// Returns the full chain: the declarations in array order, followed by the program from
		/// BuildProgram7.
		/// </summary>
		public Flowable BuildProgram6(Environment env, Globals globals) {
			// These are factories, not cached values. Every call repeats the variable lookup and
			// applies the type builtin again with nil arguments and a null second argument. A type
			// used three times in one signature is therefore requested three times.
			Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> longType = () => env.lookupVariable(BuiltinSymbols.LongSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
			Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);

			// Each entry is read as name, return type, then parameter types. For example, the
			// fourth entry declares a void function taking two integers. Entries with no parameter
			// types, such as the fourteenth, still get a vector, built from an empty list.
			Flowable[] declarations = {
				Declare(env, globals, ResourceStrings.FunctionName01, integerType, integerType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName02, integerType, integerType, stringType, stringType, stringType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName03, integerType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName04, voidType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName05, voidType, integerType, integerType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName06, integerType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName07, integerType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName08, voidType, integerType, doubleType, doubleType, doubleType, doubleType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName09, voidType, integerType, doubleType, doubleType, doubleType, doubleType, stringType, integerType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName10, voidType, integerType, stringType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName11, voidType, integerType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName12, voidType, integerType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName13, voidType, integerType, doubleType, doubleType, doubleType, doubleType, stringType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName14, integerType),
				Declare(env, globals, ResourceStrings.FunctionName15, integerType),
				Declare(env, globals, ResourceStrings.FunctionName16, integerType),
				Declare(env, globals, ResourceStrings.FunctionName17, booleanType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName18, integerType, integerType, objectType),
				Declare(env, globals, ResourceStrings.FunctionName19, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName20, integerType, integerType, stringType, stringType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName21, voidType, integerType, integerType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName22, voidType, integerType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName23, voidType, integerType, doubleType, doubleType, doubleType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName24, integerType, integerType, stringType, integerType, integerType, integerType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName25, integerType, integerType, stringType, stringType, stringType, longType, integerType, integerType, integerType, integerType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName26, voidType, integerType, doubleType, doubleType, doubleType, doubleType, stringType, stringType, stringType, stringType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName27, voidType, integerType, doubleType, doubleType, doubleType, doubleType, stringType, stringType, stringType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName28, voidType, integerType, doubleType, doubleType, doubleType, doubleType, integerType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName29, voidType, integerType, doubleType, doubleType, doubleType, doubleType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName30, integerType, integerType, stringType, stringType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName31, voidType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName32, integerType, integerType, integerType, integerType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName33, voidType, integerType, integerType, doubleType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName34, voidType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName35, stringType, integerType, stringType, integerType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName36, doubleType, integerType, stringType, integerType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName37, integerType, integerType, doubleType, doubleType, doubleType, doubleType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName38, voidType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName39, integerType, integerType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName40, voidType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName41, voidType, integerType, stringType, stringType, doubleType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName42, integerType, integerType, stringType),
				Declare(env, globals, ResourceStrings.FunctionName43, voidType, integerType, doubleType, doubleType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName44, voidType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName45, voidType, integerType, integerType),
				Declare(env, globals, ResourceStrings.FunctionName46, voidType, integerType, doubleType, doubleType, doubleType, doubleType, doubleType, doubleType),
				Declare(env, globals, ResourceStrings.FunctionName47, stringType),
				Declare(env, globals, ResourceStrings.FunctionName48, voidType),
				Declare(env, globals, ResourceStrings.FunctionName49, voidType),
				Declare(env, globals, ResourceStrings.FunctionName50, stringType, stringType, stringType, integerType, integerType, stringType, integerType, stringType, stringType)
			};

			// The rest of the program is built only after every declaration above exists. Any
			// lookups those declarations make happen first.
			Flowable program = BuildProgram7(env, globals);
			// Walks backwards so that consing keeps the array order. With entries d0, d1, d2 and
			// tail P, the chain grows as d2::P, then d1::d2::P, then d0::d1::d2::P.
			for (int i = declarations.Length - 1; i >= 0; i--) {
				program = declarations[i].crossCons(program);
			}
			return program;
		}

		/// <summary>
		/// Assembles the three-element list (name returnType vector) and passes it to list-star.
		/// The vector holds the evaluated parameter types in order. The name is cast to Sexp, so a
		/// name of any other runtime type throws InvalidCastException before anything is built.
		/// Because C# evaluates a call's receiver before its argument, returnType() runs before
		/// ToList invokes the parameter factories.
		/// </summary>
		private static Flowable Declare(Environment env, Globals globals, object name, Func<Flowable> returnType, params Func<Flowable>[] parameterTypes) {
			return env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
				((Sexp)name).crossCons(returnType().crossCons(
					env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(ToList(parameterTypes), (Flowable)null, globals)
						.crossCons((Flowable)Compound.nil))),
				(Flowable)null, globals);
		}

		/// <summary>
		/// Turns the factories into a proper list ending in Compound.nil, keeping their order.
		/// Every factory is invoked first, left to right, and only then is the list linked. For
		/// [int, str] the values are [I, S], and the list becomes S::nil and then I::S::nil. An
		/// empty array yields Compound.nil itself.
		/// </summary>
		private static Compound ToList(Func<Flowable>[] types) {
			Flowable[] values = new Flowable[types.Length];
			for (int i = 0; i < types.Length; i++) {
				values[i] = types[i]();
			}
			// Starts from the empty list, so building from the last value backwards keeps the
			// input order.
			Flowable list = (Flowable)Compound.nil;
			for (int i = values.Length - 1; i >= 0; i--) {
				list = values[i].crossCons(list);
			}
			// The cast assumes crossCons returns a Compound at runtime. For an empty array, the
			// result is the nil start value itself.
			return (Compound)list;
		}
	}
}
