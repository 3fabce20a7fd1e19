/*
 * Defines three closure types, each of which runs one of several bodies chosen by the id it was
 * constructed with; apply is the entry point for all of them. apply first matches the argument
 * list against the chosen body's pattern (exactly one argument, sometimes type-checked, or no
 * arguments) and gets back either a frame of parameter bindings or the empty stream. On a match,
 * the body runs in the captured environment extended by that frame. The bodies share state only
 * through environment variables such as m2644 and m2650: some bodies write them with setVariable,
 * and others, including bodies in other classes, read them back.
 */
namespace PHPTyper.Closures6 {
    using System;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.interpreters;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.processor;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.utils;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

	[Serializable]
	public class ListFilterClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

		/// <summary>
		/// Holds the branch bodies for ChainInternalFunctions, keyed by the label pairs (250, 249)
		/// and (252, 251) passed to each ifinternalfunction. An unknown label leaves e null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals){
			Flowable e = null;
			switch(label){

			case 251:
				e=env.lookupVariable(KnownSymbols.m2614);
				break;
			case 252:
				// Applies m2746 to a four-element list made of z12747(m2614), the type label
				// m2748, z12749(m2650) and the type label m2750.
				e=env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2750).crossCons(Compound.nil)))),null,globals);
				break;
			case 249:
				e=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
				break;
			case 250:
				// Calls z12751 with the accumulated value in m2650 and the value of z12651.
				e=env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)),null,globals);
				break;
			}
			return e;
		}

		/// <summary>
		/// Succeeds only when there is exactly one argument and it passes the z12755 type check.
		/// For example, (x) binds m2614 to x, while () or (x y) yield the empty stream, which apply
		/// treats as no match.
		/// </summary>
		public Flowable MatchSingleVariable(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
					if (AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals)) frame=frame.addBinding(new Binding(KnownSymbols.m2614,exp.car)); else return KStream.theEmptyStream;
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		/// <summary>
		/// Looks up z12741 and flatmaps it through two branch steps in sequence. The first step
		/// uses labels 250/249 and the second uses 252/251, so each label dispatches to the
		/// matching case of ifmethod in this class.
		/// </summary>
		public Flowable ChainInternalFunctions(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(250, 249, this, env, globals)).flatmap(new ifinternalfunction(252, 251, this, env, globals));}
		/// <summary>
		/// Binds z12645 to the single argument without any type check. Any other argument count
		/// fails the match.
		/// </summary>
		public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
                    frame=frame.addBinding(new Binding(KnownSymbols.z12645,exp.car));
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		public Flowable EvaluateOperand(Environment env, Globals globals) {
				// Copies the operand into m2644 and forces the result of setVariable. Case 0 of
				// this class and other closures later read that variable back. The value of the
				// body is the next expression, not the assignment.
				env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
				return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil),null,globals);
		}
		/// <summary>
		/// Acts purely as a guard. It adds no bindings and passes only a single argument of type
		/// m2730, so the body sees the captured environment unchanged.
		/// </summary>
		public Flowable ValidateNonKeyword(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
					if (!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		public Flowable ReturnFalse(Environment env, Globals globals) {
				return Globals.FALSE;
		}
		/// <summary>
		/// Applies the same one-argument m2730 test as ValidateNonKeyword; only the body run
		/// afterwards differs (case 0 rather than case 1).
		/// </summary>
		public Flowable ValidateNonKeywordArgs(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
					if (!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		public Flowable ReturnOperandValue(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Selects which match/body pair apply runs. Ids 0 to 3 have cases. Any other id leaves
		/// both nextenv and result null, so apply returns null without raising.
		/// </summary>
		private int closureid=0;
		public ListFilterClosure(int cid, Environment env, Globals globals):base(env){
			closureid=cid;
		}

		/// <summary>
		/// The argument frame is adjoined to the captured env rather than replacing it. That lets
		/// the body see both its parameters and the outer variables it reads or sets.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable nextenv = null;
			switch(closureid) {

				case 3:
					nextenv=MatchSingleVariable(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					// The match result is a stream whose head is the frame built by the matcher,
					// and it is cast back before being adjoined.
					result=ChainInternalFunctions(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;

				case 2:
					nextenv=BindSingleOperand(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=EvaluateOperand(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;

				case 1:
					nextenv=ValidateNonKeyword(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=ReturnFalse(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;

				case 0:
					nextenv=ValidateNonKeywordArgs(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=ReturnOperandValue(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;
			}
			// Runs only when matching failed. The special symbol z12789 yields the empty stream,
			// any other symbol is returned unchanged, and any other exp raises
			// OutOfTheLanguageException.
			if (nextenv == KStream.theEmptyStream){
				if(exp == KnownSymbols.z12789) result=KStream.theEmptyStream;
				else if(exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;

		}
	}

	[Serializable]
	public class ValueBindingClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

		public Flowable ReturnCurrentValue(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.m2644);
		}
		public Flowable ReturnCurrentResult(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.m2644);
		}
		public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
                    frame=frame.addBinding(new Binding(KnownSymbols.m2614,exp.car));
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		/// <summary>
		/// Builds a closure with id 1 over the current environment, so m2614 stays bound inside it.
		/// It then passes that closure and m2614 as the two arguments to z12711.
		/// </summary>
		public Flowable ApplyInnerClosure(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.z12711).apply(new ValueBindingClosure(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)),null,globals);
		}
		public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
                    frame=frame.addBinding(new Binding(KnownSymbols.m2714,exp.car));
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		/// <summary>
		/// Uses the_sexecuting to pair z12713 with the argument bound to m2714, then applies the
		/// result to the current value of m2644.
		/// </summary>
		public Flowable ExecuteWithResult(Environment env, Globals globals) {
				return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
		}
		private int closureid=0;
		public ValueBindingClosure(int cid, Environment env, Globals globals):base(env){
			closureid=cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable nextenv = null;
			switch(closureid) {

				case 1:
					nextenv=BindSecondArgument(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=ExecuteWithResult(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;

				case 3:
					// A body with no parameters matches only an empty argument list. Its frame is
					// the empty PairFrame, so the body runs in the captured environment as is.
					if(args == Compound.nil){
						nextenv = PairFrame.nil;
						result=ReturnCurrentValue(env.adjoin((Frame)nextenv.getHead()),globals);
					} else nextenv=KStream.theEmptyStream;
					break;

				case 2:
					if(args == Compound.nil){
						nextenv = PairFrame.nil;
						result=ReturnCurrentResult(env.adjoin((Frame)nextenv.getHead()),globals);
					} else nextenv=KStream.theEmptyStream;
					break;

				case 0:
					nextenv=BindFirstArgument(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=ApplyInnerClosure(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;
			}
			if (nextenv == KStream.theEmptyStream){
				if(exp == KnownSymbols.z12789) result=KStream.theEmptyStream;
				else if(exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;

		}
	}

	[Serializable]
	public class SubjectAccumulatorClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

		public Flowable BindSubject(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
                    frame=frame.addBinding(new Binding(KnownSymbols.m2706,exp.car));
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		/// <summary>
		/// Saves the subject in m2652 so that case 2 can return it later. The body itself evaluates
		/// to the current m2644, not to the stored subject.
		/// </summary>
		public Flowable StoreSubject(Environment env, Globals globals) {
				env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
				return env.lookupVariable(KnownSymbols.m2644);
		}
		public Flowable ReturnStoredSubject(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.m2652);
		}
		/// <summary>
		/// Requires one argument of type z12689 and binds it to z12685. A wrong type or count fails
		/// the match.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
                Frame frame = PairFrame.nil;
				if(exp!=Compound.nil && exp.cdr==Compound.nil){
					if (AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals)) frame=frame.addBinding(new Binding(KnownSymbols.z12685,exp.car)); else return KStream.theEmptyStream;
                    return frame;
				} else {
				return KStream.theEmptyStream;
				}
		}
		/// <summary>
		/// Rebuilds m2650 as z12695 applied to the old m2650 and the new argument, and returns the
		/// setVariable result itself. Case 0 returns the updated accumulator, and ListFilterClosure
		/// also reads m2650.
		/// </summary>
		public Flowable AppendTypedArgument(Environment env, Globals globals) {
				return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)),null,globals));
		}
		public Flowable ReturnAccumulated(Environment env, Globals globals) {
				return env.lookupVariable(KnownSymbols.m2650);
		}
		private int closureid=0;
		public SubjectAccumulatorClosure(int cid, Environment env, Globals globals):base(env){
			closureid=cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable nextenv = null;
			switch(closureid) {

				case 3:
					nextenv=BindSubject(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=StoreSubject(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;

				case 2:
					if(args == Compound.nil){
						nextenv = PairFrame.nil;
						result=ReturnStoredSubject(env.adjoin((Frame)nextenv.getHead()),globals);
					} else nextenv=KStream.theEmptyStream;
					break;

				case 1:
					nextenv=BindTypedArgument(args,env,globals);
					if(nextenv != KStream.theEmptyStream){
					result=AppendTypedArgument(env.adjoin((Frame)nextenv.getHead()),globals);
					}
					break;

				case 0:
					if(args == Compound.nil){
						nextenv = PairFrame.nil;
						result=ReturnAccumulated(env.adjoin((Frame)nextenv.getHead()),globals);
					} else nextenv=KStream.theEmptyStream;
					break;
			}
			if (nextenv == KStream.theEmptyStream){
				if(exp == KnownSymbols.z12789) result=KStream.theEmptyStream;
				else if(exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;

		}
	}
}
