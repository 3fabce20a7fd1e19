/*
 * Rewrites an argument list of the form ((m3490 A B) C) into nested applications. A and B are
 * bound to z13591 and m3568, and C is bound to z13571. The value of m3490 is then applied to A and
 * to the result of applying m3566 to B and C. EvaluateArgs matches the first element, a flatmap
 * re-enters through call label 0 to bind the remaining argument, and ApplyAssignment runs the
 * lookups in the adjoined environment.
 */
using System;
using Zenletia.Kablok.Runtime;   
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;

using compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using symbol = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;

using globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using pairframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tqfdjbm_dmbttft_mtq {
	[Serializable]	public class AssignmentClosure : ClosureAtom {
	public override Flowable call(int label, Object[] state, Sexp arg) 
	{
		// Label 0 binds the argument after the m3490 form for each frame from EvaluateArgs. Label
		// 1 applies the rewrite for each frame when called through z13497. Other labels yield
		// null.
		switch(label) {
			case 0: return BindSingleArgument(((compound)state[0]), ((frame)arg), ((environment)state[1]), ((globals)state[2]));
			case 1: InternalFunction.addjoinresult = env.adjoin((frame)arg.getHead()); 
			        return ApplyAssignment(InternalFunction.addjoinresult, ((globals)@state[0]));
		}
		return null;
	}

	int closureid = 0;

	public AssignmentClosure(int cid, environment env, globals globals) : base(env) { this.closureid = cid; }

	/// <summary>
	/// Only closure id 0 is handled. Without z13497 as exp, just the head frame of the match stream
	/// is used; with it, flatmap applies the rewrite to every frame. On no match, z13497 yields the
	/// empty stream, a symbol exp is returned as is, and other values throw
	/// OutOfTheLanguageException.
	/// </summary>
	public override Flowable apply(compound args, Flowable exp, globals globals) {
		Flowable ccres = null;
		Flowable x;
		object[] state;

		switch (closureid) {
			case 0:
				x = EvaluateArgs(args, env, globals);
				if (x != KStream.theEmptyStream) {
					if (exp != AssignmentSymbols.z13497) {
						ccres = ApplyAssignment(env.adjoin((frame)x.getHead()), globals);
					} else {
						Flowable frames = x ;//Lambda
                        AssignmentClosure closure = this;
                        int callLabel = 1 ;
                        state = new object[1];
                        state[0] = globals;
                        ccres = frames.flatmap((InternalFunction)new GenericInternalFunction(closure, callLabel, state));
					}
				}
				break;
			default: throw new InvalidClosureException();
		}

		if (x == KStream.theEmptyStream) {
			if (exp == AssignmentSymbols.z13497) {
				ccres = KStream.theEmptyStream;
			} else if (exp is symbol) {
				ccres = exp;
			} else {
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
		}

		return ccres;
	}

	public Flowable BindTwoArguments(compound exp, frame cframe, environment env, globals globals) {
		// Requires exactly two arguments. For example, (x y) binds z13591 to x and m3568 to y,
		// while one or three arguments give the empty stream.
		if (exp.Length() == 2) {
			cframe = cframe.addBinding(new binding(AssignmentSymbols.z13591, exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new binding(AssignmentSymbols.m3568, exp.car));
			exp = exp.cdr;
			return cframe;
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable BindSingleArgument(compound exp, frame cframe, environment env, globals globals) {
		// Succeeds only for a one-element list, binding z13571 to that element. Nil or a longer
		// list gives the empty stream.
		if (exp != compound.nil && exp.cdr == compound.nil) {
			cframe = cframe.addBinding(new binding(AssignmentSymbols.z13571, exp.car));
			return cframe;
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable EvaluateArgs(compound exp, environment env, globals globals) {
		frame cframe0 = pairframe.nil;
		// An empty args list fails at once. Otherwise the first element must be an m3490 form, and
		// the remaining elements are passed on to label 0.
		if (exp != compound.nil) {
			return MatchFunctorCall(exp.car, cframe0, env, globals).flatmap(new GenericInternalFunction(this, 0, new Object[] {exp.cdr, env, globals}));
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable MatchFunctorCall(Sexp exp, frame cframe, environment env, globals globals) {
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, AssignmentSymbols.m3490)) != null) {
			return BindTwoArguments(((compound)exp).cdr, cframe, env, globals);
		} else {
			return KStream.theEmptyStream;
		}
	}

	public Flowable ApplyAssignment(environment env, globals globals) {
		// Evaluates from the inside out. First m3566 is applied to the list of the m3568 and
		// z13571 values. Then m3490 is applied to the z13591 value followed by that result. For
		// example, ((m3490 a b) c) becomes m3490 applied to a and to m3566's result for (b c).
		return env.lookupVariable(AssignmentSymbols.m3490).apply((compound) env.lookupVariable(AssignmentSymbols.z13591).crossCons(env.lookupVariable(AssignmentSymbols.m3566).apply(env.lookupVariable(AssignmentSymbols.m3568).crossCons((compound) env.lookupVariable(AssignmentSymbols.z13571).crossCons(compound.nil)), null, globals).crossCons(compound.nil)), null, globals);
	}
}
}
