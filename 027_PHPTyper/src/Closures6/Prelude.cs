/*
 * Defines a type constructor whose body populates the captured environment with the variables and
 * closures the typer relies on. Construction already registers the instance under z12765, and
 * Define also binds it under the supplied functor. execbody defines VariableProcedure,
 * PairProcedure, rule closure and ExecutionAtom instances, each told by an id which of its cases
 * to run. It also defines aliases, boolean constants and an initial m2644 value. match admits only
 * an empty argument list.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Parsing.cfg;
using Zenletia.Kablok.Parsing.helpers;
using System.Collections.Concurrent;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.helpers;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures6		{
	[Serializable]
	public class Prelude : TypeConstructor {
		/// <summary>
		/// Returns whatever defineVariable yields for the functor; the constructor has already
		/// bound z12765 to the same instance.
		/// </summary>
		public static Flowable Define(SymbolAtom functor, Environment env, Globals globals){

			return env.defineVariable(functor, (Flowable)new Prelude(env, globals));
		}
		/// <summary>
		/// Order matters here. Closures resolve names only when applied, but the direct lookups and
		/// applications below need their sources in place when execbody reaches them.
		/// </summary>
		public override void execbody(Environment env, Globals globals){

			env.defineVariable(KnownSymbols.z12641, (Flowable)new VariableProcedure(0, env, globals));
			// m2648, m2650 and m2652 take the current values of z12649, z12651 and z12653.
			// VariableProcedure and PairProcedure later write to m2648 and m2650 through
			// setVariable.
			env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
			env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
			env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
			env.defineVariable(KnownSymbols.m2654, (Flowable)new VariableProcedure(1, env, globals));
			env.defineVariable(KnownSymbols.z12657, (Flowable)new VariableProcedure(2, env, globals));
			env.defineVariable(KnownSymbols.m2660, (Flowable)new VariableProcedure(3, env, globals));
			env.defineVariable(KnownSymbols.z12667, (Flowable)new PairProcedure(0, env, globals));
			env.defineVariable(KnownSymbols.m2670, (Flowable)new PairProcedure(1, env, globals));
			env.defineVariable(KnownSymbols.m2678, (Flowable)new PairProcedure(2, env, globals));
			env.defineVariable(KnownSymbols.z12681, (Flowable)new PairProcedure(3, env, globals));
			env.defineVariable(KnownSymbols.m2690, (Flowable)new AssignmentRuleClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12693, (Flowable)new AssignmentRuleClosure(1, env, globals));
			env.defineVariable(KnownSymbols.z12699, (Flowable)new AssignmentRuleClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2702, (Flowable)new AssignmentRuleClosure(3, env, globals));
			env.defineVariable(KnownSymbols.z12709, (Flowable)new CallRuleClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12719, (Flowable)new CallRuleClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2722, (Flowable)new CallRuleClosure(3, env, globals));
			env.defineVariable(KnownSymbols.m2722, (Flowable)new IfRuleClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12731, (Flowable)new IfRuleClosure(1, env, globals));
			env.defineVariable(KnownSymbols.z12735, (Flowable)Globals.FALSE);
			// m2644 is set to the result of calling m2736 with no arguments, so m2736 must already
			// resolve in env. The call on z12737 below reads this value.
			env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply((Compound)Compound.nil, (Flowable)null, globals));
			env.defineVariable(KnownSymbols.z12737, (Flowable)new IfRuleClosure(2, env, globals));
			env.defineVariable(KnownSymbols.z12741, (Flowable)Globals.TRUE);
			env.defineVariable(KnownSymbols.m2742, (Flowable)new IfRuleClosure(3, env, globals));
			env.defineVariable(KnownSymbols.m2756, (Flowable)new RuleClosure3(0, env, globals));
			env.defineVariable(KnownSymbols.m2766, (Flowable)new RuleClosure3(1, env, globals));
			// m2766, like m2722 and z12713, receives several successive definitions in the order
			// written.
			env.defineVariable(KnownSymbols.m2766, (Flowable)new RuleClosure3(2, env, globals));
			env.defineVariable(KnownSymbols.m2766, (Flowable)new RuleClosure3(3, env, globals));
			env.defineVariable(KnownSymbols.m2766, (Flowable)new DefinitionRule(0, env, globals));
			env.defineVariable(KnownSymbols.m2766, (Flowable)new DefinitionRule(1, env, globals));
			env.defineVariable(KnownSymbols.z12819, (Flowable)new DefinitionRule(2, env, globals));
			((Sexp)Compound.nil).forceAllSolutions();
			// Applies the IfRuleClosure with id 2 to the m2644 value and forces all solutions of
			// the result. This runs after z12737 and m2644 are defined and before the remaining
			// definitions.
			env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)null, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.z12839, (Flowable)new DefinitionRule(3, env, globals));
			env.defineVariable(KnownSymbols.z12843, (Flowable)new SingleArgumentRule(0, env, globals));
			env.defineVariable(KnownSymbols.z12759, (Flowable)new SingleArgumentRule(1, env, globals));
			env.defineVariable(KnownSymbols.z12713, (Flowable)new SingleArgumentRule(2, env, globals));
			env.defineVariable(KnownSymbols.z12713, (Flowable)new SingleArgumentRule(3, env, globals));
			env.defineVariable(KnownSymbols.z12713, (Flowable)new ExecutionAtom(0, env, globals));

		}
		/// <summary>
		/// Accepts only the empty argument list, returning an empty frame; any argument makes it
		/// return KStream.theEmptyStream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals){

						Frame networkResult = PairFrame.nil;
						if( exp == Compound.nil){
							return networkResult;
						}else{
							return KStream.theEmptyStream;
						}
		}
		public Prelude(Environment e, Globals g):base(KnownSymbols.z14383){
			this.env = e;
			this.globals = g;
			type = KnownSymbols.z12765;
			e.defineVariable(KnownSymbols.z12765, (Flowable)this);
		}
	}
}
