/*
 * Finds two-cell escape markers in an argument list and passes the text around each marker,
 * together with the marker, to the function bound to ConcatMarker. An instance's closure id fixes
 * which marker it handles: a backslash followed by quote, dollar, open brace or open bracket. The
 * Evaluate methods walk the list one cell at a time, keeping S0 bound to the part already passed.
 * At a marker, the Match and Add methods bind S1 to the rest of the list and yield that frame,
 * along with a promise that resumes the walk after it. apply resolves either the first frame or
 * every frame through the matching Resolve method, and call re-enters the walk or the resolution
 * by numeric label.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.numbers;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.require;
using Zenletia.Kablok.Runtime.evaluator.machine;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.http;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
/// <summary>
/// Holds only the closure id and the environment handed to the base class. All matching state
/// travels in frames and in the object arrays given to promises and internal functions, which come
/// back through call.
/// </summary>
[Serializable]
public class RuleClosure4 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Re-entry point for deferred work. Even labels resume a walk and read state as [list at the last
/// match, original list, frame without S0, environment, globals], then restart from the cell after
/// that match. Odd labels resolve one frame: the frame is the head of arg, and state holds only
/// globals. Label pairs are 0/1 bracket, 2/3 brace, 4/5 dollar and 6/7 quote. An unknown label
/// matches no case and returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
call(int label,object[]state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =
null;
switch(label)
{
case 0:
// Taking cdr skips the cell where the last marker began, so the same occurrence is not found again
// and each later marker yields its own frame.
result =
 EvaluateLispFrames(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr
,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])
,(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])
,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])
);
break;
case 1:
// The frame is layered onto this closure's own env field, not onto an environment from state. S0
// and S1 therefore come from the match, while every other name resolves where the closure was
// built. The result passes through the static InternalFunction.addjoinresult and is read back in
// the next statement, so it holds only until that field is written again.
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())
;

result =
 ResolveLispQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])
);
break;
case 2:
result =
 EvaluateNotFrames(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr
,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])
,(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])
,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])
);
break;
case 3:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())
;

result =
 ResolveNotQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])
);
break;
case 4:
result =
 EvaluateOrFrames(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr
,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])
,(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])
,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])
);
break;
case 5:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())
;

result =
 ResolveOrQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])
);
break;
case 6:
result =
 EvaluateAndFrames(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[0])).cdr
,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(state[1])
,(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(state[2])
,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)(state[3])
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[4])
);
break;
case 7:
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =
env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead())
;

result =
 ResolveAndQuery(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult
,(Zenletia.Kablok.Runtime.evaluator.Globals)(state[0])
);
break;
}
return result;
}
/// <summary>
/// Chooses the marker in apply: 0 bracket, 1 brace, 2 dollar, 3 quote. Any other value matches no
/// case and leaves frames null, so the empty-stream check fails and apply returns null.
/// </summary>
private int closureid=0;
/// <summary>
/// env goes to the base class; the call and apply paths later read it back as the env field.
/// </summary>
public RuleClosure4(int cid,
    Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
{
    closureid=cid;
}
/// <summary>
/// When exp is anything but RuleSymbols.CallXOperator, only the head of the frame stream is
/// resolved, so later markers are ignored. Under that operator, every frame is resolved through
/// flatmap with the odd label of the same marker. Example with closureid 3: for args (a \ ' b \ '
/// c) and a plain symbol exp, S0 spans from the start to the first backslash cell (just a). S1
/// starts at b and runs to the end, so the second marker is included in S1.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable
apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames=null;
switch(closureid)
{
// Case numbers follow closureid, not call labels; the quote marker hands label 7 to flatmap.
case 3:
frames=EvaluateAnd(args,env,globals);
if(frames!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
if(exp!=RuleSymbols.CallXOperator)
result=ResolveAndQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
else
result=frames.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
    this,7,
    new object[]{
    globals
    }));
}
break;
// The dollar marker hands label 5 to flatmap.
case 2:
frames=EvaluateOr(args,env,globals);
if(frames!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
if(exp!=RuleSymbols.CallXOperator)
result=ResolveOrQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
else
result=frames.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
    this,5,
    new object[]{
    globals
    }));
}
break;
// The brace marker hands label 3 to flatmap.
case 1:
frames=EvaluateNot(args,env,globals);
if(frames!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
if(exp!=RuleSymbols.CallXOperator)
result=ResolveNotQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
else
result=frames.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
    this,3,
    new object[]{
    globals
    }));
}
break;
// The bracket marker hands label 1 to flatmap.
case 0:
frames=EvaluateLisp(args,env,globals);
if(frames!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
if(exp!=RuleSymbols.CallXOperator)
result=ResolveLispQuery(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
else
result=frames.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
    this,1,
    new object[]{
    globals
    }));
}
break;
}
// No marker was found. Under CallXOperator the empty stream is returned, a symbol exp is returned
// unchanged, and any other exp raises OutOfTheLanguageException carrying it.
if(frames==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
if(exp==RuleSymbols.CallXOperator)
result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
result=exp;
else
throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}
return result;
}
/// <summary>
/// Starts a walk from an empty PairFrame, using args both as the current position and as the start
/// of the S0 segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateAnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateAndFrames(exp,exp,cframe,env,globals);
}
/// <summary>
/// Walks exp one cell at a time from iseg. lastframe keeps cframe from before S0 is added, so a
/// resumed walk binds a fresh S0 instead of stacking a second one onto the old frame. At the first
/// marker, the matching frame is returned, interleaved with a promise under label 6 that restarts
/// from the following cell.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateAndFrames(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame lastframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
// The segment starts empty, since exp and iseg are the same cell on the first call.
SegmentAtom x=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
// x is bound once as S0. Its end moves with setEnd as the walk advances, so the binding always
// covers iseg up to the current cell without a new frame being built at each step.
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0,x));
while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if((result=MatchAndHead(exp,cframe,env,globals)
)!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
return
result
.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
    this,6,
    new object[]{
    exp,iseg,lastframe,env,globals
    }));
}
// exp advances before setEnd, so the cell just rejected joins S0. Example: for (a b \ ' c), S0
// ends at b's cell after one step and at the backslash cell after two, which is where the marker
// matches.
exp=exp.cdr;
x.setEnd(exp);
}
// Reached only when the loop ran out. exp is nil here, so MatchAndHead returns the empty stream,
// which is the no-match result.
return MatchAndHead(exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
MatchAndHead(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The backslash must come first. A mismatch, or a list that ends at either cell, yields the empty
// stream, which the walk treats as no match at this position.
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.BackslashChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.QuoteChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
// exp now points just past the two marker cells.
return AddAndBinding(exp,exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
AddAndBinding(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// S1 covers everything after the marker through the end of the list. When the marker is last, exp
// is nil and S1 is an empty segment. The extended frame itself is returned as the result stream.
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1,
    new SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Builds the three-element list (ParseString applied to S0, StringSymbol applied to the marker
/// list, ParseString applied to S1) and applies the ConcatMarker value to it. Each segment is
/// wrapped by crossAppend with nil before ParseString receives it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
ResolveAndQuery(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vmap=env.lookupVariable(RuleSymbols.ConcatMarker);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vproduce=
    env.lookupVariable(RuleSymbols.ParseString)
    .apply(env.lookupVariable(RuleSymbols.S0)
	.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
	    null,globals);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_consqu_k=env.lookupVariable(RuleSymbols.StringSymbol);
// Built on first use and stored in AtomTable.CachedCompound13, so every later call shares the same
// list object. It holds both the backslash and the quote.
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
macroattachtmp1=
((AtomTable.CachedCompound13!=null)?AtomTable.CachedCompound13:
(AtomTable.CachedCompound13=
new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(
AtomTable.BackslashChar,new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(
AtomTable.QuoteChar,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
// The crossCons chain nests right to left, ending in nil, so the list's order is S0 part, marker,
// S1 part.
return
rsf_anon_vmap
.apply(
rsf_anon_vproduce
.crossCons(
rsf_consqu_k.apply(
macroattachtmp1,null,globals)
.crossCons(
env.lookupVariable(RuleSymbols.ParseString)
.apply(
env.lookupVariable(RuleSymbols.S1)
.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
null,globals)
.crossCons(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
null,globals);
}
/// <summary>
/// Starts a dollar-marker walk from an empty PairFrame, with args as both the position and the
/// segment start.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateOr(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateOrFrames(exp,exp,cframe,env,globals);
}
/// <summary>
/// Same walk as EvaluateAndFrames, but it tests MatchOrHead and resumes through label 4.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateOrFrames(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame lastframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
SegmentAtom x=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0,x));
while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if((result=MatchOrHead(exp,cframe,env,globals)
)!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
return
result
.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
    this,4,
    new object[]{
    exp,iseg,lastframe,env,globals
    }));
}
exp=exp.cdr;
x.setEnd(exp);
}
// exp is nil here, so this returns the empty stream.
return MatchOrHead(exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
MatchOrHead(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The match requires a backslash followed by a dollar; any other pair or a short list gives the
// empty stream.
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.BackslashChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.DollarChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return AddOrBinding(exp,exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
AddOrBinding(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// S1 runs from just past the dollar cell to the end of the list; the frame is returned as the
// stream.
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1,
    new SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Applies ConcatMarker to the parsed S0, the StringSymbol form of the marker list and the parsed
/// S1, in that order.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
ResolveOrQuery(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vmap=env.lookupVariable(RuleSymbols.ConcatMarker);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vproduce=
    env.lookupVariable(RuleSymbols.ParseString)
    .apply(env.lookupVariable(RuleSymbols.S0)
	.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
	    null,globals);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_consqu_k=env.lookupVariable(RuleSymbols.StringSymbol);
// Cached in AtomTable.CachedCompound01 on first use. Unlike the quote-marker list, it holds only
// DollarChar, so the backslash is not passed to StringSymbol.
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
macroattachtmp2=
((AtomTable.CachedCompound01!=null)?AtomTable.CachedCompound01:
(AtomTable.CachedCompound01=
new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(
AtomTable.DollarChar,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return
rsf_anon_vmap
.apply(
rsf_anon_vproduce
.crossCons(
rsf_consqu_k.apply(
macroattachtmp2,null,globals)
.crossCons(
env.lookupVariable(RuleSymbols.ParseString)
.apply(
env.lookupVariable(RuleSymbols.S1)
.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
null,globals)
.crossCons(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
null,globals);
}
/// <summary>
/// Starts an open-brace walk from an empty PairFrame, with args as both the position and the
/// segment start.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateNot(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateNotFrames(exp,exp,cframe,env,globals);
}
/// <summary>
/// Same walk as EvaluateAndFrames, but it tests MatchNotHead and resumes through label 2.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateNotFrames(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame lastframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
SegmentAtom x=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0,x));
while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if((result=MatchNotHead(exp,cframe,env,globals)
)!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
return
result
.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
    this,2,
    new object[]{
    exp,iseg,lastframe,env,globals
    }));
}
exp=exp.cdr;
x.setEnd(exp);
}
// exp is nil after the loop, so no match yields the empty stream.
return MatchNotHead(exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
MatchNotHead(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The match requires a backslash followed by an open brace; any other pair or a short list gives
// the empty stream.
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.BackslashChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.OpenBraceChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return AddNotBinding(exp,exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
AddNotBinding(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// S1 covers the cells after the brace up to the end of the list; an empty rest gives an empty
// segment.
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1,
    new SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Applies ConcatMarker to the parsed S0, the StringSymbol form of the brace list and the parsed
/// S1.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
ResolveNotQuery(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vmap=env.lookupVariable(RuleSymbols.ConcatMarker);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vproduce=
    env.lookupVariable(RuleSymbols.ParseString)
    .apply(env.lookupVariable(RuleSymbols.S0)
	.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
	    null,globals);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_consqu_k=env.lookupVariable(RuleSymbols.StringSymbol);
// Cached in AtomTable.CachedCompound02 and shared across calls. It holds only OpenBraceChar,
// without the backslash.
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
macroattachtmp3=
((AtomTable.CachedCompound02!=null)?AtomTable.CachedCompound02:
(AtomTable.CachedCompound02=
new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(
AtomTable.OpenBraceChar,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return
rsf_anon_vmap
.apply(
rsf_anon_vproduce
.crossCons(
rsf_consqu_k.apply(
macroattachtmp3,null,globals)
.crossCons(
env.lookupVariable(RuleSymbols.ParseString)
.apply(
env.lookupVariable(RuleSymbols.S1)
.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
null,globals)
.crossCons(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
null,globals);
}
/// <summary>
/// Starts an open-bracket walk from an empty PairFrame, with args as both the position and the
/// segment start.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateLisp(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return EvaluateLispFrames(exp,exp,cframe,env,globals);
}
/// <summary>
/// Same walk as EvaluateAndFrames, but it tests MatchLispHead and resumes through label 0.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
EvaluateLispFrames(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame lastframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
SegmentAtom x=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0,x));
while(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
if((result=MatchLispHead(exp,cframe,env,globals)
)!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
return
result
.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(
    this,0,
    new object[]{
    exp,iseg,lastframe,env,globals
    }));
}
exp=exp.cdr;
x.setEnd(exp);
}
// exp is nil after the loop, so no match yields the empty stream.
return MatchLispHead(exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
MatchLispHead(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The match requires a backslash followed by an open bracket; any other pair or a short list gives
// the empty stream.
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.BackslashChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil &&
    exp.car.equalp(AtomTable.OpenBracketChar)) {exp=exp.cdr;}
    else return
	    Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return AddLispBinding(exp,exp,cframe,env,globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
AddLispBinding(
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// S1 covers the cells after the bracket through the end of the list.
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S1,
    new SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Applies ConcatMarker to the parsed S0, the StringSymbol form of the bracket list and the parsed
/// S1.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
ResolveLispQuery(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vmap=env.lookupVariable(RuleSymbols.ConcatMarker);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_anon_vproduce=
    env.lookupVariable(RuleSymbols.ParseString)
    .apply(env.lookupVariable(RuleSymbols.S0)
	.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
	    null,globals);
Zenletia.Kablok.Runtime.evaluator.streams.Flowable
rsf_consqu_k=env.lookupVariable(RuleSymbols.StringSymbol);
// Cached in AtomTable.CachedCompound04 on first use. It holds only OpenBracketChar, so the
// backslash is left out of the marker string.
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
macroattachtmp4=
((AtomTable.CachedCompound04!=null)?AtomTable.CachedCompound04:
(AtomTable.CachedCompound04=
new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(
AtomTable.OpenBracketChar,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return
rsf_anon_vmap
.apply(
rsf_anon_vproduce
.crossCons(
rsf_consqu_k.apply(
macroattachtmp4,null,globals)
.crossCons(
env.lookupVariable(RuleSymbols.ParseString)
.apply(
env.lookupVariable(RuleSymbols.S1)
.crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),
null,globals)
.crossCons(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),
null,globals);
}
}
}
