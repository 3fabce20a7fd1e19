/*
 * Implements four typing closures in one class, and the id given at construction picks which
 * argument matcher and which body apply runs. Each matcher checks that exactly one argument was
 * passed, then tests its shape or type, and yields either a frame binding z12761 to it or the
 * empty stream. On a match the frame is adjoined to the captured environment, and the body calls
 * closures looked up there, forcing each step in order. Lazy streams built with flatmap and
 * interleave re-enter the object through call, whose labels route to the continuation each stream
 * was built with.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures6 {
	[Serializable]
	public class TypingClosure
		:
		ClosureAtom
	{
		/// <summary>
		/// Chosen by the constructor and fixed afterwards; apply handles ids 0 to 3, and the labels
		/// in call are a separate numbering.
		/// </summary>
		private int closureid = 0;
		public TypingClosure (int cid, Environment env, Globals globals)
			: base (env)
		{
			closureid = cid;
		}
		/// <summary>
		/// When exp is z12789, cases 3 and 2 run their body on every matched frame through flatmap,
		/// and a failed match gives the empty stream. For any other exp only the head frame is
		/// used, and a failed match returns exp when it is a symbol or throws otherwise. Cases 1
		/// and 0 always use the head frame.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matchresult = null;
			switch (closureid)
			{
			case 3:
				matchresult = MatchSingleArgument(args, env, globals);
				if (matchresult != KStream.theEmptyStream)
				{
					if (exp != KnownSymbols.z12789)
					{
						result = ApplyEmptyArgs(env.adjoin ((Frame)matchresult.getHead()), globals);
					}
					else
					{
						// Label 4 in call adjoins each frame and runs ApplyEmptyArgs, so each
						// frame gives its own results.
						result = matchresult.flatmap(new GenericInternalFunction(this, 4, new object [] { globals }) );
					}
				}
				break;
			case 2:
				matchresult = MatchSingleSexp(args, env, globals);
				if (matchresult != KStream.theEmptyStream)
				{
					if (exp != KnownSymbols.z12789)
					{
						result = DefineAndForceResult(env.adjoin ((Frame)matchresult.getHead()), globals);
					}
					else
					{
						// Label 2 in call adjoins each frame and runs DefineAndForceResult on it
						// separately.
						result = matchresult.flatmap(new GenericInternalFunction(this, 2, new object [] { globals }) );
					}
				}
				break;
			case 1:
				matchresult = BindSingleType(args, env, globals);
				if (matchresult != KStream.theEmptyStream)
				{
					result = ApplyTypedRule(env.adjoin ((Frame)matchresult.getHead()), globals);
				}
				break;
			case 0:
				matchresult = BindTypedArgument(args, env, globals);
				if (matchresult != KStream.theEmptyStream)
				{
					result = DefineAndRunRule(env.adjoin ((Frame)matchresult.getHead()), globals);
				}
				break;
			default:
				break;
			}
			// Every id's failed match ends up here. For example, a two-element argument list makes
			// each matcher return the empty stream, so this branch picks the result.
			if (matchresult == KStream.theEmptyStream)
			{
				if (exp == KnownSymbols.z12789)
				{
					result = KStream.theEmptyStream;
				}
				else if (exp is SymbolAtom)
				{
					result = exp;
				}
				else
				{
					throw new OutOfTheLanguageException (exp);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Continuation entry point for the GenericInternalFunction and GenericPromise objects
		/// built in this class. state holds the values captured when each one was created, in the
		/// order listed there.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg) {
			Flowable result = null;
			switch (label) {
				// Label 0 is the deferred second branch of InterleaveMatch, matching the z12621
				// form.
				case 0:
					result = MatchFunctorSexp((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 1:
					// Label 1 receives each frame produced by InterleaveMatch and adds the
					// whole-argument binding.
					result = AddSexpBinding((Sexp) state[0], (Frame)(object)arg, (Environment) state[1], (Globals) state[2]);
					break;
				case 2:
					// InternalFunction.addjoinresult is a static field, so the environment written
					// here is visible outside this instance, not only to the next line.
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
					result = DefineAndForceResult(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 3:
					// Label 3 filters. Each non-FALSE answer from the environment call yields the
					// captured frame again, so two non-FALSE answers yield the frame twice.
					if (arg != Globals.FALSE)
					{
						result = (Flowable)state[0];
					}
					else
					{
						return KStream.theEmptyStream;
					}
					break;
				case 4:
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
					result = ApplyEmptyArgs(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Pattern for id 3: one argument that is not in the z12627 check form and that the z12713
		/// closure accepts.
		/// </summary>
		public Flowable MatchSingleArgument (Compound exp, Environment env, Globals globals) {
			var matcher_FALSE_env = PairFrame.nil;
			if (!(exp==Compound.nil) && exp.cdr==Compound.nil) { return ContinueWithMatch(BindCheckedExpression(exp.car, matcher_FALSE_env, env, globals), env, globals); } else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Runs the z12713 closure on the bound z12761 value. A singleton answer decides directly:
		/// FALSE drops the frame and anything else keeps it. A multi-valued answer is filtered
		/// lazily through label 3.
		/// </summary>
		public Flowable ContinueWithMatch (Flowable matchresult, Environment env, Globals globals) {
			if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
			else
			{
				Flowable matchresult_temp= null;
				matchresult_temp 
					= ApplyEnvironmentCall(env.adjoin ((Frame)(object)matchresult), globals);
				if (matchresult_temp==KStream.theEmptyStream) matchresult_temp=KStream.theEmptyStream;
				else if (matchresult_temp.isSingletonStream()) matchresult_temp=matchresult_temp != Globals.FALSE ? matchresult : KStream.theEmptyStream;
				else matchresult_temp = matchresult_temp.flatmap(new GenericInternalFunction(this, 3, new Object [] {matchresult}));
				return (Flowable)matchresult_temp;}}
		public Flowable ApplyEnvironmentCall (Environment env, Globals globals) { return env
    .lookupVariable(KnownSymbols.z12713)
    .apply((Compound)env
    .lookupVariable(KnownSymbols.z12761)
    .crossCons((Flowable)Compound.nil),
    (Flowable)null, globals); }
		/// <summary>
		/// Negative match: the argument is rejected exactly when CheckFunctorExpression accepts it.
		/// For example, a compound with functor z12627 and one further element fails, while one
		/// with two further elements is bound.
		/// </summary>
		public Flowable BindCheckedExpression (Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (CheckFunctorExpression(exp, cframe, env, globals) != KStream.theEmptyStream) return KStream.theEmptyStream;
			else
			{
				cframe = cframe.addBinding (new Binding (KnownSymbols.z12761, (Flowable) exp));
				return cframe;}}
		public Flowable CheckFunctorExpression (Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, KnownSymbols.z12627)) != null) return CheckSingleTail(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}
		/// <summary>
		/// Accepts only a one-element list; nil, or two or more elements, give the empty stream.
		/// </summary>
		public Flowable CheckSingleTail (Compound exp, Frame cframe, Environment env, Globals globals) {
			if (!(exp==Compound.nil) && exp.cdr==Compound.nil) { return cframe; } else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body for id 3: calls what MUtils.the_sexecuting gives for m2756 and the value of m2644,
		/// passing a one-element list that holds the matched argument.
		/// </summary>
		public Flowable ApplyEmptyArgs (Environment env, Globals globals) { return MUtils.the_sexecuting (KnownSymbols.m2756, env
    .lookupVariable(KnownSymbols.m2644))
    .apply((Compound)env
    .lookupVariable(KnownSymbols.z12761)
    .crossCons((Flowable)Compound.nil),
    (Flowable)null, globals); }
		/// <summary>
		/// Pattern for id 2: one argument that matches either the z12617 or the z12621 functor
		/// form.
		/// </summary>
		public Flowable MatchSingleSexp (Compound exp, Environment env, Globals globals) {
			var matcher_FALSE_env = PairFrame.nil;
			if (!(exp==Compound.nil) && exp.cdr==Compound.nil) { return FlatMapMatch(exp.car, matcher_FALSE_env, env, globals); } else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Every frame from the interleaved match gets z12761 bound to the whole argument through
		/// label 1.
		/// </summary>
		public Flowable FlatMapMatch (Sexp exp, Frame cframe, Environment env, Globals globals) {
			Flowable flow_result = null;
			flow_result = InterleaveMatch(exp, cframe, env, globals);
			return flow_result.flatmap(new GenericInternalFunction(this, 1, new Object[] { exp, env, globals }));
		}
		public Flowable AddSexpBinding (Sexp exp, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding (new Binding (KnownSymbols.z12761, (Flowable) exp));
			return cframe;}
		/// <summary>
		/// The z12617 branch is computed now, while the z12621 branch waits in a promise under
		/// label 0, so interleave can alternate results from both.
		/// </summary>
		public Flowable InterleaveMatch (Sexp exp, Frame cframe, Environment env, Globals globals) {
			var matcher_frame_env = cframe;
			Flowable flow_result = null;
			flow_result = MatchFunctorHead(exp, cframe, env, globals);
			return flow_result.interleave(new GenericPromise(this, 0, new Object[] { exp
				, matcher_frame_env
				, env, globals }));
		}
		public Flowable MatchFunctorSexp (Sexp exp, Frame cframe, Environment env, Globals globals) { return MatchFunctorTail(exp, cframe, env, globals); }
		public Flowable MatchFunctorTail (Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, KnownSymbols.z12621)) != null) return MatchSegmentTail(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}
		public Flowable MatchSegmentTail (Compound exp, Frame cframe, Environment env, Globals globals) { return AddSegmentBinding(exp, exp, cframe, env, globals); }
		/// <summary>
		/// Binds m2614 to a segment over the whole tail after the functor. For a functor followed
		/// by a and b, the segment covers a and b.
		/// </summary>
		public Flowable AddSegmentBinding (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { cframe = cframe.addBinding (new Binding (KnownSymbols.m2614, (Flowable) new SegmentAtom (exp, Compound.nil))); return cframe; }
		public Flowable MatchFunctorHead (Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, KnownSymbols.z12617)) != null) return MatchSegmentBody(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}
		public Flowable MatchSegmentBody (Compound exp, Frame cframe, Environment env, Globals globals) { return AddSegmentBindingAlt(exp, exp, cframe, env, globals); }
		public Flowable AddSegmentBindingAlt (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { cframe = cframe.addBinding (new Binding (KnownSymbols.m2614, (Flowable) new SegmentAtom (exp, Compound.nil))); return cframe; }
		/// <summary>
		/// Body for id 2: m2772 is defined first because the m2760 call below reads it, and each
		/// step is forced so that it runs before the next.
		/// </summary>
		public Flowable DefineAndForceResult (Environment env, Globals globals) { env.defineVariable(KnownSymbols.m2772,MUtils.the_sexecuting (KnownSymbols.m2766, env
    .lookupVariable(KnownSymbols.z12761))
    .apply((Compound)env
    .lookupVariable(KnownSymbols.m2644)
    .crossCons((Flowable)Compound.nil),
    (Flowable)null, globals)).forceAllSolutions();
  env
    .lookupVariable(KnownSymbols.m2760)
    .apply((Compound)env
    .lookupVariable(KnownSymbols.m2772)
    .crossCons(env
    .lookupVariable(KnownSymbols.z12761)
    .crossCons((Flowable)Compound.nil)),
    (Flowable)null, globals).forceAllSolutions();
// The returned value is the one bound to m2772, not the result of the m2760 call.
return env.lookupVariable(KnownSymbols.m2772); }
		/// <summary>
		/// Pattern for id 1, and its twin BindTypedArgument for id 0: exactly one argument that
		/// AMHelper.isType accepts for z12765, bound to z12761.
		/// </summary>
		public Flowable BindSingleType (Compound exp, Environment env, Globals globals) {
			var matcher_FALSE_env = PairFrame.nil;
			if (!(exp==Compound.nil) && exp.cdr==Compound.nil) { if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) matcher_FALSE_env = matcher_FALSE_env.addBinding (new Binding (KnownSymbols.z12761, exp.car)); else return KStream.theEmptyStream; return matcher_FALSE_env; } else return KStream.theEmptyStream; }
		/// <summary>
		/// Calls the value of z12617 with m2644 and the argument, then calls what
		/// MUtils.the_sexecuting gives for m2678 and that result, with no arguments.
		/// </summary>
		public Flowable ApplyTypedRule (Environment env, Globals globals) { return MUtils.the_sexecuting (KnownSymbols.m2678, env
    .lookupVariable(KnownSymbols.z12617)
    .apply((Compound)env
    .lookupVariable(KnownSymbols.m2644)
    .crossCons((Flowable)env
    .lookupVariable(KnownSymbols.z12761)
    .crossCons((Flowable)Compound.nil)),
    (Flowable)null, globals))
    .apply((Compound)Compound.nil,
    (Flowable)null, globals); }
		public Flowable BindTypedArgument (Compound exp, Environment env, Globals globals) {
			var matcher_FALSE_env = PairFrame.nil;
			if (!(exp==Compound.nil) && exp.cdr==Compound.nil) { if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) matcher_FALSE_env = matcher_FALSE_env.addBinding (new Binding (KnownSymbols.z12761, exp.car)); else return KStream.theEmptyStream; return matcher_FALSE_env; } else return KStream.theEmptyStream; }
		/// <summary>
		/// Body for id 0: four forced steps in a fixed order, all working on m2758. The first step
		/// defines m2758 from the value of z12759 called with no arguments, so it must come first.
		/// </summary>
		public Flowable DefineAndRunRule (Environment env, Globals globals) { env.defineVariable(KnownSymbols.m2758,env
    .lookupVariable(KnownSymbols.z12759)
    .apply((Compound)Compound.nil,
    (Flowable)null, globals)).forceAllSolutions();
  // Second step: what MUtils.the_sexecuting gives for z12681 and m2758 is called with the value of
  // m2650.
  MUtils.the_sexecuting (KnownSymbols.z12681, env
    .lookupVariable(KnownSymbols.m2758))
    .apply((Compound)env
    .lookupVariable(KnownSymbols.m2650)
    .crossCons((Flowable)Compound.nil),
    (Flowable)null, globals).forceAllSolutions();
  // Third step: the m2760 closure receives m2758 and the matched argument, as in
  // DefineAndForceResult.
  env
    .lookupVariable(KnownSymbols.m2760)
    .apply((Compound)env
    .lookupVariable(KnownSymbols.m2758)
    .crossCons(env
    .lookupVariable(KnownSymbols.z12761)
    .crossCons((Flowable)Compound.nil)),
    (Flowable)null, globals).forceAllSolutions();
  // The argument passed here is itself computed: MUtils.the_sexecuting for m2690 on the matched
  // value, called with no arguments.
  MUtils.the_sexecuting (KnownSymbols.z12693, env
    .lookupVariable(KnownSymbols.m2758))
    .apply((Compound)MUtils.the_sexecuting (KnownSymbols.m2690, env
    .lookupVariable(KnownSymbols.z12761))
    .apply((Compound)Compound.nil,
    (Flowable)null, globals)
    .crossCons((Flowable)Compound.nil),
    (Flowable)null, globals).forceAllSolutions();
// Returns m2758 after all four steps, not the result of any single step.
return env.lookupVariable(KnownSymbols.m2758); }
	}
}
