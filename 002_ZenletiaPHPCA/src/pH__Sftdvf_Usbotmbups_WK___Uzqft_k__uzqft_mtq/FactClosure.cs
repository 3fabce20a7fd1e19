/*
 * A closure whose work is picked by closureid. Id 0 takes no arguments and starts an id 1 closure
 * over the same environment. That closure defines Symbols2.z116113 from Symbols2.m16100, then runs
 * Symbols2.m16094 on it and resumes in ifmethod through labels 1518 and 1517. Ids 3 and 2 each
 * take exactly one argument, bind it in a fresh frame and adjoin that frame to the captured env. A
 * list that doesn't fit falls to the shared tail at the end of apply.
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
	public class FactClosure : ClosureAtom
	{
		private int closureid = 0;
		public FactClosure(int cid, Environment env, Globals globals) : base(env)
		{
			 closureid = cid;
		}
		/// <summary>
		/// Handles the labels given to ifinternalfunction in DefineAndEnumerate, 1518 and 1517; any
		/// other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable flo = null;
			switch(label)
			{
				case 1517:	
					flo = env.lookupVariable(Symbols2.z116113);
					break;
				case 1518:	
					// Calls Symbols2.z116105 with no arguments and passes its result as the single
					// argument to Symbols2.m16128. The value is stored in Symbols2.m16100, which
					// DefineAndEnumerate reads on its next run.
					flo = env.setVariable(Symbols2.m16100, env.lookupVariable(Symbols2.m16128).apply(env.lookupVariable(Symbols2.z116105).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
					break;
			}
			return flo;
		}
		/// <summary>
		/// Accepts only a one-element list: (x) gives a frame binding Symbols2.m16140 to x, while
		/// an empty list or (x y) gives KStream.theEmptyStream, which apply treats as a mismatch.
		/// </summary>
		public Flowable BindValueArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(exp != Compound.nil)
			{
			if(exp.cdr == Compound.nil)
			{
			 frame = frame.addBinding(new Binding(Symbols2.m16140, (Flowable) exp.car));
			return frame;
			}
			}
			return KStream.theEmptyStream;
		}
		public Flowable StoreBoundValue(Environment env, Globals globals)
		{
			 // Reads the value BindValueArgument bound in the adjoined frame and writes it to
			 // Symbols2.z116103.
			 return env.setVariable(Symbols2.z116103, env.lookupVariable(Symbols2.m16140));
		}
		/// <summary>
		/// Same one-element match as BindValueArgument but binds Symbols2.z116135, which ReturnNil
		/// never reads.
		/// </summary>
		public Flowable BindKeyArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(exp != Compound.nil)
			{
			if(exp.cdr == Compound.nil)
			{
			 frame = frame.addBinding(new Binding(Symbols2.z116135, (Flowable) exp.car));
			return frame;
			}
			}
			return KStream.theEmptyStream;
		}
		public Flowable ReturnNil(Environment env, Globals globals)
		{
			 return Compound.nil;
		}
		public Flowable InitializeFrame(Environment env, Globals globals)
		{
			 return new FactClosure(1, env, globals).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// The define is forced to all solutions before Symbols2.m16094 runs, so the lookup on the
		/// next line sees Symbols2.z116113 already set.
		/// </summary>
		public Flowable DefineAndEnumerate(Environment env, Globals globals)
		{
		((Sexp) env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16100))).forceAllSolutions();
			 return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1518, 1517, this, env, globals));
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flo = null;
			Flowable flo0 = null;
			switch(closureid)
			{
				case 1:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = DefineAndEnumerate(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
				case 3:
					flo0 = BindValueArgument(args, env, globals);
					if(flo0 != KStream.theEmptyStream)
					{
						flo = StoreBoundValue(env.adjoin((Frame) flo0.getHead()), globals);
					}
					break;
				case 2:
					flo0 = BindKeyArgument(args, env, globals);
					if(flo0 != KStream.theEmptyStream)
					{
						flo = ReturnNil(env.adjoin((Frame) flo0.getHead()), globals);
					}
					break;
				case 0:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = InitializeFrame(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
			}
			// Mismatch tail: exp equal to Symbols2.z116785 yields the empty stream, a SymbolAtom
			// exp is returned as is, and anything else throws OutOfTheLanguageException.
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
	}
}
