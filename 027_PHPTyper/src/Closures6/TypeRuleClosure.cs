using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using SA=Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using SC=Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using KF =Zenletia.Kablok.Runtime.evaluator.streams.DelayedCallStream;

namespace PHPTyper.Closures6
{
[System.Serializable]
public class TypeRuleClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable call (int label,object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
Zenletia.Kablok.Runtime.evaluator.streams.Flowable res0=null;
switch(label){
case 0:
res0=MatchAnyFunctor((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3] );
break ;
case 1:
res0=BindExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2] );
break ;
case 2:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
res0=RunDefinedRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0] );
break ;
case 3:
if(arg!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)res0=(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break ;
case 4:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
res0=ExecuteOnEnvironment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0] );
break ;
}
return res0;
}
private int closureid=0;
public TypeRuleClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env) {
 closureid=cid;
}
 public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals  globals ){Zenletia.Kablok.Runtime.evaluator.streams.Flowable res0=null;
 Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult=null;switch(closureid){
case 3:
matchresult=ApplyUnaryRule(args,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)env,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);
if(matchresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
 if( exp!=  KnownSymbols.z12789 )res0=ExecuteOnEnvironment( 
( Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
(Zenletia.Kablok.Runtime.evaluator.Globals)globals)    ;else res0=matchresult.flatmap(
new GenericInternalFunction(       this,
4,
  new object[]{
globals} ) )    ;}   break;
case 2:
matchresult=MatchSingleExpression(args,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)env,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);
if(matchresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
 if( exp!=  KnownSymbols.z12789 )res0=RunDefinedRule( 
( Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
(Zenletia.Kablok.Runtime.evaluator.Globals)globals)    ;else res0=matchresult.flatmap(
new GenericInternalFunction(       this,
2,
  new object[]{
globals} ) )    ;}   break;
case 1:
matchresult=CheckSingleTypeBinding(args,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)env,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);
if(matchresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)res0=ApplyRuleToArgument( 
( Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
(Zenletia.Kablok.Runtime.evaluator.Globals)globals)    ;break;
case 0:
matchresult=CheckSingleTypeOnly(args,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)env,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);
if(matchresult!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)res0=RunSequenceRule( 
( Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
(Zenletia.Kablok.Runtime.evaluator.Globals)globals)    ;break;
}
if( matchresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
  if( exp==  KnownSymbols.z12789 )res0=  Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)res0=exp;
  else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
 return res0;}

public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyUnaryRule(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
   Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil    ;
	
if(
args!=  global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && args.cdr==
 global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
)
return ExtendMatchAndCheck(BindIfUnmatched(args.car,cframe,env,globals),env,globals);
     else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendMatchAndCheck(

Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
if(matchresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
 else {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable theMatch=null;
theMatch=
ApplyToEmptyArgs(
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult),
 globals);
if(theMatch==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)theMatch=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
   else if(theMatch.isSingletonStream())
if(theMatch!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)theMatch =matchresult;
else theMatch= Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          else theMatch=theMatch.flatmap(
new GenericInternalFunction(       this,
3,
  new object[]{
matchresult} ) );

return theMatch;}}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToEmptyArgs(

Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
return env.lookupVariable(
KnownSymbols.z12713).apply(env.lookupVariable( 
KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindIfUnmatched(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	if(MatchFunctorArguments(exp,cframe,env,globals)!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	
cframe=        cframe.addBinding(
new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
KnownSymbols.z12761,exp  ));
	return cframe;
}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	
	if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) !=null)
		return SingleArgumentFrame (
		((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env,
		globals);
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable SingleArgumentFrame(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){

	if(
	exp!=  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&exp.cdr==
	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
	
	
	) return cframe; else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteOnEnvironment(

Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){

return (
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable( 
KnownSymbols.m2644))).apply(env.lookupVariable(
KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null, (Zenletia.Kablok.Runtime.evaluator.Globals)globals);}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleExpression(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
   Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil    ;if(
args!=  global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && args.cdr==
 global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
)
return ResolveAlternatives(args.car,cframe,env,globals);
     else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveAlternatives(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframes=null;
cframes=
InterleaveAlternatives(exp,cframe,env,globals);
return cframes.flatmap(
new GenericInternalFunction(       this,
1,
  new object[]{
exp,env,globals} ) );}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){

cframe=        cframe.addBinding(
new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
KnownSymbols.z12761,exp  ));
	return cframe; }
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveAlternatives(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){

Zenletia.Kablok.Runtime.evaluator.environments.Frame baseframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable exps=null;
exps=
MatchTailFunctor(exp,cframe,env,globals);
return exps.interleave(
new GenericPromise(       this,
0,
  new object[]{
exp,baseframe,env,globals} ) );}

public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAnyFunctor(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return MatchSequenceFunctor(exp,cframe,env,globals);}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceFunctor(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	
	if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) !=null)
		return MatchSequenceArguments (
		((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env,
		globals);
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
	
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSequenceArguments(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{	
	return BindSegmentPrefix(exp,exp,cframe,env,globals);}
	public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentPrefix(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
	return 
cframe=    cframe.addBinding(
new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
KnownSymbols.m2614, new  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
		public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailFunctor(

Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	
	if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) !=null)
		return MatchTailArguments (
		((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env,
		globals);
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
	public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailArguments(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{	
	return BindSegmentTail(exp,exp,cframe,env,globals);}
	public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
	return 
cframe=    cframe.addBinding(
new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
KnownSymbols.m2614, new  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunDefinedRule(

Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(
KnownSymbols.m2772,
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(
env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals)
)
).forceAllSolutions();
env.lookupVariable( 
KnownSymbols.m2760).apply(
env.lookupVariable(
KnownSymbols.m2772).crossCons(
env.lookupVariable(
KnownSymbols.z12761)
.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
),null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals
).forceAllSolutions();
return 
env.lookupVariable(KnownSymbols.m2772);
}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSingleTypeBinding(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
   Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil    ;
	
	if(args!=  global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && args.cdr==
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	{

if(global::Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, args.car, env, globals))
cframe= cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
KnownSymbols.z12761,args.car));
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		return cframe;}
	 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRuleToArgument(

Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
return 
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678,
env.lookupVariable(
KnownSymbols.z12617
)
.apply(
env.lookupVariable(KnownSymbols.m2644).crossCons(
env.lookupVariable(
KnownSymbols.z12761
)
.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
),null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals
))
.apply(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals
)
;
}
public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSingleTypeOnly(

Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
	Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
   Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil    ;
	if(args!=  global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && args.cdr==
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
	{

if(global::Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, args.car, env, globals))
cframe= cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(
KnownSymbols.z12761,args.car));
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		return cframe;}
	 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}

public  Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSequenceRule(

Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2758,
env.lookupVariable(
KnownSymbols.z12759
)
.apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals))).forceAllSolutions();
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(
env.lookupVariable(KnownSymbols.m2650).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals).forceAllSolutions();
env.lookupVariable(
KnownSymbols.m2760).apply(
env.lookupVariable(
KnownSymbols.m2758).crossCons(
env.lookupVariable(
KnownSymbols.z12761)
.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
),null,(
Zenletia.Kablok.Runtime.evaluator.Globals)globals).forceAllSolutions();
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761))
.apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null, globals)
.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,(Zenletia.Kablok.Runtime.evaluator.Globals)globals
).forceAllSolutions();

return 
env.lookupVariable(KnownSymbols.m2758);
}}
}
