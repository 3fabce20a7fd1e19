/*
 * Runs one of four closure bodies, picked by closure id. Id 0 stores its argument in
 * ContextClassification. Id 1 returns the GetParent results for CurrentClassRef. Id 3 applies
 * IdMarker to a cached list when its argument matches Vb7. Id 2 derives Name from the parent
 * reference, then tests whether ContextClassification equals MethodName or else ConstructorName.
 * That test is reduced through call and passed to ifmethod labels 587 and 588 to get a type or
 * constructor handle.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;


namespace Zenletia.PHPCA.Closures5{
[System.Serializable]
 public class PatternMatchClosure : ClosureAtom {
   /// <summary>
   /// Branch bodies for the last step of DefineAndEvaluateBody; both pass Name, and 588 also passes
   /// ParametersList.
   /// </summary>
   public override Flowable ifmethod(int label, Environment env, Globals globals){
      Flowable result = null; 
      switch(label){
      case 587:
      {
       result =   env.lookupVariable(TranslatorSymbols.StGetTypeHandle).apply(env.lookupVariable(TranslatorSymbols.Name).crossCons(Compound.nil),null, globals);break;
      }
      case 588:
      {
       result =   env.lookupVariable(TranslatorSymbols.StGetConstructorHandle).apply(env.lookupVariable(TranslatorSymbols.Name).crossCons(env.lookupVariable(TranslatorSymbols.ParametersList).crossCons(Compound.nil)),null, globals);break;
      }
    }
    return result;
   }
public Flowable MatchSingleElementList( Compound exp, Environment env, Globals globals){
Frame result=PairFrame.nil;
if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
// The element matches if it equals Vb7 or is a typed expression whose inner expression equals Vb7;
// the frame returned binds nothing.
if (!exp.car.equalp(TranslatorSymbols.Vb7))if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(TranslatorSymbols.Vb7))return KStream.theEmptyStream;return result;
}
 else return KStream.theEmptyStream;
   }
public Flowable ApplyCachedArguments( Environment env, Globals globals){
Flowable result=env.lookupVariable(TranslatorSymbols.IdMarker);
Compound param;
// The list (MyBaseKeyword) is built on first use and kept in AtomConstants.PendingCompound10, so
// later calls reuse the same Compound.
if (AtomConstants.PendingCompound10 != null)param=AtomConstants.PendingCompound10;
else {
param = new Compound(AtomConstants.MyBaseKeyword,Compound.nil);
AtomConstants.PendingCompound10=param;
}
return result.apply(param,null,globals);
   }
/// <summary>
/// Name is defined and forced first, so both handle branches can read it.
/// </summary>
public Flowable DefineAndEvaluateBody( Environment env, Globals globals){
((Sexp)(env.defineVariable(TranslatorSymbols.Name,EvaluatePatternMatch(env, globals)))).forceAllSolutions();
// Compares ContextClassification with MethodName; call label 1 then sends each result to
// ReduceConditionLazily.
Flowable result=env.lookupVariable(TranslatorSymbols.EqualQuery).apply(env.lookupVariable(TranslatorSymbols.ContextClassification).crossCons(env.lookupVariable(TranslatorSymbols.MethodName).crossCons(Compound.nil)),null,globals);
 PatternMatchClosure me=this;int int_ind=1;object[] args=new object[]{env,globals};
return result.flatmap(new GenericInternalFunction(me,int_ind,args)).flatmap(new ifinternalfunction(588,587,this,env,globals));   }
public Flowable ReduceConditionLazily( Sexp arg, Environment env, Globals globals){
// A symbolic result cannot become TRUE or FALSE, so it raises an exception.
if (arg.symbolicP())throw new UnknownErrorException("Condition not reducible to constant");
// Only FALSE starts the second comparison, against ConstructorName, which call label 0 reduces
// strictly; any other constant is returned as is, so the two tests act as an or. Example: if the
// MethodName test does not give FALSE, ConstructorName is never checked.
if (arg==Globals.FALSE){
Flowable result=env.lookupVariable(TranslatorSymbols.EqualQuery).apply(env.lookupVariable(TranslatorSymbols.ContextClassification).crossCons(env.lookupVariable(TranslatorSymbols.ConstructorName).crossCons(Compound.nil)),null,globals);
 PatternMatchClosure me=this;int int_ind=0;object[] args=new object[]{env,globals};
return result.flatmap(new GenericInternalFunction(me,int_ind,args));
}
return arg;   }
public Flowable ReduceConditionStrictly( Sexp arg, Environment env, Globals globals){
if (arg.symbolicP())throw new UnknownErrorException("Condition not reducible to constant");
if (arg==Globals.FALSE)return Globals.FALSE;return arg;   }
public Flowable EvaluatePatternMatch( Environment env, Globals globals){
// Only the head, the first solution, of the GetParent call is used.
Sexp e=MUtils.the_sexecuting(TranslatorSymbols.GetParent,env.lookupVariable(TranslatorSymbols.CurrentClassRef)).apply(Compound.nil,null,globals).getHead();
Flowable kfltmp=null;
Frame cframe=PairFrame.nil;
// A VjReference parent is bound to Parent and AppendNames runs on it; any other value gives
// AtomConstants.EmptyString.
if ((kfltmp=BindIfTypeMatches(e,PairFrame.nil,env, globals))!=KStream.theEmptyStream){
env=env.adjoin(((PairFrame)kfltmp).getHead());
return MUtils.the_sexecuting(TranslatorSymbols.AppendNames,env.lookupVariable(TranslatorSymbols.Parent)).apply(Compound.nil,null,globals);
}
kfltmp= PairFrame.nil;
return AtomConstants.EmptyString;   }
public Flowable BindIfTypeMatches( Sexp expr, Frame cframe, Environment env, Globals globals){
if (AMHelper.isType(TranslatorSymbols.VjReference,expr,env,globals))cframe=cframe.addBinding(new Binding(TranslatorSymbols.Parent,expr));else return KStream.theEmptyStream;
return cframe;
   }
public Flowable ExecuteDefaultMatcher( Environment env, Globals globals){
// Returns the whole GetParent stream, with no type test.
return MUtils.the_sexecuting(TranslatorSymbols.GetParent,env.lookupVariable(TranslatorSymbols.CurrentClassRef)).apply(Compound.nil,null,globals);   }
public Flowable BindSingleArgument( Compound exp, Environment env, Globals globals){
Frame result=PairFrame.nil;
if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
result=result.addBinding(new Binding(TranslatorSymbols.Value,exp.car));
return result;
}
 else return KStream.theEmptyStream;
   }
public Flowable StoreArgument( Environment env, Globals globals){
// ContextClassification set here is what DefineAndEvaluateBody (id 2) compares.
return env.setVariable(TranslatorSymbols.ContextClassification,env.lookupVariable(TranslatorSymbols.Value));   }
  /// <summary>
  /// Target for GenericInternalFunction: label 0 runs ReduceConditionStrictly and label 1 runs
  /// ReduceConditionLazily. state holds the environment and globals in that order; any other label
  /// yields null.
  /// </summary>
  public override Flowable call(int label, object[] state, Sexp arg){
   Flowable result=null;
   switch(label){
     case 0:
         result =     ReduceConditionStrictly(arg, (Environment)(state[0]), (Globals)(state[1]));break;
     case 1:
         result =     ReduceConditionLazily(arg, (Environment)(state[0]), (Globals)(state[1]));break;
   }
   return result;
  }

   int closureid=0;
   public PatternMatchClosure(int cid, Environment env, Globals globals):base(env){
    closureid=cid;
   }
  public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
  Flowable result=null;
  Flowable rapply=null;
switch(closureid){
 case 3:
{
if((rapply=MatchSingleElementList(args, env, globals))!=KStream.theEmptyStream){
result = ApplyCachedArguments(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
break;
}
 case 2:
{
if (args==Compound.nil) {
rapply = PairFrame.nil;
result =     DefineAndEvaluateBody(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
else rapply= KStream.theEmptyStream;
break;
}
 case 1:
{
if (args==Compound.nil) {
rapply = PairFrame.nil;
result =     ExecuteDefaultMatcher(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
else rapply= KStream.theEmptyStream;
break;
}
 case 0:
{
if((rapply=BindSingleArgument(args, env, globals))!=KStream.theEmptyStream){
result = StoreArgument(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
break;
}
}
// Argument mismatch: a CallXOperator caller gets an empty stream, a symbol exp is returned
// unchanged, and anything else throws OutOfTheLanguageException.
if(rapply==KStream.theEmptyStream)
{
if (exp==TranslatorSymbols.CallXOperator) result=KStream.theEmptyStream;
else if (exp is SymbolAtom) result=exp;
else throw new OutOfTheLanguageException(exp);
}
return result;
}}
}
