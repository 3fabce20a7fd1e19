/*
 * Holds four clauses for one closure class, chosen by the id given at construction. Id 0 builds a
 * new instance with id 1. That instance copies m16100 into z116113, passes it to the callable
 * bound to m16094, and flatmaps into ifmethod labels 1457 and 1458, which return z116113 or
 * rebuild m16100. Ids 2 and 3 accept exactly one argument: id 3 stores it in z116103, and id 2
 * binds it and returns nil.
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
	public class m16434 : ClosureAtom {
		#region Fields and Properties
			
			/// <summary>
			/// Clause selector; only ids 0 to 3 are handled, and other values leave _preds null, so
			/// apply returns null without the exp fallback.
			/// </summary>
			private int closureid = 0;

		#endregion
		#region Constructor

			public m16434(int cid, Environment env, Globals globals) :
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
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = RunConditionalUpdate((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
					break;
				
				case 3 :
						// For id 3 the matcher returns either a one-binding frame or the empty
						// stream; only the frame leads to AssignArgument, otherwise exp decides
						// the result after the switch.
						_preds = MatchAssignedArgument((Compound)(args),env,globals);
					if(_preds!=KStream.theEmptyStream)
						_result = AssignArgument(env.adjoin((Frame)_preds.getHead()),globals);
					break;
				
				case 2 :
						_preds = MatchIgnoredArgument((Compound)(args),env,globals);
					if(_preds!=KStream.theEmptyStream)
						_result = ReturnNil(env.adjoin((Frame)_preds.getHead()),globals);
					break;
				
				case 0 :
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = InvokeConditionalUpdate((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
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
			#region IF methods.

				public override Flowable ifmethod(int label, Environment env, Globals globals) {
					Flowable _result = null;
					switch(label)
					{
					case 1457 :
							_result = (Flowable)env.lookupVariable(Symbols2.z116113);break;
					
					case 1458 :
							// Rebuilds m16100 from m16128 called with one argument, the result of
							// calling z116105 with none.
							_result = (Flowable)env.setVariable(Symbols2.m16100,env.lookupVariable(Symbols2.m16128).apply(env.lookupVariable(Symbols2.z116105).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals));break;
					
					}
					return _result;
				}

			#endregion
			#region Clause methods.

				public Flowable MatchAssignedArgument(Compound exp, Environment env, Globals globals) {
					Frame frame = PairFrame.nil;
					// Exactly one argument is required: nil fails the first test and a list of two
					// or more fails the cdr test; for (x) the frame binds m16140 to x.
					if(exp != Compound.nil && exp.cdr == Compound.nil){
						frame = frame.addBinding(new Binding(Symbols2.m16140,(Flowable)exp.car));
						return frame;
					}
					else
						return KStream.theEmptyStream;
				}

				public Flowable AssignArgument(Environment env, Globals globals) {
					// Reads the argument back through the environment adjoined with the matcher's
					// frame and stores it in z116103, returning what setVariable returns.
					return env.setVariable(Symbols2.z116103,env.lookupVariable(Symbols2.m16140));
				}

				public Flowable MatchIgnoredArgument(Compound exp, Environment env, Globals globals) {
					Frame frame = PairFrame.nil;
					if(exp != Compound.nil && exp.cdr == Compound.nil){
						frame = frame.addBinding(new Binding(Symbols2.z116135,(Flowable)exp.car));
						return frame;
					}
					else
						return KStream.theEmptyStream;
				}

				/// <summary>
				/// Id 2 still runs MatchIgnoredArgument, so a wrong argument count falls through to
				/// the exp fallback instead of reaching here.
				/// </summary>
				public Flowable ReturnNil(Environment env, Globals globals) {
					return Compound.nil;
				}

				public Flowable InvokeConditionalUpdate(Environment env, Globals globals) {
					// A fresh instance with id 1 gets nil args, so its clause always matches and
					// the null exp is never inspected.
					return new m16434(1,env,globals).apply((Compound)Compound.nil,(Flowable)null,globals);
				}

				public Flowable RunConditionalUpdate(Environment env, Globals globals) {
					((Sexp)env.defineVariable(Symbols2.z116113,env.lookupVariable(Symbols2.m16100))).forceAllSolutions();
					return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(1458,1457,(Ifable)this,env,globals));
				}

			#endregion
		#endregion
	}
}
