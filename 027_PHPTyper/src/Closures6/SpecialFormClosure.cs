/*
 * Implements four pattern-matching special forms in one closure, and the closure id given at
 * construction picks which one apply runs. Each apply first matches the argument list against a
 * pattern. That yields a stream of binding frames, or the empty stream when the match fails. It
 * then extends the closure's environment with a frame and runs the form's body, which reads its
 * inputs through bound symbols such as z12761. Deferred steps are GenericInternalFunction or
 * GenericPromise objects that call back into call with a numeric label and captured state, so
 * every label used at a creation site must match a case in call.
 */
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6 {
    /// <summary>
    /// Serializable closure whose behaviour is fixed by closureid; the environment handed to the
    /// base constructor is the env used by apply and call.
    /// </summary>
    [System.Serializable]
	public class SpecialFormClosure : ClosureAtom {
		/// <summary>
		/// Pattern for closure 3: the argument list must hold exactly one element, so (x) passes
		/// but () or (x y) give the empty stream; that element must then pass the functor check and
		/// the guard.
		/// </summary>
		public Flowable FilterSingleCondition(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) return ContinueAfterMatch(BindMatchedSexp(exp.car, cframe, env, globals), env, globals); else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Guard step: evaluates CollectAlternatives in the environment extended by the matched
		/// frame and keeps the frame only where the result is not FALSE.
		/// </summary>
		public Flowable ContinueAfterMatch(Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if(matchresult == KStream.theEmptyStream) return KStream.theEmptyStream; else {
				Flowable result = null;
				result = CollectAlternatives(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult), globals);
				// A singleton result is tested directly: FALSE drops the match, and anything else
				// returns the frame. A longer stream goes through call label 3, which yields the
				// frame once per non-FALSE solution, so three solutions with one FALSE give the
				// frame twice.
				if(result == KStream.theEmptyStream) result = KStream.theEmptyStream; else if(result.isSingletonStream()) if(result != Globals.FALSE) result = matchresult; else result = KStream.theEmptyStream; else result = result.flatmap(new GenericInternalFunction(this, 3, matchresult));
				return result;
			}
		}
		/// <summary>
		/// Applies the value of z12713 to a one-element list holding the z12761 value, so that
		/// binding must already be in env.
		/// </summary>
		public Flowable CollectAlternatives(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
		public Flowable BindMatchedSexp(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			// The check is inverted: an element that is a z12627 form with exactly one argument
			// makes the match fail, and any other element is accepted.
			if(MatchFunctorCheck(exp, cframe, env, globals) != KStream.theEmptyStream) return KStream.theEmptyStream;
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
			return cframe;
		}
		/// <summary>
		/// Returns the frame unchanged when WfeHelper accepts exp as a z12627 form with exactly one
		/// argument, and the empty stream otherwise; the cast to Compound relies on the value
		/// WfeHelper returns.
		/// </summary>
		public Flowable MatchFunctorCheck(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null) return MatchSingleArgument(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts an argument list of length exactly one and passes the frame through without
		/// adding a binding.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if(exp != Compound.nil && exp.cdr == Compound.nil) return cframe; else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure 3: runs the m2756 executing form of the m2644 value with the z12761
		/// value as the sole argument.
		/// </summary>
		public Flowable ApplyExecutingClause(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
		/// <summary>
		/// Pattern for closure 2: exactly one argument, which is then matched against two functor
		/// shapes.
		/// </summary>
		public Flowable MatchSingleClause(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) return InterleaveAfterMatch(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
		}
		public Flowable InterleaveAfterMatch(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Flowable result = null;
			result = InterleaveWithPromise(exp, cframe, env, globals);
			// Each frame from the two alternatives goes through call label 1, which binds z12761
			// to the whole expression.
			return result.flatmap(new GenericInternalFunction(this, 1, exp, env, globals));
		}
		public Flowable BindSexpToFrame(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
			return cframe;
		}
		/// <summary>
		/// Tries the z12617 shape directly and defers the z12621 shape in a GenericPromise (call
		/// label 0); the starting frame is saved so both alternatives begin from the same bindings.
		/// </summary>
		public Flowable InterleaveWithPromise(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame = cframe;
			Flowable result = null;
			result = MatchFunctorHead(exp, cframe, env, globals);
			return result.interleave(new GenericPromise(this, 0, exp, savedFrame, env, globals));
		}
		/// <summary>
		/// Second alternative, reached through call label 0.
		/// </summary>
		public Flowable MatchAlternate(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => MatchFunctorTail(exp, cframe, env, globals);
		/// <summary>
		/// Succeeds when exp is a z12621 form, binding its argument list as a segment.
		/// </summary>
		public Flowable MatchFunctorTail(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null) return MatchSegmentBody(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentBody(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => BindSegmentAtom(exp, exp, cframe, env, globals);
		/// <summary>
		/// Binds m2614 to a SegmentAtom running from the argument list to Compound.nil; for (z12621
		/// a b) that covers a b.
		/// </summary>
		public Flowable BindSegmentAtom(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
		/// <summary>
		/// First alternative, the same as MatchFunctorTail but for a z12617 head.
		/// </summary>
		public Flowable MatchFunctorHead(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null) return MatchFunctorSegment(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}
		public Flowable MatchFunctorSegment(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => BindSegmentAtomTail(exp, exp, cframe, env, globals);
		public Flowable BindSegmentAtomTail(Compound exp, Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
		/// <summary>
		/// Body of closure 2: the order matters, because m2772 must be defined before m2760 reads
		/// it.
		/// </summary>
		public Flowable DefineAndRunCollection(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			// Defines m2772 as the m2766 executing form of the z12761 value applied to the m2644
			// value, forcing the stream so the definition completes first.
			env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals)).forceAllSolutions();
			// Passes m2772 and the z12761 value to m2760, then returns m2772.
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Pattern for closure 1: exactly one argument that AMHelper.isType accepts as z12765,
		/// bound to z12761.
		/// </summary>
		public Flowable MatchTypedSingle(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
			if(AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car)); else return KStream.theEmptyStream; return cframe; } else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure 1: applies z12617 to the m2644 and z12761 values, then runs the m2678
		/// executing form of that result with no arguments.
		/// </summary>
		public Flowable ApplyTypedResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals);
		/// <summary>
		/// Pattern for closure 0, with the same checks and binding as MatchTypedSingle.
		/// </summary>
		public Flowable MatchTypedSingleAlt(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
			if(AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car)); else return KStream.theEmptyStream; return cframe; } else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure 0: creates m2758 by calling z12759 with no arguments, runs three steps
		/// on it in order, forcing each before the next, and returns m2758.
		/// </summary>
		public Flowable DefineAndRunSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil, null, globals)).forceAllSolutions();
			// Runs the z12681 executing form of m2758 with the m2650 value.
			MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// Passes m2758 and the z12761 value to m2760, as closure 2 does with m2772.
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			// The single argument is itself computed by running the m2690 executing form of the
			// z12761 value with no arguments.
			MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2758);
		}
		/// <summary>
		/// Continuation dispatcher: label selects the step, and state holds the values captured
		/// when the GenericInternalFunction or GenericPromise was created, in that order. Label 0
		/// ignores arg, labels 1 and 3 use it directly, and labels 2 and 4 take a frame from
		/// arg.getHead().
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch(label) {
			case 0: result = MatchAlternate((Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Globals)state[3]); break;
			case 1: result = BindSexpToFrame((Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Globals)state[2]); break;
			// Labels 2 and 4 run the bodies of closures 2 and 3 for one frame, extending the
			// closure's own env; the extended environment passes through the shared static
			// InternalFunction.addjoinresult.
			case 2: InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
			 result = DefineAndRunCollection(InternalFunction.addjoinresult, (Globals)state[0]); break;
			// Label 3 is the guard from ContinueAfterMatch, and state[0] is the matched frame.
			case 3: if(arg != Globals.FALSE) result = (Flowable)state[0]; else return KStream.theEmptyStream; break;
			case 4: InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
			 result = ApplyExecutingClause(InternalFunction.addjoinresult, (Globals)state[0]); break;
			}
			return result;
		}
		/// <summary>
		/// Selects which of the four forms, 0 to 3, apply performs; only the constructor sets it.
		/// </summary>
		int closureid = 0;
		/// <summary>
		/// The globals argument is not stored; apply receives globals on each call instead.
		/// </summary>
		public SpecialFormClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env) => this.closureid = cid;
		/// <summary>
		/// Matches args, then runs the chosen body in the extended environment; exp decides how
		/// many frames are used and what a failed match returns.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null; Flowable matched = null;
			switch(closureid) {
			// When exp is not z12789, only the first matched frame is used; when it is z12789, the
			// body runs for every frame through call label 4.
			case 3: matched = FilterSingleCondition(args, env, globals); if(matched != KStream.theEmptyStream) if(exp != KnownSymbols.z12789) result = ApplyExecutingClause(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()), globals); else result = matched.flatmap(new GenericInternalFunction(this, 4, globals));
			 break;
			// Same scheme as closure 3, using call label 2 and DefineAndRunCollection.
			case 2: matched = MatchSingleClause(args, env, globals); if(matched != KStream.theEmptyStream) if(exp != KnownSymbols.z12789) result = DefineAndRunCollection(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()), globals); else result = matched.flatmap(new GenericInternalFunction(this, 2, globals));
			 break;
			// Closures 1 and 0 use only the first frame whatever exp is.
			case 1: matched = MatchTypedSingle(args, env, globals); if(matched != KStream.theEmptyStream) result = ApplyTypedResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()), globals);
			 break;
			case 0: matched = MatchTypedSingleAlt(args, env, globals); if(matched != KStream.theEmptyStream) result = DefineAndRunSequence(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()), globals);
			 break;
			}
			// On a failed match, an exp equal to z12789 gives the empty stream, any other symbol
			// is returned as the result, and anything else raises OutOfTheLanguageException
			// carrying exp.
			if(matched == KStream.theEmptyStream) if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if(exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp); return result;
		}
	}
}
