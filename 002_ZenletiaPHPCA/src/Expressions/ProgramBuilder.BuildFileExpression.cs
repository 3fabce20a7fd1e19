/*
 * Builds a chain of built-in function signatures, one entry per name, and ends it with whatever
 * BuildExpression returns. Each type, vector and list-star is made by looking up a symbol in the
 * environment and applying it to an argument list. Lists are put together from ListBuilder
 * callbacks that receive the rest of the list as a thunk. Each builder computes its own value
 * before calling that thunk, so lookups and applications run in table order, left to right, and
 * BuildExpression runs only after every signature has been built.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Expressions
{
    public partial class ProgramBuilder : FileBase
    {
        // Conses a value in front of a list that is built only after the value itself.
        private delegate Compound ListBuilder(Func<Flowable> rest);

        /// <summary>
        /// Empty argument list, passed to the type constructors, which take no inputs, and returned
        /// by List for an empty array.
        /// </summary>
        private static Compound NoArguments
        {
            get { return (Compound)Compound.nil; }
        }

        /// <summary>
        /// The same nil value typed as a Flowable, so it can close a list in place of a further
        /// chain.
        /// </summary>
        private static Flowable EndOfList
        {
            get { return (Flowable)Compound.nil; }
        }

        /// <summary>
        /// Precondition: builders is non-empty and index is in range; List checks the empty case
        /// before calling here.
        /// </summary>
        private static Compound Chain(ListBuilder[] builders, int index, Func<Flowable> tail)
        {
            // Builder index gets a thunk that either chains the next builder or falls back to tail
            // once the array is used up. For three builders and tail T this yields b0(() => b1(()
            // => b2(T))), so T is evaluated last and at most once per call.
            return builders[index](() => index + 1 < builders.Length
                ? (Flowable)Chain(builders, index + 1, tail)
                : tail());
        }

        private static Compound List(ListBuilder[] items)
        {
            // An empty array yields NoArguments rather than calling Chain, which would index past
            // the end.
            return items.Length == 0 ? NoArguments : Chain(items, 0, () => EndOfList);
        }

        /// <summary>
        /// Builds the signatures of this part of the built-in function table:
        /// name, return type and a vector of parameter types, followed by the rest of the table.
        /// </summary>
        public Flowable BuildFileExpression(Environment env, Globals globals)
        {
            // Every use of this builder repeats the lookup and the application, so the many
            // objectType entries below each get their own freshly applied value rather than a
            // shared one.
            ListBuilder objectType = rest =>
            {
                // The type constructor is applied with no arguments, a null second argument and
                // the shared globals; its result is consed ahead of the remainder.
                var value = env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(NoArguments, (Flowable)null, globals);
                return value.crossCons(rest());
            };
            ListBuilder stringType = rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.StringSymbol).apply(NoArguments, (Flowable)null, globals);
                return value.crossCons(rest());
            };
            ListBuilder integerType = rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(NoArguments, (Flowable)null, globals);
                return value.crossCons(rest());
            };
            ListBuilder booleanType = rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(NoArguments, (Flowable)null, globals);
                return value.crossCons(rest());
            };
            ListBuilder arrayType = rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(NoArguments, (Flowable)null, globals);
                return value.crossCons(rest());
            };
            ListBuilder voidType = rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(NoArguments, (Flowable)null, globals);
                return value.crossCons(rest());
            };
            // Takes the element builders first and returns a builder, so vector(...) can stand as
            // one item in a larger list. With no parameter types, List gives NoArguments and the
            // vector symbol is applied to nil.
            Func<ListBuilder[], ListBuilder> vector = items => rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(List(items), (Flowable)null, globals);
                return value.crossCons(rest());
            };
            // Same shape as vector, but applies the list-star symbol. It serves both for whole
            // signatures and for compound return types such as listStar(new[] { stringType,
            // objectType }).
            Func<ListBuilder[], ListBuilder> listStar = items => rest =>
            {
                var value = env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(List(items), (Flowable)null, globals);
                return value.crossCons(rest());
            };
            // Each signature becomes a list-star applied to three items: the name, the return type
            // and a vector of parameter types. For FunctionName05 this is list-star applied to
            // (name, integer, vector applied to (object, integer)). The name must be a Sexp, or
            // the cast throws when the entry is built.
            Func<object, ListBuilder, ListBuilder[], ListBuilder> signature = (name, returnType, parameterTypes) =>
                listStar(new ListBuilder[]
                {
                    rest => ((Sexp)name).crossCons(rest()),
                    returnType,
                    vector(parameterTypes)
                });

            // Fifty entries. Nothing is evaluated yet: each element is only a builder, and the
            // real work happens when Chain runs them. Entries 24 to 26 have compound list-star
            // return types.
            ListBuilder[] signatures =
            {
                signature(SerializableRecord.FunctionName01, objectType, new[] { stringType }),
                signature(SerializableRecord.FunctionName02, objectType, new ListBuilder[0]),
                signature(SerializableRecord.FunctionName03, booleanType, new[] { booleanType }),
                signature(SerializableRecord.FunctionName04, integerType, new[] { integerType }),
                signature(SerializableRecord.FunctionName05, integerType, new[] { objectType, integerType }),
                signature(SerializableRecord.FunctionName06, integerType, new[] { integerType }),
                signature(SerializableRecord.FunctionName07, objectType, new[] { stringType }),
                signature(SerializableRecord.FunctionName08, booleanType, new ListBuilder[0]),
                signature(SerializableRecord.FunctionName09, objectType, new[] { integerType }),
                signature(SerializableRecord.FunctionName10, objectType, new[] { integerType }),
                signature(SerializableRecord.FunctionName11, objectType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName12, objectType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName13, booleanType, new[] { objectType, stringType, stringType }),
                signature(SerializableRecord.FunctionName14, integerType, new[] { integerType, stringType }),
                signature(SerializableRecord.FunctionName15, stringType, new ListBuilder[0]),
                signature(SerializableRecord.FunctionName16, integerType, new ListBuilder[0]),
                signature(SerializableRecord.FunctionName17, objectType, new[] { stringType }),
                signature(SerializableRecord.FunctionName18, objectType, new[] { objectType }),
                signature(SerializableRecord.FunctionName19, objectType, new[] { stringType }),
                signature(SerializableRecord.FunctionName20, objectType, new[] { objectType, objectType, arrayType, booleanType, stringType }),
                signature(SerializableRecord.FunctionName21, stringType, new[] { objectType, objectType }),
                signature(SerializableRecord.FunctionName22, integerType, new[] { objectType, objectType, stringType, integerType }),
                signature(SerializableRecord.FunctionName23, stringType, new ListBuilder[0]),
                signature(SerializableRecord.FunctionName24, listStar(new[] { stringType, objectType }), new[] { objectType }),
                signature(SerializableRecord.FunctionName25, listStar(new[] { arrayType, objectType }), new[] { stringType, objectType, objectType, objectType }),
                signature(SerializableRecord.FunctionName26, listStar(new[] { stringType, objectType }), new[] { stringType, objectType, objectType, objectType }),
                signature(SerializableRecord.FunctionName27, integerType, new[] { stringType }),
                signature(SerializableRecord.FunctionName28, objectType, new[] { stringType, stringType, stringType }),
                signature(SerializableRecord.FunctionName29, objectType, new[] { stringType, stringType, stringType }),
                signature(SerializableRecord.FunctionName30, integerType, new[] { objectType }),
                signature(SerializableRecord.FunctionName31, voidType, new[] { objectType, integerType, integerType }),
                signature(SerializableRecord.FunctionName32, booleanType, new[] { objectType, booleanType }),
                signature(SerializableRecord.FunctionName33, booleanType, new[] { objectType }),
                signature(SerializableRecord.FunctionName34, integerType, new[] { objectType }),
                signature(SerializableRecord.FunctionName35, stringType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName36, stringType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName37, booleanType, new[] { objectType, integerType }),
                signature(SerializableRecord.FunctionName38, stringType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName39, stringType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName40, stringType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName41, stringType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName42, stringType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName43, stringType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName44, stringType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName45, stringType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName46, stringType, new[] { objectType, stringType }),
                signature(SerializableRecord.FunctionName47, booleanType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName48, integerType, new[] { stringType, stringType, stringType, objectType }),
                signature(SerializableRecord.FunctionName49, booleanType, new[] { stringType, objectType }),
                signature(SerializableRecord.FunctionName50, integerType, new[] { stringType, objectType })
            };

            // The rest of the table comes from BuildExpression, which is called once, after the
            // last signature's value has been computed.
            return Chain(signatures, 0, () => BuildExpression(env, globals));
        }
    }
}
