/*
 * Defines a statement-expression type constructor whose execbody installs closures and state
 * variables into an environment, plus the two closure classes those entries point at. Each closure
 * atom stores a closureid at construction, and apply switches on it: it matches the arguments into
 * a frame, then runs the chosen body in the closure's environment extended by that frame. The
 * bodies share variables through that environment. Type and MyType hold type results, and TSelf
 * holds the value stored through MySelf. ToType resolves a type and forwards it to UpdateOper,
 * while GetExpType reads Type or fills it from CalcType.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	/// <summary>
	/// Closure bodies for UpdateOper (id 0), ToType (id 1), CalcType (id 2) and Trans (id 3), as
	/// created by ClassConstructor.execbody.
	/// </summary>
	[System.Serializable]
	public class CompoundFormAtom : ClosureAtom
	{
		/// <summary>
		/// Branch bodies looked up by the numeric labels handed to ifinternalfunction in
		/// RunChainedForms; an unknown label yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable _result_ = null;
			switch (label)
			{
			case 1007:
				_result_ = Globals.TRUE;
				break;
			case 1008:
				// Label 1008 applies the JointSymbol form of OpType to a one-element list holding
				// AddType, both bound by BindThreeArguments.
				_result_ = MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply(env.lookupVariable(SymbolCatalog.AddTypeSymbol).crossCons(Compound.nil), null, globals);
				break;
			case 1005:
				_result_ = Globals.TRUE;
				break;
			case 1006:
				_result_ = Globals.FALSE;
				break;
			default:
				break;
			}
			return _result_;
		}
		public Flowable MakeSingleBinding(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// Exactly one argument matches; zero or several yield the empty stream, which apply
			// treats as a failed match.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolCatalog.TlSymbol, exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable CallWithEmptyArgs(Environment env, Globals globals) {
			// Body of Trans: the bound Tl value is not read; IncDecOp is applied to a one-element
			// list holding Self.
			return env.lookupVariable(SymbolCatalog.IncDecOpSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil), null, globals);
		}
		public Flowable RunBodyNoArgs(Environment env, Globals globals) {
			// Body of CalcType: MUtils.the_sexecuting pairs GetExpTypeSymbol with the bound
			// expression, and the result is applied to an empty argument list.
			return MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.ExpressionSymbol)).apply(Compound.nil, null, globals);
		}
		public Flowable BindIfType(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				// The single argument must pass the Scope type check; otherwise the match fails
				// and apply falls back on exp.
				if (AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of ToType. Op1Type is defined from ToTypeStar applied to the expression and sco,
		/// and it must exist before TmpOp1Type because ResolveHeadForm reads its head.
		/// forceAllSolutions drives each stream so these side effects happen in this order.
		/// </summary>
		public Flowable ExecuteSteps(Environment env, Globals globals) {
			((Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, this.ResolveHeadForm(env, globals))).forceAllSolutions();
			// MyType keeps the resolved type so it is both stored and returned below.
			env.setVariable(SymbolCatalog.MyTypeSymbol, env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol)).forceAllSolutions();
			((Sexp)Compound.nil).forceAllSolutions();
			// UpdateOper (closure 0) gets sco, the raw Op1Type and the resolved type, which fits
			// its three-argument pattern in BindThreeArguments.
			env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol).crossCons(Compound.nil))), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
		}
		public Flowable ResolveHeadForm(Environment env, Globals globals) {
			// Two patterns are tried on the head of Op1Type in order. If the head is headed by the
			// arrow operator and has exactly two operands, the second operand (Y) is returned.
			// Otherwise the fallback binds the head itself as Z, so it comes back unchanged.
			Sexp expr = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
			Flowable triple_var = null;
			Frame cframe = PairFrame.nil;
			if ((triple_var = this.MatchFunctorExpression(expr, cframe, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)triple_var.getHead());
				return env.lookupVariable(SymbolCatalog.YSymbol);
			}
			else if ((triple_var = this.AddFallbackBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)triple_var.getHead());
				return env.lookupVariable(SymbolCatalog.ZSymbol);
			}
			return Globals.FALSE;
		}
		public Flowable AddFallbackBinding(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			// Matches unconditionally, which makes this the catch-all case of ResolveHeadForm.
			cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr));
			return cframe;
		}
		public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression returns null when the arrow functor check fails; on
			// success only the operands (cdr) are passed on for binding.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrowOperatorSymbol)) != null) return this.BindTwoArguments((exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Exactly two operands are required. X takes the first and is not read by
			// ResolveHeadForm, and Y takes the second.
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// The order matches the call in ExecuteSteps: scope, then operator type, then
			// additional type.
			if (exp.Length() == 3)
			{
				cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(SymbolCatalog.OpTypeSymbol, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(SymbolCatalog.AddTypeSymbol, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable RunChainedForms(Environment env, Globals globals) {
			// EvaluateTypeTest yields TRUE or FALSE. The first ifinternalfunction maps that onto
			// the constant labels 1006 and 1005, and the second maps the result onto 1008 (the
			// join) or 1007 (TRUE). The join therefore runs on only one outcome of the literal
			// test.
			return this.EvaluateTypeTest(env, globals).flatmap(new ifinternalfunction(1006, 1005, this, env, globals)).flatmap(new ifinternalfunction(1008, 1007, this, env, globals));
		}
		public Flowable EvaluateTypeTest(Environment env, Globals globals) {
			Sexp exp = env.lookupVariable(SymbolCatalog.ExpressionSymbol).getHead();
			Flowable triple_var = null;
			Frame cframe = PairFrame.nil;
			// TRUE only when the head of the bound expression passes the TLiteral type check;
			// RejectIfType returns the empty stream otherwise.
			if ((triple_var = this.RejectIfType(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
			else
			{
				triple_var = PairFrame.nil;
				return Globals.FALSE;
			}
		}
		public Flowable RejectIfType(Sexp expr, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env, globals)) return KStream.theEmptyStream;
			else return cframe;
		}
		/// <summary>
		/// Selects the body apply runs. An id outside 0 to 3 leaves both locals null, so apply
		/// returns null.
		/// </summary>
		int closureid = 0;
		public CompoundFormAtom(int cid, Environment env, Globals globals):base(env)
		{
			closureid = cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable _solution = null;
			Flowable _frame_ = null;
			switch (closureid)
			{
			case 3:
				_frame_ = MakeSingleBinding(args, env, globals);
				if (_frame_ != KStream.theEmptyStream) _solution = CallWithEmptyArgs(env.adjoin((Frame) _frame_.getHead()), globals);
				break;
			case 2:
				if (args == Compound.nil)
				{
					_frame_ = PairFrame.nil;
					_solution = RunBodyNoArgs(env.adjoin((Frame) _frame_.getHead()), globals);
				}
				else _frame_ = KStream.theEmptyStream;
				break;
			case 1:
				_frame_ = BindIfType(args, env, globals);
				if (_frame_ != KStream.theEmptyStream) _solution = ExecuteSteps(env.adjoin((Frame) _frame_.getHead()), globals);
				break;
			case 0:
				_frame_ = BindThreeArguments(args, env, globals);
				if (_frame_ != KStream.theEmptyStream) _solution = RunChainedForms(env.adjoin((Frame) _frame_.getHead()), globals);
				break;
			default:
				break;
			}
			// When the argument match fails, the outcome depends on exp. The call-operator symbol
			// gives an empty stream, any other symbol is returned as the result, and anything else
			// throws.
			if (_frame_ == KStream.theEmptyStream)
				if (exp == SymbolCatalog.CallXOperatorSymbol) _solution = KStream.theEmptyStream;
				else if (exp is SymbolAtom) _solution = exp;
				else throw new OutOfTheLanguageException(exp);
			return _solution;
		}
	}
	[System.Serializable]
	public class VariableAccessAtom : ClosureAtom
	{
		/// <summary>
		/// Label 1003 reads Type, and label 1004 stores the zero-argument result of CalcType into
		/// Type. ReadStoredValue chooses between them.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable _result_ = null;
			switch (label)
			{
			case 1003:
				_result_ = env.lookupVariable(SymbolCatalog.TypeSymbol);
				break;
			case 1004:
				_result_ = env.setVariable(SymbolCatalog.TypeSymbol, env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, null, globals));
				break;
			default:
				break;
			}
			return _result_;
		}
		public Flowable BuildSetupCall(Environment env, Globals globals) {
			// Body of ToString: StringAppend joins AddSeparator, the ToStringStar rendering of the
			// bound expression, and SpaceSeparator, in that order.
			return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(PhpLiterals.AddSeparator.crossCons(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(Compound.nil), null, globals).crossCons(PhpLiterals.SpaceSeparator.crossCons(Compound.nil))), null, globals);
		}
		public Flowable GetStoredValue(Environment env, Globals globals) {
			// Body of Clone: returns what MySelf last stored, or the nil set by DefineStateForms
			// until then.
			return env.lookupVariable(SymbolCatalog.TSelfSymbol);
		}
		public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				// Exactly one argument is bound as Me; any other count fails the match.
				cframe = cframe.addBinding(new Binding(SymbolCatalog.MeSymbol, exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable StoreValue(Environment env, Globals globals) {

			// Body of MySelf: overwrites TSelf with the single argument.
			return env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
		}
		public Flowable ReadStoredValue(Environment env, Globals globals) {
			// Body of GetExpType. NullPredicate tests Type, which DefineValueForms sets to nil,
			// and the result selects label 1003 or 1004 in ifmethod.
			return env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1004, 1003, this, env, globals));
		}
		/// <summary>
		/// Selects the body: GetExpType (id 0), MySelf (id 1), Clone (id 2), ToString (id 3). Any
		/// other id makes apply return null.
		/// </summary>
		int closureid = 0;
		public VariableAccessAtom(int cid, Environment env, Globals globals):base(env)
		{
			closureid = cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable _solution = null;
			Flowable _frame_ = null;
			switch (closureid)
			{
			case 3:
				if (args == Compound.nil)
				{
					_frame_ = PairFrame.nil;
					_solution = BuildSetupCall(env.adjoin((Frame) _frame_.getHead()), globals);
				}
				else _frame_ = KStream.theEmptyStream;
				break;
			case 2:
				if (args == Compound.nil)
				{
					_frame_ = PairFrame.nil;
					_solution = GetStoredValue(env.adjoin((Frame) _frame_.getHead()), globals);
				}
				else _frame_ = KStream.theEmptyStream;
				break;
			case 1:
				_frame_ = BindSingleValue(args, env, globals);
				if (_frame_ != KStream.theEmptyStream) _solution = StoreValue(env.adjoin((Frame) _frame_.getHead()), globals);
				break;
			case 0:
				if (args == Compound.nil)
				{
					_frame_ = PairFrame.nil;
					_solution = ReadStoredValue(env.adjoin((Frame) _frame_.getHead()), globals);
				}
				else _frame_ = KStream.theEmptyStream;
				break;
			default:
				break;
			}
			// Same failure handling as CompoundFormAtom.apply: an empty stream for the
			// call-operator symbol, the symbol itself for other symbols, otherwise an exception.
			if (_frame_ == KStream.theEmptyStream)
				if (exp == SymbolCatalog.CallXOperatorSymbol) _solution = KStream.theEmptyStream;
				else if (exp is SymbolAtom) _solution = exp;
				else throw new OutOfTheLanguageException(exp);
			return _solution;
		}
	}
	[System.Serializable]
	public class ClassConstructor : TypeConstructor
	{
		/// <summary>
		/// Binds functor to a fresh constructor. The constructor also binds
		/// VjStatementExpressionSymbol in the same environment, so both names refer to one
		/// instance.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) {
			return env.defineVariable(functor, new ClassConstructor(env, globals));
		}
		/// <summary>
		/// The order matters. DefineControlForms calls MySelf, which sets TSelf, and both are
		/// defined by DefineStateForms. CalcType and Trans are installed last because no setup step
		/// calls them.
		/// </summary>
		public override void execbody(Environment env, Globals globals) {
			this.DefineValueForms(env, globals).forceAllSolutions();
			this.DefineStateForms(env, globals).forceAllSolutions();
			this.DefineControlForms(env, globals).forceAllSolutions();
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, new CompoundFormAtom(2, env, globals));
			env.defineVariable(SymbolCatalog.TransSymbol, new CompoundFormAtom(3, env, globals));
		}
		public Flowable DefineControlForms(Environment env, Globals globals) {
			// Stores Self into TSelf through MySelf before the remaining closures are bound.
			env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.ToStringSymbol, new VariableAccessAtom(3, env, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.UpdateOperSymbol, new CompoundFormAtom(0, env, globals))).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.ToTypeSymbol, new CompoundFormAtom(1, env, globals));
		}
		public Flowable DefineStateForms(Environment env, Globals globals) {
			((Sexp)env.defineVariable(SymbolCatalog.TSelfSymbol, Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.MySelfSymbol, new VariableAccessAtom(1, env, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.MyTypeSymbol, Compound.nil)).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.CloneSymbol, new VariableAccessAtom(2, env, globals));
		}
		public Flowable DefineValueForms(Environment env, Globals globals) {
			((Sexp)env.defineVariable(SymbolCatalog.TypeSymbol, Compound.nil)).forceAllSolutions();
			return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, new VariableAccessAtom(0, env, globals));
		}
		/// <summary>
		/// Accepts exactly one operand, bound as Expression, which the closure bodies read through
		/// the environment.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolCatalog.ExpressionSymbol, exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// PostIncrementSymbol goes to the base constructor, while type and the environment binding
		/// use VjStatementExpressionSymbol.
		/// </summary>
		public ClassConstructor(Environment e, Globals g):base(SymbolCatalog.PostIncrementSymbol)
		{
			env = e;
			globals = g;
			this.type = SymbolCatalog.VjStatementExpressionSymbol;
			e.defineVariable(SymbolCatalog.VjStatementExpressionSymbol, this);
		}
	}
}
