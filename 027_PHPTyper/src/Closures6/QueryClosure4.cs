/*
 * Dispatches on the id given at construction to one of four clauses. Each accepts exactly one
 * argument and binds it before running its body in the extended environment. Clause 0 stores its
 * argument in m2644, which clause 3 reads. Clause 2 defines m2758 and runs a fixed series of calls
 * on it. Clause 1 flat-maps a stream through two ifinternalfunction stages whose label numbers
 * name the branches ifmethod evaluates.
 */
namespace PHPTyper.Closures6
{
  using Zenletia.Kablok.Runtime;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.utils;


  [System.Serializable]
  public class QueryClosure4 : ClosureAtom
  {
    new int closureid = 0;

  public QueryClosure4 (int cid, Environment env, Globals globals)
	  : base(env)
  {
			closureid = cid;
    }
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		  {
	Flowable res = null;
	Flowable test = null;

	// Any other id leaves test null, so the fallback is skipped and null is returned.
	switch (closureid)
	  {
	  case 3:
		test = MatchSingleArgument((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = ExecuteSingle ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 2:
		test = MatchSingleVariableArgument((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = DefineAndExecute ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 1:
		test = MatchSingleSymbol((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = ChainInternalFunctions ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 0:
		test = MatchSingleParameter((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = AssignParameter ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
      }
      /* Check if it's a symbol */
        if (test == KStream.theEmptyStream) {
          // On no match, one known symbol gives the empty stream, other symbols are returned as
          // they are, and anything else throws OutOfTheLanguageException.
          if (exp == KnownSymbols.z12789) {
            res = KStream.theEmptyStream;
          } else if (exp is SymbolAtom) {
            res = exp;
          } else throw new OutOfTheLanguageException(exp);
        }

      return res;
    } // apply

    /// <summary>
    /// Holds the bodies for labels 297 to 300, the numbers ChainInternalFunctions passes to
    /// ifinternalfunction; any other label returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable res = null;
      switch (label)
      {
        case 299:
          res = env.lookupVariable(KnownSymbols.m2614);
          break;
        case 300:
          // Applies m2746 to four items: z12747's result on the bound argument, the label m2748,
          // z12749's result on m2650, and the label m2750.
          res = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil), null, globals).crossCons(((Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).crossCons(((Sexp)TypeLabels.m2750).crossCons(Compound.nil)))), null, globals);
          break;
        case 297:
          res = Globals.FALSE;
          break;
        case 298:
          // Applies the procedure under z12751 to the pair of m2650 and z12651.
          res = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)), null, globals);
          break;
      }
      return res;
    }

    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        // The one argument must also pass AMHelper.isType against a known type symbol; a failing
        // argument makes the clause not match.
        if(AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
        frame = frame.addBinding(new Binding(KnownSymbols.z12761, exp.car));
        else return KStream.theEmptyStream;
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable ExecuteSingle(Environment env, Globals globals)
    {
      // First applies z12617 to m2644 and the bound argument, then applies what
      // MUtils.the_sexecuting returns for a known symbol and that result to an empty argument
      // list.
      return MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals)).apply(((Compound)Compound.nil), null, globals);
    }

    public Flowable MatchSingleVariableArgument(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        if(AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
        frame = frame.addBinding(new Binding(KnownSymbols.z12761, exp.car));
        else return KStream.theEmptyStream;
        return frame;
      } else return KStream.theEmptyStream;
    }

    /// <summary>
    /// Defines m2758 from a no-argument call to z12759 first, because the three steps after it look
    /// that variable up. Each step is forced with forceAllSolutions and its result discarded, and
    /// m2758 is returned.
    /// </summary>
    public Flowable DefineAndExecute(Environment env, Globals globals)
    {
      ((Sexp)env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(((Compound)Compound.nil), null, globals))).forceAllSolutions();
      MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals).forceAllSolutions();
      env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2758).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
      // The inner the_sexecuting call on the bound argument is applied to an empty list first, and
      // its result is the sole argument of the outer call on m2758.
      MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(((Compound)Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.m2758);
    }

    public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        // Binds the argument to m2614, the name that labels 299 and 300 of ifmethod read.
        if(AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))
        frame = frame.addBinding(new Binding(KnownSymbols.m2614, exp.car));
        else return KStream.theEmptyStream;
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable ChainInternalFunctions(Environment env, Globals globals)
    {
      // Each ifinternalfunction gets this closure and the environment holding the m2614 binding.
      // The 298/297 stage is flat-mapped over the value of z12741 first, and the 300/299 stage
      // over its output.
      return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(298, 297, this, env, globals)).flatmap(new ifinternalfunction(300, 299, this, env, globals));
    }

    public Flowable MatchSingleParameter(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        frame = frame.addBinding(new Binding(KnownSymbols.z12645, exp.car));
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable AssignParameter(Environment env, Globals globals)
    {
      // Stores the argument in m2644 before calling z12641 with it; ExecuteSingle reads m2644.
      env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil), null, globals);
    }
  } // QueryClosure4

  
} // PHPTyper.Closures6
