/*
 * Builds one flowable list made of fifty entries, one per SerializableRecord symbol, followed by
 * whatever BuildSexpList returns for the same environment. ApplyListToSymbol produces each entry
 * by calling the function bound to the list builtin with a two-element argument list: the symbol,
 * then the result of calling the integer builtin with no arguments. EvaluateList3 first evaluates
 * every entry in symbol order and only then calls BuildSexpList. It then prepends the entries
 * back-to-front onto that tail, so the final sequence keeps the array's order. Both methods take
 * env and globals and look up the builtins through env on every call.
 */
namespace Zenletia.PHPCA.Expressions {
    public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase {
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateList3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // The order of this array sets the order of the entries in the result. Both loops
            // below use symbols.Length, so adding or removing a symbol here needs no other edit.
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp[] symbols = new Zenletia.Kablok.Runtime.parser.sexpressions.Sexp[] {
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol01,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol02,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol03,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol04,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol05,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol06,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol07,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol08,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol09,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol10,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol11,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol12,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol13,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol14,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol15,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol16,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol17,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol18,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol19,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol20,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol21,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol22,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol23,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol24,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol25,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol26,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol27,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol28,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol29,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol30,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol31,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol32,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol33,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol34,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol35,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol36,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol37,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol38,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol39,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol40,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol41,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol42,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol43,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol44,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol45,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol46,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol47,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol48,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol49,
                (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SerializableRecord.Symbol50
            };

            // All entries are evaluated before the tail is built. Any effect the list or integer
            // functions have on globals therefore happens in symbol order, before BuildSexpList
            // runs.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable[] entries = new Zenletia.Kablok.Runtime.evaluator.streams.Flowable[symbols.Length];
            for (int i = 0; i < symbols.Length; i++) {
                // Nothing is cached between iterations. Each call repeats both variable lookups
                // and calls the integer builtin again, so the entries can differ if those bindings
                // or globals change between calls.
                entries[i] = ApplyListToSymbol(env, globals, symbols[i]);
            }

            // This value is the tail of the chain, and every entry is prepended in front of it.
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = BuildSexpList(env, globals);
            // The loop walks backward so entries[0] ends up first. With entries A, B and tail T, i
            // = 1 gives B·T, then i = 0 gives A·B·T. A forward loop would reverse the entries.
            for (int i = entries.Length - 1; i >= 0; i--) {
                // The receiver becomes the head and the argument becomes the tail, the same way
                // ApplyListToSymbol builds its argument list.
                result = entries[i].crossCons(result);
            }
            // The result holds the fifty entries followed by every element of the BuildSexpList
            // result.
            return result;
        }

        /// <summary>
        /// The argument list is built inside out: the integer result is consed onto Compound.nil,
        /// then the symbol is consed in front, giving (symbol, integerResult). The integer builtin
        /// gets Compound.nil as its arguments, meaning an empty list, and both apply calls pass
        /// null as their second parameter.
        /// </summary>
        private Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyListToSymbol(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp symbol) =>
            env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
                symbol.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals)
                        .crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,
                globals);
    }
}
