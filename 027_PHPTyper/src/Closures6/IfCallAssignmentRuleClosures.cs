/*
 * Three closure classes, each of which runs one of several rule bodies selected by the integer id
 * it was built with. Each apply call first matches its argument list, which often has to hold
 * exactly one element, and sometimes checks that element's type with AMHelper.isType. It adjoins
 * the resulting frame to the captured environment and runs the matching body, which reads or sets
 * variables there. When matching fails, every apply uses the same fallback on exp: the empty
 * stream for z12789, exp itself for a symbol, or an OutOfTheLanguageException for anything else.
 * CallRuleClosure id 0 builds a CallRuleClosure id 1 over its own environment and passes it
 * onward, so those two ids are meant to run in that order.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{

  [Serializable]
  public class IfRuleClosure : ClosureAtom
  {
    /// <summary>
    /// Branch bodies keyed by label for the ifinternalfunction objects built in ChainConditionals,
    /// which pass the pairs 270/269 and 272/271. Labels outside 269–272 return null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable ret = null;
      switch (label)
      {
        case 271: { ret = (env.lookupVariable(KnownSymbols.m2614)); break; }
        // Builds a four-element list: z12747 applied to (m2614), the label m2748, z12749 applied
        // to (m2650), and the label m2750. It then applies m2746 to that list.
        case 272: { ret = ((env.lookupVariable(KnownSymbols.m2746)).apply(((env.lookupVariable(KnownSymbols.z12747)).apply((((env.lookupVariable(KnownSymbols.m2614)).crossCons((Flowable)Compound.nil))), null, globals)).crossCons((((Sexp)(TypeLabels.m2748)).crossCons((((env.lookupVariable(KnownSymbols.z12749)).apply(((env.lookupVariable(KnownSymbols.m2650)).crossCons((Flowable)Compound.nil)), null, globals)).crossCons((((Sexp)(TypeLabels.m2750)).crossCons((Flowable)Compound.nil))))))), null, globals)); break; }
        case 269: { ret = (Globals.FALSE); break; }
        // Applies z12751 to the two-element list (m2650, z12651).
        case 270: { ret = ((env.lookupVariable(KnownSymbols.z12751)).apply(((env.lookupVariable(KnownSymbols.m2650)).crossCons((env.lookupVariable(KnownSymbols.z12651)).crossCons((Flowable)Compound.nil))), null, globals)); break; }
      }
      return ret;
    }
  
    /// <summary>
    /// Succeeds only for a one-element list whose element has type z12755, and binds that element
    /// to m2614. For example, (x) with x of that type gives a frame {m2614 = x}. An empty list, a
    /// list of two or more, or a wrong type gives the empty stream.
    /// </summary>
    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        if (AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))
          frame = frame.addBinding (new Binding (KnownSymbols.m2614, exp.car));
        else return (KStream.theEmptyStream);
        return (frame);
      }
      return (KStream.theEmptyStream);
    }
  
    /// <summary>
    /// Takes the stream in z12741 through two flatmap steps in a row. The first uses labels 270/269
    /// and the second 272/271, so the second step sees the output of the first.
    /// </summary>
    public Flowable ChainConditionals(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.z12741)).flatmap(new ifinternalfunction(270, 269, this, env, globals))
        .flatmap(new ifinternalfunction(272, 271, this, env, globals));
    }
  
    /// <summary>
    /// Binds the single element of a one-element list to z12645 without any type check. Any other
    /// length fails with the empty stream.
    /// </summary>
    public Flowable BindSingleParam(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        frame = frame.addBinding (new Binding (KnownSymbols.z12645, exp.car));
        return (frame);
      }
      return (KStream.theEmptyStream);
    }
  
    public Flowable ApplyBoundValue(Environment env, Globals globals)
    {
      // The assignment is forced at once, before z12641 is called, so m2644 already holds the
      // value when the call runs.
      env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645))
        .forceAllSolutions();
      // Calls z12641 with a one-element list holding the same bound value.
      return (env.lookupVariable(KnownSymbols.z12641)).apply(env.lookupVariable
        (KnownSymbols.z12645).crossCons(Compound.nil), null, globals);
    }
  
    /// <summary>
    /// This is a filter: it binds nothing and returns an empty frame only when the single element
    /// has type m2730. A wrong type, an empty list or a longer list all give the empty stream.
    /// </summary>
    public Flowable RequireNotType(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
        if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
          return (KStream.theEmptyStream);
        else return (frame);
      return (KStream.theEmptyStream);
    }
  
    public Flowable ReturnFalse(Environment env, Globals globals)
    {
      return (Globals.FALSE);
    }
  
    /// <summary>
    /// Applies the same one-element, type-m2730 test as RequireNotType. It is paired with
    /// ReturnResult instead of ReturnFalse.
    /// </summary>
    public Flowable RequireNotTypeAlt(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
        if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
          return (KStream.theEmptyStream);
        else return (frame);
      return (KStream.theEmptyStream);
    }
  
    public Flowable ReturnResult(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.m2644));
    }

    /// <summary>
    /// Chooses which match-and-body pair apply runs. It is set only by the constructor.
    /// </summary>
    private int closureid = 0;
    public IfRuleClosure (int cid, Environment env, Globals globals): base (env) { closureid = cid;}
  
    /// <summary>
    /// Body methods run only when matching gives a frame, and they see the captured env extended by
    /// that frame's head. An id other than 0–3 leaves frame null, so neither branch nor fallback
    /// runs and the result is null.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable ret = null;
      Flowable frame = null;
      switch (closureid)
      {
        case 3: { frame = MatchSingleArgument(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ChainConditionals(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
        case 2: { frame = BindSingleParam(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ApplyBoundValue(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
        case 1: { frame = RequireNotType(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ReturnFalse(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
        case 0: { frame = RequireNotTypeAlt(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ReturnResult(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
      }
      // Fallback when the arguments did not match.
      if (frame == KStream.theEmptyStream)
        if (exp == KnownSymbols.z12789)
          ret = (KStream.theEmptyStream);
        else if (exp is SymbolAtom)
          ret = (exp);
        else throw new OutOfTheLanguageException(exp);
      return (ret);
    }
  }

  [Serializable]
  public class CallRuleClosure : ClosureAtom
  {
    /// <summary>
    /// Used by id 3 and reached only with an empty argument list. It returns the current m2644.
    /// </summary>
    public Flowable ReturnResultAfterNil(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.m2644));
    }
  
    public Flowable ReturnResultAfterNilAlt(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.m2644));
    }
  
    /// <summary>
    /// Binds the single argument to m2614. Any other argument count fails.
    /// </summary>
    public Flowable BindArgument(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        frame = frame.addBinding (new Binding (KnownSymbols.m2614, (exp.car)));
        return (frame);
      }
      return (KStream.theEmptyStream);
    }
  
    /// <summary>
    /// Builds a CallRuleClosure with id 1 over this environment, which now includes m2614. It then
    /// calls z12711 with that closure followed by the m2614 value.
    /// </summary>
    public Flowable ApplyWrappedCall(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.z12711)).apply((new CallRuleClosure
        (1, env, globals)).crossCons((env.lookupVariable(KnownSymbols.m2614)).crossCons
        (Compound.nil)), null, globals);
    }
  
    /// <summary>
    /// Runs as id 1: binds the single argument it receives to m2714.
    /// </summary>
    public Flowable BindOperator(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        frame = frame.addBinding (new Binding (KnownSymbols.m2714, (exp.car)));
        return (frame);
      }
      return (KStream.theEmptyStream);
    }
  
    /// <summary>
    /// Gets a callable from MUtils.the_sexecuting for z12713 and the bound m2714. It then applies
    /// that callable to a one-element list holding m2644.
    /// </summary>
    public Flowable ExecuteOperator(Environment env, Globals globals)
    {
      return ((MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(
        KnownSymbols.m2714))).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(
        Compound.nil), null, globals));
    }

    private int closureid = 0;
    public CallRuleClosure (int cid, Environment env, Globals globals): base (env) { closureid = cid;}
  
    /// <summary>
    /// Ids 2 and 3 accept only an empty argument list. They adjoin an empty frame so the body runs
    /// in a fresh scope over env.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable ret = null;
      Flowable frame = null;
      switch (closureid)
      {
        case 1: { frame = BindOperator(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ExecuteOperator(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
        case 3: { if (args == Compound.nil)
          {
            frame = PairFrame.nil;
            ret = ReturnResultAfterNil(env.adjoin((Frame)frame.getHead()
              ), globals);
          }
          else frame = KStream.theEmptyStream; break; }
        case 2: { if (args == Compound.nil)
          {
            frame = PairFrame.nil;
            ret = ReturnResultAfterNilAlt(env.adjoin((Frame)frame.getHead()
              ), globals);
          }
          else frame = KStream.theEmptyStream; break; }
        case 0: { frame = BindArgument(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ApplyWrappedCall(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
      }
      if (frame == KStream.theEmptyStream)
        if (exp == KnownSymbols.z12789)
          ret = (KStream.theEmptyStream);
        else if (exp is SymbolAtom)
          ret = (exp);
        else throw new OutOfTheLanguageException(exp);
      return (ret);
    }
  }

  [Serializable]
  public class AssignmentRuleClosure : ClosureAtom
  {
    /// <summary>
    /// Binds the single argument to m2706. Any other length gives the empty stream.
    /// </summary>
    public Flowable BindSubject(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        frame = frame.addBinding (new Binding (KnownSymbols.m2706, exp.car));
        return (frame);
      }
      return (KStream.theEmptyStream);
    }
  
    public Flowable StoreSubject(Environment env, Globals globals)
    {
      // Copies m2706 into m2652 and forces the result before reading m2644. This means
      // ReturnStoredSubject, id 2, can later read the stored value.
      env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706))
        .forceAllSolutions();
      return (env.lookupVariable(KnownSymbols.m2644));
    }
  
    public Flowable ReturnStoredSubject(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.m2652));
    }
  
    /// <summary>
    /// Needs one argument of type z12689 and binds it to z12685. A wrong type or a wrong count
    /// fails.
    /// </summary>
    public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == Compound.nil)
      {
        if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
          frame = frame.addBinding (new Binding (KnownSymbols.z12685, exp.car));
        else return (KStream.theEmptyStream);
        return (frame);
      }
      return (KStream.theEmptyStream);
    }
  
    public Flowable ApplyTypedArgument(Environment env, Globals globals)
    {
      // Replaces m2650 with the result of z12695 applied to (old m2650, z12685), and returns
      // setVariable's result. For example, if m2650 is a and the argument is b, m2650 becomes
      // z12695(a, b).
      return (env.setVariable(KnownSymbols.m2650, (env.lookupVariable(KnownSymbols.z12695)).apply((env.lookupVariable
        (KnownSymbols.m2650)).crossCons((env.lookupVariable(KnownSymbols.z12685)).crossCons
        (Compound.nil)), null, globals)));
    }
  
    /// <summary>
    /// Used by id 0 with an empty argument list. It returns m2650 as it stands, including any
    /// update from id 1.
    /// </summary>
    public Flowable ReturnTypedResult(Environment env, Globals globals)
    {
      return (env.lookupVariable(KnownSymbols.m2650));
    }

    private int closureid = 0;
    public AssignmentRuleClosure (int cid, Environment env, Globals globals): base (env) { closureid = cid;}
  
    /// <summary>
    /// Id 3 stores a subject, id 2 reads it back, id 1 folds a typed argument into m2650, and id 0
    /// reads m2650.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable ret = null;
      Flowable frame = null;
      switch (closureid)
      {
        case 3: { frame = BindSubject(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = StoreSubject(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
        case 2: { if (args == Compound.nil)
          {
            frame = PairFrame.nil;
            ret = ReturnStoredSubject(env.adjoin((Frame)frame.getHead()
              ), globals);
          }
          else frame = KStream.theEmptyStream; break; }
        case 1: { frame = BindTypedArgument(args, env, globals);
          if (frame != KStream.theEmptyStream)
            ret = ApplyTypedArgument(env.adjoin((Frame)frame.getHead()
              ), globals); break; }
        case 0: { if (args == Compound.nil)
          {
            frame = PairFrame.nil;
            ret = ReturnTypedResult(env.adjoin((Frame)frame.getHead()
              ), globals);
          }
          else frame = KStream.theEmptyStream; break; }
      }
      if (frame == KStream.theEmptyStream)
        if (exp == KnownSymbols.z12789)
          ret = (KStream.theEmptyStream);
        else if (exp is SymbolAtom)
          ret = (exp);
        else throw new OutOfTheLanguageException(exp);
      return (ret);
    }
  }
}
