/*
 * Implements four rule closures of a pattern-matching evaluator, chosen by closureid. apply
 * matches the argument list against a nested pattern, which builds a Frame of variable bindings or
 * gives KStream.theEmptyStream on failure. It then evaluates a body in the closure environment
 * adjoined with that frame. Matching is written in continuation style: each matcher returns a
 * stream of frames and chains the next step through flatmap with a GenericInternalFunction, whose
 * integer label call dispatches back to a method here. Conditional body steps use
 * ifinternalfunction, whose labels ifmethod resolves.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures3 {
/// <summary>
/// A closure whose pattern and body are fixed by closureid at construction; the inherited env is
/// the defining scope that every body extends with match bindings.
/// </summary>
[System.Serializable]
public class RuleClosure2 : ClosureAtom {
  /// <summary>
  /// Resolves the branch labels given to ifinternalfunction. Each pair (214/213, 212/211, 210/209)
  /// names the two outcomes of one conditional test, and the chosen case produces that branch's
  /// value in env.
  /// </summary>
  public override Flowable ifmethod ( int label, Environment env, Globals globals) {
   Flowable resultset = null;
   switch(label){
   case 213:
    {
    resultset = Globals.FALSE;
    break;
    }
   case 214:
    {
    // Applies IsPrimitive, looked up through Parent, to the one-element list (V).
    resultset= MUtils.the_sexecuting(SymbolNames.IsPrimitive,env.lookupVariable(SymbolNames.Parent)).
      	apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil),null,globals);
    break;
    }
   case 211:
    {
    resultset = Globals.TRUE;
    break;
    }
   case 212:
    {
    // Rebinds MemberBind to the whole matched expression OrigExp; RunDefinitions returns
    // MemberBind afterwards, so this replaces its result.
    resultset = env.setVariable(SymbolNames.MemberBind,env.lookupVariable(SymbolNames.OrigExp));
    break;
    }
   case 209:
    {
    // Applies BoundTo, taken from the value held in BindFrame, to (M), the second matched item.
    resultset= MUtils.the_sexecuting(SymbolNames.BoundTo,env.lookupVariable(SymbolNames.BindFrame)).
      	apply(env.lookupVariable(SymbolNames.SymbolM).crossCons(Compound.nil),null,globals);
    break;
    }
   case 210:
    {
    resultset = env.lookupVariable(SymbolNames.OrigExp);
    break;
    }
   }
   return resultset;
  }
 /// <summary>
 /// Pattern for closureid 3 succeeds only for exactly one argument and binds V to it; e.g. (a)
 /// gives {V=a}, while () or (a b) give the empty stream.
 /// </summary>
 public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
  Frame resultset = PairFrame.nil;
  if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
   resultset = resultset.addBinding(new Binding(SymbolNames.SymbolV, exp.car));
   return resultset;
  }else return KStream.theEmptyStream;
 }
 /// <summary>
 /// Body for closureid 3: tests IsFree (from Local) on V, then flatmaps each test result through
 /// labels 214/213, which give either the IsPrimitive check on V or FALSE.
 /// </summary>
 public Flowable ExpandFirstArgument(Environment env,Globals globals) {
   return MUtils.the_sexecuting(SymbolNames.IsFree,env.lookupVariable(SymbolNames.Local)).
      	 apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil),null,globals).
     flatmap(new ifinternalfunction(214,213,this,env,globals));
 }
 /// <summary>
 /// Pattern for closureid 2: a single AmpersandDot form with exactly two items. The first item is
 /// an AmpersandDot or AmpersandId form, bound as B; the second is an AmpersandId form, bound as M.
 /// The whole argument is bound as OrigExp.
 /// </summary>
 public Flowable MatchUnaryCompound(Compound exp, Environment env, Globals globals) {
   Frame resultset = PairFrame.nil;
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil))
     return ContinueWithMatch(exp.car,resultset,env,globals);
   else
     return KStream.theEmptyStream;
 
 
 }
 public Flowable ContinueWithMatch(Sexp exp,Frame cframe,Environment env,Globals globals)  {
   Flowable result = null;
   result = MatchFunctorHead(exp,cframe,env,globals);
   // Label 13 binds OrigExp to the whole argument in every frame the inner match produced, so it
   // is added only after all inner bindings succeed.
   return result.flatmap(new GenericInternalFunction(this,13,exp,env,globals));
 }
 public Flowable BindCframeExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.OrigExp,exp));
  return cframe;
 }
 public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals){
 // A non-null result from wfeFunctorCheckExpression for AmpersandDot lets matching go on with the
 // items after the functor (the cdr); null fails the match.
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDot)) != null)
     return MatchArgumentList(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 
 /// <summary>
 /// Needs at least one item: the first is matched as B, and label 12 then requires the rest to hold
 /// exactly one more item.
 /// </summary>
 public Flowable MatchArgumentList(Compound exp,Frame cframe,Environment env, Globals globals) {
   if(exp != Compound.nil){
     return ContinueAfterHead(exp.car,cframe,env,globals).
       flatmap(new GenericInternalFunction(this,12,exp.cdr,env,globals));
   }
   else return KStream.theEmptyStream;
 }
 /// <summary>
 /// The remaining list must hold exactly one element; a missing or extra item rejects the whole
 /// pattern.
 /// </summary>
 public Flowable MatchUnaryTail(Compound exp,Frame cframe,Environment env,Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     return ContinueAfterTail(exp.car,cframe,env,globals);
     }else return KStream.theEmptyStream;
 }
 
 public Flowable ContinueAfterTail(Sexp exp,Frame cframe,Environment env,Globals globals)  {
   Flowable result = null;
   result = MatchFunctorRight(exp,cframe,env,globals);
   // Label 11 binds M to the whole AmpersandId form, next to E, which is bound to its operand.
   return result.flatmap(new GenericInternalFunction(this,11,exp,env,globals));
 }
 public Flowable BindArgumentPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolM,exp));
  return cframe;
 }
 public Flowable MatchFunctorRight(Sexp exp, Frame cframe, Environment env, Globals globals){
 // The second item must be an AmpersandId form with exactly one operand, which becomes E.
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId)) != null)
     return MatchUnarySecond(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 
 public Flowable MatchUnarySecond(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolE,exp.car));
     return cframe;
   }else return KStream.theEmptyStream;
 }
 /// <summary>
 /// Matches the first item in two ways, then label 10 binds B to the item itself in every resulting
 /// frame.
 /// </summary>
 public Flowable ContinueAfterHead(Sexp exp,Frame cframe,Environment env,Globals globals)  {
   Flowable result = null;
   result = InterleaveWithPromise(exp,cframe,env,globals);
   return result.flatmap(new GenericInternalFunction(this,10,exp,env,globals));
 }
 public Flowable BindPatternZ12073(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolB,exp));
  return cframe;
 }
 /// <summary>
 /// Merges two alternatives for the first item: the AmpersandDot form now, and the AmpersandId form
 /// through a GenericPromise (label 9). The promise captures the incoming frame, so both
 /// alternatives extend the same bindings.
 /// </summary>
 public Flowable InterleaveWithPromise(Sexp exp,Frame cframe,Environment env,Globals globals) {
   Frame fr1 = cframe;
   Flowable result = null;
   result = MatchFunctorAltTwo(exp,cframe,env,globals);
   return result.interleave(
     new GenericPromise(this,9,exp, fr1,env,globals)
     );
 
 }
 /// <summary>
 /// Promise body for label 9: tries the AmpersandId alternative on the first item.
 /// </summary>
 public Flowable MatchExpressionForward(Sexp exp, Frame cframe, Environment env, Globals globals) {
  return MatchFunctorAlt(exp,cframe,env,globals);
  
 
 
 }
 public Flowable MatchFunctorAlt(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId)) != null)
     return BindPatternZ12115(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 /// <summary>
 /// Accepts exactly one operand and binds it to X.
 /// </summary>
 public Flowable BindPatternZ12115(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolX,exp.car));
     return cframe;
   }else return KStream.theEmptyStream;
 }
 public Flowable MatchFunctorAltTwo(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDot)) != null)
     return MatchSegmentTail(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 public Flowable MatchSegmentTail(Compound exp,Frame cframe,Environment env, Globals globals) {
   return BindSegmentAtom(exp,exp,cframe,env,globals);
 }
 /// <summary>
 /// Binds S to a SegmentAtom over the whole remaining list, so any number of operands matches, none
 /// included; BindTypeSegment and BindSegmentAltAtom work the same way.
 /// </summary>
 public Flowable BindSegmentAtom(Compound exp,Compound iseg, Frame cframe,Environment env, Globals globals) {
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS, new SegmentAtom(exp, Compound.nil)));
     return cframe;
 }
 
 /// <summary>
 /// Body for closureid 2. The definitions run in this order because each one reads an earlier one.
 /// LeftSideBind is BoundTo applied to (B), BindFrame comes from ResolveSequence, which reads
 /// LeftSideBind, and MemberBind is chosen by comparing BindFrame with EmptyKeyword() (labels
 /// 210/209). Each result has forceAllSolutions called on it before the next step reads it.
 /// </summary>
 public Flowable RunDefinitions(Environment env,Globals globals)  {
  ((Sexp)env.defineVariable(SymbolNames.LeftSideBind,
     env.lookupVariable(SymbolNames.BoundTo).
     apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil),null,globals))).
     forceAllSolutions();
  ((Sexp)env.defineVariable(SymbolNames.BindFrame,ResolveSequence(env,globals))).
     forceAllSolutions();
  ((Sexp)env.defineVariable(SymbolNames.MemberBind,env.lookupVariable(SymbolNames.IsEqual).
   apply(env.lookupVariable(SymbolNames.BindFrame).crossCons(env.lookupVariable(SymbolNames.EmptyKeyword).
   apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).
   flatmap(new ifinternalfunction(210,209,this,env,globals)))).forceAllSolutions();

 // Compares MemberBind with M. Through labels 212/211 the outcome either yields TRUE or rebinds
 // MemberBind to OrigExp, so the value returned below may be the whole matched expression.
 env.lookupVariable(SymbolNames.IsEqual).
    apply(env.lookupVariable(SymbolNames.MemberBind).crossCons(env.lookupVariable(SymbolNames.SymbolM).crossCons(Compound.nil)),
    null,globals).
    flatmap(new ifinternalfunction(212,211,this,env,globals)).forceAllSolutions();
  return env.lookupVariable(SymbolNames.MemberBind);
 }
 /// <summary>
 /// Classifies the head of LeftSideBind and returns on the first case that applies. X equal to
 /// LeftSideBind gives EmptyKeyword(). A ClassKeyword form gives the VbTable execution on C, and an
 /// Instance form gives the (Class (VbTable)) execution on C. A value of type Frame gives C itself;
 /// anything else gives EmptyKeyword(). Each case extends env with only the first frame of its
 /// match.
 /// </summary>
 public Flowable ResolveSequence(Environment env, Globals globals){
   Sexp firstpts = env.lookupVariable(SymbolNames.LeftSideBind).getHead();
   Flowable step = null;
   Frame intresult = PairFrame.nil;
   // Binds X to the head and keeps that frame only if IsEqual(X, LeftSideBind) holds in it.
   if((step = FilterMatchResult(BindPatternZ12115Exp(firstpts,intresult,env,globals),env,globals)) != KStream.theEmptyStream){
     env = env.adjoin((Frame)step.getHead());
     return env.lookupVariable(SymbolNames.EmptyKeyword).
       apply(Compound.nil,null,globals);
   }
   //Look for match
   else if((step = ContinueTypeMatch(firstpts,intresult,env,globals))!=KStream.theEmptyStream){
     // ContinueTypeMatch bound C to the whole ClassKeyword form.
     env = env.adjoin((Frame)step.getHead());
     return MUtils.the_sexecuting(SymbolNames.VbTable,
       env.lookupVariable(SymbolNames.SymbolC));
   }
   else
     if((step = MatchSubExpression(firstpts,intresult,env,globals)) != KStream.theEmptyStream){
       // MatchSubExpression bound C to the whole Instance form.
       env = env.adjoin((Frame)step.getHead());
       return MUtils.theexecuting(
		new Compound(SymbolNames.Class,
		  new Compound(SymbolNames.VbTable,Compound.nil)
		),env.lookupVariable(SymbolNames.SymbolC)
	      );
     }
     else
       if((step = MatchTypeCheck(firstpts,PairFrame.nil,env,globals)) != KStream.theEmptyStream){
	 // MatchTypeCheck bound C to the head itself.
	 env = env.adjoin((Frame)step.getHead());
	 return env.lookupVariable(SymbolNames.SymbolC);
       }else{
	 step = PairFrame.nil;
	 env = env.adjoin((Frame)step.getHead());
	 return env.lookupVariable(SymbolNames.EmptyKeyword).apply(
	   Compound.nil,null,globals);
       }
 
 }
 public Flowable BindTypeSlot(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolC,exp));
  return cframe;
 }
 /// <summary>
 /// Turns a candidate frame into a filtered stream by evaluating IsEqual with the frame adjoined. A
 /// single result keeps the frame unless it is FALSE. A multi-valued result goes through label 6,
 /// which yields the frame once per non-FALSE value, so the same frame can appear several times.
 /// </summary>
 public Flowable FilterMatchResult(Flowable matchresult,Environment env,Globals globals) {
   if(matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
   Flowable h;
   h = TestEnvironmentMatch(env.adjoin((Frame)matchresult), globals);
   if(h == KStream.theEmptyStream ) h = KStream.theEmptyStream;
   else
   if(h.isSingletonStream())
     if(h != Globals.FALSE)  h = matchresult;
     else h = KStream.theEmptyStream;
   else
     h = h.flatmap(new GenericInternalFunction(this,6,matchresult));
   return h;
 }
 /// <summary>
 /// X must already be bound by the frame adjoined in FilterMatchResult.
 /// </summary>
 public Flowable TestEnvironmentMatch(Environment env, Globals globals) {
       return env.lookupVariable(SymbolNames.IsEqual).
	      apply(env.lookupVariable(SymbolNames.SymbolX).
		crossCons(env.lookupVariable(SymbolNames.LeftSideBind).
		  crossCons(Compound.nil)),
	       null,globals);
 }
 /// <summary>
 /// Succeeds with C bound to expr when AMHelper.isType reports expr as of type Frame; otherwise the
 /// result is the empty stream.
 /// </summary>
 public Flowable MatchTypeCheck(Sexp expr,Frame cframe,Environment env,Globals globals) {
   if(AMHelper.isType(SymbolNames.Frame,expr,env,globals))
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolC,expr));
   else
     return KStream.theEmptyStream;
   return cframe;
   
 }
 
 /// <summary>
 /// Instance-form case: the functor check binds S to the operands, then label 8 binds C to the
 /// whole expression.
 /// </summary>
 public Flowable MatchSubExpression(Sexp exp,Frame cframe,Environment env,Globals globals) {
   Flowable result = null;
   result = MatchFunctorTypeHead(exp,cframe,env,globals);
   return result.flatmap(new GenericInternalFunction(this,8,exp,env,globals));
 
 }
 public Flowable MatchFunctorTypeHead(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.Instance)) != null)
     return MatchTypeTail(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 public Flowable MatchTypeTail(Compound exp,Frame cframe,Environment env, Globals globals) {
   return BindTypeSegment(exp, exp, cframe, env, globals);
 }
 public Flowable BindTypeSegment(Compound exp,Compound iseg, Frame cframe,Environment env, Globals globals) {
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS, new SegmentAtom(exp, Compound.nil)));
     return cframe;
 }
 /// <summary>
 /// ClassKeyword-form case: the functor check binds S to the operands, then label 7 binds C to the
 /// whole expression.
 /// </summary>
 public Flowable ContinueTypeMatch(Sexp exp,Frame cframe,Environment env,Globals globals) {
   Flowable result = null;
   result = MatchFunctorCheckAlt(exp,cframe,env,globals);
   return result.flatmap(new GenericInternalFunction(this,7,exp,env,globals));
 
 
 
 }
 public Flowable BindTypeArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolC,exp));
  return cframe;
 }
 public Flowable MatchFunctorCheckAlt(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.ClassKeyword)) != null)
     return MatchSegmentTailAlt(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 
 public Flowable MatchSegmentTailAlt(Compound exp,Frame cframe,Environment env, Globals globals) {
   return BindSegmentAltAtom(exp,exp,cframe,env,globals);
 }
 public Flowable BindSegmentAltAtom(Compound exp,Compound iseg, Frame cframe,Environment env, Globals globals) {
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS, new SegmentAtom(exp, Compound.nil)));
     return cframe;
 }
 public Flowable BindPatternZ12115Exp(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolX,exp));
  return cframe;
 }
 /// <summary>
 /// Pattern for closureid 1: one AmpersandDot form with exactly two items. The first is an
 /// AmpersandDotWith form wrapping one AmpersandId form: B is that form and C its operand. The
 /// second is an AmpersandId form with one operand: M is that form and E its operand.
 /// </summary>
 public Flowable MatchSingleUnary(Compound exp, Environment env, Globals globals) {
   Frame resultset = PairFrame.nil;
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil))
     return MatchFunctorBranch(exp.car,resultset,env,globals);
   else
     return KStream.theEmptyStream;
 }
 public Flowable MatchFunctorBranch(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDot)) != null)
     return MatchArgumentChain(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
 }
 /// <summary>
 /// Needs at least one item; label 4 then requires exactly one more.
 /// </summary>
 public Flowable MatchArgumentChain(Compound exp,Frame cframe,Environment env, Globals globals) {
   if(exp != Compound.nil){
     return MatchFunctorKindHead(exp.car,cframe,env,globals).
       flatmap(new GenericInternalFunction(this,4,exp.cdr,env,globals));
   }
   else return KStream.theEmptyStream;
 }
 public Flowable ContinueSingleUnary(Compound exp,Frame cframe,Environment env,Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     return ContinueHeadMatch(exp.car,cframe,env,globals);
     }else return KStream.theEmptyStream;
 }
 public Flowable ContinueHeadMatch(Sexp exp,Frame cframe,Environment env,Globals globals)  {
   Flowable result = null;
   result = MatchFunctorAltHead(exp,cframe,env,globals);
   return result.flatmap(new GenericInternalFunction(this,3,exp,env,globals));
 }
 public Flowable BindPatternZ12217(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolM,exp));
  return cframe;
 }
 public Flowable MatchFunctorAltHead(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId)) != null)
     return BindPatternZ12245Tail(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
 }
 public Flowable BindPatternZ12245Tail(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolE,exp.car));
     return cframe;
   }else return KStream.theEmptyStream;
 }
 public Flowable MatchFunctorKindHead(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDotWith)) != null)
     return MatchKindTail(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
 }
 public Flowable MatchKindTail(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     return ContinueKindHead(exp.car,cframe,env,globals);
     }else return KStream.theEmptyStream;
 }
 /// <summary>
 /// Label 2 binds B to the AmpersandId form inside AmpersandDotWith, not to the AmpersandDotWith
 /// form itself.
 /// </summary>
 public Flowable ContinueKindHead(Sexp exp,Frame cframe,Environment env,Globals globals)  {
   Flowable result = null;
   result = MatchFunctorPatternHead(exp,cframe,env,globals);
   return result.flatmap(new GenericInternalFunction(this,2,exp,env,globals));
 }
 public Flowable BindPatternZ12073Alt(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolB,exp));
  return cframe;
 }
 public Flowable MatchFunctorPatternHead(Sexp exp, Frame cframe, Environment env, Globals globals){
 if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId)) != null)
     return BindPatternM2138Tail(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
 }
 public Flowable BindPatternM2138Tail(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolC,exp.car));
     return cframe;
   }else return KStream.theEmptyStream;
 }
 /// <summary>
 /// Body for closureid 1, built from the inside out. It applies AmpersandDot to (TopWithStack() B),
 /// then AmpersandDot to (that M), then BoundTo to a list holding that result. E.g. B=b and M=m
 /// give BoundTo(AmpersandDot(AmpersandDot(TopWithStack(), b), m)).
 /// </summary>
 public Flowable BuildCompoundRule(Environment env, Globals globals) {
  return 
      env.lookupVariable(SymbolNames.BoundTo)
      .apply(
       env.lookupVariable(SymbolNames.AmpersandDot)
       .apply(
	env.lookupVariable(SymbolNames.AmpersandDot)
	.apply(
	  env.lookupVariable(SymbolNames.TopWithStack).
	  apply(Compound.nil,null,globals).
	  crossCons(
	    env.lookupVariable(SymbolNames.SymbolB).
	    crossCons(Compound.nil)
	  ),null,globals
	).
	crossCons(
	  env.lookupVariable(SymbolNames.SymbolM).
	  crossCons(Compound.nil)
	),null,globals
       ).
       crossCons(Compound.nil)
      ,null,globals);
 }
 /// <summary>
 /// Pattern for closureid 0: one AmpersandDotWith form wrapping exactly one AmpersandId form with
 /// one operand. The operand is bound as E, and label 0 binds the AmpersandId form as M.
 /// </summary>
 public Flowable MatchUnaryRoot(Compound exp,Environment env,Globals globals) {
   Frame resultset = PairFrame.nil;
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     return MatchFunctorAltThree(exp.car,resultset,env,globals);
   }else return KStream.theEmptyStream;
 }
 public Flowable MatchFunctorAltThree(Sexp exp,Frame cframe,Environment env, Globals globals) {
   if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDotWith)) != null)
     return MatchTailTwo(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 
 public Flowable MatchTailTwo(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     return ContinueRootMatch(exp.car,cframe,env,globals);
     }else return KStream.theEmptyStream;
 }
 
 public Flowable ContinueRootMatch(Sexp exp,Frame cframe,Environment env,Globals globals)  {
   Flowable result = null;
   result = MatchFunctorZeroHead(exp,cframe,env,globals);
   return result.flatmap(new GenericInternalFunction(this,0,exp,env,globals));
 }
 public Flowable BindPatternZ12217Alt(Sexp exp, Frame cframe, Environment env, Globals globals) {
  cframe = cframe.addBinding(new Binding(SymbolNames.SymbolM,exp));
  return cframe;
 }
 public Flowable MatchFunctorZeroHead(Sexp exp,Frame cframe,Environment env,Globals globals) {
   if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId)) != null)
     return BindPatternZ12245Alt(((Compound)exp).cdr,cframe,env,globals);
   else
     return KStream.theEmptyStream;
   
 }
 public Flowable BindPatternZ12245Alt(Compound exp,Frame cframe,Environment env, Globals globals) {
   if((exp != Compound.nil)&&(exp.cdr == Compound.nil)){
     cframe = cframe.addBinding(new Binding(SymbolNames.SymbolE,exp.car));
     return cframe;
     }else return KStream.theEmptyStream;
 }
 /// <summary>
 /// Body for closureid 0: BoundTo applied to (AmpersandDot(TopWithStack(), M)), one nesting level
 /// less than BuildCompoundRule and with no B.
 /// </summary>
 public Flowable BuildCompoundRuleAlt(Environment env, Globals globals) {
   return 
      env.lookupVariable(SymbolNames.BoundTo)
      .apply(
       env.lookupVariable(SymbolNames.AmpersandDot)
       .apply(
	env.lookupVariable(SymbolNames.TopWithStack).
	apply(Compound.nil,null,globals).
	crossCons(
	  env.lookupVariable(SymbolNames.SymbolM).
	  crossCons(Compound.nil)
	),null,globals
       ).
       crossCons(Compound.nil)
      ,null,globals);
 }
/// <summary>
/// Continuation dispatcher for GenericInternalFunction and GenericPromise. The label picks the
/// step, and arg is the frame or value from the previous stream element. state holds the captured
/// values: an expression or list, then env and globals; only globals for labels 1, 5 and 14; the
/// candidate frame for label 6.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg) {
 Flowable resultset = null;
 switch(label){
 case 0:
  {
    resultset = BindPatternZ12217Alt((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 1:
  {
    // Labels 1, 5 and 14 run a rule body once per match frame. They extend the closure's own env,
    // not one from state, with the frame's head and store the result in the static
    // InternalFunction.addjoinresult before the body reads it.
    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
    resultset = BuildCompoundRuleAlt(InternalFunction.addjoinresult,(Globals) state[0]);
    break;
  }
 case 2:
  {
    resultset = BindPatternZ12073Alt((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 3:
  {
    resultset = BindPatternZ12217((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 4:
  {
    resultset = ContinueSingleUnary((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 5:
  {
    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
    resultset = BuildCompoundRule(InternalFunction.addjoinresult,(Globals) state[0]);
    break;
  }
 case 6:
  {
    // Label 6 comes from FilterMatchResult: it keeps the captured frame for a non-FALSE test value
    // and drops it for FALSE.
    if(arg != Globals.FALSE) {
      resultset = (Flowable) state[0];
    }else return KStream.theEmptyStream;
    break;
  }
 case 7:
  {
    resultset = BindTypeArgument((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 8:
  {
    resultset = BindTypeSlot((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 9:
  {
    // Label 9 is a promise, so its frame comes from state[1], not from arg.
    resultset = MatchExpressionForward((Sexp) state[0],(Frame) state[1],(Environment) state[2],(Globals) state[3]);
    break;
  }
 case 10:
  {
    resultset = BindPatternZ12073((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 11:
  {
    resultset = BindArgumentPattern((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 12:
  {
    // Label 12 receives the list after the first item together with the frame from matching that
    // item.
    resultset = MatchUnaryTail((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 13:
  {
    resultset = BindCframeExpression((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
    break;
  }
 case 14:
  {
    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
    resultset = RunDefinitions(InternalFunction.addjoinresult,(Globals) state[0]);
    break;
  }
 }
 return resultset;
}
  /// <summary>
  /// Chooses which pattern and body apply uses; only the constructor sets it.
  /// </summary>
  private int closureid = 0;
  /// <summary>
  /// The environment goes to ClosureAtom and is the scope that every body extends.
  /// </summary>
  public RuleClosure2(int cid, Environment env, Globals globals) : base(env) {
    this.closureid = cid;
  }
  /// <summary>
  /// Matches args for the chosen closure. On a match, the body runs on the first frame, or, when
  /// exp is CallXOperator, once per frame through labels 1, 5 and 14; closureid 3 always uses the
  /// first frame. On no match, CallXOperator gets the empty stream, a SymbolAtom exp is returned
  /// unchanged, and any other exp raises OutOfTheLanguageException.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp,Globals globals) {
   Flowable resultset = null;
   #region DYI
   Flowable mresult = null;
   switch(closureid)
	{
	case 3:
	  mresult = MatchSingleArgument(args,env,globals);
	  if(mresult != KStream.theEmptyStream)
	    resultset = ExpandFirstArgument(env.adjoin((Frame)mresult.getHead()),globals);
	  break;
	 case 2:
	  mresult = MatchUnaryCompound(args,env,globals);
	  if(mresult != KStream.theEmptyStream)
	    if(exp != SymbolNames.CallXOperator)
	    resultset = RunDefinitions(env.adjoin((Frame)mresult.getHead()),globals);
	    else
	    resultset = mresult.
	      flatmap(new GenericInternalFunction(this,14,(object) globals));
	  break;
	 case 1:
	  mresult = MatchSingleUnary(args,env,globals);
	  if(mresult != KStream.theEmptyStream)
	    if(exp != SymbolNames.CallXOperator)
	    resultset = BuildCompoundRule(env.adjoin((Frame)mresult.getHead()),globals);
	    else
	    resultset = mresult.
	      flatmap(new GenericInternalFunction(this,5,(object) globals));
	  break;
	 case 0:
	  mresult = MatchUnaryRoot(args,env,globals);
	  if(mresult != KStream.theEmptyStream)
	    if(exp != SymbolNames.CallXOperator)
	    resultset = BuildCompoundRuleAlt(env.adjoin((Frame)mresult.getHead()),globals);
	    else
	    resultset = mresult.
	      flatmap(new GenericInternalFunction(this,1,(object) globals));
	  break;
	}
   //Match was empty
   if(mresult == KStream.theEmptyStream)
     if(exp == SymbolNames.CallXOperator) resultset = KStream.theEmptyStream;
     else if(exp is SymbolAtom) resultset = exp;
       else throw new OutOfTheLanguageException(exp);
   return resultset;
   #endregion
  }
}
}
