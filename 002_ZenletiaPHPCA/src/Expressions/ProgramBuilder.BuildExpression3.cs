/*
 * Builds, through the environment's builtins, one long chain of 50 entries and ends it with the
 * result of BuildProgram3. Each entry is made by looking up the ListStar builtin and applying it
 * to three arguments: a symbol from SerializableRecord, one value made by applying a single
 * builtin (String, Integer, Boolean, Object, Array, Void or Long) to nil, and a Vector of zero or
 * more such values. The entries are joined with crossCons, so their order in the source is their
 * order in the chain. The same env and globals go to every lookup, every apply and BuildProgram3.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.Expressions {
    public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase {
        /// <summary>
        /// Needs an env in which ListStar, Vector and all of the String, Integer, Boolean, Object,
        /// Array, Void and Long builtins can be looked up, because every entry calls lookupVariable
        /// on them afresh rather than looking each up once. globals is passed unchanged to every
        /// apply and to BuildProgram3. The symbols are not unique: 17930, 17931, 17933 and 17936 to
        /// 17939 each appear twice, with different contents. For example, the first 17933 entry
        /// holds String and a Vector of one String, and the second holds String and a Vector of one
        /// Integer. Both copies stay in the result.
        /// </summary>
        public Flowable BuildExpression3 ( Environment env , Globals globals ) {
            // C# evaluates a receiver before the arguments of its crossCons call, so the first
            // entry (Symbol17919) is built first and BuildProgram3 runs last. Tracing the first
            // entry: String applied to nil, then Object applied to nil, which Vector wraps in a
            // one-item list, then ListStar receives (Symbol17919, that String value, that Vector).
            // Each later entry is the tail argument of the one before it, so the 49 open crossCons
            // calls are closed by the final run of parentheses. Adding or removing an entry means
            // keeping those closing parentheses matched.
            return env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17919 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17920 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17921 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17922 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17923 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17924 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17925 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17926 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17927 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17928 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.ArraySymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17929 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.ArraySymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17930 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17931 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17932 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17933 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17934 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17935 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17936 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17937 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17938 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17939 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17940 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17933 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17930 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17931 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17939 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17938 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17937 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17936 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17941 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17942 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply ( Compound.nil , null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17943 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17944 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17945 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.VoidSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17946 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17947 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17948 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17949 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17950 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17951 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17952 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17953 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.BooleanSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17954 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17955 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17956 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17957 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17958 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17959 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.LongSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17960 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.IntegerSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.LongSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons (
            env.lookupVariable ( BuiltinSymbols.ListStarSymbol ).apply (
                ((Sexp) SerializableRecord.Symbol17961 ).crossCons (
                    env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                        env.lookupVariable ( BuiltinSymbols.VectorSymbol ).apply (
                            env.lookupVariable ( BuiltinSymbols.ObjectSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.LongSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            env.lookupVariable ( BuiltinSymbols.StringSymbol ).apply ( Compound.nil , null , globals ).crossCons (
                            (Flowable) Compound.nil ) ) ) ,
                            null , globals ).crossCons ( (Flowable) Compound.nil ) ) ) ,
                null , globals ).crossCons ( BuildProgram3 ( env , globals ) )
                ) ) ) ) ) ) ) ) ) )
                ) ) ) ) ) ) ) ) ) )
                ) ) ) ) ) ) ) ) ) )
                ) ) ) ) ) ) ) ) ) )
                ) ) ) ) ) ) ) ) );
        }
    }
}
