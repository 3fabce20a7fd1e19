/*
 * Builds a closure whose numeric id picks one of five pattern-matching clauses. Each clause
 * matches an argument list, adjoins the bindings as a frame to the captured environment, and
 * evaluates a body there. Clause 0 accepts a list headed by Csharp and starts clause 1. Clause 1
 * maps Self into Temp and branches on IsNull, possibly producing an array-access or method-call
 * form from Indexes. Clause 3 derives FunType from Sco, applies Joint to it, and on an ArrayTag
 * head maps clause 4 over Indexes. Deferred branches resume in ifmethod by label, and FunType,
 * FunTypeDeref, Temp and MyType pass between steps through the environment.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.Closures6 {
	/// <summary>
	/// Closure whose behaviour is chosen by closureid: apply starts a clause, while ifmethod and
	/// call resume deferred steps by label over the same captured environment.
	/// </summary>
	[Serializable()]
	public class ClauseClosure : ClosureAtom {

		#region Methods
		
		/// <summary>
		/// Each ifinternalfunction built in RunAllSolutions, label 356 or ExecuteClauses carries a
		/// pair of these labels, one per branch; an unknown label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable cont = null;
			switch (label) {
				// Branch of the ExecuteClauses test that copies FunType into MyType unchanged.
				case 357:
					cont = env.setVariable(WellKnownSymbols.MyType, env.lookupVariable(WellKnownSymbols.FunType));
					break;
				// Other branch: SolveSubgoal sets MyType from FunTypeDeref and maps clause 4 over
				// Indexes.
				case 358:
					cont = SolveSubgoal(env, globals);
					break;
				// Branch of the IsNull test that returns the Temp value itself.
				case 355:
					cont = env.lookupVariable(WellKnownSymbols.Temp);
					break;
				case 356:
					// Other IsNull branch: compares SegmentLength of Indexes with One and resumes
					// at 354 or 353.
					cont = env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.SegmentLength).apply(env.lookupVariable(WellKnownSymbols.Indexes).crossCons(Compound.nil), null, globals).crossCons(((Sexp) SexpLiterals.One).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(354, 353, (Ifable) this,env,globals));
					break;
				case 353:
					// Call form: PercentCall of PercentDot(Arrow(Reference),
					// PercentId(GetValueName call)) with PercentParam built by mapping clause 2
					// over Indexes.
					Flowable callOp = env.lookupVariable(WellKnownSymbols.PercentCall);
					Flowable dotOp = env.lookupVariable(WellKnownSymbols.PercentDot);
					Flowable arrowRef = env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.Reference).crossCons(Compound.nil), null, globals);
					Flowable idOp = env.lookupVariable(WellKnownSymbols.PercentId);
					Compound valueNameCall;
					// The GetValueName compound is built once and kept in the shared SexpLiterals
					// cache, so later passes reuse one instance.
					if (SexpLiterals.CachedCompound4 != null) valueNameCall = SexpLiterals.CachedCompound4; else {
						valueNameCall = new Compound(SexpLiterals.GetValueName,Compound.nil);
						SexpLiterals.CachedCompound4 = valueNameCall;
					}
					cont = callOp.apply(dotOp.apply(arrowRef.crossCons(idOp.apply(valueNameCall, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.PercentParam).apply(env.lookupVariable(WellKnownSymbols.MapSegment).apply(new ClauseClosure(2,env,globals).crossCons(env.lookupVariable(WellKnownSymbols.Indexes).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
					break;
				case 354:
					// Array-access form: PercentArrayAccess of Arrow(Reference) and Arrow of the
					// element at position Zero of Indexes.
					cont = env.lookupVariable(WellKnownSymbols.PercentArrayAccess).apply(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.Reference).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.SegmentRef).apply(((Sexp) SexpLiterals.Zero).crossCons(env.lookupVariable(WellKnownSymbols.Indexes).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
					break;
			} // /switch
			return cont;
		}
		
		/// <summary>
		/// Pattern for clause 3: exactly one element, which AMHelper must report as of type Scope,
		/// bound as Sco; any other shape, the empty list included, yields the empty stream.
		/// </summary>
		public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				if (AMHelper.isType(WellKnownSymbols.Scope,exp.car,env,globals))
					cframe = cframe.addBinding(new Binding(WellKnownSymbols.Sco, exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			} // /if conditions are met
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Order matters: FunType must exist before Joint and DerefCont read it, and FunTypeDeref
		/// before TestGoal reads its head; each step is forced before the next.
		/// </summary>
		public Flowable ExecuteClauses(Environment env, Globals globals) {
			((Sexp)env.defineVariable(WellKnownSymbols.FunType, MUtils.the_sexecuting(WellKnownSymbols.ToType,env.lookupVariable(WellKnownSymbols.Reference)).apply(env.lookupVariable(WellKnownSymbols.Sco).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			// Applies FunType's Joint operation to the form ArrayTag(EmptyTag()).
			MUtils.the_sexecuting(WellKnownSymbols.Joint,env.lookupVariable(WellKnownSymbols.FunType)).apply(env.lookupVariable(WellKnownSymbols.ArrayTag).apply(env.lookupVariable(WellKnownSymbols.EmptyTag).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(WellKnownSymbols.FunTypeDeref, MUtils.the_sexecuting(WellKnownSymbols.DerefCont,env.lookupVariable(WellKnownSymbols.FunType)).apply(Compound.nil, null, globals))).forceAllSolutions();
			// Picks label 358 or 357 from the test; both branches write MyType, which is read back
			// below.
			TestGoal(env, globals).flatmap(new ifinternalfunction(358, 357, (Ifable) this,env,globals)).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.MyType);
		}
		
		/// <summary>
		/// Only success matters: the frame MatchFunctorArguments builds is dropped. A head with the
		/// ArrayTag functor gives TRUE, any other functor FALSE.
		/// </summary>
		public Flowable TestGoal(Environment env, Globals globals) {
			Sexp head = env.lookupVariable(WellKnownSymbols.FunTypeDeref).getHead();
			Flowable olds0 = null;
			Frame cframe = PairFrame.nil;
			if ((olds0 = MatchFunctorArguments(head, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
				olds0 = PairFrame.nil;
				return Globals.FALSE;
			}
		}
		
		public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// WfeHelper returns null unless the functor is ArrayTag; otherwise the cdr, the
			// argument list, goes on to segment binding.
			if ((exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.ArrayTag)) != null) return MatchArguments(((Compound)((object)exp)).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}
		
		public Flowable MatchArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindSegment(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// The whole argument list becomes one segment under S, so any count matches, including
			// none.
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.S, new SegmentAtom(exp,Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Each clause 4 instance captures this environment, so its body can still read Sco.
		/// </summary>
		public Flowable SolveSubgoal(Environment env, Globals globals) {
			env.setVariable(WellKnownSymbols.MyType, MUtils.the_sexecuting(WellKnownSymbols.TypeKeyword,env.lookupVariable(WellKnownSymbols.FunTypeDeref))).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.MapSegment).apply(new ClauseClosure(4,env,globals).crossCons(env.lookupVariable(WellKnownSymbols.Indexes).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Pattern for clause 4: exactly one argument, bound as X; any other length yields the
		/// empty stream.
		/// </summary>
		public Flowable MatchSingleBinding(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(WellKnownSymbols.X, exp.car));
				return cframe;
			} // /if conditions are met
			return KStream.theEmptyStream;
		}
		
		public Flowable ApplyQueryResult(Environment env, Globals globals) {
			// Applies the Joint operation of ToTypeMarker(X, Sco) to PlusTag of IntegerTag and
			// StringTag, once per index.
			return MUtils.the_sexecuting(WellKnownSymbols.Joint,env.lookupVariable(WellKnownSymbols.ToTypeMarker).apply(env.lookupVariable(WellKnownSymbols.X).crossCons(env.lookupVariable(WellKnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).apply(env.lookupVariable(WellKnownSymbols.PlusTag).apply(env.lookupVariable(WellKnownSymbols.IntegerTag).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.StringTag).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Pattern for clause 0: the first element must be Csharp, bare or as the expression of a
		/// typed expression; the rest, possibly none, is bound as one segment. An empty list fails.
		/// </summary>
		public Flowable MatchKeywordHead(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil) {
				if (!exp.car.equalp(WellKnownSymbols.Csharp))
					if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(WellKnownSymbols.Csharp)) return KStream.theEmptyStream;
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return BindRestSegment(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.WithoutMapOpt, new SegmentAtom(exp,Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Clause 1 is applied with nil, which its pattern always accepts.
		/// </summary>
		public Flowable StartQuery(Environment env, Globals globals) {
			return new ClauseClosure(1,env,globals).apply(Compound.nil, null, globals);
		}
		
		/// <summary>
		/// Temp is forced before the IsNull test below reads it; the test then branches through
		/// labels 356 and 355.
		/// </summary>
		public Flowable RunAllSolutions(Environment env, Globals globals) {
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.MtMap).apply(env.lookupVariable(WellKnownSymbols.Self).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(356, 355, (Ifable) this,env,globals));
		}

		/// <summary>
		/// Same shape as clause 4: one argument bound as X.
		/// </summary>
		public Flowable MatchOneVariable(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(WellKnownSymbols.X, exp.car));
				return cframe;
			} // /if conditions are met
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Per-index result for the parameter list of label 353.
		/// </summary>
		public Flowable ApplyToVariable(Environment env, Globals globals) {
			return env.lookupVariable(WellKnownSymbols.Arrow).apply(env.lookupVariable(WellKnownSymbols.X).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Continuation for clause 0 when reached through CallXOperator: the matched frame is
		/// adjoined and the query starts there, with globals from state slot 0.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable cont = null;
			switch (label) {					
				case 0:
					// The adjoined environment passes through a static field of InternalFunction,
					// shared by every caller.
					InternalFunction.addjoinresult = env.adjoin((Frame)(object)(arg.getHead()));
					cont = StartQuery(InternalFunction.addjoinresult,(Globals) state[0]);
					break;
			}//switch
			return cont;
		}

		#endregion

		#region Members
		
		/// <summary>
		/// Only ids 0 to 4 are handled; any other id makes apply return null.
		/// </summary>
		private int closureid = 0;
		
		
		#endregion
		
		
		/// <summary>
		/// globals is not stored; methods receive it again as a parameter.
		/// </summary>
		public ClauseClosure(int cid, Environment env, Globals globals) : base(env) {
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable cont = null;
			Flowable olds0 = null;
			switch (closureid) {
				case 4:
					olds0 = MatchSingleBinding(args, env, globals);
					if (olds0 != KStream.theEmptyStream) cont = ApplyQueryResult(env.adjoin((Frame)(object)(olds0.getHead())), globals);
					break;
				case 2:
					olds0 = MatchOneVariable(args, env, globals);
					if (olds0 != KStream.theEmptyStream) cont = ApplyToVariable(env.adjoin((Frame)(object)(olds0.getHead())), globals);
					break;
				case 1:
					// Clause 1 takes no arguments; an empty frame is still adjoined so the body
					// runs in a new scope.
					if (args == Compound.nil) {
						olds0 = PairFrame.nil;
						cont = RunAllSolutions(env.adjoin((Frame)(object)(olds0.getHead())), globals);
					} else olds0 = KStream.theEmptyStream;
					break;
				case 3:
					olds0 = MatchTypedArgument(args, env, globals);
					if (olds0 != KStream.theEmptyStream) cont = ExecuteClauses(env.adjoin((Frame)(object)(olds0.getHead())), globals);
					break;
				case 0:
					olds0 = MatchKeywordHead(args, env, globals);
					// A CallXOperator caller gets the match flat-mapped through call label 0
					// instead of a direct start.
					if (olds0 != KStream.theEmptyStream) if (exp != WellKnownSymbols.CallXOperator) cont = StartQuery(env.adjoin((Frame)(object)(olds0.getHead())), globals); else cont = (Flowable) olds0.flatmap(new GenericInternalFunction(this, 0, new object[]{globals})); 
					break;
			}//switch
			// A failed match answers by caller: the empty stream for CallXOperator, exp when it is
			// a symbol, otherwise OutOfTheLanguageException. So clause 2 given two arguments with
			// a symbol exp returns that symbol.
			if (olds0  == KStream.theEmptyStream) if (exp == WellKnownSymbols.CallXOperator) cont = KStream.theEmptyStream; else if (exp is SymbolAtom) cont = exp; else throw new OutOfTheLanguageException(exp);
			return cont;
		}

	}
}
