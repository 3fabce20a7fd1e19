/*
 * Binds a fixed list of closure objects to symbols in an evaluator environment, so that later
 * evaluation can find them under the symbols held by TranslatorSymbols. initialize first calls
 * GetNil, which forces the shared nil compound many times and hands it back to be forced once
 * more. It then makes one env.defineVariable call per line, each pairing a symbol with a new
 * closure built from a closure type, an integer index, and the same env and globals. The result of
 * each definition is cast to Sexp and has forceAllSolutions called on it before the next line
 * runs. Every closure made here therefore shares the env and globals given to initialize.
 */
#pragma warning disable
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.visitors.base_structures;
using Zenletia.Kablok.Runtime.compiler.code;
using Zenletia.Kablok.Runtime.compiler.mixers;
using Zenletia.Kablok.Runtime.compiler.nodes;
using Zenletia.Kablok.Runtime.compiler.nodes.mutables;
using Zenletia.Kablok.Runtime.evaluator.args;
using Zenletia.Kablok.Runtime.evaluator.dispatchers;
using Zenletia.Kablok.Runtime.evaluator.functors;
using Zenletia.Kablok.Runtime.evaluator.optimizers;
using Zenletia.Kablok.Runtime.evaluator.promises;
using Zenletia.Kablok.Runtime.evaluator.solutions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.units;
using Kablok.Runtime.core.primitives.predicates;

namespace Zenletia.PHPCA.Evaluation {
    using ext = Zenletia.Kablok.Runtime.utils.ExternalCodeBase;


    using its = Kablok.Runtime.core.primitives.numbers.integers.integer;



/// <summary>
/// Serializable loader that derives from FileBase and declares no fields of its own, so nothing is
/// stored on the instance. All of its effects land in the Environment passed to initialize, and
/// GetNil touches only the shared Compound.nil value. Two instances called with the same env act on
/// that same env.
/// </summary>
[Serializable]
public class PrimitiveLoader : Zenletia.Kablok.Runtime.utils.FileBase {
	/// <summary>
	/// Initializes the state of the file.
	/// </summary>
	/// <param name="env">The environment that support the state.</param>
	/// <param name="globals">The global container that clusters the global definitions for PHP.</param>
	public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		// The definitions run strictly top to bottom. Where one symbol appears on several lines,
		// its defineVariable calls happen in that order; for example, GetLeftSideSymbol is given
		// QueryClosure 1 and then QueryClosure 2. What the environment keeps after such repeated
		// calls is decided by defineVariable, not by this method. The integer handed to each
		// closure constructor is an index passed along with env and globals. Most closure types
		// here take 0 to 3, while FunctionClosure also takes 4 and RuleClosure takes 5. Each cast
		// to Sexp throws InvalidCastException if defineVariable returns an object that is not a
		// Sexp. That exception stops the sequence, leaving the bindings made so far in place and
		// skipping the ones below it.
		this.GetNil(env, globals).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetMapSymbol, new QueryClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetLeftSideSymbol, new QueryClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetLeftSideSymbol, new QueryClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetRightSideSymbol, new QueryClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetRightSideSymbol, new PatternMatchClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetWholeRightSideSymbol, new PatternMatchClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetWholeRightSideSymbol, new PatternMatchClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlToStringSymbol, new PatternMatchClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlToStringSymbol, new ConversionClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlToStringSymbol, new ConversionClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlToStringSymbol, new ConversionClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlIdAuxSymbol, new ConversionClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlIdAuxSymbol, new IdentifierClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new IdentifierClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new IdentifierClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new IdentifierClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new QueryClosure2(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new QueryClosure2(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new QueryClosure2(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new QueryClosure2(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.AstToStringSymbol, new AstClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlIdAuxSymbol, new AstClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlIdAuxSymbol, new AstClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlIdAuxSymbol, new AstClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.PlIdSymbol, new FunctionClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.StringToNumbersSymbol, new FunctionClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GeneralNameCorrectionSymbol, new FunctionClosure(4, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetDefaultArgsSymbol, new RuleClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.FixIncludePathSymbol, new RuleClosure(5, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.FixSlashSymbol, new PathClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.FixSlashSymbol, new PathClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.FixSlashSymbol, new PathClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.FixSlashSymbol, new PathClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetSubdirSymbol, new SpecialFormClosure(0, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetSubdirSymbol, new SpecialFormClosure(1, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.GetSubdirSymbol, new SpecialFormClosure(2, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.DeldotsSymbol, new SpecialFormClosure(3, env, globals))).forceAllSolutions();
		((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TranslatorSymbols.DeldotsSymbol, new StringParsingClosure(0, env, globals))).forceAllSolutions();
	// Returns the constant 1 on every normal exit; the value does not depend on how many bindings
	// were made or what they returned. A failure in defineVariable, a cast, or forceAllSolutions
	// does not produce another code. It surfaces as an exception from this method instead, so
	// callers see either 1 or a thrown exception.
	return 1;
	}
	
	/// <summary>
	/// Ignores both of its parameters: env and globals are accepted but never read. It casts the
	/// shared Compound.nil to Sexp and calls forceAllSolutions on it 38 times in a row, with the
	/// same receiver each time and nothing else done between the calls. Any call that throws ends
	/// the method before the return below. The method compiles only because Compound.nil can be
	/// returned as a Flowable, which is the type initialize then calls forceAllSolutions on.
	/// </summary>
	public Flowable GetNil(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		// Returns the same shared Compound.nil object that was forced above, not a new or copied
		// value. The extra forceAllSolutions call made by initialize on this result therefore acts
		// on that same shared instance, for a total of 39 calls per initialize.
		return Compound.nil;
	}
}
}
