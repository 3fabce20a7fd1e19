/*
 * Implements three closures in one class, picked by the id given to the constructor. Apply checks
 * the argument list against the shape that id expects and, on success, runs that id's body in the
 * captured environment extended by the resulting frame. Id 0 takes an empty list and returns nil.
 * Id 1 takes one argument and runs CollectAllSolutions. Id 2 takes one argument of type m12550,
 * binds it as m12548 and calls the z112545 variable with no arguments. When the check fails, apply
 * decides the result from exp instead.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using exceptions = Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.common;
using Zenletia.Kablok.Runtime.evaluator.streams;
using environments = Zenletia.Kablok.Runtime.evaluator.environments;
using matcher = Zenletia.Kablok.Runtime.matcher;
using parser = Zenletia.Kablok.Runtime.parser;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	[Serializable]
	public class CollectAllAtom:parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Accepts only a one-element list whose element passes the m12550 type test. For example,
		/// (a) with a of that type gives a frame binding m12548 to a, while (), (a b) or an a of
		/// another type give the empty stream.
		/// </summary>
		public Flowable MatchCollectArgument(parser.sexpressions.compounds.Compound exp, environments.Environment env, Globals globals)
		{
			environments.Frame cframe = environments.PairFrame.nil;
			if (!ReferenceEquals(exp, parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, parser.sexpressions.compounds.Compound.nil))
			{
				if ((matcher.AMHelper.isType(Symbols.m12550, exp.car, env, globals))) cframe = cframe.addBinding(new environments.Binding(Symbols.m12548, (Flowable)exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		} // Method
		public Flowable InvokeCollectEmpty(environments.Environment env, Globals globals) => env.lookupVariable(Symbols.z112545).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
		/// <summary>
		/// Accepts any one-element list and adds no bindings, so (a) gives the empty frame and ()
		/// or (a b) give the empty stream.
		/// </summary>
		public Flowable MatchEmptyCollect(parser.sexpressions.compounds.Compound exp, environments.Environment env, Globals globals)
		{
			environments.Frame cframe = environments.PairFrame.nil;
			if (!ReferenceEquals(exp, parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, parser.sexpressions.compounds.Compound.nil))
				return cframe;
			else
				return KStream.theEmptyStream;
		} // Method
		/// <summary>
		/// Applies m12698 to the z112639 value, joins that result onto the current z112603 value
		/// and passes it to m12604. It stores the fully forced result back into z112603, then
		/// returns what m12604 gives when called with no arguments.
		/// </summary>
		public Flowable CollectAllSolutions(environments.Environment env, Globals globals)
		{
			env.setVariable(Symbols.z112603, env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z112603).crossAppend(env.lookupVariable(Symbols.m12698).apply(env.lookupVariable(Symbols.z112639).crossAppend(parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(parser.sexpressions.compounds.Compound.nil)), null, globals)).forceAllSolutions();
			return env.lookupVariable(Symbols.m12604).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
		} // Method
		public Flowable ReturnNilCollect(environments.Environment env, Globals globals) => parser.sexpressions.compounds.Compound.nil;
		int closureid = 0;
		public CollectAllAtom(int cid, environments.Environment env, Globals globals):base(env) => closureid = cid;
		public override Flowable apply(parser.sexpressions.compounds.Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable s = null;
			switch(closureid)
			{
				case 2:
					s = MatchCollectArgument(args, env, globals);
					if (!ReferenceEquals(s, KStream.theEmptyStream)) result = InvokeCollectEmpty(env.adjoin((environments.Frame)s.getHead()), globals);
					break;
				case 1:
					s = MatchEmptyCollect(args, env, globals);
					if (!ReferenceEquals(s, KStream.theEmptyStream)) result = CollectAllSolutions(env.adjoin((environments.Frame)s.getHead()), globals);
					break;
				case 0:
					if (ReferenceEquals(args, parser.sexpressions.compounds.Compound.nil))
					{
						s = environments.PairFrame.nil;
						result = ReturnNilCollect(env.adjoin((environments.Frame)s.getHead()), globals);
					}
					else
						s = KStream.theEmptyStream;
					break;
			}
			// Reached when the case for this id did not match, including case 0 with non-empty
			// args. An id outside 0 to 2 leaves s null, skips this block and returns null.
			if (ReferenceEquals(s, KStream.theEmptyStream))
				if (ReferenceEquals(exp, Symbols.m12790))
					result = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						result = (Flowable)exp;
					else
						throw new exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	} // Class
} // Namespace
