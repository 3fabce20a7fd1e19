/*
 * Four accessor clauses over two variables of the captured env, chosen by closureid: 3 reads
 * m2644, 0 sets m2644 from its one argument, 1 reads m2648 and 2 sets m2648 from its one argument.
 * The setters bind the argument in a frame, adjoin it onto env and return whatever setVariable
 * returns.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kablok;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.attributes;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
	[Serializable]
	public class StateAccessors : ClosureAtom
	{
		public Flowable ReadState(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Binds the sole argument to m2664 with no type test. Any other argument count gives the
		/// empty stream.
		/// </summary>
		public Flowable MatchValue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.m2664, exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable AssignAlternateState(Environment env, Globals globals)
		{
			// Reads the bound argument from the adjoined frame and stores it into m2648, which
			// clause 1 reads back.
			return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));
		}
		public Flowable ReadAlternateState(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2648);
		}
		/// <summary>
		/// Uses the same shape test as MatchValue, but binds the argument to z12645 for
		/// AssignState.
		/// </summary>
		public Flowable MatchStateValue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.z12645, exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable AssignState(Environment env, Globals globals)
		{
			// Stores the z12645 value into m2644, the variable clause 3 reads.
			return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));
		}
		
		
		/// <summary>
		/// Clause selector set by the constructor. StateTypeConstructor creates one instance for
		/// each value from 0 to 3.
		/// </summary>
		private int closureid = 0;
		public StateAccessors(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			
			Flowable value_StateAccessors = null;
			Flowable matchResult_StateAccessors = null;
			
			switch (this.closureid)
			{
				case 3:
				// Getter clauses accept only an empty argument list; (x) fails and reaches the
				// fallback.
				if (args==Compound.nil){
					matchResult_StateAccessors = PairFrame.nil;
					value_StateAccessors = ReadState(env.adjoin(matchResult_StateAccessors.getHead()),globals);
				}else{
					matchResult_StateAccessors = KStream.theEmptyStream;
				}
				break;
				
				case 2:
				matchResult_StateAccessors = MatchValue(args,env,globals);
				if (matchResult_StateAccessors!=KStream.theEmptyStream){
					value_StateAccessors = AssignAlternateState(env.adjoin(matchResult_StateAccessors.getHead()),globals);
				}
				break;
				
				case 1:
				if (args==Compound.nil){
					matchResult_StateAccessors = PairFrame.nil;
					value_StateAccessors = ReadAlternateState(env.adjoin(matchResult_StateAccessors.getHead()),globals);
				}else{
					matchResult_StateAccessors = KStream.theEmptyStream;
				}
				break;
				
				case 0:
				matchResult_StateAccessors = MatchStateValue(args,env,globals);
				if (matchResult_StateAccessors!=KStream.theEmptyStream){
					value_StateAccessors = AssignState(env.adjoin(matchResult_StateAccessors.getHead()),globals);
				}
				break;
				
			}
			
			// Fallback on a failed match: z12789 gives the empty stream, and a SymbolAtom exp is
			// echoed back. Any other exp throws OutOfTheLanguageException.
			if (matchResult_StateAccessors==KStream.theEmptyStream){
				if (exp == KnownSymbols.z12789) 
					value_StateAccessors = KStream.theEmptyStream;
				else if (exp is SymbolAtom) 
					value_StateAccessors = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			
			
			return value_StateAccessors;
			
			
		}
	}
}
