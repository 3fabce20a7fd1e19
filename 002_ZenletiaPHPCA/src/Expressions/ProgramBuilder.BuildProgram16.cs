/*
 * Assembles a program value as a cons chain whose head is a fixed table of signature records and
 * whose tail is the program produced by BuildProgram9. Each record pairs a SerializableRecord name
 * with a return type and a vector of parameter types. All of these are made by looking up builtins
 * in the environment and applying them with the shared globals. Small local lambdas build type
 * values, cons lists and vectors, so the table stays one expression per entry. The records are
 * then prepended back to front, so their table order survives in the result.
 */
namespace Zenletia.PHPCA.Expressions
{

using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

public partial class ProgramBuilder : FileBase
{
    /// <summary>
    /// Takes the environment used for every builtin lookup and the globals passed to every apply.
    /// The same pair is handed to BuildProgram9, whose result becomes the tail of the returned
    /// chain.
    /// </summary>
    public Flowable BuildProgram16(Environment env, Globals globals)
    {
        // Each of these six factories repeats the lookup and applies the builtin to an empty
        // argument list with a null second argument. Every use in the table below therefore
        // invokes the builtin again rather than reusing one earlier result.
        Func<Flowable> newInteger = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
        Func<Flowable> newString = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
        Func<Flowable> newArray = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
        Func<Flowable> newObject = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
        Func<Flowable> newVoid = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
        Func<Flowable> newBoolean = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);

        // Turns an array into a cons list terminated by nil. An empty array skips the loop and
        // yields nil itself.
        Func<Flowable[], Compound> list = items =>
        {
            Compound result = (Compound)Compound.nil;
            // Walking backwards keeps the array order. For [a, b], b is consed onto nil, giving
            // (b), and then a is consed onto that, giving (a b).
            for (int i = items.Length - 1; i >= 0; i--)
            {
                result = items[i].crossCons(result);
            }
            return result;
        };

        // Parameter types reach the vector builtin as its argument list. A signature with no
        // parameters therefore gets whatever that builtin returns for an empty argument list.
        Func<Flowable[], Flowable> types = items =>
            env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(list(items), (Flowable)null, globals);

        // Builds the argument chain (name returnType parameterTypes nil) and hands it to the
        // ListStar builtin. The name is cast to Sexp, so a name value of any other type throws
        // InvalidCastException here, before any apply runs.
        Func<object, Flowable, Flowable, Flowable> signature = (name, returnType, parameterTypes) =>
            env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
                ((Sexp)name).crossCons(returnType.crossCons(parameterTypes.crossCons((Flowable)Compound.nil))),
                (Flowable)null,
                globals);

        // Fifty entries, Name1 through Name50, each giving a return type and then its parameter
        // types in order. The last entry's return type is not a single type value: it is the
        // ListStar builtin applied to an object type followed by an array type.
        Flowable[] signatures =
        {
            signature(SerializableRecord.Name1, newInteger(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name2, newInteger(), types(new[] { newArray() })),
            signature(SerializableRecord.Name3, newInteger(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name4, newString(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name5, newString(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name6, newInteger(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name7, newString(), types(new[] { newInteger(), newInteger(), newString() })),
            signature(SerializableRecord.Name8, newInteger(), types(new[] { newInteger(), newString() })),
            signature(SerializableRecord.Name9, newInteger(), types(new[] { newInteger(), newString() })),
            signature(SerializableRecord.Name10, newInteger(), types(new[] { newInteger(), newString() })),
            signature(SerializableRecord.Name11, newInteger(), types(new[] { newInteger(), newInteger(), newInteger() })),
            signature(SerializableRecord.Name12, newInteger(), types(new[] { newInteger(), newString() })),
            signature(SerializableRecord.Name13, newInteger(), types(new[] { newInteger(), newArray() })),
            signature(SerializableRecord.Name14, newInteger(), types(new[] { newInteger(), newObject(), newObject(), newObject() })),
            signature(SerializableRecord.Name15, newInteger(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name16, newInteger(), types(new[] { newInteger(), newArray() })),
            signature(SerializableRecord.Name17, newInteger(), types(new[] { newInteger(), newArray() })),
            signature(SerializableRecord.Name18, newInteger(), types(new[] { newInteger(), newString(), newArray() })),
            signature(SerializableRecord.Name19, newInteger(), types(new[] { newInteger(), newString() })),
            signature(SerializableRecord.Name20, newString(), types(new Flowable[0])),
            signature(SerializableRecord.Name21, newInteger(), types(new[] { newString(), newString() })),
            signature(SerializableRecord.Name22, newString(), types(new[] { newString(), newString() })),
            signature(SerializableRecord.Name23, newString(), types(new[] { newString(), newString(), newString() })),
            signature(SerializableRecord.Name24, newArray(), types(new[] { newString(), newString() })),
            signature(SerializableRecord.Name25, newArray(), types(new[] { newString(), newString(), newString() })),
            signature(SerializableRecord.Name26, newVoid(), types(new[] { newString(), newString(), newString() })),
            signature(SerializableRecord.Name27, newArray(), types(new[] { newString(), newString() })),
            signature(SerializableRecord.Name28, newInteger(), types(new Flowable[0])),
            signature(SerializableRecord.Name29, newString(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name30, newObject(), types(new[] { newString() })),
            signature(SerializableRecord.Name31, newObject(), types(new[] { newObject() })),
            signature(SerializableRecord.Name32, newVoid(), types(new[] { newObject() })),
            signature(SerializableRecord.Name33, newString(), types(new[] { newObject() })),
            signature(SerializableRecord.Name34, newInteger(), types(new[] { newObject() })),
            signature(SerializableRecord.Name35, newInteger(), types(new[] { newObject() })),
            signature(SerializableRecord.Name36, newString(), types(new[] { newObject() })),
            signature(SerializableRecord.Name37, newBoolean(), types(new[] { newObject(), newObject(), newString() })),
            signature(SerializableRecord.Name38, newString(), types(new[] { newObject() })),
            signature(SerializableRecord.Name39, newVoid(), types(new[] { newObject() })),
            signature(SerializableRecord.Name40, newArray(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name41, newInteger(), types(new[] { newString(), newString(), newInteger() })),
            signature(SerializableRecord.Name42, newInteger(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name43, newString(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name44, newString(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name45, newString(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name46, newString(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name47, newString(), types(new[] { newString(), newInteger(), newInteger() })),
            signature(SerializableRecord.Name48, newString(), types(new[] { newString(), newInteger() })),
            signature(SerializableRecord.Name49, newBoolean(), types(new[] { newInteger() })),
            signature(SerializableRecord.Name50,
                      env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(list(new[] { newObject(), newArray() }), (Flowable)null, globals),
                      types(new Flowable[0]))
        };

        // BuildProgram9 runs only after the whole table has been built, so every lookup and apply
        // above happens before any made by that call.
        Flowable program = BuildProgram9(env, globals);
        // Prepending from the last entry back makes signatures[0] the head. With entries s1, s2
        // and tail P, the first pass gives (s2 . P) and the second gives (s1 s2 . P), so table
        // order is kept.
        for (int i = signatures.Length - 1; i >= 0; i--)
        {
            program = signatures[i].crossCons(program);
        }
        return program;
    }
}
}
