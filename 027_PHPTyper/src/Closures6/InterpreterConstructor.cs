/*
 * Registers a set of closures in an environment and defines the small closure classes that read
 * and write a few shared variables there. Each closure class chooses its behavior from the integer
 * id given at construction. Its apply method matches the argument list against that case's
 * pattern, which yields either a Frame of bindings or KStream.theEmptyStream. On a match, it runs
 * the body in env.adjoin of that frame. When nothing matches, all three classes fall back the same
 * way: the symbol z12789 yields the empty stream, any other SymbolAtom is returned unchanged, and
 * anything else raises OutOfTheLanguageException. InterpreterConstructor.execbody fills the
 * environment in a fixed order, because some definitions copy or call values bound by earlier
 * ones, and the closures share state through variables of that environment such as m2644, m2648
 * and m2650.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.closures;
using Zenletia.Kablok.Runtime.evaluator.contexts;
using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.helpers;
using Zenletia.Kablok.Runtime.exceptions;
using PHPCA;
namespace PHPTyper.Closures6 {
	/// <summary>
	/// Getter and setter closures: ids 2 and 3 read and write m2648, id 0 writes m2644, and id 1
	/// returns false; each case takes either no argument or exactly one.
	/// </summary>
	[Serializable]
	public class AssignmentAtom : ClosureAtom {
		/// <summary>
		/// Matches an argument list of exactly one element, so (x) binds m2664 to x; an empty list
		/// or a list of two or more elements gives the empty stream, which apply treats as no
		/// match.
		/// </summary>
		public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals) {
			Frame vars = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				vars = (vars.addBinding(new Binding(KnownSymbols.m2664, (Flowable)(exp.car))));
				return (vars);
			} else {return (KStream.theEmptyStream);}
		}

		/// <summary>
		/// Runs in the environment adjoined with the frame from BindSingleOperand, so m2664
		/// resolves to the argument; the result is whatever setVariable returns for m2648.
		/// </summary>
		public Flowable StoreOperandVariable(Environment env, Globals globals) {
			return (env.setVariable(KnownSymbols.m2648, (env.lookupVariable(KnownSymbols.m2664))));
		}

		public Flowable LookupStoredVariable(Environment env, Globals globals) {
			return (env.lookupVariable(KnownSymbols.m2648));
		}

		public Flowable ReturnFalseValue(Environment env, Globals globals) {
			return ((Flowable)(Globals.FALSE));
		}

		/// <summary>
		/// Same one-element pattern as BindSingleOperand, but it binds z12645, the name
		/// StoreSymbolVariable reads.
		/// </summary>
		public Flowable BindOperandToSymbol(Compound exp, Environment env, Globals globals) {
			Frame vars = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
				vars = (vars.addBinding(new Binding(KnownSymbols.z12645, (Flowable)(exp.car))));
				return (vars);
			} else {return (KStream.theEmptyStream);}
		}

		/// <summary>
		/// Copies the argument bound as z12645 into m2644, the value that ProcedureAtom ids 0 and 2
		/// and ExecuteAtom2 read.
		/// </summary>
		public Flowable StoreSymbolVariable(Environment env, Globals globals) {
			return (env.setVariable(KnownSymbols.m2644, (env.lookupVariable(KnownSymbols.z12645))));
		}

		/// <summary>
		/// Selects which case of apply this instance runs; execbody creates ids 0 through 3, each
		/// under its own symbol.
		/// </summary>
		private int closureid = 0;
		public AssignmentAtom(int cid, Environment env, Globals globals) : base(env) {
			closureid = cid;
		}

		/// <summary>
		/// Trace for id 3 with args (v): BindSingleOperand returns a frame binding m2664 to v, that
		/// frame is adjoined to the captured env, and StoreOperandVariable writes v into m2648.
		/// With args () the match fails, aenv is the empty stream, and the fallback below decides
		/// the result.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable atmp = null;
			Flowable aenv = null;
            switch (closureid) {
                case 0:
                    aenv = BindOperandToSymbol(args, env, globals);
                    if ((aenv != KStream.theEmptyStream)) {
                        atmp = StoreSymbolVariable(env.adjoin((Frame)(aenv.getHead())), globals);
                    }
                    break;
                case 1:
                    // Ids 1 and 2 take no arguments, so the pattern is just the empty list and the
                    // frame carries no bindings.
                    if ((args == Compound.nil)) {
                        aenv = PairFrame.nil;
                        atmp = ReturnFalseValue(env.adjoin((Frame)(aenv.getHead())), globals);
                    } else {
                        aenv = KStream.theEmptyStream;
                    }
                    break;
                case 2:
                    if ((args == Compound.nil)) {
                        aenv = PairFrame.nil;
                        atmp = LookupStoredVariable(env.adjoin((Frame)(aenv.getHead())), globals);
                    } else {
                        aenv = KStream.theEmptyStream;
                    }
                    break;
                case 3:
                    aenv = BindSingleOperand(args, env, globals);
                    if ((aenv != KStream.theEmptyStream)) {
                        atmp = StoreOperandVariable(env.adjoin((Frame)(aenv.getHead())), globals);
                    }
                    break;
            }
            // Reached only on a failed match; a returned value, not an exception, signals the
            // mismatch unless exp is neither z12789 nor a symbol.
            if ((aenv == KStream.theEmptyStream)) {
                if ((exp == KnownSymbols.z12789)) {
                    atmp = KStream.theEmptyStream;
                } else if ((exp is SymbolAtom)) {
                    atmp = exp;
                } else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return (atmp);
		}
	}

	/// <summary>
	/// Single-case closure that runs a procedure argument against the current value of m2644.
	/// </summary>
	[Serializable]
	public class ExecuteAtom2 : ClosureAtom {
		/// <summary>
		/// Accepts exactly one argument, and only if AMHelper.isType accepts it as m2864 in env. A
		/// wrong type and a wrong count both give the empty stream, so apply cannot tell them
		/// apart.
		/// </summary>
		public Flowable BindProcedureOperand(Compound exp, Environment env, Globals globals) {
			Frame vars = PairFrame.nil;
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {if ((AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals)))  {
				vars = (vars.addBinding(new Binding(KnownSymbols.z12761, (Flowable)(exp.car))));
			}else {return (KStream.theEmptyStream);}
			return (vars);
			} else {return (KStream.theEmptyStream);}
		}

		/// <summary>
		/// Gets an executable from MUtils.the_sexecuting for z12713 and the argument bound as
		/// z12761. It then applies that executable, with a null expression, to the list crossCons
		/// builds from m2644's value and Compound.nil.
		/// </summary>
		public Flowable ExecuteBoundProcedure(Environment env, Globals globals) {
			return (MUtils.the_sexecuting(KnownSymbols.z12713, (env.lookupVariable(KnownSymbols.z12761))).apply((env.lookupVariable(KnownSymbols.m2644)).crossCons(Compound.nil), (Flowable)null, globals));
		}

		private int closureid = 0;
		public ExecuteAtom2(int cid, Environment env, Globals globals) : base(env) {
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable atmp = null;
			Flowable aenv = null;
            switch (closureid) {
                case 0:
                    aenv = BindProcedureOperand(args, env, globals);
                    if ((aenv != KStream.theEmptyStream)) {
                        atmp = ExecuteBoundProcedure(env.adjoin((Frame)(aenv.getHead())), globals);
                    }
                    break;
            }
            if ((aenv == KStream.theEmptyStream)) {
                if ((exp == KnownSymbols.z12789)) {
                    atmp = KStream.theEmptyStream;
                } else if ((exp is SymbolAtom)) {
                    atmp = exp;
                } else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return (atmp);
		}
	}

	/// <summary>
	/// Four closures around m2644, m2650 and m2672: ids 0 and 2 both return m2644 when called with
	/// no arguments, id 1 calls m2672 after a type check, and id 3 stores a typed argument into
	/// m2650.
	/// </summary>
	[Serializable]
	public class ProcedureAtom : ClosureAtom {
		public Flowable BindOperandIfType(Compound exp, Environment env, Globals globals) {
			Frame tmp = PairFrame.nil;
			// The type test runs only after the count check, so isType never sees an empty list or
			// a surplus argument.
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {if ((AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)))  {
				tmp = (tmp.addBinding(new Binding(KnownSymbols.z12685, (Flowable)(exp.car))));
			}else {return (KStream.theEmptyStream);}
			return (tmp);
			} else {return (KStream.theEmptyStream);}
		}

		/// <summary>
		/// Writes into m2650, which execbody first sets from the value of z12651.
		/// </summary>
		public Flowable CopyLookupToVariable(Environment env, Globals globals) {
			return (env.setVariable(KnownSymbols.m2650, (env.lookupVariable(KnownSymbols.z12685))));
		}

		public Flowable LookupDefaultValue(Environment env, Globals globals) {
			return (env.lookupVariable(KnownSymbols.m2644));
		}

		public Flowable BindSecondOperandIfType(Compound exp, Environment env, Globals globals) {
			Frame tmp = PairFrame.nil;
			// The bound z12675 is never read by ApplyLookedUpProcedure; the match serves only as a
			// type gate before m2672 is called.
			if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {if ((AMHelper.isType(KnownSymbols.z12677, exp.car, env, globals)))  {
				tmp = (tmp.addBinding(new Binding(KnownSymbols.z12675, (Flowable)(exp.car))));
			}else {return (KStream.theEmptyStream);}
			return (tmp);
			} else {return (KStream.theEmptyStream);}
		}

		public Flowable ApplyLookedUpProcedure(Environment env, Globals globals) {
			// Looks m2672 up at call time, so it applies whatever value the environment holds
			// then, with no arguments and a null expression.
			return (env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals));
		}

		public Flowable LookupFallbackValue(Environment env, Globals globals) {
			return (env.lookupVariable(KnownSymbols.m2644));
		}

		private int closureid = 0;
		public ProcedureAtom(int cid, Environment env, Globals globals) : base(env) {
			closureid = cid;
		}

		/// <summary>
		/// Example for id 1 with args (a) where isType rejects a: the match yields the empty
		/// stream, m2672 is never called, and a symbol exp is returned as the result.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable atmp = null;
			Flowable aenv = null;
            switch (closureid) {
                case 0:
                    if ((args == Compound.nil)) {
                        aenv = PairFrame.nil;
                        atmp = LookupFallbackValue(env.adjoin((Frame)(aenv.getHead())), globals);
                    } else {
                        aenv = KStream.theEmptyStream;
                    }
                    break;
                case 1:
                    aenv = BindSecondOperandIfType(args, env, globals);
                    if ((aenv != KStream.theEmptyStream)) {
                        atmp = ApplyLookedUpProcedure(env.adjoin((Frame)(aenv.getHead())), globals);
                    }
                    break;
                case 2:
                    if ((args == Compound.nil)) {
                        aenv = PairFrame.nil;
                        atmp = LookupDefaultValue(env.adjoin((Frame)(aenv.getHead())), globals);
                    } else {
                        aenv = KStream.theEmptyStream;
                    }
                    break;
                case 3:
                    aenv = BindOperandIfType(args, env, globals);
                    if ((aenv != KStream.theEmptyStream)) {
                        atmp = CopyLookupToVariable(env.adjoin((Frame)(aenv.getHead())), globals);
                    }
                    break;
            }
            if ((aenv == KStream.theEmptyStream)) {
                if ((exp == KnownSymbols.z12789)) {
                    atmp = KStream.theEmptyStream;
                } else if ((exp is SymbolAtom)) {
                    atmp = exp;
                } else {
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return (atmp);
		}
	}

	/// <summary>
	/// Type constructor that takes no arguments and, when its body runs, fills the given
	/// environment with the closures above and the shared state they use.
	/// </summary>
	[Serializable]
	public class InterpreterConstructor : TypeConstructor {
		/// <summary>
		/// Binds a fresh constructor under functor; because the constructor also binds itself under
		/// z12765 while being built, it becomes reachable under both symbols.
		/// </summary>
		public static Flowable DefineInterpreterAtom(SymbolAtom functor, Environment env, Globals globals) {
			return (env.defineVariable(functor, (Flowable)(new InterpreterConstructor(env, globals))));
		}

		/// <summary>
		/// Order matters here. m2648, m2650 and m2652 receive the values that z12649, z12651 and
		/// z12653 hold at this moment, so rebinding those names later does not change them.
		/// </summary>
		public override void execbody(Environment env, Globals globals) {
			env.defineVariable(KnownSymbols.z12641, (Flowable)(new AssignmentAtom(0, env, globals)));
			env.defineVariable(KnownSymbols.m2648, (env.lookupVariable(KnownSymbols.z12649)));
			env.defineVariable(KnownSymbols.m2650, (env.lookupVariable(KnownSymbols.z12651)));
			env.defineVariable(KnownSymbols.m2652, (env.lookupVariable(KnownSymbols.z12653)));
			env.defineVariable(KnownSymbols.m2654, (Flowable)(new AssignmentAtom(1, env, globals)));
			env.defineVariable(KnownSymbols.z12657, (Flowable)(new AssignmentAtom(2, env, globals)));
			env.defineVariable(KnownSymbols.m2660, (Flowable)(new AssignmentAtom(3, env, globals)));
			env.defineVariable(KnownSymbols.z12667, (Flowable)(new ProcedureAtom(0, env, globals)));
			env.defineVariable(KnownSymbols.m2670, (Flowable)(new ProcedureAtom(1, env, globals)));
			env.defineVariable(KnownSymbols.m2678, (Flowable)(new ProcedureAtom(2, env, globals)));
			env.defineVariable(KnownSymbols.z12681, (Flowable)(new ProcedureAtom(3, env, globals)));
			env.defineVariable(KnownSymbols.m2690, (Flowable)(new AssignmentClosure(0, env, globals)));
			env.defineVariable(KnownSymbols.z12693, (Flowable)(new AssignmentClosure(1, env, globals)));
			env.defineVariable(KnownSymbols.z12699, (Flowable)(new AssignmentClosure(2, env, globals)));
			env.defineVariable(KnownSymbols.m2702, (Flowable)(new AssignmentClosure(3, env, globals)));
			env.defineVariable(KnownSymbols.z12709, (Flowable)(new ArgumentClosure(0, env, globals)));
			env.defineVariable(KnownSymbols.z12719, (Flowable)(new ArgumentClosure(2, env, globals)));
			env.defineVariable(KnownSymbols.m2722, (Flowable)(new ArgumentClosure(3, env, globals)));
			env.defineVariable(KnownSymbols.m2722, (Flowable)(new TypeGuardClosure2(0, env, globals)));
			env.defineVariable(KnownSymbols.z12731, (Flowable)(new TypeGuardClosure2(1, env, globals)));
			env.defineVariable(KnownSymbols.z12735, (Flowable)(Globals.FALSE));
			// m2644 holds the result of calling m2736 with no arguments, computed once here. It
			// has to be bound before the z12737 call below and before any closure that reads it is
			// applied.
			env.defineVariable(KnownSymbols.m2644, (env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals)));
			env.defineVariable(KnownSymbols.z12737, (Flowable)(new TypeGuardClosure2(2, env, globals)));
			env.defineVariable(KnownSymbols.z12741, (Flowable)(Globals.TRUE));
			env.defineVariable(KnownSymbols.m2742, (Flowable)(new TypeGuardClosure2(3, env, globals)));
			env.defineVariable(KnownSymbols.m2756, (Flowable)(new RuleClosure2(0, env, globals)));
			env.defineVariable(KnownSymbols.m2766, (Flowable)(new RuleClosure2(1, env, globals)));
			env.defineVariable(KnownSymbols.m2766, (Flowable)(new RuleClosure2(2, env, globals)));
			env.defineVariable(KnownSymbols.m2766, (Flowable)(new RuleClosure2(3, env, globals)));
			env.defineVariable(KnownSymbols.m2766, (Flowable)(new ForAllClosure(0, env, globals)));
			env.defineVariable(KnownSymbols.m2766, (Flowable)(new ForAllClosure(1, env, globals)));
			env.defineVariable(KnownSymbols.z12819, (Flowable)(new ForAllClosure(2, env, globals)));
			(Compound.nil).forceAllSolutions();
			// Applies z12737, the TypeGuardClosure2 defined just above, to m2644's value and
			// forces every solution so that its effects happen now. Names bound after this call
			// are not yet defined while it runs.
			env.lookupVariable(KnownSymbols.z12737).apply((env.lookupVariable(KnownSymbols.m2644)).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.z12839, (Flowable)(new ForAllClosure(3, env, globals)));
			env.defineVariable(KnownSymbols.z12843, (Flowable)(new ConditionClosure(0, env, globals)));
			env.defineVariable(KnownSymbols.z12759, (Flowable)(new ConditionClosure(1, env, globals)));
			env.defineVariable(KnownSymbols.z12713, (Flowable)(new ConditionClosure(2, env, globals)));
			env.defineVariable(KnownSymbols.z12713, (Flowable)(new ConditionClosure(3, env, globals)));
			env.defineVariable(KnownSymbols.z12713, (Flowable)(new AssertProcedureAtom(0, env, globals)));
		}

		/// <summary>
		/// Only an empty argument list matches, giving an empty frame; any argument makes the
		/// constructor fail to match with the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame vars = PairFrame.nil;
			if ((exp == Compound.nil)) {
				return (vars);
			} else {return (KStream.theEmptyStream);}
		}

		/// <summary>
		/// Passes z13921 to the base constructor and records z12765 as the type. It then binds this
		/// instance under z12765 in e before execbody has run.
		/// </summary>
		public InterpreterConstructor(Environment e, Globals g) : base(KnownSymbols.z13921) {
			env = e;
			globals = g;
			type = KnownSymbols.z12765;
			e.defineVariable(KnownSymbols.z12765, (Flowable)(this));
		}
	}
}
