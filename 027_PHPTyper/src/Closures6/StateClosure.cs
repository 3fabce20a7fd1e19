/*
 * A closure whose closureid, fixed at construction, selects one of four behaviours over variables
 * in its captured environment. Id 0 stores its single argument in m2644, id 3 stores its single
 * argument in m2648, id 2 returns m2648 and id 1 returns FALSE. apply first matches the argument
 * list into a frame, then runs the chosen body in the captured environment adjoined with that
 * frame. When the match fails, the expression argument decides the outcome: z12789 gives an empty
 * stream, a symbol is returned as is, and anything else throws OutOfTheLanguageException.
 */
namespace PHPTyper.Closures6
{
  [System.Serializable]
  public class StateClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    /// <summary>
    /// Accepts exactly one argument and binds m2664 to it in a fresh frame. An empty list, or two
    /// or more arguments, gives theEmptyStream. For example, (a) gives {m2664 = a} and (a b) gives
    /// the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArg3( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe209 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          cframe209 = cframe209.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::PHPTyper.Closures6.KnownSymbols.m2664,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
          return cframe209;
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Runs in the captured environment adjoined with MatchArg3's frame, so the lookup of m2664
    /// finds the argument, which setVariable then writes into m2648. Returns what setVariable
    /// returns.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetFromArg3( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.setVariable( global::PHPTyper.Closures6.KnownSymbols.m2648,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2664));
    }
    /// <summary>
    /// Returns the current value of m2648, which SetFromArg3 changes.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetState2( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.m2648);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse1( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
    }
    /// <summary>
    /// Same shape as MatchArg3, but binds z12645 for SetFromArg0 to read.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArg0( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe209 =  Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
        {
          cframe209 = cframe209.addBinding( new Zenletia.Kablok.Runtime.evaluator.environments.Binding( global::PHPTyper.Closures6.KnownSymbols.z12645,  (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
          return cframe209;
        }
      else
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    /// <summary>
    /// Copies the matched argument from z12645 into m2644, which TypedStateClosure ids 0 and 2 read
    /// back.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetFromArg0( Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return  env.setVariable( global::PHPTyper.Closures6.KnownSymbols.m2644,  env.lookupVariable( global::PHPTyper.Closures6.KnownSymbols.z12645));
    }
    
    /// <summary>
    /// Selects the switch case in apply. A value outside 0 to 3 matches no case and leaves both m
    /// and res null, so apply returns null.
    /// </summary>
    private int closureid = 0;
    
    public StateClosure( int cid,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,  Zenletia.Kablok.Runtime.evaluator.Globals globals): base( env)
    {
      this.closureid =  cid;
    }
    
    /// <summary>
    /// args is the argument list being matched. exp decides what happens when the match fails, and
    /// z12789 makes a failure yield an empty stream instead of a value or an exception.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,  Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,  Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable m = null;
      switch(this.closureid)
        {
          case 3:
            m = this.MatchArg3( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) this.env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            // On success the matcher returns a single frame, and getHead takes it out so adjoin
            // can layer its bindings over the captured environment.
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                res =  this.SetFromArg3( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            break;
          
          case 2:
            // Ids 1 and 2 need no matcher. An empty argument list succeeds with the empty
            // PairFrame, and anything else counts as a failed match and falls through to the check
            // after the switch.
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
            if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
              {
                m = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                res =  this.ReturnFalse1( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            else
              {
                m = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              }
            break;
          
          case 0:
            m = this.MatchArg0( (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) args,  (Zenletia.Kablok.Runtime.evaluator.environments.Environment) this.env,  (Zenletia.Kablok.Runtime.evaluator.Globals) globals);
            if(m != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
              {
                res =  this.SetFromArg0( this.env.adjoin( ( Zenletia.Kablok.Runtime.evaluator.environments.Frame)m.getHead()),  globals);
              }
            break;
        }
      // Reached for every failed match, whatever the id.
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
