/*
 * Implements four pattern-matching closures, selected by the id given to the constructor, each
 * taking a single argument in apply. Each closure first matches or type-checks that argument into
 * a Frame of bindings: z12761 holds the argument, and m2614 holds an operand segment. It then runs
 * a body in the closure's environment adjoined with that frame, calling functions looked up there.
 * When exp is z12789, ids 2 and 3 run the body over every matching frame. Lazy steps are
 * GenericInternalFunction and GenericPromise objects carrying a label and saved state, which call
 * later dispatches back into these methods.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.values;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;

namespace PHPTyper.Closures6 {
	[Serializable]
	public class MatchClosure:ClosureAtom{
		/// <summary>
		/// Accepts only an argument list of exactly one element; () or (a b) yield the empty
		/// stream. The element is bound starting from an empty frame and then filtered through the
		/// z12713 test.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if ((exp!=Compound.nil)){
				if ((exp.cdr==Compound.nil)){
					return FilterMatchResult(BindMatchedExpression(exp.car, cframe, env, globals), env, globals); 
				}else{
					return KStream.theEmptyStream;
				}
			}else{
				return KStream.theEmptyStream;
			}
		}
	
		
		public Flowable RunWithEmptyArguments(Environment env, Globals globals){
			// Calls the function bound to z12713 with a one-element list holding the value of
			// z12761, which the caller's adjoin has already bound.
			return env.lookupVariable(KnownSymbols.z12713).apply((Flowable)env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), (Flowable)null, globals);
		}
		
		public Flowable BindMatchedExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
			// Inverts MatchFunctorArguments: a z12627 form with exactly one operand fails here,
			// and any other expression is bound to z12761.
			if ((MatchFunctorArguments(exp, cframe, env, globals)!=KStream.theEmptyStream)){
				return KStream.theEmptyStream;
			}else{
				cframe =  cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable) (exp)));
				return cframe;
			}
		}
		
		public Flowable ApplyExecutingRule(Environment env, Globals globals){
			// Passes m2756 and the value of m2644 to MUtils.the_sexecuting, then applies the
			// returned function to a list holding only the matched argument.
			return MUtils.the_sexecuting(KnownSymbols.m2756, 
					env.lookupVariable(KnownSymbols.m2644)).apply(
					(Flowable)env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), 
					(Flowable)null, 
					globals);
		}

	
		/// <summary>
		/// Same single-element guard as MatchSingleArgument, but MatchAndFlatten can produce
		/// several frames, one per matching form.
		/// </summary>
		public Flowable MatchSingleExpression(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if ((exp!=Compound.nil)){
				if ((exp.cdr==Compound.nil)){
					return MatchAndFlatten(exp.car, cframe, env, globals); 
				}else{
					return KStream.theEmptyStream;
				}
			}else{
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Keeps the match frame only if the z12713 test accepts it. An empty test result rejects
		/// it. A single value rejects it only when it is Globals.FALSE. A stream such as [x, FALSE,
		/// y] goes through label 3 of call and yields the frame twice, once per non-FALSE value.
		/// </summary>
		public Flowable FilterMatchResult(Flowable matchresult, Environment env, Globals globals){
			if ((matchresult==KStream.theEmptyStream)){
				return KStream.theEmptyStream;
			}else{
				Flowable thekstream = null;
				thekstream
					= RunWithEmptyArguments(env.adjoin((Frame)matchresult), globals);
				if ((thekstream==KStream.theEmptyStream)){
					thekstream=KStream.theEmptyStream;				
				}else{
					if (thekstream.isSingletonStream()){
						if ((thekstream!=Globals.FALSE)){
							thekstream=matchresult;
						}else{
							thekstream=KStream.theEmptyStream;
						}
					}else{
						thekstream
							= ((Flowable)thekstream).flatmap(new GenericInternalFunction(this,3,matchresult ));
					}
				}
				return thekstream;
			}
		}
		
		/// <summary>
		/// Gathers frames from the z12617 and z12621 forms of exp, then label 1 of call extends
		/// each frame with z12761 bound to the whole expression.
		/// </summary>
		public Flowable MatchAndFlatten(Sexp exp, Frame cframe, Environment env, Globals globals){
			Flowable thekstream = null;
			thekstream = InterleaveMatches(exp, cframe, env, globals);
			return ((Flowable)thekstream).flatmap(new GenericInternalFunction(this,1,exp,env,globals ));
		}
		
		public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals){
			// wfeFunctorCheckExpression returns null when exp is not headed by the given functor.
			// Assigning back to exp both tests and narrows it, and the cdr then holds the
			// operands.
			if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) KnownSymbols.z12627)) != null)){
				return  RequireSingleElement(((Compound) exp).cdr, cframe, env, globals);
			}else{
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Yields cframe unchanged only for a one-element list, e.g. (a). Both () and (a b) give
		/// the empty stream.
		/// </summary>
		public Flowable RequireSingleElement(Compound exp, Frame cframe, Environment env, Globals globals){
			if ((exp!=Compound.nil)){
				if ((exp.cdr==Compound.nil)){
					return cframe;
				}else{
					return KStream.theEmptyStream;
				}
			}else{
				return KStream.theEmptyStream;
			}
		}
	
		
		public Flowable MatchSegmentOf(Compound exp, Frame cframe, Environment env, Globals globals){
			return BindSegment(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe,Environment env, Globals globals){
			// Binds m2614 to a SegmentAtom over every operand of the form, ending at Compound.nil;
			// the iseg parameter does not affect the result.
			return cframe =  cframe.addBinding(new Binding(KnownSymbols.m2614, (Flowable) (new SegmentAtom(exp, Compound.nil))));
		}
		
		
		public Flowable MatchListForm(Sexp exp, Frame cframe, Environment env, Globals globals){
			// Same functor test as MatchFunctorArguments but for z12617, with no limit on the
			// operand count.
			if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) KnownSymbols.z12617)) != null)){
				return  MatchListSegment(((Compound) exp).cdr, cframe, env, globals);
			}else{
				return KStream.theEmptyStream;
			}
		}

		public Flowable BindListSegment(Compound exp, Compound iseg, Frame cframe,Environment env, Globals globals){
			return cframe =  cframe.addBinding(new Binding(KnownSymbols.m2614, (Flowable) (new SegmentAtom(exp, Compound.nil))));
		}
		
		public Flowable MatchListSegment(Compound exp, Frame cframe, Environment env, Globals globals){
			return BindListSegment(exp, exp, cframe, env, globals);
		}

		
		
		public Flowable BindSingleExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
			cframe =  cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable) (exp)));
			return cframe;
		}
		
		/// <summary>
		/// Interleave draws alternately from the eager z12617 matches and the z12621 matches, which
		/// the label-0 promise computes only when needed.
		/// </summary>
		public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals){
			Frame cframeln68=cframe;
			Flowable thekstream = null;
			thekstream = MatchListForm(exp, cframe, env, globals);
			return ((Flowable)thekstream).interleave(new GenericPromise(this,0,exp,cframeln68,env,globals ));
		}
		
		public Flowable MatchSequenceEntry(Sexp exp, Frame cframe, Environment env, Globals globals){
			return MatchSequenceBody(exp, cframe, env, globals);
		}

		
	
		
		public Flowable MatchSequenceBody(Sexp exp, Frame cframe, Environment env, Globals globals){
			// The z12621 counterpart of MatchListForm; any number of operands goes into the
			// segment.
			if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) KnownSymbols.z12621)) != null)){
				return  MatchSegmentOf(((Compound) exp).cdr, cframe, env, globals);
			}else{
				return KStream.theEmptyStream;
			}
		}

	
		/// <summary>
		/// Resumes a deferred step by label. Label 0 restores (exp, frame, env, globals) from
		/// state. Label 1 takes the frame from arg and exp, env and globals from state. Labels 2
		/// and 4 keep only globals in state.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg){
			Flowable result = null;
			switch(label){
				case 0: result =  MatchSequenceEntry((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
				case 1: result =  BindSingleExpression((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
				// The head of arg is adjoined onto this closure's env and staged in the static
				// InternalFunction.addjoinresult, so every label 2 or 4 call overwrites that
				// field.
				case 2: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result =  DefineAndForceMatches(InternalFunction.addjoinresult,(Globals)state[0]); break;
				// state[0] is the match frame from FilterMatchResult, passed on for each non-FALSE
				// test value.
				case 3: if ((arg!=Globals.FALSE)) { result = (Flowable) state[0]; } else return KStream.theEmptyStream; break;
				case 4: InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result =  ApplyExecutingRule(InternalFunction.addjoinresult,(Globals)state[0]); break;
			}
			return result;
		}
	
		int closureid = 0;
		/// <summary>
		/// closureid chooses which of the four cases apply runs; env comes from the base
		/// ClosureAtom.
		/// </summary>
		public MatchClosure(int cid, Environment env, Globals globals):base(env){ closureid = cid;}
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable result = null; Flowable thekstream = null;
			switch(closureid){
				case 3: thekstream = MatchSingleArgument(args, env, globals);
						if ((thekstream!=KStream.theEmptyStream)){
								// z12789 asks for all solutions, so the body runs lazily once per
								// frame. Any other exp uses only the first frame.
								if ((exp==KnownSymbols.z12789)){
									result 
										= ((Flowable)thekstream).flatmap(new GenericInternalFunction(this,4,globals));


								}else{
									result = ApplyExecutingRule(env.adjoin((Frame) thekstream.getHead()), globals);
								}				
						}		
						break;
				case 2: thekstream = MatchSingleExpression(args, env, globals);
						if ((thekstream!=KStream.theEmptyStream)){
								if ((exp==KnownSymbols.z12789)){
									result
										= ((Flowable)thekstream).flatmap(new GenericInternalFunction(this,2,globals));
								}else{
									result = DefineAndForceMatches(env.adjoin((Frame) thekstream.getHead()), globals);
								}				
						}		
						break;
				// Ids 1 and 0 produce at most one frame, so they use its head directly, whatever
				// exp is.
				case 1: thekstream = CheckTypedOperand(args, env, globals);
						if ((thekstream!=KStream.theEmptyStream)){
								result = RunTypedCheck(env.adjoin((Frame) thekstream.getHead()), globals);
						}				
						break;
				case 0: thekstream = CheckTypedSymbol(args, env, globals);
						if ((thekstream!=KStream.theEmptyStream)){
								result = SetupMatchEnvironment(env.adjoin((Frame) thekstream.getHead()), globals);
						}				
						break;
			}
			// On no match, z12789 yields the empty stream, a symbol exp is returned as it is, and
			// any other exp raises OutOfTheLanguageException.
			if ((thekstream==KStream.theEmptyStream)){
				if ((exp==KnownSymbols.z12789)){
					return KStream.theEmptyStream;
				}else{
					if ((exp is SymbolAtom)){
						return exp;
					}else{
						throw new OutOfTheLanguageException(exp);								
					}
				}
			}else{
				return result;
			}
		}

		
		/// <summary>
		/// Defines m2772 as the result of applying the z12761-derived executing function to the
		/// value of m2644. It then passes m2772 and the argument to the m2760 function.
		/// forceAllSolutions makes each lazy call run before the value is returned.
		/// </summary>
		public Flowable DefineAndForceMatches(Environment env, Globals globals){
			((Sexp)(env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, 
					env.lookupVariable(KnownSymbols.z12761)).apply(
							(Flowable)env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), 
							(Flowable)null, 
							globals)))).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(
					(Flowable)env.lookupVariable(KnownSymbols.m2772).crossCons(
							env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), 
					(Flowable)null, 
					globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}

		

		
		/// <summary>
		/// Requires one argument whose element passes AMHelper.isType for z12765; the element is
		/// then bound to z12761 in a new frame.
		/// </summary>
		public Flowable CheckTypedOperand(Compound exp, Environment env, Globals globals){
			Frame res = PairFrame.nil;
			if((exp!=Compound.nil)){
				if ((exp.cdr==Compound.nil)){
					if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)){
						res = res.addBinding(new Binding(KnownSymbols.z12761, (Flowable) (exp.car)));
					}else{
						return KStream.theEmptyStream;
					}
					return res;
				}else{
					return KStream.theEmptyStream;
				}	
			}else{
				return KStream.theEmptyStream;
			}
		}			

		
		public Flowable RunTypedCheck(Environment env, Globals globals){
			// Calls the z12617 function with (m2644, argument), wraps its result with m2678
			// through MUtils.the_sexecuting, and applies that to no arguments.
			return MUtils.the_sexecuting(KnownSymbols.m2678, 
					env.lookupVariable(KnownSymbols.z12617).apply(
					(Flowable)env.lookupVariable(KnownSymbols.m2644).crossCons(
							env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), 
							(Flowable)null, 
							globals)).apply(
										Compound.nil, 
										(Flowable)null, 
										globals);
		}

		

		
		/// <summary>
		/// Same single-element z12765 type check as CheckTypedOperand, used by id 0.
		/// </summary>
		public Flowable CheckTypedSymbol(Compound exp, Environment env, Globals globals){
			Frame res = PairFrame.nil;
			if((exp!=Compound.nil)){
				if ((exp.cdr==Compound.nil)){
					if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals)){
						res = res.addBinding(new Binding(KnownSymbols.z12761, (Flowable) (exp.car)));
					}else{
						return KStream.theEmptyStream;
					}
					return res;
				}else{
					return KStream.theEmptyStream;
				}	
			}else{
				return KStream.theEmptyStream;
			}
		}			

		
		/// <summary>
		/// Builds a new m2758 value by calling z12759 with no arguments, then forces three steps on
		/// it in order before returning it.
		/// </summary>
		public Flowable SetupMatchEnvironment(Environment env, Globals globals){
			((Sexp)(env.defineVariable(
					KnownSymbols.m2758, 
					env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil, (Flowable)null, globals)))).forceAllSolutions();
			// Applies the z12681 executing function of m2758 to the value of m2650.
			MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), (Flowable)null, globals).forceAllSolutions();
			// Passes m2758 and the argument to the m2760 function, as DefineAndForceMatches does.
			env.lookupVariable(KnownSymbols.m2760).apply(
					(Flowable)env.lookupVariable(KnownSymbols.m2758).crossCons(
							env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), 
					(Flowable)null, 
					globals).forceAllSolutions();
			// Feeds the result of the argument's m2690 executing function, called with no
			// arguments, to the z12693 executing function of m2758.
			MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(
					(Flowable)MUtils.the_sexecuting(KnownSymbols.m2690, 
							env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil, (Flowable)null, globals).crossCons(
									Compound.nil), 
									(Flowable)null, 
									globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2758);
		}
	}
}
