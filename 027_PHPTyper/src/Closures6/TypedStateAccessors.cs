/*
 * Four closures over the state variables, chosen by closureid: 3 reads m2650, 2 sets m2650 from
 * one argument of type z12689, 1 reads m2644, and 0 takes one argument of type z12677 and calls
 * m2672 with no arguments. The typed matchers bind the argument only after AMHelper.isType accepts
 * it. A failed type test fails the match just as a wrong argument count does.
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
	public class TypedStateAccessors : ClosureAtom
	{
		public Flowable ReadSecondaryState(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2650);
		}
		/// <summary>
		/// For (v) with v of type z12689, binds v to z12685. A mistyped v, () or (v w) gives the
		/// empty stream.
		/// </summary>
		public Flowable MatchSecondaryValue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
				{
					cframe = cframe.addBinding(new Binding(KnownSymbols.z12685, exp.car));
				}
				else
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable AssignSecondaryState(Environment env, Globals globals)
		{
			// Copies the checked z12685 value into m2650, the variable clause 3 reads.
			return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
		}
		public Flowable ReadState(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Same shape as MatchSecondaryValue, but tests against z12677 and binds z12675.
		/// </summary>
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals))
				{
					cframe = cframe.addBinding(new Binding(KnownSymbols.z12675, exp.car));
				}
				else
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable InvokeStateBuilder(Environment env, Globals globals)
		{
			// The checked z12675 value is not passed along: m2672, looked up in the adjoined env,
			// is applied to an empty list.
			return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals);
		}
		
		
		/// <summary>
		/// Set by the constructor. StateTypeConstructor creates one instance for each value from 0
		/// to 3.
		/// </summary>
		private int closureid = 0;
		public TypedStateAccessors(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			
			Flowable value_TypedStateAccessors = null;
			Flowable matchResult_TypedStateAccessors = null;
			
			switch (this.closureid)
			{
				case 3:
				// Reader clauses match only an empty argument list and use the empty frame as the
				// match result.
				if (args==Compound.nil){
					matchResult_TypedStateAccessors = PairFrame.nil;
					value_TypedStateAccessors = ReadSecondaryState(env.adjoin(matchResult_TypedStateAccessors.getHead()),globals);
				}else{
					matchResult_TypedStateAccessors = KStream.theEmptyStream;
				}
				break;
				
				case 2:
				matchResult_TypedStateAccessors = MatchSecondaryValue(args,env,globals);
				if (matchResult_TypedStateAccessors!=KStream.theEmptyStream){
					value_TypedStateAccessors = AssignSecondaryState(env.adjoin(matchResult_TypedStateAccessors.getHead()),globals);
				}
				break;
				
				case 1:
				if (args==Compound.nil){
					matchResult_TypedStateAccessors = PairFrame.nil;
					value_TypedStateAccessors = ReadState(env.adjoin(matchResult_TypedStateAccessors.getHead()),globals);
				}else{
					matchResult_TypedStateAccessors = KStream.theEmptyStream;
				}
				break;
				
				case 0:
				matchResult_TypedStateAccessors = MatchTypedArgument(args,env,globals);
				if (matchResult_TypedStateAccessors!=KStream.theEmptyStream){
					value_TypedStateAccessors = InvokeStateBuilder(env.adjoin(matchResult_TypedStateAccessors.getHead()),globals);
				}
				break;
				
			}
			
			// Fallback after a failed match: z12789 gives the empty stream, and a SymbolAtom exp
			// is returned unchanged. Any other exp throws OutOfTheLanguageException.
			if (matchResult_TypedStateAccessors==KStream.theEmptyStream){
				if (exp == KnownSymbols.z12789) 
					value_TypedStateAccessors = KStream.theEmptyStream;
				else if (exp is SymbolAtom) 
					value_TypedStateAccessors = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			
			
			return value_TypedStateAccessors;
			
			
		}
	}
}
