/*
 * Dispatches a one-argument closure to one of two callables by clause id. Id 1 accepts the
 * argument only when AMHelper.isType confirms it against z116161 and then calls m16410; id 0
 * accepts any single argument and calls z116455. In both cases the argument is bound in a frame
 * adjoined to the environment, and the callable receives an empty argument list.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[Serializable]
	public class z116447 : ClosureAtom {
		#region Fields and Properties
			
			/// <summary>
			/// Clause selector; ids other than 0 and 1 leave _preds null, so apply returns null
			/// without consulting exp.
			/// </summary>
			private int closureid = 0;

		#endregion
		#region Constructor

			public z116447(int cid, Environment env, Globals globals) :
				base(env) {
				this.closureid = cid;
			}

		#endregion
	
		# region Public Instance Methods
			
			public override Flowable apply(Compound args, Flowable exp, Globals globals) {
				//Declaring the return variable
				Flowable _result = null;
				Flowable _preds = null;
				//Evaluate the switch in order to execute the specific code based on the closure selector
				switch(closureid){
				case 1 :
						// A failed match returns the empty stream, so when exp is a symbol the
						// caller gets that symbol back, and when exp is null apply throws
						// OutOfTheLanguageException.
						_preds = MatchTypedArgument((Compound)(args),env,globals);
					if(_preds!=KStream.theEmptyStream)
						_result = ApplyTypedArgument(env.adjoin((Frame)_preds.getHead()),globals);
					break;
				
				case 0 :
						_preds = MatchAnyArgument((Compound)(args),env,globals);
					if(_preds!=KStream.theEmptyStream)
						_result = ApplyAnyArgument(env.adjoin((Frame)_preds.getHead()),globals);
					break;
				
				}
				//Pragma that aggregates all the if predicates results.
				if(_preds == KStream.theEmptyStream)
				if(exp == Symbols2.z116785)
					_result = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					_result = exp;
				else
					throw new OutOfTheLanguageException(exp);
				return _result;
			}
			#region Clause methods.

				public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) {
					Frame frame = PairFrame.nil;
					// Arity is checked before the type, so (x) with x of the wrong type and (x y)
					// both give the empty stream.
					if(exp != Compound.nil && exp.cdr == Compound.nil){
						if(AMHelper.isType(Symbols2.z116161,exp.car,env,globals))
							frame = frame.addBinding(new Binding(Symbols2.z116159,(Flowable)exp.car));
						else
							return KStream.theEmptyStream;
						return frame;
					}
					else
						return KStream.theEmptyStream;
				}

				public Flowable ApplyTypedArgument(Environment env, Globals globals) {
					// The matched value bound to z116159 is not passed; m16410 is called with nil
					// args and a null exp.
					return env.lookupVariable(Symbols2.m16410).apply((Compound)Compound.nil,(Flowable)null,globals);
				}

				public Flowable MatchAnyArgument(Compound exp, Environment env, Globals globals) {
					Frame frame = PairFrame.nil;
					if(exp != Compound.nil && exp.cdr == Compound.nil){
						frame = frame.addBinding(new Binding(Symbols2.z116153,(Flowable)exp.car));
						return frame;
					}
					else
						return KStream.theEmptyStream;
				}

				public Flowable ApplyAnyArgument(Environment env, Globals globals) {
					return env.lookupVariable(Symbols2.z116455).apply((Compound)Compound.nil,(Flowable)null,globals);
				}

			#endregion
		#endregion
	}
}
