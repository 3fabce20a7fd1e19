/*
 * Evaluates a rule as a closure with six zero-argument clauses chosen by closureid. Each clause
 * tests a variable with IsNull and branches either to code that recomputes and stores it or to
 * code that returns a value. Clause 0 tests TypeKeyword, which CalcType can set. Clause 1 tests
 * Handle, which MakeHandle can build from ContextClassification and CalcHandle, and then returns
 * Handle. Clauses 2 and 4 start fresh closures with ids 3 and 5. These cache CompleteName or
 * Parent in Temp and may refresh it from the result of GetHandle. Every test hands a pair of
 * labels to ifinternalfunction, and ifmethod holds the code for each label.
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
	public class SequenceRule : ClosureAtom {

		/// <summary>
		/// Selects the clause apply runs; ids 0 to 5 are handled, and any other value leaves apply
		/// returning null.
		/// </summary>
		private int closureid = 0;

		public SequenceRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
			closureid = cid;
		}

		/// <summary>
		/// Labels come in pairs, one pair for each ifinternalfunction built below. The even label
		/// of each pair (340, 342, 344, 346) computes and stores a variable, and the odd one
		/// returns a value without computing anything; unknown labels give null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch(label) {
				// Returns the Parent value that SolveFirstStage cached in Temp.
				case 345:
					result = env.lookupVariable(WellKnownSymbols.Temp);
					break;
				// Calls GetHandle with no arguments, passes its result as the only argument of
				// StGetParent, and stores the answer in Parent.
				case 346:
					result = env.setVariable(WellKnownSymbols.Parent, env.lookupVariable(WellKnownSymbols.StGetParent).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));	
					break;
				// Returns the CompleteName value that SolveSecondStage cached in Temp.
				case 343:
					result = env.lookupVariable(WellKnownSymbols.Temp);
					break;
				// Same shape as label 346, but it uses StGetCompleteName and stores into
				// CompleteName.
				case 344:
					result = env.setVariable(WellKnownSymbols.CompleteName, env.lookupVariable(WellKnownSymbols.StGetCompleteName).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));	
					break;
				// Gives TRUE rather than Handle; CollectAllSolutions drops this stream and reads
				// Handle itself.
				case 341:
					result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				// The argument list for MakeHandle has two elements: ContextClassification,
				// followed by what CalcHandle returns when called with no arguments.
				case 342:
					result = env.setVariable(WellKnownSymbols.Handle, env.lookupVariable(WellKnownSymbols.MakeHandle).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.CalcHandle).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals));	
					break;
				// Returns the existing TypeKeyword unchanged.
				case 339:
					result = env.lookupVariable(WellKnownSymbols.TypeKeyword);
					break;
				case 340:
					result = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));	
					break;
			}
			return result;
		}

		/// <summary>
		/// Every clause matches only an empty argument list; a non-empty list leaves matchingenv as
		/// the empty stream for the check after the switch.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			  Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			  Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchingenv = null;
			switch(closureid) {
				case 5:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = SolveFirstStage( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
				case 3:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = SolveSecondStage( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
				case 4:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = RunFifthClause( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
				case 2:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = RunThirdClause( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
				// Clause 1 is the only one that returns a variable looked up after its test has
				// been forced.
				case 1:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = CollectAllSolutions( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
				case 0:
					if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						matchingenv = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = SolveInitialStage( env.adjoin((Frame)matchingenv.getHead()), globals);
					} else 
						matchingenv = KStream.theEmptyStream;
					break;
			}
			// On a failed match, CallXOperator yields the empty stream, a symbol is returned
			// unchanged, and any other exp, null included, throws.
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
		/// Starts a new closure in this environment with id 5, so SolveFirstStage does the work;
		/// exp is null, but empty args always match clause 5.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFifthClause(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			 return (new SequenceRule((5),env,globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
		}

		/// <summary>
		/// Defining Temp and forcing it fixes the Parent value before IsNull tests it and before
		/// branch 345 reads it back.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveFirstStage(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.Parent))).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(346,345,this,env,globals));
		}

		/// <summary>
		/// Delegates to a new closure with id 3, which runs SolveSecondStage.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunThirdClause(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			 return (new SequenceRule((3),env,globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
		}

		/// <summary>
		/// Same pattern as SolveFirstStage, applied to CompleteName with labels 344 and 343.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveSecondStage(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.CompleteName))).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(344,343,this,env,globals));
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectAllSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Forcing all solutions runs any branch-342 store before Handle is looked up, so the
			// returned value reflects it; the forced stream itself is dropped.
			env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Handle).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(342,341,this,env,globals)).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.Handle);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveInitialStage(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Returns the branched stream itself rather than a looked-up variable; the pair here
			// is 340, which stores a new TypeKeyword, and 339, which returns the current one.
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(340,339,this,env,globals));
		}

	}
}
