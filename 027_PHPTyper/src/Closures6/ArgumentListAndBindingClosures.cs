/*
 * Two closure atoms whose apply method picks one of four behaviours by the closureid given at
 * construction, working against the environment handed to the ClosureAtom base and read as env.
 * Pattern-matching branches walk the argument list through a chain of small methods that return
 * the empty PairFrame on a match and KStream.theEmptyStream otherwise, and apply compares against
 * that sentinel to choose between running a body and a shared fallback. When exp is the z12789
 * symbol, a match becomes a lazy flatmap that calls back into call with a label and a packed state
 * array; otherwise the body runs once on the result's head adjoined to env. Zero-argument branches
 * only run when args is Compound.nil, and then look up a symbol in env and apply it. The call and
 * apply methods must agree on labels and state layout, and each call case writes the static
 * InternalFunction.addjoinresult before reading it.
 */
namespace PHPTyper.Closures6 {
	using System;
	using Zenletia.Kablok.Runtime.utils;

	/// <summary>
	/// Closure whose four behaviours, chosen by closureid, either match a one-element argument list
	/// and yield Globals.TRUE or Globals.FALSE, or take no arguments and forward to a procedure
	/// looked up in env.
	/// </summary>
	[global::System.SerializableAttribute()]
	public class ArgumentListClosure:global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Succeeds only for an argument list of exactly one element: for (x) it checks x with
		/// EvaluateExpression, while for Compound.nil or a list such as (a b) the test fails and
		/// the empty stream comes back.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingle(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			// The match starts from PairFrame.nil, so a successful match yields a frame with no
			// bindings.
			global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return EvaluateExpression(exp.car, cframe, env, globals);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
 
		/// <summary>
		/// A null from wfeFunctorCheckExpression means no match for z15947; a non-null result is
		/// cast to Compound and its cdr must be nil, so only the bare form (z15947) with nothing
		/// after its head matches.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			if((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,global::PHPTyper.Closures6.KnownSymbols.z15947))!=null)
				return ReturnFrameIfNil(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Returns the frame unchanged when nothing follows, so the match adds no bindings; any
		/// leftover element rejects the whole argument.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfNil(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			//End of the parsing
			if(exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			
			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// (lambda (env globals)
		///      true)
		///      </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnTrue (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return global::Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
		}

		/// <summary>
		/// Same one-element shape test as EvaluateSingle but with no check on the element itself:
		/// (anything) yields the empty frame, while nil or a longer list yields the empty stream.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MakeEmptyFrame(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)cframe);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 2; unlike ReturnTrue it has no call label, so apply runs it directly
		/// whatever exp is.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return global::Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}

		/// <summary>
		/// Body of closure 1: z15947 is looked up in env on every call, so whatever is bound there
		/// at that moment is applied, with no arguments and a null exp.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyFunctorToEmptyArgs(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.z15947)).apply(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((global::Zenletia.Kablok.Runtime.evaluator.Globals)globals));
		}

		/// <summary>
		/// Body of closure 0: applies the value of m2742 in env to the one-element list (m5950),
		/// built on first use and kept in the static TypeLabels.z15951 so later calls reuse the
		/// same Compound.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCachedArgument(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// The null test decides between building and reusing; the assignment expression yields
			// the new list, so the very first call passes it as well.
			return (env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2742)).apply((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::PHPTyper.Closures6.TypeLabels.z15951)==null?(global::PHPTyper.Closures6.TypeLabels.z15951 = new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(global::PHPTyper.Closures6.TypeLabels.m5950)),((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))):global::PHPTyper.Closures6.TypeLabels.z15951)),((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((global::Zenletia.Kablok.Runtime.evaluator.Globals)globals));
		}


		/// <summary>
		/// Continuation entry used by the flatmap set up in apply: label selects the step and state
		/// holds what apply packed, here only globals at index 0. The arg parameter is one solution
		/// from the matched stream; its head frame is adjoined to env before the body runs, so each
		/// solution gets its own extended environment.
		/// </summary>
		public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable end = null;
			switch(label) {
			case 0:
				// The extended environment passes through the static
				// InternalFunction.addjoinresult, written here and read on the next line.
				global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				end = ReturnTrue(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			}
			// An unknown label leaves end null, and that null is returned.
			return end;
		}

		/// <summary>
		/// Selects which branch of apply this instance runs; set once by the constructor.
		/// </summary>
		int closureid = 0;

		/// <summary>
		/// The globals parameter is not stored; apply and call receive it again on each use.
		/// </summary>
		public ArgumentListClosure(int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// The args parameter is the argument list and exp acts as a mode flag: when exp is z12789
		/// a match yields a lazy stream of results, for any other exp the body runs once on the
		/// head of the match, and exp matters again only if nothing matches.
		/// </summary>
		public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The answer variable is what gets returned; result holds the match outcome and is
			// compared with theEmptyStream after the switch to decide on the fallback.
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable answer = null;
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			// A closureid outside 0 to 3 hits no case, leaving result and answer null, so null is
			// returned and the fallback is skipped.
			switch(closureid) {
			case 3:
				// For args holding the single form (z15947) the match succeeds and the answer is
				// TRUE; for () or (a b) result is theEmptyStream and the fallback below decides.
				result = EvaluateSingle(args,env,globals);
				// The inner if/else has no braces and binds to this if, so neither branch runs on
				// a failed match.
				if(result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
								if(exp != global::PHPTyper.Closures6.KnownSymbols.z12789)
									answer = ReturnTrue(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
								else answer = result.flatmap((global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new  global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction((global::Zenletia.Kablok.Runtime.utils.DelayedCallInterface)this,0,new object[]{globals}));
				break;
			case 2:
				// Any one-element list matches here, whatever the element, and the answer is FALSE
				// even when exp is z12789, since this case has no flatmap branch.
				result = MakeEmptyFrame(args,env,globals);
				if(result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					answer = ReturnFalse(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
				break;
			case 1:
				// Zero-argument case: only Compound.nil passes, and PairFrame.nil is taken as the
				// result so it differs from theEmptyStream and the fallback is skipped.
				if(args == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					result = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					// The result's head, cast to Frame, is adjoined to env before
					// ApplyFunctorToEmptyArgs runs.
					answer = ApplyFunctorToEmptyArgs(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
				} else result = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			case 0:
				// Same zero-argument guard as case 1; with args such as (a) result becomes
				// theEmptyStream and the fallback handles exp.
				if(args == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					result = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					answer = ApplyCachedArgument(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
				} else result = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			}
			// Fallback when nothing matched: exp z12789 gives the empty stream, another symbol exp
			// is returned as is, and any other exp raises OutOfTheLanguageException.
			if(result == global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == global::PHPTyper.Closures6.KnownSymbols.z12789)
					answer=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					answer=exp;
				else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return answer;
		}
	} // end class ArgumentListClosure

	/// <summary>
	/// Closure whose four behaviours, chosen by closureid, either forward to procedures looked up
	/// in env or match one argument against a pattern; closure 1 binds z12761 to the matched
	/// argument and runs two steps that define m2772.
	/// </summary>
	[global::System.SerializableAttribute()]
	public class BindingClosure6:global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Body of closure 3, matching ArgumentListClosure.ApplyFunctorToEmptyArgs: z15947 is
		/// looked up at call time and applied to no arguments.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeFunctorOnEmpty (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.z15947)).apply(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((global::Zenletia.Kablok.Runtime.evaluator.Globals)globals));
		}

		/// <summary>
		/// Body of closure 2: builds the argument list by calling crossCons on the current value of
		/// m2644 with Compound.nil, then applies the value of m2624 to it.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCrossProductOfEmpty (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2624)).apply((env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2644)).crossCons(((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((global::Zenletia.Kablok.Runtime.evaluator.Globals)globals));
		}

		/// <summary>
		/// Accepts only a one-element argument list and hands its single element to
		/// EvaluateArgument with an empty starting frame.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseSingleArgument(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return EvaluateArgument(exp.car, cframe, env, globals);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
 
		/// <summary>
		/// Matches the element with EvaluateCheckedExpression, then maps each resulting frame
		/// through call label 1, which adds a binding; state packs exp, env and globals at indexes
		/// 0, 1 and 2, the order call reads them in. The exp parameter here is still the whole
		/// element, because the reassignment inside EvaluateCheckedExpression is local to that
		/// method, so the binding holds the full form.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateArgument(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable succes = null;

			succes = EvaluateCheckedExpression(exp, cframe, env, globals);

			return succes.flatmap((global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new  global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction((global::Zenletia.Kablok.Runtime.utils.DelayedCallInterface)this,1,new object[]{exp,env,globals}));
		}

		/// <summary>
		/// Binds z12761 to exp, cast to Flowable, in the matched frame; addBinding's result is
		/// assigned back and returned, so the caller gets the extended frame.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddArgumentBinding(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures6.KnownSymbols.z12761,(global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
			return cframe;
		}

		/// <summary>
		/// When wfeFunctorCheckExpression accepts the element for m2624, ReturnFrameIfSingle
		/// requires its cdr to hold exactly one item: (m2624 x) gives the empty frame, while
		/// (m2624) or (m2624 x y) give the empty stream.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCheckedExpression(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			if((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,global::PHPTyper.Closures6.KnownSymbols.m2624))!=null)
				return ReturnFrameIfSingle(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
 
		/// <summary>
		/// Unlike ReturnFrameIfNil this demands exactly one remaining element rather than none.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfSingle(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			if(exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 1, run with z12761 bound in env. Step one applies the procedure
		/// MUtils.the_sexecuting returns for m2766 and the value of z12761 to the list built from
		/// m2644, defines m2772 as that, and forces all solutions of what defineVariable returns.
		/// Step two applies m2760 to the values of m2772 and z12761 and forces all its solutions.
		/// Step two and the return both read m2772, so the definition must come first.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndSolve(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
			((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(global::PHPTyper.Closures6.KnownSymbols.m2772,((global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(global::PHPTyper.Closures6.KnownSymbols.m2766,(env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.z12761))))).apply((env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2644)).crossCons(((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((global::Zenletia.Kablok.Runtime.evaluator.Globals)globals))))).forceAllSolutions();

			(env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2760)).apply((env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2772)).crossCons((env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.z12761)).crossCons(((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),((global::Zenletia.Kablok.Runtime.evaluator.Globals)globals)).forceAllSolutions();

			return (env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2772));
		}

		/// <summary>
		/// Same one-element guard as ParseSingleArgument, feeding CheckExpressionFunctor: the
		/// element must pass the z12809 check with nothing after its head, so (z12809) matches and
		/// (z12809 a) does not.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSingleExpression(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckExpressionFunctor(exp.car, cframe, env, globals);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
 
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckExpressionFunctor(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			if((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,global::PHPTyper.Closures6.KnownSymbols.z12809))!=null)
				return ReturnFrameIfNil(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Returns the untouched frame, so closure 0 matches without binding anything.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFrameIfNil(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals){

			//End of the parsing
			if(exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			
			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 0: returns whatever m2644 is bound to in env at call time; the matched
		/// frame adds no bindings, so the match itself does not change the outcome.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetStoredVariable (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (env.lookupVariable(global::PHPTyper.Closures6.KnownSymbols.m2644));
		}


		/// <summary>
		/// Continuation entry for the flatmaps set up in this class: labels 0 and 2 take globals at
		/// state[0] and adjoin the head of arg to env, while label 1 takes exp, env and globals
		/// from state.
		/// </summary>
		public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable end = null;
			switch(label) {
			case 0:
				global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				end = GetStoredVariable(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			case 1:
				// Here arg is cast to Frame directly, not through getHead as in labels 0 and 2;
				// the frame comes from the flatmap in EvaluateArgument.
				end = AddArgumentBinding((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				break;
			case 2:
				// Runs DefineAndSolve for one solution when apply was called with exp equal to
				// z12789.
				global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				end = DefineAndSolve(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			}
			// An unknown label returns null.
			return end;
		}

		/// <summary>
		/// Picks the apply branch; set once by the constructor.
		/// </summary>
		int closureid = 0;

		public BindingClosure6(int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Same dispatch contract as ArgumentListClosure.apply: exp z12789 asks for lazy results,
		/// any other exp runs the body eagerly on the head of the match, and the shared fallback
		/// below handles a failed match.
		/// </summary>
		public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable answer = null;
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch(closureid) {
			case 3:
				// Zero-argument case: anything other than Compound.nil sets theEmptyStream and
				// goes to the fallback.
				if(args == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					result = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					answer = InvokeFunctorOnEmpty(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
				} else result = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			case 2:
				if(args == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					result = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					answer = ApplyCrossProductOfEmpty(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
				} else result = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			case 1:
				// For args holding the single form (m2624 x), result is the stream from mapping
				// the match through label 1, whose frames bind z12761 to (m2624 x); DefineAndSolve
				// then runs eagerly on its head, or lazily through call label 2 when exp is
				// z12789.
				result = ParseSingleArgument(args,env,globals);
				if(result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
								if(exp != global::PHPTyper.Closures6.KnownSymbols.z12789)
									answer = DefineAndSolve(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
								else answer = result.flatmap((global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new  global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction((global::Zenletia.Kablok.Runtime.utils.DelayedCallInterface)this,2,new object[]{globals}));
				break;
			case 0:
				// For args holding the single form (z12809), the match adds no bindings and the
				// answer is the value of m2644, reached through call label 0 when exp is z12789.
				result = ExtractSingleExpression(args,env,globals);
				if(result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
								if(exp != global::PHPTyper.Closures6.KnownSymbols.z12789)
									answer = GetStoredVariable(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead()),globals);
								else answer = result.flatmap((global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new  global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction((global::Zenletia.Kablok.Runtime.utils.DelayedCallInterface)this,0,new object[]{globals}));
				break;
			}
			// Fallback shared with ArgumentListClosure.apply: z12789 gives the empty stream,
			// another symbol exp is returned unchanged, and anything else throws
			// OutOfTheLanguageException.
			if(result == global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == global::PHPTyper.Closures6.KnownSymbols.z12789)
					answer=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					answer=exp;
				else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return answer;
		}
	} // end class BindingClosure6

} // end namespace PHPTyper.Closures6
