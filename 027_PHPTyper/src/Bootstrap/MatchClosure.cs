/*
 * Runs four compiled match clauses, chosen by a clause number, that resolve the class type for a
 * type name or a class expression. apply matches the call arguments against the selected clause
 * and builds a frame, adjoins that frame to the closure environment and runs the clause body.
 * Bodies branch by passing two ifmethod labels to ifinternalfunction, and they fan out over
 * multiple solutions through call. The nested PatternMatcher matches class expressions for clause
 * 0. Bodies use forceAllSolutions to finish side-effecting steps before later steps read the
 * variables those steps set.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Bootstrap{
	[System.Serializable]
	public class MatchClosure:ClosureAtom{
		private int closureid = 0;

		#region CTR
		/// <summary>
		/// globals is accepted but not kept; only the environment and clause number are stored.
		/// </summary>
		public MatchClosure(int cid, Environment env, Globals globals) :base(env) {
			closureid = cid;
		}
		#endregion

		/// <summary>
		/// If the arguments match, the body runs with the frame's bindings added to env. If they
		/// don't, the result depends on exp: the CallX operator symbol gives an empty stream, any
		/// other symbol is returned unchanged, and anything else throws.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)		{

			Flowable result = null;
			Flowable r1 = null;
			switch(closureid) {
				case 3:
					r1 = BindTypedArgument(args, env, globals);
					if(r1 != KStream.theEmptyStream) { 
						result = MatchPatternEntry(env.adjoin(r1.getHead()), globals);
					}
					break;
				case 2:
					r1 = BindTypeOnly(args, env, globals);
					if(r1 != KStream.theEmptyStream) { 
						result = ExpandSelector(env.adjoin(r1.getHead()), globals);
					}
					break;
				case 1:
					r1 = BindTypeSelector(args, env, globals);
					if(r1 != KStream.theEmptyStream) { 
						result = ForceAndCollect(env.adjoin(r1.getHead()), globals);
					}
					break;
				case 0:
					r1 = MatchSchemeArgs(args, env, globals);
					if(r1 != KStream.theEmptyStream) { 
					// For an ordinary call only the first match solution is used. For the CallX
					// operator the body runs once per solution through call label 0.
					if(exp!=Symbols.CallXOperatorSymbol) {
						result = DefineAndRunLoop(env.adjoin(r1.getHead()), globals);
					} else {
						result = r1.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
					}
					}
					break;
			}
			// Reached only when the selected matcher produced no frame.
			if(r1 == KStream.theEmptyStream) {
				if(exp == Symbols.CallXOperatorSymbol) {
					result = KStream.theEmptyStream;
				} else if(exp is SymbolAtom) {
					result = exp;
				} else {
					throw new OutOfTheLanguageException(exp);
				}
			}
			return result;
		}


		/// <summary>
		/// Holds the branch bodies selected by the two labels passed to each ifinternalfunction.
		/// The pairs are 559/560 from ExpandTail, 557/558 from ExpandSelector, 555/556 from
		/// DefineAndExpand and 553/554 from DefineAndRunLoop.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)		{

			Flowable result = null;
			switch(label) {
				// Compares the operator type of TableEntry with the result of calling Infix with
				// no arguments.
				case 559:
					result = env.lookupVariable(Symbols.EqualPredicateSymbol).apply(MUtils.the_sexecuting(Symbols.OperatorTypeSymbol, env.lookupVariable(Symbols.TableEntrySymbol)).crossCons(env.lookupVariable(Symbols.InfixSymbol).apply((Compound)Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
					break;
				case 560:
					result = Globals.FALSE;
					break;
				case 557:
					result = env.lookupVariable(Symbols.SearchExtSymbolTableSymbol).apply(env.lookupVariable(Symbols.VarSymbol).crossCons(Compound.nil), null, globals);
					break;
				case 558:
					result = DefineAndExpand(env, globals);
					break;
				case 555:
					result = MUtils.the_sexecuting(Symbols.TypeSymbol, env.lookupVariable(Symbols.LocalSearchSymbol));
					break;
				case 556:
					result = env.lookupVariable(Symbols.SearchExtSymbolTableSymbol).apply(env.lookupVariable(Symbols.VarSymbol).crossCons(Compound.nil), null, globals);
					break;
				case 553:
					result = env.setVariable(Symbols.NewClassSymbol, env.lookupVariable(Symbols.LastEvaluatedTypeSymbol));
					break;
				case 554:
					result = env.setVariable(Symbols.NewClassSymbol, MUtils.the_sexecuting(Symbols.BoundToSymbol, env.lookupVariable(Symbols.SelfSymbol)).apply(env.lookupVariable(Symbols.IdSymbol).crossCons(Compound.nil), null, globals));
					break;
			}
			return result;
		}

		/// <summary>
		/// Accepts exactly one argument, which must satisfy isType for Tid, and binds it to Var.
		/// Zero or several arguments, or a non-type argument, give the empty stream.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) {
				if(AMHelper.isType(Symbols.TidSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(Symbols.VarSymbol, exp.car)); else return KStream.theEmptyStream;
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchPatternEntry(Environment env, Globals globals) {
			return MatchPattern(env, globals);
		}

		/// <summary>
		/// Looks up the value of Var in Primitives through GetHash. Each solution is wrapped as a
		/// one-element list so that BindSingleElement can bind it to TableEntry.
		/// </summary>
		public Flowable MatchPattern(Environment env, Globals globals) {
			Flowable apairsolutions = env.lookupVariable(Symbols.GetHashSymbol).apply(MUtils.the_sexecuting(Symbols.ValSymbol, env.lookupVariable(Symbols.VarSymbol)).crossCons(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil);
			Flowable res = BindSingleElement((Compound)apairsolutions.getHead(), env, globals);
			// The first solution must bind, or the pattern is treated as outside the language.
			if(KStream.theEmptyStream==res) {
				throw new OutOfTheLanguageException(Constants.LetKeyword);
			}
			// A single solution is handled directly. With several, each solution is rebound and
			// expanded in turn through call label 1.
			if(apairsolutions.isSingletonStream()) {
				return ExpandTail(env.adjoin(res.getHead()), globals);
			} else {
				GenericInternalFunction infun = new GenericInternalFunction(this, 1, new object[]{env, globals});
				return apairsolutions.flatmap(infun);
			}

		}

		/// <summary>
		/// Yields FALSE or the operator-type comparison, depending on whether TableEntry is null.
		/// </summary>
		public Flowable ExpandTail(Environment env, Globals globals) {

			Flowable result = null;
			result = env.lookupVariable(Symbols.NullPredicateSymbol).apply(env.lookupVariable(Symbols.TableEntrySymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(560, 559, this, env, globals));

			return result;
		}

		/// <summary>
		/// Binds the sole element of a one-element list to TableEntry. Any other length gives the
		/// empty stream.
		/// </summary>
		public Flowable BindSingleElement(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) {
				cframe = cframe.addBinding(new Binding(Symbols.TableEntrySymbol, exp.car));
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Continuation entry used by flatmap. Label 0 finishes clause 0 for one match solution.
		/// Label 1 finishes MatchPattern for one GetHash solution, using the environment and
		/// globals saved in state.
		/// </summary>
		public override Flowable call(int label,
									object[] state,
									Sexp arg)		{
			Flowable result = null;
			switch(label) {
				case 0:
					// The extended environment is also stored in the shared static
					// InternalFunction.addjoinresult before the body runs.
					InternalFunction.addjoinresult = env.adjoin(arg.getHead());
					result = DefineAndRunLoop(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 1:
					result = ExpandTail(((Environment)state[0]).adjoin(BindSingleElement((Compound)arg, (Environment)state[0], (Globals)state[1]).getHead()), (Globals)state[1]);
					break;
			}
			return result;
		}


		public Flowable BindTypeOnly(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) {
				if(AMHelper.isType(Symbols.TidSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(Symbols.VarSymbol, exp.car)); else return KStream.theEmptyStream;
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Branches on whether Var is bound: DefineAndExpand runs on one side, and a lookup of Var
		/// in the external symbol table runs on the other.
		/// </summary>
		public Flowable ExpandSelector(Environment env, Globals globals) {

			Flowable result = null;
			result = env.lookupVariable(Symbols.BoundPredicateSymbol).apply(env.lookupVariable(Symbols.VarSymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(558, 557, this, env, globals));

			return result;
		}

		public Flowable DefineAndExpand(Environment env, Globals globals) {
			// LocalSearch is defined and forced before the null test below reads it.
			env.defineVariable(Symbols.LocalSearchSymbol, env.lookupVariable(Symbols.GetHashSymbol).apply(MUtils.the_sexecuting(Symbols.ValSymbol, env.lookupVariable(Symbols.VarSymbol)).crossCons(env.lookupVariable(Symbols.PrimitivesSymbol).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			// If LocalSearch is null, Var is searched in the external symbol table. Otherwise the
			// type of LocalSearch is used.
			return env.lookupVariable(Symbols.NullPredicateSymbol).apply(env.lookupVariable(Symbols.LocalSearchSymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(556, 555, this, env, globals));
		}

		public Flowable BindTypeSelector(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) {
				if(AMHelper.isType(Symbols.TidSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(Symbols.VarSymbol, exp.car)); else return KStream.theEmptyStream;
				return cframe;
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// The external bound-to call runs only for its side effects. The result is ConvertClass
		/// applied to ExtSymbolTableType.
		/// </summary>
		public Flowable ForceAndCollect(Environment env, Globals globals) {

			Flowable result = null;
			env.lookupVariable(Symbols.ExternalBoundToSymbol).apply(env.lookupVariable(Symbols.VarSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
			result = env.lookupVariable(Symbols.ConvertClassSymbol).apply(env.lookupVariable(Symbols.ExtSymbolTableTypeSymbol).crossCons(Compound.nil), null, globals);

			return result;
		}

		/// <summary>
		/// Exactly one argument is required. It is matched by PatternMatcher, and each resulting
		/// frame is passed on with State to SchMatcherInternalFunction.
		/// </summary>
		public Flowable MatchSchemeArgs(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) 		
				return new MatchSchArgs().apply(new SchMatcherFuncList(new PatternMatcher(env), null), exp.car, cframe, env, globals).flatmap(new SchMatcherInternalFunction(Symbols.StateSymbol, new SchMatcherFuncList(new PatternMatcher(env), null), exp.car, env));
			else 	
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The steps must run in order, because each is forced and the later ones read NewClass.
		/// </summary>
		public Flowable DefineAndRunLoop(Environment env, Globals globals) {
			env.defineVariable(Symbols.NewClassSymbol, Compound.nil).forceAllSolutions();
			// NewClass becomes the bound-to value of self's Id when that Id is bound, and
			// LastEvaluatedType otherwise.
			MUtils.the_sexecuting(Symbols.BoundPredicateSymbol, env.lookupVariable(Symbols.SelfSymbol)).apply(env.lookupVariable(Symbols.IdSymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(554, 553, this, env, globals)).forceAllSolutions();
			// The argument list (1) is built once and cached in Constants.PendingCompoundList,
			// then reused on later calls.
			MUtils.the_sexecuting(Symbols.SetConvertedSymbol, env.lookupVariable(Symbols.NewClassSymbol)).apply(Constants.PendingCompoundList!=null? Constants.PendingCompoundList:(Constants.PendingCompoundList=new Compound(Constants.OneAtom, Compound.nil)), null, globals).forceAllSolutions();
			// The final result is ConvertClass applied to Caret of State and NewClass.
			return env.lookupVariable(Symbols.ConvertClassSymbol).apply(env.lookupVariable(Symbols.CaretSymbol).apply(env.lookupVariable(Symbols.StateSymbol).crossCons(env.lookupVariable(Symbols.NewClassSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);

		}

		/// <summary>
		/// Matches a class expression. For example, (class Foo a b), where Foo passes the Tid type
		/// check, binds Id=Foo, Predicate to the segment (a b), and C to the whole expression. The
		/// frame is kept only if EvaluateHead reports that the converted value of C equals zero.
		/// </summary>
		[System.Serializable]
		public class PatternMatcher:SchMatcherFunc {
			private Environment env = null;

			public PatternMatcher(Environment e) {
				env = e;
			}

			public Flowable EvaluateHead(Environment env, Globals globals) {
				return env.lookupVariable(Symbols.EqualPredicateSymbol).apply(MUtils.the_sexecuting(Symbols.ConvertedSymbol, env.lookupVariable(Symbols.CSymbol)).crossCons(Constants.ZeroAtom.crossCons(Compound.nil)), null, globals);
			}

			public Flowable MatchEntry(Sexp exp, Frame cframe, Environment env, Globals globals) {
				return MatchWithFrame(exp, cframe, env, globals);
			}

			public Flowable MatchWithFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
				Flowable apairsolutions = null;
				apairsolutions = CheckFunctorExpression(exp, cframe, env, globals);
				return apairsolutions.flatmap(new GenericInternalFunction(this, 0, new object[]{exp, env, globals}));
			}

			public Flowable AddMatchedExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
				cframe = cframe.addBinding(new Binding(Symbols.CSymbol, exp));
				return cframe;
			}

			/// <summary>
			/// Non-class expressions give the empty stream.
			/// </summary>
			public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
				Sexp res;
				if((res = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.ClassKeywordSymbol))!=null) {
					return MatchArguments(((Compound)res).cdr, cframe, env, globals);
				} else {
					return KStream.theEmptyStream;
				}
			}

			public Flowable MatchArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
				if(exp!=Compound.nil) {
					// The first argument after the keyword must be a Tid type. An empty argument
					// list fails.
					if(AMHelper.isType(Symbols.TidSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(Symbols.IdSymbol, exp.car)); else return KStream.theEmptyStream;
					exp = exp.cdr;
				} else {
					return KStream.theEmptyStream;
				}
				return AddSegmentBinding(exp, exp, cframe, env, globals);
			}

			/// <summary>
			/// Everything after the Id, possibly nothing, is bound to Predicate as one segment.
			/// </summary>
			public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
				cframe = cframe.addBinding(new Binding(Symbols.PredicateSymbol, new SegmentAtom(exp, Compound.nil )));
				return cframe;
			}

			public override Flowable call(int label,
										object[] state,
										Sexp arg)				{
				Flowable result = null;
				switch(label) {
					case 0:
						result = AddMatchedExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
						break;
					case 1:
						// Keeps the saved frame for a non-FALSE solution and drops it for FALSE.
						if(arg!=Globals.FALSE) result = (Flowable)state[0]; else return KStream.theEmptyStream;
						break;
					case 2:
						Flowable r = null;
						// Evaluates the zero test with the candidate frame's bindings in place.
						r = EvaluateHead(((Environment)state[0]).adjoin(arg), (Globals)state[1]);
						if(r == KStream.theEmptyStream) {
							result = KStream.theEmptyStream;
						} else if(r.isSingletonStream()) {
							if(r!=Globals.FALSE) return arg; else result = KStream.theEmptyStream;
						} else {
							GenericInternalFunction infun = new GenericInternalFunction(this, 1, new object[]{ arg});
							return r.flatmap(infun);
						}
						break;
				}
				return result;
			}

			/// <summary>
			/// Structural matching runs first. Its frames are then filtered by the
			/// converted-equals-zero test through call label 2.
			/// </summary>
			public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)				{

				return MatchEntry(exp, cframe, env, globals).flatmap(new GenericInternalFunction(this, 2, new object[]{env, globals}));

			}
		}
	}
}
