/*
 * Defines a type constructor whose body installs CollectAllAtom closures with ids 0, 1 and 2 under
 * m12534, m12538 and z112543. Its match never fails: it binds z112639 to the whole expression as a
 * segment, which is the symbol the id 1 closure looks up.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using exceptions = Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.common;
using Zenletia.Kablok.Runtime.evaluator.streams;
using environments = Zenletia.Kablok.Runtime.evaluator.environments;
using parser = Zenletia.Kablok.Runtime.parser;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	[Serializable]
	public class CollectTypeConstructor:TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new instance, so z113929 (bound by the constructor) and functor both
		/// name the same object in env.
		/// </summary>
		public static Flowable DefineCollectConstructor(SymbolAtom functor, environments.Environment env, Globals globals) => env.defineVariable(functor, new CollectTypeConstructor(env, globals));
		public override void execbody(environments.Environment env, Globals globals) 
		{
			env.defineVariable(Symbols.m12534, new CollectAllAtom(0, env, globals));
			env.defineVariable(Symbols.m12538, new CollectAllAtom(1, env, globals));
			env.defineVariable(Symbols.z112543, new CollectAllAtom(2, env, globals));
		}
		public override Flowable match(parser.sexpressions.compounds.Compound exp, environments.Environment env, Globals globals)
		{
			environments.Frame cframe = environments.PairFrame.nil;
			return AddCollectSegmentBinding(exp, exp, cframe, env, globals);
		} // Method
		/// <summary>
		/// Returns the given frame extended with z112639 bound to a SegmentAtom over all of exp,
		/// ending at nil. The returned frame is the only result, because the assignment to the
		/// cframe parameter is not visible to the caller.
		/// </summary>
		public Flowable AddCollectSegmentBinding(parser.sexpressions.compounds.Compound exp, parser.sexpressions.compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) => cframe = cframe.addBinding(new environments.Binding(Symbols.z112639, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
		public CollectTypeConstructor(environments.Environment e, Globals g):base(Symbols.z112705)
		{
			env = e;
			globals = g;
			type = Symbols.z113929;
			e.defineVariable(Symbols.z113929, this);
		} // Method
	} // Class
}
