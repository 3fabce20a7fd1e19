/*
 * Implements four closures, picked by the id given at construction; Prelude binds ids 0 to 3 under
 * z12641, m2654, z12657 and m2660. Id 0 stores its single argument into m2644, id 1 returns
 * Globals.FALSE, id 2 returns the value of m2648, and id 3 stores its single argument into m2648.
 * Unlike the PairProcedure matchers, these accept the argument without a type test.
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
	public class VariableProcedure : ClosureAtom {
		/// <summary>
		/// Any one-element list matches: (x) binds m2664 to x for Assign, while () or (x y) gives
		/// KStream.theEmptyStream.
		/// </summary>
		public Flowable MatchAssignment(Compound exp, Environment env, Globals globals){


						Frame networkResult = PairFrame.nil;
						if( exp != Compound.nil &&
							exp.cdr == Compound.nil ){
							networkResult = networkResult.addBinding(new Binding(KnownSymbols.m2664, (Flowable)exp.car));

							return networkResult;
						}else{
							return KStream.theEmptyStream;
						}
		}
		public Flowable Assign(Environment env, Globals globals){
			return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));

		}
		public Flowable ReadValue(Environment env, Globals globals){
			return env.lookupVariable(KnownSymbols.m2648);

		}
		public Flowable ReturnFalse(Environment env, Globals globals){
			return Globals.FALSE;

		}
		/// <summary>
		/// Binds the single argument as z12645 for Initialize, with the same shape rule as
		/// MatchAssignment.
		/// </summary>
		public Flowable MatchInitialValue(Compound exp, Environment env, Globals globals){


						Frame networkResult = PairFrame.nil;
						if( exp != Compound.nil &&
							exp.cdr == Compound.nil ){
							networkResult = networkResult.addBinding(new Binding(KnownSymbols.z12645, (Flowable)exp.car));

							return networkResult;
						}else{
							return KStream.theEmptyStream;
						}
		}
		public Flowable Initialize(Environment env, Globals globals){
			return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));

		}
		/// <summary>
		/// Chooses which case apply runs; it is fixed at construction.
		/// </summary>
		private int closureid = 0;
		public VariableProcedure(int cid, Environment env, Globals globals):base(env){
			this.closureid = cid;

		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable resultado0 = null;
			Flowable buffer = null;
			switch (closureid) 
			{
				case 3: buffer = MatchAssignment(args, env, globals); if (buffer != KStream.theEmptyStream) resultado0 = Assign(env.adjoin((Frame)buffer.getHead()), globals); break;
				// The no-argument cases supply an empty frame directly, so any argument at all
				// sends the call to the fallback below.
				case 2: if(args == Compound.nil) { buffer = PairFrame.nil; resultado0 = ReadValue(env.adjoin((Frame)buffer.getHead()), globals); } else buffer = KStream.theEmptyStream; break;
				case 1: if(args == Compound.nil) { buffer = PairFrame.nil; resultado0 = ReturnFalse(env.adjoin((Frame)buffer.getHead()), globals); } else buffer = KStream.theEmptyStream; break;
				case 0: buffer = MatchInitialValue(args, env, globals); if (buffer != KStream.theEmptyStream) resultado0 = Initialize(env.adjoin((Frame)buffer.getHead()), globals); break;
			}
			// A failed match defers to exp: z12789 gives an empty stream, other symbols come back
			// unchanged, and anything else raises OutOfTheLanguageException.
			if (buffer == KStream.theEmptyStream) if (exp == KnownSymbols.z12789) resultado0 = KStream.theEmptyStream; else if (exp is SymbolAtom) resultado0 = (Flowable)exp; else throw new OutOfTheLanguageException(exp);
			return resultado0;
		}
	}
}
