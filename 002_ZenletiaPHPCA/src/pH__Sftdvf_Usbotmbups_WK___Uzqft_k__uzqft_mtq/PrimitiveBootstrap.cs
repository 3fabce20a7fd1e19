/*
 * Installs the interpreter's primitive bindings into one environment in a fixed sequence. The
 * forms built by BeginForm through QuoteForm come first, then operation groups that each get a
 * symbol from Symbols2, then a type-definition hook and I/O. Every installer returns a Flowable,
 * and its forceAllSolutions is called at once, so each step's effects on env happen before the
 * next installer starts. All installers share the env and globals passed to initialize.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[Serializable]
	public class PrimitiveBootstrap : FileBase
	{
		/// <summary>
		/// Runs the installers in order and returns 1 whenever none of them throws. An exception
		/// from any step stops the sequence, and nothing here undoes the bindings made by earlier
		/// steps.
		/// </summary>
		public int initialize(Environment env, Globals globals)
		{
			// Runs before any form is installed, and its result is forced like every other step.
			WarmUpCompoundNil(env, globals).forceAllSolutions();
			new BeginForm(env, globals).forceAllSolutions();
			new IfForm(env, globals).forceAllSolutions();
			new LambdaForm(env, globals).forceAllSolutions();
			new SetForm(env, globals).forceAllSolutions();
			new DefineForm(env, globals).forceAllSolutions();
			new QuoteForm(env, globals).forceAllSolutions();
			// Each operation group receives its own symbol along with the shared env and globals,
			// and these calls all come after the special forms.
			IntegerOps.z116085(Symbols2.m16162, env, globals).forceAllSolutions();
			FloatOps.z116169(Symbols2.m16210, env, globals).forceAllSolutions();
			StringOps.z116217(Symbols2.z116059, env, globals).forceAllSolutions();
			ListOps.z116273(Symbols2.m16062, env, globals).forceAllSolutions();
			BooleanOps.m16322(Symbols2.z116065, env, globals).forceAllSolutions();
			CharOps.z116371(Symbols2.m16068, env, globals).forceAllSolutions();
			ByteOps.m16420(Symbols2.z116071, env, globals).forceAllSolutions();
			ArrayOps.m16468(Symbols2.z116511, env, globals).forceAllSolutions();
			ObjectOps.m16518(Symbols2.z116561, env, globals).forceAllSolutions();
			NullOps.m16568(Symbols2.m16610, env, globals).forceAllSolutions();
			TypeCheckOps.z116617(Symbols2.z116659, env, globals).forceAllSolutions();
			ConversionOps.m16666(Symbols2.z116707, env, globals).forceAllSolutions();
			// TypeDefinition.Install and the defineVariable call below use the same symbol,
			// Symbols2.m16764. The define runs only after Install has been forced, and it binds
			// that symbol in env to a ConstantFlow built from 0.
			TypeDefinition.Install(Symbols2.m16764, env, globals).forceAllSolutions();
			env.defineVariable(Symbols2.m16764, new ConstantFlow(0, env, globals)).forceAllSolutions();
			// I/O installation is the last step.
			IoOps.z116775(Symbols2.m16784, env, globals).forceAllSolutions();
			return 1;
		}

		/// <summary>
		/// Forces Compound.nil repeatedly and then returns that same Compound.nil, so the caller's
		/// forceAllSolutions forces it once more. The env and globals parameters are not used.
		/// </summary>
		public Flowable WarmUpCompoundNil(Environment env, Globals globals)
		{
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			return Compound.nil;
		}
	}
}
