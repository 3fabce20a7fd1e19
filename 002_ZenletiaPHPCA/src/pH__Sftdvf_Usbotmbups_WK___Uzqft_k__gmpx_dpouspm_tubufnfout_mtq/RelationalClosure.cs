/*
 * Implements five pattern-driven rewrite relations over s-expressions, chosen by the closure id
 * given to the constructor. apply matches the argument list against one relation's pattern,
 * building a frame of symbol bindings. It then evaluates that relation's body in the closure
 * environment extended with the frame, calling functions looked up there to build the result.
 * Segment patterns enumerate splits lazily through interleave and GenericPromise, and multi-step
 * patterns chain through flatmap and GenericInternalFunction; both re-enter call with a numeric
 * label and state array, so the labels in call must match the numbers passed where those objects
 * are built.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
/// <summary>
/// Ids 4, 2 and 1 rewrite an Expression paired with a BlockToken form of CaseToken forms, id 0
/// strips a trailing BreakToken form from a block, and id 3 is the per-value helper that id 2
/// builds and hands to MapSegment.
/// </summary>
[Serializable]
public class RelationalClosure:ClosureAtom{public Flowable BindFirstArgument(Compound exp,Environment env,Globals globals){Frame startFrame=PairFrame.nil;if((object)exp!=(object)Compound.nil){startFrame=startFrame.addBinding(new Binding(TranslatorSymbols.Expression,(Flowable)exp.car));exp=exp.cdr;}else{return KStream.theEmptyStream;}if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){return MatchFunctorTail(exp.car,startFrame,env,globals);}else{return KStream.theEmptyStream;}}
/// <summary>
/// A BlockToken form with no arguments makes ConjoinSubgoals fail, so this relation needs at least
/// one case.
/// </summary>
public Flowable MatchFunctorTail(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.BlockToken))!=null){return ConjoinSubgoals(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
/// <summary>
/// The first case is matched now, and label 6 later binds the cases after it as Rest for each frame
/// that match yields.
/// </summary>
public Flowable ConjoinSubgoals(Compound exp,Frame cframe,Environment env,Globals globals){if((object)exp!=(object)Compound.nil){return MatchCompoundFunctor(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,6,exp.cdr,env,globals));}else{return KStream.theEmptyStream;}}
public Flowable BeginSegmentQuery(Compound exp,Frame cframe,Environment env,Globals globals){return AddSegmentBinding(exp,exp,cframe,env,globals);}
/// <summary>
/// Rest covers exp up to the end of the list, so the body can splice every remaining case back into
/// a new BlockToken form.
/// </summary>
public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=cframe.addBinding(new Binding(TranslatorSymbols.Rest,(Flowable)new SegmentAtom(exp,Compound.nil)));}
public Flowable MatchCompoundFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.CaseToken))!=null){return BindPairVariables(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
/// <summary>
/// The case must have exactly two arguments, a value and a block; any other length fails.
/// </summary>
public Flowable BindPairVariables(Compound exp,Frame cframe,Environment env,Globals globals){if(exp.Length()==2){cframe=cframe.addBinding(new Binding(TranslatorSymbols.Value,(Flowable)exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(TranslatorSymbols.Block,(Flowable)exp.car));exp=exp.cdr;return cframe;}else{return KStream.theEmptyStream;}}
public Flowable RunMainQuery(Environment env,Globals globals){return ExecuteQuery(env,globals);}
/// <summary>
/// Defines IfExpr as Arrow applied to (EqualsToken Expression Value) and forces all its solutions
/// before it is read below. The result is Segment of one IfMarker form holding IfExpr, Arrow of the
/// block with RemoveBreak applied, and the spliced output of BuildIfElseif on Expression and a
/// BlockToken form rebuilt from Rest.
/// </summary>
public Flowable ExecuteQuery(Environment env,Globals globals){((Sexp)env.defineVariable(TranslatorSymbols.IfExpr,env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.EqualsToken).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.Value).crossCons((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil),null,globals))).forceAllSolutions();return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.IfMarker).apply(env.lookupVariable(TranslatorSymbols.IfExpr).crossCons(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.RemoveBreak).apply(env.lookupVariable(TranslatorSymbols.Block).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.BuildIfElseif).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.BlockToken).apply(env.lookupVariable(TranslatorSymbols.Rest).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals).crossAppend((Flowable)Compound.nil))),null,globals).crossCons((Flowable)Compound.nil),null,globals);}
/// <summary>
/// Same outer pattern as id 4, but the first case may list any number of values before its block.
/// </summary>
public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals){Frame startFrame=PairFrame.nil;if((object)exp!=(object)Compound.nil){startFrame=startFrame.addBinding(new Binding(TranslatorSymbols.Expression,(Flowable)exp.car));exp=exp.cdr;}else{return KStream.theEmptyStream;}if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){return MatchSingleFunctor(exp.car,startFrame,env,globals);}else{return KStream.theEmptyStream;}}
public Flowable MatchSingleFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.BlockToken))!=null){return ConjoinRestSubgoals(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
/// <summary>
/// Label 4 binds the remaining cases as Rest for each frame that MatchRestFunctor yields.
/// </summary>
public Flowable ConjoinRestSubgoals(Compound exp,Frame cframe,Environment env,Globals globals){if((object)exp!=(object)Compound.nil){return MatchRestFunctor(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,4,exp.cdr,env,globals));}else{return KStream.theEmptyStream;}}
public Flowable BeginRestSegment(Compound exp,Frame cframe,Environment env,Globals globals){return AddRestSegmentBinding(exp,exp,cframe,env,globals);}
public Flowable AddRestSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=cframe.addBinding(new Binding(TranslatorSymbols.Rest,(Flowable)new SegmentAtom(exp,Compound.nil)));}
/// <summary>
/// The case arguments are split into a Values segment and a final Block by InterleaveSubgoals.
/// </summary>
public Flowable MatchRestFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.CaseToken))!=null){return ExpandRestTail(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
public Flowable ExpandRestTail(Compound exp,Frame cframe,Environment env,Globals globals){return InterleaveSubgoals(exp,exp,cframe,env,globals);}
/// <summary>
/// segend is bound into the frame and then moved by setEnd as exp advances, so Values always spans
/// from iseg up to the current exp. For case arguments (a b blk), exp=a and exp=b fail, exp=blk
/// succeeds with Values=(a b) and Block=blk. The promise under label 3 resumes from nil and yields
/// nothing, so one solution comes out. With no case arguments the loop is skipped and the match
/// fails.
/// </summary>
public Flowable InterleaveSubgoals(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){Frame tframe=cframe;Flowable result=null;SegmentAtom segend=new SegmentAtom(iseg,exp);cframe=cframe.addBinding(new Binding(TranslatorSymbols.Values,(Flowable)segend));for(;(object)exp!=(object)Compound.nil;exp=exp.cdr,segend.setEnd(exp)){if((object)(result=BindLastGoal(exp,cframe,env,globals))!=(object)KStream.theEmptyStream){return result.interleave(new GenericPromise(this,3,exp,iseg,tframe,env,globals));}}return BindLastGoal(exp,cframe,env,globals);}
/// <summary>
/// Succeeds only when exactly one element remains, which becomes Block.
/// </summary>
public Flowable BindLastGoal(Compound exp,Frame cframe,Environment env,Globals globals){if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){cframe=cframe.addBinding(new Binding(TranslatorSymbols.Block,(Flowable)exp.car));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Like ExecuteQuery, except the IfMarker condition is OrMarker over the spliced result of
/// MapSegment. MapSegment receives a new id 3 closure built on this environment, so each value in
/// Values is compared with the already bound Expression.
/// </summary>
public Flowable EvaluateNestedJoin(Environment env,Globals globals){return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.IfMarker).apply(env.lookupVariable(TranslatorSymbols.OrMarker).apply(env.lookupVariable(TranslatorSymbols.MapSegment).apply(new RelationalClosure(3,env,globals).crossCons(env.lookupVariable(TranslatorSymbols.Values).crossCons((Flowable)Compound.nil)),null,globals).crossAppend((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.RemoveBreak).apply(env.lookupVariable(TranslatorSymbols.Block).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.BuildIfElseif).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.BlockToken).apply(env.lookupVariable(TranslatorSymbols.Rest).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals).crossAppend((Flowable)Compound.nil))),null,globals).crossCons((Flowable)Compound.nil),null,globals);}
/// <summary>
/// Id 3 accepts exactly one argument, bound to Value, and starts from an empty frame rather than
/// the caller's.
/// </summary>
public Flowable BindSingleFrame(Compound exp,Environment env,Globals globals){Frame startFrame=PairFrame.nil;if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){startFrame=startFrame.addBinding(new Binding(TranslatorSymbols.Value,(Flowable)exp.car));return startFrame;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Produces Arrow applied to (EqualsToken Expression Value). Expression comes from the environment
/// the id 3 closure was built with.
/// </summary>
public Flowable ExecuteSingleJoin(Environment env,Globals globals){return env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.EqualsToken).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.Value).crossCons((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil),null,globals);}
/// <summary>
/// Id 1 matches an Expression followed by a BlockToken form with no arguments.
/// </summary>
public Flowable BindFirstOfTwo(Compound exp,Environment env,Globals globals){Frame startFrame=PairFrame.nil;if((object)exp!=(object)Compound.nil){startFrame=startFrame.addBinding(new Binding(TranslatorSymbols.Expression,(Flowable)exp.car));exp=exp.cdr;}else{return KStream.theEmptyStream;}if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){return MatchLastFunctor(exp.car,startFrame,env,globals);}else{return KStream.theEmptyStream;}}
public Flowable MatchLastFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.BlockToken))!=null){return FinishFrame(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
/// <summary>
/// Any argument inside the BlockToken form makes the match fail.
/// </summary>
public Flowable FinishFrame(Compound exp,Frame cframe,Environment env,Globals globals){if((object)exp==(object)Compound.nil){return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// With no cases left, the result is Segment applied to an empty list.
/// </summary>
public Flowable RunEmptyQuery(Environment env,Globals globals){return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil,null,globals);}
/// <summary>
/// Id 0 takes exactly one argument, a BlockToken form, and binds nothing for the argument itself.
/// </summary>
public Flowable BindSingleRecord(Compound exp,Environment env,Globals globals){Frame startFrame=PairFrame.nil;if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){return MatchRecordFunctor(exp.car,startFrame,env,globals);}else{return KStream.theEmptyStream;}}
public Flowable MatchRecordFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.BlockToken))!=null){return ExpandRecordTail(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
public Flowable ExpandRecordTail(Compound exp,Frame cframe,Environment env,Globals globals){return InterleaveRecordSegments(exp,exp,cframe,env,globals);}
/// <summary>
/// Same segment scan as InterleaveSubgoals, but the prefix is bound as S0 and the last element must
/// be an argument-free BreakToken form. For (x y (BreakToken)), S0 becomes (x y); a block whose
/// last element is not such a form fails.
/// </summary>
public Flowable InterleaveRecordSegments(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){Frame tframe=cframe;Flowable result=null;SegmentAtom segend=new SegmentAtom(iseg,exp);cframe=cframe.addBinding(new Binding(TranslatorSymbols.S0,(Flowable)segend));for(;(object)exp!=(object)Compound.nil;exp=exp.cdr,segend.setEnd(exp)){if((object)(result=BindLastRecord(exp,cframe,env,globals))!=(object)KStream.theEmptyStream){return result.interleave(new GenericPromise(this,0,exp,iseg,tframe,env,globals));}}return BindLastRecord(exp,cframe,env,globals);}
public Flowable BindLastRecord(Compound exp,Frame cframe,Environment env,Globals globals){if((object)exp!=(object)Compound.nil&&((object)((Compound)exp.cdr)==(object)Compound.nil)){return MatchRecordLast(exp.car,cframe,env,globals);}else{return KStream.theEmptyStream;}}
/// <summary>
/// Only a BreakToken form with no arguments is accepted as the final element.
/// </summary>
public Flowable MatchRecordLast(Sexp exp,Frame cframe,Environment env,Globals globals){if((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.BreakToken))!=null){return FinishRecordFrame(((Compound)exp).cdr,cframe,env,globals);}else{return KStream.theEmptyStream;}}
public Flowable FinishRecordFrame(Compound exp,Frame cframe,Environment env,Globals globals){if((object)exp==(object)Compound.nil){return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Rebuilds the block from the S0 prefix alone, leaving out the matched BreakToken form.
/// </summary>
public Flowable RunSingleGoal(Environment env,Globals globals){return env.lookupVariable(TranslatorSymbols.BlockToken).apply(env.lookupVariable(TranslatorSymbols.S0).crossAppend((Flowable)Compound.nil),null,globals);}
/// <summary>
/// Labels 0 and 3 resume segment scans from the element after the saved position. Labels 4 and 6
/// bind Rest for one frame yielded by a flatmap. Labels 1, 2, 5 and 7 run a relation body in the
/// CallXOperator mode of apply, once per frame.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg){Flowable result=null;switch(label){
case 0:result=InterleaveRecordSegments(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);break;
// Each body label sets the shared addjoinresult to the environment extended with the frame's head,
// then evaluates the body in that environment.
case 1:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());result=RunSingleGoal(InternalFunction.addjoinresult,(Globals)state[0]);break;
case 2:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());result=RunEmptyQuery(InternalFunction.addjoinresult,(Globals)state[0]);break;
case 3:result=InterleaveSubgoals(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);break;
case 4:result=BeginRestSegment((Compound)state[0],(Frame)(object)arg,(Environment)state[1],(Globals)state[2]);break;
case 5:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());result=EvaluateNestedJoin(InternalFunction.addjoinresult,(Globals)state[0]);break;
case 6:result=BeginSegmentQuery((Compound)state[0],(Frame)(object)arg,(Environment)state[1],(Globals)state[2]);break;
case 7:InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());result=RunMainQuery(InternalFunction.addjoinresult,(Globals)state[0]);break;
}return result;}
/// <summary>
/// Selects which relation apply runs; ids outside 0 to 4 match no case there.
/// </summary>
private int closureid=0;
public RelationalClosure(int cid,Environment env,Globals globals) : base(env){closureid=cid;}
/// <summary>
/// Unless exp is CallXOperator, only the first frame found is used. With CallXOperator, every frame
/// is mapped through a body label. When the match fails, the result is the empty stream in
/// CallXOperator mode, exp itself when it is a SymbolAtom, and otherwise an
/// OutOfTheLanguageException.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){Flowable result=null;Flowable accum=null;
switch(closureid){
// Id 3 has no CallXOperator branch and always evaluates with the first frame.
case 3:accum=BindSingleFrame(args,env,globals);if((object)accum!=(object)KStream.theEmptyStream){result=ExecuteSingleJoin(env.adjoin((Frame)accum.getHead()),globals);}break;
case 4:accum=BindFirstArgument(args,env,globals);if((object)accum!=(object)KStream.theEmptyStream){if((object)exp!=(object)TranslatorSymbols.CallXOperator){result=RunMainQuery(env.adjoin((Frame)accum.getHead()),globals);}else{result=accum.flatmap(new GenericInternalFunction(this,7,globals));}}break;
case 2:accum=BindSingleArgument(args,env,globals);if((object)accum!=(object)KStream.theEmptyStream){if((object)exp!=(object)TranslatorSymbols.CallXOperator){result=EvaluateNestedJoin(env.adjoin((Frame)accum.getHead()),globals);}else{result=accum.flatmap(new GenericInternalFunction(this,5,globals));}}break;
case 1:accum=BindFirstOfTwo(args,env,globals);if((object)accum!=(object)KStream.theEmptyStream){if((object)exp!=(object)TranslatorSymbols.CallXOperator){result=RunEmptyQuery(env.adjoin((Frame)accum.getHead()),globals);}else{result=accum.flatmap(new GenericInternalFunction(this,2,globals));}}break;
case 0:accum=BindSingleRecord(args,env,globals);if((object)accum!=(object)KStream.theEmptyStream){if((object)exp!=(object)TranslatorSymbols.CallXOperator){result=RunSingleGoal(env.adjoin((Frame)accum.getHead()),globals);}else{result=accum.flatmap(new GenericInternalFunction(this,1,globals));}}break;
}if((object)accum==(object)KStream.theEmptyStream){if((object)exp==(object)TranslatorSymbols.CallXOperator){result=KStream.theEmptyStream;}else if(exp is SymbolAtom){result=exp;}else{throw new OutOfTheLanguageException(exp);}}return result;}}
}
