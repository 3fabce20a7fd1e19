/*
 * Implements four pattern-matching closures for the Kablok runtime, chosen by the id passed to the
 * constructor. Each closure checks that its argument list holds one form, matches that form
 * against a fixed nested shape, and collects Name, Ref, Params, Indexes and Expression into a
 * frame. It then runs a body with that frame adjoined to the captured environment. Matching steps
 * are chained through flatmap continuations whose integer labels and state arrays come back into
 * call, and conditional branches come back into ifmethod by label. Bodies pass results through
 * environment variables such as CompleteName, Res and Result, so several steps force their streams
 * before a later lookup reads them.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA
{
namespace LogicClosures
{
/// <summary>
/// Closure whose apply switches on closureid (0 to 3); the matcher and body methods below serve one
/// id each, and call and ifmethod dispatch the continuations they create.
/// </summary>
[Serializable]
public class RuleClosure2: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom 
{public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
// Branch bodies for the ifinternalfunction continuations created in PrepareQueryBindings,
// SolveGoalWithBindings and DefineGoalFacts; each of those passes a pair of labels, and a label
// with no case leaves the result null.
switch(label)
{
// Outcome of the IsBuiltin test in PrepareQueryBindings paired with 2146; it only yields TRUE and
// sets nothing, so CompleteName keeps the value GetCompleteName gave it.
case 2145:
_result = Globals.TRUE;
break;
case 2146:
// Looks up the lowercased Name in AliasesTable, applies IsNull to the hit, and chains two further
// branch pairs: 2141/2142 turn the null test into a TRUE or FALSE constant, and 2143/2144 then
// choose between lowercasing CompleteName and rebuilding it with ExpandAndJoinRules.
_result = env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Gethash).apply(env.lookupVariable(MappingSymbols.StringDowncase).apply(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(MappingSymbols.AliasesTable).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(2142,2141,this,env,globals)).flatmap(new ifinternalfunction(2144,2143,this,env,globals));
break;
case 2143:
// Replaces CompleteName with its lowercased form, so the MtMap3 call at the end of
// PrepareQueryBindings sees the lowercased name.
_result = env.setVariable(MappingSymbols.CompleteName,env.lookupVariable(MappingSymbols.StringDowncase).apply(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil),null,globals));
break;
case 2144:
// Alternative to 2143: builds both AliasCompleteName and a prefixed, lowercased CompleteName.
_result = ExpandAndJoinRules(env,globals);
break;
// 2141 and 2142 only return boolean constants; as the branch pair of the IsNull alias test they
// feed a plain TRUE or FALSE into the 2143/2144 choice.
case 2141:
_result = Globals.TRUE;
break;
case 2142:
_result = Globals.FALSE;
break;
// Paired with 2140 in SolveGoalWithBindings; this outcome of the IsBuiltin test yields nil and
// never computes Res.
case 2139:
_result = Compound.nil;
break;
// The other outcome of that IsBuiltin test: computes Res and may call PercentCall on it.
case 2140:
_result = DefineGoalFacts(env,globals);
break;
// Paired with 2138 in DefineGoalFacts; this outcome yields nil and makes no PercentCall.
case 2137:
_result = Compound.nil;
break;
case 2138:
// Calls PercentCall with Res first and one more argument: PercentParam applied to the elements of
// Arrow(Params), which crossAppend splices in as separate arguments.
_result = env.lookupVariable(MappingSymbols.PercentCall).apply(env.lookupVariable(MappingSymbols.Res).crossCons(env.lookupVariable(MappingSymbols.PercentParam).apply(env.lookupVariable(MappingSymbols.Arrow).apply(env.lookupVariable(MappingSymbols.Params).crossCons(Compound.nil),null,globals).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
break;
// 2135 and 2136 only return TRUE and FALSE; as the branch pair of IsNull(Res) they turn the null
// test into a boolean for the 2137/2138 choice.
case 2135:
_result = Globals.TRUE;
break;
case 2136:
_result = Globals.FALSE;
break;
}
// Null when the label has no case.
return _result;
}
/// <summary>
/// Entry matcher for closure id 3: the argument list must hold exactly one element; an empty list
/// or one with two or more elements gives the empty stream at once. Matching starts from an empty
/// PairFrame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = PairFrame.nil;
if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))return this.MatchAndBindArgument(exp.car,frame,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// Matches the outer DollarCall form, then adds the Expression binding through label 9 once the
/// inner matches have succeeded.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndBindArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _solutions = null;
_solutions = MatchFirstFunctor(exp,cframe,env,globals);
// Label 9 routes each partial frame to AddArgumentBinding, with exp, env and globals carried in
// the state array in the order call reads them.
return _solutions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,9,new object[]{exp,env,globals})); }
/// <summary>
/// Binds Expression to the whole matched argument. For (DollarCall (DollarId f) a b) the finished
/// frame holds Name = f, Ref = (DollarId f), Params = segment (a b) and Expression = the whole
/// form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddArgumentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Expression,exp));
return cframe;
 }
/// <summary>
/// wfeFunctorCheckExpression returns null unless exp is a form headed by DollarCall; on success
/// only the operands (the cdr) are matched further.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarCall)) is null))return this.MatchExpressionList(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// The DollarCall operands must be non-empty: the first must match MatchPatternElement, and label 8
/// then binds the remaining operands as Params. An operand-less DollarCall gives the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil)) return MatchPatternElement(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,new object[]{exp.cdr,env,globals}));
else return KStream.theEmptyStream;
 }
/// <summary>
/// Binds the whole rest list as one segment, with no further splitting and no failure case, so zero
/// trailing operands still match as an empty segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ return this.AddSegmentListBinding(exp,exp,cframe,env,globals); }
/// <summary>
/// Params is wrapped in a SegmentAtom over exp, which lets later code splice its elements, as
/// DefineGoalFacts does with crossAppend.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentListBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Params,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Compound.nil)));
return cframe; }
/// <summary>
/// Matches the first DollarCall operand as a DollarId form, then label 7 records that operand
/// itself as Ref.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _solutions = null;
_solutions = this.MatchCallFunctor(exp,cframe,env,globals);
return _solutions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,7,new object[]{exp,env,globals})); }
/// <summary>
/// Ref holds the complete DollarId form rather than just its name, which is what GetCompleteName is
/// later run on.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddHeadBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Ref,exp));
return cframe;
 }
/// <summary>
/// The operand must be headed by DollarId; anything else ends this match path with the empty
/// stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCallFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarId)) is null))return this.BindSingleValue(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// DollarId must carry exactly one argument; it becomes Name. (DollarId f) binds Name = f, while
/// (DollarId) or (DollarId f g) fails.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Name,exp.car));
return cframe;
 }
else return KStream.theEmptyStream;
 }
/// <summary>
/// Body of closure id 3, reached directly from apply or through label 10.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateQuery(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ return this.EvaluateQueryResult(env,globals); }
/// <summary>
/// The MtMap3 form from PrepareQueryBindings is evaluated in JokerEnvironment1 and that result
/// again in JokerEnvironment2. forceAllSolutions runs the definition of Result before the lookup
/// returns it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateQueryResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ ((Sexp)env.defineVariable(MappingSymbols.Result,env.lookupVariable(MappingSymbols.Eval).apply(env.lookupVariable(MappingSymbols.Eval).apply(this.PrepareQueryBindings(env,globals).crossCons(env.lookupVariable(MappingSymbols.JokerEnvironment1).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(MappingSymbols.JokerEnvironment2).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
return env.lookupVariable(MappingSymbols.Result); }
/// <summary>
/// Defines CompleteName by running GetCompleteName on Ref, and forces it because the IsBuiltin
/// branch may overwrite it. The IsBuiltin test is then forced too, so any rewrite of CompleteName
/// by labels 2143 or 2144 happens before MtMap3 reads CompleteName.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable PrepareQueryBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ ((Sexp)env.defineVariable(MappingSymbols.CompleteName,MUtils.the_sexecuting(MappingSymbols.GetCompleteName,env.lookupVariable(MappingSymbols.Ref)).apply(Compound.nil,null,globals))).forceAllSolutions();
// IsBuiltin is run on St with Name and MethodName as its arguments; the branch pair 2146/2145
// decides whether the alias table is consulted at all.
MUtils.the_sexecuting(MappingSymbols.IsBuiltin,env.lookupVariable(MappingSymbols.St)).apply(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.MethodName).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2146,2145,this,env,globals)).forceAllSolutions();
// Returns the unevaluated call MtMap3(Ref, CompleteName, Expression); EvaluateQueryResult does the
// evaluation.
return env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil))),null,globals); }
/// <summary>
/// AliasCompleteName is built as DummyClassPrefix followed by the AliasesTable entry for the
/// lowercased Name, and it is forced so it is set before CompleteName is replaced.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAndJoinRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ env.setVariable(MappingSymbols.AliasCompleteName,env.lookupVariable(MappingSymbols.StringAppend).apply(((Sexp)PrimitiveConstants.DummyClassPrefix).crossCons(env.lookupVariable(MappingSymbols.Gethash).apply(env.lookupVariable(MappingSymbols.StringDowncase).apply(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(MappingSymbols.AliasesTable).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals)).forceAllSolutions();
// CompleteName comes from Name itself, not from the alias entry: DummyClassPrefix plus Name,
// lowercased as a whole. The returned value is whatever setVariable yields.
return env.setVariable(MappingSymbols.CompleteName,env.lookupVariable(MappingSymbols.StringDowncase).apply(env.lookupVariable(MappingSymbols.StringAppend).apply(((Sexp)PrimitiveConstants.DummyClassPrefix).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals)); }
/// <summary>
/// Entry matcher for closure id 2; like the others it accepts only a one-element argument list and
/// starts from an empty PairFrame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = PairFrame.nil;
if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))return this.MatchUnaryFrame(exp.car,frame,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// Matches the outer DollarCall form, then label 5 binds Expression to the whole argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _solutions = null;
_solutions = this.MatchValueFunctor(exp,cframe,env,globals);
return _solutions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,new object[]{exp,env,globals})); }
/// <summary>
/// Final binding for closure id 2. For (DollarCall (DollarArrayAccess r i j) p) the frame holds Ref
/// = r, Indexes = segment (i j), Params = segment (p) and Expression = the whole form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddValueBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Expression,exp));
return cframe;
 }
/// <summary>
/// Same DollarCall test as MatchFirstFunctor, but here the first operand is matched as an array
/// access rather than an identifier.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchValueFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarCall)) is null))return this.MatchValueList(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// Needs at least one operand. The first must be a DollarArrayAccess form, and label 4 binds the
/// rest as Params.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchValueList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil)) return MatchPairFunctor(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,4,new object[]{exp.cdr,env,globals}));
else return KStream.theEmptyStream;
 }
/// <summary>
/// Binds the DollarCall operands after the array access as the Params segment; it has no failure
/// case.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ return this.AddSegmentTailBinding(exp,exp,cframe,env,globals); }
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentTailBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Params,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Compound.nil)));
return cframe; }
/// <summary>
/// Fails with the empty stream unless the operand is headed by DollarArrayAccess.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarArrayAccess)) is null))return this.MatchHeadAndTail(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// The array access needs a target: its first element becomes Ref, and exp moves to the rest, so
/// the indexes that follow are bound as one segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadAndTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil))
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Ref,exp.car));
exp = exp.cdr;
 }
else return KStream.theEmptyStream;
// An array access with only a target still matches, with Indexes as an empty segment.
return this.BindRemainderSegment(exp,exp,cframe,env,globals); }
/// <summary>
/// Indexes is a SegmentAtom so DefineGoalFacts can splice the index list after Ref into a new
/// DollarCall.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Indexes,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Compound.nil)));
return cframe; }
/// <summary>
/// Body of closure id 2, reached directly from apply or through label 6.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ return this.SolveGoalWithBindings(env,globals); }
/// <summary>
/// Ref here is the array-access target; its head is tested for a DollarId form with one argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveGoalWithBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.parser.sexpressions.Sexp _refHead = env.lookupVariable(MappingSymbols.Ref).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _solution = null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = PairFrame.nil;
// MatchGoalFunctor returns either a frame or the empty stream itself, so a reference comparison
// tells the two apart.
if (!System.Object.ReferenceEquals(_solution=this.MatchGoalFunctor(_refHead,frame,env,globals),KStream.theEmptyStream))
{ env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_solution.getHead());
// IsBuiltin is checked with the new Name and MethodName; its branch pair yields nil (2139) or runs
// DefineGoalFacts (2140).
return MUtils.the_sexecuting(MappingSymbols.IsBuiltin,env.lookupVariable(MappingSymbols.St)).apply(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.MethodName).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2140,2139,this,env,globals)); }
else
{ _solution = PairFrame.nil;
// When the target is not a DollarId form, an empty frame is adjoined so Name is not newly bound.
env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_solution.getHead());
// Fallback result: MtMap3 applied to Ref, GetCompleteName run on Ref, and the whole Expression,
// left unevaluated here.
return env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName,env.lookupVariable(MappingSymbols.Ref)).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil))),null,globals); }
 }
/// <summary>
/// Res is MtMap3 on Ref, its complete name and a freshly built DollarCall of Ref followed by the
/// spliced Indexes. It is forced so the IsNull test can read Res.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineGoalFacts(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ ((Sexp)env.defineVariable(MappingSymbols.Res,env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName,env.lookupVariable(MappingSymbols.Ref)).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.DollarCall).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(env.lookupVariable(MappingSymbols.Indexes).crossAppend(Compound.nil)),null,globals).crossCons(Compound.nil))),null,globals))).forceAllSolutions();
// IsNull(Res) goes through the boolean pair 2136/2135, and the pair 2138/2137 then picks between
// calling PercentCall with Res and Params or yielding nil.
return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Res).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(2136,2135,this,env,globals)).flatmap(new ifinternalfunction(2138,2137,this,env,globals)); }
/// <summary>
/// Used on the head of Ref: fails unless that head is a DollarId form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGoalFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarId)) is null))return this.BindGoalArgument(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// Needs exactly one DollarId argument, which is bound as Name.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Name,exp.car));
return cframe;
 }
else return KStream.theEmptyStream;
 }
/// <summary>
/// Entry matcher for closure id 1; the argument list must hold exactly one form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleGoal(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = PairFrame.nil;
if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))return this.MatchGoalArgument(exp.car,frame,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// Matches the DollarCall shape, then label 2 binds Expression to the whole argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGoalArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _solutions = null;
_solutions = MatchGoalFunctorTerm(exp,cframe,env,globals);
return _solutions.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{exp,env,globals})); }
/// <summary>
/// Final binding for closure id 1. For (DollarCall x a) the frame holds Ref = x, Params = segment
/// (a) and Expression = the whole form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddGoalBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Expression,exp));
return cframe;
 }
/// <summary>
/// Fails unless the form is headed by DollarCall.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGoalFunctorTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarCall)) is null))return this.MatchGoalHead(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// The first DollarCall operand becomes Ref with no shape check, unlike closure ids 2 and 3; an
/// operand-less DollarCall gives the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGoalHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil))
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Ref,exp.car));
exp = exp.cdr;
 }
else return KStream.theEmptyStream;
// The remaining operands, possibly none, become the Params segment.
return this.AddGoalSegmentBinding(exp,exp,cframe,env,globals); }
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddGoalSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Params,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Compound.nil)));
return cframe; }
/// <summary>
/// Body of closure id 1: returns MtMap3(Ref, complete name of Ref, Expression) without evaluating
/// it further.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateGoalBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ return env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName,env.lookupVariable(MappingSymbols.Ref)).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil))),null,globals); }
/// <summary>
/// Entry matcher for closure id 0; only a one-element argument list is accepted.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleRuleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = PairFrame.nil;
if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))return this.MatchRuleArgument(exp.car,frame,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// Matches a DollarId form, then label 0 binds Expression to it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ return this.MatchRuleFunctor(exp,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{exp,env,globals})); }
/// <summary>
/// For closure id 0, Expression is the DollarId form itself, so (DollarId f) gives Name = f and
/// Expression = (DollarId f).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddRuleBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Expression,exp));
return cframe;
 }
/// <summary>
/// Fails unless the argument is headed by DollarId.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!((exp=WfeHelper.wfeFunctorCheckExpression(exp,MappingSymbols.DollarId)) is null))return this.BindRuleArgument(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
 }
/// <summary>
/// DollarId must have exactly one argument, bound as Name.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRuleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound  exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame  cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ if (!System.Object.ReferenceEquals(exp,Compound.nil) && System.Object.ReferenceEquals(exp.cdr,Compound.nil))
{ cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(MappingSymbols.Name,exp.car));
return cframe;
 }
else return KStream.theEmptyStream;
 }
/// <summary>
/// Res1 passes Expression both as the reference and as the expression to MtMap3, with its complete
/// name in between. It is forced so the lookup on the next step sees it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuleResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals )
{ ((Sexp)env.defineVariable(MappingSymbols.Res1,env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Expression).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName,env.lookupVariable(MappingSymbols.Expression)).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil))),null,globals))).forceAllSolutions();
((Sexp)env.defineVariable(MappingSymbols.Result,env.lookupVariable(MappingSymbols.Eval).apply(env.lookupVariable(MappingSymbols.Eval).apply(env.lookupVariable(MappingSymbols.Res1).crossCons(env.lookupVariable(MappingSymbols.JokerEnvironment1).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(MappingSymbols.JokerEnvironment2).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
// Result holds the double evaluation through JokerEnvironment1 then JokerEnvironment2, forced
// before this lookup.
return env.lookupVariable(MappingSymbols.Result); }
/// <summary>
/// Continuation dispatcher for GenericInternalFunction. Even labels 0 to 8 and label 9 add bindings
/// to the partial frame passed in arg. Labels 1, 3, 6 and 10 adjoin the head of arg to the
/// closure's own env and run the matching closure body with globals from state[0]. An unlisted
/// label returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
switch(label)
{
// state holds exp, env and globals in that order, matching the arrays built in the matcher
// methods.
case 0:return this.AddRuleBinding((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
// InternalFunction.addjoinresult is a static slot written just before it is passed on, so the
// adjoined environment is read back immediately. Labels 3, 6 and 10 use it the same way.
case 1:InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); return this.DefineRuleResult(InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
case 2:return this.AddGoalBinding((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
case 3:InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); return this.EvaluateGoalBody(InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
case 4:return this.MatchSegmentTail((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
case 5:return this.AddValueBinding((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
// Runs SolveGoal for one solution of closure id 2 in call-operator mode.
case 6:InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); return this.SolveGoal(InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
case 7:return this.AddHeadBinding((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
case 8:return this.MatchSegmentList((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
case 9:return this.AddArgumentBinding((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
// Runs EvaluateQuery for one solution of closure id 3 in call-operator mode.
case 10:InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); return this.EvaluateQuery(InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
}
return _result;
}
/// <summary>
/// Picks which of the four pattern/body pairs apply runs; it is set once, in the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// globals is not stored; apply and call receive it again on each use.
/// </summary>
public RuleClosure2(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment  env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
{closureid = cid;}
/// <summary>
/// Runs the matcher for closureid. If exp is not CallXOperator, only the first matching frame is
/// adjoined and the body runs directly. If exp is CallXOperator, every solution is flatmapped
/// through a label that adjoins it and runs the body.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound  args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable  exp,Zenletia.Kablok.Runtime.evaluator.Globals  globals)
{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _solution = null;
// Matchers signal failure by returning KStream.theEmptyStream, which the checks below compare by
// reference.
switch(closureid)
{
// Closure id 3: a DollarCall whose first operand is a DollarId form, evaluated through
// EvaluateQuery.
case 3:
_solution = this.MatchSingleArgument(args,env,globals);
// With no match, _result stays null here and the fallback after the switch decides the result.
if (!System.Object.ReferenceEquals(_solution,KStream.theEmptyStream))
if (!System.Object.ReferenceEquals(exp,MappingSymbols.CallXOperator))
_result = this.EvaluateQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_solution.getHead()),globals);
else
_result = _solution.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,10,new object[]{globals}));
break;
// Closure id 2: a DollarCall whose first operand is a DollarArrayAccess form, handled by
// SolveGoal.
case 2:
_solution = this.MatchUnaryPattern(args,env,globals);
if (!System.Object.ReferenceEquals(_solution,KStream.theEmptyStream))
if (!System.Object.ReferenceEquals(exp,MappingSymbols.CallXOperator))
_result = this.SolveGoal(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_solution.getHead()),globals);
else
_result = _solution.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,6,new object[]{globals}));
break;
// Closure id 1: any DollarCall with at least one operand, turned into an MtMap3 call by
// EvaluateGoalBody.
case 1:
_solution = this.MatchSingleGoal(args,env,globals);
if (!System.Object.ReferenceEquals(_solution,KStream.theEmptyStream))
if (!System.Object.ReferenceEquals(exp,MappingSymbols.CallXOperator))
_result = this.EvaluateGoalBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_solution.getHead()),globals);
else
_result = _solution.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[]{globals}));
break;
// Closure id 0: a single-argument DollarId form, handled by DefineRuleResult.
case 0:
_solution = this.MatchSingleRuleArgument(args,env,globals);
if (!System.Object.ReferenceEquals(_solution,KStream.theEmptyStream))
if (!System.Object.ReferenceEquals(exp,MappingSymbols.CallXOperator))
_result = this.DefineRuleResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_solution.getHead()),globals);
else
_result = _solution.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,new object[]{globals}));
break;
}
// On no match: call-operator mode yields the empty stream, a symbol exp is returned unchanged, and
// any other exp raises OutOfTheLanguageException.
if (System.Object.ReferenceEquals(_solution,KStream.theEmptyStream))
if (System.Object.ReferenceEquals(exp,MappingSymbols.CallXOperator))
_result = KStream.theEmptyStream;
else if (exp is SymbolAtom)
_result = exp;
else throw new OutOfTheLanguageException(exp);
// Either the body result, the matching stream in call-operator mode, or the fallback chosen above.
return _result;
}
}
}
}
