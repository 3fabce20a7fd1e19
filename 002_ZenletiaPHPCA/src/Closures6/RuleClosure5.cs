/*
 * Computes on demand, and stores in the enclosing environment, four values: the type keyword, the
 * handle, the complete name and the parent. The closure id selects a body. apply adjoins a frame
 * to the captured environment and runs that body there. Each body calls IsNull on the stored
 * variable and flatmaps the result into an ifinternalfunction whose two labels name ifmethod
 * cases: one computes a value and stores it with setVariable, the other returns what is held. Ids
 * 2 and 4 reach their bodies through a second RuleClosure5 (ids 3 and 5), which defines Temp
 * before testing it.
 */
using Zenletia.PHPCA.Closures6;
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.constraints;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using MOclosure = Zenletia.Kablok.Runtime.utils.ifclosure;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Closures6
{
	[Serializable]
	public class RuleClosure5 : ClosureAtom
	{
	
		/// <summary>
		/// Selects the body that apply runs: 0 is the type keyword, 1 the handle, 2 and 3 the
		/// complete name, and 4 and 5 the parent.
		/// </summary>
		private int closureid = 0;

		public RuleClosure5 (int cid, Environment env, Globals globals) : base(env)
		{
		
			{
				this.closureid = cid;
			}

		}

		/// <summary>
		/// Every case accepts only an empty argument list. With Compound.nil it adjoins a frame to
		/// env and returns whatever the body yields in that extended environment.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
		
			Flowable _asserted_frame_5595 = null;
			Flowable res;
			switch( closureid )
			{
				// An unknown id leaves the frame marker null, so the failure check below is
				// skipped and apply returns null.
				default: res = null; break;
				case 5 :
					res = null;
					if((object) args == (object) Compound.nil)
					{
						_asserted_frame_5595 = PairFrame.nil;
						res = SolveFirstStep(env.adjoin((Frame)(object)_asserted_frame_5595.getHead()), globals);
					}
					else
					{
						// A non-empty argument list is a failed match, recorded as the empty
						// stream and handled after the switch.
						_asserted_frame_5595 = KStream.theEmptyStream;
					}

					break;

				case 3 :
					res = null;
					if((object) args == (object) Compound.nil)
					{
						_asserted_frame_5595 = PairFrame.nil;
						res = SolveSecondStep(env.adjoin((Frame)(object)_asserted_frame_5595.getHead()), globals);
					}
					else
					{
						_asserted_frame_5595 = KStream.theEmptyStream;
					}

					break;

				case 4 :
					res = null;
					if((object) args == (object) Compound.nil)
					{
						_asserted_frame_5595 = PairFrame.nil;
						res = RunClosureFive(env.adjoin((Frame)(object)_asserted_frame_5595.getHead()), globals);
					}
					else
					{
						_asserted_frame_5595 = KStream.theEmptyStream;
					}

					break;

				case 2 :
					res = null;
					if((object) args == (object) Compound.nil)
					{
						_asserted_frame_5595 = PairFrame.nil;
						res = RunClosureThree(env.adjoin((Frame)(object)_asserted_frame_5595.getHead()), globals);
					}
					else
					{
						_asserted_frame_5595 = KStream.theEmptyStream;
					}

					break;

				case 1 :
					res = null;
					if((object) args == (object) Compound.nil)
					{
						_asserted_frame_5595 = PairFrame.nil;
						res = CollectFirstList(env.adjoin((Frame)(object)_asserted_frame_5595.getHead()), globals);
					}
					else
					{
						_asserted_frame_5595 = KStream.theEmptyStream;
					}

					break;

				case 0 :
					res = null;
					if((object) args == (object) Compound.nil)
					{
						_asserted_frame_5595 = PairFrame.nil;
						res = ComputeInitialList(env.adjoin((Frame)(object)_asserted_frame_5595.getHead()), globals);
					}
					else
					{
						_asserted_frame_5595 = KStream.theEmptyStream;
					}

					break;
			}

			// For a failed match, the result depends on exp. CallXOperator gives the empty stream,
			// a symbol exp is returned as it is, and any other exp raises
			// OutOfTheLanguageException.
			if((object) _asserted_frame_5595 == (object) KStream.theEmptyStream)
			{
				if((object) exp == (object) WellKnownSymbols.CallXOperator)
				{
					res = KStream.theEmptyStream;
				}
				else
				{
					if(exp is SymbolAtom)
					{
						res = exp;
					}
					else
					{
						throw new OutOfTheLanguageException(exp);
					}

				}
		
			}

		return res;
		}

		/// <summary>
		/// Targets of the labels passed to ifinternalfunction by the bodies below. Unknown labels
		/// give null.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
		
			Flowable res = null;
			switch( label )
			{
				case 401 :
					res = env.lookupVariable(WellKnownSymbols.Temp);
					break;

				case 402 :
					// Asks GetHandle for the handle, passes it as a one-element list to
					// StGetParent and stores the answer in Parent.
					res = env.setVariable(WellKnownSymbols.Parent, env.lookupVariable(WellKnownSymbols.StGetParent).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil, null, globals).crossCons((Flowable)Compound.nil), null, globals));
					break;

				case 399 :
					res = env.lookupVariable(WellKnownSymbols.Temp);
					break;

				case 400 :
					// Same shape as label 402, but goes through StGetCompleteName and stores the
					// result into CompleteName.
					res = env.setVariable(WellKnownSymbols.CompleteName, env.lookupVariable(WellKnownSymbols.StGetCompleteName).apply(env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil, null, globals).crossCons((Flowable)Compound.nil), null, globals));
					break;

				// CollectFirstList reads Handle itself after forcing this branch, so this label
				// only needs to yield TRUE.
				case 397 :
					res = Globals.TRUE;
					break;

				case 398 :
					// Builds the two-element argument list (ContextClassification, result of
					// CalcHandle()) for MakeHandle and stores its answer in Handle.
					res = env.setVariable(WellKnownSymbols.Handle, env.lookupVariable(WellKnownSymbols.MakeHandle).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.CalcHandle).apply(Compound.nil, null, globals).crossCons((Flowable)Compound.nil)), null, globals));
					break;

				case 395 :
					res = env.lookupVariable(WellKnownSymbols.TypeKeyword);
					break;

				case 396 :
					// CalcType is called with no arguments, and its result becomes the new
					// TypeKeyword.
					res = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply(Compound.nil, null, globals));
					break;
			}

			return res;
		}

		/// <summary>
		/// Runs the parent lookup through a second closure with id 5. Its apply adjoins another
		/// frame, so the Temp that SolveFirstStep defines lands there and not in env.
		/// </summary>
		public Flowable RunClosureFive (Environment env, Globals globals)
		{
		
			{
				return new RuleClosure5(5, env, globals).apply(Compound.nil, null, globals);
			} // end of environment
		
		}

		/// <summary>
		/// Copies Parent into Temp and forces the definition so the binding exists before IsNull
		/// reads Temp. The flatmap then routes to label 402 or 401.
		/// </summary>
		public Flowable SolveFirstStep (Environment env, Globals globals)
		{
		
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.Parent))).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(((Flowable)env.lookupVariable(WellKnownSymbols.Temp)).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(402, 401, this, env, globals));
		}

		/// <summary>
		/// Same indirection as RunClosureFive, here for the complete name through id 3.
		/// </summary>
		public Flowable RunClosureThree (Environment env, Globals globals)
		{
		
			{
				return new RuleClosure5(3, env, globals).apply(Compound.nil, null, globals);
			} // end of environment
		
		}

		public Flowable SolveSecondStep (Environment env, Globals globals)
		{
		
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.CompleteName))).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(((Flowable)env.lookupVariable(WellKnownSymbols.Temp)).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(400, 399, this, env, globals));
		}

		public Flowable CollectFirstList (Environment env, Globals globals)
		{
		
			{
				 // The IsNull test and its flatmap are forced only for their effect. Label 398 can
				 // therefore store a new handle before Handle is read and returned.
				 env.lookupVariable(WellKnownSymbols.IsNull).apply(((Flowable)env.lookupVariable(WellKnownSymbols.Handle)).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(398, 397, this, env, globals)).forceAllSolutions();
				return env.lookupVariable(WellKnownSymbols.Handle);
			}
			
		
		}

		public Flowable ComputeInitialList (Environment env, Globals globals)
		{
		
			{
				// Unlike CollectFirstList, the flatmap result is returned directly, so the type
				// keyword comes back from ifmethod label 396 or 395.
				return env.lookupVariable(WellKnownSymbols.IsNull).apply(((Flowable)env.lookupVariable(WellKnownSymbols.TypeKeyword)).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(396, 395, this, env, globals));
			}
			
		
		}
	}

}
