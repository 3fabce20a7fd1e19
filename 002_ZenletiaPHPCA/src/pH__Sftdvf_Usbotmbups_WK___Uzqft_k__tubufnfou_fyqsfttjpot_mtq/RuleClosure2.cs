/*
 * Runs four rule bodies over the operands bound to LeftSide and RightSide, choosing one by closure
 * id. apply matches the argument list against that body's pattern into a fresh frame, then runs
 * the body in the captured environment extended by that frame. The bodies read and define shared
 * environment variables such as Sco, LeftTypeDashed, Op1Type, Op2Type and MyType, so later steps
 * rely on earlier definitions already being in place. Branches that depend on a truth value are
 * deferred through ifinternalfunction, which calls back into ifmethod with a numeric label. When
 * matching fails, apply returns a value based on the caller's exp argument instead of a rule
 * result.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	
	/// <summary>
	/// Closure whose behaviour is fixed by closureid. Its matchers return a Frame on success or
	/// KStream.theEmptyStream on failure, and its rule bodies return a Flowable.
	/// </summary>
	[Serializable]
	public 	class RuleClosure2 : ClosureAtom
	{
		/// <summary>
		/// Branch bodies reached through ifinternalfunction: labels 969 and 970 come from
		/// EvaluateMainRule, and labels 965 to 968 come from ExpandTypeRule. An unknown label falls
		/// through the switch and returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label)
			{
				case 969 : 
					// Built from the innermost call out: ModuloOperator is applied to the list
					// (LeftSide RightSide), then AssignOperator to (LeftSide modulo-result), then
					// ArrowToken to the one-element list of that result.
					result = env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ModuloOperatorSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons( (Compound) env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
					break;
				
				case 970 : 
					// ArrowToken is applied to (LeftSide) alone and ForceType to (LeftTypeDashed
					// RightSide). PercentModuloAssign receives those two results as its argument
					// list. LeftTypeDashed must already be defined by EvaluateMainRule.
					result = env.lookupVariable(SymbolCatalog.PercentModuloAssignSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Compound) Compound.nil), (Flowable) null, globals).crossCons( (Compound) env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals);
					break;
				
				case 967 : 
					result = Globals.TRUE;
					break;
				
				case 968 : 
					// Sends Joint to the OpType value with AddType as its only argument; both
					// values are bound by BindFourArgs.
					result = MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply((Compound) env.lookupVariable(SymbolCatalog.AddTypeSymbol).crossCons((Compound) Compound.nil), (Flowable) null, globals);
					break;
				
				// Labels 965 and 966 form the first branch pair of ExpandTypeRule and only produce
				// the constants TRUE and FALSE.
				case 965 : 
					result = Globals.TRUE;
					break;
				
				case 966 : 
					result = Globals.FALSE;
					break;
				
			}
			return result;
		}
		
		/// <summary>
		/// Pattern for closure id 3. It succeeds only for a one-element list, binding that element
		/// to Tl, so args (e) give a frame with Tl = e. Empty or longer lists give the empty
		/// stream.
		/// </summary>
		public  Flowable MatchSingleArg(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = (Frame) PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.TlSymbol, (Flowable) exp.car)));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for closure id 3. The types of both sides are defined first because
		/// CheckHeadMatches and branch 970 read LeftTypeDashed. Each step is forced with
		/// forceAllSolutions before the next one runs.
		/// </summary>
		public  Flowable EvaluateMainRule(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Compound) Compound.nil), (Flowable) null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(SymbolCatalog.RightTypeSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Compound) Compound.nil), (Flowable) null, globals))).forceAllSolutions();
			// The warning receives LogmModNotZero as its only argument and is issued on every
			// call, before either branch runs.
			env.lookupVariable(SymbolCatalog.PrintWarningSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LogmModNotZeroSymbol).crossCons((Compound) Compound.nil), (Flowable) null, globals).forceAllSolutions();
			// CheckHeadMatches yields TRUE or FALSE, and ifinternalfunction then runs label 969 or
			// 970 through ifmethod with this environment.
			return CheckHeadMatches(env, globals).flatmap(new ifinternalfunction(970, 969, this, env, globals));
		}
		
		/// <summary>
		/// Only the first solution of LeftTypeDashed is tested. The result is TRUE when it is the
		/// IntegerType functor with no arguments and FALSE otherwise. The frame from the match is
		/// discarded, because only success matters here.
		/// </summary>
		public  Flowable CheckHeadMatches(Environment env, Globals globals)
		{
			Sexp head = env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).getHead();
			Flowable tmpFlw;
			Frame result = (Frame)PairFrame.nil;
			if ((tmpFlw = MatchFunctorHead(head, result, env, globals)) != KStream.theEmptyStream)
				return Globals.TRUE;
			else
			{
				tmpFlw = (Flowable)PairFrame.nil;
				return Globals.FALSE;
			}
		}
		
		/// <summary>
		/// wfeFunctorCheckExpression returns null when exp lacks the IntegerType functor. Otherwise
		/// the tail of its result is the argument list, which must be empty for a match.
		/// </summary>
		public  Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolCatalog.IntegerTypeSymbol)) != null)
				return ReturnFrameIfNil((Compound)exp.cdr, cframe, env, globals);
			
			return KStream.theEmptyStream;
		}


		/// <summary>
		/// Succeeds with the unchanged frame only for an empty argument list, so a functor applied
		/// to any argument does not match.
		/// </summary>
		public  Flowable ReturnFrameIfNil(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for closure id 2, which runs only when there are no arguments. It invokes
		/// GetExpType on the LeftSide value through MUtils.the_sexecuting with an empty argument
		/// list and returns that result.
		/// </summary>
		public  Flowable ExecuteEmptyRule(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.LeftSideSymbol)).apply(Compound.nil, (Flowable) null, globals);
		}
		
		/// <summary>
		/// Pattern for closure id 1. There must be exactly one argument, and it must pass
		/// AMHelper.isType for the Scope type; it is then bound to Sco. A single argument of
		/// another type, or a list of any other length, gives the empty stream.
		/// </summary>
		public  Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = (Frame) PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals))
					cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, (Flowable) exp.car)));
				else
					return KStream.theEmptyStream;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for closure id 1. Op1Type and Op2Type are defined before the two resolvers run,
		/// because those resolvers look them up. Both temporaries must exist before MyType combines
		/// them. MyType is assigned with setVariable rather than defined, so it must already be
		/// bound somewhere in the environment chain.
		/// </summary>
		public  Flowable ApplyBindingRule(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Compound) Compound.nil)), (Flowable) null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, ResolveFirstRule(env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(SymbolCatalog.Op2TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Compound) Compound.nil)), (Flowable) null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol, ResolveHeadRule(env, globals))).forceAllSolutions();
			// TyperHighestNumericType receives the list (TmpOp1Type TmpOp2Type) in that order, and
			// its result becomes MyType.
			env.setVariable(SymbolCatalog.MyTypeSymbol, env.lookupVariable(SymbolCatalog.TyperHighestNumericTypeSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.TmpOp2TypeSymbol).crossCons((Compound) Compound.nil)), (Flowable) null, globals)).forceAllSolutions();
			// Sends Joint to Op1Type with one argument: the result of sending Deref to MyType with
			// no arguments.
			MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.Op1TypeSymbol)).apply(MUtils.the_sexecuting(SymbolCatalog.DerefSymbol, env.lookupVariable(SymbolCatalog.MyTypeSymbol)).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Compound) Compound.nil), (Flowable) null, globals).forceAllSolutions();
			// UpdateOper receives four arguments: Sco, the left operand, its computed type, and
			// the result of calling IntegerKeyword with no arguments. The next line repeats this
			// for the right side with Op2Type.
			env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Compound) Compound.nil)))), (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply((Compound) env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.Op2TypeSymbol).crossCons((Compound) env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Compound) Compound.nil)))), (Flowable) null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
		}
		
		/// <summary>
		/// Unwraps the first solution of Op2Type. When it is the ArrowOperator functor with exactly
		/// two arguments A and B, B is returned. Any other head, including an arrow with three
		/// arguments, is bound to Z by AddFailBinding and returned unchanged.
		/// </summary>
		public  Flowable ResolveHeadRule(Environment env, Globals globals)
		{
			Sexp head = env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead();
			Flowable tmpFlw;
			Frame result = (Frame)PairFrame.nil;
			if ((tmpFlw = MatchCallFunctor(head, result, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)tmpFlw.getHead());
				return env.lookupVariable(SymbolCatalog.YSymbol);
			}
			else if ((tmpFlw = AddFailBinding(head, (Frame)PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)tmpFlw.getHead());
				return env.lookupVariable(SymbolCatalog.ZSymbol);
			}
			else
				return Globals.FALSE;
		}
		
		/// <summary>
		/// Catch-all pattern that binds the whole expression to Z in the given frame.
		/// </summary>
		public  Flowable AddFailBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, (Flowable) expr)));
			return cframe;
		}

		/// <summary>
		/// Succeeds only when the head uses the ArrowOperator functor, then hands the argument list
		/// to BindTwoArgs.
		/// </summary>
		public  Flowable MatchCallFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolCatalog.ArrowOperatorSymbol)) != null)
				return BindTwoArgs((Compound)exp.cdr, cframe, env, globals);
			
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// For the arguments (A B), binds X = A and Y = B. Any other count gives the empty stream,
		/// which sends ResolveHeadRule to its Z fallback.
		/// </summary>
		public  Flowable BindTwoArgs(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.XSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.YSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Applies the same unwrapping as ResolveHeadRule to Op1Type: Y of a two-argument
		/// ArrowOperator head, otherwise the head itself through Z.
		/// </summary>
		public  Flowable ResolveFirstRule(Environment env, Globals globals)
		{
			Sexp head = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
			Flowable tmpFlw;
			Frame result = (Frame)PairFrame.nil;
			if ((tmpFlw = MatchFirstFunctor(head, result, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)tmpFlw.getHead());
				return env.lookupVariable(SymbolCatalog.YSymbol);
			}
			else if ((tmpFlw = CreateFailFrame(head, (Frame)PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)tmpFlw.getHead());
				return env.lookupVariable(SymbolCatalog.ZSymbol);
			}
			else
				return Globals.FALSE;
		}
		
		/// <summary>
		/// Catch-all for ResolveFirstRule, binding the whole expression to Z just as AddFailBinding
		/// does.
		/// </summary>
		public  Flowable CreateFailFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, (Flowable) expr)));
			return cframe;
		}

		public  Flowable MatchFirstFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolCatalog.ArrowOperatorSymbol)) != null)
				return BindPairArgs((Compound)exp.cdr, cframe, env, globals);
			
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Same two-argument binding as BindTwoArgs, used on the Op1Type path.
		/// </summary>
		public  Flowable BindPairArgs(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.XSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.YSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Pattern for closure id 0. A list of exactly four elements binds Sco, Oper, OpType and
		/// AddType in that order; for example, (s o t a) gives Sco = s and AddType = a. Any other
		/// length fails.
		/// </summary>
		public  Flowable BindFourArgs(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = (Frame) PairFrame.nil;
			if (exp.Length() == 4)
			{
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.OperSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.OpTypeSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				cframe = (Frame) (cframe.addBinding(new Binding(SymbolCatalog.AddTypeSymbol, (Flowable) exp.car)));
				exp = exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for closure id 0. The TRUE or FALSE from CheckTypeRule passes through labels 965
		/// and 966, which only yield constants. That value then selects label 967, which returns
		/// TRUE, or label 968, which sends Joint to OpType with AddType.
		/// </summary>
		public  Flowable ExpandTypeRule(Environment env, Globals globals)
		{
			return CheckTypeRule(env, globals).flatmap(new ifinternalfunction(966, 965, this, env, globals)).flatmap(new ifinternalfunction(968, 967, this, env, globals));
		}
		
		/// <summary>
		/// The result is TRUE when the first solution of Oper passes the TLiteral type test and
		/// FALSE otherwise; the match frame is not used.
		/// </summary>
		public  Flowable CheckTypeRule(Environment env, Globals globals)
		{
			Sexp head = env.lookupVariable(SymbolCatalog.OperSymbol).getHead();
			Flowable tmpFlw;
			Frame result = (Frame)PairFrame.nil;
			if ((tmpFlw = MatchNonTypeExpr(head, (Frame)PairFrame.nil, env, globals)) != KStream.theEmptyStream)
				return Globals.TRUE;
			else
			{
				tmpFlw = (Flowable)PairFrame.nil;
				return Globals.FALSE;
			}
		}
		
		/// <summary>
		/// Succeeds, returning the given frame unchanged, when expr is of the TLiteral type; it
		/// fails with the empty stream otherwise.
		/// </summary>
		public  Flowable MatchNonTypeExpr(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env, globals))
				return KStream.theEmptyStream;
			else
				return cframe;
		}
		/// <summary>
		/// Selects which pattern and body apply runs. It is set once by the constructor, and ids 0
		/// to 3 are handled.
		/// </summary>
		int closureid = 0;

		/// <summary>
		/// The environment goes to the base class and is the one apply extends with match frames;
		/// globals is not kept.
		/// </summary>
		public RuleClosure2(int cid, Environment env, Globals globals)
			: base(env)
		{
			
			closureid = cid;
		}
		
		
		/// <summary>
		/// Matches args against the pattern for closureid and, on success, runs the body in the
		/// captured environment plus the match frame. Case 2 needs no bindings and adjoins the head
		/// of PairFrame.nil. An id outside 0 to 3 leaves tmpFlw and result null, so null is
		/// returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable tmpFlw=null;
			
			switch (closureid)
			{
				case 3 : 
					tmpFlw = MatchSingleArg(args, env, globals);
					if (tmpFlw != KStream.theEmptyStream)
					{
						result = EvaluateMainRule(env.adjoin((Frame) tmpFlw.getHead()), globals);
					}
					
					break;
				
				case 2 : 
					if (args == Compound.nil)
					{
						tmpFlw = PairFrame.nil;
						result = ExecuteEmptyRule(env.adjoin((Frame) tmpFlw.getHead()), globals);
					}
					else
						tmpFlw = KStream.theEmptyStream;
					break;
				
				case 1 : 
					tmpFlw = BindTypedArgument(args, env, globals);
					if (tmpFlw != KStream.theEmptyStream)
					{
						result = ApplyBindingRule(env.adjoin((Frame) tmpFlw.getHead()), globals);
					}
					
					break;
				
				case 0 : 
					tmpFlw = BindFourArgs(args, env, globals);
					if (tmpFlw != KStream.theEmptyStream)
					{
						result = ExpandTypeRule(env.adjoin((Frame) tmpFlw.getHead()), globals);
					}
					break;
				
			}
			// Handles a failed match. If exp is CallXOperator, the result is the empty stream. If
			// exp is any other symbol atom, exp itself is returned. Anything else raises
			// OutOfTheLanguageException carrying exp.
			if (tmpFlw == KStream.theEmptyStream)
				if (exp == SymbolCatalog.CallXOperatorSymbol)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
