/*
 * Builds a program whose head lists typed descriptions of built-in class members and whose tail is
 * the result of EvaluateList2. Each description is made by looking up a builtin in the environment
 * and applying it to cons-built arguments. No-argument calls yield type values, the builtin bound
 * to VectorSymbol collects parameter types, the one bound to ListStarSymbol forms a method entry,
 * and the one bound to ListSymbol forms a constant entry. The 31 method entries come before the 19
 * constant entries, in array order.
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
		/// Every builtin is resolved through env when this runs, so all the BuiltinSymbols used
		/// here must already be bound in env, or the lookups fail.
		/// </summary>
		public Flowable BuildProgram10(Environment env, Globals globals)
		{
			// The nil value cast to Compound is the empty argument list for the type builtins and
			// the starting tail in makeList.
			Compound noArgs = (Compound)Compound.nil;
			// The same nil, typed as Flowable, terminates each method and constant form.
			Flowable end = (Flowable)Compound.nil;
			// Every apply in this method receives a null stream.
			Flowable noStream = null;

			System.Func<Flowable[], Compound> makeList = items =>
			{
				Compound result = noArgs;
				// Walks from the last item to the first so the list keeps array order: for [a, b]
				// it first makes (b) from nil, then (a b). An empty array returns noArgs
				// unchanged.
				for (int i = items.Length - 1; i >= 0; i--)
				{
					result = items[i].crossCons((Flowable)result);
				}
				return result;
			};

			// These are lambdas rather than stored values, so each use in the declarations calls
			// the type builtin again.
			System.Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(noArgs, noStream, globals);
			System.Func<Flowable> textType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply(noArgs, noStream, globals);
			System.Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(noArgs, noStream, globals);
			System.Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(noArgs, noStream, globals);
			System.Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(noArgs, noStream, globals);
			System.Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(noArgs, noStream, globals);

			// The types are gathered into a list and passed to the vector builtin. An empty array
			// passes the empty list.
			System.Func<Flowable[], Flowable> parameters = types =>
				env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(makeList(types), noStream, globals);

			// A method entry is built from the name, the return type and the parameter vector,
			// followed by end. The name must be a Sexp, or the cast throws InvalidCastException.
			System.Func<object, Flowable, Flowable, Flowable> method = (name, returnType, parameterTypes) =>
				env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)name).crossCons(returnType.crossCons(parameterTypes.crossCons(end))), noStream, globals);

			// A constant entry holds only its name and the integer type, followed by end. Every
			// constant is declared as an integer.
			System.Func<object, Flowable> constant = name =>
				env.lookupVariable(BuiltinSymbols.ListSymbol).apply(((Sexp)name).crossCons(integerType().crossCons(end)), noStream, globals);

			// Array order becomes program order, because the loop below prepends entries from the
			// back.
			Flowable[] declarations =
			{
				method(SerializableRecord.MethodName01, booleanType(), parameters(new[] { textType() })),
				method(SerializableRecord.MethodName02, booleanType(), parameters(new[] { textType() })),
				method(SerializableRecord.MethodName03, voidType(), parameters(new[] { integerType() })),
				method(SerializableRecord.MethodName04, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName05, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName06, voidType(), parameters(new[] { textType(), integerType() })),
				method(SerializableRecord.MethodName07, voidType(), parameters(new[] { textType(), integerType() })),
				method(SerializableRecord.MethodName08, textType(), parameters(new[] { textType() })),
				method(SerializableRecord.MethodName09, voidType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName10, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName11, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName12, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName13, textType(), parameters(new[] { textType(), textType() })),
				method(SerializableRecord.MethodName14, textType(), parameters(new[] { objectType() })),
				method(SerializableRecord.MethodName15, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName16, arrayType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName17, voidType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName18, booleanType(), parameters(new[] { textType() })),
				method(SerializableRecord.MethodName19, arrayType(), parameters(new[] { textType() })),
				method(SerializableRecord.MethodName20, voidType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName21, booleanType(), parameters(new Flowable[0])),
				method(SerializableRecord.MethodName22, objectType(), parameters(new[] { textType() })),
				method(SerializableRecord.MethodName23, booleanType(), parameters(new[] { textType(), booleanType() })),
				method(SerializableRecord.MethodName24, booleanType(), parameters(new[] { textType(), textType(), textType(), objectType() })),
				method(SerializableRecord.MethodName25, textType(), parameters(new[] { objectType(), integerType() })),
				method(SerializableRecord.MethodName26, integerType(), parameters(new[] { objectType() })),
				method(SerializableRecord.MethodName27, voidType(), parameters(new[] { objectType() })),
				method(SerializableRecord.MethodName28, booleanType(), parameters(new[] { objectType() })),
				method(SerializableRecord.MethodName29, booleanType(), parameters(new[] { objectType() })),
				method(SerializableRecord.MethodName30, voidType(), parameters(new[] { objectType() })),
				method(SerializableRecord.MethodName31, integerType(), parameters(new[] { objectType(), textType(), objectType() })),
				constant(SerializableRecord.ConstantName01),
				constant(SerializableRecord.ConstantName02),
				constant(SerializableRecord.ConstantName03),
				constant(SerializableRecord.ConstantName04),
				constant(SerializableRecord.ConstantName05),
				constant(SerializableRecord.ConstantName06),
				constant(SerializableRecord.ConstantName07),
				constant(SerializableRecord.ConstantName08),
				constant(SerializableRecord.ConstantName09),
				constant(SerializableRecord.ConstantName10),
				constant(SerializableRecord.ConstantName11),
				constant(SerializableRecord.ConstantName12),
				constant(SerializableRecord.ConstantName13),
				constant(SerializableRecord.ConstantName14),
				constant(SerializableRecord.ConstantName15),
				constant(SerializableRecord.ConstantName16),
				constant(SerializableRecord.ConstantName17),
				constant(SerializableRecord.ConstantName18),
				constant(SerializableRecord.ConstantName19)
			};

			// The evaluated list becomes the tail that all declarations are consed onto.
			Flowable program = EvaluateList2(env, globals);
			// Iterating backward keeps declaration order: with [d0, d1] and tail P, d1 is consed
			// onto P first and then d0 onto that, so d0 comes first, then d1, then the elements of
			// P.
			for (int i = declarations.Length - 1; i >= 0; i--)
			{
				program = declarations[i].crossCons(program);
			}
			return program;
		}
	}
}
