/*
 * Implements four pattern-matching closures in one class, and closureid chooses which one apply
 * runs. Each variant accepts exactly one argument and matches it against a functor pattern,
 * producing a frame or a stream of frames. On success it runs a body in the closure's environment
 * extended by a frame. When exp is z12789, every matching frame goes lazily through flatmap;
 * otherwise only the head frame is used. Deferred steps are GenericInternalFunction and
 * GenericPromise objects that carry a label and a state array back into call, so label numbers and
 * state layouts must match that switch.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.continuations;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.runner.configuration;
namespace PHPTyper.Closures6
{
	[System.Serializable]
	public class PatternClosure : ClosureAtom
	{
		
		/// <summary>
		/// Entry pattern for closureid 3: an argument list like (x) passes, while () or (x y) gives
		/// the empty stream before any functor check. Matching starts from the empty PairFrame.nil.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
		{
			    Frame cframe = PairFrame.nil;
			
			    if(exp != Compound.nil && exp.cdr == Compound.nil)
				    return FlatMapWithFrame(exp.car, cframe, env, globals);
			    else
				    return KStream.theEmptyStream;
			
		}
		public Flowable FlatMapWithFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			
			Flowable tfa = null;
			tfa = CheckFunctorThenRest(exp, cframe, env, globals);
			// The state [exp, env, globals] is what label 6 in call reads; each frame from the
			// functor test arrives as arg.
			return tfa.flatmap(new GenericInternalFunction(this, 6, exp, env, globals));
			
		}
		/// <summary>
		/// Binds z12761 to the whole matched expression so the body can read the argument as one
		/// value.
		/// </summary>
		public Flowable AddExpBinding(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			
			{
			    // bindings
			    Binding binding = new Binding(KnownSymbols.z12761, exp);
			    // cframe
			    cframe = cframe.addBinding(binding);
			    // Finish
			    return cframe;
			}
		}
		public Flowable CheckFunctorThenRest(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression gives null when exp lacks the functor m2624; otherwise its
			// result is used as a Compound whose cdr holds the operands.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null)
				return MatchEndOfList(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Requires exactly one operand: (m2624 a) passes with the frame unchanged, while
			// (m2624) or (m2624 a b) gives the empty stream.
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body for closureid 3. It applies the_sexecuting of m2766 and z12761 to a one-element
		/// list holding m2644, defines m2772 as that result and forces all its solutions. It then
		/// applies m2760 to (m2772 z12761), forcing all solutions again, and returns m2772.
		/// </summary>
		public Flowable EvaluateAndBindResult(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Entry pattern for closureid 2: the single argument is checked directly, with no flatmap
		/// and no bindings added.
		/// </summary>
		public Flowable MatchSingleArgumentAlt(Compound exp, Environment env, Globals globals)
		{
			
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return CheckFunctorAlt(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
			
		}
		public Flowable CheckFunctorAlt(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null)
				return MatchEndOfListAlt(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchEndOfListAlt(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Accepts only the bare form (z12809); (z12809 a) gives the empty stream. The frame
			// stays empty, so the body sees only the closure's own variables.
			if(exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		public Flowable ReadArgument(Environment env, Globals globals)
		{
			
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Entry pattern for closureid 1: a negative match followed by a guard. BindIfNoMatch
		/// yields a frame only when the argument is not of the z12627 form, and ApplyMatchResult
		/// keeps it only if the guard accepts it.
		/// </summary>
		public Flowable MatchUnaryWithResult(Compound exp, Environment env, Globals globals)
		{
			
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return ApplyMatchResult(BindIfNoMatch(exp.car, cframe, env, globals), env, globals);
			else
				return KStream.theEmptyStream;
			
		}
		public Flowable ApplyMatchResult(Flowable matchresult, Environment env, Globals globals)
		{
			// Stops here when binding failed, so the guard never runs on a rejected argument.
			if(matchresult == KStream.theEmptyStream)
				return KStream.theEmptyStream;
			else
			{
				// continuation
				Flowable r = null;
				// The guard runs in the environment extended by the candidate frame, so it can see
				// z12761.
				r = ApplyMatcherToEnv(env.adjoin((Frame) matchresult), globals);
				// An empty guard result rejects, and a singleton keeps the frame unless it is
				// Globals.FALSE. A multi-valued result goes through label 3, which keeps the frame
				// once per non-FALSE value.
				if(r == KStream.theEmptyStream)
					r = KStream.theEmptyStream;
				else if(r.isSingletonStream())
					if(r != Globals.FALSE)
						r = matchresult;
					else
						r = KStream.theEmptyStream;
				else
					r = r.flatmap(new GenericInternalFunction(this, 3, matchresult));
				return r;
			}
		}
		public Flowable ApplyMatcherToEnv(Environment env, Globals globals)
		{
			
			return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
			
		}
		public Flowable BindIfNoMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Inverts CheckFunctorPresent: (z12627 a) is rejected, while anything else, including
			// (z12627) or (z12627 a b), is bound to z12761.
			if(CheckFunctorPresent(exp, cframe, env, globals) != KStream.theEmptyStream)
				return KStream.theEmptyStream;
			else
			{
				{
				    // bindings
				    Binding binding = new Binding(KnownSymbols.z12761, exp);
				    // cframe
				    cframe = cframe.addBinding(binding);
				    // Finish
				    return cframe;
				}
			}
		}
		public Flowable CheckFunctorPresent(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null)
				return MatchEndOfListSecond(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchEndOfListSecond(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body for closureid 1: applies the_sexecuting of m2756 and m2644 to a one-element list
		/// holding z12761.
		/// </summary>
		public Flowable ApplySexecuting(Environment env, Globals globals)
		{
			
			return MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
			
		}
		/// <summary>
		/// Entry pattern for closureid 0: the argument may match either of two segment forms. Each
		/// resulting frame then gets z12761 bound to the whole argument through label 1.
		/// </summary>
		public Flowable MatchSingleArgumentThird(Compound exp, Environment env, Globals globals)
		{
			
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return FlatMapSecond(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
			
		}
		public Flowable FlatMapSecond(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			
			Flowable tfa = null;
			tfa = InterleaveWithPromise(exp, cframe, env, globals);
			return tfa.flatmap(new GenericInternalFunction(this, 1, exp, env, globals));
			
		}
		public Flowable AddExpBindingAlt(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			
			{
			    // bindings
			    Binding binding = new Binding(KnownSymbols.z12761, exp);
			    // cframe
			    cframe = cframe.addBinding(binding);
			    // Finish
			    return cframe;
			}
		}
		/// <summary>
		/// Tries the z12617 form now and defers the z12621 form in a label-0 GenericPromise;
		/// interleave merges both alternatives' frames.
		/// </summary>
		public Flowable InterleaveWithPromise(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// The promise holds the starting frame, so the deferred alternative begins from the
			// same bindings.
			Frame cframe___conv_var = cframe;
			Flowable tfa = null;
			tfa = CheckFunctorSegment(exp, cframe, env, globals);
			return tfa.interleave(new GenericPromise(this, 0, exp, cframe___conv_var, env, globals));
		}
		public Flowable ContinueMatchForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return CheckFunctorLambda(exp, cframe, env, globals);
		}
		public Flowable CheckFunctorLambda(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null)
				return MatchSegmentList(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds m2614 to a SegmentAtom built from the operand list and Compound.nil; with no
		/// length check, any number of operands passes, including none.
		/// </summary>
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
		}
		public Flowable CheckFunctorSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null)
				return MatchSegmentRest(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return AddSegmentBindingAlt(exp, exp, cframe, env, globals);
		}
		public Flowable AddSegmentBindingAlt(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
		}
		/// <summary>
		/// Same steps as EvaluateAndBindResult, run on the frame holding z12761 and m2614.
		/// </summary>
		public Flowable EvaluateAndBindResultAlt(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}
		
		/// <summary>
		/// Selects which of the four pattern and body pairs apply runs; set only by the
		/// constructor.
		/// </summary>
		private int closureid;
		public PatternClosure(int cid, Environment env, Globals globals) : base (env) { closureid = cid;}
		
		/// <summary>
		/// Labels 0, 1, 3 and 6 come from matching and read their own state arrays; labels 2, 4, 5
		/// and 7 come from apply, carry only [globals] and take the frame from the head of arg.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable r = null;
			
			switch (label)
			{
				// Promise from InterleaveWithPromise, with state [exp, frame, env, globals].
				case 0:
					r = ContinueMatchForm((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); 
					break;
				case 1:
					r = AddExpBindingAlt((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); 
					break;
				case 2:
					// The adjoined environment is stored in the static
					// InternalFunction.addjoinresult, which every body label overwrites before
					// running its body.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					r = EvaluateAndBindResultAlt(InternalFunction.addjoinresult, (Globals)state[0]); 
					break;
				case 3:
					// One guard value: non-FALSE yields the saved candidate frame in state[0], and
					// FALSE returns the empty stream at once.
					if(arg != Globals.FALSE)
						r = (Flowable)state[0]; 
					else
						return KStream.theEmptyStream;
					break;
				case 4:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					r = ApplySexecuting(InternalFunction.addjoinresult, (Globals)state[0]); 
					break;
				case 5:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					r = ReadArgument(InternalFunction.addjoinresult, (Globals)state[0]); 
					break;
				case 6:
					r = AddExpBinding((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); 
					break;
				case 7:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					r = EvaluateAndBindResult(InternalFunction.addjoinresult, (Globals)state[0]); 
					break;
			}
			return r;
		}
		
		
		/// <summary>
		/// Matches args with the variant closureid picks. With exp equal to z12789, each matching
		/// frame is fed through flatmap to that variant's body label; otherwise the body runs once.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable r = null;
			Flowable matchresult = null;
			switch(closureid)
			{
				case 3: 
					matchresult = MatchSingleArgument(args, env, globals); 
					// For example, if matching gave two frames and exp is not z12789, only the
					// first reaches EvaluateAndBindResult.
					if(matchresult != KStream.theEmptyStream)
						if(exp != KnownSymbols.z12789)
							r = EvaluateAndBindResult(env.adjoin((Frame)matchresult.getHead()), globals); 
						else
							r = matchresult.flatmap(new GenericInternalFunction(this, 7, globals));
					break;
				case 2: 
					matchresult = MatchSingleArgumentAlt(args, env, globals); 
					if(matchresult != KStream.theEmptyStream)
						if(exp != KnownSymbols.z12789)
							r = ReadArgument(env.adjoin((Frame)matchresult.getHead()), globals); 
						else
							r = matchresult.flatmap(new GenericInternalFunction(this, 5, globals));
					break;
				case 1:
					matchresult = MatchUnaryWithResult(args, env, globals); 
					if(matchresult != KStream.theEmptyStream)
						if(exp != KnownSymbols.z12789)
							r = ApplySexecuting(env.adjoin((Frame)matchresult.getHead()), globals); 
						else
							r = matchresult.flatmap(new GenericInternalFunction(this, 4, globals));
					break;
				case 0: 
					matchresult = MatchSingleArgumentThird(args, env, globals); 
					if(matchresult != KStream.theEmptyStream)
						if(exp != KnownSymbols.z12789)
							r = EvaluateAndBindResultAlt(env.adjoin((Frame)matchresult.getHead()), globals); 
						else
							r = matchresult.flatmap(new GenericInternalFunction(this, 2, globals));
					break;
			}
			// On a failed match, z12789 yields the empty stream, a SymbolAtom exp is returned as
			// the value, and any other exp throws OutOfTheLanguageException.
			if(matchresult == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					r = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					r = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return r;
		}
		
	}
}
