/*
 * Implements a family of closures selected by an integer id. Each one matches its argument list
 * against a pattern, binds the matched values in a fresh frame, and evaluates a body in the
 * closure's environment extended by that frame. apply dispatches on the id to one of the
 * Bind/Match methods and then to the paired body method. Ids 1 and 3 build argument lists by
 * mapping closures 2 and 4 over the Args variable and appending ExpLastArray. A failed match
 * yields the empty stream, returns a symbol unchanged, or throws, depending on the exp argument.
 */
using System;

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.builtins;

namespace PHPTyper.Closures7
{
	[Serializable]
	public class ClauseClosure : ClosureAtom
	{
		/// <summary>
		/// Matches exactly one argument and binds it to R only when AMHelper.isType accepts it
		/// against ArefCaret. An empty list, two or more arguments, or a rejected type give the
		/// empty stream.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
			{
				if (AMHelper.isType(SymbolConstants.ArefCaret, exp.car, env, globals)) cframe = (Frame)(cframe.addBinding(new Binding(SymbolConstants.R, exp.car))); else return KStream.theEmptyStream;
				return (Frame)(cframe);
			}
			else return KStream.theEmptyStream;
		}
		
		#region InternalFunction-extracted methods
		/// <summary>
		/// Body for id 3: MyConstructor is called with no arguments, and the resulting function is
		/// applied to the closure-4 results over Args followed by ExpLastArray. Closure 4 is built
		/// in this environment, so it sees the R just bound.
		/// </summary>
		public Flowable EvaluateJoinPlan(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.MyConstructor).apply(Compound.nil, null, globals).apply(env.lookupVariable(SymbolConstants.MapSegment).apply((new ClauseClosure(4, env, globals)).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals).crossAppend(env.lookupVariable(SymbolConstants.ExpLastArray).crossCons(Compound.nil)), null, globals);
		#endregion
		
		/// <summary>
		/// Accepts only a one-element list and binds its element to X; any other length fails with
		/// the empty stream.
		/// </summary>
		public Flowable BindSymbolArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil)))
			{
				cframe = (Frame)(cframe.addBinding(new Binding(SymbolConstants.X, exp.car)));
				return (Frame)(cframe);
			}
			else return KStream.theEmptyStream;
		}
		#region InternalFunction-extracted methods
		/// <summary>
		/// Body for id 4: executes Deref on X and applies the result to the single argument R,
		/// which comes from the enclosing id-3 frame.
		/// </summary>
		public Flowable ExecuteSubgoal(Environment env, Globals globals) => MUtils.the_sexecuting(SymbolConstants.Deref, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.R).crossCons(Compound.nil), null, globals);
		#endregion
		#region InternalFunction-extracted methods
		/// <summary>
		/// Body for id 1: works like EvaluateJoinPlan but applies MultiplyKeyword directly, to the
		/// closure-2 results over Args followed by ExpLastArray.
		/// </summary>
		public Flowable EvaluateCompose(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.MultiplyKeyword).apply(env.lookupVariable(SymbolConstants.MapSegment).apply((new ClauseClosure(2, env, globals)).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil)), null, globals).crossAppend(env.lookupVariable(SymbolConstants.ExpLastArray).crossCons(Compound.nil)), null, globals);
		#endregion
		
		/// <summary>
		/// Same one-argument rule as BindSymbolArgument, used by id 2.
		/// </summary>
		public Flowable BindNameArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				cframe = (Frame)(cframe.addBinding(new Binding(SymbolConstants.X, exp.car)));
				return (Frame)(cframe);
			}
			else return KStream.theEmptyStream;
		}
		#region InternalFunction-extracted methods
		/// <summary>
		/// Body for id 2: executes ToRef on X and calls the result with no arguments.
		/// </summary>
		public Flowable ExecuteProcedure(Environment env, Globals globals) => MUtils.the_sexecuting(SymbolConstants.ToRef, env.lookupVariable(SymbolConstants.X)).apply(Compound.nil, null, globals);
		#endregion
		
		public Flowable MatchHead(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) return CheckFunctorTail(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Succeeds only if the argument passes the functor check for VariantKeyword; a null result
		/// from the check means no match.
		/// </summary>
		public Flowable CheckFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Sexp tmp0 = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.VariantKeyword);
			if ((! (((tmp0 == null))))) return FinishMatch(((Compound)(tmp0)).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The tail after the functor must be empty. A form holding just the functor matches, while
		/// one with any further element gives the empty stream. No variables are bound.
		/// </summary>
		public Flowable FinishMatch(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((! (((exp != Compound.nil))))) return (Frame)(cframe);
			else return KStream.theEmptyStream;
		}
		#region InternalFunction-extracted methods
		public Flowable LookupResult(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Self);
		#endregion
		#region InternalFunction-extracted methods
		/// <summary>
		/// Callback target for the GenericInternalFunction made in apply for id 0. Label 0 adjoins
		/// the frame taken from arg and keeps the extended environment in the shared
		/// InternalFunction.addjoinresult field. It then looks up Self there, using the Globals
		/// passed in state[0]. Other labels return null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable rrv = null;
			int mtmp0 = label;
			if (mtmp0 == 0) {
				InternalFunction.addjoinresult = env.adjoin((Frame)(arg.getHead()));
				rrv = LookupResult(InternalFunction.addjoinresult, ((Globals)(state[0])));
			}
			return rrv;
		}
		#endregion
		/// <summary>
		/// Selects which pattern and body apply runs; it is set once by the constructor.
		/// </summary>
		int closureid = 0;
		public ClauseClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable retval = null;
			Flowable ife = null;
			// Each case tries its match first and runs its body only on success, leaving ife as
			// the empty stream on failure for the check below.
			switch (closureid) {
				case 4: {
					ife = BindSymbolArgument(args, env, globals);
					if ((ife != KStream.theEmptyStream)) retval = ExecuteSubgoal(env.adjoin((Frame)(ife.getHead())), globals);				
					break;
				}
				case 2: {
					ife = BindNameArgument(args, env, globals);
					if ((ife != KStream.theEmptyStream)) retval = ExecuteProcedure(env.adjoin((Frame)(ife.getHead())), globals);				
					break;
				}
				case 3: {
					ife = BindTypedArgument(args, env, globals);
					if ((ife != KStream.theEmptyStream)) retval = EvaluateJoinPlan(env.adjoin((Frame)(ife.getHead())), globals);				
					break;
				}
				case 1: {
					// Id 1 takes no arguments; it matches only an empty list, with an empty frame.
					if ((args == Compound.nil)) {
						ife = PairFrame.nil;
						retval = EvaluateCompose(env.adjoin((Frame)(ife.getHead())), globals);
					}
					else ife = KStream.theEmptyStream;				
					break;
				}
				case 0: {
					ife = MatchHead(args, env, globals);
					// In CallXOperator mode the result stays lazy: the match stream is flat-mapped
					// through call label 0 instead of looking up Self at once.
					if ((ife != KStream.theEmptyStream)) if ((exp != SymbolConstants.CallXOperator)) retval = LookupResult(env.adjoin((Frame)(ife.getHead())), globals); else retval = ife.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)(this),0,new object[] { globals }));				
					break;
				}
			}
			// On failure, CallXOperator mode returns the empty stream, a symbol exp is returned
			// unchanged, and anything else raises OutOfTheLanguageException.
			if ((ife == KStream.theEmptyStream)) if ((exp == SymbolConstants.CallXOperator)) retval = KStream.theEmptyStream; else if (exp is SymbolAtom) retval = exp; else throw new OutOfTheLanguageException(exp);;
			return retval;
		}
	}
}
