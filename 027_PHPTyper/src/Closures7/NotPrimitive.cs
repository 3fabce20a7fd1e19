/*
 * Implements four closures of one kind, and closureid picks which one an instance is; each matches
 * its argument list against a fixed pattern and then runs a body in the closure environment
 * extended with the bindings it found. Each matching method returns either KStream.theEmptyStream
 * for failure or a stream of frames. The methods are chained through flatmap and through
 * GenericInternalFunction and GenericPromise objects whose integer labels come back into call; the
 * labels given to ifinternalfunction are the cases of ifmethod. Closure 1 looks for two (! …)
 * elements that IsEq accepts and rebuilds the list without the second one. Closure 2 scans Args
 * for an element matching Other and returns a flag, closure 0 takes one (! t) form, and closure 3
 * takes one (+ …) form. Each object array built here is unpacked by position in call, so the
 * arrays and the switch cases must change together.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils.types;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.kernel;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;





namespace PHPTyper.Closures7
{
	/// <summary>
	/// One instance is one closure over the environment given to the constructor; every matching
	/// and body method reads that environment or a child of it.
	/// </summary>
	[System.Serializable]
	public class NotPrimitive: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{

/// <summary>
/// Runs the branch bodies that ScanLoop and ScanStep hand to ifinternalfunction, chosen by the
/// label each branch was given; an unknown label yields null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod( int label,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult = null;
switch(label){

case 365: {
// Break is looked up at call time, so whatever binding is visible from the scan scope is the one
// called.
returnResult=env.lookupVariable(SymbolConstants.Break).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals); 
  break;
			 }
case 366: {
returnResult=ScanStep(env,globals); 
  break;
			 }
// Labels 363 and 364 turn the IsEmptySegment answer into plain TRUE or FALSE, so ScanLoop's second
// flatmap can branch on it.
case 363: {
    returnResult=Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;   break;
			 }
case 364: {
    returnResult=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;   break;
			 }
// Branch of ScanStep's test that clears the flag and calls Break.
case 361: {
returnResult=MarkFoundAndBreak(env,globals); 
  break;
			 }
case 362: {
    // The other branch of ScanStep's test yields nil, and ScanLoop then runs its next pass.
    returnResult=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;   break;
			 }


default:break;
      }
 return returnResult; 
}
/// <summary>
/// Parameter pattern of closure 3. The argument list must hold exactly one element, such as ((+ a
/// b)); an empty list or a longer one fails with the empty stream. Matching starts from the empty
/// PairFrame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSameArgsParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.environments.Frame cFrame=  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(!((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((exp.cdr) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){ 

   return this.MatchPlusPattern(exp.car,cFrame,env,globals);}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPlusPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// wfeFunctorCheckExpression returns the expression when its functor is the + keyword and null
// otherwise. On success, everything after the functor goes on to MatchPlusRest: for (+ a b) that
// is (a b).
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.PlusKeyword))!=null){ 

   return this.MatchPlusRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPlusRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
return this.BindSymbolASegment(exp,exp,cframe,env,globals); 
}
/// <summary>
/// Binds A to a segment running from exp to the end of the list, so for (+ a b) A covers (a b) and
/// for (+) it is empty. The frame itself is returned as the single result.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSymbolASegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
return cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.SymbolA, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SameArgsBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Body of closure 3: applies IsSameArgs to a one-element list holding A.
return env.lookupVariable(SymbolConstants.IsSameArgs).apply(env.lookupVariable(SymbolConstants.SymbolA).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals); 
}
/// <summary>
/// Closure 2 takes exactly one argument and binds it to Other, with no check on the argument's
/// shape. The frame is returned directly as the one result, and apply reads it back with getHead.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOtherParameter(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.environments.Frame cFrame=  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(!((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((exp.cdr) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){ 
cFrame=cFrame.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Other, exp.car)); 

   return cFrame;}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
/// <summary>
/// Ff starts as TRUE in the body scope, and of these methods only MarkFoundAndBreak assigns it. The
/// returned Ff is therefore TRUE unless a scan step found an element matching Other, in which case
/// it is FALSE. The scan is forced before the lookup because it runs only for its effects; its own
/// result is dropped.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable NotInArgsBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.Ff, Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)).forceAllSolutions(); 
this.InitScanScope(env,globals).forceAllSolutions(); 
return env.lookupVariable(SymbolConstants.Ff);
}
/// <summary>
/// Opens a child scope for the loop state. X is first set to the result of calling Fail with no
/// arguments, and S is set to Args, the list to walk. Both are defined here, above the scopes that
/// ScanScope and ScanStep open, and ScanStep changes them with setVariable rather than defining new
/// ones.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InitScanScope(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
env=new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env); 
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.X, env.lookupVariable(SymbolConstants.Fail).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals))).forceAllSolutions(); 
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(SymbolConstants.S, env.lookupVariable(SymbolConstants.Args))).forceAllSolutions(); 
return ScanScope(env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanScope(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Runs the guarded loop in one more child scope and returns nil whatever the loop produced; the
// caller relies only on the assignments the loop makes.
env=new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env); 
this.GuardedScan(env,globals).forceAllSolutions(); 
return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
}
/// <summary>
/// Accepts a thrown value only when its type equals the quoted End symbol, and then returns the
/// thrown contents as the result. Any other throw is rethrown unchanged, so outer handlers still
/// see it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HandleThrown(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
if(this.MatchEndTag(c.type,Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil,env,globals)==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){ 
throw c;
 }
return c.getContents();
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GuardStream(Zenletia.Kablok.Runtime.evaluator.streams.Flowable result,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Leaves empty and one-element results as they are. For a longer stream it keeps the head and
// defers the tail through promise label 11, which forces the tail under the same End handler. A
// throw raised while later elements are computed is therefore caught as well, and each forced tail
// is guarded again the same way.
if( (result==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ||( result.isSingletonStream())){ 

   return result;
}
return result.getHead().interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,11,new object[]{
result,env,globals
}
)//promise
);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GuardedScan(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult=  null;
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable timeoutResult=  null;
// A matching throw from ScanLoop is turned into its contents by HandleThrown; otherwise the normal
// result is wrapped by GuardStream. timeoutResult is still null at the check only when nothing was
// caught.
try{returnResult=ScanLoop(env,globals); 
}catch(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException e) {
timeoutResult=this.HandleThrown(e,env,globals);}
if(timeoutResult==null)timeoutResult=this.GuardStream(returnResult,env,globals);
return timeoutResult;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEndTag(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult=  null;
// On a match this returns the frame it was given, and otherwise the empty stream; HandleThrown
// only compares the result with the empty stream.
if(!(exp.equalp(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(SymbolConstants.End))))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
returnResult=cframe; 

   return returnResult;
}
/// <summary>
/// cond is never assigned, so the while loop can only be left by an exception thrown from one of
/// its passes. Each pass applies IsEmptySegment to (S), maps the answer through ifmethod labels 364
/// and 363 to FALSE or TRUE, then through 366 and 365 to ScanStep or a call to Break. The whole
/// chain is forced, so the step's assignments to X, S and Ff happen before the next test of S.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanLoop(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){{bool cond=true;while(cond){
env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.S).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(364,363,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(366,365,this,env,globals)).forceAllSolutions(); 
}}
return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ScanStep(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
env=new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env); 
// X must take SegmentFirst of S before the next line replaces S with SegmentRest of S, since both
// calls read S. setVariable is used so the assignments go to the existing X and S instead of new
// bindings in this fresh child scope.
env.setVariable(SymbolConstants.X, env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.S).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions(); 
env.setVariable(SymbolConstants.S, env.lookupVariable(SymbolConstants.SegmentRest).apply(env.lookupVariable(SymbolConstants.S).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals)).forceAllSolutions(); 
 // Builds a callable from IsSame and Other with MUtils.the_sexecuting, applies it to (X), and
 // routes the answer to ifmethod labels 362 and 361.
 return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting( SymbolConstants.IsSame ,env.lookupVariable(SymbolConstants.Other)).apply(env.lookupVariable(SymbolConstants.X).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(362,361,this,env,globals));
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MarkFoundAndBreak(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// The assignment to Ff is forced before Break is called, so the flag has already changed however
// Break ends.
env.setVariable(SymbolConstants.Ff, Zenletia.Kablok.Runtime.evaluator.Globals.FALSE).forceAllSolutions(); 
return env.lookupVariable(SymbolConstants.Break).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
}
/// <summary>
/// Pattern of closure 1 over the whole argument list. It looks for segment S1, a (! r) element R1,
/// segment S2, a (! r) element R2 that IsEq accepts against R1, and then S3 for the rest. For (a (!
/// x) b (! x) c), if IsEq accepts the two (! x) forms, the bindings are S1=(a), R1=(! x), S2=(b),
/// R2=(! x) and S3=(c).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDuplicateParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.environments.Frame cFrame=  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return MatchFirstSegment(exp,exp,cFrame,env,globals); 
}
/// <summary>
/// Tries each split point in turn. S1 is a SegmentAtom from iseg up to exp, and setEnd grows it by
/// one element after exp moves on. At the first position where MatchFirstBang succeeds, it returns
/// those results interleaved with promise label 9, which resumes the search one element further on.
/// The promise carries innerFrame, the frame from before S1 was bound, so each resumption binds its
/// own SegmentAtom instead of stretching the one already returned.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.environments.Frame innerFrame=  cframe;
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=  null;
     Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg=  new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S1, seg)); 
for(;!((exp== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));exp=exp.cdr,seg.setEnd(exp)){
// Trace for (a (! x) b): on the first pass S1 is empty and a fails the ! check; on the second pass
// S1 is (a) and (! x) matches.
if((result=this.MatchFirstBang(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return  result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,9,new object[]{
exp,iseg,innerFrame,env,globals
}
)//promise
);}

   // exp is nil here, so this yields the empty stream: a split that leaves no element for R1
   // cannot match.
   return this.MatchFirstBang(exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstBang(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Matches the element at the current position as R1, then for each frame found goes on with the
// list after it through label 8, MatchSecondSegmentStart.
if(!((exp== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))return this.MatchR1Bang(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,new object[]{
exp.cdr,env,globals
}
)
);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondSegmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// S2 starts right after the R1 element; its start and current position are the same list, so S2 is
// empty at first.
return MatchSecondSegment(exp,exp,cframe,env,globals); 
}
/// <summary>
/// Same split search as MatchFirstSegment, but it binds S2 and resumes through promise label 7 with
/// the frame from before S2 was bound.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.environments.Frame innerFrame=  cframe;
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=  null;
     Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom seg=  new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S2, seg)); 
for(;!((exp== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));exp=exp.cdr,seg.setEnd(exp)){
if((result=this.MatchSecondBang(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return  result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,7,new object[]{
exp,iseg,innerFrame,env,globals
}
)//promise
);}

   // exp is nil here, so this yields the empty stream.
   return this.MatchSecondBang(exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondBang(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Matches the current element as R2, filters each frame through label 5 (IsEq on R1 and R2), and
// binds the remaining list as S3 through label 6.
if(!((exp== Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))return this.MatchR2Element(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,new object[]{
env,globals
}
)
).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,6,new object[]{
exp.cdr,env,globals
}
)
);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestSegmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
return BindRestSegment(exp,exp,cframe,env,globals); 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// S3 is everything from exp to the end and may be empty; this step never fails, so any trailing
// elements are accepted.
return cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S3, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BangsEqualTest(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Applies IsEq to (R1 R2). Case 5 of call reads both from the closure environment adjoined with
// the candidate frame.
return env.lookupVariable(SymbolConstants.IsEq).apply(env.lookupVariable(SymbolConstants.R1).crossCons(env.lookupVariable(SymbolConstants.R2).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals); 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchR2Element(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
return this.MatchR2Bang(exp,cframe,env,globals);
}
/// <summary>
/// The shape check runs on exp, and label 3 then binds R2 to the whole (! …) form kept in the state
/// array, not to its argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchR2Bang(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult=  null;
returnResult=this.CheckR2Functor(exp,cframe,env,globals); 
return returnResult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[]{
exp,env,globals
}
)
);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindR2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Adds R2 and returns the frame as the single solution.
cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.R2, exp)); 

   return cframe;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckR2Functor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// The result of the functor check replaces exp only inside this method; MatchR2Bang still holds
// the original form.
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.BangKeyword))!=null){ 

   return this.CheckR2Arguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckR2Arguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// The ! form must have exactly one argument: (! x) passes, while (!) and (! x y) fail. Nothing is
// bound here.
if(!((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((exp.cdr) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){ 

   return cframe;}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
/// <summary>
/// Counterpart of MatchR2Bang for R1: label 2 binds R1 to the whole (! …) form once the shape check
/// passes.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchR1Bang(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult=  null;
returnResult=this.CheckR1Functor(exp,cframe,env,globals); 
return returnResult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{
exp,env,globals
}
)
);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindR1(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.R1, exp)); 

   return cframe;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckR1Functor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Same ! functor check as for R2.
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.BangKeyword))!=null){ 

   return this.CheckR1Arguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckR1Arguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Same one-argument rule as CheckR2Arguments.
if(!((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((exp.cdr) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){ 

   return cframe;}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
/// <summary>
/// Body of closure 1. It first applies a callable built by MUtils.the_sexecuting from IncStrength
/// and R1 to the list (1) and forces it. It then passes S1 ++ (R1 . (S2 ++ S3)) to SimplyFlat,
/// which drops R2: with S1=(a), R1=(! x), S2=(b) and S3=(c), the list is (a (! x) b c).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MergeDuplicatesBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable strengthen=  Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.IncStrength,env.lookupVariable(SymbolConstants.R1));
     Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound strengthArgs;
// The list (1) is built on the first call and kept in AtomConstants.CachedCompoundAlt, so later
// calls reuse the same compound.
if(AtomConstants.CachedCompoundAlt!=null)strengthArgs=AtomConstants.CachedCompoundAlt;
else{
strengthArgs=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(AtomConstants.IntegerOne, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
AtomConstants.CachedCompoundAlt=strengthArgs;
 }
strengthen.apply(strengthArgs,null,globals).forceAllSolutions(); 
return env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.S1).crossAppend(env.lookupVariable(SymbolConstants.R1).crossCons(env.lookupVariable(SymbolConstants.S2).crossAppend(env.lookupVariable(SymbolConstants.S3).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),null,globals);
}
/// <summary>
/// Closure 0 takes exactly one argument, which must be a (! t) form with a single argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRefParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.environments.Frame cFrame=  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(!((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((exp.cdr) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){ 

   return this.MatchRefBang(exp.car,cFrame,env,globals);}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRefBang(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
     Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult=  null;
// CheckRefFunctor binds T to the inner t, and label 0 then binds Ref to the whole (! t) form, so
// the frame holds both.
returnResult=this.CheckRefFunctor(exp,cframe,env,globals); 
return returnResult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{
exp,env,globals
}
)
);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRef(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Ref, exp)); 

   return cframe;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRefFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.BangKeyword))!=null){ 

   return this.BindT(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindT(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Unlike the R1 and R2 argument checks, this one also binds the single argument: for (! y), T is
// y.
if(!((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((exp.cdr) == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){ 
cframe=cframe.addBinding(new  Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.T, exp.car)); 

   return cframe;}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatRefBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals){
// Body of closure 0. It builds (Val Flat), runs it through MUtils.theexecuting with Ref and forces
// it for its effect, then returns the result of applying Segment to (Ref).
Zenletia.Kablok.Runtime.matcher.MUtils.theexecuting(new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(SymbolConstants.Val, new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(SymbolConstants.Flat, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),env.lookupVariable(SymbolConstants.Ref)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).forceAllSolutions(); 
return env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.Ref).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
}
/// <summary>
/// Continuation entry for GenericInternalFunction and GenericPromise objects. label picks the step,
/// state holds the values captured when the object was made, in array order, and arg is the value
/// flowing in, which is a frame for flatmap steps. Unknown labels return null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call( int label,  object[] state,  Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable testResult, tailResult, thrownResult;
switch(label){

case 0: {
returnResult=BindRef((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
  break;
			 }
case 1: {
// Labels 1, 10 and 12 run a closure body for one frame of a lazy match. env here is the closure's
// own environment, extended with the frame at the head of arg and passed on through the static
// InternalFunction.addjoinresult.
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); 
returnResult=FlatRefBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
  break;
			 }
case 2: {
returnResult=BindR1((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
  break;
			 }
case 3: {
returnResult=BindR2((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
  break;
			 }
case 4: {
// Keeps the frame captured in state[0] when this IsEq answer is not FALSE, and drops it otherwise.
if(arg!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)returnResult=(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  break;
			 }
case 5: {
// Filters one candidate frame. An empty IsEq result drops it, and a single result keeps it unless
// it is FALSE. A longer stream is checked answer by answer through label 4, so the frame appears
// once for each answer that is not FALSE.
testResult=BangsEqualTest(((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]).adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),(Zenletia.Kablok.Runtime.evaluator.Globals)state[1]); 
if(testResult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)returnResult=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(testResult.isSingletonStream()){
if(testResult!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)return arg;
returnResult=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
 }
else return testResult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,4,new object[]{
arg
}
)
);
  break;
			 }
case 6: {
// After R2 has passed, binds the list following R2 as S3.
returnResult=MatchRestSegmentStart((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
  break;
			 }
case 7: {
// Resumes the S2 search one element past state[0], starting again from the frame saved before S2
// was bound.
returnResult=MatchSecondSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); 
  break;
			 }
case 8: {
returnResult=MatchSecondSegmentStart((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]); 
  break;
			 }
case 9: {
// Resumes the S1 search one element past state[0] in the same way.
returnResult=MatchFirstSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],(Zenletia.Kablok.Runtime.evaluator.Globals)state[4]); 
  break;
			 }
case 10: {
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); 
returnResult=MergeDuplicatesBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
  break;
			 }
case 11: {
tailResult=null;
thrownResult=null;
// Forces the deferred tail of a guarded stream under the same End handler as GuardedScan, then
// guards the new tail again so the whole stream stays covered.
try{tailResult=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0]).tail(); 
}catch(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException e) {
thrownResult=this.HandleThrown(e,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);}
if(thrownResult==null)thrownResult=this.GuardStream(tailResult,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
returnResult=thrownResult;
  break;
			 }
case 12: {
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()); 
returnResult=SameArgsBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]); 
  break;
			 }


default:break;
      }
 return returnResult; 
}

	 /// <summary>
	 /// Picks which closure this instance is, from 0 to 3; only the constructor sets it.
	 /// </summary>
	 private  int closureid= 0;
public NotPrimitive( int cid ,Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env){
       	closureid= cid;
    }
/// <summary>
/// Matches args against the pattern for closureid. When the match fails, the result depends on exp:
/// CallXOperator gets the empty stream, a SymbolAtom comes back unchanged, and anything else raises
/// OutOfTheLanguageException. A closureid outside 0 to 3 matches nothing, leaves both results null,
/// and so apply returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnResult = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultVerifySexpFunction= null;
        switch(closureid){

	case 3:  
		 resultVerifySexpFunction=this.MatchSameArgsParameters(args,env,globals);
		 if (resultVerifySexpFunction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
			  // Without CallXOperator, only the first frame is used and the body runs at once.
			  // With it, the body runs lazily for every frame through label 12.
			  if( (exp!= SymbolConstants.CallXOperator )) returnResult =this.SameArgsBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resultVerifySexpFunction.getHead()),globals);
else returnResult = resultVerifySexpFunction.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,12,new object[]{
globals
}));}
  break;
    

	 case 2:  
		 resultVerifySexpFunction=this.MatchOtherParameter(args,env,globals);
		 if (resultVerifySexpFunction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
			  
			// Closure 2 has no lazy branch: it always runs NotInArgsBody on its single frame,
			// whatever exp is.
			returnResult =this.NotInArgsBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resultVerifySexpFunction.getHead()),globals);}
  break;
    

	 case 1:  
		 resultVerifySexpFunction=this.MatchDuplicateParameters(args,env,globals);
		 if (resultVerifySexpFunction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
			  // Same choice as closure 3: eager MergeDuplicatesBody on the first split found, or
			  // label 10 over every split.
			  if( (exp!= SymbolConstants.CallXOperator )) returnResult =this.MergeDuplicatesBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resultVerifySexpFunction.getHead()),globals);
else returnResult = resultVerifySexpFunction.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,10,new object[]{
globals
}));}
  break;
    

	 case 0:  
		 resultVerifySexpFunction=this.MatchRefParameters(args,env,globals);
		 if (resultVerifySexpFunction != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
			  // Same choice again, with FlatRefBody and label 1.
			  if( (exp!= SymbolConstants.CallXOperator )) returnResult =this.FlatRefBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resultVerifySexpFunction.getHead()),globals);
else returnResult = resultVerifySexpFunction.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,new object[]{
globals
}));}
  break;
    

	
    }//switch
    if (resultVerifySexpFunction == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
    {
        if( (exp==SymbolConstants.CallXOperator)) returnResult=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) returnResult=exp;
else throw new OutOfTheLanguageException(exp);
    }
    return returnResult;
}

	}//class
}//namespace
