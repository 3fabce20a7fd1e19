/*
 * Evaluates a rule as a closure whose numeric id picks one of four clauses. Each clause matches
 * its argument list, then runs a body in the closure's environment extended with the bindings the
 * match made. Ids 0 and 1 accept only an empty list: id 0 hands off to a fresh id-1 closure, and
 * id 1 caches IsFromUser in Temp, tests it with IsNull and branches through ifmethod labels 348
 * and 347. Ids 3 and 2 need exactly one argument, bound as Params or Value; id 3 copies Params
 * into ParametersList and id 2 yields nil.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace Zenletia.PHPCA.Closures6 {
	[Serializable]
	public class SelectionRule : ClosureAtom {

		/// <summary>
		/// Picks the clause apply runs; ids 0 to 3 are handled, and any other value leaves apply
		/// returning null.
		/// </summary>
		private int closureid = 0;

		public SelectionRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
			closureid = cid;
		}

		/// <summary>
		/// Runs a branch body for the ifinternalfunction created in SolveAll; labels other than 347
		/// and 348 give null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch(label) {
				// Returns the value SolveAll stored in Temp instead of recomputing it.
				case 347:
					result = env.lookupVariable(WellKnownSymbols.Temp);
					break;
				// Calls GetHandle with no arguments, passes its result as the only argument of
				// StIsFromUser, and stores the answer back into IsFromUser.
				case 348:
					result = env.setVariable(WellKnownSymbols.IsFromUser, env.lookupVariable(WellKnownSymbols.StIsFromUser).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));	
					break;
			}
			return result;
		}

		/// <summary>
		/// A clause that fails to match leaves matchingenv as the empty stream, and the check after
		/// the switch settles the result; a matched clause runs its body on env extended by the
		/// frame the match built.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			  Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchingenv = null;
			switch(closureid) {
				case 1:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = SolveAll( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
				case 3:
					matchingenv = BindSingleArgument(args, env, globals);
					if ( matchingenv != KStream.theEmptyStream)
						result = StoreResult( env.adjoin((Frame)matchingenv.getHead()), globals);
					break;
				case 2:
					matchingenv = BindSecondArgument(args, env, globals);
					if ( matchingenv != KStream.theEmptyStream)
						result = ReturnNil( env.adjoin((Frame)matchingenv.getHead()), globals);
					break;
				// Example: apply((), ...) matches and delegates, while apply((a), ...) fails the
				// match.
				case 0:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = RunFirstClause( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
			}
			// On a failed match, a CallXOperator expression yields the empty stream, a symbol is
			// returned as it is, and any other exp, a null one included, throws.
			if(matchingenv == KStream.theEmptyStream){
				if(exp == WellKnownSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}

		/// <summary>
		/// Example: (x) gives a frame binding Params to x, while () or (x y) gives the empty
		/// stream, which apply treats as no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  Zenletia.Kablok.Runtime.evaluator.environments.Frame result =PairFrame.nil;
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr ==  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					result=result.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Params, exp.car));
				return result;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Reads Params from the frame bound by BindSingleArgument, so it must run on an
		/// environment adjoined with that frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.setVariable(WellKnownSymbols.ParametersList, env.lookupVariable(WellKnownSymbols.Params));
		}

		/// <summary>
		/// Same one-argument rule as BindSingleArgument, but it binds Value instead of Params.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  Zenletia.Kablok.Runtime.evaluator.environments.Frame result =PairFrame.nil;
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr ==  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					result=result.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.Value, exp.car));
				return result;
			} else {
				return KStream.theEmptyStream;
			}
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnNil(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}

		/// <summary>
		/// Passes null as exp, so a mismatch in the nested call would throw; with empty args it
		/// always matches clause 1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFirstClause(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			 return (new SelectionRule((1),env,globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
		}

		/// <summary>
		/// Temp is defined and forced before IsNull reads it, so branch 347 can hand back the
		/// stored value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAll(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsFromUser))).forceAllSolutions();
			// Applies IsNull to the one-element list holding Temp and flatmaps the result through
			// the branches labelled 348 and 347.
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(348,347,this,env,globals));
		}

	}
}
