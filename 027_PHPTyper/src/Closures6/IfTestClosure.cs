/*
 * Implements a compiled closure whose apply method runs one of four pattern-driven definitions,
 * chosen by the closure id given at construction. Each definition first matches the argument list
 * against a pattern. The match yields either a Frame of variable bindings or the shared empty
 * stream. On success, apply adds that frame to the closure's environment and runs a body that
 * looks up the bound variables. When the caller passes the symbol z12789 as exp, definitions 2 and
 * 3 run their body once for each matching frame through flatmap, and the deferred steps come back
 * through call, which dispatches on the integer label stored in each GenericInternalFunction or
 * GenericPromise. When nothing matches, apply returns the empty stream, returns a symbol exp
 * unchanged, or throws.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace PHPTyper.Closures6 {
    [System.Serializable]
	public class IfTestClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Accepts only an argument list of exactly one element: a nil list, or one with a second
		/// element, yields the empty stream at once. For args (x), x goes to Sexpr starting from an
		/// empty PairFrame, and IfMatched then decides whether the resulting frame passes the
		/// condition test; for (x y), exp.cdr is not nil and matching fails before anything is
		/// evaluated.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfStmt(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((object)(exp) != (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (object)(exp.cdr) == (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return IfMatched(Sexpr(exp.car, cframe, env, globals), env, globals);
			else
				return KStream.theEmptyStream;
		} // end of method IfStmt
		/// <summary>
		/// Filters a match result through CondBody. A failed match stays the empty stream;
		/// otherwise the frame is adjoined to env so the condition sees its bindings. The
		/// condition's stream decides the outcome: empty gives empty, a singleton other than
		/// Globals.FALSE keeps matchresult, a singleton FALSE drops it, and a longer stream is
		/// flatmapped through call label 3, which emits matchresult once for each non-FALSE
		/// element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfMatched(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((object)(matchresult) == (object)(KStream.theEmptyStream))
				return KStream.theEmptyStream;
			else {
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable nfresult = null;
				// The cast relies on a non-empty match result being itself a Frame, which is what
				// the matchers in this class return on success.
				nfresult = CondBody(env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult), globals);
				if ((object)(nfresult) == (object)(KStream.theEmptyStream))
					nfresult = KStream.theEmptyStream;
				else if (nfresult.isSingletonStream())
					if ((object)(nfresult) != (object)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
						nfresult = matchresult;
					else
						nfresult = KStream.theEmptyStream;
				else
					nfresult = nfresult.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 3, new object[] { matchresult }));
				return nfresult;
			} // end of if-then-else
		} // end of method IfMatched
		/// <summary>
		/// Evaluates the condition by looking up the procedure bound to z12713 and applying it to a
		/// one-element list holding the value of z12761, so env must already contain a z12761
		/// binding from the adjoined match frame, or the lookup has nothing to find.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CondBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (env.lookupVariable(KnownSymbols.z12713)).apply((env.lookupVariable(KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		} // end of method CondBody
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Sexpr(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((object)(SexprMiniExpr(exp, cframe, env, globals)) != (object)(KStream.theEmptyStream))
				return KStream.theEmptyStream;
			else {
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
				return cframe;
			} // end of if-then-else
		} // end of method Sexpr
		/// <summary>
		/// Accepts exp only when the functor check against z12627 returns non-null; that result
		/// replaces exp, is treated as a Compound, and its cdr (the arguments after the functor)
		/// goes to MiniExpr. Any other result yields the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SexprMiniExpr(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627))) != null)
				return MiniExpr(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		} // end of method SexprMiniExpr
		/// <summary>
		/// Succeeds only for an argument list of exactly one element, returning the incoming frame
		/// without adding a binding. For example, (z12627 a) passes, while (z12627) and (z12627 a
		/// b) both give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MiniExpr(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((object)(exp) != (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (object)(exp.cdr) == (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return cframe;
			else
				return KStream.theEmptyStream;
		} // end of method MiniExpr
		/// <summary>
		/// Body for closure id 3: resolves the_sexecuting with m2756 on the value of m2644 and
		/// applies the result to a one-element list holding the value of z12761. The z12761 value
		/// comes from the frame that apply, or call label 4, adjoined to env.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpCond(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply((env.lookupVariable(KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		} // end of method ExpCond
		/// <summary>
		/// Matcher for closure id 2: requires a one-element argument list and hands its element to
		/// ExpCond_b with an empty PairFrame. Any other length gives the empty stream before either
		/// pattern alternative is tried.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpCond_1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((object)(exp) != (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (object)(exp.cdr) == (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return ExpCond_b(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		} // end of method ExpCond_1
		/// <summary>
		/// Produces every way the element can match, then binds z12761 to the whole element in each
		/// resulting frame. The flatmap defers that binding to call label 1, which receives each
		/// frame as arg; exp, env and globals are stored in the state array in that order, and
		/// label 1 unpacks them in the same order.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpCond_b(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable head = null;
			head = SexprMiniExpr2(exp, cframe, env, globals);
			return head.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 1, new object[] { exp, env, globals }));
		} // end of method ExpCond_b
		/// <summary>
		/// Extends one frame with z12761 bound to the matched expression and returns the frame that
		/// addBinding yields, as a single-frame result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Sexpr_ExpCond(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
			return cframe;
		} // end of method Sexpr_ExpCond
		/// <summary>
		/// Tries two alternative patterns on the same element, each starting from the incoming
		/// frame. IfMiniExpr runs now; SegmentMiniExpr runs later, through a GenericPromise
		/// resolved by call label 0. interleave merges the two result streams, so an element that
		/// fits either form yields a frame, and one that fits neither yields nothing.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SexprMiniExpr2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// joinresult keeps the starting frame, so the deferred alternative begins from the
			// same bindings as the first one.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame joinresult = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable newresult = null;
			newresult = IfMiniExpr(exp, cframe, env, globals);
			// State order exp, joinresult, env, globals must stay in step with how call label 0
			// casts state[0] to state[3].
			return newresult.interleave(new GenericPromise((DelayedCallInterface)this, 0, new object[] { exp, joinresult, env, globals }));
		} // end of method SexprMiniExpr2
		/// <summary>
		/// Target of call label 0; it forwards the deferred alternative to SegmentMiniExpr with its
		/// arguments unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SexprMiniExpr_Sexpr(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return SegmentMiniExpr(exp, cframe, env, globals);
		} // end of method SexprMiniExpr_Sexpr
		/// <summary>
		/// Second alternative: accepts forms whose functor check against z12621 succeeds, and
		/// passes the arguments after the functor on as a Compound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SegmentMiniExpr(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621))) != null)
				return SegmentMiniExpr_b(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		} // end of method SegmentMiniExpr
		/// <summary>
		/// Starts the segment with both the argument list and the segment cursor set to that same
		/// list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SegmentMiniExpr_b(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return SegmentMiniExpr_Segment(exp, exp, cframe, env, globals);
		} // end of method SegmentMiniExpr_b
		/// <summary>
		/// Binds m2614 to a SegmentAtom running from exp up to nil, that is, all remaining
		/// arguments, and returns the extended frame. Any argument count is accepted: for (z12621 a
		/// b) the segment covers (a b), and for (z12621) it is empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SegmentMiniExpr_Segment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		} // end of method SegmentMiniExpr_Segment
		/// <summary>
		/// First alternative: same shape as SegmentMiniExpr, but keyed on the functor z12617.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfMiniExpr(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617))) != null)
				return IfMiniExpr_b(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		} // end of method IfMiniExpr
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfMiniExpr_b(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return IfMiniExpr_Segment(exp, exp, cframe, env, globals);
		} // end of method IfMiniExpr_b
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfMiniExpr_Segment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// As in SegmentMiniExpr_Segment, the whole argument list becomes one SegmentAtom under
			// m2614, so both alternatives bind the same variable and a body can read it without
			// knowing which form matched.
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		} // end of method IfMiniExpr_Segment
		/// <summary>
		/// Body for closure id 2. Defines m2772 in the adjoined env as the_sexecuting(m2766, value
		/// of z12761) applied to the value of m2644. It then calls the procedure in m2760 with
		/// m2772 and z12761. forceAllSolutions makes each step run to completion before the next
		/// lookup, and m2772 must be defined first because the second call and the return both read
		/// it back.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable iftestmac_1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply((env.lookupVariable(KnownSymbols.m2644)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			(env.lookupVariable(KnownSymbols.m2760)).apply((env.lookupVariable(KnownSymbols.m2772)).crossCons((env.lookupVariable(KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
			// The result is the value read back from env, not the stream passed to defineVariable.
			return env.lookupVariable(KnownSymbols.m2772);
		} // end of method iftestmac_1
		/// <summary>
		/// Matcher for closure id 1: accepts exactly one argument that passes AMHelper.isType for
		/// z12765, and binds z12761 to it in a new frame. A wrong length or a failed type test
		/// yields the empty stream, so apply never runs the body.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfAFormat(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((object)(exp) != (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (object)(exp.cdr) == (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
				else
					return KStream.theEmptyStream;
			else
				return KStream.theEmptyStream;
			// Reached only on success; both failure branches return earlier.
			return cframe;
		} // end of method IfAFormat
		/// <summary>
		/// Body for closure id 1: applies the procedure bound to z12617 to the values of m2644 and
		/// z12761, and hands that stream to the_sexecuting with m2678. What comes back is applied
		/// to an empty argument list, and its stream is returned without being forced.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable iftestarg(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678, ((env.lookupVariable(KnownSymbols.z12617)).apply((env.lookupVariable(KnownSymbols.m2644)).crossCons((env.lookupVariable(KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		} // end of method iftestarg
		/// <summary>
		/// Matcher for closure id 0, with the same length rule and z12765 type check as IfAFormat;
		/// for (v), a v that passes gives a frame binding z12761 to v.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IfAFormat_1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((object)(exp) != (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (object)(exp.cdr) == (object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
				else
					return KStream.theEmptyStream;
			else
				return KStream.theEmptyStream;
			return cframe;
		} // end of method IfAFormat_1
		/// <summary>
		/// Body for closure id 0: four forced steps run in order on one value. It defines m2758 as
		/// the result of calling z12759 with no arguments, then applies the_sexecuting(z12681,
		/// m2758) to the value of m2650. It then calls m2760 with m2758 and z12761. Finally it
		/// applies the_sexecuting(z12693, m2758) to the result of calling the_sexecuting(m2690,
		/// z12761) with no arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable iftestmac(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2758, (env.lookupVariable(KnownSymbols.z12759)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
			Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply((env.lookupVariable(KnownSymbols.m2650)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
			(env.lookupVariable(KnownSymbols.m2760)).apply((env.lookupVariable(KnownSymbols.m2758)).crossCons((env.lookupVariable(KnownSymbols.z12761)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
			Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
			// Each later step looks m2758 up again, so the definition must come first; the return
			// reads its current value from env.
			return env.lookupVariable(KnownSymbols.m2758);
		} // end of method iftestmac

        /// <summary>
        /// Resumes deferred work for the GenericInternalFunction and GenericPromise objects created
        /// in this class. The label picks the continuation, state holds the values captured when it
        /// was created, and arg is the stream element being processed; label 0 ignores arg. Labels
        /// 2 and 4 adjoin arg's head frame to the closure's env before running a body, and label 3
        /// filters condition values for IfMatched.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable value = null;
			switch(label) {
			case 0:
                value = this.SexprMiniExpr_Sexpr((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
                break;
			case 1:
                value = this.Sexpr_ExpCond((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
                break;
			case 2:
				// addjoinresult is a static field on InternalFunction, so every caller shares it;
				// here it is read on the next line right after being set.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                value = this.iftestmac_1(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
			case 3:
				// Label 3 receives one condition value per call: any value other than
				// Globals.FALSE yields the captured match frame, and FALSE returns the empty
				// stream at once.
				if ((object)(arg) != (object)(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
                   value = (Flowable)state[0];
                else
                   return KStream.theEmptyStream;
                break;
			case 4:
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                value = this.ExpCond(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
			}
			// A label outside 0 to 4 leaves value null.
			return value;
		}
		/// <summary>
		/// Selects which of the four definitions apply runs, 0 to 3; it is set only by the
		/// constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Passes env to the base class, where apply and call read it as env, and records cid as
		/// the definition selector.
		/// </summary>
		public IfTestClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
			closureid=cid;
		}
		/// <summary>
		/// Runs the definition chosen by closureid on args. exp is compared by reference with the
		/// symbol z12789. When it is that symbol, ids 2 and 3 run the body for every matching frame
		/// through flatmap; otherwise they use only the first frame, nfresult.getHead(). Ids 0 and
		/// 1 use only the first frame in every case.
		/// </summary>
		public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable value = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable nfresult = null;
			switch(closureid) {
			case 3:
				nfresult = IfStmt(args, env, globals);
				if ((object)(nfresult) != (object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					if ((object)(exp) != (object)(KnownSymbols.z12789))
						value = this.ExpCond(env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)nfresult.getHead()), globals);
					else
						value = nfresult.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 4, new object[] { globals }));
				break;
			case 2:
				nfresult = ExpCond_1(args, env, globals);
				if ((object)(nfresult) != (object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					if ((object)(exp) != (object)(KnownSymbols.z12789))
						value = this.iftestmac_1(env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)nfresult.getHead()), globals);
					else
						value = nfresult.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 2, new object[] { globals }));
				break;
			case 1:
				nfresult = IfAFormat(args, env, globals);
				if ((object)(nfresult) != (object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					value = this.iftestarg(env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)nfresult.getHead()), globals);
				break;
			case 0:
				nfresult = IfAFormat_1(args, env, globals);
				if ((object)(nfresult) != (object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					value = this.iftestmac(env.adjoin( (Zenletia.Kablok.Runtime.evaluator.environments.Frame)nfresult.getHead()), globals);
				break;
			} // end of switch
			// After a failed match, the result depends on exp: z12789 gives the empty stream, any
			// other SymbolAtom is returned as the result, and anything else throws
			// OutOfTheLanguageException. For an id outside 0 to 3, nfresult stays null, this block
			// is skipped and null is returned.
			if ((object)(nfresult) == (object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
				if ((object)(exp) == (object)(KnownSymbols.z12789))
					value = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					value = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return value;
		} // end of method apply
	} // end of class IfTestClosure
} // end of namespace PHPTyper.Closures6
