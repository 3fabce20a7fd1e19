/*
 * Assembles a list of function signatures and places it in front of the value produced by
 * BuildProgram14. BuildForm creates one signature per SerializableRecord function name, each from
 * a return type and an ordered list of parameter types produced by the type helpers. Signature2
 * combines the name, return type and parameter types into a single value by applying the list-star
 * and vector functions that env resolves, and TypeList chains the parameter types onto
 * Compound.nil. The same env and globals are passed through every helper and every apply call, so
 * all lookups and applications run against one environment.
 */
namespace Zenletia.PHPCA.Expressions
{
    using System;
    using Zenletia.Kablok.Abstraction.Data.Configuration;
    using Zenletia.Kablok.Abstraction.Data.Configuration.Base;
    using Zenletia.Kablok.Abstraction.Data.Configuration.Components;
    using Zenletia.Kablok.Abstraction.Data.Configuration.Elements;
    using Zenletia.Kablok.Abstraction.Utils.Base;
    using Zenletia.Kablok.Abstraction.Utils.Exceptions;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.algorithm;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.lazyexpressions;
    using Zenletia.Kablok.Runtime.evaluator.predicates;
    using Zenletia.Kablok.Runtime.evaluator.results;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.data.enumerators;
    using Zenletia.Kablok.Runtime.parser.objects;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.utils.utils;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase
    {
        /// <summary>
        /// Returns the signatures joined ahead of BuildProgram14's result. The array initializer
        /// runs to completion before BuildProgram14 is called, so anything thrown while building a
        /// signature happens before BuildProgram14 runs at all.
        /// </summary>
        public Flowable BuildForm(Environment env, Globals globals)
        {
            // Each entry pairs a function name with its return type and its parameter types in
            // call order. The order of entries here is the order they take in the returned value.
            // The order of types inside each TypeList is the parameter order, so swapping two
            // arguments yields a different signature. For example, the first entry describes a
            // function taking three integers and returning a string. The FunctionName10 entry
            // passes an empty TypeList, which describes a function with no parameters.
            Flowable[] signatures =
            {
                Signature2(env, globals, SerializableRecord.FunctionName01, StringType(env, globals), TypeList(IntegerType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName02, VoidType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName03, IntegerType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName04, IntegerType(env, globals), TypeList(IntegerType(env, globals), StringType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName05, BooleanType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName06, StringType(env, globals), TypeList(StringType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName07, StringType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName08, ArrayType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName09, ArrayType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName10, BooleanType(env, globals), TypeList()),
                Signature2(env, globals, SerializableRecord.FunctionName11, VoidType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName12, VoidType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName13, VoidType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName14, IntegerType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName15, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName16, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName17, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName18, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName19, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName20, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName21, VoidType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName22, IntegerType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName23, IntegerType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName24, IntegerType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName25, IntegerType(env, globals), TypeList(StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), StringType(env, globals), ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName26, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals), ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName27, ObjectType(env, globals), TypeList(IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName28, ObjectType(env, globals), TypeList(ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName29, BooleanType(env, globals), TypeList(ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName30, BooleanType(env, globals), TypeList(ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName31, BooleanType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName32, VoidType(env, globals), TypeList(ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName33, IntegerType(env, globals), TypeList(ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName34, StringType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName35, BooleanType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName36, BooleanType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName37, ObjectType(env, globals), TypeList(IntegerType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName38, BooleanType(env, globals), TypeList(ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName39, StringType(env, globals), TypeList(IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName40, BooleanType(env, globals), TypeList(ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName41, ObjectType(env, globals), TypeList(IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName42, StringType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName43, BooleanType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals), StringType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName44, BooleanType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName45, BooleanType(env, globals), TypeList(ObjectType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName46, BooleanType(env, globals), TypeList(ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName47, BooleanType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName48, BooleanType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName49, IntegerType(env, globals), TypeList(ObjectType(env, globals), ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature2(env, globals, SerializableRecord.FunctionName50, IntegerType(env, globals), TypeList(ObjectType(env, globals), StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals)))
            };

            // BuildProgram14's value becomes the tail of the chain, and every signature is placed
            // before it rather than after it.
            Flowable result = BuildProgram14(env, globals);
            // Walks the array backward so the final order matches the array. With entries A and B
            // and tail T, the first pass puts B before T, and the next puts A before that, giving
            // A, B, T. A forward loop would produce B, A, T instead, reversing the signature
            // order.
            for (int index = signatures.Length - 1; index >= 0; index--)
            {
                // Reassigning result on each pass carries the growing chain forward. The entry at
                // index 0 is added last and therefore ends up first.
                result = signatures[index].crossCons(result);
            }
            return result;
        }

        /// <summary>
        /// Builds one signature by applying the list-star function bound in env to three arguments:
        /// the name, the return type, and a vector built from the parameter types by env's vector
        /// function. Both apply calls receive null as their second argument and the caller's
        /// globals. name is declared as object but must be a Sexp at run time, otherwise the cast
        /// throws InvalidCastException.
        /// </summary>
        private static Flowable Signature2(Environment env, Globals globals, object name, Flowable returnType, Compound parameterTypes)
        {
            // The argument list is assembled innermost first. The vector result is placed before
            // Compound.nil, the return type before that, then the name, giving name, return type,
            // vector. The vector function is applied while this argument list is built, so it runs
            // before list-star is applied. Both symbols are looked up in env again on every call,
            // once per signature.
            return env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)name).crossCons(returnType.crossCons(env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(parameterTypes, null, globals).crossCons((Flowable)Compound.nil))), null, globals);
        }

        /// <summary>
        /// Chains its arguments onto Compound.nil in the order given. A call with no arguments
        /// skips the loop and returns Compound.nil itself, which is how a signature with no
        /// parameters is expressed. Each argument is consumed by crossCons, so every entry in types
        /// must be a non-null Flowable.
        /// </summary>
        private static Compound TypeList(params Flowable[] types)
        {
            Compound list = (Compound)Compound.nil;
            // Backward loop for the same order-preserving reason as in BuildForm. For
            // TypeList(int, string), index 1 first puts string before nil, then index 0 puts int
            // before that, so the list reads int, string, matching the argument order.
            for (int index = types.Length - 1; index >= 0; index--)
            {
                list = types[index].crossCons(list);
            }
            return list;
        }
    }
}
