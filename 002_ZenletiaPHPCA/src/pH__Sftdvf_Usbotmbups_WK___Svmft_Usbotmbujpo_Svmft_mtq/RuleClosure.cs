/*
 * Implements four rewrite rules as a closure whose constructor id picks which rule apply runs:
 * each rule first pattern-matches the argument list into a frame of bindings (BuildingDot, S0, S1,
 * S2) and then evaluates a body in the closure environment extended with that frame. Matchers
 * return either KStream.theEmptyStream for failure or a frame (or stream of frames) for success,
 * and segment variables are bound to SegmentAtom slices of the input list. Multi-solution matchers
 * return the first frame interleaved with a GenericPromise that resumes the search later. Those
 * deferred steps, and per-frame body evaluation, re-enter through call or ifmethod by integer
 * label, so labels and method signatures must stay in step.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.arrays;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq{
[System.Serializable]
public class RuleClosure: ClosureAtom {
/// <summary>
/// Continuation for the two branches built by ResolveBinding's ifinternalfunction: label 2213 runs
/// SplitMatchedSequence and label 2214 applies StringSymbol to the S0 elements; any other label
/// yields null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals){
Flowable ret = null;
switch(label){
case 2213:
ret = SplitMatchedSequence(env, globals);
break;
case 2214:
ret = env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S0).crossAppend((Compound)Compound.nil),(Flowable)null,globals);
break;
}
return ret;
}
/// <summary>
/// Rule 3 matcher: fails on an empty list, otherwise binds BuildingDot to the first element and
/// searches the rest for a GreaterThanChar separator.
/// </summary>
public Flowable MatchHead(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
if( exp != Compound.nil) {
cframe = cframe.addBinding(new Binding(RuleSymbols.BuildingDot,(Flowable)exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return MatchRemainingInterleaved(exp, exp, cframe, env, globals);
}
/// <summary>
/// Scans for each position where MatchKeyword succeeds, with S0 bound to the elements from iseg up
/// to that position. Example: for rest (b &gt; c d), the first step fails at b, the end of S0 moves
/// to give S0=(b), then &gt; matches and S1=(c d); label 7 later resumes from (c d) to find further
/// separators.
/// </summary>
public Flowable MatchRemainingInterleaved(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
Frame mframe = cframe;
Flowable mresult = null;
// This one SegmentAtom is shared by the bound frame and the loop; setEnd changes it in place, so
// the frame returned on success sees the current split point.
SegmentAtom isegHavingSolutions = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(RuleSymbols.S0,isegHavingSolutions));
while(exp != Compound.nil)
{
if ((mresult = MatchKeyword(exp, cframe, env, globals)) != KStream.theEmptyStream)
{
// mframe is the frame before S0 was bound, so the resumed search adds its own fresh S0 binding.
return mresult.interleave(new GenericPromise(this, 7, exp, iseg, mframe, env, globals));
} 
exp = (Compound)exp.cdr;
isegHavingSolutions.setEnd((Compound)exp);
}
// With exp now nil, MatchKeyword always fails, so a list with no separator yields the empty
// stream.
return MatchKeyword(exp, cframe, env, globals);
}
public Flowable MatchKeyword(Compound exp,Frame cframe,Environment env,Globals globals){
if(exp != Compound.nil && ((Sexp)exp.car).equalp(AtomTable.GreaterThanChar) )
exp = exp.cdr;
else return KStream.theEmptyStream;
return BindTailSegment(exp, exp, cframe, env, globals);
}
/// <summary>
/// S1 takes everything after the separator through the end of the list.
/// </summary>
public Flowable BindTailSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe = cframe.addBinding(new Binding(RuleSymbols.S1,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Rule 3 body: applies DollarStrConcat to two results, ParseIdentifier on (FALSE followed by S0's
/// elements) and ParseString on (GreaterThanChar followed by S1's elements).
/// </summary>
public Flowable BuildRuleExpression(Environment env,Globals globals){
return env.lookupVariable(RuleSymbols.DollarStrConcat).apply(env.lookupVariable(RuleSymbols.ParseIdentifier).apply(((Sexp)Globals.FALSE).crossCons(env.lookupVariable(RuleSymbols.S0).crossAppend((Compound)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(RuleSymbols.ParseString).apply(((Sexp)AtomTable.GreaterThanChar).crossCons(env.lookupVariable(RuleSymbols.S1).crossAppend((Compound)Compound.nil)),(Flowable)null,globals).crossCons((Compound)Compound.nil)),(Flowable)null,globals);
}
/// <summary>
/// Rule 2 matcher: needs at least two elements; the first goes to BuildingDot, the second must pass
/// the Digit type check, and label 5 then checks the remaining elements with S0 starting at the
/// second element.
/// </summary>
public Flowable MatchPair(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
if( exp != Compound.nil) {
cframe = cframe.addBinding(new Binding(RuleSymbols.BuildingDot,(Flowable)exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
if( exp != Compound.nil) {
return MatchAtomType(exp.car, cframe,env, globals).flatmap(new GenericInternalFunction(this, 5, exp.cdr, exp , env, globals ));
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Succeeds only if every remaining element passes MatchSymbolType; S0 then spans from iseg to the
/// end of the list.
/// </summary>
public Flowable MatchElements(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
Flowable mresult = null;
Frame mframe = cframe;
SegmentAtom isegHavingSolutions = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(RuleSymbols.S0,isegHavingSolutions));
while(exp != Compound.nil)
{
if ((mresult = MatchSymbolType(exp.car, mframe, env, globals)) != KStream.theEmptyStream)
{
exp = (Compound)exp.cdr;
// A single-solution result is folded into mframe and the loop goes on; several solutions are
// forwarded one by one through label 4, which resumes at the next element.
if (mresult.isSingletonStream()) mframe = (Frame)mresult.getHead();
else {
return mresult.flatmap(new GenericInternalFunction(this, 4, exp, iseg, env, globals));
}
} else return MatchEnd(exp, cframe, env, globals);
isegHavingSolutions.setEnd((Compound)exp);
}
return MatchEnd(exp, cframe, env, globals);
}
/// <summary>
/// Both type checks test the Digit type through AMHelper.isType and return the incoming frame
/// unchanged on success.
/// </summary>
public Flowable MatchSymbolType(Sexp exp,Frame cframe,Environment env,Globals globals){
if( !(AMHelper.isType (RuleSymbols.Digit,exp,env,globals)) )
return KStream.theEmptyStream;
else return cframe;
}
public Flowable MatchAtomType(Sexp exp,Frame cframe,Environment env,Globals globals){
if( !(AMHelper.isType (RuleSymbols.Digit,exp,env,globals)) )
return KStream.theEmptyStream;
else return cframe;
}
public Flowable MatchEnd(Compound exp,Frame cframe,Environment env,Globals globals){
if( exp == Compound.nil)
return cframe;
else return KStream.theEmptyStream;
}
/// <summary>
/// Body of rule 2 and of label 6: applies StringSymbol to the elements bound to S0.
/// </summary>
public Flowable FinishSegmentResult(Environment env,Globals globals){
return env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S0).crossAppend((Compound)Compound.nil),(Flowable)null,globals);
}
/// <summary>
/// Rule 1 matcher: any non-empty list matches once, with BuildingDot as the head and S0 as the
/// tail.
/// </summary>
public Flowable MatchFirstThenRest(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
if( exp != Compound.nil) {
cframe = cframe.addBinding(new Binding(RuleSymbols.BuildingDot,(Flowable)exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return BindRestSegment(exp, exp, cframe, env, globals);
}
public Flowable BindRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe = cframe.addBinding(new Binding(RuleSymbols.S0,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Rule 1 body: for each value of BuildingDot, ifinternalfunction dispatches to ifmethod with label
/// 2214 or 2213.
/// </summary>
public Flowable ResolveBinding(Environment env,Globals globals){
return env.lookupVariable(RuleSymbols.BuildingDot).flatmap(new ifinternalfunction(2214,2213, this, env,globals));
}
/// <summary>
/// Inspects the first value of S0 and takes one of three paths in order: a leading DollarChar, then
/// the exact four-atom sequence, and otherwise the default.
/// </summary>
public Flowable SplitMatchedSequence(Environment env,Globals globals){
Sexp exp = env.lookupVariable(RuleSymbols.S0).getHead();
Flowable mresult = null;
Frame cframe = PairFrame.nil;
if((mresult = MatchSegmentBody(exp, cframe, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)mresult.getHead());
// Rebinding S0 to the part after DollarChar means the StringSymbol argument list is OpenParenChar,
// DollarChar, that remainder, then CloseParenChar, which DollarId receives as its one argument.
return env.lookupVariable(RuleSymbols.DollarId).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(((Sexp)AtomTable.OpenParenChar).crossCons(((Sexp)AtomTable.DollarChar).crossCons(env.lookupVariable(RuleSymbols.S0).crossAppend(((Sexp)AtomTable.CloseParenChar).crossCons((Compound)Compound.nil)))),(Flowable)null,globals).crossCons((Compound)Compound.nil) ,(Flowable)null,globals);
}
else if ((mresult = MatchSegmentPattern(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)mresult.getHead());
return env.lookupVariable(RuleSymbols.DollarThis).apply((Compound)Compound.nil,(Flowable)null,globals);
} else {
// An empty frame is adjoined so the default path reads S0 from the incoming environment unchanged.
mresult = PairFrame.nil;
env = env.adjoin((Frame)mresult.getHead());
return ForceAllAndFinish(env, globals);
}
}
public Flowable ForceAllAndFinish(Environment env,Globals globals){
// forceAllSolutions runs the SymbolTableAddNewVar call at once, for its effect, before DollarId is
// built from the same S0 string.
env.lookupVariable(RuleSymbols.SymbolTableAddNewVar).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S0).crossAppend((Compound)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(RuleSymbols.DollarString).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Compound)Compound.nil)),(Flowable)null,globals).forceAllSolutions();
return env.lookupVariable(RuleSymbols.DollarId).apply(env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.S0).crossAppend((Compound)Compound.nil),(Flowable)null,globals).crossCons((Compound)Compound.nil)  ,(Flowable)null,globals);
}
public Flowable MatchSegmentPattern(Sexp expr,Frame cframe,Environment env,Globals globals){
if(expr is SegmentAtom )
{
Flowable termResult;
if ((termResult  = MatchFourKeywords(((SegmentAtom)expr).segmentValue(), cframe, env, globals)) == KStream.theEmptyStream) return KStream.theEmptyStream;
cframe = (Frame)termResult;
} else return KStream.theEmptyStream;
return cframe;
}
/// <summary>
/// Matches only a segment of exactly four elements, equal in order to LowerTChar, LowerHChar,
/// LowerIChar and LowerSChar; it adds no bindings.
/// </summary>
public Flowable MatchFourKeywords(Compound exp,Frame cframe,Environment env,Globals globals){
if(exp.Length() == 4)
{
if( !(exp.car.equalp(AtomTable.LowerTChar)) )
return KStream.theEmptyStream;
exp = exp.cdr;
if( !(exp.car.equalp(AtomTable.LowerHChar)) )
return KStream.theEmptyStream;
exp = exp.cdr;
if( !(exp.car.equalp(AtomTable.LowerIChar)) )
return KStream.theEmptyStream;
exp = exp.cdr;
if( !(exp.car.equalp(AtomTable.LowerSChar)) )
return KStream.theEmptyStream;
exp = exp.cdr;
return cframe;
} else return KStream.theEmptyStream;
}
public Flowable MatchSegmentBody(Sexp exp,Frame cframe,Environment env,Globals globals){
if(exp is SegmentAtom )
return MatchLeadingKeyword(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Succeeds only when the segment starts with DollarChar, then binds S0 to everything after it.
/// </summary>
public Flowable MatchLeadingKeyword(Compound exp,Frame cframe,Environment env,Globals globals){
if(exp != Compound.nil && ((Sexp)exp.car).equalp(AtomTable.DollarChar) )
exp = exp.cdr;
else return KStream.theEmptyStream;
return BindBodySegment(exp, exp, cframe, env, globals);
}
public Flowable BindBodySegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe = cframe.addBinding(new Binding(RuleSymbols.S0,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
public Flowable MatchTopLevel(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
return MatchAllInterleaved(exp, exp, cframe, env, globals);
}
/// <summary>
/// Same split search as MatchRemainingInterleaved: S0 is the prefix before the first element that
/// MatchFirstThenRemaining accepts, and label 1 resumes the search one element later.
/// </summary>
public Flowable MatchAllInterleaved(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
Frame mframe = cframe;
Flowable mresult = null;
SegmentAtom isegHavingSolutions = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(RuleSymbols.S0,isegHavingSolutions));
while(exp != Compound.nil)
{
if ((mresult = MatchFirstThenRemaining(exp, cframe, env, globals)) != KStream.theEmptyStream)
{
return mresult.interleave(new GenericPromise(this, 1, exp, iseg, mframe, env, globals));
} 
exp = (Compound)exp.cdr;
isegHavingSolutions.setEnd((Compound)exp);
}
return MatchFirstThenRemaining(exp, cframe, env, globals);
}
/// <summary>
/// The head must pass MatchFunctorCall; each resulting frame then goes through label 0, which binds
/// S2 to the elements after that head.
/// </summary>
public Flowable MatchFirstThenRemaining(Compound exp,Frame cframe,Environment env,Globals globals){
if( exp != Compound.nil) {
return MatchFunctorCall(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, exp.cdr , env, globals ));
}
else return KStream.theEmptyStream;
}
public Flowable MatchFromStart(Compound exp,Frame cframe,Environment env,Globals globals){
return BindLastSegment(exp, exp, cframe, env, globals);
}
public Flowable BindLastSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe = cframe.addBinding(new Binding(RuleSymbols.S2,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// When the functor check against PlusMarker returns a non-null expression, S1 is bound to its cdr,
/// the arguments of that call.
/// </summary>
public Flowable MatchFunctorCall(Sexp exp,Frame cframe,Environment env,Globals globals){
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.PlusMarker)) != null )
return MatchFunctorArguments(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchFunctorArguments(Compound exp,Frame cframe,Environment env,Globals globals){
return BindArgumentSegment(exp, exp, cframe, env, globals);
}
public Flowable BindArgumentSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe = cframe.addBinding(new Binding(RuleSymbols.S1,new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Rule 0 body: calls PlusMarker with S0, S1 and S2 joined into one list. Example: with S0=(x),
/// S1=(1 2) and S2=(y), the argument list is (x 1 2 y).
/// </summary>
public Flowable ApplyFunctorToArguments(Environment env,Globals globals){
return env.lookupVariable(RuleSymbols.PlusMarker).apply(env.lookupVariable(RuleSymbols.S0).crossAppend(env.lookupVariable(RuleSymbols.S1).crossAppend(env.lookupVariable(RuleSymbols.S2).crossAppend((Compound)Compound.nil))),(Flowable)null,globals);
}
/// <summary>
/// Resumption entry for promises and internal functions; state holds the values captured at
/// creation, in constructor order, and arg is the frame or frame stream being processed.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg){
Flowable ret = null;
switch(label){
case 0:
ret = MatchFromStart((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 1:
ret = MatchAllInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
break;
case 2:
// Labels 2, 3, 6 and 8 extend the closure's own env with the head of arg and run the matching rule
// body. The result is stored in InternalFunction.addjoinresult before use.
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
ret = ApplyFunctorToArguments(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 3:
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
ret = ResolveBinding(InternalFunction.addjoinresult, (Globals)state[0]);
break;
// Labels 4 and 5 both continue MatchElements and differ only in where they are created.
case 4:
ret = MatchElements((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
break;
case 5:
ret = MatchElements((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
break;
case 6:
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
ret = FinishSegmentResult(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 7:
ret = MatchRemainingInterleaved(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
break;
case 8:
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
ret = BuildRuleExpression(InternalFunction.addjoinresult, (Globals)state[0]);
break;
}
return ret;
}
        /// <summary>
        /// Fixed at construction and read only by apply to choose among rules 0 to 3; any other id
        /// leaves both aux and result null.
        /// </summary>
        int closureid = 0;
        public RuleClosure(int cid, Environment env, Globals globals) : base(env) {
            closureid = cid;
        }
        /// <summary>
        /// When exp is RuleSymbols.CallXOperator, the rule body is mapped over every match frame
        /// through a label; otherwise only the first frame's body is evaluated.
        /// </summary>
        public override Flowable apply (Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable aux = null;
            switch (closureid)
            {
                case 3:
                    aux = MatchHead(args, env, globals);
                if (aux != KStream.theEmptyStream) {
                    if (exp != RuleSymbols.CallXOperator)
                        result = BuildRuleExpression(env.adjoin((Frame)aux.getHead()), globals);
                    else return aux.flatmap(new GenericInternalFunction(this, 8, globals)); 
                }
                break;
                case 2:
                    aux = MatchPair(args, env, globals);
                if (aux != KStream.theEmptyStream) {
                    if (exp != RuleSymbols.CallXOperator)
                        result = FinishSegmentResult(env.adjoin((Frame)aux.getHead()), globals);
                    else return aux.flatmap((GenericInternalFunction) new GenericInternalFunction(this, 6, globals)); 
                }
                break;
                case 1:
                    aux = MatchFirstThenRest(args, env, globals);
                if (aux != KStream.theEmptyStream) {
                    if (exp != RuleSymbols.CallXOperator)
                        result = ResolveBinding(env.adjoin((Frame)aux.getHead()), globals);
                    else return aux.flatmap((GenericInternalFunction) new GenericInternalFunction(this, 3, globals)); 
                }
                break;
                case 0:
                    aux = MatchTopLevel(args, env, globals);
                if (aux != KStream.theEmptyStream) {
                    if (exp != RuleSymbols.CallXOperator)
                        result = ApplyFunctorToArguments(env.adjoin((Frame)aux.getHead()), globals);
                    else return aux.flatmap((GenericInternalFunction) new GenericInternalFunction(this, 2, globals)); 
                }
                break;
            }
            // Failed match: the CallXOperator mode yields the empty stream, a SymbolAtom exp is
            // returned as it is, and any other exp throws OutOfTheLanguageException.
            if (aux == KStream.theEmptyStream) {
             if (exp == RuleSymbols.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else throw new OutOfTheLanguageException(exp);
                }
            return result;
        }
}
}
