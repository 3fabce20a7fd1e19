/*
 * Runs one of four closure bodies, picked by the id passed to the constructor: id 0 stores its
 * single argument in TSelf, id 1 returns TSelf, id 3 calls the ParentDollar function with no
 * arguments, and id 2 finds an ancestor class for a Scope argument and builds a type from it.
 * apply checks the argument shape for that id, adjoins the bound frame to the captured environment
 * and runs the body.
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
 public class ConditionalClosure : ClosureAtom {
   /// <summary>
   /// Branch bodies for the ifinternalfunction steps in DefineAndFilterResult: 583 and 584 give the
   /// TRUE and FALSE constants, and 585 and 586 are the two outcomes of the final choice.
   /// </summary>
   public override Flowable ifmethod(int label, Environment env, Globals globals){
      Flowable result = null; 
      switch(label){
      case 585:
      {
       result =   env.lookupVariable(TranslatorSymbols.EmptyKeyword).apply(Compound.nil,null, globals);break;
      }
      case 586:
      {
       // Passes the list (AmpersandType(AncestorClassName) ScopeSymbol) to ToTypeStar.
       result =   env.lookupVariable(TranslatorSymbols.ToTypeStar).apply(env.lookupVariable(TranslatorSymbols.AmpersandType).
apply(env.lookupVariable(TranslatorSymbols.AncestorClassName).crossCons(Compound.nil),null, globals).
crossCons(env.lookupVariable(TranslatorSymbols.ScopeSymbol).crossCons(Compound.nil)),null, globals);break;
      }
      case 583:
      {
       result =   Globals.TRUE;break;
      }
      case 584:
      {
       result =   Globals.FALSE;break;
      }
    }
    return result;
   }
public Flowable InvokeStoredThunk( Environment env, Globals globals){
return env.lookupVariable(TranslatorSymbols.ParentDollar).apply(Compound.nil,null,globals);   }
public Flowable BindTypedArgument( Compound exp, Environment env, Globals globals){
Frame result=PairFrame.nil;
// Only a one-element list is accepted; an empty or longer list gives the empty stream, which apply
// treats as a failed match.
if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
// The element must also pass the Scope type test before it is bound to ScopeSymbol.
if (AMHelper.isType(TranslatorSymbols.Scope,exp.car,env,globals))result=result.addBinding(new Binding(TranslatorSymbols.ScopeSymbol,exp.car));else return KStream.theEmptyStream;
return result;
}
 else return KStream.theEmptyStream;
   }
/// <summary>
/// AncestorClassName is defined and all its solutions are forced before the query runs. Each
/// NullQuery result is then mapped through labels 584/583, and that result through labels 586/585.
/// </summary>
public Flowable DefineAndFilterResult( Environment env, Globals globals){
((Sexp)(env.defineVariable(TranslatorSymbols.AncestorClassName,env.lookupVariable(TranslatorSymbols.ExternalGetAncestor).apply(env.lookupVariable(TranslatorSymbols.TyperCurrentClassName).crossCons(Compound.nil),null,globals)))).forceAllSolutions();
return env.lookupVariable(TranslatorSymbols.NullQuery).apply(env.lookupVariable(TranslatorSymbols.AncestorClassName).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(584,583,this,env,globals)).flatmap(new ifinternalfunction(586,585,this,env,globals));   }
public Flowable GetStoredResult( Environment env, Globals globals){
return env.lookupVariable(TranslatorSymbols.TSelf);   }
public Flowable BindPlainArgument( Compound exp, Environment env, Globals globals){
Frame result=PairFrame.nil;
if ((exp!=Compound.nil)&&(exp.cdr==Compound.nil)){
result=result.addBinding(new Binding(TranslatorSymbols.Me,exp.car));
return result;
}
 else return KStream.theEmptyStream;
   }
public Flowable StoreResult( Environment env, Globals globals){
// Writes Me into the TSelf variable, which GetStoredResult (id 1) reads.
return env.setVariable(TranslatorSymbols.TSelf,env.lookupVariable(TranslatorSymbols.Me));   }

   int closureid=0;
   public ConditionalClosure(int cid, Environment env, Globals globals):base(env){
    closureid=cid;
   }
  public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
  Flowable result=null;
  Flowable rapply=null;
switch(closureid){
 case 3:
{
if (args==Compound.nil) {
rapply = PairFrame.nil;
result =     InvokeStoredThunk(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
else rapply= KStream.theEmptyStream;
break;
}
 case 2:
{
// BindTypedArgument returns a frame or the empty stream, so this comparison is also the
// argument-shape check.
if((rapply=BindTypedArgument(args, env, globals))!=KStream.theEmptyStream){
result = DefineAndFilterResult(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
break;
}
 case 1:
{
if (args==Compound.nil) {
rapply = PairFrame.nil;
result =     GetStoredResult(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
else rapply= KStream.theEmptyStream;
break;
}
 case 0:
{
if((rapply=BindPlainArgument(args, env, globals))!=KStream.theEmptyStream){
result = StoreResult(env.adjoin(((PairFrame)rapply).getHead()), globals);
}
break;
}
}
// Reached when the arguments did not fit. A CallXOperator caller gets no solutions, a symbol exp
// is returned unchanged, and anything else throws. Example: id 1 called with one argument, with a
// symbol exp, returns that symbol.
if(rapply==KStream.theEmptyStream)
{
if (exp==TranslatorSymbols.CallXOperator) result=KStream.theEmptyStream;
else if (exp is SymbolAtom) result=exp;
else throw new OutOfTheLanguageException(exp);
}
return result;
}}
}
