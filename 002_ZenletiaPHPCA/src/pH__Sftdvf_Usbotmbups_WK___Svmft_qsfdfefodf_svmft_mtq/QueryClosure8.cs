/*
 * Scans an argument list for elements whose first item is one fixed keyword symbol, and rebuilds
 * the list around each hit using one of four near-identical pipelines chosen by a closure id. At
 * each split point it builds a frame binding the prefix segment, the matched keyword, the rest of
 * that element and the tail after it. Frames are produced lazily through flatmap and interleave,
 * and continuations come back through call by integer label. The four pipelines differ only in
 * which function the rebuilt list is finally given to. Each build writes the static
 * InternalFunction.addjoinresult.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime;
  
  /// <summary>
  /// Behaviour is fixed at construction by closureid: 3 uses the EvaluateAll/BuildCombinedQuery
  /// chain with labels 9 to 11, 2 the segmented chain with labels 6 to 8, 1 the root chain with
  /// labels 3 to 5, and 0 the stream chain with labels 0 to 2. Each chain passes this instance to
  /// GenericInternalFunction or GenericPromise with a label, so call must keep the same label
  /// numbers as the chain methods that create them.
  /// </summary>
  [System.Serializable]
  public class QueryClosure8 : ClosureAtom
  {
    
    /// <summary>
    /// Pipeline selector read by apply; only 0 to 3 reach a pipeline, and any other value falls
    /// through to the code after the switch.
    /// </summary>
    private int closureid = 0;
    
    /// <summary>
    /// The environment goes to the base closure and is later read as this.env, both for evaluation
    /// and for adjoining match frames; globals is not kept, because each apply and each
    /// continuation receives its own.
    /// </summary>
    public QueryClosure8(int cid, Environment env, Globals globals) : 
        base (env)
    {
      this.closureid = cid;
    }
    
    /// <summary>
    /// Runs the selected matcher over args to get a stream of frames, then lets exp decide the
    /// result. If frames exist and exp is not Symbols3.TerminatorKey, only the head frame is used
    /// to build one rebuilt query. If exp is the terminator, every frame is flatmapped into a
    /// query. With no frames, exp is the fallback: the terminator yields the empty stream, a symbol
    /// is returned as it is, and anything else throws OutOfTheLanguageException.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      Flowable bindingresult = null;
      object[] ps;
      switch (this.closureid)
      {
        // Take args (a b (K x y) c), where K is the keyword symbol and a and b do not match. The
        // match at (K x y) gives a frame binding segment (a b), head K, rest (x y) and tail (c).
        case 3:
          bindingresult = this.EvaluateAll(args, this.env, globals);
          if ((object) bindingresult != (object) KStream.theEmptyStream)
          {
            // Not the terminator: only the first frame from the stream is adjoined to this.env and
            // rebuilt.
            if ((object) exp != (object) Symbols3.TerminatorKey)
            {
              result = this.BuildCombinedQuery(this.env.adjoin(((Frame) (object) bindingresult.getHead())), globals);
            }
            else
            {
              // Terminator: label 11 makes call adjoin each frame to this.env and run
              // BuildCombinedQuery, so one query is produced per match.
              Flowable combinedBindings = bindingresult;
              QueryClosure8 combinedCallee = this;
              int combinedLabel = 11;
              ps = new object[1];
              ps[0] = globals;
              result = combinedBindings.flatmap(new GenericInternalFunction(combinedCallee, combinedLabel, ps));
            }
          }
          // No match: exp = TerminatorKey gives the empty stream, a symbol such as foo is returned
          // itself, and any other exp throws.
          if ((object) bindingresult == (object) KStream.theEmptyStream)
          {
            if ((object) exp == (object) Symbols3.TerminatorKey)
            {
              result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom)
            {
              result = exp;
            }
            else
            {
              throw new OutOfTheLanguageException(exp);
            }
            
          }
          return result;
        // Same shape as case 3 but with the segmented chain: EvaluateAllSegmented,
        // BuildSegmentQuery and labels 6 to 8.
        case 2:
          bindingresult = this.EvaluateAllSegmented(args, this.env, globals);
          if ((object) bindingresult != (object) KStream.theEmptyStream)
          {
            if ((object) exp != (object) Symbols3.TerminatorKey)
            {
              result = this.BuildSegmentQuery(this.env.adjoin(((Frame) (object) bindingresult.getHead())), globals);
            }
            else
            {
              Flowable segmentedBindings = bindingresult;
              QueryClosure8 segmentedCallee = this;
              int segmentedLabel = 8;
              ps = new object[1];
              ps[0] = globals;
              result = segmentedBindings.flatmap(new GenericInternalFunction(segmentedCallee, segmentedLabel, ps));
            }
          }
          if ((object) bindingresult == (object) KStream.theEmptyStream)
          {
            if ((object) exp == (object) Symbols3.TerminatorKey)
            {
              result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom)
            {
              result = exp;
            }
            else
            {
              throw new OutOfTheLanguageException(exp);
            }
            
          }
          return result;
        // Same shape again with the root chain: EvaluateRootChain, BuildRootQuery and labels 3 to
        // 5.
        case 1:
          bindingresult = this.EvaluateRootChain(args, this.env, globals);
          if ((object) bindingresult != (object) KStream.theEmptyStream)
          {
            if ((object) exp != (object) Symbols3.TerminatorKey)
            {
              result = this.BuildRootQuery(this.env.adjoin(((Frame) (object) bindingresult.getHead())), globals);
            }
            else
            {
              Flowable rootBindings = bindingresult;
              QueryClosure8 rootCallee = this;
              int rootLabel = 5;
              ps = new object[1];
              ps[0] = globals;
              result = rootBindings.flatmap(new GenericInternalFunction(rootCallee, rootLabel, ps));
            }
          }
          if ((object) bindingresult == (object) KStream.theEmptyStream)
          {
            if ((object) exp == (object) Symbols3.TerminatorKey)
            {
              result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom)
            {
              result = exp;
            }
            else
            {
              throw new OutOfTheLanguageException(exp);
            }
            
          }
          return result;
        // Stream chain: EvaluateStreamAll, BuildStreamQuery and labels 0 to 2.
        case 0:
          bindingresult = this.EvaluateStreamAll(args, this.env, globals);
          if ((object) bindingresult != (object) KStream.theEmptyStream)
          {
            if ((object) exp != (object) Symbols3.TerminatorKey)
            {
              result = this.BuildStreamQuery(this.env.adjoin(((Frame) (object) bindingresult.getHead())), globals);
            }
            else
            {
              Flowable streamBindings = bindingresult;
              QueryClosure8 streamCallee = this;
              int streamLabel = 2;
              ps = new object[1];
              ps[0] = globals;
              result = streamBindings.flatmap(new GenericInternalFunction(streamCallee, streamLabel, ps));
            }
          }
          if ((object) bindingresult == (object) KStream.theEmptyStream)
          {
            if ((object) exp == (object) Symbols3.TerminatorKey)
            {
              result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom)
            {
              result = exp;
            }
            else
            {
              throw new OutOfTheLanguageException(exp);
            }
            
          }
          return result;
      }
      // Reached only for a closureid outside 0 to 3, with bindingresult still null.
      if ((object) bindingresult == (object) KStream.theEmptyStream)
      {
        if ((object) exp == (object) Symbols3.TerminatorKey)
        {
          result = KStream.theEmptyStream;
        }
        else if (exp is SymbolAtom)
        {
          result = exp;
        }
        else
        {
          throw new OutOfTheLanguageException(exp);
        }
        
      }
      return result;
    }
    
    /// <summary>
    /// Starts the scan at the first element with an empty frame; exp is passed twice because the
    /// second copy marks where the prefix segment begins.
    /// </summary>
    public Flowable EvaluateAll(Compound exp, Environment env, Globals globals)
    {
      Frame emptyFrame = PairFrame.nil; 
      return this.EvaluateAllInFrame(exp, exp, emptyFrame, env, globals);
    }
    
    /// <summary>
    /// Walks exp one element at a time and tries a keyword match at each position. The SegmentKey
    /// binding holds a segment from iseg up to the current position, so it names the elements
    /// skipped before the match. At the first position that yields frames, those frames are
    /// returned interleaved with a promise that resumes the scan one element further on, so every
    /// matching position is reached lazily. For (a b (K x y) c) the first hit is the third element,
    /// with segment (a b). The resumed scan starts at (c) with segment (a b (K x y)).
    /// </summary>
    public Flowable EvaluateAllInFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame startFrame = cframe;
      Flowable headResult = null;
      // A new segment object is made per call and the loop moves its end with setEnd. Returning at
      // a match stops it there, so frames produced by an earlier call keep their own segment.
      SegmentAtom segment = new SegmentAtom(iseg, exp);
      {
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, ((Flowable) segment)));
        // The comma expression advances exp first and then passes the new position to setEnd, so
        // the segment always ends at the element about to be tried.
        for (; (object) exp != (object) (Compound.nil); exp = exp.cdr, segment.setEnd(exp))
        {
          if ((object) (headResult = this.EvaluateChained(exp, cframe, env, globals)) != (object) KStream.theEmptyStream)
          {
            {
              // State for label 10 holds the matched position, the segment start and the frame
              // from before the SegmentKey binding. The resumed scan therefore adds its own fresh
              // segment, not one on top of this binding.
              Flowable headStream = headResult;
              QueryClosure8 callee = this;
              int label = 10;
              object[] ps = new object[5];
              ps[0] = exp;
              ps[1] = iseg;
              ps[2] = startFrame;
              ps[3] = env;
              ps[4] = globals;
              return headStream.interleave(new GenericPromise(callee, label, ps));
            }
            
          }
        }
      }
      // The loop ends only when exp is nil, so this call always returns the empty stream; no
      // position matched.
      return this.EvaluateChained(exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Matches the element at the head of exp; for each resulting frame, label 9 binds the elements
    /// after it as the tail. Nil input gives the empty stream.
    /// </summary>
    public Flowable EvaluateChained(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        Flowable headResult = this.EvaluateExpression(exp.car, cframe, env, globals);
        QueryClosure8 callee = this;
        int label = 9;
        object[] state = new object[3];
        state[0] = exp.cdr;
        state[1] = env;
        state[2] = globals;
        return headResult.flatmap(new GenericInternalFunction(callee, label, state));
      }
      return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Target of label 9: arg is a frame from the head match, and exp is the list after the matched
    /// element.
    /// </summary>
    public Flowable BindSegmentForEvaluation(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return this.AddSegmentBinding(exp, exp, cframe, env, globals);
    }
    
    public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        // The extended frame is returned directly as the Flowable result, with TailSegmentKey
        // covering exp to the end of the list.
        return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// An element that wfeCheckExpression rejects with null gives no frames; an accepted one is
    /// treated as a Compound.
    /// </summary>
    public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) (exp = WfeHelper.wfeCheckExpression(exp)) != null)
      {
        return this.EvaluateKeywordForm(((Compound) exp), cframe, env, globals);
      }
      return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Accepts a form whose first item equals Symbols3.m23480, either directly or as the expression
    /// inside a typed expression. It binds that first item as HeadKey and the remaining items as
    /// RestSegmentKey. Nil, or any other first item, yields the empty stream. For (K x y) the frame
    /// gains HeadKey = K and RestSegmentKey = (x y).
    /// </summary>
    public Flowable EvaluateKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        if (!exp.car.equalp(((Sexp) Symbols3.m23480)))
        {
          if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(((Sexp) Symbols3.m23480)))
          {
            return KStream.theEmptyStream;
          }
          
        }
        
        // The bound value is the original first item, so a typed expression is kept whole, not
        // unwrapped.
        cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, ((Flowable) exp.car)));
        exp = exp.cdr;
      }
      else
      {
        return KStream.theEmptyStream;
      }
      return this.AddRemainderBinding(exp, exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Binds RestSegmentKey to a segment from exp to the end of the list and returns that frame as
    /// the result.
    /// </summary>
    public Flowable AddRemainderBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// Rebuilds the matched list from one adjoined frame and passes it to the function bound to
    /// Symbols3.m23458. The head value is applied to the rest list, that result is wrapped in a
    /// one-element list and given to ConcatFunction, then consed onto the tail and appended after
    /// the prefix segment. For segment (a b), head K, rest (x y) and tail (c), the argument is (a b
    /// R c), where R is ConcatFunction's result on (K applied to (x y)).
    /// </summary>
    public Flowable BuildCombinedQuery(Environment env, Globals globals)
    {
      return env.lookupVariable(Symbols3.m23458).apply(
        env.lookupVariable(Symbols3.SegmentKey).crossAppend(
          env.lookupVariable(Symbols3.ConcatFunction).apply(
            env.lookupVariable(Symbols3.HeadKey).apply(
              env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).crossCons(((Flowable) Compound.nil)),
            ((Flowable) null), globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable) Compound.nil)))),
        ((Flowable) null), globals);
    }
    
    /// <summary>
    /// Segmented chain entry: the same as EvaluateAll, but matching through EvaluateSegmentHead.
    /// </summary>
    public Flowable EvaluateAllSegmented(Compound exp, Environment env, Globals globals)
    {
      Frame emptyFrame = PairFrame.nil; 
      return this.EvaluateAllSegmentedInFrame(exp, exp, emptyFrame, env, globals);
    }
    
    /// <summary>
    /// Same scan as EvaluateAllInFrame; a hit resumes through label 7 at the next element.
    /// </summary>
    public Flowable EvaluateAllSegmentedInFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame startFrame = cframe;
      Flowable headResult = null;
      SegmentAtom segment = new SegmentAtom(iseg, exp);
      {
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, ((Flowable) segment)));
        for (; (object) exp != (object) (Compound.nil); exp = exp.cdr, segment.setEnd(exp))
        {
          if ((object) (headResult = this.EvaluateSegmentHead(exp, cframe, env, globals)) != (object) KStream.theEmptyStream)
          {
            {
              Flowable headStream = headResult;
              QueryClosure8 callee = this;
              int label = 7;
              object[] ps = new object[5];
              ps[0] = exp;
              ps[1] = iseg;
              ps[2] = startFrame;
              ps[3] = env;
              ps[4] = globals;
              return headStream.interleave(new GenericPromise(callee, label, ps));
            }
            
          }
        }
      }
      // exp is nil here, so this is always the empty stream.
      return this.EvaluateSegmentHead(exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Matches exp.car with EvaluateTermExpression, then label 6 binds the elements after it as the
    /// tail.
    /// </summary>
    public Flowable EvaluateSegmentHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        Flowable headResult = this.EvaluateTermExpression(((Sexp) exp.car), cframe, env, globals);
        QueryClosure8 callee = this;
        int label = 6;
        object[] state = new object[3];
        state[0] = exp.cdr;
        state[1] = env;
        state[2] = globals;
        return headResult.flatmap(new GenericInternalFunction(callee, label, state));
      }
      return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Target of label 6: binds TailSegmentKey on the match frame to exp through the end of the
    /// list.
    /// </summary>
    public Flowable BindSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return this.AddSegmentTailBinding(exp, exp, cframe, env, globals);
    }
    
    public Flowable AddSegmentTailBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// Null from wfeCheckExpression gives no frames; otherwise the keyword test runs.
    /// </summary>
    public Flowable EvaluateTermExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) (exp = WfeHelper.wfeCheckExpression(exp)) != null)
      {
        return this.EvaluateKeywordTerm(((Compound) exp), cframe, env, globals);
      }
      return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Same keyword test as EvaluateKeywordForm against Symbols3.m23480, binding HeadKey to the
    /// untouched first item and RestSegmentKey to the rest.
    /// </summary>
    public Flowable EvaluateKeywordTerm(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        if (!exp.car.equalp(((Sexp) Symbols3.m23480)))
        {
          if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(((Sexp) Symbols3.m23480)))
          {
            return KStream.theEmptyStream;
          }
          
        }
        
        cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, ((Flowable) exp.car)));
        exp = exp.cdr;
      }
      else
      {
        return KStream.theEmptyStream;
      }
      return this.AddKeywordRemainderBinding(exp, exp, cframe, env, globals);
    }
    
    public Flowable AddKeywordRemainderBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// Same rebuild as BuildCombinedQuery, but the final function is the one bound to
    /// Symbols3.z123455.
    /// </summary>
    public Flowable BuildSegmentQuery(Environment env, Globals globals)
    {
      return env.lookupVariable(Symbols3.z123455).apply(
        env.lookupVariable(Symbols3.SegmentKey).crossAppend(
          env.lookupVariable(Symbols3.ConcatFunction).apply(
            env.lookupVariable(Symbols3.HeadKey).apply(
              env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).crossCons(((Flowable) Compound.nil)),
            ((Flowable) null), globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable) Compound.nil)))),
        ((Flowable) null), globals);
    }
    
    /// <summary>
    /// Root chain entry: an empty frame, with the segment starting at the first element.
    /// </summary>
    public Flowable EvaluateRootChain(Compound exp, Environment env, Globals globals)
    {
      Frame emptyFrame = PairFrame.nil; 
      return this.EvaluateRootInFrame(exp, exp, emptyFrame, env, globals);
    }
    
    /// <summary>
    /// Same scan as EvaluateAllInFrame, matching through EvaluateRootHead and resuming through
    /// label 4.
    /// </summary>
    public Flowable EvaluateRootInFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame startFrame = cframe;
      Flowable headResult = null;
      SegmentAtom segment = new SegmentAtom(iseg, exp);
      {
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, ((Flowable) segment)));
        for (; (object) exp != (object) (Compound.nil); exp = exp.cdr, segment.setEnd(exp))
        {
          if ((object) (headResult = this.EvaluateRootHead(exp, cframe, env, globals)) != (object) KStream.theEmptyStream)
          {
            {
              Flowable headStream = headResult;
              QueryClosure8 callee = this;
              int label = 4;
              object[] ps = new object[5];
              ps[0] = exp;
              ps[1] = iseg;
              ps[2] = startFrame;
              ps[3] = env;
              ps[4] = globals;
              return headStream.interleave(new GenericPromise(callee, label, ps));
            }
            
          }
        }
      }
      // exp is nil here, so this is always the empty stream.
      return this.EvaluateRootHead(exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Matches exp.car with EvaluateRootExpression, then label 3 binds the elements after it as
    /// TailSegmentKey.
    /// </summary>
    public Flowable EvaluateRootHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        Flowable headResult = this.EvaluateRootExpression(exp.car, cframe, env, globals);
        QueryClosure8 callee = this;
        int label = 3;
        object[] state = new object[3];
        state[0] = exp.cdr;
        state[1] = env;
        state[2] = globals;
        return headResult.flatmap(new GenericInternalFunction(callee, label, state));
      }
      return KStream.theEmptyStream;
    }
    
    public Flowable BindRootSegment(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return this.AddRootSegmentBinding(exp, exp, cframe, env, globals);
    }
    
    public Flowable AddRootSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// Null from wfeCheckExpression gives no frames; otherwise the root keyword test runs.
    /// </summary>
    public Flowable EvaluateRootExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) (exp = WfeHelper.wfeCheckExpression(exp)) != null)
      {
        return this.EvaluateRootKeywordForm(((Compound) exp), cframe, env, globals);
      }
      return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Same keyword test against Symbols3.m23480 as the other chains, binding HeadKey and
    /// RestSegmentKey.
    /// </summary>
    public Flowable EvaluateRootKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        if (!exp.car.equalp(((Sexp) Symbols3.m23480)))
        {
          if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(((Sexp) Symbols3.m23480)))
          {
            return KStream.theEmptyStream;
          }
          
        }
        
        cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, ((Flowable) exp.car)));
        exp = exp.cdr;
      }
      else
      {
        return KStream.theEmptyStream;
      }
      return this.AddRootRemainderBinding(exp, exp, cframe, env, globals);
    }
    
    public Flowable AddRootRemainderBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// Same rebuild as BuildCombinedQuery, with the final function bound to Symbols3.z123463.
    /// </summary>
    public Flowable BuildRootQuery(Environment env, Globals globals)
    {
      return env.lookupVariable(Symbols3.z123463).apply(
        env.lookupVariable(Symbols3.SegmentKey).crossAppend(
          env.lookupVariable(Symbols3.ConcatFunction).apply(
            env.lookupVariable(Symbols3.HeadKey).apply(
              env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).crossCons(((Flowable) Compound.nil)),
            ((Flowable) null), globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable) Compound.nil)))),
        ((Flowable) null), globals);
    }
    
    /// <summary>
    /// Stream chain entry: an empty frame, with the segment starting at the first element.
    /// </summary>
    public Flowable EvaluateStreamAll(Compound exp, Environment env, Globals globals)
    {
      Frame emptyFrame = PairFrame.nil; 
      return this.EvaluateStreamInFrame(exp, exp, emptyFrame, env, globals);
    }
    
    /// <summary>
    /// Same scan as EvaluateAllInFrame, matching through EvaluateStreamHead and resuming through
    /// label 1.
    /// </summary>
    public Flowable EvaluateStreamInFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame startFrame = cframe;
      Flowable headResult = null;
      SegmentAtom segment = new SegmentAtom(iseg, exp);
      {
        cframe = cframe.addBinding(new Binding(Symbols3.SegmentKey, ((Flowable) segment)));
        for (; (object) exp != (object) (Compound.nil); exp = exp.cdr, segment.setEnd(exp))
        {
          if ((object) (headResult = this.EvaluateStreamHead(exp, cframe, env, globals)) != (object) KStream.theEmptyStream)
          {
            {
              Flowable headStream = headResult;
              QueryClosure8 callee = this;
              int label = 1;
              object[] ps = new object[5];
              ps[0] = exp;
              ps[1] = iseg;
              ps[2] = startFrame;
              ps[3] = env;
              ps[4] = globals;
              return headStream.interleave(new GenericPromise(callee, label, ps));
            }
            
          }
        }
      }
      // exp is nil here, so this is always the empty stream.
      return this.EvaluateStreamHead(exp, cframe, env, globals);
    }

    /// <summary>
    /// Matches exp.car with EvaluateStreamExpression, then label 0 binds the elements after it as
    /// TailSegmentKey.
    /// </summary>
    public Flowable EvaluateStreamHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        Flowable headResult = this.EvaluateStreamExpression(exp.car, cframe, env, globals);
        QueryClosure8 callee = this;
        int label = 0;
        object[] state = new object[3];
        state[0] = exp.cdr;
        state[1] = env;
        state[2] = globals;
        return headResult.flatmap(new GenericInternalFunction(callee, label, state));
      }
      return KStream.theEmptyStream;
    }

    public Flowable BindStreamSegment(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return this.AddStreamSegmentBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddStreamSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.TailSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }

    /// <summary>
    /// Null from wfeCheckExpression gives no frames; otherwise the stream keyword test runs.
    /// </summary>
    public Flowable EvaluateStreamExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) (exp = WfeHelper.wfeCheckExpression(exp)) != null)
      {
        return this.EvaluateStreamKeywordForm(((Compound) exp), cframe, env, globals);
      }
      return KStream.theEmptyStream;
    }

    /// <summary>
    /// Same keyword test against Symbols3.m23480, binding HeadKey to the first item and
    /// RestSegmentKey to the items after it.
    /// </summary>
    public Flowable EvaluateStreamKeywordForm(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if ((object) exp != (object) Compound.nil)
      {
        if (!exp.car.equalp(((Sexp) Symbols3.m23480)))
        {
          if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(((Sexp) Symbols3.m23480)))
          {
            return KStream.theEmptyStream;
          }
          
        }
        
        cframe = cframe.addBinding(new Binding(Symbols3.HeadKey, ((Flowable) exp.car)));
        exp = exp.cdr;
      }
      else
      {
        return KStream.theEmptyStream;
      }
      return this.AddStreamRemainderBinding(exp, exp, cframe, env, globals);
    }

    public Flowable AddStreamRemainderBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      {
        return cframe = cframe.addBinding(new Binding(Symbols3.RestSegmentKey, ((Flowable) new SegmentAtom(exp, Compound.nil))));
      }
    }
    
    /// <summary>
    /// Same rebuild as BuildCombinedQuery, with the final function bound to Symbols3.m23462.
    /// </summary>
    public Flowable BuildStreamQuery(Environment env, Globals globals)
    {
      return env.lookupVariable(Symbols3.m23462).apply(
        env.lookupVariable(Symbols3.SegmentKey).crossAppend(
          env.lookupVariable(Symbols3.ConcatFunction).apply(
            env.lookupVariable(Symbols3.HeadKey).apply(
              env.lookupVariable(Symbols3.RestSegmentKey).crossAppend(((Flowable) Compound.nil)), ((Flowable) null), globals).crossCons(((Flowable) Compound.nil)),
            ((Flowable) null), globals).crossCons(env.lookupVariable(Symbols3.TailSegmentKey).crossAppend(((Flowable) Compound.nil)))),
        ((Flowable) null), globals);
    }
    
    /// <summary>
    /// Dispatches the continuations created by the chain methods, three labels per chain. Labels 0,
    /// 3, 6 and 9 get state [rest, env, globals] plus a match frame as arg, and bind the tail.
    /// Labels 1, 4, 7 and 10 get state [position, segment start, start frame, env, globals], ignore
    /// arg and resume the scan. Labels 2, 5, 8 and 11 get state [globals] and build a query from
    /// the head of arg. A label outside 0 to 11 returns null.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable result = null;
      switch (label)
      {
        case 0:
          result = this.BindStreamSegment(((Compound) state[0]), ((Frame) (object) arg), ((Environment) state[1]), ((Globals) state[2]));
          break;
        case 1:
          // Resumes after the previous hit: state[0] is that hit's position, so cdr moves past it
          // while the segment start is kept.
          result = this.EvaluateStreamInFrame(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
          break;
        case 2:
          // The static InternalFunction.addjoinresult is overwritten on each build, so it holds
          // only the most recently adjoined environment.
          InternalFunction.addjoinresult = this.env.adjoin(((Frame) (object) arg.getHead()));
          result = this.BuildStreamQuery(InternalFunction.addjoinresult, ((Globals) state[0]));
          break;
        case 3:
          result = this.BindRootSegment(((Compound) state[0]), ((Frame) (object) arg), ((Environment) state[1]), ((Globals) state[2]));
          break;
        case 4:
          result = this.EvaluateRootInFrame(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
          break;
        case 5:
          InternalFunction.addjoinresult = this.env.adjoin(((Frame) (object) arg.getHead()));
          result = this.BuildRootQuery(InternalFunction.addjoinresult, ((Globals) state[0]));
          break;
        case 6:
          result = this.BindSegmentTail(((Compound) state[0]), ((Frame) (object) arg), ((Environment) state[1]), ((Globals) state[2]));
          break;
        case 7:
          result = this.EvaluateAllSegmentedInFrame(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
          break;
        case 8:
          InternalFunction.addjoinresult = this.env.adjoin(((Frame) (object) arg.getHead()));
          result = this.BuildSegmentQuery(InternalFunction.addjoinresult, ((Globals) state[0]));
          break;
        case 9:
          result = this.BindSegmentForEvaluation(((Compound) state[0]), ((Frame) (object) arg), ((Environment) state[1]), ((Globals) state[2]));
          break;
        case 10:
          result = this.EvaluateAllInFrame(((Compound) state[0]).cdr, ((Compound) state[1]), ((Frame) state[2]), ((Environment) state[3]), ((Globals) state[4]));
          break;
        case 11:
          InternalFunction.addjoinresult = this.env.adjoin(((Frame) (object) arg.getHead()));
          result = this.BuildCombinedQuery(InternalFunction.addjoinresult, ((Globals) state[0]));
          break;
      }
      return result;
    }
  }
}
