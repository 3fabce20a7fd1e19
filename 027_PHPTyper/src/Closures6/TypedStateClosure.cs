/*
 * A closure whose closureid selects one of four behaviours over state in its captured environment.
 * Ids 0 and 2 take no arguments and return m2644. Id 1 takes one argument accepted by
 * AMHelper.isType for z12677 and then applies m2672 with no arguments. Id 3 takes one argument
 * accepted for z12689 and stores it in m2650. apply matches the arguments into a frame and runs
 * the body in the captured environment adjoined with that frame. A failed match yields an empty
 * stream for z12789, returns a symbol expression unchanged, and otherwise throws
 * OutOfTheLanguageException.
 */
namespace PHPTyper.Closures6
{
  [System.Serializable]
  public class TypedStateClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    /// <summary>
    /// Accepts exactly one argument, and only if AMHelper.isType accepts it for z12689; it is then
    /// bound to z12685 in a fresh frame. A wrong count or wrong type gives theEmptyStream. For
    /// example, (v) with v of that type gives {z12685 = v}, and (v w) gives the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArg3( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe201 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          if ( Zenletia.Kablok.Runtime.matcher.AMHelper.isType( global::PHPTyper.Closures6.KnownSymbols.z12689,  exp.car,  env,  globals) )
            cframe201 = cframe201.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::PHPTyper.Closures6.KnownSymbols.z12685,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
          else
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          return cframe201;
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Runs in the environment adjoined with MatchTypedArg3's frame, so z12685 resolves to the
    /// checked argument, which setVariable writes into m2650. TypeCheckClosure.EvaluateTypeRule
    /// later reads m2650.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetFromArg3( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.setVariable( global::PHPTyper.Closures6.KnownSymbols.m2650,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12685));
    }
    /// <summary>
    /// Returns the current value of m2644, which StateClosure id 0 sets.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetState2( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2644);
    }
    /// <summary>
    /// Same check as MatchTypedArg3, but with type z12677 and binding name z12675.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArg1( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe203 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          if ( Zenletia.Kablok.Runtime.matcher.AMHelper.isType( global::PHPTyper.Closures6.KnownSymbols.z12677,  exp.car,  env,  globals) )
            cframe203 = cframe203.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::PHPTyper.Closures6.KnownSymbols.z12675,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
          else
             return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          return cframe203;
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Runs in the environment that holds z12675, applies m2672's value to an empty argument list
    /// with a null expression, and returns the result of that call.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyStored1( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2672).apply( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals);
    }
    /// <summary>
    /// Same lookup as GetState2; ids 0 and 2 both return m2644.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetState0( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2644);
    }
    
    /// <summary>
    /// Chooses the switch case in apply. A value outside 0 to 3 leaves both m and res null, so
    /// apply returns null.
    /// </summary>
    private int closureid = 0;
    
    public TypedStateClosure( int cid,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals): base( env)
    {
      this.closureid =  cid;
    }
    
    /// <summary>
    /// args is the argument list being matched. exp decides the outcome when the match fails, with
    /// z12789 turning a failure into an empty stream.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable m = null;
      switch(this.closureid)
        {
          case 3:
            // apply has no env parameter, so env here is the inherited captured environment, the
            // same one adjoined below and the one whose bindings isType consults.
            m = this.MatchTypedArg3( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                res =  this.SetFromArg3( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            break;
          
          case 2:
            // Ids 2 and 0 need no matcher. An empty argument list succeeds with the empty
            // PairFrame, and anything else is a failed match handled after the switch.
            if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
              {
                m = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                res =  this.GetState2( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            else
              {
                m = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              }
            break;
          
          case 1:
            // A type mismatch here also counts as a failed match, so with a symbol exp the call
            // returns exp instead of applying m2672.
            m = this.MatchTypedArg1( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                res =  this.ApplyStored1( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            break;
          
          case 0:
            if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
              {
                m = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                res =  this.GetState0( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            else
              {
                m = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              }
            break;
        }
      // Reached for every failed match, whether from a wrong argument count or a type check that
      // isType rejected.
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
