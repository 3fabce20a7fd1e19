/*
 * Builds a program form by putting fifty signature declarations in front of the form that
 * BuildProgram returns. Each declaration joins a symbol from SerializableRecord with a return type
 * and a parameter vector. Each of those types is made by looking up a builtin type symbol in env
 * and applying it to an empty argument list. The declare lambda passes the name, the return type
 * and the vector through the list-star builtin, and ListOf turns C# arrays into the nil-ended
 * lists the vector builtin takes. All declarations are evaluated before BuildProgram is called.
 */
using System;
using System.Collections.Generic;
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
			/// <summary>
			/// Returns a chain whose first fifty elements are the declaration forms, in the order
			/// listed below, followed by the form from BuildProgram. env and globals are captured
			/// by every lambda here, so the lookups and applications use the same environment as
			/// BuildProgram.
			/// </summary>
			public Flowable BuildProgram11(Environment env, Globals globals)
			{
				// These are lambdas rather than values, so each call looks the symbol up in env
				// again and applies it again. A type appearing twice in one signature therefore
				// comes from two separate apply calls. The lookup happens only when a lambda runs,
				// not when it is defined.
				Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
				Func<Flowable> longType = () => env.lookupVariable(BuiltinSymbols.LongSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);

				// C# evaluates the arguments left to right, so returnType and the ListOf
				// parameters are already built before this runs. The vector is made from the
				// parameters first. Then name, return type, vector and a trailing nil are chained
				// with crossCons and passed as the argument list to the list-star builtin.
				Func<Sexp, Flowable, Compound, Flowable> declare = (name, returnType, parameters) =>
					env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
						name.crossCons(returnType.crossCons(
							env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(parameters, (Flowable)null, globals).crossCons((Flowable)Compound.nil))),
						(Flowable)null, globals);

				// Every one of the fifty signatures takes an integer as its first parameter. Most
				// return void; the first four return boolean, FunctionName6 returns integer and
				// FunctionName29 returns double. The list is filled in source order, which fixes
				// the order of the type applications and of the final program.
				var declarations = new List<Flowable>
				{
					declare((Sexp)SerializableRecord.FunctionName1, booleanType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName2, booleanType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName3, booleanType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName4, booleanType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName5, voidType(), ListOf(integerType(), arrayType())),
					declare((Sexp)SerializableRecord.FunctionName6, integerType(), ListOf(integerType(), stringType(), arrayType())),
					declare((Sexp)SerializableRecord.FunctionName7, voidType(), ListOf(integerType())),
					declare((Sexp)SerializableRecord.FunctionName8, voidType(), ListOf(integerType(), integerType(), integerType(), integerType(), integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName9, voidType(), ListOf(integerType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName10, voidType(), ListOf(integerType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName11, voidType(), ListOf(integerType())),
					declare((Sexp)SerializableRecord.FunctionName12, voidType(), ListOf(integerType())),
					declare((Sexp)SerializableRecord.FunctionName13, voidType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName14, voidType(), ListOf(integerType(), stringType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName15, voidType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName16, voidType(), ListOf(integerType(), stringType(), doubleType(), doubleType(), integerType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName17, voidType(), ListOf(integerType(), stringType(), doubleType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName18, voidType(), ListOf(integerType(), stringType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName19, voidType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName20, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName21, voidType(), ListOf(integerType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName22, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName23, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName24, voidType(), ListOf(integerType(), objectType())),
					declare((Sexp)SerializableRecord.FunctionName25, voidType(), ListOf(integerType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName26, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName27, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName28, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName29, doubleType(), ListOf(integerType(), stringType())),
					declare((Sexp)SerializableRecord.FunctionName30, voidType(), ListOf(integerType())),
					declare((Sexp)SerializableRecord.FunctionName31, voidType(), ListOf(integerType())),
					declare((Sexp)SerializableRecord.FunctionName32, voidType(), ListOf(integerType(), doubleType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName33, voidType(), ListOf(integerType(), doubleType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName34, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName35, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName36, voidType(), ListOf(integerType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName37, voidType(), ListOf(integerType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName38, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName39, voidType(), ListOf(integerType(), doubleType())),
					declare((Sexp)SerializableRecord.FunctionName40, voidType(), ListOf(integerType(), longType(), longType())),
					declare((Sexp)SerializableRecord.FunctionName41, voidType(), ListOf(integerType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName42, voidType(), ListOf(integerType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName43, voidType(), ListOf(integerType(), doubleType(), doubleType(), doubleType(), doubleType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName44, voidType(), ListOf(integerType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName45, voidType(), ListOf(integerType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName46, voidType(), ListOf(integerType(), doubleType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName47, voidType(), ListOf(integerType(), doubleType(), doubleType(), doubleType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName48, voidType(), ListOf(integerType(), doubleType(), doubleType(), doubleType(), doubleType(), integerType())),
					declare((Sexp)SerializableRecord.FunctionName49, voidType(), ListOf(integerType())),
					declare((Sexp)SerializableRecord.FunctionName50, voidType(), ListOf(integerType()))
				};

				// Runs only after all fifty declarations have been evaluated, so any lookups or
				// applications inside BuildProgram happen after theirs.
				Flowable program = BuildProgram(env, globals);
				// Walks backwards so that prepending keeps the list order. For example, with
				// declarations d0, d1, d2 and program P: i=2 gives d2·P, i=1 gives d1·d2·P, and
				// i=0 gives d0·d1·d2·P. Walking forwards would reverse the declarations.
				for (int i = declarations.Count - 1; i >= 0; i--)
				{
					program = declarations[i].crossCons(program);
				}
				return program;
			}

			/// <summary>
			/// Builds a nil-ended chain from the arguments by the same backwards prepending used
			/// for the program. For example, ListOf(a, b) goes from nil to b·nil when i=1, then to
			/// a·b·nil when i=0.
			/// </summary>
			private static Compound ListOf(params Flowable[] items)
			{
				// With no items the loop does not run, and Compound.nil itself is returned as the
				// empty parameter list.
				Flowable list = (Flowable)Compound.nil;
				for (int i = items.Length - 1; i >= 0; i--)
				{
					list = items[i].crossCons(list);
				}
				// The cast needs the chain produced by crossCons, or Compound.nil when there are
				// no items, to be a Compound, because the vector builtin is given this value as
				// its argument list.
				return (Compound)list;
			}
    }
}
