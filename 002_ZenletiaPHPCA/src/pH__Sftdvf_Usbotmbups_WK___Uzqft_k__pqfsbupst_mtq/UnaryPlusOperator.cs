/*
 * Two closure classes implement several pattern-matched procedures for an embedded evaluator, and
 * each instance picks its procedure by the closure id given when it is built. apply matches the
 * argument list against that procedure's pattern. A match builds a frame of bindings, and a
 * mismatch returns the KStream.theEmptyStream sentinel, which callers compare by reference. On a
 * match the body runs in the closure environment extended with that frame. On a mismatch a shared
 * fallback returns the empty stream, echoes a symbol or throws. Bodies read and write variables
 * such as TSelf, TypeKeyword, Op1Type and MyType through the Environment. Conditional bodies hand
 * numeric labels to ifinternalfunction objects, and ifmethod maps those labels to branch results.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.order;
using Zenletia.Kablok.Runtime.evaluator.sources;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.reification;
using Zenletia.Kablok.Runtime.utils;
using System;
using System.Runtime.CompilerServices;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
	[Serializable]
	public class QueryClosure : ClosureAtom
	{
		/// <summary>
		/// Maps the branch labels used by EvaluateAlternatives to results. 625 and 627 give TRUE,
		/// and 626 gives FALSE. 628 builds a value with MUtils.the_sexecuting from Joint and OpType
		/// and applies it to a one-element list holding AddType. Any other label yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Flowable result_ = null;
			switch (label)
			{
			case 627:
				result_ = Globals.TRUE;
				break;
			case 628:
				result_ = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil), (Flowable)null, globals);
				break;
			case 625:
				result_ = Globals.TRUE;
				break;
			case 626:
				result_ = Globals.FALSE;
				break;
			}
			return result_;
		}
		/// <summary>
		/// Accepts exactly one argument. It matches when the argument equals the CSharp symbol, or
		/// when it is a typed expression whose inner expression equals CSharp. A match returns the
		/// empty frame, because nothing is bound. For example, (CSharp) matches, while () and
		/// (CSharp x) fail the length test.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if ((!(exp == Compound.nil)) && (!(exp.cdr != Compound.nil)))
			{
				if ((!(exp.car).equalp(KnownSymbols.CSharp)))
				{
					if (!(exp.car).typedExpressionp() || !((exp.car).getExpression().equalp(KnownSymbols.CSharp)))
					{
						return KStream.theEmptyStream;
					}
				}
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Builds nested calls from the inside out. DollarDouble is called with no arguments,
		/// ForceType is applied to that result and to Expression, and PercentPlus is applied to the
		/// single ForceType result. Expression is read from the environment, not from the matched
		/// argument.
		/// </summary>
		public Flowable ApplyComposedCall(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.PercentPlus).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarDouble).apply(Compound.nil, (Flowable)null, globals).crossCons(env.lookupVariable(KnownSymbols.Expression).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals);
		}

		/// <summary>
		/// Matches a single argument that AMHelper.isType reports as a Scope and binds it to Sco. A
		/// non-Scope argument, or any argument count other than one, yields the empty stream.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if ((!(exp == Compound.nil)) && (exp.cdr == Compound.nil))
			{
				if (AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
				{
					cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, exp.car));
				}
				else
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Computes Op1Type with TotypeStar(Expression, Sco) and derives TmpOp1Type from it through
		/// ResolveBinding. It then copies TmpOp1Type into MyType, passes Sco, Op1Type and
		/// TmpOp1Type to UpdateOper, and returns MyType. The order matters, because ResolveBinding
		/// reads Op1Type and the later steps read TmpOp1Type. Each step is forced with
		/// forceAllSolutions before the next one runs.
		/// </summary>
		public Flowable DefineAndRun(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.Expression).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), (Flowable)null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, ResolveBinding(env, globals))).forceAllSolutions();
			env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.TmpOp1Type)).forceAllSolutions();
			((Sexp)Compound.nil).forceAllSolutions();
			env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.TmpOp1Type).crossCons(Compound.nil))), (Flowable)null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.MyType);
		}

		/// <summary>
		/// Takes the first value of Op1Type and tries two patterns in order. A ColonArrow form with
		/// exactly two arguments returns its second argument, bound as YVariable. Otherwise
		/// BindAlternative binds the whole value to ZVariable and returns it unchanged. For
		/// example, a ColonArrow form with arguments a and b yields b, and a plain symbol t yields
		/// t.
		/// </summary>
		public Flowable ResolveBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Sexp expr = (Sexp)env.lookupVariable(KnownSymbols.Op1Type).getHead();
			Flowable cframe = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame objFrame1792_3 = PairFrame.nil;
			if (!((cframe = MatchFunctorTail(expr, PairFrame.nil, env, globals)) == KStream.theEmptyStream))
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead());
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			else
			{
				if (!((cframe = BindAlternative(expr, PairFrame.nil, env, globals)) == KStream.theEmptyStream))
				{
					env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead());
					return env.lookupVariable(KnownSymbols.ZVariable);
				}
				else
				{
					return Globals.FALSE;
				}
			}
		}

		/// <summary>
		/// Catch-all pattern that binds expr to ZVariable on top of the given frame. It never
		/// produces the empty stream.
		/// </summary>
		public Flowable BindAlternative(Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}
		/// <summary>
		/// Succeeds only when WfeHelper.wfeFunctorCheckExpression returns a non-null expression for
		/// the ColonArrow functor. The elements after its head (the cdr) are then matched by
		/// BindPairArguments.
		/// </summary>
		public Flowable MatchFunctorTail(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow);
			if (exp != null)
			{
				return BindPairArguments(((Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Requires exactly two elements, binding the first to XVariable and the second to
		/// YVariable. A list of length 0, 1 or 3 gives the empty stream.
		/// </summary>
		public Flowable BindPairArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Matches exactly three arguments and binds them in order to Sco, OpType and AddType. For
		/// example, (s o a) gives Sco=s, OpType=o and AddType=a, while two or four arguments fail.
		/// </summary>
		public Flowable BindTripleArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if (exp.Length() == 3)
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.Sco, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.OpType, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(KnownSymbols.AddType, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// CheckRootType gives TRUE or FALSE, and two flatmapped ifinternalfunction stages turn
		/// that into the result through labels 626/625 and then 628/627. Assume each stage picks
		/// one of its two labels by the truth of its input. Tracing either label order then shows
		/// that a TLiteral Expression ends in TRUE, and any other Expression ends in the Joint call
		/// on OpType and AddType.
		/// </summary>
		public Flowable EvaluateAlternatives(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return CheckRootType(env, globals).flatmap((InternalFunction)new ifinternalfunction(626, 625, this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(628, 627, this, env, globals));
		}

		/// <summary>
		/// Returns TRUE when RequireTypeMatch finds the first value of Expression to be of type
		/// TLiteral, and FALSE otherwise. The matched frame is discarded, because this pattern
		/// binds nothing.
		/// </summary>
		public Flowable CheckRootType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Sexp expr = (Sexp)env.lookupVariable(KnownSymbols.Expression).getHead();
			Flowable cframe = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame objFrame608_3 = PairFrame.nil;
			if (!((cframe = RequireTypeMatch(expr, PairFrame.nil, env, globals)) == KStream.theEmptyStream))
			{
				objFrame608_3 = PairFrame.nil;
				return Globals.TRUE;
			}
			else
			{
				cframe = objFrame608_3;
				return Globals.FALSE;
			}
		}

		public Flowable RequireTypeMatch(Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}
		/// <summary>
		/// Calls StringAppend on three parts in order: the AddOp token, the TostringStar rendering
		/// of Expression, and the SpaceText token.
		/// </summary>
		public Flowable BuildCollectionCall(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.StringAppend).apply(((Sexp)OperatorTokens.AddOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.Expression).crossCons(Compound.nil), (Flowable)null, globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Compound.nil))), (Flowable)null, globals);
		}
		/// <summary>
		/// Selects which of the four procedures (ids 0 to 3) apply runs. It is fixed at
		/// construction.
		/// </summary>
		int closureid = 0;
		public QueryClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Each case first matches args, which yields a frame or KStream.theEmptyStream. Only on a
		/// match does the body run, in env adjoined with that frame. Case 0 takes no arguments and
		/// uses the empty PairFrame.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable retExp = null;
			Flowable cframeN = null;
			switch (closureid)
			{
			case 3:
				cframeN = MatchSingleArgument(args, env, globals);
				if (cframeN != KStream.theEmptyStream)
				{
					retExp = ApplyComposedCall(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				break;
			case 2:
				cframeN = BindTypedArgument(args, env, globals);
				if (cframeN != KStream.theEmptyStream)
				{
					retExp = DefineAndRun(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				break;
			case 1:
				cframeN = BindTripleArguments(args, env, globals);
				if (cframeN != KStream.theEmptyStream)
				{
					retExp = EvaluateAlternatives(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				break;
			case 0:
				if (args == Compound.nil)
				{
					cframeN = PairFrame.nil;
					retExp = BuildCollectionCall(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				else
				{
					cframeN = KStream.theEmptyStream;
				}
				break;
			}
			// Mismatch fallback. When exp is CallXOperator the call fails with the empty stream. A
			// SymbolAtom exp is returned as the result. Any other exp raises
			// OutOfTheLanguageException before a reification step is recorded.
			if (cframeN == KStream.theEmptyStream)
			{
				if (exp == KnownSymbols.CallXOperator)
				{
					retExp = KStream.theEmptyStream;
				}
				else
				{
					if (exp is SymbolAtom)
					{
						retExp = exp;
					}
					else
					{
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			// Every call that does not throw is recorded here, including mismatches that returned
			// the empty stream or the symbol.
			SexpReification.addReificationStep(this, args, exp, retExp);
			return retExp;
		}
	}
	/// <summary>
	/// Holds four procedures that share one closure environment. Case 1 stores its single argument
	/// in TSelf and case 2 reads TSelf back. Case 0 returns or fills TypeKeyword, and case 3
	/// classifies the result of GetType on Expression.
	/// </summary>
	[Serializable]
	public class AccumulatorClosure : ClosureAtom
	{
		/// <summary>
		/// Branch results for ProcessAccumulation. Label 623 returns the current TypeKeyword. Label
		/// 624 stores the result of calling CalcType with no arguments into TypeKeyword and returns
		/// what setVariable returns.
		/// </summary>
		public override Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Flowable result_ = null;
			switch (label)
			{
			case 623:
				result_ = env.lookupVariable(KnownSymbols.TypeKeyword);
				break;
			case 624:
				result_ = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, (Flowable)null, globals));
				break;
			}
			return result_;
		}
		public Flowable RunEntry(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return ExecuteSequence(env, globals);
		}

		/// <summary>
		/// Calls GetType on Expression and takes its first value. If that value is a DollarChar
		/// form with no arguments, the result is DollarInteger called with no arguments. Any other
		/// value is bound to XVariable by the catch-all and returned as is. For example, a
		/// DollarChar form carrying one argument falls through and comes back unchanged.
		/// </summary>
		public Flowable ExecuteSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Sexp expr = (Sexp)env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.Expression).crossCons(Compound.nil), (Flowable)null, globals).getHead();
			Flowable cframe = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame objFrame20_3 = PairFrame.nil;
			if (!((cframe = MatchCallHead(expr, PairFrame.nil, env, globals)) == KStream.theEmptyStream))
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead());
				return env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, (Flowable)null, globals);
			}
			else
			{
				if (!((cframe = BindFrameAlternative(expr, PairFrame.nil, env, globals)) == KStream.theEmptyStream))
				{
					env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.getHead());
					return env.lookupVariable(KnownSymbols.XVariable);
				}
				else
				{
					return Globals.FALSE;
				}
			}
		}

		public Flowable BindFrameAlternative(Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, expr));
			return cframe;
		}
		/// <summary>
		/// Succeeds when WfeHelper.wfeFunctorCheckExpression accepts exp as a DollarChar form and
		/// RequireNoArguments finds its cdr empty.
		/// </summary>
		public Flowable MatchCallHead(Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.DollarChar);
			if (exp != null)
			{
				return RequireNoArguments(((Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable RequireNoArguments(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable ReadResultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.TSelf);
		}

		/// <summary>
		/// Matches exactly one argument and binds it to Me. Zero arguments, or two or more, give
		/// the empty stream.
		/// </summary>
		public Flowable BindSingleValue(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
			if ((!(exp == Compound.nil)) && (exp.cdr == Compound.nil))
			{
				cframe = cframe.addBinding(new Binding(KnownSymbols.Me, exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Assigns the value bound to Me into TSelf. This is the value that ReadResultVariable
		/// (case 2) returns when it sees the same TSelf binding.
		/// </summary>
		public Flowable StoreSingleValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
		}
		/// <summary>
		/// Applies NullQuestion to TypeKeyword and flatmaps the result into labels 624 and 623 of
		/// ifmethod. The test outcome chooses between computing and storing CalcType() and
		/// returning the stored TypeKeyword.
		/// </summary>
		public Flowable ProcessAccumulation(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), (Flowable)null, globals).flatmap((InternalFunction)new ifinternalfunction(624, 623, this, env, globals));
		}

		int closureid = 0;
		public AccumulatorClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Cases 0, 2 and 3 accept only an empty argument list, and case 1 needs exactly one
		/// argument. A mismatch reaches the same fallback as in QueryClosure: the empty stream for
		/// CallXOperator, the symbol itself, or OutOfTheLanguageException.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable retExp = null;
			Flowable cframeN = null;
			switch (closureid)
			{
			case 3:
				if (args == Compound.nil)
				{
					cframeN = PairFrame.nil;
					retExp = RunEntry(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				else
				{
					cframeN = KStream.theEmptyStream;
				}
				break;
			case 2:
				if (args == Compound.nil)
				{
					cframeN = PairFrame.nil;
					retExp = ReadResultVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				else
				{
					cframeN = KStream.theEmptyStream;
				}
				break;
			case 1:
				cframeN = BindSingleValue(args, env, globals);
				if (cframeN != KStream.theEmptyStream)
				{
					retExp = StoreSingleValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				break;
			case 0:
				if (args == Compound.nil)
				{
					cframeN = PairFrame.nil;
					retExp = ProcessAccumulation(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframeN.getHead()), globals);
				}
				else
				{
					cframeN = KStream.theEmptyStream;
				}
				break;
			}
			if (cframeN == KStream.theEmptyStream)
			{
				if (exp == KnownSymbols.CallXOperator)
				{
					retExp = KStream.theEmptyStream;
				}
				else
				{
					if (exp is SymbolAtom)
					{
						retExp = exp;
					}
					else
					{
						throw new OutOfTheLanguageException(exp);
					}
				}
			}
			SexpReification.addReificationStep(this, args, exp, retExp);
			return retExp;
		}
	}
}
