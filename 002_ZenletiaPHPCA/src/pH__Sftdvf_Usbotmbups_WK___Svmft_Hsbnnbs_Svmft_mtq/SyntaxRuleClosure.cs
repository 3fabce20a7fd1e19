/*
 * Implements six pattern-and-template rewrite rules over parsed sexpression lists, and the
 * closureid given to the constructor selects which one apply runs. Each rule matches its argument
 * list into a Frame of bindings, adjoins that frame to the closure's env, and builds its result by
 * calling functions looked up in that environment. The matchers return a Frame on success and
 * KStream.theEmptyStream on failure. When a step produces several frames, work resumes through
 * GenericInternalFunction or GenericPromise objects, whose integer label the call method
 * dispatches back to a matching or expansion method. Rules 3, 4 and 5 nest: rule 3 splits off a
 * leading run of comment-block and same-line items and maps new rule-4 closures over part of it,
 * and rule 4 maps rule-5 closures over string items. ifmethod supplies the two branches of the
 * conditional inside ExpandConsTemplate.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq {using System.Linq;using System.Collections.Generic;using Zenletia.Kablok.Runtime.runtime;using System.Threading;using Zenletia.Kablok.Runtime.evaluator;using Zenletia.Kablok.Runtime.evaluator.environments;using Zenletia.Kablok.Runtime.evaluator.streams;using Zenletia.Kablok.Runtime.exceptions;using Zenletia.Kablok.Runtime.matcher;using Zenletia.Kablok.Runtime.parser.transformers;using Zenletia.Kablok.Runtime.parser.sexpressions;using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;using Zenletia.Kablok.Runtime.rewrite;using Zenletia.Kablok.Runtime.parser;using System.Numerics;using System;using Zenletia.Kablok.Runtime.parser.sexpressions.functors;using Zenletia.Kablok.Runtime.utils;    [System.Serializable]
    public class SyntaxRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// r stays null when label is neither 2409 nor 2410, and that null is returned as is.
Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
// Builds a one-element Segment holding a CallNode. The CallNode's argument list is an IdNode,
// built from the cached one-element list PhpSymbolTable.IdNodeArgs, consed onto the flattened
// result of mapping a fresh rule-4 closure over DeleteSameLines applied to Htmls. IdNodeArgs is
// created as (IdNodeArg) on first use and stored in the static field, so later calls reuse that
// same list.
switch (label) {case 2409: r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Segment)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.CallNode)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.IdNode)).apply(((Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.IdNodeArgs==null)?(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.IdNodeArgs=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.IdNodeArg),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))):(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.IdNodeArgs)),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.SegmentFlatten)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.MapSegment)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.SyntaxRuleClosure(4,env,globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.DeleteSameLines)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Htmls)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);
// The other branch yields Segment applied to an empty list, so the Htmls run contributes nothing
// in front of the rendered Others.
break;case 2410: r = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Segment)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);
break;}
return r;
}
/// <summary>
/// Matcher for rule 3. The first item must be a CommentBlockNode whose first argument equals
/// SegmentMarker, or a SameLineNode with no arguments. Each frame from that test then resumes at
/// label 14 with the rest of the list. The whole list is passed as the segment start, so the first
/// item becomes part of Htmls. An empty list fails at once with theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return MatchItemForm(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(14),(exp.cdr),(exp),(env),(globals)));}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Binds Htmls to a SegmentAtom that starts at iseg, then extends its end over every following item
/// that MatchPatternItem accepts. At the first item that fails, or at the end of the list, it binds
/// Others to what remains. Example for (A B C) where A and B match and C does not: entry with
/// exp=(B C), so the segment covers A; B matches, exp becomes (C) and setEnd((C)) makes it cover A
/// B; C fails, so Others is bound to (C). Matching is greedy and never gives items back to Others.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {Zenletia.Kablok.Runtime.evaluator.streams.Flowable subcframe=null;Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe=cframe;Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Htmls,segment));for(;(exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));segment.setEnd(exp))
{if(((subcframe=MatchPatternItem(exp.car,oldcframe,env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{exp=exp.cdr;if(subcframe.isSingletonStream())
{oldcframe=((Zenletia.Kablok.Runtime.evaluator.environments.Frame)subcframe.getHead());}
else
{return subcframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(13),(exp),(iseg),(env),(globals)));}}
else
{return MatchCompoundPattern(exp,cframe,env,globals);}}return MatchCompoundPattern(exp,cframe,env,globals);}
/// <summary>
/// Accepts one item of the run after the first. It has the same two shapes as MatchItemForm,
/// reached through MatchAlternatives.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPatternItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{{return  MatchAlternatives (exp,cframe,env,globals);}}
}
/// <summary>
/// Accepts the first item of a rule-3 list, either a comment block led by SegmentMarker or an
/// argument-less same-line node. It goes through MatchLeadingAlternatives, a chain parallel to
/// MatchPatternItem's.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchItemForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{{return  MatchLeadingAlternatives (exp,cframe,env,globals);}}
}
/// <summary>
/// Binds Others to every item from exp onward. The result is always the extended frame, so this
/// tail step cannot fail, and an exp of nil binds an empty segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCompoundPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{{return  MatchCompoundFrame (exp,exp,cframe,env,globals);}}
}
/// <summary>
/// The segment runs from exp to Compound.nil, so it spans the whole remaining list. iseg is only
/// passed through here.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCompoundFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return (cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Others,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));}
}
/// <summary>
/// Results of the comment-block shape are interleaved with the same-line shape. The second shape is
/// wrapped in a GenericPromise with label 12, which the call method turns into MatchOptionalPart.
/// oldcframe holds the incoming frame for that deferred match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe=cframe;Zenletia.Kablok.Runtime.evaluator.streams.Flowable sxpressionresult=null;sxpressionresult=MatchLeadingPart(exp,cframe,env,globals);return ((sxpressionresult).interleave((new Zenletia.Kablok.Runtime.utils.GenericPromise((this),(12),(exp),(oldcframe),(env),(globals)))));}
/// <summary>
/// Deferred same-line alternative for items after the first, reached only through label 12.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalPart(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{{return  MatchOptionalSequence (exp,cframe,env,globals);}}
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalSequence(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// A non-null result from wfeFunctorCheckExpression against SameLineNode is treated as a Compound.
// Its cdr, the node's arguments, must then be empty.
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.SameLineNode)))!=(null)))
{return MatchEndOfList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Succeeds with the unchanged frame only for an empty argument list. So SameLineNode with any
/// argument is rejected.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndOfList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return cframe;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Comment-block shape for items after the first. The expression is tested against
/// CommentBlockNode, and its argument list goes on to MatchPrefixedTail.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingPart(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.CommentBlockNode)))!=(null)))
{return MatchPrefixedTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrefixedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// The argument list must be non-empty, and its first element must be equalp to
// PhpSymbolTable.SegmentMarker. The marker is then dropped before the remaining arguments are
// scanned.
if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.SegmentMarker))))
{exp=exp.cdr;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}return MatchSequenceBody(exp,exp,cframe,env,globals);}
/// <summary>
/// Walks the arguments after the marker. Because MatchSingleItem always returns its frame, every
/// argument is accepted and the loop runs to the end. The call to MatchEmptyEnd then succeeds with
/// the frame received on entry.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// oldcframe carries the frame from one item to the next, while cframe keeps the entry frame for
// the final MatchEmptyEnd call.
Zenletia.Kablok.Runtime.evaluator.streams.Flowable subcframe=null;Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe=cframe;
// If an item ever yields several frames, the remaining list resumes once per frame through label
// 11 instead of continuing this loop.
while((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{if(((subcframe=MatchSingleItem(exp.car,oldcframe,env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{exp=exp.cdr;if(subcframe.isSingletonStream())
{oldcframe=((Zenletia.Kablok.Runtime.evaluator.environments.Frame)subcframe.getHead());}
else
{return subcframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(11),(exp),(iseg),(env),(globals)));}}
else
{return MatchEmptyEnd(exp,cframe,env,globals);}}return MatchEmptyEnd(exp,cframe,env,globals);}
/// <summary>
/// Wildcard for a single argument: it accepts any expression and adds no binding.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return cframe;}
}
/// <summary>
/// Final check of the argument scan, which succeeds only when no arguments are left.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return cframe;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Mirror of MatchAlternatives for the first list item. The comment-block shape comes first, and
/// the same-line shape is deferred in a GenericPromise with label 10, which leads to
/// MatchAlternativeWrapper.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe=cframe;Zenletia.Kablok.Runtime.evaluator.streams.Flowable sxpressionresult=null;sxpressionresult=MatchLeadingForm(exp,cframe,env,globals);return ((sxpressionresult).interleave((new Zenletia.Kablok.Runtime.utils.GenericPromise((this),(10),(exp),(oldcframe),(env),(globals)))));}
/// <summary>
/// Deferred same-line alternative for the first item, reached through label 10.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeWrapper(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{{return  MatchWrappedPart (exp,cframe,env,globals);}}
}
/// <summary>
/// Same test as MatchOptionalSequence: the node must be headed by SameLineNode and have no
/// arguments.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrappedPart(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.SameLineNode)))!=(null)))
{return MatchTailEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Succeeds with the unchanged frame only when the same-line node has no arguments.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return cframe;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Comment-block shape for the first item. It is tested against CommentBlockNode, and its arguments
/// go to MatchPrefixedSequence.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.CommentBlockNode)))!=(null)))
{return MatchPrefixedSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Requires SegmentMarker as the first argument, drops it, and scans the rest with
/// MatchSequenceSteps. Without the marker the item fails with theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrefixedSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.SegmentMarker))))
{exp=exp.cdr;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}return MatchSequenceSteps(exp,exp,cframe,env,globals);}
/// <summary>
/// Same loop as MatchSequenceBody, with MatchStep as the per-item test and label 9 for resuming
/// when a step yields several frames.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceSteps(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable subcframe=null;Zenletia.Kablok.Runtime.evaluator.environments.Frame oldcframe=cframe;
while((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{if(((subcframe=MatchStep(exp.car,oldcframe,env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{exp=exp.cdr;if(subcframe.isSingletonStream())
{oldcframe=((Zenletia.Kablok.Runtime.evaluator.environments.Frame)subcframe.getHead());}
else
{return subcframe.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(9),(exp),(iseg),(env),(globals)));}}
else
{return MatchEndCheck(exp,cframe,env,globals);}}return MatchEndCheck(exp,cframe,env,globals);}
/// <summary>
/// Accepts any single argument unchanged, so the comment block may carry any number of arguments
/// after the marker.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStep(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return cframe;}
}
/// <summary>
/// Succeeds with the entry frame once the argument list is exhausted.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndCheck(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return cframe;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Expansion template for rule 3. It compares Htmls with a segment holding one argument-less
/// SameLineNode. The comparison result goes to ifinternalfunction, which gets labels 2410 and 2409,
/// and the label it picks decides which ifmethod branch builds the first part. Others is then
/// rendered through RenderFunction and appended, and everything is wrapped in one Segment call.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandConsTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Segment)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.IsEqual)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Htmls)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Segment)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.SameLineNode)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2410,2409,(this),env,globals)).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.RenderFunction)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Others)).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
}
/// <summary>
/// Matcher for rule 4. The argument list must contain exactly one element, which is bound to
/// HtmlTag. An empty list or a list of two or more elements gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&(exp.cdr==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
{cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.HtmlTag,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));return cframe;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Entry point of rule 4's body once HtmlTag is bound.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSingleBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ResolveBindingBody (env,globals);}
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveBindingBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Reads the item from HtmlTag and tries the comment-block form led by SegmentMarker, which binds
// Strs. If that matches, the frame is adjoined and the strings are expanded. Otherwise the
// fallback pattern binds O to the item; AddBindingFrame returns the extended frame, so the
// fallback yields PhpSymbolTable.NoMatchResult unless that frame equals theEmptyStream.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp branchstackattemp=env.lookupVariable(CommonSymbols.HtmlTag).getHead();Zenletia.Kablok.Runtime.evaluator.streams.Flowable subhead=null;Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if(((subhead=MatchTailForm(branchstackattemp,cframe,env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{env=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)subhead.getHead()));return ExpandForcedResult(env,globals);}
else
{if(((subhead=AddBindingFrame(branchstackattemp,(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil),env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{return Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.NoMatchResult;}
else
{return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}}}
/// <summary>
/// Catch-all pattern that binds O to the whole expression. Its result is always the extended frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddBindingFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{
cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.O,expr));return cframe;}
}
/// <summary>
/// Expansion for a matched comment block. Rule-5 closures are mapped over the strings bound to
/// Strs.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandForcedResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{
// forceAllSolutions is called on the value bound to AtSymbol before mapping, and its return value
// is discarded. MapSegment then receives a new rule-5 closure, built over the current env, and the
// Strs segment as its two arguments.
env.lookupVariable(CommonSymbols.AtSymbol).forceAllSolutions();return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.MapSegment)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.SyntaxRuleClosure(5,env,globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Strs)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
}
/// <summary>
/// Matcher for rule 5. It takes exactly one element and binds it to Str. Any other list length
/// gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&(exp.cdr==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
{cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Str,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));return cframe;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Entry point of rule 5's body once Str is bound.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTailBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ResolveTailBody (env,globals);}
}
/// <summary>
/// Reads the item from Str. A StringAtom has its characters bound to S and is rebuilt. Any other
/// item falls back to binding O, which yields PhpSymbolTable.NoMatchResult, with Globals.FALSE left
/// for a fallback frame equal to theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTailBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// The rebuilt value is HtmlStringNode applied to a one-element list. That element is StringType
// applied to the character list S with PhpSymbolTable.StringSuffix appended as one extra element.
// Example: a two-character string gives StringType of its two characters followed by StringSuffix,
// three elements in all.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp branchstackattemp=env.lookupVariable(CommonSymbols.Str).getHead();Zenletia.Kablok.Runtime.evaluator.streams.Flowable subhead=null;Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if(((subhead=MatchStringElement(branchstackattemp,cframe,env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{env=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)subhead.getHead()));return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.HtmlStringNode)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.StringType)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.S)).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.StringSuffix)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
else
{if(((subhead=AddFrameBinding(branchstackattemp,(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil),env,globals))!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{return Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.NoMatchResult;}
else
{return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}}}
/// <summary>
/// Same catch-all as AddBindingFrame: it binds O to the expression and returns the extended frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddFrameBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{
cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.O,expr));return cframe;}
}
/// <summary>
/// Only a StringAtom matches. Its toCharList result is passed on as a Compound list of characters;
/// every other expression fails with theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom))
{return MatchStringChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
}
/// <summary>
/// Passes the character list as both the scan position and the segment start.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return  AddSegmentBinding (exp,exp,cframe,env,globals);}
}
/// <summary>
/// Binds S to the full character list, from exp to Compound.nil; an empty string gives an empty
/// segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return (cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.S,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));}
}
/// <summary>
/// Pattern used by rule 4: a CommentBlockNode whose arguments begin with SegmentMarker.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.CommentBlockNode)))!=(null)))
{return MatchTailPrefixed(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// The marker must be the first argument and is dropped. Without it the item fails, and
/// ResolveBindingBody falls back to binding O.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailPrefixed(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.SegmentMarker))))
{exp=exp.cdr;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}return AddTailSegment(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds Strs to all arguments after the marker, which may be none.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddTailSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return (cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Strs,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));}
}
/// <summary>
/// Matcher for rule 2. The first element must be a CommentBlockNode with exactly one argument that
/// equals TrueTermPattern or FalseTermPattern. Each frame passing that guard resumes at label 7,
/// which binds Others to the remaining elements. An empty list gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return MatchHeadItem(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(7),(exp.cdr),(env),(globals)));}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Tail step for rule 2, reached through label 7 with the rest of the list.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return  AddHeadSegment (exp,exp,cframe,env,globals);}
}
/// <summary>
/// Binds Others to every element after the first, which may be none.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddHeadSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return (cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Others,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));}
}
/// <summary>
/// Tests the first element against CommentBlockNode and passes its argument list to
/// MatchHeadSingle.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadItem(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.CommentBlockNode)))!=(null)))
{return MatchHeadSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Requires exactly one argument. It is bound to S, and the guard in ExpandHeadMatch is run on the
/// new frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&(exp.cdr==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
{return ExpandHeadMatch(AddMatchBinding(exp.car,cframe,env,globals),env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Applies the guard to a one-frame match result. The frame is returned when the condition in
/// ExpandEnvironmentCheck is not FALSE, and theEmptyStream when it is.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandHeadMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((matchresult==(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
else
{Zenletia.Kablok.Runtime.evaluator.streams.Flowable newsubenv=null;
// The condition is evaluated in env with the frame adjoined, so S is visible to it. A single
// result is compared with Globals.FALSE directly. Several results go through label 6, which keeps
// the frame once for each non-FALSE value.
if(((newsubenv=ExpandEnvironmentCheck(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult)),globals))==(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{newsubenv=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
else
{if(newsubenv.isSingletonStream())
{if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
{newsubenv=matchresult;}
else
{newsubenv=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
else
{newsubenv=newsubenv.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(6),(matchresult)));}}
return newsubenv;}
}
/// <summary>
/// Condition for rule 2. IsEqual compares PhpSymbolTable.TrueTermPattern with S, and each outcome
/// goes through label 5 to ReduceCondition. There a FALSE outcome leads to a second test against
/// FalseTermPattern.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandEnvironmentCheck(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.IsEqual)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.TrueTermPattern)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.S)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(5),(env),(globals)));}
}
/// <summary>
/// Binds S to the single comment-block argument and returns the extended frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddMatchBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{
cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.S,exp));return cframe;}
}
/// <summary>
/// Second half of rule 2's condition, evaluated once per result of the TrueTermPattern test. A
/// non-FALSE result is returned as it is. A FALSE result tries IsEqual with
/// PhpSymbolTable.FalseTermPattern and S, and label 4 reduces each of its results. Example: S equal
/// to FalseTermPattern makes the first test FALSE and the second non-FALSE, so the element is
/// accepted.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// A symbolic result cannot be used as a yes or no, so evaluation stops with UnknownErrorException.
if(arg.symbolicP())
{throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");}
// Only the exact Globals.FALSE object counts as false; any other constant passes unchanged.
if((arg==(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.IsEqual)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.FalseTermPattern)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.S)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(4),(env),(globals)));}
else
{return arg;}
}
/// <summary>
/// Final reduction of the FalseTermPattern test. It repeats the symbolic check and yields FALSE or
/// the value unchanged.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(arg.symbolicP())
{throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");}
if((arg==(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
{return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}
else
{return arg;}
}
/// <summary>
/// Expansion for rule 2. The matched comment block is dropped, and the result is RenderFunction
/// applied to the elements bound to Others.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandEnvTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.RenderFunction)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Others)).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
}
/// <summary>
/// Matcher for rule 1. The first element must be a CommentBlockNode with exactly one argument equal
/// to PhpSymbolTable.EmptyTermPattern. Each passing frame resumes at label 2, which binds Others to
/// the rest.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{return MatchFirstForm(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(2),(exp.cdr),(env),(globals)));}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Tail step for rule 1, reached through label 2.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return  AddFirstSegment (exp,exp,cframe,env,globals);}
}
/// <summary>
/// Binds Others to every element after the first.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddFirstSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return (cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Others,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));}
}
/// <summary>
/// Tests the first element against CommentBlockNode and passes its argument list to
/// MatchFirstSingle.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)CommonSymbols.CommentBlockNode)))!=(null)))
{return MatchFirstSingle(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Exactly one argument is required. It is bound to S, and the result is handed to the
/// EmptyTermPattern guard.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))&&(exp.cdr==(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
{return ExpandFirstMatch(AddFirstBinding(exp.car,cframe,env,globals),env,globals);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
/// <summary>
/// Same guard as ExpandHeadMatch. The condition result is used without the symbolic check of
/// ReduceCondition, and several results are handled through label 1.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((matchresult==(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
else
{Zenletia.Kablok.Runtime.evaluator.streams.Flowable newsubenv=null;
// The comparison runs in env with the new frame adjoined, so it sees the S just bound.
if(((newsubenv=ExpandMatchEnvironment(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult)),globals))==(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))
{newsubenv=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
else
{if(newsubenv.isSingletonStream())
{if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
{newsubenv=matchresult;}
else
{newsubenv=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}}
else
{newsubenv=newsubenv.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(1),(matchresult)));}}
return newsubenv;}
}
/// <summary>
/// Rule 1's condition: IsEqual applied to EmptyTermPattern and S.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandMatchEnvironment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.IsEqual)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.PhpSymbolTable.EmptyTermPattern)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.S)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
}
/// <summary>
/// Binds S to the single argument of the comment block.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddFirstBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{
cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.S,exp));return cframe;}
}
/// <summary>
/// Expansion for rule 1. As in rule 2, the matched element is dropped and only the rendered Others
/// remain.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstTail(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.RenderFunction)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Others)).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
}
/// <summary>
/// Matcher for rule 0. Any non-empty list matches: its first element is bound to O and the rest to
/// Others. Only an empty list fails.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if((exp!=(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
{cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.O,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));exp=exp.cdr;}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}return BindRestSegment(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds Others to the elements after the first; for a one-element list the segment is empty.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return (cframe=(cframe)
.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Others,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));}
}
/// <summary>
/// Expansion for rule 0. It keeps the first element unchanged and puts it in front of
/// RenderFunction's result for Others, all inside one Segment call.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandConsResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{return ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Segment)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.O)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.RenderFunction)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(CommonSymbols.Others)).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null),globals);}
}
/// <summary>
/// Continuation dispatcher for GenericInternalFunction and GenericPromise objects built in this
/// class. label chooses the step, state holds the values captured when the object was built, in the
/// order they were passed, and arg is the current stream element, usually a Frame.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {Zenletia.Kablok.Runtime.evaluator.streams.Flowable r=null; switch (label)
{ case 0:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())));
// The environment passed here is the closure's env with the frame at the head of arg adjoined,
// held in the static InternalFunction.addjoinresult. Rule 0 then expands its template once per
// frame.
r=(ExpandConsResult((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),((Zenletia.Kablok.Runtime.evaluator.Globals)state[0])));
 break;
// Per-value guard for rule 1. A non-FALSE condition value yields the captured match frame, and
// FALSE yields nothing.
case 1:
if((arg!=(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
{r=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
 break;
// Rule 1 resumes after its first element, with state[0] holding the rest of the list.
case 2:
r=(MatchFirstSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[2])));
 break;
// Rule 1 expands its template for each frame when apply asked for every frame.
case 3:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())));
r=(ExpandFirstTail((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),((Zenletia.Kablok.Runtime.evaluator.Globals)state[0])));
 break;
// Second reduction step of rule 2's condition, for values from the FalseTermPattern test.
case 4:
r=(ReduceConditionValue((arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[1])));
 break;
// First reduction step of rule 2's condition, for values from the TrueTermPattern test.
case 5:
r=(ReduceCondition((arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[1])));
 break;
// Per-value guard for rule 2, the same as label 1.
case 6:
if((arg!=(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)))
{r=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]);}
else
{return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
 break;
// Rule 2 resumes after its first element.
case 7:
r=(MatchHeadSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[2])));
 break;
// Rule 2 expands its template for each frame when apply asked for every frame.
case 8:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())));
r=(ExpandEnvTail((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),((Zenletia.Kablok.Runtime.evaluator.Globals)state[0])));
 break;
// Resumes the argument scan of the first item's comment block, keeping the remaining arguments and
// the segment start.
case 9:
r=(MatchSequenceSteps(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])));
 break;
// Deferred same-line alternative for the first item. Here arg is not used, and the frame comes
// from state[1].
case 10:
r=(MatchAlternativeWrapper(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])));
 break;
// Resumes the argument scan of a later item's comment block.
case 11:
r=(MatchSequenceBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])));
 break;
// Deferred same-line alternative for later items, using the frame captured in state[1].
case 12:
r=(MatchOptionalPart(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])));
 break;
// Resumes the rule-3 run after an item that produced several frames, starting a new Htmls segment
// from the saved start.
case 13:
r=(MatchPatternElements(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])));
 break;
// First entry into the rule-3 run after the first item has matched. state[0] is the rest of the
// list and state[1] the whole list.
case 14:
r=(MatchPatternElements(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])));
 break;
// Rule 3 expands its template for each frame when apply asked for every frame.
case 15:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())));
r=(ExpandConsTemplate((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),((Zenletia.Kablok.Runtime.evaluator.Globals)state[0])));
 break;
 }
// A label with no case leaves r null. Cases 1 and 6 return theEmptyStream directly instead of
// reaching this line.
return r;
}

/// <summary>
/// Selects which rule apply runs, from 0 to 5. It is set by the constructor; rules 3 and 4 build
/// new instances with ids 4 and 5.
/// </summary>
private int closureid = 0;

        /// <summary>
        /// Only cid is stored here; env goes to the base ClosureAtom, and the call and apply
        /// methods use it through the env member.
        /// </summary>
        public SyntaxRuleClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
closureid = cid;
        }
        /// <summary>
        /// Runs the rule chosen by closureid on args. exp acts as a mode flag. Any value other than
        /// CommonSymbols.CallXOperator expands only the first matching frame. CallXOperator expands
        /// every frame through the label handed to flatmap.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable sxpressionresult = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable newsubenv = null;
            // Rules 4 and 5 always expand only the head frame, whatever exp is.
            switch(closureid){
// Rule 5 turns a single string item into an HtmlStringNode. Non-string items give NoMatchResult.
case 5:
newsubenv=(BindSingleTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)args),(env),(globals)));
if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
sxpressionresult=(ResolveTailBinding((env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)newsubenv.getHead()))),globals));}
 break;


// Rule 4 turns a single comment block led by SegmentMarker into the mapped result of its string
// arguments. Anything else gives NoMatchResult.
case 4:
newsubenv=(BindSingleElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)args),(env),(globals)));
if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
sxpressionresult=(ResolveSingleBinding((env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)newsubenv.getHead()))),globals));}
 break;


// Rule 3 splits off the leading comment-block or same-line run as Htmls, rewrites it through
// ifmethod, and appends the rendered remainder.
case 3:
newsubenv=(EvaluateList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)args),(env),(globals)));
if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
// In the all-frames mode each frame is adjoined in the call method under label 15, not here.
if((exp!=(CommonSymbols.CallXOperator)))
{sxpressionresult=(ExpandConsTemplate((env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)newsubenv.getHead()))),globals));}
else
{sxpressionresult=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)newsubenv).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(15),(globals)));}}
 break;


// Rule 2 drops a leading one-argument comment block whose argument equals TrueTermPattern or
// FalseTermPattern and renders the rest.
case 2:
newsubenv=(MatchHeadForm(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)args),(env),(globals)));
if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
if((exp!=(CommonSymbols.CallXOperator)))
{sxpressionresult=(ExpandEnvTail((env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)newsubenv.getHead()))),globals));}
else
{sxpressionresult=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)newsubenv).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(8),(globals)));}}
 break;


// Rule 1 drops a leading one-argument comment block whose argument equals EmptyTermPattern and
// renders the rest.
case 1:
newsubenv=(MatchFirstItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)args),(env),(globals)));
if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
if((exp!=(CommonSymbols.CallXOperator)))
{sxpressionresult=(ExpandFirstTail((env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)newsubenv.getHead()))),globals));}
else
{sxpressionresult=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)newsubenv).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(3),(globals)));}}
 break;


// Rule 0 keeps the first element and renders the rest; it fails only on an empty list.
case 0:
newsubenv=(BindFirstItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)args),(env),(globals)));
if((newsubenv!=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
if((exp!=(CommonSymbols.CallXOperator)))
{sxpressionresult=(ExpandConsResult((env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)newsubenv.getHead()))),globals));}
else
{sxpressionresult=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)newsubenv).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((this),(0),(globals)));}}
 break;


}
// No frame matched. In the CallXOperator mode the answer is an empty stream. Otherwise a
// SymbolAtom exp is returned unchanged, and any other exp raises OutOfTheLanguageException.
if((newsubenv==(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))){
///* We return '() because its the nullsxpression value for all the versions of apply*/
if((exp==(CommonSymbols.CallXOperator)))
{sxpressionresult=(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);}
else
{if((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
{sxpressionresult=(exp);}
else
{throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);}}}
// The result is the expansion for a match, or the no-match value chosen above; rules 4 and 5 may
// also return NoMatchResult or FALSE from their fallback.
return sxpressionresult;}
    }
}
