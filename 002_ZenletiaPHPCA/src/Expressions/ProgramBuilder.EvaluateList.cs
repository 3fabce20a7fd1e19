/*
 * Builds a sequence of fifty two-element entries, each pairing a name from SerializableRecord with
 * the value produced by calling a type builtin, and joins them ahead of whatever EvaluateList3
 * yields. EvaluateList fixes the parallel name and kind tables, and ConsEvaluateListEntries walks
 * them recursively from index 0. Each entry comes from calling the environment's list builtin, so
 * the result depends on the bindings in env at call time.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;

namespace Zenletia.PHPCA.Expressions
{
    public partial class ProgramBuilder : FileBase
    {
        /// <summary>
        /// Returns the fifty entries in table order, followed by the EvaluateList3 result.
        /// </summary>
        public Flowable EvaluateList(Environment env, Globals globals)
        {
            // The two kinds are symbols, not values; each is looked up in env and applied later to
            // get the entry's second element.
            Atom text = BuiltinSymbols.StringSymbol;
            Atom number = BuiltinSymbols.IntegerSymbol;

            // Position i here pairs with position i in kinds, so both tables must stay the same
            // length and in step when entries are added or moved.
            Sexp[] names =
            {
                SerializableRecord.EvaluateListName1, SerializableRecord.EvaluateListName2, SerializableRecord.EvaluateListName3, SerializableRecord.EvaluateListName4, SerializableRecord.EvaluateListName5,
                SerializableRecord.EvaluateListName6, SerializableRecord.EvaluateListName7, SerializableRecord.EvaluateListName8, SerializableRecord.EvaluateListName9, SerializableRecord.EvaluateListName10,
                SerializableRecord.EvaluateListName11, SerializableRecord.EvaluateListName12, SerializableRecord.EvaluateListName13, SerializableRecord.EvaluateListName14, SerializableRecord.EvaluateListName15,
                SerializableRecord.EvaluateListName16, SerializableRecord.EvaluateListName17, SerializableRecord.EvaluateListName18, SerializableRecord.EvaluateListName19, SerializableRecord.EvaluateListName20,
                SerializableRecord.EvaluateListName21, SerializableRecord.EvaluateListName22, SerializableRecord.EvaluateListName23, SerializableRecord.EvaluateListName24, SerializableRecord.EvaluateListName25,
                SerializableRecord.EvaluateListName26, SerializableRecord.EvaluateListName27, SerializableRecord.EvaluateListName28, SerializableRecord.EvaluateListName29, SerializableRecord.EvaluateListName30,
                SerializableRecord.EvaluateListName31, SerializableRecord.EvaluateListName32, SerializableRecord.EvaluateListName33, SerializableRecord.EvaluateListName34, SerializableRecord.EvaluateListName35,
                SerializableRecord.EvaluateListName36, SerializableRecord.EvaluateListName37, SerializableRecord.EvaluateListName38, SerializableRecord.EvaluateListName39, SerializableRecord.EvaluateListName40,
                SerializableRecord.EvaluateListName41, SerializableRecord.EvaluateListName42, SerializableRecord.EvaluateListName43, SerializableRecord.EvaluateListName44, SerializableRecord.EvaluateListName45,
                SerializableRecord.EvaluateListName46, SerializableRecord.EvaluateListName47, SerializableRecord.EvaluateListName48, SerializableRecord.EvaluateListName49, SerializableRecord.EvaluateListName50
            };

            // Ten rows of five give exactly fifty kinds; for example, positions 20 and 21 (row
            // five, first two) are text, while 22 to 24 are number.
            Atom[] kinds =
            {
                number, number, number, number, number,
                number, number, number, number, number,
                number, number, number, number, number,
                number, number, number, number, number,
                text, text, number, number, number,
                text, text, text, text, text,
                text, text, text, text, number,
                number, text, text, text, number,
                number, number, number, number, number,
                number, number, number, text, number
            };

            // Starting at index 0 keeps the output in table order.
            return ConsEvaluateListEntries(env, globals, names, kinds, 0);
        }

        /// <summary>
        /// Recursion depth equals names.Length minus index, so fifty nested calls for the full
        /// table.
        /// </summary>
        private Flowable ConsEvaluateListEntries(Environment env, Globals globals, Sexp[] names, Atom[] kinds, int index)
        {
            if (index == names.Length)
            {
                // The end of the tables is where the EvaluateList3 result is attached as the tail.
                return EvaluateList3(env, globals);
            }

            // Builds list(name, kind()): the kind builtin is applied to nil with no arguments, and
            // its result is consed with nil to form the one-element tail after the name.
            var entry = env.lookupVariable(BuiltinSymbols.ListSymbol).apply(names[index].crossCons(env.lookupVariable(kinds[index]).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
            // The current entry goes in front of the entries from later indices.
            return entry.crossCons(ConsEvaluateListEntries(env, globals, names, kinds, index + 1));
        }
    }
}
