/*
 * Implements Kablok closures that pattern-match their argument lists and then run a body in the
 * environment extended with the new bindings, along with the matchers for nested forms that those
 * bodies use. apply picks a matcher and body pair by closureid. Each matcher returns either a
 * Frame of bindings or KStream.theEmptyStream, and a failed match falls back to the symbol,
 * empty-stream or exception handling at the end of apply. Multi-step matchers chain through
 * flatmap and interleave with GenericInternalFunction and GenericPromise objects that call back
 * into call with a numeric label and a saved state array, so the labels in call must stay in step
 * with those constructions. RunPatternSteps and ApplyTemplateCore share the Result and SSeg
 * variables defined in the environment.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper{
/// <summary>
/// Serializable closure whose behaviour is fixed at construction by closureid; the environment
/// given to the ClosureAtom base is the env that apply later extends with match bindings.
/// </summary>
[Serializable]
public class PatternMatchClosure:ClosureAtom{public override Flowable ifmethod(int label,Environment env,Globals globals){Flowable retstr=null;switch(label){
case 689:retstr=Compound.nil;
// Calls PutHash with X, RecordTypes and Y as read from env, so X and Y must already be bound by
// MatchPairOfExprs before ExpandPairRule runs.
break;case 690:retstr=(env.lookupVariable(TyperSymbols.PutHash)).apply(((env.lookupVariable(TyperSymbols.XAtom)).crossCons((env.lookupVariable(TyperSymbols.RecordTypes)).crossCons((env.lookupVariable(TyperSymbols.YAtom)).crossCons((Flowable)Compound.nil)))),null,globals);
break;}
return retstr;}
/// <summary>
/// Matcher for closure id 4: succeeds only for a one-element argument list, binding S to that
/// element in a fresh frame; an empty or longer list yields the empty stream.
/// </summary>
public Flowable MatchSingleItem(Compound exp,Environment env,Globals globals){Frame cframe=PairFrame.nil;if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.SAtom,(Flowable)exp.car)));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Body for closure id 4, with S bound. The steps run in this order because later ones read earlier
/// definitions: Result is defined as a new hash from MakeHashEqual, SSeg as StringToSegment of S,
/// then MapHash runs a closure with id 5 over HashInitial, whose body reads both SSeg and Result
/// through the captured env. forceAllSolutions makes each lazy step run at once, and the filled
/// Result is returned.
/// </summary>
public Flowable RunPatternSteps(Environment env,Globals globals){((Sexp)env.defineVariable(TyperSymbols.Result,(env.lookupVariable(TyperSymbols.MakeHashEqual)).apply(Compound.nil,null,globals))).forceAllSolutions();((Sexp)env.defineVariable(TyperSymbols.SSeg,(env.lookupVariable(TyperSymbols.StringToSegment)).apply(((env.lookupVariable(TyperSymbols.SAtom)).crossCons((Flowable)Compound.nil)),null,globals))).forceAllSolutions();(env.lookupVariable(TyperSymbols.MapHash)).apply(((new PatternMatchClosure(5,env,globals)).crossCons((env.lookupVariable(TyperSymbols.HashInitial)).crossCons((Flowable)Compound.nil)))    ,null,globals).forceAllSolutions();return env.lookupVariable(TyperSymbols.Result);}
/// <summary>
/// Matcher for closure id 5: exactly two arguments, bound to X and then Y; any other length fails
/// with the empty stream.
/// </summary>
public Flowable MatchPairOfTerms(Compound exp,Environment env,Globals globals){Frame cframe=PairFrame.nil;if(exp.Length()==2){cframe=(cframe.addBinding(new Binding(TyperSymbols.XAtom,(Flowable)exp.car)));exp=exp.cdr;cframe=(cframe.addBinding(new Binding(TyperSymbols.YAtom,(Flowable)exp.car)));exp=exp.cdr;return cframe;}else{return KStream.theEmptyStream;}}
public Flowable ApplyTemplate(Environment env,Globals globals){return ApplyTemplateCore(env,globals);}
/// <summary>
/// Applies EPair to SSeg and X, takes the head of the result and matches it with MatchHead. On
/// success the bindings are adjoined to env and PutHash is called with three arguments: the
/// StringAppend of S, ResultPrefix and StringSymbol applied to the elements of R's segment (spliced
/// in by crossAppend), then Result, then Y. On failure nothing is stored and nil is returned.
/// </summary>
public Flowable ApplyTemplateCore(Environment env,Globals globals){Sexp pattern=(env.lookupVariable(TyperSymbols.EPair)).apply(((env.lookupVariable(TyperSymbols.SSeg)).crossCons((env.lookupVariable(TyperSymbols.XAtom)).crossCons((Flowable)Compound.nil))),null,globals).getHead();Flowable u=null;Frame cframe=PairFrame.nil;if((((DynamicScopingObject)((u=MatchHead(pattern,cframe,env,globals))))!=KStream.theEmptyStream)) {env=(env.adjoin((Frame)((Frame)u.getHead())));return (env.lookupVariable(TyperSymbols.PutHash)).apply(((env.lookupVariable(TyperSymbols.StringAppend)).apply(((env.lookupVariable(TyperSymbols.SAtom)).crossCons((((Sexp)CachedConstants.ResultPrefix)).crossCons((env.lookupVariable(TyperSymbols.StringSymbol)).apply(((env.lookupVariable(TyperSymbols.RAtom)).crossAppend((Flowable)Compound.nil))    ,null,globals).crossCons((Flowable)Compound.nil))))    ,null,globals).crossCons((env.lookupVariable(TyperSymbols.Result)).crossCons((env.lookupVariable(TyperSymbols.YAtom)).crossCons((Flowable)Compound.nil))))    ,null,globals);}else{u=PairFrame.nil;return Compound.nil;}}
/// <summary>
/// wfeFunctorCheckExpression gives null unless the form is headed by EPair; otherwise the cdr of
/// its result, the operands, goes to MatchRest.
/// </summary>
public Flowable MatchHead(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.EPair)))))!=null) return MatchRest(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// Needs exactly two operands: the first is bound to SSeg in the frame, and the second must be the
/// last one and is passed on. Zero, one, or three or more operands fail.
/// </summary>
public Flowable MatchRest(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.SSeg,(Flowable)exp.car)));exp=exp.cdr;}else return KStream.theEmptyStream;if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil))return MatchStringAtom(exp.car,cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// The second operand must be a StringAtom; it is turned into a list of characters so that the
/// following steps can walk it element by element. Any other kind of atom fails.
/// </summary>
public Flowable MatchStringAtom(Sexp exp,Frame cframe,Environment env,Globals globals){if(((DynamicScopingObject)exp is StringAtom))return MatchCharList(((StringAtom)exp).toCharList(),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable MatchCharList(Compound exp,Frame cframe,Environment env,Globals globals){return MatchSegmentElements(exp,cframe,env,globals);}
/// <summary>
/// Reads the SegmentAtom just bound to SSeg in this frame and throws if the binding is anything
/// else. It then walks from the segment's start to its end in step with the character list, failing
/// if the list runs out first or an element is not equalp. Example: with SSeg covering a, b and
/// characters a, b, marker, c, d, two steps succeed and the list left is marker, c, d.
/// </summary>
public Flowable MatchSegmentElements(Compound exp,Frame cframe,Environment env,Globals globals){Compound end=null;Compound start=null;Sexp segmentBinding=(Sexp)(cframe.getBinding(TyperSymbols.SSeg)).firstValue();if((((DynamicScopingObject)segmentBinding is SegmentAtom)))	{SegmentAtom segment=(SegmentAtom)segmentBinding;end=((Compound)(((SegmentAtom)segment).getEnd()));start=(Compound)(((SegmentAtom)segment).getStart());}else{throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");}for(;(start!=end);start=(Compound)start.cdr,exp=((Compound)(((Compound)(((Compound)exp)).cdr)))) {if((((DynamicScopingObject)exp)!=Compound.nil)){if(!exp.car.equalp(start.car))return KStream.theEmptyStream;}else return KStream.theEmptyStream;}return SkipMarkerAndMatch(exp,cframe,env,globals);}
/// <summary>
/// The character right after the SSeg prefix must equal SegmentMarker. It is dropped, and the list
/// after it becomes both the rest to scan and the start of R's segment. An exhausted list or any
/// other character fails.
/// </summary>
public Flowable SkipMarkerAndMatch(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp!=Compound.nil))&&exp.car.equalp(((Sexp)CachedConstants.SegmentMarker)))exp=exp.cdr;else return KStream.theEmptyStream;return MatchSegmentSolutions(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds R to a SegmentAtom that starts at iseg and whose end is moved to the current position
/// after each accepted element, so after the loop it covers everything up to nil. Each element is
/// checked by MatchElement against originalframe. A second SegmentMarker stops the loop, and
/// FinishSegment then fails because the list is not empty. A non-singleton result is continued per
/// frame through call label 8, which restarts this method with the saved list and iseg. Example:
/// with c, d left, R covers c, d.
/// </summary>
public Flowable MatchSegmentSolutions(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){Flowable retstr=null;Frame originalframe=cframe;SegmentAtom tmpseg=(SegmentAtom)(new SegmentAtom(iseg,exp));cframe=(cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)tmpseg)));for(;(exp!=Compound.nil);tmpseg.setEnd(exp)) {if((((DynamicScopingObject)((retstr=MatchElement(exp.car,originalframe,env,globals))))!=KStream.theEmptyStream)){exp=exp.cdr;if(retstr.isSingletonStream())originalframe=(Frame)((Frame)retstr.getHead());else{return (retstr).flatmap(new GenericInternalFunction(this,8,new Object[]{exp,iseg,env,globals}));}}else return FinishSegment(exp,cframe,env,globals);}return FinishSegment(exp,cframe,env,globals);}
/// <summary>
/// Succeeds with the unchanged frame only when the element is not SegmentMarker; a success from
/// RequireMarker is turned into failure here.
/// </summary>
public Flowable MatchElement(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)RequireMarker(exp,cframe,env,globals))!=KStream.theEmptyStream))return KStream.theEmptyStream;else return cframe;}
/// <summary>
/// Accepts only when the whole list has been consumed, returning the frame that holds R.
/// </summary>
public Flowable FinishSegment(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)==Compound.nil))return cframe;else return KStream.theEmptyStream;}
/// <summary>
/// Succeeds only for an element that is equalp to SegmentMarker.
/// </summary>
public Flowable RequireMarker(Sexp exp,Frame cframe,Environment env,Globals globals){if(!(((Sexp)exp).equalp(((Sexp)CachedConstants.SegmentMarker))))return KStream.theEmptyStream;else return cframe;}
/// <summary>
/// Matcher for closure id 2: one argument, bound to Hash.
/// </summary>
public Flowable MatchSingleVariable(Compound exp,Environment env,Globals globals){Frame cframe=PairFrame.nil;if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.Hash,(Flowable)exp.car)));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Body for id 2: runs MapHash over Hash with a new closure of id 3, so each call MapHash makes is
/// matched by MatchPairOfExprs and handled by ExpandPairRule.
/// </summary>
public Flowable ExpandSingleVariable(Environment env,Globals globals){return (env.lookupVariable(TyperSymbols.MapHash)).apply(((new PatternMatchClosure(3,env,globals)).crossCons((env.lookupVariable(TyperSymbols.Hash)).crossCons((Flowable)Compound.nil)))    ,null,globals);}
/// <summary>
/// Matcher for closure id 3, with the same shape as MatchPairOfTerms: exactly two arguments, bound
/// to X then Y.
/// </summary>
public Flowable MatchPairOfExprs(Compound exp,Environment env,Globals globals){Frame cframe=PairFrame.nil;if(exp.Length()==2){cframe=(cframe.addBinding(new Binding(TyperSymbols.XAtom,(Flowable)exp.car)));exp=exp.cdr;cframe=(cframe.addBinding(new Binding(TyperSymbols.YAtom,(Flowable)exp.car)));exp=exp.cdr;return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Body for id 3: calls IsChangedByTyper on RemoveVal of X and on Y, and flatmaps the outcome into
/// an ifinternalfunction that selects ifmethod label 690 or 689, so the PutHash store into
/// RecordTypes depends on that test.
/// </summary>
public Flowable ExpandPairRule(Environment env,Globals globals){return (env.lookupVariable(TyperSymbols.IsChangedByTyper)).apply(((env.lookupVariable(TyperSymbols.RemoveVal)).apply(((env.lookupVariable(TyperSymbols.XAtom)).crossCons((Flowable)Compound.nil))    ,null,globals).crossCons((env.lookupVariable(TyperSymbols.YAtom)).crossCons((Flowable)Compound.nil)))    ,null,globals).flatmap(new ifinternalfunction(690,689,this,env,globals));}
/// <summary>
/// Matcher for closure id 1: exactly two arguments, bound to X then Y.
/// </summary>
public Flowable MatchPairOfOperands(Compound exp,Environment env,Globals globals){Frame cframe=PairFrame.nil;if(exp.Length()==2){cframe=(cframe.addBinding(new Binding(TyperSymbols.XAtom,(Flowable)exp.car)));exp=exp.cdr;cframe=(cframe.addBinding(new Binding(TyperSymbols.YAtom,(Flowable)exp.car)));exp=exp.cdr;return cframe;}else{return KStream.theEmptyStream;}}
public Flowable TestBuiltinForm(Environment env,Globals globals){return TestBuiltinCore(env,globals);}
/// <summary>
/// Tries four shapes on the head of Y in this order, and the first that yields frames decides. The
/// first three return TRUE without using their bindings: a RestKeyword form over two ArrowKeyword
/// forms; a RestKeyword form over (VariantKeyword) or (ObjectKeyword) followed by a BangKeyword
/// form; and a RestKeyword form over an ArrayKeyword form plus one more operand. A ClassKeyword
/// form whose first operand is a TypeMarker form returns IsExternalUserClass of RemoveProject of X.
/// Anything else gives FALSE.
/// </summary>
public Flowable TestBuiltinCore(Environment env,Globals globals){Sexp pattern=(env.lookupVariable(TyperSymbols.YAtom)).getHead();Flowable u=null;Frame cframe=PairFrame.nil;if((((DynamicScopingObject)((u=MatchTrailingRule(pattern,cframe,env,globals))))!=KStream.theEmptyStream)) return Globals.TRUE;else if((((DynamicScopingObject)((u=MatchLeadingRule(pattern,cframe,env,globals))))!=KStream.theEmptyStream)) return Globals.TRUE;else if((((DynamicScopingObject)((u=MatchFormTail(pattern,cframe,env,globals))))!=KStream.theEmptyStream)) return Globals.TRUE;else if((((DynamicScopingObject)((u=MatchMarkedFormRule(pattern,cframe,env,globals))))!=KStream.theEmptyStream)) {env=(env.adjoin((Frame)((Frame)u.getHead())));return (env.lookupVariable(TyperSymbols.IsExternalUserClass)).apply(((env.lookupVariable(TyperSymbols.RemoveProject)).apply(((env.lookupVariable(TyperSymbols.XAtom)).crossCons((Flowable)Compound.nil))    ,null,globals).crossCons((Flowable)Compound.nil))    ,null,globals);}else{u=PairFrame.nil;return Globals.FALSE;}}
/// <summary>
/// Fourth shape: requires ClassKeyword as the functor and passes the operands on.
/// </summary>
public Flowable MatchMarkedFormRule(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ClassKeyword)))))!=null) return MatchFormOperands(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// Needs at least one operand; the first must match MatchFormHead, and each resulting frame is
/// continued through call label 7 with the remaining operands.
/// </summary>
public Flowable MatchFormOperands(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)){return (MatchFormHead(exp.car,cframe,env,globals)).flatmap(new GenericInternalFunction(this,7,new Object[]{exp.cdr,env,globals}));}else return KStream.theEmptyStream;}
public Flowable MatchRestAsSegment(Compound exp,Frame cframe,Environment env,Globals globals){return BindSegmentVariable(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds S to a SegmentAtom running from the first remaining operand to the end of the list, so any
/// number of trailing operands is accepted, including none.
/// </summary>
public Flowable BindSegmentVariable(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=(cframe.addBinding(new Binding(TyperSymbols.SAtom,(Flowable)new SegmentAtom(exp,Compound.nil))));}
/// <summary>
/// The first operand must be headed by TypeMarker and carry exactly one operand.
/// </summary>
public Flowable MatchFormHead(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.TypeMarker)))))!=null) return MatchFormSingleton(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// Binds that single operand to Name; no operand or several operands fail.
/// </summary>
public Flowable MatchFormSingleton(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.Name,(Flowable)exp.car)));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Third shape: functor RestKeyword, with the operands passed on.
/// </summary>
public Flowable MatchFormTail(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword)))))!=null) return MatchFormTailOperands(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// Needs at least one operand: the first must match MatchTailHead, then call label 6 requires
/// exactly one more.
/// </summary>
public Flowable MatchFormTailOperands(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)){return (MatchTailHead(exp.car,cframe,env,globals)).flatmap(new GenericInternalFunction(this,6,new Object[]{exp.cdr,env,globals}));}else return KStream.theEmptyStream;}
/// <summary>
/// Binds the one remaining operand to R; zero, or two or more remaining operands, fail.
/// </summary>
public Flowable BindRestOperand(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)exp.car)));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// The first operand must be an ArrayKeyword form with exactly one operand, which is then matched
/// by MatchTailElement.
/// </summary>
public Flowable MatchTailHead(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrayKeyword)))))!=null) return MatchTailSingleton(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable MatchTailSingleton(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil))return MatchTailElement(exp.car,cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// The inner form may be (VariantKeyword) or, through a GenericPromise resolved by call label 5,
/// (ObjectKeyword). interleave merges both streams, so either alternative yields the starting
/// frame.
/// </summary>
public Flowable MatchTailElement(Sexp exp,Frame cframe,Environment env,Globals globals){Frame originalframe=cframe;Flowable retstr1=null;retstr1=MatchLeadingElement(exp,cframe,env,globals);return (retstr1).interleave(new GenericPromise(this,5,new Object[]{exp,originalframe,env,globals}));}
public Flowable MatchLeadingForm(Sexp exp,Frame cframe,Environment env,Globals globals){return MatchLeadingFormCore(exp,cframe,env,globals);}
/// <summary>
/// Accepts only an ObjectKeyword form with no operands, and adds no bindings.
/// </summary>
public Flowable MatchLeadingFormCore(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ObjectKeyword)))))!=null) return FinishLeadingMatch(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable FinishLeadingMatch(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)==Compound.nil))return cframe;else return KStream.theEmptyStream;}
/// <summary>
/// Accepts only a VariantKeyword form with no operands, and adds no bindings.
/// </summary>
public Flowable MatchLeadingElement(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.VariantKeyword)))))!=null) return FinishLeadingSegment(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable FinishLeadingSegment(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)==Compound.nil))return cframe;else return KStream.theEmptyStream;}
/// <summary>
/// Second shape: functor RestKeyword, with the operands checked by MatchLeadingOperands.
/// </summary>
public Flowable MatchLeadingRule(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword)))))!=null) return MatchLeadingOperands(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// The first operand must be (VariantKeyword) or (ObjectKeyword); each frame is continued by call
/// label 4, which requires exactly one further operand.
/// </summary>
public Flowable MatchLeadingOperands(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)){return (MatchLeadingOperand(exp.car,cframe,env,globals)).flatmap(new GenericInternalFunction(this,4,new Object[]{exp.cdr,env,globals}));}else return KStream.theEmptyStream;}
public Flowable MatchSingleTrailingOperand(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil))return MatchTrailingOperand(exp.car,cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// That operand must be a BangKeyword form; its single operand is bound to RefV by
/// BindTrailingVariable.
/// </summary>
public Flowable MatchTrailingOperand(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.BangKeyword)))))!=null) return BindTrailingVariable(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable BindTrailingVariable(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.RefV,(Flowable)exp.car)));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Same alternative as MatchTailElement, but the ObjectKeyword branch is resumed through call label
/// 3.
/// </summary>
public Flowable MatchLeadingOperand(Sexp exp,Frame cframe,Environment env,Globals globals){Frame originalframe=cframe;Flowable retstr1=null;retstr1=MatchTrailingElement(exp,cframe,env,globals);return (retstr1).interleave(new GenericPromise(this,3,new Object[]{exp,originalframe,env,globals}));}
public Flowable MatchTrailingForm(Sexp exp,Frame cframe,Environment env,Globals globals){return MatchTrailingFormCore(exp,cframe,env,globals);}
public Flowable MatchTrailingFormCore(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ObjectKeyword)))))!=null) return FinishTrailingMatch(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable FinishTrailingMatch(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)==Compound.nil))return cframe;else return KStream.theEmptyStream;}
public Flowable MatchTrailingElement(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.VariantKeyword)))))!=null) return FinishTrailingSegment(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable FinishTrailingSegment(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)==Compound.nil))return cframe;else return KStream.theEmptyStream;}
/// <summary>
/// First shape: functor RestKeyword, with the operands handled by MatchTrailingOperands.
/// </summary>
public Flowable MatchTrailingRule(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword)))))!=null) return MatchTrailingOperands(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// The first operand goes through MatchFirstOperand; each frame is continued by call label 2, which
/// requires exactly one further operand.
/// </summary>
public Flowable MatchTrailingOperands(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)){return (MatchFirstOperand(exp.car,cframe,env,globals)).flatmap(new GenericInternalFunction(this,2,new Object[]{exp.cdr,env,globals}));}else return KStream.theEmptyStream;}
public Flowable MatchSingleOperandRule(Compound exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil))return MatchSingleOperand(exp.car,cframe,env,globals);else return KStream.theEmptyStream;}
/// <summary>
/// The remaining operand must be an ArrowKeyword form. After its operands are bound to R, call
/// label 1 binds G to the whole form saved in the state array.
/// </summary>
public Flowable MatchSingleOperand(Sexp exp,Frame cframe,Environment env,Globals globals){Frame originalframe=cframe;Flowable retstr1=null;retstr1=MatchSingleOperandCore(exp,cframe,env,globals);return (retstr1).flatmap(new GenericInternalFunction(this,1,new Object[]{exp,env,globals}));}
public Flowable BindSymbolOperand(Sexp exp,Frame cframe,Environment env,Globals globals){cframe=(cframe.addBinding(new Binding(TyperSymbols.GAtom,(Flowable)exp)));return cframe;}
public Flowable MatchSingleOperandCore(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword)))))!=null) return MatchSingleOperandTail(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable MatchSingleOperandTail(Compound exp,Frame cframe,Environment env,Globals globals){return BindSingleOperandSegment(exp,exp,cframe,env,globals);}
/// <summary>
/// R gets a segment over all operands after ArrowKeyword, up to the end of the list; an arrow form
/// with no operands still matches, with an empty segment.
/// </summary>
public Flowable BindSingleOperandSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=(cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)new SegmentAtom(exp,Compound.nil))));}
/// <summary>
/// The first operand must be an ArrowKeyword form; S is bound to its operands, then call label 0
/// binds F to the whole form.
/// </summary>
public Flowable MatchFirstOperand(Sexp exp,Frame cframe,Environment env,Globals globals){Frame originalframe=cframe;Flowable retstr1=null;retstr1=MatchOperandRule(exp,cframe,env,globals);return (retstr1).flatmap(new GenericInternalFunction(this,0,new Object[]{exp,env,globals}));}
public Flowable BindOperandSymbol(Sexp exp,Frame cframe,Environment env,Globals globals){cframe=(cframe.addBinding(new Binding(TyperSymbols.FAtom,(Flowable)exp)));return cframe;}
public Flowable MatchOperandRule(Sexp exp,Frame cframe,Environment env,Globals globals){if((((DynamicScopingObject)((exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword)))))!=null) return MatchOperandTail(((Compound)(((Compound)exp).cdr)),cframe,env,globals);else return KStream.theEmptyStream;}
public Flowable MatchOperandTail(Compound exp,Frame cframe,Environment env,Globals globals){return BindOperandSegment(exp,exp,cframe,env,globals);}
public Flowable BindOperandSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=(cframe.addBinding(new Binding(TyperSymbols.SAtom,(Flowable)new SegmentAtom(exp,Compound.nil))));}
/// <summary>
/// Matcher for closure id 0: one argument, bound to X.
/// </summary>
public Flowable MatchSingleTerm(Compound exp,Environment env,Globals globals){Frame cframe=PairFrame.nil;if((((DynamicScopingObject)exp)!=Compound.nil)&&((DynamicScopingObject)exp.cdr==Compound.nil)){cframe=(cframe.addBinding(new Binding(TyperSymbols.XAtom,(Flowable)exp.car)));return cframe;}else{return KStream.theEmptyStream;}}
/// <summary>
/// Body for id 0: passes the list (Dynamic Val) and the value of X to MUtils.theexecuting and
/// returns its result.
/// </summary>
public Flowable ExecuteMatch(Environment env,Globals globals){return MUtils.theexecuting((new Compound((Sexp)TyperSymbols.Dynamic    ,new Compound((Sexp)TyperSymbols.Val    ,(Compound)Compound.nil))    ),(env.lookupVariable(TyperSymbols.XAtom)));}
/// <summary>
/// Continuation dispatcher for the GenericInternalFunction and GenericPromise objects built above.
/// For flatmap continuations the frame arrives in arg, and the state array holds the saved
/// operands, environment and globals. The promise labels 3 and 5 ignore arg and take the frame
/// saved in state[1]. Label numbers must match those passed at each construction site.
/// </summary>
public override Flowable call(int label,object[]state,Sexp arg){Flowable retstr=null;switch(label){
case 0:retstr=BindOperandSymbol(((Sexp)state[0]),((Frame)((Frame)arg)),((Environment)state[1]),((Globals)state[2]));
break;case 1:retstr=BindSymbolOperand(((Sexp)state[0]),((Frame)((Frame)arg)),((Environment)state[1]),((Globals)state[2]));
break;case 2:retstr=MatchSingleOperandRule(((Compound)state[0]),((Frame)((Frame)arg)),((Environment)state[1]),((Globals)state[2]));
break;case 3:retstr=MatchTrailingForm(((Sexp)state[0]),((Frame)state[1]),((Environment)state[2]),((Globals)state[3]));
break;case 4:retstr=MatchSingleTrailingOperand(((Compound)state[0]),((Frame)((Frame)arg)),((Environment)state[1]),((Globals)state[2]));
break;case 5:retstr=MatchLeadingForm(((Sexp)state[0]),((Frame)state[1]),((Environment)state[2]),((Globals)state[3]));
break;case 6:retstr=BindRestOperand(((Compound)state[0]),((Frame)((Frame)arg)),((Environment)state[1]),((Globals)state[2]));
break;case 7:retstr=MatchRestAsSegment(((Compound)state[0]),((Frame)((Frame)arg)),((Environment)state[1]),((Globals)state[2]));
break;case 8:retstr=MatchSegmentSolutions(((Compound)state[0]),((Compound)state[1]),((Frame)((Frame)arg)),((Environment)state[2]),((Globals)state[3]));
break;}
return retstr;}
/// <summary>
/// closureid selects the matcher and body pair in apply; the environment is stored by the base
/// class and becomes the env that those bodies extend.
/// </summary>
private int closureid=0;public PatternMatchClosure(int cid,Environment env,Globals globals):base(env){closureid=cid;}
/// <summary>
/// Each case runs its matcher on args against the captured env; on success the first frame is
/// adjoined to env and the body runs in that extended environment.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){Flowable retstr=null;Flowable cframe=null;switch(closureid){
case 5:cframe=MatchPairOfTerms(args,env,globals);if(cframe!=KStream.theEmptyStream)retstr=ApplyTemplate(env.adjoin((Frame)((Frame)cframe.getHead())),globals);
break;case 3:cframe=MatchPairOfExprs(args,env,globals);if(cframe!=KStream.theEmptyStream)retstr=ExpandPairRule(env.adjoin((Frame)((Frame)cframe.getHead())),globals);
break;case 4:cframe=MatchSingleItem(args,env,globals);if(cframe!=KStream.theEmptyStream)retstr=RunPatternSteps(env.adjoin((Frame)((Frame)cframe.getHead())),globals);
break;case 2:cframe=MatchSingleVariable(args,env,globals);if(cframe!=KStream.theEmptyStream)retstr=ExpandSingleVariable(env.adjoin((Frame)((Frame)cframe.getHead())),globals);
break;case 1:cframe=MatchPairOfOperands(args,env,globals);if(cframe!=KStream.theEmptyStream)retstr=TestBuiltinForm(env.adjoin((Frame)((Frame)cframe.getHead())),globals);
break;case 0:cframe=MatchSingleTerm(args,env,globals);if(cframe!=KStream.theEmptyStream)retstr=ExecuteMatch(env.adjoin((Frame)((Frame)cframe.getHead())),globals);
break;}
// When the matcher fails, the call falls back on exp: if exp is CallXOperator the result is the
// empty stream, any other SymbolAtom is returned unchanged, and anything else raises
// OutOfTheLanguageException. Example: a three-element argument list for id 5 with a symbol exp
// returns that symbol.
if(((DynamicScopingObject)cframe)==KStream.theEmptyStream) if(((DynamicScopingObject)exp)==TyperSymbols.CallXOperator)    retstr=KStream.theEmptyStream;else if(((DynamicScopingObject)exp is SymbolAtom))    retstr=exp;else     throw new OutOfTheLanguageException(exp);return retstr;}
}
}
