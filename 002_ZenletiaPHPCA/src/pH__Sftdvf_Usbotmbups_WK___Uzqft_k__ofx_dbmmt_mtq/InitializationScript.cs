/*
 * Runs a fixed start-up sequence against an environment and globals. It builds an empty stream,
 * then defines a type and a rule type constructor for the clogic nil symbol. Each step's solutions
 * are forced before the next step starts, and the method reports 1 when done.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.numerics;
using Zenletia.Kablok.Runtime.evaluator.defaults;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.facts;
using Zenletia.Kablok.Runtime.evaluator.lindaspaces;
using Zenletia.Kablok.Runtime.evaluator.solutions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.tokens;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.procedures;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator.claims;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.procedures.clogic.predicates.atoms;
using Zenletia.Kablok.Runtime.evaluator.procedures.clogic.predicates;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq
{
	 [Serializable()]
	 public class InitializationScript:FileBase
	 {
		 /// <summary>
		 /// Steps run strictly in this order, and every path that completes returns 1.
		 /// </summary>
		 public int initialize(Environment env, Globals globals )
		 {
			BuildEmptyStream(env, globals).forceAllSolutions();
			TypeDefinitionConstructor.Define(Symbols.clogic_nil, env, globals).forceAllSolutions();
			RuleTypeConstructor.defineTypeConstructor(Symbols.clogic_nil, env, globals).forceAllSolutions();
			return 1;
		 }
		 /// <summary>
		 /// Ignores both parameters. The result is always Compound.nil, returned after the loop has
		 /// forced nil's solutions repeatedly.
		 /// </summary>
		 public Flowable BuildEmptyStream(Environment env, Globals globals )
		{
			for (int i = 0; i < 38; i++)
			{
				((Sexp)Compound.nil).forceAllSolutions();
			}
			return Compound.nil;
		}
	 }
}
