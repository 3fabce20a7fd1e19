/*
 * Defines a type constructor whose body installs UnaryGoalAtom closures with ids 0, 1 and 2 under
 * m12534, m12538 and z112543. Its match never fails: it returns a frame binding z112639 to the
 * whole expression as a segment, which the id 1 closure reads back.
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
	public class SegmentTypeConstructor:TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new instance, so both functor and z113929, which the constructor
		/// binds, name this object in env.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, environments.Environment env, Globals globals) => env.defineVariable(functor, new SegmentTypeConstructor(env, globals));
		public override void execbody(environments.Environment env, Globals globals) 
		{
			env.defineVariable(Symbols.m12534, new UnaryGoalAtom(0, env, globals));
			env.defineVariable(Symbols.m12538, new UnaryGoalAtom(1, env, globals));
			env.defineVariable(Symbols.z112543, new UnaryGoalAtom(2, env, globals));
		}
		public override Flowable match(parser.sexpressions.compounds.Compound exp, environments.Environment env, Globals globals)
		{
			environments.Frame cframe = environments.PairFrame.nil;
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		} // Method
		public Flowable AddSegmentBinding(parser.sexpressions.compounds.Compound exp, parser.sexpressions.compounds.Compound iseg, environments.Frame cframe, environments.Environment env, Globals globals) => cframe = cframe.addBinding(new environments.Binding(Symbols.z112639, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
		/// <summary>
		/// Passes m12724 to the base, then records env and globals, sets type to z113929 and binds
		/// z113929 to this instance in e.
		/// </summary>
		public SegmentTypeConstructor(environments.Environment e, Globals g):base(Symbols.m12724)
		{
			env = e;
			globals = g;
			type = Symbols.z113929;
			e.defineVariable(Symbols.z113929, this);
		} // Method
	} // Class
}
