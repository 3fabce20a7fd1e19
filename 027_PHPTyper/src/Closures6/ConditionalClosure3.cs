/*
 * Defines three closure types. Each one's apply picks a clause by the id given at construction,
 * matches the argument list with that clause's binder, and runs the clause body in the captured
 * environment extended by the bound frame. A binder returns a Frame of bindings on success or
 * KStream.theEmptyStream on mismatch; every binder shown accepts only a one-element list, and the
 * zero-argument clauses compare args with Compound.nil directly. On mismatch, apply turns the
 * fallback expression into an empty stream, returns it unchanged when it is another symbol, or
 * throws. Clauses share state only through environment variables such as m2644, m2650 and m2652,
 * which some clauses set and others read.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using PHPTyper.Closures6;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


#pragma warning disable 0219

namespace PHPTyper.Closures6{
	/// <summary>
	/// Has four clauses: 3 binds one typed argument and runs two chained if-functions, 2 stores a
	/// parameter and calls z12641 with it, and 1 and 0 accept one argument of type m2730 and return
	/// FALSE or the value of m2644.
	/// </summary>
	[Serializable]
	public class ConditionalClosure3: ClosureAtom{

			/// <summary>
			/// Evaluates the branch for a label handed over by an ifinternalfunction;
			/// ComposeInternalFunctions supplies the pairs 274/273 and 276/275, and any other label
			/// returns null.
			/// </summary>
			public override Flowable ifmethod(int label, Environment env, Globals globals){
				Flowable result = null;
				switch(label)
				{
					case 275:
					result = env.lookupVariable(KnownSymbols.m2614);
					break;
					case 276:
					// Builds the four-element list (z12747 applied to m2614, TypeLabels.m2748,
					// z12749 applied to m2650, TypeLabels.m2750) and passes it to m2746 as its
					// argument list.
					result = env.lookupVariable(KnownSymbols.m2746).apply(
						env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable)Compound.nil), (Flowable)null, globals).crossCons(
							((Sexp)TypeLabels.m2748).crossCons(
								env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons((Flowable)Compound.nil), (Flowable)null, globals).crossCons(
									((Sexp)TypeLabels.m2750).crossCons((Flowable)Compound.nil)))),
						(Flowable)null, globals);
					break;
					case 273:
					result = Globals.FALSE;
					break;
					case 274:
					// Calls z12751 with the two-element list (m2650, z12651).
					result = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
					break;
				}
				return result;
			}
			public Flowable BindSingleArgument(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				// Succeeds only for a list of exactly one element: for (x) with x of type z12755
				// the frame binds m2614 to x, while (), (x y) or a mistyped x give the empty
				// stream, which apply reads as no match.
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					if(AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals)) newframe = newframe.addBinding(new Binding(KnownSymbols.m2614, (Flowable)exp.car));
					else return KStream.theEmptyStream;
					return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable ComposeInternalFunctions(Environment env, Globals globals){
				// Starts from the value of z12741 and flatmaps two if-functions in order, so the
				// 274/273 step runs before the 276/275 step; both capture this environment, where
				// m2614 is already bound.
				return env.lookupVariable(KnownSymbols.z12741)
					.flatmap((InternalFunction)new ifinternalfunction(274, 273, (Ifable)this, env, globals))
					.flatmap((InternalFunction)new ifinternalfunction(276, 275, (Ifable)this, env, globals));
			}
			public Flowable BindSingleParameter(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					// Unlike BindSingleArgument there is no type check here, so any single
					// argument is bound to z12645.
					newframe = newframe.addBinding(new Binding(KnownSymbols.z12645, (Flowable)exp.car));
					return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable ForceSolutionsAndApply(Environment env, Globals globals){
				// The assignment to m2644 is forced before z12641 is called, so that call happens
				// after m2644 already holds the parameter's value; clause 0 reads m2644 back.
				env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
				return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
			}
			public Flowable GuardNotType(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					// The clause matches only when the single argument has type m2730, and it adds
					// no bindings; the empty frame still counts as a match, so apply runs the
					// body.
					if(!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) return KStream.theEmptyStream;
					else return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable ReturnFalse(Environment env, Globals globals){
				return Globals.FALSE;
			}
			/// <summary>
			/// Uses the same test as GuardNotType; clause 0 pairs it with ReturnResult rather than
			/// ReturnFalse.
			/// </summary>
			public Flowable GuardNotTypeAlternate(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					if(!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) return KStream.theEmptyStream;
					else return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable ReturnResult(Environment env, Globals globals){
				return env.lookupVariable(KnownSymbols.m2644);
			}

		/// <summary>
		/// Selects which clause apply runs and is fixed at construction.
		/// </summary>
		private int closureid = 0;

		public ConditionalClosure3(int cid, Environment env, Globals globals) : base(env){
			closureid = cid;
		}

		/// <summary>
		/// args is the list matched by the chosen clause and exp is the fallback used when it does
		/// not match; the head of the matcher's result is cast to the Frame adjoined to the
		/// captured env.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals){

			Flowable match_result = null;
			Flowable r = null;
			// An id other than 0 to 3 leaves r null, so the mismatch handling below is skipped and
			// null is returned.
			switch(closureid)
			{
				case 3:
				r = BindSingleArgument(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = ComposeInternalFunctions(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
				case 2:
				r = BindSingleParameter(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = ForceSolutionsAndApply(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
				case 1:
				r = GuardNotType(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = ReturnFalse(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
				case 0:
				r = GuardNotTypeAlternate(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = ReturnResult(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
			}

			// The else branches bind to the inner if, so they run only after a mismatch: exp equal
			// to z12789 yields the empty stream, any other SymbolAtom is returned unchanged, and
			// anything else throws OutOfTheLanguageException.
			if(r == KStream.theEmptyStream) if(exp == KnownSymbols.z12789) match_result = KStream.theEmptyStream;

			else if(exp is SymbolAtom) match_result = exp;

			else throw new OutOfTheLanguageException(exp);

			return match_result;
		}

	}

	/// <summary>
	/// Has four clauses: 0 binds one operand and passes a clause-1 closure plus that operand to
	/// z12711, 1 binds a second operand and executes z12713 with it on m2644, and 2 and 3 take no
	/// arguments and return m2644.
	/// </summary>
	[Serializable]
	public class RuleClosure4: ClosureAtom{

			public Flowable ReturnResultOne(Environment env, Globals globals){
				return env.lookupVariable(KnownSymbols.m2644);
			}
			public Flowable ReturnResultTwo(Environment env, Globals globals){
				return env.lookupVariable(KnownSymbols.m2644);
			}
			public Flowable BindOperand(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					newframe = newframe.addBinding(new Binding(KnownSymbols.m2614, (Flowable)exp.car));
					return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable ApplyNestedClosure(Environment env, Globals globals){
				// The new id-1 closure captures env, which already binds m2614, so if z12711 calls
				// it with one argument, both operands are visible in its body.
				return env.lookupVariable(KnownSymbols.z12711).apply(new RuleClosure4(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable)Compound.nil)), (Flowable)null, globals);
			}
			public Flowable BindSecondOperand(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					newframe = newframe.addBinding(new Binding(KnownSymbols.m2714, (Flowable)exp.car));
					return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable ExecuteOperator(Environment env, Globals globals){
				// MUtils.the_sexecuting is given z12713 and the bound operand m2714, and its
				// result is applied to the one-element list (m2644).
				return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
			}

		private int closureid = 0;

		public RuleClosure4(int cid, Environment env, Globals globals) : base(env){
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals){

			Flowable match_result = null;
			Flowable r = null;
			switch(closureid)
			{
				case 1:
				r = BindSecondOperand(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = ExecuteOperator(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
				case 3:
				// This zero-argument clause matches only an empty args list and uses PairFrame.nil
				// as the frame, so the body sees the captured bindings with nothing added.
				if(args == Compound.nil){
					r = PairFrame.nil;
					match_result = ReturnResultOne(this.env.adjoin((Frame)(object)r.getHead()),globals);
				}
				else r = KStream.theEmptyStream;
				break;
				case 2:
				if(args == Compound.nil){
					r = PairFrame.nil;
					match_result = ReturnResultTwo(this.env.adjoin((Frame)(object)r.getHead()),globals);
				}
				else r = KStream.theEmptyStream;
				break;
				case 0:
				r = BindOperand(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = ApplyNestedClosure(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
			}

			if(r == KStream.theEmptyStream) if(exp == KnownSymbols.z12789) match_result = KStream.theEmptyStream;

			else if(exp is SymbolAtom) match_result = exp;

			else throw new OutOfTheLanguageException(exp);

			return match_result;
		}

	}

	/// <summary>
	/// Has four clauses around two variables: 3 stores its argument into m2652 and returns m2644, 2
	/// reads m2652, 1 folds a typed argument into m2650 through z12695, and 0 reads m2650.
	/// </summary>
	[Serializable]
	public class AssignmentClosure2: ClosureAtom{

			public Flowable BindTarget(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					newframe = newframe.addBinding(new Binding(KnownSymbols.m2706, (Flowable)exp.car));
					return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable AssignAndReturn(Environment env, Globals globals){
				// The assignment is forced before m2644 is read, and the value returned is m2644,
				// not the value just assigned.
				env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
				return env.lookupVariable(KnownSymbols.m2644);
			}
			public Flowable ReadAssigned(Environment env, Globals globals){
				return env.lookupVariable(KnownSymbols.m2652);
			}
			public Flowable BindCheckedValue(Compound exp,Environment env, Globals globals){
				Frame newframe = PairFrame.nil;
				if(exp != Compound.nil && exp.cdr == Compound.nil){
					// Only a single argument of type z12689 matches; it is bound to z12685 for
					// UpdateAccumulator.
					if(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)) newframe = newframe.addBinding(new Binding(KnownSymbols.z12685, (Flowable)exp.car));
					else return KStream.theEmptyStream;
					return newframe;
				}//End of if statement
				else return KStream.theEmptyStream;
			}
			public Flowable UpdateAccumulator(Environment env, Globals globals){
				// Example: with m2650 = a and argument v, the new m2650 is z12695 applied to (a,
				// v); the result of setVariable is returned as is, without forcing.
				return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons((Flowable)Compound.nil)), (Flowable)null, globals));
			}
			public Flowable ReadAccumulator(Environment env, Globals globals){
				return env.lookupVariable(KnownSymbols.m2650);
			}

		private int closureid = 0;

		public AssignmentClosure2(int cid, Environment env, Globals globals) : base(env){
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals){

			Flowable match_result = null;
			Flowable r = null;
			switch(closureid)
			{
				case 3:
				r = BindTarget(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = AssignAndReturn(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
				case 2:
				// A non-empty list such as (x) fails this clause and falls through to the exp
				// handling at the end of apply.
				if(args == Compound.nil){
					r = PairFrame.nil;
					match_result = ReadAssigned(this.env.adjoin((Frame)(object)r.getHead()),globals);
				}
				else r = KStream.theEmptyStream;
				break;
				case 1:
				r = BindCheckedValue(args,this.env, globals);
				if(r != KStream.theEmptyStream) match_result = UpdateAccumulator(this.env.adjoin((Frame)(object)r.getHead()),globals);
				break;
				case 0:
				if(args == Compound.nil){
					r = PairFrame.nil;
					match_result = ReadAccumulator(this.env.adjoin((Frame)(object)r.getHead()),globals);
				}
				else r = KStream.theEmptyStream;
				break;
			}

			if(r == KStream.theEmptyStream) if(exp == KnownSymbols.z12789) match_result = KStream.theEmptyStream;

			else if(exp is SymbolAtom) match_result = exp;

			else throw new OutOfTheLanguageException(exp);

			return match_result;
		}

	}
}
