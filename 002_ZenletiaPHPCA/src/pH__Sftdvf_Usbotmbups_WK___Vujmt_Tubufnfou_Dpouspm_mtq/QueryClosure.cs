/*
 * Implements a family of interpreter closures whose behaviour is chosen by a numeric id given at
 * construction. apply dispatches on that id, matches the argument list against a pattern, adjoins
 * the resulting binding frame to the captured environment, and then runs one of the body methods.
 * Matching yields streams of frames, and an empty stream means no match. Multi-step matches resume
 * through call, which GenericInternalFunction and GenericPromise invoke with a label and saved
 * state. ifmethod supplies the branch values for ifinternalfunction.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq  
{
    [System.Serializable]
    public class QueryClosure : ClosureAtom
    {
    /// <summary>
    /// The labels come from the ifinternalfunction objects built in ProcessMatchedSegment: 2169 and
    /// 2170 give TRUE and FALSE for the first stage, 2171 gives TRUE and 2172 does the work for the
    /// second stage; any other label returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable result = null;
      switch (label)
      {
        case 2171:
            result = Globals.TRUE;
          break;
        case 2172:
            // Calls the function bound to z122657 with two arguments: a fresh id-3 closure over
            // this environment, and the value of z122639 that MatchFourElements bound.
            result = env.lookupVariable(Symbols.z122657)
              .apply(new QueryClosure(3, env, globals).crossCons(
                  env.lookupVariable(Symbols.z122639)
                    .crossCons(Compound.nil)), null, globals);
          break;
        case 2169:
            result = Globals.TRUE;
          break;
        case 2170:
            result = Globals.FALSE;
          break;
      }
      return result;
    }
    /// <summary>
    /// Replaces z122579 with the result of calling m22668 on two arguments: its current value and
    /// ExpressionSource.m22590.
    /// </summary>
    public Flowable AppendSourceExpression
      (Environment env, Globals globals)
      => env.setVariable (Symbols.z122579,
          env.lookupVariable (Symbols.m22668 ).apply
            (env.lookupVariable (Symbols.z122579 ).crossCons
               (((Sexp)ExpressionSource.m22590).crossCons (Compound.nil)), null, globals));
    
    /// <summary>
    /// The match runs only for its side effects, and every solution is forced before z122577 is
    /// replaced by m22662 applied to it; the match result itself is discarded.
    /// </summary>
    public Flowable ProcessCurrentStatement(Environment env, Globals globals)
    { MatchCurrentStatement( env, globals).forceAllSolutions();
      return env.setVariable (Symbols.z122577,
        env.lookupVariable (Symbols.m22662).apply
          (env.lookupVariable (Symbols.z122577 ).crossCons (Compound.nil), null, globals));
    }
    
    /// <summary>
    /// Takes the first element of the list in z122577. On a match, the first frame of the stream is
    /// adjoined and processed; otherwise nil is returned.
    /// </summary>
    public Flowable MatchCurrentStatement
      (Environment env, Globals globals)
    { { Sexp exp =   env.lookupVariable (Symbols.z122577 ).getHead();
        var cframevar =   PairFrame.nil;
        Flowable parseresul =   null;
        if (((parseresul =   (MatchSegment  (exp, cframevar, env, globals)))
              != KStream.theEmptyStream))
		{ env = (env.adjoin(((Frame)parseresul.getHead() )));
	      return (ProcessMatchedSegment ( env, globals)); }
        else { parseresul =   PairFrame.nil;
	      return Compound.nil; }
	}
    }
    
    /// <summary>
    /// Both flatmap stages run over the value of m22640 and are forced eagerly. The result is the
    /// remainder segment z122653 bound by MatchRemainder, not the flatmap output.
    /// </summary>
    public Flowable ProcessMatchedSegment
      (Environment env, Globals globals)
    { env.lookupVariable (Symbols.m22640 ).flatmap  (new ifinternalfunction(2170, 2169, this, env, globals)).flatmap
              (new ifinternalfunction(2172, 2171, this, env, globals)).forceAllSolutions();
      return env.lookupVariable (Symbols.z122653);
    }
    
    /// <summary>
    /// Succeeds only for a list of exactly one element, which it binds to z122659 in a fresh frame;
    /// nil, or two or more elements, gives the empty stream.
    /// </summary>
    public Flowable MatchSingleArgument
      (Compound exp, Environment env, Globals globals)
    { var cframevar =   (PairFrame.nil);
      if (exp != Compound.nil &&
      exp.cdr ==  Compound.nil)
      { return   ((((cframevar)).addBinding (new Binding (Symbols.z122659,
          ((Flowable)(exp.car))))));
      }
      return   KStream.theEmptyStream;
    }
    
    public Flowable ApplyToArgument
      (Environment env, Globals globals)
      => env.lookupVariable(Symbols.z122593).apply(
          env.lookupVariable(Symbols.z122659).crossCons (Compound.nil), null,
          globals);
    
    /// <summary>
    /// Only a SegmentAtom can match, and its elements are matched as a list; any other expression
    /// yields no frames.
    /// </summary>
    public Flowable MatchSegment
      (Sexp exp, Frame cframe, 
       Environment env, Globals globals)
    { { if ((exp is SegmentAtom))
          return MatchSegmentElements(((SegmentAtom)exp).segmentValue(),
          					cframe, env, globals);
        return KStream.theEmptyStream;
      }
    }
    
    /// <summary>
    /// The first element must be a z122631 functor. For each frame that match yields, call label 2
    /// binds the rest of the list (exp.cdr) as the remainder.
    /// </summary>
    public Flowable MatchSegmentElements
      (Compound exp,Frame cframe, 
       Environment env, Globals globals)
    { if (exp != Compound.nil)
        {  Flowable parseresul =   (MatchFunctorPattern(exp.car, (cframe), env, globals));
		   return (parseresul.flatmap  (new GenericInternalFunction (this, 2,
		       new object[] { exp.cdr, env, globals })));
		}
		return KStream.theEmptyStream;
    }
    
    public Flowable MatchRemainder
      (Compound exp, Frame cframe,
       Environment env, Globals globals)
      { return BindRemainder(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// The remainder is stored as an open-ended SegmentAtom running from exp to nil.
    /// </summary>
    public Flowable BindRemainder
      (Compound exp, Compound iseg,
       Frame cframe, Environment env, Globals globals)
      { return   (cframe.addBinding (new Binding (Symbols.z122653,
                    ((Flowable)new SegmentAtom (exp, Compound.nil)))));
    }
    
    /// <summary>
    /// wfeFunctorCheckExpression gives null unless exp is a functor headed by z122631; on success
    /// its cdr, the argument list, is matched.
    /// </summary>
    public Flowable MatchFunctorPattern
      (Sexp exp, Frame cframe, Environment env, Globals globals)
    { if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.z122631))
              != null)
		return ((MatchFunctorArguments(((Compound)exp ).cdr, cframe, env, globals)));
      return   KStream.theEmptyStream;
    }
    
    public Flowable MatchFunctorArguments
      (Compound exp, Frame cframe, Environment env, Globals globals)
      { return   MatchArgumentSegment(exp, exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Looks for the split where exactly four elements remain, binding m22554 to a segment covering
    /// the prefix before exp; setEnd advances its end on each step. Example: arguments (a b c d e
    /// f) fail at a and b, then (c d e f) matches, giving m22554 = (a b), z122639 = c and m22640 =
    /// d. Further splits come lazily through a GenericPromise with label 1, which restarts from
    /// exp.cdr with startframe.
    /// </summary>
    public Flowable MatchArgumentSegment
      (Compound exp, Compound iseg,
       Frame cframe, Environment env, Globals globals)
      { Frame startframe =   cframe;
        Flowable parseresul =   null;
        SegmentAtom segment =   new SegmentAtom (iseg, exp);
        cframe = (cframe.addBinding (new Binding (Symbols.m22554, (Flowable)segment)));
        for (; exp != Compound.nil; exp = exp.cdr, segment.setEnd (exp))
           if ((parseresul = MatchFourElements(exp, cframe, env, globals))
                    != KStream.theEmptyStream)
		       return (parseresul.interleave (new GenericPromise (this, 1,
		           new object[] { exp, iseg, startframe, env, globals })));
		// Reached when exp is nil, which does not have length four, so the result is the empty
		// stream.
		return ((MatchFourElements (exp, cframe, env, globals)));
    }
    
    /// <summary>
    /// The third and fourth elements are stepped over but not bound.
    /// </summary>
    public Flowable MatchFourElements
      (Compound exp, Frame cframe, Environment env, Globals globals)
      { if (exp.Length () == 4)
          { cframe = (cframe.addBinding (new Binding (Symbols.z122639 ,(Flowable)(exp.car))));
            exp =   (exp.cdr);
            cframe = (cframe.addBinding (new Binding (Symbols.m22640 ,(Flowable)(exp.car))));
            exp =   (exp.cdr);
            exp =   (exp.cdr);
            exp =   (exp.cdr);
            return   (cframe);
        }
        return   (KStream.theEmptyStream);
    }
    
    /// <summary>
    /// Builds a z122631 functor call from eight fixed arguments (fresh m22578 results, the value of
    /// m22588 and FALSE constants). It then sets z122577 to m22578 applied to that new element
    /// followed by the elements already in z122577.
    /// </summary>
    public Flowable BuildStatement
      (Environment env, Globals globals)
      => env.setVariable(Symbols.z122577,
            env.lookupVariable(Symbols.m22578).apply(
              env.lookupVariable(Symbols.z122631).apply(
                            env.lookupVariable(Symbols.m22578).apply(Compound.nil, null, globals)
              .crossCons(env.lookupVariable(Symbols.m22578).apply(Compound.nil, null, globals)
              .crossCons(env.lookupVariable(Symbols.m22588).crossCons(Globals.FALSE
              .crossCons(env.lookupVariable(Symbols.m22578).apply(Compound.nil, null, globals)
              .crossCons(Globals.FALSE.crossCons(Globals.FALSE.crossCons(env.lookupVariable(Symbols.m22578).apply(Compound.nil, null, globals)
              .crossCons(Compound.nil)))))))), null, globals)
            .crossCons(env.lookupVariable (Symbols.z122577)
            .crossAppend(Compound.nil)), null, globals));
    
    /// <summary>
    /// Same one-argument rule as MatchSingleArgument, but the argument must be an m22628 functor,
    /// whose argument list is then bound.
    /// </summary>
    public Flowable MatchQueryArguments
      (Compound exp, Environment env, Globals globals)
      { var cframevar =   (PairFrame.nil);
        if (exp != Compound.nil &&
       exp.cdr ==  Compound.nil)
        {   return   (MatchQueryFunctor(exp.car, cframevar, env, globals));
		   }
        return   KStream.theEmptyStream;
    }
    
    public Flowable MatchQueryFunctor
      (Sexp exp, Frame cframe, Environment env, Globals globals)
    { if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m22628))
              != null)
		return ((MatchQueryFunctorArguments(((Compound)exp ).cdr, cframe, env, globals)));
      return   KStream.theEmptyStream;
    }
    
    public Flowable MatchQueryFunctorArguments
      (Compound exp, Frame cframe, Environment env, Globals globals)
      { return   BindQuerySegment(exp, exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Binds m22622 to all of the functor's arguments as an open-ended segment; this step cannot
    /// fail.
    /// </summary>
    public Flowable BindQuerySegment
      ( Compound exp, Compound iseg,
       Frame cframe, Environment env, Globals globals)
      { return   (cframe.addBinding (new Binding (Symbols.m22622 ,
                (Flowable)(new SegmentAtom (exp, Compound.nil)))));
    }
    
    /// <summary>
    /// Spreads the m22622 segment into the argument list for the function bound to z122621.
    /// </summary>
    public Flowable ApplyQuery
      (Environment env, Globals globals)
      => env.lookupVariable(Symbols.z122621).apply(
          env.lookupVariable(Symbols.m22622).crossAppend(Compound.nil), null, globals);

    /// <summary>
    /// The labels match the ids given to GenericInternalFunction and GenericPromise in this class.
    /// state holds the values captured when those objects were built, and arg is the frame from the
    /// preceding stream stage.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable result = null;
      switch (label)
      {
        case 0:
            // The adjoined environment passes through the shared static
            // InternalFunction.addjoinresult. It starts from the closure's captured env, not the
            // environment of the apply call.
            InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
            result = ApplyQuery(InternalFunction.addjoinresult, (Globals)state[0]);
          break;
        case 1:
            result = MatchArgumentSegment(((Compound)state[0]).cdr, (Compound)state[1],
              (Frame)state[2], (Environment)state[3], (Globals)state[4]);
          break;
        case 2:
            result = MatchRemainder((Compound)state[0], (Frame)arg,
              (Environment)state[1], (Globals)state[2]);
          break;
      }
      return result;
    }

    /// <summary>
    /// Selects the apply branch; ids 0 through 4 are handled, and any other id makes apply return
    /// null.
    /// </summary>
    private int closureid = 0;

    public QueryClosure(int cid, Environment env, Globals globals) : base(env)
    {
      closureid = cid;
    }

    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      Flowable parseresul = null;
      switch (closureid)
      {
        case 3:
            parseresul = MatchSingleArgument(args, env, globals);
            if (parseresul != KStream.theEmptyStream)
              result = ApplyToArgument(env.adjoin((Frame)parseresul.getHead()), globals);
          break;
        // Ids 4, 2 and 1 take no arguments. A nil argument list adjoins an empty frame; anything
        // else counts as a failed match.
        case 4:
            if (args == Compound.nil)
            { parseresul = PairFrame.nil;
              result = AppendSourceExpression(env.adjoin((Frame)parseresul.getHead()), globals); }
            else parseresul = KStream.theEmptyStream;
          break;
        case 2:
            if (args == Compound.nil)
            { parseresul = PairFrame.nil;
              result = ProcessCurrentStatement(env.adjoin((Frame)parseresul.getHead()), globals); }
            else parseresul = KStream.theEmptyStream;
          break;
        case 1:
            if (args == Compound.nil)
            { parseresul = PairFrame.nil;
              result = BuildStatement(env.adjoin((Frame)parseresul.getHead()), globals); }
            else parseresul = KStream.theEmptyStream;
          break;
        case 0:
            parseresul = MatchQueryArguments(args, env, globals);
            if (parseresul != KStream.theEmptyStream)
            { if (exp != Symbols.z122599)
                result = ApplyQuery(env.adjoin((Frame)parseresul.getHead()), globals);
              else
                result = parseresul.flatmap(new GenericInternalFunction(this, 0,
                    new object[] { globals }));
            }
          break;
      }
      // On a failed match, z122599 gives the empty stream, any other symbol is returned unchanged,
      // and a non-symbol exp raises OutOfTheLanguageException.
      if (parseresul == KStream.theEmptyStream)
      { if (exp == Symbols.z122599) result = KStream.theEmptyStream;
        else if (exp is SymbolAtom) result = exp;
        else throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
    }
}
