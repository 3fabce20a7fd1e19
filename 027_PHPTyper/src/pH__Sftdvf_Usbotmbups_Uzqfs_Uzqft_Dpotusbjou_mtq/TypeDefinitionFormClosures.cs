/*
 * Four closure types, each holding an integer id that picks one of four argument patterns and
 * bodies. apply dispatches on that id, matches the argument list, runs the chosen body in the
 * captured environment extended with any new binding, and returns the body's value. One-argument
 * patterns bind the sole argument to a symbol, some only after an AMHelper.isType check, while
 * zero-argument patterns accept only an empty list. The bodies read and write variables such as
 * z19125, z19135, z19137 and z19133 through the environment, so closures built where those symbols
 * resolve to the same bindings pass state to one another. When no pattern matches, apply falls
 * back on its exp parameter.
 */
namespace PHPTyper {
	namespace pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq {
		using Zenletia.Kablok.Runtime.evaluator;
		using Zenletia.Kablok.Runtime.evaluator.environments;
		using Zenletia.Kablok.Runtime.evaluator.streams;
		using Zenletia.Kablok.Runtime.exceptions;
		using Zenletia.Kablok.Runtime.matcher;
		using Zenletia.Kablok.Runtime.parser.sexpressions;
		using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
		using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
		/// <summary>
		/// Id 1 is the only case in this file that builds another closure: it wraps its own call
		/// environment, which already binds z19087, in a new id-2 ForwardingClosure.
		/// </summary>
		[System.Serializable]
		public class ForwardingClosure: ClosureAtom {
			public Flowable EvalCase3 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19125));
			}

			/// <summary>
			/// Accepts exactly one argument: for args (x) it returns a frame binding z19087 to x;
			/// for () or (x y) it returns theEmptyStream, which apply treats as no match.
			/// </summary>
			public Flowable MatchCase1 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					newFrame = newFrame.addBinding(new Binding(Symbols.z19087, (Flowable)exp.car));
               return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			/// <summary>
			/// Calls the function held in z19205 with two arguments, a new id-2 ForwardingClosure
			/// over this call's environment and then the value bound in MatchCase1; the
			/// default-value slot is passed as null.
			/// </summary>
			public Flowable EvalCase1 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19205).apply(new ForwardingClosure(2, env, globals).crossCons(env.lookupVariable(Symbols.z19087).crossCons((Flowable)Compound.nil)), 
               /*default value*/ null, globals));
			}

			/// <summary>
			/// Same one-argument rule as MatchCase1, binding the argument to m9208 instead.
			/// </summary>
			public Flowable MatchCase2 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					newFrame = newFrame.addBinding(new Binding(Symbols.m9208, (Flowable)exp.car));
               return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase2 (Environment env, Globals globals) {
				// Gets from MUtils.the_sexecuting, for selector z19207 and the bound argument, a
				// callable and applies it to a one-element list holding the current z19125.
				return (MUtils.the_sexecuting(Symbols.z19207, env.lookupVariable(Symbols.m9208)).apply(env.lookupVariable(Symbols.z19125).crossCons((Flowable)Compound.nil), 
               /*default value*/ null, globals));
			}

			public Flowable MatchCase0 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					newFrame = newFrame.addBinding(new Binding(Symbols.m9200, (Flowable)exp.car));
               return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase0 (Environment env, Globals globals) {
				// forceAllSolutions runs the assignment of the argument to z19137 in full before
				// z19125 is read; the result is z19125, not the stored argument.
				env.setVariable(Symbols.z19137, env.lookupVariable(Symbols.m9200)).forceAllSolutions();
				return (env.lookupVariable(Symbols.z19125));
			}

			/// <summary>
			/// Set once by the constructor and never changed; apply switches on it, and an id
			/// outside 0 to 3 matches no case, so result stays null.
			/// </summary>
			private int closureid = 0;
			public ForwardingClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Flowable result = null;
				Flowable newFrame = null;
				// Each case either produces a frame and runs its body, or leaves newFrame as
				// theEmptyStream so the fallback below decides the result.
				switch(closureid) {
					case 2:
						newFrame = MatchCase2(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase2(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 3:
						// Id 3 takes no arguments: only the empty list runs the body, with an
						// empty frame adjoined.
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase3(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
					case 1:
						newFrame = MatchCase1(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase1(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 0:
						newFrame = MatchCase0(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase0(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
				}
				// Fallback for a failed match, driven by exp: Symbols.m9298 yields the empty
				// stream, any other SymbolAtom is returned as the result, and anything else throws
				// OutOfTheLanguageException. A successful match skips this because newFrame then
				// holds a frame.
				if (newFrame == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
					if (exp == Symbols.m9298)
						result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					else {
						if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
							result = exp;
						else
							throw new OutOfTheLanguageException(exp);
					}
				}
				return (result);
			}
		}

		/// <summary>
		/// Ids 0 and 1 read and extend z19135, id 2 builds a new object from it, and id 3 returns
		/// z19137, the variable ForwardingClosure id 0 writes.
		/// </summary>
		[System.Serializable]
		public class BuilderClosure: ClosureAtom {
			public Flowable EvalCase3 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19137));
			}

			public Flowable MatchCase2 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					// The single argument must also pass AMHelper.isType against z19117; an
					// argument of another type fails the match just as a wrong argument count
					// does.
					if (AMHelper.isType(Symbols.z19117, exp.car, env, globals))
						newFrame = newFrame.addBinding(new Binding(Symbols.z19189, (Flowable)exp.car));
					else
						return (KStream.theEmptyStream);
                  return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			/// <summary>
			/// Builds m9186 in four ordered steps, each forced with forceAllSolutions before the
			/// next; the later steps look m9186 up, so this defineVariable, which stores a
			/// no-argument call of z19187, has to come first.
			/// </summary>
			public Flowable EvalCase2 (Environment env, Globals globals) {
				((Sexp)env.defineVariable(Symbols.m9186, env.lookupVariable(Symbols.z19187).apply((Compound)Compound.nil,
               /*default value*/ null, globals))).forceAllSolutions();
				// Applies the m9166 callable of the new object to the current value of z19135.
				MUtils.the_sexecuting(Symbols.m9166, env.lookupVariable(Symbols.m9186)).apply(env.lookupVariable(Symbols.z19135).crossCons((Flowable)Compound.nil), 
               /*default value*/ null, globals).forceAllSolutions();
				// Passes the new object and the typed argument bound in MatchCase2 to the function
				// held in m9188.
				env.lookupVariable(Symbols.m9188).apply(env.lookupVariable(Symbols.m9186).crossCons(env.lookupVariable(Symbols.z19189).crossCons((Flowable)Compound.nil)), 
               /*default value*/ null, globals).forceAllSolutions();
				// Takes the no-argument z19175 result of the typed argument and hands it to the
				// m9178 callable of the new object; the built object is then returned.
				MUtils.the_sexecuting(Symbols.m9178, env.lookupVariable(Symbols.m9186)).apply(MUtils.the_sexecuting(Symbols.z19175, env.lookupVariable(Symbols.z19189)).apply((Compound)Compound.nil,
               /*default value*/ null, globals).crossCons((Flowable)Compound.nil), 
               /*default value*/ null, globals).forceAllSolutions();
				return (env.lookupVariable(Symbols.m9186));
			}

			public Flowable MatchCase1 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					// Typed one-argument match: the argument must pass AMHelper.isType against
					// m9174 and is bound to m9170.
					if (AMHelper.isType(Symbols.m9174, exp.car, env, globals))
						newFrame = newFrame.addBinding(new Binding(Symbols.m9170, (Flowable)exp.car));
					else
						return (KStream.theEmptyStream);
                  return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase1 (Environment env, Globals globals) {
				// Replaces z19135 with m9180 applied to its old value and the typed argument, so
				// repeated id-1 calls fold each argument into z19135; the call returns what
				// setVariable returns.
				return (env.setVariable(Symbols.z19135, env.lookupVariable(Symbols.m9180).apply(env.lookupVariable(Symbols.z19135).crossCons(env.lookupVariable(Symbols.m9170).crossCons((Flowable)Compound.nil)), 
               /*default value*/ null, globals)));
			}

			public Flowable EvalCase0 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19135));
			}

			private int closureid = 0;
			public BuilderClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Flowable result = null;
				Flowable newFrame = null;
				switch(closureid) {
					case 3:
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase3(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
					case 2:
						newFrame = MatchCase2(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase2(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 1:
						newFrame = MatchCase1(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase1(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 0:
						// Ids 0 and 3 take no arguments; any argument sends the call to the
						// fallback.
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase0(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
				}
				// Same fallback as ForwardingClosure: m9298 gives the empty stream, a symbol exp
				// is returned, any other exp throws.
				if (newFrame == KStream.theEmptyStream) {
					if (exp == Symbols.m9298)
						result = KStream.theEmptyStream;
					else {
						if (exp is SymbolAtom)
							result = exp;
						else
							throw new OutOfTheLanguageException(exp);
					}
				}
				return (result);
			}
		}

		/// <summary>
		/// Ids 0 and 2 both return z19125; id 3 overwrites z19135 with a typed argument, and id 1
		/// type-checks its argument before calling z19157.
		/// </summary>
		[System.Serializable]
		public class AccessorClosure: ClosureAtom {
			public Flowable MatchCase3 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					// Uses the same m9174 type check and m9170 binding as BuilderClosure id 1.
					if (AMHelper.isType(Symbols.m9174, exp.car, env, globals))
						newFrame = newFrame.addBinding(new Binding(Symbols.m9170, (Flowable)exp.car));
					else
						return (KStream.theEmptyStream);
                  return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase3 (Environment env, Globals globals) {
				// Unlike BuilderClosure id 1, which combines the argument with the old z19135
				// through m9180, this replaces z19135 outright.
				return (env.setVariable(Symbols.z19135, env.lookupVariable(Symbols.m9170)));
			}

			public Flowable EvalCase2 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19125));
			}

			public Flowable MatchCase1 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					// Accepts one argument only if it passes AMHelper.isType against m9162;
					// otherwise the call falls through to apply's fallback.
					if (AMHelper.isType(Symbols.m9162, exp.car, env, globals))
						newFrame = newFrame.addBinding(new Binding(Symbols.m9160, (Flowable)exp.car));
					else
						return (KStream.theEmptyStream);
                  return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase1 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19157).apply((Compound)Compound.nil, 
               /*default value*/ null, globals));
			}

			public Flowable EvalCase0 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19125));
			}

			private int closureid = 0;
			public AccessorClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Flowable result = null;
				Flowable newFrame = null;
				switch(closureid) {
					case 3:
						newFrame = MatchCase3(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase3(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 2:
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase2(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
					case 1:
						newFrame = MatchCase1(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase1(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 0:
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase0(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
				}
				// A failed match is settled by exp as in the other closures: m9298 gives the empty
				// stream, a symbol is returned, any other value throws.
				if (newFrame == KStream.theEmptyStream) {
					if (exp == Symbols.m9298)
						result = KStream.theEmptyStream;
					else {
						if (exp is SymbolAtom)
							result = exp;
						else
							throw new OutOfTheLanguageException(exp);
					}
				}
				return (result);
			}
		}

		/// <summary>
		/// Id 3 writes z19133 and id 2 reads it back; id 0 writes z19125, the variable
		/// ForwardingClosure and AccessorClosure read; id 1 takes no arguments and returns
		/// Globals.FALSE.
		/// </summary>
		[System.Serializable]
		public class StateClosure: ClosureAtom {
			public Flowable MatchCase3 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				// Takes one argument of any type, with no isType check, and binds it to z19149.
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					newFrame = newFrame.addBinding(new Binding(Symbols.z19149, (Flowable)exp.car));
               return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase3 (Environment env, Globals globals) {
				// Copies the bound argument into z19133; the setVariable result is what the call
				// returns.
				return (env.setVariable(Symbols.z19133, env.lookupVariable(Symbols.z19149)));
			}

			public Flowable EvalCase2 (Environment env, Globals globals) {
				return (env.lookupVariable(Symbols.z19133));
			}

			public Flowable EvalCase1 (Environment env, Globals globals) {
				return (Globals.FALSE);
			}

			public Flowable MatchCase0 (Compound exp, Environment env, Globals globals) {
				Frame newFrame = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil) {
					newFrame = newFrame.addBinding(new Binding(Symbols.m9130, (Flowable)exp.car));
               return (newFrame);
				}
				return (KStream.theEmptyStream);
			}

			public Flowable EvalCase0 (Environment env, Globals globals) {
				// Writes the argument into z19125, after which a ForwardingClosure id 3 call or an
				// AccessorClosure id 0 or 2 call returns it, where z19125 resolves to the same
				// binding.
				return (env.setVariable(Symbols.z19125, env.lookupVariable(Symbols.m9130)));
			}

			private int closureid = 0;
			public StateClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				Flowable result = null;
				Flowable newFrame = null;
				switch(closureid) {
					case 3:
						newFrame = MatchCase3(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase3(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
					case 2:
						// Ids 2 and 1 need an empty argument list; one or more arguments fall to
						// the fallback below.
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase2(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
					case 1:
						if (args == Compound.nil) {
							newFrame = PairFrame.nil;
							result = EvalCase1(env.adjoin((Frame)newFrame.getHead()), globals);
						}
						else
							newFrame = KStream.theEmptyStream;
						break;
					case 0:
						newFrame = MatchCase0(args, env, globals);
						if (newFrame != KStream.theEmptyStream)
							result = EvalCase0(env.adjoin((Frame) newFrame.getHead()), globals);
						break;
				}
				// On a failed match the exp parameter decides: m9298 yields the empty stream, a
				// symbol yields itself, and anything else raises OutOfTheLanguageException.
				if (newFrame == KStream.theEmptyStream) {
					if (exp == Symbols.m9298)
						result = KStream.theEmptyStream;
					else {
						if (exp is SymbolAtom)
							result = exp;
						else
							throw new OutOfTheLanguageException(exp);
					}
				}
				return (result);
			}
		}

	}
}
