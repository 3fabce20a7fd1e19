/*
 * Three closure classes that evaluator code calls through apply. Each instance runs one of several
 * bodies, chosen by the closureid fixed at construction. Every body first checks the argument list
 * for either no arguments or exactly one. On success it runs in the closure's environment,
 * extended with a frame of pattern bindings such as X, S or V. Most bodies look up named
 * procedures in that environment and apply them to argument lists built with crossCons and ending
 * in Compound.nil. When a check fails, a shared fallback at the end of apply returns the empty
 * stream for CallXOperator, returns a symbol expression as is, or throws
 * OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.instructions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures7
{
   /// <summary>
   /// Closure with four zero-argument bodies, each combining the current values of Args and Obj
   /// through procedures looked up in the environment.
   /// </summary>
   [Serializable]
public class ExpandClosure:ClosureAtom
{
public Flowable ExpandNestedCross(Environment env,Globals globals)
{
    // Evaluates Args and Obj through ToRef, applying each the_sexecuting result to no arguments,
    // and passes the two results as a pair to Arrow; BangKeyword is then applied to the
    // one-element list holding Arrow's result.
    return env.lookupVariable((SymbolAtom)SymbolConstants.BangKeyword).apply(env.lookupVariable((SymbolAtom)SymbolConstants.Arrow).apply(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.ToRef, env.lookupVariable((SymbolAtom)SymbolConstants.Args)).apply(Compound.nil, (Flowable)null, globals).crossCons(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.ToRef, env.lookupVariable((SymbolAtom)SymbolConstants.Obj)).apply(Compound.nil, (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals);
}
public Flowable ExpandCrossChain(Environment env,Globals globals)
{
    // StringAppend receives three arguments in this order: Args converted through ToStringSymbol,
    // the result of calling MySymbol with no arguments, and Obj converted through ToStringSymbol.
    return env.lookupVariable((SymbolAtom)SymbolConstants.StringAppend).apply(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.ToStringSymbol, env.lookupVariable((SymbolAtom)SymbolConstants.Args)).apply(Compound.nil, (Flowable)null, globals).crossCons(env.lookupVariable((SymbolAtom)SymbolConstants.MySymbol).apply(Compound.nil, (Flowable)null, globals).crossCons(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.ToStringSymbol, env.lookupVariable((SymbolAtom)SymbolConstants.Obj)).apply(Compound.nil, (Flowable)null, globals).crossCons(Compound.nil))), (Flowable)null, globals);
}
public Flowable ExpandPairing(Environment env,Globals globals)
{
    // Same shape as ExpandSingleCross, except that Args and Obj each go through Clone before Arrow
    // joins them.
    return env.lookupVariable((SymbolAtom)SymbolConstants.Arrow).apply(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.Clone, env.lookupVariable((SymbolAtom)SymbolConstants.Args)).apply(Compound.nil, (Flowable)null, globals).crossCons(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.Clone, env.lookupVariable((SymbolAtom)SymbolConstants.Obj)).apply(Compound.nil, (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals);
}
public Flowable ExpandSingleCross(Environment env,Globals globals)
{
    // Arrow receives a two-element list: first Args through Flat, then Obj through Flat.
    return env.lookupVariable((SymbolAtom)SymbolConstants.Arrow).apply(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.Flat, env.lookupVariable((SymbolAtom)SymbolConstants.Args)).apply(Compound.nil, (Flowable)null, globals).crossCons(MUtils.the_sexecuting((SymbolAtom)SymbolConstants.Flat, env.lookupVariable((SymbolAtom)SymbolConstants.Obj)).apply(Compound.nil, (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals);
}
/// <summary>
/// Selects the body that apply runs; apply handles the ids 0 to 3.
/// </summary>
private int closureid = 0;public ExpandClosure(int cid,Environment env,Globals globals) : base(env)
{
this.closureid = cid;
}
/// <summary>
/// For every id the only accepted argument list is Compound.nil. The head of PairFrame.nil is
/// adjoined to env before the body runs, so the body sees env plus that frame.
/// </summary>
public override Flowable apply(Compound args, Flowable exp,Globals globals)
{
Flowable result = null;
Flowable matched = null;
switch(closureid)
{
case 3:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((ExpandNestedCross((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;case 2:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((ExpandCrossChain((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;case 1:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((ExpandPairing((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;case 0:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((ExpandSingleCross((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;}
// Reached only when a zero-argument check failed. If exp is CallXOperator the failure becomes the
// empty stream, a symbol exp is returned unchanged, and any other exp stops evaluation with
// OutOfTheLanguageException.
if(matched==KStream.theEmptyStream)
{
if (
 exp==SymbolConstants.CallXOperator)
{
result=KStream.theEmptyStream;
}
else if (exp is SymbolAtom)
{
result=exp;
}
else
{
throw new OutOfTheLanguageException (exp);
}
}
return result;
}
}

}
namespace PHPTyper.Closures7
{
   /// <summary>
   /// Closure whose bodies update ArgInternalRef or read arrow values; id 3 runs a functor pattern
   /// match whose frames pass through the call callback.
   /// </summary>
   [Serializable]
public class DefinitionClosure:ClosureAtom
{
/// <summary>
/// Requires exactly one argument; for example, a list (f a b) counts as one argument. An empty or
/// longer list gives the empty stream without any matching.
/// </summary>
public Flowable ValidateSingleArgument(Compound exp,Environment env,Globals globals)
{
    Frame cframe=(Frame)(PairFrame.nil);
    
    if (exp!=Compound.nil&&exp.cdr==Compound.nil)
    {
      return FlatMapWithFrame(exp.car, cframe, env, globals);
    }
    else
    {
      return KStream.theEmptyStream;
    }
}
/// <summary>
/// The functor match yields frames that bind S. Flatmap then runs call label 0 on each frame, which
/// adds V bound to the whole argument exp captured here, not to the shortened compound that
/// MatchFunctorExpression works with.
/// </summary>
public Flowable FlatMapWithFrame(Sexp exp,Frame cframe,Environment env,Globals globals)
{
    Flowable result=null;
    result=MatchFunctorExpression(exp, cframe, env, globals); ; 

    return ((result).flatmap((InternalFunction)new GenericInternalFunction(this,0,new object[]{exp, env, globals}))) ; 
}
public Flowable AddBindingToFrame(Sexp exp,Frame cframe,Environment env,Globals globals)
{
    
cframe=cframe.addBinding(new Binding(SymbolConstants.V,(Flowable)exp));  ; 

    return cframe; ; 
}
/// <summary>
/// wfeFunctorCheckExpression returns null when exp does not fit the KeywordRest form; otherwise the
/// cdr of its result, the arguments after the functor, becomes the segment.
/// </summary>
public Flowable MatchFunctorExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
{
    if (( exp=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)SymbolConstants.KeywordRest))!=null)
    {
      return ExpandSegmentArguments(((Compound)(exp)).cdr, cframe, env, globals); 
    }
    else
    {
      return KStream.theEmptyStream;
    }
}
public Flowable ExpandSegmentArguments(Compound exp,Frame cframe,Environment env,Globals globals)
{
      return AddSegmentBinding(exp, exp, cframe, env, globals); 
}
/// <summary>
/// Binds S to a SegmentAtom that spans exp up to Compound.nil, and returns the frame itself as the
/// match result.
/// </summary>
public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe=cframe.addBinding(new Binding(SymbolConstants.S,(Flowable)(new SegmentAtom(exp,(Compound)(Compound.nil))))); ; 
return cframe;
}
/// <summary>
/// Reads the current ArgInternalRef and applies Segment to the one-element list (V).
/// AppendSegment's result on these two is stored back into ArgInternalRef, so each call extends the
/// stored value. V must be bound, which the frame from ValidateSingleArgument provides.
/// </summary>
public Flowable AppendStateCons(Environment env,Globals globals)
{
    return env.setVariable((SymbolAtom)SymbolConstants.ArgInternalRef,env.lookupVariable((SymbolAtom)SymbolConstants.AppendSegment).apply(env.lookupVariable((SymbolAtom)SymbolConstants.ArgInternalRef).crossCons(env.lookupVariable((SymbolAtom)SymbolConstants.Segment).apply(env.lookupVariable((SymbolAtom)SymbolConstants.V).crossCons(Compound.nil), (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals));
}
/// <summary>
/// Uses the same single-argument rule as ValidateSingleArgument, but binds the argument itself to X
/// without a functor check.
/// </summary>
public Flowable ExtractSingleBinding(Compound exp,Environment env,Globals globals)
{
    Frame cframe=(Frame)(PairFrame.nil);
    
    if (exp!=Compound.nil&&exp.cdr==Compound.nil)
    {

      cframe=cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)(exp.car))); ; 
      return cframe;
    }
    else
    {
      return KStream.theEmptyStream;
    }
}
/// <summary>
/// Overwrites ArgInternalRef with X instead of appending to it.
/// </summary>
public Flowable StoreSingleBinding(Environment env,Globals globals)
{
    return env.setVariable(SymbolConstants.ArgInternalRef,env.lookupVariable(SymbolConstants.X));
}
public Flowable ReadSecondaryVariable(Environment env,Globals globals)
{
    return env.lookupVariable(SymbolConstants.Arrow);
}
public Flowable ReturnDefaultValue(Environment env,Globals globals)
{
    return AtomConstants.StringArrow;
}
/// <summary>
/// Callback run by flatmap. Label 0 expects state {exp, env, globals} and label 1 expects
/// {globals}; arg is the current frame or stream element.
/// </summary>
public override Flowable call(
 int label,
 object[] state,
 Sexp arg
   )
{
    Flowable result=null;
    switch(label){
    case 0 : 
      result=((AddBindingToFrame((Sexp)state[0], (Frame)(arg ), (Environment)state[1], (Globals)state[2])));

        break;case 1 : 
InternalFunction.addjoinresult = env.adjoin((Frame)((arg).getHead()));

      result=((AppendStateCons(InternalFunction.addjoinresult, (Globals)state[0])));

        break;    }
    return result;
}
private int closureid = 0;public DefinitionClosure(int cid,Environment env,Globals globals) : base(env)
{
this.closureid = cid;
}
/// <summary>
/// Case 3 needs one argument that fits the functor form, case 2 needs one argument, and cases 1 and
/// 0 need none.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable result = null;
Flowable matched = null;
 switch(closureid)
{
case 3:
matched=ValidateSingleArgument(args, env, globals);
if(matched!=KStream.theEmptyStream)
{
// Without CallXOperator only the first matching frame is used. With CallXOperator every frame in
// matched goes through call label 1, so each match appends to ArgInternalRef.
if (exp!=SymbolConstants.CallXOperator)
{
result=((AppendStateCons((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
result=((matched).flatmap((InternalFunction)new GenericInternalFunction(this,1,new object[]{globals})));
}
}
break;case 2:
matched=ExtractSingleBinding(args, env, globals);
if(matched!=KStream.theEmptyStream)
{
result=((StoreSingleBinding((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
break;case 1:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((ReadSecondaryVariable((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;case 0:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((ReturnDefaultValue((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;}
// Same fallback as in ExpandClosure: the empty stream for CallXOperator, a symbol exp unchanged,
// and OutOfTheLanguageException otherwise.
if(matched==KStream.theEmptyStream)
{
if (exp==SymbolConstants.CallXOperator)
{
result=KStream.theEmptyStream;
}
else if (exp is SymbolAtom)
{
result=exp;
}
else
{
throw new OutOfTheLanguageException (exp);
}
}
return result;
}
}

}
namespace PHPTyper.Closures7
{
   /// <summary>
   /// Closure whose id 0 checks a segment by creating an id 1 instance and passing it to
   /// IsSomeInSegment; ids 2 and 3 return Self.
   /// </summary>
   [Serializable]
public class ListBindingClosure:ClosureAtom
{
/// <summary>
/// Cases 3 and 2 both resolve to a lookup of Self, through this method and through
/// LookupRootSentinel.
/// </summary>
public Flowable LookupRootMarker(Environment env,Globals globals)
{
    return env.lookupVariable(SymbolConstants.Self);
}
public Flowable LookupRootSentinel(Environment env,Globals globals)
{
    return env.lookupVariable(SymbolConstants.Self);
}
public Flowable ExtractCollectedBinding(Compound exp,Environment env,Globals globals)
{
    Frame cframe=(Frame)(PairFrame.nil);
    
    if (exp!=Compound.nil&&exp.cdr==Compound.nil)
    {

      cframe=cframe.addBinding(new Binding(SymbolConstants.S,(Flowable)(exp.car))); ; 
      return cframe;
    }
    else
    {
      return KStream.theEmptyStream;
    }
}
/// <summary>
/// The new closure with id 1 captures env, which already holds S. IsSomeInSegment receives that
/// closure first and the segment bound to S second.
/// </summary>
public Flowable ApplyCollectedList(Environment env,Globals globals)
{
    return env.lookupVariable(SymbolConstants.IsSomeInSegment).apply(new ListBindingClosure(1,env,globals).crossCons(env.lookupVariable(SymbolConstants.S).crossCons(Compound.nil)), (Flowable)null, globals);
}
public Flowable ExtractNameBinding(Compound exp,Environment env,Globals globals)
{
    Frame cframe=(Frame)(PairFrame.nil);
    
    if (exp!=Compound.nil&&exp.cdr==Compound.nil)
    {

      cframe=cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)(exp.car))); ; 
      return cframe;
    }
    else
    {
      return KStream.theEmptyStream;
    }
}
/// <summary>
/// Pairs IsSame with X and applies the result to (Self), so the argument given to an id 1 instance
/// is compared with Self as seen from the closure's environment.
/// </summary>
public Flowable ApplyNameListTail(Environment env,Globals globals)
{
    return MUtils.the_sexecuting((SymbolAtom)SymbolConstants.IsSame, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), (Flowable)null, globals);
}
private int closureid = 0;public ListBindingClosure(int cid,Environment env,Globals globals) : base(env)
{
this.closureid = cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable result = null;
Flowable matched = null;
 switch(closureid)
{
// Case 1 requires exactly one argument, which is bound to X before the IsSame comparison.
case 1:
matched=ExtractNameBinding(args, env, globals);
if(matched!=KStream.theEmptyStream)
{
result=((ApplyNameListTail((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
break;case 3:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((LookupRootMarker((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
break;case 2:if (args==Compound.nil)
{
matched=PairFrame.nil;
result=((LookupRootSentinel((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
else
{
matched=KStream.theEmptyStream;
}
// Case 0 requires exactly one argument, which is bound to S and passed on as the segment by
// ApplyCollectedList.
break;case 0:
matched=ExtractCollectedBinding(args, env, globals);
if(matched!=KStream.theEmptyStream)
{
result=((ApplyCollectedList((env.adjoin((Frame)((matched).getHead()))), (Globals)globals)));
}
break;}
// Same fallback as in the other two closures; only a failed argument check reaches it.
if(matched==KStream.theEmptyStream)
{
if (exp==SymbolConstants.CallXOperator)
{
result=KStream.theEmptyStream;
}
else if (exp is SymbolAtom)
{
result=exp;
}
else
{
throw new OutOfTheLanguageException (exp);
}
}
return result;
}
}

}
