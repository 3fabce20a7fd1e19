/*
 * Implements four rule closures, and the closure id given to the constructor selects which one
 * apply runs. Each apply first binds or matches the argument list into a Frame. On success it runs
 * a body in the closure's env adjoined with that frame. Matches are lazy streams of frames: when
 * exp is Symbols4.m30656 every frame goes on through flatmap, otherwise only the head is used.
 * Continuations built as GenericInternalFunction or GenericPromise come back through call with a
 * label and a state array, so each label must agree with the place that builds it.
 */
using System;

using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
	
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.primitive;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq
{
/// <summary>
/// Extends ClosureAtom, whose env field is the environment that apply and call labels 1 and 6
/// adjoin frames onto.
/// </summary>
[Serializable]

public class RuleClosure:ClosureAtom {
/// <summary>
/// Succeeds only for a list of exactly one element, binding it to Symbols4.m30650; an empty or
/// longer list yields the empty stream, which apply treats as a failed match.
/// </summary>
public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals){
Frame bindings=PairFrame.nil;
if(exp!=Compound.nil&&exp.cdr==Compound.nil){
bindings=bindings.addBinding(new Binding(Symbols4.m30650,(Flowable)exp.car));
return bindings;};
return KStream.theEmptyStream;
}
/// <summary>
/// Copies m30650 into z130687 and forces all its solutions before setting m30686 to FALSE; that
/// second setVariable result is what closure id 3 returns.
/// </summary>
public Flowable MarkSolved(Environment env,Globals globals){
env.setVariable(Symbols4.z130687,env.lookupVariable(
	Symbols4.m30650
	)).forceAllSolutions();

return env.setVariable(
	Symbols4.m30686,(Flowable)Globals.FALSE
	);

}
/// <summary>
/// Starts with an empty frame, using the whole list both as the prefix start and as the current
/// position.
/// </summary>
public Flowable MatchSegments(Compound exp,Environment env,Globals globals){
Frame cframe=PairFrame.nil;
return InterleaveSegments(exp,exp,cframe,env,globals);
}
/// <summary>
/// Tries each suffix of exp in turn, with z130659 bound to a SegmentAtom from iseg to the current
/// position, holding the elements skipped so far. For (a b c), if b is the first element that
/// matches, z130659 covers (a). The matching suffix returns its frames interleaved with a promise
/// (label 5) that resumes from the next suffix with the untouched input frame, so later matches are
/// produced only on demand.
/// </summary>
public Flowable InterleaveSegments(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
Frame input_cframe=cframe;
Flowable unifyresult=null;
SegmentAtom match_seg=new SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Binding(Symbols4.z130659,(Flowable)match_seg));
while(exp!=Compound.nil){
if((unifyresult=MatchSequence(exp,cframe,env,globals))!=KStream.theEmptyStream){
return unifyresult.interleave(new GenericPromise(this,5,new object[]{exp,iseg,input_cframe,env,globals}));}
// Advancing exp and the segment end together keeps z130659 equal to the elements before the next
// candidate.
exp=exp.cdr;match_seg.setEnd(exp);}
// The loop only ends with exp empty, and MatchSequence gives the empty stream for an empty list,
// so reaching here means no element matched.
return MatchSequence(exp,cframe,env,globals);
}
/// <summary>
/// Matches only the first element; each resulting frame goes to label 4, which binds z130661 to the
/// elements after it.
/// </summary>
public Flowable MatchSequence(Compound exp,Frame cframe,Environment env,Globals globals){
if(exp!=Compound.nil){
return MatchFunctor(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(
	this,4,new object[]{exp.cdr,env,globals}));}
else
return KStream.theEmptyStream;
}
public Flowable ExtendWithSegment(Compound exp,Frame cframe,Environment env,Globals globals){
return BindRestSegment(exp,exp,cframe,env,globals);
}
public Flowable BindRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe=cframe.addBinding(new Binding(Symbols4.z130661,(Flowable)new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// The element must pass WfeHelper's functor check against m30660, or it cannot match.
/// </summary>
public Flowable MatchFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp,Symbols4.m30660))!=null)
	return MatchArguments(((Compound)exp).cdr,cframe,env,globals);
return KStream.theEmptyStream;}
/// <summary>
/// Binds m30650 to the first argument and filters it through ProcessMatchResult; surviving frames
/// go to label 3, which binds z130631 to the remaining arguments. An element with no arguments
/// never matches.
/// </summary>
public Flowable MatchArguments(Compound exp,Frame cframe,Environment env,Globals globals){
if(exp!=Compound.nil){
return ProcessMatchResult(BindSingleValue(exp.car,cframe,env,globals),env,globals).flatmap(new GenericInternalFunction(
	this,3,new object[]{exp.cdr,env,globals}));}
else
return KStream.theEmptyStream;}
public Flowable BindMatchedSegment(Compound exp,Frame cframe,Environment env,Globals globals){
return BindAlternativeSegment(exp,exp,cframe,env,globals);
}
public Flowable BindAlternativeSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
cframe=cframe.addBinding(new Binding(Symbols4.z130631,(Flowable)new SegmentAtom(exp,Compound.nil)));
return cframe;
}
/// <summary>
/// Runs the test in env plus the candidate frame. An empty result drops the frame, and a single
/// non-FALSE result keeps it. A longer stream is checked element by element through label 2, so the
/// frame is yielded once per non-FALSE result.
/// </summary>
public Flowable ProcessMatchResult(Flowable matchresult,Environment env,Globals globals){
if(matchresult==KStream.theEmptyStream)return KStream.theEmptyStream;
Flowable transmatch=null;
transmatch=ApplyContinuation(env.adjoin((Frame)matchresult),globals);
if(transmatch==KStream.theEmptyStream)transmatch=KStream.theEmptyStream;
else if(transmatch.isSingletonStream())
if(transmatch!=Globals.FALSE)transmatch=matchresult;
else transmatch=KStream.theEmptyStream;
else transmatch=transmatch.flatmap(new GenericInternalFunction(
	this,2,new object[]{matchresult}));
return transmatch;}
/// <summary>
/// Applies the value of z130651 to the two-element list of the m30650 and m30636 values.
/// </summary>
public Flowable ApplyContinuation(Environment env,Globals globals){
return env.lookupVariable(Symbols4.z130651).apply(((Forzable)env.lookupVariable(Symbols4.m30650)).crossCons(((Forzable)env.lookupVariable(Symbols4.m30636)).crossCons((Flowable)Compound.nil)),null,globals);
}
public Flowable BindSingleValue(Sexp exp,Frame cframe,Environment env,Globals globals){
cframe=cframe.addBinding(new Binding(Symbols4.m30650,(Flowable)exp));
return cframe;
}
public Flowable EvaluateRuleBody(Environment env,Globals globals){
// Rebuilds the sequence and passes it to z130657. The prefix z130659 is appended onto a list whose
// head is the m30660 value applied to m30638 followed by the remaining arguments z130631. The tail
// of that list is z130661, the elements after the match. The matched element's first argument is
// thus replaced by m30638.
return env.lookupVariable(Symbols4.z130657).apply(((Forzable)env.lookupVariable(Symbols4.z130659)).crossAppend(env.lookupVariable(Symbols4.m30660).apply(((Forzable)env.lookupVariable(Symbols4.m30638)).crossCons(((Forzable)env.lookupVariable(Symbols4.z130631)).crossAppend((Flowable)Compound.nil)),null,globals).crossCons(((Forzable)env.lookupVariable(Symbols4.z130661)).crossAppend((Flowable)Compound.nil))),null,globals);
}
/// <summary>
/// Same exactly-one-element rule as BindSingleArgument, but the frame must also pass the z130651
/// test.
/// </summary>
public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals){
Frame bindings=PairFrame.nil;
if(exp!=Compound.nil&&exp.cdr==Compound.nil)
return ProcessSingleResult(BindSingleInput(exp.car,bindings,env,globals),env,globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Same filtering as ProcessMatchResult, with label 0 as the per-element check.
/// </summary>
public Flowable ProcessSingleResult(Flowable matchresult,Environment env,Globals globals){
if(matchresult==KStream.theEmptyStream)return KStream.theEmptyStream;
Flowable transmatch=null;
transmatch=ApplyFinalContinuation(env.adjoin((Frame)matchresult),globals);
if(transmatch==KStream.theEmptyStream)transmatch=KStream.theEmptyStream;
else if(transmatch.isSingletonStream())
if(transmatch!=Globals.FALSE)transmatch=matchresult;
else transmatch=KStream.theEmptyStream;
else transmatch=transmatch.flatmap(new GenericInternalFunction(
	this,0,new object[]{matchresult}));
return transmatch;}
public Flowable ApplyFinalContinuation(Environment env,Globals globals){
return env.lookupVariable(Symbols4.z130651).apply(((Forzable)env.lookupVariable(Symbols4.m30650)).crossCons(((Forzable)env.lookupVariable(Symbols4.m30636)).crossCons((Flowable)Compound.nil)),null,globals);
}
public Flowable BindSingleInput(Sexp exp,Frame cframe,Environment env,Globals globals){
cframe=cframe.addBinding(new Binding(Symbols4.m30650,(Flowable)exp));
return cframe;
}
/// <summary>
/// Applies the value of m30646 to a one-element list holding the value of m30638.
/// </summary>
public Flowable EmitOutput(Environment env,Globals globals){
return env.lookupVariable(Symbols4.m30646).apply(((Forzable)env.lookupVariable(Symbols4.m30638)).crossCons((Flowable)Compound.nil),null,globals);
}
/// <summary>
/// Succeeds only for exactly two elements, binding the first to m30642 and the second to z130643.
/// </summary>
public Flowable BindPairArguments(Compound exp,Environment env,Globals globals){
Frame bindings=PairFrame.nil;
if(exp.Length()==2){
bindings=bindings.addBinding(new Binding(Symbols4.m30642,(Flowable)exp.car));
exp=exp.cdr;
bindings=bindings.addBinding(new Binding(Symbols4.z130643,(Flowable)exp.car));
exp=exp.cdr;
return bindings;};
return KStream.theEmptyStream;
}
/// <summary>
/// Labels 0 and 2 keep the frame in state[0] when arg is not FALSE. Labels 1 and 6 run a body on
/// one frame, 3 and 4 bind the trailing segments, and 5 resumes the suffix search. Any other label
/// returns null.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg){
Flowable invocationresult=null;
switch(label){
case 0:
if(arg!=Globals.FALSE)
invocationresult=(Flowable)state[0];
else  return KStream.theEmptyStream;
break;
case 1:
// The frame is arg's head, adjoined to the closure's own env rather than to one carried in state.
InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
invocationresult=EmitOutput(InternalFunction.addjoinresult,(Globals)state[0]);
break;
case 2:
if(arg!=Globals.FALSE)
invocationresult=(Flowable)state[0];
else  return KStream.theEmptyStream;
break;
case 3:
invocationresult=BindMatchedSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
break;
case 4:
invocationresult=ExtendWithSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
break;
case 5:
// state[0] is the suffix that just matched, so resuming from its cdr keeps the same match from
// being produced twice.
invocationresult=InterleaveSegments(((Compound)state[0]).cdr ,(Compound) state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
break;
case 6:
InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
invocationresult=EvaluateRuleBody(InternalFunction.addjoinresult,(Globals)state[0]);
break;}
return invocationresult;}
	/// <summary>
	/// Set once by the constructor; globals is not used there.
	/// </summary>
	int closureid=0;
	public RuleClosure(int cid,Environment env,Globals globals):base(env){
			closureid=cid;}
	
	/// <summary>
	/// Ids 1 and 2 run their body on the first frame only unless exp is m30656, in which case every
	/// frame goes through label 1 or 6; ids 0 and 3 use the first frame.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals){
	Flowable rstream=null;Flowable matchresult=null;
switch (closureid)
{
case 3:
matchresult=BindSingleArgument(args,env,globals);
if(matchresult!=KStream.theEmptyStream)rstream=MarkSolved(env.adjoin((Frame)matchresult.getHead()),globals);
break;
case 2:
matchresult=MatchSegments(args,env,globals);
if(matchresult!=KStream.theEmptyStream){
if(exp!=Symbols4.m30656)rstream=EvaluateRuleBody(env.adjoin((Frame)matchresult.getHead()),globals);
else 
rstream=matchresult.flatmap(
	new GenericInternalFunction
(this,6,new object[]{globals}));}
break;
case 1:
matchresult=MatchSingleArgument(args,env,globals);
if(matchresult!=KStream.theEmptyStream){
if(exp!=Symbols4.m30656)rstream=EmitOutput(env.adjoin((Frame)matchresult.getHead()),globals);
else 
rstream=matchresult.flatmap(
	new GenericInternalFunction
(this,1,new object[]{globals}));}
break;
case 0:
matchresult=BindPairArguments(args,env,globals);
if(matchresult!=KStream.theEmptyStream)rstream=AssignPair(env.adjoin((Frame)matchresult.getHead()),globals);
break;
};
// A failed match gives the empty stream when exp is m30656 and returns exp unchanged when it is a
// symbol; any other exp raises OutOfTheLanguageException.
if(matchresult==KStream.theEmptyStream)
if(exp==Symbols4.m30656)
rstream=KStream.theEmptyStream;
else if(exp is SymbolAtom)
rstream=exp;
else 
throw new OutOfTheLanguageException(exp);
return rstream;}
/// <summary>
/// Sets m30636 from m30642, forcing all its solutions, then sets m30638 from z130643 and returns
/// that result; m30636 and m30638 are the variables the other rules' bodies and tests read.
/// </summary>
public Flowable AssignPair(Environment env,Globals globals){
env.setVariable(Symbols4.m30636,env.lookupVariable(
	Symbols4.m30642
	)).forceAllSolutions();

return env.setVariable(
	Symbols4.m30638,env.lookupVariable(
	Symbols4.z130643
	));
}
}}
