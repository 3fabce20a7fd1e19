/*
 * Matches a compound expression against a fixed shape and registers the rule streams and foreign
 * closures a type constructor uses. match checks the head with MatchFunctor, which accepts only a
 * single argument equal to the right or left marker. Each frame produced then feeds MatchList
 * through call label 3. MatchList binds the first remaining element to ConstantName and keeps the
 * frame only if the IsVariableString predicate yields a non-FALSE value. It then binds Rest to the
 * remaining elements through label 2. The call method is the single dispatch point that the
 * GenericInternalFunction and GenericPromise continuations re-enter by label.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{

  [System.Serializable]
  public class PatternConstructor
     :TypeConstructor
  { public static Flowable Define(SymbolAtom functor,
                   Environment env,
                   Globals globals)
  {  return  env.defineVariable(functor, new PatternConstructor(env,globals));
  }

  /// <summary>
  /// The head and rule variables must be defined before Myself is looked up and applied to a
  /// one-element list holding Self, because that lookup reads the ClauseStream that BindRules
  /// stores.
  /// </summary>
  public override void execbody(Environment env, Globals globals)
  {
    BindHead(env, globals).forceAllSolutions();


    BindRules(env, globals).forceAllSolutions();


    env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil),null,globals).forceAllSolutions();


    env.defineVariable(SymbolConstants.ToType, new ClauseStream(3,env,globals));


    env.defineVariable(SymbolConstants.CalcType, new ForeignClosure(0,env,globals));


    env.defineVariable(SymbolConstants.PreProcess, new ForeignClosure(1,env,globals));


    env.defineVariable(SymbolConstants.Trans, new ForeignClosure(2,env,globals));
  }



  public Flowable BindRules(Environment env,Globals globals)
  {

    ((Sexp)env.defineVariable(SymbolConstants.TSelf,Compound.nil)).forceAllSolutions();


    ((Sexp)env.defineVariable(SymbolConstants.Myself,new ClauseStream(1,env,globals))).forceAllSolutions();


    ((Sexp)env.defineVariable(SymbolConstants.MyType,Compound.nil)).forceAllSolutions();


    return env.defineVariable(SymbolConstants.Clone,new ClauseStream(2,env,globals));
  }




  public Flowable BindHead(Environment env,Globals globals)
  {

    ((Sexp)env.defineVariable(SymbolConstants.TypeKeyword,Compound.nil)).forceAllSolutions();


    return env.defineVariable(SymbolConstants.GetExpType,new ClauseStream(0,env,globals));
  }




  /// <summary>
  /// Matching starts from the empty PairFrame. An empty exp gives the empty stream.
  /// </summary>
  public  override Flowable match(Compound exp,
                     Environment env,
                     Globals globals)
  {
    Frame cframe; cframe=PairFrame.nil;

    if((exp != Compound.nil) )
      return  this.MatchFunctor(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,3,(exp.cdr),env,globals));

    return KStream.theEmptyStream;
  }




  public Flowable MatchList(Compound exp,
                         Frame cframe,
                         Environment env,
                         Globals globals)
  {
    // An empty list gives no match, so after the functor at least one element is required. For (h
    // a b c), a is bound to ConstantName and tested, then Rest is bound to the segment (b c).
    if((exp != Compound.nil) )
      return this.ProcessMatchResult(this.BindExpression(exp.car,cframe,env,globals),env,globals).flatmap(new GenericInternalFunction(this,2,(exp.cdr),env,globals));

    return KStream.theEmptyStream;
  }




  public Flowable MatchSequence(Compound exp,
                      Frame cframe,
                      Environment env,
                      Globals globals)
   {  return this.BindSegment(exp,exp,cframe,env,globals);
   }





  /// <summary>
  /// The whole of exp becomes the Rest segment with no length check. An empty exp still binds Rest,
  /// to a segment over nil.
  /// </summary>
  public Flowable BindSegment(Compound exp,
                         Compound iseg,
                         Frame cframe,
                         Environment env,
                         Globals globals)
  {
     cframe=cframe.addBinding(new Binding(SymbolConstants.Rest,
                         new SegmentAtom(exp,Compound.nil)));

     return cframe;
  }




  public Flowable ProcessMatchResult(Flowable matchresult,
                       Environment env,
                       Globals globals)
  {
    // This compares by reference against the shared empty-stream instance. A non-empty result is
    // cast to Frame so the frame's bindings are visible to the predicate through env.adjoin.
    if(matchresult == KStream.theEmptyStream)
      return KStream.theEmptyStream;


    Flowable val20; val20=null;


    val20= this.InvokeRestPredicate(env.adjoin((Frame)matchresult),globals);


    // When the predicate yields one value, it is tested directly. When it yields several, label 1
    // maps each non-FALSE value back to the same frame, so the frame can appear more than once.
    if(val20 == KStream.theEmptyStream)
      val20= KStream.theEmptyStream;
    else if(val20.isSingletonStream())
    if(val20 != Globals.FALSE)
      val20=matchresult;

    else
      val20= KStream.theEmptyStream;
    else
       val20=val20.flatmap(new GenericInternalFunction(this,1,(matchresult)));


    return val20;
  }





  /// <summary>
  /// The predicate is called with a one-element argument list built from the current value of
  /// ConstantName.
  /// </summary>
  public Flowable InvokeRestPredicate(Environment env,Globals globals)
   {  return  env.lookupVariable(SymbolConstants.IsVariableString).apply(env.lookupVariable(SymbolConstants.ConstantName).crossCons(Compound.nil),null,globals);
   }




  public Flowable BindExpression(Sexp exp,
                       Frame cframe,
                       Environment env,
                       Globals globals)
  {
    cframe=cframe.addBinding(new Binding(SymbolConstants.ConstantName,
                         ((Flowable)(exp))));

    return cframe;
  }




  public Flowable MatchFunctor(Sexp exp,
                        Frame cframe,
                        Environment env,
                        Globals globals)
  {
    // The check result replaces exp, and its cdr is taken as the argument list. A null result
    // means the head is rejected.
    if((((exp)=WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)SymbolConstants.IdMarker)) != null) )
      return MatchSingleArgument(((Compound)(exp)).cdr,cframe,env,globals);

    return KStream.theEmptyStream;
  }



  public Flowable MatchSingleArgument(Compound exp,
                       Frame cframe,
                       Environment env,
                       Globals globals)
  {
    // Exactly one argument is accepted. Both an empty list and a list with two or more arguments
    // give the empty stream.
    if((exp != Compound.nil && exp.cdr == Compound.nil) )
      return MatchArgument(exp.car,cframe,env,globals);

    return KStream.theEmptyStream;
  }




  public Flowable MatchArgument(Sexp exp,
                        Frame cframe,
                        Environment env,
                        Globals globals)
  {
    Frame cframe2; cframe2=cframe;
    Flowable val20; val20=null;


    // The right-marker test runs at once. The left-marker test is wrapped in a GenericPromise
    // (label 0) and interleaved, so results from both alternatives are merged into one stream.
    val20=this.CheckRightMarker(((Sexp)exp),cframe,env,globals);


    return  val20.interleave(new GenericPromise(this,0,(exp),cframe2,env,globals));
  }




  public Flowable CheckLeftMarker(Sexp exp,
                         Frame cframe,
                         Environment env,
                         Globals globals)
   {  if(!(exp.equalp((Sexp)Markers.LeftMarker)))
       return KStream.theEmptyStream;
     return cframe;

   }




  public Flowable CheckRightMarker(Sexp exp,
                        Frame cframe,
                        Environment env,
                        Globals globals)
   {  if(!(exp.equalp((Sexp)Markers.RightMarker)))
       return KStream.theEmptyStream;
     return cframe;

   }




  /// <summary>
  /// Labels correspond to the state layouts built by the continuations. Label 0 reads everything
  /// from state. Label 1 treats arg as a predicate result. Labels 2 and 3 treat arg as the frame to
  /// continue from.
  /// </summary>
  public  override Flowable call(int label, object[] state, Sexp arg)
  {
    Flowable returnValue; returnValue=null;
    switch(label)
    {  case 0:
      returnValue=CheckLeftMarker(((Sexp)state[0]),((Frame)(state[1])),((Environment)state[2]),((Globals)state[3]));
      break;

    case 1:
      // Returns immediately instead of breaking, because the stored frame is the whole result.
      if(arg != Globals.FALSE)
        return ((Flowable)state[0]);
      else
        return KStream.theEmptyStream;


    case 2:
      returnValue=MatchSequence(((Compound)(state[0])),((Frame)(arg)),((Environment)state[1]),((Globals)state[2]));
      break;

    case 3:
      returnValue=MatchList(((Compound)(state[0])),((Frame)(arg)),((Environment)state[1]),((Globals)state[2]));
    break;


    }

    return returnValue;
  }


/// <summary>
/// Constructing the object also defines VjStatementExpression in e as this instance. Define
/// therefore binds the same object under both that symbol and functor.
/// </summary>
public PatternConstructor(Environment e,Globals g)
  :base(SymbolConstants.CallMarker)
{
  this.env=e;
 this.globals=g;
 this.type=SymbolConstants.VjStatementExpression;
 e.defineVariable(SymbolConstants.VjStatementExpression,this);
}




}
}
