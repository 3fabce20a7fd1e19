/*
 * Wraps one closure, with id 0, that takes a single argument passing the m2864 type test and binds
 * it as z12761 in a new frame over the captured environment. It then passes that value through
 * MUtils.the_sexecuting with z12713 and applies the result to the current m2644 value. A failed
 * match falls back on the exp argument of apply.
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
	public class ExecuteProcedure : ClosureAtom {
		/// <summary>
		/// Succeeds only on a one-element list whose element passes the m2864 type test: (x) yields
		/// a frame binding z12761 to x, while (), (x y) or an x failing the test yield
		/// KStream.theEmptyStream.
		/// </summary>
		public Flowable MatchArgument(Compound exp, Environment env, Globals globals){


						Frame networkResult = PairFrame.nil;
						if( exp != Compound.nil &&
							exp.cdr == Compound.nil ){
							if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
								networkResult = networkResult.addBinding(new Binding(KnownSymbols.z12761, (Flowable)exp.car));
								else return KStream.theEmptyStream;
							return networkResult;
						}else{
							return KStream.theEmptyStream;
						}
		}
		public Flowable Execute(Environment env, Globals globals){
			// The value of m2644 is cross-consed onto nil to form the argument list, and null is
			// passed as exp.
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)null, globals);

		}

		private int closureid = 0;
		public ExecuteProcedure(int cid, Environment env, Globals globals):base(env){
			this.closureid = cid;

		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable resultado0 = null;
			Flowable buffer = null;
			switch (closureid) 
			{
				case 0: buffer = MatchArgument(args, env, globals); if (buffer != KStream.theEmptyStream) resultado0 = Execute(env.adjoin((Frame)buffer.getHead()), globals); break;
			}
			// On a failed match, exp picks the outcome: z12789 turns it into an empty stream, any
			// other symbol is returned as is, and anything else throws OutOfTheLanguageException.
			if (buffer == KStream.theEmptyStream) if (exp == KnownSymbols.z12789) resultado0 = KStream.theEmptyStream; else if (exp is SymbolAtom) resultado0 = (Flowable)exp; else throw new OutOfTheLanguageException(exp);
			return resultado0;
		}
	}
}
