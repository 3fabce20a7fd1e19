/*
 * Builds a chain of typed signature records and puts it in front of a body expression. Each record
 * pairs a name with a return type and a vector of parameter types, and all type values are made by
 * calling the builtins bound in the given environment. The records are built first, in table
 * order. They are then linked onto the result of BuildExpression7, so the chain lists the
 * signatures in table order and ends with that body.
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
        /// Needs an env in which the string, integer, object, array, void, double, boolean, vector
        /// and list-star builtin symbols are all bound, because every record is built by looking
        /// one of them up and applying it.
        /// </summary>
        public Flowable TranslateExpression(Environment env, Globals globals)
        {
            // Shared empty compound. It is the empty argument list passed to each type builtin,
            // and it also terminates the three-element chain built in declare.
            Compound nil = (Compound)Compound.nil;

            // Each type is a thunk rather than a value, so every call such as stringType() does a
            // fresh lookup and apply in env. A table row with four parameters therefore applies
            // the type builtins five times.
            System.Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, null, globals);
            System.Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, null, globals);
            System.Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, null, globals);
            System.Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, null, globals);
            System.Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(nil, null, globals);
            System.Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply(nil, null, globals);
            System.Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, null, globals);

            // Wraps an already built list of parameter types by applying the vector builtin to it.
            // An empty list, as in ListOf(), gives the parameter vector of a signature with no
            // parameters.
            System.Func<Compound, Flowable> vector = types => env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(types, null, globals);

            // Chains name, returnType and parameterTypes onto nil and applies list-star to that
            // three-element chain. For example, a row with integerType() and
            // vector(ListOf(stringType(), stringType())) yields one record holding the name, the
            // integer type and a two-entry parameter vector.
            System.Func<Sexp, Flowable, Flowable, Flowable> declare = (name, returnType, parameterTypes) =>
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
                    name.crossCons(returnType.crossCons(parameterTypes.crossCons((Flowable)nil))), null, globals);

            // Signature table whose row order is kept in the final chain. The first argument of
            // each row is the record name and the second is the return type. The third is the
            // vector of parameter types, in call order.
            Flowable[] declarations =
            {
                declare((Sexp)SerializableRecord.z119391, integerType(), vector(ListOf(stringType(), stringType()))),
                declare((Sexp)SerializableRecord.m19392, stringType(), vector(ListOf(stringType(), integerType(), stringType(), integerType()))),
                declare((Sexp)SerializableRecord.z119393, objectType(), vector(ListOf(stringType(), stringType(), stringType()))),
                declare((Sexp)SerializableRecord.m19394, objectType(), vector(ListOf(objectType(), objectType(), objectType(), integerType()))),
                declare((Sexp)SerializableRecord.z119395, integerType(), vector(ListOf(stringType(), stringType(), integerType()))),
                declare((Sexp)SerializableRecord.z119377, stringType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.m19396, integerType(), vector(ListOf(stringType(), stringType()))),
                declare((Sexp)SerializableRecord.z119397, arrayType(), vector(ListOf(stringType(), integerType()))),
                declare((Sexp)SerializableRecord.m19398, stringType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.z119399, voidType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.m19400, voidType(), vector(ListOf(stringType(), integerType()))),
                declare((Sexp)SerializableRecord.z119401, stringType(), vector(ListOf(stringType(), doubleType()))),
                declare((Sexp)SerializableRecord.m19402, voidType(), vector(ListOf())),
                declare((Sexp)SerializableRecord.z119403, booleanType(), vector(ListOf(stringType(), integerType(), integerType()))),
                declare((Sexp)SerializableRecord.m19404, booleanType(), vector(ListOf())),
                declare((Sexp)SerializableRecord.z119405, booleanType(), vector(ListOf(integerType(), stringType()))),
                declare((Sexp)SerializableRecord.m19406, stringType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119407, booleanType(), vector(ListOf(objectType(), stringType()))),
                declare((Sexp)SerializableRecord.m19408, integerType(), vector(ListOf(objectType(), integerType()))),
                declare((Sexp)SerializableRecord.z119409, doubleType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19410, doubleType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119411, stringType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19412, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119413, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19414, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119415, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19416, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119417, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19418, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119419, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19420, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119421, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19422, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119423, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19424, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.z119425, booleanType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19426, booleanType(), vector(ListOf(objectType(), booleanType(), stringType()))),
                declare((Sexp)SerializableRecord.z119427, stringType(), vector(ListOf(stringType(), booleanType()))),
                declare((Sexp)SerializableRecord.m19428, arrayType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.z119429, stringType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.m19430, stringType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.z119431, stringType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.m19432, stringType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.z119433, voidType(), vector(ListOf(objectType(), objectType()))),
                declare((Sexp)SerializableRecord.m19434, objectType(), vector(ListOf(objectType(), objectType()))),
                declare((Sexp)SerializableRecord.z119435, voidType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19436, objectType(), vector(ListOf(objectType(), booleanType()))),
                declare((Sexp)SerializableRecord.z119437, stringType(), vector(ListOf(objectType()))),
                declare((Sexp)SerializableRecord.m19438, objectType(), vector(ListOf(stringType()))),
                declare((Sexp)SerializableRecord.z119439, integerType(), vector(ListOf())),
            };

            // The body is built only after every declaration exists, so all the type lookups above
            // run before BuildExpression7 does.
            Flowable result = BuildExpression7(env, globals);
            // Walks the table backwards so that the first row ends up outermost. With rows a, b
            // and body r, the pass at i = 1 gives b.crossCons(r), and the pass at i = 0 gives
            // a.crossCons(b.crossCons(r)), so a comes first. Walking forwards would reverse the
            // table order in the chain.
            for (int i = declarations.Length - 1; i >= 0; i--)
            {
                // Each pass wraps the chain built so far, so result always ends with the body from
                // BuildExpression7.
                result = declarations[i].crossCons(result);
            }
            // If the table were empty, the loop would not run and this would return only the body.
            return result;
        }
    }
}
