/*
 * Implements four closures of a rule-based runtime, chosen by the id passed to the constructor.
 * Each one matches its argument list against a pattern, adjoins the resulting bindings to the
 * captured environment and evaluates a body in it. Every pattern helper returns either a Frame of
 * bindings or the shared empty stream, and apply tells the two apart by reference. Bodies build
 * calls by looking up functions in the environment and applying them to cons lists that end in
 * Compound.nil. Conditional steps pass numeric labels that match the cases of ifmethod and call.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexplisteners;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.terminals;
using Zenletia.Kablok.Runtime.targets;
using Zenletia.Kablok.Runtime.targets.csharp;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
/// <summary>
/// The environment the closure captures is handed to the base class, and apply reads it back as
/// env.
/// </summary>
[System.Serializable()]
public class SpecialFormClosure: ClosureAtom
{
/// <summary>
/// Receives the branch labels given to ifinternalfunction in ReduceIfExpression (739, 740) and
/// ResolveConditionResult (735 to 738). Any other label returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable retval_ = null;
switch(label) {
// Builds PercentBitOr over LeftSide and RightSide, each first forced to the type returned by
// DollarInteger with no arguments.
case 739: retval_ = env.lookupVariable(KnownSymbols.PercentBitOr).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals); break;
case 740: retval_ = ApplyPatternRules(env, globals); break;
case 737: retval_ = Globals.TRUE; break;
// Applies the Joint entry of OpType to a one-element list holding AddType.
case 738: retval_ = MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil), null, globals); break;
case 735: retval_ = Globals.TRUE; break;
case 736: retval_ = Globals.FALSE; break;
}
return retval_;
}
/// <summary>
/// Matches a list of exactly one element: a non-nil list whose cdr is nil. For (x) this binds Tl to
/// x, while () or (x y) yield the empty stream.
/// </summary>
public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
{
Frame bindings_ = PairFrame.nil;
if ( !(object.ReferenceEquals(exp,Compound.nil)) && object.ReferenceEquals(exp.cdr,Compound.nil)) {
{
bindings_ = bindings_.addBinding(new Binding(KnownSymbols.Tl,exp.car));
return bindings_;
}
}
return KStream.theEmptyStream;
           
}
/// <summary>
/// Tests whether LeftSide's type equals the DollarString type. GenericInternalFunction label 1
/// sends that result to ReduceTestExpression, which checks RightSide only when the first test is
/// FALSE, so the value is true when either side has that type. The boolean then picks between
/// labels 740 and 739 of ifmethod.
/// </summary>
public Flowable ReduceIfExpression(Environment env, Globals globals)
{
return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 1, env, globals)).flatmap(new ifinternalfunction(740, 739, this, env, globals));
}
/// <summary>
/// A non-symbolic result cannot be branched on, so it is rejected. A FALSE result chains the same
/// type test on RightSide through label 0 (SimplifyCondition); any other symbolic value is returned
/// as it is.
/// </summary>
public Flowable ReduceTestExpression(Sexp arg, Environment env, Globals globals)
{
if ( !(arg.symbolicP()))            
{
throw new UnknownErrorException("Condition not reducible to constant");
}
if (object.ReferenceEquals(arg,Globals.FALSE))            
{
return env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarString).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 0, env, globals));
}
return arg;
}
/// <summary>
/// Final step of the RightSide test: it again rejects non-symbolic values and passes FALSE or the
/// symbolic value through.
/// </summary>
public Flowable SimplifyCondition(Sexp arg, Environment env, Globals globals)
{
if ( !(arg.symbolicP()))            
{
throw new UnknownErrorException("Condition not reducible to constant");
}
if (object.ReferenceEquals(arg,Globals.FALSE))            
{
return Globals.FALSE;
}
return arg;
}
/// <summary>
/// The warning is queued through AddPreStats of StatementsControl and forced first, so it is
/// recorded before the replacement expression is built. The result is PercentBitOr applied to the
/// Arrow forms of both sides.
/// </summary>
public Flowable ApplyPatternRules(Environment env, Globals globals)
{
MUtils.the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(env.lookupVariable(KnownSymbols.PrintWarning).apply(env.lookupVariable(KnownSymbols.LogmMemberNotSup).crossCons(((Sexp)OperatorTokens.BitwiseOnStringMessage).crossCons(((Sexp)OperatorTokens.PipeOp).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
return env.lookupVariable(KnownSymbols.PercentBitOr).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
}
/// <summary>
/// Body for closure id 2, which accepts only an empty argument list.
/// </summary>
public Flowable ProduceNilStream(Environment env, Globals globals)
{
return env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals);
}
/// <summary>
/// Matches exactly one argument, and only when AMHelper reports it to be of type Scope. That
/// argument is bound to Sco; any other shape or type gives the empty stream.
/// </summary>
public Flowable MatchTypedOperand(Compound exp, Environment env, Globals globals)
{
Frame bindings_ = PairFrame.nil;
if ( !(object.ReferenceEquals(exp,Compound.nil)) && object.ReferenceEquals(exp.cdr,Compound.nil)) {
{
if (AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))            
{
bindings_ = bindings_.addBinding(new Binding(KnownSymbols.Sco,exp.car));
}
else 
{
return KStream.theEmptyStream;
}
return bindings_;
}
}
return KStream.theEmptyStream;
           
}
/// <summary>
/// Each defineVariable or apply call is forced with forceAllSolutions so that its effect happens
/// now and in this order. Later steps read Op1Type and Op2Type, which must be defined before
/// SelectRewriteRule and SelectMatchingRule look them up.
/// </summary>
public Flowable DefineRuleBindings(Environment env, Globals globals)
{
env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.TmpOp1Type, SelectRewriteRule(env, globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.TmpOp2Type, SelectMatchingRule(env, globals)).forceAllSolutions();
// MyType is reset to a fresh ColonInteger value, and both UpdateOper calls below use ColonInteger
// values of their own.
env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil, null, globals)).forceAllSolutions();
Compound.nil.forceAllSolutions();
// Calls UpdateOper with Sco, the operand, its computed type and a ColonInteger value, first for
// LeftSide and then for RightSide.
env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil, null, globals).crossCons(Compound.nil)))), null, globals).forceAllSolutions();
return env.lookupVariable(KnownSymbols.MyType);
}
/// <summary>
/// Takes the head of Op2Type. If it is a ColonArrow form with two operands, the second operand is
/// returned; for a ColonArrow form with operands a and b that gives b. Otherwise BindFallbackRule
/// binds Z to the whole head, so the head itself is returned.
/// </summary>
public Flowable SelectMatchingRule(Environment env, Globals globals)
{
Sexp expr_ = env.lookupVariable(KnownSymbols.Op2Type).getHead();
Flowable tmp_false__ = null;
Frame cframe_ = PairFrame.nil;
if (object.ReferenceEquals(( tmp_false__ = MatchFunctorForm(expr_,cframe_,env,globals) ), KStream.theEmptyStream))            
{
}
else 
{
// Only the first frame of the match result is used.
env = env.adjoin((Frame)tmp_false__.getHead());
return env.lookupVariable(KnownSymbols.YVariable);
}
if (object.ReferenceEquals(( tmp_false__ = BindFallbackRule(expr_,PairFrame.nil,env,globals) ), KStream.theEmptyStream))            
{
}
else 
{
env = env.adjoin((Frame)tmp_false__.getHead());
return env.lookupVariable(KnownSymbols.ZVariable);
}
return Globals.FALSE;
}
public Flowable BindFallbackRule(Sexp expr, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable,expr));
return cframe;
}
/// <summary>
/// wfeFunctorCheckExpression gives null when exp is not a ColonArrow form. Otherwise its cdr, the
/// operand list, is passed on to be split.
/// </summary>
public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if (object.ReferenceEquals(( exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow) ), null) == false)            
{
return BindGuardOperands(((Compound)exp).cdr,cframe,env,globals);
}
return KStream.theEmptyStream;
}
/// <summary>
/// Length returns a decimal, so the count is compared with a decimal 2. A ColonArrow form with
/// three operands fails here and falls through to the fallback rule.
/// </summary>
public Flowable BindGuardOperands(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp.Length() == new decimal(2))            
{
{
cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable,exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable,exp.car));
exp = exp.cdr;
return cframe;
}
}
return KStream.theEmptyStream;
           
}
/// <summary>
/// The same selection as SelectMatchingRule, applied to the head of Op1Type. Its result is stored
/// in TmpOp1Type.
/// </summary>
public Flowable SelectRewriteRule(Environment env, Globals globals)
{
Sexp expr_ = env.lookupVariable(KnownSymbols.Op1Type).getHead();
Flowable tmp_false__ = null;
Frame cframe_ = PairFrame.nil;
if (object.ReferenceEquals(( tmp_false__ = MatchRewriteFunctor(expr_,cframe_,env,globals) ), KStream.theEmptyStream))            
{
}
else 
{
env = env.adjoin((Frame)tmp_false__.getHead());
return env.lookupVariable(KnownSymbols.YVariable);
}
if (object.ReferenceEquals(( tmp_false__ = BindFallbackRewrite(expr_,PairFrame.nil,env,globals) ), KStream.theEmptyStream))            
{
}
else 
{
env = env.adjoin((Frame)tmp_false__.getHead());
return env.lookupVariable(KnownSymbols.ZVariable);
}
return Globals.FALSE;
}
public Flowable BindFallbackRewrite(Sexp expr, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable,expr));
return cframe;
}
public Flowable MatchRewriteFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if (object.ReferenceEquals(( exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow) ), null) == false)            
{
return BindConsequentOperands(((Compound)exp).cdr,cframe,env,globals);
}
return KStream.theEmptyStream;
}
/// <summary>
/// Binds X to the first operand and Y to the second; Y is what SelectRewriteRule returns.
/// </summary>
public Flowable BindConsequentOperands(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp.Length() == new decimal(2))            
{
{
cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable,exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable,exp.car));
exp = exp.cdr;
return cframe;
}
}
return KStream.theEmptyStream;
           
}
/// <summary>
/// Matches exactly four arguments and binds them in order to Sco, Oper, OpType and AddType. Three
/// or five arguments give the empty stream.
/// </summary>
public Flowable BindFourPartForm(Compound exp, Environment env, Globals globals)
{
Frame bindings_ = PairFrame.nil;
if (exp.Length() == new decimal(4))            
{
{
bindings_ = bindings_.addBinding(new Binding(KnownSymbols.Sco,exp.car));
exp = exp.cdr;
bindings_ = bindings_.addBinding(new Binding(KnownSymbols.Oper,exp.car));
exp = exp.cdr;
bindings_ = bindings_.addBinding(new Binding(KnownSymbols.OpType,exp.car));
exp = exp.cdr;
bindings_ = bindings_.addBinding(new Binding(KnownSymbols.AddType,exp.car));
exp = exp.cdr;
return bindings_;
}
}
return KStream.theEmptyStream;
           
}
/// <summary>
/// TestFormType gives TRUE or FALSE. Labels 736 and 735 turn that boolean into a constant FALSE or
/// TRUE, and that second boolean chooses between the Joint call (738) and TRUE (737).
/// </summary>
public Flowable ResolveConditionResult(Environment env, Globals globals)
{
return TestFormType(env, globals).flatmap(new ifinternalfunction(736, 735, this, env, globals)).flatmap(new ifinternalfunction(738, 737, this, env, globals));
}
/// <summary>
/// TRUE only when the head of Oper has type TLiteral according to AMHelper.
/// </summary>
public Flowable TestFormType(Environment env, Globals globals)
{
Sexp expr_ = env.lookupVariable(KnownSymbols.Oper).getHead();
Flowable tmp_false__ = null;
Frame cframe_ = PairFrame.nil;
if (object.ReferenceEquals(( tmp_false__ = MatchTypeCheck(expr_,PairFrame.nil,env,globals) ), KStream.theEmptyStream) == false)            
{
return Globals.TRUE;
}
tmp_false__ = PairFrame.nil;
return Globals.FALSE;
}
public Flowable MatchTypeCheck(Sexp expr, Frame cframe, Environment env, Globals globals)
{
if (AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals) == false)            
{
return KStream.theEmptyStream;
}
return cframe;
}
/// <summary>
/// Receives the callbacks from GenericInternalFunction, whose state array holds the environment at
/// index 0 and the globals at index 1.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable retval_ = null;
switch(label) {
case 0: retval_ = SimplifyCondition(arg, (Environment)state[0], (Globals)state[1]); break;
case 1: retval_ = ReduceTestExpression(arg, (Environment)state[0], (Globals)state[1]); break;
}
return retval_;
}
private int closureid = 0;
public SpecialFormClosure(int cid, Environment env, Globals globals) : base(env)
{
closureid = cid;
}
/// <summary>
/// The args pattern chosen by closureid decides whether the body runs. When the match yields the
/// empty stream, the result depends on exp instead.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable retval_ = null;
Flowable tmp_false__ = null;
switch(closureid) {
case 3: if (object.ReferenceEquals(( tmp_false__ = MatchSingleArgument(args,env,globals) ), KStream.theEmptyStream) == false)            
{
// The match frame is adjoined to the captured environment, so the body sees both the pattern
// variables and the outer bindings.
retval_ = ReduceIfExpression(env.adjoin((Frame)tmp_false__.getHead()), globals);
}
break;
case 2: if (object.ReferenceEquals(args, Compound.nil))            
{
// There are no pattern variables here, so an empty frame is adjoined.
tmp_false__ = PairFrame.nil;
retval_ = ProduceNilStream(env.adjoin((Frame)tmp_false__.getHead()), globals);
}
else 
{
tmp_false__ = KStream.theEmptyStream;
}
break;
case 1: if (object.ReferenceEquals(( tmp_false__ = MatchTypedOperand(args,env,globals) ), KStream.theEmptyStream) == false)            
{
retval_ = DefineRuleBindings(env.adjoin((Frame)tmp_false__.getHead()), globals);
}
break;
case 0: if (object.ReferenceEquals(( tmp_false__ = BindFourPartForm(args,env,globals) ), KStream.theEmptyStream) == false)            
{
retval_ = ResolveConditionResult(env.adjoin((Frame)tmp_false__.getHead()), globals);
}
break;
}
// If the pattern failed, an exp equal to CallXOperator yields the empty stream and any other
// symbol is returned unchanged. Anything else is outside the language, and
// OutOfTheLanguageException is thrown.
if (object.ReferenceEquals(tmp_false__ ,KStream.theEmptyStream))
{
if (object.ReferenceEquals(exp,KnownSymbols.CallXOperator))            
{
retval_ = KStream.theEmptyStream;
}
else if (exp is SymbolAtom)            
{
retval_ = exp;
}
else 
{
throw new OutOfTheLanguageException(exp);
}
}
return retval_;
}
}
}
