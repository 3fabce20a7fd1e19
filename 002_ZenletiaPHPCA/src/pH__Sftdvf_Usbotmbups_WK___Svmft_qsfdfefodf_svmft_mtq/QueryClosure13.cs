/*
 * Searches a list argument for an element whose head matches an expected symbol, using one of four
 * variants picked by the closure id, and rebuilds the list around that element through a query
 * function looked up in the environment. Each variant scans positions left to right. It binds the
 * elements before the match, the match's head, the match's remaining items and the elements after
 * it into a frame, and yields frames lazily as a stream. Continuations are (label, state) pairs
 * held by GenericPromise or GenericInternalFunction, and call dispatches on the label to reach the
 * right method. apply runs the scan, then builds the query from the first frame only or from every
 * frame, depending on whether the terminator key was passed.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{

/// <summary>
/// Four near-identical method families share this class: repeated (closure id 0, labels 0–2),
/// optional (id 1, labels 3–5), tail (id 2, labels 6–8) and plain segments (id 3, labels 9–11).
/// They differ only in their labels and in the query function their Build method looks up.
/// </summary>
[Serializable]
public class QueryClosure13: ClosureAtom {
    /// <summary>
    /// Entry point of the plain-segment scan: starts from the empty frame and passes the list
    /// twice, once as the current position and once as the fixed start of the prefix segment.
    /// </summary>
    public Flowable EvaluateSegments(Compound exp, Environment env,
                           Globals globals) {
    Frame iframe=PairFrame.nil;
    return EvaluateSegmentsFrom(exp,exp,iframe,env,globals);
    }
    /// <summary>
    /// Tries each position of the list in turn. At the first position that yields frames, it
    /// returns those frames interleaved with a promise (label 10). When forced, the promise
    /// re-enters this method one position later with the saved frame iframe and the same iseg, so
    /// each alternative gets its own prefix SegmentAtom.
    /// </summary>
    public Flowable EvaluateSegmentsFrom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    Frame iframe=cframe;
        Flowable partres=null;
    // The prefix runs from iseg to the current position, so on the first call, where exp equals
    // iseg, it is empty.
    SegmentAtom varval=new SegmentAtom(iseg,exp);
    // The binding is added before the loop and holds varval itself, so moving its end with setEnd
    // also changes what this frame reports.
    cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,varval));
    // In the update clause exp advances before setEnd, so the prefix never includes the element
    // being tried. Example: for (p (H u v) q) where H is the expected head, if p yields no frames
    // the prefix grows to (p). At (H u v) the frame gets SegmentKey (p), HeadKey H, RestSegmentKey
    // (u v) and TailSegmentKey (q).
    for(; exp!=Compound.nil; exp=exp.cdr, varval.setEnd(exp))
        if((partres=EvaluateSegmentSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return partres.interleave(new GenericPromise(this,10,
                new object[]{exp,iseg,iframe,env,globals}));
    // Reached only when every position failed; exp is nil here, so this always returns the empty
    // stream.
    return EvaluateSegmentSequence(exp,cframe,env,globals);
    }
    /// <summary>
    /// Matches only the first element of exp. For each frame it yields, flatmap calls back through
    /// label 9 with the elements after it, so the tail segment can be bound.
    /// </summary>
    public Flowable EvaluateSegmentSequence(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    if(exp!=Compound.nil)
        return EvaluateSegmentItem(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,9,new object[]{exp.cdr, env,globals}));
    else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Continuation for label 9: receives one frame from the item match and binds the rest of the
    /// outer list as the tail segment.
    /// </summary>
    public Flowable EvaluateSegmentsWithFrame(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    return BindSegmentAtom(exp,exp,cframe,env,globals);
    }
    public Flowable BindSegmentAtom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    // The extended frame itself is returned as the result stream. The segment runs from exp to the
    // end of the list, so a match on the last element gets an empty tail.
    return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    public Flowable EvaluateSegmentItem(Sexp exp, Frame cframe, Environment env,
                           Globals globals) {
    // Items that WfeHelper.wfeCheckExpression turns into null give no frames; any other result is
    // cast to Compound.
    if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
        return EvaluateMatchedItem((Compound)exp,cframe,env,globals);
    else return KStream.theEmptyStream;
    }
    /// <summary>
    /// An item matches when its first element equals ExpectedHeadSymbol, either directly or as the
    /// expression inside a typed expression. An empty item or any other head gives the empty
    /// stream.
    /// </summary>
    public Flowable EvaluateMatchedItem(Compound exp, Frame cframe, Environment env,
                           Globals globals) {
    if(exp!=Compound.nil){
        if(!exp.car.equalp(PatternSymbols.ExpectedHeadSymbol) &&
        (!exp.car.typedExpressionp() ||
        !exp.car.getExpression().equalp(PatternSymbols.ExpectedHeadSymbol)))
            return KStream.theEmptyStream;
        // The head is bound as it appears, so a typed head keeps its typed form in the frame.
        cframe=cframe.addBinding(
            new Binding(PatternSymbols.HeadKey,exp.car));
            exp=exp.cdr;
    }
    else return KStream.theEmptyStream;

    // From here exp holds the item's elements after its head; these become RestSegmentKey.
    return BindTailSegment(exp,exp,cframe,env,globals);
    }
    public Flowable BindTailSegment(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    /// <summary>
    /// Rebuilds the list from a frame already adjoined to env. The head is applied to the rest
    /// segment, and that result goes through ConcatFunction and is crossConsed onto the tail
    /// segment. The prefix segment is crossAppended in front, and SegmentQueryFunction is applied
    /// to the whole. Each piece comes from env.lookupVariable, so env must supply both functions
    /// and the four segment keys.
    /// </summary>
    public Flowable BuildSegmentQuery(Environment env, Globals globals) {
        return env.lookupVariable(PatternSymbols.SegmentQueryFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
    }
    /// <summary>
    /// Tail variant: the same scan as the plain segments, continued through labels 7 (next
    /// position) and 6 (bind the tail segment).
    /// </summary>
    public Flowable EvaluateTailSegments(Compound exp, Environment env,
                           Globals globals) {
    Frame iframe=PairFrame.nil;
    return EvaluateTailSegmentsFrom(exp,exp,iframe,env,globals);
    }
    public Flowable EvaluateTailSegmentsFrom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    Frame iframe=cframe;
        Flowable partres=null;
    SegmentAtom varval=new SegmentAtom(iseg,exp);
    cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,varval));
    // Same prefix bookkeeping as EvaluateSegmentsFrom; the promise uses label 7 to resume one
    // position later.
    for(; exp!=Compound.nil; exp=exp.cdr, varval.setEnd(exp))
        if((partres=EvaluateTailSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return partres.interleave(new GenericPromise(this,7,
                new object[]{exp,iseg,iframe,env,globals}));
    return EvaluateTailSequence(exp,cframe,env,globals);
    }
    /// <summary>
    /// Matches the first element of exp; label 6 binds what follows it as the tail segment.
    /// </summary>
    public Flowable EvaluateTailSequence(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    if(exp!=Compound.nil)
        return EvaluateTailItem(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,6,new object[]{exp.cdr, env,globals}));
    else return KStream.theEmptyStream;
    }
    public Flowable EvaluateTailWithFrame(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    return BindTailSegmentAtom(exp,exp,cframe,env,globals);
    }
    public Flowable BindTailSegmentAtom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    public Flowable EvaluateTailItem(Sexp exp, Frame cframe, Environment env,
                           Globals globals) {
    if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
        return EvaluateTailMatchedItem((Compound)exp,cframe,env,globals);
    else return KStream.theEmptyStream;
    }
    /// <summary>
    /// Same head test as EvaluateMatchedItem: the head must equal ExpectedHeadSymbol directly or
    /// inside a typed expression.
    /// </summary>
    public Flowable EvaluateTailMatchedItem(Compound exp, Frame cframe, Environment env,
                           Globals globals) {
    if(exp!=Compound.nil){
        if(!exp.car.equalp(PatternSymbols.ExpectedHeadSymbol) &&
        (!exp.car.typedExpressionp() ||
        !exp.car.getExpression().equalp(PatternSymbols.ExpectedHeadSymbol)))
            return KStream.theEmptyStream;
        cframe=cframe.addBinding(
            new Binding(PatternSymbols.HeadKey,exp.car));
            exp=exp.cdr;
    }
    else return KStream.theEmptyStream;

    return BindTailBinding(exp,exp,cframe,env,globals);
    }
    public Flowable BindTailBinding(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    /// <summary>
    /// Same construction as BuildSegmentQuery, but the outermost call goes to TailQueryFunction.
    /// </summary>
    public Flowable BuildTailQuery(Environment env, Globals globals) {
        return env.lookupVariable(PatternSymbols.TailQueryFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
    }
    /// <summary>
    /// Optional variant, continued through labels 4 (next position) and 3 (bind the tail segment).
    /// </summary>
    public Flowable EvaluateOptionalSegments(Compound exp, Environment env,
                           Globals globals) {
    Frame iframe=PairFrame.nil;
    return EvaluateOptionalSegmentsFrom(exp,exp,iframe,env,globals);
    }
    public Flowable EvaluateOptionalSegmentsFrom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    Frame iframe=cframe;
        Flowable partres=null;
    SegmentAtom varval=new SegmentAtom(iseg,exp);
    cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,varval));
    // Same prefix bookkeeping as EvaluateSegmentsFrom; the promise uses label 4.
    for(; exp!=Compound.nil; exp=exp.cdr, varval.setEnd(exp))
        if((partres=EvaluateOptionalSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return partres.interleave(new GenericPromise(this,4,
                new object[]{exp,iseg,iframe,env,globals}));
    return EvaluateOptionalSequence(exp,cframe,env,globals);
    }
    /// <summary>
    /// Matches the first element of exp; label 3 binds what follows it as the tail segment.
    /// </summary>
    public Flowable EvaluateOptionalSequence(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    if(exp!=Compound.nil)
        return EvaluateOptionalItem(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,3,new object[]{exp.cdr, env,globals}));
    else return KStream.theEmptyStream;
    }
    public Flowable EvaluateOptionalWithFrame(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    return BindOptionalSegmentAtom(exp,exp,cframe,env,globals);
    }
    public Flowable BindOptionalSegmentAtom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    public Flowable EvaluateOptionalItem(Sexp exp, Frame cframe, Environment env,
                           Globals globals) {
    if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
        return EvaluateOptionalMatchedItem((Compound)exp,cframe,env,globals);
    else return KStream.theEmptyStream;
    }
    public Flowable EvaluateOptionalMatchedItem(Compound exp, Frame cframe, Environment env,
                           Globals globals) {
    if(exp!=Compound.nil){
        if(!exp.car.equalp(PatternSymbols.ExpectedHeadSymbol) &&
        (!exp.car.typedExpressionp() ||
        !exp.car.getExpression().equalp(PatternSymbols.ExpectedHeadSymbol)))
            return KStream.theEmptyStream;
        cframe=cframe.addBinding(
            new Binding(PatternSymbols.HeadKey,exp.car));
            exp=exp.cdr;
    }
    else return KStream.theEmptyStream;

    return BindOptionalTailSegment(exp,exp,cframe,env,globals);
    }
    public Flowable BindOptionalTailSegment(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    /// <summary>
    /// Same construction as BuildSegmentQuery, but the outermost call goes to
    /// OptionalQueryFunction.
    /// </summary>
    public Flowable BuildOptionalQuery(Environment env, Globals globals) {
        return env.lookupVariable(PatternSymbols.OptionalQueryFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
    }
    /// <summary>
    /// Repeated variant, continued through labels 1 (next position) and 0 (bind the tail segment).
    /// </summary>
    public Flowable EvaluateRepeatedSegments(Compound exp, Environment env,
                           Globals globals) {
    Frame iframe=PairFrame.nil;
    return EvaluateRepeatedSegmentsFrom(exp,exp,iframe,env,globals);
    }
    public Flowable EvaluateRepeatedSegmentsFrom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    Frame iframe=cframe;
        Flowable partres=null;
    SegmentAtom varval=new SegmentAtom(iseg,exp);
    cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,varval));
    // Same prefix bookkeeping as EvaluateSegmentsFrom; the promise uses label 1.
    for(; exp!=Compound.nil; exp=exp.cdr, varval.setEnd(exp))
        if((partres=EvaluateRepeatedSequence(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return partres.interleave(new GenericPromise(this,1,
                new object[]{exp,iseg,iframe,env,globals}));
    return EvaluateRepeatedSequence(exp,cframe,env,globals);
    }
    /// <summary>
    /// Matches the first element of exp; label 0 binds what follows it as the tail segment.
    /// </summary>
    public Flowable EvaluateRepeatedSequence(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    if(exp!=Compound.nil)
        return EvaluateRepeatedItem(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,0,new object[]{exp.cdr, env,globals}));
    else return KStream.theEmptyStream;
    }
    public Flowable EvaluateRepeatedWithFrame(Compound exp, Frame cframe,
                           Environment env, Globals globals) {
    return BindRepeatedSegmentAtom(exp,exp,cframe,env,globals);
    }
    public Flowable BindRepeatedSegmentAtom(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    public Flowable EvaluateRepeatedItem(Sexp exp, Frame cframe, Environment env,
                           Globals globals) {
    if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
        return EvaluateRepeatedMatchedItem((Compound)exp,cframe,env,globals);
    else return KStream.theEmptyStream;
    }
    public Flowable EvaluateRepeatedMatchedItem(Compound exp, Frame cframe, Environment env,
                           Globals globals) {
    if(exp!=Compound.nil){
        if(!exp.car.equalp(PatternSymbols.ExpectedHeadSymbol) &&
        (!exp.car.typedExpressionp() ||
        !exp.car.getExpression().equalp(PatternSymbols.ExpectedHeadSymbol)))
            return KStream.theEmptyStream;
        cframe=cframe.addBinding(
            new Binding(PatternSymbols.HeadKey,exp.car));
            exp=exp.cdr;
    }
    else return KStream.theEmptyStream;

    return BindRepeatedTailSegment(exp,exp,cframe,env,globals);
    }
    public Flowable BindRepeatedTailSegment(Compound exp, Compound iseg,
                           Frame cframe, Environment env,
                           Globals globals) {
    return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,Compound.nil)));

    }
    /// <summary>
    /// Same construction as BuildSegmentQuery, but the outermost call goes to
    /// RepeatedQueryFunction.
    /// </summary>
    public Flowable BuildRepeatedQuery(Environment env, Globals globals) {
        return env.lookupVariable(PatternSymbols.RepeatedQueryFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
    }

    /// <summary>
    /// Selects which of the four variants apply runs; set by the constructor.
    /// </summary>
    private int closureid=0;

    /// <summary>
    /// The environment goes to the base class, where call and apply read it as env.
    /// </summary>
    public QueryClosure13(int cid, Environment env, Globals globals)
        : base(env) {
        closureid=cid;
    }

    /// <summary>
    /// Dispatches a continuation. Flatmap labels (0, 3, 6, 9) get a frame from the item match as
    /// arg, with state {rest of list, env, globals}. Promise labels (1, 4, 7, 10) get state
    /// {current position, prefix start, frame before the prefix binding, env, globals} and resume
    /// the scan at state[0].cdr. Labels 2, 5, 8 and 11 take arg's head as a frame, adjoin it to the
    /// closure's env and build the query. An unknown label returns null.
    /// </summary>
    public override Flowable call(int label, Object[] state, Sexp arg) {
        Flowable result = null;
        switch(label){
      case 0:
        result= EvaluateRepeatedWithFrame((Compound)state[0],(Frame)arg,
                        (Environment)state[1],
                        (Globals)state[2]);
        break;
      case 1:
        result= EvaluateRepeatedSegmentsFrom(((Compound)state[0]).cdr,
                       (Compound)state[1],
                       (Frame)state[2],
                       (Environment)state[3],
                       (Globals)state[4]);
        break;
      case 2:
        // The adjoined environment is stored in InternalFunction.addjoinresult and then read back
        // from there as the argument for building the query.
        InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
        result= BuildRepeatedQuery(InternalFunction.addjoinresult,

                        (Globals)state[0]);
        break;
      case 3:
        result= EvaluateOptionalWithFrame((Compound)state[0],(Frame)arg,
                       (Environment)state[1],
                       (Globals)state[2]);
        break;
      case 4:
        result= EvaluateOptionalSegmentsFrom(((Compound)state[0]).cdr,
                        (Compound)state[1],
                        (Frame)state[2],
                        (Environment)state[3],
                        (Globals)state[4]);
        break;
      case 5:
        InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
        result= BuildOptionalQuery(InternalFunction.addjoinresult,

                       (Globals)state[0]);
        break;
      case 6:
        result= EvaluateTailWithFrame((Compound)state[0],(Frame)arg,
                        (Environment)state[1],
                        (Globals)state[2]);
        break;
      case 7:
        result= EvaluateTailSegmentsFrom(((Compound)state[0]).cdr,
                       (Compound)state[1],
                       (Frame)state[2],
                       (Environment)state[3],
                       (Globals)state[4]);
        break;
      case 8:
        InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
        result= BuildTailQuery(InternalFunction.addjoinresult,

                        (Globals)state[0]);
        break;
      case 9:
        result= EvaluateSegmentsWithFrame((Compound)state[0],(Frame)arg,
                       (Environment)state[1],
                       (Globals)state[2]);
        break;
      case 10:
        result= EvaluateSegmentsFrom(((Compound)state[0]).cdr,
                        (Compound)state[1],
                        (Frame)state[2],
                        (Environment)state[3],
                        (Globals)state[4]);
        break;
      case 11:
        InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
        result= BuildSegmentQuery(InternalFunction.addjoinresult,

                       (Globals)state[0]);
        break;
    }
        return result;
    }
  /// <summary>
  /// Runs the variant chosen by closureid over args. When exp is anything but TerminatorKey, only
  /// the first frame found is used and a single query is built. With TerminatorKey, flatmap builds
  /// one query per frame through label 11, 8, 5 or 2.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp,
                                  Globals globals) {
        Flowable result=null;
        Flowable closureres=null;
        switch(closureid){
      case 3:
    closureres=EvaluateSegments(args,env,globals);
    // Emptiness is tested by reference against the shared KStream.theEmptyStream instance.
    if(closureres!=KStream.theEmptyStream)
        if(exp!=PatternSymbols.TerminatorKey)
        result=BuildSegmentQuery(env.adjoin((Frame)closureres.getHead()),globals);
        else result=closureres.flatmap
        (new GenericInternalFunction(this,11,new object[]{globals}));
    break;
      case 2:
    closureres=EvaluateTailSegments(args,env,globals);
    if(closureres!=KStream.theEmptyStream)
        if(exp!=PatternSymbols.TerminatorKey)
        result=BuildTailQuery(env.adjoin((Frame)closureres.getHead()),globals);
        else result=closureres.flatmap
        (new GenericInternalFunction(this,8,new object[]{globals}));
    break;
      case 1:
    closureres=EvaluateOptionalSegments(args,env,globals);
    if(closureres!=KStream.theEmptyStream)
        if(exp!=PatternSymbols.TerminatorKey)
        result=BuildOptionalQuery(env.adjoin((Frame)closureres.getHead()),globals);
        else result=closureres.flatmap
        (new GenericInternalFunction(this,5,new object[]{globals}));
    break;
      case 0:
    closureres=EvaluateRepeatedSegments(args,env,globals);
    if(closureres!=KStream.theEmptyStream)
        if(exp!=PatternSymbols.TerminatorKey)
        result=BuildRepeatedQuery(env.adjoin((Frame)closureres.getHead()),globals);
        else result=closureres.flatmap
        (new GenericInternalFunction(this,2,new object[]{globals}));
    break;
    }

        // When no frame was found, TerminatorKey gives the empty stream, a symbol is returned
        // itself as the result, and anything else raises OutOfTheLanguageException.
        if(closureres==KStream.theEmptyStream)
      if(exp==PatternSymbols.TerminatorKey) result= KStream.theEmptyStream;
      else
      if(exp is SymbolAtom) result= exp;
      else throw new OutOfTheLanguageException(exp);

        // A closure id outside 0–3 leaves closureres null, which differs from the empty stream, so
        // null is returned.
        return result;
  }
}
}
