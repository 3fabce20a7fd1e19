/*
 * Builds a chain of function signature descriptions in front of the value produced by
 * TranslateExpression. ExpandQuasiquote looks up the list-star, vector and type builtins in the
 * given environment, wraps each in a delegate, and passes them to DescribeSignature once per
 * entry. DescribeSignature turns one name, one return type and its parameter types into a single
 * value by way of ConsValues. The finished descriptions are then linked with crossCons ahead of
 * the translated expression, keeping the array order. Every builtin is resolved through env when
 * its delegate runs, so env must bind all the symbols used here before the method is called.
 */
namespace Zenletia.PHPCA.Expressions {
    using System;
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    
    public partial class ProgramBuilder: Zenletia.Kablok.Runtime.utils.FileBase {
        /// <summary>
        /// Returns a chain whose links are the fifty signature descriptions, in array order, and
        /// whose final tail is the TranslateExpression result. Both env and globals are captured by
        /// the delegates below and are also passed to TranslateExpression.
        /// </summary>
        public Flowable ExpandQuasiquote(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // listStar and vector forward an argument list to the builtins bound to those symbols.
            // The lookup runs on every invocation, not once here, so each call sees the binding
            // that env holds at that moment.
            Func<Compound, Flowable> listStar = args => env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(args, (Flowable)null, globals);
            Func<Compound, Flowable> vector = args => env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(args, (Flowable)null, globals);
            // Each type delegate calls its builtin with the nil argument list to produce a type
            // value. Because these are delegates rather than values, DescribeSignature invokes
            // them again for every position they fill, so stringType alone runs many times.
            Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            Func<Flowable> doubleType = () => env.lookupVariable(BuiltinSymbols.DoubleSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);

            // In each entry the argument after the name is the return type, and the rest are
            // parameter types in order. For example, FunctionName02 returns a string and takes one
            // integer. FunctionName49 takes no parameters, which gives an empty parameter vector.
            // Entries are built in array order, so the builtins are invoked in that order too.
            Flowable[] signatures = {
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName01, integerType, stringType, stringType, objectType, objectType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName02, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName03, integerType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName04, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName05, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName06, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName07, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName08, stringType, stringType, integerType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName09, arrayType, stringType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName10, stringType, stringType, arrayType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName11, stringType, stringType, arrayType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName12, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName13, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName14, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName15, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName16, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName17, arrayType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName18, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName19, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName20, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName21, integerType, stringType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName22, integerType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName23, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName24, stringType, stringType, integerType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName25, stringType, stringType, integerType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName26, stringType, stringType, stringType, integerType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName27, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName28, integerType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName29, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName30, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName31, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName32, stringType, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName33, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName34, integerType, stringType, stringType, doubleType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName35, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName36, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName37, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName38, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName39, objectType, objectType, objectType, objectType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName40, stringType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName41, stringType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName42, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName43, stringType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName44, stringType, objectType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName45, voidType, stringType, arrayType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName46, stringType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName47, objectType, stringType, integerType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName48, integerType, stringType, stringType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName49, arrayType),
                DescribeSignature(listStar, vector, (Sexp)SerializableRecord.FunctionName50, integerType, stringType, stringType)
            };

            // The translated expression is computed before any linking and becomes the innermost
            // tail, after the last signature.
            Flowable result = TranslateExpression(env, globals);
            // Linking runs from the last index down so that the first entry ends up outermost.
            // With 50 entries, i goes from 49 to 0, producing signatures[0] · (signatures[1] · ( …
            // signatures[49] · result)).
            for (int i = signatures.Length - 1; i >= 0; i--) {
                result = signatures[i].crossCons(result);
            }
            return result;
        }

        /// <summary>
        /// The list-star and vector delegates are taken as parameters because the method is static
        /// and has no access to env or globals itself.
        /// </summary>
        private static Flowable DescribeSignature(Func<Compound, Flowable> listStar, Func<Compound, Flowable> vector, Sexp name, Func<Flowable> returnType, params Func<Flowable>[] parameterTypes) {
            // The return type is evaluated before the parameter types, which are then evaluated
            // left to right. This fixes the order of the builtin calls for each entry.
            Flowable returned = returnType();
            Flowable[] values = new Flowable[parameterTypes.Length];
            for (int i = 0; i < parameterTypes.Length; i++) {
                values[i] = parameterTypes[i]();
            }
            // The parameter types become one vector value, so every description has the same
            // three-item shape whatever the parameter count.
            Flowable parameters = vector(ConsValues(values));
            // The argument list passed to list-star is the name, then the return type, then the
            // parameter vector, ending in nil. For FunctionName13, that is the name, a string type
            // and a vector holding one string type.
            return listStar(name.crossCons(returned.crossCons(parameters.crossCons((Flowable)Compound.nil))));
        }

        /// <summary>
        /// Links the values with crossCons into a nil-terminated list in their array order. For
        /// example, [a, b, c] gives a · (b · (c · nil)).
        /// </summary>
        private static Compound ConsValues(Flowable[] values) {
            // The empty case must return early because the final step reads values[0], which would
            // throw IndexOutOfRangeException on a zero-length array.
            if (values.Length == 0) {
                return (Compound)Compound.nil;
            }
            Flowable rest = (Flowable)Compound.nil;
            // The loop stops above index 0 and builds the tail from the last element back. For [a,
            // b, c], rest becomes c · nil, then b · (c · nil).
            for (int i = values.Length - 1; i > 0; i--) {
                rest = values[i].crossCons(rest);
            }
            // The first element is linked outside the loop to complete the list. A single-element
            // array skips the loop and yields a · nil.
            return values[0].crossCons(rest);
        }
    }
}
