/*
 * Implements a language construct whose functor is PostDecrementSymbol and whose type is
 * VjStatementExpressionSymbol. RuleTypeConstructor.match binds the single operand to Expression.
 * execbody then fills the instance environment with state (Type, TSelf, MyType) and with
 * StateClosure and RuleClosure5 objects, each of which runs the body chosen by its integer id. All
 * closures share that environment, so a value one closure stores can be read by the others.
 * GetExpType returns Type and, while Type is nil, fills it through CalcType. ToType converts
 * Expression's type for a scope, stores the resolved form in MyType and reports it to UpdateOper.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.matcher;
using Utilities = Zenletia.Kablok.Runtime.matcher.MUtils;
using PMF = Zenletia.Kablok.Runtime.matcher.PredicatesMatchFunctions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	/// <summary>
	/// Closure family for the computed operations, as bound in RuleTypeConstructor: closureid 0 is
	/// UpdateOper, 1 is ToType, 2 is CalcType and 3 is Trans. Each call adjoins a frame of argument
	/// bindings in front of the captured instance environment, so a body sees both its arguments
	/// and the instance state.
	/// </summary>
	[Serializable]
	public class RuleClosure5 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Runs the branch bodies for the labels given to the ifinternalfunction objects built in
		/// CheckLiteralExpression; each of those objects holds two labels and calls back here with
		/// one of them. Labels 1011 and 1013 yield TRUE, 1012 yields FALSE, 1014 applies Joint, and
		/// an unknown label yields null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			switch (label) {
				case 1013:
					ret = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				case 1014:
					// Looks up Joint on the OpType value bound by MatchThreeArguments and applies
					// it to the one-element list (AddType).
					ret = Utilities.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply(
						env.lookupVariable(SymbolCatalog.AddTypeSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable), null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals);
					break;
				case 1011:
					ret = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				case 1012:
					ret = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				default:
					break;
			}
			;
			return ret;
		}
		/// <summary>
		/// Dispatches on closureid. The matcher for that id returns either a frame of argument
		/// bindings or the empty stream, and the body runs only on a match, in this.env extended by
		/// that frame.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable elframe = null;
			switch (closureid) {
				case 3:
					elframe = MatchTlArgument(args, this.env, globals);
					if (elframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						ret = ApplyIncDecToSelf(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					break;
				case 2:
					// CalcType accepts only an empty argument list; any argument sets elframe to
					// the empty stream and sends control to the fallback below.
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						elframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						ret = ExecuteGetExpType(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					} else elframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					elframe = MatchScopedArgument(args, this.env, globals);
					if (elframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						ret = ComputeMyType(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					break;
				case 0:
					elframe = MatchThreeArguments(args, this.env, globals);
					if (elframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						ret = CheckLiteralExpression(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					break;
				default:
					break;
			}
			;
			// Fallback for unmatched arguments. If exp is the CallX operator symbol, the result is
			// the empty stream; any other symbol is returned as is; anything else raises
			// OutOfTheLanguageException. For example, closureid 3 called with two arguments fails
			// MatchTlArgument and ends here.
			if (elframe == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				if (exp == SymbolCatalog.CallXOperatorSymbol)
					ret = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					ret = exp;
				else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			;
			return ret;
		}
		/// <summary>
		/// Matches exactly one argument: a non-nil list whose cdr is nil. That argument is bound to
		/// Tl in a fresh frame; zero arguments, or two or more, give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTlArgument(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.TlSymbol, (exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)));
				return frame;
			} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Trans body: applies the IncDecOp value to the list (Self), with both names resolved
		/// through the environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyIncDecToSelf(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable(SymbolCatalog.IncDecOpSymbol).apply(
			env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable),
			null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals);
		}
		/// <summary>
		/// CalcType body: invokes GetExpType on the value bound to Expression with no arguments, so
		/// this instance's type is the type its operand reports.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteGetExpType(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return Utilities.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.ExpressionSymbol)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals);
		}
		/// <summary>
		/// Matches one argument that AMHelper.isType accepts as a Scope and binds it to Sco. One
		/// argument of another type, or any other count, yields the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchScopedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals))
					frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ScoSymbol, (exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return frame;
			} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// ToType body, run in order. It binds Op1Type to ToType* applied to (Expression, Sco). It
		/// then binds TmpOp1Type to the result of ResolveOp1Type, which reads Op1Type and so must
		/// follow it. That value is assigned to MyType and passed to UpdateOper, and MyType is
		/// returned. Each step is forced at once so that later lookups see its effect.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeMyType(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(
			env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(
			env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)),
			null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, ResolveOp1Type(env, globals))).forceAllSolutions();
			// setVariable assigns rather than defines, so it depends on the MyType binding created
			// as nil in DefineSelfState.
			env.setVariable(SymbolCatalog.MyTypeSymbol, env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			// UpdateOper is RuleClosure5 id 0 and needs exactly three arguments: here Sco, the raw
			// Op1Type and the resolved TmpOp1Type.
			env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(
			env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(
			env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(
			env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol).crossCons(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)))
			, null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals).forceAllSolutions();
			return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
		}
		/// <summary>
		/// Reduces the head of Op1Type. An arrow-operator form with exactly two operands yields its
		/// second operand, bound as Y; anything else yields the head itself, bound as Z. For
		/// example, a head of the form arrow(a, b) gives b, while a plain t gives t.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveOp1Type(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
			
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable melframe = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Each match result is adjoined to env so that the bound name can be read back with
			// lookupVariable.
			if ((melframe = MatchArrowOperator(expr, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin(melframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
				return env.lookupVariable(SymbolCatalog.YSymbol);
			} else if ((melframe = BindZ(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin(melframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame);
				return env.lookupVariable(SymbolCatalog.ZSymbol);
			} else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			
		}
		/// <summary>
		/// Binds the whole expression to Z in the given frame and returns that frame; it has no
		/// failure case.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindZ(
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ZSymbol, expr as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
			return cframe;
		}
		/// <summary>
		/// Checks through WfeHelper.wfeFunctorCheckExpression that exp has ArrowOperatorSymbol as
		/// its functor. A non-null result is cast to Compound, and its cdr, the operand list, goes
		/// to BindArrowOperands.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArrowOperator(
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrowOperatorSymbol)) != null)
				return BindArrowOperands(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the first operand to X and the second to Y only when there are exactly two. One or
		/// three operands give the empty stream, which makes ResolveOp1Type fall through to BindZ.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArrowOperands(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.XSymbol, exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.YSymbol, exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
				exp = exp.cdr;
				return cframe;
			} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// UpdateOper matcher: requires exactly three arguments and binds them in order to Sco,
		/// OpType and AddType. For the call in ComputeMyType, OpType receives Op1Type and AddType
		/// receives TmpOp1Type.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThreeArguments(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp.Length() == 3)
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ScoSymbol, exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
				exp = exp.cdr;
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.OpTypeSymbol, exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
				exp = exp.cdr;
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.AddTypeSymbol, exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
				exp = exp.cdr;
				return frame;
			} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// UpdateOper body: tests whether Expression is a literal, then passes that TRUE or FALSE
		/// through two ifinternalfunction steps in turn, first labels 1012/1011, then 1014/1013.
		/// The second step chooses between returning TRUE and applying Joint of OpType to AddType.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckLiteralExpression(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return IsLiteralExpression(env, globals).flatmap(
			new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1012, 1011, this, env, globals)).flatmap(
			new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1014, 1013, this, env, globals));
		}
		/// <summary>
		/// Returns TRUE when the head of Expression passes the TLiteral check in MatchLiteral,
		/// otherwise FALSE; the frame MatchLiteral returns is not kept.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsLiteralExpression(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.ExpressionSymbol).getHead();
			
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable mfelframe = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame tframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((mfelframe = MatchLiteral(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			} else {
				mfelframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			};
			
		}
		/// <summary>
		/// Returns the unchanged frame when AMHelper.isType accepts expr as a TLiteral, otherwise
		/// the empty stream; it binds nothing.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteral(
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env, globals))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return cframe;
		}
		private int closureid = 0;
		/// <summary>
		/// Only the environment is captured, through the base class; apply extends it on every
		/// call.
		/// </summary>
		public RuleClosure5(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
			closureid = cid;
		}
	}
	/// <summary>
	/// Closure family for the state accessors, as bound in RuleTypeConstructor: closureid 0 is
	/// GetExpType, 1 is MySelf, 2 is Clone and 3 is ToString. They read and write Type and TSelf in
	/// the shared instance environment.
	/// </summary>
	[Serializable]
	public class StateClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Branch bodies for the ifinternalfunction built in GetOrCalcType. Label 1009 returns the
		/// stored Type; label 1010 calls CalcType with no arguments, stores the result in Type, and
		/// returns what setVariable gives back.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			switch (label) {
				case 1009:
					ret = env.lookupVariable(SymbolCatalog.TypeSymbol);
					break;
				case 1010:
					ret = env.setVariable(SymbolCatalog.TypeSymbol, env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(
						Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals));
					break;
				default:
					break;
			}
			;
			return ret;
		}
		/// <summary>
		/// Same dispatch scheme as RuleClosure5.apply: ids 0, 2 and 3 accept only an empty argument
		/// list, and id 1 needs exactly one argument.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable elframe = null;
			switch (closureid) {
				case 3:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						elframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						ret = DescribeExpression(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					} else elframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 2:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						elframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						ret = GetTSelf(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					} else elframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					// MySelf: the single argument is bound to Me, and SetTSelf then copies it into
					// TSelf.
					elframe = MatchMeArgument(args, this.env, globals);
					if (elframe != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						ret = SetTSelf(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					break;
				case 0:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
						elframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						ret = GetOrCalcType(this.env.adjoin(elframe.getHead() as Zenletia.Kablok.Runtime.evaluator.environments.Frame), globals);
					} else elframe = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				default:
					break;
			}
			;
			// For unmatched arguments, the CallX operator symbol yields the empty stream, any
			// other symbol is returned as is, and anything else raises OutOfTheLanguageException.
			if (elframe == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				if (exp == SymbolCatalog.CallXOperatorSymbol)
					ret = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					ret = exp;
				else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			;
			return ret;
		}
		/// <summary>
		/// ToString body: calls StringAppend on a three-element list holding, in order, the
		/// SubtractSeparator literal, ToString* applied to Expression, and the SpaceSeparator
		/// literal.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DescribeExpression(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpLiterals.SubtractSeparator).crossCons(
			env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(
			env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable), null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals).crossCons(
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpLiterals.SpaceSeparator).crossCons(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable))),
			null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals);
		}
		/// <summary>
		/// Clone body: returns the current TSelf, which is nil until MySelf stores a value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetTSelf(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable(SymbolCatalog.TSelfSymbol);
		}
		/// <summary>
		/// Matches exactly one argument and binds it to Me; nil or a longer list yields the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchMeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.MeSymbol, (exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)));
				return frame;
			} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Assigns Me to the existing TSelf binding created in DefineSelfState.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetTSelf(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
		}
		/// <summary>
		/// GetExpType body: applies NullPredicate to (Type) and passes the answer to an
		/// ifinternalfunction with labels 1010 and 1009. ifmethod therefore decides between
		/// computing Type through CalcType and returning the stored Type. Type starts as nil in
		/// DefineTypeState.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetOrCalcType(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)
			, null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals).flatmap(
			new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1010, 1009, this, env, globals));
		}
		private int closureid = 0;
		public StateClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
			closureid = cid;
		}
	}
	/// <summary>
	/// Type constructor for the construct. Each instance matches one operand and, in execbody,
	/// builds the state and closures that give it its operations.
	/// </summary>
	[Serializable]
	public class RuleTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
		/// <summary>
		/// Binds functor in env to a new instance; the constructor also binds
		/// VjStatementExpressionSymbol to that same instance.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor,
				Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return env.defineVariable(functor, new RuleTypeConstructor(env, globals));
		}
		/// <summary>
		/// Order matters here. DefineSelfState must run before DefineOperations, because
		/// DefineOperations immediately calls MySelf and writes TSelf. Type must exist before
		/// GetExpType is used. CalcType and Trans are bound last; the closures resolve names only
		/// when called, so these bindings need to exist just before the first call.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			DefineTypeState(env, globals).forceAllSolutions();
			DefineSelfState(env, globals).forceAllSolutions();
			DefineOperations(env, globals).forceAllSolutions();
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, new RuleClosure5(2, env, globals));
			env.defineVariable(SymbolCatalog.TransSymbol, new RuleClosure5(3, env, globals));
		}
		/// <summary>
		/// Stores Self into TSelf by calling MySelf with (Self), then binds ToString, UpdateOper
		/// and ToType. At this point Self must be resolvable in env and MySelf must already be
		/// bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineOperations(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable),
				null as Zenletia.Kablok.Runtime.evaluator.streams.Flowable, globals).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.ToStringSymbol, new StateClosure(3, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.UpdateOperSymbol, new RuleClosure5(0, env, globals))).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.ToTypeSymbol, new RuleClosure5(1, env, globals));
		}
		/// <summary>
		/// Creates TSelf and MyType as nil, and binds MySelf and Clone, the StateClosure ids 1 and
		/// 2 that write and read TSelf.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSelfState(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.TSelfSymbol, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.MySelfSymbol, new StateClosure(1, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.MyTypeSymbol, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.CloneSymbol, new StateClosure(2, env, globals));
		}
		/// <summary>
		/// Creates Type as nil, the value GetExpType tests before calling CalcType, then binds
		/// GetExpType.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeState(
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.TypeSymbol, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, new StateClosure(0, env, globals));
		}
		/// <summary>
		/// Matches a single operand and binds it to Expression, which the closures read; an empty
		/// list, or two or more operands, give the empty stream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ExpressionSymbol, (exp.car as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)));
				return frame;
			} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Passes PostDecrementSymbol to the base class as the functor, stores env and globals, and
		/// records VjStatementExpressionSymbol as the type.
		/// </summary>
		public RuleTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e,
			Zenletia.Kablok.Runtime.evaluator.Globals g) : base(SymbolCatalog.PostDecrementSymbol) {
			this.env = e;
			this.globals = g;
			this.type = SymbolCatalog.VjStatementExpressionSymbol;
			e.defineVariable(SymbolCatalog.VjStatementExpressionSymbol, this);
		}
	}
}
