/*
 * Initializes the solved-types module in one environment. It runs BuildSegments, defines the
 * solved-types constructor, creates one instance under *solved-types*, and installs module-level
 * record-type and recall-type closures. Each step is forced with forceAllSolutions, in this order,
 * so its definitions take effect at once.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.primitive;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures4 {
	[System.Serializable]
	public class SolvedTypesModule : Zenletia.Kablok.Runtime.utils.FileBase {
		public int initialize(Environment env,Globals globals) {
			BuildSegments(env,globals).forceAllSolutions();
			// solved-types must be bound before the next statement applies it with no arguments,
			// which is the only argument list its match accepts.
			SolvedTypesConstructor.DefineSolvedTypes(Symbols.SolvedTypesSymbol,env,globals).forceAllSolutions();
			((Sexp)env.defineVariable(Symbols.SolvedTypesStarSymbol,env.lookupVariable(Symbols.SolvedTypesSymbol).apply(Compound.nil,(Flowable)null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(Symbols.RecordTypeSymbol,new BindingClosure(0,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(Symbols.RecallTypeSymbol,new BindingClosure(1,env,globals))).forceAllSolutions();
			// Returns 1 whatever the steps produced.
			return 1;
		}
		public Flowable BuildSegments(Environment env,Globals globals) {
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
			// Applies whatever segment is bound to in env, with no arguments, so segment must
			// already be defined when initialize runs.
			return env.lookupVariable(Symbols.SegmentSymbol).apply(Compound.nil,(Flowable)null,globals);
		}
	}
}
