/*
 * Registers a two-operand type constructor, keyed by KnownSymbols.DollarTripleEqual, in a Kablok
 * environment, and supplies the closures it installs there. ListTypeConstructor.match splits a
 * two-element expression into LeftSide and RightSide bindings. execbody then fills the
 * constructor's environment in a fixed order: base relation, recursive relation, member relation,
 * then TypeKeyword and Trans. RuleProcedure and TypedExpressionRule each hold several closures
 * behind one class and pick the body by the closureid given at construction. Each matches its
 * argument list into a frame, adjoins that frame to its captured environment and runs the body
 * there. The bodies share state only through environment variables such as TypeKeyword, TSelf,
 * MyType, LeftSide and RightSide.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq{
[System.Serializable()]
public class ListTypeConstructor:TypeConstructor {
/// <summary>
/// Creates a new constructor over env and globals and binds it to functor in env. The constructor
/// itself also registers under VjExpression in the same env.
/// </summary>
public static Flowable DefineTypeVariable(SymbolAtom functor,Environment env,Globals globals)
    {
return env.defineVariable(functor,new ListTypeConstructor(env,globals));
}
/// <summary>
/// Order matters here. DefineMemberRelation calls Myself, which only exists once
/// DefineRecursiveRelation has run. The setVariable on TypeKeyword relies on DefineBaseRelation
/// having already defined it as nil in this env. Each step is forced with forceAllSolutions so its
/// bindings exist before the next step reads them.
/// </summary>
public override void execbody(Environment env, Globals globals)
    { DefineBaseRelation(env,globals).forceAllSolutions();
DefineRecursiveRelation(env,globals).forceAllSolutions();
DefineMemberRelation(env,globals).forceAllSolutions();
// Replaces the nil placeholder from DefineBaseRelation with the result of calling DollarBoolean
// with no arguments.
env.setVariable(KnownSymbols.TypeKeyword,env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil,null,globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.Trans,new StrictEqualityClosure((int)1,env,globals));
}
/// <summary>
/// Calls Myself with the current value of Self as its single argument. Through RuleProcedure case
/// 1, this stores that value in TSelf. It then installs the tostring closure and the ToType
/// closure.
/// </summary>
public Flowable DefineMemberRelation(Environment env, Globals globals)
    {
env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil),null,globals).forceAllSolutions();
// RuleProcedure(3) takes no arguments and renders the pair as text from LeftSide, the operator
// token and RightSide.
env.defineVariable(KnownSymbols.TostringName,new RuleProcedure((int)3,env,globals)).forceAllSolutions();
return env.defineVariable(KnownSymbols.ToType,new StrictEqualityClosure((int)0,env,globals));
}
/// <summary>
/// Defines TSelf and MyType as nil placeholders. It installs Myself (RuleProcedure 1), which writes
/// TSelf, and Clone (RuleProcedure 2), which reads TSelf back.
/// </summary>
public Flowable DefineRecursiveRelation(Environment env, Globals globals)
    {
env.defineVariable(KnownSymbols.TSelf,Compound.nil).forceAllSolutions();
env.defineVariable(KnownSymbols.Myself,new RuleProcedure((int)1,env,globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.MyType,Compound.nil).forceAllSolutions();
return env.defineVariable(KnownSymbols.Clone,new RuleProcedure((int)2,env,globals));
}
/// <summary>
/// TypeKeyword starts as nil. GetExpType (RuleProcedure 0) later tests it for null and may fill it
/// from CalcType.
/// </summary>
public Flowable DefineBaseRelation(Environment env, Globals globals)
    {
env.defineVariable(KnownSymbols.TypeKeyword,Compound.nil).forceAllSolutions();
return env.defineVariable(KnownSymbols.GetExpType,new RuleProcedure((int)0,env,globals));
}
/// <summary>
/// Passes DollarTripleEqual to the base TypeConstructor, stores the environment and globals, sets
/// type to VjExpression, and binds this instance to VjExpression in e.
/// </summary>
public ListTypeConstructor(Environment e, Globals g):base(KnownSymbols.DollarTripleEqual){
this.env=e; this.globals = g;
this.type=KnownSymbols.VjExpression;
e.defineVariable(KnownSymbols.VjExpression,this);
}
/// <summary>
/// Succeeds only on exactly two operands. For (a b), LeftSide is bound to a and RightSide to b in a
/// fresh frame, and that frame is returned as the match result.
/// </summary>
public override Flowable match(Compound exp,Environment env,Globals globals)
    {
Frame frame=PairFrame.nil;
if(exp.Length()==(int)2){
frame=frame.addBinding(new Binding(KnownSymbols.LeftSide,exp.car));
exp=exp.cdr;
frame=frame.addBinding(new Binding(KnownSymbols.RightSide,exp.car));
exp=exp.cdr;
return frame;
}
// Any other length, for example one or three operands, yields theEmptyStream, which callers treat
// as no match.
return KStream.theEmptyStream;
}
}
}
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq{
[System.Serializable()]

public class TypedExpressionRule:ClosureAtom {
/// <summary>
/// Accepts exactly one argument. That argument must either equal the CSharp symbol or be a typed
/// expression whose inner expression equals CSharp. A match binds nothing, so the returned frame is
/// empty but still distinct from theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedLiteral(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(((exp!= Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))){
// The outer test lets the plain symbol through at once. The inner test applies only to a
// non-matching car and rejects it unless it wraps CSharp.
if(!exp.car.equalp(KnownSymbols.CSharp))
if(!exp.car.typedExpressionp()||!exp.car.getExpression().equalp(KnownSymbols.CSharp)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; return frame;
}
 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
/// <summary>
/// Runs after MatchTypedLiteral, so LeftSide and RightSide come from the enclosing environment that
/// match filled.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildTypeInference(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
// WinnerType is the result of TypeExpQuestion applied to (LeftSide RightSide). Both ForceType
// calls below read it, so it must be defined first.
env.defineVariable(KnownSymbols.WinnerType,env.lookupVariable(KnownSymbols.TypeExpQuestion).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable orOperator;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable forcedTypesDiffer;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable notOperator;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable equalOperator;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable leftCall;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable leftDot;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable leftArrow;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable leftId;
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound leftTypeName;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable leftGetType;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable rightCall;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable rightDot;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable rightArrow;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable rightId;
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound rightTypeName;
orOperator=env.lookupVariable(KnownSymbols.PercentOr);
// Applies ForceType to each side using WinnerType, compares the two results with the %== operator,
// and negates that with %!.
forcedTypesDiffer=env.lookupVariable(KnownSymbols.PercentBang).apply(env.lookupVariable(KnownSymbols.PercentEqualEqual).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
notOperator=env.lookupVariable(KnownSymbols.PercentBang);
equalOperator=env.lookupVariable(KnownSymbols.PercentEqualEqual);
leftCall=env.lookupVariable(KnownSymbols.PercentCall);
leftDot=env.lookupVariable(KnownSymbols.PercentDot);
leftArrow=env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
leftId=env.lookupVariable(KnownSymbols.PercentId);
// The one-element compound holding GetTypeName is created once and cached in
// OperatorTokens.ReservedCompoundA. The left and right sides then share the same instance.
if(OperatorTokens.ReservedCompoundA==null)
leftTypeName=(OperatorTokens.ReservedCompoundA=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(OperatorTokens.GetTypeName,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));
else leftTypeName=OperatorTokens.ReservedCompoundA;
// Builds a %call of %dot on (Arrow LeftSide) with %id of the type-name compound, passing an empty
// %param list. The right side below is built the same way from RightSide.
leftGetType=leftCall.apply(leftDot.apply(leftArrow.crossCons(leftId.apply(leftTypeName,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(KnownSymbols.PercentParam).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
rightCall=env.lookupVariable(KnownSymbols.PercentCall);
rightDot=env.lookupVariable(KnownSymbols.PercentDot);
rightArrow=env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
rightId=env.lookupVariable(KnownSymbols.PercentId);
if(OperatorTokens.ReservedCompoundA==null)
rightTypeName=(OperatorTokens.ReservedCompoundA=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(OperatorTokens.GetTypeName,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));
else rightTypeName=OperatorTokens.ReservedCompoundA;
// Returns %or applied to two operands. The first is the negated forced-type comparison. The second
// is the negated %== of the left and right type-name calls.
return orOperator.apply(forcedTypesDiffer.crossCons(notOperator.apply(equalOperator.apply(leftGetType.crossCons(rightCall.apply(rightDot.apply(rightArrow.crossCons(rightId.apply(rightTypeName,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(KnownSymbols.PercentParam).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
}
/// <summary>
/// Accepts exactly one argument and binds it to Sco, but only when AMHelper.isType confirms it is
/// of type Scope. A lone argument of any other type gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypeBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(((exp!= Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))){
if(AMHelper.isType(KnownSymbols.Scope,exp.car,env,globals)) frame=frame.addBinding(new Binding(KnownSymbols.Sco,exp.car));
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; return frame;
}
 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
/// <summary>
/// MyType is reset through ColonBoolean before the type check runs. The Joint result from
/// RunTypeCheck is forced only for its effects, and the caller receives MyType instead.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InferExpressionType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
env.setVariable(KnownSymbols.MyType,env.lookupVariable(KnownSymbols.ColonBoolean).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)).forceAllSolutions();
// Tipo1 is the result of totype* applied to LeftSide within the scope bound to Sco by
// MatchTypeBinding.
env.defineVariable(KnownSymbols.Tipo1,env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
RunTypeCheck(env,globals).forceAllSolutions();
return env.lookupVariable(KnownSymbols.MyType); }
/// <summary>
/// Requires Tipo1 to be defined already, so it only works after InferExpressionType's earlier
/// steps. It defines Tipo2 from RightSide in the same scope and applies the Joint operation of
/// Tipo1 to Tipo2.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunTypeCheck(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
env.defineVariable(KnownSymbols.Tipo2,env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals)).forceAllSolutions();
return MUtils.the_sexecuting(KnownSymbols.Joint,env.lookupVariable(KnownSymbols.Tipo1)).apply(env.lookupVariable(KnownSymbols.Tipo2).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals); }
/// <summary>
/// Chooses which matcher-and-body pair apply runs. It is fixed by the constructor.
/// </summary>
private int closureid = (int) 0;
public TypedExpressionRule(int cid,Environment env, Globals globals):base(env) {closureid=cid;}
/// <summary>
/// Dispatches on closureid. The matcher's first frame is adjoined to the captured env, so the body
/// sees the argument bindings on top of the constructor's variables.
/// </summary>
public override
Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals){
// A null globals argument falls back to Globals.actualglobals.
Zenletia.Kablok.Runtime.evaluator.Globals g=globals==null? Zenletia.Kablok.Runtime.evaluator.Globals.actualglobals:globals;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
 Zenletia.Kablok.Runtime.evaluator.streams.Flowable encounter=null;
switch(closureid){
case (int) 0:
encounter=MatchTypeBinding(args,env,g);
if(encounter!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {result=InferExpressionType(env.adjoin(encounter.getHead()),g);}
break;
case (int) 1:
encounter=MatchTypedLiteral(args,env,g);
if(encounter!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {result=BuildTypeInference(env.adjoin(encounter.getHead()),g);}
break;
}
 // Fallback when the matcher failed. CallXOperator yields theEmptyStream, any other symbol is
 // returned as the result, and anything else throws OutOfTheLanguageException. A closureid outside
 // the switch leaves encounter null, skips this block and returns null.
 if(encounter==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
if(exp==KnownSymbols.CallXOperator)result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)result=exp;
else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
return result; }}
}
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq{
[System.Serializable()]

public class RuleProcedure:ClosureAtom {
/// <summary>
/// Branch bodies for the ifinternalfunction built in ExpandVariableSolutions. Label 819 returns the
/// current TypeKeyword, and 820 stores the result of CalcType() in it. Any other label returns
/// null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
switch(label) {
case (int) 819:result=env.lookupVariable(KnownSymbols.TypeKeyword); break;
case (int) 820:result=env.setVariable(KnownSymbols.TypeKeyword,env.lookupVariable(KnownSymbols.CalcType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)); break;
}
 return result; }
/// <summary>
/// Concatenates, in order, the open token, tostring* of LeftSide, the operator token, a space,
/// tostring* of RightSide, an empty piece and the close token through StringAppend.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRecursiveRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
return env.lookupVariable(KnownSymbols.StringAppend).apply(OperatorTokens.OpenParenSpaced.crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(OperatorTokens.StrictEqualOp.crossCons(OperatorTokens.SpaceText.crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(OperatorTokens.EmptyString.crossCons(OperatorTokens.CloseParenSpaced.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))),null,globals); }
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetResultVariable(Environment env, Globals globals)
    {
return env.lookupVariable(KnownSymbols.TSelf);
}
/// <summary>
/// Succeeds on exactly one argument and binds it to Me. An empty list or two or more arguments
/// gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(((exp!= Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))){
frame=frame.addBinding(new Binding(KnownSymbols.Me,exp.car));
return frame;
}
 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
/// <summary>
/// Copies the matched Me into TSelf. This is how DefineMemberRelation's call to Myself sets the
/// value that Clone later returns.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
return env.setVariable(KnownSymbols.TSelf,env.lookupVariable(KnownSymbols.Me)); }
/// <summary>
/// Applies NullQuestion to TypeKeyword and flat-maps that result into ifinternalfunction with
/// labels 820 and 819, so the branch bodies run through ifmethod on this instance.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandVariableSolutions(Environment env, Globals globals)
    {
return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction((int) 820,(int) 819,this,env,globals));
}
/// <summary>
/// Chooses which body apply runs. It is fixed by the constructor.
/// </summary>
private int closureid = (int) 0;
public RuleProcedure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env) {closureid=cid;}
public override
Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals){
Zenletia.Kablok.Runtime.evaluator.Globals g=globals==null? Zenletia.Kablok.Runtime.evaluator.Globals.actualglobals:globals;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
 Zenletia.Kablok.Runtime.evaluator.streams.Flowable encounter=null;
// Cases 0, 2 and 3 take no arguments. They use an empty frame as the match, and a non-empty
// argument list returns theEmptyStream at once, bypassing the fallback below.
switch(closureid){
case (int) 0:
if(args==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
encounter=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
result=ExpandVariableSolutions(env.adjoin(encounter.getHead()),g);
}
 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; break;
case (int) 1:
encounter=MatchSingleArgument(args,env,g);
if(encounter!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {result=BindResult(env.adjoin(encounter.getHead()),g);}
break;
case (int) 2:
if(args==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
encounter=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
result=GetResultVariable(env.adjoin(encounter.getHead()),g);
}
 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; break;
case (int) 3:
if(args==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
encounter=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
result=ApplyRecursiveRule(env.adjoin(encounter.getHead()),g);
}
 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; break;
}
 // Reached only by case 1 when MatchSingleArgument fails. CallXOperator gives theEmptyStream,
 // another symbol is returned as is, and any other exp throws OutOfTheLanguageException.
 if(encounter==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
if(exp==KnownSymbols.CallXOperator)result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)result=exp;
else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
return result; }}
}
