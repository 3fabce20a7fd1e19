/*
 * Builds a long chain of small entries by running builtins looked up in the given environment,
 * then ends that chain with the result of EvaluateList. Each entry applies whatever env binds to
 * ListSymbol to a two-item argument: a SerializableRecord field, then the result of applying the
 * IntegerSymbol or DoubleSymbol binding to an empty argument list. The entries are joined with
 * crossCons, and each call takes the rest of the chain as its argument. The same env and globals
 * go to every lookup, every apply and EvaluateList, so all of them work against one shared state.
 */
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.grammar;
using Zenletia.Kablok.Runtime.parser.grammar.nonterminals;
using Zenletia.Kablok.Runtime.runners;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.closures;
using Zenletia.Kablok.Runtime.evaluator.iterators;
using Zenletia.Kablok.Runtime.evaluator.iterators.previews;
using Zenletia.Kablok.Runtime.evaluator.iterators.maps;
using Zenletia.Kablok.Runtime.evaluator.iterators.instrumentators;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.compiler.optimizers;
using Zenletia.Kablok.Runtime.exceptions.evaluator;
using Zenletia.Kablok.Runtime.exceptions.grammar;
using Zenletia.Kablok.Runtime.interpreter;
using Zenletia.Kablok.Runtime.interpreter.primitives;
using Zenletia.Kablok.Runtime.interpreter.primitives.predefined;
using Zenletia.Kablok.Runtime.interpreter.refiners;
using Zenletia.Kablok.Runtime.parser.streamers;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.generator;
using Zenletia.Kablok.Runtime.evaluator.environments;
namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : Zenletia.Kablok.Runtime.utils.FileBase
	{
		/// <summary>
		/// Returns fifty entries chained ahead of EvaluateList's output. The SerializableRecord
		/// fields alternate between the m and z prefixes, from m19882 through z119931, and each is
		/// used once, by one entry. C# evaluates a receiver before its argument, so the lookups and
		/// applies run in source order: the m19882 entry first, then z119883, and so on, with
		/// EvaluateList(env, globals) called last. Nothing here catches exceptions, so a failure in
		/// any lookup or apply ends the build before any later entry or EvaluateList runs. Every
		/// apply gets null as its second argument and the caller's globals as its third.
		/// </summary>
		public Flowable Evaluate2 (Environment env, Globals globals)		
		{
// The field number picks the builtin for each entry: 19882 to 19896 (15 entries) use
// IntegerSymbol, 19897 to 19913 (17) use DoubleSymbol, and 19914 to 19931 (18) use IntegerSymbol
// again, giving 15 + 17 + 18 = 50. Tracing the first entry: the IntegerSymbol binding is applied
// to Compound.nil, and crossCons on that result gets Compound.nil. m19882.crossCons then gets that
// value, which forms the argument for the ListSymbol apply. crossCons on that apply's result then
// receives the whole remaining chain. Each entry leaves one crossCons parenthesis open until the
// closing run at the end, so adding or removing an entry means changing that run by one.
return env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19882).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119883).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19884).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119885).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19886).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119887).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19888).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119889).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19890).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119891).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19892).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119893).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19894).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119895).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19896).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119897).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19898).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119899).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19900).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119901).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19902).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119903).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19904).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119905).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19906).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119907).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19908).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119909).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19910).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119911).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19912).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119913).crossCons(
        env.lookupVariable(BuiltinSymbols.DoubleSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19914).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119915).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19916).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119917).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19918).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119919).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19920).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119921).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19922).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119923).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19924).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119925).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19926).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119927).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19928).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119929).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.m19930).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
		env.lookupVariable(BuiltinSymbols.ListSymbol).apply((SerializableRecord.z119931).crossCons(
        env.lookupVariable(BuiltinSymbols.IntegerSymbol).
		
apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(
EvaluateList(env, globals)))))))))))))))))))))))))))))))))))))))))))))))))));}

	}

}
