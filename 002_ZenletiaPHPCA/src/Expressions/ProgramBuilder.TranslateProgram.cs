/*
 * Builds one runtime value for a translated program by putting fifty function signatures in front
 * of the expression returned by BuildFileExpression. Each signature comes from runtime builtins
 * looked up in the given environment. A per-type builtin yields each type value, the vector
 * builtin groups parameter types, and the list-star builtin combines a name, a return type and the
 * parameter vector. All calls pass the same environment and globals, so those builtins must
 * already be bound in env before TranslateProgram runs. Each use of a type helper calls its
 * builtin again rather than reusing an earlier result.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.combinations;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.symbol;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.builtins;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace Zenletia.PHPCA.Expressions
{
    public partial class ProgramBuilder : FileBase
    {
        /// <summary>
        /// Returns the file expression with the signature values chained before it. The signature
        /// table is fixed, so these entries come first in the order written below, whatever the
        /// file contains.
        /// </summary>
        public Flowable TranslateProgram(Environment env, Globals globals)
        {
            // Each row pairs a name from SerializableRecord with a return type and a vector of
            // parameter types. A row whose VectorOf call gets no types, such as FunctionName03,
            // describes a function with no parameters. Adding a row needs only a new entry here,
            // because the loop below reads the array length.
            Flowable[] signatures = new Flowable[]
            {
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName01, StringType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName02, StringType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName03, ArrayType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName04, ArrayType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName05, ArrayType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName06, ArrayType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName07, ArrayType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName08, ObjectType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName09, ObjectType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName10, ObjectType(env, globals), VectorOf(env, globals, IntegerType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName11, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName12, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName13, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName14, VoidType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName15, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName16, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName17, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName18, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName19, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName20, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName21, ObjectType(env, globals), VectorOf(env, globals, ObjectType(env, globals), BooleanType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName22, ObjectType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName23, StringType(env, globals), VectorOf(env, globals, ObjectType(env, globals), IntegerType(env, globals), ObjectType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName24, IntegerType(env, globals), VectorOf(env, globals, StringType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName25, StringType(env, globals), VectorOf(env, globals, ObjectType(env, globals), ObjectType(env, globals), IntegerType(env, globals), IntegerType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName26, StringType(env, globals), VectorOf(env, globals, ObjectType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName27, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals), IntegerType(env, globals), ArrayType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName28, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals), IntegerType(env, globals), ArrayType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName29, StringType(env, globals), VectorOf(env, globals, IntegerType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName30, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals), BooleanType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName31, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName32, BooleanType(env, globals), VectorOf(env, globals, BooleanType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName33, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName34, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName35, BooleanType(env, globals), VectorOf(env, globals, IntegerType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName36, BooleanType(env, globals), VectorOf(env, globals, ObjectType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName37, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName38, BooleanType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName39, ObjectType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName40, BooleanType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName41, BooleanType(env, globals), VectorOf(env, globals)),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName42, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals), ArrayType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName43, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName44, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName45, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName46, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName47, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName48, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName49, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals), StringType(env, globals))),
                Signature(env, globals, (Sexp) SerializableRecord.FunctionName50, BooleanType(env, globals), VectorOf(env, globals, StringType(env, globals)))
            };

            // The file expression is built after all the signatures, so any builtin calls it makes
            // come after the ones made for the signatures.
            Flowable program = BuildFileExpression(env, globals);
            // Walking from the last index down to zero matters because each crossCons puts its
            // receiver in front of the current program. For signatures A, B and file expression P,
            // i = 1 gives B before P, and then i = 0 puts A before that, leaving A, B, P in
            // written order. A forward loop would reverse the fifty signatures.
            for (int i = signatures.Length - 1; i >= 0; i--)
            {
                // program is reassigned on each pass, so the value returned by crossCons, not the
                // earlier one, carries the growing chain.
                program = signatures[i].crossCons(program);
            }
            // With an empty signatures array the loop would not run, and the bare file expression
            // would be returned.
            return program;
        }

        /// <summary>
        /// Combines name, return type and parameter vector by applying the environment's list-star
        /// builtin to a three-element argument list. Every entry in the table above is laid out in
        /// this order: name, return type, parameter types.
        /// </summary>
        private static Flowable Signature(Environment env, Globals globals, Sexp name, Flowable returnType, Flowable parameterTypes)
        {
            // The argument list is built inside out: parameterTypes is consed onto Compound.nil
            // first, then returnType, then name, giving name, returnType, parameterTypes. The null
            // second argument to apply is passed the same way in every builtin call in this file.
            return env.lookupVariable(BuiltinSymbols.ListStarSymbol)
                .apply(
                    name.crossCons(
                        returnType.crossCons(
                            parameterTypes.crossCons(Compound.nil))),
                    null,
                    globals);
        }

        /// <summary>
        /// Gathers any number of type values into a vector by applying the vector builtin. With no
        /// arguments, elementTypes is an empty array, the loop is skipped, and the builtin is
        /// applied to Compound.nil.
        /// </summary>
        private static Flowable VectorOf(Environment env, Globals globals, params Flowable[] elementTypes)
        {
            Compound elements = Compound.nil;
            // This is the same backward walk as in TranslateProgram, so the first element type
            // ends up first in the list. For (String, Integer) the list grows to (Integer) and
            // then to (String Integer).
            for (int i = elementTypes.Length - 1; i >= 0; i--)
            {
                elements = elementTypes[i].crossCons(elements);
            }
            // The built list is passed as the argument list, so each element type becomes a
            // separate argument to the vector builtin.
            return env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(elements, null, globals);
        }

        /// <summary>
        /// Each type helper looks up its builtin symbol and applies it with no arguments, returning
        /// whatever value that builtin produces. Calling a helper twice makes two separate apply
        /// calls.
        /// </summary>
        private static Flowable StringType(Environment env, Globals globals)
        {
            return env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals);
        }

        private static Flowable IntegerType(Environment env, Globals globals)
        {
            return env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals);
        }

        private static Flowable BooleanType(Environment env, Globals globals)
        {
            return env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals);
        }

        /// <summary>
        /// Besides serving as a return type, ObjectType also appears among parameter types, for
        /// example as the first argument of FunctionName21 and as two arguments of FunctionName25.
        /// </summary>
        private static Flowable ObjectType(Environment env, Globals globals)
        {
            return env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals);
        }

        private static Flowable ArrayType(Environment env, Globals globals)
        {
            return env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals);
        }

        private static Flowable VoidType(Environment env, Globals globals)
        {
            // Used only once, as the return type of FunctionName14, and it follows the same
            // zero-argument pattern as the other helpers.
            return env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals);
        }
    }
}
