/*
 * Defines a prelude type constructor whose body fills an environment with shared state variables
 * and with closures that read and write them. TypeRuleClosure2 and DeclarationClosure each hold
 * four small procedures, and the id given at construction selects one of them. apply checks the
 * argument count, binds any argument into a frame and runs the selected body. The bodies share
 * state only through environment variables such as m2644, m2648 and m2650, which execbody defines.
 * execbody expects names such as z12649, z12651, z12653 and m2736 to be bound in the environment
 * it receives, and its order matters because later steps look up names that earlier steps bind.
 */
namespace PHPTyper.Closures6 {
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.natives;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.dotteds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.parser;

	/// <summary>
	/// Four procedures in one class: closureid 3 returns m2650, 2 stores one argument of type
	/// z12689 into m2650, 1 returns m2644, and 0 takes one argument of type z12677 and calls the
	/// procedure held in m2672 with no arguments.
	/// </summary>
	[System.Serializable()]
	public class TypeRuleClosure2 : ClosureAtom {

			/// <summary>
			/// Set once at construction; the values 0 to 3 select a branch in apply.
			/// </summary>
			private int closureid = 0;
		public	TypeRuleClosure2(int cid, Environment env, Globals globals) :
			base(env) {
				closureid = cid;
				}

		/// <summary>
		/// Runs the body that closureid selects. Zero-argument cases accept only Compound.nil and
		/// use an empty frame. One-argument cases call a Bind method that returns either a frame or
		/// KStream.theEmptyStream. On success the frame is adjoined to the captured environment so
		/// the body can see the parameter name.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable ret = null;
			Flowable bframes = null;
			switch(closureid) {
				case 3:

					if (args == Compound.nil) {
						bframes = PairFrame.nil;
						ret = ReadVariable(env.adjoin(bframes.getHead()), globals);
					} else {
						bframes = KStream.theEmptyStream;
					}
					break;
				case 2:
					bframes = BindSingleArgument(args, env, globals);
					if (bframes != KStream.theEmptyStream) {
					ret = StoreResult(env.adjoin(bframes.getHead()), globals);
					}
					break;
				case 1:

					if (args == Compound.nil) {
						bframes = PairFrame.nil;
						ret = ReadPrimary(env.adjoin(bframes.getHead()), globals);
					} else {
						bframes = KStream.theEmptyStream;
					}
					break;
				case 0:
					bframes = BindTypeArgument(args, env, globals);
					if (bframes != KStream.theEmptyStream) {
					ret = ApplyDefault(env.adjoin(bframes.getHead()), globals);
					}
					break;
			}
			// Reached when the arity or type check failed, for example when id 1 is called with
			// one argument. An exp equal to z12789 yields the empty stream, any other symbol is
			// returned unchanged, and anything else raises OutOfTheLanguageException.
			if (bframes == KStream.theEmptyStream) {
                if (exp == KnownSymbols.z12789) {
	                ret = KStream.theEmptyStream;
                } else if (exp is SymbolAtom) {
					ret = exp;
				} else {
					throw new OutOfTheLanguageException(exp);
				}
			}
			return ret;
		}



public Flowable ReadVariable(Environment env, Globals globals) {
		                        return 
 
				   env.lookupVariable(KnownSymbols.m2650)
				   
;
}
/// <summary>
/// Succeeds only for a list of exactly one element that AMHelper.isType accepts as z12689, binding
/// that element to z12685 in a new frame. An empty list, two or more elements, or a value of the
/// wrong type each return KStream.theEmptyStream, which sends apply to its fallback.
/// </summary>
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
Frame bindings =  PairFrame.nil;
		          if ((exp != Compound.nil) && 

	  exp.cdr == Compound.nil) {
		       
				if(AMHelper.isType(KnownSymbols.z12689, (Flowable)(exp.car), env, globals)) {
				  bindings = bindings.addBinding(new Binding(KnownSymbols.z12685, (Flowable) exp.car));
				} else {
				  return KStream.theEmptyStream;
				}
				
		       return bindings;
		    } else {
		       return KStream.theEmptyStream;
		    }
	
}
/// <summary>
/// Copies the bound parameter z12685 into m2650, the variable that ReadVariable returns, so ids 2
/// and 3 work as a setter and getter over the same name.
/// </summary>
public Flowable StoreResult(Environment env, Globals globals) {
		                        return 
 
				   env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685))
				   
;
}
public Flowable ReadPrimary(Environment env, Globals globals) {
		                        return 
 
				   env.lookupVariable(KnownSymbols.m2644)
				   
;
}
/// <summary>
/// Same shape as BindSingleArgument, but it checks against z12677 and binds z12675.
/// </summary>
public Flowable BindTypeArgument(Compound exp, Environment env, Globals globals) {
Frame bindings =  PairFrame.nil;
		          if ((exp != Compound.nil) && 

	  exp.cdr == Compound.nil) {
		       
				if(AMHelper.isType(KnownSymbols.z12677, (Flowable)(exp.car), env, globals)) {
				  bindings = bindings.addBinding(new Binding(KnownSymbols.z12675, (Flowable) exp.car));
				} else {
				  return KStream.theEmptyStream;
				}
				
		       return bindings;
		    } else {
		       return KStream.theEmptyStream;
		    }
	
}
/// <summary>
/// Looks up m2672 at call time and applies it with an empty argument list and a null exp, so
/// whatever m2672 holds must be callable with no arguments.
/// </summary>
public Flowable ApplyDefault(Environment env, Globals globals) {
		                        return 
 
				   env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil, null, globals)
				   
;
}
	}
/// <summary>
/// Same layout as TypeRuleClosure2 but with no type checks: id 0 stores its argument into m2644, 1
/// reads m2648, 2 stores its argument into m2648, and 3 reads m2644.
/// </summary>
[System.Serializable()]
public class DeclarationClosure : ClosureAtom {

			private int closureid = 0;
		public	DeclarationClosure(int cid, Environment env, Globals globals) :
			base(env) {
				closureid = cid;
				}

		/// <summary>
		/// Dispatch and the fallback for a failed binding follow the same rules as
		/// TypeRuleClosure2.apply; only the bodies differ.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable ret = null;
			Flowable bframes = null;
			switch(closureid) {
				case 3:

					if (args == Compound.nil) {
						bframes = PairFrame.nil;
						ret = ReadAccumulator(env.adjoin(bframes.getHead()), globals);
					} else {
						bframes = KStream.theEmptyStream;
					}
					break;
				case 2:
					bframes = BindExpressionValue(args, env, globals);
					if (bframes != KStream.theEmptyStream) {
					ret = StoreExpressionValue(env.adjoin(bframes.getHead()), globals);
					}
					break;
				case 1:

					if (args == Compound.nil) {
						bframes = PairFrame.nil;
						ret = ReadExpressionValue(env.adjoin(bframes.getHead()), globals);
					} else {
						bframes = KStream.theEmptyStream;
					}
					break;
				case 0:
					bframes = BindTypeOperand(args, env, globals);
					if (bframes != KStream.theEmptyStream) {
					ret = StoreTypeOperand(env.adjoin(bframes.getHead()), globals);
					}
					break;
			}
			if (bframes == KStream.theEmptyStream) {
                if (exp == KnownSymbols.z12789) {
	                ret = KStream.theEmptyStream;
                } else if (exp is SymbolAtom) {
					ret = exp;
				} else {
					throw new OutOfTheLanguageException(exp);
				}
			}
			return ret;
		}



public Flowable ReadAccumulator(Environment env, Globals globals) {
		                        return 
 
				   env.lookupVariable(KnownSymbols.m2644)
				   
;
}
/// <summary>
/// Binds any single argument to m2664 without a type check; any other count returns
/// KStream.theEmptyStream.
/// </summary>
public Flowable BindExpressionValue(Compound exp, Environment env, Globals globals) {
Frame bindings =  PairFrame.nil;
		          if ((exp != Compound.nil) && 

	  exp.cdr == Compound.nil) {
		       
				bindings = bindings.addBinding(new Binding(KnownSymbols.m2664, (Flowable) exp.car));
				
		       return bindings;
		    } else {
		       return KStream.theEmptyStream;
		    }
	
}
/// <summary>
/// m2648 is defined in execbody from the value of z12649, and ReadExpressionValue reads the same
/// name, so ids 2 and 1 form a setter and getter pair.
/// </summary>
public Flowable StoreExpressionValue(Environment env, Globals globals) {
		                        return 
 
				   env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664))
				   
;
}
public Flowable ReadExpressionValue(Environment env, Globals globals) {
		                        return 
 
				   env.lookupVariable(KnownSymbols.m2648)
				   
;
}
public Flowable BindTypeOperand(Compound exp, Environment env, Globals globals) {
Frame bindings =  PairFrame.nil;
		          if ((exp != Compound.nil) && 

	  exp.cdr == Compound.nil) {
		       
				bindings = bindings.addBinding(new Binding(KnownSymbols.z12645, (Flowable) exp.car));
				
		       return bindings;
		    } else {
		       return KStream.theEmptyStream;
		    }
	
}
/// <summary>
/// Sets m2644, the same name that ReadAccumulator and TypeRuleClosure2.ReadPrimary return.
/// </summary>
public Flowable StoreTypeOperand(Environment env, Globals globals) {
		                        return 
 
				   env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645))
				   
;
}
	}
/// <summary>
/// Type constructor that takes no arguments (see match) and whose execbody populates an environment
/// with the prelude's variables and closures.
/// </summary>
[System.Serializable()]
public class Prelude2 : TypeConstructor {
			/// <summary>
			/// Builds an instance over env and binds it to functor there; the constructor also
			/// binds the same instance to z12765.
			/// </summary>
			public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) {
				return env.defineVariable(
					functor, new Prelude2(env, globals));
			}

			/// <summary>
			/// Definitions run top to bottom, and some of them read names that earlier lines bound.
			/// Each closure is built over env, so its body looks names up in the environment where
			/// all of these definitions land.
			/// </summary>
			public override void execbody(
					Environment env, Globals globals)
					{
		                        env.defineVariable(KnownSymbols.z12641, 

			new DeclarationClosure(0, env, globals)
			
);
		                        // m2648, m2650 and m2652 start as the current values of z12649,
		                        // z12651 and z12653, so those names must already be bound when
		                        // execbody runs.
		                        env.defineVariable(KnownSymbols.m2648, 

			env.lookupVariable(KnownSymbols.z12649)
			
);
		                        env.defineVariable(KnownSymbols.m2650, 

			env.lookupVariable(KnownSymbols.z12651)
			
);
		                        env.defineVariable(KnownSymbols.m2652, 

			env.lookupVariable(KnownSymbols.z12653)
			
);
		                        env.defineVariable(KnownSymbols.z12657, 

			new DeclarationClosure(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2660, 

			new DeclarationClosure(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12667, 

			new DeclarationClosure(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2670, 

			new TypeRuleClosure2(0, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2678, 

			new TypeRuleClosure2(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12681, 

			new TypeRuleClosure2(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2690, 

			new TypeRuleClosure2(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12693, 

			new EqualityProcedure(0, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12699, 

			new EqualityProcedure(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2702, 

			new EqualityProcedure(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12709, 

			new EqualityProcedure(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12719, 

			new ListProcedure2(0, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2722, 

			new ListProcedure2(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2722, 

			new ListProcedure2(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12731, 

			new ListProcedure2(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12735, 

				   Globals.FALSE
				   
);
		                        // Initialises m2644 by calling m2736 with no arguments. m2736 is
		                        // never defined in this method, so it has to be bound in env
		                        // before execbody runs.
		                        env.defineVariable(KnownSymbols.m2644, 

				   env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals)
				   
);
		                        env.defineVariable(KnownSymbols.z12737, 

			new ClauseProcedure(0, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12741, 

				   Globals.TRUE
				   
);
		                        env.defineVariable(KnownSymbols.m2742, 

			new ClauseProcedure(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2756, 

			new ClauseProcedure(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2766, 

			new ClauseProcedure(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2766, 

			new TypeRuleClosure3(0, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2766, 

			new TypeRuleClosure3(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2766, 

			new TypeRuleClosure3(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.m2766, 

			new TypeRuleClosure3(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12819, 

			new MatchClosure2(0, env, globals)
			
);


			// Runs after the closures above exist and before the z12737 call below. It binds m2654
			// and sets m2766 through ExtendEnvironment, and its result is forced here.
			InitializeBindings(env, globals).forceAllSolutions();

 
 
				   // Calls the procedure bound to z12737 with an argument list built by crossCons
				   // from the current value of m2644 and Compound.nil, then forces all of its
				   // solutions.
				   env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals)
				   
			.forceAllSolutions();
		                        env.defineVariable(KnownSymbols.z12839, 

			new MatchClosure2(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12843, 

			new PredicateClosure(0, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12759, 

			new PredicateClosure(1, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12713, 

			new PredicateClosure(2, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12713, 

			new PredicateClosure(3, env, globals)
			
);
		                        env.defineVariable(KnownSymbols.z12713, 

			new TypeApplicationClosure(0, env, globals)
			
);

}
/// <summary>
/// Defines m2654 in env, then continues with ExtendEnvironment. Its result is the result of that
/// method's final setVariable.
/// </summary>
public Flowable InitializeBindings(Environment env, Globals globals) {
		                   ((Sexp) 

				   env.defineVariable(KnownSymbols.m2654, 

			new MatchClosure2(1, env, globals)
			
)
				   
).forceAllSolutions();
		                        return 
			ExtendEnvironment(env, globals);;
}
public Flowable ExtendEnvironment(Environment env, Globals globals) {
		    	// A child scope used only by this call. The two z12823 definitions land in this
		    	// scope rather than in the caller's env. m2652 and m2766 are never defined here,
		    	// only set.
		    	env = new Environment(env);
		                   env.setVariable(KnownSymbols.m2652, 

				   Globals.TRUE
				   
)
			.forceAllSolutions();
		                   ((Sexp) 

				   env.defineVariable(KnownSymbols.z12823, 

				   env.lookupVariable(KnownSymbols.m2766)
				   
)
				   
).forceAllSolutions();
		                   ((Sexp) 

				   env.defineVariable(KnownSymbols.z12823, 

			new MatchClosure2(2, env, globals)
			
)
				   
).forceAllSolutions();
		                        // Copies z12823, as it stands after the two definitions above,
		                        // into m2766. The MatchClosure2 built there captures this child
		                        // scope.
		                        return 
 
				   env.setVariable(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12823))
				   
;
}

		/// <summary>
		/// Accepts only an empty argument list, for which it returns an empty frame. Any arguments
		/// give KStream.theEmptyStream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame bindings = PairFrame.nil;
			if (exp == Compound.nil) {
				return bindings;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Passes z12841 to the base type and stores env and globals for execbody. It also defines
		/// z12765 in e as this instance, which happens on every construction.
		/// </summary>
		public	Prelude2(Environment e, Globals g) :
			base(KnownSymbols.z12841) {
				env = e;
				globals = g;
				type = KnownSymbols.z12765;
                e.defineVariable(KnownSymbols.z12765, this);
				}
			}
}
