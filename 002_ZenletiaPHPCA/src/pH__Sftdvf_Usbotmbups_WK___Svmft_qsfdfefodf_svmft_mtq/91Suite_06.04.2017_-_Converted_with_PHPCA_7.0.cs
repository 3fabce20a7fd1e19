/*
 * Matches an argument list against a pattern that splits it around one element whose form begins
 * with a separator symbol, then rebuilds a call from the pieces and applies a function to it. Four
 * parallel families of methods (Sequence, Block, Chain and Stream) do the same work and differ
 * only in the function applied at the end and in their continuation labels; apply picks one family
 * by closureid. Each family walks the list through its Evaluate, Interleave, FlatMap, Item and
 * Form steps. Together these build frames that bind SegmentKey, HeadKey, RestSegmentKey and
 * TailSegmentKey, and yield one frame per match as a stream. The deferred steps are GenericPromise
 * and GenericInternalFunction objects holding a numeric label and a state array, and the labels
 * created in the methods must stay in step with the cases in call.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams; 
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
namespace  Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
/// <summary>
/// A closure over the environment passed to the constructor. One instance serves one family, chosen
/// by closureid, and both apply and the combine continuations use its inherited env.
/// </summary>
[System.Serializable]
public class FlowableClosure : ClosureAtom
{
/// <summary>
/// Starts the Sequence search with an empty frame. The list is passed as both the current position
/// and the segment start, so the first Segment binding is empty.
/// </summary>
public Flowable EvaluateSequence(Compound exp, Environment env, Globals globals) {
Frame cframe= PairFrame.nil;
/*seq exp*/
return InterleaveSequence(exp, exp, cframe, env, globals);
}

/// <summary>
/// Tries each position of the list in turn as the match point, and s records the prefix from iseg
/// up to the current position. On the first position whose stream is not empty, that stream is
/// interleaved with a promise labelled 10. That promise resumes from the next position using
/// outerframe, the frame before this Segment binding, so later matches get a fresh SegmentAtom
/// rather than this one.
/// </summary>
public Flowable InterleaveSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
Frame outerframe=cframe;
Flowable t=null;
SegmentAtom s = new SegmentAtom (iseg, exp);
cframe=cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)s));
// The step moves exp on and only then calls setEnd, so when a position matches, Segment covers
// exactly the elements before it. If no position matches, the loop ends with exp at nil and the
// final call returns the empty stream.
for(;exp!=Compound.nil;exp=exp.cdr, s.setEnd(exp))
    if((t=FlatMapSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
        return t.interleave(new GenericPromise(this, 10, new object[] { exp, iseg, outerframe, env, globals }));
return FlatMapSequence(exp,cframe,env,globals);
}

/// <summary>
/// Evaluates the element at the current position. For every frame that yields, it runs the label 9
/// continuation with the elements after it, which adds the Tail binding. Nil gives the empty
/// stream.
/// </summary>
public Flowable FlatMapSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp!= Compound.nil) {
return EvaluateSequenceItem(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 9, new object[] { exp.cdr, env, globals }));
} else {
return KStream.theEmptyStream;
}}

/// <summary>
/// Reached through call label 9, where cframe is a frame produced by EvaluateSequenceItem that
/// already holds Segment, Head and Rest.
/// </summary>
public Flowable EvaluateSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindSequenceRemainder(exp, exp, cframe, env, globals);
}

/// <summary>
/// Binds TailSegmentKey to the elements after the matched item, up to nil, and returns the extended
/// frame itself as the stream value. For an item followed by (b c), Tail spans (b c).
/// </summary>
public Flowable BindSequenceRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

/// <summary>
/// An item that WfeHelper.wfeCheckExpression turns into null cannot be a match point and gives the
/// empty stream. Otherwise the checked result is treated as a Compound.
/// </summary>
public Flowable EvaluateSequenceItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
return((exp = WfeHelper.wfeCheckExpression(exp)) != null)?
    EvaluateSequenceForm((Compound)exp, cframe, env, globals):
    KStream.theEmptyStream;
}

/// <summary>
/// The item matches only if its first element is the separator symbol, or a typed expression whose
/// inner expression is that symbol. Anything else, or an empty item, gives the empty stream.
/// </summary>
public Flowable EvaluateSequenceForm(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp!=Compound.nil) {
if(!((Sexp)exp.car).equalp(Symbols3.SeparatorKey)) if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.SeparatorKey)) {
return KStream.theEmptyStream;}
// Head is bound to the first element and exp moves past it. For a checked item (S x y), with S the
// separator, Head is S and Rest spans (x y).
cframe=cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
exp = exp.cdr;
}
else {
return KStream.theEmptyStream;        }
return BindSequenceTail(exp,exp,cframe,env,globals);
}

/// <summary>
/// Binds RestSegmentKey to the item's elements after the separator and returns the frame, which by
/// now also holds Segment and Head.
/// </summary>
public Flowable BindSequenceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

/// <summary>
/// Rebuilds the call from the four bindings in env. Head is applied to the Rest elements, and that
/// result is crossConsed onto nil and passed to ConcatFunction. Its result is crossConsed onto the
/// Tail elements and appended after the Segment elements, and SequenceFunction is applied to the
/// whole. All four keys are looked up, so env must first be extended with a complete frame.
/// </summary>
public Flowable CombineSequenceResults(Environment env, Globals globals) {
return env.lookupVariable(Symbols3.SequenceFunction)
    .apply(env.lookupVariable(Symbols3.SegmentKey)
        .crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
            .apply(env.lookupVariable(Symbols3.HeadKey)
                .apply(env.lookupVariable(Symbols3.RestSegmentKey)
                    .crossAppend(Compound.nil), null, globals)
                .crossCons(Compound.nil), null, globals)
            .crossCons(env.lookupVariable(Symbols3.TailSegmentKey)
                .crossAppend(Compound.nil))), null, globals);
}
/// <summary>
/// Block family: the same search as the Sequence path, with label 7 to resume, 6 to add Tail and 8
/// to combine.
/// </summary>
public Flowable EvaluateBlock(Compound exp, Environment env, Globals globals) {
Frame cframe= PairFrame.nil;
/*seq exp*/
return InterleaveBlock(exp, exp, cframe, env, globals);
}

/// <summary>
/// Same search as InterleaveSequence. The promise carries label 7, so call re-enters this method
/// one element past the matched position.
/// </summary>
public Flowable InterleaveBlock(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
Frame outerframe=cframe;
Flowable t=null;
SegmentAtom s = new SegmentAtom (iseg, exp);
cframe=cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)s));
for(;exp!=Compound.nil;exp=exp.cdr, s.setEnd(exp))
    if((t=FlatMapBlock(exp,cframe,env,globals))!=KStream.theEmptyStream)
        return t.interleave(new GenericPromise(this, 7, new object[] { exp, iseg, outerframe, env, globals }));
return FlatMapBlock(exp,cframe,env,globals);
}

/// <summary>
/// Label 6 in call routes each frame from the item to EvaluateBlockRest to add the Tail binding.
/// </summary>
public Flowable FlatMapBlock(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp!= Compound.nil) {
return EvaluateBlockItem(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
} else {
return KStream.theEmptyStream;
}}

public Flowable EvaluateBlockRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindBlockSegment(exp, exp, cframe, env, globals);
}

public Flowable BindBlockSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

public Flowable EvaluateBlockItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
return((exp = WfeHelper.wfeCheckExpression(exp)) != null)?
    EvaluateBlockForm((Compound)exp, cframe, env, globals):
    KStream.theEmptyStream;
}

/// <summary>
/// Same separator test and Head and Rest bindings as EvaluateSequenceForm.
/// </summary>
public Flowable EvaluateBlockForm(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp!=Compound.nil) {
if(!((Sexp)exp.car).equalp(Symbols3.SeparatorKey)) if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.SeparatorKey)) {
return KStream.theEmptyStream;}
cframe=cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
exp = exp.cdr;
}
else {
return KStream.theEmptyStream;        }
return BindBlockTail(exp,exp,cframe,env,globals);
}

public Flowable BindBlockTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

/// <summary>
/// Same rebuild as CombineSequenceResults, but BlockFunction is the outer function applied.
/// </summary>
public Flowable CombineBlockResults(Environment env, Globals globals) {
return env.lookupVariable(Symbols3.BlockFunction)
    .apply(env.lookupVariable(Symbols3.SegmentKey)
        .crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
            .apply(env.lookupVariable(Symbols3.HeadKey)
                .apply(env.lookupVariable(Symbols3.RestSegmentKey)
                    .crossAppend(Compound.nil), null, globals)
                .crossCons(Compound.nil), null, globals)
            .crossCons(env.lookupVariable(Symbols3.TailSegmentKey)
                .crossAppend(Compound.nil))), null, globals);
}
/// <summary>
/// Chain family: label 4 resumes the search, 3 adds Tail and 5 combines.
/// </summary>
public Flowable EvaluateChain(Compound exp, Environment env, Globals globals) {
Frame cframe= PairFrame.nil;
/*seq exp*/
return InterleaveChain(exp, exp, cframe, env, globals);
}

/// <summary>
/// Same search as InterleaveSequence, resuming through label 4.
/// </summary>
public Flowable InterleaveChain(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
Frame outerframe=cframe;
Flowable t=null;
SegmentAtom s = new SegmentAtom (iseg, exp);
cframe=cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)s));
for(;exp!=Compound.nil;exp=exp.cdr, s.setEnd(exp))
    if((t=FlatMapChain(exp,cframe,env,globals))!=KStream.theEmptyStream)
        return t.interleave(new GenericPromise(this, 4, new object[] { exp, iseg, outerframe, env, globals }));
return FlatMapChain(exp,cframe,env,globals);
}

public Flowable FlatMapChain(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp!= Compound.nil) {
return EvaluateChainItem(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 3, new object[] { exp.cdr, env, globals }));
} else {
return KStream.theEmptyStream;
}}

public Flowable EvaluateChainRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindChainSegment(exp, exp, cframe, env, globals);
}

public Flowable BindChainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

public Flowable EvaluateChainItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
return((exp = WfeHelper.wfeCheckExpression(exp)) != null)?
    EvaluateChainForm((Compound)exp, cframe, env, globals):
    KStream.theEmptyStream;
}

/// <summary>
/// Same separator test as the other families.
/// </summary>
public Flowable EvaluateChainForm(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp!=Compound.nil) {
if(!((Sexp)exp.car).equalp(Symbols3.SeparatorKey)) if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.SeparatorKey)) {
return KStream.theEmptyStream;}
cframe=cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
exp = exp.cdr;
}
else {
return KStream.theEmptyStream;        }
return BindChainTail(exp,exp,cframe,env,globals);
}

public Flowable BindChainTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

/// <summary>
/// Same rebuild as CombineSequenceResults, with ChainFunction applied to the result.
/// </summary>
public Flowable CombineChainResults(Environment env, Globals globals) {
return env.lookupVariable(Symbols3.ChainFunction)
    .apply(env.lookupVariable(Symbols3.SegmentKey)
        .crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
            .apply(env.lookupVariable(Symbols3.HeadKey)
                .apply(env.lookupVariable(Symbols3.RestSegmentKey)
                    .crossAppend(Compound.nil), null, globals)
                .crossCons(Compound.nil), null, globals)
            .crossCons(env.lookupVariable(Symbols3.TailSegmentKey)
                .crossAppend(Compound.nil))), null, globals);
}
/// <summary>
/// Stream family: label 1 resumes the search, 0 adds Tail and 2 combines.
/// </summary>
public Flowable EvaluateStream(Compound exp, Environment env, Globals globals) {
Frame cframe= PairFrame.nil;
/*seq exp*/
return InterleaveStream(exp, exp, cframe, env, globals);
}

/// <summary>
/// Same search as InterleaveSequence, resuming through label 1.
/// </summary>
public Flowable InterleaveStream(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
Frame outerframe=cframe;
Flowable t=null;
SegmentAtom s = new SegmentAtom (iseg, exp);
cframe=cframe.addBinding(new Binding(Symbols3.SegmentKey, (Flowable)s));
for(;exp!=Compound.nil;exp=exp.cdr, s.setEnd(exp))
    if((t=FlatMapStream(exp,cframe,env,globals))!=KStream.theEmptyStream)
        return t.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, outerframe, env, globals }));
return FlatMapStream(exp,cframe,env,globals);
}

public Flowable FlatMapStream(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp!= Compound.nil) {
return EvaluateStreamItem(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
} else {
return KStream.theEmptyStream;
}}

public Flowable EvaluateStreamRest(Compound exp, Frame cframe, Environment env, Globals globals) {
    return BindStreamSegment(exp, exp, cframe, env, globals);
}

public Flowable BindStreamSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.TailSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

public Flowable EvaluateStreamItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
return((exp = WfeHelper.wfeCheckExpression(exp)) != null)?
    EvaluateStreamForm((Compound)exp, cframe, env, globals):
    KStream.theEmptyStream;
}

/// <summary>
/// Same separator test as the other families.
/// </summary>
public Flowable EvaluateStreamForm(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp!=Compound.nil) {
if(!((Sexp)exp.car).equalp(Symbols3.SeparatorKey)) if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(Symbols3.SeparatorKey)) {
return KStream.theEmptyStream;}
cframe=cframe.addBinding(new Binding(Symbols3.HeadKey, (Flowable)exp.car));
exp = exp.cdr;
}
else {
return KStream.theEmptyStream;        }
return BindStreamTail(exp,exp,cframe,env,globals);
}

public Flowable BindStreamTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
return cframe=cframe.addBinding(new Binding(Symbols3.RestSegmentKey, new SegmentAtom(exp,  Compound.nil)));
}

/// <summary>
/// Same rebuild as CombineSequenceResults, with StreamFunction applied to the result.
/// </summary>
public Flowable CombineStreamResults(Environment env, Globals globals) {
return env.lookupVariable(Symbols3.StreamFunction)
    .apply(env.lookupVariable(Symbols3.SegmentKey)
        .crossAppend(env.lookupVariable(Symbols3.ConcatFunction)
            .apply(env.lookupVariable(Symbols3.HeadKey)
                .apply(env.lookupVariable(Symbols3.RestSegmentKey)
                    .crossAppend(Compound.nil), null, globals)
                .crossCons(Compound.nil), null, globals)
            .crossCons(env.lookupVariable(Symbols3.TailSegmentKey)
                .crossAppend(Compound.nil))), null, globals);
}

/// <summary>
/// Runs a deferred step by label. Labels 0 to 2 belong to Stream, 3 to 5 to Chain, 6 to 8 to Block
/// and 9 to 11 to Sequence. Within each family of three, the first adds Tail to the frame passed as
/// arg, the second resumes the search, and the third combines. An unknown label returns null.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable result=null;
switch(label)
{
case 0 : result=EvaluateStreamRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
break;
// state[0] is the position that matched, so its cdr is where the search resumes, together with the
// saved segment start and the outer frame.
case 1 : result=InterleaveStream((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
break;
// The frame is taken from the head of arg and adjoined to this closure's own env, so only globals
// travels in the state array. The result is stored in the static InternalFunction.addjoinresult
// before it is used.
case 2 : InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
result=CombineStreamResults(InternalFunction.addjoinresult,(Globals)state[0]);
break;
case 3 : result=EvaluateChainRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
break;
case 4 : result=InterleaveChain((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
break;
case 5 : InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
result=CombineChainResults(InternalFunction.addjoinresult,(Globals)state[0]);
break;
case 6 : result=EvaluateBlockRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
break;
case 7 : result=InterleaveBlock((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
break;
case 8 : InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
result=CombineBlockResults(InternalFunction.addjoinresult,(Globals)state[0]);
break;
case 9 : result=EvaluateSequenceRest((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
break;
case 10 : result=InterleaveSequence((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
break;
case 11 : InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
result=CombineSequenceResults(InternalFunction.addjoinresult,(Globals)state[0]);
break;
default:break;}
return result;
}

/// <summary>
/// Selects the family in apply: 0 is Stream, 1 Chain, 2 Block and 3 Sequence.
/// </summary>
int   closureid=0;
public FlowableClosure(int cid, Environment env, Globals globals):base(env) { closureid=cid; }

/// <summary>
/// Runs the selected family on args, and exp sets the mode. Unless exp is TerminatorKey, only the
/// first match is used: its frame is adjoined to env and combined at once. With TerminatorKey, each
/// match in r is combined through flatmap using the family's combine label.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable result=null;
Flowable r=null;
switch(closureid)
{
case 3 : r=EvaluateSequence(args,env,globals);
if(r!=KStream.theEmptyStream && exp!=Symbols3.TerminatorKey) result=CombineSequenceResults(env.adjoin((Frame)r.getHead()),globals);
else if(r!=KStream.theEmptyStream) result=r.flatmap(new GenericInternalFunction(this,11,new object[] { globals }));
break;
case 2 : r=EvaluateBlock(args,env,globals);
if(r!=KStream.theEmptyStream && exp!=Symbols3.TerminatorKey) result=CombineBlockResults(env.adjoin((Frame)r.getHead()),globals);
else if(r!=KStream.theEmptyStream) result=r.flatmap(new GenericInternalFunction(this,8,new object[] { globals }));
break;
case 1 : r=EvaluateChain(args,env,globals);
if(r!=KStream.theEmptyStream && exp!=Symbols3.TerminatorKey) result=CombineChainResults(env.adjoin((Frame)r.getHead()),globals);
else if(r!=KStream.theEmptyStream) result=r.flatmap(new GenericInternalFunction(this,5,new object[] { globals }));
break;
case 0 : r=EvaluateStream(args,env,globals);
if(r!=KStream.theEmptyStream && exp!=Symbols3.TerminatorKey) result=CombineStreamResults(env.adjoin((Frame)r.getHead()),globals);
else if(r!=KStream.theEmptyStream) result=r.flatmap(new GenericInternalFunction(this,2,new object[] { globals }));
break;
default:break;
}
// When nothing matched, TerminatorKey yields the empty stream, any other symbol is returned as it
// stands, and any other exp throws OutOfTheLanguageException. A closureid outside 0 to 3 leaves r
// null, skips this branch and returns null.
if(r==KStream.theEmptyStream)
    if(exp==Symbols3.TerminatorKey) result=KStream.theEmptyStream;
    else if(exp is SymbolAtom) result=exp;
    else throw new OutOfTheLanguageException(exp);
return result;
}}}
