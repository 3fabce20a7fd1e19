namespace PHPTyper.Closures6
{
  /// <summary>
  /// Closure with three type-check behaviours. Id 0 answers false for any single argument, id 1
  // Built as z12849 by Uzqft_CbtjdUzqft.cs (its ids 0-2); TypeCheckClosure is the class of TypeCheckClosure.cs.
  /// answers true for a z12809 form with no operands, and id 2 runs z12713 on a typed argument.
  /// </summary>
  [System.Serializable]
  public class z12849 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArg2( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe210 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          // The argument binds to z12761 only if it passes the m2864 type test.
          if ( Zenletia.Kablok.Runtime.matcher.AMHelper.isType( global::PHPTyper.Closures6.KnownSymbols.m2864,  exp.car,  env,  globals) )
            cframe210 = cframe210.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::PHPTyper.Closures6.KnownSymbols.z12761,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
          else
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          return cframe210;
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Builds an executing form of z12713 over the bound value. It then applies that form to a
    /// one-element list holding the current shared state m2644.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteOnArg2( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return   Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting( global::PHPTyper.Closures6.KnownSymbols.z12713,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12761)).apply( env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2644).crossCons( (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArg1( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe213 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          // The single argument must itself be a form that MatchFunctor1 accepts.
          return  MatchFunctor1( exp.car,  cframe213,  env,  globals);
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctor1( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // wfeFunctorCheckExpression returns null when the head is not z12809. Otherwise it returns
      // the expression as a compound, and the operands are its cdr.
      if ( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression( exp,  (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) global::PHPTyper.Closures6.KnownSymbols.z12809)) !=  null)
        {
          // The z12809 form must have no operands. For example, a form of z12809 with one operand
          // fails the match.
          return  MatchEmptyRest1( ( ( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr,  cframe,  env,  globals);
        }
      else
        {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyRest1( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if(exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
        {
          return  cframe;
        }
      else
        {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnTrue1( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return   Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArg0( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe211 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      // Accepts any single argument and binds nothing. An empty list, or a list of two or more,
      // still fails.
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          return  cframe211;
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse0( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return   Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
    }
    
    /// <summary>
    /// Continuation for the lazy path of id 1. Label 0 is the only label handled, and any other
    /// label returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call( int label,  System.Object[] state,  Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      if(label == 0)
        {
          // The adjoined environment is kept in a shared static field before it is used. state[0]
          // carries the globals that were captured when the continuation was built.
          Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult =  env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
          res =  this.ReturnTrue1( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,  (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
        }
      return res;
    }
    
    private int closureid = 0;
    
    public z12849( int cid,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals): base( env)
    {
      this.closureid =  cid;
    }
    
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable m = null;
      switch(this.closureid)
        {
          case 2:
            m = this.MatchTypedArg2( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) this.env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                res =  this.ExecuteOnArg2( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            break;
          
          case 1:
            m = this.MatchArg1( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) this.env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                // Any exp other than z12789 gets a single direct TRUE.
                if(exp != global::PHPTyper.Closures6.KnownSymbols.z12789)
                  {
                    res =  this.ReturnTrue1( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
                  }
                else
                  {
                    // With z12789, the match is mapped lazily through the label-0 continuation.
                    // The result is then a stream with one TRUE for each matching frame.
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable m_ = m;
                    global::PHPTyper.Closures6.z12849 thisClosure = this;
                    int label = 0;
                    System.Object[] state = new System.Object[1];
                    state[0] =  globals;
                    res = m_.flatmap( new  Zenletia.Kablok.Runtime.utils.GenericInternalFunction(  thisClosure,  label,  state));
                  }
              }
            break;
          
          case 0:
            m = this.MatchArg0( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) this.env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                res =  this.ReturnFalse0( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            break;
        }
      // Only reached when no case matched. A successful match with the z12789 marker has already
      // set res to the mapped stream.
      if(m == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          if(exp == global::PHPTyper.Closures6.KnownSymbols.z12789)
            {
              res = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
          else
            {
              if(exp is  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                {
                  res =  exp;
                }
              else
                {
                  throw new  Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException( exp);
                }
            }
        }
      return res;
    }
    
  }

}
