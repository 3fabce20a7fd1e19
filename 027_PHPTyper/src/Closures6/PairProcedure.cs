/*
 * Implements four closures, chosen by the id given at construction, which Prelude binds under
 * z12667, m2670, m2678 and z12681. Ids 0 and 2 take no arguments and return the value of m2644. Id
 * 1 takes one argument of type z12677 and calls m2672 with no arguments. Id 3 takes one argument
 * of type z12689 and stores it into m2650. Each matcher builds a frame that apply adjoins to the
 * captured environment, so the helpers read the bound argument by name.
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
	public class PairProcedure : ClosureAtom {
		/// <summary>
		/// Accepts exactly one argument that passes the z12689 type test and binds it as z12685,
		/// which AssignTypedValue reads back; any other shape or type gives KStream.theEmptyStream.
		/// </summary>
		public Flowable MatchTypedAssignment(Compound exp, Environment env, Globals globals){


						Frame networkResult = PairFrame.nil;
						if( exp != Compound.nil &&
							exp.cdr == Compound.nil ){
							if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
								networkResult = networkResult.addBinding(new Binding(KnownSymbols.z12685, (Flowable)exp.car));
								else return KStream.theEmptyStream;
							return networkResult;
						}else{
							return KStream.theEmptyStream;
						}
		}
		public Flowable AssignTypedValue(Environment env, Globals globals){
			return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));

		}
		public Flowable ReadCurrent(Environment env, Globals globals){
			return env.lookupVariable(KnownSymbols.m2644);

		}
		/// <summary>
		/// Same shape rule as MatchTypedAssignment, but tests against z12677 and binds z12675.
		/// </summary>
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals){


						Frame networkResult = PairFrame.nil;
						if( exp != Compound.nil &&
							exp.cdr == Compound.nil ){
							if (AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals))
								networkResult = networkResult.addBinding(new Binding(KnownSymbols.z12675, (Flowable)exp.car));
								else return KStream.theEmptyStream;
							return networkResult;
						}else{
							return KStream.theEmptyStream;
						}
		}
		/// <summary>
		/// Names are resolved at call time, so m2672 must be defined in the environment by the time
		/// id 1 runs.
		/// </summary>
		public Flowable CallConstructor(Environment env, Globals globals){
			return env.lookupVariable(KnownSymbols.m2672).apply((Compound)Compound.nil, (Flowable)null, globals);

		}
		public Flowable ReadCurrentDefault(Environment env, Globals globals){
			return env.lookupVariable(KnownSymbols.m2644);

		}
		private int closureid = 0;
		public PairProcedure(int cid, Environment env, Globals globals):base(env){
			this.closureid = cid;

		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable resultado0 = null;
			Flowable buffer = null;
			switch (closureid) 
			{
				case 3: buffer = MatchTypedAssignment(args, env, globals); if (buffer != KStream.theEmptyStream) resultado0 = AssignTypedValue(env.adjoin((Frame)buffer.getHead()), globals); break;
				// The no-argument cases build an empty frame themselves instead of calling a
				// matcher. Any arguments, such as (x), set buffer to the empty stream so that the
				// fallback below runs.
				case 2: if(args == Compound.nil) { buffer = PairFrame.nil; resultado0 = ReadCurrent(env.adjoin((Frame)buffer.getHead()), globals); } else buffer = KStream.theEmptyStream; break;
				case 1: buffer = MatchTypedArgument(args, env, globals); if (buffer != KStream.theEmptyStream) resultado0 = CallConstructor(env.adjoin((Frame)buffer.getHead()), globals); break;
				case 0: if(args == Compound.nil) { buffer = PairFrame.nil; resultado0 = ReadCurrentDefault(env.adjoin((Frame)buffer.getHead()), globals); } else buffer = KStream.theEmptyStream; break;
			}
			// A failed match defers to exp: z12789 gives an empty stream, other symbols come back
			// unchanged, and anything else raises OutOfTheLanguageException.
			if (buffer == KStream.theEmptyStream) if (exp == KnownSymbols.z12789) resultado0 = KStream.theEmptyStream; else if (exp is SymbolAtom) resultado0 = (Flowable)exp; else throw new OutOfTheLanguageException(exp);
			return resultado0;
		}
	}
}
