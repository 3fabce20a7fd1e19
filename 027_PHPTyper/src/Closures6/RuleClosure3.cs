/*
 * Implements four rule bodies behind one closure type, and the closure id given to the constructor
 * picks which one apply runs. apply matches the argument list into a binding frame, adjoins that
 * frame to the captured environment and runs the body chosen by the id. For ids 2 and 3, passing
 * the z12789 symbol maps the body over every match frame instead of only the first. Work that
 * resumes later is packed into GenericInternalFunction or GenericPromise objects holding an
 * integer label and a state array, and call dispatches those labels back to the right method. A
 * failed match is always signalled by KStream.theEmptyStream.
 */
using System;
using Zenletia.Kablok.Compiler.Attributes;
using Zenletia.Kablok.Kerr;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.answers;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.managers.builder;
using Zenletia.Kablok.Runtime.managers.value;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.validation;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures6{
[Serializable]
public class RuleClosure3 : ClosureAtom{
/// <summary>
/// Accepts only a one-element argument list. Its element is matched by BindMatch against an empty
/// frame, and ContinueWithMatch then filters the result; any other arity fails with the empty
/// stream.
/// </summary>
public Flowable SolveSingle(Compound exp,Environment env,Globals globals){Frame f=PairFrame.nil; if((Object)exp!=(Object)Compound.nil && (Object)exp.cdr==(Object)Compound.nil)return ContinueWithMatch(BindMatch(exp.car,f,env,globals),env,globals);return KStream.theEmptyStream;}
/// <summary>
/// Keeps the match frame only when the predicate bound to z12713 yields something other than
/// Globals.FALSE for the bound value. A singleton result is tested inline. A longer stream is
/// flat-mapped through label 3, so each non-FALSE element maps back to the saved frame and each
/// FALSE element is dropped.
/// </summary>
public Flowable ContinueWithMatch(Flowable matchresult,Environment env,Globals globals){if((Object)matchresult==(Object)KStream.theEmptyStream)return KStream.theEmptyStream;Flowable join=null; join=ApplyToEnvironmentArgs(env.adjoin((Frame)(Object)matchresult),globals); if((Object)join==(Object)KStream.theEmptyStream)join=KStream.theEmptyStream;else if(join.isSingletonStream())if((Object)join!=(Object)Globals.FALSE)join=matchresult;else join=KStream.theEmptyStream;else{Flowable temp=join; RuleClosure3 closure=this;int label=3;object[] state=new object[1];state[0]=matchresult;join=temp.flatmap(new GenericInternalFunction(closure,label,state));}return join;}
/// <summary>
/// crossCons onto Compound.nil builds the one-element argument list holding the z12761 value.
/// </summary>
public Flowable ApplyToEnvironmentArgs(Environment env,Globals globals){return env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil),null,globals);}
/// <summary>
/// Works as a negated match. If the element is a z12627 form with exactly one argument, validation
/// returns a frame and this binding fails. Otherwise z12761 is bound to the whole element; for
/// example (z12627 x) fails here, while (z12627 x y) is bound.
/// </summary>
public Flowable BindMatch(Sexp exp,Frame cframe,Environment env,Globals globals){if((Object)(ValidateFunctorTail(exp,cframe,env,globals))!=(Object)KStream.theEmptyStream)return KStream.theEmptyStream;cframe=cframe.addBinding(new Binding(KnownSymbols.z12761,exp));return cframe;}
/// <summary>
/// A null from wfeFunctorCheckExpression means the functor check failed and yields the empty
/// stream. Otherwise the cdr of the returned compound, its argument list, must hold exactly one
/// item.
/// </summary>
public Flowable ValidateFunctorTail(Sexp exp,Frame cframe,Environment env,Globals globals){if((Object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z12627))!=null)return RequireSingleArgument(((Compound)exp).cdr,cframe,env,globals);return KStream.theEmptyStream;}
/// <summary>
/// Succeeds with the unchanged frame only for a list of exactly one element; empty or longer lists
/// fail.
/// </summary>
public Flowable RequireSingleArgument(Compound exp,Frame cframe,Environment env,Globals globals){if((Object)exp!=(Object)Compound.nil && (Object)exp.cdr==(Object)Compound.nil)return cframe;return KStream.theEmptyStream;}
/// <summary>
/// Runs the callable that MUtils.the_sexecuting selects by m2756 from the m2644 value, passing the
/// z12761 value as the sole argument. z12761 must already be bound by an adjoined match frame.
/// </summary>
public Flowable RunQueryWithEnv(Environment env,Globals globals){return MUtils.the_sexecuting(KnownSymbols.m2756,env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil),null,globals);}
/// <summary>
/// Uses the same one-element arity rule as SolveSingle, then enumerates the alternative matches of
/// that element.
/// </summary>
public Flowable MatchUnaryCall(Compound exp,Environment env,Globals globals){Frame f=PairFrame.nil; if((Object)exp!=(Object)Compound.nil && (Object)exp.cdr==(Object)Compound.nil)return ResolveAlternatives(exp.car,f,env,globals);return KStream.theEmptyStream;}
/// <summary>
/// Each frame produced by the alternatives goes through label 1, which adds the z12761 binding for
/// the original element. Every surviving frame therefore carries both m2614 and z12761.
/// </summary>
public Flowable ResolveAlternatives(Sexp exp,Frame cframe,Environment env,Globals globals){Flowable join=null; join=InterleaveAlternatives(exp,cframe,env,globals); Flowable temp=join; RuleClosure3 closure=this;int label=1;object[] state=new object[3];state[0]=exp;state[1]=env;state[2]=globals;return temp.flatmap(new GenericInternalFunction(closure,label,state));}
public Flowable AddBindingFrame(Sexp exp,Frame cframe,Environment env,Globals globals){cframe=cframe.addBinding(new Binding(KnownSymbols.z12761,exp));return cframe;}
/// <summary>
/// The z12617 form is tried at once. The z12621 form is wrapped in a label-0 promise, so that match
/// is deferred until interleave forces it. The incoming frame is saved so that both alternatives
/// start from the same bindings.
/// </summary>
public Flowable InterleaveAlternatives(Sexp exp,Frame cframe,Environment env,Globals globals){Frame cframe_=cframe; Flowable join=null; join=MatchSequenceHead(exp,cframe,env,globals); Flowable temp=join; RuleClosure3 closure=this;int label=0;object[] state=new object[4];state[0]=exp;state[1]=cframe_;state[2]=env;state[3]=globals;return temp.interleave(new GenericPromise(closure,label,state));}
public Flowable ForwardToFunctorMatch(Sexp exp,Frame cframe,Environment env,Globals globals){return MatchFunctorPrefix(exp,cframe,env,globals);}
/// <summary>
/// Matches a z12621 form and binds m2614 to all of its arguments.
/// </summary>
public Flowable MatchFunctorPrefix(Sexp exp,Frame cframe,Environment env,Globals globals){if((Object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z12621))!=null)return MatchSegmentTail(((Compound)exp).cdr,cframe,env,globals);return KStream.theEmptyStream;}
public Flowable MatchSegmentTail(Compound exp,Frame cframe,Environment env,Globals globals){return BindSegmentRest(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds m2614 to a SegmentAtom that runs from the start of the argument list to its end; for
/// (z12621 a b) the segment covers (a b).
/// </summary>
public Flowable BindSegmentRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=cframe.addBinding(new Binding(KnownSymbols.m2614,new SegmentAtom(exp,Compound.nil)));}
/// <summary>
/// Works like MatchFunctorPrefix, but for functor z12617.
/// </summary>
public Flowable MatchSequenceHead(Sexp exp,Frame cframe,Environment env,Globals globals){if((Object)(exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z12617))!=null)return MatchSequenceTail(((Compound)exp).cdr,cframe,env,globals);return KStream.theEmptyStream;}
public Flowable MatchSequenceTail(Compound exp,Frame cframe,Environment env,Globals globals){return BindSegmentSequence(exp,exp,cframe,env,globals);}
public Flowable BindSegmentSequence(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){return cframe=cframe.addBinding(new Binding(KnownSymbols.m2614,new SegmentAtom(exp,Compound.nil)));}
/// <summary>
/// m2772 must be defined and forced before m2760 looks it up. forceAllSolutions runs each call
/// eagerly, so both steps finish before the m2772 value is returned.
/// </summary>
public Flowable DefineAndForceResult(Environment env,Globals globals){((Sexp)(env.defineVariable(KnownSymbols.m2772,MUtils.the_sexecuting(KnownSymbols.m2766,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals)))).forceAllSolutions();env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals).forceAllSolutions();return env.lookupVariable(KnownSymbols.m2772);}
/// <summary>
/// Binds z12761 to the single argument only when AMHelper.isType accepts it for z12765; a wrong
/// type or arity fails with the empty stream.
/// </summary>
public Flowable MatchTypedArgument(Compound exp,Environment env,Globals globals){Frame f=PairFrame.nil; if((Object)exp!=(Object)Compound.nil && (Object)exp.cdr==(Object)Compound.nil){if(AMHelper.isType(KnownSymbols.z12765,exp.car,env,globals))f=f.addBinding(new Binding(KnownSymbols.z12761,exp.car));else return KStream.theEmptyStream;return f;}return KStream.theEmptyStream;}
/// <summary>
/// Calls the z12617 value with (m2644, z12761). It then calls, with no arguments, the callable that
/// the_sexecuting selects by m2678 from that result. The returned query is not forced.
/// </summary>
public Flowable RunDeferredQuery(Environment env,Globals globals){return MUtils.the_sexecuting(KnownSymbols.m2678,env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals)).apply(Compound.nil,null,globals);}
/// <summary>
/// Applies the same type check as MatchTypedArgument and is used by closure id 0.
/// </summary>
public Flowable MatchTypedSingle(Compound exp,Environment env,Globals globals){Frame f=PairFrame.nil; if((Object)exp!=(Object)Compound.nil && (Object)exp.cdr==(Object)Compound.nil){if(AMHelper.isType(KnownSymbols.z12765,exp.car,env,globals))f=f.addBinding(new Binding(KnownSymbols.z12761,exp.car));else return KStream.theEmptyStream;return f;}return KStream.theEmptyStream;}
/// <summary>
/// Stores the result of calling z12759 with no arguments as m2758, then runs three forced steps in
/// order. The callable selected by z12681 from m2758 gets the m2650 value, m2760 gets (m2758,
/// z12761), and the callable selected by z12693 gets the no-argument result of the one selected by
/// m2690 from z12761.
/// </summary>
public Flowable DefineAndRunRule(Environment env,Globals globals){((Sexp)(env.defineVariable(KnownSymbols.m2758,env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil,null,globals)))).forceAllSolutions();MUtils.the_sexecuting(KnownSymbols.z12681,env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil),null,globals).forceAllSolutions();env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)),null,globals).forceAllSolutions();MUtils.the_sexecuting(KnownSymbols.z12693,env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690,env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();return env.lookupVariable(KnownSymbols.m2758);}
/// <summary>
/// Labels 0 and 1 serve the alternative matcher, 2 and 4 run a body for the match frame at the head
/// of arg, and 3 filters predicate results. Labels 2 and 4 adjoin that frame to the captured env
/// through the shared InternalFunction.addjoinresult field.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg){Flowable result=null; switch(label){
case 0: result=ForwardToFunctorMatch((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
case 1: result=AddBindingFrame((Sexp)state[0],(Frame)(Object)arg,(Environment)state[1],(Globals)state[2]); break;
case 2: 
InternalFunction.addjoinresult=env.adjoin(((Frame)(Object)arg.getHead()));
result=DefineAndForceResult(InternalFunction.addjoinresult,(Globals)state[0]); break;
// arg is one predicate result, and state[0] is the frame saved by ContinueWithMatch.
case 3: if((Object)arg!=(Object)Globals.FALSE)result=(Flowable)state[0];else return KStream.theEmptyStream; break;
case 4: 
InternalFunction.addjoinresult=env.adjoin(((Frame)(Object)arg.getHead()));
result=RunQueryWithEnv(InternalFunction.addjoinresult,(Globals)state[0]); break;
}return result;}int closureid=0;public RuleClosure3(int cid,Environment env,Globals globals):base(env){closureid=cid;}
/// <summary>
/// When no match occurs, a z12789 request yields the empty stream. Any other symbol passed in exp
/// is returned as the result, and any other value raises OutOfTheLanguageException. Ids 1 and 0 run
/// their body only on the head frame.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){Flowable result=null;Flowable pair=null; switch(closureid){
case 3: 
pair=SolveSingle(args,env,globals);
// With z12789, each match frame runs through label 4; otherwise only the head frame is used.
if((Object)pair!=(Object)KStream.theEmptyStream)if((Object)exp!=(Object)KnownSymbols.z12789)result=RunQueryWithEnv(env.adjoin((Frame)(Object)pair.getHead()),globals);else{Flowable temp=pair; RuleClosure3 closure=this;int label=4;object[] state=new object[1];state[0]=globals;result=temp.flatmap(new GenericInternalFunction(closure,label,state));}
 break;
case 2: 
pair=MatchUnaryCall(args,env,globals);
// Follows the same split as case 3, using label 2 and DefineAndForceResult.
if((Object)pair!=(Object)KStream.theEmptyStream)if((Object)exp!=(Object)KnownSymbols.z12789)result=DefineAndForceResult(env.adjoin((Frame)(Object)pair.getHead()),globals);else{Flowable temp=pair; RuleClosure3 closure=this;int label=2;object[] state=new object[1];state[0]=globals;result=temp.flatmap(new GenericInternalFunction(closure,label,state));}
 break;
case 1: 
pair=MatchTypedArgument(args,env,globals);
if((Object)pair!=(Object)KStream.theEmptyStream)result=RunDeferredQuery(env.adjoin((Frame)(Object)pair.getHead()),globals);
 break;
case 0: 
pair=MatchTypedSingle(args,env,globals);
if((Object)pair!=(Object)KStream.theEmptyStream)result=DefineAndRunRule(env.adjoin((Frame)(Object)pair.getHead()),globals);
 break;
}if((Object)pair==(Object)KStream.theEmptyStream)if((Object)exp==(Object)KnownSymbols.z12789)result=KStream.theEmptyStream;else if(exp is SymbolAtom)result=exp;else throw new OutOfTheLanguageException(exp);return result;}
}}
