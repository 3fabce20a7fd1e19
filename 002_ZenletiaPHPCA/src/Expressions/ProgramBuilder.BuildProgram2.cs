/*
 * Builds a chain of signature entries and links it in front of the value returned by
 * BuildExpression10. Each entry pairs a name record with a return type and a vector of parameter
 * types. BuildProgram2 gets the type values by looking up builtins in the given environment, calls
 * BuildSignature once per entry, and then folds the entries onto that value. BuildSignature
 * gathers the parameter types into a chain, turns the chain into a vector with the vector builtin,
 * and joins name, return type and vector with the list-star builtin. Every lookup and apply call
 * gets the same environment and globals.
 */
namespace Zenletia.PHPCA.Expressions {
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.utils;

    public partial class ProgramBuilder : FileBase {
	/// <summary>
	/// All fifty signature entries are built before BuildExpression10 runs, and the first entry in
	/// the array becomes the outermost element of the returned value.
	/// </summary>
	public Flowable BuildProgram2( Environment env,  Globals globals  )
	{
		// Each type helper repeats the lookup and calls the value it finds with no arguments every
		// time it is invoked, so each slot in a signature gets the result of its own call. The
		// null second argument is passed to apply unchanged.
		System.Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals);
		System.Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals);
		System.Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals);
		System.Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals);
		System.Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals);
		System.Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals);
		// Only one entry uses doubleType: the one with return type integer and parameters integer,
		// double, integer.
		System.Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(Compound.nil, null, globals);

		// Each entry gives the name record, then the return type, then the parameter types in
		// order. For example, the m17418 entry has return type integer and one string parameter.
		// An entry with only a return type, such as z117417, gets an empty parameter vector. C#
		// evaluates arguments left to right, so the type helpers run in the order written.
		Flowable[] signatures =
		{
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117409, integerType(), objectType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17410, integerType(), objectType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117411, booleanType(), objectType(), stringType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17412, booleanType(), objectType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117413, booleanType(), objectType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17414, voidType(), objectType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117415, booleanType(), objectType(), integerType(), objectType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17416, objectType(), objectType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117417, arrayType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17418, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117419, voidType(), objectType(), arrayType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17420, integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117421, integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17422, voidType(), objectType(), booleanType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117423, voidType(), objectType(), objectType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17424, voidType(), objectType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117425, voidType(), objectType(), integerType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17426, integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117427, voidType(), objectType(), booleanType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17428, voidType(), objectType(), booleanType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117429, voidType(), objectType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17430, integerType(), objectType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117431, integerType(), objectType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17432, integerType(), objectType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117433, integerType(), objectType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17434, integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117435, integerType(), integerType(), doubleType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17436, integerType(), objectType(), objectType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117437, integerType(), objectType(), objectType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17438, integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117439, integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17440, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117441, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17442, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117443, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17444, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117445, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17446, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117447, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17448, integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117449, integerType(), stringType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17450, integerType(), integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117451, integerType(), integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17452, integerType(), integerType(), stringType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117453, integerType(), integerType(), stringType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17454, integerType(), integerType(), stringType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117455, integerType(), integerType(), stringType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17456, integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.z117457, integerType(), integerType(), integerType(), integerType(), integerType()),
			BuildSignature(env, globals, (Sexp)SerializableRecord.m17458, integerType(), integerType(), integerType()),
		};

		// The BuildExpression10 value is the innermost tail, and every signature entry is linked
		// in front of it.
		Flowable result = BuildExpression10(env, globals);
		// The loop walks from the last index down to 0, so signatures[49] is combined first and
		// signatures[0] last. This keeps the array order from the outside in.
		for (int i = signatures.Length - 1; i >= 0; i--)
		{
			// Each step wraps the current result. With entries A, B, C and tail T, the result is
			// A.crossCons(B.crossCons(C.crossCons(T))).
			result = signatures[i].crossCons(result);
		}
		return result;
	}

	/// <summary>
	/// The return type is passed separately from the params array. parameterTypes may be empty, and
	/// then parameters stays Compound.nil.
	/// </summary>
	private static Flowable BuildSignature( Environment env,  Globals globals,  Sexp name,  Flowable returnType,  params Flowable[] parameterTypes  )
	{
		Compound parameters = Compound.nil;
		// This is the same backward fold as in BuildProgram2. For the types (object, string), it
		// first forms string.crossCons(nil) and then object.crossCons of that, so object stays
		// first.
		for (int i = parameterTypes.Length - 1; i >= 0; i--)
		{
			parameters = parameterTypes[i].crossCons(parameters);
		}
		// The whole parameter chain is passed as the argument list of the vector builtin, so the
		// builtin receives the parameter types in the order they were written.
		Flowable vector = env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(parameters, null, globals);
		// This builds a three-element chain of name, return type and vector, ending in
		// Compound.nil, and passes it as the arguments of the list-star builtin. The value that
		// builtin returns is the signature entry.
		return env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(name.crossCons(returnType.crossCons(vector.crossCons(Compound.nil))), null, globals);
	}
}
}
