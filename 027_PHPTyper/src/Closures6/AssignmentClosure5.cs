/*
 * Dispatches on the id given at construction to one of five clauses. Each clause checks the
 * argument list, mostly with a matcher that accepts exactly one argument and returns a frame
 * binding it. It then runs its body in the environment extended by that frame. Clause 3 passes a
 * new clause-4 closure to another procedure as a callback, and clause 2 writes the variable that
 * clause 1 reads.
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
  public class AssignmentClosure5 : ClosureAtom
  {
    new int closureid = 0;

  public AssignmentClosure5 (int cid, Environment env, Globals globals)
	  : base(env)
  {
			closureid = cid;
    }
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		  {
	Flowable res = null;
	Flowable test = null;

	// Any other id leaves test null, so the fallback below is skipped and apply returns null.
	switch (closureid)
	  {
	  case 4:
		test = MatchSingleHead((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = ExecuteWithArgument ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 3:
		test = MatchSingleBinding((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = ProcessList ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 2:
		test = MatchSingleValue((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = AssignValue ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
        case 1:
          // Clause 1 matches only an empty argument list, with an empty frame standing in for the
          // bindings.
          if(args == Compound.nil) {
            test = PairFrame.nil;
            res = LookupValue ((Environment) env.adjoin ((Frame)test.getHead ()), (Globals) globals);
          }
          else test = KStream.theEmptyStream;
          break;
	  case 0:
		test = MatchSingleTarget((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = UpdateVariable ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
        }
      /* Check if it's a symbol */
        if (test == KStream.theEmptyStream) {
          // When the clause did not match, one particular known symbol yields the empty stream,
          // any other symbol is returned unchanged, and every other expression raises
          // OutOfTheLanguageException.
          if (exp == KnownSymbols.z12789) {
            res = KStream.theEmptyStream;
          } else if (exp is SymbolAtom) {
            res = exp;
          } else throw new OutOfTheLanguageException(exp);
        }

      return res;
    } // apply

    public Flowable MatchSingleBinding(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      // Accepts exactly one argument: for args (x) it binds x, while () and (x y) return the empty
      // stream that apply treats as no match.
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        frame = frame.addBinding(new Binding(KnownSymbols.m2614, exp.car));
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable ProcessList(Environment env, Globals globals)
    {
      // Builds a clause-4 closure over this same environment and passes it, followed by the bound
      // argument, as a two-element list to the procedure found under z12711.
      return env.lookupVariable(KnownSymbols.z12711).apply(new AssignmentClosure5(4, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)), null, globals);
    }

    public Flowable MatchSingleHead(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        frame = frame.addBinding(new Binding(KnownSymbols.m2714, exp.car));
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable ExecuteWithArgument(Environment env, Globals globals)
    {
      // Applies what MUtils.the_sexecuting returns for a known symbol and the bound argument to a
      // one-element list holding the value of m2644.
      return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
    }

    public Flowable MatchSingleValue(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        frame = frame.addBinding(new Binding(KnownSymbols.m2706, exp.car));
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable AssignValue(Environment env, Globals globals)
    {
      // The stream returned by setVariable is forced and discarded; LookupValue later reads this
      // variable.
      env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.m2644);
    }

    public Flowable LookupValue(Environment env, Globals globals)
    {
      return env.lookupVariable(KnownSymbols.m2652);
    }

    public Flowable MatchSingleTarget(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        // Besides the single-argument rule, the argument must pass AMHelper.isType against a known
        // type symbol before it is bound.
        if(AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
        frame = frame.addBinding(new Binding(KnownSymbols.z12685, exp.car));
        else return KStream.theEmptyStream;
        return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable UpdateVariable(Environment env, Globals globals)
    {
      // Computes the new value by applying the procedure under z12695 to the current value of
      // m2650 and the argument, then stores it back into m2650 and returns setVariable's result.
      return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)), null, globals));
    }
  } // AssignmentClosure5

  
} // PHPTyper.Closures6
