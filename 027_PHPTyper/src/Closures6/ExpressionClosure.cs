/*
 * Dispatches on the id given at construction to one of four clauses, none of which binds anything.
 * Clauses 3 and 2 accept exactly one argument and only test it with AMHelper.isType against the
 * same type symbol, then discard it. Clause 3 then yields Globals.FALSE and clause 2 the value of
 * m2644. Clauses 1 and 0 accept only an empty argument list and also return m2644.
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
  public class ExpressionClosure : ClosureAtom
  {
    new int closureid = 0;

  public ExpressionClosure (int cid, Environment env, Globals globals)
	  : base(env)
  {
			closureid = cid;
    }
      public override Flowable apply (Compound args, Flowable exp, Globals globals)
        {
	Flowable res = null;
	Flowable test = null;

	// Any other id leaves test null, so the symbol fallback is skipped and null is returned.
	switch (closureid)
	  {
	  case 3:
		test = MatchEmptyArguments((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = ReturnFalse ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 2:
		test = MatchNonTypeArgument((Compound) args, (Environment) env,
				(Globals) globals);
		if (test != KStream.theEmptyStream)
		  {
		    res = LookupArgument ((Environment) env.adjoin ((Frame)test.getHead ()),
				      (Globals) globals);
		  }
		break;
	  case 1:
          // An empty frame stands in for a match here, so the body still runs in an adjoined
          // environment.
          if(args == Compound.nil) {
            test = PairFrame.nil;
            res = LookupArgumentSecond ((Environment) env.adjoin ((Frame)test.getHead ()), (Globals) globals);
          }
          else test = KStream.theEmptyStream;
          break;
	  case 0:
          if(args == Compound.nil) {
            test = PairFrame.nil;
            res = LookupArgumentThird ((Environment) env.adjoin ((Frame)test.getHead ()),
                                (Globals) globals);
          }
          else test = KStream.theEmptyStream;
          break;
        }
      /* Check if it's a symbol */
        if (test == KStream.theEmptyStream) {
          // On no match, one known symbol gives the empty stream, other symbols come back
          // unchanged, and anything else throws OutOfTheLanguageException.
          if (exp == KnownSymbols.z12789) {
            res = KStream.theEmptyStream;
          } else if (exp is SymbolAtom) {
            res = exp;
          } else throw new OutOfTheLanguageException(exp);
        }

      return res;
    } // apply

    public Flowable MatchEmptyArguments(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      // For args (x), x must satisfy the type test; (), (x y), or an x failing the test gives the
      // empty stream. A match adds no binding, so the body cannot see x.
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        if(!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
        return KStream.theEmptyStream;
        else return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable ReturnFalse(Environment env, Globals globals)
    {
      return Globals.FALSE;
    }

    public Flowable MatchNonTypeArgument(Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
        // Applies the same single-argument type test as MatchEmptyArguments, and again the
        // argument is not bound.
        if(!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
        return KStream.theEmptyStream;
        else return frame;
      } else return KStream.theEmptyStream;
    }

    public Flowable LookupArgument(Environment env, Globals globals)
    {
      return env.lookupVariable(KnownSymbols.m2644);
    }

    public Flowable LookupArgumentSecond(Environment env, Globals globals)
    {
      return env.lookupVariable(KnownSymbols.m2644);
    }

    public Flowable LookupArgumentThird(Environment env, Globals globals)
    {
      return env.lookupVariable(KnownSymbols.m2644);
    }
  } // ExpressionClosure

  
} // PHPTyper.Closures6
