/*
 * Builds a long chain of S-expression values by calling the list and integer builtins bound in the
 * given environment, then passes the end of the chain to BuildSexpList2. For each of fifty
 * SerializableRecord members, named z120035 through m20084 with alternating name prefixes, it asks
 * the list builtin to build a value from two items: that member and the integer builtin's result.
 * It joins those values one after another with crossCons. The only state it uses is the
 * Environment and Globals passed in, which go to every builtin call and on to BuildSexpList2.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.helpers.names;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Expressions
{
	public partial class ProgramBuilder : FileBase
	{
		/// <summary>
		/// Returns the first link of the chain as a Flowable, and the chain ends in whatever
		/// BuildSexpList2 returns for the same env and globals, so work on the end of the chain
		/// belongs in that method. Both builtins are looked up by symbol in env once for each
		/// entry, a hundred lookups in all. Whatever ListSymbol and IntegerSymbol are bound to in
		/// env at call time therefore decides every element, and a different binding changes all
		/// fifty entries.
		/// </summary>
		public Flowable BuildSexpList(Environment env, Globals globals)
		{
			// Each entry has the same shape. The integer builtin is applied to an empty argument
			// list (Compound.nil) with null as its second argument. Its result is crossConsed onto
			// nil. The cast record then calls crossCons with that list, and the list builtin is
			// applied to the result. C# evaluates left to right, so the fifty list-builtin calls
			// run in source order, z120035 first and m20084 last, and then BuildSexpList2 runs.
			// Only after that do the linking crossCons calls run, starting with m20084's value
			// onto BuildSexpList2's result and working out to z120035's.
			return env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120035).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20036).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120037).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20038).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120039).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20040).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120041).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20042).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120043).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20044).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120045).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20046).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120047).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20048).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120049).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20050).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120051).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20052).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120053).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20054).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120055).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20056).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120057).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20058).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120059).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20060).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120061).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20062).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120063).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20064).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120065).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20066).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120067).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20068).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120069).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20070).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120071).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20072).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120073).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20074).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120075).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20076).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120077).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20078).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120079).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20080).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120081).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20082).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.z120083).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			env.lookupVariable(BuiltinSymbols.ListSymbol).apply(
				((Sexp)SerializableRecord.m20084).crossCons(
					env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
				null, globals).crossCons(
			BuildSexpList2(env, globals)))))))))))))))))))))))))))))))))))))))))))))))))));
		}
	}
}
