/*
 * Two closure atoms each pack several small goals behind one `apply`, and the id given to the
 * constructor picks which goal an instance runs. Each goal first matches its argument list into a
 * frame of bindings, or the empty stream on a mismatch. It then runs a body in the closure's
 * environment extended by that frame. SlotGoal's goals read, set and compare the
 * ContextClassification variable, while OrdinalGoal's goals work with TSelf and with calls made on
 * the Reference variable. SlotGoal also implements `call` and `ifmethod`, so that matches and
 * conditions can resume through numbered continuation labels.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Object = System.Object;

namespace Zenletia.PHPCA.Closures6
{
	/// <summary>
	/// Goals selected by closureid: 0 answers FALSE for one argument, 1 tests a `DollarId`
	/// expression against ConstantName, 2 unwraps a `DollarId` operand, and 3 sets the context
	/// classification.
	/// </summary>
	[Serializable]
    public class SlotGoal : ClosureAtom 
    {
        /// <summary>
        /// Fixed at construction and read only by `apply`'s switch; values 0 to 3 have a goal.
        /// </summary>
        private int closureid = 0;
        public SlotGoal(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}

        /// <summary>
        /// Runs the branches that `SetClassificationBody` hands to `ifinternalfunction`: label 352
        /// is the action branch and 351 the empty branch.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env, Globals globals)
        {
            Flowable exp = null;
            switch (label)
            {
			case 351:
			exp =  Compound.nil;
			
				break;
			case 352:
			// Applies Reference's SetContextClassification to a one-element list holding the
			// Classification argument.
			exp =  MUtils.the_sexecuting(((symbol_t)WellKnownSymbols.SetContextClassification), env.lookupVariable(((symbol_t)WellKnownSymbols.Reference))).apply(env.lookupVariable(((symbol_t)WellKnownSymbols.Classification)).crossCons(Compound.nil),null,globals);
			
				break;
			
            }
            return exp;
        }

        /// <summary>
        /// Resumes a flatmap continuation. The label matches the one given to
        /// `GenericInternalFunction`, and `state` is the object array built there.
        /// </summary>
        public override Flowable call(int label,object[]state, Sexp arg)
        {
            Flowable exp = null;
            switch (label)
            {
			// State is {expression, environment, globals} from `MatchIdPattern`; `arg` is the
			// frame that already binds Id.
			case 0:
			exp =  MatchIdContinuation(((Sexp)state[0]),((Frame)(object)arg),((Environment)state[1]),((Globals)state[2]));
			
				break;
			case 1:
			// Labels 1 and 2 extend the closure's own env, not one carried in state. The result
			// passes through the shared static `InternalFunction.addjoinresult`.
			InternalFunction.addjoinresult=env.adjoin(((Frame)(object)arg.getHead()));
			exp =  IsConstantBody(InternalFunction.addjoinresult,((Globals)state[0]));
			
				break;
			case 2:
			InternalFunction.addjoinresult=env.adjoin(((Frame)(object)arg.getHead()));
			exp =  DollarIdBody(InternalFunction.addjoinresult,((Globals)state[0]));
			
				break;
			
            }
            return exp;
        }

		/// <summary>
		/// Matches the arguments for the chosen goal and runs its body on the first matching frame.
		/// For 1 and 2, a CallXOperator caller instead gets every match flat-mapped through `call`.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matches = null;
			switch (closureid)
			{
			case 3:
			
				matches = MatchClassificationArgs(args,env,globals);
									if (matches!=KStream.theEmptyStream) {
					result = SetClassificationBody( env.adjoin((Frame)(object)matches.getHead()),globals);
				}
				break;
			case 2:
			
				matches = MatchDollarIdArgs(args,env,globals);
									if (matches!=KStream.theEmptyStream) {
					if (exp!=((symbol_t)WellKnownSymbols.CallXOperator))
						result = DollarIdBody( env.adjoin((Frame)(object)matches.getHead()),globals);
					else
				result		 =matches.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 2, new Object[] {globals}));
				}
				break;
			case 1:
			
				matches = MatchIsConstantArgs(args,env,globals);
									if (matches!=KStream.theEmptyStream) {
					if (exp!=((symbol_t)WellKnownSymbols.CallXOperator))
						result = IsConstantBody( env.adjoin((Frame)(object)matches.getHead()),globals);
					else
				result		 =matches.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 1, new Object[] {globals}));
				}
				break;
			case 0:
			
				matches = MatchSingleArg(args,env,globals);
									if (matches!=KStream.theEmptyStream) {
					result = FalseBody( env.adjoin((Frame)(object)matches.getHead()),globals);
				}
				break;
			}
			// On a failed match, a CallXOperator caller gets the empty stream, a symbol caller
			// gets its own expression back, and any other caller causes
			// `OutOfTheLanguageException`.
			if (matches==KStream.theEmptyStream)
				if (exp==((symbol_t)WellKnownSymbols.CallXOperator))	
					result = KStream.theEmptyStream;
				else 
				if (exp is SymbolAtom)
					result = exp;
				else 
					throw new OutOfTheLanguageException(exp);
			return result;
		}

        /// <summary>
        /// Accepts exactly one argument and binds it to Classification; zero or two or more
        /// arguments give the empty stream.
        /// </summary>
        public Flowable MatchClassificationArgs(Compound exp, Environment env, Globals globals)
        {
		    Frame cframe= PairFrame.nil;
			if (exp!=Compound.nil && exp.cdr==Compound.nil) {
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.Classification),(Flowable)exp.car));
				return cframe;
			}
			 return KStream.theEmptyStream;
        }

        public Flowable SetClassificationBody(Environment env, Globals globals)
        {
			// The condition's stream is forced and discarded, so only the chosen branch's side
			// effect counts. The branch runs before ContextClassification is overwritten.
			IsVjReferenceCondition(env,globals).flatmap((InternalFunction)new ifinternalfunction(352, 351, this,env,globals)).forceAllSolutions();
			 return env.setVariable(((symbol_t)WellKnownSymbols.ContextClassification),env.lookupVariable(((symbol_t)WellKnownSymbols.Classification))); 
        }

        /// <summary>
        /// Answers `Globals.TRUE` when the head of Reference is of type VjReference, otherwise
        /// `Globals.FALSE`.
        /// </summary>
        public Flowable IsVjReferenceCondition(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(((symbol_t)WellKnownSymbols.Reference)).getHead();
            Flowable result = null;
            Frame cframe = PairFrame.nil;
			if ((result = MatchVjReferenceType(expr,PairFrame.nil,env,globals))!= KStream.theEmptyStream)
				return Globals.TRUE;
	
			result = PairFrame.nil ;
			return Globals.FALSE;
		}

        /// <summary>
        /// Yields the incoming frame unchanged on success, so the type test adds no bindings.
        /// </summary>
        public Flowable MatchVjReferenceType(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
		    if (!AMHelper.isType(((symbol_t)WellKnownSymbols.VjReference),expr,env,globals))
				return KStream.theEmptyStream;
			return cframe;
		}

        /// <summary>
        /// Needs exactly one argument, which must itself be a `DollarId` form.
        /// </summary>
        public Flowable MatchDollarIdArgs(Compound exp, Environment env, Globals globals)
        {
		    Frame cframe= PairFrame.nil;
			if (exp!=Compound.nil && exp.cdr==Compound.nil)
				return MatchDollarIdPattern(exp.car,cframe,env,globals);
			 return KStream.theEmptyStream;
        }

        /// <summary>
        /// `wfeFunctorCheckExpression` gives null unless `exp` has the `DollarId` functor; the
        /// operands are its cdr.
        /// </summary>
        public Flowable MatchDollarIdPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
		    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,((symbol_t)WellKnownSymbols.DollarId)))!=null) 
				return MatchDollarIdOperand(((Compound)(object)exp).cdr,cframe,env,globals);
			 return KStream.theEmptyStream;
        }

        /// <summary>
        /// Exactly one operand is bound to X. For example, an operand list (a) binds X to a, while
        /// (a b) fails.
        /// </summary>
        public Flowable MatchDollarIdOperand(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			if (exp!=Compound.nil && exp.cdr==Compound.nil) {
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.X),(Flowable)exp.car));
				return cframe;
			}
			 return KStream.theEmptyStream;
        }

        public Flowable DollarIdBody(Environment env, Globals globals)
        {
			 return env.lookupVariable(((symbol_t)WellKnownSymbols.X));
        }

        public Flowable MatchIsConstantArgs(Compound exp, Environment env, Globals globals)
        {
		    Frame cframe= PairFrame.nil;
			if (exp!=Compound.nil && exp.cdr==Compound.nil)
				return MatchIdPattern(exp.car,cframe,env,globals);
			 return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds the whole argument to Id, then continues through `call` label 0 to require that
        /// the same argument has `DollarId` shape.
        /// </summary>
        public Flowable MatchIdPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
			Flowable result = null;
		    cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.Id),(Flowable)exp));
		 result   = cframe;
            return result.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 0, new Object[] {exp,env,globals}));
		}

        /// <summary>
        /// Entry point for label 0; the frame here already carries the Id binding.
        /// </summary>
        public Flowable MatchIdContinuation(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
		    return MatchDollarIdFunctor(exp,cframe,env,globals);
		}

        public Flowable MatchDollarIdFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
		    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,((symbol_t)WellKnownSymbols.DollarId)))!=null) 
				return MatchDollarIdHead(((Compound)(object)exp).cdr,cframe,env,globals);
			 return KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs at least one operand: the first binds to X and the rest move on as a segment. For
        /// example, (a b c) gives X = a with rest (b c), and () fails.
        /// </summary>
        public Flowable MatchDollarIdHead(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			if (exp!=Compound.nil) {
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.X),(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			 
            return MatchRestSegment(exp,exp,cframe,env,globals);
		}

        /// <summary>
        /// Always succeeds and binds S to the remaining operands as one segment; for a single
        /// operand the segment spans nil.
        /// </summary>
        public Flowable MatchRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
			return cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.S),(Flowable)new SegmentAtom(exp,Compound.nil)));
		}

        /// <summary>
        /// Calls IsEqual on two values: ContextClassification applied to the Id argument, and the
        /// ConstantName symbol.
        /// </summary>
        public Flowable IsConstantBody(Environment env, Globals globals)
        {
			 return env.lookupVariable(((symbol_t)WellKnownSymbols.IsEqual)).apply(
			     MUtils.the_sexecuting(((symbol_t)WellKnownSymbols.ContextClassification), env.lookupVariable(((symbol_t)WellKnownSymbols.Id))).crossCons(((Sexp)WellKnownSymbols.ConstantName).crossCons(Compound.nil)),null,globals); 
        }

        /// <summary>
        /// Exactly one argument, bound to X; goal 0 uses this only as an arity check.
        /// </summary>
        public Flowable MatchSingleArg(Compound exp, Environment env, Globals globals)
        {
		    Frame cframe= PairFrame.nil;
			if (exp!=Compound.nil && exp.cdr==Compound.nil) {
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.X),(Flowable)exp.car));
				return cframe;
			}
			 return KStream.theEmptyStream;
        }

        public Flowable FalseBody(Environment env, Globals globals)
        {
			 return Globals.FALSE;
        }
	}


	/// <summary>
	/// Goals selected by closureid: 0 sets TSelf from one argument, 1 returns TSelf, 2 reports on
	/// Reference's type, and 3 runs CalcHandle on Reference. Only goal 0 takes an argument.
	/// </summary>
	[Serializable]
    public class OrdinalGoal : ClosureAtom 
    {
        private int closureid = 0;
        public OrdinalGoal(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}

		/// <summary>
		/// Unlike SlotGoal, no goal flat-maps over matches; each body runs directly even for a
		/// CallXOperator caller. The fallback on a failed match is the same.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matches = null;
			switch (closureid)
			{
			case 3:
			// Goals 3, 2 and 1 match only an empty argument list and run with an empty frame; any
			// argument makes the match fail.
			if (args==Compound.nil) {
					matches = PairFrame.nil;
					 result = CalcHandleBody( env.adjoin((Frame)(object)matches.getHead()),globals);
				}
				else matches = KStream.theEmptyStream;
				break;
			case 2:
			if (args==Compound.nil) {
					matches = PairFrame.nil;
					 result = DimensionsBody( env.adjoin((Frame)(object)matches.getHead()),globals);
				}
				else matches = KStream.theEmptyStream;
				break;
			case 1:
			if (args==Compound.nil) {
					matches = PairFrame.nil;
					 result = GetSelfBody( env.adjoin((Frame)(object)matches.getHead()),globals);
				}
				else matches = KStream.theEmptyStream;
				break;
			case 0:
			
				matches = MatchMeArgs(args,env,globals);
									if (matches!=KStream.theEmptyStream) {
					result = SetSelfBody( env.adjoin((Frame)(object)matches.getHead()),globals);
				}
				break;
			}
			if (matches==KStream.theEmptyStream)
				if (exp==((symbol_t)WellKnownSymbols.CallXOperator))	
					result = KStream.theEmptyStream;
				else 
				if (exp is SymbolAtom)
					result = exp;
				else 
					throw new OutOfTheLanguageException(exp);
			return result;
		}

        /// <summary>
        /// Looks up Reference's CalcHandle and applies it to no arguments.
        /// </summary>
        public Flowable CalcHandleBody(Environment env, Globals globals)
        {
			 return MUtils.the_sexecuting(((symbol_t)WellKnownSymbols.CalcHandle), env.lookupVariable(((symbol_t)WellKnownSymbols.Reference))).apply(
			     Compound.nil,null,globals); 
        }

        public Flowable DimensionsBody(Environment env, Globals globals)
        {
		    return DimensionsCondition(env,globals);
		}

        /// <summary>
        /// Applies GetType to Reference and checks the head of the result in order. A `DollarArray`
        /// form with two operands leads to a call of DollarObject with no arguments, and any other
        /// value is returned through X.
        /// </summary>
        public Flowable DimensionsCondition(Environment env, Globals globals)
        {
            Sexp expr = env.lookupVariable(((symbol_t)WellKnownSymbols.GetType)).apply(env.lookupVariable(((symbol_t)WellKnownSymbols.Reference)).crossCons(Compound.nil),null,globals).getHead();
            Flowable result = null;
            Frame cframe = PairFrame.nil;
			// The array pattern must be tried first, because `MatchAnyType` accepts every value.
			if ((result = MatchDollarArrayPattern(expr,cframe,env,globals))!= KStream.theEmptyStream) {
				env = env.adjoin((Frame)(object)result.getHead());
				 return env.lookupVariable(((symbol_t)WellKnownSymbols.DollarObject)).apply(Compound.nil,null,globals); 
			}
			else if ((result = MatchAnyType(expr,PairFrame.nil,env,globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)(object)result.getHead());
				return env.lookupVariable(((symbol_t)WellKnownSymbols.X));
			}
			else
				return Globals.FALSE;
		}

        public Flowable MatchAnyType(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
			cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.X),(Flowable)expr));
			return cframe;
		}

        public Flowable MatchDollarArrayPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
		    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,((symbol_t)WellKnownSymbols.DollarArray)))!=null) 
				return MatchDollarArrayOperands(((Compound)(object)exp).cdr,cframe,env,globals);
			 return KStream.theEmptyStream;
        }

        public Flowable MatchDollarArrayOperands(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			// Requires exactly two operands, which bind in order to TypeKeyword and NDims. For
			// example, (a 2) gives TypeKeyword = a and NDims = 2, and three operands fail.
			if (exp.Length()==2) {
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.TypeKeyword),(Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.NDims),(Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

        /// <summary>
        /// Returns whatever TSelf currently holds, as last set by goal 0.
        /// </summary>
        public Flowable GetSelfBody(Environment env, Globals globals)
        {
			 return env.lookupVariable(((symbol_t)WellKnownSymbols.TSelf));
        }

        /// <summary>
        /// Exactly one argument, bound to Me.
        /// </summary>
        public Flowable MatchMeArgs(Compound exp, Environment env, Globals globals)
        {
		    Frame cframe= PairFrame.nil;
			if (exp!=Compound.nil && exp.cdr==Compound.nil) {
				cframe = cframe.addBinding(new Binding (((symbol_t)WellKnownSymbols.Me),(Flowable)exp.car));
				return cframe;
			}
			 return KStream.theEmptyStream;
        }

        /// <summary>
        /// Stores the Me argument in TSelf and returns `setVariable`'s result.
        /// </summary>
        public Flowable SetSelfBody(Environment env, Globals globals)
        {
			 return env.setVariable(((symbol_t)WellKnownSymbols.TSelf),env.lookupVariable(((symbol_t)WellKnownSymbols.Me))); 
        }
	}
}
