/*
 * Implements four closure bodies for a Kablok runtime that inspect the types of expressions bound
 * to LeftSide and RightSide and build or update type expressions from them. The constructor stores
 * an id, and apply uses it to pick one argument binder: BindSingleArgument, BindIfType,
 * BindFourArgs, or a check for no arguments. When the binder returns a Frame, apply adjoins it to
 * the closure environment and runs the matching body: SplitSequence, CompileTwoArmRule,
 * ApplyFourArgRule or SolveDefaultBranch. The bodies build TRUE/FALSE streams and chain them with
 * flatmap into ifinternalfunction objects, which call back into ifmethod by label, and into
 * GenericInternalFunction objects, which call back into call by label. Helpers share results only
 * through variables defined in the environment, such as LeftTypeDashed, Op1Type and MyType, so a
 * body must define a variable before the helpers that read it run.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
/// <summary>
/// A ClosureAtom whose behaviour depends on closureid; the environment it captures is passed to the
/// base constructor and read as env in apply.
/// </summary>
[System.Serializable()]
public class ConditionalClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
#region "ifmethodwithclosures"
/// <summary>
/// Runs one branch body for an ifinternalfunction. Each ifinternalfunction built in this class
/// receives two of these labels, one per branch, and env and globals are the values captured when
/// it was created; a label with no case returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	switch(label){
		// Used by SplitSequence: applies ArrowToken to an Assign applied to LeftSide and the
		// result of Plus on (LeftSide RightSide). Each crossCons chain ends in Compound.nil and
		// builds the argument list for apply.
		case 927:
		ret = (env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.PlusOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// The other SplitSequence branch: applies PercentPlusAssign to two arguments, ArrowToken
		// applied to LeftSide, and ForceType applied to (LeftTypeDashed RightSide).
		case 928:
		ret = (env.lookupVariable(SymbolCatalog.PercentPlusAssignSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// Paired with 926 in SplitSequence; together they form a short-circuit AND, and this
		// branch yields FALSE without testing the right side.
		case 925:
		ret = (Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
		break;
		// The branch that goes on to test whether the head of RightType is VjNumericType.
		case 926:
		ret = (IsRightListAtom(env,globals));
		break;
		// Paired with 924 for the right operand in CompileTwoArmRule: IntegerKeyword applied to no
		// arguments.
		case 923:
		ret = (env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// Builds the type value ArrayKeyword applied to one argument, EmptyKeyword applied to no
		// arguments. 922 and 920 build the same value.
		case 924:
		ret = (env.lookupVariable(SymbolCatalog.ArrayKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.EmptyKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// Paired with 922 for the left operand in CompileTwoArmRule; the same IntegerKeyword call
		// as 923.
		case 921:
		ret = (env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		case 922:
		ret = (env.lookupVariable(SymbolCatalog.ArrayKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.EmptyKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// Paired with 920 when CompileTwoArmRule computes MyType: DoubleKeyword applied to no
		// arguments.
		case 919:
		ret = (env.lookupVariable(SymbolCatalog.DoubleKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		case 920:
		ret = (env.lookupVariable(SymbolCatalog.ArrayKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.EmptyKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// Paired with 918 in ApplyFourArgRule; this branch returns TRUE without running Joint.
		case 917:
		ret = (Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
		break;
		// Runs the Joint action of OpType with the single argument AddType; both values come from
		// the frame bound by BindFourArgs.
		case 918:
		ret = (MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply(env.lookupVariable(SymbolCatalog.AddTypeSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
		break;
		// 915 and 916 are attached straight to the TRUE/FALSE result of TestAtomSymbol, so they
		// flip it: this branch gives TRUE and 916 gives FALSE.
		case 915:
		ret = (Zenletia.Kablok.Runtime.evaluator.Globals.TRUE);
		break;
		case 916:
		ret = (Zenletia.Kablok.Runtime.evaluator.Globals.FALSE);
		break;
	}
	return ret;
}
#endregion
#region "internalfunction130"
/// <summary>
/// Binder for closureid 3. It accepts exactly one argument, meaning exp is not nil and its cdr is
/// nil, and binds that argument to Tl. Any other count returns theEmptyStream, which apply treats
/// as a failed match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
		frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.TlSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
return frame;
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "internalfunction131"
/// <summary>
/// Body for closureid 3. It first defines LeftTypeDashed as GetType of LeftSide and RightType as
/// GetType of RightSide, forcing each result. Both must exist before IsAtomHead and IsRightListAtom
/// read them, so the return line has to come after these two statements.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SplitSequence (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
	((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.RightTypeSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
	// The chain reads: if the head of LeftTypeDashed is VjNumericType, test RightType (926),
	// otherwise FALSE (925). The TRUE/FALSE result then picks between the 928 and 927 expressions
	// in ifmethod. Example: if both heads are VjNumericType, the chain reaches TRUE and the branch
	// paired with it is taken.
	return (IsAtomHead(env,globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(926, 925, this, env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(928, 927, this, env, globals)));
}
#endregion
#region "auxiliarylambdamethod135"
/// <summary>
/// Reduces a pattern match to a boolean stream. Only the head (first solution) of the
/// LeftTypeDashed stream is tested, and the frame MatchAtomType returns is thrown away.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsAtomHead (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchAtomType(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
	}
	else {
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
#endregion
#region "auxiliarymethod136"
/// <summary>
/// Succeeds, returning cframe unchanged, when AMHelper.isType accepts expr as VjNumericType;
/// otherwise returns theEmptyStream. It binds no variables.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAtomType (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((!AMHelper.isType(SymbolCatalog.VjNumericTypeSymbol, expr, env, globals))) {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
	else {
		return cframe;
}
}
#endregion
#region "auxiliarylambdamethod141"
/// <summary>
/// Same test as IsAtomHead but on the head of RightType. SplitSequence only reaches it, through
/// ifmethod 926, after the left side has passed.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsRightListAtom (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.RightTypeSymbol).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchRightListAtom(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
	}
	else {
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
#endregion
#region "auxiliarymethod142"
/// <summary>
/// Same check as MatchAtomType. It is kept separate so the right-side test has its own matcher.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRightListAtom (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((!AMHelper.isType(SymbolCatalog.VjNumericTypeSymbol, expr, env, globals))) {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
	else {
		return cframe;
}
}
#endregion
#region "internalfunction143"
/// <summary>
/// Body for closureid 2, run only when apply gets no arguments. It runs the GetExpType action of
/// LeftSide with an empty argument list, and LeftSide is found in the captured environment because
/// the adjoined frame adds no bindings.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveDefaultBranch (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return (MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.LeftSideSymbol)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals));
}
#endregion
#region "internalfunction144"
/// <summary>
/// Binder for closureid 1. It needs exactly one argument, and AMHelper.isType must accept it as
/// ScopeSymbol; it is then bound to Sco. A wrong count or a wrong type both yield theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindIfType (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
		if ((AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals))) {
			frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ScoSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
}
	else {
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
return frame;
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "internalfunction147"
/// <summary>
/// Body for closureid 1, with Sco bound. It defines Op1Type and Op2Type as ToTypeStar of LeftSide
/// and of RightSide under Sco. After each one it defines TmpOp1Type through DispatchRewrite and
/// TmpOp2Type through SelectFrame, which read Op1Type and Op2Type, so each must be defined before
/// its reader runs.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CompileTwoArmRule (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
	((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, (DispatchRewrite(env, globals)))).forceAllSolutions();
	((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.Op2TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals))).forceAllSolutions();
	((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol, (SelectFrame(env, globals)))).forceAllSolutions();
	// MyType is set to the ArrayKeyword(EmptyKeyword) value when either operand type dereferences
	// to an ArrayKeyword functor, and to DoubleKeyword otherwise. TestHeadMatch checks Op1Type,
	// and call label 1 (ResolveFalseBranch) checks Op2Type only when the first test gave FALSE.
	// The result then goes through ifinternalfunction 920/919.
	env.setVariable(SymbolCatalog.MyTypeSymbol, TestHeadMatch(env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new GenericInternalFunction(this, 1, new object[] { env, globals }))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(920, 919, this, env, globals)))).forceAllSolutions();
	// Runs the Joint action of Op1Type with one argument, the value produced by the Deref action
	// of MyType. The result is forced and discarded, so this line runs only for its effect.
	MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.Op1TypeSymbol)).apply(MUtils.the_sexecuting(SymbolCatalog.DerefSymbol, env.lookupVariable(SymbolCatalog.MyTypeSymbol)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
	// Calls UpdateOper with (Sco LeftSide Op1Type t). t is the ArrayKeyword(EmptyKeyword) value
	// when EqualPredicate says MyType equals that value, and IntegerKeyword otherwise (ifmethod
	// 922/921). Example: MyType is Double, the equality fails, and the left operand is updated
	// with IntegerKeyword.
	env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.MyTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.ArrayKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.EmptyKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(922, 921, this, env, globals))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
	// Same update for the right operand, using RightSide, Op2Type and ifmethod 924/923. Both
	// updates follow the MyType assignment because they compare against it.
	env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op2TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.MyTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.ArrayKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.EmptyKeywordSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(924, 923, this, env, globals))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).forceAllSolutions();
	// The body's result is the stream now stored in MyType, not the results of the updates.
	return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
}
#endregion
#region "auxiliarylambdamethod149"
/// <summary>
/// Dereferences Op1Type through its Deref action and tests whether the first result is an
/// ArrayKeyword functor. The test gives TRUE or FALSE, and the bound segment is discarded.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestHeadMatch (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = MUtils.the_sexecuting(SymbolCatalog.DerefSymbol, env.lookupVariable(SymbolCatalog.Op1TypeSymbol)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchFunctorHead(expr, iframe, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
	}
	else {
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
#endregion
#region "auxiliarymethod150"
/// <summary>
/// When WfeHelper.wfeFunctorCheckExpression returns non-null for ArrayKeyword, the returned
/// expression is treated as a Compound and its cdr, the argument list, is passed on. A null result
/// means no match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(SymbolCatalog.ArrayKeywordSymbol)))))!= null)){
		return (MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals));
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "auxiliarylambdamethod151"
/// <summary>
/// Passes the same list as both the expression and the segment start to BindSegment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return BindSegment(exp, exp, cframe, env, globals);
}
#endregion
#region "auxiliarymethod152"
/// <summary>
/// Binds S to a SegmentAtom wrapping the whole argument list, with Compound.nil as its second part.
/// It never fails, so the functor check alone decides the match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
}
#endregion
#region "auxiliarylambdamethod154"
/// <summary>
/// Reached through call label 1 as the second step of the OR in CompileTwoArmRule. A symbolic
/// condition cannot be decided and throws UnknownErrorException. Reference-equal to FALSE means the
/// first test failed, so the Op2Type test runs and is checked through call label 0. Anything else
/// is returned as it is, ending the OR early.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveFalseBranch (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	// symbolicP is checked first, so a symbolic value never reaches the FALSE comparison.
	if ((arg.symbolicP())) {
		throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
}
	if (((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)) {
		// The second operand is evaluated only here, so Op2Type is dereferenced only when Op1Type
		// did not match.
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable bodyEval = TestUnboundHead(env, globals);
		return ((((bodyEval)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new GenericInternalFunction(this, 0, new object[] { env, globals })))));
}
	else {
		return arg;
}
}
#endregion
#region "auxiliarylambdamethod155"
/// <summary>
/// Mirror of TestHeadMatch for Op2Type: dereferences it and checks whether the first result is an
/// ArrayKeyword functor.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestUnboundHead (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = MUtils.the_sexecuting(SymbolCatalog.DerefSymbol, env.lookupVariable(SymbolCatalog.Op2TypeSymbol)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchFunctorTail(expr, iframe, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
	}
	else {
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
#endregion
#region "auxiliarymethod156"
/// <summary>
/// Same ArrayKeyword functor check as MatchFunctorHead, followed by the tail binder.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(SymbolCatalog.ArrayKeywordSymbol)))))!= null)){
		return (MatchSegmentRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals));
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "auxiliarylambdamethod157"
/// <summary>
/// Same delegation as MatchSegmentTail: the list is passed as both the expression and the segment
/// start.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return BindTailSegment(exp, exp, cframe, env, globals);
}
#endregion
#region "auxiliarymethod158"
/// <summary>
/// Same as BindSegment: S becomes a SegmentAtom over the argument list, and binding always
/// succeeds.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTailSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
}
#endregion
#region "auxiliarylambdamethod159"
/// <summary>
/// Reached through call label 0. It throws on a symbolic condition. FALSE yields FALSE, and every
/// other value comes back unchanged, so the final result is simply the outcome of the Op2Type test.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionConstant (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((arg.symbolicP())) {
		throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
}
	if (((object)arg == (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)) {
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
	else {
		return arg;
}
}
#endregion
#region "auxiliarylambdamethod160"
/// <summary>
/// Gives TmpOp2Type. If the head of Op2Type is an ArrowOperator functor with exactly two arguments,
/// it returns the second argument, bound as Y. Otherwise BindFrameExpression binds the head to Z
/// and returns it. Example: for the head (ArrowOperator a b) the result is b, and for a plain atom
/// c the result is c.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SelectFrame (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchFrameFunctor(expr, iframe, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		// Adjoining puts X and Y in the local env only; the caller's environment is not changed.
		env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)ret.getHead()));
		return env.lookupVariable(SymbolCatalog.YSymbol);
}
	else {
		// The fallback binder only adds a binding, so any head that fails the functor match lands
		// here.
		if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (BindFrameExpression(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
			env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)ret.getHead()));
			return env.lookupVariable(SymbolCatalog.ZSymbol);
}
		else {
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
}
#endregion
#region "auxiliarymethod161"
/// <summary>
/// Binds Z to the whole expression, so the Z lookup in SelectFrame returns the unchanged head.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFrameExpression (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ZSymbol, ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(expr))))));
return cframe;
}
#endregion
#region "auxiliarymethod162"
/// <summary>
/// Succeeds only for an ArrowOperator functor, then hands its argument list to BindTwoArgs.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFrameFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(SymbolCatalog.ArrowOperatorSymbol)))))!= null)){
		return (BindTwoArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals));
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "auxiliarylambdamethod163"
/// <summary>
/// Requires exactly two arguments, binding the first to X and the second to Y after stepping to the
/// cdr. Any other length fails with theEmptyStream, and the caller then falls back to binding Z.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((exp.Length() == 2)) {
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.XSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
		exp = exp.cdr;
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.YSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
return cframe;
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "auxiliarylambdamethod164"
/// <summary>
/// Gives TmpOp1Type with the same logic as SelectFrame, but it reads Op1Type. It uses its own
/// matcher chain (MatchTwoArgFunctor, BindTwoArgsBody, BindExpression).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchRewrite (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	// On a match, Y holds the second argument of the ArrowOperator functor and is returned.
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchTwoArgFunctor(expr, iframe, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)ret.getHead()));
		return env.lookupVariable(SymbolCatalog.YSymbol);
}
	else {
		// Otherwise Z is bound to the head of Op1Type itself.
		if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (BindExpression(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
			env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)ret.getHead()));
			return env.lookupVariable(SymbolCatalog.ZSymbol);
}
		else {
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
}
#endregion
#region "auxiliarymethod165"
/// <summary>
/// Binds Z to the whole expression; it is the counterpart of BindFrameExpression.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ZSymbol, ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(expr))))));
return cframe;
}
#endregion
#region "auxiliarymethod166"
/// <summary>
/// ArrowOperator functor check for DispatchRewrite; on success only the argument list goes to
/// BindTwoArgsBody.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTwoArgFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((((object)(exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(SymbolCatalog.ArrowOperatorSymbol)))))!= null)){
		return (BindTwoArgsBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(object)exp).cdr, cframe, env, globals));
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "auxiliarymethod167"
/// <summary>
/// Same two-argument rule as BindTwoArgs: X gets the first argument and Y the second, and any other
/// length gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArgsBody (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((exp.Length() == 2)) {
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.XSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
		exp = exp.cdr;
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.YSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
return cframe;
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "auxiliarylambdamethod169"
/// <summary>
/// Binder for closureid 0. It needs exactly four arguments and binds them in order to Sco, Oper,
/// OpType and AddType, moving to the cdr after each binding. Three or five arguments fail the
/// Length check and produce theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFourArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
	if ((exp.Length() == 4)) {
		frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.ScoSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
		exp = exp.cdr;
		frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.OperSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
		exp = exp.cdr;
		frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.OpTypeSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
		exp = exp.cdr;
		frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.AddTypeSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));
return frame;
}
	else {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
}
#endregion
#region "internalfunction170"
/// <summary>
/// Body for closureid 0. If the head of Oper is a TLiteral, the 916/915 pair turns the TRUE into
/// FALSE. The 918/917 pair then either runs Joint of OpType on AddType or returns TRUE. The net
/// effect is that Joint is applied unless Oper is a TLiteral.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyFourArgRule (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	return ((TestAtomSymbol(env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(916, 915, this, env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(918, 917, this, env, globals)));
}
#endregion
#region "auxiliarylambdamethod172"
/// <summary>
/// Tests only the first value of Oper and returns TRUE or FALSE; the matched frame is not used.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestAtomSymbol (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.OperSymbol).getHead();
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	if ((((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ret = (MatchSymbolType(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
	}
	else {
		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
#endregion
#region "auxiliarymethod173"
/// <summary>
/// Succeeds, returning cframe unchanged, when AMHelper.isType accepts expr as TLiteral; otherwise
/// it gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolType (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	if ((!AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env, globals))) {
		return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
	else {
		return cframe;
}
}
#endregion
#region "callmethodwithclosures"
/// <summary>
/// Callback for GenericInternalFunction. state holds the env and globals captured when the function
/// was created, in that order, and arg is the stream element being flatmapped. An unknown label
/// returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	switch(label){
		// Label 0 is attached inside ResolveFalseBranch.
		case 0: {
		ret = (ReduceConditionConstant(arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0],(Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
		break;
	}
		// Label 1 is attached in CompileTwoArmRule.
		case 1: {
		ret = (ResolveFalseBranch(arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0],(Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
		break;
	}
		}
	return ret;
}
#endregion
#region "variablesandconstructors"
/// <summary>
/// Chooses which binder and body apply runs; it is set only by the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// The globals argument is not stored; every entry point receives globals again as a parameter.
/// </summary>
public ConditionalClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { 
	closureid = cid; 
}
#endregion
#region "applymethod"
/// <summary>
/// Binds args with the binder for closureid, then runs the body in env extended by the new frame.
/// exp is used only when binding fails, to decide the result. For a closureid outside 0 to 3, tmp
/// stays null, neither branch runs and null is returned.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable ret = null;
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable tmp = null;
	switch(closureid){
		// One argument, bound to Tl, leads to SplitSequence.
		case 3: {
			tmp = (BindSingleArgument(args, env, globals));
			if ((tmp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
				ret = (SplitSequence(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead())), globals));
}
	break;
}
		// No argument is bound. An empty list succeeds with an empty frame, and any argument at
		// all makes tmp theEmptyStream so that the fallback below runs.
		case 2: {
			if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				tmp = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				ret = (SolveDefaultBranch(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead())), globals));
}
			else {
				tmp = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
	break;
}
		// One ScopeSymbol-typed argument, bound to Sco, leads to CompileTwoArmRule.
		case 1: {
			tmp = (BindIfType(args, env, globals));
			if ((tmp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
				ret = (CompileTwoArmRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead())), globals));
}
	break;
}
		// Four arguments lead to ApplyFourArgRule.
		case 0: {
			tmp = (BindFourArgs(args, env, globals));
			if ((tmp != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
				ret = (ApplyFourArgRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmp.getHead())), globals));
}
	break;
}
	}
	// The fallback runs only when a binder rejected the arguments. The comparison is by reference
	// against theEmptyStream, so a body that itself returned an empty stream does not trigger it.
	if ((tmp == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
		// Called through CallXOperator, a failed match gives an empty stream instead of an error.
		if ((((object)exp) == SymbolCatalog.CallXOperatorSymbol)) {
		ret = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	else {
			// A symbol expression is returned unevaluated as the result.
			if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
		ret = (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
	}
	else {
			// Any other expression that fails to bind is rejected with OutOfTheLanguageException
			// carrying exp.
			throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
}
}
return ret;
}
#endregion
}
}
