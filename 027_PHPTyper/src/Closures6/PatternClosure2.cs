/*
 * Implements four pattern-matching clauses as one serializable closure, with the constructor's id
 * choosing which clause apply runs. Each clause first checks the argument list against a pattern
 * and gets back either a Frame of bindings or the shared theEmptyStream instance, which means
 * failure. On success, the clause body runs in the closure environment extended by that frame. If
 * exp is KnownSymbols.z12789, every frame is processed by flatmap callbacks that come back through
 * call(label, …). Otherwise only the first frame is used. On failure, apply returns an empty
 * stream, returns exp itself, or throws.
 */
using System;
using Lsp=Zenletia.Kablok.Runtime.parser.sexpressions;
using Lsc=Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Environment=Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{

	/// <summary>
	/// The id stored in closureid picks the clause in apply, and call uses the env field inherited
	/// through base(env) whenever it extends an environment with a frame.
	/// </summary>
	[Serializable]
	public class PatternClosure2
		: Lsp.atoms.ClosureAtom
	{
		/// <summary>
		/// Entry pattern for clause 3, starting from the empty PairFrame.nil. For example, args (x)
		/// goes on to match x, while () or (x y) fail at once with theEmptyStream.
		/// </summary>
		public Lsc.Flowable MatchOneArgument(Compound exp , Environment env , Globals globals)
		{
			Frame cframe = PairFrame.nil ;
			if (! ReferenceEquals(exp , Lsp.compounds.Compound.nil) &&  ReferenceEquals(exp.cdr , Lsp.compounds.Compound.nil) ) {
				return MatchThenContinue(exp.car , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable MatchThenContinue(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			Lsc.Flowable reject = null ;
			reject = CheckFunctorThenMatchRest(exp , cframe , env , globals) ;
			// Label 6 runs BindMatchedExpression on every frame the functor check yields, so each
			// surviving frame also carries z12761.
			return reject.flatmap(new GenericInternalFunction(this, 6, new object[] { exp, env, globals })) ;
		}


		public Lsc.Flowable BindMatchedExpression(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			// The value bound is the whole matched expression, not its arguments. Each clause body
			// reads it back through lookupVariable(KnownSymbols.z12761).
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp)) ;
			return cframe ;
		}


		public Lsc.Flowable CheckFunctorThenMatchRest(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			// A null result means exp does not have the m2624 functor. A non-null result is cast
			// to Compound, and its cdr is the argument list.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp , KnownSymbols.m2624)) != null) {
				return MatchSingleElement(((Compound)exp).cdr , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable MatchSingleElement(Compound exp , Frame cframe , Environment env , Globals globals)
		{
			// Requires exactly one argument. For (m2624 a) the cdr is (a) and the frame is
			// returned unchanged; (m2624) and (m2624 a b) fail. The argument itself gets no
			// binding.
			if (! ReferenceEquals(exp , Lsp.compounds.Compound.nil) &&  ReferenceEquals(exp.cdr , Lsp.compounds.Compound.nil) ) {
				return cframe ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		/// <summary>
		/// Body for clause 3. It defines m2772 from the_sexecuting(m2766, value of z12761) applied
		/// to a one-element list holding m2644's value, and forceAllSolutions makes the stream
		/// evaluate fully.
		/// </summary>
		public Lsc.Flowable DefineMatchedOutput(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Globals globals)
		{
			((Lsp.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Lsp.compounds.Compound.nil), null, globals))).forceAllSolutions() ;
			// Must come after the definition above because it reads m2772. The function bound to
			// m2760 is applied to (m2772, z12761) and forced only for its effect, and its result
			// is discarded.
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Lsp.compounds.Compound.nil)), null, globals).forceAllSolutions() ;
			return env.lookupVariable(KnownSymbols.m2772) ;
		}


		/// <summary>
		/// Entry pattern for clause 2: exactly one argument, which must be a z12809 form.
		/// </summary>
		public Lsc.Flowable MatchSingleOperand(Compound exp , Environment env , Globals globals)
		{
			Frame cframe = PairFrame.nil ;
			if (! ReferenceEquals(exp , Lsp.compounds.Compound.nil) &&  ReferenceEquals(exp.cdr , Lsp.compounds.Compound.nil) ) {
				return CheckFunctorForOperand(exp.car , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable CheckFunctorForOperand(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp , KnownSymbols.z12809)) != null) {
				return MatchEmptyList(((Compound)exp).cdr , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		/// <summary>
		/// Accepts only an empty list, so (z12809) matches and (z12809 a) fails. No bindings are
		/// added.
		/// </summary>
		public Lsc.Flowable MatchEmptyList(Compound exp , Frame cframe , Environment env , Globals globals)
		{
			if ( ReferenceEquals(exp , Lsp.compounds.Compound.nil) ) {
				return cframe ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable LookupCurrentInput(Environment env , Globals globals)
		{
			// Body for clause 2: returns m2644's value and ignores the matched frame.
			return env.lookupVariable(KnownSymbols.m2644) ;
		}


		/// <summary>
		/// Entry pattern for clause 1: an inverted structural test on the single argument, then a
		/// guard run through ContinueAfterMatch.
		/// </summary>
		public Lsc.Flowable MatchSingleSubpattern(Compound exp , Environment env , Globals globals)
		{
			Frame cframe = PairFrame.nil ;
			if (! ReferenceEquals(exp , Lsp.compounds.Compound.nil) &&  ReferenceEquals(exp.cdr , Lsp.compounds.Compound.nil) ) {
				return ContinueAfterMatch(BindIfUnmatched(exp.car , cframe , env , globals) , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable ContinueAfterMatch(Lsc.Flowable matchresult , Environment env , Globals globals)
		{
			// Failure passes straight through, so the guard function is never called.
			if ( ReferenceEquals(matchresult , Lsc.KStream.theEmptyStream) ) {
				return Lsc.KStream.theEmptyStream ;
			}
			else {
				Lsc.Flowable reject = null ;
				// The guard runs in env extended by the frame, so ApplyPendingMatch can see the
				// z12761 binding.
				reject = ApplyPendingMatch(env.adjoin((Frame)matchresult), globals) ;
				if ( ReferenceEquals(reject , Lsc.KStream.theEmptyStream) ) {
					reject = Lsc.KStream.theEmptyStream ;
				}
				else if (reject.isSingletonStream()) {
					if (! ReferenceEquals(reject , Globals.FALSE)) {
						reject = matchresult ;
					}
					else {
						reject = Lsc.KStream.theEmptyStream ;
					}
				}
				else {
					// For a multi-solution result, label 3 applies the same FALSE test to each
					// solution. Every non-FALSE solution yields matchresult again, so the frame
					// can appear more than once.
					reject = reject.flatmap(new GenericInternalFunction(this, 3, new object[] { matchresult })) ;
				}
				return reject ;
			}
		}


		public Lsc.Flowable ApplyPendingMatch(Environment env , Globals globals)
		{
			// Applies the function bound to z12713 to a one-element list holding the value bound
			// to z12761.
			return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Lsp.compounds.Compound.nil), null, globals) ;
		}


		public Lsc.Flowable BindIfUnmatched(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			// The result is inverted. A z12627 form with exactly one argument rejects, while
			// anything else is bound to z12761, including (z12627) and (z12627 a b).
			if (! ReferenceEquals(CheckFunctorForBinding(exp , cframe , env , globals) , Lsc.KStream.theEmptyStream)) {
				return Lsc.KStream.theEmptyStream ;
			}
			else {
				cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp)) ;
				return cframe ;
			}
		}


		public Lsc.Flowable CheckFunctorForBinding(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp , KnownSymbols.z12627)) != null) {
				return MatchSingleBinding(((Compound)exp).cdr , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable MatchSingleBinding(Compound exp , Frame cframe , Environment env , Globals globals)
		{
			if (! ReferenceEquals(exp , Lsp.compounds.Compound.nil) &&  ReferenceEquals(exp.cdr , Lsp.compounds.Compound.nil) ) {
				return cframe ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable ExecuteSequenceMatch(Environment env , Globals globals)
		{
			// Body for clause 1: the_sexecuting(m2756, value of m2644) is applied to a one-element
			// list holding z12761's value.
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Lsp.compounds.Compound.nil), null, globals) ;
		}


		/// <summary>
		/// Entry pattern for clause 0: exactly one argument, matched against two alternative
		/// functors.
		/// </summary>
		public Lsc.Flowable MatchFirstArgument(Compound exp , Environment env , Globals globals)
		{
			Frame cframe = PairFrame.nil ;
			if (! ReferenceEquals(exp , Lsp.compounds.Compound.nil) &&  ReferenceEquals(exp.cdr , Lsp.compounds.Compound.nil) ) {
				return MatchAndFlatten(exp.car , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable MatchAndFlatten(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			Lsc.Flowable reject = null ;
			reject = InterleaveMatches(exp , cframe , env , globals) ;
			// Label 1 adds the z12761 binding of the whole exp to each frame the interleaved
			// alternatives produce.
			return reject.flatmap(new GenericInternalFunction(this, 1, new object[] { exp, env, globals })) ;
		}


		public Lsc.Flowable BindMatchedPrefix(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp)) ;
			return cframe ;
		}


		public Lsc.Flowable InterleaveMatches(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			// Keeps the starting frame so that the alternative handed to the promise starts from
			// the same frame as the first alternative.
			Frame cframe0 = cframe ;
			Lsc.Flowable promise = null ;
			promise = CheckFunctorForSegment(exp , cframe , env , globals) ;
			// The first alternative checks for functor z12617. The second is wrapped in a
			// GenericPromise with label 0, which reaches MatchInterleaved and checks for z12621,
			// and interleave merges the two streams of frames.
			return promise.interleave(new GenericPromise(this, 0, new object[] { exp, cframe0, env, globals })) ;
		}
		public Lsc.Flowable MatchInterleaved(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			return CheckFunctorForInterleave(exp , cframe , env , globals) ;
		}


		public Lsc.Flowable CheckFunctorForInterleave(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp , KnownSymbols.z12621)) != null) {
				return MatchSegmentBody(((Compound)exp).cdr , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable MatchSegmentBody(Compound exp , Frame cframe , Environment env , Globals globals)
		{
			return BindSegmentAtom(exp , exp , cframe , env , globals) ;
		}


		public Lsc.Flowable BindSegmentAtom(Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals)
		{
			// Binds m2614 to a SegmentAtom over the whole argument list. For example, (z12621 a b)
			// gives a segment over (a b), and (z12621) gives one over the empty list.
			return cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new Lsp.atoms.SegmentAtom(exp, Lsp.compounds.Compound.nil))) ;
		}


		public Lsc.Flowable CheckFunctorForSegment(Lsp.Sexp exp , Frame cframe , Environment env , Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp , KnownSymbols.z12617)) != null) {
				return MatchSegmentPattern(((Compound)exp).cdr , cframe , env , globals) ;
			}
			else {
				return Lsc.KStream.theEmptyStream ;
			}
		}


		public Lsc.Flowable MatchSegmentPattern(Compound exp , Frame cframe , Environment env , Globals globals)
		{
			return BindSegmentRest(exp , exp , cframe , env , globals) ;
		}


		public Lsc.Flowable BindSegmentRest(Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals)
		{
			// Same binding as BindSegmentAtom, made for the z12617 alternative.
			return cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new Lsp.atoms.SegmentAtom(exp, Lsp.compounds.Compound.nil))) ;
		}


		/// <summary>
		/// Body for clause 0, doing the same steps in the same order as DefineMatchedOutput.
		/// </summary>
		public Lsc.Flowable DefineMatchedResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Globals globals)
		{
			((Lsp.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Lsp.compounds.Compound.nil), null, globals))).forceAllSolutions() ;
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Lsp.compounds.Compound.nil)), null, globals).forceAllSolutions() ;
			return env.lookupVariable(KnownSymbols.m2772) ;
		}


		/// <summary>
		/// Callback entry used by GenericInternalFunction and GenericPromise. The label picks the
		/// continuation, and state holds the values captured when the callback was created.
		/// </summary>
		public override Lsc.Flowable call(int label , Object[] state , Lsp.Sexp arg)
		{
			Lsc.Flowable reject = null ;
			switch (label)
			{
				case 0 :
				reject = MatchInterleaved((Lsp.Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]) ;
				break ;
				case 1 :
				reject = BindMatchedPrefix((Lsp.Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]) ;
				break ;
				case 2 :
				// Labels 2, 4, 5 and 7 take the frame at the head of arg and adjoin it to the
				// closure's env. They store the result in the shared static addjoinresult before
				// passing it on, and state[0] holds only globals.
				Lsc.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()) ;
				reject = DefineMatchedResult(Lsc.InternalFunction.addjoinresult, (Globals)state[0]) ;
				break ;
				case 3 :
				// Label 3 is the per-solution guard test from ContinueAfterMatch, where state[0]
				// is the matched frame.
				if (! ReferenceEquals(arg , Globals.FALSE)) {
					reject = (Lsc.Flowable)state[0] ;
				}
				else {
					return Lsc.KStream.theEmptyStream ;
				}
				break ;
				case 4 :
				Lsc.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()) ;
				reject = ExecuteSequenceMatch(Lsc.InternalFunction.addjoinresult, (Globals)state[0]) ;
				break ;
				case 5 :
				Lsc.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()) ;
				reject = LookupCurrentInput(Lsc.InternalFunction.addjoinresult, (Globals)state[0]) ;
				break ;
				case 6 :
				reject = BindMatchedExpression((Lsp.Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]) ;
				break ;
				case 7 :
				Lsc.InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()) ;
				reject = DefineMatchedOutput(Lsc.InternalFunction.addjoinresult, (Globals)state[0]) ;
				break ;
			}
			return reject ;
		}

		/// <summary>
		/// Chooses the clause in apply. Ids 0 through 3 are handled.
		/// </summary>
		private int closureid = 0;
		public PatternClosure2(int cid , Environment env , Globals globals)
			:base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Each case matches args first, and on a match runs the clause body either once or once
		/// per frame.
		/// </summary>
		public override Lsc.Flowable apply(Compound args , Lsc.Flowable exp , Globals globals)
		{
			Lsc.Flowable result = null ;
			Lsc.Flowable argspossible = null ;
			switch (closureid)
			{
				case 3:
					argspossible = MatchOneArgument(args , env , globals)  ;
					if (! ReferenceEquals(argspossible , Lsc.KStream.theEmptyStream)) {
						// When exp is not z12789, only the head frame is used, so later frames
						// (such as a second interleaved alternative in clause 0) are ignored. When
						// it is z12789, flatmap processes every frame.
						if (! ReferenceEquals(exp , KnownSymbols.z12789)) {
							result = DefineMatchedOutput(env.adjoin((Frame)argspossible.getHead()), globals)  ;
						}
						else {
							result = argspossible.flatmap(new GenericInternalFunction(this, 7, new object[] { globals })) ;
						}
					}
					break;
				case 2:
					argspossible = MatchSingleOperand(args , env , globals)  ;
					if (! ReferenceEquals(argspossible , Lsc.KStream.theEmptyStream)) {
						if (! ReferenceEquals(exp , KnownSymbols.z12789)) {
							result = LookupCurrentInput(env.adjoin((Frame)argspossible.getHead()), globals)  ;
						}
						else {
							result = argspossible.flatmap(new GenericInternalFunction(this, 5, new object[] { globals })) ;
						}
					}
					break;
				case 1:
					argspossible = MatchSingleSubpattern(args , env , globals)  ;
					if (! ReferenceEquals(argspossible , Lsc.KStream.theEmptyStream)) {
						if (! ReferenceEquals(exp , KnownSymbols.z12789)) {
							result = ExecuteSequenceMatch(env.adjoin((Frame)argspossible.getHead()), globals)  ;
						}
						else {
							result = argspossible.flatmap(new GenericInternalFunction(this, 4, new object[] { globals })) ;
						}
					}
					break;
				case 0:
					argspossible = MatchFirstArgument(args , env , globals)  ;
					if (! ReferenceEquals(argspossible , Lsc.KStream.theEmptyStream)) {
						if (! ReferenceEquals(exp , KnownSymbols.z12789)) {
							result = DefineMatchedResult(env.adjoin((Frame)argspossible.getHead()), globals)  ;
						}
						else {
							result = argspossible.flatmap(new GenericInternalFunction(this, 2, new object[] { globals })) ;
						}
					}
					break;
			}
			// Fallback when the pattern did not match.
			if (ReferenceEquals(argspossible , Lsc.KStream.theEmptyStream)) {
				if (ReferenceEquals(exp , KnownSymbols.z12789)) {
					result = Lsc.KStream.theEmptyStream ;
				}
				else if (exp is Lsp.atoms.SymbolAtom) {
					// A symbol passed as exp is returned unchanged as the result.
					result = exp ;
				}
				else {
					// Any other non-matching exp is rejected with OutOfTheLanguageException
					// carrying that exp.
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp) ;
				}
			}
			return result ;
		}
	}
}
