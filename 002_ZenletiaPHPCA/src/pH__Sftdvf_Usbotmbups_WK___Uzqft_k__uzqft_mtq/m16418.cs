/*
 * Tests and conditionally updates four environment variables through one closure class whose id
 * picks the clause that apply runs. Ids 0 and 1 each pass one variable to the callable bound to
 * m16094 and flatmap the result into a pair of ifmethod labels: one branch returns a value, the
 * other sets the variable from another callable. Ids 2 and 4 only build a fresh instance with id 3
 * or 5 over their environment. Those copy z116097 or m16098 into z116113 before the same test.
 * Every clause accepts only an empty argument list.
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
	public class m16418 : ClosureAtom {
		#region Fields and Properties
			
			/// <summary>
			/// Clause selector set by the constructor; ids 0 to 5 have clauses, and any other id
			/// leaves _preds null, so apply skips its fallback and returns null.
			/// </summary>
			private int closureid = 0;

		#endregion
		#region Constructor

			public m16418(int cid, Environment env, Globals globals) :
				base(env) {
				this.closureid = cid;
			}

		#endregion
	
		# region Public Instance Methods
			
			/// <summary>
			/// When the chosen clause rejects args, _preds is the empty stream and the result comes
			/// from exp: the z116785 symbol gives the empty stream, any other SymbolAtom is
			/// returned as is, and anything else, null included, throws OutOfTheLanguageException.
			/// </summary>
			public override Flowable apply(Compound args, Flowable exp, Globals globals) {
				//Declaring the return variable
				Flowable _result = null;
				Flowable _preds = null;
				//Evaluate the switch in order to execute the specific code based on the closure selector
				switch(closureid){
				case 5 :
					if(args == Compound.nil){
						// An empty argument list matches with no bindings, so the clause body runs
						// in env adjoined with the frame taken from PairFrame.nil.
						_preds = PairFrame.nil;
						_result = RunSecondConditionalUpdate((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
					break;
				
				case 3 :
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = RunFirstConditionalUpdate((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
					break;
				
				case 4 :
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = InvokeSecondConditionalUpdate((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
					break;
				
				// Example: apply on id 2 with nil args calls InvokeFirstConditionalUpdate, which
				// runs id 3 on a new instance, which reaches RunFirstConditionalUpdate.
				case 2 :
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = InvokeFirstConditionalUpdate((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
					break;
				
				case 1 :
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = InitializeSharedValue((Environment)env.adjoin((Frame)_preds.getHead()),globals);
					}
					else
						_preds = KStream.theEmptyStream;
					break;
				
				case 0 :
					if(args == Compound.nil){
						_preds = PairFrame.nil;
						_result = InitializeCachedValue((Environment)env.adjoin((Frame)_preds.getHead()),globals);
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

				/// <summary>
				/// Branch bodies for the ifinternalfunction objects built below; the labels come in
				/// pairs per clause (1449/1450, 1451/1452, 1453/1454 and 1455/1456), and an unknown
				/// label returns null.
				/// </summary>
				public override Flowable ifmethod(int label, Environment env, Globals globals) {
					Flowable _result = null;
					switch(label)
					{
					case 1455 :
							_result = (Flowable)env.lookupVariable(Symbols2.z116113);break;
					
					case 1456 :
							_result = (Flowable)env.setVariable(Symbols2.m16098,env.lookupVariable(Symbols2.m16122).apply(env.lookupVariable(Symbols2.z116105).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals));break;
					
					case 1453 :
							_result = (Flowable)env.lookupVariable(Symbols2.z116113);break;
					
					case 1454 :
							_result = (Flowable)env.setVariable(Symbols2.z116097,env.lookupVariable(Symbols2.m16114).apply(env.lookupVariable(Symbols2.z116105).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals));break;
					
					case 1451 :
							_result = (Flowable)Globals.TRUE;break;
					
					case 1452 :
							// Rebuilds m16096 by calling z116107 with two arguments: the value of
							// z116101 and the result of calling m16108 with no arguments.
							_result = (Flowable)env.setVariable(Symbols2.m16096,env.lookupVariable(Symbols2.z116107).apply(env.lookupVariable(Symbols2.z116101).crossCons(env.lookupVariable(Symbols2.m16108).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals));break;
					
					case 1449 :
							_result = (Flowable)env.lookupVariable(Symbols2.z116089);break;
					
					case 1450 :
							_result = (Flowable)env.setVariable(Symbols2.z116089,env.lookupVariable(Symbols2.z116093).apply((Compound)Compound.nil,(Flowable)null,globals));break;
					
					}
					return _result;
				}

			#endregion
			#region Clause methods.

				public Flowable InvokeSecondConditionalUpdate(Environment env, Globals globals) {
					// Passing nil args and a null exp to a new instance over env makes id 5 match,
					// so the null exp never reaches the fallback.
					return new m16418(5,env,globals).apply((Compound)Compound.nil,(Flowable)null,globals);
				}

				/// <summary>
				/// z116113 is defined in the adjoined environment and forced before m16094 reads
				/// it; the flatmap then yields z116113 or the result of storing a new m16098.
				/// </summary>
				public Flowable RunSecondConditionalUpdate(Environment env, Globals globals) {
					((Sexp)env.defineVariable(Symbols2.z116113,env.lookupVariable(Symbols2.m16098))).forceAllSolutions();
					return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(1456,1455,(Ifable)this,env,globals));
				}

				public Flowable InvokeFirstConditionalUpdate(Environment env, Globals globals) {
					return new m16418(3,env,globals).apply((Compound)Compound.nil,(Flowable)null,globals);
				}

				public Flowable RunFirstConditionalUpdate(Environment env, Globals globals) {
					((Sexp)env.defineVariable(Symbols2.z116113,env.lookupVariable(Symbols2.z116097))).forceAllSolutions();
					return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(1454,1453,(Ifable)this,env,globals));
				}

				/// <summary>
				/// The flatmapped stream is forced and its values dropped, so any update to m16096
				/// has run before the variable is read back and returned.
				/// </summary>
				public Flowable InitializeSharedValue(Environment env, Globals globals) {
					env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.m16096).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(1452,1451,(Ifable)this,env,globals)).forceAllSolutions();
					return (Flowable)env.lookupVariable(Symbols2.m16096);
				}

				public Flowable InitializeCachedValue(Environment env, Globals globals) {
					return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116089).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(1450,1449,(Ifable)this,env,globals));
				}

			#endregion
		#endregion
	}
}
