/*
 * Implements four rule bodies of a pattern-matching evaluator as one serializable closure, and
 * apply picks a body by the id given at construction. Each body first matches its argument list
 * into a Frame of bindings, or returns theEmptyStream on failure. It then runs its action in the
 * captured environment adjoined with that frame. Guards and alternatives run lazily through
 * GenericInternalFunction and GenericPromise objects, which call back into call with a numeric
 * label and a captured state array. When nothing matches, apply falls back on its exp argument.
 */
using System;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.breakpoint;
using Zenletia.Kablok.Runtime.platform;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures6 {
 /// <summary>
 /// The body is fixed by closureid. env comes from ClosureAtom, and every body adjoins its match
 /// frame to it, including the callbacks in call.
 /// </summary>
 [Serializable]
public class RuleClosure2: ClosureAtom {
/// <summary>
/// Matcher for body 3 that succeeds only for a one-element argument list. The element must pass
/// both the negative functor test in BindIfUnmatched and the predicate in CheckMatchResult.
/// </summary>
public Flowable MatchSingleElement(Compound exp,Environment env,Globals globals) {
Frame aux=PairFrame.nil;
// For (x) matching starts from an empty frame; for () or (x y) it fails without looking at any
// element.
if ((exp!=Compound.nil&&exp.cdr==Compound.nil))return CheckMatchResult(BindIfUnmatched((exp.car),aux,env,globals),env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Acts as a guard: runs the predicate with the candidate frame in scope and passes the frame
/// through only where the predicate does not answer Globals.FALSE.
/// </summary>
public Flowable CheckMatchResult(Flowable matchresult,Environment env,Globals globals) {
if (matchresult==KStream.theEmptyStream)return KStream.theEmptyStream;
else {
Flowable mr=null; mr=(ApplyMatchPredicate((env.adjoin(((Frame)matchresult))),globals));
if (mr==KStream.theEmptyStream)mr=KStream.theEmptyStream;
else if (mr.isSingletonStream())if (mr!=Globals.FALSE)mr=(matchresult);
else mr=(KStream.theEmptyStream);
else mr=(mr.flatmap(new GenericInternalFunction(this,3,(new object[]{matchresult}))));
return mr;
}
}
/// <summary>
/// Calls the function bound to z12713 with a one-element list holding the value bound to z12761.
/// </summary>
public Flowable ApplyMatchPredicate(Environment env,Globals globals) {
return (env.lookupVariable(KnownSymbols.z12713)).apply(((env.lookupVariable(KnownSymbols.z12761)).crossCons(Compound.nil)),null,globals);
}
/// <summary>
/// Negation: the z12761 binding is made only when exp does not match the single-argument z12627
/// form, and a matching exp makes the element fail.
/// </summary>
public Flowable BindIfUnmatched(Sexp exp,Frame cframe,Environment env,Globals globals) {
if ((MatchFunctorTail((exp),cframe,env,globals)!=KStream.theEmptyStream))return KStream.theEmptyStream;
else {
cframe=(cframe.addBinding(new Binding((KnownSymbols.z12761),(Flowable)(exp))));
return cframe;
}
}
public Flowable MatchFunctorTail(Sexp exp,Frame cframe,Environment env,Globals globals) {
// A non-null result is treated as a Compound whose cdr holds the arguments, and MatchSingleFrame
// requires exactly one of them.
if ((exp=WfeHelper.wfeFunctorCheckExpression((exp),(Sexp)(KnownSymbols.z12627)))!=null)return MatchSingleFrame((((Compound)exp).cdr),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSingleFrame(Compound exp,Frame cframe,Environment env,Globals globals) {
// Adds no bindings; only the argument count is checked.
if ((exp!=Compound.nil&&exp.cdr==Compound.nil))return (cframe);
else return KStream.theEmptyStream;
}
/// <summary>
/// Action for body 3: the_sexecuting on m2756 and the m2644 value gives a function, which is
/// applied to the z12761 value.
/// </summary>
public Flowable ApplyExecutingRule(Environment env,Globals globals) {
return (MUtils.the_sexecuting((KnownSymbols.m2756),(env.lookupVariable(KnownSymbols.m2644)))).apply(((env.lookupVariable(KnownSymbols.z12761)).crossCons(Compound.nil)),null,globals);
}
public Flowable MatchSingleExpression(Compound exp,Environment env,Globals globals) {
Frame aux=PairFrame.nil;
if ((exp!=Compound.nil&&exp.cdr==Compound.nil))return MatchAndFlatten((exp.car),aux,env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Collects the frames from both functor patterns, then adds the z12761 binding for the whole
/// expression to each of them through label 1.
/// </summary>
public Flowable MatchAndFlatten(Sexp exp,Frame cframe,Environment env,Globals globals) {
Flowable Tuple2=null; Tuple2=(InterleaveMatches((exp),cframe,env,globals));
Flowable Result=null; Result=(Tuple2.flatmap(new GenericInternalFunction(this,1,(new object[]{exp,env,globals}))));
return Result;
}
public Flowable AddExpressionBinding(Sexp exp,Frame cframe,Environment env,Globals globals) {
cframe=(cframe.addBinding(new Binding((KnownSymbols.z12761),(Flowable)(exp))));
return cframe;
}
public Flowable InterleaveMatches(Sexp exp,Frame cframe,Environment env,Globals globals) {
Frame aux=(cframe);
Flowable Tuple1=null; Tuple1=(MatchFunctorSequence((exp),cframe,env,globals));
// The z12621 alternative sits in a GenericPromise under label 0, so it runs only when interleave
// asks for its frames. aux keeps the incoming frame for that deferred call.
Flowable Tuple=null; Tuple=(Tuple1.interleave(new GenericPromise(this,0,(new object[]{exp,aux,env,globals}))));
return Tuple;
}
public Flowable MatchForwarded(Sexp exp,Frame cframe,Environment env,Globals globals) {
return MatchWithFunctorTwo((exp),cframe,env,globals);
}
public Flowable MatchWithFunctorTwo(Sexp exp,Frame cframe,Environment env,Globals globals) {
if ((exp=WfeHelper.wfeFunctorCheckExpression((exp),(Sexp)(KnownSymbols.z12621)))!=null)return MatchSegmentFrame((((Compound)exp).cdr),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSegmentFrame(Compound exp,Frame cframe,Environment env,Globals globals) {
return BindSegmentSequence((exp),(exp),cframe,env,globals);
}
public Flowable BindSegmentSequence(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
// Both segment binders bind m2614 to a SegmentAtom over the arguments after the functor, and the
// assignment makes the extended frame the return value.
return cframe=((cframe.addBinding(new Binding((KnownSymbols.m2614),(Flowable)(new SegmentAtom(exp,Compound.nil))))));
}
public Flowable MatchFunctorSequence(Sexp exp,Frame cframe,Environment env,Globals globals) {
if ((exp=WfeHelper.wfeFunctorCheckExpression((exp),(Sexp)(KnownSymbols.z12617)))!=null)return MatchSequenceSegment((((Compound)exp).cdr),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSequenceSegment(Compound exp,Frame cframe,Environment env,Globals globals) {
return BindSegmentAtom((exp),(exp),cframe,env,globals);
}
public Flowable BindSegmentAtom(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
return cframe=((cframe.addBinding(new Binding((KnownSymbols.m2614),(Flowable)(new SegmentAtom(exp,Compound.nil))))));
}
/// <summary>
/// Action for body 2, whose steps must run in order. m2772 is defined first, from the_sexecuting on
/// m2766 applied to the m2644 value. The m2760 function then reads it with the z12761 value, and
/// its value is returned. forceAllSolutions makes each step take effect before the next.
/// </summary>
public Flowable RunDefinedRule(Environment env,Globals globals) {
((env.defineVariable((KnownSymbols.m2772),(MUtils.the_sexecuting((KnownSymbols.m2766),(env.lookupVariable(KnownSymbols.z12761)))).apply(((env.lookupVariable(KnownSymbols.m2644)).crossCons(Compound.nil)),null,globals)))).forceAllSolutions();
(env.lookupVariable(KnownSymbols.m2760)).apply(((env.lookupVariable(KnownSymbols.m2772)).crossCons(((env.lookupVariable(KnownSymbols.z12761)).crossCons(Compound.nil)))),null,globals).forceAllSolutions();
return env.lookupVariable(KnownSymbols.m2772);
}
/// <summary>
/// Matcher for body 1, the same as MatchTypeOnly for body 0. A single element that passes
/// AMHelper.isType for z12765 is bound to z12761 in a fresh frame, and any other input fails.
/// </summary>
public Flowable MatchTypeBinding(Compound exp,Environment env,Globals globals) {
Frame aux=PairFrame.nil;
if ((exp!=Compound.nil&&exp.cdr==Compound.nil))
{
if (AMHelper.isType((KnownSymbols.z12765),(exp.car),env,globals))aux=(aux.addBinding(new Binding((KnownSymbols.z12761),(Flowable)((exp.car)))));
else return KStream.theEmptyStream;
return aux;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Applies the z12617 function to the m2644 and z12761 values. That result goes to the_sexecuting
/// with m2678, and the function it returns is called with no arguments.
/// </summary>
public Flowable ApplyTypeRule(Environment env,Globals globals) {
return ((MUtils.the_sexecuting((KnownSymbols.m2678),((env.lookupVariable(KnownSymbols.z12617)).apply(((env.lookupVariable(KnownSymbols.m2644)).crossCons(((env.lookupVariable(KnownSymbols.z12761)).crossCons(Compound.nil)))),null,globals)))).apply(Compound.nil,null,globals));
}
public Flowable MatchTypeOnly(Compound exp,Environment env,Globals globals) {
Frame aux=PairFrame.nil;
if ((exp!=Compound.nil&&exp.cdr==Compound.nil))
{
if (AMHelper.isType((KnownSymbols.z12765),(exp.car),env,globals))aux=(aux.addBinding(new Binding((KnownSymbols.z12761),(Flowable)((exp.car)))));
else return KStream.theEmptyStream;
return aux;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Action for body 0. It defines m2758 from a no-argument call of the z12759 function, runs
/// the_sexecuting z12681 on it with the m2650 value, and passes it with the z12761 value to the
/// m2760 function. Finally the_sexecuting z12693 gets a value derived from z12761. Each step is
/// forced before the next reads m2758, which is returned.
/// </summary>
public Flowable RunTypeRule(Environment env,Globals globals) {
((env.defineVariable((KnownSymbols.m2758),((env.lookupVariable(KnownSymbols.z12759)).apply((Compound.nil),null,globals))))).forceAllSolutions();
((MUtils.the_sexecuting((KnownSymbols.z12681),(env.lookupVariable(KnownSymbols.m2758)))).apply(((env.lookupVariable(KnownSymbols.m2650)).crossCons(Compound.nil)),null,globals)).forceAllSolutions();
(env.lookupVariable(KnownSymbols.m2760)).apply(((env.lookupVariable(KnownSymbols.m2758)).crossCons(((env.lookupVariable(KnownSymbols.z12761)).crossCons(Compound.nil)))),null,globals).forceAllSolutions();
((MUtils.the_sexecuting((KnownSymbols.z12693),(env.lookupVariable(KnownSymbols.m2758)))).apply((((MUtils.the_sexecuting((KnownSymbols.m2690),(env.lookupVariable(KnownSymbols.z12761)))).apply(Compound.nil,null,globals)).crossCons(Compound.nil)),null,globals)).forceAllSolutions();
return env.lookupVariable(KnownSymbols.m2758);
}
/// <summary>
/// Callback for continuations made in this class: label picks the step, state holds the values
/// captured when it was made, and arg is the stream element being processed.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg){
Flowable result=null;
switch (label) {
case 0:  result=(MatchForwarded((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3])); break;
case 1:  result=(AddExpressionBinding((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2])); break;
// Labels 2 and 4 run one action per frame when apply maps all matches. The head of each frame is
// adjoined to the closure's env and kept in the shared InternalFunction.addjoinresult before use.
case 2:  InternalFunction.addjoinresult=(env.adjoin(((Frame)arg.getHead()))); result=(RunDefinedRule((InternalFunction.addjoinresult),(Globals)state[0])); break;
// Label 3 is the per-answer step of CheckMatchResult, and state[0] is the candidate frame.
case 3: if (arg != Globals.FALSE) result=((Flowable)state[0]);
else return KStream.theEmptyStream; break;
case 4:  InternalFunction.addjoinresult=(env.adjoin(((Frame)arg.getHead()))); result=(ApplyExecutingRule((InternalFunction.addjoinresult),(Globals)state[0])); break;
}
return result;
}
/// <summary>
/// Set once by the constructor and read only by apply.
/// </summary>
private int closureid = 0;
public RuleClosure2(int cid,Environment env,Globals globals):base(env){ closureid = cid; }
/// <summary>
/// Cases 3 and 2 run the action on the first match only, unless exp is z12789; then every match is
/// mapped through call with labels 4 and 2. Cases 1 and 0 always use the first match. An id outside
/// 0..3 leaves Tuple null, so the fallback is skipped and null is returned.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable result = null; Flowable Tuple=null;
object[] internalData;
switch (closureid) {
case 3:  Tuple=(MatchSingleElement((args),env,globals));
if (Tuple!=KStream.theEmptyStream)if ((exp != KnownSymbols.z12789))result=(ApplyExecutingRule((env.adjoin(((Frame)Tuple.getHead()))),globals));
else {
Flowable aux=Tuple;
 RuleClosure2 boundaryV=this;
 int boundaryInt=4;
 internalData=new object[]{globals};
result=(aux.flatmap(new GenericInternalFunction(boundaryV, boundaryInt, internalData)));
} break;
 case 2:  Tuple=(MatchSingleExpression((args),env,globals));
if (Tuple!=KStream.theEmptyStream)if ((exp != KnownSymbols.z12789))result=(RunDefinedRule((env.adjoin(((Frame)Tuple.getHead()))),globals));
else {
Flowable aux=Tuple;
 RuleClosure2 boundaryV=this;
 int boundaryInt=2;
 internalData=new object[]{globals};
result=(aux.flatmap(new GenericInternalFunction(boundaryV, boundaryInt, internalData)));
} break;
 case 1:  Tuple=(MatchTypeBinding((args),env,globals));
if (Tuple!=KStream.theEmptyStream)result=(ApplyTypeRule((env.adjoin(((Frame)Tuple.getHead()))),globals)); break;
 case 0:  Tuple=(MatchTypeOnly((args),env,globals));
if (Tuple!=KStream.theEmptyStream)result=(RunTypeRule((env.adjoin(((Frame)Tuple.getHead()))),globals)); break;
}
// On no match, exp equal to z12789 gives an empty stream and a SymbolAtom exp is returned
// unchanged. Anything else raises OutOfTheLanguageException with exp.
if (Tuple==KStream.theEmptyStream)if ((exp == KnownSymbols.z12789))result=(KStream.theEmptyStream);
else if (exp is SymbolAtom)result=(exp);
else throw new OutOfTheLanguageException(exp);
return result;
}
}
}
