/*
 * Builds one Flowable list that puts a table of fifty three-element entries in front of whatever
 * BuildForms produces for the same environment and globals. BuildProgram14 first resolves the
 * list-star and vector builders and seven other built-in values from env. It then assembles each
 * entry by passing list-star a SerializableRecord value, a type value and a vector of type values.
 * Type values come from applying a looked-up builtin with an empty argument list and no stream;
 * the dummy object class is the one exception and goes in as looked up. The entries are then
 * prepended in array order, so the combined list starts with the entries and ends with the
 * BuildForms result.
 */
namespace Zenletia.PHPCA.Expressions {
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    public partial class ProgramBuilder : FileBase {
        /// <summary>
        /// The body uses only locals, so each call rebuilds all fifty entries and calls BuildForms
        /// again. It reads env only through lookupVariable and passes globals to every apply call
        /// and to BuildForms.
        /// </summary>
        public Flowable BuildProgram14(Environment env, Globals globals) {
            // This is the empty argument list given to every type builtin's apply call, so none of
            // the type values below is built with arguments. It is the same nil value as end, held
            // under a Compound-typed name for use in the argument position.
            var noArgs = (Compound)Compound.nil;
            // This null stream is passed as the stream argument of every apply call in the method,
            // including the list-star and vector calls. No call here supplies a stream.
            var noStream = (Flowable)null;
            // This terminates every crossCons chain. Entries, vector contents and the inner
            // integer/array pair are each built by consing onto end, so each list ends in nil.
            // Example: an integer value crossCons'd onto an array value crossCons'd onto end gives
            // the two-element list (integer array).
            var end = (Flowable)Compound.nil;

            // Every entry is the result of applying this builder to a three-element list. One
            // entry also applies it to a nested two-element list of an integer value and an array
            // value, which then sits as the last item inside that entry's vector.
            var listStar = env.lookupVariable(BuiltinSymbols.ListStarSymbol);
            // This wraps the type-value list of each entry. Its input has one to eight elements
            // here, and the surrounding list-star call places the vector result in the third
            // position of the entry.
            var vector = env.lookupVariable(BuiltinSymbols.VectorSymbol);
            // The six builtins looked up from here through the void lookup are never placed into
            // an entry directly. Each use applies them with noArgs, noStream and globals, and the
            // result of that call is what goes into the list. Integer values appear both in the
            // second position and inside vectors.
            var integerType = env.lookupVariable(BuiltinSymbols.IntegerSymbol);
            // String values appear only inside vectors, never in the second position of an entry.
            var stringType = env.lookupVariable(BuiltinSymbols.StringSymbol);
            // Object values fill the second position of nine entries. They are also the only
            // values in the third entry's eight-element vector.
            var objectType = env.lookupVariable(BuiltinSymbols.ObjectSymbol);
            var arrayType = env.lookupVariable(BuiltinSymbols.ArraySymbol);
            // Boolean values appear in the second position of many entries and as the last vector
            // element in several others.
            var booleanType = env.lookupVariable(BuiltinSymbols.BooleanSymbol);
            // Void values appear only in the second position of entries, never inside a vector.
            var voidType = env.lookupVariable(BuiltinSymbols.VoidSymbol);
            // Unlike the six type builtins above, this value goes into entries exactly as looked
            // up, without an apply call. Only two entries use it, both in the second position
            // before a vector of three object values.
            var dummyObjectClass = env.lookupVariable(BuiltinSymbols.DummyObjectClass);

            // Each entry: (name returnType (parameter types...))
            var signatures = new[] {
                listStar.apply(((Sexp)SerializableRecord.m18982).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end)))))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118983).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)))))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18984).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end)))))))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118985).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end))))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18986).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118987).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(listStar.apply(integerType.apply(noArgs, noStream, globals).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end)))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18988).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end)))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118989).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18990).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118991).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18992).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118993).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18994).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(end)))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118995).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18996).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(end)))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118997).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(end)))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m18998).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(end)))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z118999).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19000).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119001).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19002).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119003).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19004).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119005).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19006).crossCons(voidType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119007).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19008).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119009).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19010).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119011).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19012).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119013).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19014).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119015).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19016).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119017).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19018).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119019).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19020).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119021).crossCons(dummyObjectClass.crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19022).crossCons(dummyObjectClass.crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119023).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19024).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119025).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19026).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(stringType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119027).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19028).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(vector.apply(integerType.apply(noArgs, noStream, globals).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119029).crossCons(arrayType.apply(noArgs, noStream, globals).crossCons(vector.apply(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end)), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.m19030).crossCons(booleanType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(end), noStream, globals).crossCons(end))), noStream, globals),
                listStar.apply(((Sexp)SerializableRecord.z119031).crossCons(integerType.apply(noArgs, noStream, globals).crossCons(vector.apply(arrayType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(objectType.apply(noArgs, noStream, globals).crossCons(end))), noStream, globals).crossCons(end))), noStream, globals)
            };

            // BuildForms runs only after every entry has been built, so all apply calls above
            // happen before it. Its result becomes the tail that the loop below conses onto, and
            // the entries are placed in front of it unchanged.
            Flowable program = BuildForms(env, globals);
            // The loop walks the array from the last index down so that prepending keeps array
            // order. With entries [a, b] and forms F, i = 1 gives b then F, and i = 0 gives a, b,
            // then F. Walking forward would reverse the entries. With fifty entries, i runs from
            // 49 to 0.
            for (int i = signatures.Length - 1; i >= 0; i--)
                program = signatures[i].crossCons(program);
            // This returns the head of the combined list. Its first element is the entry built
            // from SerializableRecord.m18982, followed by the other forty-nine entries in array
            // order and then the BuildForms result.
            return program;
        }
    }
}
