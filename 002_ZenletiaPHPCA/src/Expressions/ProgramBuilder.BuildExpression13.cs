/*
 * Assembles one long linked list of fifty records in a single expression and appends to it the
 * list returned by BuildExpression5 of the same partial class. Each record is made by applying the
 * builtin bound to ListStarSymbol to three values: a member of x1x, a value for the record's
 * second slot, and a vector built by the builtin bound to VectorSymbol. Slot values come from
 * calling the builtins bound to StringSymbol, IntegerSymbol, BooleanSymbol, ArraySymbol or
 * ObjectSymbol with no arguments, or from the TypeMssql… bindings, which are used as looked up and
 * never applied. The environment and globals passed in feed every lookup and every apply call.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Expressions
{
    public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase
    {
        /// <summary>
        /// Returns the head of the record chain, so the caller gets the fifty records here first,
        /// in source order, followed by BuildExpression5's output. Every builtin is fetched again
        /// through env.lookupVariable at each use rather than cached. The result therefore depends
        /// on the bindings env holds at the moment of the call. The same globals object is threaded
        /// into each apply and into BuildExpression5.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildExpression13(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The shared empty compound serves as the argument list for every zero-argument
            // builtin call, as in StringSymbol applied to nil. It also serves as the whole
            // argument list of the vector in the z118203 record, which therefore gets an empty
            // vector.
            Compound nil = (Compound)Compound.nil;
            // The same empty compound, typed as Flowable, closes every inner crossCons chain. Each
            // record's argument list and each vector's contents end on it, so a chain of n
            // crossCons calls ending here holds exactly n items.
            Flowable end = (Flowable)Compound.nil;
            // Passed as the second argument of every apply call in this method; no call here
            // supplies anything else in that position.
            Flowable none = null;

            // Each record follows one pattern: ListStar applied to (x1x member, slot value,
            // Vector(items…)), and that record then crossCons onto everything after it. For
            // example, the m18178 record evaluates StringSymbol's builtin with nil, then
            // IntegerSymbol's builtin with nil, wraps the latter in a one-element vector, and
            // applies ListStar to the list (x1x.m18178, string value, that vector). C# evaluates a
            // receiver before its argument, so records are built top to bottom and
            // BuildExpression5 runs last. To add a record, insert another ListStar…crossCons(
            // block and one more closing parenthesis before the semicolon.
            return
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18166).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(end)))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118167).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18168).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118169).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18170).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118171).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18172).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118173).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18174).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118175).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18176).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118177).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18178).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118179).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18180).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118181).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18182).crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118183).crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18184).crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118185).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18186).crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118187).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18188).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118189).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18190).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118191).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18192).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118193).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18194).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118195).crossCons(
                    env.lookupVariable(BuiltinSymbols.TypeMssqlConnectResource).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18196).crossCons(
                    env.lookupVariable(BuiltinSymbols.TypeMssqlPconnectResource).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(end))),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118197).crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlConnectResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18198).crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.TypeMssqlConnectResource).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118199).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18200).crossCons(
                    env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(env.lookupVariable(BuiltinSymbols.TypeMssqlConnectResource).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118201).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlConnectResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18202).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118203).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        nil,
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18204).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118205).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18206).crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118207).crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(end),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18208).crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118209).crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18210).crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118211).crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18212).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118213).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.m18214).crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp)x1x.z118215).crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource).crossCons(env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(nil, none, globals).crossCons(end)),
                        none, globals).crossCons(end))), none, globals).crossCons(
                BuildExpression5(env, globals)))))))))))))))))))))))))))))))))))))))))))))))))));
        }
    }
}
