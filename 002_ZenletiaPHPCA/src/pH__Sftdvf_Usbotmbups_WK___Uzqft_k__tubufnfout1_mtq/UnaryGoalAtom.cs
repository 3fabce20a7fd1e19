/*
 * Implements three closures in one class, selected by the id passed to the constructor. Apply
 * checks the argument list for the shape its id expects and, on success, runs that id's body in
 * the captured environment extended by the resulting frame. Id 0 accepts only an empty list and
 * returns nil. Id 1 accepts one argument and applies m12698 to the z112639 value. Id 2 accepts one
 * argument of type m12550, binds it as m12548 and calls z112545 with no arguments. A failed check
 * falls back on exp as described in apply.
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
	public class UnaryGoalAtom:parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Succeeds only for a one-element list whose element passes the m12550 type test,
		/// returning a frame that binds m12548 to that element. An empty list, a list of two or
		/// more, or an element of the wrong type gives the empty stream.
		/// </summary>
		public Flowable MatchSingleArgument(parser.sexpressions.compounds.Compound exp, environments.Environment env, Globals globals)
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
		public Flowable InvokeWithEmptyArguments(environments.Environment env, Globals globals) => env.lookupVariable(Symbols.z112545).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
		public Flowable MatchEmptyArguments(parser.sexpressions.compounds.Compound exp, environments.Environment env, Globals globals)
		{
			environments.Frame cframe = environments.PairFrame.nil;
			// Any single element is accepted without adding a binding, and the element itself is
			// not used.
			if (!ReferenceEquals(exp, parser.sexpressions.compounds.Compound.nil) && ReferenceEquals(exp.cdr, parser.sexpressions.compounds.Compound.nil))
				return cframe;
			else
				return KStream.theEmptyStream;
		} // Method
		public Flowable AppendSegmentResults(environments.Environment env, Globals globals) => env.lookupVariable(Symbols.m12698).apply(env.lookupVariable(Symbols.z112639).crossAppend(parser.sexpressions.compounds.Compound.nil), null, globals);
		public Flowable ReturnNilCompound(environments.Environment env, Globals globals) => parser.sexpressions.compounds.Compound.nil;
		int closureid = 0;
		public UnaryGoalAtom(int cid, environments.Environment env, Globals globals):base(env) => closureid = cid;
		public override Flowable apply(parser.sexpressions.compounds.Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable s = null;
			switch(closureid)
			{
				case 2:
					s = MatchSingleArgument(args, env, globals);
					if (!ReferenceEquals(s, KStream.theEmptyStream)) result = InvokeWithEmptyArguments(env.adjoin((environments.Frame)s.getHead()), globals);
					break;
				case 1:
					s = MatchEmptyArguments(args, env, globals);
					if (!ReferenceEquals(s, KStream.theEmptyStream)) result = AppendSegmentResults(env.adjoin((environments.Frame)s.getHead()), globals);
					break;
				case 0:
					// Case 0 matches without a helper: only an empty list passes. The empty frame
					// is used as the match result so the body runs through the same adjoin step as
					// the other cases.
					if (ReferenceEquals(args, parser.sexpressions.compounds.Compound.nil))
					{
						s = environments.PairFrame.nil;
						result = ReturnNilCompound(env.adjoin((environments.Frame)s.getHead()), globals);
					}
					else
						s = KStream.theEmptyStream;
					break;
			}
			// On a failed match, exp equal to m12790 gives the empty stream, for example (a b)
			// passed to id 2. Any other SymbolAtom is returned unchanged, and anything else throws
			// OutOfTheLanguageException.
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
