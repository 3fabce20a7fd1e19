/*
 * Implements four closures, chosen by the id given to the constructor, that rewrite a bitwise-or
 * operator form into calls on procedures looked up in the environment. apply matches the argument
 * list against that closure's pattern, adjoins the bound frame to the captured environment and
 * runs the matching body. Conditional steps are chained with flatmap. Numbered continuations come
 * back through call (labels 0 and 1), and branch bodies come back through ifmethod (labels 743 to
 * 750). Intermediate results such as LeftType, RightType, Op1Type and MyType are stored as
 * environment variables and read by later steps, so each definition must run before the step that
 * reads it.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
	using Zenletia.Kablok.Runtime;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.evaluator.environments.indexes;
	using Zenletia.Kablok.Runtime.utils.lfutils;
	using Zenletia.Kablok.Runtime.evaluator.streams.indexstream;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.debug;
	 	[System.Serializable]
	public class IfFormClosure : ClosureAtom {

		/// <summary>
		/// Selects the pattern and body used in apply; it is set once by the constructor.
		/// </summary>
		private int closureid = 00000;
		public IfFormClosure(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}

		/// <summary>
		/// Runs the branch bodies named by the label pairs passed to ifinternalfunction in this
		/// class: 750/749 from TranslateBitOr, 748/747 from label 749, and 744/743 and 746/745 from
		/// CallOperator.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch(label) {
			case 749:
				{
					// Integer path: tests whether LeftType equals the DollarInteger type, then
					// branches again to label 748 or 747.
					result = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.LeftType).crossCons(env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(748, 747, this, env, globals));
				}
				break;
			case 750:
				{
					result = TranslateStringBitOr(env, globals);
				}
				break;
			case 747:
				{
					// Builds Arrow applied to a DollarAssign of LeftSide to DollarBitOr(LeftSide,
					// RightSide).
					result = env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.DollarAssign).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.DollarBitOr).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
				}
				break;
			case 748:
				{
					// Builds PercentBitOrAssign of Arrow(LeftSide) and RightSide forced to the
					// DollarInteger type.
					result = env.lookupVariable(KnownSymbols.PercentBitOrAssign).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
				}
				break;
			case 745:
				{
					// Constant result for one branch after the literal test in CallOperator.
					result = Globals.TRUE;
				}
				break;
			case 746:
				{
					// The other branch applies the Joint operation of OpType to a one-element list
					// holding AddType.
					result = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil), null, globals);
				}
				break;
			case 743:
				{
					// Labels 743 and 744 turn the literal test into a constant boolean that the
					// next flatmap branches on.
					result = Globals.TRUE;
				}
				break;
			case 744:
				{
					result = Globals.FALSE;
				}
				break;
			}
			return result;
		}

		/// <summary>
		/// Succeeds only for a list of exactly one element, which is bound to Tl; an empty or
		/// longer list gives the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(KnownSymbols.Tl, exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for closure id 3: computes both operand types, then tests whether either one is the
		/// string type; the combined boolean picks branch 750 or 749.
		/// </summary>
		public Flowable TranslateBitOr(Environment env, Globals globals) {
			// forceAllSolutions makes each definition take effect before a later step reads the
			// variable.
			env.defineVariable(KnownSymbols.LeftType, env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.RightType, env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals)).forceAllSolutions();
			// The left-is-string test feeds label 1 (CheckRightIsString), and its result then
			// feeds the 750/749 branch.
			return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.LeftType).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 01, new object[] { env, globals })).flatmap(new ifinternalfunction(750, 749, this, env, globals));
		}

		/// <summary>
		/// Continuation for label 0, which receives the right-operand string test. A symbolic
		/// result cannot decide a branch, so it throws; any constant is passed on as is.
		/// </summary>
		public Flowable CheckSecondCondition(Sexp arg, Environment env, Globals globals) {
			if(arg.symbolicP()) {
				throw new UnknownErrorException("Condition not reducible to constant");
			}
			if(arg == Globals.FALSE) {
				return Globals.FALSE;
			}
			return arg;
		}
		/// <summary>
		/// Continuation for label 1, which receives the left-operand string test. When that result
		/// is FALSE, the right-operand test runs and goes through label 0, so together they compute
		/// "left is string or right is string". Any other constant is returned without evaluating
		/// the right side.
		/// </summary>
		public Flowable CheckRightIsString(Sexp arg, Environment env, Globals globals) {
			if(arg.symbolicP()) {
				throw new UnknownErrorException("Condition not reducible to constant");
			}
			if(arg == Globals.FALSE) {
				return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.RightType).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 00, new object[] { env, globals }));
			}
			return arg;
		}
		public Flowable TranslateStringBitOr(Environment env, Globals globals) {
			// Queues a warning as a pre-statement through StatementsControl, carrying the
			// bitwise-on-string message and the pipe operator token; it is forced at once so the
			// warning is recorded before the replacement expression is built.
			MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(env.lookupVariable(KnownSymbols.PrintWarning).apply(env.lookupVariable(KnownSymbols.LogmMemberNotSup).crossCons(((Sexp)OperatorTokens.BitwiseOnStringMessage).crossCons(((Sexp)OperatorTokens.PipeOp).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// Result: PercentAssign(Arrow(LeftSide), PercentBitOr(Arrow(LeftSide),
			// Arrow(RightSide))).
			return env.lookupVariable(KnownSymbols.PercentAssign).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.PercentBitOr).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
		}
		/// <summary>
		/// Body for closure id 2, which takes no arguments: returns the DollarInteger type.
		/// </summary>
		public Flowable GetIntegerType(Environment env, Globals globals) {
			return env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Succeeds only for exactly one argument of type Scope, bound as Sco; a wrong type or a
		/// wrong count gives the empty stream.
		/// </summary>
		public Flowable MatchScope(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				if(AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals)) {
					cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, exp.car));
				} else {
					return KStream.theEmptyStream;
				}
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body for closure id 1. Order matters here: each Tmp variable is resolved from the Op
		/// type defined just before it, and MyType must be set before Joint reads it through Deref.
		/// </summary>
		public Flowable BuildOperandTypes(Environment env, Globals globals) {
			// TotypeStar derives the left operand's type within scope Sco.
			env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.TmpOp1Type, ResolveOp1Type(env, globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.TmpOp2Type, ResolveOp2Type(env, globals)).forceAllSolutions();
			env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil, null, globals)).forceAllSolutions();
			// Joins Op1Type with the current value of MyType, obtained by calling Deref on it with
			// no arguments.
			MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.Op1Type)).apply(MUtils.the_sexecuting(KnownSymbols.Deref, env.lookupVariable(KnownSymbols.MyType)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// Records each operand in scope Sco with its computed type and the ColonInteger type,
			// the left operand first and then the right.
			env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
			env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
			// Returns the MyType variable itself rather than a fresh integer type.
			return env.lookupVariable(KnownSymbols.MyType);
		}

		/// <summary>
		/// Unwraps an arrow type. When the head of Op2Type is a ColonArrow form with exactly two
		/// parts, the second part (Y) is returned, so a form of ColonArrow with a and b gives b.
		/// Otherwise the head itself is returned through the Z binding.
		/// </summary>
		public Flowable ResolveOp2Type(Environment env, Globals globals) {
			Sexp expr = env.lookupVariable(KnownSymbols.Op2Type).getHead();
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			if((result = MatchOp2Arrow(expr, cframe, env, globals)) != (KStream.theEmptyStream)) {
				env = env.adjoin(((Frame) result.getHead()));
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			// Fallback binds the whole head to Z.
			if((result = BindOp2Default(expr, PairFrame.nil, env, globals)) != (KStream.theEmptyStream)) {
				env = env.adjoin(((Frame) result.getHead()));
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			return Globals.FALSE;
		}
		public Flowable BindOp2Default(Sexp expr, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}
		/// <summary>
		/// When the helper accepts the expression with functor ColonArrow, the tail after the
		/// functor goes to BindOp2Arrow; otherwise there is no match.
		/// </summary>
		public Flowable MatchOp2Arrow(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression ( exp , KnownSymbols.ColonArrow )) != (null)) {
				return BindOp2Arrow(((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly two elements, binding the first to X and the second to Y.
		/// </summary>
		public Flowable BindOp2Arrow(Compound exp, Frame cframe, Environment env, Globals globals) {
			if((exp.Length()) == (00002)) {
				cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same unwrapping as ResolveOp2Type, applied to Op1Type.
		/// </summary>
		public Flowable ResolveOp1Type(Environment env, Globals globals) {
			Sexp expr = env.lookupVariable(KnownSymbols.Op1Type).getHead();
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			if((result = MatchOp1Arrow(expr, cframe, env, globals)) != (KStream.theEmptyStream)) {
				env = env.adjoin(((Frame) result.getHead()));
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			if((result = BindOp1Default(expr, PairFrame.nil, env, globals)) != (KStream.theEmptyStream)) {
				env = env.adjoin(((Frame) result.getHead()));
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			return Globals.FALSE;
		}
		public Flowable BindOp1Default(Sexp expr, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}
		public Flowable MatchOp1Arrow(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if((exp = WfeHelper.wfeFunctorCheckExpression ( exp , KnownSymbols.ColonArrow )) != (null)) {
				return BindOp1Arrow(((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		public Flowable BindOp1Arrow(Compound exp, Frame cframe, Environment env, Globals globals) {
			if((exp.Length()) == (00002)) {
				cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Pattern for closure id 0: exactly four arguments, bound in order to Sco, Oper, OpType
		/// and AddType; any other length gives the empty stream.
		/// </summary>
		public Flowable MatchCallArguments(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if((exp.Length()) == (00004)) {
				cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.Oper, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.OpType, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.AddType, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body for closure id 0: chains the literal test into labels 744/743 and then 746/745, so
		/// one path applies Joint of OpType to AddType and the other yields TRUE.
		/// </summary>
		public Flowable CallOperator(Environment env, Globals globals) {
			return IsLiteralOperator(env, globals).flatmap(new ifinternalfunction(744, 743, this, env, globals)).flatmap(new ifinternalfunction(746, 745, this, env, globals));
		}
		/// <summary>
		/// Returns TRUE when the head of Oper is of type TLiteral, otherwise FALSE; no bindings are
		/// kept.
		/// </summary>
		public Flowable IsLiteralOperator(Environment env, Globals globals) {
			Sexp expr = env.lookupVariable(KnownSymbols.Oper).getHead();
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			if((result = MatchLiteral(expr, PairFrame.nil, env, globals)) != (KStream.theEmptyStream)) {
				return Globals.TRUE;
			}
			result = PairFrame.nil;
			return Globals.FALSE;
		}
		/// <summary>
		/// On success, passes the incoming frame through unchanged.
		/// </summary>
		public Flowable MatchLiteral(Sexp expr, Frame cframe, Environment env, Globals globals) {
			if(!AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals)) {
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		/// <summary>
		/// Resumes a GenericInternalFunction continuation. state holds the environment and the
		/// globals in that order, as packed by TranslateBitOr and CheckRightIsString.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch(label) {
			case 0:
				result = CheckSecondCondition(arg, (Environment) state[0], (Globals) state[1]);
				break;
			case 1:
				result = CheckRightIsString(arg, (Environment) state[0], (Globals) state[1]);
				break;
			}
			return result;
		}
		/// <summary>
		/// Dispatches on closureid: matches args against that closure's pattern and runs its body
		/// in the captured environment adjoined with the bound frame.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable matched = null;
			switch(closureid) {
			case 000003:
				matched = MatchSingleArgument(args, env, globals);
				if(matched != (KStream.theEmptyStream)) {
					result = TranslateBitOr(env.adjoin(((Frame) matched.getHead())), globals);
				}
				break;
			case 000002:
				// Id 2 matches only an empty argument list, and adjoining the empty frame adds no
				// bindings.
				if(args == (Compound.nil )) {
					matched = PairFrame.nil;
					result = GetIntegerType(env.adjoin(((Frame) matched.getHead())), globals);
				} else {
					matched = KStream.theEmptyStream;
				}
				break;
			case 000001:
				matched = MatchScope(args, env, globals);
				if(matched != (KStream.theEmptyStream)) {
					result = BuildOperandTypes(env.adjoin(((Frame) matched.getHead())), globals);
				}
				break;
			case 000000:
				matched = MatchCallArguments(args, env, globals);
				if(matched != (KStream.theEmptyStream)) {
					result = CallOperator(env.adjoin(((Frame) matched.getHead())), globals);
				}
				break;
			}
			// On no match, the outcome depends on exp: CallXOperator yields the empty stream, any
			// other symbol is returned unchanged, and anything else raises
			// OutOfTheLanguageException.
			if(matched == (KStream.theEmptyStream)) {
			if(exp == (KnownSymbols.CallXOperator )) {
				result = KStream.theEmptyStream;
			} else if( exp is SymbolAtom ) {
				result = exp;
			} else {
					throw new OutOfTheLanguageException(exp);
			}
			}
			return result;
		}
	}
}
