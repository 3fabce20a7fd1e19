/*
 * Assembles a list of fifty function signature entries and joins it in front of the value produced
 * by BuildProgram12. Each entry pairs a name taken from SerializableRecord with a return type and
 * a vector of parameter types. BuildExpression lists the entries in a fixed order, and Signature
 * turns each one into a three-element list by applying the list* and vector functions found in
 * env. Both methods build lists the same way: they start from a tail and cons elements onto it
 * from the last to the first, so the result keeps source order. The type builders and
 * BuildProgram12 receive the same env and globals as these methods.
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
        /// Returns a single list whose first fifty elements are the signature entries in array
        /// order, followed by the list from BuildProgram12. Every type value comes from its own
        /// call to BooleanType, StringType, IntegerType, ObjectType or ArrayType with the same env
        /// and globals, so a change to those builders affects every entry here.
        /// </summary>
        public Flowable BuildExpression(Environment env, Globals globals)
        {
            // In each call, the first value after the name is the return type, and any values
            // after it are parameter types in order. For example, the FunctionName05 entry returns
            // ObjectType and takes String, String and Object. FunctionName36 takes none, so its
            // parameter vector is empty. The position in this array sets the position in the
            // returned list.
            Flowable[] signatures =
            {
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName01, BooleanType(env, globals), StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName02, BooleanType(env, globals), StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName03, IntegerType(env, globals), StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName04, ObjectType(env, globals), StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName05, ObjectType(env, globals), StringType(env, globals), StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName06, ObjectType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName07, ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName08, ObjectType(env, globals), StringType(env, globals), StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName09, StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName10, IntegerType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName11, BooleanType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName12, IntegerType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName13, IntegerType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName14, ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName15, IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName16, IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName17, IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName18, ArrayType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName19, ObjectType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName20, ObjectType(env, globals), ObjectType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName21, ArrayType(env, globals), ObjectType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName22, IntegerType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName23, ArrayType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName24, ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName25, BooleanType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName26, StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName27, StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName28, StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName29, StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName30, StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName31, StringType(env, globals), ObjectType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName32, BooleanType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName33, ArrayType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName34, ObjectType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName35, ObjectType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName36, ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName37, BooleanType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName38, StringType(env, globals), ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName39, BooleanType(env, globals), ObjectType(env, globals), StringType(env, globals), ObjectType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName40, StringType(env, globals), ObjectType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName41, BooleanType(env, globals), ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals), StringType(env, globals), IntegerType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName42, BooleanType(env, globals), ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName43, StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName44, BooleanType(env, globals), ObjectType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName45, StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName46, BooleanType(env, globals), ObjectType(env, globals), StringType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName47, StringType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName48, ObjectType(env, globals), ObjectType(env, globals), StringType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName49, ObjectType(env, globals), ObjectType(env, globals)),
                Signature(env, globals, (Sexp)SerializableRecord.FunctionName50, BooleanType(env, globals), ObjectType(env, globals), IntegerType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals)),
            };

            // BuildProgram12's result is the tail that follows the last signature. The entries are
            // prepended to it rather than appended, because cons only adds at the front.
            Flowable result = BuildProgram12(env, globals);
            // Walking from the last index down keeps array order. With entries A, B, C and tail T,
            // the loop yields (C . T), then (B C . T), then (A B C . T).
            for (int i = signatures.Length - 1; i >= 0; i--)
            {
                // result is reassigned to the new, longer list each time, so every earlier entry
                // stays behind the one just added.
                result = signatures[i].crossCons(result);
            }
            // A consumer walking this list meets all fifty signatures before any element of the
            // BuildProgram12 list.
            return result;
        }

        // Builds one entry of the form (name returnType (parameterTypes...)).
        private static Flowable Signature(Environment env, Globals globals, Sexp name, Flowable returnType, params Flowable[] parameterTypes)
        {
            // Both builtins are looked up in env on every call, so whatever env binds to these
            // symbols at that moment is what builds the entry.
            var listStar = env.lookupVariable(BuiltinSymbols.ListStarSymbol);
            var vector = env.lookupVariable(BuiltinSymbols.VectorSymbol);

            // nil is the empty list used as the tail. If parameterTypes is empty, the loop below
            // does not run and vector is applied to no arguments, giving an empty parameter
            // vector.
            Flowable parameters = (Flowable)Compound.nil;
            // This is the same reverse-cons pattern as in BuildExpression. Types Integer, Integer,
            // Object become the list (Integer Integer Object) in their given order.
            for (int i = parameterTypes.Length - 1; i >= 0; i--)
            {
                parameters = parameterTypes[i].crossCons(parameters);
            }

            // The second argument to apply is passed as null here, and also in every type builder
            // (ProgramBuilder.TranslateProgram.cs).
            var parameterVector = vector.apply((Compound)parameters, (Flowable)null, globals);
            // The argument list here is (name returnType parameterVector nil). list* treats its
            // last argument as the tail, so the trailing nil ends the entry after exactly three
            // elements.
            return listStar.apply(name.crossCons(returnType.crossCons(parameterVector.crossCons((Flowable)Compound.nil))), (Flowable)null, globals);
        }
    }
}
