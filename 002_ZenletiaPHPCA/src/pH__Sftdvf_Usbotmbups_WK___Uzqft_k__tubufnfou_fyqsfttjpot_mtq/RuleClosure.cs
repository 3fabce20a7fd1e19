/*
 * Implements four callable rule closures, chosen by the closure id given at construction. apply
 * checks the argument list's shape, binds the arguments in a new frame adjoined to the captured
 * environment, then runs the matching body: type concatenation for one side pair, expression
 * typing, scoped operand typing, or an operator literal test. Conditional steps go through
 * ifinternalfunction objects whose integer labels select a branch body in ifmethod. When the
 * arguments do not match, the outcome depends on the caller's exp value: an empty stream, the
 * symbol itself, or an exception.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
	[System.Serializable]
	public class RuleClosure : ClosureAtom {
		/// <summary>
		/// Evaluates the branch body for a label. The labels come in pairs passed to
		/// ifinternalfunction: 909/910 and 911/912 from BuildPairsStream, 905/906 and 907/908 from
		/// ResolveFlatMapBranches. An unknown label returns null.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label)
			{
				case 911 :
					// Applies the arrow operator to an assignment that stores LeftSide
					// concatenated with RightSide back into LeftSide.
					result = env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.StrConcatSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
					break;
				case 912 :
					// Applies the percent-plus-assign operator to LeftSide and RightSide, each
					// wrapped by the force-type operator with the string operator's result as the
					// target type.
					result = env.lookupVariable(SymbolCatalog.PercentPlusAssignSymbol).apply(env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.StringOperatorSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.StringOperatorSymbol).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
					break;
				case 909 :
					result = Globals.FALSE;
					break;
				case 910 :
					// Compares RightType with the value of the string operator, called with no
					// arguments. Its paired label 909 yields FALSE instead.
					result = env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.RightTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.StringOperatorSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
					break;
				case 907 :
					result = Globals.TRUE;
					break;
				case 908 :
					// Looks up, through MUtils.the_sexecuting, what JointSymbol names on the
					// OpType value, then applies it to a one-element list holding AddType.
					result = MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply(env.lookupVariable(SymbolCatalog.AddTypeSymbol).crossCons(Compound.nil), null, globals);
					break;
				case 905 :
					result = Globals.TRUE;
					break;
				case 906 :
					result = Globals.FALSE;
					break;
			}
			return result;
		}
/// <summary>
/// Accepts exactly one argument and binds it to TlSymbol. For an empty list, or a list of two or
/// more, it returns the empty stream, which apply treats as a mismatch.
/// </summary>
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
				{
					cframe = cframe.addBinding(new Binding(SymbolCatalog.TlSymbol,(Flowable)exp.car));
					return cframe;
				}
				return KStream.theEmptyStream;
			}
/// <summary>
/// Stores the types of LeftSide and RightSide as LeftTypeDashed and RightType. The two defines are
/// forced before the return line, because labels 910 and 912 read these variables.
/// </summary>
public Flowable BuildPairsStream(Environment env, Globals globals)
			{
				((Sexp)env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol,env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals))).forceAllSolutions();
				((Sexp)env.defineVariable(SymbolCatalog.RightTypeSymbol,env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil),null,globals))).forceAllSolutions();
				// Tests whether the left type equals the string operator's value, then maps that
				// result through two label pairs. 910/909 yields either the right-type test or
				// FALSE; 912/911 then picks between the percent-plus-assign form and the
				// concatenate-and-assign form.
				return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.StringOperatorSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(910,909,this,env,globals)).flatmap(new ifinternalfunction(912,911,this,env,globals));
			}
/// <summary>
/// Takes no parameters. It applies the GetExpTypeSymbol callable, found on the LeftSide value, to
/// an empty argument list.
/// </summary>
public Flowable ExecuteWithEnvironmentArg(Environment env, Globals globals)
			{
				return MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol,env.lookupVariable(SymbolCatalog.LeftSideSymbol)).apply(Compound.nil,null,globals);
			}
public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
				{
					// The single argument must satisfy AMHelper.isType for ScopeSymbol; otherwise
					// the empty stream signals a mismatch to apply.
					if(AMHelper.isType(SymbolCatalog.ScopeSymbol,exp.car,env,globals))
					cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol,(Flowable)exp.car));else return KStream.theEmptyStream;
					return cframe;
				}
				return KStream.theEmptyStream;
			}
/// <summary>
/// Computes the operand types of LeftSide and RightSide in the scope bound to Sco. For each side,
/// the Tmp variable holds the second element Y of an arrow-shaped type, or the whole type
/// otherwise. Order matters: each Tmp define reads the Op type defined just before it.
/// </summary>
public Flowable ComputeRuleBindings(Environment env, Globals globals)
			{
				((Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol,env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
				((Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol,SelectAltSolutionBranch(env,globals))).forceAllSolutions();
				((Sexp)env.defineVariable(SymbolCatalog.Op2TypeSymbol,env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
				((Sexp)env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol,SelectSolutionBranch(env,globals))).forceAllSolutions();
				// MyType is set rather than defined. It receives the string keyword value, which
				// is also what the method returns after the two UpdateOper calls.
				env.setVariable(SymbolCatalog.MyTypeSymbol,env.lookupVariable(SymbolCatalog.StringKeywordSymbol).apply(Compound.nil,null,globals)).forceAllSolutions();
				((Sexp)Compound.nil).forceAllSolutions();
				// Records the left operand's type in the Sco scope, passing the string keyword as
				// the last argument; the next line does the same for the right operand.
				env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.StringKeywordSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)))),null,globals).forceAllSolutions();
				env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op2TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.StringKeywordSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)))),null,globals).forceAllSolutions();
				return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
			}
/// <summary>
/// Example: if the head of Op2Type is an arrow form with operands a and b, the result is b. Any
/// other head goes to AddGoalFrame, which binds it to Z, so the head itself is returned.
/// </summary>
public Flowable SelectSolutionBranch(Environment env, Globals globals)
			{
				Sexp exp = env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead();
				Flowable cstream = null;
				Frame cframe = PairFrame.nil;
				if ((cstream = CheckFunctorExpression(exp,cframe,env,globals)) != KStream.theEmptyStream)
				{
					// adjoin builds a new environment holding the matched frame. The reassignment
					// only affects the following lookup.
					env = env.adjoin((Frame) cstream.getHead());
					return env.lookupVariable(SymbolCatalog.YSymbol);
				}
				else if ((cstream = AddGoalFrame(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
				{
					env = env.adjoin((Frame) cstream.getHead());
					return env.lookupVariable(SymbolCatalog.ZSymbol);
				}
				else
				return Globals.FALSE;
			}
/// <summary>
/// Binds the whole expression to Z and returns a non-empty frame for any input.
/// </summary>
public Flowable AddGoalFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
			{
				cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol,(Flowable)expr));
				return cframe;
			}
/// <summary>
/// WfeHelper.wfeFunctorCheckExpression returns null when exp is not an ArrowOperatorSymbol form; in
/// that case the empty stream is returned. Otherwise the form's operands (its cdr) are passed on to
/// be bound.
/// </summary>
public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrowOperatorSymbol))!=null)
				return BindTwoArguments(((Compound)exp).cdr, cframe, env, globals);else return KStream.theEmptyStream;
			}
/// <summary>
/// Requires exactly two operands, binding the first to X and the second to Y. For example, the
/// operand list (a b) gives X=a and Y=b, while (a) or (a b c) gives the empty stream.
/// </summary>
public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if (exp.Length() == 2)
				{
					cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					return cframe;
				}
				else
				return KStream.theEmptyStream;
			}
/// <summary>
/// Works the same way as SelectSolutionBranch, but reads Op1Type and uses the Alt helpers.
/// </summary>
public Flowable SelectAltSolutionBranch(Environment env, Globals globals)
			{
				Sexp exp = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
				Flowable cstream = null;
				Frame cframe = PairFrame.nil;
				if ((cstream = CheckAltFunctorExpression(exp,cframe,env,globals)) != KStream.theEmptyStream)
				{
					env = env.adjoin((Frame) cstream.getHead());
					return env.lookupVariable(SymbolCatalog.YSymbol);
				}
				else if ((cstream = AddAltGoalFrame(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
				{
					env = env.adjoin((Frame) cstream.getHead());
					return env.lookupVariable(SymbolCatalog.ZSymbol);
				}
				else
				return Globals.FALSE;
			}
public Flowable AddAltGoalFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
			{
				cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol,(Flowable)expr));
				return cframe;
			}
public Flowable CheckAltFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrowOperatorSymbol))!=null)
				return BindAltTwoArguments(((Compound)exp).cdr, cframe, env, globals);else return KStream.theEmptyStream;
			}
public Flowable BindAltTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if (exp.Length() == 2)
				{
					cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					return cframe;
				}
				else
				return KStream.theEmptyStream;
			}
/// <summary>
/// Binds exactly four arguments, in order, to Sco, Oper, OpType and AddType. Any other length gives
/// the empty stream.
/// </summary>
public Flowable BindFourArguments(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if (exp.Length() == 4)
				{
					cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding(new Binding(SymbolCatalog.OperSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding(new Binding(SymbolCatalog.OpTypeSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding(new Binding(SymbolCatalog.AddTypeSymbol,(Flowable)exp.car));
					exp = exp.cdr;
					return cframe;
				}
				return KStream.theEmptyStream;
			}
/// <summary>
/// CheckIsTypeBranch gives TRUE or FALSE, and 906/905 choose FALSE or TRUE from it. Then 908/907
/// choose between calling the Joint operation on OpType with AddType, or TRUE.
/// </summary>
public Flowable ResolveFlatMapBranches(Environment env, Globals globals)
			{
				return CheckIsTypeBranch(env,globals).flatmap(new ifinternalfunction(906,905,this,env,globals)).flatmap(new ifinternalfunction(908,907,this,env,globals));
			}
/// <summary>
/// Returns TRUE when the head of Oper satisfies the TLiteralSymbol type check, and FALSE otherwise.
/// </summary>
public Flowable CheckIsTypeBranch(Environment env, Globals globals)
			{
				Sexp exp = env.lookupVariable(SymbolCatalog.OperSymbol).getHead();
				Flowable cstream = null;
				Frame cframe = PairFrame.nil;
				if ((cstream = CheckNotTypeFrame(exp,PairFrame.nil,env,globals))
				!= KStream.theEmptyStream)
				return Globals.TRUE;
				else
				{
					cstream = PairFrame.nil;
					return Globals.FALSE;
				}
			}
/// <summary>
/// Returns the given frame when expr is of TLiteralSymbol type, and the empty stream when it is
/// not.
/// </summary>
public Flowable CheckNotTypeFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
			{
				if (!AMHelper.isType(SymbolCatalog.TLiteralSymbol,expr,env,globals))
				return KStream.theEmptyStream;
				else
				return cframe;
			}
		/// <summary>
		/// Chooses which body apply runs: 0 for four arguments, 1 for one scope argument, 2 for no
		/// arguments, 3 for one argument.
		/// </summary>
		private int closureid = 0;
		public RuleClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// args is the evaluated argument list. exp is the calling expression, used only to decide
		/// what to return when the arguments do not match.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			 Flowable result = null,aux = null;
			switch (closureid)
			{
				case 3 :
					aux=
					BindSingleArgument(args, env, globals);
					if (aux != KStream.theEmptyStream)
					result = BuildPairsStream(env.adjoin((Frame) aux.getHead()),globals);
				break;
				case 2 :
					// Closure 2 takes no arguments. An empty frame is adjoined so the body runs in
					// a fresh scope over the captured environment.
					if (args == Compound.nil){
							aux=
						PairFrame.nil;
						result = ExecuteWithEnvironmentArg(env.adjoin(
						(Frame) aux.getHead()),globals);
					}else aux = KStream.theEmptyStream;
				break;
				case 1 :
					aux=
					BindTypedArgument(args, env, globals);
					if (aux != KStream.theEmptyStream)
					result = ComputeRuleBindings(env.adjoin((Frame) aux.getHead()),globals);
				break;
				case 0 :
					aux=
					BindFourArguments(args, env, globals);
					if (aux != KStream.theEmptyStream)
					result = ResolveFlatMapBranches(env.adjoin((Frame) aux.getHead()),globals);
				break;
			}
			// A mismatch in arity or type gives the empty stream when exp is CallXOperatorSymbol,
			// and returns exp when it is any other symbol. Any other kind of exp raises
			// OutOfTheLanguageException.
			if (aux == KStream.theEmptyStream)
			if(exp == SymbolCatalog.CallXOperatorSymbol)result = KStream.theEmptyStream;
			else
			if(exp is SymbolAtom)result = exp;
			else throw new OutOfTheLanguageException(exp);
			// For a closure id outside 0 to 3, aux stays null and null is returned.
			return result;
		}
	}
}
