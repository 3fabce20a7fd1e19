/*
 * Builds a chain of function signature entries and places it in front of the chain returned by
 * m18624. Each entry combines a SerializableRecord symbol, a return type and a vector of parameter
 * types. Every type value, the vector and the entry itself come from builtins looked up in the
 * environment and applied with the shared globals. ToList turns C# arrays into nil-terminated
 * lists so they can be passed to those builtins as argument lists.
 */
using System.Collections.Generic;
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
        /// Looks up every builtin symbol and applies it during this call, so env must already bind
        /// the object, string, integer, long, boolean, array, void, vector and list* symbols. The
        /// result is 50 signature entries in the order they are added, followed by the chain from
        /// m18624.
        /// </summary>
        public Flowable BuildForm2(Environment env, Globals globals)
        {
            // Each type is a thunk rather than a stored value. Every call repeats the lookup and
            // applies the builtin to an empty argument list with a null second argument, so an
            // entry that names a type twice gets two separate apply results.
            System.Func<Flowable> objectType = () => env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            System.Func<Flowable> stringType = () => env.lookupVariable(BuiltinSymbols.StringSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            System.Func<Flowable> integerType = () => env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            System.Func<Flowable> longType = () => env.lookupVariable(BuiltinSymbols.LongSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            System.Func<Flowable> booleanType = () => env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            System.Func<Flowable> arrayType = () => env.lookupVariable(BuiltinSymbols.ArraySymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            System.Func<Flowable> voidType = () => env.lookupVariable(BuiltinSymbols.VoidSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
            // The array passes through ToList, so array order is parameter order in the list given
            // to the vector builtin.
            System.Func<Flowable[], Flowable> vector = types => env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(ToList(types), (Flowable)null, globals);
            // Consing onto nil from the right builds the three-element argument list (name
            // returnType parameterTypes), which goes to the list* builtin with the parameter
            // vector as its last argument.
            System.Func<Sexp, Flowable, Flowable, Flowable> signature = (name, returnType, parameterTypes) =>
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(name.crossCons(returnType.crossCons(parameterTypes.crossCons((Flowable)Compound.nil))), (Flowable)null, globals);

            // Entries are collected first and linked afterwards because the chain below is
            // assembled from its last entry backwards.
            var signatures = new List<Flowable>();
            // Each entry reads as name, return type, then parameter types. This one declares a
            // boolean result and four parameters: object, string, string and array. Some entries
            // share an identical shape, such as the three with boolean result and parameters
            // string, string, object, integer. For those, only the symbol tells them apart.
            signatures.Add(signature((Sexp)SerializableRecord.m18574, booleanType(), vector(new[] { objectType(), stringType(), stringType(), arrayType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118575, booleanType(), vector(new[] { objectType(), objectType(), stringType(), arrayType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18576, integerType(), vector(new[] { objectType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118577, voidType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18578, integerType(), vector(new[] { stringType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118579, booleanType(), vector(new[] { stringType(), longType(), stringType(), arrayType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18580, booleanType(), vector(new[] { stringType(), stringType(), objectType(), arrayType(), longType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118581, booleanType(), vector(new[] { stringType(), stringType(), objectType(), objectType(), arrayType(), longType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18582, booleanType(), vector(new[] { stringType(), stringType(), objectType(), objectType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118583, booleanType(), vector(new[] { stringType(), stringType(), objectType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18584, booleanType(), vector(new[] { stringType(), objectType(), objectType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118585, booleanType(), vector(new[] { stringType(), stringType(), objectType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18586, booleanType(), vector(new[] { stringType(), stringType(), objectType(), integerType() })));
            // An empty array becomes nil in ToList, which gives a signature with no parameters.
            signatures.Add(signature((Sexp)SerializableRecord.z118587, objectType(), vector(new Flowable[0])));
            signatures.Add(signature((Sexp)SerializableRecord.m18588, booleanType(), vector(new[] { stringType(), objectType(), objectType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118589, integerType(), vector(new[] { stringType(), stringType(), objectType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18590, integerType(), vector(new[] { stringType(), objectType(), objectType(), arrayType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118591, booleanType(), vector(new[] { stringType(), objectType(), stringType(), objectType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18592, integerType(), vector(new[] { stringType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118593, integerType(), vector(new[] { stringType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18594, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118595, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18596, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118597, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18598, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118599, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18600, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118601, integerType(), vector(new[] { integerType(), stringType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18602, integerType(), vector(new[] { integerType(), stringType(), stringType(), integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118603, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18604, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118605, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18606, integerType(), vector(new[] { integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118607, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18608, integerType(), vector(new[] { integerType(), arrayType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118609, stringType(), vector(new[] { integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18610, stringType(), vector(new[] { integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118611, integerType(), vector(new[] { integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18612, objectType(), vector(new[] { integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118613, stringType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18614, integerType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118615, voidType(), vector(new[] { stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18616, integerType(), vector(new[] { stringType(), stringType(), stringType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118617, voidType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18618, integerType(), vector(new[] { integerType(), integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118619, integerType(), vector(new[] { integerType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18620, integerType(), vector(new[] { integerType(), arrayType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118621, stringType(), vector(new[] { integerType() })));
            signatures.Add(signature((Sexp)SerializableRecord.m18622, integerType(), vector(new[] { integerType(), stringType() })));
            signatures.Add(signature((Sexp)SerializableRecord.z118623, integerType(), vector(new[] { integerType(), arrayType(), stringType(), integerType() })));

            // The chain from m18624 becomes the tail, so the signatures are placed in front of it
            // rather than replacing it.
            Flowable result = m18624(env, globals);
            // Walking from the last index down to zero keeps the order in which entries were
            // added. With entries a, b, c and tail T, the steps give (c . T), then (b c . T), then
            // (a b c . T).
            for (int i = signatures.Count - 1; i >= 0; i--)
            {
                // Each step conses one entry onto the chain built so far; the list of entries
                // itself is left unchanged.
                result = signatures[i].crossCons(result);
            }
            return result;
        }

        /// <summary>
        /// Converts an array into a proper list ending in nil, the form that apply expects for its
        /// arguments. An array of length zero yields nil itself.
        /// </summary>
        private static Compound ToList(Flowable[] items)
        {
            // Starting from nil terminates the finished list and lets the empty case pass through
            // the loop without a separate branch.
            Flowable list = (Flowable)Compound.nil;
            // Iterating backwards conses each element in front of the remainder already built, so
            // the first array element ends up at the head. For {x, y}, the list goes from nil to
            // (y) to (x y).
            for (int i = items.Length - 1; i >= 0; i--)
            {
                list = items[i].crossCons(list);
            }
            return (Compound)list;
        }
    }
}
