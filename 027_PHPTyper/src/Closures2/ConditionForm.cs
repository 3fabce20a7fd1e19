/*
 * Tests an expression by binding it into a fresh frame and then trying up to three functions from
 * the environment on it in turn. smatch binds the expression under TyperSymbols.z11575, and
 * EvaluateBranches calls the function bound to z11581. Each FALSE result falls through to the
 * function bound to m1580 and then to the one bound to z11579, through call labels 2, 1 and 0. A
 * symbolic result at any step throws. The frame is returned for a result other than FALSE,
 * otherwise the empty stream.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.manager;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.symbol;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures2
{
 [Serializable]
 public class ConditionForm:Property
 {
  /// <summary>
  /// A single non-FALSE result keeps the match frame and a single FALSE gives the empty stream. A
  /// stream of several results is mapped through label 3, which applies the same test to each
  /// element.
  /// </summary>
  public Flowable EvaluateBranches(Flowable matchresult,Environment env,Globals globals)
  {
   if(matchresult==KStream.theEmptyStream)
    return KStream.theEmptyStream;
   else
   {
    Flowable newstreams=null;
    // The frame is adjoined so that the chained functions can look up the bound expression.
    newstreams=ApplyPredicate(env.adjoin((Frame)matchresult),globals);
    if(newstreams==KStream.theEmptyStream)
     newstreams=KStream.theEmptyStream;
    else if(newstreams.isSingletonStream())
     if(newstreams!=Globals.FALSE)
      newstreams=matchresult;
     else
      newstreams=KStream.theEmptyStream;
    else 
     newstreams=newstreams.flatmap(
       new GenericInternalFunction(this,3,matchresult));
    return newstreams;
   }
  }
  public Flowable ApplyPredicate(Environment env,Globals globals)
  {
   // Each result of the z11581 call goes to ApplyConsequent through label 2.
   return env.lookupVariable(TyperSymbols.z11581).apply(
     env.lookupVariable(TyperSymbols.z11575)
        .crossCons(Compound.nil),
     null,globals
      ).flatmap(
        new GenericInternalFunction(this,2,env,globals)
       );
  }
  public Flowable BindExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
  {
   cframe=cframe.addBinding(
       new Binding(TyperSymbols.z11575,
        (Flowable)exp)
      );
   return cframe;
  }
  public Flowable ApplyConsequent(Sexp arg,Environment env,Globals globals)
  {
   if(arg.symbolicP())
    throw new UnknownErrorException("Condition not reducible to constant");
   // Only FALSE moves on to the m1580 function; any other constant is returned as the result.
   if(arg==Globals.FALSE)
    return env.lookupVariable(TyperSymbols.m1580).apply(
      env.lookupVariable(TyperSymbols.z11575)
       .crossCons(Compound.nil),
      null,globals
     ).flatmap(
       new GenericInternalFunction(this,1,env,globals)
      );
   else
    return arg;
  }
  public Flowable ApplyAlternative(Sexp arg,Environment env,Globals globals)
  {
   if(arg.symbolicP())
    throw new UnknownErrorException("Condition not reducible to constant");
   // This is the same fallback as ApplyConsequent, one step later, and it ends in ReduceConstant.
   if(arg==Globals.FALSE)
    return env.lookupVariable(TyperSymbols.z11579).apply(
      env.lookupVariable(TyperSymbols.z11575)
       .crossCons(Compound.nil),
      null,globals
     ).flatmap(
       new GenericInternalFunction(this,0,env,globals)
      );
   else
    return arg;
  }
  /// <summary>
  /// As the last step, it returns any constant, FALSE included, and rejects symbolic values.
  /// </summary>
  public Flowable ReduceConstant(Sexp arg,Environment env,Globals globals)
  {
   if(arg.symbolicP())
    throw new UnknownErrorException("Condition not reducible to constant");
   if(arg==Globals.FALSE)
    return Globals.FALSE;
   else
    return arg;
  }
  /// <summary>
  /// The state array holds the environment and globals for labels 0 to 2, and the match frame for
  /// label 3.
  /// </summary>
  public override Flowable call(int label,Object[] state,Sexp arg)
  {
   Flowable c = null;
	switch(label)
	 {
    case 0: c= 
				(ReduceConstant(arg,
				  (Environment)state[0],
				  (Globals)state[1]
				  )
				); break;
    case 1: c= 
				(ApplyAlternative(arg,
				  (Environment)state[0],
				  (Globals)state[1]
				  )
				); break;
    case 2: c= 
				(ApplyConsequent(arg,
				  (Environment)state[0],
				  (Globals)state[1]
				  )
				); break;
    // FALSE drops this element; anything else yields the original frame.
    case 3: if(arg!=Globals.FALSE)c=
				(Flowable)(state[0]
				); else  return KStream.theEmptyStream;break;

	 }return c;
  }
  public ConditionForm(Environment e,Globals g)
  {
   env=e;
   globals=g;
   type=TyperSymbols.z11621;
   // Registers this form under its own type symbol so that it can be looked up by that name.
   env.defineVariable(TyperSymbols.z11621,this);
  }
  public override Flowable smatch(Sexp exp,Environment env,Globals globals)
  {
   Flowable streams = null;
   Frame f=PairFrame.nil;
   // Each match starts from an empty frame, so no bindings carry over between matches.
   streams=EvaluateBranches(BindExpression(exp,f,env,globals),env,globals);
   return streams;
  }
 }
}
