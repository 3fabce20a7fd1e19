/*
 * Orders a set of source files so that each file comes after the files it includes, then maps the
 * ordered files to internal file names. One class serves as eight closures, chosen by closureid:
 * apply matches the argument list against that id's pattern, adjoins the matched frame to the
 * captured environment and runs the body for that id. Closure 0 is the entry point; it defines
 * OriginalFileNames, AlreadyOrdered, Result and OrderFilesIncluded, and closures 2 to 6 read and
 * rewrite those shared variables through the environment. Conditional bodies are split into
 * numbered branches that ifmethod runs when a test stream is flatmapped through
 * ifinternalfunction.
 */
namespace Zenletia.PHPCA.Closures7
{
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.evaluator;
  [System.SerializableAttribute()]
  public class QueryRuleClosure:ClosureAtom
  {
    /// <summary>
    /// Runs one branch of a compiled conditional, picked by label. Labels are handed to
    /// ifinternalfunction in pairs; in each chain the early pairs yield only TRUE or FALSE from a
    /// test, and the last pair holds the real work against a nil alternative. An unknown label
    /// returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    // If function bodies
    {
      Flowable returnValue = null;

      switch (label)
      {
        case 1721:
          returnValue = Compound.nil;
          break;
        case 1722:
          returnValue = ExtendAndApplyRule(env, globals);
          break;
        case 1719:
          returnValue=Globals.TRUE;
          break;
        case 1720:
          returnValue = Globals.FALSE;
          break;
        case 1717:
          returnValue = Compound.nil;
          break;
        case 1718:
          // Reassigns Result to a segment built from Result crossAppended with the one-element
          // list (File); this is the final step of closure 4.
          returnValue = env.setVariable(PredefinedSymbols.Result, env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Result).crossAppend(env.lookupVariable(PredefinedSymbols.File).crossCons((Flowable)Compound.nil)),((Flowable)null),globals));
          break;
        case 1715:
          returnValue = Globals.FALSE;
          break;
        case 1716:
          // Tests whether File's internal name is null; the 1712/1711 pair turns that answer into
          // the boolean that the next flatmap in ApplyTwoElementQuery branches on.
          returnValue = env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.GetInternalFileName).apply(env.lookupVariable(PredefinedSymbols.File).crossCons((Flowable)Compound.nil),((Flowable)null),globals).crossCons((Flowable)Compound.nil),((Flowable)null),globals).flatmap(new ifinternalfunction(1712, 1711, this, env, globals));
          break;
        case 1713:
          returnValue=Globals.TRUE;
          break;
        case 1714:
          returnValue = Globals.FALSE;
          break;
        case 1711:
          returnValue=Globals.TRUE;
          break;
        case 1712:
          returnValue = Globals.FALSE;
          break;
        case 1709:
          returnValue = Compound.nil;
          break;
        case 1710:
          // Same reassignment of Result as label 1718, reached from RunTwoElementRule only after
          // all of File's includes have been visited, so any change those visits made to Result is
          // already in place.
          returnValue = env.setVariable(PredefinedSymbols.Result, env.lookupVariable(PredefinedSymbols.Segment).apply(env.lookupVariable(PredefinedSymbols.Result).crossAppend(env.lookupVariable(PredefinedSymbols.File).crossCons((Flowable)Compound.nil)),((Flowable)null),globals));
          break;
        case 1707:
          returnValue=Globals.TRUE;
          break;
        case 1708:
          returnValue = Globals.FALSE;
          break;
        case 1705:
          returnValue = Compound.nil;
          break;
        case 1706:
          // Starts the recursive visit of an included file X; reached from ApplyChainedQuery only
          // after both the Result test and the AlreadyOrdered test.
          returnValue = ExtendAndJoinRules(env, globals);
          break;
        case 1703:
          returnValue = Globals.FALSE;
          break;
        case 1704:
          // Second test of ApplyChainedQuery: checks X against AlreadyOrdered, which holds every
          // file whose visit has started, so a file met again through an include cycle does not
          // start a second visit.
          returnValue = env.lookupVariable(PredefinedSymbols.SegmentIncludesP).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.AlreadyOrdered).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).flatmap(new ifinternalfunction(1700, 1699, this, env, globals));
          break;
        case 1701:
          returnValue=Globals.TRUE;
          break;
        case 1702:
          returnValue = Globals.FALSE;
          break;
        case 1699:
          returnValue=Globals.TRUE;
          break;
        case 1700:
          returnValue = Globals.FALSE;
          break;
      }

      return returnValue;
    }
    /// <summary>
    /// Closure 7's pattern: accepts any argument list and binds S to a segment over the whole list.
    /// </summary>
    public Flowable BindWholeExpression(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      return AddSegmentBinding(exp, exp, frame, env, globals);
    }
    public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      // iseg is not read; the returned frame is cframe with only the S binding added.
      return cframe=cframe.addBinding(new Binding(PredefinedSymbols.S, (Flowable) new SegmentAtom(exp, (Compound)Compound.nil)));;
    }
    public Flowable Fail(Environment env,Globals globals)
    {
      // Returns FALSE whatever the environment holds; both paths of closure 7 end here.
      return Globals.FALSE;
    }
    /// <summary>
    /// Closure 0's pattern: matches a list of exactly one element and binds it to SourceFiles; nil
    /// or a longer list gives the empty stream, which apply treats as no match.
    /// </summary>
    public Flowable MatchSingleElement(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp != Compound.nil && exp.cdr == Compound.nil){
        frame=frame.addBinding(new Binding(PredefinedSymbols.SourceFiles, (Flowable) exp.car));
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Body of closure 0. The defines must run before the MapSegment calls, since closures 2 to 6
    /// look up AlreadyOrdered, Result and OrderFilesIncluded in this environment;
    /// OrderFilesIncluded is bound to closure 2 and then to closure 4. Each define is forced with
    /// forceAllSolutions at once.
    /// </summary>
    public Flowable RunQueryRules(Environment env,Globals globals)
    {
      
      ((Sexp)env.defineVariable(PredefinedSymbols.OriginalFileNames, env.lookupVariable(PredefinedSymbols.MapSegment).apply(new QueryRuleClosure(1, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.SourceFiles).crossCons((Flowable)Compound.nil)),((Flowable)null),globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(PredefinedSymbols.AlreadyOrdered, env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil,((Flowable)null),globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(PredefinedSymbols.Result, env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil,((Flowable)null),globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(PredefinedSymbols.OrderFilesIncluded, (Flowable)new QueryRuleClosure(2, env, globals))).forceAllSolutions();
      ((Sexp)env.defineVariable(PredefinedSymbols.OrderFilesIncluded, (Flowable)new QueryRuleClosure(4, env, globals))).forceAllSolutions();
      // Visits every original file name with closure 5, which starts an ordering visit depending
      // on Result; forced so Result is complete before the next line reads it.
      env.lookupVariable(PredefinedSymbols.MapSegment).apply(new QueryRuleClosure(5, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.OriginalFileNames).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).forceAllSolutions();
      // Returns the internal names of the ordered files by mapping closure 6 over Result.
      return env.lookupVariable(PredefinedSymbols.MapSegment).apply(new QueryRuleClosure(6, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)Compound.nil)),((Flowable)null),globals);
    }
    /// <summary>
    /// Closure 6's pattern: a one-element list, bound to X.
    /// </summary>
    public Flowable MatchSingleBinding(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp != Compound.nil && exp.cdr == Compound.nil){
        frame=frame.addBinding(new Binding(PredefinedSymbols.X, (Flowable) exp.car));
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    public Flowable QueryRemainder(Environment env,Globals globals)
    {
      // Body of closure 6: maps X to its internal file name.
      return env.lookupVariable(PredefinedSymbols.GetInternalFileName).apply(env.lookupVariable(PredefinedSymbols.X).crossCons((Flowable)Compound.nil),((Flowable)null),globals);
    }
    /// <summary>
    /// Closure 5's pattern: the same one-element shape, bound to X.
    /// </summary>
    public Flowable MatchSingleTerm(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp != Compound.nil && exp.cdr == Compound.nil){
        frame=frame.addBinding(new Binding(PredefinedSymbols.X, (Flowable) exp.car));
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Body of closure 5: the SegmentIncludesP test of X against Result becomes a boolean through
    /// labels 1720/1719, and that boolean picks between ExtendAndApplyRule (label 1722) and nil
    /// (label 1721).
    /// </summary>
    public Flowable ApplyPairQuery(Environment env,Globals globals)
    {
      return env.lookupVariable(PredefinedSymbols.SegmentIncludesP).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).flatmap(new ifinternalfunction(1720, 1719, this, env, globals)).flatmap(new ifinternalfunction(1722, 1721, this, env, globals));
    }
    public Flowable ExtendAndApplyRule(Environment env,Globals globals)
    {
      
      // Marks X as visited by consing it onto AlreadyOrdered before recursing, so closure 3's
      // AlreadyOrdered test already sees X while X's own includes are visited.
      env.setVariable(PredefinedSymbols.AlreadyOrdered, env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.AlreadyOrdered).crossCons((Flowable)Compound.nil)),((Flowable)null),globals)).forceAllSolutions();
      // Calls OrderFilesIncluded with the two-element list (X, includes of X), the shape that
      // closure 2 binds to File and Includes.
      return env.lookupVariable(PredefinedSymbols.OrderFilesIncluded).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.GetFilesIncluded).apply(env.lookupVariable(PredefinedSymbols.X).crossCons((Flowable)Compound.nil),((Flowable)null),globals).crossCons((Flowable)Compound.nil)),((Flowable)null),globals);
    }
    /// <summary>
    /// Closure 4's pattern: a two-element list whose second element is Compound.nil, so a file with
    /// an empty include list; File gets the first element. For example (f ()) matches, while (f
    /// (g)) gives the empty stream.
    /// </summary>
    public Flowable MatchTwoElements(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp.Length() == 2){
        frame=frame.addBinding(new Binding(PredefinedSymbols.File, (Flowable) exp.car));
        exp=exp.cdr;
        if(exp.car != Compound.nil)
          return KStream.theEmptyStream;
        exp=exp.cdr;
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Body of closure 4: three chained flatmaps. File reaches label 1718 and is written into
    /// Result only through the branches of the Result membership test and then the NullP test on
    /// its internal name.
    /// </summary>
    public Flowable ApplyTwoElementQuery(Environment env,Globals globals)
    {
      return env.lookupVariable(PredefinedSymbols.SegmentIncludesP).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).flatmap(new ifinternalfunction(1714, 1713, this, env, globals)).flatmap(new ifinternalfunction(1716, 1715, this, env, globals)).flatmap(new ifinternalfunction(1718, 1717, this, env, globals));
    }
    /// <summary>
    /// Closure 2's pattern: any two-element list, binding File to the first element and Includes to
    /// the second; unlike closure 4 it does not inspect the second element.
    /// </summary>
    public Flowable MatchTwoBindings(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp.Length() == 2){
        frame=frame.addBinding(new Binding(PredefinedSymbols.File, (Flowable) exp.car));
        exp=exp.cdr;
        frame=frame.addBinding(new Binding(PredefinedSymbols.Includes, (Flowable) exp.car));
        exp=exp.cdr;
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    public Flowable RunTwoElementRule(Environment env,Globals globals)
    {
      
      // Visits each included file with closure 3 first, forced, so the included files are handled
      // before File's own Result test below.
      env.lookupVariable(PredefinedSymbols.MapSegment).apply(new QueryRuleClosure(3, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.Includes).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).forceAllSolutions();
      // Then, depending on File's membership in Result, label 1710 rewrites Result with File or
      // label 1709 yields nil.
      return env.lookupVariable(PredefinedSymbols.SegmentIncludesP).apply(env.lookupVariable(PredefinedSymbols.File).crossCons(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).flatmap(new ifinternalfunction(1708, 1707, this, env, globals)).flatmap(new ifinternalfunction(1710, 1709, this, env, globals));
    }
    /// <summary>
    /// Closure 3's pattern: a one-element list, bound to X.
    /// </summary>
    public Flowable MatchHeadElement(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp != Compound.nil && exp.cdr == Compound.nil){
        frame=frame.addBinding(new Binding(PredefinedSymbols.X, (Flowable) exp.car));
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Body of closure 3: tests X against Result, then (label 1704) against AlreadyOrdered; only
    /// the path through both tests reaches ExtendAndJoinRules at label 1706, while labels 1703 and
    /// 1705 end the chain with FALSE or nil.
    /// </summary>
    public Flowable ApplyChainedQuery(Environment env,Globals globals)
    {
      return env.lookupVariable(PredefinedSymbols.SegmentIncludesP).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.Result).crossCons((Flowable)Compound.nil)),((Flowable)null),globals).flatmap(new ifinternalfunction(1702, 1701, this, env, globals)).flatmap(new ifinternalfunction(1704, 1703, this, env, globals)).flatmap(new ifinternalfunction(1706, 1705, this, env, globals));
    }
    /// <summary>
    /// Same steps as ExtendAndApplyRule, reached from closure 3 rather than from closure 5.
    /// </summary>
    public Flowable ExtendAndJoinRules(Environment env,Globals globals)
    {
      
      env.setVariable(PredefinedSymbols.AlreadyOrdered, env.lookupVariable(PredefinedSymbols.ConsSegment).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.AlreadyOrdered).crossCons((Flowable)Compound.nil)),((Flowable)null),globals)).forceAllSolutions();
      return env.lookupVariable(PredefinedSymbols.OrderFilesIncluded).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(env.lookupVariable(PredefinedSymbols.GetFilesIncluded).apply(env.lookupVariable(PredefinedSymbols.X).crossCons((Flowable)Compound.nil),((Flowable)null),globals).crossCons((Flowable)Compound.nil)),((Flowable)null),globals);
    }
    /// <summary>
    /// Closure 1's pattern: a one-element list, bound to X.
    /// </summary>
    public Flowable MatchLoneElement(Compound exp,Environment env,Globals globals)
    {
      Frame frame=PairFrame.nil;
      if(exp != Compound.nil && exp.cdr == Compound.nil){
        frame=frame.addBinding(new Binding(PredefinedSymbols.X, (Flowable) exp.car));
        return frame;
      }
      else
        return KStream.theEmptyStream;
    }
    public Flowable QueryByHead(Environment env,Globals globals)
    {
      // Body of closure 1, which closure 0 maps over SourceFiles to build OriginalFileNames: gives
      // GetCurrentFileName of X.
      return env.lookupVariable(PredefinedSymbols.GetCurrentFileName).apply(env.lookupVariable(PredefinedSymbols.X).crossCons((Flowable)Compound.nil),((Flowable)null),globals);
    }
    /// <summary>
    /// Continuation for GenericInternalFunction, created only by closure 7 with label 0; state[0]
    /// holds the Globals passed at creation.
    /// </summary>
    public override Flowable call(int label,object[] state,Sexp arg)
    {
      Flowable returnValue = null;

      switch (label)
      {
        case 0:
          // Stores the adjoined environment in the static InternalFunction.addjoinresult, which
          // every label-0 call overwrites, before handing it to Fail.
          InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
          returnValue = Fail(InternalFunction.addjoinresult,(Globals)state[0]);	break;
      }
      return returnValue;
    }
    /// <summary>
    /// Selects which pattern and body apply runs; set once by the constructor.
    /// </summary>
    private int closureid = 0;
    public QueryRuleClosure(int cid, Environment env, Globals globals) : base(env)
    {
      closureid = cid;
    }
    /// <summary>
    /// Dispatches on closureid: match args, then run the body in env extended by the head frame of
    /// the match. A match failure shows up as the match method returning KStream.theEmptyStream.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable returnValue = null;
      Flowable bindings = null;

      switch (closureid)
      {
        case 6:
          bindings = MatchSingleBinding(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = QueryRemainder(env.adjoin((Frame)bindings.getHead()), globals);
          break;
        case 5:
          bindings = MatchSingleTerm(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = ApplyPairQuery(env.adjoin((Frame)bindings.getHead()), globals);
          break;
        case 4:
          bindings = MatchTwoElements(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = ApplyTwoElementQuery(env.adjoin((Frame)bindings.getHead()), globals);
          break;
        case 3:
          bindings = MatchHeadElement(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = ApplyChainedQuery(env.adjoin((Frame)bindings.getHead()), globals);
          break;
        case 2:
          bindings = MatchTwoBindings(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = RunTwoElementRule(env.adjoin((Frame)bindings.getHead()), globals);
          break;
        case 1:
          bindings = MatchLoneElement(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = QueryByHead(env.adjoin((Frame)bindings.getHead()), globals);
          break;
        // Closure 7: when exp is CallXOperator, the frame goes through a flatmap continuation
        // (call, label 0); otherwise Fail runs directly. Either way the result is FALSE.
        case 7:
          bindings = BindWholeExpression(args, env, globals);
          if(bindings != KStream.theEmptyStream){
            if(exp != PredefinedSymbols.CallXOperator)
              returnValue = Fail(env.adjoin((Frame)bindings.getHead()), globals);
            else
              returnValue = bindings.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
          }
          break;
        case 0:
          bindings = MatchSingleElement(args, env, globals);
          if(bindings != KStream.theEmptyStream)
            returnValue = RunQueryRules(env.adjoin((Frame)bindings.getHead()), globals);
          break;
      }
      // Pattern mismatch: under CallXOperator the result is the empty stream, a symbol exp is
      // returned unchanged, and any other exp throws OutOfTheLanguageException. An id outside 0 to
      // 7 leaves bindings null, skips this block and returns null.
      if(bindings == KStream.theEmptyStream){
        if(exp == PredefinedSymbols.CallXOperator)
          returnValue = KStream.theEmptyStream;
        else if(exp is SymbolAtom)
          returnValue = exp;
        else
          throw new OutOfTheLanguageException(exp);
      }
      return returnValue;
    }
  }
}
