/*
 * Matches argument lists against fixed expression shapes and builds output forms from environment
 * values, with the shape set chosen per instance by closureid. apply tests the arguments, adjoins
 * the bound frame to the closure environment and runs a body method. Matchers return a Frame or
 * KStream.theEmptyStream, and patterns with several parts chain their steps through flatmap and
 * interleave using integer labels that call and ifmethod send back into this class. Bodies read
 * variables such as LeftSide, FullRightSide and LeftType, define intermediate values with
 * defineVariable, and apply looked-up operators to crossCons lists. Closure 2 leads through
 * BuildSolutionsOne and InitializeRules into a fresh closure 3, whose RunQuery and ComposeResult
 * pick an output from the shape of the right-hand side.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq{
/// <summary>
/// The constructor fixes closureid, and apply uses it to pick one of five argument patterns and
/// bodies (0 to 4). The labels given to GenericInternalFunction, GenericPromise and
/// ifinternalfunction come back through call and ifmethod to resume a pattern step or a branch.
/// </summary>
[System.Serializable]
public class BuiltinEquals:ClosureAtom{
/// <summary>
/// Resumes a two-way branch. Each ifinternalfunction is built with a pair of labels, and the branch
/// it selects from the value flowing through flatmap arrives here with the environment captured
/// when it was built. The pairs are 856/855 (ResolveQuery), 854/853 (BuildSolutionsOne), 852/851,
/// 850/849, 848/847 (RunQuery) and 846/845 (ComposeResult).
/// </summary>
public override Flowable ifmethod(int label,Environment env,Globals globals)
{
Flowable _result=null;
switch(label)
{
// Case 853 nests the next pair, so the chain runs ArrayAccessPredicate, then
// ErrorReferencePredicate, then feeds Globals.TRUE through 850/849, where one branch leads on to
// InitializeRules. Cases 855 and 847 return Rest or Temp, defined earlier. Cases 845 and 846
// differ only in whether LeftSide follows FullRightSide in the ArrowToken call.
case 855:_result=env.lookupVariable(SymbolCatalog.RestSymbol);break;case 856:_result=env.lookupVariable(SymbolCatalog.RestKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftTypeSymbol).crossCons(Compound.nil)),null,globals);break;case 853:_result=env.lookupVariable(SymbolCatalog.ErrorReferencePredicateSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil),null,globals).flatmap((InternalFunction)(new ifinternalfunction(852,851,this,env,globals)));break;case 854:_result=env.lookupVariable(SymbolCatalog.GenerateLeftArrayAccessSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals);break;case 851:_result=Globals.TRUE.flatmap((InternalFunction)(new ifinternalfunction(850,849,this,env,globals)));break;case 852:_result=env.lookupVariable(SymbolCatalog.GenerateErrorAccessSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil),null,globals);break;case 849:_result=Globals.FALSE;break;case 850:_result=InitializeRules(env,globals);break;case 847:_result=env.lookupVariable(SymbolCatalog.TempSymbol);break;case 848:_result=ResolveRuleSet(env,globals);break;case 845:_result=env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil)),null,globals);break;case 846:_result=env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(Compound.nil),null,globals);break;}return _result;
}
/// <summary>
/// Entry pattern for closure 4. Exactly three items are bound in order, so (e t s) gives Expr=e,
/// LeftType=t and Sco=s. Any other length yields the empty stream, and apply falls through to its
/// no-match handling.
/// </summary>
public Flowable BindTriplet(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;if(exp.Length()==3){cframe=cframe.addBinding(new Binding(SymbolCatalog.ExprSymbol,exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(SymbolCatalog.LeftTypeSymbol,exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol,exp.car));exp=exp.cdr;return cframe;}else{return KStream.theEmptyStream;}
}
public Flowable Evaluate(Environment env,Globals globals){return EvaluateClauses(env,globals);}
/// <summary>
/// Takes the head of Expr and tries three shapes in a fixed order against one empty frame. The
/// first shape that matches has its frame adjoined and its body result returned. If none matches,
/// the result is RestKeyword applied to LeftType twice.
/// </summary>
public Flowable EvaluateClauses(Environment env,Globals globals)
{Sexp exp=env.lookupVariable(SymbolCatalog.ExprSymbol).getHead();Flowable _result=null;Frame cframe;
cframe=PairFrame.nil;
// A Dot form goes to ResolveQuery, and a one-argument Id form becomes BoundTo on Sco wrapped
// around AmpersandId of Y. A Call form goes to ApplyBoundRule. For example, Expr=(Id v) fails the
// Dot test in MatchGuard, then matches MatchKeywordB with Y=v.
_result=MatchGuard(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return ResolveQuery(env,globals);}}_result=MatchKeywordB(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return MUtils.the_sexecuting(SymbolCatalog.BoundToSymbol,env.lookupVariable(SymbolCatalog.ScoSymbol)).apply(env.lookupVariable(SymbolCatalog.AmpersandIdSymbol).apply(env.lookupVariable(SymbolCatalog.YSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);}}_result=MatchRuleHead(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return ApplyBoundRule(env,globals);}}cframe=PairFrame.nil;env=env.adjoin((Frame)(cframe.getHead()));return env.lookupVariable(SymbolCatalog.RestKeywordSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftTypeSymbol).crossCons(Compound.nil)),null,globals);
}
/// <summary>
/// Defines FuncType as the ToType operator of IntFun applied to Sco and forces it. It then returns
/// GetLeftSideConstraint applied to IntFun, LeftType and Sco.
/// </summary>
public Flowable ApplyBoundRule(Environment env,Globals globals)
{env.defineVariable(SymbolCatalog.FuncTypeSymbol,MUtils.the_sexecuting(SymbolCatalog.ToTypeSymbol,env.lookupVariable(SymbolCatalog.IntFunSymbol)).apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();return env.lookupVariable(SymbolCatalog.GetLeftSideConstraintSymbol).apply(env.lookupVariable(SymbolCatalog.IntFunSymbol).crossCons(env.lookupVariable(SymbolCatalog.LeftTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil))),null,globals);
}
public Flowable MatchRuleHead(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.CallOperatorSymbol))!=null){return MatchRuleBody(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchRuleBody(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
// Label 11 resumes each frame from the first goal with the remaining arguments, which become the
// segment S. For (Call f a b), f is checked and S=(a b). For (Call f), S is an empty segment,
// while (Call) fails.
return MatchBodyGoal(exp.car,cframe,env,globals).flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),11,exp.cdr,env,globals)));}else{return KStream.theEmptyStream;}
}
public Flowable MarkSegmentFrame(Compound exp,Frame cframe,Environment env,Globals globals){return AddSegmentBinding(exp,exp,cframe,env,globals);}
public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.SSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// MatchClauseTail checks the goal's shape first. Label 10 then records the whole goal as IntFun in
/// each resulting frame.
/// </summary>
public Flowable MatchBodyGoal(Sexp exp,Frame cframe,Environment env,Globals globals)
{Flowable _result=null;
_result=MatchClauseTail(exp,cframe,env,globals);
return _result.flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),10,exp,env,globals)));
}
/// <summary>
/// IntFun holds the whole first goal, such as (Id f), and ApplyBoundRule later passes it to ToType
/// and GetLeftSideConstraint.
/// </summary>
public Flowable AddExpressionBinding(Sexp exp,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.IntFunSymbol,exp));
return cframe;
}
/// <summary>
/// Tries the Id shape first, which binds any argument list as segment I. The Dot shape binds its
/// arguments as segment D and waits in a GenericPromise until interleave reaches it through label
/// 9. The two shapes have different outer functors, so at most one yields a frame.
/// </summary>
public Flowable MatchClauseTail(Sexp exp,Frame cframe,Environment env,Globals globals)
{Frame cframe_c=cframe;Flowable _result=null;
_result=MatchKeywordA(exp,cframe,env,globals);
return _result.interleave((Forzable)(new GenericPromise((DelayedCallInterface)(this),9,exp,cframe_c,env,globals)));
}
public Flowable MatchSequence(Sexp exp,Frame cframe,Environment env,Globals globals){return MatchFunctorSequence(exp,cframe,env,globals);}
public Flowable MatchFunctorSequence(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.DotOperatorSymbol))!=null){return BindSegmentCompound(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable BindSegmentCompound(Compound exp,Frame cframe,Environment env,Globals globals){return BindSegmentCompoundISeg(exp,exp,cframe,env,globals);}
public Flowable BindSegmentCompoundISeg(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.DSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
public Flowable MatchKeywordA(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.IdOperatorSymbol))!=null){return BindSingleHead(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable BindSingleHead(Compound exp,Frame cframe,Environment env,Globals globals){return BindSegmentA(exp,exp,cframe,env,globals);}
public Flowable BindSegmentA(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.ISymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Needs an Id form with exactly one argument, bound as Y. Both (Id) and (Id a b) fail.
/// </summary>
public Flowable MatchKeywordB(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.IdOperatorSymbol))!=null){return BindSingleItem(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable BindSingleItem(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.YSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Prop is AmpersandId applied to Y, and Rest is BoundTo on DotScope applied to Prop. Each value is
/// forced before the next statement reads it. EqualPredicate on Rest and Prop then picks, through
/// 856/855, either RestKeyword on LeftType twice or Rest itself.
/// </summary>
public Flowable ResolveQuery(Environment env,Globals globals)
{env.defineVariable(SymbolCatalog.PropSymbol,env.lookupVariable(SymbolCatalog.AmpersandIdSymbol).apply(env.lookupVariable(SymbolCatalog.YSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();env.defineVariable(SymbolCatalog.RestSymbol,MUtils.the_sexecuting(SymbolCatalog.BoundToSymbol,env.lookupVariable(SymbolCatalog.DotScopeSymbol)).apply(env.lookupVariable(SymbolCatalog.PropSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.RestSymbol).crossCons(env.lookupVariable(SymbolCatalog.PropSymbol).crossCons(Compound.nil)),null,globals).flatmap((InternalFunction)(new ifinternalfunction(856,855,this,env,globals)));
}
/// <summary>
/// Matches (Dot (Id x) y), binding X and Y. Through label 8 it also tries (Dot (This) y) lazily,
/// which binds only Y. Both shapes need exactly two Dot arguments.
/// </summary>
public Flowable MatchGuard(Sexp exp,Frame cframe,Environment env,Globals globals)
{Frame cframe_c=cframe;Flowable _result=null;
_result=MatchPattern(exp,cframe,env,globals);
return _result.interleave((Forzable)(new GenericPromise((DelayedCallInterface)(this),8,exp,cframe_c,env,globals)));
}
public Flowable MatchGuardForm(Sexp exp,Frame cframe,Environment env,Globals globals){return MatchGuardFunctor(exp,cframe,env,globals);}
public Flowable MatchGuardFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.DotOperatorSymbol))!=null){return MatchGuardList(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// The first argument must be (This) with no arguments, which leaves the frame unchanged. Label 7
/// then requires exactly one more argument, bound as Y.
/// </summary>
public Flowable MatchGuardList(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
return MatchGuardItem(exp.car,cframe,env,globals).flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),7,exp.cdr,env,globals)));}else{return KStream.theEmptyStream;}
}
public Flowable BindSingleTail(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.YSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
public Flowable MatchGuardItem(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ThisOperatorSymbol))!=null){return RequireEmptyTail(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable RequireEmptyTail(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp==Compound.nil){return cframe;}else{return KStream.theEmptyStream;}
}
public Flowable MatchPattern(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.DotOperatorSymbol))!=null){return MatchPatternList(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// The first argument must be (Id x) with one argument. Label 6 then requires exactly one more
/// argument. For example, (Dot (Id a) b) gives X=a and Y=b, while (Dot (Id a) b c) fails in
/// BindSingleTailRest.
/// </summary>
public Flowable MatchPatternList(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
return MatchPatternItem(exp.car,cframe,env,globals).flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),6,exp.cdr,env,globals)));}else{return KStream.theEmptyStream;}
}
public Flowable BindSingleTailRest(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.YSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
public Flowable MatchPatternItem(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.IdOperatorSymbol))!=null){return BindPatternTail(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable BindPatternTail(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.XSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Entry pattern for closure 2: exactly one argument, bound as Tl. The body that follows reads
/// LeftSide and RightSide from the environment.
/// </summary>
public Flowable MatchPairHead(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.TlSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Sets AssignmentLeftSide to LeftSide and starts the branch chain. ArrayAccessPredicate on
/// LeftSide then picks either GenerateLeftArrayAccess (854) or the ErrorReferencePredicate test on
/// RightSide (853).
/// </summary>
public Flowable BuildSolutionsOne(Environment env,Globals globals)
{env.setVariable(SymbolCatalog.AssignmentLeftSideSymbol,env.lookupVariable(SymbolCatalog.LeftSideSymbol)).forceAllSolutions();return env.lookupVariable(SymbolCatalog.ArrayAccessPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals).flatmap((InternalFunction)(new ifinternalfunction(854,853,this,env,globals)));
}
/// <summary>
/// Runs three forced steps on LeftSide in order: SetInitValue, then defining LeftTypeDashedSymbol
/// from GetType, then LeftSideTrans from ArrowToken. It then builds closure 3 over this same
/// environment, so the later bodies see these definitions. That closure is applied to an empty
/// list, the only list it accepts.
/// </summary>
public Flowable InitializeRules(Environment env,Globals globals)
{env.lookupVariable(SymbolCatalog.SetInitValueSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals).forceAllSolutions();env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol,env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();env.defineVariable(SymbolCatalog.LeftSideTransSymbol,env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();return new BuiltinEquals(3,env,globals).apply(Compound.nil,null,globals);
}
/// <summary>
/// Temp is MtPlusMap applied to Self. NullPredicate on Temp then picks, through 848/847, either
/// ResolveRuleSet or Temp itself.
/// </summary>
public Flowable RunQuery(Environment env,Globals globals)
{env.defineVariable(SymbolCatalog.TempSymbol,env.lookupVariable(SymbolCatalog.MtPlusMapSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();return env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TempSymbol).crossCons(Compound.nil),null,globals).flatmap((InternalFunction)(new ifinternalfunction(848,847,this,env,globals)));
}
/// <summary>
/// Res is PercentAssign applied to LeftSideTrans and the form from ComposeResult. Res is defined
/// and forced, then looked up again as the result.
/// </summary>
public Flowable ResolveRuleSet(Environment env,Globals globals)
{env.defineVariable(SymbolCatalog.ResSymbol,env.lookupVariable(SymbolCatalog.PercentAssignSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideTransSymbol).crossCons(ComposeResult(env,globals).crossCons(Compound.nil)),null,globals)).forceAllSolutions();return env.lookupVariable(SymbolCatalog.ResSymbol);
}
/// <summary>
/// Matches the head of RemoveParen applied to FullRightSide. A Question form, or a Parenthesis
/// around one, gives ForceType of LeftTypeDashedSymbol and FullRightSide. A NewArray form branches
/// on InsideFlowControlStatement. A bare Parent form gives PercentCast of the arrow-transformed
/// type of FullRightSide and ThisPercent. A New form led by a Call goes to DefineAndQuery.
/// </summary>
public Flowable ComposeResult(Environment env,Globals globals)
{Sexp exp=env.lookupVariable(SymbolCatalog.RemoveParenSymbol).apply(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(Compound.nil),null,globals).getHead();Flowable _result=null;Frame cframe;
cframe=PairFrame.nil;
// If nothing matches, the result is ForceType of GetType on LeftSide and FullRightSide.
// DefineAndQuery returns the same form after one extra definition.
_result=MatchTermSequence(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(Compound.nil)),null,globals);}}_result=MatchSymbolTerm(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return env.lookupVariable(SymbolCatalog.InsideFlowControlStatementSymbol).flatmap((InternalFunction)(new ifinternalfunction(846,845,this,env,globals)));}}_result=MatchListTerm(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return env.lookupVariable(SymbolCatalog.PercentCastSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.ThisPercentSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals);}}_result=MatchCompoundHead(exp,cframe,env,globals);if(_result!=KStream.theEmptyStream){{env=env.adjoin((Frame)(_result.getHead()));return DefineAndQuery(env,globals);}}cframe=PairFrame.nil;env=env.adjoin((Frame)(cframe.getHead()));return env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(Compound.nil)),null,globals);
}
/// <summary>
/// Defines CompleteName by applying, with no arguments, the GetCompleteName operator of MethodRef's
/// type, and forces it before building the result.
/// </summary>
public Flowable DefineAndQuery(Environment env,Globals globals)
{env.defineVariable(SymbolCatalog.CompleteNameSymbol,MUtils.the_sexecuting(SymbolCatalog.GetCompleteNameSymbol,env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.MethodRefSymbol).crossCons(Compound.nil),null,globals)).apply(Compound.nil,null,globals)).forceAllSolutions();return env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.FullRightSideSymbol).crossCons(Compound.nil)),null,globals);
}
public Flowable MatchCompoundHead(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.NewOperatorSymbol))!=null){return MatchCompoundList(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// The New form needs at least one argument, and the first must be a Call form. Through label 5,
/// the remaining New arguments become the segment BlockOpt.
/// </summary>
public Flowable MatchCompoundList(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
return MatchCompoundItem(exp.car,cframe,env,globals).flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),5,exp.cdr,env,globals)));}else{return KStream.theEmptyStream;}
}
public Flowable BindCompoundSegment(Compound exp,Frame cframe,Environment env,Globals globals){return BindCompoundSegmentISeg(exp,exp,cframe,env,globals);}
public Flowable BindCompoundSegmentISeg(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.BlockOptSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
public Flowable MatchCompoundItem(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.CallOperatorSymbol))!=null){return MatchCompoundRest(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// The Call form needs a first argument, bound as MethodRef. Whatever follows, possibly nothing,
/// becomes the segment Params, so (Call m a b) gives MethodRef=m and Params=(a b).
/// </summary>
public Flowable MatchCompoundRest(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.MethodRefSymbol,exp.car));
exp=exp.cdr;}else{return KStream.theEmptyStream;}
return BindCompoundRest(exp,exp,cframe,env,globals);
}
public Flowable BindCompoundRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.ParamsSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Only a Parent form with no arguments matches here. (Parent x) fails in RequireListEnd.
/// </summary>
public Flowable MatchListTerm(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ParentSymbol))!=null){return RequireListEnd(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable RequireListEnd(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp==Compound.nil){return cframe;}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Any NewArray form matches, and its arguments become the segment Rest.
/// </summary>
public Flowable MatchSymbolTerm(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.NewArraySymbol))!=null){return MatchSymbolTerms(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchSymbolTerms(Compound exp,Frame cframe,Environment env,Globals globals){return BindSymbolSegment(exp,exp,cframe,env,globals);}
public Flowable BindSymbolSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.RestSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Tries (Question ...) directly and, lazily through label 4, (Parenthesis (Question ...)). Both
/// shapes bind the Question arguments as segment S1, so the body need not know which shape matched.
/// </summary>
public Flowable MatchTermSequence(Sexp exp,Frame cframe,Environment env,Globals globals)
{Frame cframe_c=cframe;Flowable _result=null;
_result=MatchTermHead(exp,cframe,env,globals);
return _result.interleave((Forzable)(new GenericPromise((DelayedCallInterface)(this),4,exp,cframe_c,env,globals)));
}
public Flowable MatchTerm(Sexp exp,Frame cframe,Environment env,Globals globals){return MatchTermGroup(exp,cframe,env,globals);}
public Flowable MatchTermGroup(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ParenthesisSymbol))!=null){return MatchSingleTerm(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// The Parenthesis must wrap exactly one element, and that element must be a Question form.
/// </summary>
public Flowable MatchSingleTerm(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){return MatchSingleTermItem(exp.car,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchSingleTermItem(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.QuestionOperatorSymbol))!=null){return MatchTermTail(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchTermTail(Compound exp,Frame cframe,Environment env,Globals globals){return BindTermSegment(exp,exp,cframe,env,globals);}
public Flowable BindTermSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.S1Symbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
public Flowable MatchTermHead(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.QuestionOperatorSymbol))!=null){return MatchTermBody(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchTermBody(Compound exp,Frame cframe,Environment env,Globals globals){return BindTermSegmentISeg(exp,exp,cframe,env,globals);}
public Flowable BindTermSegmentISeg(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolCatalog.S1Symbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Entry pattern for closure 1: exactly one argument shaped (Or (At x) y), binding X and Y.
/// </summary>
public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){return MatchArgument(exp.car,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.OrOperatorSymbol))!=null){return MatchArgumentList(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// The first Or argument must be (At x) with one argument. Label 2 then requires exactly one more
/// argument, bound as Y. For example, (Or (At a) b) gives X=a and Y=b.
/// </summary>
public Flowable MatchArgumentList(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
return MatchArgumentItem(exp.car,cframe,env,globals).flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),2,exp.cdr,env,globals)));}else{return KStream.theEmptyStream;}
}
public Flowable BindArgumentHead(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.YSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
public Flowable MatchArgumentItem(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.AtOperatorSymbol))!=null){return BindArgumentItem(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable BindArgumentItem(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.XSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Builds a Try form. Its body assigns X to LeftSide, and its PercentCatch clause, built from
/// PhpLiterals values, assigns Y to LeftSide. The two one-element compounds are created on first
/// use and kept in static PhpLiterals slots, so later calls, including ProcessGoalAlt, reuse the
/// same objects.
/// </summary>
public Flowable ProcessGoal(Environment env,Globals globals)
{
return env.lookupVariable(SymbolCatalog.TrySymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.BlockOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.XSymbol).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.PercentCatchSymbol).apply(env.lookupVariable(SymbolCatalog.VariableSymbol).apply(env.lookupVariable(SymbolCatalog.VarSymbol).apply(PhpLiterals.CompoundSlotC!=null?PhpLiterals.CompoundSlotC:(PhpLiterals.CompoundSlotC=new Compound((Sexp)PhpLiterals.EmptyString,Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolCatalog.PercentDotSymbol).apply(env.lookupVariable(SymbolCatalog.PercentIdSymbol).apply(PhpLiterals.CompoundSlotB!=null?PhpLiterals.CompoundSlotB:(PhpLiterals.CompoundSlotB=new Compound((Sexp)PhpLiterals.SystemName,Compound.nil)),null,globals).crossCons(((Sexp)PhpLiterals.ExceptionName).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.BlockOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.YSymbol).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals);
}
/// <summary>
/// Entry pattern for closure 0: exactly one argument shaped (And (At x) y), binding X and Y as
/// closure 1 does with Or.
/// </summary>
public Flowable MatchSingleGoal(Compound exp,Environment env,Globals globals)
{Frame cframe=PairFrame.nil;if(exp!=Compound.nil&&exp.cdr==Compound.nil){return MatchGoalItem(exp.car,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable MatchGoalItem(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.AndOperatorSymbol))!=null){return MatchGoalList(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Label 0 resumes with the remaining And arguments, and exactly one must remain.
/// </summary>
public Flowable MatchGoalList(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil){
return MatchGoalFirst(exp.car,cframe,env,globals).flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),0,exp.cdr,env,globals)));}else{return KStream.theEmptyStream;}
}
public Flowable BindGoalHead(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.YSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
public Flowable MatchGoalFirst(Sexp exp,Frame cframe,Environment env,Globals globals)
{if((exp=WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.AtOperatorSymbol))!=null){return BindGoalTail(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}
}
public Flowable BindGoalTail(Compound exp,Frame cframe,Environment env,Globals globals)
{if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(SymbolCatalog.XSymbol,exp.car));
return cframe;}else{return KStream.theEmptyStream;}
}
/// <summary>
/// Uses the same Try and PercentCatch layout as ProcessGoal. Here the body applies RemoveError to
/// Self, and the catch clause assigns Globals.FALSE to LeftSide.
/// </summary>
public Flowable ProcessGoalAlt(Environment env,Globals globals)
{
return env.lookupVariable(SymbolCatalog.TrySymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.BlockOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.RemoveErrorSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.PercentCatchSymbol).apply(env.lookupVariable(SymbolCatalog.VariableSymbol).apply(env.lookupVariable(SymbolCatalog.VarSymbol).apply(PhpLiterals.CompoundSlotC!=null?PhpLiterals.CompoundSlotC:(PhpLiterals.CompoundSlotC=new Compound((Sexp)PhpLiterals.EmptyString,Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolCatalog.PercentDotSymbol).apply(env.lookupVariable(SymbolCatalog.PercentIdSymbol).apply(PhpLiterals.CompoundSlotB!=null?PhpLiterals.CompoundSlotB:(PhpLiterals.CompoundSlotB=new Compound((Sexp)PhpLiterals.SystemName,Compound.nil)),null,globals).crossCons(((Sexp)PhpLiterals.ExceptionName).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.BlockOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals);
}
/// <summary>
/// Resumes a suspended pattern step. For flatmap labels 0, 2, 5, 6, 7, 10 and 11, state holds the
/// remaining list or goal, the environment and globals, and arg is the frame built so far. For
/// promise labels 4, 8 and 9, state holds the expression and the starting frame, so the alternative
/// restarts from that frame rather than from arg.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg)
{Flowable _result=null;
switch(label)
{
case 0:_result=BindGoalHead((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
case 1:
{
// Labels 1 and 3 come from the CallX path of apply, where state holds only globals. The frame in
// arg is adjoined to the closure's own environment and passed through the static
// InternalFunction.addjoinresult slot before the goal body runs.
InternalFunction.addjoinresult=env.adjoin((Frame)(arg.getHead()));
_result=ProcessGoalAlt(InternalFunction.addjoinresult,(Globals)state[0]);
}
break;
case 2:_result=BindArgumentHead((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
case 3:
{
InternalFunction.addjoinresult=env.adjoin((Frame)(arg.getHead()));
_result=ProcessGoal(InternalFunction.addjoinresult,(Globals)state[0]);
}
break;
case 4:_result=MatchTerm((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);break;
case 5:_result=BindCompoundSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
case 6:_result=BindSingleTailRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
case 7:_result=BindSingleTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
case 8:_result=MatchGuardForm((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);break;
case 9:_result=MatchSequence((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);break;
case 10:_result=AddExpressionBinding((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
case 11:_result=MarkSegmentFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);break;
}return _result;
}
private int closureid=0;
public BuiltinEquals(int cid,Environment env,Globals globals):base(env){closureid=cid;}
/// <summary>
/// exp is the calling form. When it is CallXOperatorSymbol, closures 0 and 1 defer their body
/// through flatmap, and a failed match yields the empty stream.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){
Flowable _result=null;Flowable replaceWith=null;
Object[] __params;
// Each case sets replaceWith to a frame or the empty stream. On a match, the frame's head is
// adjoined to the closure environment and the body runs. On no match, the code after the switch
// returns the empty stream for CallX, returns exp when it is a SymbolAtom, and otherwise throws
// OutOfTheLanguageException.
switch(closureid)
{
// Closure 3 accepts only an empty argument list and then runs RunQuery with an empty frame
// adjoined. InitializeRules applies it in exactly this way.
case 3:if(args==Compound.nil){replaceWith=PairFrame.nil;_result=RunQuery(env.adjoin((Frame)(replaceWith.getHead())),globals);}else{replaceWith=KStream.theEmptyStream;}break;
case 4:replaceWith=BindTriplet(args,env,globals);
if(replaceWith!=KStream.theEmptyStream){_result=Evaluate(env.adjoin((Frame)(replaceWith.getHead())),globals);}break;
case 2:replaceWith=MatchPairHead(args,env,globals);
if(replaceWith!=KStream.theEmptyStream){_result=BuildSolutionsOne(env.adjoin((Frame)(replaceWith.getHead())),globals);}break;
case 1:replaceWith=MatchSingleArgument(args,env,globals);
// Outside CallX, ProcessGoal runs directly on the adjoined environment. Under CallX, call label 3
// reaches the same body, with globals carried in the state array.
if(replaceWith!=KStream.theEmptyStream){if(exp!=SymbolCatalog.CallXOperatorSymbol){_result=ProcessGoal(env.adjoin((Frame)(replaceWith.getHead())),globals);}else{__params=new Object[1];__params[0]=globals;_result=replaceWith.flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),3,__params)));}}break;
case 0:replaceWith=MatchSingleGoal(args,env,globals);
// Mirrors closure 1, with ProcessGoalAlt as the body and call label 1 for the CallX path.
if(replaceWith!=KStream.theEmptyStream){if(exp!=SymbolCatalog.CallXOperatorSymbol){_result=ProcessGoalAlt(env.adjoin((Frame)(replaceWith.getHead())),globals);}else{__params=new Object[1];__params[0]=globals;_result=replaceWith.flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)(this),1,__params)));}}break;
}if(replaceWith==KStream.theEmptyStream){if(exp==SymbolCatalog.CallXOperatorSymbol){_result=KStream.theEmptyStream;}else if(exp is SymbolAtom){_result=exp;}else{throw new OutOfTheLanguageException(exp);}
}return _result;}
}
}
