/*
 * A closure with six no-argument behaviors chosen by closureid. Ids 4 and 2 each build a further
 * closure, id 5 or 3, over the env just extended with an empty frame and call it at once. Ids 5,
 * 3, 1 and 0 each apply Symbols2.m16094 to one stored value and flatmap the result through
 * ifinternalfunction with a pair of labels that ifmethod handles. In most of those pairs, one
 * label writes a new value back into the variable that the next call will read, so repeated calls
 * chain through the shared environment. Any non-empty argument list falls to the mismatch tail at
 * the end of apply.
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
	public class GoalClosure : ClosureAtom
	{
		private int closureid = 0;
		public GoalClosure(int cid, Environment env, Globals globals) : base(env)
		{
			 closureid = cid;
		}
		/// <summary>
		/// Handles four label pairs, one pair per flatmap in this class: 1516/1515, 1514/1513,
		/// 1512/1511 and 1510/1509. Any other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable flo = null;
			switch(label)
			{
				case 1515:	
					flo = env.lookupVariable(Symbols2.z116113);
					break;
				case 1516:	
					// Stores Symbols2.m16122 applied to the result of Symbols2.z116105 into
					// Symbols2.m16098, the variable that DefineFromFirstCache reads on its next
					// run.
					flo = env.setVariable(Symbols2.m16098, env.lookupVariable(Symbols2.m16122).apply(env.lookupVariable(Symbols2.z116105).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
					break;
				case 1513:	
					flo = env.lookupVariable(Symbols2.z116113);
					break;
				case 1514:	
					// Same shape as label 1516, but uses Symbols2.m16114 and writes
					// Symbols2.z116097, which DefineFromSecondCache reads.
					flo = env.setVariable(Symbols2.z116097, env.lookupVariable(Symbols2.m16114).apply(env.lookupVariable(Symbols2.z116105).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals));
					break;
				case 1511:	
					flo = Globals.TRUE;
					break;
				case 1512:	
					// Builds a two-element argument list, Symbols2.z116101 followed by the result
					// of calling Symbols2.m16108, and applies Symbols2.z116107 to it. The result
					// goes into Symbols2.m16096, which RunAssertGoal returns.
					flo = env.setVariable(Symbols2.m16096, env.lookupVariable(Symbols2.z116107).apply(env.lookupVariable(Symbols2.z116101).crossCons(env.lookupVariable(Symbols2.m16108).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals));
					break;
				case 1509:	
					flo = env.lookupVariable(Symbols2.z116089);
					break;
				case 1510:	
					// Refreshes Symbols2.z116089 from a no-argument call of Symbols2.z116093, so
					// the next EnumerateGoal sees the new value.
					flo = env.setVariable(Symbols2.z116089, env.lookupVariable(Symbols2.z116093).apply(Compound.nil, null, globals));
					break;
			}
			return flo;
		}
		public Flowable InvokeSetupGoal(Environment env, Globals globals)
		{
			 return new GoalClosure(5, env, globals).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Forces the define to all solutions before Symbols2.m16094 runs, so Symbols2.z116113
		/// already holds the value of Symbols2.m16098 when it is looked up.
		/// </summary>
		public Flowable DefineFromFirstCache(Environment env, Globals globals)
		{
		((Sexp) env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16098))).forceAllSolutions();
			 return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1516, 1515, this, env, globals));
		}
		public Flowable InvokeStepGoal(Environment env, Globals globals)
		{
			 return new GoalClosure(3, env, globals).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Same steps as DefineFromFirstCache, but the value comes from Symbols2.z116097 and the
		/// flatmap uses labels 1514 and 1513.
		/// </summary>
		public Flowable DefineFromSecondCache(Environment env, Globals globals)
		{
		((Sexp) env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.z116097))).forceAllSolutions();
			 return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1514, 1513, this, env, globals));
		}
		public Flowable RunAssertGoal(Environment env, Globals globals)
		{
		 // The flatmap is forced here and its stream discarded, so label 1512 may already have
		 // updated Symbols2.m16096 when the next line reads it.
		 env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.m16096).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1512, 1511, this, env, globals)).forceAllSolutions();
			 return env.lookupVariable(Symbols2.m16096);
		}
		public Flowable EnumerateGoal(Environment env, Globals globals)
		{
			 // Unlike the other flatmaps here, this stream is returned without being forced, so
			 // ifmethod runs only as the caller consumes it.
			 return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116089).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1510, 1509, this, env, globals));
		}
		/// <summary>
		/// All six ids require an empty argument list. A mismatch uses the same tail as the other
		/// closures: Symbols2.z116785 gives the empty stream, a SymbolAtom exp is returned as is,
		/// and anything else throws.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flo = null;
			Flowable flo0 = null;
			switch(closureid)
			{
				case 5:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = DefineFromFirstCache(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
				case 3:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = DefineFromSecondCache(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
				case 4:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = InvokeSetupGoal(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
				case 2:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = InvokeStepGoal(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
				case 1:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = RunAssertGoal(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
					break;
				case 0:
					if(args == Compound.nil)
					{
						flo0 = PairFrame.nil;
						flo = EnumerateGoal(env.adjoin((Frame) flo0.getHead()), globals);
					}
					else
						flo0 = KStream.theEmptyStream;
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
	}
}
