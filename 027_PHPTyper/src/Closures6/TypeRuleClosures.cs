/*
 * Implements four pattern-matching closures, selected by closureid, and each one accepts exactly
 * one argument. Each closure matches that argument against a pattern to build a binding Frame,
 * then runs a body in the closure's environment extended by that frame. Matching returns either a
 * Frame or KStream.theEmptyStream, and apply treats the empty stream as no match. Closures 2 and 3
 * can yield several frames, so their deferred or per-frame work goes through GenericPromise and
 * GenericInternalFunction objects that call back into call with a numeric label and a state array.
 * Each label's state layout must stay in step with the code that builds it.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures6 {
	[Serializable()]
	public class TypeRuleClosures : ClosureAtom {
		/// <summary>
		/// Closure 3 entry: an empty argument list or one with two or more elements gives the empty
		/// stream; a single argument is matched and the resulting frame is filtered through the
		/// guard.
		/// </summary>
		public Flowable MatchClosure3Args(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return CheckClosure3Guard(MatchClosure3Pattern(exp.car, cframe, env, globals), env, globals);
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Keeps the match frame only when the guard holds. A singleton guard result keeps the
		/// frame unless it is Globals.FALSE, while a multi-valued result is flatmapped through
		/// label 3, which yields the frame once per non-FALSE value and drops each FALSE.
		/// </summary>
		public Flowable CheckClosure3Guard(Flowable matchresult, Environment env, Globals globals) {
			if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
			else {
				Flowable reta = null;
				// The guard runs in an environment extended with the candidate frame, so it can
				// read the z12761 binding made by the pattern.
				reta = EvaluateClosure3Guard(env.adjoin((Frame)matchresult), globals);
				if (reta == KStream.theEmptyStream) reta = KStream.theEmptyStream;
				else if (reta.isSingletonStream ()) if (reta != Globals.FALSE) reta = matchresult; else reta = KStream.theEmptyStream;
				else {
					reta = reta.flatmap(new GenericInternalFunction(this, 3, new object[]{matchresult}));
				}
				return reta;
			}
		}
		/// <summary>
		/// Guard for closure 3: calls the function bound to z12713 with a one-element list holding
		/// the value bound to z12761.
		/// </summary>
		public Flowable EvaluateClosure3Guard(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
		/// <summary>
		/// Negated match: the argument succeeds only when the z12627 functor match fails, and then
		/// the whole argument is bound to z12761. For example, a z12627 form with one argument
		/// yields the empty stream, while the same form with two arguments matches.
		/// </summary>
		public Flowable MatchClosure3Pattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((MatchClosure3Functor(exp, cframe, env, globals)) != KStream.theEmptyStream) return KStream.theEmptyStream;
			else {
				cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
				return cframe;
			}
		}
		/// <summary>
		/// On success the check yields the expression as a Compound, and its cdr is the argument
		/// list after the functor.
		/// </summary>
		public Flowable MatchClosure3Functor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null) return MatchClosure3FunctorArgs(((Compound)(exp)).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Succeeds only for exactly one argument, returning the frame unchanged with nothing
		/// bound.
		/// </summary>
		public Flowable MatchClosure3FunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return cframe;
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Closure 3 body: obtains the m2756 member of the value bound to m2644 through
		/// MUtils.the_sexecuting and applies it to the matched argument.
		/// </summary>
		public Flowable Closure3Body(Environment env, Globals globals) => MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
		/// <summary>
		/// Closure 2 entry: uses the same one-argument rule as closure 3 but has no guard.
		/// </summary>
		public Flowable MatchClosure2Args(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) return MatchClosure2Pattern(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Every frame produced by either alternative gets z12761 bound to the whole argument
		/// through label 1, whose state is {exp, env, globals} and whose arg is the frame.
		/// </summary>
		public Flowable MatchClosure2Pattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Flowable reta = null;
			reta = MatchClosure2Alternatives(exp, cframe, env, globals);
			return reta.flatmap(new GenericInternalFunction(this, 1, new object[]{exp,env,globals}));
		}
		public Flowable BindClosure2Value(Sexp exp, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
			return cframe;
		}
		/// <summary>
		/// Matches the z12617 form first and interleaves its results with the z12621 form. The
		/// z12621 form is wrapped in a label 0 promise, so it is only matched when the combined
		/// stream reaches it, and cframe_Ref carries the starting frame into that deferred call.
		/// </summary>
		public Flowable MatchClosure2Alternatives(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Frame cframe_Ref = cframe;
			Flowable preResult = null;
			preResult = MatchFirstFunctor(exp, cframe, env, globals);
			return preResult.interleave(new GenericPromise(this, 0, new object[]{exp,cframe_Ref,env,globals}));
		}
		public Flowable MatchClosure2SecondAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) => MatchSecondFunctor(exp, cframe, env, globals);
		public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null) return MatchSecondFunctorArgs(((Compound)(exp)).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchSecondFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals) => BindSecondSegment(exp, exp, cframe, env, globals);
		/// <summary>
		/// Binds m2614 to a SegmentAtom spanning the whole argument list after the functor, so no
		/// argument count is checked here.
		/// </summary>
		public Flowable BindSecondSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
		public Flowable MatchFirstFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null) return MatchFirstFunctorArgs(((Compound)(exp)).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFirstFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals) => BindFirstSegment(exp, exp, cframe, env, globals);
		/// <summary>
		/// Same segment binding as BindSecondSegment, applied to the z12617 form.
		/// </summary>
		public Flowable BindFirstSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
		/// <summary>
		/// Closure 2 body: defines m2772 as the m2766 member of the matched argument applied to the
		/// m2644 value. It then passes m2772 and the argument to the function bound to m2760 and
		/// returns m2772, forcing each step with forceAllSolutions before the next one runs.
		/// </summary>
		public Flowable Closure2Body(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals)))).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Closure 1 entry: accepts one argument that AMHelper.isType reports as z12765 and binds
		/// it to z12761; anything else gives the empty stream.
		/// </summary>
		public Flowable MatchClosure1Args(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Closure 1 body: applies the function bound to z12617 to the m2644 value and the
		/// argument, then calls the m2678 member of that result with no arguments.
		/// </summary>
		public Flowable Closure1Body(Environment env, Globals globals) => MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals);
		/// <summary>
		/// Uses the same test and binding as MatchClosure1Args.
		/// </summary>
		public Flowable MatchClosure0Args(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Closure 0 body: creates m2758 by calling the z12759 function with no arguments. In
		/// order, it then calls m2758's z12681 member with the m2650 value, passes m2758 and the
		/// argument to m2760, and calls m2758's z12693 member with the argument's m2690 result.
		/// Each step is forced before the next, and m2758 is returned.
		/// </summary>
		public Flowable Closure0Body(Environment env, Globals globals) {
			((Sexp)(env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil, null, globals)))).forceAllSolutions();
			MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2758);
		}
		/// <summary>
		/// Selects which closure apply runs (0 to 3); any other value skips every case and apply
		/// returns null.
		/// </summary>
		int closureid = 0;
		/// <summary>
		/// The base keeps env as the closure's own environment, which every body extends with its
		/// match frame.
		/// </summary>
		public TypeRuleClosures(int cid, Environment env, Globals globals) : base (env) {
			closureid = cid;
		}
		/// <summary>
		/// Callback dispatcher for promises and flatmaps. Labels 2 and 4 take the frame from arg's
		/// head, store the extended environment in InternalFunction.addjoinresult and run the
		/// closure 2 or closure 3 body; an unknown label returns null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable ret = null;
			switch (label) {
				case 0:
					ret = MatchClosure2SecondAlternative((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
				break;
				case 1:
					ret = BindClosure2Value((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 2:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					ret = Closure2Body(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 3:
					if (arg != Globals.FALSE) ret = (Flowable)state[0];
					else return KStream.theEmptyStream;
				break;
				case 4:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					ret = Closure3Body(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
			return ret;
		}
		/// <summary>
		/// When exp is z12789, closures 2 and 3 run their body once per matching frame through
		/// labels 2 and 4. Otherwise, and always for closures 0 and 1, only the first frame from
		/// getHead is used.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable cond = null;
			Flowable reta = null;
			switch (closureid) {
				case 3:
					cond = MatchClosure3Args(args, env, globals);
					if (cond != KStream.theEmptyStream) if (exp != KnownSymbols.z12789) reta = Closure3Body(env.adjoin((Frame)cond.getHead()), globals);
						else reta = cond.flatmap(new GenericInternalFunction(this, 4, new object[]{globals}));
				break;
				case 2:
					cond = MatchClosure2Args(args, env, globals);
					if (cond != KStream.theEmptyStream) if (exp != KnownSymbols.z12789) reta = Closure2Body(env.adjoin((Frame)cond.getHead()), globals);
						else reta = cond.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
				break;
				case 1:
					cond = MatchClosure1Args(args, env, globals);
					if (cond != KStream.theEmptyStream) reta = Closure1Body(env.adjoin((Frame)cond.getHead()), globals);
				break;
				case 0:
					cond = MatchClosure0Args(args, env, globals);
					if (cond != KStream.theEmptyStream) reta = Closure0Body(env.adjoin((Frame)cond.getHead()), globals);
				break;
			}
			// No match: returns the empty stream when exp is z12789, returns exp itself when it is
			// a SymbolAtom, and otherwise throws OutOfTheLanguageException with exp.
			if (cond == KStream.theEmptyStream) if (exp == KnownSymbols.z12789) return KStream.theEmptyStream;
				else if (exp is SymbolAtom) return exp;
				else throw new OutOfTheLanguageException(exp);
			return reta;
		}
	}
}
