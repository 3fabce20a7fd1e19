/*
 * Two closure classes match their argument list against fixed shapes and, on a match, run a body
 * in the closure environment extended with the match frame. Each instance picks its clause by the
 * id given to its constructor. apply builds a frame, or KStream.theEmptyStream when the shape does
 * not match. On a match it either calls the body at once or, when exp is KnownSymbols.z12789,
 * flatmaps the frame stream through a GenericInternalFunction that calls back into call with a
 * label and passes globals in the state array. When nothing matches, apply falls back on exp.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.properties;
using Zenletia.Kablok.Runtime.terms;
using Zenletia.Kablok.Runtime.parser.listutils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.handler;
using Zenletia.Kablok.Runtime.database;
using Zenletia.Kablok.Runtime.exceptions;
using KablokPrimitives;

namespace PHPTyper.Closures6 {
/// <summary>
/// Clause 3 accepts one argument that is a z13921 term with no arguments and yields true. Clause 2
/// accepts any single argument and yields false. Clauses 1 and 0 accept only an empty list and
/// delegate to goals looked up in the environment.
/// </summary>
[System.Serializable]
public class ConditionClosure : ClosureAtom {
	/// <summary>
	/// Exactly one argument is required: for (x) the element x is checked, while () or (x y) give
	/// the empty stream. The frame starts empty because the pattern binds no variables.
	/// </summary>
	public Flowable ExpandSingleArgument(Compound exp, Environment env, Globals globals) {
		Frame cframe  = PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
			return ExpandArgument(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable ExpandArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// A non-null result is taken as a compound whose cdr is the argument list of the matched
		// term.
		if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z13921)) != null)
			return FrameIfEndOfArgs(((Compound)(exp)).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// Succeeds with the frame only when the matched term had no arguments.
	/// </summary>
	public Flowable FrameIfEndOfArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(exp == Compound.nil)
			return (cframe);
		return KStream.theEmptyStream;
	}

	public Flowable ReturnTrue(Environment env, Globals globals) {
		return Globals.TRUE;

	}

	/// <summary>
	/// The single argument is not inspected, so every one-element list matches.
	/// </summary>
	public Flowable BindSingleFrame(Compound exp, Environment env, Globals globals) {
		Frame cframe  = PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
			return (cframe);
		return KStream.theEmptyStream;
	}

	public Flowable ReturnFalse(Environment env, Globals globals) {
		return Globals.FALSE;

	}

	public Flowable InvokeNilGoal(Environment env, Globals globals) {
		// Calls the goal bound to z13921 with no arguments and a null exp, returning its flowable
		// unchanged.
		return env.lookupVariable(KnownSymbols.z13921).apply(Compound.nil, null, globals);
	}

	public Flowable InvokeListGoal(Environment env, Globals globals) {
		Flowable goal;
		{
			goal  = env.lookupVariable(KnownSymbols.m2742);
			Compound goalArgs;

			// The one-element list holding TypeLabels.m3924 is built on first use and cached in
			// TypeLabels.z13925, so later calls reuse that compound.
			goalArgs  = ( TypeLabels.z13925 != null ? TypeLabels.z13925 : ( TypeLabels.z13925 = new Compound(TypeLabels.m3924, Compound.nil) ) ) ;

			return goal.apply(goalArgs, null, globals);
		}
	}//end: InvokeListGoal

	/// <summary>
	/// Label 0 is the deferred form of clause 3: arg is a stream whose head is the match frame. The
	/// adjoined environment passes through the static InternalFunction.addjoinresult before use.
	/// </summary>
	public override Flowable call(int label, object[] state, Sexp arg) {
		Flowable result = null;
		switch(label) {
			case 0 : {
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
		}
		return result;
	}
	private int closureid = 0;
	public ConditionClosure(int cid, Environment env, Globals globals) : base(env) {
		this.closureid = cid;
	}

	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result = null;
		Flowable arme = null;
		switch(this.closureid) {
			case 3 : {
				arme = ExpandSingleArgument(args, env, globals);
				// With exp equal to z12789 the frame stream is flatmapped through label 0 rather
				// than evaluated directly, so the result stays a stream.
				if(arme != KStream.theEmptyStream)
					if(exp != KnownSymbols.z12789)
						result =  ReturnTrue(
							env.adjoin((Frame)arme.getHead()),
							globals);
					else 
						result = arme.flatmap(new GenericInternalFunction(this, 0, new object[] {globals}));
				break;
			}
			case 2 : {
				// This clause has no flatmap path and yields false whatever exp is.
				arme = BindSingleFrame(args, env, globals);
				if(arme != KStream.theEmptyStream)
					result =  ReturnFalse(
						env.adjoin((Frame)arme.getHead()),
						globals);
				break;
			}
			case 1 : {
				if(args == Compound.nil) {
					arme = PairFrame.nil;
					result =  InvokeNilGoal(
					env.adjoin((Frame)arme.getHead()),
					globals);
				} else {
					arme = KStream.theEmptyStream;
				}
				break;
			}
			case 0 : {
				if(args == Compound.nil) {
					arme = PairFrame.nil;
					result =  InvokeListGoal(
					env.adjoin((Frame)arme.getHead()),
					globals);
				} else {
					arme = KStream.theEmptyStream;
				}
				break;
			}
		}
		// Fallback when no clause matched: z12789 gives the empty stream, any other symbol is
		// returned as the result, and anything else raises OutOfTheLanguageException.
		if(arme == KStream.theEmptyStream) {
			if(exp == KnownSymbols.z12789)
				return KStream.theEmptyStream;
			if(exp is  SymbolAtom)
			    return exp;
			else
			    throw new OutOfTheLanguageException(exp);
		}
		return result;
	}
} // ConditionClosure


/// <summary>
/// Clause 3 calls the z13921 goal with no arguments, and clause 2 applies m2624 to the value of
/// m2644. Clause 1 takes a single m2624 term with one argument and evaluates it through
/// DefineAndForceResult. Clause 0 takes a single z12809 term with no arguments and returns the
/// value of m2644.
/// </summary>
[System.Serializable]
public class ForAllClosure : ClosureAtom {
	public Flowable InvokeEmptyGoal(Environment env, Globals globals) {
		return env.lookupVariable(KnownSymbols.z13921).apply(Compound.nil, null, globals);
	}

	public Flowable InvokeWithCrossArgs(Environment env, Globals globals) {
		// crossCons onto Compound.nil builds a one-element argument list from the looked-up value.
		return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
	}

	public Flowable ExpandSingleTerm(Compound exp, Environment env, Globals globals) {
		Frame cframe  = PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
			return ExpandTerm(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable ExpandTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable solutions;

		solutions  = null;

		solutions  = ResolveFunctor(exp, cframe, env, globals);

		// exp here is still the whole term, because ResolveFunctor reassigns only its own
		// parameter. Label 1 binds it in each solution frame: for (m2624 a), z12761 is bound to
		// (m2624 a), not to a.
		return solutions.flatmap(new GenericInternalFunction(this, 1, new object[] {exp, env, globals}));
	}

	public Flowable AddBindingToFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
	    // addBinding returns the extended frame, which becomes the single solution.
	    cframe  = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
		return cframe;

	}

	public Flowable ResolveFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.m2624)) != null)
			return FrameIfSingleArg(((Compound)(exp)).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable FrameIfSingleArg(Compound exp, Frame cframe, Environment env, Globals globals) {
		// Requires exactly one argument after the functor.
		if(exp != Compound.nil && exp.cdr == Compound.nil)
			return (cframe);
		return KStream.theEmptyStream;
	}

	/// <summary>
	/// The sexecuting of m2766 with the value of z12761 is applied to the one-element list of the
	/// value of m2644. That result is defined as m2772 and all its solutions forced. Then m2760 is
	/// applied to the values of m2772 and z12761, and the value of m2772 is returned. The define
	/// must come first, since the second call and the final lookup read m2772.
	/// </summary>
	public Flowable DefineAndForceResult(Environment env, Globals globals) {
		((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
		env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		{
			return env.lookupVariable(KnownSymbols.m2772);
		}
	}

	public Flowable ExpandFirstArg(Compound exp, Environment env, Globals globals) {
		Frame cframe  = PairFrame.nil;

		if(exp != Compound.nil && exp.cdr == Compound.nil)
			return ExpandFunctorTerm(exp.car, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable ExpandFunctorTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
		// Matches z12809 only with an empty argument list.
		if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)KnownSymbols.z12809)) != null)
			return FrameIfNoArgs(((Compound)(exp)).cdr, cframe, env, globals);
		return KStream.theEmptyStream;
	}

	public Flowable FrameIfNoArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
		if(exp == Compound.nil)
			return (cframe);
		return KStream.theEmptyStream;
	}

	public Flowable LookupOperandList(Environment env, Globals globals) {
		return env.lookupVariable(KnownSymbols.m2644);
	}

	/// <summary>
	/// Labels 0 and 2 receive a frame stream and use its head. Label 1 receives each frame itself
	/// from ResolveFunctor's stream and reads exp, env and globals from state in that order.
	/// </summary>
	public override Flowable call(int label, object[] state, Sexp arg) {
		Flowable result = null;
		switch(label) {
			case 0 : {
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = LookupOperandList(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
			case 1 : {
				result = AddBindingToFrame((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
				break;
			}
			case 2 : {
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = DefineAndForceResult(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
		}
		return result;
	}
	private int closureid = 0;
	public ForAllClosure(int cid, Environment env, Globals globals) : base(env) {
		this.closureid = cid;
	}

	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result = null;
		Flowable arme = null;
		switch(this.closureid) {
			case 3 : {
				if(args == Compound.nil) {
					arme = PairFrame.nil;
					result =  InvokeEmptyGoal(
					env.adjoin((Frame)arme.getHead()),
					globals);
				} else {
					arme = KStream.theEmptyStream;
				}
				break;
			}
			case 2 : {
				if(args == Compound.nil) {
					arme = PairFrame.nil;
					result =  InvokeWithCrossArgs(
					env.adjoin((Frame)arme.getHead()),
					globals);
				} else {
					arme = KStream.theEmptyStream;
				}
				break;
			}
			case 1 : {
				arme = ExpandSingleTerm(args, env, globals);
				// arme is already the flatmapped stream of frames carrying the z12761 binding, so
				// its head is adjoined directly.
				if(arme != KStream.theEmptyStream)
					if(exp != KnownSymbols.z12789)
						result =  DefineAndForceResult(
							env.adjoin((Frame)arme.getHead()),
							globals);
					else 
						result = arme.flatmap(new GenericInternalFunction(this, 2, new object[] {globals}));
				break;
			}
			case 0 : {
				arme = ExpandFirstArg(args, env, globals);
				if(arme != KStream.theEmptyStream)
					if(exp != KnownSymbols.z12789)
						result =  LookupOperandList(
							env.adjoin((Frame)arme.getHead()),
							globals);
					else 
						result = arme.flatmap(new GenericInternalFunction(this, 0, new object[] {globals}));
				break;
			}
		}
		// Same fallback as in ConditionClosure: z12789 gives the empty stream, other symbols are
		// returned, and anything else throws.
		if(arme == KStream.theEmptyStream) {
			if(exp == KnownSymbols.z12789)
				return KStream.theEmptyStream;
			if(exp is  SymbolAtom)
			    return exp;
			else
			    throw new OutOfTheLanguageException(exp);
		}
		return result;
	}
} // ForAllClosure
}
