/*
 * Implements four small functions as one closure type whose integer id picks the behaviour. apply
 * first matches the argument list against a fixed-arity pattern, binding each argument to a
 * predefined symbol in a fresh frame. It then runs the matching body in the captured environment
 * extended by that frame. Id 0 string-appends a name with the results of mapping a new id-1
 * closure over a parameter list, id 1 renders one value's type as text, id 2 runs an inherits test
 * on the first elements of two values, and id 3 accepts one argument and yields false.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;

namespace Zenletia.PHPCA.Closures7
{

	/// <summary>
	/// Each body looks its helper functions up in env, the environment captured through the base
	/// constructor and extended by the frame of bound arguments, not in the caller's environment.
	/// </summary>
	[System.Serializable]
	public class FormClosure : ClosureAtom {

	#region constructor

		/// <summary>
		/// Selects the body run by apply; only 0 to 3 have a case, so any other id leaves both the
		/// binding and the result null, and apply returns null.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// The globals argument is not stored; each call to apply receives its own.
		/// </summary>
		public FormClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base (env) {
			closureid = cid;
		}

	#endregion

		/// <summary>
		/// Each binder returns the empty stream on an arity mismatch; otherwise the head of its
		/// result, cast to Frame, is adjoined to env before the body runs.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{				
			Flowable this_return = null;
			Flowable auxap = null;
			switch (closureid) {
				case 1:
					auxap = BindSingleArgumentFrame(args, this.env, globals);
					if (auxap != KStream.theEmptyStream)
						this_return = Evaluate(this.env.adjoin((Frame)auxap.getHead()), globals);
					break;
				 case 3:
					auxap = BindSingleArgument(args, this.env, globals);
					if (auxap != KStream.theEmptyStream)
						this_return = FalseResult(this.env.adjoin((Frame)auxap.getHead()), globals);
					break;
				 case 2:
					auxap = BindTwoArguments(args, this.env, globals);
					if (auxap != KStream.theEmptyStream)
						this_return = ApplyTwoArgumentBody(this.env.adjoin((Frame)auxap.getHead()), globals);
					break;
				 case 0:
					auxap = BindPairArguments(args, this.env, globals);
					if (auxap != KStream.theEmptyStream)
						this_return = ApplyPairBinding(this.env.adjoin((Frame)auxap.getHead()), globals);
					break;
			}
			// On a failed match, exp decides the result: the call-operator symbol gives the empty
			// stream, any other symbol is returned unchanged, and anything else raises
			// OutOfTheLanguageException. For example, an id-2 closure given (A) fails the
			// two-argument check and returns exp if it is a symbol.
			if (auxap == KStream.theEmptyStream)
				if (exp == PredefinedSymbols.CallXOperator)
					this_return = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					this_return = exp;
				else
					throw new OutOfTheLanguageException (exp);

			return this_return;		
		}
		 /// <summary>
		 /// Id-3 binder: the list must be non-empty with an empty tail, that is exactly one
		 /// element, which is bound to Else; zero or several arguments give the empty stream.
		 /// </summary>
		 public Flowable BindSingleArgument (Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			Frame cframe = PairFrame.nil;
			
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.Else, exp.car)); 
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}
	 
		 /// <summary>
		 /// Ignores its environment, so the id-3 closure returns Globals.FALSE for any single
		 /// argument.
		 /// </summary>
		 public Flowable FalseResult (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

				return Globals.FALSE;
		}
	
		 /// <summary>
		 /// Id-2 binder: exactly two arguments, bound in order to LowerTypeHandle and
		 /// HigherTypeHandle; the frame returned by each addBinding is kept for the next step.
		 /// </summary>
		 public Flowable BindTwoArguments (Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			Frame cframe = PairFrame.nil;
			
			if (exp.Length() == 2) {
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.LowerTypeHandle, exp.car)); exp = (Compound)exp.cdr;
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.HigherTypeHandle, exp.car)); exp = (Compound)exp.cdr;
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}
	 
		 /// <summary>
		 /// Applies SegmentFirst to each bound handle, then calls InheritsP through the value bound
		 /// to StarSt with the lower result first and the higher result second.
		 /// </summary>
		 public Flowable ApplyTwoArgumentBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

				return MUtils.the_sexecuting(PredefinedSymbols.InheritsP, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.SegmentFirst).apply(env.lookupVariable(PredefinedSymbols.LowerTypeHandle).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.SegmentFirst).apply(env.lookupVariable(PredefinedSymbols.HigherTypeHandle).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
		}
	
		 /// <summary>
		 /// Id-0 binder: exactly two arguments, bound in order to Name and ParamList.
		 /// </summary>
		 public Flowable BindPairArguments (Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			Frame cframe = PairFrame.nil;
			
			if (exp.Length() == 2) {
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.Name, exp.car)); exp = (Compound)exp.cdr;
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.ParamList, exp.car)); exp = (Compound)exp.cdr;
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}
	 
		 /// <summary>
		 /// Builds a new id-1 closure over this same environment, maps it with MapSegment across
		 /// ParamList, puts Name in front of the mapped list and passes the whole list to
		 /// StringAppend. For ParamList (p q) the call is StringAppend(Name, r(p), r(q)), where r
		 /// is the id-1 body.
		 /// </summary>
		 public Flowable ApplyPairBinding (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

				return env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.Name).crossCons(env.lookupVariable(PredefinedSymbols.MapSegment).apply(new FormClosure(1, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.ParamList).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Id-1 binder: exactly one argument, bound to X.
		/// </summary>
		public Flowable BindSingleArgumentFrame(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			Frame cframe = PairFrame.nil;
			
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.X, exp.car)); 
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable Evaluate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
	return EvaluateBody(env, globals);		}
	 
		public Flowable EvaluateBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			// GetTypeName is applied to X and only the head of its result is matched. An array
			// form is tried first, then a bare VjType value; if neither matches, the result is
			// SpaceZeroString.
			Sexp value_14 = env.lookupVariable(PredefinedSymbols.GetTypeName).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(Compound.nil), null, globals).getHead();
			
			Flowable let_flow = null;
			Frame let_frame = PairFrame.nil;
			
			// Array match binds Type and Dims; the text is AppendDims of Dims and SpaceString,
			// followed by NumberToString of the handle that GetHandle returns for Type.
			if ((let_flow = MatchFunctorHead(value_14, let_frame, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)let_flow.getHead());
				return env.lookupVariable(PredefinedSymbols.StringAppend).apply(env.lookupVariable(PredefinedSymbols.AppendDims).apply(env.lookupVariable(PredefinedSymbols.Dims).crossCons(((Sexp)WellKnownAtoms.SpaceString).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.NumberToString).apply(MUtils.the_sexecuting(PredefinedSymbols.GetHandle, env.lookupVariable(PredefinedSymbols.Type)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
			} else if ((let_flow = MatchTypeFrame(value_14, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)let_flow.getHead());
				return env.lookupVariable(PredefinedSymbols.StringAppend).apply(((Sexp)WellKnownAtoms.SpaceString).crossCons(env.lookupVariable(PredefinedSymbols.NumberToString).apply(MUtils.the_sexecuting(PredefinedSymbols.GetHandle, env.lookupVariable(PredefinedSymbols.Type)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
			} else {
				let_frame = PairFrame.nil; let_flow = WellKnownAtoms.SpaceZeroString;
				return let_flow;
			}
		}
	 
		/// <summary>
		/// Succeeds only when expr passes the VjType check, binding it as Type in the given frame.
		/// </summary>
		public Flowable MatchTypeFrame (Sexp expr, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			if (AMHelper.isType(PredefinedSymbols.VjType, expr, env, globals)) {
			

				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.Type, expr)); 

			} else {
				return KStream.theEmptyStream;
			}
			return cframe;
		}
	
		public Flowable MatchFunctorHead (Sexp exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			// The checker returns null unless exp has the DollarArray functor; the arguments after
			// the functor go to MatchTypedArguments.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, PredefinedSymbols.DollarArray)) != null) {
				return MatchTypedArguments(((Compound)exp).cdr, cframe, env, globals); // bindVariables
			} else {
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Needs exactly two arguments: the first must pass the VjType check and becomes Type, the
		/// second becomes Dims without any check. A wrong count or a first argument that is not a
		/// type gives the empty stream.
		/// </summary>
		public Flowable MatchTypedArguments (Compound exp, Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {

			if (exp.Length() == 2) {
				if (AMHelper.isType(PredefinedSymbols.VjType, exp.car, env, globals)) {
				

					 cframe = cframe.addBinding(new Binding(PredefinedSymbols.Type, exp.car)); 
				} else {
					return KStream.theEmptyStream;
				}
				exp = (Compound)exp.cdr;
				 cframe = cframe.addBinding(new Binding(PredefinedSymbols.Dims, exp.car)); exp = (Compound)exp.cdr; // bindVariables
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}
	}
}
