/*
 * Matches a one-element argument list and runs one of two bodies chosen by closureid. Id 0 binds
 * the argument to Symbols2.z116153 and runs RunSolutions. Id 1 accepts the argument only if
 * AMHelper.isType approves it against Symbols2.z116161, binds it to Symbols2.z116159 and runs
 * ProcessMatchedRule. When the list does not fit, the tail at the end of apply decides the result
 * from exp.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.actions.instantiators;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.primitives.comparators;
using Zenletia.Kablok.Runtime.evaluator.primitives.handlers;
using Zenletia.Kablok.Runtime.evaluator.primitives.operators;
using Zenletia.Kablok.Runtime.evaluator.primitives.predicates;
using Zenletia.Kablok.Runtime.evaluator.register;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.matchers;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.transform;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[Serializable]
	public class RuleClosure : ClosureAtom
	{
		private int closureid = 0;
		public RuleClosure(int cid, Environment env, Globals globals) : base(env)
		{
			 closureid = cid;
		}
		/// <summary>
		/// Each body runs in the captured env extended by the frame the match built, so the bound
		/// symbol resolves in its lookups.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flo = null;
			Flowable flo0 = null;
			switch(closureid)
			{
				case 1:
					flo0 = BindTypedArgument(args, env, globals);
					if(flo0 != KStream.theEmptyStream)
					{
						flo = ProcessMatchedRule(env.adjoin((Frame) flo0.getHead()), globals);
					}
					break;
				case 0:
					flo0 = BindSingleArgument(args, env, globals);
					if(flo0 != KStream.theEmptyStream)
					{
						flo = RunSolutions(env.adjoin((Frame) flo0.getHead()), globals);
					}
					break;
			}
			if(flo0 == KStream.theEmptyStream)
			{
			if(exp == Symbols2.z116785)
			{
			 flo = KStream.theEmptyStream;
			}
			else
			{
			 if(exp is SymbolAtom)
			 {
			 flo = (Flowable) exp;
			 }
			 else
			 {
			 throw new OutOfTheLanguageException(exp);
			 }
			}
			}
			return flo;
		}
		/// <summary>
		/// (x) binds Symbols2.z116153 to x; an empty list or a list of two or more gives
		/// KStream.theEmptyStream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(exp != Compound.nil)
			{
			if(exp.cdr == Compound.nil)
			{
			 frame = frame.addBinding(new Binding(Symbols2.z116153, (Flowable) exp.car));
			return frame;
			}
			}
			return KStream.theEmptyStream;
		}
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(exp != Compound.nil)
			{
			if(exp.cdr == Compound.nil)
			{
				// A one-element list that fails the type check is treated like a wrong-length list
				// and returns the empty stream, so apply falls through to its tail.
				if(AMHelper.isType(Symbols2.z116161, exp.car, env, globals))
				 frame = frame.addBinding(new Binding(Symbols2.z116159, (Flowable) exp.car));
				else
				 return KStream.theEmptyStream;
			return frame;
			}
			}
			return KStream.theEmptyStream;
		}
		public Flowable ProcessMatchedRule(Environment env, Globals globals)
		{
			// Uses the_sexecuting to build a callable from Symbols2.m16154 and Symbols2.z116715,
			// applies it to the bound argument, and passes that result to Symbols2.m16760.
			return env.lookupVariable(Symbols2.m16760).apply(MUtils.the_sexecuting(Symbols2.m16154, env.lookupVariable(Symbols2.z116715)).apply(env.lookupVariable(Symbols2.z116159).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
		}
		public Flowable RunSolutions(Environment env, Globals globals)
		{
			// Forced before the next line so any effects of Symbols2.z116751 are complete before
			// the later calls run; its stream is discarded.
			env.lookupVariable(Symbols2.z116751).apply(env.lookupVariable(Symbols2.m16752).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// The inner call builds the list (result of Symbols2.z116755, OrderedMapName) for
			// Symbols2.m16754, whose result becomes the single argument to Symbols2.z116753.
			return env.lookupVariable(Symbols2.z116753).apply(env.lookupVariable(Symbols2.m16754).apply(env.lookupVariable(Symbols2.z116755).apply(Compound.nil, null, globals).crossCons(((Sexp) TypeNameAtoms.OrderedMapName).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
		}
	}
}
